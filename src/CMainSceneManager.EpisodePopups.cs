/*
 * Starts stage games and opens and closes the popups of the main scene, keeping each popup's live
 * instance and cached prefab in fields of this class. Most popups share one pattern: a public
 * Create_ method starts a coroutine that does nothing if an instance already exists; otherwise it
 * loads the prefab from Resources if it is not cached, instantiates it under a root offset
 * transform, resets its scale, calls its Init_Popup and plays the open sound. The matching
 * Destroy_ method destroys the instance and nulls both the instance and the prefab, so the next
 * Create_ loads the prefab again. Several Destroy_ methods then open the next step, such as the
 * shop, the ranking, the result popup, stage ready or the story book. Go_BossGame and
 * CorGo_CanvasTutorial save the stage choice, refresh the UI and hand control to the scene change
 * manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CMainSceneManager: SingletonNotCreate<CMainSceneManager>
{
	//--------------------------------------------------------------------------------------------------------------------
	//	Stage 게임을 시작하는 코드
	//		nStageIndex: 다음으로 이동할 Stage의 Index 값
	//--------------------------------------------------------------------------------------------------------------------
    IEnumerator Go_BossGame(int nStageIndex)
	{
        // Sets the start flag on the singleton before anything else, so it is already true while
        // this coroutine waits below.
        SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart = true;

		// Stores the chosen stage as the current stage and saves it before the heart is spent and
		// before the scene changes.
		CFileManger.mcd_userInfo.iStage_current = nStageIndex;

		CFileManger.SaveUserInfoFile();

		// 하트를 다운시키고 UI에서의 숫자도 조절
		yield return new WaitForSeconds(0.1f);
		// Spends one heart after a short 0.1 second wait; the UI refresh that follows shows the
		// new count.
		SingletonNotCreate<CHeartManager>.Instance.downUIHeartTimes();
		
        // 맵 씬에서 진입시 UI를 갱신 (남은 시간 등)
        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType==CSceneChageManager.emSceneType.MapScene && SingletonNotCreate<CMapUIManager>.Instance !=null)
            SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();

        // The top UI manager exists only in some scenes, so it is refreshed only when present.
        if(SingletonNotCreate<CGameUITopManager>.Instance!=null)
            SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		
		// Boss difficulty picks which boss cost is taken from gold. With 1, iBossItem1 is
		// subtracted; with 2, iBossItem2 is subtracted. Any other value, such as the -1 set by the
		// tutorial path, takes nothing. Example: 500 gold at difficulty 2 with iBossItem2 of 120
		// leaves 380.
		if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 1)
		{
			// The long gold value is cast to int, so the subtraction is done in int and the result
			// is widened back to long.
			int mygold = (int)CFileManger.mcd_userInfo.lUser_gold;
			CFileManger.mcd_userInfo.lUser_gold = mygold - SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem1;
		}
		else if( SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 2)
		{
			int mygold = (int)CFileManger.mcd_userInfo.lUser_gold;
			CFileManger.mcd_userInfo.lUser_gold = mygold - SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem2;
		}
		// A second save is needed because the gold change happens after the first save.
		CFileManger.SaveUserInfoFile();

        // The current scene type chooses the transition. A start from the map scene uses
        // MapToGameScene, and any other scene, such as a replay from inside a game, uses
        // GameToGameScene.
        if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.GameToGameScene);
		else
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapToGameScene);
        // Yields once so the coroutine ends on the next frame, after the scene change has been
        // requested.
        yield return 0;	
	}
	//--------------------------------------------------------------------------------------------------------------------
	//	Stage 게임을 튜토리얼 화면을 호출하는 코드
    //--------------------------------------------------------------------------------------------------------------------
	public void Go_CanvasTutorial()
	{
		// Runs as a coroutine because the server calls must finish before the scene changes.
		StartCoroutine(CorGo_CanvasTutorial());
	}
	public IEnumerator CorGo_CanvasTutorial()
	{
		// The tutorial always runs as stage 1, whatever stage the user last played.
		CFileManger.mcd_userInfo.iStage_current = 1;

		// The three server calls run in order, and each one is awaited, so the stage info, the
		// stage play and the game start reach the server in that order before the scene changes.
		yield return StartCoroutine(Singleton<CDataManager>.Instance.setStageInfoToGameSever(1));
        yield return StartCoroutine(Singleton<CDataManager>.Instance.setStagePlayToGameSever(1));
        yield return StartCoroutine(Singleton<CDataManager>.Instance.SendGameStartToServer());

        // 맵 씬에서 진입시 UI를 갱신 (남은 시간 등)
        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene && SingletonNotCreate<CMapUIManager>.Instance != null)
            SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();

		// Stops map effect sounds before leaving the map for the game scene.
		CMapSoundManager.instance.OffMapEffectSound();

        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
            SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		
		// Setting boss difficulty to -1 matches neither 1 nor 2, so no boss cost is charged on
		// this path. Unlike Go_BossGame, no heart is spent and no gold is taken here.
		SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = -1;
		// 씬 전환
        SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapToGameScene);
        // Yields once so the coroutine ends on the next frame.
        yield return 0;	
	}
	//------------------------------------------------------------------------------------------------
	//	게임을 종료할 때 사용하는 Function
	//------------------------------------------------------------------------------------------------
    public void Create_PopupExit(Map_Define.emExitMode mMode)
    {
        // The popup is built in a coroutine; the caller returns at once.
        StartCoroutine(Cor_Create_PopupExit(mMode));
    }
    IEnumerator Cor_Create_PopupExit(Map_Define.emExitMode mMode)
	{
        // A second call while the exit popup is open does nothing.
        if (m_ObjPopupExit == null)
        {
            // The prefab is loaded once and kept until Destroy_PopupExit clears it.
            if (Prefab_PopupExit == null)
                Prefab_PopupExit = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_GameOut");

            m_ObjPopupExit = Instantiate(Prefab_PopupExit, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            // The exit popup is the only one here placed under m_RootExitOffset. Passing false
            // keeps the prefab's local layout relative to that root instead of its world position.
            m_ObjPopupExit.transform.SetParent(m_RootExitOffset.transform, false);
            m_ObjPopupExit.transform.localScale = new Vector3(1f, 1f, 1f);
			// The exit mode is passed to the popup's CExitManager, which decides how it behaves.
			m_ObjPopupExit.GetComponent<CExitManager>().Init_Popup(mMode);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
    }
    /// <summary>
    /// Closes the exit popup only if one is open; otherwise it does nothing.
    /// </summary>
    public void Destroy_PopupExit()
    {
        if (m_ObjPopupExit != null)
        {
            DestroyObject(m_ObjPopupExit);
            m_ObjPopupExit = null;
            // Clearing the cached prefab makes the next Create_PopupExit load it from Resources
            // again.
            Prefab_PopupExit = null;
        }
    }
	//------------------------------------------------------------------------------------------------
	//	하트가 다차서 받지 못할 때 보여준다
	//------------------------------------------------------------------------------------------------
    public void Create_PopupGetHeart()
    {
    }
    public void Destroy_PopupGetHeart()
    {
    }
	//------------------------------------------------------------------------------------------------
	//	게임 하트가 0개일 때 보여주는 팝업창
	//------------------------------------------------------------------------------------------------
    public void Create_PopupNoMoreLives()
    {
        // Shown when the player has no hearts left; the popup is built in a coroutine.
        StartCoroutine(Cor_Create_PopupNoMoreLives());
    }
    IEnumerator Cor_Create_PopupNoMoreLives()
	{
        // Only one no-more-hearts popup can be open at a time.
        if (m_ObjPopupNoMoreLives == null)
        {
            if (Prefab_PopupNoMoreLives == null)
                Prefab_PopupNoMoreLives = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_NoMoreHeart");

            m_ObjPopupNoMoreLives = Instantiate(Prefab_PopupNoMoreLives, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            // Placed under m_Root1Offset with worldPositionStays false, so the prefab keeps its
            // local layout.
            m_ObjPopupNoMoreLives.transform.SetParent(m_Root1Offset.transform, false);
            m_ObjPopupNoMoreLives.transform.localScale = new Vector3(1f, 1f, 1f);
            m_ObjPopupNoMoreLives.GetComponent<CPopupNoMoreHeart>().Init_Popup();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}
    /// <summary>
    /// nIndex chooses what follows the close. With 1 the popup only closes; with 2 it opens the
    /// heart shop; any other value also only closes. Nothing happens if no popup is open.
    /// </summary>
    public void Destroy_PopupNoMoreLives(int nIndex)
    {
        if (m_ObjPopupNoMoreLives != null)
        {
            DestroyObject(m_ObjPopupNoMoreLives);
            m_ObjPopupNoMoreLives = null;
            Prefab_PopupNoMoreLives = null;

            if (nIndex == 1)
                return;
            else if (nIndex == 2)
            {
                // The flag is set before the shop opens, so it is already true when the shop popup
                // starts.
                m_bPrevShowNoMoreHeart = true;
                Create_PopupShop(Map_Define.emShopItem.emShopItem_Heart);
            }
        }
    }
	
    //------------------------------------------------------------------------------------------------
	//	지옥 프레임을 화면에 출력 합니다.
	//------------------------------------------------------------------------------------------------
    public void Create_PopupHellOfFrame()
	{
        // Builds the popup in a coroutine.
        StartCoroutine(Cor_Create_PopupHellOfFrame());
	}
    IEnumerator Cor_Create_PopupHellOfFrame()
	{
        if(_ObjPopupHellOfFrame == null)
        {
            if (Prefab_PopupHellOfFrame == null)
                Prefab_PopupHellOfFrame = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_HellOfFrame");

            _ObjPopupHellOfFrame = Instantiate(Prefab_PopupHellOfFrame, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            // This SetParent call keeps the world position (the default), unlike the exit and
            // no-more-hearts popups. The scale is then reset to 1.
            _ObjPopupHellOfFrame.transform.SetParent(m_Root1Offset.transform);
            _ObjPopupHellOfFrame.transform.localScale = new Vector3(1f, 1f, 1f);
            _ObjPopupHellOfFrame.GetComponent<CPopupHellOfFrame>().Init_Popup();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}
    /// <summary>
    /// Closing this popup always opens the game ranking popup, but only if this popup was open.
    /// </summary>
    public void Destroy_PopupHellOfFrame()
    {
        if (_ObjPopupHellOfFrame != null)
        {
            DestroyObject(_ObjPopupHellOfFrame);
            _ObjPopupHellOfFrame = null;
            Prefab_PopupHellOfFrame = null;

            // 랭킹 팝업!
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRanking(emListRankingType.GAME);
        }
    }
	//------------------------------------------------------------------------------------------------
	//	튜토리얼 보상 팝업을 화면에 출력 합니다.
	//------------------------------------------------------------------------------------------------
    public void Create_PopupTutorialReward()
	{
        // Builds the tutorial reward popup in a coroutine.
        StartCoroutine(Cor_Create_PopupTutorialReward());
	}
    IEnumerator Cor_Create_PopupTutorialReward()
	{
        // Only one tutorial reward popup can be open at a time.
        if (_ObjPopupTutorialReward == null)
        {
            if (Prefab_PopupTutorialReward == null)
                Prefab_PopupTutorialReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_TutorialReward");

            _ObjPopupTutorialReward = Instantiate(Prefab_PopupTutorialReward, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            _ObjPopupTutorialReward.transform.SetParent(m_Root1Offset.transform);
            _ObjPopupTutorialReward.transform.localScale = new Vector3(1f, 1f, 1f);
            _ObjPopupTutorialReward.GetComponent<CPopupTutorialReward>().Init_Popup();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}
    /// <summary>
    /// Closing the reward popup clears auto start and then shows the result popup. Nothing happens
    /// if the reward popup was not open.
    /// </summary>
    public void Destroy_PopupTutorialReward()
    {
        if (_ObjPopupTutorialReward != null)
        {
            DestroyObject(_ObjPopupTutorialReward);
            _ObjPopupTutorialReward = null;
            Prefab_PopupTutorialReward = null;

            // Auto start is cleared before the result popup coroutine starts, so that popup begins
            // with the flag already false.
            SingletonNotCreate<CMainSceneManager>.Instance.m_bAutoStart = false;

            // 결과 팝업 출력
            StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.Show_ResultPopup());
        }
    }
	//================================================================================================
	//	업적 관련 팝업 코드
	//	. 업적 팝업
	//	. 업적 완료 했을 때 나오는 팝업
	//================================================================================================


	//------------------------------------------------------------------------------------------------
	//	친구에게 하트를 무는 않게 하는 Popup
	//------------------------------------------------------------------------------------------------
    public void Create_PopupDontSendHeart()
    {
        // Builds the popup in a coroutine; a second call while it is open does nothing.
        StartCoroutine(Cor_Create_PopupDontSendHeart());
    }
    IEnumerator Cor_Create_PopupDontSendHeart()
    {
        if (_ObjPopupDontSendHeart == null)
        {
            if (Prefab_PopupDontSendHeart == null)
                Prefab_PopupDontSendHeart = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_DontSendHeart");

            _ObjPopupDontSendHeart = Instantiate(Prefab_PopupDontSendHeart, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            _ObjPopupDontSendHeart.transform.SetParent(m_Root1Offset.transform);
            _ObjPopupDontSendHeart.transform.localScale = new Vector3(1f, 1f, 1f);
            _ObjPopupDontSendHeart.GetComponent<CPopupDontSendHeart>().Init_Popup();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
        yield return 0;
    }
    /// <summary>
    /// Closes the popup and clears the cached prefab, with no follow-up popup.
    /// </summary>
    public void Destroy_PopupDontSendHeart()
    {
        if (_ObjPopupDontSendHeart != null)
        {
            DestroyObject(_ObjPopupDontSendHeart);
            _ObjPopupDontSendHeart = null;
            Prefab_PopupDontSendHeart = null;
        }
    }

	//------------------------------------------------------------------------------------------------
	//	수령할 업적이 있는지 확인 후 보여준다
	//------------------------------------------------------------------------------------------------
    public void Create_PopupAchievement(bool bShowReadyPopup)
    {
		// bShowReadyPopup is passed down unchanged, and Destroy_PopupAchievement later uses it to
		// choose which popup follows.
		StartCoroutine(Cor_Create_PopupAchievement(bShowReadyPopup));
    }
	//------------------------------------------------------------------------------------------------
	// 받지않은 업적이 있는지
	//------------------------------------------------------------------------------------------------
    IEnumerator Cor_Create_PopupAchievement(bool bShowReadyPopup)
    {
		// The server request is made only while no achievement popup is open. This coroutine
		// builds no popup itself; Show_PopupAchievement is the method that instantiates it.
		if (_ObjPopupAchievement == null)
		{
			yield return StartCoroutine(Singleton<CDataManager>.Instance.SetAchievementToServer(bShowReadyPopup));
		}
		yield return 0;
	}

	//------------------------------------------------------------------------------------------------
	//	업적 획득
	//------------------------------------------------------------------------------------------------
	public void Show_PopupAchievement(bool bShowReadyPopup)
	{
		// A second call while the achievement popup is open does nothing.
		if (_ObjPopupAchievement == null)
		{
			if (Prefab_PopupAchievement == null)
				Prefab_PopupAchievement = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Achievement");

			// The item prefab is loaded as well and handed to the popup, which uses it for its
			// entries. Both prefabs are cleared together on close.
			if (Prefab_AchievementItem == null)
				Prefab_AchievementItem = (GameObject)Resources.Load("NewResources/Prefabs/Popup/AchievementItem");

			_ObjPopupAchievement = Instantiate(Prefab_PopupAchievement, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

			_ObjPopupAchievement.transform.SetParent(m_Root1Offset.transform);
			_ObjPopupAchievement.transform.localScale = new Vector3(1f, 1f, 1f);
			_ObjPopupAchievement.GetComponent<CPopupAchievement>().Init_Popup(Prefab_AchievementItem, bShowReadyPopup);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
	}
	/// <summary>
	/// After closing, the flag decides what opens next: either stage ready for the selected stage,
	/// or the next start popup on the map.
	/// </summary>
	public void Destroy_PopupAchievement(bool bShowReadyPopup)
	{
		if (_ObjPopupAchievement != null)
		{
			DestroyObject(_ObjPopupAchievement);
			_ObjPopupAchievement = null;
			Prefab_AchievementItem = null;
			Prefab_PopupAchievement = null;

            // With the flag set and the loaded scene named "MapScene", stage ready reopens for
            // m_nSelectStageIndex. Its second argument is false when the scene change type is
            // MapScene and true otherwise.
            if (bShowReadyPopup)
            {
                if (bShowReadyPopup && Application.loadedLevelName.Equals("MapScene"))
                {
                    if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                        Create_PopupStageReady(m_nSelectStageIndex, false);
                    else
                        Create_PopupStageReady(m_nSelectStageIndex, true);
                }
            }
            else
            {
                // Without the flag, the start popup queue moves on only when the map scene is
                // loaded and the scene type is MapScene; otherwise nothing follows.
                if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {
                    // 스타트 팝업을 띤다
                    CStartPopupManager.NextPopup();
                }
            }
		}
	}

	//------------------------------------------------------------------------------------------------
	//	업적을 완료하면 보여준다
	//------------------------------------------------------------------------------------------------
    public void Create_PopupAchievementFinish(bool bShowReadyPopup)
    {
        // The flag is passed on so the follow-up after close can be chosen.
        StartCoroutine(Cor_Create_PopupAchievementFinish(bShowReadyPopup));
    }
    IEnumerator Cor_Create_PopupAchievementFinish(bool bShowReadyPopup)
	{
        // Only one achievement finish popup can be open at a time.
        if (_ObjPopupAchievementFinish == null)
        {
            if (Prefab_PopupAchievementFinish == null)
                Prefab_PopupAchievementFinish = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_AchievementFinish");

            _ObjPopupAchievementFinish = Instantiate(Prefab_PopupAchievementFinish, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            _ObjPopupAchievementFinish.transform.SetParent(m_Root1Offset.transform);
            _ObjPopupAchievementFinish.transform.localScale = new Vector3(1f, 1f, 1f);
            _ObjPopupAchievementFinish.GetComponent<CPopupAchievementFinish>().Init_Popup(bShowReadyPopup);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}

	/// <summary>
	/// bGoAchievementPopup chooses between returning to the achievement list and going on to stage
	/// ready. bShowReadyPopup is passed through in both cases.
	/// </summary>
	public void Destroy_PopupAchievementFinish(bool bGoAchievementPopup, bool bShowReadyPopup)
	{
		if (_ObjPopupAchievementFinish != null)
		{
			DestroyObject(_ObjPopupAchievementFinish);
			_ObjPopupAchievementFinish = null;
			Prefab_PopupAchievementFinish = null;

            // Clears the achievement result description on close.
            SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc = string.Empty;

            // Reopening the achievement list passes bShowReadyPopup on, so the stage ready popup
            // can still follow when that list is closed.
            if (bGoAchievementPopup)
                Create_PopupAchievement(bShowReadyPopup);
            else
            {
                // Uses the same rule as Destroy_PopupAchievement: stage ready opens only for the
                // "MapScene" level, and the scene type chooses its second argument.
                if (bShowReadyPopup && Application.loadedLevelName.Equals("MapScene"))
                {
                    if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                        Create_PopupStageReady(m_nSelectStageIndex, false);
                    else
                        Create_PopupStageReady(m_nSelectStageIndex, true);
                }
            }
		}
	}
	//================================================================================================
	//	메일 보관함
	//================================================================================================

	//------------------------------------------------------------------------------------------------
	//	수령한 메일 결과를 출력합니다.
	//------------------------------------------------------------------------------------------------
    public void Create_PopupShowMail(emMailType mType, int nRewardType,CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo)
    {
        // Arguments are passed unchanged to the popup's ReceiveItem.Init_Popup.
        StartCoroutine(Cor_Create_PopupShowMail( mType, nRewardType, mMailInfo, mFriendInfo));
    }
    IEnumerator Cor_Create_PopupShowMail(emMailType mType, int nRewardType,CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo)
	{ 
        // Only one mail result popup can be open at a time; later calls with other mail are
        // ignored until it is closed.
        if (m_ObjPopupShowMail == null)
        {
            if (Prefab_PopupShowMail == null)
                Prefab_PopupShowMail = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_ReceiveItem");

            m_ObjPopupShowMail = Instantiate(Prefab_PopupShowMail, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

			// Parented through its RectTransform with worldPositionStays false, so the UI layout
			// stays relative to m_Root1Offset. The scale is not reset here.
			m_ObjPopupShowMail.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
            m_ObjPopupShowMail.GetComponent<ReceiveItem>().Init_Popup(mType, nRewardType,mMailInfo, mFriendInfo);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}
    /// <summary>
    /// After closing, a message goes to the friend only if _bSendHeart is true and the mail type is
    /// one of those below. Other types, or a false flag, only close the popup.
    /// </summary>
    public void Destroy_PopupShowMail(emMailType mType, CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo, bool _bSendHeart)
    {
        if (m_ObjPopupShowMail != null)
        {
            DestroyObject(m_ObjPopupShowMail);
            m_ObjPopupShowMail = null;
            Prefab_PopupShowMail = null;

			//! 친구에게 하트보내기 
            if (mType == emMailType.SEND)
            {
                // Each branch first shows the loading indicator and then starts the message
                // coroutine. The indicator is not hidden in this method.
                if (_bSendHeart)
                {
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);				
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "하트를 보냅니다",Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false));					  
                }
            }
			//! 친구 깨우기
            else if (mType == emMailType.WAKEUP)
            {
					// Wake-up mail uses the same SendLives popup type as the send branch, with its
					// own text.
					if (_bSendHeart)
						{
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);											
						StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 깨웁니다.", Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false));				        
                    }
            }
			//! 친구 초대
            else if (mType == emMailType.INVITE)
            {
					// Invite mail uses the InviteFriend popup type.
					if (_bSendHeart)
						{					
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);				
						StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_InviteFriend, false));				
                    }
            }
			//! 하트 요청
            else if (mType == emMailType.REQUESTKEY)
            {
					// Request mail uses the AskFriend popup type.
					if (_bSendHeart)
					{
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);				
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_AskFriend, false));			
                    }
            }

			//! 정복 자랑하기
            else if (mType == emMailType.BOASTSCORE)
            {
					// Score boast mail uses the BoastScore popup type.
					if (_bSendHeart)
					{						
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);			
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastScore, false));				
                    }
            }

			//! 레벨 자랑하기
            else if (mType == emMailType.BOASTLEVEL)
            {
					// Level boast mail uses the BoastLevel popup type.
					if (_bSendHeart)
					{						
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);				
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel, false));				
                    }
            }
			//! 에피소드 자랑하기
            else if (mType == emMailType.BOASTEPISODE)
            {
					// Episode boast mail uses the BoastEpisode popup type.
					if (_bSendHeart)
					{						
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);				
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode, false));				
                    }
            }
        }
    }
	//================================================================================================
	//	하트 상점
	//================================================================================================
    //------------------------------------------------------------------------------------------------
    //	에피소드 구매 팝업
    //------------------------------------------------------------------------------------------------
    public void Create_PopupBuyEpisode()
    {
        // Builds the buy episode popup in a coroutine.
        StartCoroutine(Cor_Create_PopupBuyEpisode());
    }
    IEnumerator Cor_Create_PopupBuyEpisode()
    {
        if (m_ObjPopupBuyEpisode == null)
        {
            if (Prefab_PopupBuyEpisode == null)
                Prefab_PopupBuyEpisode = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_BuyEpisode");

            m_ObjPopupBuyEpisode = Instantiate(Prefab_PopupBuyEpisode, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            // The only popup here placed under m_Root2Offset. SetParent keeps the world position,
            // and the scale is then reset to 1.
            m_ObjPopupBuyEpisode.transform.SetParent(m_Root2Offset.transform);
            m_ObjPopupBuyEpisode.transform.localScale = new Vector3(1f, 1f, 1f);
            m_ObjPopupBuyEpisode.GetComponent<CPopupBuyEpisode>().Init_Popup();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
        yield return 0;
    }
    /// <summary>
    /// Closes the popup and clears the cached prefab, with no follow-up.
    /// </summary>
    public void Destroy_PopupBuyEpisode()
    {
        if (m_ObjPopupBuyEpisode != null)
        {
            DestroyObject(m_ObjPopupBuyEpisode);
            m_ObjPopupBuyEpisode = null;
            Prefab_PopupBuyEpisode = null;
        }
    }
	//================================================================================================
	//	에피소드 클리어 팝업
	//================================================================================================
    public void Create_PopupNewEpisode(int mType)
    {
        // The int overload casts the value directly to the enum and uses the same path.
        Create_PopupNewEpisode((Map_Define.emPopupNewEpisodeType)mType);
    }
    public void Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType mType)
    {
        StartCoroutine(Cor_Create_PopupNewEpisode(mType));
    }
    IEnumerator Cor_Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType mType)
	{
        // Only one new episode popup can be open at a time.
        if (m_ObjPopupNewEpisode == null)
        {
            // 카메라 줌을 보통 상태로 변환
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();

            // Stage numbers are 1-based and listStageMapInfo is 0-based, so index nMaxStage - 1 is
            // the highest stage reached and nMaxStage - 2 is the one before it. Example:
            // iStage_max 21 gives index 19 for Complete and index 20 otherwise. Complete needs
            // iStage_max of at least 2.
            int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
            int nEpisode = 0;

            if (mType == Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Complete)
            {
                nEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 2].iEpisode_Number;

                // The review popup is requested only for the Complete type and only while online.
                if (Singleton<MyInfo>.Instance.isOnline)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.Show_ReviewPopup();
                }

            }
            else
                nEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 1].iEpisode_Number;

            if (Prefab_PopupNewEpisode == null)
                Prefab_PopupNewEpisode = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_NewEpisode");

            m_ObjPopupNewEpisode = Instantiate(Prefab_PopupNewEpisode, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            m_ObjPopupNewEpisode.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupNewEpisode.transform.localScale = new Vector3(1f, 1f, 1f);
            // The popup type is passed to CNewEpisodeManager, which chooses what it shows.
            m_ObjPopupNewEpisode.GetComponent<CNewEpisodeManager>().Init_Popup(mType);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }
		yield return 0;	
	}
    /// <summary>
    /// After closing, the story book may open. This happens when the line number of the highest
    /// stage is at least the defined maximum stage count.
    /// </summary>
    public void Destroy_PopupNewEpisode()
    {
        if (m_ObjPopupNewEpisode != null)
        {
            DestroyObject(m_ObjPopupNewEpisode);
            m_ObjPopupNewEpisode = null;
            Prefab_PopupNewEpisode = null;

            // 스테이지 호감도가 넘어간 경우 팝업 출력
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iLine_Number >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
            {
				// The episode and boss type are read from the current stage, not from the highest
				// stage used in the check above.
				Debug.Log("  *********************  "+SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iEpisode_Number);
				int num = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iEpisode_Number;
				int type = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iBoss_Type;
				// The story book opens only for a stage with a boss type above 0 in an odd,
				// positive episode. Example: episode 3 with boss type 1 sets story index 2.
				if (type > 0 && (num% 2 == 1) && num > 0){
			        Singleton<MyInfo>.Instance.Set_StoryIndex(num - 1);
			        is_UsingStoryBook = true;
					StartCoroutine(Create_PopupStoryBook());
				}
            }
        }
    }

    // 이벤트 팝업을 띄우기 전에 이벤트 팝업 부터 지우고 넘어 감.
    public void Destroy_PopupNewEpisodeAfterMoveCha(bool bBoast)
    {
        if (m_ObjPopupNewEpisode != null)
        {
            DestroyObject(m_ObjPopupNewEpisode);
            m_ObjPopupNewEpisode = null;
            Prefab_PopupNewEpisode = null;

            // The flag is set before Craete_OpenLine starts, so that coroutine already sees it
            // true.
            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;

			StartCoroutine(SingletonNotCreate<CMapManager>.Instance.Craete_OpenLine());
        }
    }
    // 에피소드 넘어가는 걸 성공적으로 출력한 경우, 하단 팝업을 하나 더 출력함 이 팝업을 지우면 안됨
    public IEnumerator Destroy_PopupNewEpisodeAndDestroyResultPopup(int nEpisode)
    {
        if (m_ObjPopupNewEpisode != null)
        {
            DestroyObject(m_ObjPopupNewEpisode);
            m_ObjPopupNewEpisode = null;
            Prefab_PopupNewEpisode = null;
            // The first episode clear flag is reset before Create_NewEpisodeOpen starts, so this
            // branch runs once. Later calls fall through to the ticket popup for nEpisode.
            if (m_bFirstEpisodeClear)
            {
                m_bFirstEpisodeClear = false;
                StartCoroutine(Create_NewEpisodeOpen());
            }
            else
            {
                StartCoroutine(ShowTicketPopup(nEpisode));
            }
        }
        // Yields once so the method ends on the next frame.
        yield return null;
    }

    /// <summary>
    /// The finish boss index on the map manager chooses the follow-up: odd waits for the final boss
    /// to appear, and even waits for the story book. ticket_Index is stored first so both paths can
    /// read it.
    /// </summary>
    IEnumerator ShowTicketPopup(int index){
	    ticket_Index = index;
	    // C# remainder keeps the sign, so a negative odd index gives -1, which matches neither
	    // branch. In that case only ticket_Index is set.
	    if(SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex % 2 == 1){
                // Clears the human click flag before the final boss appearance starts.
                SingletonNotCreate<CMainSceneManager>.Instance.is_HumanClick = false;
                yield return StartCoroutine(SingletonNotCreate<CMapManager>.Instance.AppearFinalBoss());
                }
            else if (SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex % 2 == 0)
            {
                ticket_Index = index;
                // The story book flag is set before the story book coroutine starts, so it is
                // already true while that runs.
                is_UsingStoryBook = true;
                yield return StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupStoryBook());
            }
        // Yields once after the chosen follow-up finishes.
        yield return 0;
    }
}
