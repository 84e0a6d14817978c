/*
 * Animates the human character's Spine skeleton on the map. It does not hold a skeleton itself:
 * each call asks the CMapCharacterManager singleton for the current SkeletonAnimation and does
 * nothing if there is none. Both coroutines clear track 0, play the requested animation, and,
 * where it is one-shot, wait its EndTime before looping backIdle. The sound variant uses m_PlayAni
 * to drop new requests while a voiced event is playing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using Spine;
using Spine.Unity;

public class CSpineHumanManager : MonoBehaviour 
{
	/// <summary>
	/// Holds the type currently being shown and is reset to IDLE when a coroutine finishes.
	/// </summary>
	private Map_Define.emSpineMapAnimalAniType m_AniType;
	/// <summary>
	/// Only compared against DOLPHIN, which turns the voiced event into a plain idle loop.
	/// </summary>
	public Map_Define.emSpineMapAnimalType m_AnimalType;
	/// <summary>
	/// True only while the non-dolphin EVENT branch of CorShow_AnimalAniAndSound is waiting out its
	/// animation.
	/// </summary>
	private bool m_PlayAni = false;

	public Map_Define.emSpineMapAnimalAniType AniType
	{
		get 
		{
			return m_AniType;
		}
	}

	private string backIdle = "Human_Idle";
	private string backIdle1 = "Human_Idle";
	private string backIdle2 = "anxiety";

	void OnDestroy () 
	{
	}

	public bool isBaseIdle()
	{
		bool IsSkinOn1 = false;
		if(backIdle.Equals(backIdle1) == true)
		{
			IsSkinOn1 = true;
		}
		
		return IsSkinOn1;
	}

	public void Init_Animal()
	{
		backIdle = backIdle1;

		// The skeleton is looked up on each call, so this always acts on whichever character the
		// singleton reports as current.
		SkeletonAnimation skeletonAnimation = SingletonNotCreate<CMapCharacterManager>.Instance.GetCurrentSKAnimation();
		
		if(skeletonAnimation == null)
			return;
		
		skeletonAnimation.state.ClearTrack(0);			
		skeletonAnimation.state.SetAnimation(0, backIdle, true);
	}

	private void OnDisable()
	{
		// Deactivating the GameObject stops running coroutines, which would skip the line that
		// clears the flag. Clearing it here keeps later requests from being blocked for good.
		m_PlayAni = false;
	}
	
	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

	}

	public void Show_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		StartCoroutine(CorShow_AnimalAni(mType));
	}

	public IEnumerator CorShow_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		m_AniType = mType;

		SkeletonAnimation skeletonAnimation = SingletonNotCreate<CMapCharacterManager>.Instance.GetCurrentSKAnimation();

		if(skeletonAnimation == null)
			yield break;

		// Values the switch does not handle leave track 0 empty.
		skeletonAnimation.state.ClearTrack(0);			

		switch(mType)
		{
			case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE:
				// Plays once, waits for EndTime, then loops backIdle.
				skeletonAnimation.state.SetAnimation(0, "Human_Idle", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;

		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT:
			{
				skeletonAnimation.state.SetAnimation(0, "Human_Event", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			}
			break;
			
		}
		
		m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
	}

	public void Show_AnimalAniAndSound(Map_Define.emSpineMapAnimalAniType mType, string strName)
	{
		// A request made while a voiced event is running is dropped, not queued.
		if(m_PlayAni == true)
			return;
		
		StartCoroutine(CorShow_AnimalAniAndSound(mType, strName));
	}

	public IEnumerator CorShow_AnimalAniAndSound(Map_Define.emSpineMapAnimalAniType mType, string strName)
	{
		m_AniType = mType;
		
		SkeletonAnimation skeletonAnimation = SingletonNotCreate<CMapCharacterManager>.Instance.GetCurrentSKAnimation();
		
		if(skeletonAnimation == null)
			yield break;
		
		skeletonAnimation.state.ClearTrack(0);			
		
		switch(mType)
		{
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE:
			skeletonAnimation.state.SetAnimation(0, "Human_Idle", false);
			yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
			skeletonAnimation.state.ClearTrack(0);			
			skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;
			
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT:
			// For the dolphin, EVENT just loops backIdle and waits one frame, with no voice clip.
			if(m_AnimalType == Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_DOLPHIN)
			{
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
				yield return 0;
			}
			else
			{
				// The flag is set before the voice and cleared only after the idle loop is back,
				// covering the whole wait.
				m_PlayAni = true;
				Play_Voice(strName);
				skeletonAnimation.state.SetAnimation(0, "Human_Event", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
				m_PlayAni = false;
			}
			break;

		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EPISODE:
			skeletonAnimation.state.SetAnimation(0, "episode", true);
			// yield return 0 waits one frame, so AniType reads EPISODE for that frame.
			yield return 0;
			break;
			
		}
		
		m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
	}

	private void Play_Voice(string mObjName)
	{
	}
}
