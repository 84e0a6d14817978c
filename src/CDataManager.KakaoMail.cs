/*
 * Fetches the player's mailbox and claims mail from it through two coroutines, each posting a
 * form-encoded request to the game server and waiting until its response callback has run. The
 * mailbox fetch rebuilds the request and gift mail lists held by CFileManger and syncs user data
 * from the reply. The claim call takes one mail or all of them, applies ruby, gold, hearts and
 * items from the response, writes local log files, shows toasts and then rebuilds the same two
 * lists. Each coroutine has its own busy flag: it is raised before the request, cleared only on a
 * successful response, and polled once a frame at the end. On failure a connection popup offers a
 * retry that restarts the coroutine with the same arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// Requests the mailbox contents and, on an OK response, replaces both mail lists with the
	/// server's copy and opens the mailbox popup if the map scene is loaded. The coroutine does not
	/// finish until isBreakKakaoMailBoxToServer is false, and only the success branch of a response
	/// sets it false.
	/// </summary>
	public IEnumerator SendKakaoMailBoxToServer()
	{
		// The flag is raised before the null check, so if there is no user info the coroutine
		// exits with the flag still true; the indicator is hidden again.
		isBreakKakaoMailBoxToServer = true;
		// The indicator shown here is hidden again on every exit path: the early return below, the
		// success branch and the failure branch.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		if (CFileManger.mcd_userInfo == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			yield break;
		}
		// The body is the request type, the shared basePostData fields, then whatever
		// SendUserDataSyc appends; SetUserDataSyc later receives the whole response.
		string postData = "type=10040" + basePostData + SendUserDataSyc();
		// The POST coroutine is awaited, and the callback receives the parsed response and a
		// result code. Only emWWWResult_OK takes the success path; any other result goes to the
		// retry popup.
		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(),postData, new CWWWManager.FuncCallBack((SimpleJSON.JSONNode jsonData, emWWWResult result) => {
			if (result == emWWWResult.emWWWResult_OK)
			{
				// Both lists are emptied before parsing, so a response whose mail fields are too
				// short leaves them empty rather than keeping earlier entries.
				SingletonNotCreate<CFileManger>.Instance.listRequestMail.Clear();
				SingletonNotCreate<CFileManger>.Instance.listGiftMail.Clear();
				// ToString turns the node back into JSON text. Text of ten characters or fewer,
				// such as an empty array, counts as no mail and is not parsed.
				string mailmessage = jsonData["mailMessage"].ToString();
				if (mailmessage.Length > 10)
				{
					// Each element is itself an array read by position: 0 mail number, 1 item
					// type, 2 item count, 3 item time, 4 sender DB number, 5 sender name, 6 sender
					// channel ID, 7 message, 8 valid time.
					SimpleJSON.JSONArray getMailInfo = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
					for (int i = 0; i < getMailInfo.Count; i++)
					{
						CFileManger.mcd_Mail mcd_mail = new CFileManger.mcd_Mail();
						mcd_mail.iMail_Num = getMailInfo[i][0].AsInt;
						mcd_mail.iItem_Type = getMailInfo[i][1].AsInt;
						mcd_mail.iItem_Count = getMailInfo[i][2].AsInt;
						mcd_mail.strItem_Time = (string)getMailInfo[i][3];
						mcd_mail.iSendUser_DBNum = getMailInfo[i][4].AsInt;
						mcd_mail.strSendUser_Name = (string)getMailInfo[i][5];
						mcd_mail.strSend_FBID = (string)getMailInfo[i][6];
						mcd_mail.strMessage = (string)getMailInfo[i][7];
						mcd_mail.strValid_Time = (string)getMailInfo[i][8];
						// iLeaveUser becomes 1 when the sender's channel ID matches an entry in
						// ListFacebookPlayedFriendInfo and 0 otherwise. The claim coroutine reads
						// it to pick the no-user toast for a heart mail and to decide whether to
						// write a present log.
						CFileManger.mcd_FacebookUserInfo mcd_userinfo1 = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find((CFileManger.mcd_FacebookUserInfo Tempdata) => Tempdata.strChannel_ID.Equals(mcd_mail.strSend_FBID));
						if (mcd_userinfo1 == null)
						{
							mcd_mail.iLeaveUser = 0;
						}
						else
						{
							mcd_mail.iLeaveUser = 1;
						}
						SingletonNotCreate<CFileManger>.Instance.listRequestMail.Add(mcd_mail);
					}
				}
				mailmessage = jsonData["mailGift"].ToString();
				if (mailmessage.Length > 10)
				{
					// Gift entries use the same nine-field layout but are marked iLeaveUser = 1
					// without any friend lookup.
					SimpleJSON.JSONArray getMailInfo2 = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
					for (int j = 0; j < getMailInfo2.Count; j++)
					{
						CFileManger.mcd_Mail mcd_mail2 = new CFileManger.mcd_Mail();
						mcd_mail2.iMail_Num = getMailInfo2[j][0].AsInt;
						mcd_mail2.iItem_Type = getMailInfo2[j][1].AsInt;
						mcd_mail2.iItem_Count = getMailInfo2[j][2].AsInt;
						mcd_mail2.strItem_Time = (string)getMailInfo2[j][3];
						mcd_mail2.iSendUser_DBNum = getMailInfo2[j][4].AsInt;
						mcd_mail2.strSendUser_Name = (string)getMailInfo2[j][5];
						mcd_mail2.strSend_FBID = (string)getMailInfo2[j][6];
						mcd_mail2.strMessage = (string)getMailInfo2[j][7];
						mcd_mail2.strValid_Time = (string)getMailInfo2[j][8];
						mcd_mail2.iLeaveUser = 1;
						SingletonNotCreate<CFileManger>.Instance.listGiftMail.Add(mcd_mail2);
					}
				}
				// User data is synced only after both lists are rebuilt, and the UI refreshes run
				// after the sync so they show the synced values.
				SetUserDataSyc(jsonData, true);
				// Either UI manager may be absent in the current scene, so each refresh is guarded
				// by a null check.
				if (SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				}
				if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				{
					SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				}
				// Clearing the flag ends the wait loop at the bottom of this coroutine. The field
				// is shared, so it also releases an earlier run of this coroutine that is still
				// waiting after a failure.
				isBreakKakaoMailBoxToServer = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				Singleton<MyInfo>.Instance.isOnline = true;
				// The popup is created only when the map scene is loaded; in other scenes the
				// lists are refreshed without opening it.
				if (Application.loadedLevelName.Equals("MapScene"))
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMailBox();
				}
			}
			else
			{
				// The flag stays raised on failure, so the wait loop below keeps yielding. A retry
				// chosen in the popup (result 1) starts a fresh coroutine, and its success clears
				// the flag.
				isBreakKakaoMailBoxToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(SendKakaoMailBoxToServer());
					}
				});
			}
		})));
		while(isBreakKakaoMailBoxToServer) yield return (int)0;
		// Once the flag clears, the coroutine waits one more frame before it ends.
		yield return (int)0;
	}

	/// <summary>
	/// Claims mail on the server: either the single mail in mMailInfo or, with bAll set, every mail
	/// at once. With bAll set, mMailInfo is never read here or in the callback. In the single-mail
	/// path, mFriendInfo and bNoFriend decide the logged IDs, the friend-state update and the toast
	/// chosen.
	/// </summary>
	public IEnumerator SendKakaoMailShowToServer(CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo, bool bNoFriend, bool bAll)
	{
		// The same early-exit rule as the mailbox fetch applies: with no user info the coroutine
		// returns while isBreakKakaoMailShowToServer is still raised.
		isBreakKakaoMailShowToServer = true;
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		if (CFileManger.mcd_userInfo == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			yield break;
		}
		// allView is sent as 1 to claim all and 0 otherwise. ids carries the mail number, or -1
		// when claiming all.
		int nAll = (!bAll) ? 0 : 1;
		int nMailNum = -1;
		if (!bAll)
		{
			nMailNum = mMailInfo.iMail_Num;
		}
		// In both modes the request also carries the friend channel ID string returned by
		// GetKakaoFriendCID.
		string StrIDs = GetKakaoFriendCID();
		string postData = "type=10041" + basePostData + "&ids=" + nMailNum + "&allView=" + nAll + "&friendCid=" + StrIDs;
		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(),postData, new CWWWManager.FuncCallBack((SimpleJSON.JSONNode jsonData, emWWWResult result) => {
			if (result == emWWWResult.emWWWResult_OK)
			{
				if (bAll)
				{
					// Go by the keys, not the names: ruby holds the mailHeart count used for the
					// heart top-up, and heart holds the ruby balance written to lUser_ruby.
					int ruby = jsonData["mailHeart"].AsInt;
					int heart = jsonData["ruby"].AsInt;
					CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
					// Hearts are topped up only to five. The amount added is the smaller of the
					// mail heart count and 5 - iHeart. For example, iHeart 3 with a count of 4
					// gives 3 + 4 >= 5, so 2 is added. iHeart 1 with a count of 2 adds 2, and
					// iHeart 5 gives 0, so nothing is added.
					if (ruby > 0 && CFileManger.mcd_userInfo.iHeart <= 5)
					{
						int plushearttime = 0;
						if (CFileManger.mcd_userInfo.iHeart + ruby >= 5)
						{
							plushearttime = 5 - CFileManger.mcd_userInfo.iHeart;
						}
						else
						{
							plushearttime = ruby;
						}
						if (plushearttime > 0)
						{
							SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(plushearttime);
						}
					}
					// Gold and the ruby balance are set from the response before SaveUserInfoFile
					// writes the user info.
					CFileManger.mcd_userInfo.lUser_ruby = heart;
					SetMyItem(jsonData["myItem"].AsArray);
					CFileManger.SaveUserInfoFile();
					// After claiming all, the lists are rebuilt from the response the same way the
					// mailbox fetch does it, including the friend lookup for iLeaveUser.
					SingletonNotCreate<CFileManger>.Instance.listRequestMail.Clear();
					SingletonNotCreate<CFileManger>.Instance.listGiftMail.Clear();
					string mailmessage = jsonData["mailMessage"].ToString();
					if (mailmessage.Length > 10)
					{
						SimpleJSON.JSONArray getMailInfo = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
						for (int j = 0; j < getMailInfo.Count; j++)
						{
							CFileManger.mcd_Mail mcd_mail = new CFileManger.mcd_Mail();
							mcd_mail.iMail_Num = getMailInfo[j][0].AsInt;
							mcd_mail.iItem_Type = getMailInfo[j][1].AsInt;
							mcd_mail.iItem_Count = getMailInfo[j][2].AsInt;
							mcd_mail.strItem_Time = (string)getMailInfo[j][3];
							mcd_mail.iSendUser_DBNum = getMailInfo[j][4].AsInt;
							mcd_mail.strSendUser_Name = (string)getMailInfo[j][5];
							mcd_mail.strSend_FBID = (string)getMailInfo[j][6];
							mcd_mail.strMessage = (string)getMailInfo[j][7];
							mcd_mail.strValid_Time = (string)getMailInfo[j][8];
							CFileManger.mcd_FacebookUserInfo mcd_userinfo1 = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find((CFileManger.mcd_FacebookUserInfo Tempdata) => Tempdata.strChannel_ID.Equals(mcd_mail.strSend_FBID));
							if (mcd_userinfo1 == null)
							{
								mcd_mail.iLeaveUser = 0;
							}
							else
							{
								mcd_mail.iLeaveUser = 1;
							}
							SingletonNotCreate<CFileManger>.Instance.listRequestMail.Add(mcd_mail);
						}
					}
					mailmessage = jsonData["mailGift"].ToString();
					if (mailmessage.Length > 10)
					{
						SimpleJSON.JSONArray getMailInfo2 = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
						for (int j = 0; j < getMailInfo2.Count; j++)
						{
							CFileManger.mcd_Mail mcd_mail = new CFileManger.mcd_Mail();
							mcd_mail.iMail_Num = getMailInfo2[j][0].AsInt;
							mcd_mail.iItem_Type = getMailInfo2[j][1].AsInt;
							mcd_mail.iItem_Count = getMailInfo2[j][2].AsInt;
							mcd_mail.strItem_Time = (string)getMailInfo2[j][3];
							mcd_mail.iSendUser_DBNum = getMailInfo2[j][4].AsInt;
							mcd_mail.strSendUser_Name = (string)getMailInfo2[j][5];
							mcd_mail.strSend_FBID = (string)getMailInfo2[j][6];
							mcd_mail.strMessage = (string)getMailInfo2[j][7];
							mcd_mail.strValid_Time = (string)getMailInfo2[j][8];
							mcd_mail.iLeaveUser = 1;
							SingletonNotCreate<CFileManger>.Instance.listGiftMail.Add(mcd_mail);
						}
					}
					// The toast and the popup's gift rebuild happen only while the mailbox popup
					// object exists.
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
					{
						string strToastMsg = CLocalizeManager.GetLocalizeText("ID_ReceiveItem_ReceiveAll");
						if (SingletonNotCreate<CGameUITopManager>.Instance != null)
						{
							SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg);
						}
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemGift();
					}
				}
				else
				{
					// A positive mailType adds a reward record with the mail's item type and
					// count. The reward log file is loaded first, then the record is added and the
					// file is saved.
					int stype = jsonData["mailType"].AsInt;
					if (stype > 0)
					{
						SingletonNotCreate<CLogFileManager>.Instance.LoadRewardInfoFile();
						CLogFileManager.mcd_RewardInfo newrewardInfo = new CLogFileManager.mcd_RewardInfo();
						newrewardInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
						newrewardInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
						newrewardInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
						newrewardInfo.iRewardType = stype;
						int stype2 = newrewardInfo.iRewardItem = mMailInfo.iItem_Type;
						stype2 = newrewardInfo.iRewardCount = mMailInfo.iItem_Count;
						SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo.Add(newrewardInfo);
						SingletonNotCreate<CLogFileManager>.Instance.SaveRewardInfoFile();
					}
					// The ruby balance and the gold string come straight from the response and
					// overwrite the local values.
					int ruby = jsonData["ruby"].AsInt;
					CFileManger.mcd_userInfo.strUser_gold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
					// Only item type 503 adds hearts here. It uses the same cap-at-five rule as
					// the claim-all path, but with the mail's own item count. For example, iHeart
					// 4 with a count of 3 adds 1.
					if (mMailInfo.iItem_Type == 503)
					{
						int sitem_count = mMailInfo.iItem_Count;
						if (sitem_count > 0 && CFileManger.mcd_userInfo.iHeart <= 5)
						{
							int plushearttime = 0;
							if (CFileManger.mcd_userInfo.iHeart + sitem_count >= 5)
							{
								plushearttime = 5 - CFileManger.mcd_userInfo.iHeart;
							}
							else
							{
								plushearttime = sitem_count;
							}
							if (plushearttime > 0)
							{
								SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(plushearttime);
							}
						}
					}
					CFileManger.mcd_userInfo.lUser_ruby = ruby;
					SetMyItem(jsonData["myItem"].AsArray);
					bool bPlaySound = false;
					// Only type 515 gets extra work here. It adds an episode-send record whose
					// receiver is the mail's sender channel ID when bNoFriend is set and
					// mFriendInfo's channel ID otherwise. If m_bSendLog is set, it then starts an
					// upload of all episode-send records.
					switch (mMailInfo.iItem_Type)
					{
					case 505:
						break;
					case 515:
					{
						SingletonNotCreate<CLogFileManager>.Instance.LoadEpisodeSendInfoFile();
						CLogFileManager.mcd_EpisodeSendInfo newEpisodeSndInfo = new CLogFileManager.mcd_EpisodeSendInfo();
						newEpisodeSndInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
						newEpisodeSndInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
						newEpisodeSndInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
						if (bNoFriend)
						{
							newEpisodeSndInfo.strReceiveUserID = mMailInfo.strSend_FBID;
						}
						else
						{
							newEpisodeSndInfo.strReceiveUserID = mFriendInfo.strChannel_ID;
						}
						SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Add(newEpisodeSndInfo);
						SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeSendInfoFile();
						if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
						{
							StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendEpisodeSendAllInfo());
						}
						break;
					}
					}
					CFileManger.SaveUserInfoFile();
					// Here the map UI is refreshed only when both the loaded level and the scene
					// change manager report the map scene. It is refreshed again near the end
					// behind a plain null check.
					if (Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}
					// The lists are rebuilt after the balances and items are applied, with the
					// same parsing as the mailbox fetch.
					SingletonNotCreate<CFileManger>.Instance.listRequestMail.Clear();
					SingletonNotCreate<CFileManger>.Instance.listGiftMail.Clear();
					string mailmessage = jsonData["mailMessage"].ToString();
					if (mailmessage.Length > 10)
					{
						SimpleJSON.JSONArray getMailInfo = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
						for (int i = 0; i < getMailInfo.Count; i++)
						{
							CFileManger.mcd_Mail mcd_mail = new CFileManger.mcd_Mail();
							mcd_mail.iMail_Num = getMailInfo[i][0].AsInt;
							mcd_mail.iItem_Type = getMailInfo[i][1].AsInt;
							mcd_mail.iItem_Count = getMailInfo[i][2].AsInt;
							mcd_mail.strItem_Time = (string)getMailInfo[i][3];
							mcd_mail.iSendUser_DBNum = getMailInfo[i][4].AsInt;
							mcd_mail.strSendUser_Name = (string)getMailInfo[i][5];
							mcd_mail.strSend_FBID = (string)getMailInfo[i][6];
							mcd_mail.strMessage = (string)getMailInfo[i][7];
							mcd_mail.strValid_Time = (string)getMailInfo[i][8];
							CFileManger.mcd_FacebookUserInfo mcd_userinfo1 = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find((CFileManger.mcd_FacebookUserInfo Tempdata) => Tempdata.strChannel_ID.Equals(mcd_mail.strSend_FBID));
							if (mcd_userinfo1 == null)
							{
								mcd_mail.iLeaveUser = 0;
							}
							else
							{
								mcd_mail.iLeaveUser = 1;
							}
							SingletonNotCreate<CFileManger>.Instance.listRequestMail.Add(mcd_mail);
						}
					}
					mailmessage = jsonData["mailGift"].ToString();
					if (mailmessage.Length > 10)
					{
						SimpleJSON.JSONArray getMailInfo2 = SimpleJSON.JSONNode.Parse(mailmessage).AsArray;
						for (int j = 0; j < getMailInfo2.Count; j++)
						{
							CFileManger.mcd_Mail mcd_mail = new CFileManger.mcd_Mail();
							mcd_mail.iMail_Num = getMailInfo2[j][0].AsInt;
							mcd_mail.iItem_Type = getMailInfo2[j][1].AsInt;
							mcd_mail.iItem_Count = getMailInfo2[j][2].AsInt;
							mcd_mail.strItem_Time = (string)getMailInfo2[j][3];
							mcd_mail.iSendUser_DBNum = getMailInfo2[j][4].AsInt;
							mcd_mail.strSendUser_Name = (string)getMailInfo2[j][5];
							mcd_mail.strSend_FBID = (string)getMailInfo2[j][6];
							mcd_mail.strMessage = (string)getMailInfo2[j][7];
							mcd_mail.strValid_Time = (string)getMailInfo2[j][8];
							mcd_mail.iLeaveUser = 1;
							SingletonNotCreate<CFileManger>.Instance.listGiftMail.Add(mcd_mail);
						}
					}
					// With a friend context, a 513 mail marks the matching friend. strSendID is
					// mFriendInfo's DB number, or "0" when the mail has no sender DB number. The
					// first friend whose strDB_Num equals it gets iFriend_State 1 and
					// fFriend_StateTime 86400. nIndex counts loop steps so the entry can be
					// written by position.
					if (!bNoFriend)
					{
						string strSendID = "0";
						// mFriendInfo is dereferenced whenever the mail has a nonzero sender DB
						// number, so it must be non-null in that case.
						if (mMailInfo.iSendUser_DBNum != 0)
						{
							strSendID = mFriendInfo.strDB_Num;
						}
						int nIndex = 0;
						if (mMailInfo.iItem_Type == 513)
						{
							foreach (CFileManger.mcd_FacebookUserInfo tempInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
							{
								string strNum = tempInfo.strDB_Num;
								if (strNum.Equals(strSendID))
								{
									SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[nIndex].fFriend_StateTime = 86400f;
									SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[nIndex].iFriend_State = 1;
									break;
								}
								nIndex++;
							}
						}
					}
					// Types 513 and 515 get their own toast and a popup item reset, and they skip
					// the receipt toasts and present log below. Every other type resets the popup
					// first and then picks its toast by type.
					if (mMailInfo.iItem_Type == 513 || mMailInfo.iItem_Type == 515)
					{
						if (mMailInfo.iItem_Type == 513)
						{
							string strToastMsg2 = CLocalizeManager.GetLocalizeText("ID_Toast_SendHeart");
							if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							{
								SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg2);
							}
						}
						else if (mMailInfo.iItem_Type == 515)
						{
							string strToastMsg3 = CLocalizeManager.GetLocalizeText("ID_Toast_SendKey");
							if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							{
								SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg3);
							}
						}
						if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Reset_CreateItem();
						}
					}
					else
					{
						if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Reset_CreateItem();
						}
						if (mMailInfo.iItem_Type == 505)
						{
							string strToastMsg4 = CLocalizeManager.GetLocalizeText("ID_Toast_ReciveKey");
							if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							{
								SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg4);
							}
							if (bPlaySound)
							{
								SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Destroy_AndShowTicket();
							}
						}
						else if (mMailInfo.iItem_Type == 503)
						{
							// For a 503 mail, iLeaveUser 0 gives the no-user toast. With a friend
							// context, a nonzero sender DB number gives the heart toast. A zero
							// sender, or no friend context, gives the generic item toast with item
							// name and count, but only while the popup is open.
							if (mMailInfo.iLeaveUser == 0)
							{
								string strToastMsg5 = CLocalizeManager.GetLocalizeText("ID_Toast_ReciveHeartNoUser");
								if (SingletonNotCreate<CGameUITopManager>.Instance != null)
								{
									SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg5);
								}
							}
							else if (!bNoFriend)
							{
								if (mMailInfo.iSendUser_DBNum != 0)
								{
									string strToastMsg6 = CLocalizeManager.GetLocalizeText("ID_Toast_ReciveHeart");
									if (SingletonNotCreate<CGameUITopManager>.Instance != null)
									{
										SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg6);
									}
								}
								else if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
								{
									int nItemCount = mMailInfo.iItem_Count;
									string strConvert = nItemCount + string.Empty;
									// The localized template receives the item name as its first
									// argument and the count as text as its second; a count of 3
									// is passed as "3".
									string strToastMsg7 = string.Format(CLocalizeManager.GetLocalizeText("ID_Toast_ReciveItem"), MyUtil.GetItemName(mMailInfo.iItem_Type), strConvert);
									if (SingletonNotCreate<CGameUITopManager>.Instance != null)
									{
										SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg7);
									}
								}
							}
							else if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
							{
								int nItemCount2 = mMailInfo.iItem_Count;
								string strConvert2 = nItemCount2 + string.Empty;
								string strToastMsg8 = string.Format(CLocalizeManager.GetLocalizeText("ID_Toast_ReciveItem"), MyUtil.GetItemName(mMailInfo.iItem_Type), strConvert2);
								if (SingletonNotCreate<CGameUITopManager>.Instance != null)
								{
									SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg8);
								}
							}
						}
						else if (mMailInfo.iItem_Type == 533)
						{
							// Type 533 reuses the no-user heart toast text. It then applies the
							// unlimited-heart value from the response when that key is present and
							// non-empty.
							string strToastMsg9 = CLocalizeManager.GetLocalizeText("ID_Toast_ReciveHeartNoUser");
							if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							{
								SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg9);
							}
							if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited].Value.Length > 0)
							{
								CFileManger.mcd_userInfo.strHeart_unlimited = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited];
								// After the string is stored, iHeart_unlimited is checked. A
								// negative value other than -999 is reset to 0. A positive value
								// with fewer than five hearts fills hearts to five and saves.
								// StartCheckTimes runs in every case once the key is non-empty.
								if (CFileManger.mcd_userInfo.iHeart_unlimited < 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
								{
									CFileManger.mcd_userInfo.iHeart_unlimited = 0;
								}
								else if (CFileManger.mcd_userInfo.iHeart_unlimited > 0 && CFileManger.mcd_userInfo.iHeart < 5)
								{
									CFileManger.mcd_userInfo.iHeart = 5;
									CFileManger.SaveUserInfoFile();
								}
								SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
							}
						}
						else if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
						{
							int nItemCount3 = mMailInfo.iItem_Count;
							string strConvert3 = nItemCount3 + string.Empty;
							string strToastMsg10 = string.Format(CLocalizeManager.GetLocalizeText("ID_Toast_ReciveItem"), MyUtil.GetItemName(mMailInfo.iItem_Type), strConvert3);
							if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							{
								SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strToastMsg10);
							}
						}
						// A present log is written only for mails with iLeaveUser 1. The sender ID
						// is "0" for sender DB number 0, the mail's channel ID when there is no
						// friend context, and mFriendInfo's channel ID otherwise.
						if (mMailInfo.iLeaveUser == 1)
						{
							SingletonNotCreate<CLogFileManager>.Instance.LoadPresentInfoFile();
							CLogFileManager.mcd_PresentInfo newPresentInfo = new CLogFileManager.mcd_PresentInfo();
							newPresentInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
							newPresentInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
							newPresentInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
							if (mMailInfo.iSendUser_DBNum == 0)
							{
								newPresentInfo.strSendUserID = "0";
							}
							else if (bNoFriend)
							{
								newPresentInfo.strSendUserID = mMailInfo.strSend_FBID;
							}
							else
							{
								newPresentInfo.strSendUserID = mFriendInfo.strChannel_ID;
							}
							newPresentInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
							// The zero defaults cover fields this path never sets. The item index
							// and count are then overwritten with the mail's type and count, and
							// iMailType takes the mailType from the response.
							newPresentInfo.strGetItemIdx = "0";
							newPresentInfo.strGetItemCount = "0";
							newPresentInfo.strGetRuby = "0";
							newPresentInfo.strGetGold = "0";
							newPresentInfo.strGetHeart = "0";
							newPresentInfo.strGetCanvasHeart = "0";
							newPresentInfo.strGetItemIdx = string.Empty + mMailInfo.iItem_Type;
							newPresentInfo.strGetItemCount = string.Empty + mMailInfo.iItem_Count;
							newPresentInfo.iMailType = stype;
							SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add(newPresentInfo);
							SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();
							if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
							{
								StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendPresentAllInfo());
							}
						}
					}
					// For a 503 mail from a friend whose iFriend_State is 2, SendMessageForKakao
					// is started as a separate coroutine for that friend with the
					// ID_Data_HelpFriend text.
					if (mMailInfo.iItem_Type == 503 && mFriendInfo != null && mFriendInfo.iFriend_State == 2)
					{
						StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(mFriendInfo, CLocalizeManager.GetLocalizeText("ID_Data_HelpFriend"), Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));
					}
				}
				// Both claim paths end with the same UI refresh, then clear the busy flag, which
				// releases the wait loop below.
				if (SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				}
				if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				{
					SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				}
				isBreakKakaoMailShowToServer = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				// As in the mailbox fetch, failure leaves the flag raised. Accepting the retry
				// popup restarts this coroutine with the same four arguments, and its success
				// clears the shared flag.
				isBreakKakaoMailShowToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(SendKakaoMailShowToServer(mMailInfo, mFriendInfo, bNoFriend, bAll));
					}
				});
			}
		})));
		while(isBreakKakaoMailShowToServer) yield return (int)0;
		// One extra frame passes after the flag clears before the coroutine finishes.
		yield return (int)0;
	}
}
