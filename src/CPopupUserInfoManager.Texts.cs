/*
 * Labels the three stat headings of the user-info popup as part of the partial
 * CPopupUserInfoManager. Start waits a frame, then for max stage, max star and sum score it finds
 * the child named QDefine.strLabel plus the heading's label number (340 to 342). It passes that
 * child's strButtonText child to GetText with Level, Star or Score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CTextManager;

public enum emCPopupUserInfoManagerLabel
{
    NickName = 336,
    MaxStage = 337,
    MaxStar = 338,
    SumScore = 339,
    TitleMaxStage = 340,
    TitleMaxStar = 341,
    TitleSumScore = 342,
    Gold = 343,
    Silver = 344,
    Bronze = 345,
    Title = 346
}

public enum emCPopupUserInfoManagerTextData
{
    Level = 375,
    Star = 376,
    Score = 377,
    Title = 378
}

public partial class CPopupUserInfoManager
{
    #region Methods

    #region Callbacks

    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

        GetText((int)emCPopupUserInfoManagerTextData.Level, transform.Find(QDefine.strLabel + (int)emCPopupUserInfoManagerLabel.TitleMaxStage).Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupUserInfoManagerTextData.Star, transform.Find(QDefine.strLabel + (int)emCPopupUserInfoManagerLabel.TitleMaxStar).Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupUserInfoManagerTextData.Score, transform.Find(QDefine.strLabel + (int)emCPopupUserInfoManagerLabel.TitleSumScore).Find(QDefine.strButtonText).GetComponent<Text>());

        yield break;
    }



    #endregion
    #endregion
}
