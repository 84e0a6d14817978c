/*
 * Resolves matches after a block lands and then runs the end of each turn. CorMatchBlock gives the
 * landed block a fresh slot in _listDestoryBlocks, numbered by MatchBlockCounts, and
 * loopInMatchBlock fills that slot with every connected block of the same color. If the group is
 * big enough, CorMatchBlock scores it, destroys it, shows a score popup and may launch a fish
 * effect through CorFxBoomCreateFish. CorNextBlock waits until the new blocks settle, runs the
 * follow-up coroutines one after another and then starts CorNextBlock2, which handles the turn,
 * resets the match slots and the counter, and turns touch back on. The two effect creators share
 * isLockfxBoomCrate and fxBlockColorlist: while one creation runs, a group whose first block has a
 * color already in the list is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Game情報管理
/// </summary>
public partial class CGameManager : SingletonNotCreate<CGameManager>
{
    /// <summary>
    /// Searches, scores and destroys the group around one block; with bPossibleMatch false the
    /// group is still gathered but nothing is destroyed, and the landing end in CorMacthEnd still
    /// runs unless the block is already being destroyed with hp at most 1.
    /// </summary>
    public IEnumerator CorMatchBlock(CBlock block, bool bPossibleMatch)
    {
        // Only colors whose enum value is 6 or less and that are not isLastBoom, plus the special
        // matching block, are searched; any other block goes straight to CorMacthEnd.
        if(((int)block.BlockColor <= 6 && !block.isLastBoom) || block.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
        {
            int tmpMatchBlockIndex = -1;
            // MatchBlockCounts is -1 after CorNextBlock2 resets it, so the first match of a turn
            // gets index 0, the same index as the list added just below; the local copy keeps this
            // call on its own slot even if another coroutine raises the counter while this one is
            // suspended.
            MatchBlockCounts++;
            tmpMatchBlockIndex = MatchBlockCounts;
            _listDestoryBlocks.Add(new List<CBlock>());
            // The seed marks itself with its own id; loopInMatchBlock copies this value to each
            // neighbour it joins, and the count below keeps only the entries still carrying it.
            block.m_nMatchIndex = block.m_nId;

                // Waits until the whole recursive depth-first search has finished before anything
                // is counted.
                yield return StartCoroutine(loopInMatchBlock(block, emSearchVec.emSearchVec_None, tmpMatchBlockIndex));

            float tmpDelay = 0;
            int nloopCount = 0;
            CBlock objTmp   = null;

            // Handles the case where the captured index no longer addresses a slot, for example
            // after CorNextBlock2 has cleared _listDestoryBlocks while this coroutine was waiting;
            // the block is then treated as a plain landing.
            if (CRule.OutOfRange(tmpMatchBlockIndex, _listDestoryBlocks.Count))
            {
                CorMacthEnd(block);
                yield break;
            }
            yield return new WaitForEndOfFrame();

            // The seed is added to its own list only when at least one neighbour matched, so an
            // isolated block counts 0 and an entry taken over by another search counts nothing
            // here.
            int nMatchBlockCount = 0; //romLoop : this is total romBlock count.
            if(!CRule.OutOfRange(tmpMatchBlockIndex, _listDestoryBlocks))
            {
                for (int i = 0; i < _listDestoryBlocks[tmpMatchBlockIndex].Count; i++)
                {
                    objTmp = _listDestoryBlocks[tmpMatchBlockIndex][i];
                    if (objTmp.m_nMatchIndex == block.m_nId)
                    {
                        nMatchBlockCount++;
                    }
                }
            }

            if (bPossibleMatch)
            {
                // Normal colors need 4 or more blocks and the matching block needs 2; for example
                // a seed with 3 same-colored neighbours makes 4 and is destroyed, while 3 blocks
                // in total are left alone.
                if (nMatchBlockCount >= 4 || (nMatchBlockCount >= 2 && block.BlockColor == emBlockColors.emBlockColors_MatchingBlock))
                {
                    emFxBoom emBoomType = emFxBoom.emFxBoom_none;
                    int hpTwoCount = 0;
                    // Blocks with hp 2 or more are taken off the count, so they do not help reach
                    // the fish threshold; for example 7 matched blocks with 2 of them at hp 2
                    // leave 5, which is below 6, so no fish is made.
                    for (int i = 0; i < _listDestoryBlocks[tmpMatchBlockIndex].Count; i++)
                    {
                        objTmp = _listDestoryBlocks[tmpMatchBlockIndex][i];
                        if (objTmp != null)
                        {
                            if (objTmp.hp >= 2)
                                hpTwoCount++;
                        }
                    }

                    nMatchBlockCount = nMatchBlockCount - hpTwoCount;

                    nloopCount = 0;
                    int nManaregenCount = 0;

                    // These are starting values for a bounding box; the first non-null block
                    // replaces all four, and the box later centres the score popup.
                    float fMinX = 9999;
                    float fMaxX = -9999;
                    float fMinY = 9999;
                    float fMaxY = -9999;
                    emBlockColors blockColor = emBlockColors.emBlockColors_Empty;
                    int iScore = 0;
                    int nAddScore = 0;
                    objTmp = null;

                    for (int i = 0; i < _listDestoryBlocks[tmpMatchBlockIndex].Count; i++)
                    {
                        objTmp = _listDestoryBlocks[tmpMatchBlockIndex][i];
                        if (objTmp == null)
                        {
                            continue;
                        }

                        blockColor = objTmp.BlockColor;

                        // The matching block scores a flat m_nScoreInfoMissionMacthBear per block.
                        // Other colors score m_nScoreInfoStart times the block's 1-based position
                        // among the non-null entries, so with a base of 10 and 4 blocks the total
                        // is 10+20+30+40 = 100.
                        if (block.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
                        {
                            nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoMissionMacthBear;
                        }
                        else
                        {
                            nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoStart * (nloopCount + 1);
                        }

                        iScore += nAddScore;
                        nloopCount++;
                        // A block keeps the first score it was given, even if it takes part in a
                        // later match.
                        if(objTmp.m_nThisBlockScore == 0)
                        {
                            objTmp.m_nThisBlockScore = nAddScore;
                        }

                        // nManaregenCount only counts blocks here; nothing else in this method
                        // reads it.
                        if (objTmp.GetManaregenBlock())
                        {
                            nManaregenCount++;
                        }

                        if (objTmp.gameObject.transform.position.x > fMaxX)
                        {
                            fMaxX = objTmp.gameObject.transform.position.x;
                        }
                        if (objTmp.gameObject.transform.position.x < fMinX)
                        {
                            fMinX = objTmp.gameObject.transform.position.x;
                        }
                        if (objTmp.gameObject.transform.position.y > fMaxY)
                        {
                            fMaxY = objTmp.gameObject.transform.position.y;
                        }
                        if (objTmp.gameObject.transform.position.y < fMinY)
                        {
                            fMinY = objTmp.gameObject.transform.position.y;
                        }
                        // Both branches destroy the block the same way; a combo-boom block also
                        // stores fTimeComboBoomDelay in tmpDelay.
                        if (objTmp.isComboBoom)
                        {
                            tmpDelay = Singleton<MyGameInfo>.Instance.fTimeComboBoomDelay;
                            objTmp.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
                        }
                        else
                        {
                            objTmp.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
                        }
                    }

                    isFirstLandingOk = true;
                    isBlockBoom = true;

                    // Only the maximum edges are widened by 0.76, so the popup centre moves by
                    // 0.38 on each axis; for blocks spanning x 0 to 1.52 the centre becomes (0 +
                    // 2.28) / 2 = 1.14.
                    fMaxX += 0.76f;
                    fMaxY += 0.76f;

                    bool bPass = false;
                    // bPass is always false, so only the seed's m_bCanMakeFxFish decides whether a
                    // fish can appear.
                    if(block.m_bCanMakeFxFish ||bPass)
                    {
                        int nCrossFishMakeNum = 6;
                        // After the hp adjustment, 6 or 7 blocks give emFxBoom_AIFish and 8 or
                        // more give emFxBoom_AIFishFxOne; the popup waits for this creation to
                        // finish. The list is still full at this point, because it is cleared only
                        // after the popup, and CorFxBoomCreateFish reads its first element.
                        if (nMatchBlockCount >= nCrossFishMakeNum && (int)block.BlockColor <= 6)
                        {
                            Singleton<CGameCenterManager>.Instance.Check_AchGetMagicBlock();

                            emBoomType = emFxBoom.emFxBoom_AIFish;
                            if (nMatchBlockCount >= 8)
                            {
                                emBoomType = emFxBoom.emFxBoom_AIFishFxOne;
                            }

                            yield return StartCoroutine(CorFxBoomCreateFish(tmpMatchBlockIndex, emBoomType, block.BlockColor, block.getCenterPos()));
                        }
                    }
                   
                    if (iScore > 0)
                    {
                        // Each later match index raises the popup by 0.3, up to 1.4, so index 2
                        // adds 0.6 and index 5 adds 1.4 rather than 1.5; moveSize is subtracted
                        // and the point is converted to the UI camera.
                        Vector3 posVec = new Vector3((fMinX + fMaxX) / 2, (fMinY + fMaxY) / 2 + Mathf.Min(1.4f, tmpMatchBlockIndex * 0.3f) - Singleton<MyGameInfo>.Instance.moveSize, 0);
                        posVec = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(posVec);
                        GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, posVec);
                        
                        // blockColor holds the color of the last non-null block that the loop
                        // visited.
                        objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, iScore.ToString(), blockColor);

                        // The slot is emptied but stays in the outer list, so the indices of later
                        // matches still point to the right slots; nothing is cleared when the
                        // score is 0.
                        _listDestoryBlocks[tmpMatchBlockIndex].Clear();
                    }


                    // When the seed is a star, no combo sound plays.
                    if (block.BlockColor != emBlockColors.emBlockColors_Star)
                    {
                        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.CombosAndBoom);
                    }

                    
                    // Runs without being awaited, so the follow-up check goes on alongside this
                    // coroutine.
                    StartCoroutine(CorCallDownCheckBlocksMatch(false));
                    
                }
            }

            // A seed that is being destroyed with hp at most 1 skips the landing end; in every
            // other case, including a successful match, CorMacthEnd runs.
            if (block.State == emBlockState.emBlockState_Destroying && block.hp <= 1)
            {
                yield break;
            }
        }

        CorMacthEnd(block);

    }
    /// <summary>
    /// Plays at most one landing sound. A brick comes first, then iron; after that, a dry or water
    /// landing sound plays only when the block is neither isLastBoom nor m_bPassLanding. The
    /// landing animation plays unless m_bPassLanding is set, and clearing that flag afterwards
    /// means each set only skips a single landing.
    /// </summary>
    void CorMacthEnd(CBlock block)
    {
        if (block.IsBrick)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.rock_fall);
        }
        else if (block.BlockColor == emBlockColors.emBlockColors_Iron)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.metal_fall);
        }
        else if (!block.isLastBoom && !block.m_bPassLanding && !block.bInWater)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Landing);
        }
        else if (!block.isLastBoom && !block.m_bPassLanding && block.bInWater)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_Water_landing);
        }
        if (!block.m_bPassLanding)
        {
            block.MyAnimator.enabled = true;
            block.MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, 1);
        }
        block.m_bPassLanding = false;
        block.StayLoop();
    }


    /// <summary>
    /// Skips the fish only when a creation is already running and the first block's color is
    /// already in fxBlockColorlist; without the lock it runs even for a listed color. The color
    /// stays in the list until CorNextBlock2 clears it.
    /// </summary>
    IEnumerator CorFxBoomCreateFish(int tmpMatchBlockIndex, emFxBoom emFishFxtype, emBlockColors emBlockColor, Vector3 vecFrom)
    {
        if (isLockfxBoomCrate)
        {
            bool isCorBreak = false;
            foreach (emBlockColors tmpColor in fxBlockColorlist)
            {
                if (tmpColor == _listDestoryBlocks[tmpMatchBlockIndex][0].BlockColor)
                {
                    isCorBreak = true;
                    break;
                }
            }
            if (isCorBreak)
            {
                yield break;
            }
        }
        isLockfxBoomCrate = true;
        fxBlockColorlist.Add(_listDestoryBlocks[tmpMatchBlockIndex][0].BlockColor);
        yield return StartCoroutine(CorFxFishBoom(emFishFxtype, emBlockColor, vecFrom));
        isLockfxBoomCrate = false;
    }

    /// <summary>
    /// Takes a fish from the pool at vecFrom, starts it with the type, color and 1.6f, counts it in
    /// m_nButterFlyCount and waits 0.2 seconds, so callers that yield on it are spaced out.
    /// </summary>
    public IEnumerator CorFxFishBoom(emFxBoom emFishFxtype, emBlockColors emBlockColor, Vector3 vecFrom)
    {
        GameObject objFish = CPoolManager.Instance.Spawn(PoolType.Fish, vecFrom);
        objFish.GetComponent<CFish>().Action(emFishFxtype, emBlockColor, vecFrom, 1.6f);
        m_nButterFlyCount++;
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Uses the same lock check as CorFxBoomCreateFish. It then orders the group, finds its
    /// leftmost block and, if no block already carries an effect, creates a new effect block below
    /// the leftmost column and sends the group's blocks flying into it with staggered delays.
    /// </summary>
    IEnumerator fxBoomCrate(emFxBoom emBoomType, int tmpMatchBlockIndex, int nMatchBlockCount)
    {
        if (isLockfxBoomCrate)
        {
            bool isCorBreak = false;
            foreach (emBlockColors tmpColor in fxBlockColorlist)
            {
                if (tmpColor == _listDestoryBlocks[tmpMatchBlockIndex][0].BlockColor)
                {
                    isCorBreak = true;
                    break;
                }
            }
            if (isCorBreak)
            {
                yield break;
            }
        }
        isLockfxBoomCrate = true;

        bool isBreak = false;

        Vector3 tmpVec = Vector3.zero;
        // The leftmost position starts at the first entry, and each block with a smaller x
        // replaces it.
        Vector3 leftBlockPos = _listDestoryBlocks[tmpMatchBlockIndex][0].myTrans.position;

        List<CBlock> Sortlist = new List<CBlock>();

        fxBlockColorlist.Add(_listDestoryBlocks[tmpMatchBlockIndex][0].BlockColor);
        foreach (CBlock objTmp in _listDestoryBlocks[tmpMatchBlockIndex])
        {
            // This writes the class-level blockColor, which infxBoomBlockCrate later receives as
            // the color of the new block.
            blockColor = objTmp.BlockColor;
            if (objTmp.myTrans.position.x < leftBlockPos.x)
            {
                leftBlockPos = objTmp.myTrans.position;
            }
            //ソートリスト
            if (Sortlist.Count == 0)
            {
                Sortlist.Add(objTmp);
            }
            else
            {
                // This is an insertion sort by x from high to low; blocks whose x differs by less
                // than 0.1 are ordered by y from high to low. For x values arriving as 1, 3, 2,
                // Sortlist becomes [1], then [3,1], then [3,2,1].
                bool isInsert = false;
                int nCount = 0;
                foreach(CBlock tmp in Sortlist)
                {
                    //X位置で入れた
                    if(objTmp.myTrans.position.x > tmp.myTrans.position.x)
                    {
                        Sortlist.Insert(nCount, objTmp);
                        isInsert = true;
                        break;
                    }
                    else if(Mathf.Abs(objTmp.myTrans.position.x - tmp.myTrans.position.x) < 0.1f)
                    {
                        if (objTmp.myTrans.position.y > tmp.myTrans.position.y)
                        {
                            Sortlist.Insert(nCount, objTmp);
                            isInsert = true;
                            break;
                        }
                    }
                    nCount++;
                }
                if(isInsert == false)
                {
                    Sortlist.Add(objTmp);
                }

            }

            // A color above 6 ends the whole coroutine at this point, so none of the later steps
            // run.
            if ((int)blockColor > 6)
            {
                yield break;
            }

            // Stops the scan at the first block that already has an effect type; Sortlist then
            // holds only the blocks seen so far, and no new effect block is made.
            if (objTmp.typeFxBoom != emFxBoom.emFxBoom_none)
            {
                isBreak = true;
                break;
            }
        }
        Vector3 miniFlyToVect = Vector3.zero;
        if (isBreak == false)
        {
            //miniFly作る位置を確認
            Vector2 startRay = Vector2.zero;
            // The ray starts BlockHalfMoveSize right of the leftmost block and BlockHalfMoveSize
            // plus two BlockMoveSize below _createBlockXY.y, and it reaches 9 units down against
            // layerPlayAndChocoMask.
            startRay = new Vector2((leftBlockPos.x + BlockHalfMoveSize), _createBlockXY.y - (BlockHalfMoveSize + BlockMoveSize * 2));
            RaycastHit2D hit = Physics2D.Raycast(startRay, -Vector2.up, 9, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            if (hit)
            {
                // The new effect block sits one BlockMoveSize above whatever the ray hit.
                miniFlyToVect = infxBoomBlockCrate(blockColor, new Vector3(hit.transform.position.x, hit.transform.position.y + BlockMoveSize, 0), emBoomType);
            }
        }

        CBlock tmpBlock = null;
        float delayTime = 0;
        foreach (CBlock objTmp in Sortlist)
        {
            // Vector3.zero means no target was found, so in that case the blocks are destroyed as
            // an ordinary match.
            if (miniFlyToVect != Vector3.zero)
            {
                // Delays go 0, 0.05, 0.1 and so on in Sortlist order, so the rightmost block flies
                // first.
                objTmp.miniDelayTime = delayTime;
                delayTime += 0.05f;
                objTmp.miniToVec = miniFlyToVect;


                objTmp.StartDestory(emBlockDestoryType.emBlockDestoryType_CrateFx6BoomFlyMini, true);
            }
            else
            {
                objTmp.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
            }
        }

        if(SingletonNotCreate<CStageManger>.Instance.stageNum == 16)
        {
            Singleton<CTutorialManager>.Instance.startVecTutorialFx = leftBlockPos;
        }

        yield return new WaitForSeconds(0.2f);

        // The effect tutorial starts only if it has not been recorded before, the episode is 2 or
        // lower, blocks remain, the game is not locked for game over or clear, and the group had 8
        // or more blocks.
        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyTutorialFxFirst, 0) == 0 &&
            SingletonNotCreate<CStageManger>.Instance.m_NowEpNum <= 2 &&
            S_allBlockCount > 0 &&
            !SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock &&
            nMatchBlockCount >= 8)
        {
            if(SingletonNotCreate<CStageManger>.Instance.stageNum != 16)
            {
                Singleton<CTutorialManager>.Instance.startVecTutorialFx = leftBlockPos;
                isTutorialFX = true;
            }
            else if(isStage1TutorialLock)
            {
                isTutorialFX = true;
            }
        }
        isLockfxBoomCrate = false;
    }

    /// <summary>
    /// Plays the creation sound and makes a new block from the prefab at pos under traLayerPlay.
    /// The block is tagged as a block, starts in newIdle with hp 1 and carries the given color and
    /// effect type. The return value is half a block right of and below pos, and the flying blocks
    /// aim at it.
    /// </summary>
    private Vector3 infxBoomBlockCrate(emBlockColors color, Vector3 pos, emFxBoom emBoomType)
    {
        Vector3 retVec = new Vector3(pos.x + BlockHalfMoveSize, pos.y - BlockHalfMoveSize, pos.z);

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.FxBoomCreate);

        Transform popTransform = ((GameObject)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBlock)).transform;

        popTransform.tag = Singleton<MyGameInfo>.Instance.tagBlock;
        popTransform.parent = traLayerPlay;
        popTransform.position = pos;

        CBlock tmpBlock = popTransform.GetComponent<CBlock>();
        tmpBlock.SpeedDown = speedDown;
        tmpBlock.State = emBlockState.emBlockState_newIdle;
        tmpBlock.BlockColor = color;
        tmpBlock.isFxCrated = true;
        tmpBlock.hp = 1;
        tmpBlock.isStartStay = true;
        tmpBlock.typeFxBoom = emBoomType;

        return retVec;
    }
    /// <summary>
    /// Works as a recursive depth-first flood fill. Each same-colored neighbour gets the seed's
    /// match index, is added to slot MatchingCount at most once and is searched in turn.
    /// noSearchVec is compared by its integer value with the probe index, so one probe can be
    /// skipped.
    /// </summary>
    IEnumerator loopInMatchBlock(CBlock block, emSearchVec noSearchVec, int MatchingCount)
    {
        float halfMoveSize = BlockMoveSize / 2;

        Vector2[] vecs = new Vector2[4];
        // The four probes lie one block size right of, below, left of and above the point
        // (halfMoveSize, -halfMoveSize) from the block's position.
        vecs[0] = block.transform.position + new Vector3((BlockMoveSize + halfMoveSize), -halfMoveSize, 0);
        vecs[1] = block.transform.position + new Vector3(halfMoveSize, -BlockMoveSize - halfMoveSize, 0);
        vecs[2] = block.transform.position + new Vector3(-halfMoveSize, -halfMoveSize, 0);
        vecs[3] = block.transform.position + new Vector3(halfMoveSize, halfMoveSize, 0);
        for (int i = 0; i < 4; i++)
        {
            if ((int)noSearchVec == i)
            {
                continue;
            }
            // An upward ray only 0.01 long works as a point test for whatever covers the probe.
            RaycastHit2D hit = Physics2D.Raycast(vecs[i], Vector2.up, 1 * 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
            if (hit)
            {
                Transform traHit = hit.transform;

                if (traHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWall) || traHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
                {
                    continue;
                }

                CBlock cblockTmp = traHit.GetComponent<CBlock>();
                // Skips anything that is not a CBlock, blocks for which IsOutBlock is true, and
                // blocks whose bInDimension differs from the searching block.
                if (cblockTmp == null || cblockTmp.IsOutBlock() || block.bInDimension != cblockTmp.bInDimension)
                {
                    continue;
                }
                if (cblockTmp.emflyType != emFlyType.emFlyType_none)
                {
                    // A flying block of the same color is not added to the group; instead its
                    // ghost turn is reset and GhostDefOk is called.
                    if (cblockTmp.BlockColor == block.BlockColor)
                    {
                        cblockTmp.flyItem.currentGhostTurn = 0;
                        cblockTmp.flyItem.GhostDefOk();
                    }
                }
                else
                {
                    if (traHit.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock))
                    {
                        continue;
                    }

                    // After a yield the searching block may have been destroyed, and Unity then
                    // compares it as equal to null.
                    if (block == null)
                    {
                        yield break;
                    }

                    if (block.BlockColor == cblockTmp.BlockColor)
                    {
                        // The match index is copied even when the neighbour is already in the
                        // list.
                        cblockTmp.m_nMatchIndex = block.m_nMatchIndex;

                        if (!_listDestoryBlocks[MatchingCount].Contains(cblockTmp))
                        {
                            if (noSearchVec == emSearchVec.emSearchVec_None)
                            {
                                if (!_listDestoryBlocks[MatchingCount].Contains(block))
                                {
                                    _listDestoryBlocks[MatchingCount].Add(block);
                                }
                            }
                            _listDestoryBlocks[MatchingCount].Add(cblockTmp);

                            // Maps the probe index to the direction the neighbour's own search
                            // will skip, which stops it from searching straight back.
                            emSearchVec noVec = emSearchVec.emSearchVec_None; switch (i)
                            {
                                case 0: noVec = emSearchVec.emSearchVec_Left; break;
                                case 1: noVec = emSearchVec.emSearchVec_Up; break;
                                case 2: noVec = emSearchVec.emSearchVec_Right; break;
                                case 3: noVec = emSearchVec.emSearchVec_Down; break;
                                default: break;
                            }

                            yield return StartCoroutine(loopInMatchBlock(cblockTmp, noVec, MatchingCount));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks every frame until at least _numNewBlock entries of ListNewBlock are null, idle,
    /// matching or destroying. It then blocks input, clears the list and runs the follow-up
    /// coroutines in a fixed order, and starts CorNextBlock2 without waiting for it.
    /// </summary>
    IEnumerator CorNextBlock()
    {
        isUsingItem = false;

        int countStayIdle = 0;
        while (true)
        {
            countStayIdle = 0;
            foreach (CBlock tmp in ListNewBlock)
            {
                if (tmp == null || tmp.State == emBlockState.emBlockState_stayIdle || tmp.State == emBlockState.emBlockState_macthing || tmp.State == emBlockState.emBlockState_DestroyEnd || tmp.State == emBlockState.emBlockState_Destroying)
                {
                    countStayIdle++;
                }
            }
            if (countStayIdle >= _numNewBlock)
            {
                break;
            }
            yield return 0;
        }

        m_scrNewTypeStageHelper.SaveNexX1andX2();

        canTouch = false;
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);

        ListNewBlock.Clear();

        CGameSoundManager.instance.isKeyPlayLock = true;

        // The fly delays are reset before the move and again after the fish finish, so the
        // block-making step also starts from zero.
        bossDamageFlyDelayTime = 0;
        bossDamageFlyDelayTimeBall = 0;
        m_fDelayTimeFlyMissionStar = 0;
        yield return StartCoroutine(m_scrNewTypeStageHelper.CorMatchAfterMoveNewBlockSameXLine());

        yield return StartCoroutine(CorWaitFish());

        isFirstLanding = false;
        isDropOk();

        isFirstLandingOk = false;

        bossDamageFlyDelayTime = 0;
        bossDamageFlyDelayTimeBall = 0;
        m_fDelayTimeFlyMissionStar = 0;
         
        yield return StartCoroutine(CorActionBlockMake());


        yield return StartCoroutine(m_scrBearController.CorEscapeBearManager());

        yield return StartCoroutine(CorIsGameClear());

        SingletonNotCreate<CGameManager>.Instance.BlockIdleRotate = false;

        StartCoroutine(CorNextBlock2(false));
    }


    /// <summary>
    /// Every 0.21 seconds it takes a fresh snapshot of the block-tagged objects and counts the
    /// CBlock, or failing that the CStatue, in stayIdle or DestroyEnd. It finishes once all of them
    /// are idle, there are no more new-tagged objects than the starting count of new plus next
    /// blocks, and isFlyComboBoom is false. It also gives up on the 101st poll, after about 21.2
    /// seconds.
    /// </summary>
    public IEnumerator CorWaitEventBlock()
    {
        int countStayIdle = 0;
        int newBlockCount = 0;
        CBlock scripteBlock = null;
        int _numNewBlock_in = ListNewBlock.Count + ListNextBlock.Count;
        int nCount = 0;
        GameObject tmpObj = null;
        CStatue scripteStatue = null;
        while(true)
        {
            yield return new WaitForSeconds(0.21f);

            countStayIdle = 0;
            newBlockCount = 0;
            blocksInCorNextBlock = null;
            blocksInCorNextBlock = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);

            newBlockCount = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagNewBlock).Length;

            for (int i = 0; i < blocksInCorNextBlock.Length; i++)
            {
                tmpObj = blocksInCorNextBlock[i];
                if (tmpObj == null)
                    continue;

                scripteBlock = tmpObj.GetComponent<CBlock>();

                if(scripteBlock != null)
                {
                    if(scripteBlock.State == emBlockState.emBlockState_stayIdle || scripteBlock.State == emBlockState.emBlockState_DestroyEnd)
                    {
                        countStayIdle++;
                    }
                }
                if (scripteBlock == null)
                {
                    scripteStatue = tmpObj.GetComponent<CStatue>();
                    if(scripteStatue != null)
                    {
                        if(scripteStatue.State == emBlockState.emBlockState_stayIdle || scripteStatue.State == emBlockState.emBlockState_DestroyEnd)
                        {
                            countStayIdle++;
                        }
                    }
                }
            }
			nCount++;
			if(nCount > 100)
			{
				break;
			}
			if(newBlockCount > _numNewBlock_in)
			{
				continue;
			}

			if(isFlyComboBoom)
			{
				continue;
			}


			if(countStayIdle < blocksInCorNextBlock.Length)
			{
				continue;
			}
		    break;
        }
    }

    IEnumerator CorNextBlock2(bool bContinueGameCall = false)
    {
	// With exactly 5 blocks left and no clear, the encourage animation is skipped; CorOnly5Ani
	// handles that case later.
	if(S_allBlockCount == 5 && isClear == false)
	{

	}
	else
	{
	        StartCoroutine(CorEncourageStatePlay());
	}
        numBeforeExplosionTotalBlocks = numExplosionTotalBlocks;

        if(MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emNexStageType.emNexStageType_Dimension)
        {
            yield return StartCoroutine(m_scrNewTypeStageHelper.CorPang3LineTop());
        }

        // TurnManager runs whenever the block count is not negative, or on any boss stage.
        if (S_allBlockCount >= 0 || MyGameInfo.mcd_playInfo.numBossStageType != 0)
        {
            yield return StartCoroutine(TurnManager());
        }

        if (isGameOver())
        {
            SingletonNotCreate<CMainSceneManager>.Instance.m_nResultFailIndex = 2;
            yield return StartCoroutine(CorSendGameOver(true));
        }

        CGameSoundManager.instance.indexCombos = 0;

        m_nGameTurn++;

        // Every per-turn match slot is emptied and nulled and the outer list is cleared. Setting
        // MatchBlockCounts back to -1 makes the next CorMatchBlock start again at index 0, in step
        // with the empty list.
        int nSize = _listDestoryBlocks.Count;
        for (int i = 0; i < nSize; i++)
        {
            if (_listDestoryBlocks[i] != null)
            {
                _listDestoryBlocks[i].Clear();
                _listDestoryBlocks[i] = null;
            }
        }

        MatchBlockCounts = -1;
        // Clearing the list lets every color create an effect again in the next turn.
        fxBlockColorlist.Clear();
        _listDestoryBlocks.Clear();

        yield return StartCoroutine(m_scrNewTypeStageHelper.CorCheckMutilModeClear(false));

        yield return StartCoroutine(CorCheckMoveSheave());

        if(MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emNexStageType.emNexStageType_Dimension)
        {
            yield return StartCoroutine(m_scrNewTypeStageHelper.CorDataShiftRail());
        }

        yield return StartCoroutine(m_scrNewTypeStageHelper.CorMatchBlockMatch());

        m_scrBearController.m_bThisTurnEscapeCheck = true;

        yield return StartCoroutine(m_scrBearController.CorEscapeBearManager());

        yield return StartCoroutine(CorIsGameClear());


        // The 5-left effect shows only when the call is not a continue; above 5 blocks the effect
        // is turned off, and the move-count color is reset if a continue has been used.
        if(S_allBlockCount == 5 && isClear == false && bContinueGameCall == false)
        {
            SingletonNotCreate<CUIManager>.Instance.aniBlockCount_P.enabled = true;
            SingletonNotCreate<CUIManager>.Instance.aniBlockCount_L.enabled = true;
            SingletonNotCreate<CUIManager>.Instance.m_ObjBlockCount_effect.SetActive(true);
            StartCoroutine(CorOnly5Ani());
        }
        else if(S_allBlockCount > 5)
        {

            SingletonNotCreate<CUIManager>.Instance.aniBlockCount_P.enabled = false;
            SingletonNotCreate<CUIManager>.Instance.aniBlockCount_L.enabled = false;
            if (nContinueGameCount > 0)
            {
                SingletonNotCreate<CSkinChangeManager>.Instance.SetMoveCountResetcolor();
            }
            SingletonNotCreate<CUIManager>.Instance.m_ObjBlockCount_effect.SetActive(false);

        }

        System.GC.Collect();

        if (bContinueGameCall == false && SingletonNotCreate<CNewTutorialManager>.Instance.isEnd)
        {
            yield return StartCoroutine(CorNextToNew());
        }

        MakeAfterBuyItemFxBoom();
        CGameSoundManager.instance.isKeyPlayLock = false;

        isRotateSkip = false;

        isUsingItem = true;
        canTouch = true;

        bool bShow = false;

        // Both counters rise once per turn. The rotate tip takes priority and appears on stages 2
        // to 5 once its counter reaches 3, as long as it has been shown fewer than 3 times;
        // showing either tip resets both counters, so the move tip can only appear in a turn when
        // the rotate tip did not.
        _nTipDropPerRotate++;
        _nTipDropPerMove++;
        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_RotateTip) < 3 && _nTipDropPerRotate >= 3 && 
            SingletonNotCreate<CStageManger>.Instance.stageNum > 1 && SingletonNotCreate<CStageManger>.Instance.stageNum < 6)
		{
            SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeManaFull);
            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_RotateTip, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_RotateTip, 0) + 1);
			_nTipDropPerRotate = 0;
            _nTipDropPerMove = 0;
            bShow = true;
		}
        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_MoveTip) < 3 && _nTipDropPerMove >= 3 &&
            SingletonNotCreate<CStageManger>.Instance.stageNum > 1 && SingletonNotCreate<CStageManger>.Instance.stageNum < 6 && bShow == false)
        {
            SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeMagicCancelText);
            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_MoveTip, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_MoveTip, 0) + 1);
            _nTipDropPerMove = 0;
            _nTipDropPerRotate = 0;
        }

        yield return StartCoroutine(SingletonNotCreate<CNewTutorialManager>.Instance.CorCheckRightPos());

        // In timed mode the next block drops by itself once input is back on.
        if (gameType == emGameType.emGameType_Time)
        {
            DropBlock(false);
        }

	if(isTutorial == false)
	{
          splight.ShowLight();
	}

        if (MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emNexStageType.emNexStageType_Rail || MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emNexStageType.emNexStageType_AI)
        {
            yield return StartCoroutine(m_scrNewTypeStageHelper.CorAIShowBlockPreview());
        }

        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);

        if (isHoldDropInRailMove)
        {
            isHoldDropInRailMove = false;
        }

        // The turn counter is increased before the bot is run, so it sees the new turn.
        SingletonNotCreate<CTBotManager>.Instance.m_nPlayTurnCnt++;
        SingletonNotCreate<CTBotManager>.Instance.WorkAIMachine();
    }

    /// <summary>
    /// Any block with m_nY from 0 to 2 switches the limit-line warning on, and when no such block
    /// exists the warning is switched off; m_isWarring is checked before each call.
    /// </summary>
    void SetLimitLineState()
    {
        GameObject[] ObjBlocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
        bool isAlert = false;

        if (ObjBlocks != null)
        {
            for (int i = 0; i < ObjBlocks.Length; i++)
            {
                if (ObjBlocks[i] != null)
                {
                    CBlock tmpBlock = ObjBlocks[i].GetComponent<CBlock>();
                    if (tmpBlock != null)
                    {
                        if (tmpBlock.m_nY >= 0 && tmpBlock.m_nY <= 2)
                        {
                            isAlert = true;
                            if (SingletonNotCreate<CSkinChangeManager>.Instance.m_isWarring == false)
                            {
                                SingletonNotCreate<CSkinChangeManager>.Instance.ChangeLimitLineState(true);
                            }
                        }
                    }
                }
            }
        }

        if (isAlert == false)
        {
            if (SingletonNotCreate<CSkinChangeManager>.Instance.m_isWarring)
            {
                SingletonNotCreate<CSkinChangeManager>.Instance.ChangeLimitLineState(false);
            }
        }
    }


    /// <summary>
    /// After 0.1 seconds it plays the cat's five-left animation, resets the encourage state and
    /// stores the current score as _nBeforeScore.
    /// </summary>
    IEnumerator CorOnly5Ani()
    {
        yield return new WaitForSeconds(0.1f);
        SingletonNotCreate<CGameCatManager>.Instance.Change_CatAni(Map_Define.emSpineGameCatAniType.emSpineGameCatAniType_Only5);
        _emEncourageState = emEncourageState.emEncourageStateNone;
        _nBeforeScore = S_numGameScore;
    }
}
