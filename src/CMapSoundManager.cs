/*
 * Plays map-scene audio on three sources: one-shot voices on SoundSource, music on SoundSourceBGM,
 * and a per-episode ambient track on SoundSourceEffect. The ambient track is loaded from Resources
 * asynchronously and fades in from a position saved for each episode. InitMapEffectSound delays
 * its first start by two seconds, and PlayBGM restarts it once that delay has passed. _bEffectOff
 * and _bFadeOut let public calls cancel a pending load or fade-in. Music and ambient calls do
 * nothing when the saved BGM setting is 0.
 */
using System.Collections;
using UnityEngine;

public class CMapSoundManager : MonoBehaviour
{
	public enum BGM
	{
		NoBGM = -1,
		Game
	}

	public enum EFFECT_SOUND
	{
		Voice_Bat,
		Voice_BlueBird,
		Voice_Carmel,
		Voice_Dolphin,
		Voice_Elephant,
		Voice_Fox,
		Voice_Goose,
		Voice_Monkey,
		Voice_Mushroom,
		Voice_Pig,
		Voice_Bear,
		Voice_Rabbit,
		Voice_Snake,
		Voice_Unicorn,
		Voice_Zebra,
		Voice_Penguin,
		Voice_HumanRabbit,
		Voice_HumanUnicorn,
		Voice_HumanZebra,
		Voice_HumanCamel,
		SE_EventReward
	}
	
	public AudioSource SoundSource;
	public AudioSource SoundSourceBGM;
	public AudioSource SoundSourceEffect;
	public AudioClip BGM_Map;
	public AudioClip VOICE_BAT;
	public AudioClip VOICE_BLUEBIRD;
	public AudioClip VOICE_CARMEL;
	public AudioClip VOICE_DOLPHIN;
	public AudioClip VOICE_ELEPHANT;
	public AudioClip VOICE_FOX;
	public AudioClip VOICE_GOOSE;
	public AudioClip VOICE_MONKEY;
	public AudioClip VOICE_MUSHROOM;
	public AudioClip VOICE_PIG;
	public AudioClip VOICE_BEAR;
	public AudioClip VOICE_RABBIT;
	public AudioClip VOICE_SNAKE;
	public AudioClip VOICE_UNICORN;
	public AudioClip VOICE_ZEBRA;
	public AudioClip VOICE_PENGUIN;
	public AudioClip VOICE_HUMANRABBIT;
	public AudioClip VOICE_HUMANUNICORN;
	public AudioClip VOICE_HUMANZEBRA;
	public AudioClip VOICE_HUMANCAMEL;
	public AudioClip SE_EVENTREWARD;
	public GameObject ObjBGM;

	/// <summary>
	/// Starts true, so PlayOneShot stays silent until another component sets it to false.
	/// </summary>
	public bool m_SoundMute = true;

	/// <summary>
	/// Episode of the ambient track, counted from 1. It indexes _fEffectSoundTime as episode - 1,
	/// so only episodes 1 to 5 fit the array built in Awake.
	/// </summary>
	private int _nEffectEpisode;
	private float[] _fEffectSoundTime;

	private bool _bInit;
	/// <summary>
	/// Set when the ambient track is stopped, so a load that completes afterwards does not assign
	/// its clip.
	/// </summary>
	private bool _bEffectOff;
	/// <summary>
	/// Set by StopMapEffectSound so a fade-in still running in CorVolumeUp quits before it raises
	/// the volume further.
	/// </summary>
	private bool _bFadeOut;

	private BGM m_PlayBGM = BGM.NoBGM;

	private static CMapSoundManager s_instance = null;
	public static CMapSoundManager instance
	{
		get
		{
			return s_instance;
		}						
	}

	void Awake()
	{
		s_instance = this;

		_fEffectSoundTime = new float[5];
	}

	void OnDestroy()
	{
		SoundSource = null;
		SoundSourceBGM = null;
		Resources.UnloadAsset (BGM_Map);
		BGM_Map = null;
		VOICE_BAT = null;
		VOICE_BLUEBIRD = null;
		VOICE_CARMEL = null;
		VOICE_DOLPHIN = null;
		VOICE_ELEPHANT = null;
		VOICE_FOX = null;
		VOICE_GOOSE = null;
		VOICE_MONKEY = null;
		VOICE_MUSHROOM = null;
		VOICE_PIG = null;
		VOICE_BEAR = null;
		VOICE_RABBIT = null;
		VOICE_SNAKE = null;
		VOICE_UNICORN = null;
		VOICE_ZEBRA = null;
		ObjBGM = null;
		s_instance = null;
		Resources.UnloadUnusedAssets ();
	}

