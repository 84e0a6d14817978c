/*
 * Sends two requests to the game server as Unity coroutines: a heart or ticket send to one friend,
 * and a reward claim. Each builds a form-encoded body from basePostData plus its own fields, POSTs
 * it through CWWWManager and handles the reply in a callback. On success the heart path rebuilds
 * the played-friend list from the server's rows, carrying cached photos and request keys across.
 * It then patches the targeted friend in the ranking lists, refreshes the ranking popup, shows a
 * toast and logs the send. Both methods set a busy flag, let the callback clear it, and poll until
 * it is cleared, so a caller yielding on them resumes only then.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager> 
{
	public delegate void FuncCallBack(emWWWResult emResult) ;

	public IEnumerator SendHeartMessageToServer (CFileManger.mcd_FacebookUserInfo Userdata, emItemCode emRequest)
	{
		// Raised before any work; the wait loop at the end exits only after a success callback
		// lowers it.
		isBreakSendHeartMessageToSever = true;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		if (CFileManger.mcd_userInfo == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			yield break;
		}
		
		int nIndex = (int)emRequest;

		int	nMaxStage = CFileManger.mcd_userInfo.iStage_max;
		// Requires iStage_max of at least 1, since it indexes listStageMapInfo at iStage_max - 1.
		// Example: iStage_max 12 reads entry 11, and if that entry's iEpisode_Number is 2, groupNo
		// is sent as 3.
		int	nEpisodeNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[(nMaxStage - 1)].iEpisode_Number + 1;
		
		string StrIDs = GetKakaoFriendCID();
		string postData = 
			"type=10042" +
				basePostData +
				"&friendCid=" + StrIDs +
				"&targetCid=" + Userdata.strChannel_ID +
				"&itemNo=" + nIndex +
				"&groupNo=" + nEpisodeNum +
				"&friendStatus=0";

		// Yielding on the POST coroutine waits for the request to finish; the reply is handled
		// entirely inside this callback.
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever( ) , postData , delegate (JSONNode jsonData , emWWWResult result)
		                                                                  {
			if(result == emWWWResult.emWWWResult_OK)
			{
				// Keeps the indicator up through the list rebuild; it is hidden again just before
				// the flag is cleared.
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
				
				bool comUIIndicator = false;
				
				// if ranking display game friend rankling
				if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null)
				{
					// comUIIndicator is true only when the ranking popup is open on the GAME tab;
					// that mode skips the selectedUser lookup, patches ListFacebookGameRankingInfo
					// directly and allows the push message.
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().RankingType == emListRankingType.GAME)
					{
						comUIIndicator = true;
					}
				}
				
				CFileManger.mcd_FacebookUserInfo selectedUser = null;
				
				//이전에 저장됀 데이터 가 존재 할시.
				if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
				{
					// Both caches are refilled from the old list before it is cleared, so textures
					// and request keys can be restored onto the rebuilt entries. If the old list
					// is empty they keep their previous contents.
					Singleton<MyInfo>.Instance.Friendphoto.Clear();
					Singleton<MyInfo>.Instance.FriendRequest.Clear();
					for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; i++)
					{
						Singleton<MyInfo>.Instance.Friendphoto.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strDB_Num,
						                                           SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].TextureFriend);
						// For a ticket request the target friend's key is forced to "1"; every
						// other friend keeps their current strPossible_RequestKey.
						if(emRequest == emItemCode.Request_Ticket)
						{
							if(Userdata.strChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
							{
								Singleton<MyInfo>.Instance.FriendRequest.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID,"1");
							}else{
								Singleton<MyInfo>.Instance.FriendRequest.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID,
								                                             SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strPossible_RequestKey);
							}
						}else{
							Singleton<MyInfo>.Instance.FriendRequest.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID,
							                                             SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strPossible_RequestKey);
						}
					}
				}
				
				if (comUIIndicator == false)
				{
					if(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count > 0)
					{
						// There is no break, so if several entries share the channel ID the last
						// match becomes selectedUser.
						for(int i=0;i<SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count;i++)
						{
							if(Userdata.strChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[i].strChannel_ID))
							{
								selectedUser = SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[i];
							}
						}
					}
				}
				
				// destroy preData
				SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
				
				// Each element of "friend" is a positional array of 17 values; the fields below
				// must be read in exactly this order, since nNum only counts up from 0 for each
				// row.
				JSONArray data = jsonData[ "friend" ].AsArray;
				
				int nNum = 0;
				
				for(int i = 0 ; i < data.Count ; i++ )
				{
					nNum = 0;
					
					CFileManger.mcd_FacebookUserInfo mcdWork = new CFileManger.mcd_FacebookUserInfo();
					mcdWork.strDB_Num 							= (string) data[ i ].AsArray[nNum++];
					mcdWork.strUser_Key 						= (string) data[ i ].AsArray[nNum++];
					mcdWork.strPlayer_ID 						= mcdWork.strUser_Key;
					mcdWork.strChannel_ID 						= (string) data[ i ].AsArray[nNum++];
					mcdWork.strNick_Name 						= (string) data[ i ].AsArray[nNum++];
					mcdWork.strProfile_URL 						= (string) data[ i ].AsArray[nNum++];
					mcdWork.strMessage_Blocked					= (string) data[ i ].AsArray[nNum++];
					mcdWork.iStage_MaxNum						= data[ i ].AsArray[nNum++].AsInt;
					mcdWork.iStage_SumScore						= data[ i ].AsArray[nNum++].AsInt;
					mcdWork.iMaxStageScore						= data[ i ].AsArray[nNum++].AsInt;
					mcdWork.iStage_Star							= data[ i ].AsArray[nNum++].AsInt;
					
					mcdWork.iFriend_State						= data[ i ].AsArray[nNum++].AsInt;
					mcdWork.strFriend_StateTime					= (string)data[ i ].AsArray[nNum++];
					
					mcdWork.nInfinite_Level						= data[ i ].AsArray[nNum++].AsInt;
					mcdWork.nInfinite_Score						= data[ i ].AsArray[nNum++].AsInt;

					// long.Parse throws a FormatException if the server sends a non-numeric string
					// here, which aborts the rest of this callback.
					mcdWork.lAllRanking_Rank					= long.Parse((string) data[ i ].AsArray[nNum++]);
					mcdWork.lAllRanking_Score					= long.Parse((string) data[ i ].AsArray[nNum++]);
					
					mcdWork.nUser_League						= data[ i ].AsArray[nNum++].AsInt;


					// With the social popup open the pause time is set to "-1"; otherwise friend
					// states 1 and 11 are stamped with the current time and any other state is
					// left untouched.
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial != null)
					{
						mcdWork.strFriend_PauseTime	= "-1";

					}
					else
					{
						if (mcdWork.iFriend_State == 1)
						{
							mcdWork.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
							
						}
						else if (mcdWork.iFriend_State == 11)
						{
							mcdWork.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
						}
					}
					
					
					if (comUIIndicator == false)
					{
						// Only the server-changeable fields are copied onto selectedUser, so the
						// ranking entry is updated in place while its own texture and stage data
						// stay as they were.
						if (Userdata.strChannel_ID.Equals(mcdWork.strChannel_ID))
						{
							if(selectedUser != null)
							{
								selectedUser.strMessage_Blocked					= mcdWork.strMessage_Blocked;
								selectedUser.iFriend_State						= mcdWork.iFriend_State;
								selectedUser.strFriend_StateTime				= mcdWork.strFriend_StateTime;
								
								selectedUser.nInfinite_Level					= mcdWork.nInfinite_Level;
								selectedUser.nInfinite_Score					= mcdWork.nInfinite_Score;

								selectedUser.lAllRanking_Rank					= mcdWork.lAllRanking_Rank;		
								selectedUser.lAllRanking_Score					= mcdWork.lAllRanking_Score;	

								// Unlike the new entry above, this branch checks the ranking popup
								// rather than the social popup.
								if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null)
								{
									selectedUser.strFriend_PauseTime	= "-1";
								}
								else
								{
									if (mcdWork.iFriend_State == 1)
									{
										selectedUser.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
									}
									else if (mcdWork.iFriend_State == 11)
									{
										selectedUser.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
									}
								}
								
							}
						}
					}
					
					// Restores the photo cached under the same strDB_Num, so known friends do not
					// need their texture again.
					if(Singleton<MyInfo>.Instance.Friendphoto.Count > 0)
					{
						string key = mcdWork.strDB_Num;
						Texture2D values = null;
						if(Singleton<MyInfo>.Instance.Friendphoto.TryGetValue(key,out values))
						{
							mcdWork.TextureFriend = values;
						}
					}
					
					// A friend missing from the cache gets "0". When the cache is empty the key is
					// not assigned at all and keeps the new object's default.
					if(Singleton<MyInfo>.Instance.FriendRequest.Count > 0)
					{
						string key = mcdWork.strChannel_ID;
						string values = "0";
						if(Singleton<MyInfo>.Instance.FriendRequest.TryGetValue(key,out values))
						{
							mcdWork.strPossible_RequestKey = values;
						}else{
							mcdWork.strPossible_RequestKey = "0";
						}
					}
					
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(mcdWork);
				}
				
				if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
				{
					// Sorts by highest stage, descending; stages 30, 12 and 45 end up in the order
					// 45, 30, 12. Equal stages may come out in any order.
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort(delegate(CFileManger.mcd_FacebookUserInfo p1,CFileManger.mcd_FacebookUserInfo p2) { return p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum); } );
				}
				
				if(comUIIndicator)
				{
					// In GAME-ranking mode the target's entry is set locally to state 1 with a
					// fixed state time rather than being taken from the server rows.
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo != null)
					{
						for(int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count; i++)
						{
							if(SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo[i].strChannel_ID.Equals(Userdata.strChannel_ID))
							{
								SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo[i].iFriend_State = 1;
								SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo[i].fFriend_StateTime = 86400f;
							}
						}
					}
				}
				// if ranking display game friend rankling
				if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null)
				{
					// Runs after both lists are updated so the popup redraws from the new data.
					SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Reset_Friend();
				}
				
				if(emRequest == emItemCode.Goods_Heart)
				{
					// The same heart request shows one of two toasts depending on m_bSendWakeup.
					if(SingletonNotCreate<CLoginGlobal>.Instance.m_bSendWakeup)
					{
						string popup_Str = CLocalizeManager.GetLocalizeText("ID_Toast_SendWakeup");
						if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(popup_Str);
					}
					else
					{
						string popup_Str = CLocalizeManager.GetLocalizeText("ID_Toast_SendHeart");
						if (SingletonNotCreate<CGameUITopManager>.Instance != null)
							SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(popup_Str);
					}

					
				}
				
				if(emRequest == emItemCode.Goods_Heart)
				{
					// Loads the saved log first so the new record is appended to what is on disk
					// rather than overwriting it.
					SingletonNotCreate<CLogFileManager>.Instance.LoadHeartSendInfoFile();
					
					CLogFileManager.mcd_HeartSendInfo mcdHeartSendInfo = new CLogFileManager.mcd_HeartSendInfo();
					
					mcdHeartSendInfo.strNow_Time								= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					mcdHeartSendInfo.strLanguage_Code							= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					mcdHeartSendInfo.iLogin_OS									= Singleton<MyInfo>.Instance.myOS;
					mcdHeartSendInfo.strReceiveUserID							= Userdata.strChannel_ID;
					mcdHeartSendInfo.iCharacterIdx								= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
					
					SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Add(mcdHeartSendInfo);
					SingletonNotCreate<CLogFileManager>.Instance.SaveHeartSendInfoFile();
					
					// log send
					
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartSendAllInfo());
					}
					
					// message send
					
					if (comUIIndicator == true)
					{
						if (Userdata != null)
						{
							if (Userdata.strMessage_Blocked.Equals("0"))
							{
								if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo != null)
								{
									string strMsg = string.Format(CLocalizeManager.GetLocalizeText("ID_Push_SendHeart"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);

									SingletonNotCreate<CLoginGlobal>.Instance.Send_FenretoPush( strMsg, Userdata.strPlayer_ID );

								}
							}
						}
					}
				}

				// The server's send counters replace the local ones on every successful reply.
				SingletonNotCreate<CMainSceneManager>.Instance.m_nNowSendHeart = jsonData[ "heartSendPeople" ].AsInt;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxSendHeart = jsonData[ "heartTotalPeople" ].AsInt;
				
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				
				Singleton<MyInfo>.Instance.isOnline = true;
				// Clearing the flag releases the wait loop below and, after a retry, any earlier
				// run still waiting on it.
				isBreakSendHeartMessageToSever = false;
			}
			else
			{
				// The flag stays raised on failure, so the coroutine keeps waiting while the
				// connection-fail popup is shown.
				isBreakSendHeartMessageToSever = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage
					(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty,
					                                       delegate( Map_Define.emMessagePopupType mPopupType, int nResult ) 
					                                       {
						// Choosing result 1 starts a fresh run with the same arguments; its
						// success clears the shared flag and ends this run's wait as well.
						if(nResult == 1)
						{
							StartCoroutine( SendHeartMessageToServer(Userdata , emRequest));
						}
					});
				
			}
		} ));
		// Holds the coroutine after POST returns until the flag drops, so callers resume only once
		// a send has succeeded.
		while (isBreakSendHeartMessageToSever)
		{
			yield return 0;
		}
		
		yield return 0;
	}
	
	
	public IEnumerator SendRewardRequestToServer (NMFacebookProfile kakaoProfile, emRewardType mType)
	{
		// Uses its own busy flag, so it does not interfere with a heart send in progress.
		isBreakSendRewardRequestToServer = true;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		// Without a loaded user record nothing is sent, and the indicator is dropped before
		// exiting.
		if (CFileManger.mcd_userInfo == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			yield break;
		}
		
		// "-1" is sent as friendCid when no profile is given.
		string strFriendId = "-1";
		if (kakaoProfile != null)
			strFriendId = kakaoProfile.FacebookID;
		
		string postData = 
			"type=10043" +
				basePostData +
				"&rewardType=" + (int)mType +
				"&friendCid=" + strFriendId;
		
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever( ) , postData , delegate (JSONNode jsonData , emWWWResult result)
		                                                                  {
			// The reply body is not read; only the result code matters here.
			if(result == emWWWResult.emWWWResult_OK)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakSendRewardRequestToServer = false;
				
			}
			else
			{
				// A failed request is handled the same as a success: the user stays marked online,
				// the flag clears and no retry or popup is offered.
				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakSendRewardRequestToServer = false;
				
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
		} ));
		// Because both callback branches clear the flag, this loop ends as soon as the POST
		// callback has run.
		while (isBreakSendRewardRequestToServer)
		{
			yield return 0;
		}
		
		yield return 0;
	}
}
