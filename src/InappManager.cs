/*
 * Runs Google Play in-app purchases through the IAP library: it starts the store connection, buys
 * an item, recovers pending transactions, and consumes items once the server has checked them. A
 * purchase goes Purchase_Item, then OnPurchase, then the server verify coroutine. Pending
 * transactions go GetRemainTransactions, then OnGetRemainTransactions, then the same coroutine.
 * GetConsumeItems then passes a response string to IAP.consumeItems, whose result arrives in
 * OnConsumeItems. The mpurchases list and mVerifyType carry the current batch from the verify step
 * to the consume step. The network indicator is shown when a request starts and hidden on the
 * failure or consume path.
 */
using UnityEngine;
using DraveLio.IAP;

using System;
using System.Text;
using System.Collections.Generic;

using LitJson;

public class InappManager : SingletonNotCreate<InappManager> {

	public string mGameCode = "mcskr";
	StoreType storeType2;   // StoreType.AppStore 또는 StoreType.GooglePlay
	public bool useStoreSku = false;  // false: Client, true: Store

	/// <summary>
	/// Passed to createIAP by both Create_IAP overloads.
	/// </summary>
	bool debuggable = true;
	/// <summary>
	/// The platform code and access token go into every PurchaseData built by Purchase_Item.
	/// </summary>
	string mPlatformCode = "kakao";
	string mAccessToken = "YOUR_ACCESS_TOKEN";

	string guiItemCode = "item001";
	string guiItemAmount = "";
	string guiItemDesc = "";

	string loading = "";
	bool isSkuFinished;



	/// <summary>
	/// Holds the current batch awaiting verification. It is created in Start, replaced by
	/// OnPurchase or OnGetRemainTransactions, and read by OnConsumeItems.
	/// </summary>
	List<Purchase> mpurchases;
	List<IAPSku> mSkuList;

	enum VerifyType { Purchase, Remain };
	private int selStoreType;

	// 상품 아이템 ID 리스트
	public string[] itemList;

	public int m_nIndex;
	/// <summary>
	/// Set by OnConsumeItems to the shop price of a verified fresh purchase.
	/// </summary>
	private float m_fCost;


	/// <summary>
	/// Set by whichever purchase callback ran last, and read when consuming to tell a fresh
	/// purchase from a recovered one.
	/// </summary>
	VerifyType mVerifyType;

	/// <summary>
	/// This overload registers no listener, but it does not clear one stored by the other overload,
	/// so an earlier callback would still fire.
	/// </summary>
	public void Create_IAP()
	{
		DraveLio.IAP.IAP.createIAP (DraveLio.IAP.StoreType.GooglePlay, debuggable, this.OnCreateIAP);
		selStoreType = 1;
	}

	CMethod.FunctionBool OnCreateIAPListener;

	public void Create_IAP(CMethod.FunctionBool callback)
	{
		OnCreateIAPListener = callback;
		DraveLio.IAP.IAP.createIAP (DraveLio.IAP.StoreType.GooglePlay, debuggable, this.OnCreateIAP);
		selStoreType = 1;
	}

