/*
 * Syncs game data with the server and reports back to the login flow. The stage, story and theme
 * downloads each raise a shared flag such as isBreakStageDownload. The server callback clears that
 * flag on success or once retries run out, while the caller yields a frame at a time until it is
 * clear. CLoginWrapper.IsBreak is raised while a sync runs and lowered when it ends. The POST
 * routines send form strings with a type code, user number, encrypted auth, version and OS through
 * CWWWManager. On success they rebuild local lists from positional JSON arrays and save them; on
 * failure they mark the player offline and fall back to OffLineLogin or a retry popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public partial class CDataManager : Singleton<CDataManager> 
{
	/***스테이지 다운로드 ***/
	public IEnumerator SetStageDownload()
	{	
		/***전체 다운로드를 중단***/
		isBreakStageDownload = true;
		
		/*** 특정자료 다운로드시 로그인 가드들 해제 하기 위해 ***/
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		
		// SetStageDownload raises IsBreak and the stage flag, waits 0.2 seconds, runs one stage
		// sync, and then waits for the flag to clear before it lowers IsBreak.
		yield return new WaitForSeconds(0.2f);
		
		/***전체 다운로드를 다시 재개한다***/
		isBreakStageDownload = true;
			
		// CorStageDownload returns when its own request ends, and any retry it starts runs on its
		// own, so this wait alone does not cover retries.
		yield return StartCoroutine(CorStageDownload());

		// Only the stage callback clears the flag, on result 1 or after the last failed retry, so
		// this loop also waits out retries that run on their own.
		while (isBreakStageDownload)
		{
			yield return 0;
		}
		
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
	}
	
	/// <summary>
	/// Requests stage data through MyInfo.CorStage and acts on its integer result. Result 1 is
	/// success and result 0 starts another attempt. n_StageDownMax is a field, so its count carries
	/// across attempts. It is set back to zero when the limit is passed.
	/// </summary>
	public IEnumerator CorStageDownload()
	{
		// The callback captures this local, so its write can be seen here after the yield below
		// returns.
		bool bRetryStarted = false;
		
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorStage(
		     delegate(int result) {
				
				if(result == 1)
				{
					// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run any
					// positive received version takes this branch and plays and saves the stage
					// info.
					if(PlayerPrefs.GetInt("FirstStageDownload") < SingletonNotCreate<CFileManger>.Instance._ReceiveVersion )
					{
						SingletonNotCreate<CFileManger>.Instance.GetStageInfoPlayAndSave();
					}
					
                    isBreakStageDownload = false;
				}
				else if(result == 0)
				{
					// Worked count from zero: failures raise the counter to 1, 2 and 3, and each
					// starts a retry. The fourth failure makes it 4, which is above 3, so the flag
					// clears after four requests in all.
					n_StageDownMax++;
					
					if(n_StageDownMax > 3)
					{
						isBreakStageDownload = false;
						n_StageDownMax = 0;
					}
					else
					{
						bRetryStarted = true;
						// This retry is started without a yield, so the current attempt goes on to
						// the queue check while the retry runs on its own.
						StartCoroutine(CorStageDownload());
					}
				}
			}
		));
		
		// Each finished sync removes one entry from the login check queue, left to the last
		// attempt when a retry was started. An empty queue is left alone.
		if( !bRetryStarted && SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0 )
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Requests story books 1 through m_nStoryIndex in order through Cor_StoryDownLoad and then
	/// removes one listCheckLogin entry. isLogin is passed through. When it is true, a failed
	/// response ends that book at once instead of retrying.
	/// </summary>
	public IEnumerator setStoryDownload(bool isLogin)
	{
		isBreakStoryDownload = true;
		
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		
		yield return new WaitForSeconds(0.2f);
		
		int iCount = 0;
		
		// m_nStoryIndex is read again on each pass. With a value of 3, books 1, 2 and 3 are
		// requested.
		while(iCount < SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex)
		{
			// The retry counter is reset for each book, so failures on an earlier book do not
			// shorten the retries of a later one.
			n_StoryDownMax = 0;
			
			isBreakStoryDownload = true;
			
			yield return StartCoroutine(Cor_StoryDownLoad(iCount+1, isLogin));
			
			/***마지막 다운로딩이다***/
			if(iCount+1 == SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex)
			{
				// Both success and retries running out clear the flag, so IsBreak is lowered after
				// the final book however it ended.
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			
			if(isBreakStoryDownload)
				break;
			
			iCount++;
		}
		
		// One entry is removed per call, however many books were requested.
		if( SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0 )
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
		}
	}
	
	   //새로 다운받아야 하는 StoryBook이 있는지 서버와 통신하여 확인
    public IEnumerator Cor_StoryDownLoad(int nIndex ,bool isLogin)
    {
        // Asks MyInfo.CorStory for book nIndex, then waits on isBreakStoryDownload until the
        // callback records success, an immediate failure on the login path, or retries running
        // out.
        yield return StartCoroutine(Singleton<MyInfo>.Instance.CorStory(nIndex, delegate(int result) {
            if (result == 1)
            {
                // Clearing the failure marker on success means it always shows how the most recent
                // book ended.
                SingletonNotCreate<CMainSceneManager>.Instance.fail_StoryBookDownload = false; 

                isBreakStoryDownload = false;
                
                // The download popup may not exist. It gets its OK button only when it does.
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad.GetComponent<CPopupThemeDownLoadManager>().Show_OkButton();
                }
                                        
                // The counter is reset on success so the next book gets its full retries.
                n_StoryDownMax = 0;
            }
                //서버와 연결은 되어있는데 다운로드가 안됬을때
            else if (result == 0)
            {
                // During login a single failed response marks the failure and lowers IsBreak at
                // once, with no retries, so login is not held up by story downloads.
                if(isLogin)
                {
                    isBreakStoryDownload = false;
                    
                    SingletonNotCreate<CMainSceneManager>.Instance.fail_StoryBookDownload = true;
                    
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                }
                else
                {
                    // Outside login, n_StoryDownMax starts at 0 from setStoryDownload, so four
                    // failed requests in a row (counter reaching 4) mark the book as failed.
                    n_StoryDownMax++;

                    if (n_StoryDownMax > 3)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.fail_StoryBookDownload = true;

                        isBreakStoryDownload = false;

                        if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad != null)
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupThemeDownLoad.GetComponent<CPopupThemeDownLoadManager>().DownLoadFailed();
                        }

                        n_StoryDownMax = 0;
                    }
                    else
                    {
                        // The retry is not awaited. Every pending invocation, including nested
                        // retries, spins on the same flag below, so they all end in the frame it
                        // clears.
                        StartCoroutine(Cor_StoryDownLoad(nIndex, isLogin));
                    }
                }
            }
        }));

        while (isBreakStoryDownload)
        {
            yield return 0;
        }
    }
	
	    //새로 다운받아야 하는 Theme 확인
    public IEnumerator setThemeDownload()
    {
        // Unlike the stage and story routines, this one has no early exit and removes no
        // listCheckLogin entry. Every index up to m_nThemeIndex is requested in turn.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        yield return new WaitForSeconds(0.2f);

        int iCount = 0;

        // Themes are fetched one at a time from 1 to m_nThemeIndex, each waiting until its flag
        // is cleared before the next starts.
        while (iCount < SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex)
        {
            // The flag is raised here because cor_ThemeDownLoad does not wait on it. Only this
            // loop does.
            isBreakThemeDownload = true;

            yield return StartCoroutine(cor_ThemeDownLoad(iCount + 1));

            // cor_ThemeDownLoad returns when its first request ends, even if a retry is still
            // running, so this wait keeps theme requests from overlapping.
            while (isBreakThemeDownload)
            {
                yield return 0;
            }

            /***마지막 다운로딩이다***/
            if (iCount + 1 == SingletonNotCreate<CMainSceneManager>.Instance.m_nThemeIndex)
            {
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            }

            iCount++;
        }
    }

	/// <summary>
	/// One retry counter is shared by all theme indices. It is reset on success and when retries
	/// run out, so each index starts from zero.
	/// </summary>
	private int n_ThemeRetryCount = 0;

	/***해당 테마가 없을경우 서버와 연동하여 다운로드 한다***/
    //새로 다운받아야 하는 Theme이 있는지 서버와 통신하여 확인
    public IEnumerator cor_ThemeDownLoad(int nIndex)
    {
        // Sends one theme request per call and returns when it finishes; setThemeDownload relies
        // on the flag rather than on this coroutine ending.
        yield return StartCoroutine(Singleton<MyInfo>.Instance.CorTheme(nIndex, delegate(int result)
        {
            if (result == 1)
            {
                n_ThemeRetryCount = 0;
                isBreakThemeDownload = false;
            }
                //서버와 연결은 되어있는데 다운로드가 안됬을때
            else if (result == 0)
            {
                // Result 0 starts a new request for the same theme until the retries run out,
                // which then releases the wait in setThemeDownload.
                n_ThemeRetryCount++;

                // From zero, the fourth failed request raises the counter to 4, which clears the
                // flag. That makes four requests per theme at most.
                if (n_ThemeRetryCount > 3)
                {
                    n_ThemeRetryCount = 0;
                    isBreakThemeDownload = false;
                }
                else
                {
                    StartCoroutine(cor_ThemeDownLoad(nIndex));
                }
            }
        }));
        
    }

	
	/// <summary>
	/// Loads four prefabs from Resources under a folder path built with 1001. Each load is awaited
	/// before the next starts. Each asset is then registered in BundleData under its prefab name
	/// with 1001 appended.
	/// </summary>
	private IEnumerator Cor_SetDefaultCostume()
	{
		ResourceRequest requestOriginal = Resources.LoadAsync("SpineData/game_cat_" + 1001 + "/Prefab_Skeleton_CharacterOriginal", typeof(GameObject));
		yield return requestOriginal;

		ResourceRequest requestPreview = Resources.LoadAsync("SpineData/game_cat_" + 1001 + "/Prefab_Skeleton_CharacterPreview", typeof(GameObject));
		yield return requestPreview;

		ResourceRequest requestFace = Resources.LoadAsync("SpineData/game_cat_" + 1001 + "/Prefab_Skeleton_CharacterFace", typeof(GameObject));
		yield return requestFace;

		ResourceRequest requestMapFace = Resources.LoadAsync("SpineData/game_cat_" + 1001 + "/Prefab_Skeleton_CharacterMapFace", typeof(GameObject));
		yield return requestMapFace;

		if(requestOriginal == null || requestPreview == null || requestFace == null || requestMapFace == null)
		{
		}
		else
		{
			// The key is built by string concatenation, for example
			// "Prefab_Skeleton_CharacterOriginal1001".
			SingletonNotCreate<BundleData>.Instance.SetResourceBundle("Prefab_Skeleton_CharacterOriginal" + 1001, requestOriginal.asset);
			SingletonNotCreate<BundleData>.Instance.SetResourceBundle("Prefab_Skeleton_CharacterPreview" + 1001, requestPreview.asset);
			SingletonNotCreate<BundleData>.Instance.SetResourceBundle("Prefab_Skeleton_CharacterFace" + 1001, requestFace.asset);
			SingletonNotCreate<BundleData>.Instance.SetResourceBundle("Prefab_Skeleton_CharacterMapFace" + 1001, requestMapFace.asset);
		}

		yield return 0;
	}
	
	#region 동기화
	#region - facebook
		#endregion
	#region - download
	
		//Facebook로그인 관련 정보 동기화
		public IEnumerator setFacebookUserAuthToGameSever()
		{
			// Sends type 3 with the user number and the Facebook channel id and name. On OK it
			// marks the player online, records a first login and lowers IsBreak. On failure it
			// shows a sync-failed popup whose confirm button starts this coroutine again.
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			
			string postData = "type=3"
							+ "&uid="			+ CFileManger.mcd_userInfo.strUser_no
							+ "&channel_id="	+ SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strFBUser_Key
							+ "&channel_name="	+ SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name
							+ "&auth="			+ CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
							+ "&ver="			+ Singleton<MyGameInfo>.Instance.VER
							+ "&os="			+ Singleton<MyInfo>.Instance.myOS
							;
		
			yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (JSONNode jsonData, emWWWResult result) {
				
				if(result == emWWWResult.emWWWResult_OK)
				{
					Singleton<MyInfo>.Instance.isOnline = true;
			
					// A firstLogin value of 1 sets the flag, and any other value leaves it as it
					// was. setFacebookFriendToGameSever reads this flag to send the first-login
					// push.
					if(((jsonData["firstLogin"].AsInt) == 1) ? true : false)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstFacebookLogin = true;
					}
					
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					
				}
				else
				{
					Singleton<MyInfo>.Instance.isOnline = false;
					
					// Only nResult 1 retries. With any other value nothing more happens here, and
					// IsBreak stays raised.
					KaKaoAlertMessage.FuncCallBack1 delExitIndicator = delegate(Map_Define.emAlertPopupType mPopupType, int nResult) {
						if(nResult == 1)
						{
                            // The indicator is shown for the retry only outside the title scene.
                            if (!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
							{
								SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
							}
							StartCoroutine(setFacebookUserAuthToGameSever());
	                    }
					};
					
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, delExitIndicator);
				}
					
				// The result is stored after either branch, so emWWWResultFacebookUserAuth holds
				// the outcome of the latest attempt.
				emWWWResultFacebookUserAuth = result;
				
			}));

			yield return 0;
		}
		
		//Facebook친구 정보 동기화
		public IEnumerator setFacebookFriendToGameSever()
		{
			// Builds a comma-separated list of played friends' keys plus the player's own key and
			// sends it as type 4. It then replaces ListFacebookPlayedFriendInfo with the server's
			// friend rows, sorts and saves them, and may trigger the first-login push.
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			
			int iCount = 0;
			
			string StrIDs = string.Empty;
		
			// If the player is not logged in through Facebook, StrIDs stays empty and the request
			// goes out with an empty fid.
			if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
			{
				string strMyFID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strUser_Key;
				
				if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
				{
				
	    			foreach(CFileManger.mcd_FacebookUserInfo FriendInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
	    			{
						// The player's own key is skipped here so it appears only once, at the
						// end. Friends A and B plus own key M give "A,B,M".
						if(FriendInfo.strUser_Key.Equals(strMyFID))
							continue;
	    				
						// iCount counts only appended keys, so the skipped own entry does not
						// count and the first kept friend gets no leading comma.
						if(iCount == 0)
						{
							StrIDs = FriendInfo.strUser_Key;
						}
						else
						{
							StrIDs = StrIDs + "," + FriendInfo.strUser_Key;
						}
						
						iCount++;
	    			}
				}
				
				// With no friends kept, fid is just the player's own key.
				if(!string.IsNullOrEmpty(strMyFID))
				{
					if(!string.IsNullOrEmpty(StrIDs))
					{
						StrIDs = StrIDs + "," + strMyFID;
					}
					else
					{
						StrIDs = strMyFID;
					}
				}
			
			}
			
			string postData = "type=4"
							+ "&uid="				+ CFileManger.mcd_userInfo.strUser_no
							+ "&fid="				+ StrIDs
							+ "&auth="				+ CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
							+ "&ver="				+ Singleton<MyGameInfo>.Instance.VER
							+ "&os="				+ Singleton<MyInfo>.Instance.myOS
                            + "&channel_name="      + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name
							;
			
			yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (JSONNode jsonData, emWWWResult result) {
					
				if(result == emWWWResult.emWWWResult_OK)
				{
					#region 서버로 부터 데이터 정리
					
					/***---데이타 파일 삭제 ---***/
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
	    			
					// Each friend row is a positional array of 14 values, at indices 0 to 13, read
					// in a fixed order. The server must send the fields in exactly this order.
					JSONArray jsonRankingListInfo = jsonData["friend"].AsArray;

					int iReceiveInfoIndex = 0;
					
					for(int i = 0 ; i < jsonRankingListInfo.Count ; i++ )
					{
						// The read index restarts at 0 for every row.
						iReceiveInfoIndex = 0;
						
						CFileManger.mcd_FacebookUserInfo FriendInfo =  new CFileManger.mcd_FacebookUserInfo();
	    					
						FriendInfo.strDB_Num 		= (string)jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++];
						FriendInfo.strUser_Key 			= (string)jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++];
						FriendInfo.strNick_Name 		= (string)jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++];
						FriendInfo.strProfile_URL 		= (string)jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++];
						
						FriendInfo.iStage_MaxNum 		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						FriendInfo.iStage_SumScore 		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						FriendInfo.iMaxStageScore		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						FriendInfo.iStage_Star 			= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
					
						//보석,은재화,금재화
						FriendInfo.iUser_Gold 			= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						FriendInfo.iUser_Silver 		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						FriendInfo.iUser_Bronze 		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						// This reads index 11 and increments afterwards, the same as the postfix
						// reads around it.
						FriendInfo.strFBUser_Key 		= (string)jsonRankingListInfo[i].AsArray[iReceiveInfoIndex]; ++iReceiveInfoIndex;
						
						FriendInfo.iPossible_Heart 		= jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						FriendInfo.iPossible_RequestHeart = jsonRankingListInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(FriendInfo);
					}
					
					if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0 )
					{
						/***---정렬---***/
						SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Sort(delegate(CFileManger.mcd_FacebookUserInfo p1, CFileManger.mcd_FacebookUserInfo p2)
	        			                                                                    {
							// Comparing p2 with p1 sorts by iStage_MaxNum in descending order, so
							// a friend at 30 comes before one at 12.
							return p2.iStage_MaxNum.CompareTo(p1.iStage_MaxNum);
	       					 	}
						);
					}
					
					
					/*** ---저장 --- ***/
					SingletonNotCreate<CFileManger>.Instance.SavePlayedFreindInfoFile();
					
	    			#endregion
	    					
					
					// The push is sent only if at least one friend came back. The flag is cleared
					// before the push starts, so it is sent once.
					if((SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0) && SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstFacebookLogin)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_bFirstFacebookLogin = false;
						StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.corSend_FirstFacebookLoginPush(false));
						//선물보내기
					}
					
					Singleton<MyInfo>.Instance.isOnline = true;
					
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					
	    		}
				else
				{
					Singleton<MyInfo>.Instance.isOnline = false;
					
					// On failure IsBreak stays raised and OffLineLogin takes over.
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					
					OffLineLogin();
				}
	    			
				emWWWResultFacebookFriendToGameSever = result;
	    			
			}));
			
			// An entry is removed after the POST whatever its result.
			if( SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0 )
			{
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			}
	
			yield return 0;
		}
		
		//재화 정보 동기화
		public IEnumerator setGoodsSyncToGameSever()
		{
			// Sends type 5 and copies heart, heart refresh time, gold, ruby and server time from
			// the response into mcd_userInfo as strings. It then saves them and refreshes the
			// visible UI. It does not touch IsBreak or listCheckLogin.
			string postData = "type=5"
	    					+ "&uid="			+ CFileManger.mcd_userInfo.strUser_no
			                + "&auth="			+ CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
			                + "&ver="			+ Singleton<MyGameInfo>.Instance.VER
			                + "&os="			+ Singleton<MyInfo>.Instance.myOS
			                ;
	    		
			yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (JSONNode jsonData, emWWWResult result) {
	    			
				if(result == emWWWResult.emWWWResult_OK)
				{
					#region 동기화
					CFileManger.mcd_userInfo.strHeart 			= (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
					// The refresh time uses the receive_JsonKey_Heart_time field as its key, while
					// the other values use keys from mcd_jsonKeys.
					CFileManger.mcd_userInfo.strHeart_refresh 	= (string)jsonData[receive_JsonKey_Heart_time];
					
					CFileManger.mcd_userInfo.strUser_gold 		= (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
					CFileManger.mcd_userInfo.strUser_ruby 		= (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
					CFileManger.mcd_userInfo.strServer_Time		= (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_server_time];
					
					
					CFileManger.SaveUserInfoFile();
					#endregion
					
					#region 스크롤 바 갱신
	    			
					// The map UI is refreshed only when the loaded scene name and the scene
					// manager's type both say MapScene.
					if((Application.loadedLevelName.Equals("MapScene")) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}

					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						/***---UI 정보---***/
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}
	    			#endregion
					
					Singleton<MyInfo>.Instance.isOnline = true;
	    			
				}
				else
				{
					Singleton<MyInfo>.Instance.isOnline = false;
				} 		
				
				// This is the same field setFacebookFriendToGameSever writes, so it holds the
				// result of whichever of the two finished last.
				emWWWResultFacebookFriendToGameSever = result;
	    			
			}));

			yield return 0;
		}
		
		//스테이지 맵 동기화
		public IEnumerator setStageMapToGameSever()
		{
			// Sends type 110 and rebuilds listStageMapInfo from the server's stage map, then saves
			// it. It may wipe PlayerPrefs while keeping chosen keys, and it sets the episode
			// ticket timer before lowering IsBreak.
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			
			// 로그인 후 이거 넣자 한번만 그리고 서버에 보내버리자
			if(SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.Set_PushOnOff(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bGamePush);
			}

			// basePostData is a field that is overwritten on every call. The locale falls back to
			// m_LanguageDefalut when nothing is stored.
			basePostData = "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey) + "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) + "&ver=" + Singleton<MyGameInfo>.Instance.VER
				+ "&os=" + Singleton<MyInfo>.Instance.myOS;

			// With makeOfflineData set, the request uses nDummyDBNo in place of the stored user
			// number.
			if(makeOfflineData)
			{
				basePostData += "&uid="		+ nDummyDBNo;
			}
			else
			{
				basePostData += "&uid="		+ CFileManger.mcd_userInfo.strUser_no;
			}

			string postData = "type=110" + basePostData;

			yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (JSONNode jsonData, emWWWResult result) {	
				// An OK response whose stage map array has no entries is turned into an error, so
				// it follows the offline path below.
				if(result == emWWWResult.emWWWResult_OK)
				{
					JSONArray jsonReceiveData = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageMap_syncstagemap].AsArray;
					
					if(jsonReceiveData.Count <= 0)
					{
						result = emWWWResult.emWWWResult_Error;
					}
				}				
					
				if(result == emWWWResult.emWWWResult_OK)
				{
					#region 서버로 부터 데이터 정리 - StageMap
					CFileManger.mcd_userInfo.iStage_max = jsonData["stage_max"].AsInt;
					CFileManger.SaveUserInfoFile();
					
					// These four files are written from their current in-memory data; this
					// response changes none of them.
					SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
					SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();
					SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
					SingletonNotCreate<CFileManger>.Instance.SaveFailRewardInfoFile();
					
					// The list is cleared and then refilled, so its order follows the server
					// array.
					SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Clear();
					
					JSONArray jsonStageMapInfo = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageMap_syncstagemap].AsArray;
					
					// nNew numbers only the rows with a positive line type.
					int iReceiveInfoIndex = 0, nNew = 0;
					
					for(int i = 0 ; i < jsonStageMapInfo.Count ; i++ )
					{
						// Each row holds 19 positional values, at indices 0 to 18, read in the
						// order the server sends them.
						iReceiveInfoIndex = 0;
						
						CFileManger.mcd_StageMapInfoNew StageMapInfo =  new CFileManger.mcd_StageMapInfoNew();
						
						StageMapInfo.iStage_Number 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iLine_Number 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iLine_Type 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iLine_Turn 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iLine_End 			= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						StageMapInfo.iEpisode_Number 	= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iEpisode_End 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iBoss_Type 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
					
						StageMapInfo.iStage_type		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iButton_PosX 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iButton_PosY 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						StageMapInfo.iStage_ClearCount 	= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iStage_score 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iStage_star 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iStage_Rank 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
					
						StageMapInfo.nOpenMode	 		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iStage_AllClear	= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
						// 3001 / 3002 부모/자식 잠금 기능 삭감으로 최초 오픈만 남김
						StageMapInfo.iStage_Open	 	= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						StageMapInfo.iEpisode_Open		= jsonStageMapInfo[i].AsArray[iReceiveInfoIndex++].AsInt;
						
							// Worked: for rows with line types 0, 2, 0 and 1, the second row gets
							// shortcut 0 and the fourth gets 1. The other rows keep their default.
							if(StageMapInfo.iLine_Type  > 0)
								StageMapInfo.nShortCutNum = nNew++;
								
						SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Add(StageMapInfo);
					}
					
					// 최대 스테이지 갱신
					if(SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage <= jsonStageMapInfo.Count)
					{
						// iMaxStage can only grow or stay the same. A stored 50 with 60 rows
						// becomes 60, and an equal count is saved again.
						SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage = jsonStageMapInfo.Count;
						SingletonNotCreate<CFileManger>.Instance.SaveDefineStageInfo();
					}
					
					SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();
					
					#endregion
					Singleton<MyInfo>.Instance.isOnline = true;

					// This clears local game results, episode data and store data, then wipes all
					// PlayerPrefs. The listed keys are read before DeleteAll so they can be
					// written back; read afterwards, they would give only defaults.
					if(SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData)
					{
						SingletonNotCreate<CFileManger>.Instance.listGameResultnew.Clear();
						SingletonNotCreate<CFileManger>.Instance.SaveGameResultFile();

						SingletonNotCreate<CFileManger>.Instance.listEpData.Clear();
						SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();

						SingletonNotCreate<CFileManger>.Instance.listStoreData.Clear();
						SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();

						string strPlayerID = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId);
						string strToken	= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken);
						string strUserHashKey = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
						string keyFBUserKeyBefore = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1");
						int nStartProlog = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, 0);
						string keyBeforFB = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
						string strPushGift = CEncPlayerPreData.GetEncString("LocalPushGift", "0");
						string strPushTime = CEncPlayerPreData.GetEncString("LocalPushTime", string.Format("{0}", SingletonNotCreate<CMainSceneManager>.Instance.getNowTime()));
						int nToFBFBMobileCross = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_isUpdateFBAndMoblieCross, 1);
						int firstStageDownload = PlayerPrefs.GetInt("FirstStageDownload");
						string firstStart = CEncPlayerPreData.GetEncString("FirstGameStart","1");

						// Every key not read above is lost. keyEpisodeNew is among them, so after
						// a wipe it reads "0" and the episode timer block below is skipped.
						PlayerPrefs.DeleteAll();

						CEncPlayerPreData.SetEncString("FirstGameStart",firstStart);
						PlayerPrefs.SetInt("FirstStageDownload", firstStageDownload);
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, strPlayerID);
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, strToken);
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, strUserHashKey);
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, keyFBUserKeyBefore);
						CEncPlayerPreData.SetEncString("LocalPushGift", strPushGift);
						CEncPlayerPreData.SetEncString("LocalPushTime", strPushTime);
						CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_isUpdateFBAndMoblieCross, nToFBFBMobileCross);
						CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, nStartProlog);
						CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, keyBeforFB);

						// Clearing this flag makes the wipe run only once.
						SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData = false;
					}
					
					CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserKey, "-2");
					
					/***---에피소드 타임 초기화 시작---***/
					int nStageMapIndex = CFileManger.mcd_userInfo.iStage_max;
					
					// The timer block runs only when keyEpisodeNew is "1". It looks at the entry
					// at index iStage_max - 1; a stage_max of 20 reads listStageMapInfo[19]. If
					// that episode is open or its stage is uncleared, it clears the new-episode
					// state and resets the ticket timer.
					bool bSkipToNewStage = false;
					// MapScene 에서 판단해서 타이머 흐르는지 체킹해야하는데 너무 번거로움 따라서 여기서 체킹
					if (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1"))
					{
						// 처음 시작하는거 체킹
						// 마지막 에피소드가 열려 있는지 체킹 열려있으면 로컬에 있는것을 지워버려야 하고 타이머가 흐르면 안된다.
						if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageMapIndex-1].iEpisode_End == 0) // 마지막 에피소드가 열림
						{
							bSkipToNewStage = true;
							SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
							SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
							Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
							Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
							
							CFileManger.mcd_userInfo.lTicketTime = 0;
							
							CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
						}
						else if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageMapIndex-1].iStage_ClearCount <= 0)  // 마지막 스테이지 클리어 못함
						{
							bSkipToNewStage = true;
							SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
							SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
							Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
							Singleton<CTicketTimeManager>.Instance.Init_Tickettime();

							CFileManger.mcd_userInfo.lTicketTime = 0;
							
							CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
						}
						
						// The ticket timer is started at 0 only when neither reset branch ran.
						if(!bSkipToNewStage)
						{
							Singleton<CTicketTimeManager>.Instance.Start_CheckTime(0);
						}
					}
					
					/***---에피소드 타임 초기화 끝---***/
					
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyISFIRSTSTART, 1);
					// After a Facebook button login this hides the indicator and clears the flag.
					// It also closes all popups and reloads the map scene if the map is showing.
					if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
					{
	                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
						SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick = false;
	                   if((Application.loadedLevelName.Equals("MapScene")) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
	                   {
	                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
	                        SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
	                   }
				   	}
					CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKeyFirstStarthOnlineGame, 1);
				}
				else
				{
					Singleton<MyInfo>.Instance.isOnline = false;
					
					// On failure IsBreak stays raised and OffLineLogin takes over, as in the
					// friend sync.
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					
					OffLineLogin();
				}
	    			
				emWWWResultStageMapToGameSever = result;
	    			
			}));
			
			// An entry is removed after the POST whatever its result.
			if( SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0 )
			{
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			}

			yield return 0;
		}
		
		
    #endregion - download
	#endregion 동기화	
}
