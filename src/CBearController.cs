/*
 * Keeps the width-height table for the seven bear sizes and uses CSlotManager.m_nBesrs, a
 * column-by-row grid of cell codes, to place bears and to decide escapes. SCanBearData clears the
 * grid and marks cells under existing bears with 1. CorSetAILeftBearPos turns free host cells into
 * 3 and existing bear cells into 2, then places new bears on all-3 rectangles from the largest
 * size index down, marking them 2. CorEscapeBearManager runs once per flagged turn: it zeroes
 * cells that hold layer, oil or block slots and lets every bear decide in EscapeBear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CBearController : MonoBehaviour
{
    /// <summary>
    /// Keeps CorEscapeBearManager from overlapping itself; CorStart clears it.
    /// </summary>
    private bool isEscapeBearStart = false;
    /// <summary>
    /// Cleared before the visible-bear count, so a turn with no visible bear still uses it up.
    /// </summary>
    public bool m_bThisTurnEscapeCheck;         //이번턴 도망 쳤는가의 여부(카운트는 월드에 속한것이므로 월드가 초기화 될때 전부 초기화한다) 
    //증발판의 폭이바뀔때도 한번씩 체크한다 
    public Vector2[] m_vecBearInfo; //곰의 Size정보가 들어있다.

    void Start()
    {
        // Index i holds (width in columns, height in rows). Index 0 is 1x1, the odd indexes 1, 3
        // and 5 are tall and the even indexes 2, 4 and 6 are wide. The array stays null until this
        // Start runs.
        m_vecBearInfo = new Vector2[7];
        m_vecBearInfo[0] = new Vector2(1, 1);
        m_vecBearInfo[1] = new Vector2(1, 2);
        m_vecBearInfo[2] = new Vector2(2, 1);
        m_vecBearInfo[3] = new Vector2(2, 4);
        m_vecBearInfo[4] = new Vector2(4, 2);
        m_vecBearInfo[5] = new Vector2(3, 6);
        m_vecBearInfo[6] = new Vector2(6, 3);
    }


    public IEnumerator CorStart()
    {
        isEscapeBearStart = false;

        yield return 0;
    }

    public void SetAILeftBearPos()
    {
        StartCoroutine(CorSetAILeftBearPos());
    }

    public IEnumerator CorSetAILeftBearPos()
    {
        // With 5 bears remaining in the mission and 2 on the board, 3 are left to place; nothing
        // is done at 0 or below.
        int nLeftBearCount = MyGameInfo.mcd_playInfo.m_nBearCount - CSlotManager.Instance.m_listCBear.Count;

        if (nLeftBearCount <= 0)
            yield break;

        SCanBearData();
        int tmpType = 3;

        // Layers, oil, and blocks outside a dimension can host a bear. Their cell becomes 3 when
        // free or 2 when a bear already covers it. Cells with no such slot stay 0 or 1 and never
        // become candidates.
        for (int i = 0; i < CSlotManager.Instance.m_listCSlotBase.Count; i++)
        {
            if (CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCLayer ||
               CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCOil ||
               (CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCBlock && CSlotManager.Instance.m_listCSlotBase[i].bInDimension == false)
               )
            {
                // A cell already set to 2 by an earlier slot at the same position is left as it
                // is.
                if (CSlotManager.Instance.m_nBesrs[CSlotManager.Instance.m_listCSlotBase[i].m_nX, CSlotManager.Instance.m_listCSlotBase[i].m_nY] == 2) //곰이 이미 들어간곳이면
                    continue;

                tmpType = 3;
                if (CSlotManager.Instance.m_nBesrs[CSlotManager.Instance.m_listCSlotBase[i].m_nX, CSlotManager.Instance.m_listCSlotBase[i].m_nY] == 1) //곰이 들어갈수 없는 곳이면
                    tmpType = 2;

                CSlotManager.Instance.m_nBesrs[CSlotManager.Instance.m_listCSlotBase[i].m_nX, CSlotManager.Instance.m_listCSlotBase[i].m_nY] = tmpType;
            }
        }

        int nBearInfo = 6;
        bool bBearSet = true;
        int nBeforeLeftBearCount = 0; //before의 곰의 수
        // Uses the same row rule as SCanBearData, so the scan stays within the grid's height.
        int nYY = CSlotManager.Instance.nY_Max; // 줄어든만큼 줄이지 않고 그냥 돌아준다
        if(CSlotManager.Instance.nBeforeBottomY != CSlotManager.Instance.nNowBottomY && CSlotManager.Instance.nNowBottomY >= CSlotManager.Instance.nY_Max)
        {
            nYY = CSlotManager.Instance.nNowBottomY + 1;
        }

        List<stSetBearInfo> listSetBearInfo = new List<stSetBearInfo>();//넣을수 있는곳의 조건을 모두 만족시킨 (곰을 놓을 수 있는 곳을 우선적으로 넣는다)
        //몇 X몇 배열인가는 값을 따로 보관한다.

        while (nLeftBearCount > 0)
        {
            nBeforeLeftBearCount = nLeftBearCount;
            // Each pass records every top-left cell whose whole rectangle of size nBearInfo fits
            // inside nX_Max by nYY and reads 3.
            for (int i = 0; i < nYY; i++)
            {
                for (int j = 0; j < CSlotManager.Instance.nX_Max; j++)
                {
                    if(CSlotManager.Instance.m_nBesrs[j, i] == 3) //곰의 최초 배치 을 할수 있는 경우 // 증발판인 것만 곰을 세우도록 한다.
                    {
                        bBearSet = true;
                        for (int k = 0; k < m_vecBearInfo[nBearInfo].y; k++)
                        {
                            for (int l = 0; l < m_vecBearInfo[nBearInfo].x; l++)
                            {
                                int nX = j + l;
                                int nY = i + k;
                                if (nX >= CSlotManager.Instance.nX_Max || nY >= nYY || CSlotManager.Instance.m_nBesrs[nX, nY] != 3)
                                {
                                    bBearSet = false;
                                    break;
                                }
                            }
                            if (!bBearSet)
                                break;
                        }

                        if (bBearSet)
                        {
                            stSetBearInfo stSetBearInfoData;
                            stSetBearInfoData.x = j;
                            stSetBearInfoData.y = i;
                            stSetBearInfoData.nBearInfo = nBearInfo;

                            listSetBearInfo.Add(stSetBearInfoData);
                        }
                    }
                }
            }

            bool bDecreaseBearInfo = true;
            // Bears are placed only on the passes for indexes 5, 3, 1 and 0. Candidates found on
            // passes 6, 4 and 2 are neither placed nor cleared, so they compete at random with
            // those of the next tall size; a 6x3 spot found on pass 6 may be picked on pass 5.
            if (nBearInfo == 5 || nBearInfo == 3 || nBearInfo == 1 || nBearInfo == 0)
            {
                if (listSetBearInfo.Count > 0)
                {
                    while (listSetBearInfo.Count > 0 && nLeftBearCount > 0)
                    {
                        //설치할수 있는 곳 우선적으로 설치한다 
                        int nSelect = UnityEngine.Random.Range(0, listSetBearInfo.Count); //listSetBearInfo에 들어있는 곰을 놓을 수 있는 곳중 하나를 선택해야 한다

                        // Drawing marks the chosen rectangle 2, which can invalidate overlapping
                        // candidates. The loop below drops entries whose cells are no longer all
                        // 3, stepping i back after each removal so that no entry is skipped.
                        DrawBear(listSetBearInfo[nSelect].x, listSetBearInfo[nSelect].y, listSetBearInfo[nSelect].nBearInfo);
                        nLeftBearCount--;
                        listSetBearInfo.Remove(listSetBearInfo[nSelect]);

                        //갱신된 값들을 체크해서 안맞는 조건은 지워준다
                        for (int i = 0; i < listSetBearInfo.Count; i++)
                        {
                            if (!SetDataBearOk(listSetBearInfo[i].x, listSetBearInfo[i].y, listSetBearInfo[i].nBearInfo))
                            {//곰을 놓을 수 있는 것중 곰이 올라갈 수 없는 블럭구간에 해당하는 조건은 삭제해준다.
                                listSetBearInfo.Remove(listSetBearInfo[i]);
                                i--;
                            }
                        }
                    }
                
                    if (nLeftBearCount > 0 && nBeforeLeftBearCount == nLeftBearCount && nBearInfo != 6 && nBearInfo != 5) //곰이 배치되지 않았다!! 두마리 이상의 곰이 남아있는 경우는 자리가 몇칸 비는지의 여부를 알지 못하기 때문에 
                    {
                        var list = CSlotManager.Instance.m_listCBear.Where((CBear data) => {
                            bool nTmp = true;
                            return data.bAutoMake == nTmp;
                        });

                        if (list.Count() > 0)
                        {
                            foreach (CBear tmp in list)
                            {
                                RemoveDataBear(tmp.m_nX, tmp.m_nY, (int)tmp.m_emBearType);


                                CSlotManager.Instance.RemoveDataSlotBase(tmp);
                                Destroy(tmp.gameObject);
                                nLeftBearCount++;
                                break;
                            }
                        }
                        else
                        {

                            nBearInfo--;
                        }
                    }
                    else
                    {
                        // After placing, the pass moves to the next smaller index.
                        // bDecreaseBearInfo is cleared so the index drops only once.
                        nBearInfo--;
                    }
                   
                    listSetBearInfo.Clear();
                    bDecreaseBearInfo = false;
                }
            }

            // Passes with no placement also step down. After the 1x1 pass the index is -1 and the
            // loop ends, even if bears remain unplaced.
            if (bDecreaseBearInfo)
                nBearInfo--;
            if (nBearInfo < 0)
                break;

            yield return new WaitForEndOfFrame();
        }

        yield return 0;
    }



    /// <summary>
    /// Columns advance right and rows advance down by moveSize from startBlockMakeXY. With origin
    /// (-3, 4), moveSize 0.7 and cell (2, 1), the bear lands at (-1.6, 3.3). The bear is then
    /// marked auto-made, registered, and its cells set to 2.
    /// </summary>
    private void DrawBear(int startX, int startY, int nBearInfo)///<x블럭 시작 위치, y블럭 시작위치, 곰의 타입>
    {
        Transform tran_bear = Instantiate(CPreFabManager.Instance.preBear);

        if (tran_bear != null)
        {
            float nY = CStageManger.Instance.startBlockMakeXY.y - startY * Singleton<MyGameInfo>.Instance.moveSize;
            float nX = CStageManger.Instance.startBlockMakeXY.x + startX * Singleton<MyGameInfo>.Instance.moveSize;
            tran_bear.position = new Vector3(nX, nY, 0);
            tran_bear.parent = CGameManager.Instance.traLayerPlay;

            CBear objBear = tran_bear.GetComponent<CBear>();
            objBear.m_emBearType = (emBearType)nBearInfo;
            objBear.bAutoMake = true;

            objBear.SetXY();
            CSlotManager.Instance.AddSlotBaseDataInBearController(objBear);

            //------------배열에다 값을 넣는다
            SetDataBear(startX, startY, nBearInfo);
        }
    }

    /// <summary>
    /// Writes 2 without bounds checks; the rectangles passed here were already checked to fit when
    /// they were collected.
    /// </summary>
    private void SetDataBear(int startX, int startY, int nBearInfo)
    {
        for (int i = 0; i < m_vecBearInfo[nBearInfo].y; i++)
        {
            for (int j = 0; j < m_vecBearInfo[nBearInfo].x; j++)
            {
                int nX = startX + j;
                int nY = startY + i;

                CSlotManager.Instance.m_nBesrs[nX, nY] = 2;
            }
        }
    }

    /// <summary>
    /// True only when every cell of the rectangle still reads 3; the scan stops at the first other
    /// value.
    /// </summary>
    private bool SetDataBearOk(int startX, int startY, int nBearInfo)
    {
        bool bCheck = true;
        for (int i = 0; i < m_vecBearInfo[nBearInfo].y; i++)
        {
            for (int j = 0; j < m_vecBearInfo[nBearInfo].x; j++)
            {
                int nX = startX + j;
                int nY = startY + i;

                if (CSlotManager.Instance.m_nBesrs[nX, nY] != 3)
                {
                    bCheck = false;
                    break;
                }
            }

            if (!bCheck)
                break;
        }

        return bCheck;
    }


    /// <summary>
    /// Resets the rectangle to 3, so it can take a bear again.
    /// </summary>
    private void RemoveDataBear(int startX, int startY, int nBearInfo)
    {
        for (int i = 0; i < m_vecBearInfo[nBearInfo].y; i++)
        {
            for (int j = 0; j < m_vecBearInfo[nBearInfo].x; j++)
            {
                int nX = startX + j;
                int nY = startY + i;

                CSlotManager.Instance.m_nBesrs[nX, nY] = 3;
            }
        }
    }

    /// <summary>
    /// When the bottom has moved and now reaches nY_Max or beyond, the grid is reallocated with
    /// nNowBottomY + 1 rows. Otherwise the existing array is reused and must already hold at least
    /// nX_Max by nY_Max cells.
    /// </summary>
    private void SCanBearData()
    {   //보관이 필요없는 데이터이므로 그때그때 호출해서 c를 생성한다
        int nYY = CSlotManager.Instance.nY_Max; // 줄어든만큼 줄이지 않고 그냥 돌아준다
        if (CSlotManager.Instance.nBeforeBottomY != CSlotManager.Instance.nNowBottomY && CSlotManager.Instance.nNowBottomY >= CSlotManager.Instance.nY_Max)
        {
            nYY = CSlotManager.Instance.nNowBottomY + 1;
            CSlotManager.Instance.m_nBesrs = new int[ CSlotManager.Instance.nX_Max, nYY];
        }

        //ClearData
        for (int i = 0; i < CSlotManager.Instance.nX_Max; i++)
        {
            for (int j = 0; j < nYY; j++)
            {
                CSlotManager.Instance.m_nBesrs[i, j] = 0;
            }
        }

        //---------곰을 놓을수가 없는 부분을 모두계산하여 CBesrs에 넣는다.
        CBear objBler = null;
        // The switch gives the same seven width-height pairs as m_vecBearInfo. Cells that
        // OutOfRangeShaveY rejects are skipped.
        for (int i = 0; i < CSlotManager.Instance.m_listCBear.Count; i++) //들어있는 곰 하나하나 더한다
        {
            objBler = CSlotManager.Instance.m_listCBear[i];//현재 배치되어잇는 곰

            int nBearX = 0;
            int nBearY = 0;
            switch (objBler.m_emBearType)
            {
                case emBearType.emBearType1x1:
                    nBearX = 1;
                    nBearY = 1;
                    break;
                case emBearType.emBearType1x2:
                    nBearX = 1;
                    nBearY = 2;
                    break;
                case emBearType.emBearType2x1:
                    nBearX = 2;
                    nBearY = 1;
                    break;
                case emBearType.emBearType2x4:
                    nBearX = 2;
                    nBearY = 4;
                    break;
                case emBearType.emBearType4x2:
                    nBearX = 4;
                    nBearY = 2;
                    break;
                case emBearType.emBearType3x6:
                    nBearX = 3;
                    nBearY = 6;
                    break;
                case emBearType.emBearType6x3:
                    nBearX = 6;
                    nBearY = 3;
                    break;
            }

            int nX = 0;
            int nY = 0;
            for (int j = 0; j < nBearY; j++)
            {
                for (int k = 0; k < nBearX; k++)
                {
                    nX = objBler.m_nX + k;
                    nY = objBler.m_nY + j;

                    if (CSlotManager.Instance.OutOfRangeShaveY(nX, nY))
                        continue;

                    CSlotManager.Instance.m_nBesrs[nX, nY] = 1;
                }
            }
        }
    }


    public IEnumerator CorEscapeBearManager()
    {
        // Returns early when no bears remain in the mission, the turn's flag is not set, no bear
        // is visible, or a run is already in progress.
        if (MyGameInfo.mcd_playInfo.m_nBearCount <= 0)
            yield break;

        if (!m_bThisTurnEscapeCheck)
            yield break;

        m_bThisTurnEscapeCheck = false;

        int nDisplayBearCount = 0;
        for (int i = 0; i < CSlotManager.Instance.m_listCBear.Count; i++)
        {
            if (CSlotManager.Instance.m_listCBear[i].m_bDisplayBear)
                nDisplayBearCount++;
        }

        if (nDisplayBearCount == 0)
            yield break;

        if (isEscapeBearStart)
            yield break;
        isEscapeBearStart = true;

        SCanBearData();

        // Zeroes cells that hold a layer, oil or any block slot, including blocks in a dimension,
        // which placement excludes. A bear cell still at 1 therefore has none of these slots under
        // it.
        for (int i = 0; i < CSlotManager.Instance.m_listCSlotBase.Count; i++)
        {
            if (CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCLayer ||
               CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCOil ||
               CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCBlock)
            {
                if (CSlotManager.Instance.OutOfRangeShaveY(CSlotManager.Instance.m_listCSlotBase[i].m_nX, CSlotManager.Instance.m_listCSlotBase[i].m_nY))
                    continue;

                CSlotManager.Instance.m_nBesrs[CSlotManager.Instance.m_listCSlotBase[i].m_nX, CSlotManager.Instance.m_listCSlotBase[i].m_nY] = 0;
            }
        }

        int nCount = CSlotManager.Instance.m_listCBear.Count;
        // Each EscapeBear runs synchronously only up to its 0.1 s wait. No bear leaves m_listCBear
        // during this loop, so the count taken before it stays valid.
        for (int i = 0; i < nCount; i++) //들어있는 곰 하나하나 체크한다
        {
            CSlotManager.Instance.m_listCBear[i].EscapeBear();
        }
        yield return new WaitForSeconds(0.1f);

        // Stores the bottom row that SCanBearData and CorSetAILeftBearPos compare against on their
        // next run.
        CSlotManager.Instance.nBeforeBottomY = CSlotManager.Instance.nNow2BottomY;

        isEscapeBearStart = false;
    }
    /// <summary>
    /// A candidate placement: its top-left cell and its size index into m_vecBearInfo.
    /// </summary>
    struct stSetBearInfo//곰 조각들을 놓을 수 있는 자리를 우선적으로 계산
    {
        public int x;
        public int y;
        public int nBearInfo;
    }
}