	/// <summary>
	/// On success it marks IAP initialization complete on CLoginWrapper. The listener, if set, gets
	/// the outcome either way.
	/// </summary>
	public void OnCreateIAP(IAPResult result)
	{
		if( result.isSuccess() )
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP = true;
			if(OnCreateIAPListener != null)
				OnCreateIAPListener(true);
		}
		else
		{
			if(OnCreateIAPListener != null)
				OnCreateIAPListener(false);
		}
	}

	// 인앱 결제 메니저 초기화가 완료되면 호출됩니다.
	public void onInitialize( IAPResult result )
	{
		// Same handling as OnCreateIAP: the login wrapper flag is set only on success, and the
		// listener is told true or false.
		if (result.isSuccess())
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP = true;

			if(OnCreateIAPListener != null)
				OnCreateIAPListener(true);
		}
		else
		{
			if(OnCreateIAPListener != null)
				OnCreateIAPListener(false);
		}
	}

	// 상품 결제
	public void Purchase_Item(string response)
	{
		// net indicator bar 띄우기
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (true);

		// The account sequence is read from encrypted prefs under the player id key, with null as
		// the default.
		string accountSeq = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null);
		string transactionId = SingletonNotCreate<CFileManger>.Instance.mcd_purchaseItem.strTransactionId;

		long s1 = long.Parse(transactionId);

		StringBuilder myBuilder = new StringBuilder();
		JsonWriter json = new JsonWriter(myBuilder);
		
		json.WriteObjectStart();
		
		json.WritePropertyName(ItemKeys.PRODUCT_ID);		
		json.Write(SingletonNotCreate<CFileManger>.Instance.mcd_purchaseItem.strProductId);	

		json.WritePropertyName(ItemKeys.AMOUNT);		
		json.Write(0);
		
		json.WritePropertyName(ItemKeys.ACCOUNT_SEQ);		
		json.Write(accountSeq);
		
		json.WriteObjectEnd();		

		// The caller's response string goes into the purchase request together with the account
		// and platform code. The access token is attached before IAP.purchase, which reports back
		// to OnPurchase.
		PurchaseData data = new PurchaseData(accountSeq, mPlatformCode, response);		
		data.setAccessToken(mAccessToken);
		
		IAP.purchase(data, OnPurchase);
	}

	// 결제 미승인 상품 조회
	public void GetRemainTransactions()
	{
		// net indicator bar 띄우기
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (true);
		// OnGetRemainTransactions hides the indicator when nothing is pending.
		IAP.getRemainTransactions(OnGetRemainTransactions);
	}

	// 결제 승인 로직 끝 콜 백 함수
	public void GetConsumeItems(string response)
	{
		bool isPurchase = mVerifyType == VerifyType.Purchase;
		
		ConsumeData data = new ConsumeData(isPurchase, response);
		
		IAP.consumeItems(data, OnConsumeItems);
	}


	public void Get_ProductId()
	{
	}

	//===========================================================================================================


	void Awake() {
		this.mGameCode = "mcs";	

		DontDestroyOnLoad(this.gameObject);

	}

	// Use this for initialization
	void Start () {
		// Created here, so the purchase callbacks, which call Clear on it, must not run before
		// Start.
		mpurchases = new List<Purchase> ();


	}

	//===========================================================================================================
	// 결제 미승인 상품 구매 승인 요청
	public void OnGetRemainTransactions( IAPResult result, List<Purchase> purchases )
	{
		// A failure, a null list or an empty list all count as nothing pending: the login wrapper
		// is told the check is done and no verification starts.
		if (result.isSuccess() && purchases != null && purchases.Count > 0)
		{
			// Drops any earlier batch so that only these pending transactions are verified.
			mpurchases.Clear();
			
			RemainData data = new RemainData(purchases);
			
			
			List<Purchase> items = data.getRemainData();
			StringBuilder myBuilder = new StringBuilder();
			JsonWriter json = new JsonWriter(myBuilder);	
			json.WriteArrayStart();
			
			for (int i = 0; i < items.Count; i++)
			{

				Purchase p = purchases[i];
				mpurchases.Add(p);
				
				p.toJSONWriter(ref json);
			}
			
			json.WriteArrayEnd();
			
			// Marks the batch as recovered, so GetConsumeItems later passes isPurchase as false.
			mVerifyType = VerifyType.Remain;
			
			if( items.Count > 0)
			{
				// 서버에 verify 보냄
				StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoVerifyDataToServer(mpurchases));
			}
		}
		else
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isGetRemainTransactions = true;
			
			// net indicator bar 끄기
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);
		}
	}
	//===========================================================================================================
	// 결제 요청 했을 때 반환 있으면 verify 단계 하러 넘어감
	public void OnPurchase( IAPResult result, Purchase purchase )
	{
		if ( result.isSuccess() && purchase != null )
		{
			// The list becomes this single purchase, replacing any earlier batch.
			mpurchases.Clear();
			mpurchases.Add(purchase);

			StringBuilder myBuilder = new StringBuilder();
			JsonWriter json = new JsonWriter(myBuilder);	
			json.WriteArrayStart();

			purchase.toJSONWriter(ref json);

			json.WriteArrayEnd();

			mVerifyType = VerifyType.Purchase;
			
			// The indicator stays visible during verification. OnConsumeItems hides it.
			StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoVerifyDataToServer(mpurchases));
		}
		else
		{
			// net indicator bar 끄기
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);

			// 루비 구매창 뛰우고 있을 때만 
			if( SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby == true )
			{
				// 유저가 취소했을 때 
				if(result.getResponse() == 5)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage( Map_Define.emTextPopupType.emTextPopupType_CancelBuyRuby );
				}
				// 그 외 결제 오류
				else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage( Map_Define.emTextPopupType.emTextPopupType_PaymentError );
				}
			}

		}	
	}
	//===========================================================================================================
	// 결제 승인 로직 끝 콜 백 함수
	public void OnConsumeItems( IAPResult result )
	{
		// net indicator bar 끄기
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);

		// The indicator is hidden first, so every outcome below, including unhandled failure
		// codes, leaves it off.
		string DeBug = string.Format("onConsumeItems > result : {0} + {1}" , result.getResponse(), result.getMessage()   );
                       
		if (result.isSuccess())
		{
			// Price lookup happens only for fresh purchases, not for recovered transactions.
			if ( mVerifyType == VerifyType.Purchase )
			{	
				for( int i = 0 ; i < mpurchases.Count; i++)
				{
					string productlsIo = mpurchases[i].getProductId();
					// The second underscore-separated part picks the shop entry: "001" through
					// "006" map to listShopRubyInfo indexes 0 through 5, so "x_003" gives index 2.
					// Any other value leaves m_fCost unchanged. With several purchases, the last
					// matching one wins.
					string[] strArr = productlsIo.Split('_');
					
					if( strArr[1].Equals("001") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[0].fProduct_Price;
					else if( strArr[1].Equals("002") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[1].fProduct_Price;
					else if( strArr[1].Equals("003") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[2].fProduct_Price;
					else if( strArr[1].Equals("004") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[3].fProduct_Price;
					else if( strArr[1].Equals("005") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[4].fProduct_Price;
					else if( strArr[1].Equals("006") == true)
						m_fCost = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[5].fProduct_Price;
				}
			}

			// Set on every success, for fresh and recovered batches alike.
			SingletonNotCreate<CLoginWrapper>.Instance.isGetRemainTransactions = true;

			
		} // 이미 결제한 정보 공급해줘다는 오류
		else if(result.getResponse() == 3)
		{
			// Whichever shop popups are open are moved back to their large board before the error
			// message is shown.
			if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem != null)
				SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem.GetComponent<KaKaoCheckBuyItem>().Move_LargeBoard (true);

			if( SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop != null)
				SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop.GetComponent<Popup_KaKaoShop>().Move_LargeBoard (true);
			
			
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(
				Map_Define.emMessagePopupType.emMessagePopupType_ShopConnectFail, "",
				delegate(Map_Define.emMessagePopupType mPopupType, int nResult) {
				
				// Confirming reopens the shop at the tab stored in m_PrevSelectShop. Any other
				// result just closes the message.
				if( nResult == 1) // 확인
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShop(SingletonNotCreate<CMainSceneManager>.Instance.m_PrevSelectShop);
				}
			}
			);		
		}
	}
}
