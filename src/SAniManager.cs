/*
 * Plays the end-of-stage sequence for a clear or a game over. It shows a face object, switches the
 * cat animation, saves item timers, and drives a mission-font Animator through its result state
 * and back. It then records tutorial completion and may send logs. The Animator comes from an
 * instantiated bundle prefab unless one is assigned, and Reset_MissionFont rebuilds it.
 * isPlayingInCorGameClear stays true for the whole of either sequence.
 */
using UnityEngine;
using System.Collections;

public class SAniManager : SingletonNotCreate<SAniManager>
{
	public 				Transform							m_traAnimationPanel;
	public 				GameObject							m_objOffsetFace;
	
	[SerializeField]
	private				Animator						_aniMissionFont;

	private				string							_strDefaultAniName	= "aniMissionFont";
	
	[HideInInspector]
	public 				bool							isPlayingInCorGameClear;
	
	private	void	Awake()
	{
		// An assigned Animator takes priority; only when none is set is the prefab loaded,
		// instantiated under m_traAnimationPanel and its Animator taken. If the bundle lookup
		// returns null, the field stays null and both sequences skip the banner.
		if(_aniMissionFont == null)
		{
			GameObject missionFont = Singleton<MyInfo>.Instance.GetSpineBundleGameObject("preMissionFont_fb");
			
			if(missionFont != null)
			{
				missionFont = GameObject.Instantiate(missionFont) as GameObject;
				
				if(missionFont != null)
				{
					missionFont.transform.parent = m_traAnimationPanel;
					_aniMissionFont = missionFont.GetComponent<Animator>();
				}
			}
		}
	}
	
	public void Reset_MissionFont()
	{
		// The current banner object is destroyed first so only one instance stays under the panel,
		// then a fresh one is built the same way as in Awake.
		if(_aniMissionFont != null)
			GameObject.Destroy(_aniMissionFont.gameObject);
		_aniMissionFont = null;
		
		GameObject missionFont = Singleton<MyInfo>.Instance.GetSpineBundleGameObject("preMissionFont_fb");
		
		if(missionFont != null)
		{
			missionFont = GameObject.Instantiate(missionFont) as GameObject;
			
			if(missionFont != null)
			{
				missionFont.transform.parent = m_traAnimationPanel;
				_aniMissionFont = missionFont.GetComponent<Animator>();
			}
		}
	}
	
	public IEnumerator CorStart()
	{
		isPlayingInCorGameClear = false;
		yield return 0;
	}
	
	public void StartGameClear()
	{
		StartCoroutine(CorGameClear());
	}
	
	public IEnumerator CorGameClear()
	{
		isPlayingInCorGameClear = true;
		m_objOffsetFace.SetActive(true);
		
		// The win animation plays only when nCheerSelected is 0.
		if(SingletonNotCreate<CGameCatManager>.Instance.widthCat.nCheerSelected == 0)
		{
			SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni( Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Win1 );
		}
		
		Singleton<CItemCoolTimeManager>.Instance.saveTimerUserData();
		SingletonNotCreate<CUIManager>.Instance.UIHelpBoxFadeOut();
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_gameClear);
		
		if(_aniMissionFont != null)
		{
			_aniMissionFont.enabled = true;
			// Value 1 selects the clear banner; CorGameOver uses 2, and both reset the parameter
			// to 0 afterwards. The parameter name comes from MyGameInfo.aniState.
			_aniMissionFont.SetInteger( Singleton<MyGameInfo>.Instance.aniState, 1 );
			
			// Polls every 0.1 s until the Animator is no longer in its default state.
			while (_aniMissionFont.GetCurrentAnimatorStateInfo(0).IsName(_strDefaultAniName))
			{
				yield return new WaitForSeconds (0.1f);
			}
			
			yield return new WaitForSeconds (0.1f);
			// Waits out the new state's length. A 1.5 s state gives about 1.6 s after leaving the
			// default state, plus polling delay.
			yield return new WaitForSeconds (_aniMissionFont.GetCurrentAnimatorStateInfo(0).length);
		
			_aniMissionFont.SetInteger( Singleton<MyGameInfo>.Instance.aniState, 0 );
			yield return new WaitForSeconds (0.1f);
			_aniMissionFont.enabled = false;
		}
		
		m_objOffsetFace.SetActive(false);
		
		isPlayingInCorGameClear = false;
		// The record is written first, and the file is loaded again before the upload starts.
		Save_TutorialEndInfo();
		
		if( SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline )
		{
			SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialEndInfoFile();
			StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendTutorialEndAllInfo() );
		}
	}
	
	public void StartGameOver()
	{
		StartCoroutine(CorGameOver());
	}
	
	public IEnumerator CorGameOver()
	{
		isPlayingInCorGameClear = true;
		m_objOffsetFace.SetActive(true);
		
		// Unlike CorGameClear, each manager is null-checked here, and the cat switches to the lose
		// animation unconditionally.
		if(SingletonNotCreate<CGameCatManager>.Instance != null)
		{
			SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni( Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Lose );
		}
		
		if(Singleton<CItemCoolTimeManager>.Instance != null)
		{
			Singleton<CItemCoolTimeManager>.Instance.saveTimerUserData();
		}
		
		if(SingletonNotCreate<CUIManager>.Instance != null)
		{
			SingletonNotCreate<CUIManager>.Instance.UIHelpBoxFadeOut();
		}
		
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_gameOver);

		if(_aniMissionFont != null)
		{
			_aniMissionFont.enabled = true;
			_aniMissionFont.SetInteger( Singleton<MyGameInfo>.Instance.aniState, 2 );
			
			while (_aniMissionFont.GetCurrentAnimatorStateInfo(0).IsName(_strDefaultAniName))
			{
				yield return new WaitForSeconds (0.1f);
			}
			
			yield return new WaitForSeconds (0.1f);
			yield return new WaitForSeconds (_aniMissionFont.GetCurrentAnimatorStateInfo(0).length);
		
			_aniMissionFont.SetInteger( Singleton<MyGameInfo>.Instance.aniState, 0 );
			yield return new WaitForSeconds (0.1f);
			
			_aniMissionFont.enabled = false;
		}
		else
		{
			Debug.LogError("devlog test _aniMissionFont == null");
		}
			
		if(m_objOffsetFace != null)
		{
			m_objOffsetFace.SetActive(false);
		}
		
		isPlayingInCorGameClear = false;
		Save_TutorialEndInfo();
		
		if( SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline )
		{
			SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialEndInfoFile();
			StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendTutorialEndAllInfo() );
		}
	}
	
	void Save_TutorialEndInfo()
	{
		// m_nStartTutorial is cleared at the end, so only the first clear or game over after it is
		// set appends a record.
		if( SingletonNotCreate<CMainSceneManager>.Instance.m_nStartTutorial )
		{
			SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialEndInfoFile();
			
			string strNowTime = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			
			CLogFileManager.mcd_TutorialInfo mcd_HelperInfo = new CLogFileManager.mcd_TutorialInfo();
			
				mcd_HelperInfo.strNow_Time				= strNowTime;
				mcd_HelperInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString( Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut );
				mcd_HelperInfo.iLogin_OS				= Singleton<MyInfo>.Instance.myOS;
				mcd_HelperInfo.strStage					= SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.strStage;
				
			SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Add( mcd_HelperInfo );
			
			SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialEndInfoFile();
			
			SingletonNotCreate<CMainSceneManager>.Instance.m_nStartTutorial = false;
		}
	}
}