	// Use this for initialization
	void Start()
	{
		SoundSource = GetComponent<AudioSource>();
		// The music source lives on the separate ObjBGM object, which must be assigned before
		// Start.
		SoundSourceBGM = ObjBGM.GetComponent<AudioSource> ();
		_bInit = false;
	}

	void OnEnable()
	{
		// Fetched on every enable and unloaded in OnDisable, so the map music exists only while
		// the component is enabled.
		BGM_Map = Singleton<MyInfo>.Instance.GetSoundsBundleAudioClip ("MapBGM");
	}

	void OnDisable()
	{
		Resources.UnloadAsset (BGM_Map);
		BGM_Map = null;
	}

	public void StopSound()
	{
		_bEffectOff = true;
		SoundSource.Stop();
		SoundSourceBGM.Stop();
		SoundSourceEffect.Stop();
		Resources.UnloadAsset (SoundSourceEffect.clip);
		SoundSourceEffect.clip = null;

		m_PlayBGM = BGM.NoBGM;
	}

	public void PlayBGM(BGM nIndex)
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			nIndex = BGM.NoBGM;
		}

		// Example: with the BGM setting at 0, a call with BGM.Game falls into the NoBGM case,
		// which clears both clips before Play runs.
		switch(nIndex)
		{
		case BGM.NoBGM:
			_bEffectOff = true;
			SoundSourceEffect.Stop ();
			Resources.UnloadAsset (SoundSourceEffect.clip);
			SoundSourceEffect.clip = null;
			SoundSourceBGM.clip = null;
			break;
		case BGM.Game:
			_bEffectOff = false;
			if (_bInit)
			{
				PlayMapEffectSound(_nEffectEpisode);
			}

			SoundSourceBGM.clip = BGM_Map;
			
			break;
		default:
			break;
		}
		
		SoundSourceBGM.Play();

		m_PlayBGM = nIndex;
	}

	public void PlayOneShot(EFFECT_SOUND nIndex)
	{
		// Gated first by the mute flag and then by the saved effect setting, independent of the
		// BGM setting.
		if (m_SoundMute)
		{
			return;
		}

		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect () == 0) 
		{
			return;
		}

		switch(nIndex)
		{
		case EFFECT_SOUND.Voice_Bat:
			SoundSource.PlayOneShot(VOICE_BAT);
			break;
		case EFFECT_SOUND.Voice_BlueBird:
			SoundSource.PlayOneShot(VOICE_BLUEBIRD);
			break;
		case EFFECT_SOUND.Voice_Carmel:
			SoundSource.PlayOneShot(VOICE_CARMEL);
			break;
		case EFFECT_SOUND.Voice_Dolphin:
			SoundSource.PlayOneShot(VOICE_DOLPHIN);
			break;
		case EFFECT_SOUND.Voice_Elephant:
			SoundSource.PlayOneShot(VOICE_ELEPHANT);
			break;
		case EFFECT_SOUND.Voice_Fox:
			SoundSource.PlayOneShot(VOICE_FOX);
			break;
		case EFFECT_SOUND.Voice_Goose:
			SoundSource.PlayOneShot(VOICE_GOOSE);
			break;
		case EFFECT_SOUND.Voice_Monkey:
			SoundSource.PlayOneShot(VOICE_MONKEY);
			break;
		case EFFECT_SOUND.Voice_Mushroom:
			SoundSource.PlayOneShot(VOICE_MUSHROOM);
			break;
		case EFFECT_SOUND.Voice_Pig:
			SoundSource.PlayOneShot(VOICE_PIG);
			break;
		case EFFECT_SOUND.Voice_Bear:
			SoundSource.PlayOneShot(VOICE_BEAR);
			break;
		case EFFECT_SOUND.Voice_Rabbit:
			SoundSource.PlayOneShot(VOICE_RABBIT);
			break;
		case EFFECT_SOUND.Voice_Snake:
			SoundSource.PlayOneShot(VOICE_SNAKE);
			break;
		case EFFECT_SOUND.Voice_Unicorn:
			SoundSource.PlayOneShot(VOICE_UNICORN);
			break;
		case EFFECT_SOUND.Voice_Zebra:
			SoundSource.PlayOneShot(VOICE_ZEBRA);
			break;
		case EFFECT_SOUND.Voice_Penguin:
			SoundSource.PlayOneShot(VOICE_PENGUIN);
			break;
		case EFFECT_SOUND.Voice_HumanRabbit:
			SoundSource.PlayOneShot(VOICE_HUMANRABBIT);
			break;
		case EFFECT_SOUND.Voice_HumanUnicorn:
			SoundSource.PlayOneShot(VOICE_HUMANUNICORN);
			break;
		case EFFECT_SOUND.Voice_HumanZebra:
			SoundSource.PlayOneShot(VOICE_HUMANZEBRA);
			break;
		case EFFECT_SOUND.Voice_HumanCamel:
			SoundSource.PlayOneShot(VOICE_HUMANCAMEL);
			break;
		case EFFECT_SOUND.SE_EventReward:
			SoundSource.PlayOneShot(SE_EVENTREWARD);
			break;
		}
	}

	public void InitMapEffectSound(int nEpisode)
	{
		_nEffectEpisode = nEpisode;
		// Cleared here and set only by the delayed coroutine, so PlayBGM(BGM.Game) called within
		// the first two seconds does not start the ambient track.
		_bInit = false;

		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			return;
		}

		SoundSourceEffect.volume = 0f;
		StartCoroutine (CorInitMapEffectSound (nEpisode));
	}

	IEnumerator CorInitMapEffectSound(int nEpisode)
	{
		// If PlayMapEffectSound runs during this wait, its StopAllCoroutines cancels the wait, so
		// the track is not started twice.
		yield return new WaitForSeconds(2f);
		_bInit = true;
		if (!_bEffectOff)
		{
			PlayMapEffectSound(nEpisode);
		}
	}

	public void PlayMapEffectSound(int nEpisode)
	{
		_nEffectEpisode = nEpisode;

		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			return;
		}

		// Stops every coroutine on this component, including a pending delayed start and any fade
		// still in progress, before the new load and fade-in begin.
		StopAllCoroutines ();
		_bEffectOff = false;
		_bFadeOut = false;

		SoundSourceEffect.volume = 0f;
		SoundSourceEffect.Stop ();
		Resources.UnloadAsset (SoundSourceEffect.clip);
		SoundSourceEffect.clip = null;

		StartCoroutine (CorLoadEffectSound());
		StartCoroutine (CorVolumeUp(true));
	}

	public void OffMapEffectSound()
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			return;
		}

		// Stores the playback position so the next fade-in for this episode resumes from it.
		// Unlike StopMapEffectSound, the stop is immediate with no fade.
		_fEffectSoundTime [_nEffectEpisode - 1] = SoundSourceEffect.time;

		SoundSourceEffect.Stop ();
		Resources.UnloadAsset (SoundSourceEffect.clip);
		SoundSourceEffect.clip = null;
	}

	public void StopMapEffectSound()
	{
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM () == 0) 
		{
			return;
		}
		
		_bFadeOut = true;
		// Fades only the volume: the source is not stopped and its clip stays loaded.
		StartCoroutine (CorVolumeUp(false));
	}

	IEnumerator CorLoadEffectSound()
	{
		ResourceRequest request = Resources.LoadAsync ("Sound/MapScene/Effect/Episode_" + _nEffectEpisode, typeof(AudioClip));
		yield return request;

		if (_bEffectOff)
		{
			yield break;
		}

		SoundSourceEffect.clip = request.asset as AudioClip;
	}

	IEnumerator CorVolumeUp(bool bUp)
	{
		if (bUp)
		{
			yield return new WaitForSeconds (0.5f);

			while (true) 
			{
				if (SoundSourceEffect.clip != null)
				{
					break;
				}
				
				yield return new WaitForEndOfFrame();
			}
			
			// Seeks to the position saved by OffMapEffectSound or by the fade-out, or 0 for an
			// episode never stopped.
			SoundSourceEffect.time = _fEffectSoundTime [_nEffectEpisode - 1];

			SoundSourceEffect.Play ();

			// Five steps of 0.1 every 0.05 seconds take the volume from 0 to 0.5 in about a
			// quarter second. The line after the loop then sets it to 1.
			for (int i = 0; i < 5; i++) 
			{
				if (_bFadeOut)
				{
					yield break;
				}

				if( SoundSourceEffect.volume >= 1f )
				{
					break;
				}
				
				SoundSourceEffect.volume += 0.1f;
				yield return new WaitForSeconds (0.05f);
			}

			SoundSourceEffect.volume = 1f;
		}
		else
		{
			_fEffectSoundTime [_nEffectEpisode - 1] = SoundSourceEffect.time;

			// Mirrors the fade-in: from 1, five steps reach 0.5, and the line after the loop sets
			// it to 0.
			for (int i = 0; i < 5; i++) 
			{
				if( SoundSourceEffect.volume <= 0f )
				{
					break;
				}
				
				SoundSourceEffect.volume -= 0.1f;
				yield return new WaitForSeconds (0.05f);
			}

			SoundSourceEffect.volume = 0f;
		}
	}
}
