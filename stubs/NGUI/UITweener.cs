// Stand-in for NGUI (asset-store plug-in): UITweener, called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the tweens: moves a factor from 0 to 1 over duration seconds (after delay), shapes it
/// with method and animationCurve, and hands the result to the subclass, which applies it to its
/// value. Once tweens disable themselves at the end and call onFinished (with current set to the
/// tween) and eventReceiver's callWhenFinished method; Loop tweens start over; PingPong tweens
/// turn around at each end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	/// <summary>The tween whose finished callbacks are running, null otherwise.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;

	/// <summary>Extra shaping of the factor; null means straight.</summary>
	public AnimationCurve animationCurve;

	/// <summary>Use the unscaled clock (RealTime) so that timeScale does not slow the tween.</summary>
	public bool ignoreTimeScale = true;

	/// <summary>Seconds to wait after starting before moving.</summary>
	public float delay = 0f;

	/// <summary>Seconds from start to end.</summary>
	public float duration = 1f;

	/// <summary>Group number for UIPlayTween.</summary>
	public int tweenGroup = 0;

	/// <summary>Called when a Once tween reaches its end.</summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>Object that gets the callWhenFinished message at the end (older NGUI style).</summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>Change of the factor per second; negative while playing in reverse.</summary>
	public float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				float speed = Mathf.Abs(1f / duration);
				mAmountPerDelta = mAmountPerDelta < 0f ? -speed : speed;
			}
			return mAmountPerDelta;
		}
	}

	void Start()
	{
		Update();
	}

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;

		if (!mStarted)
		{
			// the first frame only starts the clock
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}

		if (time < mStartTime) return;

		mFactor += (duration == 0f) ? 1f : amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;

			if (current != this)
			{
				UITweener before = current;
				current = this;

				// the list is swapped out while it runs, so a callback may set new ones; those that
				// ran are kept unless an equal one is already back in the list
				List<EventDelegate> ran = onFinished;
				onFinished = new List<EventDelegate>();
				try
				{
					EventDelegate.Execute(ran);
				}
				finally
				{
					if (ran != null)
					{
						for (int i = 0; i < ran.Count; ++i) EventDelegate.Add(onFinished, ran[i]);
					}
				}

				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				{
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				}

				current = before;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	void OnDisable()
	{
		mStarted = false;
	}

	/// <summary>Replaces the finished callbacks with this one.</summary>
	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	/// <summary>Replaces the finished callbacks with this one.</summary>
	public void SetOnFinished(EventDelegate del)
	{
		EventDelegate.Set(onFinished, del);
	}

	/// <summary>Removes a finished callback.</summary>
	public void RemoveOnFinished(EventDelegate del)
	{
		if (onFinished != null) EventDelegate.Remove(onFinished, del);
	}

	/// <summary>Applies the value at this factor: shaped by method and curve, then OnUpdate.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);

		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				break;
			case Method.EaseInOut:
				float pi2 = Mathf.PI * 2f;
				val = val - Mathf.Sin(val * pi2) / pi2;
				break;
			case Method.BounceIn:
				val = Bounce(val);
				break;
			case Method.BounceOut:
				val = 1f - Bounce(1f - val);
				break;
		}

		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	/// <summary>Bounce shape: rises to 1 with three shrinking hops.</summary>
	static float Bounce(float val)
	{
		if (val < 0.363636f)
		{
			val = 7.5685f * val * val;
		}
		else if (val < 0.727272f)
		{
			val -= 0.545454f;
			val = 7.5625f * val * val + 0.75f;
		}
		else if (val < 0.909090f)
		{
			val -= 0.818181f;
			val = 7.5625f * val * val + 0.9375f;
		}
		else
		{
			val -= 0.9545454f;
			val = 7.5625f * val * val + 0.984375f;
		}
		return val;
	}

	/// <summary>Plays from the start towards the end.</summary>
	public void PlayForward()
	{
		Play(true);
	}

	/// <summary>Plays from the end back towards the start.</summary>
	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>Plays in the given direction from where the tween is now.</summary>
	public void Play(bool forward = true)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	/// <summary>Goes back to the start of the current direction (0 forward, 1 in reverse) and shows it.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Turns the direction around and plays.</summary>
	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	/// <summary>Applies the shaped factor to the tweened value.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Adds the tween T to the object (or reuses the one there), rewinds it, makes it a Once tween
	/// of this duration with no end message, and starts it.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp != null && comp.tweenGroup != 0)
		{
			// prefer a tween that no UIPlayTween group claims
			comp = null;
			T[] comps = go.GetComponents<T>();
			for (int i = 0; i < comps.Length; ++i)
			{
				if (comps[i] != null && comps[i].tweenGroup == 0)
				{
					comp = comps[i];
					break;
				}
			}
		}
		if (comp == null) comp = go.AddComponent<T>();

		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.animationCurve = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}
