/*
 * Labels the roulette item popup as part of the partial CPopupRouletteItem. After a frame, Start
 * passes Ok and GetItem to GetText, each with the strButtonText child of the mUI entry at index
 * 185 or 186, so mUI needs at least 187 objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CTextManager;

public enum emCPopupRouletteItemLabel
{
	NButton = 185,
	Title,
	NMsg
}

public enum emCPopupRouletteItemTextData
{
    Ok = 119,
    GetItem = 346
}

public partial class CPopupRouletteItem
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

        GetText((int)emCPopupRouletteItemTextData.Ok, mUI[((int)(emCPopupRouletteItemLabel.NButton))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupRouletteItemTextData.GetItem, mUI[((int)(emCPopupRouletteItemLabel.Title))].transform.Find(QDefine.strButtonText).GetComponent<Text>());

        yield break;
    }
    #endregion
}
