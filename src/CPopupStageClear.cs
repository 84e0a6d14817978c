/*
 * Popup for a cleared stage. Awake runs the shared setup, and the buttons restart the stage,
 * return to the map or advance. OnNextStartClick sets the result index and next current stage from
 * clear counts, saves user info, then closes through Ani_CloseBoard.
 */
using UnityEngine;
using System.Collections;

public class CPopupStageClear : CPopupStageBase
{
	public CPopupStageClear()
	{
		
	}

	void Awake()
	{
		CommonInit();
		Init();
	}

    // Use this for initialization
    void Start()
    {

    }

	// Update is called once per frame
	void Update()
	{
		
	}
	
	void Init()
	{
	}

	/// <summary>
	/// Opens the ready popup for the stage that is now current, which OnNextStartClick may have
	/// advanced.
	/// </summary>
	void Show_StageReadyPopup()
	{
		int curStage = CFileManger.mcd_userInfo.iStage_current;
		SingletonNotCreate<CMainSceneManager>.Instance.ShowPopupStageReady_Cor(curStage,true);
	}

	/// <summary>
	/// Brings the top UI back, waits 0.1 s, then branches on iResult_Index: 2 opens the ready
	/// popup, and any other value goes to the map.
	/// </summary>
	IEnumerator Ani_CloseBoard()
	{
		if(SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
		}

		yield return new WaitForSeconds(0.1f);

		if((Singleton<MyInfo>.Instance.iResult_Index == 2))
		{
			Show_StageReadyPopup();
		}
		else
		{
			Go_MoveMapScene();
		}

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		yield return 0;
	}
	
	/// <summary>
	/// Runs the shared teardown, clears the global friend list so the next popup starts empty, then
	/// runs CUtil.DestroyFields on this popup.
	/// </summary>
	void Popup_Destroy()
	{
		base.Popup_Destroy();
		
		CFileManger.listStageInfoFriendGlobal.Clear();
		CUtil.DestroyFields<CPopupStageClear>(this);
	}

    /// <summary>
    /// Starts the map transition first, then decides what follows; an episode clear just sets the
    /// result index to 0.
    /// </summary>
    public void OnNextStartClick()
    {
		Go_MoveMapScene();
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear == true)
		{
			Singleton<MyInfo>.Instance.iResult_Index = 0;
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
		}
		else
		{
			// nMaxStage falls back to m_nOldStage when that stage differs from the current one and
			// has been cleared; for example, current 8 and old 7 with clear count 1 give 7.
			int nMaxStage = CFileManger.mcd_userInfo.iStage_current;
			if(Singleton<MyInfo>.Instance.m_nOldStage != nMaxStage)
			{
				
				
				if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[Singleton<MyInfo>.Instance.m_nOldStage-1].iStage_ClearCount > 0)
				{
					nMaxStage = Singleton<MyInfo>.Instance.m_nOldStage;
				}
			}
			
			if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage-1].iStage_ClearCount > 0)
			{
				Singleton<MyInfo>.Instance.iResult_Index = 1;
				
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1)
				{
					
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;
					
					// At an episode's last stage that is also the maximum stage, with no episode
					// open, the result becomes 0 and the board closes without advancing.
					if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1].iEpisode_End == 1 && CFileManger.mcd_userInfo.iStage_current == CFileManger.mcd_userInfo.iStage_max
					   && Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen() == false)
					{
						Singleton<MyInfo>.Instance.iResult_Index = 0;
						SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
						CFileManger.SaveUserInfoFile();
						StartCoroutine(Ani_CloseBoard());
						return;
					}
					
					// Advances by one from the current stage, or from m_nOldStage when they match;
					// for example, old 7 and nMaxStage 7 give current 8.
					if(nMaxStage != Singleton<MyInfo>.Instance.m_nOldStage)
					{
						CFileManger.mcd_userInfo.iStage_current = CFileManger.mcd_userInfo.iStage_current + 1;
					}
					else
					{
						CFileManger.mcd_userInfo.iStage_current = Singleton<MyInfo>.Instance.m_nOldStage + 1;
					}
					
					CFileManger.SaveUserInfoFile();
				}
			}
			else
			{
				// The stage is not cleared, so the result is 0 and the current stage stays.
				Singleton<MyInfo>.Instance.iResult_Index = 0;
			}
		}
		StartCoroutine(Ani_CloseBoard());
    }

    public void OnReStartClick()
    {
		
		// Tears this popup down first, then opens the ready popup for the static stage index.
		Popup_Destroy();
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady(CPopupStageBase.m_nStageIndex,true,false);

    }

    public void OnCloseClick()
    {
		Go_MoveMapScene();
		
    }
}
