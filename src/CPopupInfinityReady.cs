/*
 * Runs the ready popup shown before an infinity-mode start, where the player fills up to four
 * slots with two item kinds, taken from owned stock or bought with gold. Init_Popup copies the
 * owned counts, prices and gold from CFileManger, then slides the board in. The Click_ handlers
 * then edit the slot index fields, the buy flags and a local gold balance, and only the top bar
 * display reflects that balance. Click_StartButton checks lives, records the chosen indexes as a
 * comma string and sends the buy counts and gold change to the server through a coroutine.
 * Infinity_Start locks editing, plays the heart animation, copies the slots into CFileManger and
 * slides the board out, and every exit ends in Destroy_Popup through the close tween's finish
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CPopupInfinityReady : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;				//폽업 타이틀
	public UGUI_CustomText m_UITextDescription;			//팝업 설명문
	public UGUI_CustomText m_UITextItemDescription;		//아이템 설명문
	public UGUI_CustomText m_UITextItemCount1;			//나비 버튼 보유 아이템 수량
	public UGUI_CustomText m_UITextItemCount2;			//1톤 버튼 보유 아이템 수량
	public UGUI_CustomText m_UITextItemCost1;			//나비 버튼 요구 개수 설명문
	public UGUI_CustomText m_UITextItemCost2;			//1톤 버튼 요구 개수 설명문
	public UGUI_CustomText m_UITextButtonText;			//시작 버튼 설명문

	public PackerSpriteChanger m_PSCSlotItem1;			//세팅중인 아이템1
	public PackerSpriteChanger m_PSCSlotItem2;			//세팅중인 아이템2
	public PackerSpriteChanger m_PSCSlotItem3;			//세팅중인 아이템3
	public PackerSpriteChanger m_PSCSlotItem4;			//세팅중인 아이템4

	public GameObject m_ObjHeartAnimation;				//하트 쨍! 번쩍

	/// <summary>
	/// Set only by Infinity_Start and handed to Destroy_PopupInfinityReady when the popup is
	/// removed, so it is true only if the popup ended in a start.
	/// </summary>
	private bool _bStart = false;						//시작버튼 눌렀는지
	/// <summary>
	/// Set by the first Start click and cleared here only when lives are lacking, so later Start
	/// clicks are ignored once a request has gone out.
	/// </summary>
	private bool _bPushButton = false;					//버튼 계속 누르기 방지

	private int _nButterFlyCount = 0;					//나비 개수
	private int _n1TonCount = 0;						//1톤 개수

	/// <summary>
	/// Slot contents: 0 means empty, 162 a butterfly and 161 a 1-ton item; Set_ItemImage picks a
	/// sprite only for those two values.
	/// </summary>
	private int _nItemSlot1Index = 0;					//인덱스
	private int _nItemSlot2Index = 0;					//인덱스
	private int _nItemSlot3Index = 0;					//인덱스
	private int _nItemSlot4Index = 0;					//인덱스

	/// <summary>
	/// True when that slot's item was paid for with gold rather than taken from stock, so
	/// Click_SlotN knows whether to refund gold or return the item to the owned count.
	/// </summary>
	private bool _bBuyItem1 = false;					//슬롯별 구매 아이템 여부
	private bool _bBuyItem2 = false;
	private bool _bBuyItem3 = false;
	private bool _bBuyItem4 = false;

	//아이템 가격
	private int _n1TonGoldPrice = 0;					//1톤 가격
	/// <summary>
	/// A discounted price above 0 replaces the regular price both when buying and when refunding,
	/// so the amount refunded matches the amount taken.
	/// </summary>
	private int _n1TonGoldDisPrice = 0;					//1톤 할인 가격
	private int _nButterflyGoldPrice = 0;				//나비 가격
	private int _nButterflyGoldDisPrice = 0;			//나비 할인 가격

	/// <summary>
	/// Local gold balance that starts as the user's gold in Init_Popup, drops with each gold
	/// purchase and rises with each refund; here it only feeds the top bar display.
	/// </summary>
	private long _lStartGold = 0;						//시작 골드

	//구매 개수
	private int _nBuy1TonCount = 0;
	/// <summary>
	/// Number of slots currently holding gold-bought butterflies; the 1-ton count above works the
	/// same way, and both are sent to the server on start.
	/// </summary>
	private int _nBuyButterflyCount = 0;

	/// <summary>
	/// Once true, the close, slot, buy and start handlers all return early.
	/// </summary>
	private bool _bGameStart = false;					//게임 시작 했나요
	/// <summary>
	/// Moves in step with _lStartGold, so a purchase subtracts the price: two butterflies at 300
	/// leave it at -600, and refunds add the price back. Click_StartButton sends the value as is.
	/// </summary>
	private int _nUseGold = 0;							//쓴 금액

	/// <summary>
	/// Chosen in Click_BuyRubyItem and read by Finish_BuyItem to decide which owned count to raise.
	/// </summary>
	private Map_Define.emBuyItemType _EmBuyType = Map_Define.emBuyItemType.emBuyItemType_InfinityButterFly;

	public CPopupInfinityReady()
	{
	}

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

	private void OnDestroy()
	{
		this.m_UITextTitle = null;
		this.m_UITextDescription = null;
		this.m_UITextItemDescription = null;
		this.m_UITextItemCount1 = null;
		this.m_UITextItemCount2 = null;
		this.m_UITextItemCost1 = null;
		this.m_UITextItemCost2 = null;
		this.m_UITextButtonText = null;
		this.m_PSCSlotItem1 = null;
		this.m_PSCSlotItem2 = null;
		this.m_PSCSlotItem3 = null;
		this.m_PSCSlotItem4 = null;
	}

	//닫기
	public void Click_CloseButton()
	{
		// After Infinity_Start runs, CorStartAni does the closing, so a close click is ignored.
		if (_bGameStart)
			return;

		// The top bar is reset to the stored gold, which replaces the reduced balance that
		// Change_GoldDisplay was showing.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

		//상단 돈 되돌리기
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			SingletonNotCreate<CGameUITopManager>.Instance.Init_GoldDisplay();

		// Slides the board out, and the tween's finish callback then removes the popup.
		Move_LargeBoard(true);
	}

	//시작
	public void Click_StartButton()
	{
		// The sound plays before the guards, so a repeated or blocked click is still heard.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.StartButton_Click);

		if (_bPushButton == false)
			_bPushButton = true;
		else
			return;

		if (_bGameStart)
			return;

		//하트 가능 유무
		int iHIndex = CFileManger.mcd_userInfo.iHeart;

		// Start is refused only when hearts and the unlimited value are both at or below 0 and the
		// unlimited value is not -999. The guard flag is cleared so the player can try again.
		if (iHIndex <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
		{
			_bPushButton = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNoMoreLives(); //하트 부족
			return;
		}

		// Builds a comma list of the nonzero slot indexes in slot order. For example, slots 162,
		// 0, 161, 0 give "162,161", and four empty slots leave an empty string.
		Singleton<CDataManager>.Instance.m_strPrevIngameItem = string.Empty;

		if (_nItemSlot1Index > 0)
			Singleton<CDataManager>.Instance.m_strPrevIngameItem = _nItemSlot1Index + string.Empty;

		if (_nItemSlot2Index > 0)
		{
			if (string.IsNullOrEmpty(Singleton<CDataManager>.Instance.m_strPrevIngameItem))
				Singleton<CDataManager>.Instance.m_strPrevIngameItem = _nItemSlot2Index + string.Empty;
			else
				Singleton<CDataManager>.Instance.m_strPrevIngameItem += "," + _nItemSlot2Index;
		}

		if (_nItemSlot3Index > 0)
		{
			if (string.IsNullOrEmpty(Singleton<CDataManager>.Instance.m_strPrevIngameItem))
				Singleton<CDataManager>.Instance.m_strPrevIngameItem = _nItemSlot3Index + string.Empty;
			else
				Singleton<CDataManager>.Instance.m_strPrevIngameItem += "," + _nItemSlot3Index;
		}

		// This is the last slot; after it the coroutine on this object sends the 1-ton buy count,
		// the butterfly buy count and the net gold change.
		if (_nItemSlot4Index > 0)
		{
			if (string.IsNullOrEmpty(Singleton<CDataManager>.Instance.m_strPrevIngameItem))
				Singleton<CDataManager>.Instance.m_strPrevIngameItem = _nItemSlot4Index + string.Empty;
			else
				Singleton<CDataManager>.Instance.m_strPrevIngameItem += "," + _nItemSlot4Index;
		}

		//여기 송신
		StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoIndunStartToServer(_nBuy1TonCount, _nBuyButterflyCount, _nUseGold));
	}

	/// <summary>
	/// Commits the start: it sets the main scene's start flag, calls Control_PopupNone(true), locks
	/// every edit handler through _bGameStart and begins the heart animation. The slot choice
	/// reaches CFileManger only after that animation's delay.
	/// </summary>
	public void Infinity_Start()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart = true; //여기선 무조건 true
		SingletonNotCreate<CMainSceneManager>.Instance.Control_PopupNone(true);

		_bStart = true;
		_bGameStart = true; //아이템 선택 못하세요

		StartCoroutine(CorStartAni());
	}

	//하아트
	private IEnumerator CorStartAni()
	{
		// The animation object is enabled, then the coroutine waits 1.2 s of scaled time before
		// writing the slots to CFileManger and sliding out.
		m_ObjHeartAnimation.SetActive(true);
		yield return new WaitForSeconds(1.2f);

		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = _nItemSlot1Index;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = _nItemSlot2Index;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 = _nItemSlot3Index;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 = _nItemSlot4Index;

		Move_LargeBoard(true);
	}

	/// <summary>
	/// The close tween's EventDelegate calls this method by name, so renaming it stops the popup
	/// from being removed.
	/// </summary>
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInfinityReady(_bStart);
	}

	/// <summary>
	/// Both directions reuse one TweenPosition on the main board, added on first use. From and to
	/// stay at x=-1500 → 0, and only the animation curve decides whether the board enters or
	/// leaves.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
				SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(false);
			}

			// The popup root goes to the origin so that only the board's own offset moves.
			this.transform.localPosition = Vector3.zero;
			TweenPosition mTP = null;

			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
				mTP = this._objMainBoard.AddComponent<TweenPosition>();
			else
				mTP = this._objMainBoard.GetComponent<TweenPosition>();

			mTP.ResetToBeginning();
			mTP.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			mTP.to = new Vector3(0.0f, 0.0f, 0.0f);
			mTP.duration = 0.5f;
			mTP.ignoreTimeScale = false;
			// The curve runs 0 → 1.05 at 70% → 1. The board travels from x=-1500 to about x=+75
			// (1500 × 0.05) and settles at 0 over 0.5 s.
			mTP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
			mTP.Play();
		}
		else
		{
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				// The top bar moves and the item event check is switched back on, the opposite of
				// what happens when the board opens.
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
				SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
			}

			TweenPosition mTP = null;

			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
				mTP = this._objMainBoard.AddComponent<TweenPosition>();
			else
				mTP = this._objMainBoard.GetComponent<TweenPosition>();

			mTP.ResetToBeginning();
			mTP.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			mTP.to = new Vector3(0.0f, 0.0f, 0.0f);
			mTP.duration = 0.5f;
			mTP.ignoreTimeScale = false;
			// The reversed curve runs 1 → 1.05 at 30% → 0. It takes the board from 0 past about
			// +75 and back out to -1500.
			mTP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

			EventDelegate mED = new EventDelegate();
			// The callback is bound to this object's CPopupInfinityReady component and the method
			// name string, and it fires when the tween finishes.
			mED.Set(this.gameObject.GetComponent<CPopupInfinityReady>(), "Destroy_Popup");
			mTP.SetOnFinished(mED);
			mTP.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	//팝업 셋팅
	public void Init_Popup()
	{
		// Clears the last start's item string and the CFileManger slot values, so closing without
		// a start leaves those slots at 0.
		Singleton<CDataManager>.Instance.m_strPrevIngameItem = string.Empty;

		// The board is parked off screen at -1500, where the opening tween begins.
		this._objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = 0;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = 0;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 = 0;
		SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 = 0;

		// The owned counts are copied here; equipping and unequipping change only these copies.
		_nButterFlyCount = CFileManger.mcd_userInfo.iInfinity_Butterfly;
		_n1TonCount = CFileManger.mcd_userInfo.iInfinity_1Ton;

		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupInfinity_Title");
		CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupInfinity_Ready");
		CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupInfinity_Start");

		// listItemInfo entry 4 supplies the 1-ton prices and entry 5 the butterfly prices, and the
		// same entries fill the cost labels below.
		_n1TonGoldPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_gold;
		_n1TonGoldDisPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountGoldPrice;
		_nButterflyGoldPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_gold;
		_nButterflyGoldDisPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountGoldPrice;

		m_UITextItemDescription.mText = string.Empty;

		Set_ItemCount();
		Set_Slot();

		// Each cost label is first filled with the regular price text, then overwritten with the
		// discounted text when that price is above 0.
		CLocalizeManager.LocalizeLabel(m_UITextItemCost1, "ID_Infinity_ItemCost1", SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].strItem_gold);

		if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountGoldPrice > 0)
			CLocalizeManager.LocalizeLabel(m_UITextItemCost1, "ID_Infinity_ItemCost1", SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].strItem_DiscountGoldPrice + string.Empty);

		CLocalizeManager.LocalizeLabel(m_UITextItemCost2, "ID_Infinity_ItemCost2", SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].strItem_gold);

		if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountGoldPrice > 0)
			CLocalizeManager.LocalizeLabel(m_UITextItemCost2, "ID_Infinity_ItemCost2", SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].strItem_DiscountGoldPrice + string.Empty);

		// The gold snapshot and the net change start here, and every purchase and refund until
		// start works against them.
		_lStartGold = CFileManger.mcd_userInfo.lUser_gold;
		_nUseGold = 0;

		Move_LargeBoard(false);
	}

	//구매 완료
	public void Finish_BuyItem()
	{
		// Any buy type other than 1-ton raises the butterfly count.
		if (_EmBuyType == Map_Define.emBuyItemType.emBuyItemType_Infinity1Ton)
			_n1TonCount++;
		else
			_nButterFlyCount++;

		Set_ItemCount();
	}

	//아이템 개수
	private void Set_ItemCount()
	{
		// The counts shown exclude stock already placed in slots, because equipping lowers them.
		CLocalizeManager.LocalizeLabel(m_UITextItemCount1, "ID_Infinity_ItemCount1", _nButterFlyCount + string.Empty);
		CLocalizeManager.LocalizeLabel(m_UITextItemCount2, "ID_Infinity_ItemCount2", _n1TonCount + string.Empty);
	}

	//슬롯 아이템 이미지
	private void Set_ItemImage(PackerSpriteChanger mPSC, int nIndex)
	{
		// Enables the slot image and sets its sprite by index. Any index other than 161 or 162
		// keeps the previous sprite, which is then resized to native size.
		mPSC.gameObject.SetActive(true);

		if (nIndex == 162)
			mPSC.SetSprite("in_item_bt_nabi");
		else if (nIndex == 161)
			mPSC.SetSprite("in_item_bt_1t");

		mPSC.GetComponent<Image>().SetNativeSize();
	}

	//조각 장착
	private void Set_Slot()
	{
		// Redraws all four slots from the index fields, and a slot with 0 is hidden.
		if (_nItemSlot1Index > 0)
			Set_ItemImage(m_PSCSlotItem1, _nItemSlot1Index);
		else
			m_PSCSlotItem1.gameObject.SetActive(false);

		if (_nItemSlot2Index > 0)
			Set_ItemImage(m_PSCSlotItem2, _nItemSlot2Index);
		else
			m_PSCSlotItem2.gameObject.SetActive(false);

		if (_nItemSlot3Index > 0)
			Set_ItemImage(m_PSCSlotItem3, _nItemSlot3Index);
		else
			m_PSCSlotItem3.gameObject.SetActive(false);

		if (_nItemSlot4Index > 0)
			Set_ItemImage(m_PSCSlotItem4, _nItemSlot4Index);
		else
			m_PSCSlotItem4.gameObject.SetActive(false);
	}

	//슬롯 해제
	public void Click_Slot1()
	{
		if (_bGameStart)
			return;

		// Emptying a slot undoes how it was filled. A bought item refunds its price (the discount
		// price if above 0) to _lStartGold and _nUseGold and lowers the buy count, while a stock
		// item goes back to the owned count. Example: a butterfly at 300 with no discount, bought
		// from 1000 gold, leaves 700 and -300, and clicking the slot restores 1000 and 0.
		if (_nItemSlot1Index > 0)
		{
			//나비면
			if (_nItemSlot1Index == 162)
			{				
				if (_bBuyItem1) //구매 아이탬
				{
					if (_nButterflyGoldDisPrice > 0)
					{
						_lStartGold += _nButterflyGoldDisPrice;
						_nUseGold += _nButterflyGoldDisPrice;
					}
					else
					{
						_lStartGold += _nButterflyGoldPrice;
						_nUseGold += _nButterflyGoldPrice;
					}

					// The flag is cleared so that a later stock item placed in this slot is not
					// refunded as gold.
					_nBuyButterflyCount--;
					_bBuyItem1 = false;
				}
				else
					_nButterFlyCount++;
			}
			else if (_nItemSlot1Index == 161)
			{
				if (_bBuyItem1) //구매 아이탬
				{
					if (_n1TonGoldDisPrice > 0)
					{
						_lStartGold += _n1TonGoldDisPrice;
						_nUseGold += _n1TonGoldDisPrice;
					}
					else
					{
						_lStartGold += _n1TonGoldPrice;
						_nUseGold += _n1TonGoldPrice;
					}

					_nBuy1TonCount--;
					_bBuyItem1 = false;
				}
				else
					_n1TonCount++;
			}

			// The index is cleared only after the refund, because the branches above read it.
			_nItemSlot1Index = 0;
			Set_ItemCount();
			Set_Slot();
			
			//상단 돈 되돌리기
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
		}
	}

	/// <summary>
	/// Same as Click_Slot1, but for slot 2 and _bBuyItem2.
	/// </summary>
	public void Click_Slot2()
	{
		if (_bGameStart)
			return;

		if (_nItemSlot2Index > 0)
		{
			//나비면
			if (_nItemSlot2Index == 162)
			{
				if (_bBuyItem2) //구매 아이탬
				{
					if (_nButterflyGoldDisPrice > 0)
					{
						_lStartGold += _nButterflyGoldDisPrice;
						_nUseGold += _nButterflyGoldDisPrice;
					}
					else
					{
						_lStartGold += _nButterflyGoldPrice;
						_nUseGold += _nButterflyGoldPrice;
					}

					_nBuyButterflyCount--;
					_bBuyItem2 = false;
				}
				else
					_nButterFlyCount++;
			}
			else if (_nItemSlot2Index == 161)
			{
				if (_bBuyItem2) //구매 아이탬
				{
					if (_n1TonGoldDisPrice > 0)
					{
						_lStartGold += _n1TonGoldDisPrice;
						_nUseGold += _n1TonGoldDisPrice;
					}
					else
					{
						_lStartGold += _n1TonGoldPrice;
						_nUseGold += _n1TonGoldPrice;
					}

					_nBuy1TonCount--;
					_bBuyItem2 = false;
				}
				else
					_n1TonCount++;
			}

			_nItemSlot2Index = 0;
			Set_ItemCount();
			Set_Slot();
			
			//상단 돈 되돌리기
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
		}
	}

	/// <summary>
	/// Same as Click_Slot1, but for slot 3 and _bBuyItem3.
	/// </summary>
	public void Click_Slot3()
	{
		if (_bGameStart)
			return;

		if (_nItemSlot3Index > 0)
		{
			//나비면
			if (_nItemSlot3Index == 162)
			{
				if (_bBuyItem3) //구매 아이탬
				{
					if (_nButterflyGoldDisPrice > 0)
					{
						_lStartGold += _nButterflyGoldDisPrice;
						_nUseGold += _nButterflyGoldDisPrice;
					}
					else
					{
						_lStartGold += _nButterflyGoldPrice;
						_nUseGold += _nButterflyGoldPrice;
					}

					_nBuyButterflyCount--;
					_bBuyItem3 = false;
				}
				else
					_nButterFlyCount++;
			}
			else if (_nItemSlot3Index == 161)
			{
				if (_bBuyItem3) //구매 아이탬
				{
					if (_n1TonGoldDisPrice > 0)
					{
						_lStartGold += _n1TonGoldDisPrice;
						_nUseGold += _n1TonGoldDisPrice;
					}
					else
					{
						_lStartGold += _n1TonGoldPrice;
						_nUseGold += _n1TonGoldPrice;
					}

					_nBuy1TonCount--;
					_bBuyItem3 = false;
				}
				else
					_n1TonCount++;
			}

			_nItemSlot3Index = 0;
			Set_ItemCount();
			Set_Slot();
			
			//상단 돈 되돌리기
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
		}
	}

	/// <summary>
	/// Same as Click_Slot1, but for slot 4 and _bBuyItem4.
	/// </summary>
	public void Click_Slot4()
	{
		if (_bGameStart)
			return;

		if (_nItemSlot4Index > 0)
		{
			//나비면
			if (_nItemSlot4Index == 162)
			{
				if (_bBuyItem4) //구매 아이탬
				{
					if (_nButterflyGoldDisPrice > 0)
					{
						_lStartGold += _nButterflyGoldDisPrice;
						_nUseGold += _nButterflyGoldDisPrice;
					}
					else
					{
						_lStartGold += _nButterflyGoldPrice;
						_nUseGold += _nButterflyGoldPrice;
					}

					_nBuyButterflyCount--;
					_bBuyItem4 = false;
				}
				else
					_nButterFlyCount++;
			}
			else if (_nItemSlot4Index == 161)
			{
				if (_bBuyItem4) //구매 아이탬
				{
					if (_n1TonGoldDisPrice > 0)
					{
						_lStartGold += _n1TonGoldDisPrice;
						_nUseGold += _n1TonGoldDisPrice;
					}
					else
					{
						_lStartGold += _n1TonGoldPrice;
						_nUseGold += _n1TonGoldPrice;
					}

					_nBuy1TonCount--;
					_bBuyItem4 = false;
				}
				else
					_n1TonCount++;
			}

			_nItemSlot4Index = 0;
			Set_ItemCount();
			Set_Slot();
			
			//상단 돈 되돌리기
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
				SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
		}
	}

	//루비로 구매 (구매 팝업): 끝나면 Finish_BuyItem 이 _EmBuyType 의 보유 개수를 올린다.
	public void Click_BuyRubyItem(int nIndex)
	{
		if (_bGameStart)
			return;

		// Index 161 selects the 1-ton type, and any other value selects butterfly.
		_EmBuyType = nIndex == 161 ? Map_Define.emBuyItemType.emBuyItemType_Infinity1Ton : Map_Define.emBuyItemType.emBuyItemType_InfinityButterFly;
		SingletonNotCreate<CMainSceneManager>.Instance.Show_BuyInfinityItemPopup(Map_Define.emBuyItemPopupType.emBuyItemPopupType_StageReady, _EmBuyType);
	}

	//나비 구매
	public void Click_BuySlot1()
	{
		if (_bGameStart)
			return;

		// The description switches to the butterfly text even when no slot ends up filled.
		CLocalizeManager.LocalizeLabel(m_UITextItemDescription, "ID_Infinity_ButterFly");

		// Stock is used first. Gold is spent only when the owned count is 0, at the discounted
		// price if that is above 0 and otherwise at the regular price.
		if (_nButterFlyCount > 0) //인벤 개수
		{
			bool bCheck = false;
			// The first empty slot in the order 1 to 4 takes the item. With all four slots full,
			// nothing changes and no sound plays.
			if (_nItemSlot1Index == 0)
			{
				bCheck = true;
				_nItemSlot1Index = 162;
				_nButterFlyCount--;
			}
			else if (_nItemSlot2Index == 0)
			{
				bCheck = true;
				_nItemSlot2Index = 162;
				_nButterFlyCount--;
			}
			else if (_nItemSlot3Index == 0)
			{
				bCheck = true;
				_nItemSlot3Index = 162;
				_nButterFlyCount--;
			}
			else if (_nItemSlot4Index == 0)
			{
				bCheck = true;
				_nItemSlot4Index = 162;
				_nButterFlyCount--;
			}

			if (bCheck)
			{
				Set_ItemCount();
				Set_Slot();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
			}
		}
		else if (_nButterflyGoldDisPrice > 0)
		{
			// The local balance must cover the price. For example, 250 gold against a 300 price
			// shows the no-gold message and fills nothing.
			if (_lStartGold >= _nButterflyGoldDisPrice)
			{
				bool bCheck = false;
				if (_nItemSlot1Index == 0)
				{
					bCheck = true;
					_bBuyItem1 = true;
					_nItemSlot1Index = 162;
				}
				else if (_nItemSlot2Index == 0)
				{
					bCheck = true;
					_bBuyItem2 = true;
					_nItemSlot2Index = 162;
				}
				else if (_nItemSlot3Index == 0)
				{
					bCheck = true;
					_bBuyItem3 = true;
					_nItemSlot3Index = 162;
				}
				else if (_nItemSlot4Index == 0)
				{
					bCheck = true;
					_bBuyItem4 = true;
					_nItemSlot4Index = 162;
				}

				if (bCheck)
				{
					// Set_ItemCount is not called here because the owned count does not change for
					// a bought item.
					_lStartGold -= _nButterflyGoldDisPrice;
					_nUseGold -= _nButterflyGoldDisPrice;

					_nBuyButterflyCount++;
					Set_Slot();
					//상단 돈 되돌리기
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);
					}

					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
				}
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGold);
			}
		}
		else
		{
			// This is the regular-price path and otherwise matches the discounted one.
			if (_lStartGold >= _nButterflyGoldPrice)
			{
				bool bCheck = false;
				if (_nItemSlot1Index == 0)
				{
					bCheck = true;
					_bBuyItem1 = true;
					_nItemSlot1Index = 162;
				}
				else if (_nItemSlot2Index == 0)
				{
					bCheck = true;
					_bBuyItem2 = true;
					_nItemSlot2Index = 162;
				}
				else if (_nItemSlot3Index == 0)
				{
					bCheck = true;
					_bBuyItem3 = true;
					_nItemSlot3Index = 162;
				}
				else if (_nItemSlot4Index == 0)
				{
					bCheck = true;
					_bBuyItem4 = true;
					_nItemSlot4Index = 162;
				}

				if (bCheck)
				{
					_lStartGold -= _nButterflyGoldPrice;
					_nUseGold -= _nButterflyGoldPrice;

					_nBuyButterflyCount++;
					Set_Slot();
					//상단 돈 되돌리기
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);
					}

					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
				}
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGold);
			}
		}
	}

	//1톤 구매
	public void Click_BuySlot2()
	{
		if (_bGameStart)
			return;

		// Mirrors Click_BuySlot1 for the 1-ton item, using index 161, _n1TonCount, the 1-ton
		// prices and _nBuy1TonCount.
		CLocalizeManager.LocalizeLabel(m_UITextItemDescription, "ID_Infinity_1Ton");

		if (_n1TonCount > 0) //인벤 개수
		{
			bool bCheck = false;
			if (_nItemSlot1Index == 0)
			{
				bCheck = true;
				_nItemSlot1Index = 161;
				_n1TonCount--;
			}
			else if (_nItemSlot2Index == 0)
			{
				bCheck = true;
				_nItemSlot2Index = 161;
				_n1TonCount--;
			}
			else if (_nItemSlot3Index == 0)
			{
				bCheck = true;
				_nItemSlot3Index = 161;
				_n1TonCount--;
			}
			else if (_nItemSlot4Index == 0)
			{
				bCheck = true;
				_nItemSlot4Index = 161;
				_n1TonCount--;
			}

			if (bCheck)
			{
				Set_ItemCount();
				Set_Slot();
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
			}
		}
		else if (_n1TonGoldDisPrice > 0)
		{
			// The purchase needs the local balance to cover the discounted 1-ton price.
			if (_lStartGold >= _n1TonGoldDisPrice)
			{
				bool bCheck = false;
				if (_nItemSlot1Index == 0)
				{
					bCheck = true;
					_bBuyItem1 = true;
					_nItemSlot1Index = 161;
				}
				else if (_nItemSlot2Index == 0)
				{
					bCheck = true;
					_bBuyItem2 = true;
					_nItemSlot2Index = 161;
				}
				else if (_nItemSlot3Index == 0)
				{
					bCheck = true;
					_bBuyItem3 = true;
					_nItemSlot3Index = 161;
				}
				else if (_nItemSlot4Index == 0)
				{
					bCheck = true;
					_bBuyItem4 = true;
					_nItemSlot4Index = 161;
				}

				if (bCheck)
				{
					_lStartGold -= _n1TonGoldDisPrice;
					_nUseGold -= _n1TonGoldDisPrice;

					_nBuy1TonCount++;
					Set_Slot();
					//상단 돈 되돌리기
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);
					}

					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
				}
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGold);
			}
		}
		else
		{
			// With no discount set, the regular 1-ton price is checked and charged instead.
			if (_lStartGold >= _n1TonGoldPrice)
			{
				bool bCheck = false;
				if (_nItemSlot1Index == 0)
				{
					bCheck = true;
					_bBuyItem1 = true;
					_nItemSlot1Index = 161;
				}
				else if (_nItemSlot2Index == 0)
				{
					bCheck = true;
					_bBuyItem2 = true;
					_nItemSlot2Index = 161;
				}
				else if (_nItemSlot3Index == 0)
				{
					bCheck = true;
					_bBuyItem3 = true;
					_nItemSlot3Index = 161;
				}
				else if (_nItemSlot4Index == 0)
				{
					bCheck = true;
					_bBuyItem4 = true;
					_nItemSlot4Index = 161;
				}

				if (bCheck)
				{
					_lStartGold -= _n1TonGoldPrice;
					_nUseGold -= _n1TonGoldPrice;

					_nBuy1TonCount++;
					Set_Slot();
					//상단 돈 되돌리기
					if (SingletonNotCreate<CGameUITopManager>.Instance != null)
					{
						SingletonNotCreate<CGameUITopManager>.Instance.Change_GoldDisplay(_lStartGold);
					}

					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
				}
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGold);
			}
		}
	}
}
