/*
 * Fills the welcome popup as part of the partial CWelcomeManager. Start waits a frame, labels the
 * fixed headings through GetText, then rewrites the title by replacing "15%" with the first
 * welcomeOfflineHeart value. The numbers shown depend on Global._instance.IsConnectFaceBook:
 * connected players see a level taken from a new ID_Name_UID, or 1 when there are no synced
 * friends, while others see their total cleared stages from GameManager. Both branches show the
 * level limit, gold and cash from GameGlobal. Every widget is a child named QDefine.strLabel plus
 * its label number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static CTextManager;

public enum emCWelcomeManagerLabel
{
	Text = 226,
	Use1 = 227,
	Use2 = 228,
	LevelTitle1 = 229,
	LevelTitle2 = 230,
	GoldTitle1 = 231,
	GoldTitle2 = 232,
	RubyTitle1 = 233,
	RubyTitle2 = 234,
	Level1 = 235,
	Level2 = 236,
	Gold1 = 237,
	Gold2 = 238,
	Ruby1 = 239,
	Ruby2 = 240,
	Title = 335,
	MiniTitle1 = 366,
	MiniTitle2 = 367
}
public enum emCWelcomeManagerTextData
{
    Gold = 204,
    Ruby = 208,
    Level = 220,
    USE = 221,
    SaveServer = 222,
	Title = 374,
	MiniTitle1 = 414,
	MiniTitle2 = 415
}
public partial class CWelcomeManager
{
	#region Methods

	#region Callbacks

	// Use this for initialization
	IEnumerator Start()
	{
		yield return null;

		GetText((int)emCWelcomeManagerTextData.SaveServer, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Text).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.USE, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Use1).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.USE, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Use2).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Level, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.LevelTitle1).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Level, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.LevelTitle2).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Gold, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.GoldTitle1).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Gold, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.GoldTitle2).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Ruby, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.RubyTitle1).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.Ruby, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.RubyTitle2).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.MiniTitle1, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.MiniTitle1).GetComponent<Text>());
		GetText((int)emCWelcomeManagerTextData.MiniTitle2, transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.MiniTitle2).GetComponent<Text>());
		// The replace acts only if the title's current text contains "15%", and it works on
		// whatever the title holds at this moment; for example, with welcomeOfflineHeart[0] equal
		// to 20 that part becomes "20%".
		transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Title).GetComponent<Text>().text = transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Title).GetComponent<Text>().text.Replace("15%", QDefine.welcomeOfflineHeart[0].ToString() + "%");


		// In this branch Level1 shows 1 when the synced friend list is empty; otherwise the level
		// comes from avg_arrow on the newly created ID_Name_UID.
		if (Global._instance.IsConnectFaceBook())
		{
			NetData_Postaction.ID_Name_UID kakaoID = new NetData_Postaction.ID_Name_UID();
			//친구 있는지 체크
			if (Global._instance.syncFacebookFriends.Count <= 0)
				transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Level1).GetComponent<Text>().text = "1";
			else
				transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Level1).GetComponent<Text>().text = QFunc.CommaString((int)(kakaoID.avg_arrow.level));

			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Level2).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeBackLevelLimit);
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Gold1).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeGold);
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Ruby1).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeCash);
		}
		else {
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Level1).GetComponent<Text>().text = QFunc.CommaString((int)(GameManager.Instance.GetTotalSuccessStage()));
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Level2).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeBackLevelLimit);
			// The argument here is a string rather than an int: gold 500 and an item count of 3
			// build "500x3" before CommaString receives it.
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Gold1).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeGold + "x" + QDefine.welcome_Offline_ItemCountItemGold);
			transform.Find(QDefine.strLabel + (int)emCWelcomeManagerLabel.Ruby1).GetComponent<Text>().text = QFunc.CommaString(GameGlobal.welcomeCash);
		}


		
		yield break;
	}



	#endregion
	#endregion
}
