/*
 * Simplest localization entry: a single serialized string exposed through the overridden Text
 * property.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizeTextData : ILocalizeData
{
	[SerializeField]
	private string text;

	[ExposePropertyAttribute()]
    public override string Text
	{
		set { this.text = value; }
		get { return text; }
	}
}
