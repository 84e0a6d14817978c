/*
 * Stage start popup. Awake runs the shared setup, grabs the mission description text and records
 * whether the popup was opened from inside a game. OnStartClick does nothing during a talk and
 * needs a heart or unlimited hearts. It then waits for the stage data flag, updates play info and
 * changes to the game scene, picking the scene change type by m_bInGame.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class CPopupStageReady : CPopupStageBase
{
	/// <summary>
	/// Static, so it carries across popups; it is set only while the map scene is loaded and is
	/// true when the scene change manager reports a type other than MapScene.
	/// </summary>
	[HideInInspector] public static bool m_bInGame = false;
	public bool m_bBossStage = false;

	public CPopupStageReady()
	{
		
	}
	
	void Awake()
	{
		CommonInit();
		
		m_descText = transform.Find("MainBoard/InfoBoard/StageReadyBoard/MissionBoard/UIText_Desc").GetComponent<UGUI_CustomText>();
		
		if(Application.loadedLevelName.Equals("MapScene") == true)
		{
			if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				m_bInGame = false;
			}
			else
			{
				m_bInGame = true;
			}
		}
		
		
	}
    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Polls each frame until the download sets _bCrateMiniMapOk, with the indicator shown
	/// meanwhile; only boss stages hide the indicator here.
	/// </summary>
	IEnumerator CorWaitDownLoadData()
	{
		if(_bCrateMiniMapOk == false)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
			while(_bCrateMiniMapOk == false)
			{
				yield return 0;
			}
			
			if(m_bBossStage == true)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
		}
		
		Ani_CloseBoard();
		yield return 0;
	}
	
	void Ani_CloseBoard()
	{
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
		}

		Go_MoveGameScene();
	}

	void Go_MoveGameScene()
	{
		StartCoroutine(Show_AniClose());
	}
	
	IEnumerator Show_AniClose()
	{
		// Records the chosen stage as current and builds a play key from the user number.
		CFileManger.mcd_userInfo.iStage_current = CPopupStageBase.m_nStageIndex;
		SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey = Singleton<MyUtil>.Instance.GetGUID(CFileManger.mcd_userInfo.strUser_no);
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck)
		{
			Singleton<MyGameInfo>.Instance.m_bBuyMoveItem = true;
		}
		else
		{
			Singleton<MyGameInfo>.Instance.m_bBuyMoveItem = false;
		}
		
		SingletonNotCreate<CHeartManager>.Instance.downUIHeartTimes();
		
		if(Application.loadedLevelName.Equals("MapScene") == true && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			if(SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
			}
		}

		CMapSoundManager.instance.OffMapEffectSound ();

		
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		
		// Reset again right before the scene change, as at the start of loading.
		SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = -1;
		
		if(m_bInGame == true)
		{
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.GameToGameScene);
		}
		else
		{
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapToGameScene);
		}
		
		Move_LargeBoard(true);
		
		yield return 0;
	}

    public void OnStartClick()
    {
		
		if(Singleton<CTalkManager>.Instance.m_bTalking == true)
		{
			return;
		}

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.StartButton_Click);


		int nHeart = CFileManger.mcd_userInfo.iHeart;

		// Goes ahead with any heart, any positive unlimited count or the -999 value; otherwise the
		// no-lives popup opens.
		if(nHeart > 0 || CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
		{
			StartCoroutine(CorWaitDownLoadData());
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNoMoreLives();
		}
    }
}
