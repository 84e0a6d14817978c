/*
 * Serializable localization entry for dialogue lines, holding the text plus talk type, index,
 * object, event, boss and face kinds. Each enum property converts to int on set and back on get,
 * so the value survives Unity serialization. Text overrides the base member.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizeTalkData : ILocalizeData
{
    [SerializeField]
    private string _text;

	[SerializeField]
	private int _talktype;

	[SerializeField]
	private int _talkindex;

	/// <summary>
	/// Backs ObjectType, cast to and from emTalkObjectType.
	/// </summary>
	[SerializeField]
	private int _objectindex;

    [SerializeField]
    private int _eventType;

    [SerializeField]
    private int _talkBossType;

    [SerializeField]
    private int _talkManFaceType;
	
	[ExposePropertyAttribute()]
    public override string Text
    {
        set { this._text = value; }
        get { return _text; }
    }

	[ExposePropertyAttribute()]
	public emTalkType TalkType
	{
		// An int read from data with no matching emTalkType member comes back as an unnamed enum
		// value instead of throwing.
		set { this._talktype = (int) value; }
		get { return (emTalkType)_talktype; }
	}

	[ExposePropertyAttribute()]
	public int TalkIndex
	{
		set { this._talkindex = value; }
		get { return _talkindex; }
	}

	[ExposePropertyAttribute()]
	public emTalkObjectType ObjectType
	{
		set { this._objectindex = (int) value; }
		get { return (emTalkObjectType)_objectindex; }
	}

    [ExposePropertyAttribute()]
	public emTalkEventType EventType
	{
		set { this._eventType = (int) value; }
        get { return (emTalkEventType)_eventType; }
	}

    [ExposePropertyAttribute()]
    public emTalkBossType TalkBossType
    {
        set { this._talkBossType = (int)value; }
        get { return (emTalkBossType)_talkBossType; }
    }

    [ExposePropertyAttribute()]
    public emTalkManFaceType TalkManFaceType
    {
        set { this._talkManFaceType = (int)value; }
        get { return (emTalkManFaceType)_talkManFaceType; }
    }
}
