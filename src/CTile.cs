/*
 * Draws the border decoration around a board tile. On Start the tile registers its grid position
 * with CSlotManager and takes its base sprite from CImgManager. SetImgTileTogether then reads
 * CSlotManager.m_nTiles around (m_nX, m_nY), where 0 counts as empty, and picks edge and corner
 * sprites. For each open side it calls CheckTileRound on the neighbouring cell, which turns that
 * cell's filled neighbours into a sprite index and, in some cases, spawns extra corner pieces.
 * When a CTileTop is passed in, the top edge and the two upper corners are written into that
 * object's renderers instead of this tile's, and renderers left without a sprite are switched off
 * at the end.
 */
using UnityEngine;

public class CTile : CSlotBase
{
	//비트이동 값
	private int[,] nbitValues = new int[4,4]{
		{2, 1, -1, 4},
		{4, 2, 1, -1},
		{-1, 4, 2, 1},
		{1, -1, 4, 2}
	};
	//비트이동 중 안전하게 중앙값 붙는 값들
	private int[] nbitCchekcValues = new int[] { 0, 1, 4 };
	public int m_nSelectBit;//어느 비트값이 선택되었는지
	public SpriteRenderer[] m_srTileCross;//십자형 애니메이션 처리
	public SpriteRenderer[] m_srTileUpDownRightLeft;//상하좌우 애니메이션 처리
	public int nIndex;//타일 이미지 인덱스
	public SpriteRenderer m_srThis;//타일 본인 이미지

    /// <summary>
    /// Extends the base step by handing this tile to CSlotManager.ChageDataSlotBase once the base
    /// SetXY has run.
    /// </summary>
    public override void SetXY()
    {
        base.SetXY();

        SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase(this);
	}
	/// <summary>
	/// The slot type and myTrans are assigned before SetXY runs. The base sprite is entry nIndex of
	/// CImgManager.sprTiles.
	/// </summary>
	private void Start()
	{
		m_emSlotType = emSlotType.emSlotTypeCTile;

		myTrans = transform;
		SetXY();

		m_srThis.sprite = SingletonNotCreate<CImgManager>.Instance.sprTiles[nIndex];
	}

	/// <summary>
	/// Both arrays are walked with the same index, so m_srTileUpDownRightLeft must have at least as
	/// many entries as m_srTileCross.
	/// </summary>
	private void SetSpriteRenderInit()
	{
		for (int i = 0; i < m_srTileCross.Length; i++)
		{
			m_srTileCross[i].sprite = null;
			m_srTileUpDownRightLeft[i].sprite = null;
		}
	}

