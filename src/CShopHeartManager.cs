/*
 * Labels the heart shop and shows the Facebook gift count when it applies. Start waits a frame and
 * passes four text ids to GetText, with labels found as QDefine.strLabel plus their number. It
 * then hides the gift count and shows it again only when IsComingFirstFaceBookPushValid returns
 * true. In that case the count written is itemFacebook from a newly constructed
 * CNetData_Postaction.IDNameItemCount, which is also stored in the static QDefine.itemFacebook.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCShopHeartManagerLabel
{
	Time = 40,
	Cost = 41,
	FB = 42,
	Buy = 43,
	HeartCount = 44,
	PrevHeartCount = 45,
	BonusCount = 46,
	FBGiftText = 47,
	FBGiftCount = 48
}

public enum emCShopHeartManagerTextData
{
	Buynow = 85,
	Rechargein = 89,
	Connect = 141,
	Askfriends = 163
}

public class CShopHeartManager : CTextManager
{

	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;
        List<string> names = new List<string>();

        GetText((int)emCShopHeartManagerTextData.Connect, transform.Find(QDefine.strLabel + (int)emCShopHeartManagerLabel.FB).Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCShopHeartManagerTextData.Rechargein, transform.Find(QDefine.strLabel + (int)emCShopHeartManagerLabel.Time).GetComponent<Text>());
		GetText((int)emCShopHeartManagerTextData.Buynow, transform.Find(QDefine.strLabel + (int)emCShopHeartManagerLabel.Buy).Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCShopHeartManagerTextData.Askfriends, transform.Find(QDefine.strLabel + (int)emCShopHeartManagerLabel.FBGiftText).GetComponent<Text>());


        //안함
        transform.Find(QDefine.strLabel + (int)(emCShopHeartManagerLabel.FBGiftCount)).gameObject.SetActive(false);
        if (Global._instance.IsComingFirstFaceBookPushValid() == true)
        {
            // The count is whatever a new instance holds after construction, and the static
            // QDefine.itemFacebook is overwritten with it each time this popup starts with the
            // check true.
            CNetData_Postaction.IDNameItemCount idNameItemCount = new CNetData_Postaction.IDNameItemCount();
            QDefine.itemFacebook =  (int)idNameItemCount.itemFacebook;
            transform.Find(QDefine.strLabel + (int)(emCShopHeartManagerLabel.FBGiftCount)).GetComponent<Text>().text = QFunc.CommaString(QDefine.itemFacebook);
            transform.Find(QDefine.strLabel + (int)(emCShopHeartManagerLabel.FBGiftCount)).gameObject.SetActive(true);
        }



        yield break;
	}



	#endregion
	#endregion
}
