/*
 * Represents one bear on the board as a slot covering a rectangle of cells, whose width and height
 * come from CBearController.m_vecBearInfo at the index of m_emBearType. Awake caches the score and
 * slot type. Start picks orientation and scale in SetImg, loads the shared Spine bear data into
 * the matching skeleton, then calls SetXY. CBearController fills CSlotManager.m_nBesrs and calls
 * EscapeBear on each bear, which destroys the bear when none of its on-board cells reads 0.
 * Destruction shows the score, counts down the bear mission and unregisters the slot before
 * destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;

public class CBear : CSlotBase
{
    public static string strAniNameStart = "start"; //애니메이션은 따로 없다.
    /// <summary>
    /// Each name array is indexed by m_emBearAniType cast to int and played looping on track 0; _P
    /// is used for nTypeLand 0, _L for 1 and _one for 2.
    /// </summary>
    public static string[] strAniName_P = { "h_idle", "h_help" };  //세로로길면
    public static string[] strAniName_L = { "w_idle", "w_help" };  //가로로길면
    public static string[] strAniName_one = { "i_idle", "i_help" };  //1X1일떄

    public bool m_bDisplayBear; //곰이 보이는지 안보이는지 표시
    /// <summary>
    /// Set in SetImg: 0 for the 1x2, 2x4 and 3x6 types, 1 for 2x1, 4x2 and 6x3, and 2 for 1x1;
    /// value 1 uses m_skBear_L and the others use m_skBear_P.
    /// </summary>
    public int nTypeLand;
    /// <summary>
    /// Set just before a bear that passed the escape check destroys itself.
    /// </summary>
    public bool m_bEscapeBear;

    public SkeletonAnimation m_skBear_P; //세로로길면
    public SkeletonAnimation m_skBear_L; //가로로길면

    public emBearType m_emBearType;               //이녀석이 어떤 Size의 곰인지 데이터를 보관한다.
    public emBearAniType m_emBearAniType;
    /// <summary>
    /// Score shown and added to the score bar on destruction, read once in Awake; a value of 0
    /// skips both.
    /// </summary>
    private int m_nThisBlockScore;
    /// <summary>
    /// DrawBear in CBearController sets this to true for the bears it places.
    /// </summary>
    public bool bAutoMake; //자동으로 생성됬는지 수동생성으로 생성됬는지 기록한다.

    /// <summary>
    /// Rebuilt by each CorEscapeBear with the layer slots whose LayerIndex is 3, or left null when
    /// the stage has no layers.
    /// </summary>
    private List<CSlotBase> tmplist;

    private bool isEscapeBearStart = false;

    public override void StopAllCoroutinesThis()
    {

    }

    /// <summary>
    /// In stage type 2, a bear whose column is at or past m_nBaseX hides both skeletons, while one
    /// inside the width shows only the skeleton its nTypeLand uses; other stage types keep what
    /// SetImg set.
    /// </summary>
    public override void SetXY()
    {
        base.SetXY();

        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            if (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
            {
                m_skBear_P.gameObject.SetActive(false);
                m_skBear_L.gameObject.SetActive(false);
            }
            else
            {
                m_skBear_P.gameObject.SetActive(nTypeLand != 1);
                m_skBear_L.gameObject.SetActive(nTypeLand == 1);
            }
        }

        CheckDisplayBear();
        CSlotManager.Instance.ChageDataSlotBase(this);
    }

    void Awake()
    {
        m_nThisBlockScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoMissionBear;

        myTrans = transform;
        m_emSlotType = emSlotType.emSlotTypeCBear;
    }

    // Use this for initialization
    void Start()
    {
        // SetImg must run first because it sets nTypeLand, which the switch below depends on.
        SetImg();

        m_emBearAniType = emBearAniType.emBearTypeIdle1;
        switch (nTypeLand)
        {
            case 0://세로가 더 길때(4X2)
                // Assigning the shared data asset and then calling Reset rebuilds the skeleton
                // from it, so state is ready before the track is cleared and the idle loop is set.
                m_skBear_P.enabled = true;
                m_skBear_P.skeletonDataAsset = CImgManager.Instance.m_skdAssetDataSpineBear;
                m_skBear_P.Reset();
                m_skBear_P.state.ClearTrack(0);
                m_skBear_P.state.SetAnimation(0, strAniName_P[(int)m_emBearAniType], true);
                break;

            case 1://가로가 더 길때(2X4)
                m_skBear_L.enabled = true;
                m_skBear_L.skeletonDataAsset = CImgManager.Instance.m_skdAssetDataSpineBear;
                m_skBear_L.Reset();
                m_skBear_L.state.ClearTrack(0);
                m_skBear_L.state.SetAnimation(0, strAniName_L[(int)m_emBearAniType], true);
                break;

            // The single-cell bear reuses the portrait skeleton with the one-cell animation names.
            case 2:
                m_skBear_P.enabled = true;
                m_skBear_P.skeletonDataAsset = CImgManager.Instance.m_skdAssetDataSpineBear;
                m_skBear_P.Reset();
                m_skBear_P.state.ClearTrack(0);
                m_skBear_P.state.SetAnimation(0, strAniName_one[(int)m_emBearAniType], true);
                break;
        }

        SetXY();
    }

    private void CheckDisplayBear()
    {   //곰이 보이는지 체크 증발판 위에만 있어야 한다.
        // Bottom row of the bear: top row plus its height from m_vecBearInfo, minus one. A 2x4 bear at
        // m_nY = -3 has bottom row 0 and counts as visible.
        int nY = m_nY + (int)CGameManager.Instance.m_scrBearController.m_vecBearInfo[(int)m_emBearType].y - 1; //곰의 마지막 Y
        // A bear counts as visible when its left column is inside 0..m_nBaseX-1, its bottom row
        // has reached row 0 and its top row is above m_nBaseY. With m_nBaseY 9, a 1x2 bear at m_nY
        // -1 has bottom row 0 and is visible; at m_nY -2 it is not.
        if (m_nX >= 0 && m_nX < MyGameInfo.mcd_playInfo.m_nBaseX && nY >= 0 && m_nY < MyGameInfo.mcd_playInfo.m_nBaseY)
            m_bDisplayBear = true;
        else
            m_bDisplayBear = false;
    }

    void OnDestroy()
    {
        m_skBear_P.skeletonDataAsset = null;
        m_skBear_P = null;

        m_skBear_L.skeletonDataAsset = null;
        m_skBear_L = null;
    }

    void SetImg()
    {
        // The defaults suit the 2x4 type: portrait, scale 1 and the portrait offset. Each case
        // overrides only what differs.
        nTypeLand = 0;
        m_skBear_P.transform.localPosition = new Vector3(0.75f, -1.72f, 0f);
        Vector3 vecSize = Vector3.one;

        // The three small sizes use scale 0.5, 2x4 and 4x2 keep scale 1, and 3x6 and 6x3 use scale
        // 1.5.
        switch (m_emBearType)
        {
            case emBearType.emBearType1x1:
                vecSize = new Vector3(0.5f, 0.5f, 0f);
                m_skBear_P.transform.localPosition = new Vector3(0.82f, -0.82f, 0f);
                nTypeLand = 2;
                break;

            case emBearType.emBearType1x2:
                vecSize = new Vector3(0.5f, 0.5f, 0f);
                break;
            case emBearType.emBearType2x1:
                nTypeLand = 1;
                vecSize = new Vector3(0.5f, 0.5f, 0f);
                break;

            case emBearType.emBearType2x4:
                break;
            case emBearType.emBearType4x2:
                nTypeLand = 1;
                break;

            case emBearType.emBearType3x6:
                vecSize = new Vector3(1.5f, 1.5f, 0f);
                break;
            case emBearType.emBearType6x3:
                nTypeLand = 1;
                vecSize = new Vector3(1.5f, 1.5f, 0f);
                break;
        }

        // Only the skeleton this orientation uses is shown, and Start then configures that same
        // one.
        if (nTypeLand == 1)
        {
            m_skBear_L.gameObject.SetActive(true);
            m_skBear_P.gameObject.SetActive(false);
        }
        else
        {
            m_skBear_P.gameObject.SetActive(true);
            m_skBear_L.gameObject.SetActive(false);
        }

        this.myTrans.localScale = vecSize;
    }

    /// <summary>
    /// Hides both skeletons and restores scale 1.
    /// </summary>
    void Init()
    {
        m_skBear_L.gameObject.SetActive(false);
        m_skBear_P.gameObject.SetActive(false);
        this.myTrans.localScale = Vector3.one;
    }

    public void StartDestory()
    {
        StartCoroutine(CorStartDestory());
    }

    /// <summary>
    /// The score popup and score bar are skipped when there is no UI manager, no score bar or a
    /// zero score. Otherwise the popup is spawned at the bear's center, and the bear waits for the
    /// score bar update before counting itself off the mission.
    /// </summary>
    IEnumerator CorStartDestory()
    {
        //Yield문 이전에 들어줘야 한다. 왜냐면 Yield문을 들어가는 순간 BS의 RemoveDataSlotBase가 실행돼서 래퍼런스가 참조를 꺠기 때문
        if (CUIManager.Instance != null && CUIManager.Instance.curretTranScorBar != null && m_nThisBlockScore != 0)
        {
            GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(getCenterPos()));
            objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, m_nThisBlockScore.ToString(), emBlockColors.emBlockColors_BLUE);

            yield return StartCoroutine(CUIManager.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), m_nThisBlockScore));
        }
    
        if (CGameManager.Instance.IsThisMisson(emMissonType.emMissonType_Bear))
        {
            // Decrements the shared remaining count. The label clamps it, so a count of 0 becomes
            // -1 but shows 0.
            int nTmpMission = --MyGameInfo.mcd_playInfo.m_nBearCount;
            
            if (CUIManager.Instance != null)
            {
                CUIManager.Instance.UpdateLabelMissionInfo(CGameManager.Instance.ThisMissonNum(emMissonType.emMissonType_Bear), "" + (nTmpMission <= 0 ? 0 : nTmpMission), transform.position, emBlockColors.emBlockColors_Empty, m_emBearType, m_emBearAniType + 1);
            }
        }

        CSlotManager.Instance.RemoveDataSlotBase(this);
        Destroy(gameObject);

        yield return 0;
    }

    public void EscapeBear()
    {
        StartCoroutine(CorEscapeBear());
    }

    IEnumerator CorEscapeBear()
    {
        // A bear at or past m_nBaseX never escapes.
        if (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
            yield break;


        int nX = 0;
        int nY = 0;
        // x is the bear's width in columns and y its height in rows.
        Vector2 vecTmp = CGameManager.Instance.m_scrBearController.m_vecBearInfo[(int)m_emBearType];
        nX = (int)vecTmp.x;
        nY = (int)vecTmp.y;

        bool bEscape = true;
        int nYY = 0;

        tmplist = null;
        if (CStageManger.Instance.listCLayer.Count > 0)
        {
            tmplist = CSlotManager.Instance.m_listCSlotBase.Where((CSlotBase slotbase) => {
                if (slotbase.m_emSlotType == emSlotType.emSlotTypeCLayer)
                {
                    CLayer layerTmp = (CLayer)slotbase;
                    if (layerTmp.LayerIndex == 3)
                    {
                        return true;
                    }
                }
                return false;
            }
            ).ToList();
        }


        // Every cell of the bear is checked. Cells in negative rows block the escape only when a
        // layer-3 slot sits at the bear's own top-left cell. Cells on the board block it when
        // m_nBesrs holds 0, which CorEscapeBearManager writes for cells that still hold a layer,
        // oil or block slot.
        for (int i = 0; i < nY; i++)
        {
            for (int j = 0; j < nX; j++)
            {
                int nxx = m_nX + j;
                nYY = m_nY + i;

                // m_nX에서 m_nY를 중심으로 nY만큼의 Y축의 모든 depth 는 false여야만 true가 반환된다.
                if (nYY < 0)
                {//Y값이 음수면 무조건 Depth 

                    if (tmplist != null)
                    {
                        for (int k = 0; k < tmplist.Count; k++)
                        {
                            if (tmplist[k].m_nX == m_nX && tmplist[k].m_nY == m_nY)
                            {
                                bEscape = false; //곰을 중심으로 Depth에 위치한다면 그 곰은 증발하지 않는다
                                break;
                            }
                        }
                    }
                }
                else if (CSlotManager.Instance.m_nBesrs[nxx, nYY] == 0)
                {
                    bEscape = false;
                    break;
                }
            }

            if (!bEscape)
                break;
        }

        yield return new WaitForSeconds(0.1f);

        if (bEscape)
        {
            m_bEscapeBear = true;

            yield return StartCoroutine(CorStartDestory());
        }
    }
    /// <summary>
    /// Tests the half-open rectangle spanning the bear's width and height from (m_nX, m_nY). A 2x4
    /// bear at (3, 1) covers x 3..4 and y 1..4, so (4, 4) is inside and (5, 1) is not.
    /// </summary>
    public bool IsBlockInBear(Vector2 vecXY)
    {
        Vector2 vecCount = CGameManager.Instance.m_scrBearController.m_vecBearInfo[(int)m_emBearType];

        if (m_nX <= vecXY.x && (m_nX + vecCount.x) > vecXY.x &&
            m_nY <= vecXY.y && (m_nY + vecCount.y) > vecXY.y)
        {
            return true;
        }
        return false;
    }
}
