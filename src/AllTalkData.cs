using System;

/// <summary>
/// 대화 한 줄. TalkType picks the dialogue, ObjectType who speaks (-1 closes the talk), the face
/// and boss columns hold -1 when unset, EventType 1 waits for the player's action on TalkIndex.
/// </summary>
[Serializable]
public class AllTalkData : ILocalizeData
{
	public string _text = string.Empty;
	public int TalkType;
	public int TalkIndex;
	public int ObjectType;
	public int EventType;
	public int TalkBossType = -1;
	public int TalkManFaceType = -1;

	public override string Text
	{
		get { return _text; }
		set { _text = value; }
	}
}
