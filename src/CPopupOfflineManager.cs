/*
 * Labels the offline popup one frame after it starts. Start passes three text ids to GetText. Two
 * of them go to the strButtonText child under a Button_Connect object inside an mUI entry, and the
 * third goes to the Text on an mUI entry itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values index mUI; Start reaches up to Offline (393), so mUI must hold at least 394 objects.
/// </summary>
public enum emCPopupOfflineManagerLabel
{
    ItemText = 143,
    Facebook = 144,
    FBGiftText = 145,
    FBGiftCount = 146,
    Title = 353,
    TitleFacebook = 354,
    Offline = 393,
}

public enum emCPopupOfflineManagerTextData
{
    PleaseTryAgainLayer = 86,
    Connect = 138,
    ConnectFacebook = 187,
    FirstFacebook = 223,
    Title = 389,
    TitleFacebook = 390,
    Offline = 440,
}

public class CPopupOfflineManager : CTextManager
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
        GetText((int)emCPopupOfflineManagerTextData.PleaseTryAgainLayer, mUI[((int)(emCPopupOfflineManagerLabel.ItemText))].transform.Find("Button_Connect").Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupOfflineManagerTextData.Connect, mUI[((int)(emCPopupOfflineManagerLabel.Facebook))].transform.Find("Button_Connect").Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupOfflineManagerTextData.Offline, mUI[((int)(emCPopupOfflineManagerLabel.Offline))].GetComponent<Text>());

        yield break;
    }
    #endregion
}
