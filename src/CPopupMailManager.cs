/*
 * Fills in the mail popup's texts and picks which of its panels to show once the game and mail
 * data exist. Start waits, then stops early if any of four singletons is missing. It then branches
 * on whether Mail_List is empty. The empty branch calls MailBoxInfoGet, fills labels through
 * GetText, waits one more frame and picks the visible panel from QDefine.OSXTest. The non-empty
 * branch writes the title straight from the text table and labels the two friend buttons. mUI must
 * hold at least three objects: entries 0 and 1 are the panels that are toggled against each other,
 * and entry 2 is the title Text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ids into the text table; MESSAGE (425) is also used directly as an itemlist row in the non-empty
/// branch of Start.
/// </summary>
public enum emCPopupMailManagerTextData
{
	NoMessage = 107,
	MESSAGE = 425,
    ButtonGift = 434,
    BarGift = 435,
    ButtonRequest = 436,
    BarRequest = 437,
}

public class CPopupMailManager : CTextManager
{
	#region Fields
	public List<GameObject> mUI = new List<GameObject>();
	#endregion
	#region Methods
	public override void ManagerAwake()
	{
		base.ManagerAwake();
	}
	// Use this for initialization
	IEnumerator Start()
	{
		// Waits two frames so the game, mail and CIxsaRia singletons can finish their own setup
		// before they are read here.
		yield return null;
		yield return null;

		if (GameManager.Instance == null)
			yield break;

		if (GameManager.Instance.Mail == null)
			yield break;

        if (CIxsaRia.Instance == null)
            yield break;

        if (CIxsaRia.Instance.gCAda == null)
            yield break;

        // Panel 0 shows only for an empty list and panel 1 otherwise; for example, three mails
        // hide panel 0 and show panel 1.
        mUI[0].gameObject.SetActive(GameManager.Instance.Mail.Mail_List.Count == 0);
		mUI[1].gameObject.SetActive(GameManager.Instance.Mail.Mail_List.Count != 0);

		if (GameManager.Instance.Mail.Mail_List.Count == 0)
		{
			GameManager.Instance.Mail.MailBoxInfoGet();

			// Plain labels here come from GetLabel with emCPopupNotice3ManagerLabel values, while
			// the two button texts are found by path under mUI[1].
			GetText((int)emCPopupMailManagerTextData.NoMessage, GetLabel((int)emCPopupNotice3ManagerLabel.Text));
			GetText((int)emCPopupMailManagerTextData.MESSAGE, GetLabel((int)emCPopupNotice3ManagerLabel.Title));
            GetText((int)emCPopupMailManagerTextData.BarGift, GetLabel((int)emCPopupNotice3ManagerLabel.BarGift));
            GetText((int)emCPopupMailManagerTextData.BarRequest, GetLabel((int)emCPopupNotice3ManagerLabel.BarRequest));
            GetText((int)emCPopupMailManagerTextData.ButtonGift, mUI[1].transform.Find("ButtonFriendGift").Find("ButtonText").GetComponent<Text>());
            GetText((int)emCPopupMailManagerTextData.ButtonRequest, mUI[1].transform.Find("ButtonFriendRequest").Find("ButtonText").GetComponent<Text>());
           
            yield return null;

            // This choice replaces the visibility set at the top of Start: with OSXTest set, panel
            // 1 shows even though the list is empty.
            if (QDefine.OSXTest == true)
            {
                mUI[0].gameObject.SetActive(false);
                mUI[1].gameObject.SetActive(true);
            }
            else
            {
                mUI[0].gameObject.SetActive(true);
                mUI[1].gameObject.SetActive(false);
            }
        }
		else
		{
			// Reads the MESSAGE row and the column for CTextMgr's current language directly,
			// without going through GetText.
			mUI[2].GetComponent<Text>().text = CTextMgr.Instance.mTextTableLoad.itemlist[(int)(emCPopupMailManagerTextData.MESSAGE)].mData[CTextMgr.Instance.mLngType];

            GetText((int)emCPopupMailManagerTextData.ButtonGift, mUI[1].transform.Find("ButtonFriendGift").Find("ButtonText").GetComponent<Text>());
            GetText((int)emCPopupMailManagerTextData.ButtonRequest, mUI[1].transform.Find("ButtonFriendRequest").Find("ButtonText").GetComponent<Text>());
        }

		yield break;
	}
    #endregion
}
