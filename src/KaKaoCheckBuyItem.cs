/*
 * A confirmation popup for a shop purchase. Init_Popup fills the icon, title, count and price
 * labels from a shop record, picks the event bonus info, then slides the main board in with
 * Move_LargeBoard(false). Click_Buy runs BuyItem, which builds a purchase record, queues and saves
 * it through CFileManger, then waits on a server-send coroutine chosen by item kind and the
 * m_bOnINAPP flag. Click_Close slides the board down, and when that tween finishes Destroy_Popup
 * asks CMainSceneManager to remove the popup; the two CloseAni methods do the same but end in the
 * success variants. m_bTouchBuy blocks repeated taps until Init_TouchBuy clears it one second
 * after a close or after BuyItem ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KaKaoCheckBuyItem : CBasePopup
{
#region ----[Field]
	#region ------[Popup Component UI]
	public PackerSpriteChanger m_Icon;			//아이콘
	public GameObject m_ButtonDollerBuy;			//달러 구매용 버튼
	public GameObject m_ButtonRubyBuy;			//루비 구매용 버튼	
	public GameObject m_ObjDisCountBoard;			//할인 보너스 Board Object
	public UGUI_CustomText m_UITextTitle;			//타이틀
	public UGUI_CustomText m_UITextItemCount;		//아이템 갯수	
	public UGUI_CustomText m_UITextButtonRubyBuy;	//루비 구매 버튼용  텍스트	
	public UGUI_CustomText m_UITextButtonDollerBuy;	//달러 구매 버튼용  텍스트
	public UGUI_CustomText m_UITextItemDisCount;		//할인 보너스
	#endregion

	/// <summary>
	/// Replaced in Init_Popup; BuyItem later reads its product number, counts and price from here.
	/// </summary>
	private CFileManger.mcd_ShopInfo m_ShopInfo = new CFileManger.mcd_ShopInfo();
	/// <summary>
	/// Chooses the event entry, the final icon and title, and which send branch BuyItem takes.
	/// </summary>
	private Map_Define.emShopItem m_enumShopItem = Map_Define.emShopItem.emShopItem_Heart;
	#region ------[Private]
	/// <summary>
	/// Replaced by a listShopEventInfo entry for Ruby, Gold and Heart; for HeartTime only its bonus
	/// is zeroed. Any other item kind keeps the previous value.
	/// </summary>
	private CFileManger.mcd_ShopEventInfo m_ShopEventInfo = new CFileManger.mcd_ShopEventInfo();		//	이벤트 정보
	/// <summary>
	/// Set by Click_Buy and Click_Close and cleared only by Init_TouchBuy, so buy and close share
	/// one guard.
	/// </summary>
	private bool m_bTouchBuy = false;		//	연속 터치 방지
	#endregion
#endregion

/////////////////////////////////////////////////////////////
#region --- Behaviour Function
	void Start () 
	{
		
	}
	
	void Update () 
	{

	}

	/// <summary>
	/// Drops the references to the inspector-assigned UI parts when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		//	컴포넌트 Null Set
		m_Icon 					= null;
		m_ButtonDollerBuy		= null;
		m_ButtonRubyBuy			= null;
		m_ObjDisCountBoard 		= null;
		m_UITextTitle 			= null;
		m_UITextItemCount 		= null;
		m_UITextButtonRubyBuy 	= null;
		m_UITextButtonDollerBuy = null;
		m_UITextItemDisCount 	= null;	
	}
#endregion

/////////////////////////////////////////////////////////////
#region --- Implemented Function
	public override void OnInit()
	{
	
	}

	public override void OnRenewal()
	{

	}

	public override void Callback_ClosePopup()
	{
	}

	public override void OnScreenChange(emOrientation type)
	{
	
	}
#endregion
/////////////////////////////////////////////////////////////
#region --- Private Function
	void Init_TouchBuy()
	{
		// Reached only through Invoke by string name, so renaming this method silently stops the
		// guard from resetting.
		m_bTouchBuy = false;
	}
		
	/// <summary>
	/// Tween finish target of Move_LargeBoard(true), bound by name in EventDelegate.Set; the guard
	/// resets one second later.
	/// </summary>
	void Destroy_Popup()
	{
		Invoke("Init_TouchBuy", 1.0f);
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupCheckBuyItem();
	}

	/// <summary>
	/// Finish target of CloseAni_CreateSuccessHeart; it asks the scene manager for the success
	/// variant of the removal.
	/// </summary>
	void Destroy_Popup2()
	{
		Invoke("Init_TouchBuy", 1.0f);
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupCheckBuyItemAndSuccess();
	}
	
	/// <summary>
	/// Finish target of CloseAni_CreateSuccessRuby, ending in the ruby success removal.
	/// </summary>
	void Destroy_Popup3()
	{
		Invoke("Init_TouchBuy", 1.0f);
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupCheckBuyItemAndSuccessRuby();
	}

	/// <summary>
	/// Reuses the board's TweenPosition if one exists, otherwise adds one, then plays the close
	/// slide and removes the popup through Destroy_Popup2.
	/// </summary>
	public void CloseAni_CreateSuccessHeart()
	{
		TweenPosition mTweenPosition = null;
		if(_objMainBoard.GetComponent<TweenPosition>() == null)
		{
			mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
		}

		mTweenPosition.ResetToBeginning();
		mTweenPosition.from = new Vector3(0.0f, -2000.0f, 0.0f);
		mTweenPosition.to = new Vector3(0.0f, 0.0f, 0.0f);
		mTweenPosition.duration = 0.5f;
		mTweenPosition.ignoreTimeScale = false;
		// The tween blends from and to by the curve value: 1 puts the board at y 0, 1.05 at 0.3 of
		// the time lifts it to y 100 (-2000 × -0.05), and 0 at the end drops it to y -2000.
		mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
		EventDelegate mEventDelegate = new EventDelegate();
		mEventDelegate.Set(gameObject.GetComponent<KaKaoCheckBuyItem>(), "Destroy_Popup2");
		mTweenPosition.SetOnFinished(mEventDelegate);
		mTweenPosition.Play();

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
	}
	
	/// <summary>
	/// Same close slide as the heart version; only the finish target differs.
	/// </summary>
	public void CloseAni_CreateSuccessRuby()
	{
		TweenPosition mTweenPosition = null;
		if(_objMainBoard.GetComponent<TweenPosition>() == null)
		{
			mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
		}
		
		mTweenPosition.ResetToBeginning();
		mTweenPosition.from = new Vector3(0.0f, -2000.0f, 0.0f);
		mTweenPosition.to = new Vector3(0.0f, 0.0f, 0.0f);
		mTweenPosition.duration = 0.5f;
		mTweenPosition.ignoreTimeScale = false;
		mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
		EventDelegate mEventDelegate = new EventDelegate();
		mEventDelegate.Set(gameObject.GetComponent<KaKaoCheckBuyItem>(), "Destroy_Popup3");
		mTweenPosition.SetOnFinished(mEventDelegate);
		mTweenPosition.Play();
		
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
	}

	/// <summary>
	/// Popup 초기값 셋팅
	/// </summary>
	/// <param name="mShopInfo">Shop info.</param>
	/// <param name="nIndex">Index.</param>
	/// <param name="mShopItem">Shop item.</param>
	public void Init_Popup(CFileManger.mcd_ShopInfo mShopInfo, int nIndex, Map_Define.emShopItem mShopItem)
	{
		//	초기 위치
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);
		//	정보 ubScribing
		m_ShopInfo = mShopInfo;
		m_enumShopItem = mShopItem;
		//	Local 정보 Copy
		int nProductCount = m_ShopInfo.iProduct_Count;
		// The cast cuts off the fraction, so a price of 4.99 shows as 4 on the ruby button.
		int nPrice = (int)m_ShopInfo.fProduct_Price;
		float fPrice = m_ShopInfo.fProduct_Price;
		int nProductType = m_ShopInfo.iProduct_Type;

		//	상품별 셋팅이 별도 ....
		if(nProductType == 1)
		{
			m_ButtonRubyBuy.SetActive(true);
			SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_UITextItemCount, nProductCount + string.Empty, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[25]);
			
			//	목숨 찬스 팝업!!!
			m_Icon.SetSprite("i_life_message");
			m_Icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupCheckBuyItem_BuyLives");
			CLocalizeManager.LocalizeLabel(m_UITextButtonRubyBuy, "ID_ShopListItem_ItemPrice", CExtensionMethods.ToMoneyUnit(nPrice.ToString("###,##0")));		
		}
		else if(nProductType != 2)
		{
			m_ButtonDollerBuy.SetActive(true);
			SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_UITextItemCount, nProductCount + string.Empty, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[25]);
						
			m_Icon.SetSprite("i_shop_ruby_1");
			m_Icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupCheckBuyItem_BuyRuby");
			CLocalizeManager.LocalizeLabel(m_UITextButtonDollerBuy, "ID_ShopListItem_ItemPrice", "$ " + fPrice.ToString("f2"));
		}
		//	Event List
		switch(m_enumShopItem)
		{
		case Map_Define.emShopItem.emShopItem_Ruby:
			m_ShopEventInfo = SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[0];
			break;
		case Map_Define.emShopItem.emShopItem_Gold:
			m_ShopEventInfo = SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[1];
			break;
		case Map_Define.emShopItem.emShopItem_Heart:
			m_ShopEventInfo = SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[2];
			break;
		case Map_Define.emShopItem.emShopItem_HeartTime:
			m_ShopEventInfo.iEvent_Bonus = 0;
			break;
		}

		// When a bonus is active, the discount board shows iProduct_AllCount next to the normal
		// count.
		if(m_ShopEventInfo.iEvent_Bonus > 0)
		{		
			m_ObjDisCountBoard.SetActive(true);

			SingletonNotCreate<CMainSceneManager>.Instance.CommonTextLabel(m_UITextItemDisCount, m_ShopInfo.iProduct_AllCount + string.Empty, Singleton<CLocalizeManager>.Instance.LABELDATA.dataArray[25]);
		}
			
		// Runs after the type block, so its icon and title replace the ones set there for these
		// item kinds.
		switch(m_enumShopItem)
		{
		case Map_Define.emShopItem.emShopItem_HeartTime:
			m_Icon.SetSprite("i_life_message");
			
			// The localized pattern is filled with the product count and replaces the count label
			// written earlier.
			string strShopItemHeartTime = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupOpenEvent_Heart_Days"), nProductCount);
			CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupOpenEvent_Heart_Days", strShopItemHeartTime);			
			break;
		case Map_Define.emShopItem.emShopItem_Heart:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupCheckBuyItem_BuyLives");
			m_Icon.SetSprite("i_life_message");
			
			m_Icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			break;
		case Map_Define.emShopItem.emShopItem_Ruby:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupCheckBuyItem_BuyRuby");

			// Index 0 to 5 picks i_shop_ruby_1 to i_shop_ruby_6; any other index keeps the sprite
			// set earlier in this method.
			if(nIndex == 0)
			{
				m_Icon.SetSprite("i_shop_ruby_1");
			}
			else if(nIndex == 1)
			{
				m_Icon.SetSprite("i_shop_ruby_2");
			}
			else if(nIndex == 2)
			{
				m_Icon.SetSprite("i_shop_ruby_3");
			}
			else if(nIndex == 3)
			{
				m_Icon.SetSprite("i_shop_ruby_4");
			}
			else if(nIndex == 4)
			{
				m_Icon.SetSprite("i_shop_ruby_5");
			}
			else if(nIndex == 5)
			{
				m_Icon.SetSprite("i_shop_ruby_6");
			}
			
			m_Icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			break;
		}

		// Starts the opening slide only once every label and icon is set.
		Move_LargeBoard(false);
	}
#endregion

/////////////////////////////////////////////////////////////
#region --- Call Function(UGUI)
	public void Click_Buy()
	{
		// Drops the tap while a buy or close is still in progress.
		if(m_bTouchBuy)
		{
			return;
		}
		
		m_bTouchBuy = true;
				
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		StartCoroutine(BuyItem());
	}
	
	
	/// <summary>
	/// Shares the buy guard, so closing is blocked while a purchase is being sent.
	/// </summary>
	public void Click_Close()
	{
		if(m_bTouchBuy)
		{
			return;
		}
		
		m_bTouchBuy = true;
		
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		
		Move_LargeBoard(true);
	}
#endregion

/////////////////////////////////////////////////////////////
#region --- Call Function(Other Scripts)
	//	팝업 이동
	public void Move_LargeBoard(bool isClose)
	{
		if(isClose == false)
		{
			// Resets the popup root to the origin; the opening motion comes only from the board's
			// tween.
			transform.localPosition = Vector3.zero;

			TweenPosition mTweenPosition = null;

			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
				
			mTweenPosition.ResetToBeginning();
			mTweenPosition.from = new Vector3(0.0f, 2000.0f, 0.0f);
			mTweenPosition.to = new Vector3(0.0f, 0.0f, 0.0f);
			mTweenPosition.duration = 0.5f;
			mTweenPosition.ignoreTimeScale = false;
			// The curve runs 0 to 1.05 at 0.7 to 1, so the board moves from y 2000, overshoots to
			// y -100 at about 0.35 s, then settles at 0.
			mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
			mTweenPosition.Play();
		}
		else if(isClose == true)
		{
			TweenPosition mTweenPosition = null;

			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
				
			mTweenPosition.ResetToBeginning();
			mTweenPosition.from = new Vector3(0.0f, -2000.0f, 0.0f);
			mTweenPosition.to = new Vector3(0.0f, 0.0f, 0.0f);
			mTweenPosition.duration = 0.5f;
			mTweenPosition.ignoreTimeScale = false;
			mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
			EventDelegate mEventDelegate = new EventDelegate();
			mEventDelegate.Set(gameObject.GetComponent<KaKaoCheckBuyItem>(), "Destroy_Popup");
			mTweenPosition.SetOnFinished(mEventDelegate);
			mTweenPosition.Play();
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	/// <summary>
	/// The record is queued and saved to file before any send, so it is kept even if the send
	/// coroutine ends early.
	/// </summary>
	IEnumerator BuyItem()
	{
		CFileManger.mcd_SendBuyItem data = new CFileManger.mcd_SendBuyItem();

		// Local clock time in 24-hour form.
		data.strBuy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");			//	구매일시						(date)
		data.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;			//	국가코드(Codes for the Representation of Names of Countries) (ISO 3166-1 alpha-2)
		data.iGet_gold = 0;																//  획득한 골드 수					(number)
		data.iGet_heart = 0;															//	획득한 체력회복약 수			(number)		
		data.iUse_ruby = 0;																//  사용된 루비 수					(number)
		data.iUse_gold = 0;																//  사용된 골드 수					(number)		
		
		// Raised for every item kind and lowered again only in the HeartTime branch.
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby = true;
		//	상품 종류별 구분 처리
		if(m_enumShopItem == Map_Define.emShopItem.emShopItem_Ruby)
		{
			// Ruby and HeartTime both send type 1, Heart sends 620, and Gold falls through with no
			// type or index set.
			data.iItem_type = 1;														//	상품 종류 : 1 루비 2 골드 620 : 체력 ... ( CFileManger.EShopList )
			int nItemIndex = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex;												//	구매한 상품 번호 : (ShopInfo의 첫번째)

		}
		else if(m_enumShopItem == Map_Define.emShopItem.emShopItem_Heart)
		{
			data.iItem_type = 620;														//	상품 종류 : 1 루비 2 골드 620 : 체력 ...
			int nItemIndex = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex;												//	구매한 상품 번호 : (ShopInfo의 첫번째)
			
			// Follows the bonus check in Init_Popup, so the heart count sent matches the one shown
			// on the discount board.
			if(m_ShopEventInfo.iEvent_Bonus > 0)
			{
				data.iGet_heart = m_ShopInfo.iProduct_AllCount;							//	획득한 체력회복약 수	(number)
			}
			else
			{
				data.iGet_heart = m_ShopInfo.iProduct_Count;							//	획득한 체력회복약 수	(number)
			}
			
			// Truncated like the displayed ruby price.
			data.iUse_ruby = (int)m_ShopInfo.fProduct_Price;							//  사용된 루비 수			(number)
		}
		else if(m_enumShopItem == Map_Define.emShopItem.emShopItem_HeartTime)
		{
			data.iItem_type = 1;														//	상품 종류 : 1 루비 2 골드 620 : 체력 ...
			int nItemIndex = m_ShopInfo.iProduct_no;
			data.iItem_index = nItemIndex;												//	구매한 상품 번호 : (ShopInfo의 첫번째)
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShopBuyRuby = false;
		}

		SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem(data);
		SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();

		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)
		{
			// With m_bOnINAPP on, Ruby and HeartTime go through the purchase call keyed by product
			// number; Heart, Gold and every item with the flag off use the generic buy send.
			if((m_enumShopItem == Map_Define.emShopItem.emShopItem_Ruby) || (m_enumShopItem == Map_Define.emShopItem.emShopItem_HeartTime))
			{
				yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoPurchaseItemDataToServer(m_ShopInfo.iProduct_no));
			}
			else
			{
				yield return StartCoroutine(Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false));
			}
		}
		else
		{
			yield return StartCoroutine(Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false));
		}
		
		// Only re-arms the buttons one second after the send ends; the popup stays open until a
		// close is triggered.
		Invoke("Init_TouchBuy", 1.0f);
	}
#endregion
}
