/*
 * Runs the turn cycle and the end of a stage for the game manager. Queued next blocks move into
 * the play area and their shape and colours go to the AI helper. A per-turn routine then updates
 * oil factories and boss countdowns and waits for boss damage items still in flight. The game-over
 * and clear paths each build a result record for CFileManger and open the end popup. Touch is
 * gated through canTouch, and isGameOverClearLock lets only the first end path that reaches its
 * lock build a record.
 */
using System.Collections;
using UnityEngine;

public partial class CGameManager : SingletonNotCreate<CGameManager> {

    /// <summary>
    /// Moves every block in ListNextBlock into ListNewBlock in a 2x2 layout around
    /// _createBlockXYReal. With an origin of (0,0) and BlockMoveSize 1, the blocks land at (0,0),
    /// (1,0), (1,-1), then (0,-1) for the fourth and any later block. ListNewBlock is cleared only
    /// when isHoldItem is set; otherwise the moved blocks are appended. The later reads of entries
    /// 0 and 3 need at least four entries.
    /// </summary>
    public IEnumerator CorNextToNew(bool isHoldItem = false) {
        if (isHoldItem) {
            ListNewBlock.Clear();
        }

        // The empty-count text is shown and localised on both the P and L labels, and both are
        // hidden again while blocks remain.
        if (S_allBlockCount <= 0) {
            SingletonNotCreate<CGameManager>.Instance.traEmpty_P.gameObject.SetActive(true);
            CLocalizeManager.LocalizeLabel(traEmpty_P, "ID_InGame_EmptyText");
            SingletonNotCreate<CGameManager>.Instance.traEmpty_L.gameObject.SetActive(true);
            CLocalizeManager.LocalizeLabel(traEmpty_L, "ID_InGame_EmptyText");
        } else {            
            SingletonNotCreate<CGameManager>.Instance.traEmpty_P.gameObject.SetActive(false);
            SingletonNotCreate<CGameManager>.Instance.traEmpty_L.gameObject.SetActive(false);
        }

        int count = 0;        

        // tmpPos carries over between iterations. Only x and y are reassigned after the first
        // block, so z stays at _createBlockXYReal.z for every block.
        Vector3 tmpPos = Vector3.zero;

        foreach(CBlock scripteTmp in ListNextBlock) {            
            if (count == 0) {
                tmpPos = _createBlockXYReal;
            } else if (count == 1) {
                tmpPos.x = (_createBlockXYReal.x + BlockMoveSize);
                tmpPos.y = (_createBlockXYReal.y);
            } else if (count == 2) {
                tmpPos.x = (_createBlockXYReal.x + BlockMoveSize);
                tmpPos.y = (_createBlockXYReal.y - BlockMoveSize);
            } else {
                tmpPos.x = _createBlockXYReal.x;
                tmpPos.y = (_createBlockXYReal.y - BlockMoveSize);
            }

            count++;

            scripteTmp.transform.position = tmpPos;
            // Position is set before reparenting, and Unity's parent setter keeps the world
            // position. The scale is reset afterwards so the block renders at unit local scale
            // under traLayerPlay.
            scripteTmp.transform.parent = traLayerPlay;
            scripteTmp.transform.localScale = Vector3.one;
            scripteTmp.SetNewBlockSortingOder();
            ListNewBlock.Add(scripteTmp);
        }
        // After the transfer the next queue is empty, so each block belongs to only one list.
        ListNextBlock.Clear();

        // The AI's current shape becomes the shape it held as next.
        SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Now = SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Next;

        // The AI receives the colours of the first and the fourth placed block.
        SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0 = ListNewBlock[0].BlockColor;
        SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1 = ListNewBlock[3].BlockColor;

        // When blocks remain, the AI target pass and then the colour pass run one after the other.
        // When none remain, the count drops from 0 to -1, which is what isGameOver tests for
        // outside time mode, and the label shows 0.
        if (S_allBlockCount > 0) {
            yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget(false));
            yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperColor(false));
        } else {
            S_allBlockCount = (S_allBlockCount - 1);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + 0);
        }

        ListNewAndNextPossibleMatch(false);
        // The created flag is cleared only after the move and the AI passes have finished.
        SingletonNotCreate<CAIManager>.Instance.m_bCreatedBlock = false;
        yield return 0;
    }

    /// <summary>
    /// Sets m_bPossibleMatch on paired entries of both lists, index by index, and does nothing when
    /// m_nWaterStartY is 0. The loop is bounded by ListNextBlock.Count, so ListNewBlock must hold
    /// at least as many entries.
    /// </summary>
    public void ListNewAndNextPossibleMatch(bool bPossible) {
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0) {
            return;
        }
        for (int i = 0; i < ListNextBlock.Count; i++) {
            ListNextBlock[i].m_bPossibleMatch = bPossible;
            ListNewBlock[i].m_bPossibleMatch = bPossible;
        }
    }

    /// <summary>
    /// Blocks touch, waits 0.3 s, then picks a tutorial branch. On the FX branch with a non-zero
    /// startVecTutorialFx, the FX index is copied and SetOPosBlockIndex runs while touch stays off.
    /// On the other branches the matching tutorial flag is cleared and touch is turned back on.
    /// </summary>
    private IEnumerator CorTutrialStart(bool isFx) {
        canTouch = false;
        yield return new WaitForSeconds(0.3f);
        if (isFx) {            
            if (Singleton<CTutorialManager>.Instance.startVecTutorialFx != Vector3.zero) {
                Singleton<CTutorialManager>.Instance.index = Singleton<CTutorialManager>.Instance.m_nTutorialIndexFx;
                Singleton<CTutorialManager>.Instance.SetOPosBlockIndex();
            }  else {
                isTutorialFX = false;
                canTouch = true;
            }
        } else {
            isTutorialMana = false;
            canTouch = true;            
        }
    }

    /// <summary>
    /// Plays a cat praise animation chosen by the score gained since the last run, testing the
    /// highest threshold first. A gain of 8000 fails 13000 and 10000 and meets 7000, so Great
    /// plays. Below 3000 nothing plays, but the baseline still moves to the current score, so small
    /// gains do not add up across calls.
    /// </summary>
    private IEnumerator CorEncourageStatePlay() {
        if (_bStatePlayAniLock) {
            yield break;
        }
        
        // Waits while cat text is on screen before taking the lock.
        while (isDisplayCatFont) {
            yield return 0;
        }
        
        _bStatePlayAniLock = true;
        int nTmpScore = S_numGameScore - _nBeforeScore;
        if (nTmpScore >= 13000) {
            SingletonNotCreate<CGameCatManager>.Instance.mchangeTime = 0.0f;
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Brilliant);
        } else if (nTmpScore >= 10000) {
            SingletonNotCreate<CGameCatManager>.Instance.mchangeTime = 0.0f;
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Excellent);
        } else if (nTmpScore >= 7000) {
            SingletonNotCreate<CGameCatManager>.Instance.mchangeTime = 0.0f;
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Great);
        } else if (nTmpScore >= 5000) {
            SingletonNotCreate<CGameCatManager>.Instance.mchangeTime = 0.0f;
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Nice);
        } else if (nTmpScore >= 3000) {
            SingletonNotCreate<CGameCatManager>.Instance.mchangeTime = 0.0f;
            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Good);
        }
        _nBeforeScore = S_numGameScore;
        _bStatePlayAniLock = false;
        yield return 0;
    }

    /// <summary>
    /// One turn's world update, in this order: the factory turn check, a copy-lock update for each
    /// oil entry, the oil factory step, a wait for boss damage items, and the boss countdown. It
    /// ends by clearing isBlockBoom, so that flag only affects the turn in which it was set.
    /// </summary>
    private IEnumerator TurnManager() {
        yield return StartCoroutine(Singleton<CFactoryManager>.Instance.CorOnTurnCheck());

        if (SingletonNotCreate<CStageManger>.Instance.listOilList.Count > 0) {
            for (int i = 0; i < SingletonNotCreate<CStageManger>.Instance.listOilList.Count; i++) {
                Singleton<CFactoryManager>.Instance.UpdateCopyLock(SingletonNotCreate<CStageManger>.Instance.listOilList[i]);
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // factory oil action        
        bool isOilAction = false;
        // Oil factories act only when numBossStageType is 4. Each factory gets weight 100 if it
        // can create and 0 if it cannot, stored in prbOilFactory at the same index as in
        // listOilFactory.
        if (MyGameInfo.mcd_playInfo.numBossStageType == 4) {
            if (SingletonNotCreate<CStageManger>.Instance.listOilFactory.Count > 0) {
                int tmpCount = 0;
                COilFactory tmp = null;
                for (int i = 0; i < SingletonNotCreate<CStageManger>.Instance.listOilFactory.Count; i++) {
                    tmp = SingletonNotCreate<CStageManger>.Instance.listOilFactory[i];
                    Singleton<CFactoryManager>.Instance.UpdateCreatedLock(tmp);
                    SingletonNotCreate<CStageManger>.Instance.prbOilFactory[tmpCount] = (tmp.isCreatedLock == false) ? 100 : 0; // 만들 수 있으면 100, 못만들면 0
                    tmpCount++;
                    }                
            }

            numOilLoopCount = 0;
            if (SingletonNotCreate<CStageManger>.Instance.listOilFactory.Count > 0) {
                // A result of -1 from SelectorRelative means no factory was chosen. In that case
                // only ReFlyFlyItem runs, and only once m_nOilMoveLockCount has reached 0 or less.
                numSelectOilIndex = Singleton<MyProbSelector>.Instance.SelectorRelative(SingletonNotCreate<CStageManger>.Instance.prbOilFactory);
                if (numSelectOilIndex == -1) {
                    if (SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount <= 0) {
                        Singleton<CFactoryManager>.Instance.ReFlyFlyItem();
                        isOilAction = true;
                    }
                } else {
                    COilFactory scripteFactory = null;

                    // Only the selected factory counts down, and only while the move lock has
                    // expired. When its turn reaches 0 it is pinned at 1 and Action fires only if
                    // ReFlyFlyItem returns false; the loop then breaks, so that factory and any
                    // after it skip SetLabelImg. If ReFlyFlyItem returns true, the factory stays
                    // at 1 and tries again next turn. numOilLoopCount tracks i.
                    for (int i = 0; i < SingletonNotCreate<CStageManger>.Instance.listOilFactory.Count; i++) {
                        scripteFactory = SingletonNotCreate<CStageManger>.Instance.listOilFactory[i];

                        if (numOilLoopCount == numSelectOilIndex && SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount <= 0) {
                            scripteFactory.currentTurn = scripteFactory.currentTurn - 1;
                            if (scripteFactory.currentTurn <= 0) {
                                scripteFactory.currentTurn = 1;

                                if (Singleton<CFactoryManager>.Instance.ReFlyFlyItem() == false) {
                                    scripteFactory.Action();
                                    isOilAction = true;
                                    break;
                                }
                            }
                        }

                        scripteFactory.SetLabelImg();
                        numOilLoopCount++;
                    }
                }
            } else if (SingletonNotCreate<CStageManger>.Instance.listOilList.Count > 0 && SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount <= 0) {
                Singleton<CFactoryManager>.Instance.ReFlyFlyItem();
                isOilAction = true;
            }
            // The lock count drops on every type-4 turn whatever happened, so it counts turns and
            // can go below zero. That is why the tests use <= 0.
            SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount--;

            // The pause is spent only when something acted, so idle turns are not slowed.
            if (isOilAction) {
                yield return new WaitForSeconds(0.5f);
            }
        }
        

        //////////////////////////////////////////////////////////////////////////
        // boss damage wait
        if (MyGameInfo.mcd_playInfo.numBossStageType != 0) {
            // On any boss stage, items in flight are waited out first and then the clear check
            // runs, since onlyDelay is false.
            yield return StartCoroutine(CorBossDamageFlyingDelayInTurnManager(false));
        }

        //////////////////////////////////////////////////////////////////////////
        // boss action
        bool isBossAciton = false;
        // On a type-2 boss, the countdown is lowered each turn. At 0 or below, items in flight are
        // waited out, plus a 0.6 s delay, and then the boss action is awaited.
        if (MyGameInfo.mcd_playInfo.numBossStageType == 2) {
            SingletonNotCreate<CBossController>.Instance.S_currentTurn = (SingletonNotCreate<CBossController>.Instance.S_currentTurn - 1);

            if (SingletonNotCreate<CBossController>.Instance.S_currentTurn <= 0) {
                //유비 예외처리
                if (MyGameInfo.mcd_playInfo.numBossIndex != 40000) {
                    yield return StartCoroutine(CorBossDamageFlyingDelayInTurnManager(true));
                    isBossAciton = true;
                    yield return StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAction());
                } else {
                    // Random.Range with int bounds excludes the maximum, so this is a 50% roll
                    // between 0 and 1. On a miss the countdown is reset to maxTurn without acting.
                    if (Random.Range(0, 2) == 0) {
                        yield return StartCoroutine(CorBossDamageFlyingDelayInTurnManager(true));
                        isBossAciton = true;
                        yield return StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAction());
                    } else {
                        SingletonNotCreate<CBossController>.Instance.S_currentTurn = SingletonNotCreate<CBossController>.Instance.maxTurn;
                    }
                }
            } else {
                // Before the countdown ends, an idle event is played unless the boss is in
                // Beanten1_1 or a block boom happened this turn. A nBossEvetPrb index of 0 starts
                // event1_1 without waiting, 1 plays the wave sequence below, and any other index
                // plays nothing.
                if (SingletonNotCreate<CBossController>.Instance.currentState != CBossController.emAniIndex.Beanten1_1 && !isBlockBoom) {
                    SingletonNotCreate<CBossController>.Instance.currentState = CBossController.emAniIndex.idle1_1;

                    int select = Singleton<MyProbSelector>.Instance.Selector(nBossEvetPrb);
                    //duzo box interval 
                    if (select == 0) {
                        StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni(CBossController.emAniIndex.event1_1, false));
                    }
                    //duzo box wave
                    else if (select == 1) {
                        SingletonNotCreate<CBossController>.Instance.isPlayingCancel = true;
                        // The attack animation runs with isPlayingCancel set. After 0.25 s it
                        // slows to 0.2 speed for 0.1 s, then speed and flags are restored and
                        // event1_1 starts.
                        StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni(CBossController.emAniIndex.Attack2_1, true));
                        yield return new WaitForSeconds(0.25f);
                        SingletonNotCreate<CBossController>.Instance.AniBoss.timeScale = 0.2f;
                        yield return new WaitForSeconds(0.1f);
                        SingletonNotCreate<CBossController>.Instance.isPlayingCancel = false;
                        SingletonNotCreate<CBossController>.Instance.beforAnimation = CBossController.emAniIndex.idle1_1;
                        SingletonNotCreate<CBossController>.Instance.AniBoss.timeScale = 1;
                        StartCoroutine(SingletonNotCreate<CBossController>.Instance.CorSetAni(CBossController.emAniIndex.event1_1, false));
                    }
                }
            }
        } else if (MyGameInfo.mcd_playInfo.numBossStageType == 1) {
            // Boss types 1 and 4 share the CmBossController countdown, and their SetAction call is
            // synchronous.
            SingletonNotCreate<CmBossController>.Instance.S_currentTurn = (SingletonNotCreate<CmBossController>.Instance.S_currentTurn - 1);

            if (SingletonNotCreate<CmBossController>.Instance.S_currentTurn <= 0) {
                yield return StartCoroutine(CorBossDamageFlyingDelayInTurnManager(true));
                isBossAciton = true;
                SingletonNotCreate<CmBossController>.Instance.SetAction();
            }
        } else if (MyGameInfo.mcd_playInfo.numBossStageType == 4) {
            SingletonNotCreate<CmBossController>.Instance.S_currentTurn = (SingletonNotCreate<CmBossController>.Instance.S_currentTurn - 1);

            if (SingletonNotCreate<CmBossController>.Instance.S_currentTurn <= 0) {
                yield return StartCoroutine(CorBossDamageFlyingDelayInTurnManager(true));
                isBossAciton = true;
                SingletonNotCreate<CmBossController>.Instance.SetAction();
            }
        }
        
        // After a boss action: a 0.5 s pause, a wait for items in flight through CorWaitFlyItem,
        // then another 0.5 s before the turn finishes.
        if (isBossAciton) {
            yield return new WaitForSeconds(0.5f);
            // wait boss damage flying item
            yield return StartCoroutine(CorWaitFlyItem());
            yield return new WaitForSeconds(0.5f);
        }
        
        isBlockBoom = false;
    }

    /// <summary>
    /// Polls every 0.1 s for objects carrying the boss fly tag and counts CBossDamageStar
    /// components in the Flying state, repeating until none are flying, so at least one 0.1 s wait
    /// always happens. With onlyDelay it then waits 0.6 s; otherwise it waits 0.1 s and runs the
    /// clear check.
    /// </summary>
    private IEnumerator CorBossDamageFlyingDelayInTurnManager(bool onlyDelay) {
        int countFlyItemFlyNum = 0;
        while (true) {
            yield return new WaitForSeconds(0.1f);
            countFlyItemFlyNum = 0;
            flyItem = null;
            flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBossFlyItem);
            foreach (GameObject tmp2 in flyItem) {
                // Unity's overloaded == treats destroyed objects as null, so objects destroyed
                // after the tag search are skipped.
                if (tmp2 == null) {
                    continue;
                }

                scripteBossDamageFly = null;
                scripteBossDamageFly = tmp2.GetComponent<CBossDamageStar>();
                if (scripteBossDamageFly != null && (scripteBossDamageFly.state == emFlyItemState.emFlyItemStateFlying)) {
                    countFlyItemFlyNum++;
                }
            }
            if (countFlyItemFlyNum == 0) {
                break;
            }
        }
        if (onlyDelay) {
            yield return new WaitForSeconds(0.6f);
        } else {
            yield return new WaitForSeconds(0.1f);
            yield return StartCoroutine(CorIsGameClear());
        }
    }

    /// <summary>
    /// Stops every coroutine on this manager first, so a turn or tutorial step in progress does not
    /// keep running, then starts the non-continue game-over path.
    /// </summary>
    public void ExitGame() {
        StopAllCoroutines();
        StartCoroutine(CorSendGameOver(false, false));
    }

    /// <summary>
    /// Takes one snapshot of the tagged blocks and polls every 0.1 s while any of them is
    /// Destroying or DestroyEnd. It gives up after 20 waits (2.0 s): the 21st check still finds
    /// blocks and nLoop becomes 21.
    /// </summary>
    private IEnumerator CorStageEventEnd() {
        GameObject[] blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        if (blocks == null) {
            yield break;
        }

        CBlock scripteBlock = null;
        int count = 0;
        int nLoop = 0;
        while (true) {
            count = 0;
            foreach (GameObject block in blocks) {
                if (block == null) {
                    continue;
                }

                scripteBlock = block.GetComponent<CBlock>();
                if (scripteBlock == null) {
                    continue;
                }

                if ((scripteBlock.State == emBlockState.emBlockState_DestroyEnd)
                        || (scripteBlock.State == emBlockState.emBlockState_Destroying)) {
                    count++;
                }
            }
            if (count <= 0) {
                break;
            }

            nLoop++;
            if (nLoop > 20) {
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Exits at once if an end path already holds the lock. It first waits for
    /// CorWaitFlyStarMission, and only then takes the lock, blocks touch and, in time mode, stops
    /// the block timer scale.
    /// </summary>
    private IEnumerator CorSendGameOver(bool isCountiue, bool isCountBoomEnd = false) {
        if (isGameOverClearLock) {
            yield break;
        }

        yield return StartCoroutine(CorWaitFlyStarMission());
        isGameOverClearLock = true;
        canTouch = false;

        if (gameType == emGameType.emGameType_Time) {
            privateBlockTimeScale = 0;
        }

        if (MyGameInfo.mcd_playInfo.numBossStageType == 2) {
            SingletonNotCreate<CBossController>.Instance.SetAni(CBossController.emAniIndex.ending_win1_1, false);
        }

        bool isShowAni = false;
        // Without continue, boss stage types 1, 2 and 4 end their boss event before the game-over
        // animation starts. With continue, it waits for block destruction instead.
        if (!isCountiue) {
            if (MyGameInfo.mcd_playInfo.numBossStageType == 2) {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));
            } else if (MyGameInfo.mcd_playInfo.numBossStageType == 1) {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));
            } else if (MyGameInfo.mcd_playInfo.numBossStageType == 4) {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));
            }

            SingletonNotCreate<SAniManager>.Instance.StartGameOver();
            isShowAni = true;
        } else {
            yield return StartCoroutine(CorStageEventEnd());
        }

        //////////////////////////////////////////////////////////////////////////        
        Singleton<MyGameInfo>.Instance.isBeforGameScene = true;

        // A failed result records score, stars and gold as "/0". Count fields are written as "/"
        // followed by the value.
        CFileManger.mcd_newGameResult dataGameResult = new CFileManger.mcd_newGameResult();

        dataGameResult.iStage_no = SingletonNotCreate<CStageManger>.Instance.stageNum;
        dataGameResult.strStage_Subno = SingletonNotCreate<CFileManger>.Instance.mcd_stagePlay.strStageSubVer;
        dataGameResult.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;

        // The end status depends only on m_nResultFailIndex: "/3" when it is 0 and "/2" for any
        // other value. CorIsGameOverDedline sets it to 1.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nResultFailIndex == 0) {
            dataGameResult.strEndStatus = "/3";
        } else {
            dataGameResult.strEndStatus = "/2";
        }

        dataGameResult.strStart_time = strStartTime;
        dataGameResult.strEnd_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        dataGameResult.strPlay_scoreLog = "/0";
        // Play time is the current Unix timestamp in seconds minus dStartTime. The same
        // difference, cast to int, goes into m_nStagePlayTime below.
        dataGameResult.strPlay_timeLog = "/" + (Singleton<MyUtil>.Instance.ConvertToUnixTimestampSeconds(System.DateTime.Now) - dStartTime);
        dataGameResult.strGetStarLog = "/0";
        dataGameResult.strGetGoldLog = "/0";
        dataGameResult.strLeft_blockLog = "/" + _nTmpLeftBlock;
        // Used blocks equal the starting count minus the blocks left. A start of 30 with 12 left
        // gives "/18".
        dataGameResult.strUse_blockLog = "/" + (SingletonNotCreate<CGameManager>.Instance.m_nStartBlockCount - _nTmpLeftBlock);
        dataGameResult.strMissionType = SingletonNotCreate<CGameManager>.Instance.m_strMissionType;
        dataGameResult.strButterflyCount = "/" + SingletonNotCreate<CGameManager>.Instance.m_nButterFlyCount;

        // Each item field becomes "/" plus its string, or "/0" when that string is null or empty.
        if (!string.IsNullOrEmpty(SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem)) {
            dataGameResult.strUseItem = "/" + SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem;
        } else {
            dataGameResult.strUseItem = "/0";
        }

        if (!string.IsNullOrEmpty(strContinueItem)) {
            dataGameResult.strContinue_item = "/" + strContinueItem;
        } else {
            dataGameResult.strContinue_item = "/0";
        }

        if (!string.IsNullOrEmpty(SingletonNotCreate<CUIButtonExit>.Instance.strBuyItem)) {
            dataGameResult.strBuyItem = "/" + SingletonNotCreate<CUIButtonExit>.Instance.strBuyItem;
        } else {
            dataGameResult.strBuyItem = "/0";
        }

        SingletonNotCreate<CMainSceneManager>.Instance.m_nStagePlayTime = (int)(Singleton<MyUtil>.Instance.ConvertToUnixTimestampSeconds(System.DateTime.Now) - dStartTime);
        SingletonNotCreate<CMainSceneManager>.Instance.m_nStageLeftBlock = _nTmpLeftBlock;

        // Stage numbers are 1-based, so the map entry sits at stage_no - 1. The flag is 1 only
        // when that index is in range, the entry is non-null and iItem_Discount is positive, and 0
        // in every other case.
        if (!CRule.OutOfRange(dataGameResult.iStage_no - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)) {
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[(dataGameResult.iStage_no - 1)] != null) {
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[(dataGameResult.iStage_no - 1)].iItem_Discount > 0) {
                    dataGameResult.iHelpItemDiscount = 1;
                } else {
                    dataGameResult.iHelpItemDiscount = 0;
                }
            } else {
                dataGameResult.iHelpItemDiscount = 0;
            }
        } else {
            dataGameResult.iHelpItemDiscount = 0;
        }

        // Both line-drop arrays are joined with a trailing comma after each value, so {2,0,5}
        // becomes "2,0,5,". numLineDropOK must be at least as long as numLineDrop.
        string tmp = string.Empty;
        string tmpOk = string.Empty;
        for (int i = 0; i < numLineDrop.Length; i++) {
            tmp = tmp + numLineDrop[i] + ",";
            tmpOk = tmpOk + numLineDropOK[i] + ",";
        }

        dataGameResult.strDropBlockLine = tmp;
        dataGameResult.strDropBlockLineOk = tmpOk;

        dataGameResult.iContinue_status = nContinueGameCount;
        dataGameResult.iStage_clean = 0;
        SingletonNotCreate<CFileManger>.Instance.AddListGameResult(dataGameResult, 2);

        SingletonNotCreate<CEndGamePopup>.Instance.StartGameEnd(isCountiue, isCountBoomEnd);

        // Once the record is queued and the popup is started, the manager's other coroutines are
        // halted so no later turn logic runs.
        StopAllCoroutines();
    }

    /// <summary>
    /// Takes the lock straight away, with no wait for star missions, so a clear that arrives first
    /// shuts out a later game over. It then waits for block destruction before building a record
    /// that includes score and stars.
    /// </summary>
    private IEnumerator CorSendGameClear() {
        if (isGameOverClearLock) {
            yield break;
        }
        isGameOverClearLock = true;

        canTouch = false;

        if (gameType == emGameType.emGameType_Time) {
            privateBlockTimeScale = 0;
        }

        yield return StartCoroutine(CorStageEventEnd());

        //////////////////////////////////////////////////////////////////////////
        Singleton<MyGameInfo>.Instance.isBeforGameScene = true;

        CFileManger.mcd_newGameResult dataGameResult = new CFileManger.mcd_newGameResult();
        dataGameResult.iStage_no = SingletonNotCreate<CStageManger>.Instance.stageNum;
        dataGameResult.strStage_Subno = SingletonNotCreate<CFileManger>.Instance.mcd_stagePlay.strStageSubVer;
        dataGameResult.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
        dataGameResult.strEndStatus = "/1";
        dataGameResult.strStart_time = strStartTime;
        dataGameResult.strEnd_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        dataGameResult.strPlay_scoreLog = "/" + S_numGameScore;
        dataGameResult.strPlay_timeLog = "/" + (Singleton<MyUtil>.Instance.ConvertToUnixTimestampSeconds(System.DateTime.Now) - dStartTime);
        dataGameResult.strGetStarLog = "/" + S_numStar;
        dataGameResult.strGetGoldLog = "/0";
        dataGameResult.strLeft_blockLog = "/" + _nTmpLeftBlock;
        dataGameResult.strUse_blockLog = "/" + (SingletonNotCreate<CGameManager>.Instance.m_nStartBlockCount - _nTmpLeftBlock);
        dataGameResult.strMissionType = SingletonNotCreate<CGameManager>.Instance.m_strMissionType;
        dataGameResult.strButterflyCount = "/" + SingletonNotCreate<CGameManager>.Instance.m_nButterFlyCount;

        if (!string.IsNullOrEmpty(SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem)) {
            dataGameResult.strUseItem = "/" + SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem;
        } else {
            dataGameResult.strUseItem = "/0";
        }

        if (!string.IsNullOrEmpty(strContinueItem)) {
            dataGameResult.strContinue_item = "/" + strContinueItem;
        } else {
            dataGameResult.strContinue_item = "/0";
        }

        if (!string.IsNullOrEmpty(SingletonNotCreate<CUIButtonExit>.Instance.strBuyItem)) {
            dataGameResult.strBuyItem = "/" + SingletonNotCreate<CUIButtonExit>.Instance.strBuyItem;
        } else {
            dataGameResult.strBuyItem = "/0";
        }

        SingletonNotCreate<CMainSceneManager>.Instance.m_nStagePlayTime = (int)(Singleton<MyUtil>.Instance.ConvertToUnixTimestampSeconds(System.DateTime.Now) - dStartTime);
        SingletonNotCreate<CMainSceneManager>.Instance.m_nStageLeftBlock = _nTmpLeftBlock;

        dataGameResult.iStage_clean = 1;
        dataGameResult.iPlay_score = S_numGameScore;
        dataGameResult.iGetStar = S_numStar;

        if (!CRule.OutOfRange(dataGameResult.iStage_no - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)) {
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[dataGameResult.iStage_no - 1] != null) {
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[dataGameResult.iStage_no - 1].iItem_Discount > 0) {
                    dataGameResult.iHelpItemDiscount = 1;
                } else {
                    dataGameResult.iHelpItemDiscount = 0;
                }
            } else {
                dataGameResult.iHelpItemDiscount = 0;
            }
        } else {
            dataGameResult.iHelpItemDiscount = 0;
        }

        string tmp = string.Empty;
        string tmpOk = string.Empty;
        for (int i = 0; i < numLineDrop.Length; i++) {
            tmp = tmp + numLineDrop[i] + ",";
            tmpOk = tmpOk + numLineDropOK[i] + ",";
        }

        dataGameResult.strDropBlockLine = tmp;
        dataGameResult.strDropBlockLineOk = tmpOk;

        // In time mode the blocks-left log written above is replaced with "/0".
        if (gameType == emGameType.emGameType_Time) {
            dataGameResult.strLeft_blockLog = "/0";
        } else {
            dataGameResult.strLeft_blockLog = "/" + _nTmpLeftBlock;
        }

        dataGameResult.iContinue_status = nContinueGameCount;

        // Only boss types 1 and 4 add a bonus score, looked up at numBossIndex - 1.
        if (MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4) {
            dataGameResult.iBonus_score = SingletonNotCreate<CFileManger>.Instance.LoadJsonArrayBossBonusScoreIndex(MyGameInfo.mcd_playInfo.numBossIndex - 1);
        }
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);

        SingletonNotCreate<CFileManger>.Instance.AddListGameResult(dataGameResult, 2);

        // Unlike the game-over path, this path leaves the manager's other coroutines running.
        SingletonNotCreate<CEndGamePopup>.Instance.StartGameEnd(false, false);
    }

    
    /// <summary>
    /// Casts ten rays of length 0.01 downward along a row one block below the spawn origin,
    /// starting three blocks to the left and offset by half a block. With _createBlockXY (0,0),
    /// size 1 and half size 0.5, the rays start at (-2.5,-1.5) and step to x = 6.5. A hit on a
    /// block sets fail index 1 and starts game over. That coroutine is started after
    /// StopAllCoroutines, so the stop does not cancel it.
    /// </summary>
    private IEnumerator CorIsGameOverDedline() {

        Vector2 startRay = new Vector2(_createBlockXY.x + BlockHalfMoveSize - (BlockMoveSize * 3), _createBlockXY.y - BlockHalfMoveSize - BlockMoveSize);
        for (int i = 0; i < 10; i++) {
            RaycastHit2D hit = Physics2D.Raycast(startRay + new Vector2(BlockMoveSize * i, 0), -Vector2.up, 0.01f);
            if (hit && hit.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
                
                StopAllCoroutines();
                SingletonNotCreate<CMainSceneManager>.Instance.m_nResultFailIndex = 1;
                yield return StartCoroutine(CorSendGameOver(false, false));
            }
        }
    }

    /// <summary>
    /// In time mode the game is over once fCloseTime reaches 0 or below. Otherwise it needs
    /// S_allBlockCount below 0, so zero blocks left is not yet over until CorNextToNew lowers the
    /// count to -1.
    /// </summary>
    private bool isGameOver() {
        bool isOver = false;
        if (gameType == emGameType.emGameType_Time) {
            if (MyGameInfo.mcd_playInfo.fCloseTime <= 0) {
                isOver = true;
            }
        } else {
            if (S_allBlockCount < 0) {
                isOver = true;
            }
        }
        return isOver;
    }

    /// <summary>
    /// Does nothing once an end path holds the lock; otherwise the clear check runs as its own
    /// coroutine.
    /// </summary>
    public void IsGameClear() {
        if (isGameOverClearLock) {
            return;
        }

        StartCoroutine(CorIsGameClear());
    }
}
