// Stand-in for NGUI (asset-store plug-in): UIPlayTween, called members only.
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Plays, on demand, the tweens of one tween group on a target object (and its children if asked).
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	/// <summary>Object whose tweens are played (this object when not set).</summary>
	public GameObject tweenTarget;

	/// <summary>Only tweens with this tweenGroup are played.</summary>
	public int tweenGroup = 0;

	/// <summary>Direction used for Play(true); Play(false) uses the opposite one.</summary>
	public Direction playDirection = Direction.Forward;

	/// <summary>Rewind each tween to its start before playing it.</summary>
	public bool resetOnPlay = false;

	/// <summary>Also play the tweens of the target's children.</summary>
	public bool includeChildren = false;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy) return;

		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		if (tweens == null) return;

		int dir = (int)playDirection;
		if (!forward) dir = -dir;

		for (int i = 0; i < tweens.Length; ++i)
		{
			UITweener tw = tweens[i];
			if (tw == null || tw.tweenGroup != tweenGroup) continue;

			if (dir == (int)Direction.Toggle)
			{
				tw.Toggle();
			}
			else
			{
				bool fwd = dir > 0;
				if (resetOnPlay)
				{
					// set the direction first so that the rewind goes to that direction's start
					tw.Play(fwd);
					tw.ResetToBeginning();
				}
				tw.Play(fwd);
			}
		}
	}
}
