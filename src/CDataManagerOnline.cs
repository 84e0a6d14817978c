/*
 * Syncs the player's game state with a game server through HTTP POST coroutines and applies each
 * reply to local files, singletons and the UI. setKakaoStageMapToGameServer builds the
 * basePostData query string (pid, auth, ver, os, uid), and the other four requests in this file
 * append it after their own type code. That method also downloads the stage map, rebuilds the
 * stage list and boss map slots, and resets the episode timer state from the reply. The remaining
 * coroutines post achievements, achievement rewards, user settings and a withdrawal status. Each
 * of those raises its own isBreak flag and waits on it, and on failure shows a popup whose confirm
 * button restarts the same coroutine with the same arguments.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Runs one request and stores its outcome in emWWWResultKakaoStageMapToGameServer, so callers
    /// can poll that field. Unlike the other coroutines here, it does not loop on a flag; it
    /// returns right after the POST coroutine completes.
    /// </summary>
    public IEnumerator setKakaoStageMapToGameServer()
    {
        //gameServer로부터 stageMap의 value값을 가져오는 코드.
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin)
		{
			// When this login flag is set, the push preference from the local setup is handed to
			// the login wrapper before anything is sent.
			SingletonNotCreate<CLoginWrapper>.Instance.Set_PushOnOff(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bGamePush);
		}

        // basePostData is a field because the other requests in this file reuse it, and this
        // method is the only one here that assigns it. Those requests therefore carry pid, auth,
        // ver, os and uid only after this method has run.
        basePostData = "&pid=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyPlayerId, StatusManager.Instance.PlayerID) + "&auth=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyUserHashKey, null)
            + "&ver=" + MyGameInfo.Instance.VER + "&os=" + MyInfo.Instance.myOS;

        // In offline-data mode nDummyDBNo is sent as uid; otherwise the stored strUser_no is used.
        if (makeOfflineData)
        {
            basePostData += "&uid=" + nDummyDBNo;
        }
        else
        {
            basePostData += "&uid=" + CFileManger.mcd_userInfo.strUser_no;
        }

		string postData = "type=10010" + basePostData;


        // The callback runs once with the parsed JSON and a result code. Everything below branches
        // on result, which the first block may downgrade from OK to Error.
        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (aJSONData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                // A reply that reports OK but carries an empty stage map array is treated as an
                // error. It takes the failure branch below, and that Error is also what gets
                // stored at the end.
                JSONArray aJSONrecvStageMap = aJSONData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageMap_syncstagemap].AsArray;

                if (aJSONrecvStageMap.Count <= 0)
                {
                    result = emWWWResult.emWWWResult_Error;
                }

            }

            if (result == emWWWResult.emWWWResult_OK)
            {
                // These five saves run before the stage list is cleared, so they write whatever
                // state is already in memory, not the stage map parsed below.
                CFileManger.SaveUserInfoFile(); //GAME 서버로 부터 받아온 유저 정보 저장.
                CFileManger.Instance.SaveEpisodeInfoFile();
                CFileManger.Instance.SaveStoreDataFile();
                CFileManger.Instance.SaveEpDataFile();
                CFileManger.Instance.SaveFailRewardInfoFile();

				// The list is cleared and refilled in reply order, so index i in listStageMapInfo
				// matches row i from the server. The maxPlayStage - 1 lookups further down depend
				// on that.
				CFileManger.Instance.listStageMapInfo.Clear();

				JSONArray aJSONrecvStageMap = aJSONData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageMap_syncstagemap].AsArray;
                int nRecvStageMapItemOrder = 0;

                if (aJSONrecvStageMap.Count > 0)
                {
                    // The array is sized to the full row count, but only boss rows and line-15
                    // rows fill it. Slots at or past the final tt keep the default 0.
                    MyInfo.Instance.m_BossMapNum = new int[aJSONrecvStageMap.Count];
                }

                // tt is the next free slot in m_BossMapNum and counts the rows written so far.
                int tt = 0;

                for (int i = 0; i < aJSONrecvStageMap.Count; i++)
				{
                    // Each row is a positional array of 19 ints read in fixed order, from stage
                    // number through iStar3Base. The server's column order must match this
                    // sequence exactly, and the counter restarts at 0 for every row.
                    nRecvStageMapItemOrder = 0;
     
                    CFileManger.mcd_StageMapInfoNew stageMapInfoTemp = new CFileManger.mcd_StageMapInfoNew();
                    stageMapInfoTemp.iStage_Number = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iLine_Number = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
					stageMapInfoTemp.iEpisode_Number = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
					stageMapInfoTemp.iEpisode_End = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iBoss_Type = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStage_type = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iButton_PosX = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iButton_PosY = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStage_ClearCount = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStage_score = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStage_star = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStage_Open = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
					stageMapInfoTemp.iEpisode_Open = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
					stageMapInfoTemp.iHelper_Start = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
					stageMapInfoTemp.iItem_Discount = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iTurn_Add = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStar1Base = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStar2Base = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    stageMapInfoTemp.iStar3Base = aJSONrecvStageMap[i].AsArray[nRecvStageMapItemOrder++].AsInt;
                    CFileManger.Instance.listStageMapInfo.Add(stageMapInfoTemp);

                    if (stageMapInfoTemp.iBoss_Type > 0)
                    {
                        if (stageMapInfoTemp.iEpisode_Open == 0)
                        {
                            MyInfo.Instance.m_BossMapNum[tt] = stageMapInfoTemp.iLine_Number + 1;
                        }
                        else
                        {
                            MyInfo.Instance.m_BossMapNum[tt] = stageMapInfoTemp.iLine_Number;
                        }
                        
                        tt++;
                    }
                    else if (stageMapInfoTemp.iLine_Number == 15)
                    {
                        MyInfo.Instance.m_BossMapNum[tt] = stageMapInfoTemp.iLine_Number + 1;
                        tt++;
                    }
                }

                // iMaxStage follows the row count, and the define-stage file is rewritten only
                // when that count changes, for example from 120 rows to 135.
                if(CFileManger.Instance.mcd_defineStageInfo.iMaxStage != aJSONrecvStageMap.Count)
                {
                    CFileManger.Instance.mcd_defineStageInfo.iMaxStage = aJSONrecvStageMap.Count;
                    CFileManger.Instance.SaveDefineStageInfo();
                }

                CFileManger.Instance.SaveStageMapInfoFile();//GAME 서버로 부터 받아온 스테이지 정보 저장.
                MyInfo.Instance.isOnline = true;

                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyUserKey, "-2");

                // maxPlayStage is used as a 1-based index. The checks below read
                // listStageMapInfo[maxPlayStage - 1], so they need iStage_max to lie between 1 and
                // the received row count.
                int maxPlayStage = CFileManger.mcd_userInfo.iStage_max; //최대진행 스테이지

                string timeStr = string.Empty;
                long timeLong = 0;
                #region
                // Three cases follow: openTime present and non-negative, present and negative, or
                // missing or empty. long.Parse needs openTime to be a decimal integer string; any
                // other text throws inside this callback before IsBreak is cleared.
                if (!string.IsNullOrEmpty((string)aJSONData["openTime"]))//JSON에 키값이 있는지 체크
                {
                    timeStr = (string)aJSONData["openTime"];
                    timeLong = long.Parse(timeStr);
                    if (timeLong >= 0)//현재 시간이 1970년 1월 1일 이후면 0 보다 크다.
                    {
                        // For a non-negative openTime the new-episode flag is first written as
                        // "1", lTicketTime is zeroed and the ticket timer is re-based on timeLong.
                        // The read-back check just below then compares against the value stored
                        // here.
                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "1");
                        CFileManger.mcd_userInfo.lTicketTime = 0;
                        CTicketTimeManager.Instance.Change_CheckTime(timeLong);

                        // The four checks below perform the same reset. Each one clears
                        // iEpisodeNew and saves it, pauses and reinitialises the ticket timer,
                        // zeroes lTicketTime and writes the flag back as "0". They are separate
                        // ifs, so several can fire and repeat the reset. The reset happens if the
                        // furthest stage is not an episode end, is not a boss stage, is a boss
                        // stage with no clears, or is at or past iMaxStage.
                        if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                        {
                            //마을 진행만 하여 타임이 지나갔을 때는 에피소드 정보를 무시
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iEpisode_End == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iBoss_Type == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iBoss_Type > 0 && CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iStage_ClearCount == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (maxPlayStage >= CFileManger.Instance.mcd_defineStageInfo.iMaxStage)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                        }
                    }
                    else
                    {
                        // With a negative openTime the timer is not re-based. The same four resets
                        // apply only if the flag was already "1" from an earlier session.
                        if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                        {
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iEpisode_End == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iBoss_Type == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iBoss_Type > 0 && CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iStage_ClearCount == 0)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                            if (maxPlayStage >= CFileManger.Instance.mcd_defineStageInfo.iMaxStage)
                            {
                                CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                CFileManger.Instance.SaveEpisodeInfoFile();
                                CTicketTimeManager.Instance.Pause_CheckTime();
                                CTicketTimeManager.Instance.Init_Tickettime();
                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                            }
                        }
                    }
                }
                else
                {
                    // Without openTime only the episode-end check runs. A pending new-episode flag
                    // therefore survives when the furthest stage is an episode end, even if that
                    // stage is not a boss stage.
                    if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                    {
                        //마을 진행만 하여 타임이 지나갔을 때는 에피소드 정보를 무시
                        if (CFileManger.Instance.listStageMapInfo[maxPlayStage - 1].iEpisode_End == 0)
                        {
                            CFileManger.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                            CFileManger.Instance.SaveEpisodeInfoFile();
                            CTicketTimeManager.Instance.Pause_CheckTime();
                            CTicketTimeManager.Instance.Init_Tickettime();
                            CFileManger.mcd_userInfo.lTicketTime = 0;
                            CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                        }
                    }
                }
                #endregion
                // IsBreak is cleared here, after the files, stage list and episode state are all
                // updated, so anything watching it sees a finished sync.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                // When the sync came from that button press and the map scene is active by both
                // level name and scene manager type, all popups are closed and the map scene is
                // reinitialised. This redraws it from the freshly loaded data.
                if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                {
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
					SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick = false;
                    if (Application.loadedLevelName.Equals("MapScene")
                        && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
                        SingletonNotCreate<CMainSceneManager>.Instance.Init_GoMapToTitle();
                        SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
                    }
                }
                // Each successful sync removes one entry from the front of listCheckLogin; an
                // empty list is left untouched.
                if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
                }

                // These three first-start markers are written only on the success path, after all
                // other state has been applied.
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyISFIRSTSTART, 1);
				CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.strKeyFirstStarthOnlineGame, 1);//튜토리얼 보여줄지 결정하기 때문에 꼭 해줘야 합니다.
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.mcd_playerPreKeys.strKey_FirstLoginOk, 1);
            }
            else
            {
                // On failure, if Get_FristLoginOk reports true, the flow continues through
                // OffLineLogin. Otherwise an alert offers a retry, and confirming it (nResult 1)
                // starts a fresh run of this coroutine that rebuilds basePostData.
                MyInfo.Instance.isOnline = false;
                if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk())
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
                    SingletonNotCreate<CLoginGlobal>.Instance.OffLineLogin();
                }
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, delegate(Map_Define.emAlertPopupType mPopupType, int nResult)
					{
						if (nResult == 1)
						{
							StartCoroutine(setKakaoStageMapToGameServer());
						}
					});
                }
            }

            // This assignment comes after both branches, so the polled field changes only once
            // local state, scene changes and popups are in place.
            emWWWResultKakaoStageMapToGameServer = result;//가장 마지막에 체크한다.
        }));
        yield return 0;
    }

    /// <summary>
    /// Fetches the daily, main and bonus achievements. The flag is raised on entry and lowered only
    /// on success, and the loop at the end holds the calling coroutine until then.
    /// </summary>
    public IEnumerator SetAchievementToServer(bool bShowReadyPopup)
    {
        isBreakSetAchievementToServer = true;
        CMainSceneManager.Instance.Show_Indicator(true, false);

        // With no user info the coroutine exits at once. The indicator is hidden, but the flag
        // keeps the true value set on entry.
        if (CFileManger.mcd_userInfo == null)
        {
            CMainSceneManager.Instance.Show_Indicator(false, false);
            yield break;
        }

        // The request carries the sync payload from SendUserDataSyc. The reply goes through
        // SetUserDataSyc before the achievement lists are rebuilt.
        string postData = "type=10050" + basePostData
            + SendUserDataSyc();

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (aJSONData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                SetUserDataSyc(aJSONData, true);

                // Both lists are emptied and refilled from the reply, so any achievement the
                // server stops sending also disappears locally.
                CFileManger.Instance.m_ListKakaoAchievementDaily.Clear();
                CFileManger.Instance.m_ListKakaoAchievementMain.Clear();

                JSONArray aJSONDaily = aJSONData["achieveDaily"].AsArray;
                JSONArray aJSONTmp = null;

                int nItemOrder = 0;
                // Each daily entry is a positional array of eight values: code, title,
                // description, current count, max count, status, item code and item count. The
                // first three go to string fields through the JSON node's implicit conversion.
                for (int i = 0; i < aJSONDaily.Count; i++)
			    {
                    nItemOrder = 0;
                    aJSONTmp = aJSONDaily[i].AsArray;
                    CFileManger.mcd_KakaoAchievement AchiInfo = new CFileManger.mcd_KakaoAchievement();
                    AchiInfo.strAchi_Code = aJSONTmp[nItemOrder++];
                    AchiInfo.strAchi_Title = aJSONTmp[nItemOrder++];
                    AchiInfo.strAchi_Desc = aJSONTmp[nItemOrder++];
                    AchiInfo.nAchi_NowCount = aJSONTmp[nItemOrder++].AsInt;
                    AchiInfo.nAchi_MaxCount = aJSONTmp[nItemOrder++].AsInt;
                    AchiInfo.nAchi_Status = aJSONTmp[nItemOrder++].AsInt;
                    AchiInfo.nAchi_ItemCode = aJSONTmp[nItemOrder++].AsInt;
                    AchiInfo.nAchi_ItemCount = aJSONTmp[nItemOrder++].AsInt;
                    CFileManger.Instance.m_ListKakaoAchievementDaily.Add(AchiInfo);
                }

                JSONArray aJSONMain = aJSONData["achieveMain"].AsArray;
                JSONArray aJSONTmp2 = null;

                nItemOrder = 0;
                // Main achievements use the same eight-value layout as the daily ones.
                for (int i = 0; i < aJSONMain.Count; i++)
                {
                    nItemOrder = 0;
                    aJSONTmp2 = aJSONMain[i].AsArray;
                    CFileManger.mcd_KakaoAchievement AchiInfo = new CFileManger.mcd_KakaoAchievement();
                    AchiInfo.strAchi_Code = aJSONTmp2[nItemOrder++];
                    AchiInfo.strAchi_Title = aJSONTmp2[nItemOrder++];
                    AchiInfo.strAchi_Desc = aJSONTmp2[nItemOrder++];
                    AchiInfo.nAchi_NowCount = aJSONTmp2[nItemOrder++].AsInt;
                    AchiInfo.nAchi_MaxCount = aJSONTmp2[nItemOrder++].AsInt;
                    AchiInfo.nAchi_Status = aJSONTmp2[nItemOrder++].AsInt;
                    AchiInfo.nAchi_ItemCode = aJSONTmp2[nItemOrder++].AsInt;
                    AchiInfo.nAchi_ItemCount = aJSONTmp2[nItemOrder++].AsInt;
                    CFileManger.Instance.m_ListKakaoAchievementMain.Add(AchiInfo);
                }

                // A fresh bonus object replaces the previous one. achieveBonus is read as three
                // ints in the order status, item, count, so the array must hold at least three
                // entries in that order.
                CFileManger.Instance.m_KakaoBonusAchievement = new CFileManger.mcd_KakaoBonusAchievement();
                JSONArray aJSONArrayTmp = aJSONData["achieveBonus"].AsArray;

                nItemOrder = 0;
                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Status = aJSONArrayTmp[nItemOrder++].AsInt;
                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Item = aJSONArrayTmp[nItemOrder++].AsInt;
                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Count = aJSONArrayTmp[nItemOrder++].AsInt;

                // achieveTime arrives as a string and is parsed to a long. A non-numeric value
                // throws here, before the flag is cleared.
                CFileManger.Instance.m_fAchievementTime = long.Parse((string)aJSONData["achieveTime"]);
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveBadge = aJSONData["achieveBadge"].AsInt;
                // Each UI manager is refreshed only if an instance currently exists, so this reply
                // can be handled from any scene.
                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                // The achievement popup is shown with bShowReadyPopup passed through, before the
                // indicator is hidden and the flag is released.
                CMainSceneManager.Instance.Show_PopupAchievement(bShowReadyPopup);
                CMainSceneManager.Instance.Show_Indicator(false, false);

                MyInfo.Instance.isOnline = true;
                isBreakSetAchievementToServer = false;
            }
            else
            {
                // On failure the flag stays raised, so the loop below keeps yielding. A confirmed
                // retry starts a new instance with the same argument. Because the flag is a shared
                // field, that instance's success also releases this waiting loop.
                isBreakSetAchievementToServer = true;
                CMainSceneManager.Instance.Show_Indicator(false, false);
                CMainSceneManager.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, 
                    string.Empty,
                    delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(SetAchievementToServer(bShowReadyPopup));
                        }
                    });
            }
        }));

        // Yields one frame per pass until some run of this coroutine sets the flag false.
        while (isBreakSetAchievementToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Claims one achievement reward. Like the other requests it raises its flag, shows the
    /// indicator and waits at the end until a run succeeds.
    /// </summary>
    public IEnumerator SendAchievementRewardToServer(CFileManger.mcd_KakaoAchievement AchiInfo, emKakaoAchiType AchiType, FuncCallBack RewardCallback)
    {
        isBreakSendAchievementRewardToServer = true;
        CMainSceneManager.Instance.Show_Indicator(true, false);

        if (CFileManger.mcd_userInfo == null)
        {
            CMainSceneManager.Instance.Show_Indicator(false, false);
            yield break;
        }

        string strCode = string.Empty;
        string strType = string.Empty;
        // BONUS sends an empty code with type "bonus", while DAILY and MAIN send the achievement's
        // code with "daily" or "main". Any other AchiType leaves both strings empty.
        if (AchiType == emKakaoAchiType.BONUS)
        {
            strType = "bonus";
        }
        else if (AchiType == emKakaoAchiType.DAILY)
        {
            strType = "daily";
            strCode = AchiInfo.strAchi_Code;
        }
        else if (AchiType == emKakaoAchiType.MAIN)
        {
            strType = "main";
            strCode = AchiInfo.strAchi_Code;
        }

        string postData = "type=10051" + basePostData
            + "&achieveCode=" + strCode + "&achieveType=" + strType + SendUserDataSyc();

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (aJSONData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                SetUserDataSyc(aJSONData, true);

                // Only the bonus state, timer, badge and mail counts are refreshed here, not the
                // daily or main lists. The bonus object is updated in place, so
                // SetAchievementToServer must have created it first.
                JSONArray aJSONTmp = aJSONData["achieveBonus"].AsArray;
                int nItemOrder = 0;

                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Status = aJSONTmp[nItemOrder++].AsInt;
                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Item = aJSONTmp[nItemOrder++].AsInt;
                CFileManger.Instance.m_KakaoBonusAchievement.nBonus_Count = aJSONTmp[nItemOrder++].AsInt;

                CFileManger.Instance.m_fAchievementTime = long.Parse((string)aJSONData["achieveTime"]);

                // RewardCallback receives the OK result before the badge, mail counts and UI are
                // updated, so anything it reads from those still holds the previous values.
                if (RewardCallback != null)
                {
                    RewardCallback(result);
                }

                SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveBadge = aJSONData["achieveBadge"].AsInt;
                // mailCount is a two-element array: index 0 holds the message mail count and index
                // 1 the gift mail count. For example, [2, 3] gives m_nAllMailCount 5, and
                // Check_MailCount runs if the map scene is active.
                SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount = aJSONData["mailCount"][0].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount = aJSONData["mailCount"][1].AsInt;
                SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nMessageMailCount + SingletonNotCreate<CMainSceneManager>.Instance.m_nGiftMailCount;

                // Check_MailCount runs only when there is mail and both the loaded level name and
                // the scene manager type say the map scene is active.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0
                    && Application.loadedLevelName.Equals("MapScene")
                    && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
                }

                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                CMainSceneManager.Instance.Show_Indicator(false, false);

                MyInfo.Instance.isOnline = true;
                isBreakSendAchievementRewardToServer = false;
            }
            else
            {
                // This uses the same retry pattern as the achievement fetch: the flag stays
                // raised, and a confirmed retry reuses the same achievement, type and callback.
                isBreakSendAchievementRewardToServer = true;
                CMainSceneManager.Instance.Show_Indicator(false, false);
                CMainSceneManager.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,
                    string.Empty,
                    delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(SendAchievementRewardToServer(AchiInfo, AchiType, RewardCallback));
                        }
                    });
            }
        }));

        while (isBreakSendAchievementRewardToServer)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Sends five settings as 0 or 1. It then applies the values the server sends back, not the
    /// ones requested, to the local setup and the push switch.
    /// </summary>
    public IEnumerator SendKakaoUserSettingToServer(bool bGame, bool bKakao, bool bNotice, bool bNightNotice, bool bPhotoAll)
    {
        isBreakSendKakaoUserSettingToServer = true;
        CMainSceneManager.Instance.Show_Indicator(true, false);

        if (CFileManger.mcd_userInfo == null)
        {
            CMainSceneManager.Instance.Show_Indicator(false, false);
            yield break;
        }

        int nGame = 0;
        int nKakao = 0;
        int nNotice = 0;
        int nNightNotice = 0;
        int nPhotoAll = 0;

        // Each true maps to 1 and each false to 0; for example, bKakao true is sent as
        // messageBlocked=1.
        if (bGame)
            nGame = 1;
        if (bKakao)
            nKakao = 1;
        if (bNotice)
            nNotice = 1;
        if (bNightNotice)
            nNightNotice = 1;
        if (bPhotoAll)
            nPhotoAll = 1;

        // bKakao goes out under messageBlocked. The value returned under that same key is what
        // feeds emSetupCheckIndex_KaKaoMessage.
        string postData = "type=10090" + basePostData
            + "&messageBlocked=" + nKakao
            + "&allowGamePush=" + nGame
            + "&allowNoticePush=" + nNotice
            + "&allowNightNoticePush=" + nNightNotice
            + "&pictureStatus=" + nPhotoAll;

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (aJSONData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                int nRKakao = aJSONData["messageBlocked"].AsInt;
                int nRGame = aJSONData["allowGamePush"].AsInt;
                int nRNotice = aJSONData["allowNoticePush"].AsInt;
                int nRNightNotice = aJSONData["allowNightNoticePush"].AsInt;
                int nRPhotoAll = aJSONData["pictureStatus"].AsInt;

				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(nRKakao, emSetupCheckIndex.emSetupCheckIndex_KaKaoMessage);
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(nRGame, emSetupCheckIndex.emSetupCheckIndex_GamePush);
                SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(nRNotice, emSetupCheckIndex.emSetupCheckIndex_NoticePush);
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(nRNightNotice, emSetupCheckIndex.emSetupCheckIndex_NightNoticePush);
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(nRPhotoAll, emSetupCheckIndex.emSetupCheckIndex_PhotoAll);

                // Game push is switched on only when the returned allowGamePush equals 1; any
                // other value switches it off.
                bool rbGame = false;
                if (nRGame == 1)
                    rbGame = true;
				SingletonNotCreate<CLoginWrapper>.Instance.Set_PushOnOff(rbGame);

				// The photo toggle is updated only while the settings popup object exists, and it
				// requires a Popup_KakaoSetting component on that object.
				if (SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting != null)
				{
					bool rbPhotoALL = false;
					if (nRPhotoAll == 1)
						rbPhotoALL = true;
					SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Set_PhotoAll(rbPhotoALL);
				}

                CMainSceneManager.Instance.Show_Indicator(false, false);
                MyInfo.Instance.isOnline = true;
                isBreakSendKakaoUserSettingToServer = false;
            }
            else
            {
                isBreakSendKakaoUserSettingToServer = true;
                CMainSceneManager.Instance.Show_Indicator(false, false);
                CMainSceneManager.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,
                    string.Empty,
                    delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(SendKakaoUserSettingToServer(bGame, bKakao, bNotice, bNightNotice, bPhotoAll));
                        }
                    });
            }
        }));

        while (isBreakSendKakaoUserSettingToServer)
        {
            yield return 0;
        }
        yield return 0;
    }
    
    /// <summary>
    /// Sends the withdrawal status as 1 or 0. The indicator is shown at the start only when
    /// bWithdrawal is true, and on success Finish_Unregister is called only for a withdrawal.
    /// </summary>
    public IEnumerator SendKakaoWithdrawalToServer(bool bWithdrawal)
    {
        isBreakSendKakaoWithdrawalToServer = true;
        // The reply callback reads this field rather than the parameter, so it sees the value from
        // the most recent call to this coroutine.
        _bWithdrawal = bWithdrawal;
        if (bWithdrawal)
            CMainSceneManager.Instance.Show_Indicator(true, false);

        if (CFileManger.mcd_userInfo == null)
        {
            if (bWithdrawal)
                CMainSceneManager.Instance.Show_Indicator(false, false);
            yield break;
        }

        int nWithdrawal = 1;
        if (!bWithdrawal)
            nWithdrawal = 0;
        
        string postData = "type=10091" + basePostData
            + "&withdrawalStatus=" + nWithdrawal;

        yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (aJSONData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                // No reply data is read. Success only refreshes whichever UI managers exist and,
                // for a withdrawal, finishes unregistering.
                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                }
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                }

                if (_bWithdrawal)
                    SingletonNotCreate<CLoginKaKao>.Instance.Finish_Unregister();

                CMainSceneManager.Instance.Show_Indicator(false, false);
                MyInfo.Instance.isOnline = true;
                isBreakSendKakaoWithdrawalToServer = false;
            }
            else
            {
                isBreakSendKakaoWithdrawalToServer = true;
                // The failure path hides the indicator even when bWithdrawal is false and the
                // indicator was never shown by this call.
                CMainSceneManager.Instance.Show_Indicator(false, false);
                CMainSceneManager.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,
                    string.Empty,
                    delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(SendKakaoWithdrawalToServer(bWithdrawal));
                        }
                    });
            }
        }));

        // As in the other requests, this loop ends only when a run, this one or a confirmed retry,
        // succeeds and clears the shared flag.
        while (isBreakSendKakaoWithdrawalToServer)
        {
            yield return 0;
        }
        yield return 0;
    }
}
