/*
 * Uploads locally queued game results and queued share-feed records to the game server as form
 * POSTs, then applies the server's reply to local state. SendGameDataToSever may first run an
 * in-game login, writes an end-of-game log entry for each queued result, posts the upload, and on
 * reply trims the queue by the count the server confirmed. It then updates stage, leaderboard
 * scores, achievements, mail counts, the played-friend list and ticket friends. SendSNSInfoToSever
 * follows the same queue-trim pattern for listSNS and handles share rewards. Both set
 * emGameDataToSever and then yield frame by frame on their own flag, which the reply callback
 * clears, so a caller yielding on them resumes only after the reply is handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager>
{
	//게임상태정보 전송.
	public IEnumerator SendGameDataToSever(bool isLogin)
	{

		// Raised before anything else. The wait loop at the end spins on this flag, and only the
		// reply callback clears it: on login success, at the end of non-login success, or on
		// failure.
		isBreakSendResultDataToSever = true;

        if(isLogin == true)
		{
            // IsBreak is raised for the login flow. The early exits and a successful reply lower
            // it, while a failed reply leaves it raised.
            CLoginWrapper.Instance.IsBreak = true;
        }

        // A login is run first only when the first continued login is not confirmed, either no
        // player id is stored or m_bDraveLioInitOk is false, and the current scene is not the map.
        // When offline, the coroutine gives up instead.
        if( CLoginWrapper.Instance.isFirstFBLoginContinueOk == false )
        {
            if( (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, default(string)) == null) ||
                (CLoginWrapper.Instance.m_bDraveLioInitOk == false)
            )
            {
                if( CSceneChageManager.Instance.emType != CSceneChageManager.emSceneType.MapScene)
                {
                    if (Singleton<MyInfo>.Instance.isOnline == true)
                    {
                        CMainSceneManager.Instance.Show_Indicator(true, false);
                        // The indicator is shown only for the duration of the in-game login, which
                        // this coroutine waits on.
                        yield return StartCoroutine(CLoginWrapper.Instance.CorLoginInGame(false, true));
                        CMainSceneManager.Instance.Show_Indicator(false, false);

                        // If the stored strKeyFirstStarthOnlineGame value is still 0 after logging
                        // in, nothing is uploaded.
                        if( CEncPlayerPreData.GetEncInt( Singleton<MyGameInfo>.Instance.strKeyFirstStarthOnlineGame, 0) == 0 ) {
                            if(CLoginWrapper.Instance.listCheckLogin.Count>0)
                                CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
                            yield break;
                        }
                    } else {
                        // Every exit path in this coroutine pops one entry from the head of
                        // listCheckLogin, and so does the normal path after the POST.
                        if( CLoginWrapper.Instance.listCheckLogin.Count>0)
                            CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
                        yield break;
                    }
                }
            }
        }

		// The queued results are reloaded from file so the upload reflects what was saved. With no
		// user info there is nothing to build the request from, so the coroutine stops.
		CFileManger.Instance.LoadGameResultFile();

		if(CFileManger.mcd_userInfo == null)
		{
			CMainSceneManager.Instance.Show_Indicator(false, false);
            CLoginWrapper.Instance.IsBreak = false;
            if(CLoginWrapper.Instance.listCheckLogin.Count>0)
                CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
            yield break;
        }

		// A login-time call with an empty result queue has nothing to send.
		if(isLogin == true && CFileManger.Instance.listGameResultnew.Count == 0)
		{
            CLoginWrapper.Instance.IsBreak = false;
            if(CLoginWrapper.Instance.listCheckLogin.Count>0)
                CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
            yield break;
        }

		//new log 이전
		int		count		= 0;
		string	strJsonData = null;
		JSONClass	jc		= new JSONClass();
        // jd receives one empty array per queued result, so two queued results give a play value
        // holding two empty arrays.
        JSONNode	jd		= JSON.Parse("[]");
		try
		{
			// Existing log entries are loaded first so that the new ones are appended and then
			// saved together at the end of the try block.
			CLogFileManager.Instance.LoadGameEndInfoFile();
			foreach (var data in CFileManger.Instance.listGameResultnew)
			{
				JSONArray	tmpJd = null;
				tmpJd = JSON.Parse("[]").AsArray;
				jd[count++] = tmpJd;

				CLogFileManager.mcd_GameEndInfo GameEndInfo = new CLogFileManager.mcd_GameEndInfo();

				GameEndInfo.strNow_Time		= CNewLogDataManager.Instance.GetNowTime();
				GameEndInfo.strPlayMode		= "N";
				GameEndInfo.iStage			= data.iStage_no;
				GameEndInfo.iCharacterIdx	= CFileManger.Instance.GetCostumeDressIndex();
				GameEndInfo.strItemIdx		= data.strItemIdx;
				GameEndInfo.iItmeType		= 4;	//4-play
				GameEndInfo.strarrUseItem	= data.strUseItem;
				GameEndInfo.iScore			= data.iPlay_score;
				GameEndInfo.iStar			= data.iGetStar;

				// Continue status is 1 whenever any continue item string is present.
				if(string.IsNullOrEmpty(data.strContinue_item))	GameEndInfo.iContinueStatus = 0;	//noContinue
				else											GameEndInfo.iContinueStatus = 1;

				GameEndInfo.strContinueItem = data.strContinue_item;
				GameEndInfo.iGetGold		= data.iGetGold;

				// A score of 0 records "F" with no heart, and a positive score records "S" with
				// one heart. A negative score leaves both fields at their defaults.
				if(data.iPlay_score == 0)
				{
					GameEndInfo.iGetHeart	= 0;
					GameEndInfo.strResult	= "F";
				}
				else if(data.iPlay_score > 0)
				{
					GameEndInfo.iGetHeart	= 1;
					GameEndInfo.strResult	= "S";
				}

				// Every entry built in this loop shares the current play key.
				GameEndInfo.strPlayKey		= CMainSceneManager.Instance.m_strPlaykey;

				CLogFileManager.Instance.listGameEndInfo.Add(GameEndInfo);
			}

			CLogFileManager.Instance.SaveGameEndInfoFile();
		}
		catch(System.Exception e)
		{
			// On any exception the body falls back to an empty play array but the request is still
			// posted. Entries already added to listGameEndInfo stay in memory, but the save is
			// skipped.
			Debug.LogError("devlog SendGameDataToSever error : " + e.ToString());
			jd = JSON.Parse("[]");
		}

		jc["play"] = jd;

		strJsonData = jc.ToString();
		//new log 이후

		if(CMainSceneManager.Instance.m_bCDNOffline == true)
		{
            if(CLoginWrapper.Instance.listCheckLogin.Count>0)
                CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);
			yield break;
		}

		string StrIDs = string.Empty;
		// Friend ids are sent only for non-login uploads.
		if(isLogin == false)
		{
			StrIDs = GetFriendUID();
		}

		// Login uploads send login=1 and stage=-1. Other uploads send the stage number from
		// mcd_gameResultnew.
		int nlogin	= 0;
		int stage	= -1;
		if(isLogin == true)
		{
			nlogin	= 1;
			stage	= -1;
		}
		else
		{
			stage	= CFileManger.Instance.mcd_gameResultnew.iStage_no;
		}

		string strSDK = "3";
		// The id falls back to StatusManager.PlayerID and the locale falls back to
		// m_LanguageDefalut when no encrypted value is stored. The values are concatenated exactly
		// as they stand.
		string postData = "type=52" +
			"&uid="		+ CFileManger.mcd_userInfo.strUser_no +
            "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID) +
			"&auth="	+ CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, default(string)) +
            "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) +
			"&ver="		+ Singleton<MyGameInfo>.Instance.VER +
			"&fid="		+ StrIDs +
			"&os="		+ Singleton<MyInfo>.Instance.myOS +
			"&login="   + nlogin +
			"&body="	+ strJsonData +
			"&stage="	+ stage +
			"&ruby="	+ CFileManger.mcd_userInfo.strUser_ruby +
			"&gold="	+ CFileManger.mcd_userInfo.strUser_gold +
			"&heart="	+ CFileManger.mcd_userInfo.strHeart +
			"&heartTime="	+ CFileManger.mcd_userInfo.strHeartTime +
			"&ticketTime="	+ CFileManger.mcd_userInfo.strTicketTime +
			"&brushTime="	+ CFileManger.mcd_userInfo.strBrushTime +
			"&holdTime="	+ CFileManger.mcd_userInfo.strHoldTime +
			"&hammerTime="	+ CFileManger.mcd_userInfo.strHammerTime +
			"&sdk=" + strSDK +
			"&maxStage="+CFileManger.mcd_userInfo.strStage_max;
			

		// The reply is handled in this callback, and the outer coroutine continues only after POST
		// finishes.
		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (JSONNode jsonData, emWWWResult result) =>
		{
			if(result == emWWWResult.emWWWResult_OK)
			{
				// A success value of 1 means every queued result was accepted, so the queue is
				// emptied and the file rewritten.
				if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_success].AsInt == 1)
				{
					if(CFileManger.Instance.listGameResultnew == null) {CFileManger.Instance.listGameResultnew = new List<CFileManger.mcd_newGameResult>();};
					CFileManger.Instance.listGameResultnew.Clear();
					CFileManger.Instance.SaveGameResultFile();
				}
				else
				{
					// Otherwise, index counts how many results were accepted from the front of the
					// queue. With 5 queued and index 3, the first three are removed and two remain
					// for the next send. An index larger than the queue removes nothing.
					int		nSuccessIndex				= jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_index].AsInt;

					if(CFileManger.Instance.listGameResultnew == null) {CFileManger.Instance.listGameResultnew = new List<CFileManger.mcd_newGameResult>();};
					if(nSuccessIndex <= CFileManger.Instance.listGameResultnew.Count)
					{
						for(int i=0; i<nSuccessIndex; i++)
						{
							CFileManger.Instance.listGameResultnew.RemoveAt(0);
						}
					}
					CFileManger.Instance.SaveGameResultFile();
				}

				// Login uploads clear both flags here and skip all of the stage, score and
				// achievement handling below.
				if(isLogin == true)
				{
					isBreakSendResultDataToSever	= false;
                    CLoginWrapper.Instance.IsBreak = false;
                }
				else
				{
					// iStage_current is overwritten only when the reply contains that key.
					if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageCurrent] != null)
					{
						CFileManger.mcd_userInfo.iStage_current = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageCurrent].AsInt;
					}

					// Three leaderboard submissions are made, each sending the server's total as a
					// string.
					Singleton<CGameCenterManager>.Instance.SendScoreToGameCenter(Singleton<CGameCenterManager>.Instance.l1Score, "" + jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalScore].AsInt);
					Singleton<CGameCenterManager>.Instance.SendScoreToGameCenter(Singleton<CGameCenterManager>.Instance.l2Level, "" + jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageMax].AsInt);
					Singleton<CGameCenterManager>.Instance.SendScoreToGameCenter(Singleton<CGameCenterManager>.Instance.l3Star,  "" + jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalStar].AsInt);

					// mailCount is read as a pair of message count and gift count. The map UI is
					// refreshed only when the sum is positive and both the loaded level and the
					// tracked scene are the map.
					CMainSceneManager.Instance.m_nMessageMailCount		= jsonData["mailCount"][0].AsInt;	//message mail
					CMainSceneManager.Instance.m_nGiftMailCount			= jsonData["mailCount"][1].AsInt;	//gift mail
					CMainSceneManager.Instance.m_nAllMailCount			= CMainSceneManager.Instance.m_nMessageMailCount + CMainSceneManager.Instance.m_nGiftMailCount;
					if(CMainSceneManager.Instance.m_nAllMailCount > 0)
					{
						if( Application.loadedLevelName.Equals("MapScene") )
						{
							if(CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							{
								CMapUIManager.Instance.Check_MailCount();
							}
						}
					}

					//성취도 - 누적 스테이지 실패하기
					int iAccrueFailure = jsonData["accrueFailure"].AsInt;	//-	누적 스테이지 실패하기
					// Each achievement check runs only once the server's cumulative value reaches
					// its threshold. For example, an accrueTime of 3599 skips the call, while 3600
					// makes it.
					if(iAccrueFailure >= 10)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSumFailCount(iAccrueFailure);
					}

					JSONArray	EpisodeStar = jsonData["episodeStar"].AsArray;
					for(int i=0; i<EpisodeStar.Count; i++)
					{
						// Each episodeStar element is a pair of ints handed to
						// Save_AchEpisodeStar. Check_AchEpisodeStar then runs once after all pairs
						// are saved.
						Singleton<CGameCenterManager>.Instance.Save_AchEpisodeStar(EpisodeStar[i].AsArray[0].AsInt, EpisodeStar[i].AsArray[1].AsInt);
					}
					Singleton<CGameCenterManager>.Instance.Check_AchEpisodeStar();//- EPISODE별 별500개 모으기

					int iAccrueGold	 = jsonData["accrueGold"].AsInt;		//-	누적 골드 5000개 모으기
					if(iAccrueGold >= 5000)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSumGold(iAccrueGold);
					}

					int iAccrueItem = jsonData["accrueItem"].AsInt;	//-	누적 아이템 사용 100회
					if(iAccrueItem >= 1)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSumItemUse(iAccrueItem);
					}

					int iAccrueDisjoint = jsonData["accrueDisjoint"].AsInt;	//-	누적 기적의 마법 사용 10회
					if(iAccrueDisjoint >= 10)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSum10MagicCancelUse(iAccrueDisjoint);
					}

					int iAccrueAddBlock = jsonData["accrueAddBlock"].AsInt;	//-	누적 사용 블럭 10회
					if(iAccrueAddBlock >= 10)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSum10BlockItemUse(iAccrueAddBlock);
					}

					int iAccrueTime	= jsonData["accrueTime"].AsInt;		//-	누적 플레이 시간 1시간
					if(iAccrueTime >= 3600)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchSumHourPlayTime(iAccrueTime);
					}

					int iMove0Count	= jsonData["move0Count"].AsInt;		//-	이동없이 스테이지 성공
					if(iMove0Count >= 1)
					{
						Singleton<CGameCenterManager>.Instance.Check_AchMove0StageClear(iMove0Count);
					}

					/////////////////
					//성취도 끝//////
					/////////////////

					if(CMainSceneManager.Instance.m_bShowMail == true)
					{
						// A pending m_bShowMail is consumed here, and the friend refresh is
						// skipped for this reply.
						CMainSceneManager.Instance.m_bShowMail = false;
					}
					else
					{
						if(CFileManger.Instance.ListFacebookPlayedFriendInfo != null)	// 친구 정보를 갱신해 준다.
						{
							if(CFileManger.Instance.ListFacebookPlayedFriendInfo.Count > 0)
							{
								// Only the first entry matching the player's own key gets the
								// server's totals, and its medal counts are zeroed.
								string	strFBUserKey = CFileManger.Instance.mcd_MyFacebookInfo.strFBUser_Key;
								for(int i=0; i<CFileManger.Instance.ListFacebookPlayedFriendInfo.Count; i++)
								{
									if(CFileManger.Instance.ListFacebookPlayedFriendInfo[i].strFBUser_Key.Equals(strFBUserKey))
									{
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iStage_MaxNum		= jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_stageMax].AsInt;
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iStage_SumScore		= jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalScore].AsInt;
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iStage_Star			= jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SendResult_totalStar].AsInt;
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iUser_Gold			= 0;
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iUser_Silver			= 0;
										CFileManger.Instance.ListFacebookPlayedFriendInfo[i].iUser_Bronze			= 0;

										break;
									}
								}
							}

							if(CFileManger.Instance.ListFacebookPlayedFriendInfo.Count > 0)
							{
								// The list is sorted by max stage in descending order, then saved.
								CFileManger.Instance.ListFacebookPlayedFriendInfo.Sort(delegate(
										CFileManger.mcd_FacebookUserInfo p1, CFileManger.mcd_FacebookUserInfo p2)
								{
									return p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum);
								});
							}

							CFileManger.Instance.SavePlayedFreindInfoFile();
						}

						CMainSceneManager.Instance.m_bShowMail = false;
					}



					// Each of the three ticket-friend slots is compared with the server's value,
					// and the number of changed slots resets the ticket time. For example, if only
					// slot 2 differs, ReSet_TicketTime receives 1. The stored slots are then
					// overwritten.
					int	iTicketChageCount	=	0;
					string strNewTicketFriend1	= (string)jsonData["episodeTicket1"];
					string strNewTicketFriend2	= (string)jsonData["episodeTicket2"];
					string strNewTicketFriend3	= (string)jsonData["episodeTicket3"];

					if(!CFileManger.Instance.mcd_episodeInfo.strTicketFriend1.Equals(strNewTicketFriend1))
					{
						iTicketChageCount ++;
					}
					if(!CFileManger.Instance.mcd_episodeInfo.strTicketFriend2.Equals(strNewTicketFriend2))
					{
						iTicketChageCount ++;
					}
					if(!CFileManger.Instance.mcd_episodeInfo.strTicketFriend3.Equals(strNewTicketFriend3))
					{
						iTicketChageCount ++;
					}

					if(iTicketChageCount > 0)
					{
						Singleton<CTicketTimeManager>.Instance.ReSet_TicketTime(iTicketChageCount);
					}

					CFileManger.Instance.mcd_episodeInfo.strTicketFriend1	= (string)jsonData["episodeTicket1"];
					CFileManger.Instance.mcd_episodeInfo.strTicketFriend2	= (string)jsonData["episodeTicket2"];
					CFileManger.Instance.mcd_episodeInfo.strTicketFriend3	= (string)jsonData["episodeTicket3"];

					// Non-login success releases the wait loop only after all of the updates above
					// are done.
					isBreakSendResultDataToSever	= false;
				}

				///new log
				if(CMainSceneManager.Instance.m_bSendLog == true)
				{
					// The three log files are reloaded and their senders started without waiting,
					// so the upload coroutine does not depend on them.
					CLogFileManager.Instance.LoadGameEndInfoFile();
					CLogFileManager.Instance.LoadItemBuyInfoFile();
					CLogFileManager.Instance.LoadTutorialInfoFile();

					StartCoroutine(CNewLogDataManager.Instance.Log_SendGameEndAllInfo());
					StartCoroutine(CNewLogDataManager.Instance.Log_SendItemBuyAllInfo());
					StartCoroutine(CNewLogDataManager.Instance.Log_SendTutorialAllInfo());
				}

				// Success is recorded for both login and non-login replies.
				emGameDataToSever = emTCPResult.Success;


				// payPop is applied only to non-login uploads.
				if( jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop] != null )
				{
					if( isLogin == false )
					{
						Singleton<MyGameInfo>.Instance.m_nPayPop = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_payPop].AsInt;
					}
				}
			}
			else
			{
				// Any non-OK result marks the game offline and releases the wait loop. A login
				// call keeps IsBreak raised, while a non-login call clears m_bShowMail instead.
				Singleton<MyInfo>.Instance.isOnline = false;

				isBreakSendResultDataToSever	= false;
				if(isLogin == true)
				{
                    CLoginWrapper.Instance.IsBreak = true;
                }
                else
				{
					CMainSceneManager.Instance.m_bShowMail = false;
				}

				emGameDataToSever = emTCPResult.Fail;
			}

		}));

        // The head of listCheckLogin is popped after the POST completes, whatever the result.
        if(CLoginWrapper.Instance.listCheckLogin.Count>0)
            CLoginWrapper.Instance.listCheckLogin.RemoveAt(0);


        while (isBreakSendResultDataToSever)
		{
			// Yields one frame per pass until the callback clears the flag.
			yield return 0;
		}

		yield return 0;
	}

	/// <summary>
	/// Uploads listSNS using the same queue-trim and wait pattern as the game-data upload.
	/// </summary>
	public IEnumerator SendSNSInfoToSever(bool isLogin)
	{
		if(isLogin == true)
		{
            CLoginWrapper.Instance.IsBreak = true;

			// Login calls reload user info from file before it is checked.
			CFileManger.Instance.LoadUserInfoFile();
		}

		if(CFileManger.mcd_userInfo == null)
		{
			CMainSceneManager.Instance.Show_Indicator(false, false);
            CLoginWrapper.Instance.IsBreak = false;
            yield break;
		}

		if(isLogin == true && CFileManger.Instance.listSNS.Count == 0)
		{
            CLoginWrapper.Instance.IsBreak = false;
            yield break;
		}

		//new log 이전
		int		count		= 0;
		string	strJsonData = null;
		JSONNode	jd		= JSON.Parse("[]");
		// Each record becomes a pair of feed type and time. Two records give an array of two such
		// pairs, and that array is sent as the feed parameter.
		foreach (var data in CFileManger.Instance.listSNS)
		{
			JSONArray	tmpJd = null;
			tmpJd = JSON.Parse("[]").AsArray;
			int		index		= 0;
			tmpJd[index++]	= data.strFeedType;
			tmpJd[index++]	= data.strData_time;
			jd[count++]		= tmpJd;
		}

		strJsonData = jd.ToString();
		//new log 이후

		string postData = "type=" + 56 + "&uid=" + CFileManger.mcd_userInfo.strUser_no + "&feed="+ strJsonData +"&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, default(string)) + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;

		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (JSONNode jsonData, emWWWResult result) =>
		{
			if(result == emWWWResult.emWWWResult_OK)
			{
				// Uses the same trim rule as the game results: a success value of 1 empties
				// listSNS, and otherwise the confirmed count is removed from the front.
				if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SNS_success].AsInt == 1)
				{
					if(CFileManger.Instance.listSNS == null) {CFileManger.Instance.listSNS = new List<CFileManger.mcd_SNS>();};
					CFileManger.Instance.listSNS.Clear();
					CFileManger.Instance.SaveSNSFile();
				}
				else
				{
					int		nSuccessIndex				= jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SNS_index].AsInt;

					if(CFileManger.Instance.listSNS == null) {CFileManger.Instance.listSNS = new List<CFileManger.mcd_SNS>();};
					if(nSuccessIndex <= CFileManger.Instance.listSNS.Count)
					{
						for(int i=0; i<nSuccessIndex; i++)
						{
							CFileManger.Instance.listSNS.RemoveAt(0);
						}
					}
					CFileManger.Instance.SaveSNSFile();
				}

				if(isLogin == true)
				{
					isBreakSendSNSInfoToSever	= false;
                    CLoginWrapper.Instance.IsBreak = false;
                }
				else
				{
					isBreakSendSNSInfoToSever	= false;
					CMainSceneManager.Instance.Show_Indicator(false, false);
				}

				// The reward item type and count are stored whatever the reward type is. Reward
				// type 1 also zeroes m_nSnapShotShareReward and fires the receive event if it has
				// subscribers.
				int nRewardType = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SNS_reward].AsInt;
				Singleton<MyInfo>.Instance.m_nSnapShotRewardItemType  = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SNS_rewardItem][0].AsInt;
				Singleton<MyInfo>.Instance.m_nSnapShotRewardItemCount = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_SNS_rewardItem][1].AsInt;
				if(nRewardType == 1)
				{
					Singleton<MyInfo>.Instance.m_nSnapShotShareReward	= 0;
					if(Singleton<MyInfo>.Instance.SnapShotRewardReceiveEvent != null)
					{
						Singleton<MyInfo>.Instance.SnapShotRewardReceiveEvent();
					}
				}
				
				emGameDataToSever = emTCPResult.Success;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;

				if (isLogin == true)
				{
                    CLoginWrapper.Instance.IsBreak = true;

					// On a login failure, a sync-failed popup is shown, and a result of 1 restarts
					// this coroutine. The flag stays set on this path, so the first call keeps
					// waiting until the retry's callback clears the shared flag.
					CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, (popupType, nResult) =>
					{
						if(nResult == 1)
						{
							// The indicator is shown for the retry except on the title scene.
							if(!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
							{
								CMainSceneManager.Instance.Show_Indicator(true, false);
							}
							StartCoroutine(SendSNSInfoToSever(isLogin));
						}
					});

				}
				else
				{
					// A non-login failure releases the wait loop and hides the indicator.
					isBreakSendSNSInfoToSever = false;
					CMainSceneManager.Instance.Show_Indicator(false, false);
				}

				emGameDataToSever = emTCPResult.Fail;
			}

		}));

		// Waits a frame at a time while isBreakSendSNSInfoToSever is set.
		while (isBreakSendSNSInfoToSever)
		{
			yield return 0;
		}

		yield return 0;
	}

    /// <summary>
    /// Resets emStoreDataToSever to Fail and runs the isLogin-only overload to completion. It then
    /// passes emGameDataToSever, cast to int, to func, and skips the call when func is null.
    /// </summary>
    public IEnumerator SendStoreDataToSever(bool isLogin, CMethod.FunctionInt func)
    {
		emStoreDataToSever = emTCPResult.Fail;
		yield return StartCoroutine(SendStoreDataToSever(isLogin));

        if (null != func) { func((int)emGameDataToSever); }
    }
}
