/*
 * Serializable localization entry storing only a size and a spacing value, which Unity serializes
 * through the private fields while the overridden properties read and write them unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class LocalizeLabelData : ILocalizeData
{
	[SerializeField]
	private int size;

	[SerializeField]
	private int spacing;

	[ExposePropertyAttribute()]
	public override int Size
	{
		set { this.size = value; }
		get { return size; }
	}

    [ExposePropertyAttribute()]
    public override int Spacing
    {
        set { this.spacing = value; }
        get { return spacing; }
    }

}
