/*
 * Animates map animals through the Spine skeleton that the CMapCharacterManager singleton reports
 * as current, and plays a per-animal voice clip on voiced events. Show_AnimalAni chooses boss or
 * normal animation names from m_bBoss. Show_AnimalAniAndSound adds a voice and refuses new
 * requests while m_PlayAni is set. In both, a one-shot is followed by a wait for its EndTime and
 * then a loop of backIdle, and AniType goes back to IDLE at the end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using Spine;
using Spine.Unity;

public class CSpineMapAnimalManager : MonoBehaviour 
{
	private Map_Define.emSpineMapAnimalAniType m_AniType;
	public Map_Define.emSpineMapAnimalType m_AnimalType;
	/// <summary>
	/// When true, IDLE and EPISODE in Show_AnimalAni loop "Map1" and "Map2" instead of the normal
	/// names. The sound variant does not read it.
	/// </summary>
	public bool m_bBoss = false;
	/// <summary>
	/// Blocks Show_AnimalAniAndSound while a voiced event is running. Start and OnDisable clear it.
	/// </summary>
	private bool m_PlayAni = false;

	public Map_Define.emSpineMapAnimalAniType AniType
	{
		get 
		{
			return m_AniType;
		}
	}

	private string backIdle = "Map_Idle";
	private string backIdle1 = "Map_Idle";
	private string backIdle2 = "anxiety";

	void OnDestroy () 
	{
	}

	void Start()
	{
		// Starts the component unblocked.
		m_PlayAni = false;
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

		// Fetched per call. A null result leaves the animation untouched but keeps backIdle reset.
		SkeletonAnimation skeletonAnimation = SingletonNotCreate<CMapCharacterManager>.Instance.GetCurrentSKAnimation();

		if(skeletonAnimation == null)
			return;

		skeletonAnimation.state.ClearTrack(0);			
		skeletonAnimation.state.SetAnimation(0, backIdle, true);
	}

	private void OnDisable()
	{
		m_PlayAni = false;
	}
	
	public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

	}

	/// <summary>
	/// Not guarded by m_PlayAni, so this can interrupt a voiced event running in the other
	/// coroutine.
	/// </summary>
	public void Show_AnimalAni(Map_Define.emSpineMapAnimalAniType mType, bool isCharacter)
	{
		StartCoroutine(CorShow_AnimalAni(mType, isCharacter));
	}

	public IEnumerator CorShow_AnimalAni(Map_Define.emSpineMapAnimalAniType mType, bool isCharacter)
	{
		m_AniType = mType;

		SkeletonAnimation skeletonAnimation = SingletonNotCreate<CMapCharacterManager>.Instance.GetCurrentSKAnimation();
		
		if(skeletonAnimation == null)
			yield break;

		// Emptied first, so unhandled values leave track 0 clear.
		skeletonAnimation.state.ClearTrack(0);			
		
		switch(mType)
		{
			case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE:
			{
				// A boss loops "Map1" at once with no wait. Other animals play "Map_Idle" once,
				// wait for its EndTime, then loop backIdle.
				if(m_bBoss == true)
					skeletonAnimation.state.SetAnimation(0, "Map1", true);
				else
				{
					skeletonAnimation.state.SetAnimation(0, "Map_Idle", false);
					yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
					skeletonAnimation.state.ClearTrack(0);			
					skeletonAnimation.state.SetAnimation(0, backIdle, true);
				}
			}
			break;

		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT:
			// For the dolphin, EVENT only loops backIdle for one frame and skips "Map_Event".
			if(m_AnimalType == Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_DOLPHIN)
			{
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
				yield return 0;
			}
			else
			{
				skeletonAnimation.state.SetAnimation(0, "Map_Event", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
			}
			break;

			case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EPISODE:
				// As in IDLE, a boss swaps to its own looping name.
				if(m_bBoss == true)
					skeletonAnimation.state.SetAnimation(0, "Map2", true);
				else
					skeletonAnimation.state.SetAnimation(0, "episode", true);
				// A one-frame wait, so AniType reports EPISODE for exactly that frame before it is
				// reset.
				yield return 0;
			break;

		}

		// Runs after the last wait, or in the same frame for boss IDLE.
		m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
	}

	public void Show_AnimalAniAndSound(Map_Define.emSpineMapAnimalAniType mType, string strName)
	{
		// A request arriving during a voiced event is dropped, not queued.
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
			skeletonAnimation.state.SetAnimation(0, "Map_Idle", false);
			yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
			skeletonAnimation.state.ClearTrack(0);			
			skeletonAnimation.state.SetAnimation(0, backIdle, true);
			break;
			
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT:
			if(m_AnimalType == Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_DOLPHIN)
			{
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
				yield return 0;
			}
			else
			{
				// Set before the voice plays and cleared only after the idle loop restarts.
				m_PlayAni = true;
				Play_Voice(strName);
				skeletonAnimation.state.SetAnimation(0, "Map_Event", false);
				yield return new WaitForSeconds(skeletonAnimation.state.GetCurrent(0).EndTime);
				skeletonAnimation.state.ClearTrack(0);			
				skeletonAnimation.state.SetAnimation(0, backIdle, true);
				m_PlayAni = false;
			}
			break;
			
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EPISODE:
			skeletonAnimation.state.SetAnimation(0, "episode", true);
			yield return 0;
			break;
			
		}
		
		m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
	}

	/// <summary>
	/// Matches the object name exactly, in order, and plays the first matching clip. Names not in
	/// the list play nothing. A null name throws, because Equals is called on it.
	/// </summary>
	private void Play_Voice(string mObjName)
	{	
		if(mObjName.Equals("Sprite_MapBat"))				CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Bat);
		else if(mObjName.Equals("Sprite_MapBluebird"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_BlueBird);
		else if(mObjName.Equals("Sprite_Camel"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Carmel);
		else if(mObjName.Equals("Sprite_Dolphin"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Dolphin);
		else if(mObjName.Equals("Sprite_Elephant"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Elephant);
		else if(mObjName.Equals("Sprite_Fox"))				CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Fox);
		else if(mObjName.Equals("Sprite_MapGoose"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Goose);
		else if(mObjName.Equals("Sprite_Monkey"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Monkey);
		else if(mObjName.Equals("Sprite_MapMushroom"))	CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Mushroom);
		else if(mObjName.Equals("Sprite_MapSheep"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Pig);
		else if(mObjName.Equals("Sprite_MapRabbit"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Rabbit);
		else if(mObjName.Equals("Sprite_Snake"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Snake);
		else if(mObjName.Equals("Sprite_MapUnicorn"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Unicorn);
		else if(mObjName.Equals("Sprite_Zebra"))			CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Zebra);
		else if(mObjName.Equals("Sprite_MapPenguin"))		CMapSoundManager.instance.PlayOneShot(CMapSoundManager.EFFECT_SOUND.Voice_Penguin);
	}
}
