/*
 * Labels the send-lives popup by finding children named QDefine.strLabel plus a label number.
 * Start waits a frame, then passes six text ids to GetText. Deeper buttons are reached through
 * fixed child names, such as Panel_Send and then Send under label 155.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implicit values follow Text: Send is 154, FB 155 and SelectAll 156.
/// </summary>
public enum emCPopupSendLivesManagerLabel
{
	Text = 153,
	Send,
	FB,
	SelectAll,
	Title = 350
}

public enum emCPopupSendLivesManagerTextData
{
	SendLive = 96,
	RequestLive = 98,
    SelectAll = 134,
    Send = 176,
	TitleSendLives = 385,
	TitleQuest = 386
}

public class CPopupSendLivesManager : CTextManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		// Both title ids go to the same label, 350, one after the other: TitleSendLives first,
		// then TitleQuest.
		GetText((int)emCPopupSendLivesManagerTextData.TitleSendLives, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.Title).GetComponent<Text>());
		GetText((int)emCPopupSendLivesManagerTextData.TitleQuest, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.Title).GetComponent<Text>());

        GetText((int)emCPopupSendLivesManagerTextData.SelectAll, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.SelectAll).Find("SelectAllText").GetComponent<Text>());
        GetText((int)emCPopupSendLivesManagerTextData.Send, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.Send).Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupSendLivesManagerTextData.SendLive, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.FB).Find("Panel_Send").Find("Send").Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupSendLivesManagerTextData.RequestLive, transform.Find(QDefine.strLabel + (int)emCPopupSendLivesManagerLabel.FB).Find("Panel_Request").Find("Request").Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}



	#endregion
	#endregion
}
