using UnityEngine;

/// <summary>
/// 튜토리얼 대사 표 (textdata_Tutorial).
/// </summary>
public class LocalizeTutorial : ScriptableObject
{
	public LocalizeTutorialData[] dataArray = new LocalizeTutorialData[0];
}
