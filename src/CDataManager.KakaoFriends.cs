/*
 * Coroutines on the shared data manager sync the player's friend list with the game server, cache
 * friends' profile images on disk, and report invites. Each server call builds a form-style
 * postData string, yields on the CWWWManager POST coroutine, and handles the reply in a callback
 * that updates lists held by CFileManger and UI state in CMainSceneManager. The sync and invite
 * coroutines raise a busy flag before posting, then wait a frame at a time until the callback
 * lowers it. On failure the flag stays raised while a popup offers a retry, so a caller's wait
 * carries on across attempts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;

public partial class CDataManager : Singleton< CDataManager >
{
	/// <summary>
	/// Posts the friend channel IDs as request type 10004 and rebuilds ListFacebookPlayedFriendInfo
	/// from the reply; a caller yielding on it stays blocked until a success, or until a failure
	/// after first login hands off to offline login.
	/// </summary>
	public IEnumerator setKakaoFriendToGameServer()
	{
		// Raised before the post so the wait loop at the end holds until the callback decides the
		// outcome.
		_bBreakKakaoFriendToGameServer = true;
		SingletonNotCreate< CLoginWrapper >.Instance.IsBreak = true;

		string StrIDs = string.Empty;
		// The ID list is built only for a Facebook login; otherwise friendCid is sent empty.
		if(SingletonNotCreate< CLoginWrapper >.Instance.isFBLogin)
		{
			string strMyFID = "-1"; 
			strMyFID = SingletonNotCreate< CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
			if(SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count >0)
			{
				int iCount = 0;
				foreach(CFileManger.mcd_FacebookUserInfo FriendInfo in SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo)
				{
					// Your own ID is skipped here and appended at the end, so friends A and B plus
					// self S give "A,B,S".
					if(FriendInfo.strChannel_ID.Equals(strMyFID) == true )
						continue;

					// iCount counts appended IDs rather than iterations, so skipping your own
					// entry first does not produce a leading comma.
					if(iCount == 0)
					{
						StrIDs = FriendInfo.strChannel_ID;
					}
					else
					{
						StrIDs = StrIDs + "," + FriendInfo.strChannel_ID;
					}
					iCount++;
				}
			}
			// If your own ID is empty, only the friends are sent; if both are empty, friendCid is
			// empty.
			if(string.IsNullOrEmpty(strMyFID) != true)
			{
				if(string.IsNullOrEmpty(StrIDs) != true)
				{
					StrIDs = StrIDs + "," + strMyFID;
				}
				else
				{
					StrIDs = strMyFID;
				}
			}
		}

		string postData =
			"type=10004"
				+ "&uid=" + CFileManger.mcd_userInfo.strUser_no
				+ "&pid=" + CEncPlayerPreData.GetEncString( Singleton< MyGameInfo >.Instance.keyPlayerId, StatusManager.Instance.PlayerID )
				+ "&auth=" + CEncPlayerPreData.GetEncString( Singleton< MyGameInfo >.Instance.keyUserHashKey, null ) 
				+ "&ver=" + Singleton< MyGameInfo >.Instance.VER
				+ "&os=" + Singleton< MyInfo >.Instance.myOS
				+ "&friendCid="+ StrIDs;

		yield return StartCoroutine( Singleton< CWWWManager >.Instance.POST( SelecedUrlGameSever(), postData, (json, result) =>
		{
			if ( result == emWWWResult.emWWWResult_OK )
			{
				// Cleared before parsing, so the reply replaces the list instead of merging into
				// it.
				SingletonNotCreate< CFileManger >.Instance.ListFacebookPlayedFriendInfo.Clear();
				JSONArray jsonFriend = json["friend"].AsArray;
				int nIndex = 0;
				// Each friend is a positional array of 17 columns read in order through nIndex,
				// which is reset per row; reordering or inserting a read shifts every later field.
				for (int i = 0; i < jsonFriend.Count; i++){
					nIndex = 0;
					CFileManger.mcd_FacebookUserInfo FacebookInfo = new CFileManger.mcd_FacebookUserInfo();
					FacebookInfo.strDB_Num = jsonFriend[i].AsArray[nIndex++];
					FacebookInfo.strUser_Key = jsonFriend[i].AsArray[nIndex++];
					// The player ID is copied from the user key rather than read from its own
					// column.
					FacebookInfo.strPlayer_ID = FacebookInfo.strUser_Key;
					FacebookInfo.strChannel_ID = jsonFriend[i].AsArray[nIndex++];
					FacebookInfo.strNick_Name = jsonFriend[i].AsArray[nIndex++];
					FacebookInfo.strProfile_URL =  jsonFriend[i].AsArray[nIndex++];
					FacebookInfo.strMessage_Blocked = jsonFriend[i].AsArray[nIndex++];
					FacebookInfo.iStage_MaxNum = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.iStage_SumScore = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.iMaxStageScore = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.iStage_Star = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.iFriend_State = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.strFriend_StateTime = jsonFriend[i].AsArray[nIndex++];
					// Pause time and request key are not in the reply and get fixed defaults.
					FacebookInfo.strFriend_PauseTime = "-1";
					FacebookInfo.strPossible_RequestKey = "0";
					FacebookInfo.nInfinite_Level = jsonFriend[i].AsArray[nIndex++].AsInt;
					FacebookInfo.nInfinite_Score = jsonFriend[i].AsArray[nIndex++].AsInt;
					// long.Parse throws on non-numeric text, which would end the callback partway
					// through the list.
					FacebookInfo.lAllRanking_Rank = long.Parse(jsonFriend[i].AsArray[nIndex++]);
					FacebookInfo.lAllRanking_Score = long.Parse(jsonFriend[i].AsArray[nIndex++]);
					FacebookInfo.nUser_League = jsonFriend[i].AsArray[nIndex++].AsInt; 
					// States 1 and 11 both stamp the current time as the pause time; other states
					// leave nFriend_PauseTime untouched.
					if(FacebookInfo.iFriend_State == 1)
					{
						FacebookInfo.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
					}
					else if(FacebookInfo.iFriend_State == 11)
					{
						FacebookInfo.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
					}

					// When the reply includes your own entry, its profile URL is copied onto your
					// own info.
					if(SingletonNotCreate< CFileManger>.Instance.mcd_MyFacebookInfo != null)
					{
						if(FacebookInfo.strChannel_ID.Equals(SingletonNotCreate< CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID))
						{
							SingletonNotCreate< CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL = FacebookInfo.strProfile_URL;
						}
					}


					SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(FacebookInfo);
				}
				if (SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count >0)
				{
					// Sorted in descending order of iStage_MaxNum, so 12, 30 and 7 become 30, 12
					// and 7.
					SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort( (p1, p2) => p2.iStage_MaxNum.CompareTo( p1.iStage_MaxNum ) );
				}

				if (SingletonNotCreate< CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count >0)
				{
					// The flag is cleared before the push starts, so the first-login push is sent
					// only once.
					if(SingletonNotCreate< CMainSceneManager>.Instance.m_bFirstFacebookLogin == true)
					{
						SingletonNotCreate< CMainSceneManager>.Instance.m_bFirstFacebookLogin = false;

						StartCoroutine( SingletonNotCreate< CLoginWrapper >.Instance.corSend_FirstFacebookLoginPush(false) );
					}
				}
				else if (SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count >0)
				{
					// Only when no played friends came back but unplayed friends exist, each ID in
					// invitedList marks every unplayed friend with that channel ID as already
					// invited.
					JSONArray jsonFriend2 = json["invitedList"].AsArray;

					nIndex = 0;
					for (int i = 0; i < jsonFriend2.Count; i++){
						string strStore = jsonFriend2[i];
						for(int k = 0; k < SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count; k++)
						{
							if(strStore.Equals(SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[k].strChannel_ID))
							{
								SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[k].iPossible_RequestInvite = 1;
							}
						}
					}
				}

				// Success clears both break flags, which releases the wait loop below.
				Singleton< MyInfo >.Instance.isOnline = true;
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

				_bBreakKakaoFriendToGameServer = false;
			}
			else
			{
				Singleton< MyInfo >.Instance.isOnline = false;

				// After a completed first login, a failure ends the wait and falls back to offline
				// login, leaving IsBreak raised.
				if(SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == true)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					_bBreakKakaoFriendToGameServer = false;

					SingletonNotCreate< CLoginGlobal >.Instance.OffLineLogin();
				}
				else
				{
					// Before first login the flag stays raised; choosing result 1 starts a fresh
					// coroutine, while this one keeps waiting until some attempt clears the shared
					// flag.
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					_bBreakKakaoFriendToGameServer = true;

					SingletonNotCreate< CMainSceneManager >.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, (mPopupType, nResult) => 
					{
						if(nResult == 1)
						{
							StartCoroutine(setKakaoFriendToGameServer());		
						}
					});
				}

			}
		}) );
		// Yielding 0 waits one frame per pass.
		while(_bBreakKakaoFriendToGameServer)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Downloads each Kakao played friend's image one after another, then pops the head of
	/// listCheckLogin whether or not any download succeeded.
	/// </summary>
	public IEnumerator CorDownLoadFreindImage()
	{
		if(SingletonNotCreate< CFileManger>.Instance.ListKakaoPlayedFriendInfo.Count >0)
		{
			foreach(CFileManger.mcd_KakaoUserInfo FriendInfo in SingletonNotCreate< CFileManger>.Instance.ListKakaoPlayedFriendInfo)
			{
				yield return StartCoroutine(DownLoadUserImage(FriendInfo));
			}
		}

		if(SingletonNotCreate< CLoginWrapper >.Instance.listCheckLogin.Count > 0)
		{
			SingletonNotCreate< CLoginWrapper >.Instance.listCheckLogin.RemoveAt(0);
		}
	}

	/// <summary>
	/// The cache file is named from the channel ID plus the MD5 of the URL, such as "123_abc.jpg",
	/// so a changed URL gives a new file and older ones for that friend are removed after saving.
	/// </summary>
	private IEnumerator DownLoadUserImage(CFileManger.mcd_KakaoUserInfo data)
	{
		string strDir =  CPathManger.getBasePath() + "/";

		// A URL of "-1" or an empty URL means there is no image to fetch.
		if(data.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(data.strProfile_URL))
			yield break;

		string TempsavePath = data.strProfile_URL;
		string savePath = CPathManger.getBasePath() + "/" + data.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath)+ ".jpg";

		// A file already on disk skips the download, and TextureFriend is not set here.
		if(!File.Exists(savePath))
		{
			string urlPath = data.strProfile_URL;

			WWW www = new WWW (urlPath);
			// Frame time accumulates, and the download gives up after 8 seconds with no texture
			// and no file.
			float fCurrectTime = 0.0f;

			while (!www.isDone)
			{
				fCurrectTime = fCurrectTime + Time.deltaTime;
				if(fCurrectTime > 8.0f)
				{
					yield break;
				}

				yield return 0;
			}
			if(www.isDone)
			{
				if (www.error == null) 
				{
					// Unity's LoadImageIntoTexture resizes the texture to the downloaded image, so
					// 128x128 is only the starting size.
					Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
					www.LoadImageIntoTexture(img);

					// Images rejected by MyUtil.isErrorImage are neither assigned nor saved.
					if(MyUtil.isErrorImage(img) == false)
					{
						try
						{
							data.TextureFriend = img;
							// CreateNew throws if the file already exists; that lands in the catch
							// below after the texture has already been assigned.
							FileStream fs = new FileStream (savePath, FileMode.CreateNew);
							fs.Seek (0, SeekOrigin.Begin);
							// The raw downloaded bytes are written, not a re-encoded copy of the
							// texture.
							fs.Write (www.bytes, 0, www.bytes.Length);
							fs.Close ();

							string strSavedName = Path.GetFileName(savePath);
							DirectoryInfo di = new DirectoryInfo(strDir);
							FileInfo[] diArr = di.GetFiles();
							
							foreach (FileInfo fri in diArr)
							{
								// Deletes every other file in the base directory whose name begins
								// with this channel ID, keeping the one just written.
								if(fri.Name.StartsWith(data.strChannel_ID) && fri.Name != strSavedName)
								{
									File.Delete(strDir + fri.Name);
								}
							}
						}
						catch(System.Exception e)
						{
							// I/O errors are logged and not rethrown, so the coroutine ends
							// normally.
							Debug.LogError("Exception : " + e);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reports invites to the server, logs one invite record per pending unplayed friend, and
	/// refreshes the mail counts. A failure offers a retry. Note the early return when there is no
	/// user info: the break flag is lowered and the indicator is hidden.
	/// </summary>
	public IEnumerator SendKakaoInviteToServer(string strReceives)
	{
		isBreakSendKakaoInviteToServer = true;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);


		if(CFileManger.mcd_userInfo == null)
		{
			isBreakSendKakaoInviteToServer = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			yield break;
		}

		string strTarget = strReceives;

		// popupIdx is "1" when m_bLoginPopup is false and "0" otherwise.
		string strPopupIdx = "0";
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bLoginPopup)
			strPopupIdx = "1";

		
		string postData =
			"type=10006" + basePostData + "&inviteCid=" + strTarget + "&popupIdx=" + strPopupIdx;
		
		yield return StartCoroutine( Singleton< CWWWManager >.Instance.POST( SelecedUrlGameSever(), postData, (json, result) =>
		{
			if ( result == emWWWResult.emWWWResult_OK )
			{
				int FriendCount = 0;
				// FriendCount is -1 when there are no unplayed friends; otherwise it counts them.
				if(SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count > 0)
				{
					foreach(CFileManger.mcd_FacebookUserInfo FriendInfo in SingletonNotCreate< CFileManger>.Instance.ListFacebookUnPlayedFriendInfo)
					{
						for(int i = 0 ; i < SingletonNotCreate<CLoginGlobal>.Instance.m_ListUnPlayFacebook.Count; i++)
						{
							// Matches are made by nickname, not by channel ID, and the first match
							// ends the inner search.
							if(FriendInfo.strNick_Name.Equals(SingletonNotCreate<CLoginGlobal>.Instance.m_ListUnPlayFacebook[i].strNick_Name))
							{
								FriendInfo.iPossible_RequestInvite = 1;
								break;
							}
						}
						FriendCount ++;
					}
				}
				else
				{
					FriendCount = -1;
				}
		
				// The social popup is told to update only when unplayed friends exist and the
				// popup object is open.
				if(FriendCount != -1)
				{
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial != null)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupSocial.GetComponent<Popup_KaKaoSocial>().Set_DontInivteFriend();
					}
				}

				// Loading comes before the appends and saving after the loop, so all records from
				// this call are written in one save.
				SingletonNotCreate< CLogFileManager >.Instance.LoadInviteFriendInfoFile ();
				for(int i = 0 ; i < SingletonNotCreate<CLoginGlobal>.Instance.m_ListUnPlayFacebook.Count; i++)
				{
					CLogFileManager.mcd_InviteFriendInfo _mcd_InviteFriendInfo = new CLogFileManager.mcd_InviteFriendInfo();
					_mcd_InviteFriendInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					_mcd_InviteFriendInfo.strLanguage_Code = CEncPlayerPreData.GetEncString( Singleton< MyGameInfo >.Instance.keyLanguageCD, Singleton< MyGameInfo >.Instance.m_LanguageDefalut );
					_mcd_InviteFriendInfo.iLogin_OS = Singleton< MyInfo >.Instance.myOS;	
					_mcd_InviteFriendInfo.iCount = 1;
					_mcd_InviteFriendInfo.strUserID = SingletonNotCreate<CLoginGlobal>.Instance.m_ListUnPlayFacebook[i].strChannel_ID;
					SingletonNotCreate< CLogFileManager >.Instance.listInviteFriendInfo.Add (_mcd_InviteFriendInfo);

					// Random.Range with integers excludes the maximum, so each friend adds 1 or 2
					// stress; three friends add 3 to 6, saved after each step.
					SingletonNotCreate< CFileManger >.Instance.m_cDataAI.m_nUserStress = SingletonNotCreate< CFileManger >.Instance.m_cDataAI.m_nUserStress + UnityEngine.Random.Range(1,3);
					SingletonNotCreate< CFileManger >.Instance.SaveCDataAI();
				}
				SingletonNotCreate< CLogFileManager >.Instance.SaveInviteFriendInfoFile ();


				// One identical toast is shown per friend in m_ListUnPlayFacebook.
				for(int i = 0 ; i < SingletonNotCreate<CLoginGlobal>.Instance.m_ListUnPlayFacebook.Count; i++)
				{
					string strMessageText = CLocalizeManager.GetLocalizeText("ID_Toast_SendInvite");;

					if(SingletonNotCreate< CGameUITopManager >.Instance != null)
					{
						SingletonNotCreate< CGameUITopManager >.Instance.Show_ToastMessage(strMessageText);
					}
				}

				if(SingletonNotCreate< CMainSceneManager >.Instance.m_bSendLog == true	)
					StartCoroutine(SingletonNotCreate< CNewLogDataManager >.Instance.Log_SendInviteFriendAllInfo());

				// mailCount holds two values, messages first and gifts second, and their sum is
				// the total; 2 and 3 give 5.
				SingletonNotCreate< CMainSceneManager >.Instance.m_nMessageMailCount = (int)json["mailCount"][0].AsInt;
				SingletonNotCreate< CMainSceneManager >.Instance.m_nGiftMailCount = (int)json["mailCount"][1].AsInt;
				SingletonNotCreate< CMainSceneManager >.Instance.m_nAllMailCount = SingletonNotCreate< CMainSceneManager >.Instance.m_nMessageMailCount + SingletonNotCreate< CMainSceneManager >.Instance.m_nGiftMailCount;
				if(SingletonNotCreate< CMainSceneManager >.Instance.m_nAllMailCount > 0)
				{
					// The mail badge is refreshed only when MapScene is loaded and the scene
					// manager also reports MapScene.
					if(Application.loadedLevelName.Equals("MapScene"))
					{
						if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							SingletonNotCreate< CMapUIManager >.Instance.Check_MailCount();
					}
				}


				isBreakSendKakaoInviteToServer = false;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);


				Singleton< MyInfo >.Instance.isOnline = true;
			}
			else
			{
				// Failure keeps the flag raised so the caller keeps waiting while the retry popup
				// is shown.
				isBreakSendKakaoInviteToServer = true;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

				SingletonNotCreate< CMainSceneManager >.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (mPopupType, nResult) => 
				{
					if(nResult == 1)
					{
						StartCoroutine(SendKakaoInviteToServer(strReceives));		
					}
				});
			}
		}
		) );

		while(isBreakSendKakaoInviteToServer)
		{
			yield return 0;
		}
		// One more frame is yielded after the flag drops.
		yield return 0;
	}


	/// <summary>
	/// Sends a single invite sync by KakaoID. It has the same flag, indicator and retry pattern as
	/// SendKakaoInviteToServer, and the same early return that lowers the flag.
	/// </summary>
	public IEnumerator SendKakaoInviteSyncToServer(NMKakaoProfile mKakaoProfile)
	{
		isBreakSendKakaoInviteSyncToServer = true;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);


		if(CFileManger.mcd_userInfo == null)
		{
			isBreakSendKakaoInviteSyncToServer = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			yield break;
		}
		
		// Sends request type 10007 with a single KakaoID as the invite target.
		string postData =
			"type=10007" + basePostData + "&inviteCid=" + mKakaoProfile.KakaoID;
		
		yield return StartCoroutine( Singleton< CWWWManager >.Instance.POST( SelecedUrlGameSever(), postData, (json, result) =>
		{
			if ( result == emWWWResult.emWWWResult_OK )
			{
				isBreakSendKakaoInviteSyncToServer = false;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);


				Singleton< MyInfo >.Instance.isOnline = true;
			}
			else
			{
				// Unlike SendKakaoInviteToServer, a failure here also marks the player offline.
				Singleton< MyInfo >.Instance.isOnline = false;

				isBreakSendKakaoInviteSyncToServer = true;

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

				SingletonNotCreate< CMainSceneManager >.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (mPopupType, nResult) => 
				{
					if(nResult == 1)
					{
						StartCoroutine(SendKakaoInviteSyncToServer(mKakaoProfile));		
					}
				});
			}
		}
		) );
		
		// Waits a frame at a time until a successful attempt, possibly a retry, lowers the flag.
		while(isBreakSendKakaoInviteSyncToServer)
		{
			yield return 0;
		}
		yield return 0;
	}
}
