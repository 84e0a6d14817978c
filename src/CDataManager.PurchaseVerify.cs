/*
 * Runs the data manager's server round trips as Unity coroutines. Each one posts a form string
 * through CWWWManager.POST and applies the JSON reply to the shared singletons and their save
 * files. The round trips cover purchase verification, costume deals and episode info, plus a money
 * sync that chains a game-data send and a store-data send before it resumes a caller's coroutine.
 * Verify, costume and episode requests show the loading indicator first; on failure they hide it,
 * mark the player offline and offer a connect-fail popup whose confirm result (1) restarts the
 * same request. Replies are read by array position, so the server's field order within each row
 * must match the reads below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DraveLio;
using DraveLio.IAP;
using SimpleJSON;

public partial class CDataManager : Singleton<CDataManager> {

	/// <summary>
	/// Needs a loaded user record; without one it stops before showing the indicator or sending
	/// anything. isRetry only sets the retry field of the request, and the failure popup restarts
	/// this method with it set to true.
	/// </summary>
	public IEnumerator SendVerifyDataToSever(List< Purchase > ListPurchase, bool isRetry) {
		if(CFileManger.mcd_userInfo == null)
			yield break;

		// 2014. 08. 26 - 서버의 Verify 과정에서 로딩표시를 해주도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( true, false);

		// Joins each purchase's JSON with commas and no enclosing brackets, so purchases A and B
		// give "A,B"; a null or empty list sends no purchase JSON.
		string strJsonData = string.Empty;
		if (ListPurchase != null) {
			int iCount = 0;
			while (iCount < ListPurchase.Count) {

				if (iCount == 0) {
					strJsonData = ListPurchase[iCount].toJSONString();
				}
				else {
					strJsonData += "," + ListPurchase[iCount].toJSONString();
				}

				iCount = iCount + 1;
			}
		}

		int nRetry = 0;

		if (isRetry) {
			nRetry = 1;
		}

		// Request type 22 carries the user number, the stored hash key, the purchase body,
		// version, OS, the client's current ruby string and the retry flag, concatenated as they
		// are.
		var postData = "type="    + 22 +
						"&uid="   + CFileManger.mcd_userInfo.strUser_no +
						"&auth="  + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey) +
						"&body="  + strJsonData +
						"&ver="   + Singleton<MyGameInfo>.Instance.VER +
						"&os="    + Singleton<MyInfo>.Instance.myOS +
						"&ruby="  + CFileManger.mcd_userInfo.strUser_ruby+
						"&retry=" + nRetry;

		// The lambda handles the reply: a Verify value of 0 applies the purchase, and any other
		// value only resyncs rubies and reports the item as unavailable.
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.POST( this.SelecedUrlGameSever(), postData, ( JSONNode jsonData, emWWWResult result ) => {
			if (result == emWWWResult.emWWWResult_OK) {
				var iVerify = jsonData["Verify"].AsInt;

				if (iVerify == 0) {
					// The server's NowRuby replaces the local ruby string and is saved at once,
					// before the logs and shop lists are rebuilt.
					string strNowRuby = (string)jsonData["NowRuby"];				
					CFileManger.mcd_userInfo.strUser_ruby = strNowRuby;
					CFileManger.SaveUserInfoFile();

					// The cash-charge log is loaded before appending so new rows join the stored
					// ones; the shared fields are set once here and each tran row then fills the
					// per-transaction fields.
					SingletonNotCreate<CLogFileManager>.Instance.LoadCashChargeInfoFile();
					CLogFileManager.mcd_CashChargeInfo cashInfo = new CLogFileManager.mcd_CashChargeInfo();
					cashInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					cashInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					cashInfo.iLogin_OS = (int)Singleton<MyInfo>.Instance.myOS;
					cashInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
					cashInfo.strMarket = SingletonNotCreate<CNewLogDataManager>.Instance.GetMarket();

					var arrTran = jsonData["tran"].AsArray;

					int Nidx = 0;
					// Each tran row is read by position: rubies gained, pay amount as a string
					// parsed to float, item index, transaction id, market transaction id. Nidx is
					// reset per row so every row starts at element 0.
					for ( int i = 0 ; i < arrTran.Count ; i++ ){
						Nidx = 0;

						cashInfo.iGetRuby = arrTran[i].AsArray[Nidx++].AsInt;
						cashInfo.fPayAmount = float.Parse((string)arrTran[i].AsArray[Nidx++]);
						cashInfo.strItemIdx = (string)arrTran[i].AsArray[Nidx++];
						cashInfo.strReceiveUserID = string.Empty;
						cashInfo.strTID = (string)arrTran[i].AsArray[Nidx++];
						cashInfo.strMarketTID = (string)arrTran[i].AsArray[Nidx++];

						SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Add(cashInfo);
					}

					SingletonNotCreate<CLogFileManager>.Instance.SaveCashChargeInfoFile();

					Nidx = 0;
					// Each shop list is cleared before it is refilled, so the server's list
					// replaces the local one rather than adding to it.
					SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();

					var arrShopRuby = jsonData["shopRuby"].AsArray;
					// Rows hold six values in order: product number, count, price, type, bonus and
					// total count; the total arrives as a float and is truncated, so 12.7 becomes
					// 12.
					for ( int i = 0 ; i < arrShopRuby.Count ; i++ ){
						Nidx = 0;

						CFileManger.mcd_ShopInfo shopInfo1 = new CFileManger.mcd_ShopInfo();
						shopInfo1.iProduct_no = arrShopRuby[i].AsArray[Nidx++].AsInt;
						shopInfo1.iProduct_Count = arrShopRuby[i].AsArray[Nidx++].AsInt;
						shopInfo1.fProduct_Price = arrShopRuby[i].AsArray[Nidx++].AsFloat;
						shopInfo1.iProduct_Type = arrShopRuby[i].AsArray[Nidx++].AsInt;
						shopInfo1.iProduct_Bonus = arrShopRuby[i].AsArray[Nidx++].AsInt;
						shopInfo1.iProduct_AllCount = (int)arrShopRuby[i].AsArray[Nidx++].AsFloat;

						SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(shopInfo1);
					}

					Nidx = 0;
					SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Clear();

					var arrShopGold = jsonData["shopGold"].AsArray;
					// Gold rows use the same six-value layout as ruby rows.
					for ( int i = 0 ; i < arrShopGold.Count ; i++ ){
						Nidx = 0 ;

						CFileManger.mcd_ShopInfo shopInfo2 = new CFileManger.mcd_ShopInfo();
						shopInfo2.iProduct_no = arrShopGold[i].AsArray[Nidx++].AsInt;
						shopInfo2.iProduct_Count = arrShopGold[i].AsArray[Nidx++].AsInt;
						shopInfo2.fProduct_Price = arrShopGold[i].AsArray[Nidx++].AsFloat;
						shopInfo2.iProduct_Type = arrShopGold[i].AsArray[Nidx++].AsInt;
						shopInfo2.iProduct_Bonus = arrShopGold[i].AsArray[Nidx++].AsInt;
						shopInfo2.iProduct_AllCount = (int)arrShopGold[i].AsArray[Nidx++].AsFloat;

						SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Add(shopInfo2);
					}

					// The unlimited-heart value is applied only when the reply carries a non-empty
					// value under that key; otherwise the current value and the heart timer are
					// left alone.
					if (jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited].Value.Length > 0) {
						CFileManger.mcd_userInfo.strHeart_unlimited = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart_unlimited];

						// A negative count other than -999 is clamped to 0; a positive count tops
						// hearts up to at least 5 and saves, so 3 hearts become 5 while 7 stay 7.
						if (CFileManger.mcd_userInfo.iHeart_unlimited < 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999) {
							CFileManger.mcd_userInfo.iHeart_unlimited = 0; 
						}
						else {
							if (CFileManger.mcd_userInfo.iHeart_unlimited > 0) {
								if (CFileManger.mcd_userInfo.iHeart < 5) {
									CFileManger.mcd_userInfo.iHeart = 5; 
									CFileManger.SaveUserInfoFile();
								}
							}
						}
						// Restarts the heart timer checks after the new unlimited value is in
						// place.
						SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
					}

					Nidx = 0;
					SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();


					var arrShopHeart = jsonData["shopHeart"].AsArray;
					// Heart rows share the six-value layout; SaveShopInfoFile then writes the shop
					// lists once the ruby, gold and heart lists have been rebuilt.
					for ( int i = 0 ; i < arrShopHeart.Count ; i++ ){
						Nidx = 0 ;

						CFileManger.mcd_ShopInfo shopInfo3 = new CFileManger.mcd_ShopInfo();
						shopInfo3.iProduct_no = arrShopHeart[i].AsArray[Nidx++].AsInt;
						shopInfo3.iProduct_Count = arrShopHeart[i].AsArray[Nidx++].AsInt;
						shopInfo3.fProduct_Price = arrShopHeart[i].AsArray[Nidx++].AsFloat;
						shopInfo3.iProduct_Type = arrShopHeart[i].AsArray[Nidx++].AsInt;
						shopInfo3.iProduct_Bonus = arrShopHeart[i].AsArray[Nidx++].AsInt;
						shopInfo3.iProduct_AllCount = (int)arrShopHeart[i].AsArray[Nidx++].AsFloat;

						SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(shopInfo3);	
					}
					
					SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile();

					
					Nidx = 0;
					SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Clear();

					var arrShopEvent = jsonData["shopEvent"].AsArray;
					// Event rows skip their first element; the second is the bonus and the third
					// the time, read without advancing Nidx.
					for ( int i = 0 ; i < arrShopEvent.Count ; i++ ){
						Nidx = 0 ;
						CFileManger.mcd_ShopEventInfo shopInfo4 = new CFileManger.mcd_ShopEventInfo();
						Nidx++;
						shopInfo4.iEvent_Bonus = arrShopEvent[i].AsArray[Nidx++].AsInt;
						shopInfo4.iEvent_Time = arrShopEvent[i].AsArray[Nidx].AsInt;

						SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Add(shopInfo4);	
					}

					// Cash-charge logs are sent to the server only when m_bSendLog is on; they are
					// saved locally either way.
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCashChargeAllInfo());
					}

					Singleton<CEventItemManager>.Instance.CheckItemEvent();

					// The map UI is refreshed only when both the loaded Unity level and the scene
					// manager's type say MapScene; the top bar is refreshed whenever its instance
					// exists.
					if (Application.loadedLevelName.Equals("MapScene") == true 
						&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene) {
						// 큰 UI를 사용하는 씬일때만 갱신한다. MapScene 0828 add 
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}

					if (SingletonNotCreate<CGameUITopManager>.Instance != null) {
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
					}

					string strProductID = (string)jsonData[string.Empty];	
					
					SingletonNotCreate<InappManager>.Instance.GetConsumeItems(strProductID);

					// Both branches run the same steps: a monthly value of 1 is stored, and any
					// other value shows the purchase-finished popup instead.
					if( SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby ){
						int nEventMonthly = jsonData["monthly"].AsInt;
						if( nEventMonthly == 1 )
							Singleton<MyGameInfo>.Instance.m_nEventMonthly = nEventMonthly;
						else
							SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage( Map_Define.emTextPopupType.emTextPopupType_BuyFinish );
					}else{
						int nEventMonthly = jsonData["monthly"].AsInt;
						if( nEventMonthly == 1 )
							Singleton<MyGameInfo>.Instance.m_nEventMonthly = nEventMonthly;
						else
							SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage( Map_Define.emTextPopupType.emTextPopupType_BuyFinish );
						
						
					}
					CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.BuyRuby );

					// Random.Range with int arguments excludes the upper bound, so stress rises by
					// 8 to 14 per verified purchase before it is saved.
					SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(8, 15);
					SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();

					Singleton<MyInfo>.Instance.isOnline = true;
				}
				else {
					// A rejected verification still takes the server's ruby count, refreshes the
					// money displays, shows the not-available popup and hides the indicator.
					string strNowRuby = (string)jsonData["NowRuby"];					
					CFileManger.mcd_userInfo.strUser_ruby = strNowRuby;
					CFileManger.SaveUserInfoFile();

					if (Application.loadedLevelName.Equals("MapScene") == true 
						&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene) {
						// 큰 UI를 사용하는 씬일때만 갱신한다. MapScene 0828 add 
						SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
					}

					if (SingletonNotCreate<CGameUITopManager>.Instance != null) {
						SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();						
					}

					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage( Map_Define.emTextPopupType.emTextPopupType_NotAvailableItem );

					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);
				}
			}
			else {
				// A failed request marks the player offline; confirming the popup (result 1)
				// starts a new verification of the same purchases with retry=1, and any other
				// choice starts nothing.
				Singleton<MyInfo>.Instance.isOnline = false;

				// 2014. 08. 26 - 서버의 Verify 과정에서 로딩표시를 해주도록 수정
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);	

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
					if( nResult == 1 ){
						StartCoroutine( SendVerifyDataToSever( ListPurchase, true ));
					}
				});
			}			 
		}));

		// Yields one more frame before the coroutine ends.
		yield return (int)0;
	}

	/// <summary>
	/// Shows the indicator, sends game data, and then holds routine back until the store-data step
	/// sets IsBreakMoneySyncToServer; routine starts only after both sends report result 1.
	/// </summary>
	public IEnumerator SendMoneySyncToServer(IEnumerator routine) {
		// 2014. 08. 26 - Money Sync 과정에서 로딩표시를 해주도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( true, false);

		// Cleared before the sends start, so a true value left from an earlier sync cannot end the
		// wait below at once.
		IsBreakMoneySyncToServer = false;

		yield return StartCoroutine( SendGameDataToSever(false, this.Callback_GameDataToSever));

		while(!IsBreakMoneySyncToServer) yield return (int)0;
		// 2014. 09. 09 - 종료 조건 추가
		StartCoroutine( routine );
	}

	/// <summary>
	/// Result 1 moves on to the store-data send; result 0 offers a retry of the game-data send
	/// through the popup; any other value starts nothing, so the wait in SendMoneySyncToServer
	/// stays pending.
	/// </summary>
	public void Callback_GameDataToSever(int result) {
		if(result == 1) {
			StartCoroutine( SendStoreDataToSever(false, Callback_StoreDataToSever) );
		} else if(result == 0) {
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
				if( nResult == 1 ){
					StartCoroutine( Singleton<CDataManager>.Instance.SendGameDataToSever(false, Callback_GameDataToSever) );
				}
			});
		}
	}

	/// <summary>
	/// Result 1 releases the money-sync wait; result 0 offers a retry of only the store-data send,
	/// since the game data already went through.
	/// </summary>
	public void Callback_StoreDataToSever(int result) {
		if(result == 1) {
			IsBreakMoneySyncToServer = true;
		} else if(result == 0) {
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
				if( nResult == 1 ){
					StartCoroutine( Singleton<CDataManager>.Instance.SendStoreDataToSever(false, Callback_StoreDataToSever) );
				}
			});
		}
	}


	/// <summary>
	/// Builds a costume deal request (type 25) from MyInfo's deal type, selected slot and preview
	/// dress, plus the client's ruby, gold and heart counts; the reply goes to
	/// ReceiveCostumePossessionToClient.
	/// </summary>
	public IEnumerator SendCostumePossessionToServer() {
		// 2014. 08. 26 - 서버의 Costume 정보 Sync 과정에서 로딩표시를 해주도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( true, false);

		StringBuilder sb = CUtil.GetStringBuilder();
		// Defaults are slot -1 and the preview dress, used for deal types other than Equip, Sell
		// and Slot.
		int slotIndex = -1;
		int dressIndex = Singleton<MyInfo>.Instance.PreviewDressIndex;

		// Equip and Sell act on the selected slot, so the dress sent is the one found in that
		// slot.
		if( Singleton<MyInfo>.Instance.eDressDealType == emDressDealType.Equip || Singleton<MyInfo>.Instance.eDressDealType == emDressDealType.Sell ) {
			slotIndex = Singleton<MyInfo>.Instance.SelectSlotIndex;
			dressIndex = SingletonNotCreate<CFileManger>.Instance.FindCostumeDressIndex( slotIndex );
		}

		// A Slot deal sends the locked slot index with the fixed dress value 1991.
		if( Singleton<MyInfo>.Instance.eDressDealType == emDressDealType.Slot ) {
			slotIndex = SingletonNotCreate<CFileManger>.Instance.GetCostumeLockSlotIndex();
			dressIndex = 1991;
		}

		string postData = sb.Append("type=").		Append(25)
						.Append("&uid=").			Append(CFileManger.mcd_userInfo.strUser_no)
						.Append("&auth=").			Append(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey))
						.Append("&deal=").			Append((int)Singleton<MyInfo>.Instance.eDressDealType)
						.Append("&no=").			Append(dressIndex)
						.Append("&slot=").			Append(slotIndex)
						.Append("&ruby=").			Append(CFileManger.mcd_userInfo.lUser_ruby)
						.Append("&gold=").			Append(CFileManger.mcd_userInfo.lUser_gold)
						.Append("&heart=").			Append(CFileManger.mcd_userInfo.iHeart)
						.Append("&ver=").			Append(Singleton<MyGameInfo>.Instance.VER)
						.Append("&os=").			Append(Singleton<MyInfo>.Instance.myOS).ToString();

		yield return StartCoroutine( Singleton<CWWWManager>.Instance.POST( this.SelecedUrlGameSever(), postData, this.ReceiveCostumePossessionToClient ));
	}

	/// <summary>
	/// Hides the indicator first. On success it loads the costume data, updates slots and logs when
	/// result is 1, and applies the post-deal character changes for any result; on failure it
	/// offers to resend the request.
	/// </summary>
	void ReceiveCostumePossessionToClient( JSONNode jsonData, emWWWResult emResult ) {
		// 2014. 08. 26 - 서버의 Costume 정보 Sync 과정에서 로딩표시를 해주도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);

		if ( emResult == emWWWResult.emWWWResult_OK ) {
			SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();

			// The deal, slotChoice and slotBuyChoice are read even when result is not 1, because
			// the steps after the result block use them too.
			emDressDealType mDealType = (emDressDealType)jsonData[		"deal"].AsInt;
			int		iResult =			jsonData[						"result"].AsInt;
			int		iSlotChoice =		jsonData[						"slotChoice"].AsInt;
			int		iSlotBuyChoice =	jsonData[						"slotBuyChoice"].AsInt;

			JSONArray arrSlotInfo =		jsonData[						"slotList"].AsArray;

			if ( iResult == 1 ) {
				SingletonNotCreate<CFileManger>.Instance.LoadCostumeSlotFile();

				// Each slot row is [slot index, dress index, state]; the lookup reads element 0
				// and the first assignment reads it again, so the slot found and the index written
				// agree.
				for ( int i = 0; i < arrSlotInfo.Count; i++ ) {
					JSONArray arrSlotInfoDetail = arrSlotInfo[ i ].AsArray;
					int			idx1 = 0;

					int			iSlotIndex1 =							arrSlotInfoDetail[ idx1 ].AsInt;
					CFileManger.mcd_CostumeSlot mcd_CostumeSlot1 =		SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot( iSlotIndex1 );

					// A slot the client does not have yet is created from the row.
					if ( mcd_CostumeSlot1 == null ) {
						mcd_CostumeSlot1 = new CFileManger.mcd_CostumeSlot();
					}

					mcd_CostumeSlot1.iSlotIndex =		arrSlotInfoDetail[ idx1++ ].AsInt;
					mcd_CostumeSlot1.iDressIndex =		arrSlotInfoDetail[ idx1++ ].AsInt;
					mcd_CostumeSlot1.iSlotState =		arrSlotInfoDetail[ idx1++ ].AsInt;

					// Slot 0 with no dress (0 or less) gets dress 1001.
					if ( mcd_CostumeSlot1.iSlotIndex == 0 && mcd_CostumeSlot1.iDressIndex <= 0 ) {
						mcd_CostumeSlot1.iDressIndex = 1001;
					}
                    SingletonNotCreate<CFileManger>.Instance.AddCostumeSlot(mcd_CostumeSlot1);
				}

				SingletonNotCreate<CFileManger>.Instance.SaveCostumeSlotFile();

				// Init only sets the costume tutorial flag; other deals update the user's slot and
				// save it.
				if( mDealType == emDressDealType.Init ) {
					CFileManger.mcd_userInfo.iCoustume_Tutorial = 1;
				} else {
					// If the user is on the selected slot, selling it moves both values to slot 0
					// and any other deal moves them to slotChoice; otherwise both follow
					// slotChoice. Example: on slot 2, selling slot 2 leaves slot 0.
					if( CFileManger.mcd_userInfo.iSlotIndex == Singleton<MyInfo>.Instance.SelectSlotIndex ) {
						if( mDealType == emDressDealType.Sell ) {
							CFileManger.mcd_userInfo.iSlotIndex = 0;
							Singleton<MyInfo>.Instance.SelectSlotIndex = 0;
						} else {
							CFileManger.mcd_userInfo.iSlotIndex = iSlotChoice;
							Singleton<MyInfo>.Instance.SelectSlotIndex = iSlotChoice;
						}
					} else {
						CFileManger.mcd_userInfo.iSlotIndex = iSlotChoice;
						Singleton<MyInfo>.Instance.SelectSlotIndex = iSlotChoice;
					}

					CFileManger.SaveUserInfoFile();
				}

				// Init and Buy append a buy log for the dress now in slotChoice; the log file is
				// loaded first so the new row joins the stored rows.
				if( mDealType == emDressDealType.Init || mDealType == emDressDealType.Buy ) {
					SingletonNotCreate<CLogFileManager>.Instance.LoadCharacterBuyInfoFile();

					CFileManger.mcd_CostumeSlot mcd_CostumeSlot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot( iSlotChoice );
					int	iCharacterBuyIdx =			mcd_CostumeSlot.iDressIndex;
					CFileManger.mcd_CostumeData mcd_CostumeData = SingletonNotCreate<CFileManger>.Instance.FindCostumeData( iCharacterBuyIdx );

					CLogFileManager.mcd_CharacterBuyInfo characterBuyLog = new CLogFileManager.mcd_CharacterBuyInfo();
					characterBuyLog.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					characterBuyLog.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					characterBuyLog.iLogin_OS = (int)Singleton<MyInfo>.Instance.myOS;

					characterBuyLog.iCharacterIdx = mcd_CostumeSlot.iDressIndex;

					// A sale price above 0 is charged in whichever currency has a list price, gold
					// first: a sale of 80 with a gold price of 100 logs 80 gold and 0 rubies.
					// Without a sale the gold price wins over the ruby price, and Init then zeroes
					// both.
					if( mcd_CostumeData.iBuySalePrice > 0 ) {
						if( mcd_CostumeData.iBuyGoldPrice > 0 ) {
							characterBuyLog.iUseGold = mcd_CostumeData.iBuySalePrice;
							characterBuyLog.iUseRuby = 0;
						} else if( mcd_CostumeData.iBuyRubyPrice > 0 ) {
							characterBuyLog.iUseGold = 0;
							characterBuyLog.iUseRuby = mcd_CostumeData.iBuySalePrice;
						}
					} else {
						if( mcd_CostumeData.iBuyGoldPrice > 0 ) {
							characterBuyLog.iUseGold = mcd_CostumeData.iBuyGoldPrice;
							characterBuyLog.iUseRuby = 0;
						} else if( mcd_CostumeData.iBuyRubyPrice > 0 ) {
							characterBuyLog.iUseGold = 0;
							characterBuyLog.iUseRuby = mcd_CostumeData.iBuyRubyPrice;
						}
					}
					if( mDealType == emDressDealType.Init ) {
						characterBuyLog.iUseGold = 0;
						characterBuyLog.iUseRuby = 0;
					}

					characterBuyLog.strMyGold = CFileManger.mcd_userInfo.strUser_gold;
					characterBuyLog.strMyRuby = CFileManger.mcd_userInfo.strUser_ruby;

					SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Add(characterBuyLog);

					SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterBuyInfoFile();

					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCharacterBuyAllInfo());
					}

				} else if( mDealType == emDressDealType.Sell ) { 
					// When the slot update left the user on slot 0, the default costume is set up
					// in a separate coroutine.
					if( CFileManger.mcd_userInfo.iSlotIndex == 0 ) {
						StartCoroutine(this.Cor_SetDefaultCostume());
					}

					SingletonNotCreate<CLogFileManager>.Instance.LoadCharacterSellInfoFile();

					// The sell log records the dress found in slotChoice and that costume's sell
					// gold price.
					CFileManger.mcd_CostumeSlot mcd_CostumeSlot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot( iSlotChoice );
					int	iCharacterSellIdx =			mcd_CostumeSlot.iDressIndex;
					CFileManger.mcd_CostumeData mcd_CostumeData = SingletonNotCreate<CFileManger>.Instance.FindCostumeData( iCharacterSellIdx );

					CLogFileManager.mcd_CharacterSellInfo characterSellLog = new CLogFileManager.mcd_CharacterSellInfo();
					characterSellLog.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					characterSellLog.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					characterSellLog.iLogin_OS = (int)Singleton<MyInfo>.Instance.myOS;
					characterSellLog.iCharacterIdx = mcd_CostumeSlot.iDressIndex;
					characterSellLog.iGetGold = mcd_CostumeData.iSellGoldPrice;

					SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Add(characterSellLog);

					SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterSellInfoFile();

					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCharacterSellAllInfo());
					}
				} else if( mDealType == emDressDealType.Equip ) {

					// Equip logs the dress in slotChoice as the new character.
					SingletonNotCreate<CLogFileManager>.Instance.LoadCharacterChangeInfoFile();

					CFileManger.mcd_CostumeSlot mcd_CostumeSlot = SingletonNotCreate<CFileManger>.Instance.FindCostumeSlot( iSlotChoice );

					CLogFileManager.mcd_CharacterChangeInfo characterChangeLog = new CLogFileManager.mcd_CharacterChangeInfo();
					characterChangeLog.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					characterChangeLog.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					characterChangeLog.iLogin_OS = (int)Singleton<MyInfo>.Instance.myOS;
					characterChangeLog.iCharacterIdx = mcd_CostumeSlot.iDressIndex;

					SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Add(characterChangeLog);
					SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterChangeInfoFile();

					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) {
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCharacterChangeAllInfo());
					}
				}

				SingletonNotCreate<CHeartManager>.Instance.Set_BoosterTime();

				// The money array is read by position as ruby, gold and hearts and overwrites the
				// client's counts before the money displays refresh.
				JSONArray arrAssetInfo =	jsonData[						"money"].AsArray;

				int idx2 = 0;
				CFileManger.mcd_userInfo.lUser_ruby =	arrAssetInfo[ idx2++ ].AsInt;
				CFileManger.mcd_userInfo.lUser_gold =	arrAssetInfo[ idx2++ ].AsInt;
				CFileManger.mcd_userInfo.iHeart =		arrAssetInfo[ idx2++ ].AsInt;

				if (Application.loadedLevelName.Equals("MapScene") == true 
					&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene) {
					// 큰 UI를 사용하는 씬일때만 갱신한다. MapScene 0828 add 
					SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
				}

				if (SingletonNotCreate<CGameUITopManager>.Instance != null) {
					SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
				}
			}

			// Steps from here run for every successful reply, whether or not result was 1.
			SingletonNotCreate<CFileManger>.Instance.SaveCostumeDataFile();

			// After a Buy, the selection moves to slotBuyChoice; Sell and Equip swap the shown
			// character, and Equip also renews the heart animation when a map manager exists.
			if( mDealType == emDressDealType.Buy ) { 
				Singleton<MyInfo>.Instance.SelectSlotIndex = iSlotBuyChoice;
            } else if (mDealType == emDressDealType.Sell) {
                CMapSelectCharacterManager.ChangeCharacter();
			}

			if( mDealType == emDressDealType.Equip ) {
				if(SingletonNotCreate<CMapManager>.Instance != null){
					SingletonNotCreate<CMapManager>.Instance.RenewalHeartAnimation();
				}
                CMapSelectCharacterManager.ChangeCharacter();
			}

			SingletonNotCreate<CMainSceneManager>.Instance.RenewalPossession();

			// 2014. 08. 26 - 서버의 Costume 정보 Sync 과정에서 로딩표시를 해주도록 수정
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);

			Singleton<MyInfo>.Instance.isOnline = true;
		}
		else {
			Singleton<MyInfo>.Instance.isOnline = false;

			// 2014. 08. 26 - 서버의 Costume 정보 Sync 과정에서 로딩표시를 해주도록 수정
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);

			// The Init deal uses its own connect-fail popup; both popups resend on result 1, and
			// the resend rebuilds the request from MyInfo's current deal state.
			if( Singleton<MyInfo>.Instance.eDressDealType == emDressDealType.Init ) {
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailCostume, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
					if( nResult == 1 ){
						StartCoroutine( Singleton<CDataManager>.Instance.SendCostumePossessionToServer());
					}
				});
			}else{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
					if( nResult == 1 ){
						StartCoroutine( Singleton<CDataManager>.Instance.SendCostumePossessionToServer());
					}
				});
			}		
		}
	}

	/// <summary>
	/// Requests episode info (type 30) for nEpiIndex and waits until a reply is applied; the
	/// indicator is shown before the user check.
	/// </summary>
	public IEnumerator SendEpisodeInfoDataToSever(int nEpiIndex) {
		// 2014. 08. 26 - 서버의 Episode Info를 얻는 과정에서 로딩표시를 해주도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( true, false);

		if( CFileManger.mcd_userInfo == null )
			yield break;

		// Episodes are 15 stages long, so the first stage is (nEpiIndex - 1) * 15 + 1: episode 1
		// starts at 1 and episode 3 at 31.
		int nStage = (nEpiIndex -1) * 15 + 1;

		var postData = "type="    + 30 +
						"&uid="   + CFileManger.mcd_userInfo.strUser_no +
						"&auth="  + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey) +
						"&Stage=" + (int)nStage +
						"&Episode="+ (int)nEpiIndex +
						"&ver="   + Singleton<MyGameInfo>.Instance.VER +
						"&os="    + Singleton<MyInfo>.Instance.myOS;

		yield return StartCoroutine( Singleton<CWWWManager>.Instance.POST( this.SelecedUrlGameSever(), postData, ( JSONNode jsonData, emWWWResult result ) => {
			if( result == emWWWResult.emWWWResult_OK ) {
				// The reply fields go into mcd_episodeInfo and are saved before the open check
				// reads them back.
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iStageNo = jsonData[receiveJsonKey_stage].AsInt;
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNo = jsonData[receiveJsonKey_episodeNo].AsInt;
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeOpen = jsonData[receiveJsonKey_episodeOpen].AsInt;
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeTime = jsonData[receiveJsonKey_episodeTime].AsInt;
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1 = (string)jsonData[receiveJsonKey_ticket1];
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2 = (string)jsonData[receiveJsonKey_ticket2];
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3 = (string)jsonData[receiveJsonKey_ticket3];
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iServerTime = jsonData[receiveJsonKey_serverTime].AsInt;
				SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicket_Ruby = jsonData[receiveJsonKey_ticketRuby].AsInt;

				SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();

				// For a closed episode the remaining time is episode time minus server time, e.g.
				// 5000 - 4400 = 600; it is handed to the ticket timer, and Start_CheckTime is then
				// called with 0.
				if (SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeOpen == 0) {
					int iEpisodeTime = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeTime;
					int iServerTime = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iServerTime;

					int Result_Time = iEpisodeTime - iServerTime;

					Singleton<CTicketTimeManager>.Instance.Save_ServerToTicketTime( Result_Time );
					Singleton<CTicketTimeManager>.Instance.Start_CheckTime( 0 );				
				}

				// Success clears the wait flag, which also releases an earlier call of this
				// coroutine that is still looping after a failure.
				isBreakSendEpisodeInfoDataToSever = false;

				// 2014. 08. 26 - 서버의 Episode Info를 얻는 과정에서 로딩표시를 해주도록 수정
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);

				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else {
				Singleton<MyInfo>.Instance.isOnline = false;
				// Failure sets the flag so this coroutine keeps waiting below; confirming the
				// popup starts a new request, and that request's success clears the flag.
				isBreakSendEpisodeInfoDataToSever = true;
				// 2014. 08. 26 - 서버의 Episode Info를 얻는 과정에서 로딩표시를 해주도록 수정
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator( false, false);

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, ( Map_Define.emMessagePopupType mPopupType, int nResult ) => {
					if( nResult == 1 ){
						StartCoroutine( SendEpisodeInfoDataToSever(nEpiIndex) );
					}
				});
			}			 
		}));
		// Loops one frame at a time while the flag is set, so the caller resumes only after some
		// request has succeeded; declining the retry leaves it waiting.
		while( isBreakSendEpisodeInfoDataToSever )
			yield return (int)0;

		yield return (int)0;
	}
}
