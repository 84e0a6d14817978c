using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 다국어 텍스트 표. Rows are read from the text asset "TextTable" under Resources: one row a line,
/// the language columns split by tabs (column = language number). mLngType is the column the
/// popups read.
/// </summary>
public class CTextMgr
{
	public class TextItem
	{
		public string[] mData;
	}

	public class TextTable
	{
		public List<TextItem> itemlist = new List<TextItem>();
	}

	private static CTextMgr _instance;
	public static CTextMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CTextMgr();
				_instance.Load();
			}
			return _instance;
		}
	}

	public TextTable mTextTableLoad = new TextTable();
	public int mLngType = 0;

	private void Load()
	{
		TextAsset asset = Resources.Load<TextAsset>("TextTable");
		if (asset == null)
		{
			Debug.LogWarning("CTextMgr : Resources/TextTable not found");
			return;
		}

		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			TextItem item = new TextItem();
			item.mData = lines[i].Split('\t');
			mTextTableLoad.itemlist.Add(item);
		}
	}

	/// <summary>
	/// 행/언어의 텍스트, 없으면 null.
	/// </summary>
	public string Find(int nRow, int nLang)
	{
		if (nRow < 0 || nRow >= mTextTableLoad.itemlist.Count)
			return null;
		string[] data = mTextTableLoad.itemlist[nRow].mData;
		if (data == null || data.Length == 0)
			return null;
		if (nLang < 0 || nLang >= data.Length || string.IsNullOrEmpty(data[nLang]))
			return data[0];
		return data[nLang];
	}
}
