/*
 * Coroutines on the CDataManager singleton that fetch stage data, rankings and purchase details
 * from the game server. Each one posts a form to SelecedUrlGameSever and does all its parsing
 * inside the response callback, writing into CFileManger lists, files and shared scene-manager
 * fields. setStageInfoToGameSever and setStagePlayToGameSever set a busy flag before posting and
 * then wait frame by frame until the callback clears it. When the request fails, both fall back to
 * the stage files they saved earlier. SendGlobalRank fills the global ranking list, and
 * SendPurchaseItemDataToSever passes a prepared purchase to InappManager or shows a popup.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager> 
{
	/// <summary>
	/// Requests type=111 data for the stage index and, on success, fills a stage record plus daily
	/// bonus, mail, event and friend-ranking state, then saves the record to file. A caller that
	/// yields on this coroutine resumes only after that work, or the file fallback, has run.
	/// </summary>
	public IEnumerator setStageInfoToGameSever(int index)
	{
        // In CDN offline mode it returns before the flag is set, so no data is fetched or cached
        // here.
        if (CMainSceneManager.Instance.m_bCDNOffline)
        {
            yield break;
        }

        // The flag is raised before the POST and cleared in both callback branches. The loop at
        // the end of the method waits on it.
        isBreakSetStageInfoToGameSever = true;

		// The friend UID string is sent as fid so the reply can include a ranking of friends for
		// this stage.
		string StrIDs = GetFriendUID();

		// PlayerPrefs.GetInt returns 0 when "FirstStageDownload" was never stored, so stageVersion
		// is 0 in that case.
		string postData =
            "type=111" +
			basePostData +
			"&idx=" + index +
			"&fid=" + StrIDs +
			"&id=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyPlayerId, StatusManager.Instance.PlayerID) + 
			"&locale=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyLanguageCD, MyGameInfo.Instance.m_LanguageDefalut) + 
            "&stageVersion=" + PlayerPrefs.GetInt("FirstStageDownload");

		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) => {
			if (result == emWWWResult.emWWWResult_OK) {
                CFileManger.Instance._ReceiveVersion = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_ReceiveVersion].AsInt ;            
				CFileManger.Instance._StageIndex.Clear();

				CMainSceneManager.Instance.updateStagePopupReady = true;

				CFileManger.mcd_StageInfo stageinfo = new  CFileManger.mcd_StageInfo();

				stageinfo.iEpisodeNo 		    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_episodeNo].AsInt;
				stageinfo.iEpisodeOpen 		    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_episodeOpen].AsInt;
				stageinfo.iStage 			    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_stage].AsInt;
				stageinfo.iStartTime 		    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_startTime].AsInt;//타이머가넘어가는 하트값(업적용)
				stageinfo.iStar 			    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_star].AsInt;
				stageinfo.iScore 			    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_score].AsInt;
				stageinfo.strFriendRankinfo     = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].ToString();
				// The boss item array holds [item1, item2]. When the first entry is -1 the second
				// is not read and is also set to -1, so a reply of [-1, 7] gives -1 and -1.
				stageinfo.iBossItem1 		    = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][0].AsInt;
				if (stageinfo.iBossItem1 != -1)
				{
					stageinfo.iBossItem2     	= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][1].AsInt;
				}
				else
				{
					stageinfo.iBossItem2 		= -1;
				}

                // For indices 191 and 218 the server's boss items are replaced by 2000 and 4000
                // after parsing.
                if (index == 191 || index == 218 )
                {
                    stageinfo.iBossItem1 = 2000;
                    stageinfo.iBossItem2 = 4000;
                }

				stageinfo.iInduceItemRuby 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_induceItemRuby].AsInt;
				CMainSceneManager.Instance.m_nShowAttendPopup   = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_dailyBonus].AsInt;
				CMainSceneManager.Instance.m_nAttendCount 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_dailyBonusCount].AsInt;
				CMainSceneManager.Instance.m_nFeedCount         = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeed].AsInt;
				CMainSceneManager.Instance.m_nFeedNextTimer     = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeedTime].AsFloat;

				// The attend list is rebuilt from scratch. Each dailyItem entry is [itemIndex,
				// count, dressIndex].
				CFileManger.Instance.listAttendItem.Clear();
				JSONArray dailyItem = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_dailyItem].AsArray;
				for (var i = 0; i < dailyItem.Count; i++)
				{
					CFileManger.mcd_AttendItem mAttend = new CFileManger.mcd_AttendItem();
					mAttend.iItem_index 	= dailyItem[i][0].AsInt;
					mAttend.iItem_count 	= dailyItem[i][1].AsInt;
					mAttend.iDressIndex     = dailyItem[i][2].AsInt;

					CFileManger.Instance.listAttendItem.Add(mAttend);
				}



				// dailyItemBox entries carry only [itemIndex, count], so iDressIndex keeps its
				// default value.
				CFileManger.Instance.listAttendItemBox.Clear();
				JSONArray dailyItemBox = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_dailyItemBox].AsArray;
				for (var i = 0; i < dailyItemBox.Count; i++)
				{
					CFileManger.mcd_AttendItem mAttend = new CFileManger.mcd_AttendItem();
					mAttend.iItem_index 	= dailyItemBox[i][0].AsInt;
					mAttend.iItem_count 	= dailyItemBox[i][1].AsInt;

					CFileManger.Instance.listAttendItemBox.Add(mAttend);
				}
				// mailCount is [message, gift] and the total is their sum, so [2, 3] gives 5.
				// Check_MailCount runs only when the total is positive and MapScene is both the
				// loaded level and the current scene type.
				CMainSceneManager.Instance.m_nMessageMailCount = jsonData["mailCount"][0].AsInt;
				CMainSceneManager.Instance.m_nGiftMailCount = jsonData["mailCount"][1].AsInt;
				CMainSceneManager.Instance.m_nAllMailCount = CMainSceneManager.Instance.m_nMessageMailCount + CMainSceneManager.Instance.m_nGiftMailCount;

				if (CMainSceneManager.Instance.m_nAllMailCount > 0 && Application.loadedLevelName.Equals("MapScene")
					 && CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
				{
					CMapUIManager.Instance.Check_MailCount();
				}



				CMainSceneManager.Instance.m_nOpenEvent = jsonData["eventOpen"].AsInt;
				// The previous event array on MyInfo is replaced by a new array sized to the
				// reply; an empty reply gives a zero-length array.
				JSONArray eventNo = jsonData["eventNo"].AsArray;
				int[] arrEventNo = new int[eventNo.Count];
				for (var i = 0; i < eventNo.Count; ++i)
				{
					arrEventNo[i] = eventNo[i].AsInt;
				}
				MyInfo.Instance.iArrEventNo = arrEventNo;

				stageinfo.iBossDifficult = -1;//소환빈도 사용x


				// The friend ranking is serialized again to test its length: more than 10
				// characters is taken as holding rows, otherwise the list is just cleared. The
				// parse uses stageinfo.strFriendRankinfo, which holds the same text.
				string Str_FriendRcord = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].ToString();
				if(Str_FriendRcord.Length > 10)
				{
					JSONArray jsonStageArr = JSON.Parse(stageinfo.strFriendRankinfo).AsArray;
					CFileManger.Instance.listStageInfoFriend.Clear();

					for (var i = 0; i < jsonStageArr.Count; i++)
					{

						CFileManger.mcd_StageInfoFriend mFriend  = new CFileManger.mcd_StageInfoFriend();

						// Each row is [dbId, score, nickname, profileUrl, possibleHeart,
						// allClear]. An empty or missing profile URL is stored as "-1".
						mFriend.strFriend_DB 	 = (string)jsonStageArr[i][0];
						mFriend.fScore 			 = jsonStageArr[i][1].AsInt;
						mFriend.strNick_Name 	 = (string)jsonStageArr[i][2];

						string strTemp = (string)jsonStageArr[i][3];
						if (string.IsNullOrEmpty(strTemp))
						{
							mFriend.strProfile_URL = "-1";	
						}
						else
						{
							mFriend.strProfile_URL = (string)jsonStageArr[i][3];
						}

						mFriend.iPossible_Heart  = jsonStageArr[i][4].AsInt;
						mFriend.iStage_AllClear  = jsonStageArr[i][5].AsInt;
						mFriend.Texture = null;
						mFriend.emFriendRankType = FriendRankType.Friend;
						CFileManger.Instance.listStageInfoFriend.Add(mFriend);
					}

					// The comparison runs p2 against p1, which sorts by descending score.
					// List.Sort is not stable, so rows with equal scores may end up in any order.
					CFileManger.Instance.listStageInfoFriend.Sort(delegate(CFileManger.mcd_StageInfoFriend p1, CFileManger.mcd_StageInfoFriend p2) { return p2.fScore.CompareTo(p1.fScore); });


					// Ranks are 1-based positions after the sort, so ties get different ranks:
					// scores 500, 300, 300 become ranks 1, 2 and 3.
					for (var i = 0; i < CFileManger.Instance.listStageInfoFriend.Count; i++)
					{
                        if (CRule.OutOfRange(i, CFileManger.Instance.listStageInfoFriend))
                            continue;
                        if (CFileManger.Instance.listStageInfoFriend[i] == null) continue;

                        CFileManger.Instance.listStageInfoFriend[i].iRanking = i + 1;

					}

					// With more than one row, the loop finds the current user by strUser_no, and
					// iRankNo ends as that user's 1-based position. If the user ties the top
					// score, the entry is moved to the front. Insert at 0 shifts the old copy from
					// iRankNo-1 to iRankNo, so RemoveAt(iRankNo) drops it. Example: user at
					// position 3 tied with the leader; after the insert the old copy sits at index
					// 3 and is removed. iRanking values are not reassigned after this move.
					if (jsonStageArr.Count > 1)
					{
						string StrTemp = CFileManger.mcd_userInfo.strUser_no;
						int iRankNo = 0;
						bool isFind = false;
						foreach (var item in CFileManger.Instance.listStageInfoFriend)
						{
							iRankNo++;
							if (item.strFriend_DB.Equals(StrTemp))
							{
								isFind = true;
								break;
							}
						}

						if (isFind)
						{
							if (iRankNo != 1)
							{
								if (CFileManger.Instance.listStageInfoFriend[0].fScore == CFileManger.Instance.listStageInfoFriend[iRankNo - 1].fScore)
								{
									CFileManger.Instance.listStageInfoFriend.Insert(0, CFileManger.Instance.listStageInfoFriend[iRankNo - 1]);
									CFileManger.Instance.listStageInfoFriend.RemoveAt(iRankNo);
								}
							}
						}
					}


				}
				else
				{
					CFileManger.Instance.listStageInfoFriend.Clear();
				}

				// The record is saved only after every field is parsed. The failure branch below
				// reloads this same file.
				CFileManger.Instance.SaveStageInfoFile(index, stageinfo);

				if (CMainSceneManager.Instance.ObjectPopupStageReady != null)
				{
				}

				MyInfo.Instance.isOnline = true;

                isBreakSetStageInfoToGameSever = false;
			}
			else
			{
				// When the request fails, the cached file is loaded if it exists. The flag is
				// cleared whether or not the load succeeds, so the caller continues either way,
				// and isOnline is left unchanged.
				if( CFileManger.Instance.LoadStageInfoFile(index) )
				{
                    isBreakSetStageInfoToGameSever = false;
				}
				else
				{
                    isBreakSetStageInfoToGameSever = false;
				}
			}
		}));

        // Keeps the coroutine alive until the callback clears the flag.
        while (isBreakSetStageInfoToGameSever)
        {
            yield return 0;
        }
		yield return 0;
	}

	//--------------------------------------------------------------------------------------
	// 스테이지 플레이 정보 받아오기 
	//--------------------------------------------------------------------------------------
	public IEnumerator setStagePlayToGameSever (int index)
	{
        // Cached play data is loaded first. If it exists, iImsi_Chat is reset and user info is
        // saved; the request below still runs unless CDN mode is offline, and in that case the
        // cached data is all the caller gets.
        if (CFileManger.Instance.LoadStagePlayFile(index))//loadstagePlay
        {
            CFileManger.mcd_userInfo.iImsi_Chat = 0;
            CFileManger.SaveUserInfoFile();
            isBreakSetStagePlayToGameSever = false;
        }
        
        if (CMainSceneManager.Instance.m_bCDNOffline)
        {
            yield break;
        }

        isBreakSetStagePlayToGameSever = true;

        if(Application.loadedLevelName.Equals("MapScene") && CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
        {
        	
        }

		// The type=112 request sends only the index, player id and locale, with no friend ids or
		// stage version.
		string postData =
            "type=112" +
			basePostData +
			"&idx=" + index +
			"&id=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyPlayerId, StatusManager.Instance.PlayerID) + 
			"&locale=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyLanguageCD, MyGameInfo.Instance.m_LanguageDefalut);

		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) =>
		{




			if (result == emWWWResult.emWWWResult_OK) {
				// Parsing and saving sit inside a try block. After an exception is logged, the
				// flag is still cleared and isOnline is still set to true, so the caller continues
				// with whatever data was loaded earlier.
				try
				{

				CFileManger.mcd_StagePlay stageinfoPlay = new CFileManger.mcd_StagePlay();

			   	// Each section is kept as raw JSON text via ToString rather than parsed here.
			   	// SaveStagePlayFile stores them together.
			   	stageinfoPlay.strSyncstageinfo 			= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
				stageinfoPlay.strSyncstageblock 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBlock].ToString();
				stageinfoPlay.strSyncstageblockSlideType= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlideType].ToString();
				stageinfoPlay.strSyncstageblockSlide 	= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockSlide].ToString();
				stageinfoPlay.strSyncstageblockBgSlide 	= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_blockBgSlide].ToString();
				stageinfoPlay.strline3Block 			= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_line3Block].ToString();
				stageinfoPlay.strline3Setting 			= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_line3Setting].ToString();
				stageinfoPlay.strDropBlockType 			= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockType].ToString();
				stageinfoPlay.strDropBlockColor 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_dropBlockColor].ToString();
				stageinfoPlay.strSyncstageBgLayer1 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer1].ToString();
				stageinfoPlay.strSyncstageBgLayer2 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer2].ToString();
				stageinfoPlay.strSyncstageBgLayer3 		= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_StageBgLayer3].ToString();

					if (CMainSceneManager.Instance.m_emTestMode == emTestMode.DEV)
					{
					}

				   	stageinfoPlay.m_strMissionJsonArray 	= jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StagePlay_mission].ToString();
                    CFileManger.Instance.SaveStagePlayFile(index, stageinfoPlay);

                    CFileManger.mcd_userInfo.iImsi_Chat = 0;
                    CFileManger.SaveUserInfoFile();
                }
                catch (System.Exception ex)
				{
					Debug.LogError("devlog setStagePlayToGameSever error : " + ex.ToString());				
				}


				isBreakSetStagePlayToGameSever = false;
				MyInfo.Instance.isOnline = true;
			} else {
				// On network failure the client is marked offline and the cached play file is
				// tried.
				MyInfo.Instance.isOnline = false;

				if( CFileManger.Instance.LoadStagePlayFile(index) )
				{
                    CFileManger.mcd_userInfo.iImsi_Chat = 0;
                    CFileManger.SaveUserInfoFile();
                    isBreakSetStagePlayToGameSever = false;
				}
				else
				{
					// With no cached file, the indicator is hidden and the flag stays true, so
					// this coroutine keeps waiting. Choosing option 1 in the connect-fail popup
					// starts a new run for the same index. Because that run shares the flag,
					// clearing it on success also releases the loop below.
					CMainSceneManager.Instance.Show_Indicator (false , false ) ; 

					isBreakSetStagePlayToGameSever = true;
					CMainSceneManager.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail , string.Empty, (mPopupType, nResult) => 
					{
						if (nResult == 1)
						{
							StartCoroutine(setStagePlayToGameSever(index));						
						}
					} ); 
				}

				
			}
		}));

        // This waits until this run or a retry run clears the shared flag.
        while (isBreakSetStagePlayToGameSever)
        {
            yield return 0;
        }
		yield return 0;
	}

	/// <summary>
	/// Requests the type=14 global ranking for a map index. There is no busy flag, so the coroutine
	/// ends as soon as the POST completes, and it does nothing without loaded user info.
	/// </summary>
	public IEnumerator SendGlobalRank(int mapIndex)
	{
		if (CFileManger.mcd_userInfo == null)
		{
			yield break;
		}


        StringBuilder sb = CUtil.GetStringBuilder();
		string postData = sb.Append("type=14")
				.Append(basePostData)
				.Append("&idx=").Append(mapIndex)
				.ToString();

		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) => {
			if (result == emWWWResult.emWWWResult_OK) {

				// Each global row is [dbId, score, nickname, profileUrl, nationalCode, rank]. The
				// rank comes from the server and the list is not sorted here.
				JSONArray jsonStageArr = jsonData[MyGameInfo.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].AsArray;
				CFileManger.listStageInfoFriendGlobal.Clear();

				for (var i = 0; i < jsonStageArr.Count; i++)
				{

					CFileManger.mcd_StageInfoFriend mFriend  = new CFileManger.mcd_StageInfoFriend();

					mFriend.strFriend_DB 	 = (string)jsonStageArr[i][0];
					mFriend.fScore 			 = jsonStageArr[i][1].AsInt;
					mFriend.strNick_Name 	 = (string)jsonStageArr[i][2];

					string strTemp = (string)jsonStageArr[i][3];
					if (string.IsNullOrEmpty(strTemp))
					{
						mFriend.strProfile_URL = "-1";	
					}
					else
					{
						mFriend.strProfile_URL = (string)jsonStageArr[i][3];							
					}

					mFriend.strNatinalCode  = (string)jsonStageArr[i][4];
					mFriend.iRanking  		= jsonStageArr[i][5].AsInt;
					// Global rows carry no all-clear count, so it is fixed at 0.
					mFriend.iStage_AllClear = 0 ;
					mFriend.Texture 		= null;
					mFriend.emFriendRankType = FriendRankType.Global;
					CFileManger.listStageInfoFriendGlobal.Add(mFriend);
				}

				MyInfo.Instance.isOnline = true;
			} else {	
				MyInfo.Instance.isOnline = false;
			}
		}));
	}

	/// <summary>
	/// Shows the indicator and asks the server to prepare purchase nIndex. On result_cd 0, it
	/// stores the transaction, product and application ids and hands responseBody to InappManager.
	/// The indicator stays visible on that path and is hidden on both failure paths.
	/// </summary>
	public IEnumerator SendPurchaseItemDataToSever(int nIndex) {

		if (CFileManger.mcd_userInfo == null)
		{
			yield break;
		}

		CMainSceneManager.Instance.Show_Indicator (true , false ) ; 

		string postData = 	
            "type=21" + 
				"&uid=" + CFileManger.mcd_userInfo.strUser_no + 
				"&auth=" + CEncPlayerPreData.GetEncString(MyGameInfo.Instance.keyUserHashKey , null) + 
				"&no=" + nIndex +
				"&ver=" + MyGameInfo.Instance.VER +
				"&os=" + MyInfo.Instance.myOS;

		yield return StartCoroutine(CWWWManager.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) => {
			if (result == emWWWResult.emWWWResult_OK) {

				// Only result_cd 0 counts as success. Any other code hides the indicator and shows
				// the not-available popup.
				int result_cd = jsonData[ReceivePurchaseItemJsonKey_result_cd].AsInt;

				if(result_cd == 0)
				{
					CFileManger.Instance.mcd_purchaseItem.strTransactionId = (string)jsonData[ReceivePurchaseItemJsonKey_TransactionId];
					CFileManger.Instance.mcd_purchaseItem.strProductId 	   = (string)jsonData[ReceivePurchaseItemJsonKey_productId];
					CFileManger.Instance.mcd_purchaseItem.strApplicationId = (string)jsonData[ReceivePurchaseItemJsonKey_applicationId];

					string strResponeData = (string)jsonData["responseBody"];

					// The index is set before Purchase_Item runs, so it is in place when that call
					// reads InappManager state.
					InappManager.Instance.m_nIndex = nIndex;
					InappManager.Instance.Purchase_Item (strResponeData);
					MyInfo.Instance.isOnline = true;
				}
				else
				{
					MyInfo.Instance.isOnline = false;
					CMainSceneManager.Instance.Show_Indicator (false , false ) ; 
					//가격없어 종료
					CMainSceneManager.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NotAvailableItem) ; 
				}
			} else {
				MyInfo.Instance.isOnline = false;
				CMainSceneManager.Instance.Show_Indicator (false , false ) ; 
				// On network failure, choosing option 1 in the popup restarts the whole coroutine
				// with the same index. That shows the indicator again and resends the request.
				CMainSceneManager.Instance.Create_PopupMessage (Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail , string.Empty, (mPopupType, nResult) => 
				{
					if (nResult == 1)
					{
						StartCoroutine (SendPurchaseItemDataToSever(nIndex));			
					}
				} ); 
			}
		}));

		// Yields one more frame after the POST coroutine and its callback have finished.
		yield return 0;
	}

}
