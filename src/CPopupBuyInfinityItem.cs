/*
 * Shows a ruby purchase popup for one infinity-mode item. Init_Popup records the item and popup
 * kinds, fills the title, description, icon and price labels from CFileManger's item list, and
 * slides the board in with Move_LargeBoard(false). Click_BuyButton compares the user's rubies with
 * the effective price, which is the discount price when above zero and the regular price
 * otherwise, then starts the BuyItem coroutine. BuyItem queues a purchase record, waits for the
 * server send, notifies any open ready or in-game buy popup, and slides the board out. The
 * slide-out tween calls Destroy_Popup by name when it ends, and CMainSceneManager then removes the
 * popup.
 */
using UnityEngine;
using System;
using System.Collections;


public class CPopupBuyInfinityItem : CBasePopup

{

	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDesc;

	public UGUI_CustomText m_UITextItemCost;
	public UGUI_CustomText m_UITextItemDisCost;
	public UGUI_CustomText m_UITextItemPrevCost;

	public GameObject		m_ObjDisCountBoard;
	public GameObject		m_ObjSaleMark;

	public PackerSpriteChanger	m_PSCItem;





	/// <summary>
	/// Used, once cast to int, as the index into CFileManger.Instance.listItemInfo; Init_Popup
	/// overwrites this default.
	/// </summary>
	private Map_Define.emBuyItemType			m_emBuyItemType = Map_Define.emBuyItemType.emBuyItemType_Brush;
	/// <summary>
	/// Selects the branch Click_BuyButton takes and is passed with the item type to Map_Define's
	/// index mapping in BuyItem.
	/// </summary>
	private Map_Define.emBuyItemPopupType		m_emBuyItemPopupType;
	private Map_Define.emBuyItemPopupType2		m_emBuyItemPopupType2;

	private bool				m_bInitPopup;
	/// <summary>
	/// While true, Close_Popup, Click_CloseButton and purchases from the in-game popup type all
	/// return without acting.
	/// </summary>
	private bool				m_bTimeFinish;

	/// <summary>
	/// Re-entry guard: set at the start of BuyItem so repeated taps return early, and cleared by
	/// Init_TouchBuy one second after the purchase flow ends.
	/// </summary>
	private bool				m_bTouchBuy;



	#region implemented abstract members of CBasePopup



	public override void OnInit ()

	{



	}



	public override void OnRenewal ()

	{



	}



	public override void Callback_ClosePopup ()

	{

	}



	public override void OnScreenChange (emOrientation type)

	{

	}



	#endregion







	/// <summary>
	/// Clears the widget references when the popup object is destroyed.
	/// </summary>
	private void OnDestroy ()

	{

		m_UITextTitle = null;

		m_UITextDesc = null;



		m_UITextItemCost = null;

		m_UITextItemDisCost = null;

		m_UITextItemPrevCost = null;



		m_ObjDisCountBoard = null;

		m_ObjSaleMark = null;



		m_PSCItem = null;

	}







	/// <summary>
	/// BuyItem runs this through Invoke by its name string, so renaming it breaks the reset of
	/// m_bTouchBuy.
	/// </summary>
	void		Init_TouchBuy ()

	{

		m_bTouchBuy = false;

	}







	private void	AfterBuyItem_DestroyPopup ()

	{

		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyInfinityItem ();

	}







	/// <summary>
	/// Reached by name through the EventDelegate set in Move_LargeBoard's closing branch once the
	/// slide-out tween finishes, so the method name and that string must match.
	/// </summary>
	private void Destroy_Popup ()

	{

		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyInfinityItem();

	}



	/// <summary>
	/// Slides the board out without the button sound; the tween's end then destroys the popup.
	/// </summary>
	public void Close_Popup()

	{

		if(m_bTimeFinish)

			return;



		StartCoroutine( Move_LargeBoard(true));

	}



	/// <summary>
	/// The close sound plays even when m_bTimeFinish blocks the close.
	/// </summary>
	public void Click_CloseButton ()

	{

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);



		if(m_bTimeFinish)

			return;



