// Stand-in for uTools (uGUI tween library; its uTweener is in src/uTools/uTweener.cs): EaseType,
// LoopStyle, PlayDirection and EaseManager, called members only. EasingFromType really eases: it
// maps a 0..1 factor through the named curve (the usual Penner equations) between start and end.
using UnityEngine;

namespace uTools
{
	/// <summary>
	/// EasingFromType passes the factor to Ease, whose switch picks one curve per EaseType and
	/// returns t unchanged for linear, Custom and any value it does not list, then scales that
	/// result onto start..end. Only spring clamps the factor, so the other curves also give values
	/// for factors outside 0..1. The three bounce types share BounceOut, whose four parabola pieces
	/// reach 1 at t = 1 (0.984375 + 7.5625 × (1 − 2.625/2.75)²), and easeInBounce mirrors it as 1 −
	/// BounceOut(1 − t).
	/// </summary>
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		spring,
		Custom,
	}

	public enum LoopStyle
	{
		Once,
		Loop,
		PingPong,
	}

	public enum PlayDirection
	{
		Reverse = -1,
		Forward = 1,
	}

	public static class EaseManager
	{
		/// <summary>
		/// The eased value between start and end at factor value (0..1). Custom (and any type
		/// without a curve) is linear here; uTweener evaluates its own AnimationCurve for Custom.
		/// </summary>
		public static float EasingFromType(float start, float end, float value, EaseType type)
		{
			return start + (end - start) * Ease(value, type);
		}

		private static float Ease(float t, EaseType type)
		{
			const float fBack = 1.70158f;
			switch (type)
			{
				case EaseType.easeInQuad: return t * t;
				case EaseType.easeOutQuad: return -t * (t - 2f);
				case EaseType.easeInOutQuad: return (t < 0.5f) ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case EaseType.easeInCubic: return t * t * t;
				case EaseType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
				case EaseType.easeInOutCubic: return (t < 0.5f) ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
				case EaseType.easeInQuart: return t * t * t * t;
				case EaseType.easeOutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
				case EaseType.easeInOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
				case EaseType.easeInQuint: return t * t * t * t * t;
				case EaseType.easeOutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
				case EaseType.easeInOutQuint: { if (t < 0.5f) return 16f * t * t * t * t * t; float u = t - 1f; return 1f + 16f * u * u * u * u * u; }
				case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
				case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
				case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				case EaseType.easeInExpo: return (t <= 0f) ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
				case EaseType.easeOutExpo: return (t >= 1f) ? 1f : 1f - Mathf.Pow(2f, -10f * t);
				case EaseType.easeInOutExpo:
					if (t <= 0f) return 0f;
					if (t >= 1f) return 1f;
					return (t < 0.5f) ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
				case EaseType.easeInCirc: return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
				case EaseType.easeOutCirc: { float u = t - 1f; return Mathf.Sqrt(Mathf.Max(0f, 1f - u * u)); }
				case EaseType.easeInOutCirc:
					return (t < 0.5f) ? 0.5f * (1f - Mathf.Sqrt(Mathf.Max(0f, 1f - 4f * t * t)))
						: 0.5f * (Mathf.Sqrt(Mathf.Max(0f, 1f - (2f * t - 2f) * (2f * t - 2f))) + 1f);
				case EaseType.easeInBack: return t * t * ((fBack + 1f) * t - fBack);
				case EaseType.easeOutBack: { float u = t - 1f; return u * u * ((fBack + 1f) * u + fBack) + 1f; }
				case EaseType.easeInOutBack:
					{
						float s = fBack * 1.525f;
						if (t < 0.5f) return 0.5f * (4f * t * t * ((s + 1f) * 2f * t - s));
						float u = 2f * t - 2f;
						return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
					}
				case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
				case EaseType.easeOutBounce: return BounceOut(t);
				case EaseType.easeInOutBounce: return (t < 0.5f) ? 0.5f * (1f - BounceOut(1f - 2f * t)) : 0.5f * BounceOut(2f * t - 1f) + 0.5f;
				case EaseType.easeInElastic:
					if (t <= 0f || t >= 1f) return t;
					return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * (2f * Mathf.PI) / 0.3f);
				case EaseType.easeOutElastic:
					if (t <= 0f || t >= 1f) return t;
					return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
				case EaseType.easeInOutElastic:
					{
						if (t <= 0f || t >= 1f) return t;
						float u = 2f * t - 1f;
						if (u < 0f) return -0.5f * Mathf.Pow(2f, 10f * u) * Mathf.Sin((u - 0.1125f) * (2f * Mathf.PI) / 0.45f);
						return 0.5f * Mathf.Pow(2f, -10f * u) * Mathf.Sin((u - 0.1125f) * (2f * Mathf.PI) / 0.45f) + 1f;
					}
				case EaseType.spring:
					{
						float v = Mathf.Clamp01(t);
						return (Mathf.Sin(v * Mathf.PI * (0.2f + 2.5f * v * v * v)) * Mathf.Pow(1f - v, 2.2f) + v) * (1f + (1.2f * (1f - v)));
					}
				default:
					return t;
			}
		}

		private static float BounceOut(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
