/*
 * Runs the per-turn countdown of rainbow factories, brick factories and ghost flies, picks random
 * eligible board blocks for triggered factories and for a boss oil skill, and spreads oil onto
 * neighbouring cells. CorOnTurnCheck is the entry each turn: it decrements counters held in
 * CStageManger's lists, queues due factories into ActionRainbowFactory and ActionBrickFactory,
 * then calls ActionFactorys, which asks guessToVec_Factory for shotCount blocks per factory and
 * clears the queues. Oil placement comes from guessToVec, which probes the four neighbours through
 * isMoveOk and the raycast test isMoveInRayCheck and returns Vector3.zero when none is free;
 * ReFlyFlyItem and the lock updaters rely on that zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CFactoryManager : Singleton<CFactoryManager>
{	
    private bool showTutorialStage26 = false;
    public Transform preFly;

    /// <summary>
    /// Scratch fields reused by each call: tmpBlocks holds the latest factory pick in
    /// ActionFactorys, while blocks and listblockToVec are overwritten by every guessToVec_Factory
    /// and guessToVec_BossOilSkill call.
    /// </summary>
    private CBlock[] tmpBlocks;
    private GameObject[] blocks;
    private List<CBlock> listblockToVec;
    /// <summary>
    /// Factories whose countdown reached zero this turn; filled by CorOnTurnCheck and emptied at
    /// the end of ActionFactorys.
    /// </summary>
    List<CFactory> ActionRainbowFactory = new List<CFactory>();
    List<CFactory> ActionBrickFactory = new List<CFactory>();
    /// <summary>
    /// Number of blocks dealt to each triggered factory; with two due factories, 2 × 3 = 6 blocks
    /// are requested.
    /// </summary>
    int shotCount = 3;

    /// <summary>
    /// Overwritten by every isMoveInRayCheck call.
    /// </summary>
    RaycastHit2D hitOne;
    RaycastHit2D[] hit;

    public Transform preOil;
    
    /// <summary>
    /// TurnCheckActiron
    /// </summary>
    public IEnumerator CorOnTurnCheck()
    {
        // Each non-null rainbow factory loses one turn. At zero or below it is queued for
        // ActionFactorys; otherwise its label is refreshed with the new count. Example: a counter
        // of 1 becomes 0 and the factory fires this turn.
        bool isRainbowAction = false;
        //Check
        foreach (CFactory scripteFactory in SingletonNotCreate<CStageManger>.Instance.listRainbowFactory)
        {
            if (scripteFactory != null)
            {
                //check turn count
                scripteFactory.S_currentTurn--;
                if (scripteFactory.S_currentTurn <= 0)
                {
                    isRainbowAction = true;

                    ActionRainbowFactory.Add(scripteFactory);
                }
                else
                {
                    scripteFactory.SetLabelImg();
                }
            }

            // This is skipped when scripteFactory is null or destroyed; the flag makes the
            // stage-26 tutorial show only once per manager.
            if (Singleton<CTutorialManager>.Instance.index == 12 && scripteFactory != null && scripteFactory.S_currentTurn == 1 &&
                showTutorialStage26 == false)
            {
                showTutorialStage26 = true;

                // Fires when the tutorial index is 12 and a factory has exactly one turn left
                // after the decrement. It jumps the tutorial to its stage-26 entry and waits for
                // that tutorial coroutine to finish, so the remaining factories and the fly and
                // brick steps run only afterwards.
                Singleton<CTutorialManager>.Instance.index = Singleton<CTutorialManager>.Instance.m_nTutorialIndexOfStage26;
                Singleton<CTutorialManager>.Instance.Init(false);

                yield return StartCoroutine(Singleton<CTutorialManager>.Instance.CorTutorial());
            }
        }
        //Destory Fly 
        foreach (CFly scripteTmpFly in SingletonNotCreate<CStageManger>.Instance.listBrick)
        {
            // Ghost flies count down the same way; one reaching zero or below is destroyed with
            // the Fx6Boom effect in this same pass.
            if (scripteTmpFly != null)
            {
                scripteTmpFly.currentGhostTurn--;
                if (scripteTmpFly.currentGhostTurn <= 0)
                {
                    scripteTmpFly.DestoryFly(emBlockDestoryType.emBlockDestoryType_Fx6Boom);
                }
            }
        } 
        // Brick factories follow the rainbow countdown rules, without the tutorial check.
        bool isBrickAction = false;
        //Check
        foreach (CFactory scripteFactory in SingletonNotCreate<CStageManger>.Instance.listBrickFactory)
        {
            if (scripteFactory != null)
            {
                //check turn count
                scripteFactory.S_currentTurn--;
                if (scripteFactory.S_currentTurn <= 0)
                {
                    isBrickAction = true;

                    ActionBrickFactory.Add(scripteFactory);
                }
                else
                {
                    scripteFactory.SetLabelImg();
                }
            }
        }
        if (isRainbowAction || isBrickAction)
        {
            // Runs once for both kinds, after every counter has been updated.
            ActionFactorys();
        }
        // Waits one frame, then 0.7 s for each kind that fired, so the coroutine ends after 1.4 s
        // plus a frame when both fired.
        yield return 0;
        if (isRainbowAction)
        {
            yield return new WaitForSeconds (.7f);
        }
        if (isBrickAction)
        {
            yield return new WaitForSeconds (.7f);
        }
    }

    void ActionFactorys()
    {
        // Rainbow pass: one pick of up to factoryCount × 3 distinct blocks is dealt out in order,
        // three per factory, and lastCount records where the next factory starts. Example: two
        // factories and only four eligible blocks give the first factory blocks 0–2 and the second
        // factory block 3.
        tmpBlocks = null;
        int count = 0;
        int lastCount = 0;
        int tmpCount = ActionRainbowFactory.Count;
        tmpBlocks = guessToVec_Factory(tmpCount * shotCount, emBlockColors.emBlockColors_RainBowFactory);
        foreach (CFactory scriptFactory in ActionRainbowFactory)
        {
            for (int i = lastCount; i < (lastCount + shotCount); i++)
            {
                // A null pick, meaning no eligible block, or an exhausted array ends this
                // factory's share without an exception.
                if (tmpBlocks == null || i >= tmpBlocks.Length)
                {
                    break;
                }
                scriptFactory.MangerCallAction(tmpBlocks[i]);
                count++;
            }
            // Each rainbow factory also gets a null call after its blocks, even when it received
            // none.
            scriptFactory.MangerCallAction(null);
            lastCount = count;
        }

        // The brick pass uses the same dealing with its own filter type; brick factories get no
        // closing null call.
        lastCount = 0;
        count = 0;
        tmpCount = ActionBrickFactory.Count;
        tmpBlocks = guessToVec_Factory(tmpCount * shotCount, emBlockColors.emBlockColors_BrickBlockFactory);
        foreach (CFactory scriptFactory in ActionBrickFactory)
        {
            for (int i = lastCount; i < (lastCount + shotCount); i++)
            {
                if (tmpBlocks == null || i >= tmpBlocks.Length)
                {
                    break;
                }
                scriptFactory.MangerCallAction(tmpBlocks[i]);
                count++;
            }
            lastCount = count;
        }

        // Both queues are cleared so the next turn starts empty, even when a pick returned null.
        ActionRainbowFactory.Clear();
        ActionBrickFactory.Clear();
    }

    /// <summary>
    /// Uses the Empty type, so only the common filters apply and balls are not excluded.
    /// </summary>
    public CBlock[] guessToVec_Factory(int count)
    {
        return guessToVec_Factory(count, emBlockColors.emBlockColors_Empty);
    }

    /// <summary>
    /// Returns up to count distinct blocks, chosen at random from the tagged blocks that pass every
    /// filter. Eligible blocks are idle; not Star, FixIron, Iron or Brick; not flying; have no
    /// block maker or honey block on their slot; are off the water start row; and lie inside the
    /// slot range. For the rainbow factory type, balls are also skipped. Returns null when no block
    /// qualifies.
    /// </summary>
    public CBlock[] guessToVec_Factory(int count, emBlockColors emType)
    {
        //loadAllBlocks , random will choose block
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        listblockToVec = new List<CBlock>();
        CBlock tmpBlock = null;
        CBlock[] returnValue = null;
        //Choose the block not factory , not ball!!!(special) and isIdle,
        for (int i = 0; i < blocks.Length; i++)
        {

            tmpBlock = blocks[i].GetComponent<CBlock>(); 
            if (tmpBlock != null && 
                tmpBlock.State == emBlockState.emBlockState_stayIdle && 
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Star &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_FixIron && 
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Iron &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Brick && 
                tmpBlock.emflyType == emFlyType.emFlyTypeNone &&
                tmpBlock.m_scrSlot.m_scrBlockMake == null &&
                tmpBlock.m_scrSlot.m_scrHoneyBlock == null && 
                tmpBlock.m_nY != MyGameInfo.mcd_playInfo.m_nWaterStartY)
            {
                
                if ((emType == emBlockColors.emBlockColors_RainBowFactory && tmpBlock.IsBall) ||  SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(tmpBlock.m_nX, tmpBlock.m_nY)) 
                {
                    continue;
                }
                listblockToVec.Add(tmpBlock);
            }
        }

        //check range
        if (listblockToVec.Count <= 0)
        {
            return null;
        }

        // The request is clamped to the eligible count: asking for 6 with 4 eligible returns
        // exactly 4 entries, so the array holds no null slots.
        if (listblockToVec.Count < count)
        {
            count = listblockToVec.Count;
        }

        //Add List , random and choose
        returnValue = new CBlock[count];
        //need normalize ,use relative
        int[] tmparr = new int[listblockToVec.Count];
        // Every candidate starts with the same relative weight of 100.
        for (int i = 0; i < tmparr.Length; i++)
        {
            tmparr[i] = 100;
        }
        int rSelectIndex = -1;
        while (count > 0)
        {
            // Fills returnValue from the last index down; each picked index has its weight set to
            // 0 before the next SelectorRelative call.
            count--;
            rSelectIndex = Singleton<MyProbSelector>.Instance.SelectorRelative(tmparr);
            tmpBlock = listblockToVec[rSelectIndex];
            //lock
            tmparr[rSelectIndex] = 0;
            returnValue[count] = tmpBlock;

            if (count > 100)
            {
                break;
            }
        }
        return returnValue;
    }


    /// <summary>
    /// Uses the same random selection as guessToVec_Factory, but candidates must also pass
    /// isMoveInRayCheck at their centre, and balls are not excluded. Clamping and the null return
    /// on no candidates match as well.
    /// </summary>
    public CBlock[] guessToVec_BossOilSkill(int count)
    {
        //loadAllBlocks , random will choose block
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        listblockToVec = new List<CBlock>();
        CBlock tmpBlock = null;
        CBlock[] returnValue = null;
        //Choose the block not factory and isIdle,
        for (int i = 0; i < blocks.Length; i++)
        {

            tmpBlock = blocks[i].GetComponent<CBlock>();
            if (tmpBlock.State == emBlockState.emBlockState_stayIdle &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Star &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_FixIron &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Iron &&
                tmpBlock.BlockColor != emBlockColors.emBlockColors_Brick &&
                tmpBlock.emflyType == emFlyType.emFlyTypeNone &&
                isMoveInRayCheck(tmpBlock.getCenterPos()) &&
                tmpBlock.m_scrSlot.m_scrBlockMake == null &&
                tmpBlock.m_scrSlot.m_scrHoneyBlock == null &&
                tmpBlock.m_nY != MyGameInfo.mcd_playInfo.m_nWaterStartY &&
                !SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots (tmpBlock.m_nX, tmpBlock.m_nY))
            {
                listblockToVec.Add(tmpBlock);
            }
        }
            
        //check range
        if (listblockToVec.Count <= 0)
        {
            return null;
        }

        if (listblockToVec.Count < count)
        {
            count = listblockToVec.Count;
        }

        //Add List , random and choose
        returnValue = new CBlock[count];
        //need normalize ,use relative
        int[] tmparr = new int[listblockToVec.Count];
        for (int i = 0; i < tmparr.Length; i++)
        {
            tmparr[i] = 100;
        }
        int rSelectIndex = -1;
        while (count > 0)
        {
            count--;
            rSelectIndex = Singleton<MyProbSelector>.Instance.SelectorRelative(tmparr);
            tmpBlock = listblockToVec[rSelectIndex];
            //lock
            tmparr[rSelectIndex] = 0;
            returnValue[count] = tmpBlock;

            if (count > 100)
            {
                break;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Returns the position one moveSize away from fromPos in the first free direction, tried in
    /// the order left, right, down, up, with z forced to 0. Vector3.zero means no neighbour is
    /// free.
    /// </summary>
    public Vector3 guessToVec(Vector3 fromPos)
    {
        Vector3 endVec = Vector3.zero;

        // Probes start from fromPos shifted right and down by moveHalfSize. Example: fromPos (2,
        // 3) with moveHalfSize 0.5 and moveSize 1 gives the probe point (2.5, 2.5). The left probe
        // then tests (1.5, 2.5), and if that is free the result is (1, 3, 0).
        Vector3 tmpPos=new Vector3(fromPos.x+Singleton<MyGameInfo>.Instance.moveHalfSize,fromPos.y-Singleton<MyGameInfo>.Instance.moveHalfSize,fromPos.z);

        if (isMoveOk(tmpPos, emRotateBlock.emRotateBlock_Left))
        {
            endVec = new Vector3(fromPos.x - Singleton<MyGameInfo>.Instance.moveSize, fromPos.y, 0f);
        }
        else if (isMoveOk(tmpPos, emRotateBlock.emRotateBlock_Right))
        {
            endVec = new Vector3(fromPos.x + Singleton<MyGameInfo>.Instance.moveSize, fromPos.y, 0f);
        }
        else if (isMoveOk(tmpPos,  emRotateBlock.emRotateBlock_Down))
        {
            endVec = new Vector3(fromPos.x, fromPos.y - Singleton<MyGameInfo>.Instance.moveSize, 0f);
        }
        else if (isMoveOk(tmpPos,  emRotateBlock.emRotateBlock_Top))
        {
            endVec = new Vector3(fromPos.x, fromPos.y + Singleton<MyGameInfo>.Instance.moveSize, 0f);
        }
        else
        {
            return endVec;
        }
        return endVec;
    }

    bool isMoveOk(Vector3 tmpPos, emRotateBlock Vec)
    {
        Vector2 tmpRayStartPos = Vector2.zero;
        // A direction not listed in the switch leaves the probe at the origin.
        switch (Vec)
        {
            case emRotateBlock.emRotateBlock_Left: 
                tmpRayStartPos = new Vector2(tmpPos.x - Singleton<MyGameInfo>.Instance.moveSize, tmpPos.y); 
                break;
            case emRotateBlock.emRotateBlock_Right: 
                tmpRayStartPos = new Vector2(tmpPos.x + Singleton<MyGameInfo>.Instance.moveSize, tmpPos.y); 
                break;
            case emRotateBlock.emRotateBlock_Down: 
                tmpRayStartPos = new Vector2(tmpPos.x, tmpPos.y - Singleton<MyGameInfo>.Instance.moveSize); 
                break;
            case emRotateBlock.emRotateBlock_Top: 
                tmpRayStartPos = new Vector2(tmpPos.x, tmpPos.y + Singleton<MyGameInfo>.Instance.moveSize); 
                break;
        }

        return isMoveInRayCheck(tmpRayStartPos);
    }
    /// <summary>
    /// A point is free when nothing on layerPlayChocoMask is hit there and the play-mask probe
    /// finds either nothing or exactly one hit. That single hit must be a block-tagged block that
    /// is not flying, not a ball, and has a colour value up to 8 or RainBow. A single hit of any
    /// other kind, or two or more hits, counts as blocked.
    /// </summary>
    bool isMoveInRayCheck(Vector2 rayStartPos)
    {
        bool isTrue = false;
        Transform traTmp = null;

        // A 0.01-unit upward ray acts as a point test at rayStartPos.
        hitOne = Physics2D.Raycast(rayStartPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayChocoMask);
        if (!hitOne)
        {
            hit = Physics2D.RaycastAll(rayStartPos, Vector2.up,
                0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
            if (hit.Length == 1)
            {
                for (int i = 0; i < hit.Length; i++)
                {
                    traTmp = hit[i].transform;
                    if (hit[i] && (traTmp.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)))
                    {
                        CBlock blockTmp = traTmp.GetComponent<CBlock>();
                        if (blockTmp != null && blockTmp.emflyType == emFlyType.emFlyTypeNone && !blockTmp.IsBall)
                        {
                            if ((int)blockTmp.BlockColor <= 8 || blockTmp.BlockColor == emBlockColors.emBlockColors_RainBow)
                            {
                                isTrue = true;
                            }
                        }
                    }
                    else if (!hit[i])
                    {
                        isTrue = true;
                    }
                }
            }
            else if (hit.Length == 0)
            {
                isTrue = true;
            }
        }
        return isTrue;
    }

    /// <summary>
    /// Spawns one new oil next to an existing oil. Returns false when there are no oils or every
    /// oil is copy-locked. Otherwise it tries a random unlocked oil first, then every unlocked oil
    /// from last to first, stopping at the first success.
    /// </summary>
    public bool ReFlyFlyItem()
    {
        int currentCount = SingletonNotCreate<CStageManger>.Instance.listOilList.Count;
        if (currentCount == 0)
        {
            return false;
        }

        List<COil> tmplist = SingletonNotCreate<CStageManger>.Instance.listOilList.Where((oil) => {return !oil.isCopyLock;}).ToList();
        if (tmplist.Count == 0)
        {
            return false;
        }

        int index = UnityEngine.Random.Range(0, tmplist.Count);
        if (CreateOilinReFlyFlyItem(tmplist, index))
        {
            return true;
        }
        // The fallback scan tries the random index again; each failed attempt marks its oil
        // copy-locked.
        for (int i = tmplist.Count - 1; i >= 0; i--)
        {
            if (CreateOilinReFlyFlyItem(tmplist, i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// On success, the source is unlocked and a new oil from preOil flies from the source position
    /// to the free neighbour. The new oil inherits isMakeFactory, is parented under the play layer
    /// and is added to listOilList. tmplist is a separate list built by ToList, so this add does
    /// not alter it.
    /// </summary>
    private bool CreateOilinReFlyFlyItem(List<COil> tmplist, int index)
    {
        COil scriptTmpOil = tmplist[index];
        Vector3 fromPos = scriptTmpOil.transform.position;
        Vector3 toPos = guessToVec(fromPos);
        if(toPos != Vector3.zero)
        {
            scriptTmpOil.isCopyLock = false;
            Transform traTmp = (Transform)Instantiate(preOil);
            COil scriptOil = (COil)traTmp.GetComponent<COil>();
            scriptOil.fromVec = fromPos;
            scriptOil.toVec = toPos;
            scriptOil.isMakeFactory = scriptTmpOil.isMakeFactory;
            scriptOil.Fly();
            traTmp.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
            SingletonNotCreate<CStageManger>.Instance.listOilList.Add(scriptOil);
            return true;
        }
        else
        {
            // A locked oil is skipped by ReFlyFlyItem's filter until UpdateCopyLock clears the
            // flag.
            scriptTmpOil.isCopyLock = true;
            return false;
        }
    }

    /// <summary>
    /// Recomputes isCopyLock from whether the oil currently has a free neighbour.
    /// </summary>
    public void UpdateCopyLock(COil tmp)
    {
        Vector3 toPos = guessToVec(tmp.myTrans.position);
        if (toPos != Vector3.zero)
        {
            tmp.isCopyLock = false;
        }
        else
        {
            tmp.isCopyLock = true;
        }
    }

    /// <summary>
    /// Applies the same test to an oil factory: isCreatedLock is true when guessToVec finds no free
    /// neighbour.
    /// </summary>
    public void UpdateCreatedLock(COilFactory tmp)
    {
        Vector3 toPos = guessToVec(tmp.MyTran.position);
        tmp.isCreatedLock = (toPos == Vector3.zero);
    }
}
