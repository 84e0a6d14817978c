/*
 * Sends the result of an infinity-mode run to the game server and applies the reply, and
 * separately fetches one stage's data and friend ranking. Both coroutines follow the same pattern:
 * raise a busy flag, start a POST through CWWWManager with a callback, then yield every frame
 * until the callback lowers the flag. The result coroutine builds a one-row positional JSON
 * payload from CInBlockGame's record and appends a local end-of-game log entry before posting. On
 * success it updates episode and ticket state, infinity-mode scores and the item list, then opens
 * the result popup. On failure it shows a connection popup whose confirm button restarts the
 * coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;
using LitJson;

public partial class CDataManager : Singleton<CDataManager>
{
    //무한모드 코루틴
    /// <summary>
    /// 코루틴 : 무한모드 결과를 전송한다. 
    /// </summary>
    public IEnumerator SendKakaoIndunResultDataToServer()
    {
        // Raised first so the wait loop at the end holds until the callback finishes. The flag is
        // a shared field, so a retry started from the failure popup clears it for this instance
        // too.
        isBreakSendKakaoIndunResultDataToServer = true;

        // Turned on here and turned off in both the success and the failure branch of the
        // callback.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        int count = 0;
        string strJsonData = null;

        // jc is the root object and jd an array of rows; only row 0 is filled, so the body has the
        // shape {"play":[[...]]}.
        JSONClass jc = new JSONClass();
        JSONNode jd = JSONNode.Parse("[]");
        SingletonNotCreate<CLogFileManager>.Instance.LoadGameEndInfoFile();

        JSONArray tmpJd = null;
        // The row is positional, so the order of these assignments fixes the payload layout:
        // level, play key, end status, score, seconds, popped blocks, per-level times, best combo,
        // used items.
        tmpJd = JSONNode.Parse("[]").AsArray;
        int i = 0;
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_ArrivalLev;
        tmpJd[i++] = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_EndStatus; //게임 성공 여부 (성공:0 / 실패:1)
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_Point;
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_PlaySecond;
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_PangBlockSum; //총 터트린 블럭의 수
        string strPlayTime = string.Empty;
        // Joins the per-level seconds with commas and no trailing comma, e.g. [12, 30, 45] gives
        // "12,30,45". An empty list gives an empty string.
        for (int iCount = 0; iCount < CInBlockGame.Instance.m_Record.m_listLevSecond.Count; iCount++)
        {
            // The last element is appended without a separator.
            if (iCount == CInBlockGame.Instance.m_Record.m_listLevSecond.Count - 1)
                strPlayTime += CInBlockGame.Instance.m_Record.m_listLevSecond[iCount];
            else
                strPlayTime += CInBlockGame.Instance.m_Record.m_listLevSecond[iCount] + ",";
        }
        tmpJd[i++] = strPlayTime;
        tmpJd[i++] = "" + CInBlockGame.Instance.m_Record.m_BestComboCount;
        tmpJd[i++] = SingletonNotCreate<CFileManger>.Instance.m_StrUseItem;
        // count is still 0 here, so the row lands at index 0. The variable is reused later as the
        // field cursor when parsing items.
        jd[count++] = tmpJd;

        jc["play"] = jd;
        // The same per-level time string is reused below for the log entry's strTimeByLevel.
        strJsonData = jc.ToString();
  

        #region 로그
        // The D-mode log file is loaded before the new entry is added to listDGameEndInfo and the
        // list is saved back.
        SingletonNotCreate<CLogFileManager>.Instance.LoadDGameEndInfoFile();

        CLogFileManager.mcd_DGameEndInfo DGameEndInfo = new CLogFileManager.mcd_DGameEndInfo();
        DGameEndInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        // "D" tags this entry as the infinity-mode kind of end-of-game log.
        DGameEndInfo.strPlayMode = "D";
        DGameEndInfo.strMaxLevel = "" + CInBlockGame.Instance.m_Record.m_ArrivalLev;

        //획득 아이템 번호
        string strIndunSetItem = string.Empty;
        // When there are no previous in-game items, only the current ones are logged. Otherwise
        // the two are comma-joined, e.g. previous "3,5" and current "7" give "3,5,7".
        if( string.IsNullOrEmpty(CDataManager.Instance.m_strPrevIngameItem) == true )
        {
            strIndunSetItem = m_strIngameItem;
        }
        else
        {
            //이전아이템 + 이번 아이템
            strIndunSetItem = CDataManager.Instance.m_strPrevIngameItem + "," +  m_strIngameItem;
        }
        DGameEndInfo.strarrItemIdx = strIndunSetItem;   //획득 아이템 번호

        //사용 아이템 번호
        DGameEndInfo.strarrUseItem = SingletonNotCreate<CFileManger>.Instance.m_StrUseItem;

        //플레이 시간
        DGameEndInfo.strPlayTime = "" + CInBlockGame.Instance.m_Record.m_PlaySecond;

        //획득한스코어
        DGameEndInfo.strScore = "" + CInBlockGame.Instance.m_Record.m_Point;

        //총 터트린 블럭의 수
        DGameEndInfo.strMatchingBlock = "" + CInBlockGame.Instance.m_Record.m_PangBlockSum;

        //스테이지별 플레이 시간
        DGameEndInfo.strTimeByLevel = strPlayTime;

        //최대 콤보 단계
        DGameEndInfo.strPlayCombo = "" + CInBlockGame.Instance.m_Record.m_BestComboCount;

        //사용 루비 수
        DGameEndInfo.strUseRuby = CDataManager.Instance._strIndunUseRuby;

        // Maps the record's end status to a log code: 0 gives "S", and any other value gives "L".
        string strNewResult = "S";
        //게임 성공 여부 (성공:0 / 실패:1)
        if (CInBlockGame.Instance.m_Record.m_EndStatus != 0) //실패
            strNewResult = "L";

        DGameEndInfo.strResult = strNewResult;
        DGameEndInfo.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;

        // The entry is appended to the in-memory list, then the whole list is written to file.
        SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Add(DGameEndInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameEndInfoFile();

        // The log upload is started but not awaited, so it runs alongside the result POST below.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true)
        {
            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendDGameEndAllInfo());
        }
        #endregion

        //POST 데이터 설정 
        string postData = "type=10113" + basePostData +
                         "&body=" + strJsonData + SendUserDataSyc();
		// Yields until the POST coroutine ends. The callback receives the parsed response and the
		// result code.
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
			delegate(JSONNode jsonData, emWWWResult result) 
			{
				if(result == emWWWResult.emWWWResult_OK)
				{
                    // iStage_max is used 1-based, so the map entry at iStage_max - 1 is the
                    // player's highest stage. For example, iStage_max 5 reads listStageMapInfo[4].
                    // The episode and ticket handling runs only while that entry's line number is
                    // below iMaxStage.
                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
                    {
                        string strOpenTime = string.Empty;
                        long lOpenTime = 0;

                        // Captured once, so every check below reads the same map entry even if
                        // iStage_max changes later.
                        int nPrevStage = CFileManger.mcd_userInfo.iStage_max; //티켓 타임 오픈이 되지 않을 때가 있다. 

                        // Three cases follow: openTime present and non-negative, present and
                        // negative, or missing/empty. A non-numeric value makes long.Parse throw.
                        if ((!string.IsNullOrEmpty((string)jsonData["openTime"])))
                        {
                            strOpenTime = (string)jsonData["openTime"];

                            lOpenTime = long.Parse(strOpenTime);
                            
                            // A non-negative openTime writes the episode flag "1", zeroes
                            // lTicketTime and moves the ticket check time to lOpenTime before the
                            // checks below.
                            if(lOpenTime >= 0)
                            {
                                //열려있을때 deviceTime으로 리셋  (티켓으로 해당스테이지를 처음 입장했을때)
                                CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "1");

                                CFileManger.mcd_userInfo.lTicketTime = 0;
                                CTicketTimeManager.Instance.Change_CheckTime(lOpenTime);

                                // Reads back the value written just above it, so the checks that
                                // follow normally run in this branch.
                                if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                                {

                                    // Each of these four checks does the same reset: iEpisodeNew
                                    // 0, save, pause and re-init the ticket timer, zero
                                    // lTicketTime, and set the flag to "0". The conditions are not
                                    // exclusive and the flag is not re-read between them, so the
                                    // reset can run more than once with the same values.
                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iEpisode_End == 0)
                                    {
                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;   //잠겼는데 다시 잠가주는 건가

                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        //만약 티켓이 핸드폰 시간 조작을 할 수 있다.
                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }

                                    //다음 스테이지가 우주스테이지인 경에
                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iBoss_Type == 0)
                                    {

                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }

                                    // Runs for a boss stage (type above 0) that has never been
                                    // cleared.
                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iBoss_Type > 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iStage_ClearCount == 0)
                                    {
                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }

                                    // Runs once the saved highest stage has reached or passed the
                                    // defined maximum stage count.
                                    if (nPrevStage >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
                                    {
                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }
                                }
                            }
                            else
                            {
                                // A negative openTime skips the flag write and the check-time
                                // change. The same four resets apply only if the flag was already
                                // "1".
                                if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                                {

                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iEpisode_End == 0)
                                    {
                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;   //잠겼는데 다시 잠가주는 건가

                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        //만약 티켓이 핸드폰 시간 조작을 할 수 있다.
                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }

                                    //다음 스테이지가 우주스테이지인 경에
                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iBoss_Type == 0)
                                    {
                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }
                                    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iBoss_Type > 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iStage_ClearCount == 0)
                                    {

                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                        CTicketTimeManager.Instance.Pause_CheckTime();
                                        CTicketTimeManager.Instance.Init_Tickettime();
                                        CFileManger.mcd_userInfo.lTicketTime = 0;

                                        CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                    }
                                    if (nPrevStage >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
                                    {

                                        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
                                        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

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
                            // With no openTime in the reply, only the episode-not-ended reset is
                            // applied, and only when the flag is already "1".
                            if (CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyEpisodeNew, "0").Equals("1"))
                            {

                                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nPrevStage - 1].iEpisode_End == 0)
                                {
                                    SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;   //잠겼는데 다시 잠가주는 건가

                                    SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

                                    //만약 티켓이 핸드폰 시간 조작을 할 수 있다.
                                    CTicketTimeManager.Instance.Pause_CheckTime();
                                    CTicketTimeManager.Instance.Init_Tickettime();
                                    CFileManger.mcd_userInfo.lTicketTime = 0;

                                    CEncPlayerPreData.SetEncString(MyGameInfo.Instance.keyEpisodeNew, "0");
                                }

                            }
                        }
                    }
                
                    // The episode ticket fields are copied on every successful reply, outside the
                    // stage guard above.
                    SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData["episodeTicket1"];
                    SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData["episodeTicket2"];
                    SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData["episodeTicket3"];
                    
                    // These values arrive as strings and are parsed with long.Parse. The play
                    // count is incremented locally, not read from the reply.
                    SingletonNotCreate<CFileManger>.Instance.m_lIndunScore = long.Parse((string)jsonData["indunScore"]);
                    SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond = long.Parse((string)jsonData["indunSecond"]);
                    SingletonNotCreate<CFileManger>.Instance.m_nIndunUnlimited = jsonData["indunUnlimited"].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.m_nIndunPlayCount++;

                    SingletonNotCreate<CFileManger>.Instance.m_lAllScore = long.Parse((string)jsonData["rankScore"]);


                    SingletonNotCreate<CInfinityTimer>.Instance.StartCheckTimes();
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nAchieveBadge = jsonData["achieveBadge"].AsInt;

                    //무한모드에서 아이템 구입했을때
                    SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
                    // Each itemList entry is a positional array: item number, ruby price, discount
                    // price, an optional count, gold price and discounted gold price.
                    JSONArray item_jData = jsonData["itemList"].AsArray;
                    count = 0;
                    for (int k = 0; k < item_jData.Count; k++)
                    {
                        // The field cursor is reset for every entry, so each array is read from
                        // index 0.
                        count = 0;
                        CFileManger.mcd_ItemInfo item_data = new CFileManger.mcd_ItemInfo();
                        item_data.iItem_no = item_jData[k].AsArray[count++].AsInt;
                        item_data.iItem_ruby = item_jData[k].AsArray[count++].AsInt;
                        item_data.iItem_DiscountPrice = item_jData[k].AsArray[count++].AsInt;
                        // The fourth value is always consumed, but it is stored as iItem_Count
                        // only when the entry has more than 3 elements. For example,
                        // [1,100,80,3,500,400] gives item 1, ruby 100, discount 80, count 3, gold
                        // 500 and discounted gold 400.
                        int iGetIndunPrice = item_jData[k].AsArray[count++].AsInt;
                        if (item_jData[k].Count > 3)
                        {
                            item_data.iItem_Count = iGetIndunPrice;
                        }
                        item_data.iItem_gold = item_jData[k].AsArray[count++].AsInt;
                        item_data.iItem_DiscountGoldPrice = item_jData[k].AsArray[count++].AsInt;
                        SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(item_data);
                    }
                    // Writes the freshly built list to the item file.
                    SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();

                    SingletonNotCreate<CFileManger>.Instance.listItemInfo.Clear();
                    // Rebuilds listItemInfo from the same itemList array with the same positional
                    // layout.
                    JSONArray item_jDatanew = jsonData["itemList"].AsArray;
                    count = 0;
                    for (int k = 0; k < item_jDatanew.Count; k++)
                    {
                        count = 0;
                        CFileManger.mcd_ItemInfo item_data = new CFileManger.mcd_ItemInfo();
                        item_data.iItem_no = item_jDatanew[k].AsArray[count++].AsInt;
                        item_data.iItem_ruby = item_jDatanew[k].AsArray[count++].AsInt;
                        item_data.iItem_DiscountPrice = item_jDatanew[k].AsArray[count++].AsInt;
                        int iGetIndunPrice = item_jDatanew[k].AsArray[count++].AsInt;
                        if (item_jDatanew[k].Count > 3)
                        {
                            item_data.iItem_Count = iGetIndunPrice;
                        }
                        item_data.iItem_gold = item_jDatanew[k].AsArray[count++].AsInt;
                        item_data.iItem_DiscountGoldPrice = item_jDatanew[k].AsArray[count++].AsInt;
                        SingletonNotCreate<CFileManger>.Instance.listItemInfo.Add(item_data);
                    }


                    // Passes the whole reply on with the second argument true.
                    SetUserDataSyc(jsonData, true);

				    // The popup is created before the flag is cleared, so the waiting loop ends
				    // only after the result UI exists.
				    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInfinityResult();

                    isBreakSendKakaoIndunResultDataToServer = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				}else
				{
                    // The flag stays raised, so this instance keeps yielding. Choosing confirm
                    // (nResult 1) starts a new run of this coroutine, and that run's success
                    // clears the shared flag for both instances. Any other choice leaves this
                    // instance waiting.
                    isBreakSendKakaoIndunResultDataToServer = true;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult) 
					{
						if(nResult == 1)  // 확인
						{
							StartCoroutine(SendKakaoIndunResultDataToServer());
						}
					});
				}
			}));
        // 대기
        while (isBreakSendKakaoIndunResultDataToServer)
        {
            yield return 0;
        }
        // One more frame passes before the coroutine ends.
        yield return 0;
    }


    /// <summary>
    /// 코루틴 : 스테이지 정보와 친구 랭킹을 받아온다.
    /// </summary>
    public IEnumerator setKakaoStageInfoToGameServer(int index)
    {
        // The same busy-flag wait pattern as the result coroutine, using its own flag.
        isBreakSetKakaoStageInfoToGameServer = true;

        // The friend IDs are sent with the stage index so the reply can carry the friend ranking
        // for that stage.
        string StrIDs = GetKakaoFriendCID();

        string postData =   "type=10011" + basePostData + 
							"&idx=" + index + 
							"&friendCid=" + StrIDs;
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, 
			delegate(JSONNode jsonData, emWWWResult result) 
			{
                if (result == emWWWResult.emWWWResult_OK)
				{
					// Every field name is looked up through MyGameInfo's key table, so renaming a
					// server key only changes that table.
					CFileManger.mcd_StageInfo mcd_stageInfo = new CFileManger.mcd_StageInfo();
					mcd_stageInfo.iEpisodeNo = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_episodeNo].AsInt;
					mcd_stageInfo.iEpisodeOpen = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_episodeOpen].AsInt;
					mcd_stageInfo.iStage = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_stage].AsInt;
					mcd_stageInfo.iStartTime = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_startTime].AsInt;
					mcd_stageInfo.iStar = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_star].AsInt;
					mcd_stageInfo.iScore = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_score].AsInt;
					
					// The ranking is stored as serialized JSON text and parsed again below from
					// that text.
					mcd_stageInfo.strFriendRankinfo = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].ToString();
					// Fixed at -1 here. Only the two boss item values are taken from the reply.
					mcd_stageInfo.iBossDifficult = -1;
					// 보스 난이도 골드 (type 111 과 같은 키)
					mcd_stageInfo.iBossItem1 = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][0].AsInt;
					mcd_stageInfo.iBossItem2 = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][1].AsInt;
                    string strFriendRankInfo = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].ToString();
					// The length test on the serialized text separates a real ranking from short
					// text such as an empty array "[]", which clears the friend list instead.
					if(strFriendRankInfo.Length > 10)
					{
						string strMyCHANNEL_ID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
									
						JSONArray jsonArray = JSONNode.Parse(mcd_stageInfo.strFriendRankinfo).AsArray;
						
						// The list is cleared first, so it holds only this stage's ranking.
						SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Clear();
						for(int i=0; i<jsonArray.Count; i++)
						{
							CFileManger.mcd_StageInfoFriend mcd_stageInfoFriend = new CFileManger.mcd_StageInfoFriend();
							// Each friend entry is positional: [db id, score, nickname, profile
							// icon, channel id].
							mcd_stageInfoFriend.strFriend_DB = jsonArray[i][0];
							mcd_stageInfoFriend.fScore = jsonArray[i][1].AsInt;
							mcd_stageInfoFriend.strNick_Name = jsonArray[i][2];
							string strProfileIcon = jsonArray[i][3];
							// An empty profile icon is stored as "-1".
							if(string.IsNullOrEmpty(strProfileIcon) == true)
							{
								mcd_stageInfoFriend.strProfile_URL = "-1";
							}else
							{							
								mcd_stageInfoFriend.strProfile_URL = jsonArray[i][3];
							}
							
							
							mcd_stageInfoFriend.strChannel_ID = jsonArray[i][4];
							mcd_stageInfoFriend.Texture = null;
							
							mcd_stageInfoFriend.emFriendRankType = FriendRankType.Friend;
							
							// The player's own entry gets +0.01, so it sorts ahead of any friend
							// with the same score. For example, a friend at 1000 and self at 1000
							// become 1000 and 1000.01.
							if(mcd_stageInfoFriend.strChannel_ID.Equals(strMyCHANNEL_ID))
							{
								float fpoint = (float)mcd_stageInfoFriend.fScore + 0.01f;
								mcd_stageInfoFriend.fScore = fpoint;								
							}
							SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Add(mcd_stageInfoFriend);
						}
						
						// The comparison takes p2 before p1, which sorts by score from highest to
						// lowest.
						SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Sort( 
							delegate(CFileManger.mcd_StageInfoFriend p1, CFileManger.mcd_StageInfoFriend p2)
							{
								return p2.fScore.CompareTo(p1.fScore);     // p1이랑 p2랑 스위치                        
							});
	
						for(int i=0;i<SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count;i++)
						{
							if(CRule.OutOfRange(i, SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend) == true)
								continue;
							if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i] == null)
								continue;
							
							// Ranks are 1-based in sorted order.
							SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].iRanking = i+1;

                            // Truncates the score back to an integer after ranking, e.g. 1000.01
                            // becomes 1000, so the tie bonus never reaches display or storage.
                            int nChgScore = (int)SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].fScore;
                            SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].fScore = nChgScore;
						}
					}
					else
					{
						SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Clear();
					}

					// Stage info and stage play data are saved only when clientStageStatus is 1.
					// Otherwise neither file is written for this index.
					if (jsonData["clientStageStatus"].AsInt == 1)
					{
						SingletonNotCreate<CFileManger>.Instance.SaveStageInfoFile(index, mcd_stageInfo);
						
						CFileManger.mcd_StagePlay mcd_stageplay = new CFileManger.mcd_StagePlay();
						// The stage layout, slide, background, drop and mission fields are kept as
						// raw JSON text for SaveStagePlayFile.
						mcd_stageplay.strSyncstageinfo = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
						mcd_stageplay.strSyncstageblock = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
						mcd_stageplay.strSyncstageblockSlideType = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
						mcd_stageplay.strSyncstageblockSlide = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
						mcd_stageplay.strSyncstageblockBgSlide = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
						mcd_stageplay.strline3Block = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
						mcd_stageplay.strline3Setting = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
						mcd_stageplay.strDropBlockType = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
						mcd_stageplay.strDropBlockColor = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();
                        mcd_stageplay.strSyncstageBgLayer1 = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
                        mcd_stageplay.strSyncstageBgLayer2 = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
                        mcd_stageplay.strSyncstageBgLayer3 = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();

                        mcd_stageplay.m_strMissionJsonArray = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_mission].ToString();
                        mcd_stageplay.strmultiModeSetting = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_multimode].ToString();
                        mcd_stageplay.iStageSubVer = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageSubVer].AsInt;

                        SingletonNotCreate<CFileManger>.Instance.SaveStagePlayFile(index, mcd_stageplay);
					}
		
					// Reset and saved on every successful reply, whatever clientStageStatus is.
					CFileManger.mcd_userInfo.iImsi_Chat = 0;
		
					CFileManger.SaveUserInfoFile();	
					
					// Refreshes the ready popup only if it is open, so it shows the new friend
					// ranking.
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady != null)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady.GetComponent<CPopupReadyStage>().UpdateRankingInfo();
					}
					
					
					SingletonNotCreate<CMainSceneManager>.Instance.m_nEventCount = jsonData["fenretoEventCount"].AsInt;
					
					// Runs the item-event check only when a map UI manager instance exists.
					if(SingletonNotCreate<CMapUIManager>.Instance != null)
					SingletonNotCreate<CMapUIManager>.Instance.Check_ItemEvent();

                    Singleton<MyInfo>.Instance.isOnline = true;					
					// Cleared last so the waiting loop ends after all the stored state is updated.
					isBreakSetKakaoStageInfoToGameServer = false;
				}else
				{
				    // On failure the flag is simply cleared. No retry or popup is offered, and
				    // nothing from the reply is stored.
				    isBreakSetKakaoStageInfoToGameServer = false;
				}
			}));
        
        // 대기
        while (isBreakSetKakaoStageInfoToGameServer)
        {
            yield return 0;
        }

        yield return 0;
    }
}
