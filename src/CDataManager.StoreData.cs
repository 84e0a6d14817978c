/*
 * Syncs locally queued purchase, episode and fail-reward records with the game server, and asks
 * the server which saved data an account should use. SendStoreDataToSever reloads the queued lists
 * from CFileManger and packs them into one JSON body. It posts that body as a type=53 request,
 * then its callback drops the records the server accepted, applies the returned balances and
 * rebuilds the shop tables. ChageSeverCnToSever posts a type=54 request with a data choice. Both
 * coroutines wait on an isBreak flag that their callbacks clear, and both set
 * CLoginWrapper.IsBreak to hold or release the login flow. OffLineLogin hands control to the
 * offline login path and stops every coroutine on this component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager> 
{
	public IEnumerator SendStoreDataToSever(bool isLogin)
	{
		//초기 시작시 인터넷 체크
		if(CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKeyFirstStarthOnlineGame, 0) == 0)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);

			yield break;
		}

		// Raised before the request; the wait loop at the end spins until the response callback
		// sets it back to false.
		isBreakStoreDataToSeverDataToSever = true;
		
		if(isLogin)
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bCDNOffline == true)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);

			yield break;
		}
		
		// Reloads the queued records from disk, so the body holds everything persisted by earlier
		// sessions, not just what is in memory.
		SingletonNotCreate<CFileManger>.Instance.LoadStoreDataFile();
		SingletonNotCreate<CFileManger>.Instance.LoadEpDataFile();

		// At login, when all three queues are empty, no request is made and IsBreak is cleared so
		// the login flow can go on.
		if(isLogin == true && SingletonNotCreate<CFileManger>.Instance.listStoreData.Count == 0 && 
		   SingletonNotCreate<CFileManger>.Instance.listEpData.Count == 0 
		   && SingletonNotCreate<CFileManger>.Instance.listFailRewardInfo.Count == 0)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

			if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);

			yield break;
		}
		
		// count is shared by all three loops and is never reset, so with 2 store records the first
		// episode goes to index 2. SimpleJSON's array setter appends when the index is past the
		// end, so each array still gets its own records in order.
		int count = 0;
		string strJsonData = null;
		
		SimpleJSON.JSONClass jc = new SimpleJSON.JSONClass();
		SimpleJSON.JSONNode jd = SimpleJSON.JSONArray.Parse("[]");
		
		// Each store record becomes an 8-element positional array (time, no, price, unit, count,
		// ruby, gold, heart). Any change to this order changes which field sits at which position
		// in the request.
		foreach(CFileManger.mcd_StoreData data in SingletonNotCreate<CFileManger>.Instance.listStoreData)
		{
			SimpleJSON.JSONArray tmpJd = SimpleJSON.JSONArray.Parse("[]").AsArray;
			int i = 0;
			
			tmpJd[i++] = data.strTime;
			tmpJd[i++] = data.strNo;
			tmpJd[i++] = data.strPrice;
			tmpJd[i++] = data.strUnit;
			tmpJd[i++] = data.strCount;
			tmpJd[i++] = data.strMyRuby;
			tmpJd[i++] = data.strMyGold;
			tmpJd[i++] = data.strMyHeart;
			jd[count++] = tmpJd;
		}
		
		SimpleJSON.JSONNode jd2 = SimpleJSON.JSONArray.Parse("[]");
		
		// Episode records become 6-element positional arrays in the fixed order no, status,
		// method, ruby, open time, next map.
		foreach(CFileManger.mcd_EpData data in SingletonNotCreate<CFileManger>.Instance.listEpData)
		{
			SimpleJSON.JSONArray tmpJd2 = SimpleJSON.JSONArray.Parse("[]").AsArray;
			int i = 0;
			
			tmpJd2[i++] = data.strNo;
			tmpJd2[i++] = data.strStatus;
			tmpJd2[i++] = data.strMethod;
			tmpJd2[i++] = data.strRuby;
			tmpJd2[i++] = data.strOpenTime;
			tmpJd2[i++] = data.strMapNext;
			jd2[count++] = tmpJd2;				
		}

		SimpleJSON.JSONNode jd4 = SimpleJSON.JSONArray.Parse("[]");
		// Each fail-reward record is sent as a 4-element array (map, gold used, reward item,
		// reward count). It is also turned into an item-lottery log entry, which is appended and
		// saved to the log file.
		foreach(CFileManger.mcd_FailRewardInfo data in SingletonNotCreate<CFileManger>.Instance.listFailRewardInfo)
		{
			// The lottery log file is reloaded on every pass, just before the new entry is added
			// and saved.
			SingletonNotCreate<CLogFileManager>.Instance.LoadItemLotteryInfoFile();

			SimpleJSON.JSONArray tmpJd4 = SimpleJSON.JSONArray.Parse("[]").AsArray;
			int i = 0;
			
			tmpJd4[i++] = data.strUseMapNo;
			tmpJd4[i++] = data.strUseGold;
			
			tmpJd4[i++] = data.strRewardItem;
			tmpJd4[i++] = data.strRewardCount;

			CLogFileManager.mcd_ItemLotteryInfo ItemLotteryInfo = new CLogFileManager.mcd_ItemLotteryInfo();
			
			ItemLotteryInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			ItemLotteryInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			ItemLotteryInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
			ItemLotteryInfo.iCharacterIdx  = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
			ItemLotteryInfo.iLotteryType = (int)CLogFileManager.emLotteryType.LotteryGirl;

			// Reward code "501" puts the count into strGetRuby, "502" into strGetGold and "503"
			// into strGetHeart. Any other code is treated as an item index with its count, and all
			// the other amount fields are zeroed.
			if(data.strRewardItem == "501")
			{
				ItemLotteryInfo.strGetRuby = data.strRewardCount;
				ItemLotteryInfo.iGetGold = 0;
				ItemLotteryInfo.iGetHeart = 0;
				ItemLotteryInfo.iGetCanvasHeart = 0;
				ItemLotteryInfo.iItemIdx = 0;
				ItemLotteryInfo.iItemCount = 0;		
			}
			else if(data.strRewardItem == "502")
			{
				ItemLotteryInfo.iGetRuby = 0;
				ItemLotteryInfo.strGetGold = data.strRewardCount;
				ItemLotteryInfo.iGetHeart = 0;
				ItemLotteryInfo.iGetCanvasHeart = 0;
				ItemLotteryInfo.iItemIdx = 0;
				ItemLotteryInfo.iItemCount = 0;
			}
			else if(data.strRewardItem == "503")
			{
				ItemLotteryInfo.iGetRuby = 0;
				ItemLotteryInfo.iGetGold = 0;
				ItemLotteryInfo.strGetHeart = data.strRewardCount;
				ItemLotteryInfo.iGetCanvasHeart = 0;
				ItemLotteryInfo.iItemIdx = 0;
				ItemLotteryInfo.iItemCount = 0;
			}
			else
			{
				ItemLotteryInfo.iGetRuby = 0;
				ItemLotteryInfo.iGetGold = 0;
				ItemLotteryInfo.iGetHeart = 0;
				ItemLotteryInfo.iGetCanvasHeart = 0;
				ItemLotteryInfo.strItemIdx = data.strRewardItem;
				ItemLotteryInfo.strItemCount = data.strRewardCount;
			}

			SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Add(ItemLotteryInfo);
			SingletonNotCreate<CLogFileManager>.Instance.SaveItemLotteryInfoFile();

			jd4[count++] = tmpJd4;				
		}

		// The body takes the form {"store":[[...]],"episode":[[...]],"failReward":[[...]]}, and an
		// empty queue gives an empty array.
		jc["store"] = jd;
		jc["episode"] = jd2;
		jc["failReward"] = jd4;

		strJsonData = jc.ToString();
		
		int nlogin = 0;
		if(isLogin)
			nlogin = 1;

		string strSDK = "3"; 

		// Sends identity and auth with the JSON body. It also sends the current timers and the
		// ruby/gold/heart balances, so the server has the client's state next to the queued
		// records.
		string postData = "type=53" + 
			"&uid=" + CFileManger.mcd_userInfo.strUser_no +
			"&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId,StatusManager.Instance.PlayerID) +
			"&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey,null) +
			"&ver=" + Singleton<MyGameInfo>.Instance.VER + 
			"&os=" + Singleton<MyInfo>.Instance.myOS +
			"&login=" + nlogin +
			"&body=" + strJsonData +
			"&heartTime=" + CFileManger.mcd_userInfo.strHeartTime +
			"&ticketTime=" + CFileManger.mcd_userInfo.strTicketTime +
			"&brushTime=" + CFileManger.mcd_userInfo.strBrushTime +
			"&holdTime=" + CFileManger.mcd_userInfo.strHoldTime +
			"&hammerTime=" + CFileManger.mcd_userInfo.strHammerTime + 
			"&ruby=" + CFileManger.mcd_userInfo.strUser_ruby +
			"&gold=" + CFileManger.mcd_userInfo.strUser_gold +
			"&heart=" + CFileManger.mcd_userInfo.strHeart +
			"&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD , Singleton<MyGameInfo>.Instance.m_LanguageDefalut) +
			"&sdk=" + strSDK;
	
		// Waits for the POST coroutine to finish. The callback runs once with the parsed response
		// and the result code.
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (SimpleJSON.JSONNode jsonData, emWWWResult result) 
		{
				if(result == emWWWResult.emWWWResult_OK)
				{
					// Balances from the server replace local ones only when present and non-empty.
					// A missing key keeps the local value.
					string strRuby = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
					string strGold = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
					string strHeart = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];

					if(!string.IsNullOrEmpty(strRuby))
					{
						CFileManger.mcd_userInfo.strUser_ruby = strRuby;
					}
					
					if(!string.IsNullOrEmpty(strGold))
					{
						CFileManger.mcd_userInfo.strUser_gold = strGold;
					}
					
					if(!string.IsNullOrEmpty(strHeart))
					{
						CFileManger.mcd_userInfo.strHeart = strHeart;
						SingletonNotCreate<CHeartManager>.Instance.SetUIHeartTime(CFileManger.mcd_userInfo.iHeart);

					}
					
					// These UI managers exist only in some scenes, so each is null-checked before
					// it is refreshed.
					if(SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}

					if(SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}

					// During login the changes are kept in memory only. Outside login they are
					// written to the user info file right away.
					if(isLogin == false)
					{
						CFileManger.SaveUserInfoFile();
					}

					// On full success every queued store record is dropped. Otherwise the server's
					// index says how many from the front it accepted: with 5 queued and index 3,
					// the first 3 are removed and 2 wait for the next sync. An index larger than
					// the queue stops once the list is empty.
					if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StoreData_success].AsInt == ((int)CDataDefine.emGameResult.Success))
					{
						SingletonNotCreate<CFileManger>.Instance.listStoreData.Clear();

						if(isLogin == false)
						{
							SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();
						}
					}
					else
					{
						int nIndex = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StoreData_index].AsInt;
						for(int i=0; i < nIndex && SingletonNotCreate<CFileManger>.Instance.listStoreData.Count > 0; i++)
						{
							SingletonNotCreate<CFileManger>.Instance.listStoreData.RemoveAt(0);
						}

						if(isLogin == false)
						{
							SingletonNotCreate<CFileManger>.Instance.SaveStoreDataFile();
						}
					}


					// Same acknowledgement rule as the store queue, applied to episode records
					// with the episode success and index keys.
					if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_EpData_success].AsInt == ((int)CDataDefine.emGameResult.Success))
					{
						SingletonNotCreate<CFileManger>.Instance.listEpData.Clear();
						
						if(isLogin == false)
						{
							SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
						}
					}
					else
					{
						int nIndex = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_EpData_index].AsInt;
						for(int i=0; i < nIndex && SingletonNotCreate<CFileManger>.Instance.listEpData.Count > 0; i++)
						{
							SingletonNotCreate<CFileManger>.Instance.listEpData.RemoveAt(0);
						}
						
						if(isLogin == false)
						{
							SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
						}
					}

					// The fail-reward queue is cleared on any OK response, whatever the store and
					// episode success values are.
					SingletonNotCreate<CFileManger>.Instance.listFailRewardInfo.Clear();
					
					if(isLogin == false)
					{
						SingletonNotCreate<CFileManger>.Instance.SaveFailRewardInfoFile();
					}

					//상점 정보
					count = 0;
					//상점 정보 초기화
					SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();

                    // 상점 유로 .
					SimpleJSON.JSONArray rubyData =  jsonData["shopRuby"].AsArray;
					// The ruby shop list is rebuilt from scratch. Each row is a positional array
					// of product no, count, price, type, bonus and all-count. All-count is read as
					// a float and truncated, so 12.9 becomes 12.
					for(int i = 0; i < rubyData.Count; i++)
					{
						count = 0;
						CFileManger.mcd_ShopInfo	ShopRubyInfo = new CFileManger.mcd_ShopInfo();
					   
					    ShopRubyInfo.iProduct_no = rubyData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_Count = rubyData[i].AsArray[count++].AsInt;						
                        ShopRubyInfo.fProduct_Price = rubyData[i].AsArray[count++].AsFloat;						
						ShopRubyInfo.iProduct_Type = rubyData[i].AsArray[count++].AsInt;						
						ShopRubyInfo.iProduct_Bonus  = rubyData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_AllCount  = (int)rubyData[i].AsArray[count++].AsFloat;
						
						
						SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(ShopRubyInfo);	    	 
					}
					
				   //골드 상점 정보 


					SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Clear();
					
					// 골드 상점 유로 .
					SimpleJSON.JSONArray goldData =  jsonData["shopGold"].AsArray;
					// Gold shop rows use the same six-position layout as the ruby shop.
					for(int i = 0; i < goldData.Count; i++)
					{
						count = 0;
						CFileManger.mcd_ShopInfo	ShopRubyInfo = new CFileManger.mcd_ShopInfo();
						
						ShopRubyInfo.iProduct_no = goldData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_Count = goldData[i].AsArray[count++].AsInt;						
						ShopRubyInfo.fProduct_Price = goldData[i].AsArray[count++].AsFloat;						
						ShopRubyInfo.iProduct_Type = goldData[i].AsArray[count++].AsInt;						
						ShopRubyInfo.iProduct_Bonus  = goldData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_AllCount  = (int)goldData[i].AsArray[count++].AsFloat;
						
						
						SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Add(ShopRubyInfo);	    	 
					}

					//하트 상점 정보  
					
					SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();
					
					// 하트 상점 유로 .
					SimpleJSON.JSONArray heartData =  jsonData["shopHeart"].AsArray;
					// Heart shop rows use the same six-position layout.
					for(int i = 0; i < heartData.Count; i++)
					{
						count = 0;
						CFileManger.mcd_ShopInfo	ShopRubyInfo = new CFileManger.mcd_ShopInfo();
						
						ShopRubyInfo.iProduct_no = heartData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_Count = heartData[i].AsArray[count++].AsInt;
						ShopRubyInfo.fProduct_Price = heartData[i].AsArray[count++].AsFloat;						
						ShopRubyInfo.iProduct_Type = heartData[i].AsArray[count++].AsInt;						
						ShopRubyInfo.iProduct_Bonus  = heartData[i].AsArray[count++].AsInt;
						ShopRubyInfo.iProduct_AllCount  = (int)heartData[i].AsArray[count++].AsFloat;
						
						SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(ShopRubyInfo);	    	 
					}
					
					// Runs after the ruby, gold and heart lists are rebuilt and before the event
					// list is cleared and rebuilt.
					SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile(); 
					
					//이벤트 상품  정보 초기화
					SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Clear();
					
					// 상점 유로 .
					SimpleJSON.JSONArray eventData =  jsonData["shopEvent"].AsArray;
					for(int i = 0; i < eventData.Count; i++)
					{
						count = 0;
						
						// Skips element 0 of each event row, so the bonus is read from index 1 and
						// the time from index 2.
						count++;
						
						CFileManger.mcd_ShopEventInfo	ShopEventInfo = new CFileManger.mcd_ShopEventInfo();
						
						ShopEventInfo.iEvent_Bonus = eventData[i].AsArray[count++].AsInt;						
						ShopEventInfo.iEvent_Time = eventData[i].AsArray[count].AsInt;
						
						
						SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Add(ShopEventInfo);	    	 
					}
					
					// Runs after the event list has been replaced, so the check sees the server's
					// current event rows.
					Singleton<CEventItemManager>.Instance.CheckItemEvent();
					
					//log
					if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemLotteryAllInfo());
					}
					
					// Clearing the flag releases the wait loop. At login IsBreak is also cleared
					// so the login flow continues; outside login the heart request log may be sent
					// as well.
					if(isLogin == true)
					{
						isBreakStoreDataToSeverDataToSever = false;
						SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					}
					else
					{

						if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true)
						{
							StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartRequestAllInfo());
						}

						isBreakStoreDataToSeverDataToSever = false;
					}
					
					emStoreDataToSever = emTCPResult.Success;
				}
				else
				{
					// On a failed request the player is marked offline and the flag is still
					// cleared, so the coroutine does not hang. During login IsBreak stays raised.
					Singleton<MyInfo>.Instance.isOnline = false;
					isBreakStoreDataToSeverDataToSever = false;
					
					if(isLogin == true)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
					}
					
					emStoreDataToSever = emTCPResult.Fail;
				}
			
			
			}
		));

		// One login check entry is popped once the request has finished, whatever the result.
		if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);

		// The callback clears the flag on both OK and failure, so this loop ends once the callback
		// has run.
		while(isBreakStoreDataToSeverDataToSever == true)
			yield return 0;
		
		yield return 0;
	}

    /// <summary>
    /// Builds a comma-joined list of strDB_Num values for played Facebook friends, such as
    /// "12,34,56". Without a Facebook login, or with no friends, it returns an empty string.
    /// </summary>
    private string GetFriendUID()
    {
        string strFriUID = string.Empty;

        if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true) 
        {
            if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
            {
                int iTemp = 0;
				foreach(CFileManger.mcd_FacebookUserInfo pFriendinfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo) 
                {
                    if(iTemp == 0)
                    {
                        strFriUID = pFriendinfo.strDB_Num;
                    }
                    else
                    {
                        strFriUID = strFriUID + "," + pFriendinfo.strDB_Num;
                    }
                    iTemp++;
                }
            }
        }
        return strFriUID;
    }


    #region DataChocie

    /// <summary>
    /// Picks the data choice to send. When the current choice is Chocie1, isSever true sends
    /// Chocie2 and false sends Chocie1; any other current choice is sent unchanged.
    /// </summary>
    public IEnumerator ChageSeverCnToSever(bool isSever)
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

        int nTmp = 0;
        if(_nDataChocie == (int)CDataDefine.emDataChocie.Chocie1)
        {
            if(isSever == true)
                nTmp = (int)CDataDefine.emDataChocie.Chocie2;
            else
                nTmp = (int)CDataDefine.emDataChocie.Chocie1;
        }
        else
        {
            nTmp = _nDataChocie;
        }

        


        // The previous Facebook key and previous UID default to "-1" when nothing is stored.
        string postData = "type=54" +
            "&uid=" + CFileManger.mcd_userInfo.strUser_no +
            "&fb=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1") +
            "&beforeUID=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforUid, "-1") +
            "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null) +
            "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) +
            "&ver=" + Singleton<MyGameInfo>.Instance.VER +
            "&os=" + Singleton<MyInfo>.Instance.myOS +
            "&dataChoice=" + nTmp;

        

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate (SimpleJSON.JSONNode jsonData, emWWWResult result)
         {

             SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

             if (result == emWWWResult.emWWWResult_OK)
             {
            // On success the stored previous UID is reset to "-1".
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforUid, "-1");
            

            /*연동 상황 대처 1. 이전 시나리오를 진행 중이였는지 체크. */
            if (Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
             {
                 //맵화면
                 SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = true;

             }



             /*4. 로컬, 서버 정보 불러오기 처리*/
             //서버인지 로컬인지 에 따라 분기.
             if (_nDataChocie == (int)CDataDefine.emDataChocie.Chocie1)
             {
                 //로컬
                 if (isSever == false)
                 {
                     // Choosing local data reloads user info from file and marks the type=54
                     // choice as made before the login flow is released.
                     SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
                     SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie = true;
                     SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                 }
                 //서버
                 else
                 {
                     SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                 }
             }
             else
             {
                 //회원탈퇴하고 다시 게임한걸로 판단.
                 CFileManger.mcd_userInfo.strUser_no ="-1";
                 SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie = true;
                 SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
             }

             Singleton<MyInfo>.Instance.isOnline = true;
         }
         else
         {
             Singleton<MyInfo>.Instance.isOnline = false;

             // On failure an alert is shown. Its OK button restarts this coroutine with the same
             // isSever and shows the indicator unless the title scene is loaded.
             SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, delegate (Map_Define.emAlertPopupType mPopupType, int nResult)
                 {
                     if (nResult == (int)CMainSceneManager.emKakaoPopupResult.emKakaoPopupResult_OK)
                     {
                         if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene) == false)
                         {
                             SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
                         }

                         StartCoroutine(ChageSeverCnToSever(isSever));
                     }

                 });
         }

         // Cleared after either branch. This method never sets the flag to true, so the loop below
         // waits only if other code raised it.
         isBreakChageSeverCnToSever = false;


     }
     ));

        while (isBreakChageSeverCnToSever == true)
            yield return 0;

        yield return 0;
    }
    #endregion

    #region Load
    /// <summary>
    /// 오프라인 로그인
    /// </summary>
    public void OffLineLogin()
    {
        // Hides the indicator and hands off to the offline login. StopAllCoroutines then ends
        // every coroutine on this component, including any sync still waiting on its flag.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

        SingletonNotCreate<CLoginWrapper>.Instance.OffLineLogin();
        StopAllCoroutines();
    }
    #endregion
}
