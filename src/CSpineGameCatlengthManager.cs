/*
 * Drives a single Spine cat skeleton on the same GameObject, playing reaction animations with
 * voice clips and then falling back to a looping idle. Show_CatAni starts the CorShow_CatAni
 * coroutine. Most reactions play once, wait for the track entry's EndTime, and then loop backIdle.
 * Only5 and Only10 swap which idle name backIdle holds, Init_Cat restores the base idle, and
 * isBaseIdle reports which one is active. Start must run first, because every other method uses
 * the SkeletonAnimation it fetches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using Spine;
using Spine.Unity;

public class CSpineGameCatlengthManager : MonoBehaviour
{
	/// <summary>
	/// Fetched in Start from this GameObject. Init_Cat or Show_CatAni called before Start would
	/// find it unset.
	/// </summary>
	private SkeletonAnimation skeletonAnimation;
	/// <summary>
	/// Set to the requested reaction when CorShow_CatAni begins and put back to Idle when it ends.
	/// For the looping cases, which never yield, it is already Idle again when Show_CatAni returns.
	/// </summary>
	private Map_Define.emSpineGameCatAniType m_CatType = Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle;

	public Map_Define.emSpineGameCatAniType CatType
	{
		get 
		{
			return m_CatType;
		}
	}

	/// <summary>
	/// The loop the cat returns to after each one-shot. It starts as backIdle1, changes to
	/// backIdle2 on Only5, and goes back to backIdle1 on Only10 or Init_Cat.
	/// </summary>
	private string backIdle = "idle";
	private string backIdle1 = "idle";
	private string backIdle2 = "only5_2";

	// Use this for initialization
	void Start () 
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.Event += Event;
	}

	public bool isBaseIdle()
	{
		bool IsSkinOn1 = false;
		// Compares string contents, not references. For example, after Only5 sets backIdle to
		// "only5_2", this returns false until Only10 or Init_Cat runs.
		if(backIdle.Equals(backIdle1) == true)
		{
			IsSkinOn1 = true;
		}
		
		return IsSkinOn1;
	}

	public void Init_Cat()
	{
		// The fallback is restored before the loop starts, so a fresh round begins on the base
		// idle even if Only5 left backIdle2 in place.
		backIdle = backIdle1;

		skeletonAnimation.Reset();
		skeletonAnimation.state.ClearTrack(0);			
		skeletonAnimation.state.SetAnimation(0, backIdle, true);
	}

	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

	}

	public void Show_CatAni(Map_Define.emSpineGameCatAniType mType)
	{
		// An earlier coroutine is not stopped here. A pending one still clears track 0 and loops
		// backIdle when its wait ends, even if a later call has started something else.
		StartCoroutine(CorShow_CatAni(mType));
	}

	public IEnumerator CorShow_CatAni(Map_Define.emSpineGameCatAniType mType)
	{
		m_CatType = mType;

		// Cheer first lets whatever is on track 0 run to its EndTime before replacing it. This
		// needs an entry on track 0 at that moment, and CatType already reads Cheer during the
		// wait.
		if(mType == Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Cheer)
		{
			yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
		}

		// Track 0 is emptied before the switch, so every case starts its animation from a clear
		// track.
		skeletonAnimation.Reset();
		skeletonAnimation.state.ClearTrack(0);
		
		switch(mType)
		{
			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Good:
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_good);
				// Each reaction case follows the same pattern: play the one-shot, wait EndTime
				// seconds (WaitForSeconds uses scaled time), then loop backIdle. CatType stays at
				// the reaction value until that wait finishes.
				skeletonAnimation.state.SetAnimation(0, "wow", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Nice:
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_nice);
				skeletonAnimation.state.SetAnimation(0, "great", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Great:
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Great);
				skeletonAnimation.state.SetAnimation(0, "amazing", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Excellent:
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Excellent);
				skeletonAnimation.state.SetAnimation(0, "unbelievable", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Brilliant:
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_Brilliant);
				skeletonAnimation.state.SetAnimation(0, "marvelous", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Only5:
				// backIdle changes before the one-shot plays, so the loop that follows, and every
				// later reaction's fallback, is backIdle2.
				backIdle = backIdle2;
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_only5);
				skeletonAnimation.state.SetAnimation(0, "only5_1", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;


			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Only10:
				// Restores the base idle, so the fallback after this one-shot and later ones is
				// backIdle1 again.
				backIdle = backIdle1;
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_only10);
				skeletonAnimation.state.SetAnimation(0, "only5_2", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Start:
				// Start plays no voice clip. Otherwise it follows the same one-shot-then-idle
				// pattern.
				skeletonAnimation.state.SetAnimation(0, "start", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.Reset();
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Help:
				skeletonAnimation.Reset();
						skeletonAnimation.state.ClearTrack(0);			
				// Help loops with no wait, so it stays on screen until another call replaces it.
				skeletonAnimation.state.SetAnimation(0, "help", true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle:
				// The Idle variants all loop whichever idle backIdle currently holds, which can be
				// backIdle2 after Only5.
				skeletonAnimation.Reset();
						skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle1:
				skeletonAnimation.Reset();
						skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle2:
				skeletonAnimation.Reset();
						skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle3:
				skeletonAnimation.Reset();
						skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

			case Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Cheer:
				// Cheer loops until another call clears the track.
				skeletonAnimation.state.SetAnimation(0, "cheer", true);
			break;

		}

		// Cases without a yield reach this in the same frame they started.
		m_CatType = Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Idle;
	}
}
