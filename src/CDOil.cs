/*
 * A grid piece that finds its cell from its world position, registers with the slot manager and
 * turns its offset child to match its neighbors. Start sets the slot type and calls SetXY, which
 * converts the position to a column and row and reports the change to CSlotManager. CorSetImg
 * builds a four-bit neighbor mask from the manager's m_nDOils grid and applies the rotation that
 * CDOilController stores for that mask. SetLastY marks whether the piece sits on the bottom row,
 * and StartDestroy removes the piece when m_scrSlot.IsObjectExistsExclusionDOil returns false.
 */
using UnityEngine;
using System.Collections;

public class CDOil : CSlotBase
{
    /// <summary>
    /// 각도 조정 오브젝트
    /// </summary>
    public Transform m_traOffset;

    public SkeletonAnimation m_skaDoil;
    public int nPassCount;
    public bool bLastY = false;
    public BoxCollider2D m_box2DThis;

    /// <summary>
    /// 카메라방향으로 방향이 들어젠다
    /// </summary>
    public enum emDoilChildrenOrder
    {
        emDoilChildrenOrderNone = 0,
        emDoilChildrenOrderBear,
        emDoilChildrenOrderIceBg3,
        emDoilChildrenOrderBlock,
        emDoilChildrenOrderBlockC,
        emDoilChildrenOrderIceLayer1,
        emDoilChildrenOrderWoodLayer1,
        emDoilChildrenOrderIceLayer2,
        emDoilChildrenOrderWoodLayer2,
        emDoilChildrenOrderScrectLayer2,
    }


    public int m_nSelectBit;
    static string[] strAniName = { "1", "3", "4", "2_1", "2_2" };

    /// <summary>
    /// Overridden with an empty body, so calling it on this piece does nothing.
    /// </summary>
    public override void StopAllCoroutinesThis() { }

    public override void SetXY()
    {
        if (myTrans == null)
            myTrans = transform;

        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;

        // Column and row are offsets from the stage's start position in block units, rounded to
        // the nearest cell, and rows count downward, hence the minus sign. For example, with start
        // (0, 0), size 0.5 and position (1.0, -1.5), the result is column 2, row 3.
        int nX = Mathf.RoundToInt((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
        int nY = Mathf.RoundToInt((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);

        // The previous cell is saved before the new one overwrites it.
        m_beforeX = m_nX;
        m_beforeY = m_nY;
        m_nX = nX;
        m_nY = nY;

        if (m_box2DThis == null)
            m_box2DThis = GetComponent<BoxCollider2D>(); ;

        // Rows above the grid top are negative, and those pieces get their collider disabled.
        if (m_nY < 0)
            m_box2DThis.enabled = false;
        else
            m_box2DThis.enabled = true;
        // This call comes after the cell is updated, so the manager receives the new coordinates.
        SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase(this);
    }

    void Start()
    {
        m_emSlotType = emSlotType.emSlotTypeCDOil;

        myTrans = transform;
        m_box2DThis = GetComponent<BoxCollider2D>();
        SetXY();
    }

    public void SetImg()
    {
        StartCoroutine(CorSetImg());
    }

    IEnumerator CorSetImg()
    {
        //체크 순서를 위쪽을 1로 시계 방향의 각 4비트로 
        int nBit = 0;
        // Row m_nY - 1 is the cell above because rows grow downward. A neighbor above adds 8, left
        // adds 4, right adds 2 and below adds 1, and only in-range cells marked 1 count.
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY - 1) && SingletonNotCreate<CSlotManager>.Instance.m_nDOils[m_nX, m_nY - 1] == 1)
            nBit = 8;
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY) && SingletonNotCreate<CSlotManager>.Instance.m_nDOils[m_nX - 1, m_nY] == 1)
            nBit = nBit | 4;
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY) && SingletonNotCreate<CSlotManager>.Instance.m_nDOils[m_nX + 1, m_nY] == 1)
            nBit = nBit | 2;
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY + 1) && SingletonNotCreate<CSlotManager>.Instance.m_nDOils[m_nX, m_nY + 1] == 1)
            nBit = nBit | 1;

        m_nSelectBit = nBit;

        // When all four neighbors are present (mask 15), the rotation is left as it was.
        if (nBit >= 15)
        {
        }
        else
        {
            CDOilController.StDoilViewData? data = null;
            // A null result, which comes from a mask outside the controller's table, also leaves
            // the rotation unchanged.
            data = SingletonNotCreate<CGameManager>.Instance.m_scrDOilController.GetDOilViewData(nBit);
            if (data != null)
            {
                CDOilController.StDoilViewData tmp = data.Value;

                float fAngleX = 0;
                float fAngleY = 0;
                float fAngleZ = 0;

                // m_nXYZ picks the axis: 0 is X, 1 is Y and 2 is Z. Any other value applies
                // nothing, and m_nAniNum is not used here. For example, neighbors above and to the
                // right give mask 10, which the table maps to 90 degrees about Z.
                if (tmp.m_nXYZ == 0)
                {
                    fAngleX = tmp.m_fAngle;
                    m_traOffset.localRotation = Quaternion.AngleAxis(fAngleX, Vector3.right);
                }
                else if (tmp.m_nXYZ == 1)
                {
                    fAngleY = tmp.m_fAngle;
                    m_traOffset.localRotation = Quaternion.AngleAxis(fAngleY, Vector3.up);
                }
                else if (tmp.m_nXYZ == 2)
                {
                    fAngleZ = tmp.m_fAngle;
                    m_traOffset.localRotation = Quaternion.AngleAxis(fAngleZ, Vector3.forward);
                }
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Returns true only when the piece was removed, which lets CDOilController.DestroyAloneDoil
    /// adjust its loop index.
    /// </summary>
    public bool StartDestroy()
    {
        bool bSuccess = false;

        if (!m_scrSlot.IsObjectExistsExclusionDOil())
        {
            SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);
            Destroy(gameObject);
            bSuccess = true;
        }

        return bSuccess;
    }

    public void SetLastY()
    {
        int nBaseY = MyGameInfo.mcd_playInfo.m_nBaseY;
        // In scroll and two-tab modes, the floor row comes from the sheave controller instead of
        // the play info.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emGameMode.scrollMap || MyGameInfo.mcd_playInfo.m_nNewStageType == (int)emGameMode.twoTabMap)
        {
            //얘는 바닥
            nBaseY = SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y;
        }
        // && binds tighter than ||, so the piece is last when the row below is either base row,
        // when the cell below is in range and has no m_scrBgLayer1, or when its own cell is
        // outside the slots.
        if (m_nY + 1 == MyGameInfo.mcd_playInfo.m_nBaseY || m_nY + 1 == nBaseY || !SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY + 1) && SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY + 1].m_scrBgLayer1 == null || SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY))
        {
            bLastY = true;
        }
        else
        {
            bLastY = false;
        }
    }

    private void SetBox2DPass(bool bPass)
    {
        if (bPass)
        {
            this.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayIce);
        }
        else
        {
            this.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayChoco);
        }
        
    }
}
