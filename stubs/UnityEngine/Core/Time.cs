// Stand-in for Unity 5 (engine): UnityEngine.Time, called members only. Simulated: EngineHost
// advances it by a fixed step of 1/30 s a frame (scaled by timeScale), with no sleeping.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal const float kFrameStep = 1f / 30f;

		internal static float s_fTime = 0f;
		internal static float s_fDeltaTime = 0f;
		internal static float s_fUnscaledTime = 0f;
		internal static float s_fUnscaledDeltaTime = 0f;
		internal static float s_fRealtime = 0f;
		internal static float s_fTimeScale = 1f;
		internal static float s_fFixedDeltaTime = 0.02f;
		internal static float s_fSmoothDeltaTime = 0f;
		internal static int s_nFrameCount = 0;
		internal static bool s_bInFixedUpdate = false;

		// Inside FixedUpdate deltaTime is the fixed step, as in Unity.
		public static float deltaTime
		{
			get { return s_bInFixedUpdate ? s_fFixedDeltaTime : s_fDeltaTime; }
		}

		public static float time
		{
			get { return s_fTime; }
		}

		public static float unscaledTime
		{
			get { return s_fUnscaledTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_fUnscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return s_fRealtime; }
		}

		public static float smoothDeltaTime
		{
			get { return s_fSmoothDeltaTime; }
		}

		public static float timeScale
		{
			get { return s_fTimeScale; }
			set
			{
				// Only a negative value is refused here, so unlike Unity, which also refuses a
				// scale above 100 as this message says, a value such as 150 is kept.
				if (value < 0f)
				{
					Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
					return;
				}
				s_fTimeScale = value;
			}
		}

		public static float fixedDeltaTime
		{
			get { return s_fFixedDeltaTime; }
			set { s_fFixedDeltaTime = Math.Max(value, 0.0001f); }
		}

		public static int frameCount
		{
			get { return s_nFrameCount; }
		}

		internal static void Advance()
		{
			s_nFrameCount++;
			s_fUnscaledDeltaTime = kFrameStep;
			s_fUnscaledTime += kFrameStep;
			s_fRealtime += kFrameStep;
			s_fDeltaTime = kFrameStep * s_fTimeScale;
			s_fTime += s_fDeltaTime;
			s_fSmoothDeltaTime = s_fSmoothDeltaTime == 0f ? s_fDeltaTime : s_fSmoothDeltaTime + (s_fDeltaTime - s_fSmoothDeltaTime) * 0.2f;
		}

		internal static void Reset()
		{
			s_fTime = 0f;
			s_fDeltaTime = 0f;
			s_fUnscaledTime = 0f;
			s_fUnscaledDeltaTime = 0f;
			s_fRealtime = 0f;
			s_fTimeScale = 1f;
			s_fFixedDeltaTime = 0.02f;
			s_fSmoothDeltaTime = 0f;
			s_nFrameCount = 0;
			s_bInFixedUpdate = false;
		}
	}
}
