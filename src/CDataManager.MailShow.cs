/*
 * Claims mailbox items, opens new episodes, records attendance and reports a recorded-video share
 * reward, each through one form POST to the game server built from the local user record. Three of
 * the senders use the same retry pattern. On failure they set their own break flag, show a
 * connect-fail popup whose result 1 starts the same coroutine again, and keep the first coroutine
 * spinning until a later success clears the flag. On success the mail claim applies the server's
 * deltas to the user record, the item counts, the episode tickets and the costume slots. It then
 * saves those files, rebuilds both mail lists, appends local log entries and refreshes whatever UI
 * is present. The episode-open call replaces the stored stage map with the server's copy before
 * the map builds the newly opened line.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class CDataManager : Singleton <CDataManager>
{
	public IEnumerator SendMailShowToSever (CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo, bool bNoFriend)
	{
		// The indicator goes up before the null check, so the early exit below must take it down
		// again.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (true);

		if (CFileManger.mcd_userInfo == null){
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
			yield break;
		}

		// The request carries the mail number and a snapshot of the local currencies, stage, heart
		// and item timers, so the server sees the client state as it stood when the claim was
		// made.
		string postData = "type=" + 42
			+ "&uid=" + CFileManger.mcd_userInfo.strUser_no
			+ "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
			+ "&no=" + mMailInfo.iMail_Num
			+ "&ver=" + Singleton<MyGameInfo>.Instance.VER
			+ "&os=" + Singleton<MyInfo>.Instance.myOS
			+ "&ruby=" + CFileManger.mcd_userInfo.strUser_ruby
			+ "&gold=" + CFileManger.mcd_userInfo.strUser_gold
			+ "&maxStage=" + CFileManger.mcd_userInfo.strStage_max
			+ "&heart=" + CFileManger.mcd_userInfo.strHeart
			+ "&heartTime=" + CFileManger.mcd_userInfo.strHeartTime
			+ "&ticketTime=" + CFileManger.mcd_userInfo.strTicketTime
			+ "&brushTime=" + CFileManger.mcd_userInfo.strBrushTime
			+ "&holdTime=" + CFileManger.mcd_userInfo.strHoldTime
			+ "&hammerTime=" + CFileManger.mcd_userInfo.strHammerTime;
		
		// Waiting on the POST coroutine means the callback below has run, on either branch, before
		// the wait loop checks the break flag.
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever(), postData, (jsonData, result) => {
			if(result == emWWWResult.emWWWResult_OK)
			{
				// Any positive reward type appends one entry to the reward log. The file is loaded
				// first so the new entry joins the stored list rather than replacing it.
				int nRewardType = jsonData["rewardType"].AsInt;
				if(nRewardType > 0)
				{
					SingletonNotCreate<CLogFileManager>.Instance.LoadRewardInfoFile();
					CLogFileManager.mcd_RewardInfo cdItem = new CLogFileManager.mcd_RewardInfo();
					cdItem.strNow_Time  = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					cdItem.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					cdItem.iLogin_OS	= Singleton<MyInfo>.Instance.myOS;
					cdItem.iRewardType = nRewardType;
					cdItem.iRewardItem = mMailInfo.iItem_Type;
					cdItem.iRewardCount = mMailInfo.iItem_Count;
					SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo.Add(cdItem);
					SingletonNotCreate<CLogFileManager>.Instance.SaveRewardInfoFile();
				}

				// Ruby and gold come back as amounts to add, not totals. For example, MyGold 300
				// raises lUser_gold by 300 and also reports 300 to the gold quest event. The heart
				// value is only passed to the heart timer for heart mails.
				int nMyHeart = jsonData["MyHeart"].AsInt;
				int nMyRuby = jsonData["MyRuby"].AsInt;
				int nMyGold = jsonData["MyGold"].AsInt;
				if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Heart) {
					SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(nMyHeart);
				}

				CFileManger.mcd_userInfo.lUser_ruby += nMyRuby;
				CFileManger.mcd_userInfo.lUser_gold += nMyGold;
				if (nMyGold > 0) {
					Singleton<CGameCenterManager>.Instance.Set_QuestEvent (Singleton<CGameCenterManager>.Instance.EventGetGold, nMyGold);
				}

				// These checks run before the server's itemCount values are added below, so they
				// see the count from before this claim. A count of zero or less is clamped to 0,
				// and its saved countdown keys are reset (save time "-1", total seconds -2) before
				// the purchase sound plays.
				if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Undo) {
					if (CFileManger.mcd_userInfo.iItem_Hammer <= 0) {
						CFileManger.mcd_userInfo.iItem_Hammer = 0;
						PlayerPrefs.SetInt ("UndoTimeDay", 0);
						PlayerPrefs.SetInt ("UndoTimeHour", 0);
						PlayerPrefs.SetInt ("UndoTimeMin", 0);
						PlayerPrefs.SetInt ("UndoTimeSec", 0);
						PlayerPrefs.SetString ("UndoTimeSaveTime", "-1");
						PlayerPrefs.SetFloat ("UndoTimeTotalSec", -2.0f);
						PlayerPrefs.Save();
					}
					CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.BuyGold);
				} else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Hold) {
					// Same reset as the Undo branch, but for a Hold mail, applied to the butterfly
					// count and the Hold timer keys.
					if (CFileManger.mcd_userInfo.iItem_Butterfly <= 0) {
						CFileManger.mcd_userInfo.iItem_Butterfly = 0;
						PlayerPrefs.SetInt ("HoldTimeDay", 0);
						PlayerPrefs.SetInt ("HoldTimeHour", 0);
						PlayerPrefs.SetInt ("HoldTimeMin", 0);
						PlayerPrefs.SetInt ("HoldTimeSec", 0);
						PlayerPrefs.SetString ("HoldTimeSaveTime", "-1");
						PlayerPrefs.SetFloat ("HoldTimeTotalSec", -2.0f);
						PlayerPrefs.Save();
					}
					CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.BuyGold);
				}
				else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Brush) {
					// Same reset again for a Brush mail, applied to the spray count and the Spray
					// timer keys.
					if (CFileManger.mcd_userInfo.iItem_Spray <= 0) {
						CFileManger.mcd_userInfo.iItem_Spray = 0;
						PlayerPrefs.SetInt ("SprayTimeDay", 0);
						PlayerPrefs.SetInt ("SprayTimeHour", 0);
						PlayerPrefs.SetInt ("SprayTimeMin", 0);
						PlayerPrefs.SetInt ("SprayTimeSec", 0);
						PlayerPrefs.SetString ("SprayTimeSaveTime", "-1");
						PlayerPrefs.SetFloat ("SprayTimeTotalSec", -2.0f);
						PlayerPrefs.Save();
					}
					CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.BuyGold);
				}
				else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_ItemBlock) {
					// These three item types overwrite the stored count with the mail's count
					// instead of adding to it.
					CFileManger.mcd_userInfo.iItem_block = mMailInfo.iItem_Count;
				}
				else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_ItemSunder) {
					CFileManger.mcd_userInfo.iItem_Sunder = mMailInfo.iItem_Count;
				}
				else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_ItemTime) {
					CFileManger.mcd_userInfo.iItem_time = mMailInfo.iItem_Count;
				}

				// The itemCount array is positional. Slots 0 to 3 go to spray, hammer, butterfly
				// and disjoint, in that order.
				CFileManger.mcd_userInfo.iItem_Spray += jsonData["itemCount"][0].AsInt;
				CFileManger.mcd_userInfo.iItem_Hammer += jsonData["itemCount"][1].AsInt;
				CFileManger.mcd_userInfo.iItem_Butterfly += jsonData["itemCount"][2].AsInt;
				CFileManger.mcd_userInfo.iItem_Disjoint += jsonData["itemCount"][3].AsInt;

				bool bEpisodeShow = false;

				// A ticket mail compares each of the three stored friend tickets with the server's
				// values. Any difference restarts the ticket timer with 1, and then all three are
				// overwritten. The episode is flagged to show only when none of the three new
				// values is "-1".
				if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_EpisodeTicket){
					bool bTicketSet = false;

					string sEpisodeTicket1 = jsonData["episodeTicket1"];
					string sEpisodeTicket2 = jsonData["episodeTicket2"];
					string sEpisodeTicket3 = jsonData["episodeTicket3"];

					if(!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals(sEpisodeTicket1))		bTicketSet = true;
					if(!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals(sEpisodeTicket2))		bTicketSet = true;
					if(!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals(sEpisodeTicket3))		bTicketSet = true;

					if(bTicketSet){
						Singleton<CTicketTimeManager>.Instance.ReSet_TicketTime (1);
					}

					SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = jsonData["episodeTicket1"];
					SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = jsonData["episodeTicket2"];
					SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = jsonData["episodeTicket3"];

					if(!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals("-1") &&
						!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals("-1") &&
						!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals("-1"))
					{
						bEpisodeShow = true;
					}
				}

				// The user file is saved here, after the currency, item and ticket changes and
				// before the costume slots are handled.
				CFileManger.SaveUserInfoFile();

				SimpleJSON.JSONNode jsonNode_SlotList = jsonData["slotList"].AsArray;
				SingletonNotCreate<CFileManger>.Instance.LoadCostumeSlotFile();
				// Each slot row is [slotIndex, dressIndex, state]. Element 0 is read once to look
				// up an existing slot and a new one is made if none exists. Then nArrayCount walks
				// 0, 1 and 2 to fill the fields, so the index is read twice.
				for (int i=0; i<jsonNode_SlotList.Count; i++) {
					SimpleJSON.JSONArray arrayItem = jsonNode_SlotList[i].AsArray;
					int nArrayCount = 0;
					int nSlotIndex = arrayItem[nArrayCount].AsInt;
					CFileManger.mcd_CostumeSlot mcdCostumeSlot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot (nSlotIndex);
					if(mcdCostumeSlot == null){
						mcdCostumeSlot = new CFileManger.mcd_CostumeSlot();
					}
					mcdCostumeSlot.iSlotIndex    = arrayItem[nArrayCount++].AsInt;
					mcdCostumeSlot.iDressIndex    = arrayItem[nArrayCount++].AsInt;
					mcdCostumeSlot.iSlotState    = arrayItem[nArrayCount++].AsInt;
					SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot(mcdCostumeSlot);
				}
				SingletonNotCreate<CFileManger>.Instance.SaveCostumeSlotFile();

				// Of the types that pass this exclusion list, only EpisodeChance does anything
				// here. It appends a send-log entry whose receiver is the mail's sender ID when
				// there is no friend record, and the friend's key otherwise.
				if((mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_Heart) &&
					(mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_PossibleRuby) &&
					(mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_PossibleGold)&&
					(mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_CanvasHeart)&&
					(mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_FriendTicket)&&
					(mMailInfo.iItem_Type != (int)emMailItemType.emMailItemType_NicknameTicket)
				   )
				{
					if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_EpisodeChance) {
						SingletonNotCreate<CLogFileManager>.Instance.LoadEpisodeSendInfoFile ();
						CLogFileManager.mcd_EpisodeSendInfo cdItem = new CLogFileManager.mcd_EpisodeSendInfo ();
						cdItem.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime ();
						cdItem.strLanguage_Code = CEncPlayerPreData.GetEncString (Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
						cdItem.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
						if (bNoFriend) {
							cdItem.strReceiveUserID = mMailInfo.strSend_FBID;
						} else {
							cdItem.strReceiveUserID = mFriendInfo.strFBUser_Key;
						}
						SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Add (cdItem);
						SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeSendInfoFile ();
						if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
							StartCoroutine (SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendEpisodeSendAllInfo ());
						}
					}
				}

				// Ach ReceiveHeart
				int nTempHeart = jsonData["heartReceive"].AsInt;
				// The server's heartReceive count feeds the receive-heart achievement check on
				// every successful claim.
				Singleton<CGameCenterManager>.Instance.Check_AchReceiveHeart (nTempHeart);

				// The map UI is refreshed only when the loaded scene and the scene-change manager
				// both say MapScene. The top bar is refreshed whenever its instance exists.
				if(Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo ();
				}
				if(SingletonNotCreate<CGameUITopManager>.Instance != null)
				{
					SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				}

				// Both mail lists are emptied before parsing, so a short or missing list in the
				// response leaves that list empty.
				SingletonNotCreate<CFileManger>.Instance.listRequestMail.Clear ();
				SingletonNotCreate<CFileManger>.Instance.listGiftMail.Clear ();

				string strTemp = jsonData[receiveJsonKey_mailRequestlist].ToString();
				// JSON text of 10 characters or fewer is treated as no mail. For example, an empty
				// array "[]" is 2 characters and is skipped.
				if(strTemp.Length > 10)
				{
					SimpleJSON.JSONNode JsonData_mailRequestlist = SimpleJSON.JSONNode.Parse(strTemp);
					SimpleJSON.JSONArray listMail_array = JsonData_mailRequestlist.AsArray;

					for(int i=0; i<listMail_array.Count; i++)
					{
						CFileManger.mcd_Mail mailInfo = new CFileManger.mcd_Mail();
						// Each mail row has nine positional columns: number, type, time, sender DB
						// number, sender name, message, count, sender ID and kind.
						mailInfo.iMail_Num = listMail_array[i] [0].AsInt;
						mailInfo.iItem_Type = listMail_array[i] [1].AsInt;
						mailInfo.iItem_Time = listMail_array[i] [2].AsInt;
						mailInfo.iSendUser_DBNum = listMail_array[i] [3].AsInt;
						mailInfo.strSendUser_Name = (string)listMail_array[i] [4];
						mailInfo.strMessage = (string)listMail_array[i] [5];
						mailInfo.iItem_Count = listMail_array[i] [6].AsInt;
						mailInfo.strSend_FBID = listMail_array[i] [7];
						mailInfo.iItemKind = listMail_array[i] [8].AsInt;
						SingletonNotCreate<CFileManger>.Instance.listRequestMail.Add (mailInfo);
					}
				}
				strTemp = jsonData[receiveJsonKey_mailGiftlist].ToString();
				if(strTemp.Length > 10)
				{
					SimpleJSON.JSONNode JsonData_mailGiftlist = SimpleJSON.JSONNode.Parse(strTemp);
					SimpleJSON.JSONArray listGift_array = JsonData_mailGiftlist.AsArray;
					
					for(int i=0; i<listGift_array.Count; i++)
					{
						CFileManger.mcd_Mail mailInfo = new CFileManger.mcd_Mail();
						// Gift rows use the same nine-column layout as request rows.
						mailInfo.iMail_Num = listGift_array[i] [0].AsInt;
						mailInfo.iItem_Type = listGift_array[i] [1].AsInt;
						mailInfo.iItem_Time = listGift_array[i] [2].AsInt;
						mailInfo.iSendUser_DBNum = listGift_array[i] [3].AsInt;
						mailInfo.strSendUser_Name = (string)listGift_array[i] [4];
						mailInfo.strMessage = (string)listGift_array[i] [5];
						mailInfo.iItem_Count = listGift_array[i] [6].AsInt;
						mailInfo.strSend_FBID = listGift_array[i] [7];
						mailInfo.iItemKind = listGift_array[i] [8].AsInt;
						SingletonNotCreate<CFileManger>.Instance.listGiftMail.Add (mailInfo);
					}
				}

				//보낸 친구 정보
				if(!bNoFriend)
				{			
					// A mail with sender DB number 0 searches for "0" instead of the friend's DB
					// number. A foreach gives no index, so nFriendCount tracks the position of the
					// match whose iPossible_Heart is cleared.
					string sSendFBDnum = "0";
					if(mMailInfo.iSendUser_DBNum != 0)
					{
						sSendFBDnum = mFriendInfo.strDB_Num;
					}

					int nFriendCount = 0;
					if(mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_RequestHeart)
					{
						foreach(CFileManger.mcd_FacebookUserInfo mFbInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
						{
							string sFBDnum = mFbInfo.strDB_Num;
							if(sFBDnum.Equals(sSendFBDnum))
							{
								SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[nFriendCount].iPossible_Heart = 0;
								break;
							}
							nFriendCount ++;
						}
					}
				}
							
				// Request-heart and episode-chance claims show the sent-message popup and rebuild
				// the request tab, but only while the mailbox popup exists. All other types take
				// the gift path and write a present-log entry.
				if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_RequestHeart || mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_EpisodeChance)
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FinishSendMessage);
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemRequest();
					}
				}
				else
				{
					// For this type, a completed ticket set hands off to the ticket display.
					// Otherwise the gift tab is rebuilt like any other gift.
					if (mMailInfo.iItem_Type == 505)
					{
						if(bEpisodeShow){
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Destroy_AndShowTicket();
						}else{
							if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
								SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemGift();
						}
					}
					else
					{
						if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemGift();
					}

					SingletonNotCreate<CLogFileManager>.Instance.LoadPresentInfoFile();

					CLogFileManager.mcd_PresentInfo cdItem = new CLogFileManager.mcd_PresentInfo();
					cdItem.strNow_Time =  SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					cdItem.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					cdItem.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
					// Sender DB number 0 logs sender "0". Otherwise the sender is the mail's ID
					// when there is no friend record, and the friend's key when there is one.
					if(mMailInfo.iSendUser_DBNum == 0)
					{
						cdItem.strSendUserID = "0";
					}
					else
					{
						if (bNoFriend)
						{
							cdItem.strSendUserID = mMailInfo.strSend_FBID;
						}
						else
						{
							cdItem.strSendUserID = mFriendInfo.strFBUser_Key;
						}
					}

					cdItem.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex ();
					// All reward fields default to "0" and exactly one group is filled. For
					// example, a PossibleGold mail with count 500 logs strGetGold "500" and leaves
					// the item index and count at "0". Unlisted types log their type and count as
					// the item.
					cdItem.strGetItemIdx = "0";
					cdItem.strGetItemCount = "0";

					cdItem.strGetRuby = "0";
					cdItem.strGetGold = "0";
					cdItem.strGetHeart = "0";
					cdItem.strGetCanvasHeart = "0";
					if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_PossibleRuby) {
						cdItem.strGetRuby = "" + mMailInfo.iItem_Count;
					}
					else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_PossibleGold) {
						cdItem.strGetGold = "" + mMailInfo.iItem_Count;
					}
					else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Heart) {
						cdItem.strGetHeart = "" + mMailInfo.iItem_Count;
					}
					else if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_CanvasHeart) {
						cdItem.strGetCanvasHeart = "" + mMailInfo.iItem_Count;
					}
					else {
						cdItem.strGetItemIdx = "" + mMailInfo.iItem_Type;
						cdItem.strGetItemCount = "" + mMailInfo.iItem_Count;
					}

					// The reward type read at the start of the callback is reused here as the
					// log's mail type, including values of 0 or less.
					cdItem.iMailType = nRewardType;

					SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add (cdItem);
					SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();

					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendPresentAllInfo());
					}
				}
				// A heart from a real friend who can currently receive hearts (iPossible_Heart 1)
				// triggers a send-lives message back to that friend.
				if (mMailInfo.iItem_Type == (int)emMailItemType.emMailItemType_Heart && !bNoFriend && mMailInfo.iSendUser_DBNum != 0)
				{
					if(mFriendInfo.iPossible_Heart == 1)
					StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForFacebook(mFriendInfo.strFBUser_Key, mFriendInfo.strDB_Num, mFriendInfo.strNick_Name, 0, CLocalizeManager.GetLocalizeText("ID_Data_HelpFriend"), Map_Define.emPopupFriendType.emPopupFriendType_SendLives, gameObject, false, false));
				}

				// Clearing the flag releases the wait loop, both in this coroutine and in the
				// first one that is still waiting after an earlier failure.
				isBreakMailShowToSever = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);

				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				// On failure the flag stays set, so the caller's coroutine keeps waiting. A popup
				// result of 1 starts a fresh attempt with the same mail and friend, and only that
				// attempt's success ends the wait.
				Singleton<MyInfo>.Instance.isOnline = false;

				isBreakMailShowToSever = true;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate (Map_Define.emMessagePopupType mPopupType, int nResult) {
					if (nResult == 1) {
						StartCoroutine(SendMailShowToSever (mMailInfo, mFriendInfo, bNoFriend));
					}
				});
			}
		}));

		// The flag is a shared field, not a local. Whichever attempt succeeds first releases every
		// coroutine waiting on it.
		while(isBreakMailShowToSever){
			yield return 0;
		}
		
		// One extra frame is yielded after the wait ends, before the coroutine finishes.
		yield return 0;
	}

	/// <summary>
	/// Opens a new episode on the server and rebuilds the stored stage map from the reply. It uses
	/// the same indicator, break-flag and retry handling as the mail claim, and finishes by
	/// starting the map's open-line coroutine.
	/// </summary>
	public IEnumerator SendEpisodeOpenToServer ()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (true);
		
		if (CFileManger.mcd_userInfo == null){
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
			yield break;
		}
		
		string postData = "type=" + 53 
			+ "&uid=" + CFileManger.mcd_userInfo.strUser_no
			+ "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
			+ "&ver=" + Singleton<MyGameInfo>.Instance.VER
			+ "&os=" + Singleton<MyInfo>.Instance.myOS;
		
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever(), postData, (jsonData, result) => {
			if(result == emWWWResult.emWWWResult_OK)
			{	
				// The stage-max value from the server replaces the local string outright and is
				// saved before the stage map is rebuilt.
				CFileManger.mcd_userInfo.strStage_max = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_stage_max];
				CFileManger.SaveUserInfoFile();
				
				// The local stage map is cleared before parsing. An empty syncstagemap array
				// therefore leaves it empty, and that empty map is still saved.
				SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Clear();
				SimpleJSON.JSONArray jsonNode_SycStageMap = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageMap_syncstagemap].AsArray;
				
				int nType = 0;
				for (int i = 0; i < jsonNode_SycStageMap.Count; i++){
					// The column counter restarts for each row. Every row is read as 19 positional
					// integers, in the exact order of the assignments below.
					nType = 0;
					CFileManger.mcd_StageMapInfoNew cdSync = new CFileManger.mcd_StageMapInfoNew();
					
					cdSync.iStage_Number = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iLine_Number = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iLine_Type = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iLine_Turn = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iLine_End = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iEpisode_Number = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iEpisode_End = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					
					cdSync.iBoss_Type = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_type = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iButton_PosX = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iButton_PosY = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_ClearCount = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_score = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_star = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_Rank = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.nOpenMode = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_AllClear  = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iStage_Open  = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					cdSync.iEpisode_Open  = jsonNode_SycStageMap[i].AsArray[nType++].AsInt;
					
					SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Add (cdSync);
				}
				
				SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();
				
				// Clearing iEpisodeNew and saving happen after the stage map is stored, and the
				// ticket timer is paused before the open line is created.
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
				SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
				
				Singleton<CTicketTimeManager>.Instance.Pause_CheckTime ();

				StartCoroutine(SingletonNotCreate<CMapManager>.Instance.Craete_OpenLine());

				// Success clears this call's own break flag, which ends the wait loop below in
				// every coroutine waiting on it.
				isBreakSendEpisodeOpenToServer = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;

				isBreakSendEpisodeOpenToServer = true;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate (Map_Define.emMessagePopupType mPopupType, int nResult) {
					if (nResult == 1) {
						StartCoroutine(SendEpisodeOpenToServer ());
					}
				});
			}
		}));

		// Waits while a failed attempt is still pending a retry. A popup result of 1 starts a new
		// coroutine, and the new coroutine's success clears the shared flag.
		while(isBreakSendEpisodeOpenToServer){
			yield return 0;
		}
		
		yield return 0;
	}

	/// <summary>
	/// Sends the attendance request with only the identity, version and OS fields. It shows no busy
	/// indicator, but otherwise uses the same break-flag retry pattern as the other senders.
	/// </summary>
	public IEnumerator SendAttendToServer ()
	{		
		if (CFileManger.mcd_userInfo == null){
			yield break;
		}
		
		string postData = "type=" + 43 
			+ "&uid=" + CFileManger.mcd_userInfo.strUser_no
			+ "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
			+ "&ver=" + Singleton<MyGameInfo>.Instance.VER
			+ "&os=" + Singleton<MyInfo>.Instance.myOS;
		
		// The reply body is not read. Only the result decides whether the flag is cleared or the
		// connect-fail popup appears.
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever(), postData, (jsonData, result) => {
			if(result == emWWWResult.emWWWResult_OK)
			{
				isBreakSendAttendToServer = false;
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				isBreakSendAttendToServer = true;
				Singleton<MyInfo>.Instance.isOnline = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate (Map_Define.emMessagePopupType mPopupType, int nResult) {
					if (nResult == 1) {
						StartCoroutine(SendAttendToServer ());
					}
				});
			}
		}));
		
		// The loop holds the caller until some attempt succeeds. If the popup is dismissed with
		// any result other than 1, the flag stays true and the loop keeps waiting.
		while(isBreakSendAttendToServer){
			yield return 0;
		}
		
		yield return 0;
	}

	/// <summary>
	/// Sends the video-share reward request with identity, version and OS only. It has no break
	/// flag, popup or wait loop, and ends once the POST coroutine returns.
	/// </summary>
	public IEnumerator SendRewardShareRecordVideoToServer ()
	{		
		if (CFileManger.mcd_userInfo == null){
			yield break;
		}
		
		string postData = "type=" + 46
			+ "&uid=" + CFileManger.mcd_userInfo.strUser_no
			+ "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
			+ "&ver=" + Singleton<MyGameInfo>.Instance.VER
			+ "&os=" + Singleton<MyInfo>.Instance.myOS;
		
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever(), postData, (jsonData, result) => {
			if(result == emWWWResult.emWWWResult_OK)
			{
				// Both branches set isOnline to true, so the result of this request does not
				// change the online state.
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = true;
			}
		}));
	}
}
