/*
 * Holds the message popup's label and text-id enums and the part of the partial
 * CPopupMessageManager that labels its widgets. After one frame, Start passes four text ids to
 * GetText, each with the Text under the QDefine.strButtonText child of an mUI entry chosen by the
 * label enum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CTextManager;

/// <summary>
/// Values double as mUI indices, Title 0 through ButtonNo 5; Start reads indices 0 to 3, so mUI
/// must hold at least four objects.
/// </summary>
public enum emCPopupMessageManagerLabel
{
	Title = 0,
	Text,
	ButtonOk,
	ButtonRetry,
	ButtonYes,
	ButtonNo
}
public enum emCPopupMessageManagerTextData
{
	ConnectFailTitle = 0,
	ConnectFailText = 3,
    UsedItem = 22,
    NewUpdate = 45,
    DeviceCheckTextDataTitle = 55,
    DeviceCheckTextDataText = 56,
    TimeOverTextDataTitle = 64,
    TimeOverTextDataText = 65,
    Retry = 113,
	Ok = 117,
	Invite = 129,
    Confirm = 155,
	Cancel = 171,
	UPDATE = 287,
	MESSAGETITLE = 289,
    FaceBookTitle = 483,
    FaceBookDesc = 484
}
public partial class CPopupMessageManager
{
	#region Fields
	public List<GameObject> mUI = new List<GameObject>();
	#endregion
	#region Methods
	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCPopupMessageManagerTextData.Ok, mUI[((int)(emCPopupMessageManagerLabel.ButtonOk))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupMessageManagerTextData.Retry, mUI[((int)(emCPopupMessageManagerLabel.ButtonRetry))].transform.Find(QDefine.strButtonText).GetComponent<Text>());

		// The Title and Text entries are also reached through a strButtonText child, so those
		// objects need that child as well.
		GetText((int)emCPopupMessageManagerTextData.ConnectFailTitle, mUI[((int)(emCPopupMessageManagerLabel.Title))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupMessageManagerTextData.ConnectFailText, mUI[((int)(emCPopupMessageManagerLabel.Text))].transform.Find(QDefine.strButtonText).GetComponent<Text>());

		yield break;
	}
    #endregion
}
