using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 셀을 재사용하는 목록. 데이터(IReuseCellData)는 AddItem 으로 쌓고, UpdateAllCellData 때 셀을 필요한 만큼만 만들어
/// 한 줄씩 배치하고 UIReuseScrollViewCell.UpdateData 로 내용을 채운다. 남는 셀은 꺼 두었다가 다음에 다시 쓴다.
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
	public GameObject	m_CellPrefab;					// UIReuseScrollViewCell 이 붙은 셀 프리팹
	public float		m_fCellWidth = 0f;				// 가로 목록이면 0 보다 크게
	public float		m_fCellHeight = 100f;			// 세로 목록 셀 높이

	private List<IReuseCellData>		_listData = new List<IReuseCellData>();
	private List<UIReuseScrollViewCell>	_listCell = new List<UIReuseScrollViewCell>();
	private bool						_bInit = false;

	void Awake()
	{
		Init();
	}

	private void Init()
	{
		if (_bInit)
			return;
		// 프리팹 없이 자식으로 셀이 미리 놓여 있으면 그것부터 쓴다.
		UIReuseScrollViewCell[] cells = GetComponentsInChildren<UIReuseScrollViewCell>(true);
		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i] != null && cells[i].gameObject != m_CellPrefab)
				_listCell.Add(cells[i]);
		}
		_bInit = true;
	}

	/// <summary>
	/// 셀 목록이 준비됐는지.
	/// </summary>
	public bool IsInit()
	{
		Init();
		return _bInit;
	}

	/// <summary>
	/// 데이터를 하나 더한다. bUpdate 면 바로 셀에 반영한다.
	/// </summary>
	public void AddItem(IReuseCellData data, bool bUpdate)
	{
		if (data == null)
			return;
		_listData.Add(data);
		if (bUpdate)
			UpdateAllCellData();
	}

	/// <summary>
	/// 데이터를 모두 지운다. bHideCell 이면 셀도 모두 끈다.
	/// </summary>
	public void ClearItem(bool bHideCell)
	{
		Init();
		_listData.Clear();
		if (!bHideCell)
			return;
		for (int i = 0; i < _listCell.Count; i++)
		{
			if (_listCell[i] != null)
				_listCell[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 데이터 수만큼 셀을 켜서 순서대로 놓고 내용을 채운다.
	/// </summary>
	public void UpdateAllCellData()
	{
		Init();
		for (int i = 0; i < _listData.Count; i++)
		{
			UIReuseScrollViewCell cell = GetCell(i);
			if (cell == null)
				break;
			cell.gameObject.SetActive(true);
			if (m_fCellWidth > 0f)
				cell.transform.localPosition = new Vector3(m_fCellWidth * i, 0f, 0f);
			else
				cell.transform.localPosition = new Vector3(0f, -m_fCellHeight * i, 0f);
			cell.UpdateData(_listData[i]);
		}
		for (int i = _listData.Count; i < _listCell.Count; i++)
		{
			if (_listCell[i] != null)
				_listCell[i].gameObject.SetActive(false);
		}
	}

	private UIReuseScrollViewCell GetCell(int nIndex)
	{
		while (_listCell.Count <= nIndex)
		{
			if (m_CellPrefab == null)
				return null;
			GameObject obj = (GameObject)Instantiate(m_CellPrefab);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.name = m_CellPrefab.name + "_" + _listCell.Count;
			UIReuseScrollViewCell cell = obj.GetComponent<UIReuseScrollViewCell>();
			if (cell == null)
			{
				Destroy(obj);
				return null;
			}
			_listCell.Add(cell);
		}
		return _listCell[nIndex];
	}
}
