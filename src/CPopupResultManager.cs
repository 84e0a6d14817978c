/*
 * Labels the stage-result popup one frame after it starts. Start makes only GetText calls, each
 * pairing a text id with a Text taken from mUI at the index given by a label value. Buttons are
 * reached through their strButtonText child, and plain labels through the object itself. Several
 * ids serve two targets: Invite fills both invite buttons, and No1 and Me fill both the Garo and
 * the Sero pair. Since the label values used run up to 408, mUI must hold at least 409 entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Members come in Garo and Sero pairs; Start fills both halves of the invite, No1 and Me pairs,
/// but none of the FB button or gift pairs.
/// </summary>
public enum emCPopupResultManagerLabel
{
	StageNum = 97,
	Score = 98,
	Gold = 99,
	NormalBoardText = 100,
	MissionText1 = 101,
	MissionText2 = 102,
	MissionText3 = 103,
	Retry = 104,
	Expert = 105,
	Master = 106,
	RePlay = 107,
	Next = 108,
	ButtonFBSeroText = 109,
	ButtonFBGaroText = 110,
	ButtonInviteSeroText = 111,
	ButtonInviteGaroText = 112,
	GaroFBGiftText = 113,
	SeroFBGiftText = 114,
	GaroFBGiftCount = 115,
	SeroFBGiftCount = 116,
	OfflineH = 397,
	OfflineW = 398,
	ScoreText = 399,
	GoldText = 400,
	No1Garo = 405,
	MeGaro = 406,
	No1Sero = 407,
	MeSero = 408,
}

/// <summary>
/// Start reads only Replay, Retry, Next, Invite, Level, OffLineH, OffLineW, ScoreText, GoldText,
/// No1 and Me.
/// </summary>
public enum emCPopupResultManagerTextData
{
    Connect = 41,
    PressedQuitButton = 71,
    Deadline = 72,
    RemainHp = 91,
    Retry = 114,
    Replay = 123,
    Next = 127,
    Invite = 130,
    FirstFacebook = 224,
    Roulette = 343,
    Level = 421,
	OffLineH = 444,
	OffLineW = 445,
	ScoreText = 446,
	GoldText = 447,
	No1 = 450,
	Me = 451
}

public class CPopupResultManager : CTextManager
{
	#region Fields
	public List<GameObject> mUI = new List<GameObject>();
	#endregion
	#region Methods
	// Use this for initialization
	IEnumerator Start()
    {
        yield return null;

        GetText((int)emCPopupResultManagerTextData.Replay, mUI[((int)(emCPopupResultManagerLabel.RePlay))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupResultManagerTextData.Retry, mUI[((int)(emCPopupResultManagerLabel.Retry))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
        GetText((int)emCPopupResultManagerTextData.Next, mUI[((int)(emCPopupResultManagerLabel.Next))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
      
		GetText((int)emCPopupResultManagerTextData.Invite, mUI[((int)(emCPopupResultManagerLabel.ButtonInviteGaroText))].transform.Find(QDefine.strButtonText).GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.Invite, mUI[((int)(emCPopupResultManagerLabel.ButtonInviteSeroText))].transform.Find(QDefine.strButtonText).GetComponent<Text>());

        // The Level text goes onto the StageNum object's own Text, not onto a child.
        GetText((int)emCPopupResultManagerTextData.Level, mUI[((int)(emCPopupResultManagerLabel.StageNum))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.OffLineH, mUI[((int)(emCPopupResultManagerLabel.OfflineH))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.OffLineW, mUI[((int)(emCPopupResultManagerLabel.OfflineW))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.ScoreText, mUI[((int)(emCPopupResultManagerLabel.ScoreText))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.GoldText, mUI[((int)(emCPopupResultManagerLabel.GoldText))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.No1, mUI[((int)(emCPopupResultManagerLabel.No1Garo))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.Me, mUI[((int)(emCPopupResultManagerLabel.MeGaro))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.No1, mUI[((int)(emCPopupResultManagerLabel.No1Sero))].GetComponent<Text>());
		GetText((int)emCPopupResultManagerTextData.Me, mUI[((int)(emCPopupResultManagerLabel.MeSero))].GetComponent<Text>());
		yield break;
	}
    #endregion
}
