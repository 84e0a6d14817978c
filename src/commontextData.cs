/*
 * Serializable localize entry holding a text with its size and spacing. The three overridden
 * ILocalizeData properties read and write the serialized fields directly, with no checks or
 * conversion.
 */
using System;
using UnityEngine;
[Serializable]
public class commontextData : ILocalizeData
{
	[SerializeField]
	private string text;

	[SerializeField]
	private int size;

	[SerializeField]
	private int spacing;

	[ExposeProperty]
	public override string Text
	{
		get
		{
			return this.text;
		}
		set
		{
			this.text = value;
		}
	}

	[ExposeProperty]
	public override int Size
	{
		get
		{
			return this.size;
		}
		set
		{
			this.size = value;
		}
	}

	[ExposeProperty]
	public override int Spacing
	{
		get
		{
			return this.spacing;
		}
		set
		{
			this.spacing = value;
		}
	}
}
