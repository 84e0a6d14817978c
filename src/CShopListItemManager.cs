/*
 * Labels the buy button of a shop list item: after a frame, Start finds the child named
 * QDefine.strLabel plus 369 and passes its strButtonText child to GetText with text id 419.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCShopListItemManagerLabel
{
    ItemCount = 305,
    PrevItemCount = 306,
    ItemPrice = 307,
    Bonus = 308,
    EventPersent = 309,
    Buy = 369
}

public enum emCShopListItemManagerTextData
{
    Buy = 419
}

public class CShopListItemManager : CTextManager
{

    #region Methods

    #region Callbacks

    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

        GetText((int)emCShopListItemManagerTextData.Buy, transform.Find(QDefine.strLabel + (int)emCShopListItemManagerLabel.Buy).Find(QDefine.strButtonText).GetComponent<Text>());

        yield break;
    }



    #endregion
    #endregion
}
