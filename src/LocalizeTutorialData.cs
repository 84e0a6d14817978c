/*
 * Serializable localization entry pairing tutorial text with a tutorial index. The index is kept
 * as a string rather than a number and has its own property beside the overridden Text.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizeTutorialData : ILocalizeData
{

    [SerializeField]
    private string tutorialindex;

    [SerializeField]
    private string text;

    [ExposePropertyAttribute()]
    public string Tutorialindex
    {
        set { this.tutorialindex = value; }
        get { return tutorialindex; }
    }
    [ExposePropertyAttribute()]
    public override string Text
    {
        set { this.text = value; }
        get { return text; }
    }
}
