using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 텍스트 표를 쓰는 팝업의 기반.
/// GetText writes row nRow of CTextMgr's table (in the current language) into a label; SetText does
/// the same for a label that may be null. GetLabel returns the
/// popup's numbered labels (m_listLabel).
/// </summary>
public class CTextManager : MonoBehaviour
{
	public List<Text> m_listLabel = new List<Text>();

	void Awake()
	{
		ManagerAwake();
	}

	public virtual void ManagerAwake()
	{
	}

	public Text GetLabel(int nIndex)
	{
		if (m_listLabel == null || nIndex < 0 || nIndex >= m_listLabel.Count)
			return null;
		return m_listLabel[nIndex];
	}

	public static void GetText(int nRow, Text label)
	{
		if (label == null)
			return;
		string strText = CTextMgr.Instance.Find(nRow, CTextMgr.Instance.mLngType);
		if (strText != null)
			label.text = strText;
	}

	public void SetText(int nRow, Text label)
	{
		if (label == null)
			return;
		GetText(nRow, label);
	}
}
