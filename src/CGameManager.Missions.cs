/*
 * Turns the stage's play settings into an ordered list of mission slots and runs the coroutine
 * that holds input until the stage intro is over. WhatIsTheMission fills missonTypes,
 * missonTypesISClear and the comma-joined code string m_strMissionType, and shows each mission's
 * target in the UI. DataResultBaseSetting copies that code string into a result record, and the
 * IsThisMisson family and ThisMissonNum read missonTypes. CorHoldUntilGameStartOk sets the
 * exit-button lock and the quit-popup flag at its start and clears them only in its last lines,
 * while canTouch is switched on and off between its awaited steps. The remaining helpers handle
 * the stage-1 block highlight, the costume move bonus, achievement resets and a call-counted boom
 * effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static Map_Define;
using UnityEngine.SceneManagement;

public partial class CGameManager : SingletonNotCreate<CGameManager>
{
	/// <summary>
	/// Resets the stage fail counter whenever the stage being loaded differs from the one last
	/// played, then records the loaded stage as current, so replaying the same stage keeps the
	/// count growing. Example: last played 12 and loading 13 sets m_nStageFailCount to 0 and
	/// m_nPlayStageNumber to 13; loading 12 again leaves the fail count as it was.
	/// </summary>
	private void CheckItemsPurchasedInductionPlayCount()
	{
		if (CFileManger.Instance.mcd_stageInfo.iStage!=CMainSceneManager.Instance.m_nPlayStageNumber) 
		{
			CMainSceneManager.Instance.m_nStageFailCount = 0;
		}
		// This has to come after the comparison above; assigning first would make the two numbers
		// always equal, and the fail count would never be reset.
		CMainSceneManager.Instance.m_nPlayStageNumber = CFileManger.Instance.mcd_stageInfo.iStage;
	}

    void InitApplyItem()
    {
    }

    /// <summary>
    /// Resets or primes the per-stage achievement trackers in the game center manager; the flag
    /// arguments passed to the two Check calls are fixed here.
    /// </summary>
    void Init_Achievement()
    {
        Singleton<CGameCenterManager>.Instance.Check_AchSecClear(true, false);
        Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(false);
        Singleton<CGameCenterManager>.Instance.Init_AchiUseMagicCountStage();
		Singleton<CGameCenterManager>.Instance.Init_AchiOneStageItemUse();
		Singleton<CGameCenterManager>.Instance.Init_AchGetMagicBlock();
    }

    /// <summary>
    /// Delays the light by 0.5 seconds; WaitForSeconds runs on scaled time, so a zero
    /// Time.timeScale also holds this delay.
    /// </summary>
    IEnumerator CorShowLight()
    {
        yield return new WaitForSeconds(0.5f);
        splight.ShowLight();
    }

    //Item 구매 후 Play시서 10턴 정도 마다 FxBoom이 보장하는 코드
    void MakeAfterBuyItemFxBoom()
    {
        // The counter grows on every call, even while the effect is off, so it can already be at
        // 10 or more when is10TurnMakeFx turns on and the boom then fires on the very next call.
        makeFxCount++;

        // When enabled and at least ten calls have passed, the block at index 3 of ListNewBlock
        // becomes an up-down boom. The counter resets only when a block was actually changed, so
        // an empty or null list makes the next call try again. Example: calls 1 to 9 only count,
        // call 10 converts the block and resets to 0, and the next conversion is on call 20.
        if (is10TurnMakeFx && makeFxCount >= 10)
        {
            if(ListNewBlock != null && ListNewBlock.Count > 0)
            {
                ListNewBlock[3].typeFxBoom = emFxBoom.emFxBoom_upDown;
                ListNewBlock[3].SetFxBoom();

                makeFxCount = 0;
            }
        }
    }

    /// <summary>
    /// Builds one result log record for the current stage and adds it to the file manager's result
    /// list. isStart chooses whether the item fields describe entry into the stage or the items
    /// used and bought so far. Most log fields start from the same slash-prefixed placeholder, and
    /// the end time is left empty.
    /// </summary>
    public void DataResultBaseSetting( bool isStart )
    {
        // 기본 데이터 셋팅 부분
        CFileManger.mcd_newGameResult currentData = new CFileManger.mcd_newGameResult();

        currentData.iStage_no = SingletonNotCreate<CStageManger>.Instance.stageNum;
        currentData.strStage_Subno = CFileManger.Instance.mcd_stagePlay.strStageSubVer;
        currentData.strPlayKey = CMainSceneManager.Instance.m_strPlaykey;
        currentData.strEndStatus = "/0";
        currentData.strStart_time = this.strStartTime;
        currentData.strEnd_time = string.Empty;
        currentData.strPlay_scoreLog = "/0";
        currentData.strPlay_timeLog = "/0";
        currentData.strGetStarLog = "/0";
        currentData.strGetGoldLog = "/0";
        currentData.strLeft_blockLog = "/0";
        currentData.strUse_blockLog = "/0";
        
        
        // Holds whatever mission code string WhatIsTheMission last built through Set_MissionType.
        currentData.strMissionType = m_strMissionType;  // 미션 종류

        currentData.strButterflyCount = "/0";

		// A start record stores 101 in strStartItem when an item was used on entry and 0
		// otherwise, slash-prefixed like the other fields, and zeroes the remaining item fields.
		// An end record never sets strStartItem, so it keeps the value the new record starts with.
		if (isStart) 
		{
			int nUseItemCheck = 0;

			if (CMainSceneManager.Instance.m_bItemUseCheck) 
			{
				nUseItemCheck = 101;
			}

            currentData.strStartItem = "/" + nUseItemCheck;
            currentData.strUseItem = "/0";
            currentData.strContinue_item = "/0";
            currentData.strBuyItem = "/0";                         
		}
		else
		{
            // An end record takes its item fields from the exit button's running item strings and
            // from this class's strContinueItem, each with a slash in front.
            currentData.strUseItem = "/" + CUIButtonExit.Instance.m_strUsingItem;
            currentData.strContinue_item = "/" + strContinueItem;
            currentData.strBuyItem = "/" + CUIButtonExit.Instance.strBuyItem;
		}

		// Stage numbers start at 1 and listStageMapInfo starts at 0, hence the -1. The range and
		// null checks make a missing map entry count as no discount. Example: stage 7 reads index
		// 6, and any iItem_Discount above 0 records 1.
		if (!CRule.OutOfRange(currentData.iStage_no - 1, CFileManger.Instance.listStageMapInfo) && CFileManger.Instance.listStageMapInfo[(int)currentData.iStage_no - 1] != null)
        {
            if(CFileManger.Instance.listStageMapInfo[(int)currentData.iStage_no - 1].iItem_Discount > 0)
            {
                currentData.iHelpItemDiscount = 1;
            }
            else
            {
                currentData.iHelpItemDiscount = 0;
            }
		}
		else
		{
            currentData.iHelpItemDiscount = 0;
		}

        // Passes 0 as AddListGameResult's second argument for a start record and 1 for an end
        // record.
        int insertCount = 0;
        if (!isStart)
            insertCount = 1;
        CFileManger.Instance.AddListGameResult(currentData, insertCount);
    }
    /// <summary>
    /// Runs a stage's intro and keeps the player's controls locked until it ends. It fixes the
    /// orientation, plays the BGM for a normal or boss stage, runs tutorials and the boss intro,
    /// waits for isGameStart, shows the UI and the ready-go, sets up the new stage types and shows
    /// the first blocks. It finishes by releasing touch, items, orientation and the exit controls.
    /// </summary>
    IEnumerator CorHoldUntilGameStartOk()
    {
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);

        // Touch and the rail drag are turned off first so the player cannot move blocks during the
        // intro. endpop and isLock are set here and cleared only in this coroutine's last lines.
        canTouch = false;
        isHoldDropInRailMove = false;
        AppQuitManager.Instance.endpop = true;

        CUIButtonExit.Instance.isLock = true;

        // A numBossStageType of 0 is a normal stage, with the normal BGM and the cat hidden; any
        // other value plays the boss BGM and shows the cat.
        if (MyGameInfo.mcd_playInfo.numBossStageType == 0)
        {
            CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.Game1); // 사운드 Play
            SingletonNotCreate<CGameCatManager>.Instance.SetView(false);
        }
        else
        {
            SingletonNotCreate<CGameCatManager>.Instance.SetView(true);
            CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.GameBoss);
        }

        /* 튜토리얼 그림을 지우는 타이밍
         * 2스테이지 튜토리얼이 활성화 된 경우, 가이드 메세지가아닌 다른 메세지를 먼저 출력하는 문제 수정
         */

		if (CTutorialManager.Instance.index != 0 && CTutorialManager.Instance.index!=1 ) {
			// Tutorial indexes other than 0 and 1 play their tutorial coroutine here, before the
			// help box is initialised, and touch stays off while it runs.
			canTouch = false;

			yield return StartCoroutine (CTutorialManager.Instance.CorTutorial ());
		}

		SingletonNotCreate<CHelpBox>.Instance.Init ();

        // On normal stages the mission label takes the stage manager's mission text, except at
        // tutorial index 1, which skips it; boss stages call NoHelper instead.
        if (MyGameInfo.mcd_playInfo.numBossStageType == 0)
        {
            if(CTutorialManager.Instance.index != 1)
            {
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionText(SingletonNotCreate<CStageManger>.Instance.missionText);
            }
        }
        else
        {
            Singleton<CLableMissionEx>.Instance.NoHelper();
        }


		// Boss stages wait for the boss intro and then mark the game as started themselves. Normal
		// stages start themselves only at tutorial index 1; otherwise they turn touch on and the
		// loop below waits until isGameStart becomes true.
		if (MyGameInfo.mcd_playInfo.numBossStageType != 0)
		{
            yield return StartCoroutine(Singleton<CBossManager>.Instance.CorStartBossEvent());
            
			isGameStart = true;
            
		}
        else
        {
            if(CTutorialManager.Instance.index == 1)
            {
                isGameStart = true;
            }

            Singleton<CBossManager>.Instance.UIHpLabel.gameObject.SetActive(false);

            canTouch = true;
        }

        // Checks once per frame, since yield return 0 resumes on the next frame. On a normal stage
        // touch stays on during this wait.
        while (!isGameStart)
        {
            yield return 0;
        }

		SingletonNotCreate<CHelpBox>.Instance.DownCatHelpBox ();

		// Touch goes off again once the game starts, so the ready-go, the item effect and the
		// stage setup below run without input. It comes back on only in the final release.
		canTouch = false;

        SingletonNotCreate<CUIManager>.Instance.ShowUI();

		// Started without waiting, so the bought-item effect and its file save run alongside the
		// ready-go sound and animation.
		StartCoroutine (CorShowItemEffect ());

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.voice_redyGo);
        SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(emSpineGameCatAniType.emSpineGameCatAniType_ReadyGo);

        // Stage types 1 and 3 set up the sheave and then record the oil controller's last Y. Type
        // 2 moves the rail twice around the turn-count display: first by m_nBaseX minus this
        // turn's move count, then by the move count; e.g. a base of 5 and a move count of 2 pass 3
        // and then 2. Other stages pause 0.5 seconds unless the tutorial index is 0.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || 
			MyGameInfo.mcd_playInfo.m_nNewStageType == 3) 
		{
			yield return StartCoroutine(CorInitSheave());

            m_scrDOilController.SetLastY();
        }
		else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2) 
		{
			if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2) 
			{
                int moveCount = m_scrNewTypeStageHelper.GetThisTurnDataMoveCount(m_scrNewTypeStageHelper.m_nLeftTurn);

                yield return StartCoroutine(m_scrNewTypeStageHelper.CorMoveRailXWhenFirstStart(true, MyGameInfo.mcd_playInfo.m_nBaseX - moveCount));
                yield return StartCoroutine(m_scrNewTypeStageHelper.CorDisplyTurnCountWhenFirstStart());
                yield return StartCoroutine(m_scrNewTypeStageHelper.CorMoveRailXWhenFirstStart(true, moveCount));
                m_scrNewTypeStageHelper.SetDiplayTurnWhenFirstStart();
			}
		}
		else
		{
		    if (CTutorialManager.Instance.index != 0)
            {
                yield return new WaitForSeconds(0.5f);                
            }
		}

		// The start time is taken only after the intro animations, so dStartTime does not include
		// them. It is a Unix time in seconds, built from DateTime.Now.
		dStartTime = MyUtil.Instance.ConvertToUnixTimestampSeconds (System.DateTime.Now);

        ShowNewBlock();
        
        // The interactive tutorial at index 1 runs only while the stored first-tutorial flag reads
        // 1, and a missing key also counts as 1. Touch is off and privateBlockTimeScale is set to
        // 1 before it starts.
        if (CTutorialManager.Instance.index == 1 && CEncPlayerPreData.GetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 1) == 1)
        {
            canTouch = false;
            privateBlockTimeScale = 1;
			yield return StartCoroutine(SingletonNotCreate<CNewTutorialManager>.Instance.CorTutorial());
        }

        // After the new blocks are shown, CallDownCheckBlocks runs with false and the block time
        // scale is set to 1. A 0.1 second wait then comes before the mission and block-event
        // check.
        CallDownCheckBlocks(false);

        privateBlockTimeScale = 1;

        yield return new WaitForSeconds(0.1f);

        yield return StartCoroutine(CorCheckMissionAndWaitBlockEvent());
        
		// Only timed stages drop a block at this point.
		if (gameType == emGameType.emGameType_Time) 
		{
			DropBlock(false);
		}

        // Stage types 1 and 3 also play the AI block preview before the player gets control.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 ||
			MyGameInfo.mcd_playInfo.m_nNewStageType == 3) 
		{
			yield return StartCoroutine(m_scrNewTypeStageHelper.CorAIShowBlockPreview ());
        }
        
		// Final release: touch, item use, the gameplay orientation, the water bubbles and the exit
		// and quit controls are all turned on together, after every awaited step above.
		canTouch = true;
        isUsingItem = true;

        // gameplay mode only
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
        m_scrBubbleManagerInWater.ActionBubbleAnimation();

        AppQuitManager.Instance.endpop = false;

        CUIButtonExit.Instance.isLock = false;



    }

    /// <summary>
    /// Adds the current costume's iMoveProperties to S_allBlockCount and refreshes the count label.
    /// With no costume data the count is unchanged but still shown again. Each call adds the bonus
    /// again. Example: 20 plus a costume value of 3 shows 23.
    /// </summary>
    public void InitCostumeMove()
    {
        CFileManger.mcd_CostumeData data = CFileManger.Instance.GetCurrentCostumeData();
        if (data != null)
        {
            S_allBlockCount += data.iMoveProperties;
        }

        SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + CGameManager.Instance.S_allBlockCount);
    }

    /// <summary>
    /// Moves the highlight to local (0, 1.5, 0) rather than destroying it, and clears
    /// is_HighLightMove. CreateBlockHighlight can then reuse the same object, and
    /// SetObjBlockHighlightRePosition ignores moves until it is shown again.
    /// </summary>
    public void HideBlockhighlight()
    {
        if (obj_BlockHighlight != null)
        {
            obj_BlockHighlight.transform.localPosition = new Vector3(0, 1.5f, 0.0f);
            is_HighLightMove = false;
        }
    }

    /// <summary>
    /// Shows the highlight only while the stage-1 tutorial lock is on, the highlight is not already
    /// shown, and ixvetroDropCount is below 3. The object is made once under traLayerPlay and
    /// reused later, and each showing places it at one of two fixed local positions for landscape
    /// or portrait.
    /// </summary>
    public void CreateBlockHighlight()
    {
        
        if (isStage1TutorialLock && !is_HighLightMove && ixvetroDropCount < 3)
        {
            if (obj_BlockHighlight == null)
            {
                obj_BlockHighlight = Instantiate(blockHighlight) as GameObject;
                obj_BlockHighlight.transform.parent = traLayerPlay;

                // Landscape is used if either the app's orientation or the device's orientation
                // reports landscape; portrait is used only when neither does.
                if (CUtil.GetOrientationType() == emOrientation.LandscapView || CUtil.GetDeviceOrientationType() == emDeviceOrientation.LandscapeView) // 가로
                {
                    obj_BlockHighlight.transform.localPosition = new Vector3(-0.145f, 0.786f, 0.0f);
                }
                else // 세로
                {
                    obj_BlockHighlight.transform.localPosition = new Vector3(-0.12f, 0.625f, 0.0f);
                }
            }
            else
            {
                if (CUtil.GetOrientationType() == emOrientation.LandscapView || CUtil.GetDeviceOrientationType() == emDeviceOrientation.LandscapeView)
                {
                    obj_BlockHighlight.transform.localPosition = new Vector3(-0.145f, 0.786f, 0.0f);
                }
                else
                {
                    obj_BlockHighlight.transform.localPosition = new Vector3(-0.12f, 0.625f, 0.0f);
                }
            }

            // Each showing adds one to ixvetroFake and turns touch on. is_HighLightMove stays true
            // until HideBlockhighlight runs, and while it is true a second showing is blocked.
            ixvetroFake += 1;
            
            canTouch = true;
            is_HighLightMove = true;
        }

    }

    /// <summary>
    /// Moves the highlight only while it is shown; calls made while it is hidden or before it
    /// exists are ignored.
    /// </summary>
    public void SetObjBlockHighlightRePosition(float posX, float posY, float posZ)
    {
        if (obj_BlockHighlight != null && is_HighLightMove)
        {
            obj_BlockHighlight.transform.localPosition = new Vector3(posX, posY, posZ);
        }
    }

    /// <summary>
    /// Item 아이템을 구매 했을경우 Gameplay에 도구가 보입니다.
    /// </summary>
    IEnumerator CorShowItemEffect()
    {
        // The bought-move-item flag is used up here. If the helper sprite exists, it is turned on
        // and its UpAni runs 0.2 seconds later. The flag is cleared even when the sprite is
        // missing, so the effect runs once per purchase.
        if (Singleton<MyGameInfo>.Instance.m_bBuyMoveItem)
        {        
			if (SingletonNotCreate<CStageManger>.Instance.sprHelperGamItem != null)
			{
				SingletonNotCreate<CStageManger>.Instance.sprHelperGamItem.SetActive(true);

				yield return new WaitForSeconds(0.2f);

				SingletonNotCreate<CStageManger>.Instance.sprHelperGamItem.GetComponent<CGameHelperMsg>().UpAni();
			}
            Singleton<MyGameInfo>.Instance.m_bBuyMoveItem = false;
        }

		// Saves the user info file on every call, bought item or not, which also stores the
		// cleared flag.
		CFileManger.SaveUserInfoFile ();

        yield return 0;
	}

    /// <summary>
    /// Appends one mission code to m_strMissionType as a comma-separated list, with no comma before
    /// the first entry. Example: codes 38 and then 16 give "38,16".
    /// </summary>
    void Set_MissionType(int nMission)
    {
        if (string.IsNullOrEmpty(m_strMissionType))
        {
            m_strMissionType = "" + nMission;
        }
        else
        {
            m_strMissionType = m_strMissionType + "," + nMission;
        }
    }

	/// <summary>
	/// Turns the stage's mission settings into ordered slots. Each mission with a positive target
	/// takes slot missonCount: its labels are set, its type goes into missonTypes, its code is
	/// appended and missonCount moves on. The fixed order of the checks below decides the order of
	/// the slots.
	/// </summary>
	private void WhatIsTheMission()
	{
		m_strMissionType = string.Empty; // 처음 값 지정

        // Both arrays are sized by the number of mission sprites. Every slot starts as Empty and
        // not cleared, so unused slots stay Empty and the IsThisMisson checks skip them.
        missonTypes = new emMissonType[SingletonNotCreate<CImgManager>.Instance.sprMission.Length];
        missonTypesISClear = new bool[SingletonNotCreate<CImgManager>.Instance.sprMission.Length];

        for (int i = 0; i < missonTypesISClear.Length; i++)
        {
            missonTypesISClear[i] = false;
            missonTypes[i] = emMissonType.emMissonType_Empty;
        }

       
        // Each block below follows one pattern: the target is written as both the current and the
        // max label of slot missonCount, the slot's type is recorded, the count advances, and the
        // Set_MissionType argument is that mission's code in the result log.
        if (MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            missonTypes[missonCount] = emMissonType.emMissonType_Statue;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum);
            ++missonCount;
            Set_MissionType(39);
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nMissionHoneyGom,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            missonTypes[missonCount] = emMissonType.emMissonType_HoneyBlock;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nMissionHoneyGom);
            ++missonCount;
            Set_MissionType(38);
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionMatchBlock > 0)
        {
            
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nMissionMatchBlock,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_MacthBlock;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nMissionMatchBlock);
            ++missonCount;
            Set_MissionType(37);
        }
        if (MyGameInfo.mcd_playInfo.m_nBearCount > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nBearCount,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_Bear;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nBearCount);
            ++missonCount;
            Set_MissionType(35);
        }
        if (MyGameInfo.mcd_playInfo.m_nFishAll > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nFishAll,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            missonTypes[missonCount] = emMissonType.emMissonType_FishAll;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nFishAll);
            ++missonCount;
            Set_MissionType(36);
        }
        if (MyGameInfo.mcd_playInfo.m_nFishOne > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nFishOne,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_FishOne;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nFishOne);
            ++missonCount;
            Set_MissionType(33);
        }
        if (MyGameInfo.mcd_playInfo.m_nFish > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nFish,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_Fish;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nFish);
            ++missonCount;
            Set_MissionType(32);
        }
        if (MyGameInfo.mcd_playInfo.m_nFishThree > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.m_nFishThree,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_FishThree;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.m_nFishThree);
            ++missonCount;
            Set_MissionType(34);
        }
        if (MyGameInfo.mcd_playInfo.S_nCloseTotalDelete > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.S_nCloseTotalDelete,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            missonTypes[missonCount] = emMissonType.emMissonType_allBlockDestory;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_nCloseTotalDelete);
            ++missonCount;
            Set_MissionType(0);
        }

        // Destroy-type targets come from S_GetDeleteBlock, read at the mission's enum value minus
        // one; e.g. an enum value of 13 would read index 12.
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Star_Destory - 1) > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Star_Destory - 1), Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Star_Destory - 1));
            missonTypes[missonCount] = emMissonType.emMissonType_Star_Destory;
            ++missonCount;
            Set_MissionType(11);
        }

        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ice_Destory - 1) > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
            "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ice_Destory - 1), Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ice_Destory - 1));
            missonTypes[missonCount] = emMissonType.emMissonType_Ice_Destory;
            ++missonCount;
            Set_MissionType(12);
        }
        if (MyGameInfo.mcd_playInfo.lCloseScore > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.lCloseScore);

            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.lCloseScore,
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            missonTypes[missonCount] = emMissonType.emMissonType_Score;

            ++missonCount;
            Set_MissionType(16);

        }
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_RainBow_Destory - 1) > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(
                missonCount,"" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_RainBow_Destory - 1), Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_RainBow_Destory - 1));
            missonTypes[missonCount] = emMissonType.emMissonType_RainBow_Destory;
            ++missonCount;
            Set_MissionType(15);
        }
        // The boss mission writes only a centre label, with no current or max count, but it still
        // takes a slot and adds its code.
        if (MyGameInfo.mcd_playInfo.S_numBossHp > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionCenterInfo("Boss");
            missonTypes[missonCount] = emMissonType.emMissonType_Boss;
            ++missonCount;
            Set_MissionType(17);
        }
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ghost_Destory - 1) > 0)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ghost_Destory - 1),
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount,
                "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ghost_Destory - 1));

            missonTypes[missonCount] = emMissonType.emMissonType_Ghost_Destory;
            ++missonCount;
            Set_MissionType(14);
        }
        // The clear-all mission is on only when nCloseCombo is exactly 1. It shows "All" with a
        // max of 1 instead of a count.
        if (MyGameInfo.mcd_playInfo.nCloseCombo == 1)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                "All",
                Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount,
                "1");

            missonTypes[missonCount] = emMissonType.emMissonType_AllBlockClear;
            ++missonCount;
            Set_MissionType(18);
        }

        // Indexes 0 to 8 of the delete-block table map straight to enum values 1 to 9, and i also
        // serves as the mission code. Example: S_GetDeleteBlock(2) > 0 fills a slot with
        // (emMissonType)3 and appends code 3.
        for (int i = 1; i < 10; i++)
        {
            if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(i - 1) > 0)
            {
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                    "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock(i - 1), Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock(i - 1));

                missonTypes[missonCount] = (emMissonType)i;
                ++missonCount;
                Set_MissionType(i);
            }
        }

       
        // Ball targets take one combined slot or one slot per colour. The combined slot is used
        // when more than three colours have balls, when the colours with balls exceed 3 minus the
        // slots already filled, or on stage type 2. Otherwise each colour with a nonzero count
        // gets a slot whose type and code are 19 plus the colour index. Example: two slots already
        // filled and two ball colours gives 2 > 1, so one combined slot.
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ball_Destory - 1) > 0)
        {
            int nBallMax = SingletonNotCreate<CStageManger>.Instance.S_BallCountEachColorCount();
            int nBallCountUpZero = SingletonNotCreate<CStageManger>.Instance.S_BallCountEachColorCountUpZero();

            if (nBallCountUpZero > 3 ||
                nBallCountUpZero > 3 - missonCount ||
                MyGameInfo.mcd_playInfo.m_nNewStageType == 2
                )
            {

                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                    "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ball_Destory - 1), Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emMissonType.emMissonType_Ball_Destory - 1));
                missonTypes[missonCount] = emMissonType.emMissonType_Ball_Destory;
                ++missonCount;
                Set_MissionType(10);
            }
            else
            {
                int nCountEach = 0;

                for (int ia = 0; ia < nBallMax; ia++)
                {
                    nCountEach = 0;
                    nCountEach = SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(ia);

                    if (nCountEach == 0)
                    {
                        continue;
                    }

                    SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                        "" + SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(ia),
                        Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                    SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(ia));

                    missonTypes[missonCount] = (emMissonType)(19 + ia);
                    ++missonCount;
                    Set_MissionType(19 + ia);
                }
            }
        }

        // Stage type 2 also adds one slot per fruit with a positive colour count, using the same
        // 19-plus-index types and codes. These slots come after the combined ball slot above.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            for (int i = 0; i < MyGameInfo.mcd_playInfo.numFruit; i++)
            {
                if (SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(i) > 0)
                {
                    SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount,
                        "" + SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(i),
                        Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                    SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionMaxInfo(missonCount, "" + SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(i));

                    missonTypes[missonCount] = (emMissonType)(19 + i);
                    ++missonCount;
                    Set_MissionType(19 + i);
                }
            }


        }

        // missonCountMax records how many slots were filled; missonTypes keeps its full
        // sprite-based length, padded with Empty.
        missonCountMax = missonCount;
        #region Relay 미션에 대한 &&
        //////////////////////////////////////////////////////////////////////////
        // REALY MISSION 에 대한 튜토리얼에서 3가지씩 보여저야함에 대한 && // 튜토리얼에서는 미션이 10개라도 무시해야함
        //////////////////////////////////////////////////////////////////////////
		if (missonTypes[0] != emMissonType.emMissonType_Boss && CTutorialManager.Instance.index != 0)
        {
            // When the tutorial index is not 0 and the first slot is not the boss, each filled
            // slot's portrait and landscape UI objects are shown. A relay-destroy slot instead
            // hides its own objects and the next slot's, then skips that next slot.
            for (int i = 0; i < missonCountMax; i++)
            {
                if (SingletonNotCreate<CGameManager>.Instance.missonTypes[i] == emMissonType.emMissonType_Relay_Destroy)
                {
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_P[i].gameObject.SetActive(false);
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_L[i].gameObject.SetActive(false);
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_P[i+1].gameObject.SetActive(false);
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_L[i+1].gameObject.SetActive(false);
                    i++;

                }
                else
                {
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_P[i].gameObject.SetActive(true);
                    SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_L[i].gameObject.SetActive(true);
                }
            }
        }

        // END OF REALY MISSION 에 대한 != tutorial
        //////////////////////////////////////////////////////////////////////////

        #endregion
    }

	/// <summary>
	/// Returns true if any filled slot holds exactly q. Empty slots are skipped, so asking for
	/// Empty always returns false.
	/// </summary>
	public bool IsThisMisson(emMissonType q)
	{
		for (int i=0; i<missonTypes.Length;i++) 
		{
			if (missonTypes[i] == emMissonType.emMissonType_Empty) 
			{
				continue;
			}

			if (missonTypes[i] == q) 
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Returns true as soon as any non-Empty slot has an enum value less than or equal to q,
    /// comparing underlying values. Example: slots 3 and 19 with q = 10 return true, because 3
    /// &lt;= 10.
    /// </summary>
    public bool IsThisMissonBigAndSame(emMissonType q)
    {
        for (int i = 0; i < missonTypes.Length; i++)
        {
            if (missonTypes[i] == emMissonType.emMissonType_Empty)
            {
                continue;
            }

            if (missonTypes[i] <= q)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any non-Empty slot's value is greater than or equal to q. With slots 3 and 19, q =
    /// 10 returns true because 19 &gt;= 10, and q = 20 returns false.
    /// </summary>
    public bool IsThisMissonSmallAndSame(emMissonType q)
    {
        for (int i = 0; i < missonTypes.Length; i++)
        {
            if (missonTypes[i] == emMissonType.emMissonType_Empty)
            {
                continue;
            }

            if (missonTypes[i] >= q)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first slot index that holds q, or -1 if none does, and leaves the same value in
    /// _nMissonNumCheck. Empty slots are counted rather than skipped, so asking for Empty gives the
    /// first unused slot.
    /// </summary>
    public int ThisMissonNum(emMissonType q)
    {
        _nMissonNumCheck = 0;

        for (int i = 0; i < missonTypes.Length; i++)
        {
            if (missonTypes[i] == q)
            {
                return _nMissonNumCheck;
            }
            ++_nMissonNumCheck;
        }
        _nMissonNumCheck = -1;
        return -1;
    }
}
