/*
 * Runs one entry of the cash shop list. Set_ShopInfo stores the product, event data, list index
 * and item kind, then fills the labels. Check_ItemEvent refreshes only the stored product, event
 * data and labels. A positive event bonus shows the event board; otherwise the normal board is
 * shown. Click_ButtonBuy chooses by online state and item kind, uses Check_ButItem to test the
 * ruby balance, and asks the main scene manager for a confirm popup built from the stored fields.
 * BuyItem turns those same fields into a purchase record, queues and saves it, then sends it
 * through data manager coroutines. Set_ShopInfo must run first so the buy path sees the right
 * product.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CashShopItemController : MonoBehaviour {
	//--------------------------------------------------------------------------------
	// Cash Item Nomal Info.
	public UGUI_CustomText m_UITextItemCount;		// Cash Item Count.

	//--------------------------------------------------------------------------------
	// Cash Item Event Info.
	public UGUI_CustomText m_UITextPrevItemCount;   // Pervious Cash ItemCount.
	public UGUI_CustomText m_UITextItemPrice;		// Cash Item Price.
	public UGUI_CustomText m_UITextBonus;			// Cash Item Bouns.
	public UGUI_CustomText m_UITextEventPersent;	// Cash Event Persent %. 		
	
	// Event = Event Board .
	public GameObject m_ObjEventBoard;

	// Nomal = Nomal Board.
	public GameObject m_ObjNormalBoard;

	//--------------------------------------------------------------------------------
	// Item Image Info.
	public PackerSpriteChanger m_PSCItem;		// Item Image Changer.

	//--------------------------------------------------------------------------------
	// Item Info.
	private int m_nItemIndex;		// Cash Shop List Index.
	
	/// <summary>
	/// Cleared by Init_TouchBuy, which BuyItem schedules one second after it queues a purchase.
	/// </summary>
	private bool m_bTouchBuy;

	//--------------------------------------------------------------------------------
	// Shop Info.
	private CFileManger.mcd_ShopInfo m_ShopInfo = new CFileManger.mcd_ShopInfo();
	/// <summary>
	/// Both shop records start as fresh instances and are replaced by whatever Set_ShopInfo or
	/// Check_ItemEvent passes in.
	/// </summary>
	private CFileManger.mcd_ShopEventInfo m_ShopEventInfo = new CFileManger.mcd_ShopEventInfo();

	//--------------------------------------------------------------------------------
	// EnumShop Item.
	private Map_Define.emShopItem m_enumShopItem = Map_Define.emShopItem.emShopItem_Heart;

	//--------------------------------------------------------------------------------
	/// START!!
	//--------------------------------------------------------------------------------
	void Start () {
	
	}
	//--------------------------------------------------------------------------------
	/// CLICK!!
	//--------------------------------------------------------------------------------
	//		Cash Item BUY BUTTON	.
	public void Click_ButtonBuy(){
		// With the main scene's friend-test flag set, the button does nothing, not even the click
		// sound.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bFriendTest == true){
			return;
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		// 박스 오픈
		Singleton<MyGameInfo>.Instance.m_cDataEvent.bCanOpen = false;
		
		// When online, every kind must pass Check_ButItem; ruby and other kinds then open the same
		// confirm popup.
		if(Singleton<MyInfo>.Instance.isOnline == true){
			if(Check_ButItem() == true){
				if(m_enumShopItem == Map_Define.emShopItem.emShopItem_Ruby){
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupCheckBuyItem(m_ShopInfo, m_nItemIndex, m_enumShopItem);
				}
				else{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupCheckBuyItem(m_ShopInfo, m_nItemIndex, m_enumShopItem);
				}
			}
		}
		// Offline 상태
		else{
			// When offline, a ruby entry only shows the offline popup, and only while the loaded
			// scene is MapScene; in any other scene the click ends here.
			if(m_enumShopItem == Map_Define.emShopItem.emShopItem_Ruby){
				if(Application.loadedLevelName.Equals("MapScene")){
					// Offline Popup 띄우기!
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
				}
			}
			// Gold, Time 은 OffLine 에서 구매 가능!!
			else{
				// Non-ruby kinds can still be offered offline, after the same balance check.
				if(Check_ButItem() == true){
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupCheckBuyItem(m_ShopInfo, m_nItemIndex, m_enumShopItem);
				}
			}
		}
	}

	private bool Check_ButItem(){
		bool bBuyState = false;
		// The ruby balance is read from the static user info and cast to int.
		int nUserHave = (int)CFileManger.mcd_userInfo.lUser_ruby;
		
		switch(m_enumShopItem){
			//------------------------------
		case Map_Define.emShopItem.emShopItem_Heart:
			// The price comes from the heart list at m_nItemIndex, not from m_ShopInfo, so the
			// index must match that list; a float price of 9.9 truncates to 9.
			int nItemPrice = (int)SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[m_nItemIndex].fProduct_Price;
			
			// Item 구매.
			if(nUserHave >= nItemPrice){
				bBuyState = true;
			}
			// Item 구매 X
			else{
				// Not Ruby.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
			}
			break;
			//------------------------------
		case Map_Define.emShopItem.emShopItem_Ruby:
			// Ruby entries need no balance check; any kind not listed here, such as heart time,
			// returns false and shows no popup.
			bBuyState = true;
			break;
		}

		return bBuyState;
	}
	//--------------------------------------------------------------------------------
	/// Event!!
	//--------------------------------------------------------------------------------
	public void Check_ItemEvent(CFileManger.mcd_ShopInfo mShopInfo, CFileManger.mcd_ShopEventInfo mShopEventInfo){
		// Uses the same display logic as Set_ShopInfo but leaves the index, kind and icon
		// unchanged.
		m_ShopInfo = mShopInfo;
		m_ShopEventInfo = mShopEventInfo;

		int nItemCount = m_ShopInfo.iProduct_Count;
		float fPrice = m_ShopInfo.fProduct_Price;
		int mShopType = m_ShopInfo.iProduct_Type; 
		int mBonusItem = m_ShopInfo.iProduct_Bonus; 
		
		// Event Info.
		// Because, show Init!
		m_UITextEventPersent.mText = string.Empty;
		
		// Event !!.
		if(m_ShopEventInfo.iEvent_Bonus > 0){
			m_ObjNormalBoard.SetActive(false);
			m_ObjEventBoard.SetActive(true);

			// The previous count is formatted with thousands separators, e.g. 12345 becomes
			// "12,345" before ToMoneyUnit. The bonus label shows the all-in count, and a bonus of
			// 20 shows "+20%".
			CLocalizeManager.LocalizeLabel(m_UITextPrevItemCount, "ID_ShopListItem_PrevItemCount", nItemCount.ToString("###,##0").ToMoneyUnit());
			CLocalizeManager.LocalizeLabel(m_UITextBonus, "ID_ShopListItem_ItemCount", m_ShopInfo.iProduct_AllCount.ToString("###,##0").ToMoneyUnit());
			CLocalizeManager.LocalizeLabel(m_UITextEventPersent, "ID_ShopListItem_EventPersent", "+" + m_ShopEventInfo.iEvent_Bonus + "%");
		}
		// Normal.
		else{
			m_ObjNormalBoard.SetActive(true);
			m_ObjEventBoard.SetActive(false);

			CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_ShopListItem_ItemCount", nItemCount.ToString("###,##0").ToMoneyUnit());
		}

		// Both boards show the price with a dollar sign and two decimals, e.g. 0.99 becomes "$
		// 0.99".
		CLocalizeManager.LocalizeLabel(m_UITextItemPrice, "ID_ShopListItem_ItemPrice", "$ " + fPrice.ToString("f2"));
	}


	//--------------------------------------------------------------------------------
	/// Cash Item Info Save!!
	//--------------------------------------------------------------------------------
	// Cash Shop Item Info Set!!.
	public void Set_ShopInfo(CFileManger.mcd_ShopInfo mShopInfo, int nIndex, Map_Define.emShopItem mShopItem, CFileManger.mcd_ShopEventInfo mShopEventInfo){
		m_ShopInfo = mShopInfo;
		m_ShopEventInfo = mShopEventInfo;
		m_nItemIndex = nIndex;
		m_enumShopItem = mShopItem;
		
		int nItemCount = m_ShopInfo.iProduct_Count;
		float fPrice = m_ShopInfo.fProduct_Price;
		int mShopType = m_ShopInfo.iProduct_Type; 
		int mBonusItem = m_ShopInfo.iProduct_Bonus; 
		
		// Event Info.
		// Because, show Init!
		m_UITextEventPersent.mText = string.Empty;

		// Event !!.
		if(m_ShopEventInfo.iEvent_Bonus > 0){
			m_ObjNormalBoard.SetActive(false);
			m_ObjEventBoard.SetActive(true);

			CLocalizeManager.LocalizeLabel(m_UITextPrevItemCount, "ID_ShopListItem_PrevItemCount", nItemCount.ToString("###,##0").ToMoneyUnit());
			CLocalizeManager.LocalizeLabel(m_UITextBonus, "ID_ShopListItem_ItemCount", m_ShopInfo.iProduct_AllCount.ToString("###,##0").ToMoneyUnit());
			CLocalizeManager.LocalizeLabel(m_UITextEventPersent, "ID_ShopListItem_EventPersent", "+" + m_ShopEventInfo.iEvent_Bonus + "%");
		}
		// Normal.
		else{
			m_ObjNormalBoard.SetActive(true);
			m_ObjEventBoard.SetActive(false);
			
			CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_ShopListItem_ItemCount", nItemCount.ToString("###,##0").ToMoneyUnit());
		}

		CLocalizeManager.LocalizeLabel(m_UITextItemPrice, "ID_ShopListItem_ItemPrice", "$ " + fPrice.ToString("f2"));

		// Only ruby entries at indexes 0 to 5 change the icon; other indexes and kinds keep the
		// sprite they already had.
		switch(m_enumShopItem){
		case Map_Define.emShopItem.emShopItem_Ruby:
			//---------------------------
			if(nIndex == 0){
				m_PSCItem.SetSprite("i_shop_ruby_1");
			}
			else if(nIndex == 1){
				m_PSCItem.SetSprite("i_shop_ruby_2");
			}
			else if(nIndex == 2){
				m_PSCItem.SetSprite("i_shop_ruby_3");
			}
			else if(nIndex == 3){
				m_PSCItem.SetSprite("i_shop_ruby_4");
			}
			else if(nIndex == 4){
				m_PSCItem.SetSprite("i_shop_ruby_5");
			}
			else if(nIndex == 5){
				m_PSCItem.SetSprite("i_shop_ruby_6");
			}
			break;
			//---------------------------
		}
	}
	//--------------------------------------------------------------------------------

	private void Init_TouchBuy(){
		m_bTouchBuy = false;
	}

	/// <summary>
	/// Builds a purchase record from the stored product and kind, queues and saves it locally, then
	/// waits on the server send.
	/// </summary>
	private IEnumerator BuyItem(){
		CFileManger.mcd_SendBuyItem data = new CFileManger.mcd_SendBuyItem();	
		// DB 에 Save.
		// To Server With Info Data.

		// Time Buy.
		data.strBuy_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		// The buy time is local device time as "yyyy-MM-dd HH:mm:ss"; the gold, heart and ruby
		// amounts start at zero and only the heart case sets any.
		data.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;
		data.iGet_gold = 0;
		data.iGet_heart = 0;
		data.iUse_ruby = 0;
		data.iUse_gold = 0;
		
		// Buy Ruby!
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby = true;

		switch(m_enumShopItem){
			//-------------------------------------------------
		case Map_Define.emShopItem.emShopItem_Ruby:
			// The item type numbers are sent as given; the index is the product number, not the
			// list index.
			data.iItem_type = 1;
			int nItemIndex0 = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex0;
			break;
			//-------------------------------------------------
		case Map_Define.emShopItem.emShopItem_Heart:
			data.iItem_type = 620;
			int nItemIndex1 = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex1;
			
			// Event Check!!.
			// Event Item Buy.
			if(m_ShopEventInfo.iEvent_Bonus > 0){
				// During an event the heart amount is the all-in count, otherwise the base count;
				// the ruby spent is the price cast to int.
				data.iGet_heart = m_ShopInfo.iProduct_AllCount;
			}
			// Normal Item Buy.
			else{
				data.iGet_heart = m_ShopInfo.iProduct_Count;
			}
			data.iUse_ruby = (int)m_ShopInfo.fProduct_Price;
			break;
			//-------------------------------------------------
		case Map_Define.emShopItem.emShopItem_HeartTime:
			// Time Item Purchase.
			data.iItem_type = 1;
			int nItemIndex3 = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex3;
			
			// Time.
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby = false;
			break;
			//-------------------------------------------------
		}

		// The record is queued and the file saved before any network call, so the purchase stays
		// stored locally whatever the send does.
		SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem( data );
		
		// Save CD File Info.
		SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();

		// Invoke looks the method up by name, so renaming Init_TouchBuy breaks this one-second
		// reset.
		Invoke("Init_TouchBuy", 1.0f);

		// With in-app on, ruby and heart-time purchases send their product number through the
		// purchase call; heart purchases, and every kind when in-app is off, send the queued buy
		// data.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP == true){
			//---------------------------------------------
			// To Server Buy Item List Info Data.
			if(m_enumShopItem == Map_Define.emShopItem.emShopItem_Ruby || m_enumShopItem == Map_Define.emShopItem.emShopItem_HeartTime){
				yield return StartCoroutine( Singleton<CDataManager>.Instance.SendPurchaseItemDataToSever( m_ShopInfo.iProduct_no ) );
			}
			else{
				// To Server Buy Item Info Data.
				yield return StartCoroutine( Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false) );
			}
		}
		else{
			// To Server Buy Item Info Data.
			yield return StartCoroutine( Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false) );
		}
	}
}
