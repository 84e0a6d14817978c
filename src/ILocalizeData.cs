using System;

/// <summary>
/// 현지화 표 한 행의 기반. Each table's row class overrides the columns it has; a column a table
/// does not have reads as empty (text) or 1000, the "keep the label's own value" mark the labels
/// test with &lt; 1000 (size, spacing, position).
/// </summary>
[Serializable]
public abstract class ILocalizeData
{
	public virtual string Keyname
	{
		get { return string.Empty; }
		set { }
	}

	public virtual string Text
	{
		get { return string.Empty; }
		set { }
	}

	public virtual int Size
	{
		get { return 1000; }
		set { }
	}

	public virtual int Spacing
	{
		get { return 1000; }
		set { }
	}

	public virtual int PositionX
	{
		get { return 1000; }
		set { }
	}

	public virtual int PositionY
	{
		get { return 1000; }
		set { }
	}
}
