/*
 * Runs a slide-rail board mode and several per-stage board helpers for the block puzzle. The rail
 * part keeps a turn counter: each CorDataShiftRail call reads the slide-zone entries for the new
 * turn, slides every non-tile, non-water slot left by that many cells, destroys the slots that
 * leave the left edge, and builds the same number of new columns at the right end. DisplayTurn and
 * GetLeftShiftTurn turn the counter into a "turns left" label whose colours come from the
 * fontColor table. The other methods rebuild the ice and tile occupancy grids in CSlotManager, lay
 * out the top tile strip, handle the multi-board clear, and drop new-block columns into water.
 * Many methods sort the shared CSlotManager slot list in place before they walk it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// 슬라이드 스테이지
public class CNewTypeStageHelper : MonoBehaviour {

    public GameObject objCanvasInGame;

    public SpriteRenderer[] m_srPreViewBlocks;
    public SpriteRenderer[] m_srPreViewBlockShells;

    public CRailController m_scrRail;
    private float _fRailStageOffset = 0f;

    /// <summary>
    /// Count of rail turns taken. GetLeftShiftTurn compares slide-zone turn numbers against it and
    /// sets it back to 0 once no later entry exists.
    /// </summary>
    private int _nCallTurn = 0;   // 레일 움직이는 턴
    public int m_nLeftTurn = 0;  // 레일 움직이기 까지 남은 턴 수
    /// <summary>
    /// Total columns slid so far. CorDataShiftRail uses it to work out which slide-zone columns to
    /// build next and at what offset.
    /// </summary>
    private int nMoveTotalCount = 0;// 레일 총 이동된 갯수 (원래자리로 돌아가려할때 체크)
    private int loopX = 0;
    /// <summary>
    /// Rail build origin in world space, set by CorInitMakeRail. MakeMoveBlock measures every new
    /// column from it.
    /// </summary>
    private Vector2 vec2RailMakePosXY = Vector2.zero;

    /// <summary>
    /// Rows are chosen by the turns-left count, clamped to 5 by SetTurnSetColor. Columns hold the
    /// gradient top colour, the gradient bottom colour and the outline colour.
    /// </summary>
    private Color32[,] fontColor = new Color32[6, 3]{   {new Color32 (255, 100, 48, 255) ,new Color32 (224, 2, 206, 255),    new Color32 (101 , 0 ,46 , 255)},  // 적
                                                        {new Color32 (255, 100, 48, 255), new Color32 (224, 2, 206, 255), new Color32 (101 , 0 ,46 , 255)},   // 적 4, 3
                                                        {new Color32 (255, 199, 63, 255), new Color32 (236, 16, 16, 255), new Color32 (109 , 1 ,1 , 255)},   // 황
                                                        {new Color32 (255, 255, 26, 255), new Color32 (255,144, 0 , 255 ), new Color32 (115 , 16 ,0 , 255 )}, // 진노
                                                        {new Color32 (233 ,255, 48, 255 ), new Color32 (0 , 216, 0, 255 ), new Color32 (3 , 82 ,66 , 255 )},  // 연노
                                                        {new Color32 (0 ,255, 255, 255 ), new Color32 (0 , 130 , 255 , 255 ), new Color32 (0 , 61 ,144 , 255 )} // 파
                                                  };

    private List <mst_BlockZoneType> listCurrentMakeBlocks = new List<mst_BlockZoneType>();
    List<CSlotBase> listDownSlotBase = new List<CSlotBase>();

    public float m_OffsetY = 0.72f;

    // AI 공용 3번줄 매치시 상단블럭 매치 라인 계산 후 상단 줄 이전
    public IEnumerator CorAI3LineTopMoveBlock()
    {
        // 소팅
        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        // The sort orders the shared slot list by row, top first, in place, so the loop below
        // reaches the topmost blocks first.
        list.Sort( delegate(CSlotBase one, CSlotBase two)
                  {
            return one.m_nY.CompareTo(two.m_nY);
                  });
        CBlock scrBlock = null;
        // -999 marks "not found yet". If no idle block with a row of 0 or more exists, it stays
        // negative and the new blocks are only shown, not moved.
        int _nMoveDistance = -999;
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
            {
                scrBlock = (CBlock)list[i];
                if(scrBlock.State == emBlockState.emBlockState_stayIdle)
                {
                    if(_nMoveDistance == -999 && scrBlock.m_nY > -1)
                    {
                        // Distance in rows between the topmost idle block and the configured line
                        // distance. For example, a top block in row 5 with a line distance of 3
                        // gives 2, so the new blocks and the light move down 2 cells.
                        _nMoveDistance = scrBlock.m_nY - Singleton<MyGameInfo>.Instance.m_nLineDistance;
                        break;
                    }
                }
            }
        }
        if(_nMoveDistance > 0)
        {
            for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count; i++)
            {
                // Moves each new block down by whole cells (distance × BlockMoveSize), keeping x
                // and forcing z to 0. It is then made visible.
                SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].myTrans.position = new Vector3(SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].myTrans.position.x, SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].myTrans.position.y - (_nMoveDistance * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) ,0);
                SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].gameObject.SetActive(true);
            }
            SingletonNotCreate<CGameManager>.Instance.splight.myTrans.position = new Vector3(SingletonNotCreate<CGameManager>.Instance.splight.myTrans.position.x, SingletonNotCreate<CGameManager>.Instance.splight.myTrans.position.y - (_nMoveDistance * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize), 0);
        }
        else
        {
            for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count; i++)
            {
                SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].gameObject.SetActive(true);
            }
        }
        SingletonNotCreate<CGameManager>.Instance.splight.gameObject.SetActive(true);
        yield return 0;
    }

    public GameObject m_objTileTop;
    public CTileTop[] m_scrTileTops;
    public bool m_bFirstTileTopSetting = false;
    public int[,] m_nTileTopInfos;

    /// <summary>
    /// Converts grid column and row to world space. Rows grow downward from startBlockMakeXY. With
    /// BlockMoveSize 0.8, (2, 3) gives (start.x + 1.6, start.y - 2.4).
    /// </summary>
    private Vector3 GetPositionWithXy(int m_x, int m_y)
    {
        float fX = 0f, fY = 0f;
        fX = m_x * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize                  + SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x;
        fY = m_y * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * (-1f)  + SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y;
        return new Vector3(fX, fY, 0);
    }

    // 컨트롤 불가 (블럭이) 되게.
    public void AllBlockEventStop()
    {
        // Stops the coroutines of every block so that none of them keeps moving or reacting while
        // the board is shifted. Blocks in the DestroyEnd state are left to finish, and non-block
        // slots are not touched.
        CSlotBase tmpSlotBase = null;
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Count; i++)
        {
            tmpSlotBase = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase[i];
            if (tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCBlock)
            {
                if (((CBlock)tmpSlotBase).State == emBlockState.emBlockState_DestroyEnd)
                {  // 매치불가 블럭은 패스
                    continue;
                }
                tmpSlotBase.StopAllCoroutinesThis();
            }
        }
    }

    /// <summary>
    /// Rail slide speed in world units per second. The wait times are derived from it as distance /
    /// 4.
    /// </summary>
    private float _fRailSpeed = 4f;

    // 프리뷰 레미전트 사용 안함
    public IEnumerator CorAIShowBlockPreview()
    {
        yield break;
    }

    public void HidenPriveiwBlocks()
    {
    }

    public void InitRailNewStage()
    {
        // Resets the game manager to x = 0 and lifts it by m_OffsetY to make room for the rail.
        // Each call adds the offset again, so it is meant to run once per stage.
        SingletonNotCreate<CGameManager>.Instance.transform.position = new Vector3((0f), SingletonNotCreate<CGameManager>.Instance.transform.position.y + m_OffsetY, 0f);

        SingletonNotCreate<CGameManager>.Instance.traLayerPlay.position = new Vector3((0f), SingletonNotCreate<CGameManager>.Instance.traLayerPlay.position.y + m_OffsetY, 0f);

        m_scrRail.gameObject.SetActive(true);

        objCanvasInGame.SetActive(true);
        // Resets the turn state before the first DisplayTurn, so the label starts from turn 0.
        nMoveTotalCount = 0;
        _nCallTurn = 0;
        m_nLeftTurn = 0;
        listCurrentMakeBlocks.Clear();
        DisplayTurn(_nCallTurn);
    }

    public  IEnumerator CorInitMakeRail()
    {
        // The rail origin sits 9 cells right of the board start and 3 cells below it, since y
        // decreases downward.
        vec2RailMakePosXY.x = SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x + (9 * Singleton<MyGameInfo>.Instance.moveSize);
        vec2RailMakePosXY.y = SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y - ( 3 * Singleton<MyGameInfo>.Instance.moveSize);

        // Builds one column per slide-zone entry at the start, with no offset, so column i appears
        // i cells right of the rail origin.
        int nXMax = MyGameInfo.mcd_playInfo.stSlideZoneType.Length;
        MakeMoveBlock(0, nXMax, 0);
        yield return 0;
    }

    private void MakeMoveBlock(int nXStart, int nXMax, int offset = 0)
    {
        int nIndex = 0;
        float fVy;
        float fVx = 0f;
        // Builds nXMax columns starting at column nXStart. Each column gets m_nSlideLine cells,
        // placed (i + offset) cells right and j cells down from the origin, raised by m_OffsetY.
        for (int i = nXStart; i < nXMax + nXStart; i++)
        {
            for (int j = 0; j < MyGameInfo.mcd_playInfo.m_nSlideLine; j++)
            {
                fVx = vec2RailMakePosXY.x + ((i + offset) * Singleton<MyGameInfo>.Instance.moveSize);

                fVy = (vec2RailMakePosXY.y + m_OffsetY) - (j * Singleton<MyGameInfo>.Instance.moveSize);

                // Flat index into the slide data, column-major: with 3 slide lines, column 2 row 1
                // is 2*3+1 = 7.
                nIndex = (i * MyGameInfo.mcd_playInfo.m_nSlideLine) + j;

                StartCoroutine(SingletonNotCreate<CStageManger>.Instance.CorCreateBlockAndLayer(null, fVx, fVy, nIndex, i, j, true, emBlockAndLayerMakeType.SHIFT));
            }
        }
    }
    private void DisplayTurn(int nTurn)
    {
        // Unity runs a started coroutine up to its first yield before StartCoroutine returns, so
        // m_nLeftTurn is already updated when this call returns.
        StartCoroutine(CorDisplayTurn(nTurn));
    }

    private IEnumerator CorDisplayTurn(int nTurn)
    {
        // Only stage type 2 recomputes the turns left from the slide data. Other types show
        // whatever m_nLeftTurn already holds.
        if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            m_nLeftTurn = GetLeftShiftTurn(nTurn);
        }
        SetTurnSetColor(m_nLeftTurn);

        // When the rail is about to move, the effect label shows "1" for 0.3 s. The regular labels
        // then switch to "0" and reappear, and the effect is hidden 0.2 s later.
        if(m_nLeftTurn == 0)
        {
            m_scrRail.label_Effect.mText = "" + (m_nLeftTurn + 1);
            SetTurnSetColor(m_nLeftTurn + 1, m_scrRail.label_Effect);
            m_scrRail.label_L.gameObject.SetActive(false);
            m_scrRail.label_P.gameObject.SetActive(false);
            m_scrRail.label_Effect.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        m_scrRail.label_L.mText = "" + m_nLeftTurn;
        m_scrRail.label_P.mText = "" + m_nLeftTurn;
        if(m_nLeftTurn == 0)
        {
            m_scrRail.label_L.gameObject.SetActive(true);
            m_scrRail.label_P.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            m_scrRail.label_Effect.gameObject.SetActive(false);
        }

        yield return 0;
    }

    public void AiShiftRail()
    {
        // Advances the turn and refreshes the label without moving any blocks. When the refresh
        // reports 0 or fewer turns left, the counter restarts at 0 and the label is shown again.
        _nCallTurn++;
        DisplayTurn(_nCallTurn);
        if(m_nLeftTurn <= 0)
        {
            _nCallTurn = 0;
            m_nLeftTurn = 0;
            DisplayTurn(_nCallTurn);
        }
    }

    public  IEnumerator CorDataShiftRail()
    {
        // The counter must advance before GetThisTurnData, because the slide-zone entries are
        // matched against the new turn number.
        _nCallTurn++;
        DisplayTurn( _nCallTurn);

        bool bResult = GetThisTurnData(_nCallTurn);
        // No entry belongs to this turn, so the rail does not move this turn. Only the label is
        // updated.
        if (bResult == false)
        {
            yield break;
        }
      
        AllBlockEventStop();
        yield return new WaitForEndOfFrame();

        m_scrRail.PlayWheelAnimation(true);

        CLayer tmpLayer = null;
        // 이제 해당 슬롯 읽어들여서. 움직이며 생성함.
        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        // Sorts the shared slot list by column so the move coroutines start from the left side
        // first.
        list.Sort(delegate(CSlotBase one, CSlotBase two)
        {
            return one.m_nX.CompareTo(two.m_nX);
        });

        // Slide distance in world units equals the number of new columns. For example, 3 columns
        // with moveSize 1 give 3.0, and the wait below is 3.0 / 4 = 0.75 s.
        float fAddX = (listCurrentMakeBlocks.Count) * Singleton<MyGameInfo>.Instance.moveSize;

        nMoveTotalCount += listCurrentMakeBlocks.Count;

        CSlotBase tmpSlotBase = null;
        for (int i = 0; i < list.Count; i++)
        {
            tmpSlotBase = list[i];
            if (tmpSlotBase == null)
            {
                continue;
            }
            if(tmpSlotBase.myTrans == null)
            {
                continue;
            }
            // Tiles and water slots are skipped, so they stay fixed while blocks and other layers
            // slide past.
            if(tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCTile)
            {
                continue;
            }
            if (tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCWater)
            {
                continue;
            }

            StartCoroutine( CorMoveTo(tmpSlotBase, fAddX, list, i));

        }
        // All slots slide at the same speed over the same distance, so this one wait covers every
        // move coroutine started above.
        float fEndTime = fAddX / _fRailSpeed;
        yield return new WaitForSeconds(fEndTime);

        m_scrRail.PlayWheelAnimation(false);
        // Slots that slid past the left edge are removed after the move finishes. listDownSlotBase
        // is cleared afterwards, so each slot is passed to DownDestroy only once.
        for (int i = 0; i < listDownSlotBase.Count; i++)
        {
            listDownSlotBase[i].DownDestroy();
        }
        listDownSlotBase.Clear();
        // Worked example with 10 slide-zone entries and a first shift of 3: nMoveTotalCount is 3,
        // nStart 0 and nOffset 7. The new columns 0 to 2 are placed at rail positions 7 to 9,
        // exactly where the slid contents left a gap on the right.
        int nStart = nMoveTotalCount - listCurrentMakeBlocks.Count;
        int nOffset = MyGameInfo.mcd_playInfo.stSlideZoneType.Length - nMoveTotalCount;
        MakeMoveBlock(nStart, listCurrentMakeBlocks.Count, nOffset);

        yield return new WaitForSeconds(0.1f);
        // 낙하
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorCallDownCheckBlocks(false));
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorWaitFish());

        DisplayTurn(_nCallTurn + 1);
    }

    private void SetTurnSetColor(int nCount)
    {
        // Counts above 5 share row 5 of fontColor. For example, 7 turns left uses the same colours
        // as 5.
        int _count = nCount > 5 ? 5 : nCount;

        // The TextMeshPro VertexGradient takes top-left, top-right, bottom-left and bottom-right,
        // so the first colour shades the top edge and the second the bottom.
        m_scrRail.label_L.mTextOriginal.colorGradient = new TMPro.VertexGradient(fontColor[_count, 0], fontColor[_count, 0], fontColor[_count, 1], fontColor[_count, 1]);
        m_scrRail.label_L.mOutlineColor = fontColor[_count, 2];
        m_scrRail.label_P.mTextOriginal.colorGradient = new TMPro.VertexGradient(fontColor[_count, 0], fontColor[_count, 0], fontColor[_count, 1], fontColor[_count, 1]);
        m_scrRail.label_P.mOutlineColor = fontColor[_count, 2];
    }

    private void SetTurnSetColor(int nCount, UGUI_CustomText label)
    {
        int _count = nCount > 5 ? 5 : nCount;

        label.mTextOriginal.colorGradient = new TMPro.VertexGradient(fontColor[_count, 0], fontColor[_count, 0], fontColor[_count, 1], fontColor[_count, 1]);
        label.mOutlineColor = fontColor[_count, 2];
    }

    // 시작할때, 레일 돌아가는 것 이펙트
    public IEnumerator CorDisplyTurnCountWhenFirstStart()
    {
        float fDisplaySpeed = 0.5f;
        // Counts the label down from the current turns-left value to 0, one step every 0.5 s. For
        // example, 3 shows 2, then 1, then 0, and the effect label plays on the final step.
        int nTmpCount = m_nLeftTurn;
        yield return new WaitForSeconds(fDisplaySpeed);
        for (int i = 1; i <= nTmpCount; i++)
        {
            SetTurnSetColor(nTmpCount - i);
            if ((nTmpCount - i) == 0)
            {
                m_scrRail.label_Effect.mText = "" + (nTmpCount - i + 1);
                SetTurnSetColor(nTmpCount - i + 1, m_scrRail.label_Effect);
                m_scrRail.label_L.gameObject.SetActive(false);
                m_scrRail.label_P.gameObject.SetActive(false);
                m_scrRail.label_Effect.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.3f);
            }

            m_scrRail.label_L.mText = "" + (nTmpCount - i);
            m_scrRail.label_P.mText = "" + (nTmpCount - i);
            if((nTmpCount - i) == 0)
            {
                m_scrRail.label_L.gameObject.SetActive(true);
                m_scrRail.label_P.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                m_scrRail.label_Effect.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(fDisplaySpeed);
        }
    }

    public void SetDiplayTurnWhenFirstStart()
    {
        // Shows the current turns-left value at once, with no countdown animation.
        SetTurnSetColor(m_nLeftTurn);

        m_scrRail.label_L.mText = "" + m_nLeftTurn;
        m_scrRail.label_P.mText = "" + m_nLeftTurn;
    }

    /// <summary>
    /// Moves the board contents left by nMoveX cells, 9 by default, at stage start. Without
    /// animation it moves them right by nMoveX at once instead, off the board, so that the animated
    /// calls of CorHoldUntilGameStartOk slide them back in.
    /// </summary>
    public IEnumerator CorMoveRailXWhenFirstStart(bool bAni = false, int nMoveX = 9)
    {
        // Block coroutines are stopped and one frame passes before any positions are read, so a
        // block that was moving does not keep moving during the shift.
        AllBlockEventStop();
        yield return new WaitForEndOfFrame();
        if (bAni)
        {
            m_scrRail.PlayWheelAnimation(true);
        }
        CLayer tmpLayer = null;
        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        list.Sort(delegate (CSlotBase one, CSlotBase two)
        {
            return one.m_nX.CompareTo(two.m_nX);
        });
        // With the default nMoveX of 9 and moveSize 1, the shift is 9 units, matching the 9-cell
        // offset of the rail origin in CorInitMakeRail.
        float fAddX = nMoveX * Singleton<MyGameInfo>.Instance.moveSize;

        CSlotBase tmpSlotBase = null;
        for (int i = 0; i < list.Count; i++)
        {
            tmpSlotBase = list[i];

            if (tmpSlotBase == null)
            {
                continue;
            }
            if (tmpSlotBase.myTrans == null)
            {
                continue;
            }
            if (tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCTile)
            {
                continue;
            }
            if (tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCWater)
            {
                continue;
            }
            if (bAni)
            {
                StartCoroutine(CorMoveTo(tmpSlotBase, fAddX, list, i));
            }
            else
            {
                // Without animation the move is an instant jump to the right by fAddX, with no
                // wheel animation and no wait.
                tmpSlotBase.myTrans.position += new Vector3(fAddX, 0, 0);
            }
        }
        if (bAni)
        {
            float fEndTime = fAddX / _fRailSpeed;
            yield return new WaitForSeconds(fEndTime);
            m_scrRail.PlayWheelAnimation(false);
        }
    }

    private IEnumerator CorMoveTo(CSlotBase tmpSlotBase, float fAddX, List<CSlotBase> list, int i)
    {
        // Both branches stop the slot's coroutines before it is moved, so an earlier motion cannot
        // fight the slide.
        if (tmpSlotBase.m_emSlotType == emSlotType.emSlotTypeCBlock)
        {
            ((CBlock)tmpSlotBase).StopAllCoroutinesThis();
        }
        else
        {
            tmpSlotBase.StopAllCoroutinesThis();
        }
        yield return new WaitForEndOfFrame();

        // Target is fAddX further left at the same height, with z forced to 0.
        Vector3 vecTo = new Vector3(tmpSlotBase.myTrans.position.x - fAddX, tmpSlotBase.myTrans.position.y, 0f);

        // A slot whose target lies left of the board start, allowing 0.1 for float error, is
        // queued in listDownSlotBase. It keeps moving for now and is destroyed by the caller after
        // the slide ends.
        if (vecTo.x < SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x - 0.1f)
        {
            listDownSlotBase.Add(tmpSlotBase);
        }
        yield return StartCoroutine(tmpSlotBase.CorMove(vecTo, _fRailSpeed, true, false, false, false));
    }

    private bool GetThisTurnData(int nTurn)
    {
        // Fills listCurrentMakeBlocks with every slide-zone entry for the turn, in array order. It
        // returns false when there is none, and the list is then left empty.
        listCurrentMakeBlocks.Clear();
        bool bResult = false;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.stSlideZoneType.Length; i++)
        {
            mst_BlockZoneType stBlockType = MyGameInfo.mcd_playInfo.stSlideZoneType[i];
            if (stBlockType.nTurn == nTurn)
            {
                listCurrentMakeBlocks.Add(stBlockType);
                bResult = true;
            }
        }
        return bResult;
    }

    /// <summary>
    /// Same match as GetThisTurnData but only counts the entries, leaving listCurrentMakeBlocks
    /// unchanged.
    /// </summary>
    public int GetThisTurnDataMoveCount(int nTurn)
    {
        int nCount = 0;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.stSlideZoneType.Length; i++)
        {
            mst_BlockZoneType stBlockType = MyGameInfo.mcd_playInfo.stSlideZoneType[i];
            if (stBlockType.nTurn == nTurn)
            {
                nCount++;
            }
        }
        return nCount;
    }

    private int GetLeftShiftTurn(int nTurn)
    {
        mst_BlockZoneType stBlockType;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.stSlideZoneType.Length; i++)
        {
             stBlockType = MyGameInfo.mcd_playInfo.stSlideZoneType[i];
            // Takes the first entry in array order whose turn is at or after nTurn and returns its
            // distance from _nCallTurn, not from nTurn. For example, with turns {2, 2, 5} and
            // _nCallTurn 1, it returns 1.
            if(stBlockType.nTurn >= nTurn)
            {
                return stBlockType.nTurn - _nCallTurn;
            }
        }
        // No later entry remains, so the rail cycle restarts: the slide count and turn counter go
        // back to 0 and the search repeats from turn 0. It returns -9 only when no entry has a
        // turn of 0 or more, for example when the array is empty.
        nMoveTotalCount = nTurn = _nCallTurn = 0;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.stSlideZoneType.Length; i++)
        {
            stBlockType = MyGameInfo.mcd_playInfo.stSlideZoneType[i];
            if (stBlockType.nTurn >= nTurn)
            {
                return stBlockType.nTurn - _nCallTurn;
            }
        }
        return -9;
    }

    public IEnumerator CorPang3LineTop()
    {
        int nBlockCount = 0;
        // Counts blocks in the top two rows first. When there are none, the hammer animation and
        // camera shake are skipped.
        for (int y = 0; y < 2; y++)
        {
            for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++)
            {
                CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
                if (slot != null)
                {
                    if (slot.m_scrBlock != null)
                    {
                        nBlockCount++;
                    }
                }
            }
        }

        if (nBlockCount <= 0)
        {
            yield break;
        }

        yield return StartCoroutine(m_scrRail.CorRailHammerAni(true));
        for (int y = 0; y < 2; y++)
        {
            for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++)
            {
                CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
                if (slot != null)
                {
                    if (slot.m_scrBlock != null)
                    {
                        // Every block in rows 0 and 1 is destroyed with the rail-hammer destroy
                        // type while the hammer is down. The hammer is raised after the shake.
                        slot.m_scrBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_RailHammer, false);
                    }
                }
            }
        }


        SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense, false);
        yield return new WaitForSeconds(0.15f);
        yield return StartCoroutine(m_scrRail.CorRailHammerAni(false));
    }

    private float shakeTime = 0.15f;
    private float shakeSense = 0.03f;

    public IEnumerator CorMatchBlockMatch()
    {
        // Runs only when the stage mission is the match-block mission. Every block on the board
        // then runs MatchBlockCheck once.
        if (!SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_MacthBlock))
            yield break;

        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Count; i++)
        {
            CSlotBase Tmp = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase[i];
            if (Tmp.m_emSlotType == emSlotType.emSlotTypeCBlock)
            {
                CBlock block = (CBlock)Tmp;
                block.MatchBlockCheck();
            }
        }
        yield return 0;
    }

    //--------------------- Ice 블록 ---------------------
    private int _nNewX1 = -9;
    /// <summary>
    /// Columns of the first two new blocks, saved by SaveNexX1andX2. They hold -9 until it is
    /// called, and CorMatchAfterMoveNewBlockSameXLine indexes the slot grid with them.
    /// </summary>
    private int _nNewX2 = -9;

    public void SCanNewIceData(bool isFirst)
    {
        int nYMax = SingletonNotCreate<CSlotManager>.Instance.nY_Max;
        // The ice grid is rebuilt larger only after the first pass, when the bottom row has
        // changed and now reaches nY_Max or beyond. For example, nNow2BottomY 14 gives 15 rows.
        // Otherwise the existing array is cleared over nY_Max rows.
        if (!isFirst && SingletonNotCreate<CSlotManager>.Instance.nBeforeBottomY != SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY && SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY >= SingletonNotCreate<CSlotManager>.Instance.nY_Max)
        {
            nYMax = SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY + 1;
            SingletonNotCreate<CSlotManager>.Instance.m_nIces = new int[SingletonNotCreate<CSlotManager>.Instance.nX_Max, nYMax];
        }

        for (int nX = 0; nX < SingletonNotCreate<CSlotManager>.Instance.nX_Max; nX++)
        {
            for (int nY = 0; nY < nYMax; nY++)
            {
                SingletonNotCreate<CSlotManager>.Instance.m_nIces[nX, nY] = 0;
            }
        }

        CLayer tmpLayer;
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listIce.Count; i++)
        {
            tmpLayer = SingletonNotCreate<CSlotManager>.Instance.m_listIce[i];
            // Ice layers outside the grid are left out, and every other ice cell is marked 1.
            // SetImgIceTogether then reads these marks.
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(tmpLayer.m_nX, tmpLayer.m_nY))
            {
                continue;
            }
            SingletonNotCreate<CSlotManager>.Instance.m_nIces[tmpLayer.m_nX, tmpLayer.m_nY] = 1;
        }
    }

    public IEnumerator CorNewIceTogetherInit(bool isFirst)
    {
        // With no ice on the board the grid is not rebuilt at all.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listIce.Count == 0)
        {
            yield break;
        }

        SCanNewIceData(isFirst);

        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listIce.Count; i++)
        {
            SingletonNotCreate<CSlotManager>.Instance.m_listIce[i].SetImgIceTogether();
        }
        yield return 0;
    }

    //--------------------- Tile 블록 ---------------------
    public int m_nOffsetTile = 0;
    // 타일 사용데이터 재계산
    public void SCanTileData(bool isFirst, int count)
    {
        int nYMax = SingletonNotCreate<CSlotManager>.Instance.nY_Max;
        if (!isFirst)
        {
            // After the first pass the tile grid is reallocated to nNowBottomY + 1 + count rows.
            // On the first pass the existing array is only cleared.
            nYMax = SingletonNotCreate<CSlotManager>.Instance.nNowBottomY + 1 + count;
            SingletonNotCreate<CSlotManager>.Instance.m_nTiles = new int[SingletonNotCreate<CSlotManager>.Instance.nX_Max, nYMax];
        }

        for (int nX = 0; nX < SingletonNotCreate<CSlotManager>.Instance.nX_Max; nX++)
        {
            for (int nY = 0; nY < nYMax; nY++)
            {
                SingletonNotCreate<CSlotManager>.Instance.m_nTiles[nX, nY] = 0;
            }
        }

        m_nOffsetTile = 0;
        if (!isFirst)
        {
            // The offset is the sheave controller's move distance. Each tile's row is reduced by
            // it below, so tile rows follow the board after it has scrolled.
            m_nOffsetTile = SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController._nMoveDistance;
        }

        CTile tmpTile;
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count; i++)
        {
            tmpTile = SingletonNotCreate<CSlotManager>.Instance.m_listTile[i];
            // The tile's own row is changed here, before the range check. Tiles that fall outside
            // the grid are still shifted; they are just not marked.
            tmpTile.m_nY -= m_nOffsetTile;
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(tmpTile.m_nX, tmpTile.m_nY, nYMax))
            {
                continue;
            }
            SingletonNotCreate<CSlotManager>.Instance.m_nTiles[tmpTile.m_nX, tmpTile.m_nY] = 1;
        }
    }
    // 타일 서로 연결성 이미지 설정
    public IEnumerator CorTileTogetherInit(bool isFirst, int count = 0)
    {
        if (SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count == 0)
        {
            yield break;
        }

        SCanTileData(isFirst, count);

        // On the first pass every tile refreshes its joined image. Later passes refresh only tiles
        // in rows 0 to 4 through SetImgTileTogetherInit.
        if (isFirst)
        {
            for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count; i++)
            {
                SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].SetImgTileTogether(false, null);
            }
        }
        else
        {
            for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY < 5)
                {
                    SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].SetImgTileTogetherInit(false, null);
                }
            }
        }

        yield return 0;
    }

    public int m_nMultModeBoradNum = 0;

    public bool m_bClearBlockAfterMoveInMultMode = false;
    public IEnumerator CorCheckMutilModeClear(bool bMoveAction = false)
    {
        // Only stage type 3, the multi-board mode, uses this check.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType != 3)
        {
            yield break;
        }

        // The board clears when its remaining clear count reaches 0 or below and a start slot
        // exists for it. m_bClearBlockAfterMoveInMultMode lets this happen only once.
        if (!CRule.OutOfRange(m_nMultModeBoradNum, MyGameInfo.mcd_playInfo.m_nMultModeClearCount.Length))
        {
            if (MyGameInfo.mcd_playInfo.m_nMultModeClearCount[m_nMultModeBoradNum] <= 0)
            {
                if (!CRule.OutOfRange(m_nMultModeBoradNum, SingletonNotCreate<CSlotManager>.Instance.m_listMultiModeBoardStartSlot.Count))
                {
                    if (!m_bClearBlockAfterMoveInMultMode)
                    {
                        AllBlockEventStop();
                        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
                        CSlotBase scrTmpSlotBase = null;

                        if (m_objTileTop.activeSelf)
                        {
                            m_objTileTop.SetActive(false);
                        }
                        // The new bottom row is measured from the board start: sheave row 20 with
                        // a start slot in row 12 gives 7. All three bottom markers are set to this
                        // value.
                        SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY = SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y - SingletonNotCreate<CSlotManager>.Instance.m_listMultiModeBoardStartSlot[m_nMultModeBoradNum].m_nY - 1;
                        SingletonNotCreate<CSlotManager>.Instance.nMaxBottomY = SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY;
                        SingletonNotCreate<CSlotManager>.Instance.nNowBottomY = SingletonNotCreate<CSlotManager>.Instance.nNow2BottomY;
                        m_bClearBlockAfterMoveInMultMode = true;
                        for (int i = 0; i < list.Count; i++)
                        {
                            scrTmpSlotBase = list[i];
                            // Every slot above the cleared board's start row is removed from the
                            // slot manager's data and its GameObject destroyed. The sheave is then
                            // moved.
                            if (scrTmpSlotBase.m_nY < SingletonNotCreate<CSlotManager>.Instance.m_listMultiModeBoardStartSlot[m_nMultModeBoradNum].m_nY)
                            {
                                SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(scrTmpSlotBase);
                                Destroy(scrTmpSlotBase.gameObject);
                                i--;
                            }
                        }
                        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorCheckMoveSheave());

                    }
                }
            }
        }
        yield return 0;
    }

    public void CheckMultModeMissionCount()
    {
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            // Decreases the clear count of the current board in multi-board mode.
            // CorCheckMutilModeClear treats a count of 0 or below as cleared.
            MyGameInfo.mcd_playInfo.m_nMultModeClearCount[m_nMultModeBoradNum]--;
        }
    }

    public void SaveNexX1andX2()
    {
        // Needs at least two new blocks in ListNewBlock. Their columns are the two that
        // CorMatchAfterMoveNewBlockSameXLine drops.
        _nNewX1 = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].m_nX;
        _nNewX2 = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[1].m_nX;
    }

    List<CBlock> listDownEventBlock = new List<CBlock>();

    private float _fMoveSpeed = 4;

    List<CDOil> listNewX1Doils = new List<CDOil>();
    List<CDOil> listNewX2Doils = new List<CDOil>();

    public IEnumerator CorMatchAfterMoveNewBlockSameXLine()
    {
        // A water start row of 0 means the stage has no water, so no blocks are dropped.
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0)
        {
            yield break;
        }

        listDownEventBlock.Clear();

        listNewX1Doils.Clear();
        listNewX2Doils.Clear();
        Vector3 toVec = Vector3.zero;

        CBlock block = null;

        bool bPassNewX1 = false;
        bool bPassNewX2 = false;
        int nNexX1SlotsBlockInWaterCount = 0;
        int nNexX2SlotsBlockInWaterCount = 0;
        int nNexX1SlotsBlockCount = 0;
        int nNexX2SlotsBlockCount = 0;

        yield return new WaitForSeconds(0.1f);

        // Scans both new-block columns top to bottom. It gathers their background layer-1 objects
        // (CDOil) in row order and counts blocks in water and out of water per column.
        for (int y = 0; y < MyGameInfo.mcd_playInfo.m_nBaseY; y++)
        {
            block = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX1, y].m_scrBlock;
            if (SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX1, y].m_scrBgLayer1 != null)
            {
                listNewX1Doils.Add(SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX1, y].m_scrBgLayer1);
            }

            if (block != null && block.bInWater)
            {
                nNexX1SlotsBlockInWaterCount++;
            }
            else if (block != null && block.bInWater == false)
            {
                nNexX1SlotsBlockCount++;
            }

            block = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX2, y].m_scrBlock;
            if (SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX2, y].m_scrBgLayer1 != null)
            {
                listNewX2Doils.Add(SingletonNotCreate<CSlotManager>.Instance.m_slots[_nNewX2, y].m_scrBgLayer1);
            }
            if (block != null && block.bInWater)
            {
                nNexX2SlotsBlockInWaterCount++;
            }
            else if (block != null && block.bInWater == false)
            {
                nNexX2SlotsBlockCount++;
            }
        }

        // A column is passed over when it holds exactly one block in water and one block out of
        // water. Its blocks are not moved, but they still join the match check.
        if (nNexX1SlotsBlockInWaterCount == 1 && nNexX1SlotsBlockCount == 1)
        {
            bPassNewX1 = true;
        }
        if (nNexX2SlotsBlockInWaterCount == 1 && nNexX2SlotsBlockCount == 1)
        {
            bPassNewX2 = true;
        }

        block = null;

        AllBlockEventStop();
        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        // Sorts the shared list by row, bottom first, so lower blocks in a column start moving
        // before the ones above them.
        list.Sort(delegate (CSlotBase one, CSlotBase two)
        {
            return two.m_nY.CompareTo(one.m_nY);
        });
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_emSlotType == emSlotType.emSlotTypeCBlock)
            {
                block = (CBlock)list[i];
                if (block == null)
                {
                    continue;
                }
                if ((block.m_nX == _nNewX1 && bPassNewX1 == false) || (block.m_nX == _nNewX2 && bPassNewX2 == false))
                {
                    // Each block in a column that is not passed over drops two cells. The target
                    // is then pushed further down by CheckDoilCountMove for each CDOil it must
                    // pass.
                    toVec = new Vector3(block.myTrans.position.x, block.myTrans.position.y - (Singleton<MyGameInfo>.Instance.moveSize * 2), 0f);
                    if (block.m_nX == _nNewX1)
                    {
                        toVec = CheckDoilCountMove(block.m_nY, toVec, listNewX1Doils);
                    }
                    else if (block.m_nX == _nNewX2)
                    {
                        toVec = CheckDoilCountMove(block.m_nY, toVec, listNewX2Doils);
                    }

                    block.m_bCanMakeFxFish = true;
                    listDownEventBlock.Add(block);

                    // Speed grows with the distance in cells. For example, a 3-cell drop uses
                    // speed 6, so longer drops take about as long as shorter ones.
                    int nTmpDistance = Mathf.RoundToInt((block.myTrans.position.y - toVec.y) / Singleton<MyGameInfo>.Instance.moveSize);
                    float fTmpSpeed = nTmpDistance * 2;
                    StartCoroutine(block.CorMoveWater(toVec, fTmpSpeed));
                }
                else if ((block.m_nX == _nNewX1 && bPassNewX1 == true) || (block.m_nX == _nNewX2 && bPassNewX2 == true))
                {
                    listDownEventBlock.Add(block);
                }
            }

        }
        // The wait is based on a fixed two-cell drop at speed 4, plus 0.1 s, and not on each
        // block's own distance.
        float fWaitTime = Singleton<MyGameInfo>.Instance.moveSize * 2f / _fMoveSpeed;

        yield return new WaitForSeconds(fWaitTime + 0.1f);

        int nStayMatchCount = 0;
        for (int i = 0; i < listDownEventBlock.Count; i++)
        {
            // Only idle blocks of a basic colour up to purple, or the matching block, start a
            // stay-match after the drop.
            if((int)listDownEventBlock[i].BlockColor <= (int)emBlockColors.emBlockColors_PURPLE || listDownEventBlock[i].BlockColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                if(listDownEventBlock[i].State == emBlockState.emBlockState_stayIdle)
                {
                    nStayMatchCount++;
                    listDownEventBlock[i].StartStayMatch();
                }
            }
        }
        yield return 0;
    }

    private Vector3 CheckDoilCountMove(int nFromY , Vector3 vecTo  , List<CDOil> list)
    {
        int nCount = 0;
        // Converts the target height back to a grid row, rows growing downward. For example,
        // start.y 0, size 1 and target y -4 give row 4.
        int nStartY =  (int)Mathf.Round((vecTo.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1f);

        for (int i = 0; i < list.Count; i++)
        {
            // Each CDOil between the starting row and the current target row pushes the target one
            // cell lower. Because nStartY grows too, a CDOil just below also counts. From row 2
            // with target 4 and CDOils at rows 3 and 5, the target ends at row 6.
            if (nFromY <= list[i].m_nY && list[i].m_nY <= nStartY)
            {
                nCount++;
                vecTo.y -= Singleton<MyGameInfo>.Instance.moveSize;
                nStartY++;
            }
        }

        return vecTo;
    }

    public void SetTileTopInitInWater()
    {
        // Shows the top tile strip with the plain top sprite. Only the first and last pieces get
        // the left and right corner sprites.
        m_objTileTop.SetActive(true);

        for (int i = 0; i < m_scrTileTops.Length; i++)
        {
            m_scrTileTops[i].Init();
            m_scrTileTops[i].m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[0];
            if (i == 0)
            {
                m_scrTileTops[i].m_sprUpLeft.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[2];
            }
            if (i == (m_scrTileTops.Length - 1))
            {
                m_scrTileTops[i].m_sprUpRight.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[3];
            }
            m_scrTileTops[i].SetNoImgSpriteDisable();
        }
    }

    public IEnumerator CorSetTileInit()
    {
        // While any CDOil is on the board, the top tile strip is hidden.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count > 0)
        { // 도일 낙하 강번딸 있으면 보류
            if (m_objTileTop.activeSelf)
            {
                m_objTileTop.SetActive(false);
            }
        }
        yield return 0;
    }

    // 맨 윗줄 타일 블럭 설치
    public IEnumerator CorSetTileTop()
    {
        // The strip is not shown again once the multi-board clear has run.
        if (!m_objTileTop.activeSelf && !m_bClearBlockAfterMoveInMultMode)
        {
            m_objTileTop.SetActive(true);
        }
        // After the first layout, the strip is rebuilt only while CDOils exist. Without them it
        // keeps its current images.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count == 0 && m_bFirstTileTopSetting)
        { // 도일 낙하 강번딸 있으면 보류
            yield break;
        }

        for (int i = 0; i < m_scrTileTops.Length; i++)
        {
            m_scrTileTops[i].Init();
            m_scrTileTops[i].m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[0];
            if (i == 0)
            {
                m_scrTileTops[i].m_sprUpLeft.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[2];
            }
            if (i == (m_scrTileTops.Length - 1))
            {
                m_scrTileTops[i].m_sprUpRight.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[3];
            }
            m_scrTileTops[i].SetNoImgSpriteDisable();
        }

        // Two flags per board column: index 0 marks a tile in row -1 and index 1 a tile in row 0.
        // It is indexed by tile row + 1.
        if (m_nTileTopInfos == null)
        {
            m_nTileTopInfos = new int[MyGameInfo.mcd_playInfo.m_nBaseX, 2];
        }

        // Row 0 of the tile grid and both flags are cleared for every column before they are
        // marked again.
        for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++)
        {
            SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, 0] = 0;
            m_nTileTopInfos[x, 0] = 0;
            m_nTileTopInfos[x, 1] = 0;
        }

        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count; i++)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY == 0 || SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY == -1)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY == 0)
                {
                    // Only row-0 tiles go into the shared tile grid. Row -1 tiles are recorded
                    // only in m_nTileTopInfos.
                    SingletonNotCreate<CSlotManager>.Instance.m_nTiles[SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY] = 1;
                }
                m_nTileTopInfos[SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY+1] = 1;
            }
        }

        // A column with no tile in row -1 or row 0 gets a top-tile image, and so do its
        // neighbours, so the joined edges line up. The loop indexes m_nTileTopInfos by strip
        // piece, so the strip can have at most m_nBaseX pieces.
        for (int i = 0; i < m_scrTileTops.Length; i++)
        {
            if (m_nTileTopInfos[i, 0] == 0 && m_nTileTopInfos[i, 1] == 0)
            {
                m_scrTileTops[i].SetTileTopImg();
                if ((i - 1) >= 0)
                {
                    m_scrTileTops[i - 1].SetTileTopImg();
                }
                if ((i + 1) < m_scrTileTops.Length)
                {
                    m_scrTileTops[i + 1].SetTileTopImg();
                }
            }
        }
        m_bFirstTileTopSetting = true;
        yield return 0;
    }

    public IEnumerator CorDestroy()
    {
        // Hides the rail and the in-game canvas again after InitRailNewStage showed them.
        m_scrRail.gameObject.SetActive(false);
        objCanvasInGame.SetActive(false);
        yield return 0;
    }
}