		StartCoroutine( Move_LargeBoard(true));

	}



	/// <summary>
	/// Takes the effective price from the item list and starts BuyItem only if the user's rubies
	/// cover it; otherwise it opens the no-ruby text popup. Example: discount 0 and ruby 30 give
	/// nPrice 30, so a user with 25 rubies sees the message and one with 30 buys.
	/// </summary>
	public void Click_BuyButton ()

	{

		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);



		if(m_bTouchBuy)

			return;



		// The stored ruby count is cast to int before it is compared with the price.
		int	nCurrect_Ruby = (int)CFileManger.mcd_userInfo.lUser_ruby;

		int nPrice = 0;






		// The in-game popup type also refuses the purchase once m_bTimeFinish is set; the other
		// branch repeats the same price check without that guard.
		if (m_emBuyItemPopupType == Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn)

		{

			if(m_bTimeFinish)

				return;



			if(CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)

			{

				nPrice = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;

			}

			else

			{

				nPrice = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;

			}



			if(nCurrect_Ruby >= nPrice)

			{

				StartCoroutine(BuyItem());

			}

			else

			{

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);

			}

		}

		else

		{

			if(CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)

			{

				nPrice = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;

			}

			else

			{

				nPrice = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;

			}



			if(nCurrect_Ruby >= nPrice)

			{

				StartCoroutine(BuyItem());

			}

			else

			{

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);

			}

		}

	}



	/// <summary>
	/// Marks the purchase as in progress before anything else, so taps during the server wait
	/// return early in Click_BuyButton. It then builds one purchase record, sends it, updates the
	/// popups behind this one and closes.
	/// </summary>
	private IEnumerator BuyItem ()

	{

		m_bTouchBuy = true;



		CFileManger.mcd_SendBuyItem cdSendData = new CFileManger.mcd_SendBuyItem ();

		// Local device time as year-month-day plus a 24-hour clock time.
		cdSendData.strBuy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		cdSendData.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;

		cdSendData.iItem_type = 160;

		// The index sent comes from Map_Define's mapping of item type and popup type, not from the
		// enum value itself.
		cdSendData.iItem_index = Map_Define.SwitchItemTypeIndexByBuyItemType( m_emBuyItemType, m_emBuyItemPopupType);

		cdSendData.iGet_gold = 0;

		cdSendData.iGet_heart = 0;

		// Uses the same effective-price rule as Click_BuyButton, so the ruby amount sent matches
		// the amount that was checked.
		if(CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice > 0)

		{

			cdSendData.iUse_ruby = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_DiscountPrice;

		}

		else

		{

			cdSendData.iUse_ruby = CFileManger.Instance.listItemInfo[(int)m_emBuyItemType].iItem_ruby;

		}



		cdSendData.iUse_gold = 0;



		// The record is added to CFileManger before the send coroutine below starts.
		CFileManger.Instance.AddSendBuyItem (cdSendData);





		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (true);



		// The indicator stays up for the whole server exchange because this yield waits for that
		// coroutine to finish.
		yield return StartCoroutine( Singleton<CDataManager>.Instance.SendBuyItemDataToSever());



		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false);



		// In every scene branch the top UI is moved back only when no infinity-ready popup is
		// open; otherwise that popup, and the in-game buy popup if present, get Finish_BuyItem.
		// Outside the map scene type, the map scene also requires the top UI manager to exist.
		if (Application.loadedLevelName.Equals (SceneManager.strSceneNameMapScene))

		{

			if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)

			{

				if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady) 
				{

					if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
					   SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
				}



				if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady)
				{

					SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady.GetComponent<CPopupInfinityReady>().Finish_BuyItem();

				}



				if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame)

				{

					SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Finish_BuyItem();

				}

			}

			else

			{

				if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady && null != SingletonNotCreate<CGameUITopManager>.Instance   ) 
				{

					if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
					   SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
				}



				if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady)

				{

					SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady.GetComponent<CPopupInfinityReady>().Finish_BuyItem();

				}



				if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame)

				{

					SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Finish_BuyItem();

				}

			}

		}

		else if(Application.loadedLevelName.Equals (SceneManager.strSceneNameInfinityScene))
		{

			if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady    ) 
			{

				if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
				   SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			}



			if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady)
			{

				SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady.GetComponent<CPopupInfinityReady>().Finish_BuyItem();

			}



			if(null != SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame)

			{

				SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Finish_BuyItem();

			}
		}



		// Slides out and destroys the popup; m_bTouchBuy is cleared a second later through
		// Init_TouchBuy.
		StartCoroutine( Move_LargeBoard(true));



		Invoke ("Init_TouchBuy", 1.0f);

		yield return 0;

	}



	/// <summary>
	/// Calls Move_UI(true) on CGameUITopManager when no stage-ready popup (map scene) or
	/// infinity-ready popup (infinity scene) is open, then slides the board out.
	/// </summary>
	private void OnClosePopup ()

	{

		if (Application.loadedLevelName.Equals ("MapScene")) 

		{

			if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)

			{

				if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady && null != SingletonNotCreate<CGameUITopManager>.Instance    ) 
				{

					SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
				}

			}

			else

			{

				if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady && null != SingletonNotCreate<CGameUITopManager>.Instance    ) 
				{

					SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
				}

			}

		} 

		else if (Application.loadedLevelName.Equals (SceneManager.strSceneNameInfinityScene)) 

		{

			if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady && null != SingletonNotCreate<CGameUITopManager>.Instance    ) 
			{

				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			}

		}



		StartCoroutine( Move_LargeBoard(true));

	}





	/// <summary>
	/// Must run before the popup is usable, because it sets the item type that every price lookup
	/// indexes with. If the item list is null it closes at once without filling any label.
	/// </summary>
	public void Init_Popup (Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemPopupType2 mPopupType2, Map_Define.emBuyItemType mType)

	{

		m_emBuyItemPopupType = mPopupType;

		m_emBuyItemPopupType2 = mPopupType2;

		m_emBuyItemType = mType;



		if (SingletonNotCreate<CFileManger>.Instance.listItemInfo == null || null == SingletonNotCreate<CFileManger>.Instance.listItemInfo) 

		{

			Close_Popup ();

			return;

		}



		bool bCheckPriceType = true;

		switch (m_emBuyItemType)

		{

		// Only the two infinity item types set the title, description and icon sprite; any other
		// type leaves those widgets unchanged.
		case Map_Define.emBuyItemType.emBuyItemType_InfinityButterFly:

			CLocalizeManager.LocalizeLabel("마법나비", m_UITextTitle);

			CLocalizeManager.LocalizeLabel("가로 12줄 블록을 모두 날려버러요!",m_UITextDesc);

			m_PSCItem.SetSprite ("in_item_bt_nabi");

			break;



		case Map_Define.emBuyItemType.emBuyItemType_Infinity1Ton:

			CLocalizeManager.LocalizeLabel("무게추", m_UITextTitle);

			CLocalizeManager.LocalizeLabel("내려오는 무게추에 닿이는 블록을 모두 날려버려요! 무게추를 좌,우로 움직이세요!",m_UITextDesc);

			m_PSCItem.SetSprite ("in_item_bt_1t");

			break;

		}



		// Passes both the regular and the discount price; ApplyBuyBlocks decides which labels
		// show.
		ApplyBuyBlocks (CFileManger.Instance.listItemInfo [(int)m_emBuyItemType].iItem_ruby,CFileManger.Instance.listItemInfo [(int)m_emBuyItemType].iItem_DiscountPrice);

		StartCoroutine (Move_LargeBoard (false));

		m_bInitPopup = true;

	}



	/// <summary>
	/// A discountPrice above zero shows the sale mark and discount board, blanks the plain cost
	/// label and fills the discounted and previous prices. Otherwise it hides the discount board
	/// and fills only the plain cost, so a zero or negative discount counts as no discount.
	/// </summary>
	private	void	ApplyBuyBlocks (int price, int discountPrice)

	{

		if (discountPrice > 0)

		{

			m_ObjSaleMark.SetActive(true);

			m_ObjDisCountBoard.SetActive(true);



			m_UITextItemCost.mText = string.Empty;

			// "###,##0" adds group separators and keeps at least one digit, so 1500 becomes 1,500
			// and 0 becomes 0 before ToMoneyUnit is applied. The separator comes from the current
			// culture.
			CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", (discountPrice.ToString("###,##0")).ToMoneyUnit () );

			CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", (price.ToString("###,##0")).ToMoneyUnit () );

		}

		else

		{

			m_ObjDisCountBoard.SetActive(false);

			CLocalizeManager.LocalizeLabel(m_UITextItemCost, "ID_PopupText_EnoughGold", (price.ToString("###,##0")).ToMoneyUnit () );

		}

	}



	/// <summary>
	/// Opening hides the top UI and drops the board in. Closing restores the top UI where no
	/// blocking popup is open and waits 0.1 s in that case, then slides the board down and destroys
	/// the popup when the tween ends. It is started with StartCoroutine because the closing branch
	/// yields.
	/// </summary>
	public IEnumerator Move_LargeBoard(bool isClose)

	{

		if (isClose == false) 

		{

			if(null !=SingletonNotCreate<CGameUITopManager>.Instance)
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);



			// Puts the popup root at the origin so the board's tween runs against a known parent
			// position.
			transform.localPosition = Vector3.zero;



			TweenPosition tweenMove = null;

			// Reuses an existing TweenPosition on the main board rather than adding another one on
			// each open or close.
			if (null == _objMainBoard.GetComponent<TweenPosition>())

			{

				tweenMove = _objMainBoard.AddComponent<TweenPosition>();

			}

			else

			{

				tweenMove = _objMainBoard.GetComponent<TweenPosition>();

			}

			

			tweenMove.ResetToBeginning();

			// The curve value blends from 'from' to 'to'. Its 1.05 key at 70% carries the board to
			// y = 2000 - 1.05 × 2000 = -100, just past its rest point, before it settles at 0.
			tweenMove.from = new Vector3(0.0f, 2000.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;



			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f),

				new Keyframe(0.7f, 1.05f, 0.0f, 0.0f),

				new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));



			tweenMove.Play();

		}

		else

		{

			if (Application.loadedLevelName.Equals ("MapScene")) 

			{

				// In the map scene the top UI returns only when no stage-ready popup is open, and
				// when the scene type is not the map scene, no result popup may be open either.
				// The 0.1 s wait happens only when the top UI is moved.
				if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene )

				{

					if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady

					    ) 

					{
						if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
						  SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);

						yield return new WaitForSeconds (0.1f);

					}

				}

				else

				{

					if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady &&

					    null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult  ) 
					{
						if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
						  SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);

						yield return new WaitForSeconds (0.1f);

					}

				}

			} 

			else if (Application.loadedLevelName.Equals (SceneManager.strSceneNameInfinityScene)) 

			{

				if (null == SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady) 
				{
				    if(null != SingletonNotCreate<CGameUITopManager>.Instance    )
					  SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);

				    yield return new WaitForSeconds(0.1f);
				}

			}



			TweenPosition tweenMove = null;

			if (null == _objMainBoard.GetComponent<TweenPosition>())

			{

				tweenMove = _objMainBoard.AddComponent<TweenPosition>();

			}

			else

			{

				tweenMove = _objMainBoard.GetComponent<TweenPosition>();

			}

			



			tweenMove.ResetToBeginning();

			tweenMove.from = new Vector3(0.0f, -2000.0f, 0.0f);

			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);

			tweenMove.duration = 0.5f;

			tweenMove.ignoreTimeScale = false;



			// With from at -2000, the position is -2000 × (1 - curve). It is 0 at the start, +100
			// at the 1.05 key at 30%, then -2000 when the curve reaches 0, so the board bumps up
			// and drops off the bottom.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),

			                                              new Keyframe(0.3f, 1.05f, 0.0f, 0.0f),

			                                              new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));



			// The finish callback names Destroy_Popup by string, so the popup is removed only
			// after the slide-out completes.
			EventDelegate onDelegate_LaegePopup = new EventDelegate ();

			onDelegate_LaegePopup.Set (gameObject.GetComponent<CPopupBuyInfinityItem> (), "Destroy_Popup");

			tweenMove.SetOnFinished (onDelegate_LaegePopup);



			tweenMove.Play();



			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

			yield return 0;

		}

	}

}
