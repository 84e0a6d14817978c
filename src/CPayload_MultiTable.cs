using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 여러 표를 묶은 데이터. m_POCToolCoolTime is the tool cool-time table read from Resources
/// "XLS/ToolCoolTime": one tool a line, tab separated "section, wait seconds".
/// </summary>
public class CPayload_MultiTable
{
	public class SectionTable
	{
		private Dictionary<string, XLSCostumeData> m_dicSection = new Dictionary<string, XLSCostumeData>();

		public void Add(XLSCostumeData data)
		{
			m_dicSection[data.Key] = data;
		}

		/// <summary>
		/// 섹션, 없으면 대기 시간 0 인 빈 섹션.
		/// </summary>
		public XLSCostumeData SafeGetSection(string strKey)
		{
			XLSCostumeData data;
			if (strKey != null && m_dicSection.TryGetValue(strKey, out data))
				return data;
			XLSCostumeData empty = new XLSCostumeData();
			empty.Key = strKey;
			return empty;
		}
	}

	private static CPayload_MultiTable _instance;
	public static CPayload_MultiTable mInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CPayload_MultiTable();
				_instance.Load();
			}
			return _instance;
		}
	}

	public SectionTable m_POCToolCoolTime = new SectionTable();

	private void Load()
	{
		TextAsset asset = Resources.Load<TextAsset>("XLS/ToolCoolTime");
		if (asset == null)
			return;

		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Length == 0 || lines[i][0] == '#')
				continue;
			string[] cols = lines[i].Split('\t');
			if (cols.Length < 2)
				continue;
			XLSCostumeData data = new XLSCostumeData();
			data.Key = cols[0];
			long.TryParse(cols[1], out data.WaitTime);
			m_POCToolCoolTime.Add(data);
		}
	}
}
