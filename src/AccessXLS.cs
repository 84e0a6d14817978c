using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// XLS 표 접근. Create reads the item table from the XLS bundle when it is loaded, else from the
/// game's own copy (Resources "XLS/ItemData"): one item a line, tab separated
/// "index, icon name, slot width, slot height"; lines starting with '#' are comments.
/// </summary>
public static class AccessXLS
{
	public const string strItemDataPath = "XLS/ItemData";

	public class ItemTable
	{
		private Dictionary<int, XLSItemData> m_dicItem = new Dictionary<int, XLSItemData>();

		public void Add(XLSItemData data)
		{
			m_dicItem[data.Index] = data;
		}

		public XLSItemData Find(int nIndex)
		{
			XLSItemData data;
			return m_dicItem.TryGetValue(nIndex, out data) ? data : null;
		}
	}

	public static ItemTable AccessItemData = new ItemTable();

	public static void Create()
	{
		TextAsset asset = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<TextAsset>("ItemData", "android_bundle_xls.unity3d");
		if (asset == null)
			asset = SingletonNotCreate<BundleData>.Instance.GetResourceBundleData<TextAsset>(strItemDataPath);
		if (asset == null)
		{
			Debug.LogWarning("AccessXLS : item table not found");
			return;
		}

		ItemTable table = new ItemTable();
		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Length == 0 || lines[i][0] == '#')
				continue;
			string[] cols = lines[i].Split('\t');
			if (cols.Length < 4)
				continue;

			XLSItemData data = new XLSItemData();
			if (!int.TryParse(cols[0], out data.Index))
				continue;
			data.IconName = cols[1];
			int.TryParse(cols[2], out data.SlotSizeX);
			int.TryParse(cols[3], out data.SlotSizeY);
			table.Add(data);
		}
		AccessItemData = table;
	}
}
