/*
 * Draws the top border above board column m_nX. SetTileTopImg looks in CSlotManager.m_listTile for
 * the row-0 tile of that column; if there is one, that CTile draws the top edge and upper corners
 * into this object's three renderers. Otherwise the sprites are chosen here from the row-0
 * neighbours in m_nTiles, and either way empty renderers are hidden afterwards.
 */
using UnityEngine;

public class CTileTop : MonoBehaviour
{
	public SpriteRenderer m_sprUp;
	public SpriteRenderer m_sprUpLeft;
	public SpriteRenderer m_sprUpRight;

	public int m_nX;
	
	private CTile _scrLookTile = null;
    public void Init()
    {
        SetObjActive(false);
		m_sprUp.sprite = null;
		m_sprUpLeft.sprite = null;
		m_sprUpRight.sprite = null;
		_scrLookTile = null;
    }
	public void SetTileTopImg()
	{
		_scrLookTile = null;

		// Takes the first tile with m_nY 0 in this column.
		for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listTile.Count; i++)
		{
			if (SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nY == 0 && 
			SingletonNotCreate<CSlotManager>.Instance.m_listTile[i].m_nX == m_nX)
			{
				_scrLookTile = SingletonNotCreate<CSlotManager>.Instance.m_listTile[i];
				break;
			}
		}

        if (_scrLookTile == null)
		{
			//아무것도 없다면 칸 만들어줘야함 하지만 벽은 만들면 안됨!! 조심!!
			Init();

			// Columns with 0 in the stage helper's m_nTileTopInfos stay blank after Init.
			if (SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nTileTopInfos[m_nX, 0] == 0) return;

			// Any neighbour equal to 1 gives the top edge m_sprTileRs[0]. If only the left one is
			// filled, the upper-right corner is added; if only the right one is filled, the
			// upper-left corner is added.
			bool bChkLeft = false;
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX - 1, 0) &&
				SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX - 1, 0] == 1) bChkLeft = true;
			bool bChkRight = false;
			if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX + 1, 0) &&
				SingletonNotCreate<CSlotManager>.Instance.m_nTiles[m_nX + 1, 0] == 1) bChkRight = true;

			//좌 우가 다 막혔을 경우
			if (bChkLeft && bChkRight)
			{
				m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[0];
			}
			//오른쪽만 막혔을 경우
			else if (bChkLeft && !bChkRight)
			{
				m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[0];
				m_sprUpRight.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[3];//우상단
			}
			//왼쪽만 막혔을 경우
			else if (!bChkLeft && bChkRight)
			{
				m_sprUp.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileRs[0];
				m_sprUpLeft.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprTileCs[2];//좌상단
			}
			//아무것도 막혀있지 않을 경우
			else { }

			//사진 파일 안쓰는 것 끄기
			SetNoImgSpriteDisable();
		}
		else//타일 탑에 있는 Position에 타일이 있을 경우
		{
			_scrLookTile.SetImgTileTogetherInit(true, this);
			SetNoImgSpriteDisable();
		}
	}

	private void SetObjActive(bool bShow)
	{
		m_sprUp.gameObject.SetActive(bShow);
		m_sprUpLeft.gameObject.SetActive(bShow);
		m_sprUpRight.gameObject.SetActive(bShow);
    }

	public void SetNoImgSpriteDisable()
	{
		if (m_sprUp.sprite == null) m_sprUp.gameObject.SetActive(false);
		else m_sprUp.gameObject.SetActive(true);
		if (m_sprUpLeft.sprite == null) m_sprUpLeft.gameObject.SetActive(false);
		else m_sprUpLeft.gameObject.SetActive(true);
		if (m_sprUpRight.sprite == null) m_sprUpRight.gameObject.SetActive(false);
		else m_sprUpRight.gameObject.SetActive(true);
	}
}
