/*
 * Decides after each move whether the stage is cleared and, if it is, runs the end-of-stage
 * sequence. CorIsGameClear marks each mission slot in missonTypesISClear whose goal is met, counts
 * the cleared slots against missonCountMax and applies the tutorial and isFirstDropGameClear
 * overrides. If the stage is not cleared, touch input comes back. If it is cleared, it awaits a
 * fixed chain of coroutines: effects, factory teardown, waits for flying objects, the boss end
 * event, CorSetLastBoom, the star rating and CorSendGameClear. The waiting coroutines poll tagged
 * scene objects every 0.1s and share the flyItem/scripteFly/scripteFish fields. The file also
 * holds the leftover-move score helpers and the per-frame keyboard/axis handler, inputController.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public partial class CGameManager : SingletonNotCreate<CGameManager>
{
    #region 함수
    IEnumerator CorIsGameClear()
    {
        yield return 0;

        // Touch stays disabled for the whole check. It is turned back on only in the not-cleared
        // branch at the end, so on a clear the board remains locked. isClear is reset so that an
        // earlier run's result cannot carry over.
        canTouch = false;
        isClear = false;

        // Counter missions count down in playInfo, and a value of zero or below means the goal is
        // met. ThisMissonNum maps a mission type to its slot index. This method only ever sets
        // slots to true, so a slot cleared on an earlier call stays cleared.
        if (IsThisMisson(emMissonType.emMissonType_Statue) && MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Statue)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_HoneyBlock) && MyGameInfo.mcd_playInfo.m_nMissionHoneyGom <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_HoneyBlock)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_MacthBlock) && MyGameInfo.mcd_playInfo.m_nMissionMatchBlock <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_MacthBlock)] = true;
        }

        //--Bear--
        if (IsThisMisson(emMissonType.emMissonType_Bear) && MyGameInfo.mcd_playInfo.m_nBearCount <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Bear)] = true;
        }

        //--Fish--
        if (IsThisMisson(emMissonType.emMissonType_FishAll) && MyGameInfo.mcd_playInfo.m_nFishAll <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_FishAll)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_Fish) && MyGameInfo.mcd_playInfo.m_nFish <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Fish)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_FishOne) && MyGameInfo.mcd_playInfo.m_nFishOne <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_FishOne)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_FishThree) && MyGameInfo.mcd_playInfo.m_nFishThree <= 0)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_FishThree)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_allBlockDestory))
        {
            // Remaining = target total minus blocks exploded so far. For example, a target of 50
            // with 52 explosions gives -2, so the goal is met.
            int tmpNum = MyGameInfo.mcd_playInfo.S_nCloseTotalDelete - (numExplosionTotalBlocks);
            if (tmpNum <= 0)
            {
                missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_allBlockDestory)] = true;
            }
        }

        // The loop runs only when both range checks on the configured missions pass. Inside it,
        // every configured mission whose enum value lies between BLUE and BLACK inclusive is
        // tested.
        if (IsThisMissonSmallAndSame(emMissonType.emMissonType_BLUE_BlockDestory) && IsThisMissonBigAndSame(emMissonType.emMissonType_BLACK_BlockDestory))
        {
            foreach (emMissonType tmp in SingletonNotCreate<CGameManager>.Instance.missonTypes)
            {
                if (tmp == emMissonType.emMissonType_Empty)
                {
                    continue;
                }

                if (tmp >= emMissonType.emMissonType_BLUE_BlockDestory && tmp <= emMissonType.emMissonType_BLACK_BlockDestory)
                {
                    // The delete-block table is read at enum value minus one, while
                    // numExplosionBlock is read at the enum value itself, so the two arrays use
                    // offsets one apart.
                    int tmpNum = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(((int)tmp) - 1) - SingletonNotCreate<CGameManager>.Instance.numExplosionBlock[((int)tmp)];
                    if (tmpNum <= 0)
                    {
                        missonTypesISClear[ThisMissonNum(tmp)] = true;
                    }
                }
            }
        }
        
        // The BLACK..Ghost range tests the delete counter alone, without subtracting explosions.
        // BLACK falls in both ranges and can be tested by both loops. Because flags only ever turn
        // true, passing either formula clears it.
        if (IsThisMissonSmallAndSame(emMissonType.emMissonType_BLACK_BlockDestory) && IsThisMissonBigAndSame(emMissonType.emMissonType_Ghost_Destory))
        {
            foreach (emMissonType tmp in SingletonNotCreate<CGameManager>.Instance.missonTypes)
            {
                if (tmp == emMissonType.emMissonType_Empty)
                {
                    continue;
                }

                if (tmp >= emMissonType.emMissonType_BLACK_BlockDestory && tmp <= emMissonType.emMissonType_Ghost_Destory)
                {
                    int tmpNum = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(((int)tmp) - 1);
                    if (tmpNum <= 0)
                    {
                        missonTypesISClear[ThisMissonNum(tmp)] = true;
                    }
                }
            }
        }

        // Score is the only mission here that is met by reaching a target upward rather than by
        // counting down to zero.
        if (IsThisMisson(emMissonType.emMissonType_Score) && S_numGameScore >= MyGameInfo.mcd_playInfo.lCloseScore)
        {
            missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Score)] = true;
        }

        if (IsThisMisson(emMissonType.emMissonType_RainBow_Destory))
        {
            int tmpNum = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(((int)emMissonType.emMissonType_RainBow_Destory) - 1);
            if (tmpNum <= 0)
            {
                missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_RainBow_Destory)] = true;
            }
        }

        // Boss stage type 2 reads its HP from CBossController, and every other type reads it from
        // CmBossController. If the matching controller instance is null, the boss mission is not
        // marked.
        if (IsThisMisson(emMissonType.emMissonType_Boss))
        {
            if (MyGameInfo.mcd_playInfo.numBossStageType == 2)
            {
                if (SingletonNotCreate<CBossController>.Instance != null)
                {
                    if (SingletonNotCreate<CBossController>.Instance.S_hp <= 0)
                    {
                        missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Boss)] = true;
                    }
                }
            }
            else
            {
                if (SingletonNotCreate<CmBossController>.Instance != null)
                {
                    if (SingletonNotCreate<CmBossController>.Instance.S_hp <= 0)
                    {
                        missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Boss)] = true;
                    }
                }
            }
        }

        if (IsThisMisson(emMissonType.emMissonType_Ghost_Destory))
        {
            int tmpNum = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(((int)emMissonType.emMissonType_Ghost_Destory) - 1);
            if (tmpNum <= 0)
            {
                missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_Ghost_Destory)] = true;
            }
        }

        // The ball colour index is the enum value minus Ball_BLUE, so Ball_BLUE asks for colour 0
        // and the next colour asks for 1.
        if (SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_Ball_BLUE) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_Ball_PINK))
        {
            foreach (emMissonType tmp in SingletonNotCreate<CGameManager>.Instance.missonTypes)
            {
                if (tmp == emMissonType.emMissonType_Empty)
                {
                    continue;
                }

                if (tmp >= emMissonType.emMissonType_Ball_BLUE && tmp <= emMissonType.emMissonType_Ball_PINK)
                {
                    if (SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor(((int)tmp - (int)emMissonType.emMissonType_Ball_BLUE)) <= 0)
                    {
                        missonTypesISClear[ThisMissonNum(tmp)] = true;
                    }
                }
            }
        }

        // nClearCount counts every true slot in the array, including slots set true on earlier
        // calls.
        int nClearCount = 0;
        for (int i = 0; i < missonTypesISClear.Length; i++)
        {
            if (missonTypesISClear[i])
            {
                nClearCount++;
            }
        }

        // nCloseCombo == 1 enables the clear-all-blocks goal. The mission label is set to "0", and
        // the live blocks are counted: those not in either destroy state and coloured below
        // Cage_Red, which leaves out cage colours.
        if (MyGameInfo.mcd_playInfo.nCloseCombo == 1)
        {
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(missonCount, "0" , Singleton<MyGameInfo>.Instance.m_vecNothing, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);

            CBlock scripteBlock;
            int nCount = 0;
            blocksInCorNextBlock = null;
            blocksInCorNextBlock = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
            foreach (GameObject tmp in blocksInCorNextBlock)
            {
                scripteBlock = tmp.GetComponent<CBlock>();
                if (scripteBlock.State != emBlockState.emBlockState_Destroying &&
                    scripteBlock.State != emBlockState.emBlockState_DestroyEnd)
                {
                    if (scripteBlock.BlockColor >= emBlockColors.emBlockColors_Cage_Red)
                    {
                        continue;
                    }

                    nCount++;
                }
            }

            // With several missions, AllBlockClear counts only when every other mission is already
            // cleared (nClearCount == missonCount - 1). With a single mission, an empty board is
            // enough.
            if (nCount <= 0)
            {
                if (missonCount > 1)
                {
                    if (nClearCount == (missonCount - 1))
                    {
                        missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_AllBlockClear)] = true;
                        nClearCount++;
                    }
                }
                else
                {
                    missonTypesISClear[ThisMissonNum(emMissonType.emMissonType_AllBlockClear)] = true;
                    nClearCount++;
                }
            }
        }

        // The stage is cleared once the cleared-slot count reaches missonCountMax.
        if (nClearCount >= missonCountMax)
        {
            isClear = true;
        }

        // On stage 1, while the stored tutorial flag reads 1 (and 1 is also the default when it is
        // absent), the tutorial's isEnd alone decides the result and replaces the mission result.
        // Once the tutorial ends the flag is saved as 0, so later runs of stage 1 use the mission
        // rules.
        if (SingletonNotCreate<CStageManger>.Instance.stageNum == 1 && CEncPlayerPreData.GetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 1) == 1)
        {
            if (SingletonNotCreate<CNewTutorialManager>.Instance.isEnd)
            {
                CEncPlayerPreData.SetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 0);
                isClear = true;
            }
            else
            {
                isClear = false;
            }
        }

        // Checked after the tutorial override, so isFirstDropGameClear forces a clear even when
        // that override set false.
        if (isFirstDropGameClear)
        {
            isClear = true;
        }


        // Leftover time or leftover moves are stored for both outcomes, before the clear branch.
        if (gameType == emGameType.emGameType_Time)
        {
            _nTmpLeftTime = (int)MyGameInfo.mcd_playInfo.fCloseTime;
        }
        else
        {
            _nTmpLeftBlock = SingletonNotCreate<CUIManager>.Instance.GetBlockCountAndTime();
        }
        //------ 클리어 체크 전부

        if (isClear)
        {
            // Pending preview blocks are destroyed and the list is emptied, so none stay on screen
            // during the end effects.
            if (ListNewBlock.Count > 0)
            {
                foreach (CBlock block in ListNewBlock)
                {
                    Destroy(block.gameObject);
                }
                ListNewBlock.Clear();

                splight.DropBlockHide();
            }
            // Decrements the ghost turn of every brick in the stage list.
            foreach (CFly scripteTmpFly in SingletonNotCreate<CStageManger>.Instance.listBrick)
            {
                scripteTmpFly.currentGhostTurn--;
                if (scripteTmpFly.currentGhostTurn <= 0 && scripteFly != null)
                {
                    scripteTmpFly.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
                }
            }

            // Each yield return StartCoroutine waits for the nested coroutine to finish, so the
            // steps below run strictly one after another.
            yield return StartCoroutine(CorStageEventEnd());

            // Each factory's coroutines are stopped before it is destroyed, so nothing keeps
            // running on a factory that is being torn down.
            foreach (CFactory tmp in SingletonNotCreate<CStageManger>.Instance.listRainbowFactory)
            {
                tmp.StopAllCoroutines();
                tmp.DestroyCFactory();
            }

            foreach (CFactory tmp in SingletonNotCreate<CStageManger>.Instance.listBrickFactory)
            {
                tmp.StopAllCoroutines();
                tmp.DestroyCFactory();
            }

            foreach (COilFactory tmp in SingletonNotCreate<CStageManger>.Instance.listOilFactory)
            {
                tmp.StopAllCoroutines();
                tmp.OilFactoryDestroy();
            }

            yield return StartCoroutine(CorWaitFlyStarMission());

            // Boss stage types 1, 2 and 4 all run the same end event. Any other value skips it.
            if (MyGameInfo.mcd_playInfo.numBossStageType == 2)
            {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(true));
            }
            else if (MyGameInfo.mcd_playInfo.numBossStageType == 1)
            {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(true));
            }
            else if (MyGameInfo.mcd_playInfo.numBossStageType == 4)
            {
                yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(true));
            }


            SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Cheer);

            // In move-count mode one extra move is added before the final effects. CorSetLastBoom
            // uses S_allBlockCount as its bomb limit.
            if (gameType == emGameType.emGameType_Count)
            {
                S_allBlockCount += 1;
            }

            SingletonNotCreate<CStageManger>.Instance.isLastFXStart = true;

            if(SingletonNotCreate<CUIButtonExit>.Instance.isOpen)
            {
                StartCoroutine(SingletonNotCreate<CUIButtonExit>.Instance.StartMenuAni(true));
            }

            SingletonNotCreate<SAniManager>.Instance.StartGameClear();
            yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.CorLastFX2());
            yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.CorLastFXFillBlock());
            
            yield return new WaitForSeconds(0.4f);

            yield return StartCoroutine(CorSetLastBoom());

            yield return new WaitForSeconds(0.5f);
            // The thresholds are checked in ascending order and each overwrites the last. With
            // lStar1=1000, lStar2=3000 and lStar3=6000, a score of 3500 sets 1, then 2, and ends
            // at 2. A score below lStar1 leaves S_numStar as it was.
            if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar1)
            {
                SingletonNotCreate<CGameManager>.Instance.S_numStar = 1;
            }
            
            if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar2)
            {
                SingletonNotCreate<CGameManager>.Instance.S_numStar = 2;
            }

            if (SingletonNotCreate<CGameManager>.Instance.S_numGameScore >= MyGameInfo.mcd_playInfo.lStar3)
            {
                SingletonNotCreate<CGameManager>.Instance.S_numStar = 3;
            }

            yield return StartCoroutine(CorSendGameClear());

            // StopAllCoroutines runs after the clear has been sent and stops every coroutine on
            // this manager, including this one.
            StopAllCoroutines();
        }
        else
        {
            canTouch = true;
        }
    }

    /// <summary>
    /// Polls every 0.1s for active objects carrying the flystarmission tag. It stops when none are
    /// left or once nCount passes 20. That gives at most 0.1 + 21 × 0.1 = 2.2s of waiting.
    /// </summary>
    public IEnumerator CorWaitFlyStarMission()
    {
        yield return new WaitForSeconds(0.1f);

        int countFlyItemFlyNum = 0;

        int nCount = 0;

        GameObject tmp = null;
        while(true)
        {
            countFlyItemFlyNum = 0;
            flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagflystarmission);
            for (int i = 0; i < flyItem.Length; i++)
            {
                tmp = flyItem[i];
                if (tmp == null || !tmp.activeSelf)
                {
                    continue;
                }

                countFlyItemFlyNum++;
            }

            if (countFlyItemFlyNum == 0) break;

            if (nCount > 20) break;

            yield return new WaitForSeconds(0.1f);

            nCount++;
        }

        // The shared flyItem array is released so that it does not keep references to scene
        // objects.
        flyItem = null;
    }

    /// <summary>
    /// Each round waits 0.1s, then counts flying CFly and CFish components, plus storm skills on
    /// boss types 1 and 4. An object that has several of these components can be counted more than
    /// once. It stops when the count is zero or after 101 rounds, which is about 10.1s. It writes
    /// the shared scripteFly field, which ends holding the last CFly looked up (or null).
    /// </summary>
    IEnumerator CorWaitFlyItem()
    {
        int countFlyItemFlyNum = 0;
        flyItem = null;

        GameObject tmp = null;
        scripteFly = null;

        int nCount = 0;
        while(true)
        {
            yield return new WaitForSeconds(0.1f);
            countFlyItemFlyNum = 0;
            flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagFlyItem);
            for (int i = 0; i < flyItem.Length; i++)
            {
                tmp = flyItem[i];
                if (tmp == null)
                {
                    continue;
                }

                scripteFly = null;
                scripteFly = tmp.GetComponent<CFly>();
                if (scripteFly != null && scripteFly.State == emFlyItemState.emFlyItemStateFlying)
                {
                    countFlyItemFlyNum++;
                }


                scripteFish = null;
                scripteFish = tmp.GetComponent<CFish>();
                if (scripteFish != null && scripteFish.State == emFlyItemState.emFlyItemStateFlying)
                {
                    countFlyItemFlyNum++;
                }

                if(MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4)
                {
                    scrSkillStorm = null;
                    scrSkillStorm = tmp.GetComponent<CBossSkillStorm>();
                    if (scrSkillStorm != null && scrSkillStorm.State == emFlyItemState.emFlyItemStateFlying)
                    {
                        countFlyItemFlyNum++;
                    }
                }

            }

            if (MyGameInfo.mcd_playInfo.numBossStageType != 0)
            {
                // Boss fly items count while flying, and also when they have no CBossFlyStar
                // component at all.
                flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBossFlyItem);
                for (int i = 0; i < flyItem.Length; i++)
                {
                    tmp = flyItem[i];
                    if (tmp == null)
                    {
                        continue;
                    }

                    scripteBossFly = null;
                    scripteBossFly = tmp.GetComponent<CBossFlyStar>();
                    if (scripteBossFly != null && scripteBossFly.state == emFlyItemState.emFlyItemStateFlying)
                    {
                        countFlyItemFlyNum++;
                    }
                    else if (scripteBossFly == null) //Destroy까지 하느라 시간 남으면 지나가지는 상황 발생 인지 특화 코드
                    {
                        countFlyItemFlyNum++;
                    }

                    
                }
            }

            nCount++;
            if(nCount > 100)
            {
                break;
            }

            if(countFlyItemFlyNum <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Finishes only after two checks in a row find no flying fish, with CorWaitEventBlock awaited
    /// between them. Each continue restarts the round from the 0.1s wait. This loop has no round
    /// limit, so it lasts as long as fish keep flying.
    /// </summary>
    public IEnumerator CorWaitFish()
    {
        int countFlyItemFlyNum = 0;
        flyItem = null;
        scripteFly = null;

        GameObject tmp = null;
        int nCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            countFlyItemFlyNum = 0;
            flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagFlyItem);
            for (int i = 0; i < flyItem.Length; i++)
            {
                tmp = flyItem[i];
                if (tmp == null)
                {
                    continue;
                }

                scripteFish = null;
                scripteFish = tmp.GetComponent<CFish>();
                if (scripteFish != null && scripteFish.State == emFlyItemState.emFlyItemStateFlying)
                {
                    countFlyItemFlyNum++;
                }
            }
            if (countFlyItemFlyNum > 0)
            {
                continue;
            }

            yield return StartCoroutine(CorWaitEventBlock());

            //한번 기다려줬으니까 다시 한번 검사
            countFlyItemFlyNum = 0;
            flyItem = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagFlyItem);
            for (int i = 0; i < flyItem.Length; i++)
            {
                tmp = flyItem[i];
                if (tmp == null)
                {
                    continue;
                }

                scripteFish = null;
                scripteFish = tmp.GetComponent<CFish>();
                if (scripteFish != null && scripteFish.State == emFlyItemState.emFlyItemStateFlying)
                {
                    countFlyItemFlyNum++;
                }
            }
            if (countFlyItemFlyNum > 0)
            {
                continue;
            }

            break;
        }
    }

    /// <summary>
    /// Turns the leftover moves into score, one animated step at a time. The per-step amounts add
    /// up to about RemainderCount × 1800. That is the same bonus UpdateBaseCost adds to its
    /// projection.
    /// </summary>
    IEnumerator CorLeftMoveToScore()
    {
        int nCount = S_allBlockCount;
        RemainderCount = S_allBlockCount;
        Transform traTmpParent = null;

        int nAddUnit = 5;



        // Rounds the move count up to a multiple of 5, up to 45. For example, 3 becomes 5, 7
        // becomes 10 and 43 becomes 45. A count of 0 or one above 45 stays as it is.
        for (int i = 0; i < 9; i++)
        {
            if (i == 0)
            {
                if (nCount > 0 && nCount <= nAddUnit)
                {
                    nCount = nAddUnit;
                    break;
                }
            }
            else
            {
                if (nCount > (nAddUnit * i) && nCount <= nAddUnit * (i + 1))
                {
                    nCount = nAddUnit * (i + 1);
                    break;
                }
            }

        }

        // NumFinishStarCount is the rounded step count and is used as the divisor below. When
        // nCount is 0 the step loop does not run, so no division by zero happens.
        NumFinishStarCount = nCount;

        UpdateBaseCost();

        for(int i = 0; i < nCount; i++)
        {
            if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
            {
                traTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_L.transform;
            }
            else
            {
                traTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_P.transform;
            }

            // Steps past the real remaining moves keep the counter clamped at 0, so the label
            // shows 0 during the padding steps.
            SingletonNotCreate<CGameManager>.Instance.S_allBlockCount -= 1;
            if (S_allBlockCount <= 0)
            {
                S_allBlockCount = 0;
            }
            
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Count);
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + S_allBlockCount);

            // Integer division spreads the bonus evenly over the steps. With 7 moves rounded to
            // 10, each step gives 7 × 1800 / 10 = 1260, and ten steps give 12600 = 7 × 1800.
            int nScore = SingletonNotCreate<CGameManager>.Instance.RemainderCount * 1800 / SingletonNotCreate<CGameManager>.Instance.NumFinishStarCount;

            yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(traTmpParent.position, nScore));

            yield return new WaitForSeconds(0.05f);
        }

        if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
        {
            traTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_L.transform;
        }
        else
        {
            traTmpParent = SingletonNotCreate<CUIManager>.Instance.labelblockCount_P.transform;
        }
    }
    /// <summary>
    /// Projects the final result as the current score plus 1800 per leftover move. For example,
    /// 4000 + 2 × 1800 = 7600, which is measured against lStar2 and lStar3. Anything below lStar2,
    /// even below lStar1, still gives nBaseStar 1.
    /// </summary>
    void UpdateBaseCost()
    {
        int a = S_numGameScore + SingletonNotCreate<CGameManager>.Instance.RemainderCount * 1800;
        fBaseScore = 0;
        fBaseScore = a;
        if (a >= MyGameInfo.mcd_playInfo.lStar3)
        {
            nBaseStar = 3;
        }
        else if (a >= MyGameInfo.mcd_playInfo.lStar2)
        {
            nBaseStar = 2;
        }
        else
        {
            nBaseStar = 1;
        }
    }
    /// <summary>
    /// Shows the leftover-move count on shadow label 19. When the count is above zero, the label is
    /// pulsed to the max scale for 0.05s and then set back to the base scale. At zero the text is
    /// still updated, but there is no pulse.
    /// </summary>
    IEnumerator CorUpdateRemainderMoveCount()
    {
        if (!SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].gameObject.activeSelf)
        {
            SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].gameObject.SetActive(true);
        }

        SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].text = S_allBlockCount.ToString();

        if (S_allBlockCount <= 0)
        {
            yield break;
        }

        SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].transform.localScale = vRemainderMoveCountScaleMax;
        yield return new WaitForSeconds(0.05f);

        SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].transform.localScale = vRemainderMoveCountScaleBase;
        yield return 0;
    }

    public void PlayGetStarFlashEffect()
    {
        StartCoroutine(CorPlayGetStarAnimation2());
        StartCoroutine(CorPlayGetStarAnimation3());
    }

    IEnumerator CorPlayGetStarAnimation2()
    {
        yield return 0;
    }

    IEnumerator CorPlayGetStarAnimation3()
    {
        yield return 0;
    }

    /// <summary>
    /// Turns leftover moves into bombs on random eligible blocks, then detonates them from the top
    /// row down. privateBlockTimeScale stays 0 while bombs are placed and goes back to 1 after all
    /// of them have started.
    /// </summary>
    IEnumerator CorSetLastBoom()
    {
        privateBlockTimeScale = 0;

        GameObject[] blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        CBlock scriptBlock = null;
        List<CBlock> listCblock = new List<CBlock>();
        foreach (GameObject obj in blocks)
        {
            scriptBlock = obj.GetComponent<CBlock>();
            // Candidates are plain blocks. The filter drops bricks, balls, cages, blocks already
            // holding a boom, blocks being destroyed, out blocks, slots with a block maker or
            // honey block, and columns at or beyond m_nBaseX.
            if (scriptBlock == null || scriptBlock.IsBrick || scriptBlock.typeFxBoom != emFxBoom.emFxBoom_none ||
                scriptBlock.State == emBlockState.emBlockState_Destroying ||
                scriptBlock.BlockColor >= emBlockColors.emBlockColors_Cage_Red ||
                scriptBlock.State == emBlockState.emBlockState_DestroyEnd || scriptBlock.IsBall ||
                scriptBlock.IsOutBlock() || scriptBlock.m_scrSlot.m_scrBlockMake != null || scriptBlock.m_scrSlot.m_scrHoneyBlock != null || scriptBlock.m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
            {
                continue;
            }

            listCblock.Add(scriptBlock);
        }

        int currentBoom = 0;
        // At most 99 candidates are used, each given the same weight of 100.
        int count = listCblock.Count > 99 ? 99 : listCblock.Count;

        int[] ComboBoomxSPNumProb = new int[count];
        for (int i = 0; i < count; i++)
        {
            ComboBoomxSPNumProb[i] = 100;
        }

        List<CBlock> resultlist = new List<CBlock>();
        int nTmp = 0;

        for (int i = 0; i < count; i++)
        {
            // Bombs are capped at S_allBlockCount. With 12 moves and 30 candidates, 12 bombs are
            // set and the label counts down from 11 to 0. S_allBlockCount itself is not changed
            // here.
            if (currentBoom >= S_allBlockCount)
            {
                break;
            }

            nTmp = Singleton<MyProbSelector>.Instance.SelectorRelative(ComboBoomxSPNumProb);
            // The chosen entry's weight in the array passed to SelectorRelative is set to 0 before
            // the block is used.
            ComboBoomxSPNumProb[nTmp] = 0;
            scriptBlock = listCblock[nTmp];

            if(scriptBlock == null || scriptBlock.IsOutBlock())
            {
                continue;
            }

            resultlist.Add(scriptBlock);
            scriptBlock.SetIsBoom(true);
            currentBoom += 1;
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + (S_allBlockCount - currentBoom));

            yield return new WaitForSeconds(0.1f);
        }
        
        try
        {
            // Sorts by world y in descending order, so the higher blocks explode first.
            resultlist.Sort((CBlock p1, CBlock p2) => {
                return p2.myTrans.position.y.CompareTo(p1.myTrans.position.y);
            });
        } catch(Exception e)
        {
            Debug.LogError("devlog errror in CorSetLastBoom e : " + e.StackTrace);
        }

        // Fewer moves give a slower pace. Above 10 moves the delay is 0.1s, from 6 to 10 it is
        // 0.25s, and at 5 or fewer it is 0.4s.
        float fDelayTime = 0.4f;

        if (S_allBlockCount > 10)
        {
            fDelayTime = 0.1f;
        }
        else if (S_allBlockCount > 5)
        {
            fDelayTime = 0.25f;
        }

        for (int i = 0; i < resultlist.Count; i++)
        {
            if (resultlist[i] != null)
            {
                if (resultlist[i].scriptBoom != null)
                {
                    // m_nIndex receives the block's place in the firing order.
                    resultlist[i].scriptBoom.m_nIndex = i;
                }
                

                StartCoroutine(resultlist[i].CorStartDestory(emBlockDestoryType.emBlockDestoryType_meLastBoom, false));


                yield return new WaitForSeconds(fDelayTime);
            }
        }

        privateBlockTimeScale = 1;

        yield return new WaitForSeconds(0.4f);
      

        // After the explosions, the falling and settling of the remaining blocks is awaited, and
        // then the stage cell list is cleared.
        yield return StartCoroutine(CorCallDownCheckBlocks(false));

        yield return new WaitForSeconds(0.4f);

        listCblock.Clear();
        resultlist.Clear();

        SingletonNotCreate<CStageManger>.Instance.lCellBlock.Clear();

        yield return StartCoroutine(CorWaitFish()); //어분리 물고기
        yield return 0;
    }

    void inputController()
    {
        // The idle timer keeps running even when input is blocked by the gates below. In this
        // method it is reset only by B, and isIdle3 turns on once it reaches inputMaxTime.
        inputCurrentTime += Time.deltaTime;
        if (inputCurrentTime >= inputMaxTime)
        {
            isIdle3 = true;
        }
        else
        {
            isIdle3 = false;
        }

        if (isStage1TutorialLock)
        {
            return;
        }


        if (!canTouch)
        {
            return;
        }

        if (isTutorial)
        {
            return;
        }

        if (SingletonNotCreate<CUIButtonExit>.Instance.isOpen)
        {
            return;
        }


        //키보드 값 연산!
        float y = Input.GetAxis(strVertical);
        float x = Input.GetAxis(strHorizontal);

        // The arrow keys fire once per press. Up rotates only while the vertical axis is strictly
        // between 0 and 1, and Down drops only while it is strictly between -1 and 0. Space drops
        // with no axis condition.
        if (Input.GetKeyDown(KeyCode.UpArrow) && y < 1 && y > 0)
        {
            RotateNewBlocks(true);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow) && y > -1 && y < 0)
        {

            DropBlock(true);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {

            DropBlock(true);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // MoveLeftRight(true) means left and false means right.
            MoveLeftRight(false);
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeftRight(true);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            inputCurrentTime = 0;

            // The first B press only starts the game. Later presses trigger the combo bomb action.
            if(!isGameStart)
            {
                isGameStart = true;
                return;
            }

            Singleton<ComboBomManager>.Instance.OnClickAction();
        }

        curTime +=Time.deltaTime;
        // Analog movement beyond ±0.5 calls MoveLeftRight on every call, with no throttle. Only
        // the full-up rotation below is held back by maxTimeRotate.
        if (x >= 0.5f)
        {
            MoveLeftRight(false);
        }
        else if (x <= -0.5f)
        {
            MoveLeftRight(true);
        }
        if (curTime < maxTimeRotate)
        {
            return;
        }
        if (y == 1)
        {
            RotateNewBlocks(true);
        }
        // curTime is reset whenever the throttle interval has passed, whether or not a rotation
        // happened.
        curTime = 0;
    }
    #endregion
}
