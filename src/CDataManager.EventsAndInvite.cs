/*
 * Sends five kinds of game-server requests and applies each reply to shared game state: episode
 * ticket sends, event list refresh, event reward claims, friend invites and the mailbox fetch.
 * Each coroutine quits early when there is no loaded user record, builds a form-encoded body
 * carrying the user number, stored auth value, version and OS, then yields on a CWWWManager POST
 * whose callback does all the work. Every success path sets MyInfo.isOnline to true, and every
 * failure path sets it to false. Ticket, invite and mailbox requests also share a retry pattern:
 * failure sets a per-request isBreak flag and offers a retry popup, and the caller stays suspended
 * until a later success clears that flag.
 */
using static KaKaoMessage;
using LitJson;
using static Map_Define;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager> {

    /// <summary>
    /// Coroutine that sends a ticket request for episode group nEpiIndex and logs one request
    /// record per receiver the server returns; it does not finish until a call with these arguments
    /// succeeds.
    /// </summary>
    public IEnumerator SendTicketToSever(string fbid, int nEpiIndex, string UserDB) {
        // The indicator is hidden again inside the callback on both success and failure.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
        if (null == CFileManger.mcd_userInfo) {
            yield break;
        }
        // string.Concat over an object array lets the int and OS values be appended without
        // explicit conversion.
        string postData = string.Concat(new object[] {
            "type=31&uid=", CFileManger.mcd_userInfo.strUser_no, "&auth=",
            CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null), "&group_no=", nEpiIndex,
            "&fid=", UserDB, "&fbid=", fbid, "&ver=", Singleton<MyGameInfo>.Instance.VER, "&os=", Singleton<MyInfo>.Instance.myOS
        });
        // Yielding on the started POST coroutine keeps this coroutine from reaching the wait loop
        // until the request has run.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
            delegate(JSONNode jsonData, emWWWResult result) {
                if (result == emWWWResult.emWWWResult_OK) {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(emTextPopupType.emTextPopupType_FinishSendMessage);
                    // Clearing this flag is what lets the wait loop below end, both for this call
                    // and for any earlier call still waiting after a failure.
                    this.isBreakSendTicketToSever = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    // The log file is loaded before the new entries are added, so they are
                    // appended to the saved list rather than replacing it.
                    SingletonNotCreate<CLogFileManager>.Instance.LoadEpisodeRequestInfoFile();
                    string str = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                    // The reply's fbid field is turned back into JSON text and parsed as an array
                    // of receiver ids; only text longer than three characters is parsed, so a
                    // reply that is too short to hold an entry is skipped.
                    string strLogGroup_No = jsonData["fbid"].ToString();
                    if (strLogGroup_No.Length > 3) {
                        // Every record from one reply shares the timestamp read above, and each
                        // record gets one receiver id, so three ids in the reply give three
                        // entries for the same episode and time.
                        JSONArray jSONArray = JSONNode.Parse(strLogGroup_No).AsArray;
                        for (int j = 0; j < jSONArray.Count; j++) {
                            CLogFileManager.mcd_EpisodeRequestInfo mcd_EpisodeRequestInfo = new CLogFileManager.mcd_EpisodeRequestInfo {
                                strNow_Time = str,
                                strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut),
                                iLogin_OS = Singleton<MyInfo>.Instance.myOS,
                                iEpisode = nEpiIndex,
                                strReceiveUserID = (string) jSONArray[j]
                            };
                            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Add(mcd_EpisodeRequestInfo);
                            // The file is saved after each added record, not once after the loop.
                            SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeRequestInfoFile();
                        }
                    }
                    // Log upload runs only when the main scene manager has log sending turned on,
                    // and it is started without being awaited.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendEpisodeRequestAllInfo());
                    }
                    Singleton<MyInfo>.Instance.isOnline = true;
                } else {
                    Singleton<MyInfo>.Instance.isOnline = false;
                    // Setting the flag keeps this coroutine suspended in the loop below while the
                    // user decides on the popup.
                    this.isBreakSendTicketToSever = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(
                        emMessagePopupType.emMessagePopupType_ConnectFail, 
                        String.Empty, 
                        delegate(emMessagePopupType mPopupType, int nResult) {
                            // A result of 1 starts a fresh coroutine with the same arguments; the
                            // original stays in its wait loop until that retry or a later one
                            // succeeds and clears the shared flag.
                            if (nResult == 1) {
                                StartCoroutine(SendTicketToSever(fbid, nEpiIndex, UserDB));
                            }
                        });
                }
            }));
        // Yields one frame at a time while the last reply was a failure.
        while (this.isBreakSendTicketToSever) {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Coroutine that fetches the server's event list and merges each entry into MyInfo's event
    /// records; unlike the other requests it shows no indicator and offers no retry.
    /// </summary>
    public IEnumerator SendEventListToSever() {
        if (null == CFileManger.mcd_userInfo) {
            yield break;
        }
        System.Text.StringBuilder sb = CUtil.GetStringBuilder();
        // The builder comes from CUtil, and the body ends with ToString so the string is fixed
        // before the POST starts.
        string postData =  sb.Append("type=32").Append("&uid=").Append(CFileManger.mcd_userInfo.strUser_no)
            .Append("&auth=").Append(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null))
            .Append("&ver=").Append(Singleton<MyGameInfo>.Instance.VER).Append("&os=").Append(Singleton<MyInfo>.Instance.myOS).ToString();
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
            delegate(JSONNode jsonData, emWWWResult result) {
                if (result == emWWWResult.emWWWResult_OK) {
                    // eventList is an array of arrays; each inner array lists one event's fields
                    // by position, not by name.
                    JSONArray full = jsonData["eventList"].AsArray;
                    for (int i = 0; i < full.Count; i ++) {
                        JSONArray detail = full[i].AsArray;
                        int idx = 0;
                        // Position 0 holds the event number; it is read here without moving idx so
                        // an existing record with that number is updated in place and only unknown
                        // numbers get a new record.
                        mcd_EventInfo eventResult = Singleton<MyInfo>.Instance.FindEvent(detail[idx].AsInt);
                        if (eventResult == null) {
                            eventResult = new mcd_EventInfo();
                        }
                        // The post-increment reads walk positions 0 through 12 in a fixed order,
                        // so the server's field order must match this sequence exactly; adding a
                        // field means inserting a read at the matching position.
                        eventResult.iEventNum = detail[idx++].AsInt;
                        eventResult.iEventTime = detail[idx++].AsInt;
                        eventResult.iEventType = detail[idx++].AsInt;
                        eventResult.iStageIndex = detail[idx++].AsInt;
                        eventResult.iItemIndex = detail[idx++].AsInt;
                        eventResult.iEvnetClear = detail[idx++].AsInt;
                        eventResult.iContentType = detail[idx++].AsInt;
                        eventResult.strTitleText = (string) detail[idx++];
                        eventResult.strContentText = (string) detail[idx++];
                        eventResult.strEvnetTitleURL = (string) detail[idx++];
                        eventResult.strEvnetSpineURL = (string) detail[idx++];
                        eventResult.iSpineVer = detail[idx++].AsInt;
                        eventResult.strEvnetContentURL = (string) detail[idx++];
                        // Called for both reused and new records.
                        Singleton<MyInfo>.Instance.AddEvnetList(eventResult);
                    }
                    Singleton<MyInfo>.Instance.isOnline = true;
                    // The event button is refreshed only if one exists, so the fetch can run when
                    // that UI is not present.
                    if (CEventButton.Instance != null) {
                        CEventButton.Instance.RenewalEventCount();
                    }
                } else {
                    Singleton<MyInfo>.Instance.isOnline = false;
                }
            }));
    }

    /// <summary>
    /// Coroutine that claims the reward of one event and reports the outcome through callback: 1
    /// after a successful reply, 0 after a failed one; a null callback is allowed.
    /// </summary>
    public IEnumerator SendEventRewardToSever(int eventNumber, CMethod.FunctionInt callback) {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
        if (null == CFileManger.mcd_userInfo) {
            yield break;
        }
        System.Text.StringBuilder sb = CUtil.GetStringBuilder();
        // The event number goes in the no field so the server knows which event's reward is
        // claimed.
        string postData =  sb.Append("type=33").Append("&uid=").Append(CFileManger.mcd_userInfo.strUser_no)
            .Append("&no=").Append(eventNumber).Append("&auth=")
            .Append(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null))
            .Append("&ver=").Append(Singleton<MyGameInfo>.Instance.VER).Append("&os=")
            .Append(Singleton<MyInfo>.Instance.myOS).ToString();
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
            delegate(JSONNode jsonData, emWWWResult result) {
                if (result == emWWWResult.emWWWResult_OK) {
                    // The reply carries a refreshed event list, which is merged with the same
                    // positional parsing as SendEventListToSever; changes to the field order must
                    // be made in both places.
                    JSONArray full = jsonData["eventList"].AsArray;
                    for (int i = 0; i < full.Count; i ++) {
                        JSONArray detail = full[i].AsArray;
                        int idx = 0;
                        mcd_EventInfo eventResult = Singleton<MyInfo>.Instance.FindEvent(detail[idx].AsInt);
                        if (eventResult == null) {
                            eventResult = new mcd_EventInfo();
                        }
                        eventResult.iEventNum = detail[idx++].AsInt;
                        eventResult.iEventTime = detail[idx++].AsInt;
                        eventResult.iEventType = detail[idx++].AsInt;
                        eventResult.iStageIndex = detail[idx++].AsInt;
                        eventResult.iItemIndex = detail[idx++].AsInt;
                        eventResult.iEvnetClear = detail[idx++].AsInt;
                        eventResult.iContentType = detail[idx++].AsInt;
                        eventResult.strTitleText = (string) detail[idx++];
                        eventResult.strContentText = (string) detail[idx++];
                        eventResult.strEvnetTitleURL = (string) detail[idx++];
                        eventResult.strEvnetSpineURL = (string) detail[idx++];
                        eventResult.iSpineVer = detail[idx++].AsInt;
                        eventResult.strEvnetContentURL = (string) detail[idx++];
                        Singleton<MyInfo>.Instance.AddEvnetList(eventResult);
                    }
                    // The callback runs after the event records are updated, so it sees the merged
                    // list.
                    if (null != callback) {
                        callback(1);
                    }
                    Singleton<MyInfo>.Instance.isOnline = true;
                } else {
                    if (null != callback) {
                        callback(0);
                    }
                    Singleton<MyInfo>.Instance.isOnline = false;
                }
                // Placed after both branches so the indicator is hidden on success and failure
                // alike.
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            }));
    }
    
	/// <summary>
	/// Coroutine that sends an invite for one friend, updates the stored invite count, may show a
	/// tier reward popup, marks matching friends as invited, logs each invited name and refreshes
	/// mail counts; like the ticket request it waits until a call succeeds.
	/// </summary>
	public IEnumerator SendInviteToSever(string UserFacebookId) {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
        if (null == CFileManger.mcd_userInfo) {
            yield break;
        }
        // The friend value is sent in the fname field while fid is left empty.
        string postData = "type=6&uid=" + CFileManger.mcd_userInfo.strUser_no
                                        + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) 
                                        + "&fid=&fname=" + UserFacebookId + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
            delegate(JSONNode jsonData, emWWWResult result) {
                if (result == emWWWResult.emWWWResult_OK) {
                    // The previous count is read before the new one is stored, so the comparison
                    // below sees the count from before this invite.
                    int oldInviteCount = CEncPlayerPreData.GetEncInt("FriendInviteCount", 0);
                    int newInviteCount = jsonData["count"].AsInt;
                    CEncPlayerPreData.SetEncInt("FriendInviteCount", newInviteCount);
                    // Tiers are picked by the old count and a popup appears only when the new
                    // count crosses that tier's threshold. Example: old 2, new 5 goes to the first
                    // branch, sets the over flag because 5 is above 4, and shows popup 1; old 4,
                    // new 6 goes to the second branch, leaves the over flag false because 6 is not
                    // above 9, and shows popup 2.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowInviteReward) {
                        if (oldInviteCount < newInviteCount) {
                            if (oldInviteCount < 3) {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_bOverInviteReward = newInviteCount > 4;
                                if (newInviteCount > 2) {
                                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInviteReward(1);
                                }
                            } else if (oldInviteCount < 5) {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_bOverInviteReward = newInviteCount > 9;
                                if (newInviteCount > 4) {
                                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInviteReward(2);
                                }
                            } else if (oldInviteCount < 10) {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_bOverInviteReward = newInviteCount > 19;
                                if (newInviteCount > 9) {
                                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInviteReward(3);
                                }
                            } else {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_bOverInviteReward = false;
                                if (oldInviteCount < 20 && newInviteCount > 19) {
                                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInviteReward(4);
                                }
                            }
                        } else {
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bOverInviteReward = false;
                        }
                    }
                    // fbname is a JSON array of names; each unplayed friend whose nickname equals
                    // one of them is marked as able to request an invite.
                    string strFriend = jsonData["fbname"].ToString();
                    if (!string.IsNullOrEmpty(strFriend)) {
                        JSONArray friend = JSONNode.Parse(strFriend).AsArray;
                        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count > 0) {
                            foreach (CFileManger.mcd_FacebookUserInfo userInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo) {
                                for (int k = 0; k < friend.Count; k++) {
                                    // Matching is an exact, case-sensitive string comparison
                                    // between nickname and reply name.
                                    if (userInfo.strNick_Name.Equals((string) friend[k])) {
                                        userInfo.iPossible_RequestInvite = 1;
                                    }
                                }
                            }
                        }
                    }
                    // Loaded before adding so new entries are appended to the saved log list.
                    SingletonNotCreate<CLogFileManager>.Instance.LoadInviteFriendInfoFile();
                    string str = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                    int iCount = jsonData["count"].AsInt;
                    string strLogUserName = jsonData["fbname"].ToString();
                    if (!string.IsNullOrEmpty(strLogUserName) && strLogUserName.Length > 3) {
                        JSONArray jSONArray = JSONNode.Parse(strLogUserName).AsArray;
                        // j starts at 1, so logged counts run past the server count: with a count
                        // of 7 and two names, the entries get 8 and 9.
                        int j = 1;
                        for (int i = 0; i < jSONArray.Count; i++) {
                            CLogFileManager.mcd_InviteFriendInfo mcd_InviteFriendInfo = new CLogFileManager.mcd_InviteFriendInfo {
                                strNow_Time = str,
                                strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut),
                                iLogin_OS = Singleton<MyInfo>.Instance.myOS,
                                iCount = iCount + j,
                                strUserID = (string) jSONArray[i]
                            };
                            SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Add(mcd_InviteFriendInfo);
                            SingletonNotCreate<CLogFileManager>.Instance.SaveInviteFriendInfoFile();
                            j++;
                            // Unity's int Random.Range excludes its upper bound, so with two names
                            // each pass adds 1 to 5, and this runs once per name; the AI data is
                            // saved after each addition.
                            SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, jSONArray.Count * 3);
                            SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
                        }
                    }
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
                        StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendInviteFriendAllInfo());
                    }
                    // mailCount is a two-item array: position 0 is message mail and position 1 is
                    // gift mail; their sum is the total used below.
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = 
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + 
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;
                    // The map UI mail check runs only when there is mail and both the loaded level
                    // name and the scene manager's type say the map scene is active.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0 && Application.loadedLevelName.Equals("MapScene") 
                                                                                     && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene) {
                        SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
                    }
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(emTextPopupType.emTextPopupType_FinishSendMessage);
                    // Clearing the flag ends the wait loop of this call and of any earlier failed
                    // call still waiting.
                    this.isBreakSendInviteToSever = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    Singleton<MyInfo>.Instance.isOnline = true;
                } else {
                    Singleton<MyInfo>.Instance.isOnline = false;
                    this.isBreakSendInviteToSever = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(
                        emMessagePopupType.emMessagePopupType_ConnectFail, 
                        String.Empty, 
                        delegate(emMessagePopupType mPopupType, int nResult) {
                            if (nResult == 1) {
                                // Retrying restarts the whole request with the same friend id, so
                                // the count comparison and logging run again against the reply to
                                // that retry.
                                StartCoroutine(SendInviteToSever(UserFacebookId));
                            }
                        });
                }
            }));
        // Yields each frame until a successful reply clears the flag.
        while (this.isBreakSendInviteToSever) {
            yield return 0;
        }
        yield return 0;
	}

    /// <summary>
    /// Coroutine that fetches the mailbox into the request and gift mail lists, takes server values
    /// for ruby, gold and heart, refreshes the UI and saves user info; it retries like the invite
    /// request and opens the mailbox popup on the map scene.
    /// </summary>
    public IEnumerator SendMailBoxToSever() {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
        if (null == CFileManger.mcd_userInfo) {
            yield break;
        }
        // The current local ruby, gold, heart and max stage values are sent with the request along
        // with the stored player id, which defaults to StatusManager's PlayerID.
        string postData = "type=40&uid=" + CFileManger.mcd_userInfo.strUser_no + "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, 
            StatusManager.Instance.PlayerID) + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) +
             "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS +
             "&ruby=" + CFileManger.mcd_userInfo.strUser_ruby + "&gold=" + CFileManger.mcd_userInfo.strUser_gold +
             "&heart=" + CFileManger.mcd_userInfo.strHeart + "&maxStage=" + CFileManger.mcd_userInfo.strStage_max;
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
            delegate(JSONNode jsonData, emWWWResult result) {
                if (result == emWWWResult.emWWWResult_OK) {
                    // Both lists are cleared before parsing, so the reply fully replaces the
                    // previous mailbox contents, even when it holds no mail.
                    SingletonNotCreate<CFileManger>.Instance.listRequestMail.Clear();
                    SingletonNotCreate<CFileManger>.Instance.listGiftMail.Clear();
                    // The list is read under a key held in receiveJsonKey_mailRequestlist and
                    // re-parsed from its JSON text; text of ten characters or fewer is treated as
                    // holding no mail.
                    string strMailBoxInfo = jsonData[this.receiveJsonKey_mailRequestlist].ToString();
                    if (strMailBoxInfo.Length > 10) {
                        JSONArray jSONArray = JSONNode.Parse(strMailBoxInfo).AsArray;
                        for (int j = 0; j < jSONArray.Count; j++) {
                            // Each mail is a nine-item positional array: number, item type, time,
                            // sender DB number, sender name, message, item count, sender FB id and
                            // item kind, in that order.
                            CFileManger.mcd_Mail mcd_Mail = new CFileManger.mcd_Mail {
                                iMail_Num = jSONArray[j][0].AsInt,
                                iItem_Type = jSONArray[j][1].AsInt,
                                iItem_Time = jSONArray[j][2].AsInt,
                                iSendUser_DBNum = jSONArray[j][3].AsInt,
                                strSendUser_Name = (string) jSONArray[j][4],
                                strMessage = (string) jSONArray[j][5],
                                iItem_Count = jSONArray[j][6].AsInt,
                                strSend_FBID = (string) jSONArray[j][7],
                                iItemKind = jSONArray[j][8].AsInt
                            };
                            SingletonNotCreate<CFileManger>.Instance.listRequestMail.Add(mcd_Mail);
                        }
                    }
                    // The gift list uses the same threshold and nine-field layout as the request
                    // list but goes into listGiftMail.
                    strMailBoxInfo = jsonData[this.receiveJsonKey_mailGiftlist].ToString();
                    if (strMailBoxInfo.Length > 10) {
                        JSONArray jSONArray = JSONNode.Parse(strMailBoxInfo).AsArray;
                        for (int i = 0; i < jSONArray.Count; i++) {
                            CFileManger.mcd_Mail mcd_Mail = new CFileManger.mcd_Mail {
                                iMail_Num = jSONArray[i][0].AsInt,
                                iItem_Type = jSONArray[i][1].AsInt,
                                iItem_Time = jSONArray[i][2].AsInt,
                                iSendUser_DBNum = jSONArray[i][3].AsInt,
                                strSendUser_Name = (string) jSONArray[i][4],
                                strMessage = (string) jSONArray[i][5],
                                iItem_Count = jSONArray[i][6].AsInt,
                                strSend_FBID = (string) jSONArray[i][7],
                                iItemKind = jSONArray[i][8].AsInt
                            };
                            SingletonNotCreate<CFileManger>.Instance.listGiftMail.Add(mcd_Mail);
                        }
                    }
                    // Reply keys come from MyGameInfo's key table; a missing or empty value leaves
                    // the local field unchanged.
                    string strNew_ruby = (string) jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
                    string strNew_gold = (string) jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
                    string strNew_heart = (string) jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
                    if (!string.IsNullOrEmpty(strNew_ruby)) {
                        CFileManger.mcd_userInfo.strUser_ruby = strNew_ruby;
                    }
                    if (!string.IsNullOrEmpty(strNew_gold)) {
                        CFileManger.mcd_userInfo.strUser_gold = strNew_gold;
                    }
                    if (!string.IsNullOrEmpty(strNew_heart)) {
                        CFileManger.mcd_userInfo.strHeart = strNew_heart;
                        // The heart timer UI is updated only when a new heart value arrived.
                        SingletonNotCreate<CHeartManager>.Instance.SetUIHeartTime(CFileManger.mcd_userInfo.iHeart);
                    }
                    // Either top UI manager may be absent depending on the scene, so each is
                    // refreshed only if present.
                    if (SingletonNotCreate<CMapUIManager>.Instance != null) {
                        SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                    }
                    if (SingletonNotCreate<CGameUITopManager>.Instance != null) {
                        SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                    }
                    // Saved after the server values are applied so the file holds the updated
                    // currency and heart values.
                    CFileManger.SaveUserInfoFile();
                    this.isBreakMailBoxToSever = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    Singleton<MyInfo>.Instance.isOnline = true;
                    // The mailbox popup opens only in the map scene; elsewhere the lists are
                    // updated silently.
                    if (Application.loadedLevelName.Equals("MapScene")) {
                        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMailBox();
                    }
                } else {
                    Singleton<MyInfo>.Instance.isOnline = false;
                    this.isBreakMailBoxToSever = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(
                        emMessagePopupType.emMessagePopupType_ConnectFail, 
                        String.Empty, 
                        delegate(emMessagePopupType mPopupType, int nResult) {
                            if (nResult == 1) {
                                // A retry sends the local values as they stand at the time of the
                                // retry, not those from the first attempt.
                                StartCoroutine(SendMailBoxToSever());
                            }
                        });
                }
            }));
        // Yields each frame until a successful mailbox reply clears the flag.
        while (this.isBreakMailBoxToSever) {
            yield return 0;
        }
        yield return 0;
    }
}
