/*
 * Labels the ticket popup a frame after it starts. Start passes text ids to GetText with Texts
 * reached through mUI at the indices given by the label enum. It fills the unlock button text, the
 * ask-friends text on whichever of two children exists, and the day, hour and minute headings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum emCPopupTicketManagerLabel
{
    UnLock = 193,
    AskFriend = 194,
	NewEpisode = 195,
    FBGiftText = 196,
    FBGiftCount = 197,

    Time0 = 198,
    Time1 = 199,
    Time2 = 200,

    TimeTitle0 = 201,
    TimeTitle1 = 202,
    TimeTitle2 = 203,

	Cost = 204,
	Title = 392
}

/// <summary>
/// Hours and Minutes follow Days implicitly as 218 and 219.
/// </summary>
public enum emCPopupTicketManagerTextData
{
	Connect = 140,
	NewEpisode = 158,
	Unlock = 160,

	Askfriends = 162,
	Days = 217,
	Hours,
	Minutes,
	Title = 439
}

public class CPopupTicketManager : CTextManager
{
    #region Fields
    public List<GameObject> mUI = new List<GameObject>();
    #endregion
    #region Methods
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;

       

        GetText((int)emCPopupTicketManagerTextData.Unlock, mUI[((int)(emCPopupTicketManagerLabel.UnLock))].transform.Find("Button_Unlock").Find(QDefine.strButtonText).GetComponent<Text>());
        // Each child is checked before use, so the AskFriend entry may hold a strLabelNonClickText
        // child, a Button_Skip button, both or neither; every one present receives the same
        // Askfriends text.
        if (mUI[(int)(emCPopupTicketManagerLabel.AskFriend)].transform.Find(QDefine.strLabelNonClickText) != null)
            GetText((int)emCPopupTicketManagerTextData.Askfriends, mUI[((int)(emCPopupTicketManagerLabel.AskFriend))].transform.Find(QDefine.strLabelNonClickText).GetComponent<Text>());
        if (mUI[(int)(emCPopupTicketManagerLabel.AskFriend)].transform.Find("Button_Skip") != null)
            GetText((int)emCPopupTicketManagerTextData.Askfriends, mUI[((int)(emCPopupTicketManagerLabel.AskFriend))].transform.Find("Button_Skip").Find(QDefine.strButtonText).GetComponent<Text>());
        
        GetText((int)emCPopupTicketManagerTextData.Days, mUI[((int)(emCPopupTicketManagerLabel.TimeTitle0))].GetComponent<Text>());
        GetText((int)emCPopupTicketManagerTextData.Hours, mUI[((int)(emCPopupTicketManagerLabel.TimeTitle1))].GetComponent<Text>());
        GetText((int)emCPopupTicketManagerTextData.Minutes, mUI[((int)(emCPopupTicketManagerLabel.TimeTitle2))].GetComponent<Text>());


        yield break;
    }
    #endregion
}
