/*
 * Holds a table that turns a four-bit neighbor mask into a rotation for oil pieces, and runs batch
 * passes over the CDOil pieces in the slot manager's list. Awake fills the sixteen entries, and
 * CDOil.CorSetImg reads one of them through GetDOilViewData. SCanDOilData rebuilds the manager's
 * m_nDOils occupancy grid that those masks are read from. DestroyAloneDoil and SetLastY forward to
 * each piece in turn.
 */
using UnityEngine;
using System.Collections;

public class CDOilController : MonoBehaviour
{
    /// <summary>
    /// 각도 조정 오브젝트 정보
    /// </summary>
    public struct StDoilViewData
    {
        public int m_nAniNum;//몇번 애니

        /// <summary>
        /// The rotation axis as CDOil applies it: 0 is X, 1 is Y and 2 is Z.
        /// </summary>
        public int m_nXYZ;
        public float m_fAngle;

        public StDoilViewData(int nAniNum, int nXYZ, float fAngle)
        { m_nAniNum = nAniNum; m_nXYZ = nXYZ; m_fAngle = fAngle; }
    }

    private StDoilViewData[] _stDoilViewDatas;

    void Awake()
    {
        // Entry n serves neighbor mask n, where above is 8, left is 4, right is 2 and below is 1.
        // CDOil never looks up entry 15.
        _stDoilViewDatas = new StDoilViewData[16];
        _stDoilViewDatas[0] = new StDoilViewData(2, 2, 0);   //0  -
                _stDoilViewDatas[1] = new StDoilViewData(1, 2, -90f); //1   떺   "|<" +-
                _stDoilViewDatas[2] = new StDoilViewData(1, 2, 0f);   //2   땅   ">|"
                 _stDoilViewDatas[3] = new StDoilViewData(4, 2, 0);    //3
                 _stDoilViewDatas[4] = new StDoilViewData(1, 1, 180f); //4  떼 ".|" -180      -180
                 _stDoilViewDatas[5] = new StDoilViewData(4, 2, -90f);  //5  떸  "|" -90        -90
                 _stDoilViewDatas[6] = new StDoilViewData(3, 2, 0);    //6   땂
                 _stDoilViewDatas[7] = new StDoilViewData(0, 2, 0);    //7     "|'" // -90
                 // For example, mask 8, a neighbor only above, uses animation 1 turned 90 degrees
                 // about Z.
                 _stDoilViewDatas[8] = new StDoilViewData(1, 2, 90f);   //8   떪  "|" 0     //90
                  _stDoilViewDatas[9] = new StDoilViewData(3, 2, 90f);  //9  떻
                 _stDoilViewDatas[10] = new StDoilViewData(4, 2, 90f); //10 떼  ".|" -180  ->-60
                 _stDoilViewDatas[11] = new StDoilViewData(0, 2,90f);  //11  땃  // ->0
                 _stDoilViewDatas[12] = new StDoilViewData(4, 2, -180f); //12  떸  "|" -90/
                 _stDoilViewDatas[13] = new StDoilViewData(0, 2, -90f); //13 떽  "." ->60
                 _stDoilViewDatas[14] = new StDoilViewData(0, 2, 180f); //14 뗀  " 입   " "|'연결 왼쪽 위"|" 왼쪽 아래
                 _stDoilViewDatas[15] = new StDoilViewData(0, 0, 0); //15  - 
    }

    /// <summary>
    /// stDoilViewData를 num번째로 가져온다
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public StDoilViewData? GetDOilViewData(int nIndex)
    {
        StDoilViewData? tmp = null;

        // Indexes outside the table give null instead of throwing, so callers must check for it.
        if (!CRule.OutOfRange(nIndex, _stDoilViewDatas))
            tmp = _stDoilViewDatas[nIndex];

        return tmp;
    }


    public void SetLastY()
    {
        foreach (CDOil doil in SingletonNotCreate<CSlotManager>.Instance.m_listCDOil)
        {
            doil.SetLastY();
        }
    }

    public void DestroyAloneDoil()
    {
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count; ++i)
        {
            CDOil doil = SingletonNotCreate<CSlotManager>.Instance.m_listCDOil[i];

            // A successful destroy is taken to drop the piece from m_listCDOil, so i steps back to
            // visit the entry that shifted into its place.
            if (doil.StartDestroy())
                --i;
        }
    }


    /// <summary>
    /// 도일 데이터 체크
    /// </summary>
    void SCanDOilData(bool isFirst)
    {
        int a_nYmax = SingletonNotCreate<CSlotManager>.Instance.nY_Max;
        //맨 처음이 아니고. 마지막 비드에 있는 바닥과 현재 바닥이 다를경우. 그리고 현재바닥이 칸갯수보다 클경우
        if (!isFirst && SingletonNotCreate<CSlotManager>.Instance.nBeforeBottomY != SingletonNotCreate<CSlotManager>.Instance.nNowBottomY && SingletonNotCreate<CSlotManager>.Instance.nNowBottomY >= SingletonNotCreate<CSlotManager>.Instance.nY_Max)
        {
            a_nYmax = SingletonNotCreate<CSlotManager>.Instance.nNowBottomY + 1;
            SingletonNotCreate<CSlotManager>.Instance.m_nDOils = new int[SingletonNotCreate<CSlotManager>.Instance.nX_Max, a_nYmax];
        }
        //도일 리셋
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.nX_Max; i++)
        {
            for (int j = 0; j < a_nYmax; j++)
            {
                SingletonNotCreate<CSlotManager>.Instance.m_nDOils[i, j] = 0;
            }
        }

        //도일 설정
        CDOil cDOilTmp = null;
        //도일 배치 해놓는 객체
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count; ++i)
        {
            cDOilTmp = SingletonNotCreate<CSlotManager>.Instance.m_listCDOil[i];

            // Pieces whose cell is out of range are left off the grid.
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(cDOilTmp.m_nX, cDOilTmp.m_nY)) continue;

            SingletonNotCreate<CSlotManager>.Instance.m_nDOils[cDOilTmp.m_nX, cDOilTmp.m_nY] = 1;
        }
    }

    public IEnumerator CorSetDOilAnimation(bool isFirst)
    {
        yield break;
    }
}
