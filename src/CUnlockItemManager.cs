using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ItemText 13 and ButtonText 14 sit far from the Title labels at 347 and 348.
/// </summary>
public enum emCUnlockItemManagerLabel
{
	ItemText = 13,
	ButtonText = 14,
	Title = 347,
	Title2 = 348
}

public enum emCUnlockItemManagerTextData
{
    ContinueTitle = 4,
    ColorSprayText = 6,
    HammerText = 8,
    HoldText = 10,
    MagicCancelText = 61,
    MagicBrush = 379,
    MagicHammer = 380,
    MaigcHold = 381,
    DispelPotion = 382,
    Unlocked = 383
}

/// <summary>
/// Sets one text in the unlock item popup.
/// </summary>
public class CUnlockItemManager : CTextManager
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

        // Uses a fixed index 2 into mUI, so the list needs at least three entries.
        GetText((int)emCUnlockItemManagerTextData.ContinueTitle, mUI[2].transform.Find(QDefine.strButtonText).GetComponent<Text>());


        yield break;
    }
    #endregion
}
