/*
 * Uploads the locally queued play results, store purchases and episode records to the game server
 * in one POST, then applies the server's reply to shared singleton state. After a finished stage
 * it first appends a game-end log entry and saves it. It then reloads the three queues from their
 * files and packs them into a JSON body with "play", "itemBuy" and "episode" arrays. The reply
 * callback trims each queue by what the server accepted, then rebuilds the friend list and updates
 * tickets, mail counts, stage data and flags. The coroutine and its callback share
 * isBreakSendKakaoResultDataToServer: it is set at entry, cleared by the callback, and polled
 * every frame, so the coroutine ends only after the reply is handled.
 */
using LitJson;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Coroutine that must be started with StartCoroutine. isLogin marks the upload made during
    /// login: it drives CLoginWrapper.IsBreak, adds the isLogin=1 field, skips the replay fields
    /// and, on success, reloads the stage map. isGameResultonly marks an upload right after a
    /// stage; it enables the game-end log step, sends isGameEnd=1 and lets the reply update episode
    /// tickets and per-stage helper values. The result is not returned; it is left in
    /// emGameDataToSever as Success or Fail.
    /// </summary>
    public IEnumerator SendKakaoGameDataToServer(bool isLogin, bool isGameResultonly = false)
    {
        // Raised before anything else. The wait loop at the end spins until the reply callback
        // lowers this flag, on success or failure.
        isBreakSendKakaoResultDataToServer = true;
        // The game-end log entry is built only for an in-game call (not login), only when
        // isGameResultonly is set, and only when a current result record exists to read stage,
        // items and scores from.
        if (!isLogin && isGameResultonly && SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew != null)
        {
            // Loads the saved game-end list before appending, so entries kept from earlier runs
            // are written back together with the new one.
            SingletonNotCreate<CLogFileManager>.Instance.LoadGameEndInfoFile();
            CLogFileManager.mcd_GameEndInfo mcdGameEndInfo = new CLogFileManager.mcd_GameEndInfo();
            mcdGameEndInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            mcdGameEndInfo.strPlayMode = "S";
            mcdGameEndInfo.iStage = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_no;
            mcdGameEndInfo.strItemIdx = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.strStartItem;
            mcdGameEndInfo.strarrUseItem = SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem;
            mcdGameEndInfo.strContinueItem = SingletonNotCreate<CGameManager>.Instance.strContinueItem;
            mcdGameEndInfo.iItmeType = 4;
            mcdGameEndInfo.strPlayTime = SingletonNotCreate<CMainSceneManager>.Instance.m_nStagePlayTime.ToString();
            // The total score is the sum of play and bonus score, formatted as text: for example,
            // a play score of 1200 and a bonus of 300 give "1500".
            mcdGameEndInfo.strScore = string.Empty + (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score);
            mcdGameEndInfo.strLeftTurn = string.Empty + SingletonNotCreate<CGameManager>.Instance.m_nTmpLeftBlock;
            // Turns used are the starting block count minus the blocks left: for example, 25 at
            // the start and 7 left give "18".
            mcdGameEndInfo.strUseTurn = string.Empty + (SingletonNotCreate<CGameManager>.Instance.m_nStartBlockCount - SingletonNotCreate<CGameManager>.Instance.m_nTmpLeftBlock);
            // Any non-empty continue-item string counts as a continue (status 1). A null or empty
            // string gives 0.
            if (string.IsNullOrEmpty(SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.strContinue_item))
                mcdGameEndInfo.iContinueStatus = 0;
            else
                mcdGameEndInfo.iContinueStatus = 1;
            mcdGameEndInfo.iStar = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetStar;
            mcdGameEndInfo.iGetGold = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetGold;
            // A play score of 0 gives no heart and result "F". A positive score gives one heart
            // and "S". A negative score matches neither branch, so both fields keep whatever the
            // new object already held.
            if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score == 0)
            {
                mcdGameEndInfo.iGetHeart = 0;
                mcdGameEndInfo.strResult = "F";
            }
            else if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score > 0)
            {
                mcdGameEndInfo.iGetHeart = 1;
                mcdGameEndInfo.strResult = "S";
            }
            // Remaining mission counts are read back from the on-screen mission labels and parsed
            // as integers, then joined with commas. For example, two missions showing "3" and "0"
            // give "3,0". Only mission counts of 1, 2 or 3 are handled; any other count leaves
            // strLeftMission unset.
            if (SingletonNotCreate<CGameManager>.Instance.missonCountMax == 1)
            {
                int nMission1 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[0].text);
                mcdGameEndInfo.strLeftMission = string.Empty + nMission1;
            }
            else if (SingletonNotCreate<CGameManager>.Instance.missonCountMax == 2)
            {
                int nMission1 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[0].text);
                int nMission2 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[1].text);
                mcdGameEndInfo.strLeftMission = nMission1 + "," + nMission2;
            }
            else if (SingletonNotCreate<CGameManager>.Instance.missonCountMax == 3)
            {
                int nMission1 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[0].text);
                int nMission2 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[1].text);
                int nMission3 = int.Parse(SingletonNotCreate<CUIManager>.Instance.m_labelNMissionInfo_P[2].text);
                mcdGameEndInfo.strLeftMission = nMission1 + "," + nMission2 + "," + nMission3;
            }
            mcdGameEndInfo.iUseRuby = SingletonNotCreate<CUIButtonExit>.Instance.useRuby;
            mcdGameEndInfo.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
            // The entry is appended and the whole list is written to file before any upload, so
            // the record survives even if the log send below fails.
            SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Add(mcdGameEndInfo);
            SingletonNotCreate<CLogFileManager>.Instance.SaveGameEndInfoFile();
            // The log upload is started as its own coroutine and is not awaited; this method goes
            // on at once.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                this.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendGameEndAllInfo());
        }
        // IsBreak is raised for a login upload here, and is lowered again on the early-exit paths
        // below or by the reply callback.
        if (isLogin)
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        // Reloads all three queues from their files, so the request is built from what is saved on
        // disk rather than from in-memory lists alone.
        SingletonNotCreate<CFileManger>.Instance.LoadGameResultFile();
        SingletonNotCreate<CFileManger>.Instance.LoadStoreDataFile();
        SingletonNotCreate<CFileManger>.Instance.LoadEpDataFile();
        // Without user info there is no uid or pid to send. The indicator is hidden, IsBreak is
        // lowered and one pending login check is consumed if any exists. Either way the coroutine
        // ends here, because nothing follows this if-chain.
        if (CFileManger.mcd_userInfo == null)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count <= 0)
                yield break;
            else
                SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
        }
        else if (isLogin && SingletonNotCreate<CFileManger>.Instance.listGameResultnew.Count == 0 && (SingletonNotCreate<CFileManger>.Instance.listStoreData.Count == 0 && SingletonNotCreate<CFileManger>.Instance.listEpData.Count == 0))
        {
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count <= 0)
                yield break;
            else
                SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
        }
        else
        {
            // Each queue becomes a JSON array of rows, and each row is itself an array of string
            // fields in a fixed order that the server reads by position.
            string strJsonData = null;
            JSONClass jsonObject = new JSONClass();
            JSONNode jsonPlay = JSONNode.Parse("[]");
            JSONNode jsonItemBuy = JSONNode.Parse("[]");
            JSONNode jsonEpisode = JSONNode.Parse("[]");
            try
            {
                int count = 0;
                int i = 0;
                JSONArray tmpJd;
                int indexResult = 0;
                // The fields of each play result are written in a fixed order: stage number and
                // sub-number, play key, end status, start and end times, the
                // score/time/star/gold/block logs, mission type, butterfly count, item strings and
                // help-item discount.
                while (indexResult < SingletonNotCreate<CFileManger>.Instance.listGameResultnew.Count)
                {
                    CFileManger.mcd_newGameResult mcdNewGameResult = SingletonNotCreate<CFileManger>.Instance.listGameResultnew[indexResult];
                    tmpJd = JSONNode.Parse("[]").AsArray;
                    tmpJd[i++] = mcdNewGameResult.strStage_no;
                    tmpJd[i++] = mcdNewGameResult.strStage_Subno;
                    tmpJd[i++] = mcdNewGameResult.strPlayKey;
                    tmpJd[i++] = mcdNewGameResult.strEndStatus;
                    tmpJd[i++] = mcdNewGameResult.strStart_time;
                    tmpJd[i++] = mcdNewGameResult.strEnd_time;
                    tmpJd[i++] = mcdNewGameResult.strPlay_scoreLog;
                    tmpJd[i++] = mcdNewGameResult.strPlay_timeLog;
                    tmpJd[i++] = mcdNewGameResult.strGetStarLog;
                    tmpJd[i++] = mcdNewGameResult.strGetGoldLog;
                    tmpJd[i++] = mcdNewGameResult.strLeft_blockLog;
                    tmpJd[i++] = mcdNewGameResult.strUse_blockLog;
                    tmpJd[i++] = mcdNewGameResult.strMissionType;
                    tmpJd[i++] = mcdNewGameResult.strButterflyCount;
                    tmpJd[i++] = mcdNewGameResult.strStartItem;
                    tmpJd[i++] = mcdNewGameResult.strUseItem;
                    tmpJd[i++] = mcdNewGameResult.strContinue_item;
                    tmpJd[i++] = mcdNewGameResult.strBuyItem;
                    tmpJd[i++] = string.Empty + mcdNewGameResult.iHelpItemDiscount;
                    // The AI add-turn count is appended as a trailing field only for in-game
                    // uploads; rows built during login omit it.
                    if (!isLogin)
                        tmpJd[i++] = string.Empty + SingletonNotCreate<CGameManager>.Instance.m_nAddTurnAI;
                    // count indexes the outer array, so rows land at positions 0, 1, 2 and so on
                    // in queue order.
                    jsonPlay[count++] = tmpJd;
                    checked { ++indexResult; }
                }
                // count is reset so the store rows also start at position 0 of their own array.
                count = 0;
                CFileManger.mcd_StoreData mcdStoreData = null;
                int indexStore = 0;
                // Each purchase row holds time, the stage it was bought on, price, item number,
                // count, and the ruby, gold and heart totals, in that order. i is reset before
                // each row.
                while (indexStore < SingletonNotCreate<CFileManger>.Instance.listStoreData.Count)
                {
                    mcdStoreData = SingletonNotCreate<CFileManger>.Instance.listStoreData[indexStore];
                    tmpJd = JSONNode.Parse("[]").AsArray;
                    i = 0;
                    tmpJd[i++] = mcdStoreData.strTime;
                    tmpJd[i++] = mcdStoreData.strBuyStage;
                    tmpJd[i++] = mcdStoreData.strPrice;
                    tmpJd[i++] = mcdStoreData.strNo;
                    tmpJd[i++] = mcdStoreData.strCount;
                    tmpJd[i++] = mcdStoreData.strMyRuby;
                    tmpJd[i++] = mcdStoreData.strMyGold;
                    tmpJd[i++] = mcdStoreData.strMyHeart;
                    jsonItemBuy[count++] = tmpJd;
                    checked { ++indexStore; }
                }
                count = 0;
                CFileManger.mcd_EpData mcdEpData = null;
                int indexEp = 0;
                // Each episode row holds number, status, method, ruby, open time and three ticket
                // fields, in that order.
                while (indexEp < SingletonNotCreate<CFileManger>.Instance.listEpData.Count)
                {
                    mcdEpData = SingletonNotCreate<CFileManger>.Instance.listEpData[indexEp];
                    tmpJd = JSONNode.Parse("[]").AsArray;
                    i = 0;
                    tmpJd[i++] = mcdEpData.strNo;
                    tmpJd[i++] = mcdEpData.strStatus;
                    tmpJd[i++] = mcdEpData.strMethod;
                    tmpJd[i++] = mcdEpData.strRuby;
                    tmpJd[i++] = mcdEpData.strOpenTime;
                    tmpJd[i++] = mcdEpData.strTicket1;
                    tmpJd[i++] = mcdEpData.strTicket2;
                    tmpJd[i++] = mcdEpData.strTicket3;
                    jsonEpisode[count++] = tmpJd;
                    checked { ++indexEp; }
                }
            }
            catch (Exception ex)
            {
                Debug.Log((object)("devlog SendKakaoGameDataToServer error : " + (object)ex));
                jsonPlay = JSONNode.Parse("[]");
                jsonItemBuy = JSONNode.Parse("[]");
                jsonEpisode = JSONNode.Parse("[]");
            }
            // The body takes the form {"play":[...],"itemBuy":[...],"episode":[...]} and is
            // serialized to one string for the body field.
            jsonObject["play"] = jsonPlay;
            jsonObject["itemBuy"] = jsonItemBuy;
            jsonObject["episode"] = jsonEpisode;
            strJsonData = jsonObject.ToString();
            // In CDN-offline mode no request is made. Only one pending login check is consumed,
            // and the method then ends.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bCDNOffline)
            {
                if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
                    SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
            }
            else
            {
                // The stage version is read from encrypted player prefs under the stage-version
                // key joined with the app version. It defaults to 1 when nothing is stored.
                int stageVer = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageVersion + Singleton<MyGameInfo>.Instance.VER, 1);
                string idList = this.GetKakaoFriendCID();
                // Every replay field and turnAdd default to "0". They are filled only for in-game
                // uploads, and only from managers that exist in the scene.
                string replay_1 = "0";
                string replay_2 = "0";
                string replay_3 = "0";
                string replay_4 = "0";
                string replay_5 = "0";
                string turnAdd = "0";
                if (!isLogin)
                {
                    // The comparison is made through UnityEngine.Object so that a destroyed
                    // manager also counts as null and its fields are not read.
                    if ((UnityEngine.Object)SingletonNotCreate<CTBotManager>.Instance != (UnityEngine.Object)null)
                    {
                        replay_1 = SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog1AllColor;
                        replay_2 = SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog2Action;
                        replay_3 = SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog3Fish;
                        replay_4 = SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog4Item;
                        replay_5 = SingletonNotCreate<CTBotManager>.Instance.m_strSaveLog5RandomBM;
                    }
                    if ((UnityEngine.Object)SingletonNotCreate<CAIManager>.Instance != (UnityEngine.Object)null)
                        turnAdd = string.Empty + SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount;
                }
                // The two flags are sent as "1" or "0" text fields.
                string sendLogin = "0";
                if (isLogin)
                    sendLogin = "1";
                string gameEnd = "0";
                if (isGameResultonly)
                    gameEnd = "1";
                // The request is a single string of key=value pairs joined with &, followed by
                // whatever SendUserDataSyc appends. Yielding on the POST coroutine keeps this
                // method suspended until that coroutine finishes. The lambda receives the parsed
                // reply and a result code, and does all of the state updates.
                yield return (object)this.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), "type=10013&uid=" + CFileManger.mcd_userInfo.strUser_no + "&pid=" + CFileManger.mcd_userInfo.strUser_PID + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS + "&stageVersion=" + (object)stageVer + "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) + "&body=" + strJsonData + "&replay1=" + replay_1 + "&replay2=" + replay_2 + "&replay3=" + replay_3 + "&replay4=" + replay_4 + "&replay5=" + replay_5 + "&turnAdd=" + turnAdd + "&friendCid=" + idList + "&isLogin=" + sendLogin + "&isGameEnd=" + gameEnd + "&errLine=" + _nResultErrorLine + this.SendUserDataSyc(), (CWWWManager.FuncCallBack)((jsonData, result) =>
                {
                    // Every step below runs only when the POST reports OK. Any other result goes
                    // to the failure branch at the end of the lambda.
                    if (result == emWWWResult.emWWWResult_OK)
                    {
                        // Only the login upload reloads the stage map file, before the reply is
                        // applied to it.
                        if (isLogin)
                            SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFile();
                        // A success value of 1 means the server took every queued result, so the
                        // list is emptied and the empty list is saved. The list is created first
                        // if it is null, so Clear always has an object.
                        if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_success].AsInt == 1)
                        {
                            if (SingletonNotCreate<CFileManger>.Instance.listGameResultnew == null)
                                SingletonNotCreate<CFileManger>.Instance.listGameResultnew = new List<CFileManger.mcd_newGameResult>();
                            SingletonNotCreate<CFileManger>.Instance.listGameResultnew.Clear();
                            SingletonNotCreate<CFileManger>.Instance.SaveGameResultFile();
                        }
                        else
                        {
                            // The index field gives how many results from the front of the queue
                            // the server accepted. For example, 2 accepted out of 5 queued removes
                            // the first two and saves the other three. A value larger than the
                            // queue length removes nothing.
                            int nSentResult = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_index].AsInt;
                            if (SingletonNotCreate<CFileManger>.Instance.listGameResultnew == null)
                                SingletonNotCreate<CFileManger>.Instance.listGameResultnew = new List<CFileManger.mcd_newGameResult>();
                            if (nSentResult <= SingletonNotCreate<CFileManger>.Instance.listGameResultnew.Count)
                            {
                                for (int index = 0; index < nSentResult; ++index)
                                    SingletonNotCreate<CFileManger>.Instance.listGameResultnew.RemoveAt(0);
                            }
                            SingletonNotCreate<CFileManger>.Instance.SaveGameResultFile();
                        }
                        // The store queue is cleared in full on success. It is saved only for
                        // in-game uploads; during login the trimmed list stays in memory.
                        if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StoreData_success].AsInt == 1)
                        {
                            SingletonNotCreate<CFileManger>.Instance.listStoreData.Clear();
                            if (!isLogin)
                                SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();
                        }
                        else
                        {
                            // Removes up to nSentStore entries from the front and stops early when
                            // the list runs out. For example, 3 accepted with 2 queued removes
                            // both.
                            int nSentStore = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StoreData_index].AsInt;
                            int index = 0;
                            while (index < nSentStore && SingletonNotCreate<CFileManger>.Instance.listStoreData.Count > 0)
                            {
                                SingletonNotCreate<CFileManger>.Instance.listStoreData.RemoveAt(0);
                                checked { ++index; }
                            }
                            if (!isLogin)
                                SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();
                        }
                        // The episode queue follows the same full-clear or partial-trim rule as
                        // the store queue, and is likewise saved only when not logging in.
                        if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_EpData_success].AsInt == 1)
                        {
                            SingletonNotCreate<CFileManger>.Instance.listEpData.Clear();
                            if (!isLogin)
                                SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
                        }
                        else
                        {
                            int nSentEp = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_EpData_index].AsInt;
                            int index = 0;
                            while (index < nSentEp && SingletonNotCreate<CFileManger>.Instance.listEpData.Count > 0)
                            {
                                SingletonNotCreate<CFileManger>.Instance.listEpData.RemoveAt(0);
                                checked { ++index; }
                            }
                            if (!isLogin)
                                SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
                        }
                        // The server's maximum stage can only raise the local value, never lower
                        // it. For example, a local 12 with a server 10 stays 12, while a server 14
                        // sets it to 14.
                        if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageMax] != null)
                        {
                            int nStageMax = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageMax].AsInt;
                            if (CFileManger.mcd_userInfo.iStage_max <= nStageMax)
                                CFileManger.mcd_userInfo.iStage_max = nStageMax;
                        }
                        // mailCount is an array: element 0 is the message count and element 1 the
                        // gift count. Their sum drives the mail check. The mail check runs only
                        // when both the loaded level name and the scene manager's type say the map
                        // scene is showing.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;
                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0 && Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                            SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
                        // Before the list is rebuilt, the player's own entry is found by channel
                        // ID. It is given the server's stage max, total score and total stars, and
                        // bStageMaxRaised records whether the stage max went up. For example, an
                        // old value of 20 and a new one of 21 sets the flag.
                        int nMyIndex = -1;
                        bool bStageMaxRaised = false;
                        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo != null)
                        {
                            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
                            {
                                string strChannelId = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
                                int index = 0;
                                while (index < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count)
                                {
                                    if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].strChannel_ID.Equals(strChannelId))
                                    {
                                        nMyIndex = index;
                                        int iStageMaxNum = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_MaxNum;
                                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_MaxNum = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageMax].AsInt;
                                        if (iStageMaxNum < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_MaxNum)
                                            bStageMaxRaised = true;
                                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_SumScore = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalScore].AsInt;
                                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_Star = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalStar].AsInt;
                                        break;
                                    }
                                    checked { ++index; }
                                }
                            }
                            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
                                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort((Comparison<CFileManger.mcd_FacebookUserInfo>)((p1, p2) => p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum)));
                            // The friend list is emptied and rebuilt in full from the reply's
                            // "friend" array, so any local field the reply does not carry is reset
                            // to the defaults set below.
                            SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
                            JSONArray friendArray = jsonData["friend"].AsArray;
                            int field = 0;
                            int indexFriend = 0;
                            while (indexFriend < friendArray.Count)
                            {
                                field = 0;
                                // Each friend row is read by position, in a fixed field order. The
                                // player ID copies the user key. Pause time and request key start
                                // at "-1" and "0". The two ranking fields are text parsed with
                                // long.Parse.
                                JSONArray friendData = friendArray[indexFriend].AsArray;
                                CFileManger.mcd_FacebookUserInfo mcdFacebookUserInfo = new CFileManger.mcd_FacebookUserInfo();
                                mcdFacebookUserInfo.strDB_Num = (string)friendData[field++];
                                mcdFacebookUserInfo.strUser_Key = (string)friendData[field++];
                                mcdFacebookUserInfo.strPlayer_ID = mcdFacebookUserInfo.strUser_Key;
                                mcdFacebookUserInfo.strChannel_ID = (string)friendData[field++];
                                mcdFacebookUserInfo.strNick_Name = (string)friendData[field++];
                                mcdFacebookUserInfo.strProfile_URL = (string)friendData[field++];
                                mcdFacebookUserInfo.strMessage_Blocked = (string)friendData[field++];
                                mcdFacebookUserInfo.iStage_MaxNum = friendData[field++].AsInt;
                                mcdFacebookUserInfo.iStage_SumScore = friendData[field++].AsInt;
                                mcdFacebookUserInfo.iMaxStageScore = friendData[field++].AsInt;
                                mcdFacebookUserInfo.iStage_Star = friendData[field++].AsInt;
                                mcdFacebookUserInfo.iFriend_State = friendData[field++].AsInt;
                                mcdFacebookUserInfo.strFriend_StateTime = (string)friendData[field++];
                                mcdFacebookUserInfo.strFriend_PauseTime = "-1";
                                mcdFacebookUserInfo.strPossible_RequestKey = "0";
                                mcdFacebookUserInfo.nInfinite_Level = friendData[field++].AsInt;
                                mcdFacebookUserInfo.nInfinite_Score = friendData[field++].AsInt;
                                mcdFacebookUserInfo.lAllRanking_Rank = long.Parse((string)friendData[field++]);
                                mcdFacebookUserInfo.lAllRanking_Score = long.Parse((string)friendData[field++]);
                                mcdFacebookUserInfo.nUser_League = friendData[field++].AsInt;
                                // Friend states 1 and 11 both stamp the numeric pause time with
                                // the current time; every other state leaves it unset.
                                if (mcdFacebookUserInfo.iFriend_State == 1)
                                    mcdFacebookUserInfo.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                else if (mcdFacebookUserInfo.iFriend_State == 11)
                                    mcdFacebookUserInfo.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(mcdFacebookUserInfo);
                                checked { ++indexFriend; }
                            }
                            // Sorted by stage max, highest first. This makes index + 1 the friend
                            // directly below the player.
                            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
                                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort((Comparison<CFileManger.mcd_FacebookUserInfo>)((p1, p2) => p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum)));
                            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
                            {
                                string strChannelId = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
                                int index = 0;
                                while (index < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count)
                                {
                                    // The boast case needs every one of these: the player's own
                                    // entry, a stage max that just went up, a friend right below,
                                    // that friend exactly one stage behind, and the social login
                                    // flag. For example, the player at 21 and the next friend at
                                    // 20 qualifies. The popup flag is set only when the show-off
                                    // stage is not past the current stage, but the two entries are
                                    // stored in either case.
                                    if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].strChannel_ID.Equals(strChannelId) && bStageMaxRaised && (index < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count - 1 && SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index].iStage_MaxNum == SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index + 1].iStage_MaxNum + 1) && SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                                    {
                                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowoffStage <= CFileManger.mcd_userInfo.iStage_current)
                                            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = true;
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_MyKakaoInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index];
                                        SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[index + 1];
                                        break;
                                    }
                                    checked { ++index; }
                                }
                            }
                        }
                        // Past this point the mail popup is off and the displayed gold comes from
                        // the reply's getGold text, parsed as a long.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMail = false;
                        SingletonNotCreate<CFileManger>.Instance.m_lDisPlayGold = long.Parse((string)jsonData["getGold"]);
                        // The three episode tickets are compared one by one with the stored ones.
                        // Any single difference marks them as changed, and then all three are
                        // overwritten from the reply.
                        bool bSameTicket = true;
                        string strEpTic1 = (string)jsonData["episodeTicket1"];
                        string strEpTic2 = (string)jsonData["episodeTicket2"];
                        string strEpTic3 = (string)jsonData["episodeTicket3"];
                        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals(strEpTic1))
                            bSameTicket = false;
                        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals(strEpTic2))
                            bSameTicket = false;
                        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals(strEpTic3))
                            bSameTicket = false;
                        if (!bSameTicket)
                        {
                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData["episodeTicket1"];
                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData["episodeTicket2"];
                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData["episodeTicket3"];
                            // The open-time step runs only after a stage and only when the line
                            // number of the entry at iStage_max - 1 is below the defined maximum
                            // stage. iStage_max is used one-based here: a max of 12 reads entry
                            // 11.
                            if (isGameResultonly && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo != null && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
                            {
                                string strOpenTime = string.Empty;
                                long lOpenTime = 0L;
                                // An empty openTime skips this block. A positive value marks a new
                                // episode, zeroes the ticket time and restarts the ticket timer
                                // from that time. A value of zero or less falls to the branch that
                                // only checks the stored new-episode flag.
                                if (!string.IsNullOrEmpty((string)jsonData["openTime"]))
                                {
                                    strOpenTime = (string)jsonData["openTime"];
                                    lOpenTime = long.Parse(strOpenTime);
                                    if (lOpenTime > 0L)
                                    {
                                        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "1");
                                        CFileManger.mcd_userInfo.lTicketTime = 0L;
                                        Singleton<CTicketTimeManager>.Instance.Change_CheckTime(lOpenTime);
                                        if (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
                                        {
                                            // Three independent checks can each cancel the
                                            // new-episode state: episode end 0, boss type 0, or a
                                            // boss stage with no clears. Each one clears
                                            // iEpisodeNew, saves the file, pauses and resets the
                                            // ticket timer, zeroes the ticket time and stores "0".
                                            // More than one can run, and they repeat the same
                                            // steps.
                                            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iEpisode_End == 0)
                                            {
                                                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                                SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                                Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                                Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                                CFileManger.mcd_userInfo.lTicketTime = 0L;
                                                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                            }
                                            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iBoss_Type == 0)
                                            {
                                                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                                SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                                Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                                Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                                CFileManger.mcd_userInfo.lTicketTime = 0L;
                                                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                            }
                                            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iBoss_Type > 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_ClearCount == 0)
                                            {
                                                SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                                SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                                Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                                Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                                CFileManger.mcd_userInfo.lTicketTime = 0L;
                                                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                            }
                                        }
                                    }
                                    else if (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
                                    {
                                        // The same three cancel checks, applied when openTime was
                                        // not positive but the stored new-episode flag is still
                                        // "1".
                                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iEpisode_End == 0)
                                        {
                                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                            SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                            Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                            Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                            CFileManger.mcd_userInfo.lTicketTime = 0L;
                                            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                        }
                                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iBoss_Type == 0)
                                        {
                                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                            SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                            Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                            Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                            CFileManger.mcd_userInfo.lTicketTime = 0L;
                                            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                        }
                                        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iBoss_Type > 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_ClearCount == 0)
                                        {
                                            SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                            SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
                                            Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
                                            Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
                                            CFileManger.mcd_userInfo.lTicketTime = 0L;
                                            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
                                        }
                                    }
                                }
                            }
                        }
                        // The reply is handed to SetUserDataSyc, along with true for in-game
                        // uploads and false during login.
                        this.SetUserDataSyc(jsonData, !isLogin);
                        // The current result record takes the server's stars and scores, so later
                        // screens show the server's figures rather than the locally computed ones.
                        if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew != null)
                        {
                            SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iGetStar = jsonData["getStar"].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iPlay_score = jsonData["getPlayScore"].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iBonus_score = jsonData["getBonusScore"].AsInt;
                        }
                        // Lowering the flag releases the wait loop after the POST. The indicator
                        // is then hidden, and the extra log uploads are started without being
                        // awaited.
                        this.isBreakSendKakaoResultDataToServer = false;
                        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                        {
                            this.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo());
                            this.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendTutorialAllInfo());
                        }
                        SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc = string.Empty;
                        // The achievement name from the reply is blanked again when the
                        // achievement stage is past the current stage, so it is shown only once
                        // that stage is reached.
                        SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc = (string)jsonData["achieveName"];
                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveStage > CFileManger.mcd_userInfo.iStage_current)
                            SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc = string.Empty;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveBadge = jsonData["achieveBadge"].AsInt;
                        // Only the value 1 sets the update-stage popup. Any other value leaves the
                        // earlier setting unchanged.
                        int nStageVersionPop = jsonData["stageVersionPop"].AsInt;
                        if (nStageVersionPop == 1)
                            SingletonNotCreate<CMainSceneManager>.Instance.updateStagePopupReady = true;
                        // The mail counts are read again from the same mailCount array, and the
                        // map-scene mail check is repeated after the stage updates below.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;
                        // The boss popup flag is set on every reply: 1 turns it on and any other
                        // value turns it off.
                        int nIndunBossPopup = jsonData["indunBossPopup"].AsInt;
                        if (nIndunBossPopup == 1)
                            SingletonNotCreate<CFileManger>.Instance.m_bIndunBossPopup = true;
                        else
                            SingletonNotCreate<CFileManger>.Instance.m_bIndunBossPopup = false;
                        if (isGameResultonly && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo != null && SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew != null)
                        {
                            // After a cleared stage, the helper, discount and turn-add values go
                            // to the entry at iStage_current. Otherwise they go to the entry at
                            // iStage_current - 1. For example, with a current stage of 8 a clear
                            // writes entry 8 and a loss writes entry 7. Both paths check bounds
                            // and null first.
                            if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_clean == 1)
                            {
                                int iStageCurrent = CFileManger.mcd_userInfo.iStage_current;
                                if (iStageCurrent >= 0 && iStageCurrent < SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStageCurrent] != null)
                                {
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStageCurrent].iHelper_Start = jsonData["helperStart"].AsInt;
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStageCurrent].iItem_Discount = jsonData["itemDiscount"].AsInt;
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iStageCurrent].iTurn_Add = jsonData["turnAdd"].AsInt;
                                }
                            }
                            else
                            {
                                int index = CFileManger.mcd_userInfo.iStage_current - 1;
                                if (index < SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count && index > -1 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[index] != null)
                                {
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[index].iHelper_Start = jsonData["helperStart"].AsInt;
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[index].iItem_Discount = jsonData["itemDiscount"].AsInt;
                                    SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[index].iTurn_Add = jsonData["turnAdd"].AsInt;
                                }
                            }
                        }
                        // Star thresholds are written to the entry at iStage_current - 1 only when
                        // positive, so a 0 in the reply keeps the local threshold.
                        int nStageIndex = CFileManger.mcd_userInfo.iStage_current - 1;
                        int nStar1Base = jsonData["star1Base"].AsInt;
                        int nStar2Base = jsonData["star2Base"].AsInt;
                        int nStar3Base = jsonData["star3Base"].AsInt;
                        if (nStar1Base > 0)
                            SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex].iStar1Base = nStar1Base;
                        if (nStar2Base > 0)
                            SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex].iStar2Base = nStar2Base;
                        if (nStar3Base > 0)
                            SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex].iStar3Base = nStar3Base;
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nEventGoodView = jsonData["eventPrtView"].AsInt;
                        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0 && Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                            SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nEventCount = jsonData["fenretoEventCount"].AsInt;
                        // A handled reply marks the player online and records Success. For a login
                        // upload it also lowers IsBreak.
                        Singleton<MyInfo>.Instance.isOnline = true;
                        this.emGameDataToSever = emTCPResult.Success;
                        if (isLogin)
                            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    }
                    else
                    {
                        // On a failed request the player is marked offline and the wait flag is
                        // still lowered, so the coroutine does not hang. Login uploads raise
                        // IsBreak, in-game uploads turn off the mail popup, and Fail is recorded.
                        // Every queue stays as loaded, so the rows are sent again next time.
                        Singleton<MyInfo>.Instance.isOnline = false;
                        this.isBreakSendKakaoResultDataToServer = false;
                        if (isLogin)
                            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
                        else
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMail = false;
                        this.emGameDataToSever = emTCPResult.Fail;
                    }
                })));
                // One pending login check is consumed as soon as the POST coroutine finishes,
                // whatever the result.
                if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
                    SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
                // Waits one frame at a time until the callback lowers the flag, then yields one
                // more frame before the coroutine ends.
                while (this.isBreakSendKakaoResultDataToServer)
                    yield return (object)0;
                yield return (object)0;
            }
        }
    }
}
