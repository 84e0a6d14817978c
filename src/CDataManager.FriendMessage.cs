/*
 * Sends a friend-message request to the game server and applies the reply to shared friend data.
 * The coroutine raises `isBreakSendMessageToSever`, builds a type 10042 POST body from the target
 * profiles, the item code and the current episode, then yields on the web POST. On success the
 * callback rebuilds `ListFacebookPlayedFriendInfo` from the reply's "friend" array, reattaching
 * textures cached in `Friendphoto` and updating matching `ListFacebookFriendRankingInfo` entries.
 * It then sorts the list, refreshes any open popups and writes local log records for heart
 * requests, key requests or heart sends. The coroutine keeps waiting each frame until the success
 * path, or a retried call that succeeds, clears the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public partial class CDataManager : Singleton<CDataManager>
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    //함 수 : SendMessageToServer
    //용 도 : 서버와 데이터 통신을 하고, 데이타를 응답처리합니다.
    public IEnumerator SendMessageToServer( List<NMFacebookProfile> KakaoProfile, emItemCode emRequest )
    {
        // Raised before anything else because the wait loop at the end of this coroutine spins
        // while it is true. Only the early exit below and the success branch of the POST callback
        // set it back to false.
        isBreakSendMessageToSever = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        // Exits early after hiding the indicator and lowering the flag.
        if(CFileManger.mcd_userInfo == null)
        {
            isBreakSendMessageToSever = false;
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
            yield break;
        }

        // The enum's integer value is what goes out as itemNo. Changing the numbering of
        // `emItemCode` changes what the server receives.
        int nIndex = (int)emRequest;

        // `iStage_max` is treated as 1-based and the stage map list as 0-based, so it must be at
        // least 1 and no larger than the list's count, or the index below throws.
        int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
        // groupNo is the episode of the highest stage reached, plus one. For example, `iStage_max`
        // 12 reads entry 11, and an `iEpisode_Number` of 0 there gives `nEpisodeNum` 1. The same
        // value is reused in the key-request log records.
        int nEpisodeNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 1].iEpisode_Number + 1;

        // The friend id string goes into the request as friendCid, separate from the target ids
        // built below.
        string StrIDs = GetKakaoFriendCID();

        // Starts empty, so an empty profile list sends an empty targetCid.
        string strTarget = "";

        // Joins every `FacebookID` with commas and no trailing separator. Profiles "a", "b", "c"
        // give "a,b,c", and a single profile gives just its id. `KakaoProfile` is dereferenced
        // here without a null check.
        var iCount = 0;
        while (iCount < KakaoProfile.Count)
        {
            if (iCount == 0)
                strTarget = KakaoProfile[iCount].FacebookID;
            else
                strTarget = strTarget + "," + KakaoProfile[iCount].FacebookID;

            ++iCount;
        }

        // popupIdx is "1" only when the login popup flag is false, and "0" otherwise.
        var strPopupIdx = "0";

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bLoginPopup == false)
            strPopupIdx = "1";
        
        // Field order follows the concatenation. `basePostData` is inserted right after the type,
        // and friendStatus is always 1.
        var postData = "type=" + "10042" + basePostData
            + "&friendCid=" + StrIDs
            + "&targetCid=" + strTarget
            + "&itemNo=" + nIndex
            + "&groupNo=" + nEpisodeNum
            + "&friendStatus=1" + "&popupIdx=" + strPopupIdx;
        
        // Yielding on the POST coroutine holds this coroutine until the request finishes. The
        // lambda runs inside that request with the parsed reply and a result code.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) =>
        {
            // Every state change below happens only on an OK result. Any other result goes to the
            // retry popup branch.
            if ( result == emWWWResult.emWWWResult_OK )
            {
                // Shows the indicator again so it stays visible while the reply is parsed and
                // popups are refreshed; it is hidden after both branches.
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                // Heart and key requests take this branch; every other item code takes the else
                // branch, which parses the same reply. Only this branch marks which friends were
                // just asked.
                if ( emRequest == emItemCode.Request_Heart || emRequest == emItemCode.Request_Ticket )
                {
                    // Before the list is cleared, each entry's texture is saved in `Friendphoto`
                    // under its `strDB_Num` so the rebuilt entries can reuse pictures. If the list
                    // is already empty, `Friendphoto` keeps its earlier contents.
                    if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0 )
                    {
                        Singleton<MyInfo>.Instance.Friendphoto.Clear();
                        Singleton<MyInfo>.Instance.FriendRequest.Clear();

                        for ( var a = 0; a < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; a++ )
                        {
                            // Dictionary-style `Add` throws on a repeated key, so `strDB_Num` must
                            // be unique within the played-friend list.
                            Singleton<MyInfo>.Instance.Friendphoto.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[a].strDB_Num,
                                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[a].TextureFriend);
                        }
                    }

                    // Cleared only after the textures are copied out; clearing first would lose
                    // them.
                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();

                    // Each element of "friend" is a positional array of 17 values read in a fixed
                    // order. The server's column order must match the reads below exactly.
                    var resultData = jsonData["friend"].AsArray;
                    var nIndex1 = 0;

                    for ( var i = 0; i < resultData.Count; i++ )
                    {
                        // Reset for every row so each friend's fields are read from position 0.
                        nIndex1 = 0;

                        var data = new CFileManger.mcd_FacebookUserInfo();
                        data.strDB_Num = (string)resultData[i].AsArray[nIndex1++];
                        data.strUser_Key = (string)resultData[i].AsArray[nIndex1++];
                        // The player id has no column of its own and is copied from the user key.
                        data.strPlayer_ID = data.strUser_Key;
                        data.strChannel_ID = (string)resultData[i].AsArray[nIndex1++];
                        data.strNick_Name = (string)resultData[i].AsArray[nIndex1++];
                        data.strProfile_URL = (string)resultData[i].AsArray[nIndex1++];
                        data.strMessage_Blocked = (string)resultData[i].AsArray[nIndex1++];
                        data.iStage_MaxNum = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iStage_SumScore = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iMaxStageScore = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iStage_Star = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iFriend_State = resultData[i].AsArray[nIndex1++].AsInt;
                        data.strFriend_StateTime = (string)resultData[i].AsArray[nIndex1++];
                        data.nInfinite_Level = resultData[i].AsArray[nIndex1++].AsInt;
                        data.nInfinite_Score = resultData[i].AsArray[nIndex1++].AsInt;
                        // Rank and score arrive as strings and go through `long.Parse`.
                        // Non-numeric text throws a `FormatException` inside the callback.
                        data.lAllRanking_Rank = long.Parse((string)resultData[i].AsArray[nIndex1++]);
                        data.lAllRanking_Score = long.Parse((string)resultData[i].AsArray[nIndex1++]);
                        data.nUser_League = resultData[i].AsArray[nIndex1++].AsInt;

                        // With the social popup open, the pause time string is set to "-1".
                        // Otherwise only friend states 1 and 11 stamp `nFriend_PauseTime` with the
                        // current time, and every other state leaves it at its default.
                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial != null )
                        {
                            data.strFriend_PauseTime = "-1";
                        }
                        else
                        {
                            if ( data.iFriend_State == 1 )
                            {
                                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                            }
                            else if ( data.iFriend_State == 11 )
                            {
                                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                            }
                        }

                        // Flags a friend as just asked when its channel id equals one of the
                        // target `FacebookID`s. Heart requests set `iPossible_RequestHeart` and
                        // key requests set `iPossible_RequestKey`, and the scan stops at the first
                        // match.
                        if ( KakaoProfile != null && KakaoProfile.Count > 0 )
                        {
                            for ( var j = 0; j < KakaoProfile.Count; j++ )
                            {
                                if ( KakaoProfile[j].FacebookID.Equals(data.strChannel_ID) )
                                {
                                    if ( emRequest == emItemCode.Request_Heart )
                                        data.iPossible_RequestHeart = 1;
                                    else if ( emRequest == emItemCode.Request_Ticket )
                                        data.iPossible_RequestKey = 1;

                                    break;
                                }
                            }
                        }

                        // Finds ranking entries with the same channel id and copies the status and
                        // ranking fields into them. Stage progress and nickname are not copied,
                        // and since the loop has no break, every matching entry is updated.
                        CFileManger.mcd_FacebookUserInfo info = null;

                        if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count > 0 )
                        {
                            for ( var a = 0; a < SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count; a++ )
                            {
                                if ( data.strChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[a].strChannel_ID) )
                                {
                                    info = SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[a];

                                    if ( info != null )
                                    {
                                        info.strMessage_Blocked = data.strMessage_Blocked;
                                        info.iFriend_State = data.iFriend_State;
                                        info.strFriend_StateTime = data.strFriend_StateTime;
                                        info.nInfinite_Level = data.nInfinite_Level;
                                        info.nInfinite_Score = data.nInfinite_Score;
                                        info.lAllRanking_Rank = data.lAllRanking_Rank;
                                        info.lAllRanking_Score = data.lAllRanking_Score;

                                        // Mirrors the pause-time rule above but keys on the
                                        // ranking popup instead of the social popup. An entry's
                                        // pause time can therefore differ between the two lists.
                                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null )
                                        {
                                            info.strFriend_PauseTime = "-1";
                                        }
                                        else
                                        {
                                            if ( data.iFriend_State == 1 )
                                            {
                                                info.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                            }
                                            else if ( data.iFriend_State == 11 )
                                            {
                                                info.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Reattaches a cached picture by `strDB_Num`. Friends without a cached
                        // texture keep a null `TextureFriend`.
                        if ( Singleton<MyInfo>.Instance.Friendphoto.Count > 0 )
                        {
                            var strDB_Num = data.strDB_Num;
                            Texture2D texTarget = null;

                            if ( Singleton<MyInfo>.Instance.Friendphoto.TryGetValue(strDB_Num, out texTarget) )
                            {
                                data.TextureFriend = texTarget;
                            }
                        }

                        // After all rows are added, the list is sorted by `iStage_MaxNum` from
                        // highest to lowest. `List.Sort` is not stable, so friends with equal
                        // stages may change order.
                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(data);
                    }

                    // 리스트 정렬
                    if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0 )
                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort((p1, p2) => p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum));

                    // Shows one toast at the first target, so the toast appears only when at least
                    // one profile was sent. Each target then gets a log record.
                    if ( emRequest == emItemCode.Request_Heart )
                    {
                        for ( var i = 0; i < KakaoProfile.Count; i++ )
                        {
                            if ( i == 0 )
                            {
                                var strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendRequestHeart");

                                if ( SingletonNotCreate<CGameUITopManager>.Instance != null )
                                    SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                            }

                            // The log file is loaded, appended to and saved once per target, so
                            // every record is written before the next one is built.
                            SingletonNotCreate<CLogFileManager>.Instance.LoadHeartRequestInfoFile();

                            var Log_Data = new CLogFileManager.mcd_HeartRequestInfo();

                            Log_Data.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                            Log_Data.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                            Log_Data.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                            Log_Data.strReceiveUserID = KakaoProfile[i].FacebookID;
                            Log_Data.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();

                            SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Add(Log_Data);
                            SingletonNotCreate<CLogFileManager>.Instance.SaveHeartRequestInfoFile();
                        }

                        // The upload coroutine is started without being awaited, so the indicator
                        // and flag below do not depend on it.
                        if ( SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog )
                        {
                            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartRequestAllInfo());
                        }

                        // Only an open request-heart popup is updated.
                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRequestHeart != null )
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRequestHeart.GetComponent<CPopupRequestHeart>().Set_DontRequestFriend();
                        }
                    }
                    else if ( emRequest == emItemCode.Request_Ticket )
                    {
                        // Same toast-once and per-target load, add and save pattern as the heart
                        // request, but the record stores the episode number sent as groupNo
                        // instead of a costume index.
                        for ( var i = 0; i < KakaoProfile.Count; i++ )
                        {
                            if ( i == 0 )
                            {
                                var strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendRequestKey");

                                if ( SingletonNotCreate<CGameUITopManager>.Instance != null )
                                    SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                            }

                            SingletonNotCreate<CLogFileManager>.Instance.LoadEpisodeRequestInfoFile();

                            var Log_Data = new CLogFileManager.mcd_EpisodeRequestInfo();

                            Log_Data.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                            Log_Data.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                            Log_Data.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                            Log_Data.iEpisode = nEpisodeNum;
                            Log_Data.strReceiveUserID = KakaoProfile[i].FacebookID;

                            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Add(Log_Data);
                            SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeRequestInfoFile();
                        }

                        // Here the popup is updated before the log upload starts; the heart
                        // request branch does these in the opposite order.
                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupAskFriend != null )
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupAskFriend.GetComponent<CPopupRequestKey>().Set_DontRequestFriend();
                        }

                        if ( SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog )
                        {
                            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendEpisodeRequestAllInfo());
                        }
                    }
                }
                else
                {
                    // Rebuilds the played-friend list the same way as above, caching textures,
                    // clearing, parsing, syncing the ranking list and sorting. It does not set the
                    // requested-heart or requested-key flags.
                    if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0 )
                    {
                        Singleton<MyInfo>.Instance.Friendphoto.Clear();
                        Singleton<MyInfo>.Instance.FriendRequest.Clear();

                        for ( var a = 0; a < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; a++ )
                        {
                            Singleton<MyInfo>.Instance.Friendphoto.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[a].strDB_Num,
                                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[a].TextureFriend);
                        }
                    }

                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();

                    var resultData = jsonData["friend"].AsArray;
                    var nIndex1 = 0;

                    for ( var i = 0; i < resultData.Count; i++ )
                    {
                        nIndex1 = 0;

                        var data = new CFileManger.mcd_FacebookUserInfo();
                        data.strDB_Num = (string)resultData[i].AsArray[nIndex1++];
                        data.strUser_Key = (string)resultData[i].AsArray[nIndex1++];
                        data.strPlayer_ID = data.strUser_Key;
                        data.strChannel_ID = (string)resultData[i].AsArray[nIndex1++];
                        data.strNick_Name = (string)resultData[i].AsArray[nIndex1++];
                        data.strProfile_URL = (string)resultData[i].AsArray[nIndex1++];
                        data.strMessage_Blocked = (string)resultData[i].AsArray[nIndex1++];
                        data.iStage_MaxNum = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iStage_SumScore = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iMaxStageScore = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iStage_Star = resultData[i].AsArray[nIndex1++].AsInt;
                        data.iFriend_State = resultData[i].AsArray[nIndex1++].AsInt;
                        data.strFriend_StateTime = (string)resultData[i].AsArray[nIndex1++];
                        data.nInfinite_Level = resultData[i].AsArray[nIndex1++].AsInt;
                        data.nInfinite_Score = resultData[i].AsArray[nIndex1++].AsInt;
                        data.lAllRanking_Rank = long.Parse((string)resultData[i].AsArray[nIndex1++]);
                        data.lAllRanking_Score = long.Parse((string)resultData[i].AsArray[nIndex1++]);
                        data.nUser_League = resultData[i].AsArray[nIndex1++].AsInt;

                        // Debug output for each parsed friend's name, state and state time.
                        Debug.Log("data.strNick_Name = " + data.strNick_Name);
                        Debug.Log("data.iFriend_State = " + data.iFriend_State);
                        Debug.Log("data.strFriend_StateTime = " + data.strFriend_StateTime);

                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial != null )
                        {
                            data.strFriend_PauseTime = "-1";
                        }
                        else
                        {
                            if ( data.iFriend_State == 1 )
                            {
                                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                            }
                            else if ( data.iFriend_State == 11 )
                            {
                                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                            }
                        }

                        // Logs the pause time after the state rule above has run.
                        Debug.Log("data.nFriend_PauseTime = " + data.nFriend_PauseTime);

                        CFileManger.mcd_FacebookUserInfo info = null;

                        if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count > 0 )
                        {
                            for ( var a = 0; a < SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count; a++ )
                            {
                                if ( data.strChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[a].strChannel_ID) )
                                {
                                    info = SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[a];

                                    if ( info != null )
                                    {
                                        info.strMessage_Blocked = data.strMessage_Blocked;
                                        info.iFriend_State = data.iFriend_State;
                                        info.strFriend_StateTime = data.strFriend_StateTime;
                                        info.nInfinite_Level = data.nInfinite_Level;
                                        info.nInfinite_Score = data.nInfinite_Score;
                                        info.lAllRanking_Rank = data.lAllRanking_Rank;
                                        info.lAllRanking_Score = data.lAllRanking_Score;

                                        if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null )
                                        {
                                            info.strFriend_PauseTime = "-1";
                                        }
                                        else
                                        {
                                            if ( data.iFriend_State == 1 )
                                            {
                                                info.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                            }
                                            else if ( data.iFriend_State == 11 )
                                            {
                                                info.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if ( Singleton<MyInfo>.Instance.Friendphoto.Count > 0 )
                        {
                            var strDB_Num = data.strDB_Num;
                            Texture2D texTarget = null;

                            if ( Singleton<MyInfo>.Instance.Friendphoto.TryGetValue(strDB_Num, out texTarget) )
                            {
                                data.TextureFriend = texTarget;
                            }
                        }

                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(data);
                    }

                    // 리스트 정렬
                    if ( SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0 )
                        SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort((p1, p2) => p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum));

                    // Each open popup is refreshed from the rebuilt lists; the null checks skip
                    // popups that are closed.
                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemGift();
                    }

                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo.GetComponent<CPopupUserInfoManager>().Change_CloseButton();
                    }

                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial.GetComponent<Popup_KaKaoSocial>().Reset_FriendList();
                    }

                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Reset_Friend();
                    }

                    // Both request popups are updated here too, whatever item code was sent.
                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRequestHeart != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRequestHeart.GetComponent<CPopupRequestHeart>().Set_DontRequestFriend();
                    }

                    if ( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupAskFriend != null )
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupAskFriend.GetComponent<CPopupRequestKey>().Set_DontRequestFriend();
                    }

                    // For heart sends, the single toast text depends on `m_bSendWakeup`, and one
                    // send record is built per target.
                    if ( emRequest == emItemCode.Goods_Heart )
                    {
                        for ( var i = 0; i < KakaoProfile.Count; i++ )
                        {
                            if ( SingletonNotCreate<CLoginGlobal>.Instance.m_bSendWakeup == true )
                            {
                                if ( i == 0 )
                                {
                                    var strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendWakeup");

                                    if ( SingletonNotCreate<CGameUITopManager>.Instance != null )
                                        SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                                }
                            }
                            else
                            {
                                if ( i == 0 )
                                {
                                    var strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendHeart");

                                    if ( SingletonNotCreate<CGameUITopManager>.Instance != null )
                                        SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                                }
                            }

                            // The file is loaded for every target, but the list is saved only
                            // once, after the loop.
                            SingletonNotCreate<CLogFileManager>.Instance.LoadHeartSendInfoFile();

                            var Log_Data = new CLogFileManager.mcd_HeartSendInfo();

                            Log_Data.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                            Log_Data.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
                            Log_Data.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
                            Log_Data.strReceiveUserID = KakaoProfile[i].FacebookID;
                            Log_Data.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();

                            SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Add(Log_Data);
                        }

                        SingletonNotCreate<CLogFileManager>.Instance.SaveHeartSendInfoFile();

                        // The upload coroutine is started without being awaited and only when
                        // `m_bSendLog` is set.
                        if ( SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog )
                        {
                            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartSendAllInfo());
                        }
                    }
                    else if ( emRequest == emItemCode.Goods_Key )
                    {
                        
                    }
                }

                // Runs after either branch finishes: the indicator is hidden, the user is marked
                // online and the flag is lowered, which ends the wait loop below.
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                Singleton<MyInfo>.Instance.isOnline = true;

                isBreakSendMessageToSever = false;
            }
            else
            {
                // The flag stays raised, so the outer coroutine keeps waiting after a failed
                // request.
                isBreakSendMessageToSever = true;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                // A connect-fail popup offers a retry. A result of 1 starts a new
                // `SendMessageToServer` with the same arguments; its success clears the shared
                // flag and so also releases this call's wait loop.
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty,
                    (mPopupType, nResult) =>
                    {
                        if ( nResult == 1 )
                        {
                            StartCoroutine(SendMessageToServer(KakaoProfile, emRequest));
                        }
                    });
            }
        }));

        // Yields one frame at a time until the flag is lowered by a success, a retried success or
        // the early exit.
        while (isBreakSendMessageToSever)
        {
            yield return 0;
        }

        // Yields one more frame before the coroutine ends.
        yield return 0;
    }

    //함 수 : End


}
