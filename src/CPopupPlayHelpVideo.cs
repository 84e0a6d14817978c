/*
 * Declares two label numbers, 442 and 443, for the help-video popup, and a CTextManager component
 * whose Start yields one frame and returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCPopupPlayHelpVideoLabel
{
    PlayHelpVideo = 442,
    Play = 443,
}

public class CPopupPlayHelpVideo : CTextManager
{
    #region Fields
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
	{
        yield return null;
    
        yield break;
	}
    #endregion
}
