/*
 * Each public coroutine here posts one form-encoded request to the game server through
 * CWWWManager.POST, using a numeric type code plus basePostData, and handles the JSON reply in a
 * callback. Store purchases take two round trips: SendKakaoPurchaseItemDataToServer fetches the
 * transaction data and hands it to InappManager.Purchase_Item, and SendKakaoVerifyDataToServer
 * sends the resulting purchases back, then syncs user data, logs the charge, consumes the items
 * and shows reward popups. The other coroutines buy or use in-game items, refresh costumes,
 * search, and open episodes. Most of them share a pattern: a class-level isBreak flag is raised
 * before the request and cleared only on success, and a busy-wait loop holds the caller until it
 * clears. On a connection failure a popup lets the player retry by starting the same coroutine
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DraveLio.IAP;
using LitJson;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager>
{
	#region Main function
	/// <summary>
	/// Asks the server (type 10021) to prepare the store item at nIndex. On resultCode 0 it stores
	/// the transaction, product and application ids in mcd_purchaseItem, then starts the store
	/// purchase with the URL-decoded responseBody as its request options.
	/// </summary>
	public IEnumerator SendKakaoPurchaseItemDataToServer(int nIndex)
	{
		// With no loaded user info nothing is sent and no indicator is shown.
		if(CFileManger.mcd_userInfo == null)
			yield break;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

		string strMyip = GetMyIP();
		// The client IP is sent along with the item index, e.g. "type=10021" + basePostData +
		// "&idx=5&ip=" + the result of GetMyIP().
		string postData = "type=10021" + basePostData + "&idx=" + nIndex + "&ip=" + strMyip;
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever() ,postData , delegate(JSONNode jsonData, emWWWResult result)
		{
			// Set on every reply, whether the request succeeded or not.
			Singleton<MyInfo>.Instance.isOnline = true;
			if (result == emWWWResult.emWWWResult_OK) 
			{
				int nResult = jsonData["resultCode"].AsInt;
				if(nResult == 0 )
				{
					// These three ids are written before Purchase_Item runs.
					SingletonNotCreate<CFileManger>.Instance.mcd_purchaseItem.strTransactionId = ((string)jsonData[ReceivePurchaseItemJsonKey_TransactionId]);
					SingletonNotCreate<CFileManger>.Instance.mcd_purchaseItem.strProductId = ((string)jsonData[ReceivePurchaseItemJsonKey_productId]);
					SingletonNotCreate<CFileManger>.Instance.mcd_purchaseItem.strApplicationId = ((string)jsonData[ReceivePurchaseItemJsonKey_applicationId]);

					string strResposeBody = (string)jsonData ["responseBody"];
					// The server returns the purchase options URL-escaped, so they are decoded
					// before being handed to the store plugin.
					string strPurchaseItemRequestOption =  	WWW.UnEscapeURL(strResposeBody);
					
					// The index is stored on InappManager before the purchase call, so the index
					// is already set when the purchase runs.
					SingletonNotCreate<InappManager>.Instance.m_nIndex = nIndex;
					SingletonNotCreate<InappManager>.Instance.Purchase_Item(strPurchaseItemRequestOption);

					Singleton<MyInfo>.Instance.isOnline = true;
				}
				else if ( nResult == 12100 )
				{
					// Result code 12100 shows the server-check message; any other non-zero code
					// shows the item-not-available message.
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_ServerCheck);
				}
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NotAvailableItem);
				}
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				// On a transport failure the player gets a connect-fail popup, and choosing option
				// 1 starts a new request for the same index.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty ,(iType, iSelected) => 
				                                                                   {
					
					if (iSelected == 1)
					{
						StartCoroutine(SendKakaoPurchaseItemDataToServer (nIndex));
					}
				});
			}
		} ));
		// Waits one frame before the coroutine ends.
		yield return 0;
	}

	/// <summary>
	/// Sends completed store purchases to the server (type 10022) for verification. On Verify 0 it
	/// applies the synced user data, logs each charge, refreshes the UI, consumes the items in the
	/// store, and shows a reward popup that depends on pkgType.
	/// </summary>
	public IEnumerator SendKakaoVerifyDataToServer( List<Purchase> ListPurchase, bool isRetry = false)
	{
		if(CFileManger.mcd_userInfo == null)
			yield break;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

		// The purchases' JSON strings are joined with commas and no surrounding brackets, e.g. two
		// purchases give "{...},{...}". A null or empty list sends an empty body.
		string strJsonData = string.Empty;
		if( ListPurchase != null )
		{
			for (int iCount = 0; iCount < ListPurchase.Count; ++iCount) 
			{
				if (iCount == 0)
					strJsonData = ListPurchase [iCount].toJSONString ();
				else
					strJsonData += "," + ListPurchase [iCount].toJSONString ();
			}
		}

		// isRetry becomes retry=1 in the request, and the connect-fail popup below passes true
		// when it starts a new attempt.
		int nRetry = 0;
		if (isRetry == true)
			nRetry = 1;

		string postData = "type=10022" + basePostData + "&retry=" + nRetry + "&body=" + strJsonData + SendUserDataSyc ();
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			Singleton<MyInfo>.Instance.isOnline = true;
			if (result == emWWWResult.emWWWResult_OK) {
				// Success is read from the "Verify" key, not from "resultCode" as in the prepare
				// request.
				int nResult = jsonData["Verify"].AsInt;
				if(nResult == 0 )
				{
					// Ruby is sampled before the sync so the amount granted can be found
					// afterwards.
					long lStartRuby = CFileManger.mcd_userInfo.lUser_ruby;
					
					SetUserDataSyc(jsonData, true);

					// The gain is the ruby difference across SetUserDataSyc: e.g. 100 before and
					// 160 after gives 60, which is passed to the in-game buy popup.
					long lResultRuby = CFileManger.mcd_userInfo.lUser_ruby - lStartRuby;

					// The charge log is loaded before entries are appended and saved below.
					SingletonNotCreate<CLogFileManager>.Instance.LoadCashChargeInfoFile();

					// One record is built here with the fields shared by all transactions; the
					// loop below fills the fields that differ per transaction.
					CLogFileManager.mcd_CashChargeInfo mcd_cashinfo = new CLogFileManager.mcd_CashChargeInfo();
					mcd_cashinfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					mcd_cashinfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					mcd_cashinfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
					mcd_cashinfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
					mcd_cashinfo.strMarket = SingletonNotCreate<CNewLogDataManager>.Instance.GetMarket();

					// Each element of "tran" is an array of five values in fixed order: ruby
					// granted, pay amount as a string, item index, transaction id, market
					// transaction id.
					JSONArray tranArray = jsonData["tran"].AsArray;
					int iTranIndex = 0;
					for( int iCount = 0; iCount < tranArray.Count; ++iCount )
					{
						// iTranIndex is reset per row so each row is read from its first value.
						iTranIndex = 0;
						
						mcd_cashinfo.iGetRuby = tranArray[iCount].AsArray[iTranIndex++].AsInt;
						// The pay amount arrives as a string and is converted with float.Parse,
						// which throws if it is not a number.
						mcd_cashinfo.fPayAmount = float.Parse((string)(tranArray[iCount].AsArray[iTranIndex++]));	
						mcd_cashinfo.strItemIdx = (string)tranArray[iCount].AsArray[iTranIndex++];
						mcd_cashinfo.strReceiveUserID = string.Empty;
						mcd_cashinfo.strTID = (string)tranArray[iCount].AsArray[iTranIndex++];
						mcd_cashinfo.strMarketTID = (string)tranArray[iCount].AsArray[iTranIndex++];
						
						SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Add(mcd_cashinfo);
					}
					
					// The whole log is written out once after all transactions are added.
					SingletonNotCreate<CLogFileManager>.Instance.SaveCashChargeInfoFile();

					// The collected log is only uploaded when m_bSendLog is set.
					if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true){
						StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCashChargeAllInfo() );
					}

					Singleton<CEventItemManager>.Instance.CheckItemEvent();
					// When the in-game buy popup is open it gets the ruby gain; otherwise the map
					// UI and the top bar are refreshed.
					if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame != null )
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Finish_BuyRuby(lResultRuby);
					}
					else
					{
						// The map UI is only refreshed when both the loaded scene and
						// CSceneChageManager agree that the map scene is active.
						if( String.Equals(Application.loadedLevelName, "MapScene")  && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
						
						if( SingletonNotCreate<CGameUITopManager>.Instance != null)
							SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}

					if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop != null )
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop.GetComponent<Popup_KaKaoShop>().Check_ItemEvent();
					}
					
					// As with the purchase options, the consume options come URL-escaped and are
					// decoded before GetConsumeItems.
					string strResposeBody = (string)jsonData ["responseBody"];
					string strConsumeRequestOption = 	WWW.UnEscapeURL(strResposeBody);
					
					SingletonNotCreate<InappManager>.Instance.GetConsumeItems(strConsumeRequestOption);
					
					if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem != null )
					{
						SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem.GetComponent<KaKaoCheckBuyItem>().CloseAni_CreateSuccessRuby();
					}
					
					// Package state is reset before pkgType is handled, so a purchase without
					// package items leaves an empty list and a count of 0.
					int nKindNo = jsonData["pkgType"].AsInt;
					SingletonNotCreate<CFileManger>.Instance.m_nItemRewardType = nKindNo;
					SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount = 0;
					SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo.Clear();
					
					if(nKindNo == 0)
					{
						// pkgType 0, 65101, 65102 and 65103 show the purchase-finished message;
						// any other type not handled below shows no popup.
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_BuyFinish);
					}
					else if(nKindNo == 1)
					{
						// Only pkgType 1 sets the package day to 1; pkgType 2 reads the same item
						// list without it.
						SingletonNotCreate<CFileManger>.Instance.m_nPackageDay = 1;
						
						// Each package entry is a two-value array [item number, count], e.g. [12,
						// 3] adds item 12 three times and raises m_nItemAllCount by one.
						JSONArray itemArray = jsonData["pkgItem"].AsArray;
						JSONArray tmp = null;
						int iItemIndex = 0;
						for( int iCount = 0; iCount < itemArray.Count; ++iCount )
						{
							tmp = itemArray[iCount].AsArray;
							iItemIndex = 0;
							
							CFileManger.mcd_KakaoPackageItem mcd_item = new CFileManger.mcd_KakaoPackageItem();
							mcd_item.iItem_No = tmp[iItemIndex++].AsInt;
							mcd_item.iItem_Count = tmp[iItemIndex++].AsInt;
							SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo.Add(mcd_item);
							++SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount;
						}
						
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupEventItemReward();
					}
					else if(nKindNo == 2)
					{
						// Same parsing as pkgType 1, followed by the same reward popup.
						JSONArray itemArray = jsonData["pkgItem"].AsArray;
						JSONArray tmp = null;
						int iItemIndex = 0;
						for( int iCount = 0; iCount < itemArray.Count; ++iCount )
						{
							tmp = itemArray[iCount].AsArray;
							iItemIndex = 0;
							
							CFileManger.mcd_KakaoPackageItem mcd_item = new CFileManger.mcd_KakaoPackageItem();
							mcd_item.iItem_No = tmp[iItemIndex++].AsInt;
							mcd_item.iItem_Count = tmp[iItemIndex++].AsInt;
							
							SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo.Add(mcd_item);
							++SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount;
						}
						
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupEventItemReward();
					}
					else if(nKindNo == 65101)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_BuyFinish);
					}
					else if(nKindNo == 65102)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_BuyFinish);
					}
					else if(nKindNo == 65103)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_BuyFinish);
					}
					
					// Reached for every Verify 0 reply, whatever pkgType was.
					CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.BuyRuby );
					
					// Random.Range with int arguments excludes the upper bound, so stress rises by
					// 8 to 14 and is saved at once.
					SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(8, 15);
					SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
					
					Singleton<MyInfo>.Instance.isOnline = true;
				}
				else
				{
					// On a failed verification the server's ruby value, if present, replaces the
					// local one and is saved before the payment-error popup.
					string strRuby = (string)jsonData["ruby"];
					if( !string.IsNullOrEmpty(strRuby) )
					{
						CFileManger.mcd_userInfo.strUser_ruby = strRuby;
						CFileManger.SaveUserInfoFile();
					}
					
					if( String.Equals(Application.loadedLevelName, "MapScene")  && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					
					if( SingletonNotCreate<CGameUITopManager>.Instance != null)
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();

					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_PaymentError);
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				}
			}
			else {
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				// Choosing option 1 resends the same purchase list with isRetry true.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (iType, iSelected) => {
					
					if (iSelected == 1) {
						StartCoroutine(SendKakaoVerifyDataToServer(ListPurchase, true));
					}
				});
			}
		}));
		yield return 0;
	}

	/// <summary>
	/// Spends currency on an item (type 10023), sending the current map and play key, and applies
	/// the synced user data on success.
	/// </summary>
	public IEnumerator SendKakaoBuyItemToServer( int nItemindex )
	{
		// The flag is raised first and is cleared only by a successful reply; the wait loop at the
		// end depends on it.
		isBreakKakaoBuyItemToServer = true;
		if(CFileManger.mcd_userInfo == null)
			yield break;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

		int nEpisodeNo = 0;
		// Only items 551, 552 and 553 send an episode number, read from the stage list at index
		// iStage_max; all others send 0.
		if( nItemindex == 553 || nItemindex == 551 || nItemindex == 552 )
		{
			nEpisodeNo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max].iEpisode_Number;
		}
		string strplaykey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
		
		int nCurrent = CFileManger.mcd_userInfo.iStage_current;
		// iStage_current is used one-based here, so it must be at least 1 and no greater than the
		// stage list's count.
		string strMapIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [nCurrent - 1].strStage_Number;

		string postData = "type=10023" + basePostData + "&itemNo=" + nItemindex + "&episodeNo=" + nEpisodeNo + "&mapNo=" + strMapIndex + "&PlayKey=" + strplaykey + SendUserDataSyc ();
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			if (result == emWWWResult.emWWWResult_OK) {
				// The reply's user data is applied before the UI is refreshed, so the refresh
				// shows the new balances.
				SetUserDataSyc (jsonData, true);

				if (SingletonNotCreate<CMapUIManager>.Instance != null) SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				if (SingletonNotCreate<CGameUITopManager>.Instance != null) SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);

				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakKakaoBuyItemToServer = false;
			} else {
				// On failure the flag stays raised, so the wait below keeps the caller blocked
				// until an attempt started from the popup succeeds and clears the shared flag.
				isBreakKakaoBuyItemToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail,string.Empty ,(iType, iSelected) => 
				                                                                   {
					if (iSelected == 1)
					{
						StartCoroutine(SendKakaoBuyItemToServer (nItemindex));
					}
				});
			}
		}));
		// Checked once per frame; the POST has already finished, so this only loops after a failed
		// reply.
		while( isBreakKakaoBuyItemToServer )
			yield return 0;
		yield return 0;
	}

	/// <summary>
	/// Reports an item use (type 10024) with map number, dungeon level, play key and item number;
	/// unlike the other requests it does not show the indicator or offer a retry.
	/// </summary>
	public IEnumerator SendKakaoUseItemToServer( int nItemindex )
	{
		isBreakKakaoUseItemToServer = true;
		if(CFileManger.mcd_userInfo == null)
			yield break;

		string strplaykey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
		// Items 101 to 103 and 251 to 252 send "-1" instead of the current play key.
		if( nItemindex >=101 && nItemindex <=103 )
			strplaykey = "-1";
		else if( nItemindex >=251 && nItemindex <=252 )
			strplaykey = "-1";

		int nCurrent = CFileManger.mcd_userInfo.iStage_current;
		string strMapIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [nCurrent - 1].strStage_Number;

		string strIndunLevel = "-1";
		// Items 161 and 162 send the level reached from the block game's record as indunNo and
		// "-1" as mapNo; every other item sends indunNo "-1".
		if( nItemindex == 162 || nItemindex == 161 )
		{
			strIndunLevel = CInBlockGame.Instance.m_Record.m_ArrivalLev + "";
			strMapIndex = "-1" ;
		}

		string postData = "type=10024" + basePostData + "&mapNo=" + strMapIndex +"&indunNo="+ strIndunLevel + "&PlayKey=" + strplaykey + "&itemNo=" + nItemindex;
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			if (result == emWWWResult.emWWWResult_OK) {

				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);

				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakKakaoUseItemToServer = false;
			} else {
				// A failed reply also clears the flag, so the wait ends at once and the caller
				// continues without the use being recorded.
				isBreakKakaoUseItemToServer = false;
			}
		}));

		// Each pass waits one frame.
		while( isBreakKakaoUseItemToServer )
			yield return 0;
		yield return 0;
	}

	/// <summary>
	/// Downloads the player's costume slots and costume data (type 10025), merges them into the
	/// local files, updates slot prices, and may start the episode ticket timer.
	/// </summary>
	public IEnumerator SendKakaoCostumeListToServer()
	{
		isBreakKakaoCostumeListToServer = true;
		if(CFileManger.mcd_userInfo == null)
			yield break;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		string postData = "type=10025" + basePostData + SendUserDataSyc() ;
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			if (result == emWWWResult.emWWWResult_OK) {
				SetUserDataSyc (jsonData, true);

				// The openTime check only runs while the highest reached stage's line number is
				// below the defined maximum stage, i.e. not on the last line of stages.
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [CFileManger.mcd_userInfo.iStage_max-1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage )
				{
					string strOpenTime = string.Empty;
					long lTicketTime = 0L;
					if( string.IsNullOrEmpty( (string)jsonData["openTime"] ) == false )
					{
						strOpenTime = (string)jsonData["openTime"];
						// openTime is parsed with long.Parse, which throws on non-numeric text; a
						// value of 0 or less leaves the ticket state unchanged.
						lTicketTime  = long.Parse( strOpenTime );
						// A positive open time marks a new episode, clears the stored ticket time
						// and starts the ticket countdown from the server value.
						if( lTicketTime > 0L )
						{
							CEncPlayerPreData.SetEncString( Singleton<MyGameInfo>.Instance.keyEpisodeNew , "1" );

							CFileManger.mcd_userInfo.lTicketTime = 0L;
							Singleton<CTicketTimeManager>.Instance.Start_CheckTime( lTicketTime );
						}
					}
				}

				JSONArray slotArray = jsonData ["slotList"].AsArray;
				// Slots are loaded first so existing entries can be found and updated instead of
				// duplicated.
				SingletonNotCreate<CFileManger>.Instance.LoadCostumeSlotFile();
				for (int iCount = 0; iCount < slotArray.Count; ++iCount) {
					JSONArray tmpArray = slotArray [iCount].AsArray;
					int itmpIndex = 0;
					
					// The first value is peeked without advancing the index to look up the slot,
					// and then read again as iSlotIndex.
					int iSlot_no = tmpArray [itmpIndex].AsInt;
					CFileManger.mcd_CostumeSlot temp = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot (iSlot_no);
					if( temp == null ) temp = new CFileManger.mcd_CostumeSlot();
					
					temp.iSlotIndex = tmpArray [itmpIndex++].AsInt;
					temp.iDressIndex = tmpArray [itmpIndex++].AsInt;
					temp.iSlotState = tmpArray [itmpIndex++].AsInt;

					// Slot 0 must always have a dress: a missing or non-positive dress index
					// becomes 1001.
					if( temp.iSlotIndex == 0 && temp.iDressIndex <= 0 )
						temp.iDressIndex = 1001;
					
					SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot (temp);
				}
				SingletonNotCreate<CFileManger>.Instance.SaveCostumeSlotFile();

				JSONArray costumeArray = jsonData ["costumeList"].AsArray;
				// Costume rows follow a fixed order: dress index, gain index, four prices, four
				// boosters, two item triples, spine version, icon version, icon URL, skill kinds,
				// skill values, mana and move properties.
				SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();
				for (int iCount = 0; iCount < costumeArray.Count; ++iCount) 
				{
					JSONArray tmpArray = costumeArray [iCount].AsArray;
					int itmpIndex = 0;
					
					// As with slots, the dress index is peeked to find an existing entry before
					// fields are overwritten.
					int iDress_Index = tmpArray [itmpIndex].AsInt;
					CFileManger.mcd_CostumeData temp = SingletonNotCreate<CFileManger>.Instance.FindCostumeData (iDress_Index);
					if (temp == null)
						temp = new CFileManger.mcd_CostumeData ();
					
					temp.iDressIndex = tmpArray [itmpIndex++].AsInt;
					temp.iGainIndex = tmpArray [itmpIndex++].AsInt;
					temp.iBuyRubyPrice = tmpArray [itmpIndex++].AsInt;
					temp.iBuyGoldPrice = tmpArray [itmpIndex++].AsInt;
					temp.iBuySalePrice = tmpArray [itmpIndex++].AsInt;
					temp.iSellGoldPrice = tmpArray [itmpIndex++].AsInt;
					temp.fHeartBooster = tmpArray [itmpIndex++].AsFloat;
					temp.fHoldBooster = tmpArray [itmpIndex++].AsFloat;
					temp.fHammerBooster = tmpArray [itmpIndex++].AsFloat;
					temp.fBrushBooster = tmpArray [itmpIndex++].AsFloat;
					
					temp.iItemType1 = tmpArray [itmpIndex++].AsInt;
					temp.iItemCount1 = tmpArray [itmpIndex++].AsInt;
					temp.iItemAddCount1 = tmpArray [itmpIndex++].AsInt;

					temp.iItemType2 = tmpArray [itmpIndex++].AsInt;
					temp.iItemCount2 = tmpArray [itmpIndex++].AsInt;
					temp.iItemAddCount2 = tmpArray [itmpIndex++].AsInt;

					//201702 - 리소스 번들이 있을 경우 리소스가 있다고 확인
					if( temp.IsResource == true )
					{
						temp.IsDownLoad = true;
					}
					else
					{
						// The server's spine version is peeked before the index advances: a value
						// that differs from the stored one marks the costume as needing a
						// download, e.g. stored 3 and received 4.
						if( temp.iSpineVer != tmpArray[itmpIndex].AsInt )
							temp.IsDownLoad = false;
					}
					temp.iSpineVer = tmpArray [itmpIndex++].AsInt;

					// Icons follow the same rule with their own version, so a new icon version
					// alone triggers an icon download.
					if( temp.IsResourceIcon == true )
						temp.IsDownLoadIcon = true;
					else if( temp.iIconVer != tmpArray [itmpIndex].AsInt )
						temp.IsDownLoadIcon = false;
					
					temp.iIconVer = tmpArray [itmpIndex++].AsInt;
					temp.strIconURL = (string)tmpArray [itmpIndex++];
					
					// Skill kinds and values are parallel arrays; kind 1 sets color, 2 bubble, 3
					// jelly and 4 oil, and other kinds are ignored.
					JSONArray skillKindArray = tmpArray [itmpIndex++].AsArray;
					JSONArray skillValueArray = tmpArray [itmpIndex++].AsArray;
					for (int jCount = 0; jCount < skillKindArray.Count; jCount++) 
					{
						if( skillKindArray[jCount].AsInt == 1 )
						{
							temp.fSkillPercentColor = skillValueArray[jCount].AsFloat;
						}
						else if( skillKindArray[jCount].AsInt == 2 )
						{
							temp.fSkillPercentBubble = skillValueArray[jCount].AsFloat;
						}
						else if( skillKindArray[jCount].AsInt == 3 )
						{
							temp.fSkillPercentJelly = skillValueArray[jCount].AsFloat;
						}
						else if( skillKindArray[jCount].AsInt == 4 )
						{
							temp.fSkillPercentOil = skillValueArray[jCount].AsFloat;
						}
					}

					temp.fManaProperties = tmpArray [itmpIndex++].AsFloat;
					temp.iMoveProperties = tmpArray [itmpIndex++].AsInt;
					
					SingletonNotCreate<CFileManger>.Instance.AddCostumeData (temp);
				}
				SingletonNotCreate<CFileManger>.Instance.SaveCostumeDataFile();

				// slotPrice is a two-value array: regular slot price first, sale price second.
				CFileManger.mcd_userInfo.iSlotPrice = jsonData ["slotPrice"][0].AsInt;
				CFileManger.mcd_userInfo.iSlotSalePrice = jsonData ["slotPrice"][1].AsInt;
				
				CFileManger.SaveUserInfoFile();
				
				if (SingletonNotCreate<CMapUIManager>.Instance != null)
					SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);


				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakKakaoCostumeListToServer = false;
			} 
			else 
			{
				// A failure shows the use-item variant of the connect-fail popup and keeps the
				// caller waiting on the flag until a retry succeeds.
				isBreakKakaoCostumeListToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem,string.Empty ,(iType, iSelected) => 
				                                                                   {
					if (iSelected == 1)
					{
						StartCoroutine(SendKakaoCostumeListToServer ());
					}
				});
			}
		}));
		
		// Ends only once some attempt clears the shared flag.
		while( isBreakKakaoCostumeListToServer )
			yield return 0;
		yield return 0;
	}

	/// <summary>
	/// Sends a search request (type 10026) with only the base data and on success does no more than
	/// clear the indicator and the wait flag.
	/// </summary>
	public IEnumerator SendRavenSearchToServer()
	{
		isBreakRavenSearchToServer = true;
		if(CFileManger.mcd_userInfo == null)
			yield break;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		// No user data sync is sent, and none is applied from the reply.
		string postData = "type=10026" + basePostData ;
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			if (result == emWWWResult.emWWWResult_OK) {
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				
				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakRavenSearchToServer = false;
			} else {
				isBreakRavenSearchToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem,string.Empty ,(iType, iSelected) => 
				                                                                   {
					if (iSelected == 1)
					{
						StartCoroutine(SendRavenSearchToServer ());
					}
				});
			}
		}));
		// Same per-frame wait as the other requests; a failed reply keeps it going until a retried
		// request succeeds.
		while( isBreakRavenSearchToServer )
			yield return 0;
		yield return 0;
	}


	/// <summary>
	/// Opens or refreshes an episode (type 10030) and stores the three episode ticket values
	/// returned for it.
	/// </summary>
	public IEnumerator SendKakaoEpisodeInfoToServer( int nItemindex )
	{
		isBreakKakaoEpisodeInfoToServer = true;
		if(CFileManger.mcd_userInfo == null)
			yield break;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);

		string postData = "type=10030" + basePostData + "&episodeNo=" + nItemindex + SendUserDataSyc();
		yield return StartCoroutine (Singleton<CWWWManager>.Instance.POST (SelecedUrlGameSever (), postData, delegate (JSONNode jsonData, emWWWResult result) {
			if (result == emWWWResult.emWWWResult_OK) {

				//에피지소드 오픈 했을 경우
				if( SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [CFileManger.mcd_userInfo.iStage_max-1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage )
				{
					// Same open-time handling as the costume request: a positive openTime starts
					// the ticket countdown and marks a new episode.
					string strOpenTime = string.Empty;
					long lTicketTime = 0L;
					if( string.IsNullOrEmpty( (string)jsonData["openTime"] ) == false )
					{
						strOpenTime = (string)jsonData["openTime"];
						lTicketTime  = long.Parse( strOpenTime );
						if( lTicketTime > 0L )
						{
							CEncPlayerPreData.SetEncString( Singleton<MyGameInfo>.Instance.keyEpisodeNew , "1" );
							
							CFileManger.mcd_userInfo.lTicketTime = 0L;
							Singleton<CTicketTimeManager>.Instance.Start_CheckTime( lTicketTime );
						}
					}
				}

				// The ticket strings are stored before SetUserDataSyc runs and saved with the
				// episode file below.
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData ["episodeTicket1"];
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData ["episodeTicket2"];
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData ["episodeTicket3"];

				SetUserDataSyc (jsonData, true);

				// Written after the sync so the saved episode file holds the new ticket values.
				SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
				if (SingletonNotCreate<CMapUIManager>.Instance != null) SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				if (SingletonNotCreate<CGameUITopManager>.Instance != null) SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				
				Singleton<MyInfo>.Instance.isOnline = true;
				isBreakKakaoEpisodeInfoToServer = false;
			} 
			else 
			{
				// Keeping the flag raised holds the caller until a retry from the popup succeeds.
				isBreakKakaoEpisodeInfoToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem,string.Empty ,(iType, iSelected) => 
				                                                                   {
					if (iSelected == 1)
					{
						StartCoroutine(SendKakaoEpisodeInfoToServer (nItemindex));
					}
				});
			}
		}));
		// Checked every frame until a successful reply clears the flag.
		while( isBreakKakaoEpisodeInfoToServer )
			yield return 0;
		yield return 0;
	}

	#endregion
}
