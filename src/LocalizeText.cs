using UnityEngine;

/// <summary>
/// 텍스트 표 (episode, tip, mission, character), indexed by row.
/// </summary>
public class LocalizeText : ScriptableObject
{
	public LocalizeTextData[] dataArray = new LocalizeTextData[0];
}