	/// <summary>
	/// A renderer is active exactly when it holds a sprite. It uses the same shared index as
	/// SetSpriteRenderInit.
	/// </summary>
	private void SetSpriteRenderNullOff()
	{
		for (int i = 0; i < m_srTileCross.Length; i++)
		{
			if (m_srTileCross[i].sprite == null) m_srTileCross[i].gameObject.SetActive(false);
			else m_srTileCross[i].gameObject.SetActive(true);

			if (m_srTileUpDownRightLeft[i].sprite == null) m_srTileUpDownRightLeft[i].gameObject.SetActive(false);
			else m_srTileUpDownRightLeft[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// This tile's own sprites are cleared only when no tile top is given. With a tile top, this
	/// tile's sprites are left as they are, and the upper pieces go to the tile top.
	/// </summary>
	public void SetImgTileTogetherInit(bool bCallTileTop = false, CTileTop scrTileTop = null)
	{
		if (scrTileTop == null) SetSpriteRenderInit();
		SetImgTileTogether(bCallTileTop, scrTileTop);
	}
	public void SetImgTileTogether(bool bCallTileTop = false, CTileTop scrTileTop = null)
	{
		// bOut marks that the neighbour on the current side is open and should get an edge piece.
		// It is reset before each side.
		bool bOut = false;

		//오른쪽
		if(!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY))
		{
			// With the right neighbour empty, an edge goes there only if the cell beyond it is
			// also empty or off the board, so a one-cell gap before another tile gets none. A
			// right neighbour off the board always counts as open.
			if(SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY] == 0)
			{
				//제일 오른쪽 칸이므로 그 오른쪽 칸을 한칸 띄워야함
				if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 2, m_nY) ||
				SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 2, m_nY] == 0) bOut = true;
			}
            else bOut = false;
		}
		else bOut = true;

		// The right, down and left edges exist only on this tile's own renderers, so they are
		// skipped when a tile top is passed.
		if(bOut && scrTileTop == null) CheckTileRound(m_nX + 1, m_nY, emSearchVec.emSearchVec_Right);

		bOut = false;
		//하단
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY + 1))
        {
            // Besides the cell two below, both cells diagonally below this tile must be empty or
            // off the board before the lower edge is drawn.
            if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 1] == 0)
            {
                //제일 아래쪽 칸이므로 그 아래 칸을 한칸 띄워야함
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY + 2) ||
                SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 2] == 0)
                {
					//빈칸이 아니고 우 대각선도 뭔가 깔려있으면 끝내줘야함!! 조심!!
					if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY + 1) || 
					SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY + 1] == 0)
					{
						if(SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY+1) || 
						SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY+1] == 0) bOut = true;
					}
				}
			}
            else bOut = false;
		}
		else bOut = true;

		if(bOut && scrTileTop == null) CheckTileRound(m_nX, m_nY + 1, emSearchVec.emSearchVec_Down);

		bOut = false;
		//왼쪽
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY))
		{
			// The left edge is drawn whenever the left neighbour is empty or off the board,
			// without looking further.
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY] == 0) bOut = true;
			else bOut = false;
		}
		else bOut = true;

		if(bOut && scrTileTop == null) CheckTileRound(m_nX - 1, m_nY, emSearchVec.emSearchVec_Left);

		bOut = false;
		//상단
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY - 1))
		{
			// The upper edge needs both upper diagonals open, but unlike the right and lower edges
			// it ignores the cell two steps away.
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY - 1] == 0)
			{
				//제일 위쪽 칸이므로 그 위 칸을 한칸 띄워야함
				if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY - 1) ||
				SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY - 1] == 0)
				{
					if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY - 1) ||
					SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY - 1] == 0) bOut = true;
				}
			}
			else bOut = false;
		}
		else bOut = true;

		// This is the only search that receives the tile top, so CheckTileRound can write the top
		// edge into it.
		if (bOut) CheckTileRound(m_nX, m_nY - 1, emSearchVec.emSearchVec_Up, bCallTileTop, scrTileTop);

		//타일 십자 애니

		bOut = false;
		// For each corner, bChkLeft and bChkUp hold whether the horizontal and vertical neighbours
		// sharing that corner are open. The same two names are reused for all four corners.
		bool bChkLeft = false;
		bool bChkUp = false;
		// 왼쪽 위
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY - 1))
		{
			// If the diagonal cell holds a tile, both flags stay false and no corner piece is
			// drawn there.
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY - 1] == 0)
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY] == 0) bChkLeft = true;
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY - 1] == 0) bChkUp = true;
			}
		}
		else
		{
			// With the diagonal off the board, each side neighbour counts as open when it is empty
			// or also off the board.
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY] == 0) bChkLeft = true;
			}
			else bChkLeft = true;

			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY - 1))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY - 1] == 0) bChkUp = true;
			}
			else bChkUp = true;
		}

		// The upper-left corner uses m_sprTileCs[2]. It goes into cross slot 0 on the tile, or
		// into m_sprUpLeft on a tile top.
		if (bChkLeft && bChkUp)
		{
			if(scrTileTop != null) scrTileTop.m_sprUpLeft.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[2];
			else m_srTileCross[0].sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[2];
		}

		bChkLeft = false;
		bChkUp = false;
		// 오른쪽 위
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY - 1))
		{
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY - 1] == 0)
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY] == 0) bChkLeft = true;
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY - 1] == 0) bChkUp = true;
			}
		}
		else
		{
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY] == 0) bChkLeft = true;
			}
			else bChkLeft = true;

			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY - 1))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY - 1] == 0) bChkUp = true;
			}
			else bChkUp = true;
		}

		// The upper-right corner uses m_sprTileCs[3]. It goes into cross slot 1, or into the tile
		// top's m_sprUpRight.
		if (bChkLeft && bChkUp)
		{
			if (scrTileTop != null) scrTileTop.m_sprUpRight.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[3];
			else m_srTileCross[1].sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[3];
		}

		bChkLeft = false;
		bChkUp = false;
		// 오른쪽 아래
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY + 1))
		{
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY + 1] == 0)
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY] == 0) bChkLeft = true;
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 1] == 0) bChkUp = true;
			}
		}
		else
		{
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX + 1, m_nY))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, m_nY] == 0) bChkLeft = true;
			}
			else bChkLeft = true;

			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY + 1))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 1] == 0) bChkUp = true;
			}
			else bChkUp = true;
		}

        // The lower corners, m_sprTileCs[0] in slot 2 here and m_sprTileCs[1] in slot 3 below,
        // exist only on the tile itself, so both are skipped for a tile top.
        if (bChkLeft && bChkUp && scrTileTop == null) m_srTileCross[2].sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[0];

		bChkLeft = false;
		bChkUp = false;
		// 왼쪽 아래
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY + 1))
		{
			if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY + 1] == 0)
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY] == 0) bChkLeft = true;
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 1] == 0) bChkUp = true;
			}
		}
		else
		{
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX - 1, m_nY))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, m_nY] == 0) bChkLeft = true;
			}
			else bChkLeft = true;

			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(m_nX, m_nY + 1))
			{
				if (SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX, m_nY + 1] == 0) bChkUp = true;
			}
			else bChkUp = true;
		}

		if (bChkLeft && bChkUp && scrTileTop == null) m_srTileCross[3].sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[1];

		//사진 파일 안쓰는 것 끄기
		SetSpriteRenderNullOff();
	}

    /// <summary>
    /// Acts only on a tile whose m_nY equals the stage helper's m_nOffsetTile, e.g. offset 2 and
    /// m_nY 2. It sets the base sprite's world position, not its local position.
    /// </summary>
    public void SetCTileTop()//y 값 제거 될 경우 불러질 함수
    {
		if(m_nY - SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nOffsetTile == 0)// 위쪽 타일부터 들어갈 경우.
        {
			m_srThis.transform.position = Vector3.zero;//내 자리를 0,0,의 위치로 이동시켜 타일 탑 과 위치 겹치도록 설정.//왼쪽 아래 기준으로..
		}
    }

	private void CheckTileRound(int x, int y, emSearchVec emDir, bool bCallTileTop = false, CTileTop scrTileTop = null)
	{
		// For each neighbour of (x,y) equal to 1, nBit adds the weight from row (int)emDir of
		// nbitValues, with columns ordered right, down, left, up; a -1 weight skips that column.
		// Each row's other weights are 1, 2 and 4, so every mix of filled neighbours gives its own
		// sum from 0 to 7. For example, in row 0 a filled right and up neighbour give 2 + 4 = 6.
		// (int)emDir must be 0 to 3.
		int nBit = 0;
		//우
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x + 1, y))
			if (nbitValues[(int)emDir, 0] != -1 && SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x + 1, y] == 1) nBit += nbitValues[(int)emDir, 0];
		//하
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y + 1))
			if (nbitValues[(int)emDir, 1] != -1 && SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y + 1] == 1) nBit += nbitValues[(int)emDir, 1];
		//좌
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x - 1, y))
			if (nbitValues[(int)emDir, 2] != -1 && SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x - 1, y] == 1) nBit += nbitValues[(int)emDir, 2];
		//상
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y - 1))
			if (nbitValues[(int)emDir, 3] != -1 && SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y - 1] == 1) nBit += nbitValues[(int)emDir, 3];


		// With a tile top, only the upward search writes, into its m_sprUp. Without one, the
		// sprite goes into the edge renderer at index (int)emDir.
		if(scrTileTop != null && emDir == emSearchVec.emSearchVec_Up) scrTileTop.m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[nBit];
		else if(scrTileTop == null) m_srTileUpDownRightLeft[(int)emDir].sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[nBit];

		// Only the sums listed in nbitCchekcValues reach the diagonal checks; a sum of 6, for
		// example, stops here.
		if (!IsCcheckOk(nBit)) return;

		// A diagonal of (x,y) holding 1 gets a corner piece when both cells between it and (x,y)
		// are empty or off the board. Pieces are created only when a tile top was passed, with
		// indexes 0 to 3 for upper-left, upper-right, lower-right and lower-left.
		bool bChkOne = false;
		bool bChkTwo = false;
		//카테고리별로 나뉨(가운데 아프게 한쪽에서 왼쪽위 오른쪽 위 왼쪽아래 또는 아래쪽 그리고 왼 / 오 / 위 / 아래 값 비교)
		//좌상
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x - 1, y - 1) &&
		SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x - 1, y - 1] == 1)
		{
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x - 1, y) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x - 1, y] == 0) bChkOne = true;
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y - 1) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y - 1] == 0) bChkTwo = true;
		}

		if (bChkOne && bChkTwo && scrTileTop != null) MakeCTmp0Base(emDir, 0);
		//우상
		bChkOne = false;
		bChkTwo = false;
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x + 1, y - 1) &&
		SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x + 1, y - 1] == 1)
		{
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x + 1, y) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x + 1, y] == 0) bChkOne = true;
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y - 1) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y - 1] == 0) bChkTwo = true;
		}

		if (bChkOne && bChkTwo && scrTileTop != null) MakeCTmp0Base(emDir, 1);
		//우하
		bChkOne = false;
		bChkTwo = false;
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x + 1, y + 1) &&
		SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x + 1, y + 1] == 1)
		{
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x + 1, y) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x + 1, y] == 0) bChkOne = true;
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y + 1) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y + 1] == 0) bChkTwo = true;
		}

		if (bChkOne && bChkTwo && scrTileTop != null) MakeCTmp0Base(emDir, 2);
		//좌하
		bChkOne = false;
		bChkTwo = false;
		if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x - 1, y + 1) &&
		SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x - 1, y + 1] == 1)
		{
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x - 1, y) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x - 1, y] == 0) bChkOne = true;
			if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeShaveY(x, y + 1) ||
			SingletonNotCreate<CSlotManager>.Instance.m_nTiles[x, y + 1] == 0) bChkTwo = true;
		}

		if (bChkOne && bChkTwo && scrTileTop != null) MakeCTmp0Base(emDir, 3);
	}

	private bool IsCcheckOk(int nBit)
	{
		for (int i = 0; i < nbitCchekcValues.Length; i++)
		{
			if (nBit == nbitCchekcValues[i]) return true;
		}
		return false;
	}

	/// <summary>
	/// Each call creates a new child from the m_traTileTempC prefab with sprite m_sprTileCs[Index].
	/// Nothing here removes earlier children.
	/// </summary>
	private void MakeCTmp0Base(emSearchVec emDir, int Index)
    {
		Transform objTmp = GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.m_traTileTempC);
		objTmp.GetComponent<SpriteRenderer>().sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[Index];
		objTmp.parent = transform;

		// Assigning parent keeps the world position, so this localPosition, 0.72 units toward
		// emDir, is what places the piece. Any other emDir keeps the position set when it was
		// parented.
		switch (emDir)
		{
			case emSearchVec.emSearchVec_Right:
				objTmp.localPosition = new Vector3(
					0.72f,
					0,
					0
					);
				break;
			case emSearchVec.emSearchVec_Down:
				objTmp.localPosition = new Vector3(
					0,
					-0.72f,
					0
					);
				break;
			case emSearchVec.emSearchVec_Left:
				objTmp.localPosition = new Vector3(
					-0.72f,
					0,
					0
					);
				break;
			case emSearchVec.emSearchVec_Up:
				objTmp.localPosition = new Vector3(
					0,
					0.72f,
					0
					);
				break;
		}
    }
}
