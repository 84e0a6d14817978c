/*
 * Runs a statue piece that covers 2 columns by 4 rows on the block grid. It waits in place, falls
 * when the row beneath it is open, and breaks apart as hits at neighbouring cells chip its eight
 * fragments. Start sizes the collider, gives each fragment its hit points and starts CorStayLoop,
 * which polls each frame for up to two seconds and then releases the pieces above it and calls
 * DownStart. The named CorDowningStart coroutine takes its target from geussToVec_onlyDown, moves
 * there, refreshes the grid cells through SetXY and returns to the waiting loop. DownHp and the
 * two Fx entry points map a hit cell to a fragment, lower its counter, redraw and score it, and
 * CorStartDestroy removes the statue once no counter is above zero. The shared State field decides
 * which of these coroutines may go on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CStatue : CSlotBase
{
    public SpriteRenderer m_sprRIn;
    /// <summary>
    /// One renderer per fragment, whose count sets the length of _hps. DownHp writes _hps[0]
    /// through _hps[7], so at least eight are expected.
    /// </summary>
    public SpriteRenderer[] m_sprRCs;
    public enum emStatueType
    {
        emStatueTypeNone,
        emStatueType2X4,
        Size,
    }

    /// <summary>
    /// Footprint in grid cells, as (columns, rows), indexed by (int)m_emType. Entry 1 gives the 2x4
    /// size that every width and height calculation below reads.
    /// </summary>
    public static Vector2[] m_vecStatueInfo = new Vector2[]
    {
        new Vector2(0,0),
        new Vector2(2,4),
    };

    public emStatueType m_emType;
    public int m_StartHp;
    public bool stayloop;
    public emBlockState State;
    private BoxCollider2D _Box2DThis;
    /// <summary>
    /// Remaining hit points per fragment, in the same order as m_sprRCs: index % 2 is the column
    /// and index / 2 is the row.
    /// </summary>
    private int[] _hps;
    private Animator _myAnimator;
    /// <summary>
    /// Landing position that CorDowningStart computes and then moves to.
    /// </summary>
    public Vector3 toVec = Vector3.zero;
    /// <summary>
    /// Bottom-right cell of the footprint, inclusive. A statue at (3,0) has its max at (4,3).
    /// </summary>
    public int m_nMaxX;
    public int m_nMaxY;
    private float _blockMoveSize = -1, _blockHalfMoveSize = -1;
    private float _fSpeedDown = -1;
    /// <summary>
    /// Seconds CorStayLoop keeps polling for open space before it gives up until StayLoop is called
    /// again.
    /// </summary>
    private float fMaxTimeStayLoop = 2f;
    private float fAddTimeStayLoop;
    /// <summary>
    /// Scratch slot used by geussToVec_onlyDown. CorStayLoop declares a local of the same name that
    /// hides it.
    /// </summary>
    private CSlot tmpSlot;
    private bool isDestroyEnd;
    private bool bLockCorDownHpFXLeftRight;
    private bool bLockCorDownHpFXUpDown;
    private static float rayLength = 9.5f;
    /// <summary>
    /// CorDowningStart is started by name because Unity's StopCoroutine(string) only stops
    /// coroutines started through the string overload.
    /// </summary>
    private string strCorDowningStart = "CorDowningStart";

    public override void StopAllCoroutinesThis()
    {
        base.StopAllCoroutinesThis();
        // Clearing the flag lets the next StayLoop start a fresh loop. Otherwise CorStayLoop would
        // think a loop is still running when none is.
        stayloop = false;
        // Restores the resting tag, undoing the falling tag that CorStayLoop sets.
        tag = MyGameInfo.Instance.tagBlock;
    }

    public override void SetXY()
    {
        if (myTrans == null) myTrans = transform;

        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;

        int nBeforeX, nBeforeY;

        // Converts world position to grid indices, with rows counted downward from the start
        // point. With a start y of 5, a step of 1 and a y of 2, the row is 3.
        nBeforeX = (int)Mathf.Round((myTrans.position.x - CStageManger.Instance.startBlockMakeXY.x) / CGameManager.Instance.BlockMoveSize);
        nBeforeY = (int)Mathf.Round((myTrans.position.y - CStageManger.Instance.startBlockMakeXY.y) / CGameManager.Instance.BlockMoveSize * -1);

        // The previous indices are saved before being overwritten, and before the slot manager is
        // handed this object.
        m_beforeX = m_nX;
        m_beforeY = m_nY;

        m_nX = nBeforeX;
        m_nY = nBeforeY;

        // For the 2x4 type, the max is the origin plus (1,3).
        m_nMaxX = m_nX + (int)m_vecStatueInfo[(int)m_emType].x - 1;
        m_nMaxY = m_nY + (int)m_vecStatueInfo[(int)m_emType].y - 1;

        CSlotManager.Instance.ChageDataSlotBase(this);
    }

    void Start()
    {
        myTrans = this.transform;
        _Box2DThis = GetComponent<BoxCollider2D>();
        m_emSlotType = emSlotType.emSlotTypeCStatue;
        _blockMoveSize = MyGameInfo.Instance.moveSize; ;
        _blockHalfMoveSize = _blockMoveSize / 2;
        _fSpeedDown = CGameManager.Instance.SpeedDown;
        SetBox2DSize();

        m_sprRIn.sprite = CImgManager.Instance.m_sprStatue;
        // Each fragment starts at m_StartHp.
        _hps = new int[m_sprRCs.Length];
        for (int i = 0; i < m_sprRCs.Length; i++)
        {
            _hps[i] = m_StartHp;
        }

        _myAnimator = GetComponent<Animator>();
        SetImg();
        StayLoop();
    }

    void SetImg()
    {
        // Hit points of 2 or more have their own sprite, 1 has another, and 0 or less hides the
        // fragment. Hit points above 2 leave the current sprite untouched.
        for (int i = 0; i < m_sprRCs.Length; i++)
        {
            if (_hps[i] <= 0)
            {
                m_sprRCs[i].sprite = null;
            }
            else if (_hps[i] <= 1)
            {
                m_sprRCs[i].sprite = CImgManager.Instance.m_sprStatue_1[i];
            }
            else if (_hps[i] <= 2)
            {
                m_sprRCs[i].sprite = CImgManager.Instance.m_sprStatue_2[i];
            }
        }
    }

    void SetBox2DSize()
    {
        // The box spans 2 by 4 move sizes. The offset of (width/2, -height/2) puts the transform
        // at the top-left corner, so the box extends right and down. With a move size of 0.8 that
        // gives a size of (1.6,3.2) and an offset of (0.8,-1.6).
        _Box2DThis.size = new Vector2(MyGameInfo.Instance.moveSize * 2, MyGameInfo.Instance.moveSize * 4);
        _Box2DThis.offset = new Vector2(_Box2DThis.size.x / 2, -_Box2DThis.size.y / 2);
    }

    public void StayLoop()
    {
        StartCoroutine(CorStayLoop());
    }

    IEnumerator CorStayLoop()
    {
        // A statue off the board never waits or falls.
        if (OutOverRangeThis())
        {
            yield break;
        }

        if (stayloop)
        {
            // A second call while a loop is already running only revives it. From a state such as
            // Destroying it puts State back to stayIdle and restarts the two-second window.
            if (State != emBlockState.emBlockState_DownStart
                   && State != emBlockState.emBlockState_Downing
                   && State != emBlockState.emBlockState_stayIdle
                   && State != emBlockState.emBlockState_DestroyEnd)
            {
                fAddTimeStayLoop = 0f;
                State = emBlockState.emBlockState_stayIdle;
            }
            yield break;
        }

        stayloop = true;
        State = emBlockState.emBlockState_stayIdle;
        tag = MyGameInfo.Instance.tagBlock;
        fAddTimeStayLoop = 0;

        bool bIsBreakLoop = false;
        int nCountPass = 0;
        // YY is the row the statue may not fall into. In stage types 1 and 3 it is the smaller of
        // m_nBaseY and the sheave controller's row. In type 2 it is one row less than m_nBaseY.
        int YY = MyGameInfo.mcd_playInfo.m_nBaseY;
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3) 
        {
			//캐릭터가 이끎줄 아래로 있을때 낙하조각 안떨어지도록 수정
			if (MyGameInfo.mcd_playInfo.m_nBaseY > CGameManager.Instance.m_scrSheaveController.m_y)
				YY = CGameManager.Instance.m_scrSheaveController.m_y;
        }
        else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            YY = MyGameInfo.mcd_playInfo.m_nBaseY - 1;
        }

        while (true)
        {
            // Any outside change of State, such as a hit or a restart from DownStart, ends the
            // wait.
            if (State != emBlockState.emBlockState_stayIdle)
            {
                stayloop = false;
                yield break;
            }

            nCountPass = 0;
            // Checks the row directly under the footprint. Cells out of range are skipped and not
            // counted, so the statue falls only when every column's cell below is in range and
            // free.
            for (int i = 0; i < (int)m_vecStatueInfo[(int)m_emType].x; i++)
            {
                if (CSlotManager.Instance.OutOfRangeSlots(m_nX + i, m_nMaxY + 1))
                {
                    continue;
                }
                if (CSlotManager.Instance.m_slots[m_nX + i, m_nMaxY + 1].IsExistsMoveFailBlock() == false)
                {
                    // If the row below is already at or past YY, the statue stays put. This leaves
                    // the column scan for this frame.
                    if (m_nMaxY + 1 >= YY)
                    {
                        break;
                    }

                    nCountPass++;
                    if (nCountPass >= (int)m_vecStatueInfo[(int)m_emType].x)
                    {
                        bIsBreakLoop = true;
                        stayloop = false;
                        break;
                    }
                }
            }

            if (bIsBreakLoop)
            {
                break;
            }


            // The timer counts only frames in which the statue could not fall.
            fAddTimeStayLoop += Time.deltaTime;
            if (fAddTimeStayLoop >= fMaxTimeStayLoop)
            {
                stayloop = false;
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        // The falling tag marks this statue as moving, so the scan below and geussToVec_onlyDown
        // treat it that way.
        tag = MyGameInfo.Instance.tagNewBlock;
        CSlot tmpSlot = null;
        int nLoopCount = (int)m_vecStatueInfo[(int)m_emType].x;

        // Walks upward from the row above the statue to row 0 across its columns, releasing pieces
        // resting on it. A break leaves only the column loop, so the other columns of that row are
        // skipped, but higher rows are still scanned.
        for (int i = m_nY - 1; i >= 0; i--)
        {
            for (int j = 0; j < nLoopCount; j++)
            {
                tmpSlot = CSlotManager.Instance.m_slots[m_nX + j, i];
                if (tmpSlot != null && tmpSlot.IsExistsMoveBlock() == true)
                {
                    // Fixed iron, a block that is not idle, a slot holding honey or a block maker,
                    // and a block already falling all stop the release in this row.
                    if (tmpSlot.m_scrBlock != null &&
                       (tmpSlot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_FixIron
                       || tmpSlot.m_scrBlock.State != emBlockState.emBlockState_stayIdle
                       || tmpSlot.m_scrBlock.m_scrSlot.m_scrHoneyBlock != null
                       || tmpSlot.m_scrBlock.m_scrSlot.m_scrBlockMake != null
                       || tmpSlot.m_scrBlock.CompareTag(MyGameInfo.Instance.tagNewBlock) == true))
                    {
                        break;
                    }
                    else if (tmpSlot.m_scrBlock != null
                            && tmpSlot.m_scrBlock.m_scrSlot.m_scrLayer1 != null
                            && tmpSlot.m_scrBlock.m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                    {
                        break;
                    }
                    else if (tmpSlot.m_scrBlock != null)
                    {
                        tmpSlot.m_scrBlock.tag = MyGameInfo.Instance.tagNewBlock;
                        // Each released block gets animator state 2 and begins its own fall.
                        tmpSlot.m_scrBlock.MyAnimator.SetInteger(MyGameInfo.Instance.aniState, 2);
                        tmpSlot.m_scrBlock.StayToDownStart();
                    }

                    if (tmpSlot.m_scrStatue != null)
                    {
                        tmpSlot.m_scrStatue.tag = MyGameInfo.Instance.tagNewBlock;
                        // Another statue above is started as an outside call, which restarts that
                        // statue's CorDowningStart so its target is taken after this one moves.
                        tmpSlot.m_scrStatue.DownStart(true);
                    }
                }
            }
        }

        // The statue starts its own fall after the pieces above it. At this point stayloop is
        // false and State is stayIdle, so DownStart(false) proceeds.
        DownStart(false);
        yield return 0;
    }

    public void DownStart(bool bOutCall)
    {
        // A statue already moving is never interrupted.
        if(State == emBlockState.emBlockState_Downing)
        {
            return;
        }

        // An outside call restarts the whole fall sequence from the DownStart phase.
        if (bOutCall)
        {
            StopCoroutine(strCorDowningStart);
        }
        if (bOutCall == false)
        {
            // A self call leaves a fall that has already begun alone.
            if (State == emBlockState.emBlockState_DownStart || State == emBlockState.emBlockState_Downing)
            {
                return;
            }
        }
        StartCoroutine(strCorDowningStart);
    }
    
    IEnumerator CorDowningStart()
    {
        State = emBlockState.emBlockState_DownStart;
        // Animator state 1 plays during the 0.3 s pause before the target is computed.
        _myAnimator.SetInteger(MyGameInfo.Instance.aniState, 1);

        yield return new WaitForSeconds(0.3f);
        // The target is taken after the pause, so pieces released in the meantime are already
        // marked as falling.
        toVec = geussToVec_onlyDown();
        State = emBlockState.emBlockState_Downing;
        yield return new WaitForSeconds(0.12f);
        yield return StartCoroutine(CorMove(toVec, _fSpeedDown, false, true, false, false));

        // Snaps to the exact target before SetXY rounds the position back into grid cells.
        myTrans.position = toVec;
        SetXY();

        yield return new WaitForSeconds(0.1f);
        _myAnimator.SetInteger(MyGameInfo.Instance.aniState, 0);
        // Waiting again lets the statue keep falling if space opened while it moved.
        StayLoop();
    }

    public Vector3 geussToVec_onlyDown()
    {
        Vector3 toVec = Vector3.zero;
        bool bFind = false;

        // Same bound as in CorStayLoop for stage types 1 and 3. Stage type 2 does not lower it
        // here.
        int YY = MyGameInfo.mcd_playInfo.m_nBaseY;
        int nAddOffset = 0;

        int nBeforeY = -999;

        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
			//캐릭터가 이끎줄 아래로 있을때 낙하조각 안떨어지도록 수정
			if (MyGameInfo.mcd_playInfo.m_nBaseY > CGameManager.Instance.m_scrSheaveController.m_y)
				YY = CGameManager.Instance.m_scrSheaveController.m_y;
        }

        // Scans the rows below the footprint for the first cell that truly blocks it. nAddOffset
        // reserves room for pieces that are themselves falling into that gap.
        for (int i = m_nMaxY; i < YY; i++)
        {
            for (int j = 0; j < (int)m_vecStatueInfo[(int)m_emType].x; j++)
            {
                if (CSlotManager.Instance.OutOfRangeSlots(m_nX + j, i + 1) == false)
                {
                    tmpSlot = CSlotManager.Instance.m_slots[m_nX + j, i + 1];
                    if (tmpSlot.IsExistsMoveFailBlock())
                    {
                        if (tmpSlot.m_scrBlock != null)
                        {
                            // A falling block is not an obstacle. Each distinct row of such blocks
                            // reserves one cell, and nBeforeY stops two columns in the same row
                            // from counting twice.
                            if (tmpSlot.m_scrBlock.CompareTag(MyGameInfo.Instance.tagNewBlock))
                            {
                                if (nBeforeY != tmpSlot.m_scrBlock.m_nY)
                                {
                                    nAddOffset++;
                                    nBeforeY = tmpSlot.m_scrBlock.m_nY;
                                }
                                continue;
                            }
                            else if (tmpSlot.m_scrBlock.State == emBlockState.emBlockState_DestroyEnd)
                            {
                                continue;
                            }
                        }
                        else if (tmpSlot.m_scrStatue != null && tmpSlot.m_scrStatue.CompareTag(MyGameInfo.Instance.tagNewBlock))
                        {
                            if (nBeforeY != tmpSlot.m_scrStatue.m_nY)
                            {
                                nAddOffset += 4;
                                nBeforeY = tmpSlot.m_scrStatue.m_nY;
                            }
                            continue;
                        }


                        // off is the number of free rows between the statue and the obstacle. With
                        // the statue at rows 0 to 3 and a block at row 7, off is 3 and the statue
                        // drops 3 cells. With one falling block at row 5 it drops 2.
                        int off = tmpSlot.m_nY - (m_nMaxY + 1);

                        toVec = new Vector3(myTrans.position.x, myTrans.position.y - (MyGameInfo.Instance.moveSize) * (off - nAddOffset), 0);
                        bFind = true;
                        // The statue is never moved up. If the reservations would push it upward,
                        // it stays where it is.
                        if (toVec.y >= myTrans.position.y)
                        {
                            toVec = myTrans.position;
                        }
                        break;
                    }
                }

                // Reaching YY without an obstacle lands the bottom on row YY-1. With the statue at
                // rows 0 to 3 and YY at 9, off is 5.
                if (i + 1 >= YY)
                {
                    int off = YY - (m_nMaxY + 1);

                    toVec = new Vector3(myTrans.position.x, myTrans.position.y - (MyGameInfo.Instance.moveSize) * (off - nAddOffset), 0);
                    bFind = true;
                    break;
                }
            }

            if (bFind)
            {
                break;
            }
        }

        return toVec;
    }

    bool OutOverRangeThis()
    {
        // Out of range means the column is at or beyond the board width, the whole statue is above
        // row 0 (m_nY <= -4), or the top row is at or below m_nBaseY.
        if (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX || m_nY <= -m_vecStatueInfo[(int)m_emType].y || m_nY >= MyGameInfo.mcd_playInfo.m_nBaseY)
        {
            return true;
        }

        return false;
    }
    
    public void DownHp(emBlockDestoryType emDtype, float x, float y, bool bPass = false)
    {
        StartCoroutine(CorDownHp(emDtype, x, y, bPass));
    }

    IEnumerator CorDownHp(emBlockDestoryType emDtype, float x, float y, bool bPass = false)
    {
        // Only an Fx6Boom hit is dropped while a hit is in progress. Other types stack up.
        if (State == emBlockState.emBlockState_Destroying && emDtype == emBlockDestoryType.emBlockDestoryType_Fx6Boom)
        {
            yield break;
        }

        int nAddScore = MyGameInfo.Instance.m_nScoreInfoDestroyCStatueStep;

        State = emBlockState.emBlockState_Destroying;

        // Maps the hit cell, relative to the top-left corner, to the fragment beside it.
        // Left-column fragments take hits from x-1, right ones from x+2, the top pair also from
        // above and the bottom pair also from below. A cell matching none lowers nothing but still
        // runs the score and state steps.
        if ((x - m_nX == -1 && y - m_nY == 0) || (x - m_nX == 0 && y - m_nY == -1))
        {
            _hps[0]--;
            // The score scales with the hit points before the hit. With a step of 10 and 2 hit
            // points it gives 20. A fragment already at 0 drops to -1 and scores 0, which skips
            // the popup.
            nAddScore *= _hps[0] + 1;
            StartAniFragment(0);
        }                                             
        else if ((x - m_nX == 1 && y - m_nY == -1) || (x - m_nX == 2 && y - m_nY == 0))
        {
            _hps[1]--;
            nAddScore *= _hps[1] + 1;
            StartAniFragment(1);
        }                                             
        else if (x - m_nX == -1 && y - m_nY == 1)     
        {                                             
            _hps[2]--;
            nAddScore *= _hps[2] + 1;
            StartAniFragment(2);
        }                                             
        else if (x - m_nX == 2 && y - m_nY == 1)      
        {                                             
            _hps[3]--;
            nAddScore *= _hps[3] + 1;
            StartAniFragment(3);
        }                                             
        else if (x - m_nX == -1 && y - m_nY == 2)     
        {                                             
            _hps[4]--;
            nAddScore *= _hps[4] + 1;
            StartAniFragment(4);
        }                                             
        else if (x - m_nX == 2 && y - m_nY == 2)      
        {                                             
            _hps[5]--;
            nAddScore *= _hps[5] + 1;
            StartAniFragment(5);
        }                                             
        else if ((x - m_nX == 0 && y - m_nY == 4) || (x - m_nX == -1 && y - m_nY == 3)) 
        {                                             
            _hps[6]--;
            nAddScore *= _hps[6] + 1;
            StartAniFragment(6);
        }                                             
        else if ((x - m_nX == 1 && y - m_nY == 4) || (x - m_nX == 2 && y - m_nY == 3))  
        {                                             
            _hps[7]--;
            nAddScore *= _hps[7] + 1;
            StartAniFragment(7);
        }
        
        SetImg();

        // When the statue is destroyed State stays Destroying, so no idle loop or fall restarts
        // it.
        if (IsHpAllZero())
        {
            StartCoroutine(CorStartDestroy());
        }
        else
        {
            if (CUIManager.Instance != null &&
                CUIManager.Instance.curretTranScorBar != null &&
                nAddScore > 0)
            {
                GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, MyUtil.Instance.GetPosMainCamToUICam(getCenterPos()));
                objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(), emBlockColors.emBlockColors_PINK);

                yield return StartCoroutine(CUIManager.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), nAddScore));
            }

            yield return new WaitForSeconds(0.1f);
            // State returns to stayIdle only after the score bar animation and a 0.1 s pause.
            State = emBlockState.emBlockState_stayIdle;
        }
    }

    void StartAniFragment(int index)
    {
        // A fragment that has just reached 0 still bursts. Further hits below 0 do not.
        if (_hps[index] < 0) return;

        int onceX = index % (int)m_vecStatueInfo[(int)m_emType].x;
        int onceY = (int)(index / (int)m_vecStatueInfo[(int)m_emType].x);

        // Spawns at the centre of the fragment's cell. Index 5 maps to column 1, row 2, that is x
        // + 1.5 and y - 2.5 move sizes.
        Vector3 vecPos = new Vector3(myTrans.position.x + MyGameInfo.Instance.moveSize * onceX + MyGameInfo.Instance.moveHalfSize,
            myTrans.position.y - MyGameInfo.Instance.moveSize * onceY - MyGameInfo.Instance.moveHalfSize,
            0);

        GameObject objTmp = CPoolManager.Instance.Spawn(PoolType.CFragment, vecPos);
        objTmp.transform.position = vecPos;
        objTmp.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
        CFragment scrTmp = objTmp.GetComponent<CFragment>();
        scrTmp.emType = emFragmentType.emFragmentType_Statue;

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_Block_Screat);

        scrTmp.Initialization();
    }

    bool IsHpAllZero()
    {
        // Negative counters count as spent. An empty array returns true.
        bool bReturn = true;
        for (int i = 0; i < _hps.Length; i++)
        {
            if (_hps[i] > 0)
            {
                bReturn = false;
            }
        }

        return bReturn;
    }

    IEnumerator CorStartDestroy()
    {
        // The isDestroyEnd flag ensures the score, mission update and removal run only once.
        if (isDestroyEnd)
        {
            yield break;
        }

        isDestroyEnd = true;

        int nAddScore = MyGameInfo.Instance.m_nScoreInfoDestroyCStatue;
        if (CGameManager.Instance.IsThisMisson(emMissonType.emMissonType_Statue))
        {
            nAddScore = MyGameInfo.Instance.m_nScoreInfoMissionCStatue;
            // The stored mission counter is decremented without a floor. Only the displayed value
            // is clamped at 0.
            int nTmp = --MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum; nTmp = nTmp <= 0 ? 0 : nTmp;
            CUIManager.Instance.UpdateLabelMissionInfo(CGameManager.Instance.ThisMissonNum(emMissonType.emMissonType_Statue), string.Empty + nTmp, getCenterPos(), emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
        }

        if (CUIManager.Instance != null &&
            CUIManager.Instance.curretTranScorBar != null &&
            nAddScore > 0)
        {
            GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, MyUtil.Instance.GetPosMainCamToUICam(getCenterPos()));
            objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(), emBlockColors.emBlockColors_PINK);

            yield return StartCoroutine(CUIManager.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), nAddScore));
        }

        // The statue is unregistered from the slot manager before its object is destroyed.
        CSlotManager.Instance.RemoveDataSlotBase(this);
        Destroy(gameObject);
        yield return 0;
    }

    public override Vector3 getCenterPos()
    {
        // Integer halves of the footprint added to the top-left corner. For 2x4 this gives x + 1
        // and y - 2 move sizes, the centre of the box.
        int onceX = (int)m_vecStatueInfo[(int)m_emType].x / 2;
        int onceY = (int)m_vecStatueInfo[(int)m_emType].y / 2;
        return new Vector3(myTrans.position.x + MyGameInfo.Instance.moveSize * onceX,
                                   myTrans.position.y - MyGameInfo.Instance.moveSize * onceY,
                                   0);
    }

    public void DownHpFxUpDown(float fX)
    {
        StartCoroutine(CorDownHpFxUpDown(fX));
    }

    public void DownHpFxLeftRight(float fY)
    {
        StartCoroutine(CorDownHpFx(fY));
    }

    IEnumerator CorDownHpFx(float fY)
    {
        if (bLockCorDownHpFXLeftRight)
        {
            yield break;
        }

        bLockCorDownHpFXLeftRight = true;

        // Converts the effect's world y to a row and hits the cells just left and right of the
        // statue in that row. For row m_nY+1 those are fragments 2 and 3.
        int y = (int)Mathf.Round((fY - CStageManger.Instance.startBlockMakeXY.y) / CGameManager.Instance.BlockMoveSize * -1);
        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, m_nX - 1, y);
        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, m_nX + 2, y);

        // The lock ignores repeat row hits for 0.1 s.
        yield return new WaitForSeconds(0.1f);

        bLockCorDownHpFXLeftRight = false;
    }

    IEnumerator CorDownHpFxUpDown(float fX)
    {
        if (bLockCorDownHpFXUpDown)
        {
            yield break;
        }
        bLockCorDownHpFXUpDown = true;

        int x = (int)Mathf.Round((fX - CStageManger.Instance.startBlockMakeXY.x) / CGameManager.Instance.BlockMoveSize);
        int nOffset = 1;
        // A column effect on the left column hits x-1, and one on any other column hits x+1.
        // Either way the four cells beside one side are struck, giving fragments 0, 2, 4, 6 or 1,
        // 3, 5, 7.
        if (m_nX == x)
        {
            nOffset = -1;
        }

        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, x + 1 * nOffset, m_nY);
        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, x + 1 * nOffset, m_nY + 1);
        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, x + 1 * nOffset, m_nY + 2);
        DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, x + 1 * nOffset, m_nY + 3);


        // The lock ignores repeat column hits for one second.
        yield return new WaitForSeconds(1f);
        bLockCorDownHpFXUpDown = false;
    }
}
