/*
 * Same shape as commontextData: a serializable localize entry whose overridden Text, Size and
 * Spacing properties pass straight through to their serialized fields, with no validation.
 */
using System;
using UnityEngine;
[Serializable]
public class englishData : ILocalizeData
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
