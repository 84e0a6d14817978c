/*
 * Serializable localization entry for story-book text, tagged with a type, an index, an object
 * kind, an event kind and an up/down kind. Each enum property stores its value as an int in a
 * private field, which Unity can serialize, and casts it back to the enum on read.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizeStoryBookData : ILocalizeData
{
    [SerializeField]
    private string _storyBookText;

	[SerializeField]
	private int _storyBookType;

	[SerializeField]
	private int _storyBookIndex;

	/// <summary>
	/// Backs StoryBookObjectType; the property casts to and from emStoryBookObjectType.
	/// </summary>
	[SerializeField]
	private int _storyBookObjectIndex;

    [SerializeField]
    private int _storyBookEventType;

    [SerializeField]
    private int _storyBookUpDownType;

	[ExposePropertyAttribute()]
    public override string Text
    {
        set { this._storyBookText = value; }
        get { return _storyBookText; }
    }

	[ExposePropertyAttribute()]
	public emStoryBookType StoryBookType
	{
		// The casts are unchecked: an int with no matching enum member is stored and returned as
		// that raw value rather than failing.
		set { this._storyBookType = (int) value; }
		get { return (emStoryBookType)_storyBookType; }
	}

	[ExposePropertyAttribute()]
	public int StoryBookIndex
	{
		set { this._storyBookIndex = value; }
		get { return _storyBookIndex; }
	}

	[ExposePropertyAttribute()]
	public emStoryBookObjectType StoryBookObjectType
	{
		set { this._storyBookObjectIndex = (int) value; }
		get { return (emStoryBookObjectType)_storyBookObjectIndex; }
	}

    [ExposePropertyAttribute()]
    public emStoryBookEventType StoryBookEventType
    {
        set { this._storyBookEventType = (int)value; }
        get { return (emStoryBookEventType)_storyBookEventType; }
    }

    [ExposePropertyAttribute()]
    public emStoryBookUpDownType StoryBookUpDownType
    {
        set { this._storyBookUpDownType = (int)value; }
        get { return (emStoryBookUpDownType)_storyBookUpDownType; }
    }
}
