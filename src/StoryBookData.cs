using System;

/// <summary>
/// 스토리북 한 장. StoryBookType picks the book (10000 = the first book), StoryBookObjectType the
/// speaker, StoryBookUpDownType 0 for the upper and 1 for the lower text box.
/// </summary>
[Serializable]
public class StoryBookData : ILocalizeData
{
	public string _text = string.Empty;
	public int StoryBookType;
	public int StoryBookIndex;
	public int StoryBookObjectType;
	public int StoryBookEventType;
	public int StoryBookUpDownType;

	public override string Text
	{
		get { return _text; }
		set { _text = value; }
	}
}
