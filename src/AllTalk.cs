using UnityEngine;

/// <summary>
/// 대화 표 (textdata_AllTalk): every talk's rows, picked by TalkType.
/// </summary>
public class AllTalk : ScriptableObject
{
	public AllTalkData[] dataArray = new AllTalkData[0];
}
