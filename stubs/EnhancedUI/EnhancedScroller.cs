// Stand-in for EnhancedScroller (EnhancedUI, asset-store plug-in, the list version with ListItemBase
// rows; its delegates are in src/EnhancedUI/ScrollerDelegates.cs): EnhancedScroller and
// ListItemBase, called members only.
// The scroller really lays its list out: one row view per data item, cloned from itemPrefab,
// placed cellSize apart downward under the container, given its item with SetData; the scroll
// position is kept in rows and shown on the scrollbar (1 at the top, 0 at the bottom).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI
{
	public class EnhancedScroller : MonoBehaviour
	{
		/// <summary>
		/// Row template, set in the editor; each row is a clone of it.
		/// </summary>
		public ListItemBase itemPrefab;

		/// <summary>
		/// Parent of the rows (the scroll view's content); the scroller itself when unset.
		/// </summary>
		public Transform container;

		public Scrollbar scrollbar;

		/// <summary>
		/// Row height used when Reload is given none.
		/// </summary>
		public float cellSize = 100f;

		public ItemSelectedDelegate itemSelected;

		private List<object> m_listData = new List<object>();
		private List<ListItemBase> m_listItems = new List<ListItemBase>();
		private float m_fScrollPosition = 0f;

		public void Reload(List<object> data)
		{
			Reload(data, cellSize, 0f);
		}

		/// <summary>
		/// Shows the list: row i holds data[i] at -i * fCellSize, and the view starts at row
		/// fStartIndex.
		/// </summary>
		public void Reload(List<object> data, float fCellSize, float fStartIndex = 0f)
		{
			cellSize = fCellSize;
			m_listData = (data != null) ? new List<object>(data) : new List<object>();

			Transform parent = (container != null) ? container : transform;
			for (int i = 0; i < m_listData.Count; i++)
			{
				ListItemBase item = GetItem(i, parent);
				if (item == null) break;
				item.gameObject.SetActive(true);
				item.transform.localPosition = new Vector3(0f, -i * cellSize, 0f);
				item.SetScroller(this);
				item.SetData(m_listData[i]);
			}
			// Rows left over from a longer list are hidden.
			for (int i = m_listData.Count; i < m_listItems.Count; i++)
			{
				if (m_listItems[i] != null) m_listItems[i].gameObject.SetActive(false);
			}

			JumpToIndex(fStartIndex);
		}

		/// <summary>
		/// Reloads on the next frame, once the rows' objects have settled (at once when the
		/// scroller is not active, since it cannot run a coroutine then).
		/// </summary>
		public void InvokeReload(List<object> data, float fCellSize, float fStartIndex)
		{
			if (!gameObject.activeInHierarchy)
			{
				Reload(data, fCellSize, fStartIndex);
				return;
			}
			StartCoroutine(CorInvokeReload(data, fCellSize, fStartIndex));
		}

		private IEnumerator CorInvokeReload(List<object> data, float fCellSize, float fStartIndex)
		{
			yield return null;
			Reload(data, fCellSize, fStartIndex);
		}

		/// <summary>
		/// Scrolls so that row fIndex is at the top, clamped to the list.
		/// </summary>
		public void JumpToIndex(float fIndex)
		{
			float fMax = Mathf.Max(0f, m_listData.Count - 1);
			m_fScrollPosition = Mathf.Clamp(fIndex, 0f, fMax);

			Transform parent = (container != null) ? container : transform;
			if (parent != transform)
				parent.localPosition = new Vector3(parent.localPosition.x, m_fScrollPosition * cellSize, parent.localPosition.z);

			if (scrollbar != null)
				scrollbar.value = (fMax > 0f) ? 1f - (m_fScrollPosition / fMax) : 1f;
		}

		/// <summary>
		/// Checks or unchecks every row shown.
		/// </summary>
		public void Set_Check(bool isCheck)
		{
			for (int i = 0; i < m_listData.Count && i < m_listItems.Count; i++)
			{
				if (m_listItems[i] != null) m_listItems[i].ChangeCheck(isCheck);
			}
		}

		internal void OnItemSelected(ListItemBase item)
		{
			if (itemSelected != null) itemSelected(item);
		}

		private ListItemBase GetItem(int nIndex, Transform parent)
		{
			while (m_listItems.Count <= nIndex)
			{
				if (itemPrefab == null)
				{
					Debug.LogWarning("EnhancedScroller " + name + ": no itemPrefab, rows are not shown.");
					return null;
				}
				ListItemBase item = UnityEngine.Object.Instantiate<ListItemBase>(itemPrefab);
				item.transform.parent = parent;
				item.transform.localScale = Vector3.one;
				m_listItems.Add(item);
			}
			return m_listItems[nIndex];
		}
	}

	/// <summary>
	/// A row of an EnhancedScroller. SetData binds the row to its item; Select (wired to the
	/// row's button) reports the row to the scroller's itemSelected.
	/// </summary>
	public class ListItemBase : MonoBehaviour
	{
		private EnhancedScroller m_Scroller;

		public virtual void SetData(object objectData)
		{
		}

		public virtual void ChangeCheck(bool isCheck)
		{
		}

		public void Select()
		{
			if (m_Scroller != null) m_Scroller.OnItemSelected(this);
		}

		internal void SetScroller(EnhancedScroller scroller)
		{
			m_Scroller = scroller;
		}
	}
}
