using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 텍스트 표를 쓰는 팝업의 기반.
/// GetText writes row nRow of CTextMgr's table (in the current language) into a label; SetText does
/// the same and keeps the label so a language change can fill it again. GetLabel returns the
/// popup's numbered labels (m_listLabel).
/// </summary>
public class CTextManager : MonoBehaviour
{
	public List<Text> m_listLabel = new List<Text>();

	// SetText 로 채운 라벨과 행
	private List<KeyValuePair<int, Text>> m_listSetText = new List<KeyValuePair<int, Text>>();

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
		m_listSetText.Add(new KeyValuePair<int, Text>(nRow, label));
		GetText(nRow, label);
	}

	/// <summary>
	/// SetText 로 채운 라벨을 현재 언어로 다시 채운다.
	/// </summary>
	public void RefreshText()
	{
		for (int i = 0; i < m_listSetText.Count; i++)
			GetText(m_listSetText[i].Key, m_listSetText[i].Value);
	}
}
