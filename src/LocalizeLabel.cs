using UnityEngine;

/// <summary>
/// 공용 라벨 크기/자간 표 (textdata_Commonlabel), indexed by label number.
/// </summary>
public class LocalizeLabel : ScriptableObject
{
	public LocalizeLabelData[] dataArray = new LocalizeLabelData[0];
}
