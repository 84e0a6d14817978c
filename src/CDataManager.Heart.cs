/*
 * Sends a heart, or a heart request, to the game server, then rebuilds the cached friend list from
 * the reply. It keeps each friend's loaded photo and sorts the friends by highest stage reached.
 * It appends one local log record per receiving id and can upload those logs. On a failed post it
 * marks the player offline, sets isBreakSendHeartToSever and shows a connection-fail popup whose
 * confirm button reruns the coroutine. That shared flag keeps the first coroutine waiting until a
 * later successful run clears it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using static KaKaoMessage;
using SimpleJSON;
using System.Security.Cryptography;


public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// nRequest picks between a request (true) and a send (false). UserFacebookId goes out as the
	/// target and is later split on commas to count recipients.
	/// </summary>
	public IEnumerator SendHeartToSever(string fbid, string UserFacebookId, bool nRequest)
	{
		// The indicator is shown before the user-info check, so the early exit below has to hide
		// it again.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

		// With no logged-in user info there is nothing to authenticate with, so the coroutine ends
		// without posting.
		if (CFileManger.mcd_userInfo == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			yield break;
		}

		// The request code sent in the "request" field is 513 for a heart request and 503 for a
		// heart send.
		int nIndex = nRequest ? 513 : 503;
		string StrIDs = GetFriendUID();
		// Form-style body: auth is the decrypted stored user hash key, fid is the friend-uid
		// string from GetFriendUID, and fbid and target are passed through unchanged.
		string postData = "type=41&uid=" + CFileManger.mcd_userInfo.strUser_no + "&auth=" + (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null)) + "&target=" + UserFacebookId + "&fid=" + StrIDs + "&fbid=" + fbid + "&request=" + nIndex + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS;

		// The lambda runs when the POST finishes and receives the parsed JSON reply and a result
		// code; this coroutine waits for the POST to complete.
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) => {

			if(result == emWWWResult.emWWWResult_OK)
			{
				if (nRequest)
				{
					// Before the list is cleared, each current friend's texture is copied into
					// Friendphoto under its strDB_Num so it can be reattached after the rebuild.
					// If the list is already empty, Friendphoto keeps its earlier contents.
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
					{
						Singleton<MyInfo>.Instance.Friendphoto.Clear();
						
						for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; i++)
						{
							Singleton<MyInfo>.Instance.Friendphoto.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strDB_Num,SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].TextureFriend);
						}
					}
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
					
					// Each "friend" entry is a positional array of 14 values whose order must
					// match the server's field order exactly.
					JSONArray tmp_JSNode = jsonData["friend"].AsArray;
					
					int nTmpIndex = 0;
					for (int i = 0; i < tmp_JSNode.Count; i++)
					{
						// The index restarts at 0 for every friend so each entry is read from its
						// first field.
						nTmpIndex = 0;
						
						CFileManger.mcd_FacebookUserInfo mcdFacebookUserInfo = new CFileManger.mcd_FacebookUserInfo();
						
						mcdFacebookUserInfo.strDB_Num = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.strUser_Key = tmp_JSNode[i].AsArray[nTmpIndex++];	
						mcdFacebookUserInfo.strNick_Name = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.strProfile_URL = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.iStage_MaxNum = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iStage_SumScore = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iMaxStageScore = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iStage_Star = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Gold = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Silver = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Bronze = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.strFBUser_Key = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.iPossible_Heart = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iPossible_RequestHeart = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						
						// The photo cached under the same strDB_Num is reattached, so a friend
						// whose texture was already loaded keeps it across the refresh.
						if (Singleton<MyInfo>.Instance.Friendphoto.Count > 0)
						{
							Singleton<MyInfo>.Instance.Friendphoto.TryGetValue(mcdFacebookUserInfo.strDB_Num, out mcdFacebookUserInfo.TextureFriend);
						}
						
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(mcdFacebookUserInfo);
					}
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
					{
						// Sorts in descending order of iStage_MaxNum because p2 is compared to p1;
						// max stages 12, 30, 7 end up ordered 30, 12, 7.
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort(
							delegate(CFileManger.mcd_FacebookUserInfo p1, CFileManger.mcd_FacebookUserInfo p2)
							{
								return p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum);
							}
							);
					}
					// The existing request log is loaded first so the new records are appended to
					// it instead of replacing it.
					SingletonNotCreate<CLogFileManager>.Instance.LoadHeartRequestInfoFile();
					string tmpTime = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					// The fbid node is turned back into text and only re-parsed as an array when
					// that text is longer than three characters; shorter text adds no records.
					string tmpFBID = jsonData["fbid"].ToString();
					if(tmpFBID.Length > 3)
					{
						JSONArray JSONATmpFBID = JSONNode.Parse(tmpFBID).AsArray;
						
						for (int i = 0; i < JSONATmpFBID.Count; i++)
						{
							CLogFileManager.mcd_HeartRequestInfo mcdHeartRequestInfo = new CLogFileManager.mcd_HeartRequestInfo();
							// Every record in this batch shares one timestamp taken before the
							// loop.
							mcdHeartRequestInfo.strNow_Time = tmpTime;
							mcdHeartRequestInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
							mcdHeartRequestInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
							mcdHeartRequestInfo.strReceiveUserID = (string)JSONATmpFBID[i];
							mcdHeartRequestInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
							SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Add(mcdHeartRequestInfo);
							// The file is saved after each record is added, so records already
							// added stay on disk even if a later iteration fails.
							SingletonNotCreate<CLogFileManager>.Instance.SaveHeartRequestInfoFile();
						}
					}
					
					// Log upload happens only when m_bSendLog is set; the local file is written
					// either way.
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartRequestAllInfo());
					}
				}
				else
				{
					// The send branch rebuilds the friend list the same way as the request branch
					// above, so a change to the field order must be made in both places.
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
					{
						Singleton<MyInfo>.Instance.Friendphoto.Clear();
						
						for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; i++)
						{
							Singleton<MyInfo>.Instance.Friendphoto.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strDB_Num,SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].TextureFriend);
						}
					}
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
					
					JSONArray tmp_JSNode = jsonData["friend"].AsArray;
					
					int nTmpIndex = 0;
					for (int i = 0; i < tmp_JSNode.Count; i++)
					{
						nTmpIndex = 0;
						
						CFileManger.mcd_FacebookUserInfo mcdFacebookUserInfo = new CFileManger.mcd_FacebookUserInfo();
						
						mcdFacebookUserInfo.strDB_Num = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.strUser_Key = tmp_JSNode[i].AsArray[nTmpIndex++];	
						mcdFacebookUserInfo.strNick_Name = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.strProfile_URL = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.iStage_MaxNum = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iStage_SumScore = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iMaxStageScore = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iStage_Star = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Gold = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Silver = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iUser_Bronze = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.strFBUser_Key = tmp_JSNode[i].AsArray[nTmpIndex++];
						mcdFacebookUserInfo.iPossible_Heart = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						mcdFacebookUserInfo.iPossible_RequestHeart = tmp_JSNode[i].AsArray[nTmpIndex++].AsInt;
						
						if (Singleton<MyInfo>.Instance.Friendphoto.Count > 0)
						{
							Singleton<MyInfo>.Instance.Friendphoto.TryGetValue(mcdFacebookUserInfo.strDB_Num, out mcdFacebookUserInfo.TextureFriend);
						}
						
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(mcdFacebookUserInfo);
					}
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
					{
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort(
							delegate(CFileManger.mcd_FacebookUserInfo p1, CFileManger.mcd_FacebookUserInfo p2)
							{
								return p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum);
							}
							);
					}
					// If the mailbox popup is open, its gift items are rebuilt from the refreshed
					// friend list.
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox != null)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_CreateItemGift();
					}

					// Send records go to a separate heart-send log, which is loaded before
					// appending for the same reason as the request log.
					SingletonNotCreate<CLogFileManager>.Instance.LoadHeartSendInfoFile();
					string tmpTime = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					string tmpFBID = jsonData["fbid"].ToString();
					
					if(tmpFBID.Length > 3)
					{
						JSONArray JSONATmpFBID = JSONNode.Parse(tmpFBID).AsArray;
						
						for (int i = 0; i < JSONATmpFBID.Count; i++)
						{
							CLogFileManager.mcd_HeartSendInfo mcdHeartSendInfo = new CLogFileManager.mcd_HeartSendInfo();
							mcdHeartSendInfo.strNow_Time = tmpTime;
							mcdHeartSendInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
							mcdHeartSendInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
							mcdHeartSendInfo.strReceiveUserID = (string)JSONATmpFBID[i];
							mcdHeartSendInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
							SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Add(mcdHeartSendInfo);
							SingletonNotCreate<CLogFileManager>.Instance.SaveHeartSendInfoFile();
						}
					}
					
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartSendAllInfo());
					}
					// send heart quest event

					string[] fids = UserFacebookId.Split(','); 
					// The quest count equals the number of comma-separated targets: "a,b,c" gives
					// 3, and an empty string still gives 1 because Split returns one element.
					int numberOfFids = fids.Length;
					Singleton<CGameCenterManager>.Instance.Set_QuestEvent(Singleton<CGameCenterManager>.Instance.EventSendHeart, numberOfFids);
				}

				// The server's heartSend total is passed to the achievement check on both
				// branches.
				int nSendHeartAch = jsonData["heartSend"].AsInt;
				Singleton<CGameCenterManager>.Instance.Check_AchSendHeart(nSendHeartAch);


				// Clearing the flag releases the wait loop of any earlier failed run of this
				// coroutine.
				isBreakSendHeartToSever = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FinishSendMessage);
				
				Singleton<MyInfo>.Instance.isOnline = true;	
				
			}
			else
			{
				// Failure path: the player is marked offline and the flag is set, so this
				// coroutine waits after the POST returns.
				Singleton<MyInfo>.Instance.isOnline = false;

				isBreakSendHeartToSever = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (Map_Define.emMessagePopupType mPopupType, int nResult) => {
					if (nResult == 1)
					{
						// Confirming the popup (nResult 1) starts a fresh run with the same
						// arguments; only that run's success clears the flag for this one.
						StartCoroutine(SendHeartToSever(fbid, UserFacebookId, nRequest));
					}
				});
			}
		}));

		while(isBreakSendHeartToSever) yield return 0;	
		// One more frame is yielded before the coroutine ends.
		yield return 0;
	}
}
