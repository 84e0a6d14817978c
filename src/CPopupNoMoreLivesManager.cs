/*
 * Labels the no-more-lives popup and sets the count shown beside the friend-gift text. Start waits
 * a frame and hides the gift count. It shows the count again only when
 * Global._instance.IsComingFirstFaceBookPushValid returns true, and then writes FBLivesAmount
 * times the number of names CGameData adds to a fresh list; otherwise it writes 0. Finally it
 * passes four text ids to GetText, reaching each Text through an mUI entry indexed by a label
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label values are used as mUI indices, and Start reaches Title (355), so mUI must hold at least
/// 356 objects.
/// </summary>
public enum emCPopupNoMoreLivesManagerLabel
{
    HeartCount = 31,
    PrevHeartCount = 32,
    BonusCount = 33,

    Time = 34,
    Cost = 35,
    FB = 36,
    BuyNow = 37,

    FBGiftText = 38,
    FBGiftCount = 39,

    Title = 355,
}

public enum emCPopupNoMoreLivesManagerTextData
{
    Buynow = 84,
    Rechargein = 88,
    Connect = 137,
    Askfriends = 161,//InviteFriend_HeartFinish_Msg

    Title = 391,
}

public class CPopupNoMoreLivesManager : CTextManager
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

		//안함
		mUI [(int)(emCPopupNoMoreLivesManagerLabel.FBGiftCount)].SetActive (false);
		if (Global._instance.IsComingFirstFaceBookPushValid () == true) {
			mUI [(int)(emCPopupNoMoreLivesManagerLabel.FBGiftCount)].SetActive (true);

			List<string> names = new List<string>();
			CGameData.Instance.GetCharacterGiftReceivedFriends(names);
			// For example, with FBLivesAmount 5 and three names collected, the value handed to
			// CommaString is 15.
			mUI[(int)emCPopupNoMoreLivesManagerLabel.FBGiftCount].GetComponent<Text>().text = QFunc.CommaString(GameGlobal.FBLivesAmount * names.Count);
		} else {
			// The count object stays hidden in this case, yet its text is still set to the
			// formatted 0.
			mUI[(int)emCPopupNoMoreLivesManagerLabel.FBGiftCount].GetComponent<Text>().text = QFunc.CommaString(0);
		}



        GetText((int)emCPopupNoMoreLivesManagerTextData.Buynow, mUI[(int)(emCPopupNoMoreLivesManagerLabel.BuyNow)].transform.Find("Button_Shop").Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupNoMoreLivesManagerTextData.Connect, mUI[(int)(emCPopupNoMoreLivesManagerLabel.FB)].transform.Find("Button_FaceBook").Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupNoMoreLivesManagerTextData.Rechargein, mUI[((int)(emCPopupNoMoreLivesManagerLabel.Title))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupNoMoreLivesManagerTextData.Askfriends, mUI[(int)(emCPopupNoMoreLivesManagerLabel.FBGiftText)].GetComponent<Text>());

        yield break;
    }
    #endregion
}
