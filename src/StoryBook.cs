using UnityEngine;

/// <summary>
/// 스토리북 표 (textdata_StoryBook).
/// </summary>
public class StoryBook : ScriptableObject
{
	public StoryBookData[] dataArray = new StoryBookData[0];
}
