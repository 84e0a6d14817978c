/*
 * Plays prolog-scene audio through a lazily created singleton, built from a prefab on first
 * access. It sets one music clip on the ObjBGM source and plays one-shot effects on its own
 * source. The saved BGM and effect settings gate the two paths separately, and StopSound halts
 * only the effect source.
 */
using UnityEngine;

public class CPrologSoundManager : MonoBehaviour
{
	public enum BGM
	{
		NoBGM = -1,
		Prolog
	}

	public enum EFFECT_SOUND
	{
		Child,
		Magic,
		Change1,
		Change2,
		Hahaha,
		BossMagic
	}
	
	public AudioSource SoundSource;
	public AudioSource SoundSourceBGM;
	public AudioClip BGM_Prolog;
	public AudioClip SE_Child;
	public AudioClip SE_Magic;
	public AudioClip SE_Change1;
	public AudioClip SE_Change2;
	public AudioClip SE_Hahaha;
	public AudioClip SE_BossMagic;
	public GameObject ObjBGM;

	private BGM m_PlayBGM = BGM.NoBGM;

	private static CPrologSoundManager s_instance = null;
	public static CPrologSoundManager instance
	{
		get
		{
			if (null == s_instance)
			{
				GameObject pref = (GameObject)Resources.Load("Prefabs/Common/PrologSoundManager");
				// Awake runs inside Instantiate and already registers the component, so the
				// assignment below stores the same object.
				GameObject managerObj=  Instantiate(pref,pref.transform.position,Quaternion.identity) as GameObject;
				
				managerObj.name = "PrologSoundManager";
				s_instance = managerObj.GetComponent<CPrologSoundManager>();
			}
			return s_instance;
		}						
	}

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		SoundSource = null;
		SoundSourceBGM = null;
		BGM_Prolog = null;
		SE_Child = null;
		SE_Magic = null;
		SE_Change1 = null;
		SE_Change2 = null;
		SE_Hahaha = null;
		SE_BossMagic = null;
		ObjBGM = null;
		// Cleared so the next read of instance builds a new manager from the prefab.
		s_instance = null;
		Resources.UnloadUnusedAssets ();
	}

	// Use this for initialization
	void Start()
	{
		SoundSource = GetComponent<AudioSource>();
		SoundSourceBGM = ObjBGM.GetComponent<AudioSource>();
	}

	public void StopSound()
	{
		SoundSource.Stop();
	}
	
	public void PlayBGM(BGM nIndex)
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			// Setting 0 turns any request into NoBGM, which clears the clip.
			nIndex = BGM.NoBGM;
		}

		// Repeated requests are ignored, so calling PlayBGM(BGM.Prolog) twice does not restart the
		// track. Because m_PlayBGM starts as NoBGM, a first NoBGM request is ignored too.
		if (m_PlayBGM == nIndex)
		{
			return;
		}

		switch(nIndex)
		{
		case BGM.NoBGM:
			SoundSourceBGM.clip = null;
			break;
		case BGM.Prolog:
			SoundSourceBGM.clip = BGM_Prolog;
			break;
		default:
			break;
		}
		
		SoundSourceBGM.Play();

		m_PlayBGM = nIndex;
	}
	
	public void PlayOneShot(EFFECT_SOUND nIndex)
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect () == 0) 
		{
			return;
		}

		switch(nIndex)
		{
		case EFFECT_SOUND.Child:
			SoundSource.PlayOneShot(SE_Child);
			break;
		case EFFECT_SOUND.Magic:
			SoundSource.PlayOneShot(SE_Magic);
			break;
		case EFFECT_SOUND.Change1:
			SoundSource.PlayOneShot(SE_Change1);
			break;
		case EFFECT_SOUND.Change2:
			SoundSource.PlayOneShot(SE_Change2);
			break;
		case EFFECT_SOUND.Hahaha:
			SoundSource.PlayOneShot(SE_Hahaha);
			break;
		case EFFECT_SOUND.BossMagic:
			SoundSource.PlayOneShot(SE_BossMagic);
			break;
		}
	}
}
