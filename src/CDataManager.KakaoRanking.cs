/*
 * Sends requests to the game server for surveys, friend and game rankings, a single player's
 * ranking card, a money sync and shop data, and applies the replies. Each request body starts with
 * a numeric type code plus basePostData and goes through CWWWManager.POST to
 * SelecedUrlGameSever(), and the reply callback writes into lists and records on CFileManger and
 * CMainSceneManager. Most coroutines raise their own isBreak... field before the request and yield
 * one frame at a time until the success path lowers it, so a caller yielding on them resumes only
 * after a successful reply. On failure the field stays raised and a popup offers a retry that
 * restarts the same coroutine with the same arguments; that retry's success lowers the shared
 * field and so also releases the first waiting loop. Most reply rows are positional JSON arrays,
 * so the read order in the parsing code must match the server's column order.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


using LitJson;
using System.Security.Cryptography;
using System.Linq;

using SimpleJSON;



public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// Sends one survey answer for a stage with type 10014 and, on success, records locally that
	/// this stage's survey was answered. Example: stage 7, type value 2 and answer 3 append
	/// "&amp;surveyMap=7&amp;surveyType=2&amp;surveyAnswer=3" after basePostData.
	/// </summary>
	public IEnumerator SendSurveyToServer(emServeyType mType, int nStageNum, int nAnswer1)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		// Raised before the request so the wait loop below holds this coroutine; only the success
		// branch lowers it.
		isBreakSendSurveyToServer = true;
		
		string postData = "type=10014"
			+ basePostData
			+ "&surveyMap=" + nStageNum
			+ "&surveyType=" + (int)mType
			+ "&surveyAnswer=" + nAnswer1
			+ "";
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (
				SelecedUrlGameSever(),postData,
				delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) {
					if (result == emWWWResult.emWWWResult_OK)
					{
						// Stores 1 under a key built from keySurveyJemi, the stage number, an
						// underscore and the player ID, e.g. stage 7 gives keySurveyJemi + "7_" +
						// ID, so the record is kept per stage and per player.
						CEncPlayerPreData.SetEncInt( Singleton<MyGameInfo>.Instance.keySurveyJemi + nStageNum +"_" +NMSession.GetInstance().GetPlayerID(),1);
						
						// The survey popup may already be gone when the reply arrives, so the
						// board is moved only while the object is still referenced.
						if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey != null)
						{	
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupServey.GetComponent<CPopupServey>().Move_LargeBoard(true);
						}

						isBreakSendSurveyToServer = false;
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);					
					}else{
						// The flag stays raised so this coroutine keeps waiting; if the user
						// confirms, a fresh call with the same arguments starts, and its success
						// lowers the shared flag, ending this loop as well. Any other popup result
						// leaves the flag raised.
						isBreakSendSurveyToServer = true;

						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(
							Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed
							, delegate(Map_Define.emAlertPopupType mPopupType, int nResult) 
							{
								if(nResult ==1)
								{
									StartCoroutine(SendSurveyToServer(mType,nStageNum,nAnswer1));
								}
							}
						);
					}
				}));
		
		// Whether the callback has already run or a retry is still pending, this loop holds the
		// caller until some successful reply lowers the flag.
		while(isBreakSendSurveyToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
	
	//랭킹 페이지로 시작 했는지..
	public IEnumerator SendFriendRankingToServer(bool bPushTab)
	{
		// Requests friend rankings with type 10017, sending the IDs from GetKakaoFriendCID, then
		// rebuilds ListFacebookFriendRankingInfo and shows the friend list. bPushTab true means
		// the ranking popup is already open, so only its friend tab is refreshed.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		isBreakSendFriendRankingToServer = true;

		string StrIDs = GetKakaoFriendCID();
		
		string postData = "type=10017" 
			+ basePostData
			+ "&friendCid=" + StrIDs;

		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (
				SelecedUrlGameSever(),postData,
				delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) {
					if (result == emWWWResult.emWWWResult_OK)
					{
						// The player's own summary goes into mcd_MyFacebookRankingInfo; the
						// friend-rank pair set here is kept apart from the game-rank pair set by
						// SendRankingToServer.
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iMap_Max = jsonData["mapMax"].AsInt;
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iAccrue_Score = jsonData["accrueScore"].AsInt;						
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No = jsonData["friendChangeRank"].AsInt;
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendCurrentRank_No = jsonData["friendCurrentRank"].AsInt;

						// The list is replaced on every success, never merged, so its order is the
						// order of rows in friendRank.
						SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Clear();
						
						SimpleJSON.JSONArray arrDataList = jsonData["friendRank"].AsArray;
						int offset = 0;
						for (int i = 0; i < arrDataList.Count; i++)
						{
							// Each friendRank row is a positional array read with an offset reset
							// per row: 0 rank, 1 DB number, 2 channel ID, 3 nickname, 4 profile
							// URL, 5 max stage, 6 score sum, 7 message-blocked, 8 friend state, 9
							// state time, 10 and 11 infinite level and score, 12 and 13 overall
							// rank and score, 14 league. Adding or removing one read shifts every
							// later field.
							offset=0;
							CFileManger.mcd_FacebookUserInfo tempData = new CFileManger.mcd_FacebookUserInfo();
							tempData.iRank_No = arrDataList[i].AsArray[offset++].AsInt;
							tempData.iDB_Num = arrDataList[i].AsArray[offset++].AsInt;
							tempData.strChannel_ID = arrDataList[i].AsArray[offset++];
							tempData.strNick_Name = arrDataList[i].AsArray[offset++];
							tempData.strProfile_URL = arrDataList[i].AsArray[offset++];
							tempData.iStage_MaxNum = arrDataList[i].AsArray[offset++].AsInt;
							tempData.iStage_SumScore = arrDataList[i].AsArray[offset++].AsInt;
							tempData.strMessage_Blocked = arrDataList[i].AsArray[offset++];
							tempData.strFriend_State = arrDataList[i].AsArray[offset++];
							tempData.strFriend_StateTime = arrDataList[i].AsArray[offset++];
							// Pause time is not in the row; new records start at "-1" and the
							// offset is not advanced for it.
							tempData.strFriend_PauseTime = "-1";
							tempData.nInfinite_Level = arrDataList[i].AsArray[offset++].AsInt;
							tempData.nInfinite_Score = arrDataList[i].AsArray[offset++].AsInt;
							// Overall rank and score arrive as text and go through long.Parse,
							// which throws on text that is not a whole number.
							tempData.lAllRanking_Rank = long.Parse(arrDataList[i].AsArray[offset++]);
							tempData.lAllRanking_Score = long.Parse(arrDataList[i].AsArray[offset++]);
							tempData.nUser_League = arrDataList[i].AsArray[offset++].AsInt;
							
							SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Add(tempData);
							
							// Finds the first played-friend entry with the same channel ID; when
							// one exists it is updated in place, so anything reading
							// ListFacebookPlayedFriendInfo sees the fresh state and score fields.
							CFileManger.mcd_FacebookUserInfo selectData = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo Tempdata) 
								{ 
									return Tempdata.strChannel_ID.Equals(tempData.strChannel_ID);;
								});
							
							//친구정보.State.	0:초대대상자, 1:친구, 10:친구초대대상자, 11: 신청대기
							
							if(selectData != null)
							{
								selectData.strMessage_Blocked = tempData.strMessage_Blocked;
								
								selectData.strFriend_State = tempData.strFriend_State;
								selectData.strFriend_StateTime = tempData.strFriend_StateTime;
								
								// State 1 or 11 stamps the pause time with NgetNowTime(); any
								// other state resets the text form to "-1".
								if(tempData.iFriend_State == 1)//내가 친구를 보낸 상태
								{
									selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
								}else if(tempData.iFriend_State == 11)//신청대기
								{
									selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime();
								}else{
									selectData.strFriend_PauseTime = "-1";
								}								
								
								selectData.nInfinite_Level = tempData.nInfinite_Level;
								selectData.nInfinite_Score = tempData.nInfinite_Score;
								selectData.lAllRanking_Rank = tempData.lAllRanking_Rank;
								selectData.lAllRanking_Score = tempData.lAllRanking_Score;
							}
						}
						
						// bPushTab false opens the ranking popup on the friend list; true expects
						// ObjectPopupRanking to exist already and only switches it to the friend
						// tab.
						if(bPushTab == false)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupRanking(emListRankingType.FRIEND);
						}else{
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Show_TabFriend();
						}
						
						// Lowered only after the lists and UI are updated, so a caller yielding on
						// this coroutine sees the new data.
						isBreakSendFriendRankingToServer = false;
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);	
					}else{
						isBreakSendFriendRankingToServer = true;
						
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(
							Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed
							, delegate(Map_Define.emAlertPopupType mPopupType, int nResult) 
							{
								if(nResult ==1)
								{
									StartCoroutine(SendFriendRankingToServer(bPushTab));
								}
							}
						);
					}
				}));
		
		while(isBreakSendFriendRankingToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
	
	
	/// <summary>
	/// Fetches one player's ranking card with type 10018 for the given channel ID and opens the
	/// user info popup with it, using the same wait and retry pattern.
	/// </summary>
	public IEnumerator SendEachRankingToServer(string strId)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		isBreakSendEachRankingToServer = true;
		
		

		string postData = "type=10018"
			+ basePostData
			+ "&rankCid=" + strId;
		
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (
				SelecedUrlGameSever(),postData,
				delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) {
					if (result == emWWWResult.emWWWResult_OK)
					{
						CFileManger.mcd_FacebookUserInfo tempData = new CFileManger.mcd_FacebookUserInfo();
						// rankInfo is a single positional array with its own column order, unlike
						// the list rows: 0 rank, 1 DB number, 2 channel ID, 3 nickname, 4 max
						// stage, 5 score sum, 6 and 7 infinite level and score, 8 and 9 overall
						// rank and score, 10 league, 11 stars, 12 profile URL.
						tempData.iRank_No = jsonData["rankInfo"][0].AsInt;
						tempData.iDB_Num = jsonData["rankInfo"][1].AsInt;
						tempData.strChannel_ID = jsonData["rankInfo"][2];
						tempData.strNick_Name = jsonData["rankInfo"][3];
						tempData.iStage_MaxNum = jsonData["rankInfo"][4].AsInt;
						tempData.iStage_SumScore = jsonData["rankInfo"][5].AsInt;
						
						
						tempData.nInfinite_Level = jsonData["rankInfo"][6].AsInt;
						tempData.nInfinite_Score = jsonData["rankInfo"][7].AsInt;
						// As in the friend list, long.Parse throws here if the overall rank or
						// score text is not a whole number.
						tempData.lAllRanking_Rank = long.Parse(jsonData["rankInfo"][8]);
						tempData.lAllRanking_Score = long.Parse(jsonData["rankInfo"][9]);
						tempData.nUser_League = jsonData["rankInfo"][10].AsInt;
						tempData.iStage_Star = jsonData["rankInfo"][11].AsInt;
						tempData.strProfile_URL = jsonData["rankInfo"][12];
						
						// The record is not stored in any CFileManger list; it exists only as the
						// popup's argument.
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUserInfo(tempData , true);
						
						isBreakSendEachRankingToServer = false;
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);	
					}else{
						isBreakSendEachRankingToServer = true;
						
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(
							Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed
							, delegate(Map_Define.emAlertPopupType mPopupType, int nResult) 
							{
								if(nResult ==1)
								{
									StartCoroutine(SendEachRankingToServer(strId));
								}
							}
						);
					}
				}));
		
		while(isBreakSendEachRankingToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
	
	

	/// <summary>
	/// Requests the game ranking with type 10019. StartScroll of 0 or less loads a fresh page and
	/// clears the list; a positive StartScroll pages from that rank, upward when bUp is true and
	/// downward otherwise, and the rows are merged into ListFacebookGameRankingInfo. The same reply
	/// also refreshes grade data, grade rewards and heart-send counts.
	/// </summary>
	public IEnumerator SendRankingToServer(bool bPushTab, bool bShowMe,int StartScroll,bool bUp = false)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		isBreakSendRankingToServer = true;
		string StrIDs = GetKakaoFriendCID();
		string StrRankType = "0";
		if(bShowMe == true)
		{
			StrRankType = "1";
		}
		
		// Worked cases: StartScroll 120 with bUp false sends startRank=120 and listType=1, with
		// bUp true listType=0; StartScroll 0 sends startRank=-1 and listType=-1.
		string StrStartRank = "-1";
		string StrListType = "-1";
		if(StartScroll > 0)
		{
			StrStartRank = "" +StartScroll;
			if(bUp ==true)
			{
				StrListType = "0";
			}else{
				StrListType = "1";
			}		
		}else{
			// A fresh load resets both end-of-list flags so paging can start again in either
			// direction; the reply may set them back.
			SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingUp = false;
			SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingDown = false;
		}
		
		string postData = "type=10019"
			+ basePostData
			+ "&friendCid=" + StrIDs
			+ "&rankType=" + StrRankType
			+ "&startRank=" + StrStartRank
			+ "&listType=" + StrListType;
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (
				SelecedUrlGameSever(),postData,
				delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) {
					if (result == emWWWResult.emWWWResult_OK)
					{
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iMap_Max = jsonData["mapMax"].AsInt;
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iAccrue_Score = jsonData["accrueScore"].AsInt;
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No = jsonData["gameChangeRank"].AsInt;
						SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No = jsonData["gameCurrentRank"].AsInt;
						
						int nDataCnt = 0;
						
						// When gradeChange is absent or empty, m_nMyGradeChange becomes 0.
						if(!string.IsNullOrEmpty(jsonData["gradeChange"]))
						{
							nDataCnt =  jsonData["gradeChange"].AsInt;				
						}
						
						SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeChange = nDataCnt;
						SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID = jsonData["gradeId"].AsInt;
						int offset = 0;
						// Three merge modes follow, chosen by the same StartScroll and bUp values
						// that built the request, so the reply is merged the way it was asked for.
						if(StartScroll > 0)
						{
							if(bUp ==true)
							{
								SimpleJSON.JSONArray arrDataList = jsonData["gameRank"].AsArray;
								// A page shorter than 50 rows means nothing lies further up, so
								// upward paging is marked finished; 50 is the full page size all
								// three branches assume.
								if(arrDataList.Count < 50)
								{
									SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingUp = true;
								}						
								offset=0;
								// Rows are walked from last to first and each is inserted at index
								// 0, so the block keeps server order ahead of the old rows: rows
								// ranked 11, 12, 13 insert 13, then 12, then 11, leaving 11, 12,
								// 13 followed by the previous list.
								for (int i = arrDataList.Count-1; i >= 0; i--)
								{
									offset=0;
									CFileManger.mcd_FacebookUserInfo tempData = new CFileManger.mcd_FacebookUserInfo();
									// Game rank rows use a shorter layout than friend rows: 0
									// rank, 1 DB number, 2 channel ID, 3 nickname, 4 profile URL,
									// 5 max stage, 6 score sum, 7 league, 8 friend state, 9 state
									// time, 10 stars. All three branches read this layout, so a
									// column change must be made in each.
									tempData.iRank_No = arrDataList[i].AsArray[offset++].AsInt;
									tempData.iDB_Num = arrDataList[i].AsArray[offset++].AsInt;
									tempData.strChannel_ID = arrDataList[i].AsArray[offset++];
									tempData.strNick_Name = arrDataList[i].AsArray[offset++];
									tempData.strProfile_URL = arrDataList[i].AsArray[offset++];
									tempData.iStage_MaxNum = arrDataList[i].AsArray[offset++].AsInt;
									tempData.iStage_SumScore = arrDataList[i].AsArray[offset++].AsInt;
									tempData.nUser_League = arrDataList[i].AsArray[offset++].AsInt;
									tempData.strFriend_State = arrDataList[i].AsArray[offset++];
									tempData.strFriend_StateTime = arrDataList[i].AsArray[offset++];
									tempData.strFriend_PauseTime = "-1";
									tempData.iStage_Star = arrDataList[i].AsArray[offset++].AsInt;


									
									SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Insert(0, tempData);
									
									CFileManger.mcd_FacebookUserInfo selectData = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo Tempdata) 
										{ 
											return Tempdata.strChannel_ID.Equals(tempData.strChannel_ID);;
										});
									//친구정보.State.	0:초대대상자, 1:친구, 10:친구초대대상자, 11: 신청대기
									if(selectData != null)
									{
										// Only friend state, state time and pause time are copied
										// to the played-friend entry here; the friend ranking path
										// copies more fields.
										selectData.strFriend_State = tempData.strFriend_State;
										selectData.strFriend_StateTime = tempData.strFriend_StateTime;
										
										if(tempData.iFriend_State == 1)//내가 친구를 보낸 상태
										{
											selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
										}else if(tempData.iFriend_State == 11)//신청대기
										{
											selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
										}else{
											selectData.strFriend_PauseTime = "-1";
										}
									}
								}
							}else{
								SimpleJSON.JSONArray arrDataList = jsonData["gameRank"].AsArray;
								// Downward paging appends in server order and marks only the lower
								// end finished when the page runs short.
								if(arrDataList.Count < 50)
								{
									SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingDown = true;
								}
								offset=0;
								for (int i = 0; i < arrDataList.Count; i++)
								{
									offset=0;
									CFileManger.mcd_FacebookUserInfo tempData = new CFileManger.mcd_FacebookUserInfo();
									tempData.iRank_No = arrDataList[i].AsArray[offset++].AsInt;
									tempData.iDB_Num = arrDataList[i].AsArray[offset++].AsInt;
									tempData.strChannel_ID = arrDataList[i].AsArray[offset++];
									tempData.strNick_Name = arrDataList[i].AsArray[offset++];
									tempData.strProfile_URL = arrDataList[i].AsArray[offset++];
									tempData.iStage_MaxNum = arrDataList[i].AsArray[offset++].AsInt;
									tempData.iStage_SumScore = arrDataList[i].AsArray[offset++].AsInt;
									tempData.nUser_League = arrDataList[i].AsArray[offset++].AsInt;
									tempData.strFriend_State = arrDataList[i].AsArray[offset++];
									tempData.strFriend_StateTime = arrDataList[i].AsArray[offset++];
									tempData.strFriend_PauseTime = "-1";
									tempData.iStage_Star = arrDataList[i].AsArray[offset++].AsInt;

									SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Add(tempData);
									
									CFileManger.mcd_FacebookUserInfo selectData = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo Tempdata) 
										{ 
											return Tempdata.strChannel_ID.Equals(tempData.strChannel_ID);;
										});
										
									//친구정보.State.	0:초대대상자, 1:친구, 10:친구초대대상자, 11: 신청대기
									if(selectData != null)
									{
										selectData.strFriend_State = tempData.strFriend_State;
										selectData.strFriend_StateTime = tempData.strFriend_StateTime;
										
										if(tempData.iFriend_State == 1)//내가 친구를 보낸 상태
										{
											selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
										}else if(tempData.iFriend_State == 11)//신청대기
										{
											selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
										}else{
											selectData.strFriend_PauseTime = "-1";
										}
									}
								}
							}
						}else{
							// On a fresh load the old list is dropped first, and a short page
							// means the whole ranking fits, so both ends are marked finished.
							SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Clear();
							
							SimpleJSON.JSONArray arrDataList = jsonData["gameRank"].AsArray;
							if(arrDataList.Count < 50)
							{
								SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingUp = true;
								SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingDown = true;
							}
							offset=0;
							for (int i = 0; i < arrDataList.Count; i++)
							{
								offset=0;
								CFileManger.mcd_FacebookUserInfo tempData = new CFileManger.mcd_FacebookUserInfo();
								tempData.iRank_No = arrDataList[i].AsArray[offset++].AsInt;
								tempData.iDB_Num = arrDataList[i].AsArray[offset++].AsInt;
								tempData.strChannel_ID = arrDataList[i].AsArray[offset++];
								tempData.strNick_Name = arrDataList[i].AsArray[offset++];
								tempData.strProfile_URL = arrDataList[i].AsArray[offset++];
								tempData.iStage_MaxNum = arrDataList[i].AsArray[offset++].AsInt;
								tempData.iStage_SumScore = arrDataList[i].AsArray[offset++].AsInt;
								tempData.nUser_League = arrDataList[i].AsArray[offset++].AsInt;
								tempData.strFriend_State = arrDataList[i].AsArray[offset++];
								tempData.strFriend_StateTime = arrDataList[i].AsArray[offset++];
								tempData.strFriend_PauseTime = "-1";
								tempData.iStage_Star = arrDataList[i].AsArray[offset++].AsInt;

								SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Add(tempData);
								
								CFileManger.mcd_FacebookUserInfo selectData = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(delegate(CFileManger.mcd_FacebookUserInfo Tempdata) 
									{ 
										return Tempdata.strChannel_ID.Equals(tempData.strChannel_ID);;
									});
									
								//친구정보.State.	0:초대대상자, 1:친구, 10:친구초대대상자, 11: 신청대기
								if(selectData != null)
								{
									selectData.strFriend_State = tempData.strFriend_State;
									selectData.strFriend_StateTime = tempData.strFriend_StateTime;
									
									if(tempData.iFriend_State == 1)//내가 친구를 보낸 상태
									{
										selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
									}else if(tempData.iFriend_State == 11)//신청대기
									{
										selectData.nFriend_PauseTime = MyInfo.Instance.NgetNowTime ();
									}else{
										selectData.strFriend_PauseTime = "-1";
									}
								}
							}
						}
						// Grade rewards are rebuilt on every success, whatever the paging mode.
						SingletonNotCreate<CFileManger>.Instance.ListGradeInfo.Clear();
						SimpleJSON.JSONArray arrDataList1 = jsonData["gradeUpReward"].AsArray;
						offset=0;
						for (int i = 0; i < arrDataList1.Count; i++)
						{
							offset=0;
							CFileManger.mcd_GradeInfo tempData = new CFileManger.mcd_GradeInfo();
							
							// Each grade row: 0 number, 1 start score, 2 end score, 3 name, 4
							// minimum score, 5 a nested array of reward entries.
							tempData.iGrade_Number = arrDataList1[i].AsArray[offset++].AsInt;
							tempData.iGrade_StartScore = arrDataList1[i].AsArray[offset++].AsInt;
							tempData.iGrade_EndScore = arrDataList1[i].AsArray[offset++].AsInt;
							tempData.strGrade_Name = arrDataList1[i].AsArray[offset++];
							tempData.iGrade_MinScore= arrDataList1[i].AsArray[offset++].AsInt;							
							
							// The nested array fills up to three reward slots by position, each
							// entry being code, item, count, type; entries past the third are
							// skipped, and fewer entries leave the remaining slots unset by this
							// code.
							SimpleJSON.JSONArray tempDataList2 = arrDataList1[i].AsArray[offset++].AsArray;
							int offset2 = 0;
							for (int j = 0; j < tempDataList2.Count; j++)
							{
								offset2=0;
								if(j == 0)
								{
									tempData.strGrade_ItemCode1 = tempDataList2[j].AsArray[offset2++];
									tempData.strGrade_Item1 = tempDataList2[j].AsArray[offset2++];
									tempData.iGrade_ItemCount1 = tempDataList2[j].AsArray[offset2++].AsInt;
									tempData.iGrade_ItemType1 = tempDataList2[j].AsArray[offset2++].AsInt;
								}else if(j == 1)
								{
									tempData.strGrade_ItemCode2 = tempDataList2[j].AsArray[offset2++];
									tempData.strGrade_Item2 = tempDataList2[j].AsArray[offset2++];
									tempData.iGrade_ItemCount2 = tempDataList2[j].AsArray[offset2++].AsInt;
									tempData.iGrade_ItemType2 = tempDataList2[j].AsArray[offset2++].AsInt;
								}else if(j == 2)
								{
									tempData.strGrade_ItemCode3 = tempDataList2[j].AsArray[offset2++];
									tempData.strGrade_Item3 = tempDataList2[j].AsArray[offset2++];
									tempData.iGrade_ItemCount3 = tempDataList2[j].AsArray[offset2++].AsInt;
									tempData.iGrade_ItemType3 = tempDataList2[j].AsArray[offset2++].AsInt;
								}								
							}
							SingletonNotCreate<CFileManger>.Instance.ListGradeInfo.Add(tempData);
						}


						SingletonNotCreate<CMainSceneManager>.Instance.m_nNowSendHeart = jsonData["heartSendPeople"].AsInt;
						SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxSendHeart = jsonData["heartTotalPeople"].AsInt;
						
						// Same choice as the friend path: open the popup on the game list, or
						// switch an already open popup to its game tab.
						if(bPushTab == false)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupRanking(emListRankingType.GAME);
						}else{
							SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Show_TabGame();
						}
						
						isBreakSendRankingToServer = false;
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);	
					}else{
						// The retry re-sends with the original bPushTab, bShowMe, StartScroll and
						// bUp, so a failed page request is repeated as the same page rather than
						// becoming a fresh load.
						isBreakSendRankingToServer = true;
						
						SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(
							Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed
							, delegate(Map_Define.emAlertPopupType mPopupType, int nResult) 
							{
								if(nResult ==1)
								{
									StartCoroutine(SendRankingToServer(bPushTab,bShowMe,StartScroll,bUp));
								}
							}
						);
					}
				}));
					
		
		while(isBreakSendRankingToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Runs SendKakaoGameDataToServer and starts the given routine only after
	/// Callback_KakaoGameDataToServer reports result 1. The flag here has the reverse sense of the
	/// others: false means waiting, true means done.
	/// </summary>
	public IEnumerator SendKakaoMoneySyncToServer (IEnumerator routine)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		// Lowered before the sync so a true value left over from an earlier sync cannot release
		// the loop early.
		IsBreakMoneySyncToServer = false;

		yield return StartCoroutine (SendKakaoGameDataToServer(false,new CMethod.FunctionInt(Callback_KakaoGameDataToServer)));
		
		
		while(!IsBreakMoneySyncToServer)
		{
			yield return 0;
		}
		// The routine is started, not yielded on, so this coroutine ends without waiting for it.
		StartCoroutine (routine);
	}
	
	/// <summary>
	/// Result 1 releases the wait in SendKakaoMoneySyncToServer; result 0 shows a connect-fail
	/// popup and, if confirmed, re-sends with this same method as callback, so the cycle repeats
	/// until a 1 arrives. Other values change nothing, and the wait goes on.
	/// </summary>
	public void Callback_KakaoGameDataToServer(int result){
		Debug.Log ("Callback_KakaoGameDataToServer result = " + result);
		if(result ==1){
			IsBreakMoneySyncToServer = true;
		}else if(result == 0)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty
				 ,delegate(Map_Define.emMessagePopupType mPopupType, int nResult) 
				 {
					if(nResult ==1)
					{
						StartCoroutine (Singleton<CDataManager>.Instance.SendKakaoGameDataToServer (false,new CMethod.FunctionInt(Callback_KakaoGameDataToServer)));
					}
				 }
			);
		}
		
		
	}
	
	/// <summary>
	/// Fetches shop data with type 10020, appending SendUserDataSyc() so user data goes up in the
	/// same request, then applies the reply: a possible episode-open timer, user data through
	/// SetUserDataSyc, ruby and heart shop lists, and event goods. No loading indicator is shown
	/// for this request.
	/// </summary>
	public IEnumerator setKakaoShopInfoToServer()
	{
		isBreakKakaoShopInfoToServer = true;
		
		string postData = "type=10020"
			+ basePostData
			+ SendUserDataSyc();
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (
				SelecedUrlGameSever(),postData,
				delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) {
					
					// isOnline is set before the result is checked, so a failed reply also marks
					// the client online.
					MyInfo.Instance.isOnline = true;
					
					if (result == emWWWResult.emWWWResult_OK)
					{
						// The open-time check runs only while the line number of the map entry at
						// iStage_max-1 is below iMaxStage; iStage_max must be at least 1 and
						// within listStageMapInfo for that index.
						if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max-1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage) 
						{
							string strOpenTime = "";
							
							long lTempdata = 0;
							
							if(!string.IsNullOrEmpty(jsonData["openTime"]))
							{
								strOpenTime = jsonData["openTime"];
								
								// Only a positive openTime flags a new episode, clears lTicketTime
								// and starts the ticket timer from that value; zero or a negative
								// value does nothing, and non-numeric text makes long.Parse throw.
								lTempdata = long.Parse(strOpenTime);
								
								if(lTempdata > 0)
								{
									CEncPlayerPreData.SetEncString( MyGameInfo.Instance.keyEpisodeNew, "1");
									CFileManger.mcd_userInfo.lTicketTime = 0; 
									CTicketTimeManager.Instance.Start_CheckTime(lTempdata);
								}
							}				
						}
						// User data from the reply is applied before the shop lists are rebuilt.
						SetUserDataSyc(jsonData , true);
						int offset = 0;
						SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();
						SimpleJSON.JSONArray arrDataList = jsonData["shopRuby"].AsArray;

						for (int i = 0; i < arrDataList.Count; i++)
						{
							offset=0;
							
							CFileManger.mcd_ShopInfo tempData = new CFileManger.mcd_ShopInfo();
							
							// Ruby and heart shop rows share one layout: 0 product number, 1
							// count, 2 price as float, 3 type, 4 bonus, 5 total count.
							tempData.iProduct_no = arrDataList[i].AsArray[offset++].AsInt;
							tempData.iProduct_Count = arrDataList[i].AsArray[offset++].AsInt;
							tempData.fProduct_Price = (float)arrDataList[i].AsArray[offset++].AsFloat;
							tempData.iProduct_Type = arrDataList[i].AsArray[offset++].AsInt;
							tempData.iProduct_Bonus = arrDataList[i].AsArray[offset++].AsInt;
							// Total count is read as a float and truncated toward zero by the int
							// cast, so 12.9 becomes 12.
							tempData.iProduct_AllCount = (int)arrDataList[i].AsArray[offset++].AsFloat;
							
							SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(tempData);
						}
						
						SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();
						SimpleJSON.JSONArray arrDataList2 = jsonData["shopHeart"].AsArray;
						
						for (int i = 0; i < arrDataList2.Count; i++)
						{
							offset=0;
							
							CFileManger.mcd_ShopInfo tempData = new CFileManger.mcd_ShopInfo();
							
							tempData.iProduct_no = arrDataList2[i].AsArray[offset++].AsInt;
							tempData.iProduct_Count = arrDataList2[i].AsArray[offset++].AsInt;
							tempData.fProduct_Price = (float)arrDataList2[i].AsArray[offset++].AsFloat;
							tempData.iProduct_Type = arrDataList2[i].AsArray[offset++].AsInt;
							tempData.iProduct_Bonus = arrDataList2[i].AsArray[offset++].AsInt;
							tempData.iProduct_AllCount = (int)arrDataList2[i].AsArray[offset++].AsFloat;
							
							SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(tempData);


						}
						// Called after both shop lists are rebuilt and before the event list below
						// is read.
						SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile();
						
						//이벤트 아이템 데이터 갱신----------
						SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo.Clear();

						SimpleJSON.JSONArray arrDataList3 = jsonData["eventPrtList"].AsArray;
						offset=0;
						for (int i = 0; i < arrDataList3.Count; i++)
						{
							offset=0;
							CFileManger.mcd_KakaoEventGood tempData = new CFileManger.mcd_KakaoEventGood();

							// Event rows: 0 sequence, 1 event number, 2 main URL, 3 banner URL, 4
							// detail URL, 5 item number, 6 price as float.
							tempData.iEvent_Seq = arrDataList3[i].AsArray[offset++].AsInt;
							tempData.iEvent_No = arrDataList3[i].AsArray[offset++].AsInt;
							tempData.strMain_URL = arrDataList3[i].AsArray[offset++];
							tempData.strBanner_URL = arrDataList3[i].AsArray[offset++];
							tempData.strDetail_URL = arrDataList3[i].AsArray[offset++];
							tempData.iItem_No = arrDataList3[i].AsArray[offset++].AsInt;
							tempData.fItem_Price = (float)arrDataList3[i].AsArray[offset++].AsFloat;
							
							SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo.Add(tempData);
						}

						MyInfo.Instance.isOnline = true;
						
						isBreakKakaoShopInfoToServer = false;	
					}else{
						isBreakKakaoShopInfoToServer = true;
						
						// Failure here uses the connect-fail message popup instead of the
						// data-sync alert; confirming restarts the whole request,
						// SendUserDataSyc() data included.
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty
							,delegate(Map_Define.emMessagePopupType mPopupType, int nResult) 
							{
								if(nResult ==1)
								{
									StartCoroutine(setKakaoShopInfoToServer());
								}
							}
						);
					}
				}));
		
		// As with the other requests, only the success branch above lowers this flag and ends the
		// wait.
		while(isBreakKakaoShopInfoToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
	
}
