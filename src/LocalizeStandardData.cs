/*
 * Serializable localization entry that holds a key name, its text, a size, a spacing and an X/Y
 * position. Unity serializes the private fields. Each overridden property passes values straight
 * to its field, with no checks or conversion.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizeStandardData : ILocalizeData
{
    [SerializeField]
    private string _keyname;

    [SerializeField]
    private string _text;

    [SerializeField]
    private int _size;

    [SerializeField]
    private int _spacing;

    /// <summary>
    /// Position is kept as whole numbers, so fractional offsets cannot be stored in this entry.
    /// </summary>
    [SerializeField]
    private int _positionX;
    [SerializeField]
    private int _positionY;

    [ExposePropertyAttribute()]
    public override string Keyname
    {
        set { this._keyname = value; }
        get { return _keyname; }
    }
    [ExposePropertyAttribute()]
    public override string Text
    {
        set { this._text = value; }
        get { return _text; }
    }
    [ExposePropertyAttribute()]
    public override int Size
    {
        set { this._size = value; }
        get { return _size; }
    }
    [ExposePropertyAttribute()]
    public override int Spacing
    {
        set { this._spacing = value; }
        get { return _spacing; }
    }
    [ExposePropertyAttribute()]
    public override int PositionX
    {
        set { this._positionX = value; }
        get { return _positionX; }
    }
    [ExposePropertyAttribute()]
    public override int PositionY
    {
        set { this._positionY = value; }
        get { return _positionY; }
    }


}
