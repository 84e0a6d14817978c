/*
 * Opens and closes the main scene's popups for infinity mode, surveys, rewards, attendance,
 * notices, ranking, the main event offer and boasting. Most popups follow one pattern. A public
 * Create_ method starts a coroutine that, if no instance exists, loads the prefab from Resources,
 * instantiates it under a root offset, calls its Init_Popup and plays the open sound. The matching
 * Destroy_ method destroys the instance, clears both the instance and the prefab field, then picks
 * what comes next. That next step can be another popup, a scene switch or advancing the startup
 * popup queue through CStartPopupManager.NextPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager>
{
	/// <summary>
	/// Closing this popup sets m_nSelectStageIndex to the stage after m_nIndunOpenStage, so if
	/// m_nIndunOpenStage is 7 the index becomes 8. It then opens the first pending follow-up in
	/// priority order: boast score, boast level, achievement finish, else the stage-ready popup for
	/// that index.
	/// </summary>
	public void Destroy_PopupOpenInfinity()
	{
		if(m_ObjPopupOpenInfinity != null)
		{
			GameObject.Destroy(m_ObjPopupOpenInfinity);
			m_ObjPopupOpenInfinity = null;
			// Dropping the prefab reference means the next Create_ call loads it again through
			// Resources.Load.
			Prefab_PopupOpenInfinity = null;

			m_nSelectStageIndex = SingletonNotCreate<CFileManger>.Instance.m_nIndunOpenStage + 1;

			// Each flag is cleared before its popup opens, so the chain cannot show the same boast
			// twice. Passing true lets Destroy_PopupBoast carry the chain on to the level boast,
			// the achievement or stage ready.
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup){
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast(emRewardType.BoastScore, true);
			}else if(SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup){
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast(emRewardType.BoastLevel, true);
			}else if(!string.IsNullOrEmpty(SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc)){
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievementFinish(true);
			}else{
				Create_PopupStageReady(m_nSelectStageIndex);
			}

		}
	}



	#region[무한모드 준비 창]

	/// <summary>
	/// Unity runs a started coroutine up to its first yield during StartCoroutine, so the popup
	/// exists by the time this returns.
	/// </summary>
	public void Create_PopupInfinityReady()
	{
		StartCoroutine(Cor_Create_PopupInfinityReady());
	}
	
	IEnumerator Cor_Create_PopupInfinityReady()
	{
		// Guards against duplicates: a second call while the popup is open does nothing, not even
		// the sound.
		if (m_ObjPopupInfinityReady == null)
		{		
			if (Prefab_PopupInfinityReady == null)
			{
				Prefab_PopupInfinityReady = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_InfinityReady");
			}
			
			m_ObjPopupInfinityReady = Instantiate(Prefab_PopupInfinityReady, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// worldPositionStays false keeps the prefab's local layout relative to the new parent
			// instead of preserving its world placement.
			m_ObjPopupInfinityReady.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
			m_ObjPopupInfinityReady.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupInfinityReady.GetComponent<CPopupInfinityReady>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Routing on close: in the map scene, start loads the infinity scene and cancel does nothing
	/// more. In the infinity scene, start loads the second infinity scene and cancel returns to the
	/// map. In any other scene, closing only destroys the popup.
	/// </summary>
	public void Destroy_PopupInfinityReady(bool bStart)
	{
		if(m_ObjPopupInfinityReady != null)
		{
			GameObject.Destroy(m_ObjPopupInfinityReady);
			m_ObjPopupInfinityReady = null;
			Prefab_PopupInfinityReady = null;

			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
			{
				if(bStart)
				{
					StartCoroutine(MapSceneGoInfinity(false));
				}
			}
			else if(Application.loadedLevelName.Equals(SceneManager.strSceneNameInfinityScene))
			{
				if(bStart)
				{
					StartCoroutine(MapSceneGoInfinity(true));
				}
				else
				{
					StartCoroutine(InfinityGoMapScene());
				}
			}
		}	
	}
	
	IEnumerator MapSceneGoInfinity(bool bInfinity2)
	{
		// Waits for the loading screen coroutine to finish before switching, so the scene change
		// happens behind it.
		yield return StartCoroutine(SingletonNotCreate<CLodingNotAniManager>.Instance.CorShowLoading(CSceneChageManager.emSceneType.InfinityScene));
		
		if(bInfinity2)
		{
			// Both branches copy the current score into m_lPrevIndunScore before the switch,
			// keeping the last run's score available after the scene changes.
			SingletonNotCreate<CFileManger>.Instance.m_lPrevIndunScore = SingletonNotCreate<CFileManger>.Instance.m_lIndunScore;
			SceneManager.SwitchScene(SceneManager.strSceneNameInfinityScene2);
		}
		else
		{
			SingletonNotCreate<CFileManger>.Instance.m_lPrevIndunScore = SingletonNotCreate<CFileManger>.Instance.m_lIndunScore;
			SceneManager.SwitchScene(SceneManager.strSceneNameInfinityScene);
		}
	}

	#endregion


	public void Create_PopupInfinityResult()
	{
		StartCoroutine(Cor_Create_PopupInfinityResult());
	}
	
	IEnumerator Cor_Create_PopupInfinityResult()
	{
		if (m_ObjPopupInfinityResult == null)
		{		
			if (Prefab_PopupInfinityResult == null)
			{
				Prefab_PopupInfinityResult = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_InfinityResult");
			}
			
			m_ObjPopupInfinityResult = Instantiate(Prefab_PopupInfinityResult, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupInfinityResult.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
			m_ObjPopupInfinityResult.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupInfinityResult.GetComponent<CPopupInfinityResult>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// On restart, the ready popup reopens only while m_lIndunSecond is above zero; at 0 or below
	/// the close popup is shown instead. Without restart, control returns to the map scene.
	/// </summary>
	public void Destroy_PopupInfinityResult(bool bReStart)
	{
		if(m_ObjPopupInfinityResult != null)
		{	
			GameObject.Destroy(m_ObjPopupInfinityResult);
			m_ObjPopupInfinityResult = null;
			Prefab_PopupInfinityResult = null;

			if(bReStart)
			{
				if(SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond > 0)
				{
					Create_PopupInfinityReady();
				}
				else
				{
					Create_PopupInfinityClose();
				}
			}
			else
			{
				StartCoroutine(InfinityGoMapScene());
			}
		}		
	}


	#region[무한모드 일시 정지]

	/// <summary>
	/// The pause popup is parented under m_Root2Offset, unlike the result and ready popups, which
	/// use m_Root1Offset.
	/// </summary>
	public void Create_PopupInfinityPause()
	{
		StartCoroutine(Cor_Create_PopupInfinityPause());
	}
	
	IEnumerator Cor_Create_PopupInfinityPause()
	{
		if (m_ObjPopupInfinityPause == null)
		{		
			if (Prefab_PopupInfinityPause == null)
			{
				Prefab_PopupInfinityPause = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_InfinityPause");
			}
			
			m_ObjPopupInfinityPause = Instantiate(Prefab_PopupInfinityPause, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupInfinityPause.GetComponent<RectTransform>().SetParent(m_Root2Offset.transform, false);
			m_ObjPopupInfinityPause.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupInfinityPause.GetComponent<CInfinityPause>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Exiting removes the boss and deactivates all blocks before setting the game-over state, so
	/// that state starts from a cleared board. Otherwise only the pause flag is lowered and play
	/// resumes.
	/// </summary>
	public void Destroy_PopupInfinityPause(bool bGameExit)
	{
		if(m_ObjPopupInfinityPause != null)
		{
			GameObject.Destroy(m_ObjPopupInfinityPause);
			m_ObjPopupInfinityPause = null;
			Prefab_PopupInfinityPause = null;
			
			if(bGameExit)
			{
				CInBossManager.Instance.Remove();
				CInBlockManager.Instance.InActiveAllBlock();
				CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameOver;
			}
			else
			{
				CInBlockGame.Instance.m_IsGamePause = false;
			}
		}		
	}

	#endregion


	#region[설문 조사 창]
	
	/// <summary>
	/// The type and stage are passed straight to CPopupServey.Init_Popup; this method keeps
	/// neither.
	/// </summary>
	public void Create_PopupServey(emServeyType mType, int nStage)
	{
		StartCoroutine(Cor_Create_PopupServey(mType, nStage));
	}
	
	IEnumerator Cor_Create_PopupServey(emServeyType mType, int nStage)
	{
		if (m_ObjPopupServey == null)
		{		
			if (Prefab_PopupServey == null)
			{
				Prefab_PopupServey = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Servey");
			}
			
			m_ObjPopupServey = Instantiate(Prefab_PopupServey, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupServey.GetComponent<RectTransform>().SetParent(m_Root2Offset.transform, false);
			m_ObjPopupServey.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupServey.GetComponent<CPopupServey>().Init_Popup(mType, nStage);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Only the LOOPBOSS, LOOPNORMAL, START and LOOPMIDDLEBOSS survey types go on to the result
	/// popup; any other type just closes.
	/// </summary>
	public void Destroy_PopupServey(emServeyType mType)
	{
		if(m_ObjPopupServey != null)
		{
			GameObject.Destroy(m_ObjPopupServey);
			m_ObjPopupServey = null;
			Prefab_PopupServey = null;

			if(mType == emServeyType.LOOPBOSS || mType == emServeyType.LOOPNORMAL || mType == emServeyType.START || mType == emServeyType.LOOPMIDDLEBOSS)
			{
				StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.Show_ResultPopup());
			}
		}				
	}
	
	#endregion

	#region[ 업데이트 보상 팝업 ]
	
	public void Create_PopupUpdateReward()
	{
		StartCoroutine(Cor_Create_PopupUpdateReward());
	}
	
	/// <summary>
	/// Unlike most popups here, this one keeps the prefab's own scale because localScale is not
	/// reset after parenting.
	/// </summary>
	IEnumerator Cor_Create_PopupUpdateReward()
	{
		if (m_ObjPopupUpdateReward == null)
		{		
			if (Prefab_PopupUpdateReward == null)
			{
				Prefab_PopupUpdateReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_UpdateReward");
			}
			
			m_ObjPopupUpdateReward = Instantiate(Prefab_PopupUpdateReward, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupUpdateReward.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);

			m_ObjPopupUpdateReward.GetComponent<CPopupUpdateReward>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Closing advances the startup popup queue, so the next queued popup appears after this one.
	/// </summary>
	public void Destroy_PopupUpdateReward()
	{
		if(m_ObjPopupUpdateReward != null)
		{
			GameObject.Destroy(m_ObjPopupUpdateReward);
			m_ObjPopupUpdateReward = null;
			Prefab_PopupUpdateReward = null;   

			CStartPopupManager.NextPopup();
		}		
	}

	#endregion
	
	
	
	
	
	#region[푸쉬 보상 팝업]
	
	public void Create_PopupPushReward(int nIndex)
	{
		StartCoroutine(Cor_Create_PopupPushReward(nIndex));
	}
	
	/// <summary>
	/// The index is handed to CPopupPushReward.Init_Popup to choose what it shows.
	/// </summary>
	IEnumerator Cor_Create_PopupPushReward(int nIndex)
	{
		if (m_ObjPopupPushReward == null)
		{		
			if (Prefab_PopupPushReward == null)
			{
				Prefab_PopupPushReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_PushReward");
			}
			
			m_ObjPopupPushReward = Instantiate(Prefab_PopupPushReward, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupPushReward.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);

			m_ObjPopupPushReward.GetComponent<CPopupPushReward>().Init_Popup(nIndex);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Unlike the update reward popup, closing this one does not advance the startup popup queue.
	/// </summary>
	public void Destroy_PopupPushReward()
	{
		if(m_ObjPopupPushReward != null)
		{
			GameObject.Destroy(m_ObjPopupPushReward);
			m_ObjPopupPushReward = null;
			Prefab_PopupPushReward = null;
		}		
	}
	
	#endregion
	
	
	
	#region[출석 이벤트]
	
	public void Create_PopupAttend()
	{
		StartCoroutine(Cor_Create_PopupAttend());
	}
	
	IEnumerator Cor_Create_PopupAttend()
	{
		if (m_ObjPopupAttend == null)
		{		
			if (Prefab_PopupAttend == null)
			{
				Prefab_PopupAttend = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Attend");
			}
			
			m_ObjPopupAttend = Instantiate(Prefab_PopupAttend, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupAttend.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);

			m_ObjPopupAttend.GetComponent<CPopupAttend>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Closing marks the attendance popup as shown (1) and resets the attendance count to 0.
	/// </summary>
	public void Destroy_PopupAttend()
	{
		if(m_ObjPopupAttend != null)
		{
			GameObject.Destroy(m_ObjPopupAttend);
			m_ObjPopupAttend = null;
			Prefab_PopupAttend = null;

			SingletonNotCreate<CMainSceneManager>.Instance.m_nShowAttendPopup = 1;
			SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount = 0;

			// The queue advances only when the loaded level is the map scene and the scene-change
			// manager also reports MapScene; in other cases closing stops here.
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				CStartPopupManager.NextPopup();
			}
		}		
	}
	
	#endregion
	
	
	
	
	#region[오늘 공지사항 팝업]
	
	/// <summary>
	/// No prefab is built: the stored notice text m_strNoticePop is shown through the network
	/// message box as a notice-type message.
	/// </summary>
	public void Create_PopupNotice()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.Show_NetWorkMessageBox(Map_Define.emMessagePopupType.emMessagePopupType_Noitce, SingletonNotCreate<CMainSceneManager>.Instance.m_strNoticePop);
	}
	
	#endregion


	#region[랭킹 팝업]
	
	/// <summary>
	/// Requests ranking data from the server rather than building the popup; Show_PopupRanking
	/// builds it. A nonzero m_nMyGradeBadge is cleared first, the map UI is refreshed if present,
	/// and the game ranking is requested whatever mType is. Otherwise FRIEND requests friend
	/// ranking, GAME requests game ranking, and any other type sends nothing.
	/// </summary>
	public void Create_PopupRanking(emListRankingType mType)
	{
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeBadge != 0)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeBadge = 0;

			// The map UI manager instance is checked for null because this can run without one.
			if(SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
			}

			StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(false, false, 0));
		}
		else
		{
			if(mType == emListRankingType.FRIEND)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendFriendRankingToServer(false));
			}
			else if(mType == emListRankingType.GAME)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(false, false, 0));
			}
		}
	}
	
	public void Show_PopupRanking(emListRankingType mType)
	{
		StartCoroutine(Cor_Create_PopupRanking(mType));
	}
	
	/// <summary>
	/// Builds the ranking popup for mType, once the data is requested through Create_PopupRanking.
	/// </summary>
	IEnumerator Cor_Create_PopupRanking(emListRankingType mType)
	{
		if (m_ObjPopupRanking == null)
		{		
			if (Prefab_PopupRanking == null)
			{
				Prefab_PopupRanking = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Ranking");
			}
			
			m_ObjPopupRanking = Instantiate(Prefab_PopupRanking, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			// This SetParent keeps the world position, unlike the RectTransform calls above; only
			// the scale is reset to 1 afterwards.
			m_ObjPopupRanking.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupRanking.transform.localScale = new Vector3(1, 1, 1);
			
			// The popup's component is CPopupKakaoRanking, and it receives the ranking type to
			// show.
			m_ObjPopupRanking.GetComponent<CPopupKakaoRanking>().Init_Popup(mType);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Uses the same two-part map scene check as the attendance popup before advancing the startup
	/// queue.
	/// </summary>
	public void Destroy_PopupRanking()
	{
		if(m_ObjPopupRanking != null)
		{
			GameObject.Destroy(m_ObjPopupRanking);
			m_ObjPopupRanking = null;
			Prefab_PopupRanking = null;

			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				CStartPopupManager.NextPopup();
			}
		}
	}
	
	#endregion


	#region[지난주 랭킹 보상 팝업]
	
	public void Create_PopupRankingReward()
	{
		StartCoroutine(Cor_Create_PopupRankingReward());
	}
	
	/// <summary>
	/// Shows the reward popup; its contents come from CPopupRankingReward.Init_Popup with no
	/// arguments.
	/// </summary>
	IEnumerator Cor_Create_PopupRankingReward()
	{
		if (m_ObjPopupRankingReward == null)
		{		
			if (Prefab_PopupRankingReward == null)
			{
				Prefab_PopupRankingReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_RankingReward");
			}
			
			m_ObjPopupRankingReward = Instantiate(Prefab_PopupRankingReward, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupRankingReward.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupRankingReward.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupRankingReward.GetComponent<CPopupRankingReward>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Closing this reward popup does not advance the startup queue.
	/// </summary>
	public void Destroy_PopupRankingReward()
	{
		if(m_ObjPopupRankingReward != null)
		{
			GameObject.Destroy(m_ObjPopupRankingReward);
			m_ObjPopupRankingReward = null;
			Prefab_PopupRankingReward = null;
		}		
	}
	
	#endregion


	#region[랭킹 보상 정보 팝업]
	
	/// <summary>
	/// nGrade is forwarded unchanged to CPopupRankingRewardDesc.Init_Popup.
	/// </summary>
	public void Create_PopupRankingRewardDesc(int nGrade)
	{
		StartCoroutine(Cor_Create_PopupRankingRewardDesc(nGrade));
	}
	
	IEnumerator Cor_Create_PopupRankingRewardDesc(int nGrade)
	{
		if (m_ObjPopupRankingRewardDesc == null)
		{		
			if (Prefab_PopupRankingRewardDesc == null)
			{
				Prefab_PopupRankingRewardDesc = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_RankingRewardDesc");
			}
			
			m_ObjPopupRankingRewardDesc = Instantiate(Prefab_PopupRankingRewardDesc, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupRankingRewardDesc.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupRankingRewardDesc.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupRankingRewardDesc.GetComponent<CPopupRankingRewardDesc>().Init_Popup(nGrade);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	public void Destroy_PopupRankingRewardDesc()
	{
		if(m_ObjPopupRankingRewardDesc != null)
		{
			GameObject.Destroy(m_ObjPopupRankingRewardDesc);
			m_ObjPopupRankingRewardDesc = null;
			Prefab_PopupRankingRewardDesc = null;
		}		
	}
	
	#endregion
	
	
	#region[내 계급 정보 팝업]
	
	/// <summary>
	/// bUp is forwarded to CPopupMyGrade.Init_Popup, which decides how it is shown.
	/// </summary>
	public void Create_PopupMyGrade(bool bUp)
	{
		StartCoroutine(Cor_Create_PopupMyGrade(bUp));
	}
	
	IEnumerator Cor_Create_PopupMyGrade(bool bUp)
	{
		if (m_ObjPopupMyGrade == null)
		{		
			if (Prefab_PopupMyGrade == null)
			{
				Prefab_PopupMyGrade = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_RankingMyGrade");
			}
			
			m_ObjPopupMyGrade = Instantiate(Prefab_PopupMyGrade, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupMyGrade.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupMyGrade.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupMyGrade.GetComponent<CPopupMyGrade>().Init_Popup(bUp);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	public void Destroy_PopupMyGrade()
	{
		if(m_ObjPopupMyGrade != null)
		{
			GameObject.Destroy(m_ObjPopupMyGrade);
			m_ObjPopupMyGrade = null;
			Prefab_PopupMyGrade = null;
		}		
	}
	
	#endregion
	
	
	#region[ 메인 상점 팝업[이벤트 상품만 출력 ]

	/// <summary>
	/// Skips the popup and advances the startup queue when m_nEventGoodView is negative, for
	/// example -1. It also skips when no event good has an iEvent_Seq equal to it; for a value of 3
	/// with no entry of sequence 3, nothing is shown.
	/// </summary>
	public void Create_PopupMainEvent()
	{
		CFileManger.mcd_KakaoEventGood Eventdata = null;

		if(SingletonNotCreate<CMainSceneManager>.Instance.m_nEventGoodView < 0)
		{
			CStartPopupManager.NextPopup();
			return;
		}
		else
		{
			// List.Find returns the first match, so if sequence numbers repeat only the first
			// matching event good is shown.
			Eventdata =  SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo.Find(data => data.iEvent_Seq.Equals(SingletonNotCreate<CMainSceneManager>.Instance.m_nEventGoodView));
		
			if(Eventdata == null)
			{
				CStartPopupManager.NextPopup();
				return;
			}
		}

		StartCoroutine(Cor_Create_PopupMainEvent(Eventdata));
	}
	
	/// <summary>
	/// The event data found by Create_PopupMainEvent is passed in, so this coroutine does no lookup
	/// of its own.
	/// </summary>
	System.Collections.IEnumerator Cor_Create_PopupMainEvent(CFileManger.mcd_KakaoEventGood Eventdata)
	{
		if (m_ObjPopupMainEvent == null)
		{		
			if (Prefab_PopupMainEvent == null)
			{
				Prefab_PopupMainEvent = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoMainEvent");
			}
			
			m_ObjPopupMainEvent = Instantiate(Prefab_PopupMainEvent, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			m_ObjPopupMainEvent.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupMainEvent.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupMainEvent.GetComponent<CPopupMainEvent>().Init_Popup(Eventdata);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// With bGoShop the shop opens on its event tab and m_bMainEventGoShop is set; the startup
	/// queue is not advanced here. Without it, the queue advances straight away.
	/// </summary>
	public void Destroy_PopupMainEvent(bool bGoShop)
	{
		if(m_ObjPopupMainEvent != null)
		{
			GameObject.Destroy(m_ObjPopupMainEvent);
			m_ObjPopupMainEvent = null;
			Prefab_PopupMainEvent = null;

			if(bGoShop)
			{
				m_bMainEventGoShop = true;
				Create_PopupShop( Map_Define.emShopItem.emShopItem_Event);//이벤트탭으로
			}
			else
			{
				CStartPopupManager.NextPopup();
			}
		}	
	}
	
	#endregion


	#region[자랑하기 친구 선택 팝업]
	
	/// <summary>
	/// Opens the list for choosing which friend to boast to.
	/// </summary>
	public void Create_PopupBoastFriendList()
	{
		StartCoroutine(Cor_Create_PopupBoastFriendList());
	}
	
	IEnumerator Cor_Create_PopupBoastFriendList()
	{
		if (m_ObjPopupBoastFriendList == null)
		{		
			if (Prefab_PopupBoastFriendList == null)
			{
				Prefab_PopupBoastFriendList = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_BoastFriendList");
			}
			
			m_ObjPopupBoastFriendList = Instantiate(Prefab_PopupBoastFriendList, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupBoastFriendList.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupBoastFriendList.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupBoastFriendList.GetComponent<CPopupBoastFriendList>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}
	
	/// <summary>
	/// Closing sets m_bShowMapEffect and starts the map manager's Craete_OpenLine coroutine, so the
	/// map effect plays after the friend list is gone.
	/// </summary>
	public void Destroy_PopupBoastFriendList()
	{
		if(m_ObjPopupBoastFriendList != null)
		{
			GameObject.Destroy(m_ObjPopupBoastFriendList);
			m_ObjPopupBoastFriendList = null;
			Prefab_PopupBoastFriendList = null;

			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
			StartCoroutine(SingletonNotCreate<CMapManager>.Instance.Craete_OpenLine());
		}		
	}
	
	#endregion


	#region[ 자랑하기 ]
	
	/// <summary>
	/// isShowReady carries through the whole boast chain and decides whether it can end at the
	/// stage-ready popup.
	/// </summary>
	public void Create_PopupBoast(emRewardType mType, bool isShowReady)
	{
		StartCoroutine(Cor_Create_PopupBoast(mType, isShowReady));
	}
	
	IEnumerator Cor_Create_PopupBoast(emRewardType mType, bool isShowReady)
	{
		if (m_ObjPopupBoast == null)
		{		
			if (Prefab_PopupBoast == null)
			{
				Prefab_PopupBoast = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Boast");
			}
			
			m_ObjPopupBoast = Instantiate(Prefab_PopupBoast, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjPopupBoast.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupBoast.transform.localScale = new Vector3(1, 1, 1);
			
			m_ObjPopupBoast.GetComponent<CPopupBoast>().Init_Popup(mType, isShowReady);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}	
		
		yield return 0;
	}

	
	/// <summary>
	/// Continues the chain of follow-up popups. After a level boast: achievement finish if
	/// m_StrResultAchievementDesc is non-empty, else stage ready if isShowReady, else nothing.
	/// After any other boast, a pending level boast comes first.
	/// </summary>
	public void Destroy_PopupBoast(emRewardType mType, bool isShowReady)
	{
		if(m_ObjPopupBoast != null)
		{
			GameObject.Destroy(m_ObjPopupBoast);
			m_ObjPopupBoast = null;
			Prefab_PopupBoast = null;


			if(mType == emRewardType.BoastLevel)
			{
				if(!string.IsNullOrEmpty(SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc)){
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievementFinish(isShowReady);
				}else if(isShowReady){
					Create_PopupStageReady(m_nSelectStageIndex);
				}
			}
			else
			{
				// The level flag is cleared before reopening, so the level boast's own close takes
				// the BoastLevel branch and cannot loop. A score boast with the flag set shows the
				// level boast next, then the achievement or stage ready.
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup){
					SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = false;
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast(emRewardType.BoastLevel, isShowReady);
				}else if(!string.IsNullOrEmpty(SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc)){
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievementFinish(isShowReady);
				}else if(isShowReady){
					Create_PopupStageReady(m_nSelectStageIndex);
				}
			}
		}		
	}
	
	#endregion
	
}
