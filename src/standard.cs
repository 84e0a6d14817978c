using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 기본 현지화 표 (textdata_Standard): rows looked up by key name.
/// </summary>
public class standard : ScriptableObject
{
	public LocalizeStandardData[] dataArray = new LocalizeStandardData[0];

	private Dictionary<string, LocalizeStandardData> m_dicData;

	/// <summary>
	/// 키의 행, 없으면 null.
	/// </summary>
	public ILocalizeData Find(string keyname)
	{
		if (string.IsNullOrEmpty(keyname) || dataArray == null)
			return null;

		if (m_dicData == null || m_dicData.Count != dataArray.Length)
		{
			m_dicData = new Dictionary<string, LocalizeStandardData>();
			for (int i = 0; i < dataArray.Length; i++)
			{
				if (dataArray[i] != null && dataArray[i].Keyname != null && !m_dicData.ContainsKey(dataArray[i].Keyname))
					m_dicData.Add(dataArray[i].Keyname, dataArray[i]);
			}
		}

		LocalizeStandardData data;
		return m_dicData.TryGetValue(keyname, out data) ? data : null;
	}
}
