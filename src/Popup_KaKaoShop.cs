/*
 * Runs the shop popup with its heart, ruby and event tabs. Init_Popup localizes the labels, picks
 * the starting tab through Check_Panel and slides the board in. Tab clicks go back through
 * Check_Panel, which swaps the tab sprites and panels and records the active tab in m_emShopItem
 * for Check_ItemEvent. Touch_Item decides whether a purchase may go ahead, and BuyItem queues,
 * saves and sends the purchase record. Closing plays the board's tween in reverse and asks the
 * scene manager to destroy the popup when the tween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using EnhancedUI;

public class Popup_KaKaoShop : CBasePopup
{
    public EnhancedScroller verticalScrollerEventGood  = null;

    public PackerSpriteChanger m_PSCTabLife = null;
    public PackerSpriteChanger m_PSCTabRuby = null;
    public PackerSpriteChanger m_PSCTabEvent = null;
    public GameObject m_ObjPanelHeart = null;
    public GameObject m_ObjPanelRuby = null;
    public GameObject m_ObjPanelEvent = null;

    public GameObject m_ObjNoEvent = null;

    public GameObject contents_Ruby = null;
    public GameObject m_ObjShopDesc = null;

    public UGUI_CustomText m_UITextTitle = null;
    public UGUI_CustomText m_UITextButtonLife = null;
    public UGUI_CustomText m_UITextButtonRuby = null;
    public UGUI_CustomText m_UITextButtonEvent = null;
    public UGUI_CustomText m_UITextNoEvent = null;
    public UGUI_CustomText m_UITextShopDesc = null;
    public GameObject m_ButtonClose = null;

    /// <summary>
    /// The active tab. Check_Panel writes it and Check_ItemEvent reads it to choose which panel
    /// manager to refresh.
    /// </summary>
    Map_Define.emShopItem m_emShopItem = Map_Define.emShopItem.emShopItem_Heart;

    /// <summary>
    /// Holds the last event-good entry picked in the scroller. The selection handler overwrites it
    /// on every pick.
    /// </summary>
    private CEventGoodListItem _SelectEventGood = new CEventGoodListItem();
    /// <summary>
    /// Keeps the event scroller from being reloaded. It starts false, so the list is filled only
    /// the first time the Event tab opens in this popup instance.
    /// </summary>
    private bool _bAlready_List = false;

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

	/// <summary>
	/// The scroller calls this on a pick because Start assigns it as itemSelected. It stores the
	/// entry and opens the detail popup with that entry's data.
	/// </summary>
	private void VerticalItemEventGoodListSelected(EnhancedUI.ListItemBase listItemBase)
	{
        CEventGoodListItem item = listItemBase as CEventGoodListItem;
        _SelectEventGood = item;

        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupDetailEvent (item.data);
	}

    void Start()
    {
        verticalScrollerEventGood.itemSelected = VerticalItemEventGoodListSelected;
        // Marks the event data as openable once the popup has started.
        Singleton<MyGameInfo>.Instance.m_cDataEvent.bCanOpen = true;
    }

    void OnDestroy()
    {
        m_PSCTabLife = null;
        m_PSCTabRuby = null;
        m_PSCTabEvent = null;
        m_ObjPanelHeart = null;
        m_ObjPanelRuby = null;
        m_ObjPanelEvent = null;
        contents_Ruby = null;
        m_UITextTitle = null;
        m_UITextButtonLife = null;
        m_UITextButtonRuby = null;
        m_UITextButtonEvent = null;
        m_ButtonClose = null;
    }

	/// <summary>
	/// Called by name as a string through the EventDelegate set in Move_LargeBoard. Renaming this
	/// method silently breaks closing.
	/// </summary>
	void Destroy_Popup()
	{
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupShop();
	}

	public void Init_Popup(Map_Define.emShopItem mShopItem)
	{
        m_emShopItem = mShopItem;

        // Puts the board off-screen at the tween's start point first, so it does not show centred
        // for a frame before the slide-in begins.
        _objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupShop_Shop");
        CLocalizeManager.LocalizeLabel(m_UITextButtonLife, "ID_PopupShop_LifeC");
        CLocalizeManager.LocalizeLabel(m_UITextButtonRuby, "ID_PopupShop_RubyC");
        CLocalizeManager.LocalizeLabel(m_UITextButtonEvent, "ID_EventButton_Event");

        m_ObjShopDesc.SetActive(false);
        Check_Panel(mShopItem);
        // Must follow Check_Panel so the chosen panel is already active when the board slides in.
        Move_LargeBoard(false);
	}

	/// <summary>
	/// Both branches tween from -1500 to 0 and differ only in the curve. The tween places the board
	/// at from*(1-c)+to*c for curve value c, so c=0 means x=-1500 and c=1 means x=0.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
       if (!isClose)
        {
            this.transform.localPosition = Vector3.zero;
            TweenPosition TP = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                // The tween component is created on first use and reused afterwards, so repeated
                // opens and closes do not stack tweens.
                TP = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                TP = _objMainBoard.GetComponent<TweenPosition>();
            }
            // Rewinds any earlier run so Play starts again from time zero.
            TP.ResetToBeginning();
            TP.from = new Vector3(-1500f, 0f, 0f);
            TP.to = new Vector3(0f, 0f, 0f);
            TP.duration = 0.5f;
            TP.ignoreTimeScale = false;
            // The curve overshoots to 1.05 at 70% of the 0.5 s run, giving x = -1500 + 1500*1.05 =
            // 75, then settles at 1.0 (x=0).
            TP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
            TP.Play();
        }
        else
        {
            TweenPosition TP = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                TP = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                TP = _objMainBoard.GetComponent<TweenPosition>();
            }
            TP.ResetToBeginning();
            TP.from = new Vector3(-1500f, 0f, 0f);
            TP.to = new Vector3(0f, 0f, 0f);
            TP.duration = 0.5f;
            TP.ignoreTimeScale = false;
            // The closing curve starts at 1 (x=0), bumps to x=75 at 30% of the run, then ends at
            // 0. That leaves the board back at x=-1500 when the finish callback fires.
            TP.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0f, 0.0f, 0.0f));
            EventDelegate TEventDelegate = new EventDelegate();
            TEventDelegate.Set(gameObject.GetComponent<Popup_KaKaoShop>(), "Destroy_Popup");
            // Destruction waits for the tween to finish, so the slide-out is seen before the popup
            // goes away.
            TP.SetOnFinished(TEventDelegate);
            TP.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
	}

    /// <summary>
    /// Copies the first itemCount entries of the event-good list into a fresh list for the
    /// scroller. Passing a count above the list's size throws on the indexer.
    /// </summary>
    private void LoadDataEventGoodList(int itemCount)
	{
		if (_bAlready_List == false)
		{
			List<object> TList = new List<object>();
			for (int i = 0; i < itemCount; ++i)
			{
				TList.Add(SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo[i]);
			}
			verticalScrollerEventGood.Reload(TList, 260f, 0f);
			_bAlready_List = true;
		}
	}

	public void Change_Popup(Map_Define.emShopItem mShopItem)
	{
        Check_Panel(mShopItem);
	}

	/// <summary>
	/// Each tab branch sets all three tab sprites and all three panels, so no earlier tab's state
	/// survives a switch. A value outside the three tabs only updates m_emShopItem and the
	/// description object.
	/// </summary>
	void Check_Panel(Map_Define.emShopItem mShopItem)
	{
        m_emShopItem = mShopItem;
        if(mShopItem == Map_Define.emShopItem.emShopItem_Heart)
        {
            m_ObjShopDesc.SetActive(false);
            m_PSCTabLife.SetSprite("b_rank_me_on");
            m_PSCTabRuby.SetSprite("b_rank_me_off");
            m_PSCTabEvent.SetSprite("b_rank_me_off");
            m_ObjPanelHeart.SetActive(true);
            m_ObjPanelRuby.SetActive(false);
            m_ObjPanelEvent.SetActive(false);
        }
        else if (mShopItem == Map_Define.emShopItem.emShopItem_Ruby)
        {
            m_ObjShopDesc.SetActive(true);
            m_PSCTabLife.SetSprite("b_rank_me_off");
            m_PSCTabRuby.SetSprite("b_rank_me_on");
            m_PSCTabEvent.SetSprite("b_rank_me_off");
            m_ObjPanelHeart.SetActive(false);
            m_ObjPanelRuby.SetActive(true);
            m_ObjPanelEvent.SetActive(false);
            // Refreshes the ruby panel's event items each time the Ruby tab opens.
            m_ObjPanelRuby.GetComponent<KaKaoRubyManager>().Check_ItemEvent();
        }
        else if (mShopItem == Map_Define.emShopItem.emShopItem_Event)
        {
            m_ObjShopDesc.SetActive(true);
            m_PSCTabLife.SetSprite("b_rank_me_off");
            m_PSCTabRuby.SetSprite("b_rank_me_off");
            m_PSCTabEvent.SetSprite("b_rank_me_on");
            m_ObjPanelHeart.SetActive(false);
            m_ObjPanelRuby.SetActive(false);
            m_ObjPanelEvent.SetActive(true);

            // With no event goods, the empty-state message is shown instead. The scroller is then
            // reloaded with zero items.
            if (SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo.Count == 0)
            {
                m_ObjNoEvent.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextNoEvent, "ID_KakaoShop_NoEvent");
            }
            else
            {
                m_ObjNoEvent.SetActive(false);
            }

            LoadDataEventGoodList(SingletonNotCreate<CFileManger>.Instance.ListKakaoEventGoodInfo.Count);
            _bAlready_List = true;
        }
        // Runs after every branch, so the description object stays shown only for the Ruby or
        // Event tab.
        m_ObjShopDesc.SetActive(mShopItem == Map_Define.emShopItem.emShopItem_Ruby || mShopItem == Map_Define.emShopItem.emShopItem_Event);
	}

    public void Click_ShopDesc()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShopDesc();
    }

    public void Click_TabLife()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Check_Panel(Map_Define.emShopItem.emShopItem_Heart);
    }
	public void Click_TabRuby()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Check_Panel(Map_Define.emShopItem.emShopItem_Ruby);
    }
	public void Click_TabEvent()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Check_Panel(Map_Define.emShopItem.emShopItem_Event);
    }

    public void Click_CloseButton()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
	}

	/// <summary>
	/// Forwards to the active panel's manager. The Event tab has no handler here, so it does
	/// nothing.
	/// </summary>
	public void Check_ItemEvent()
	{
		if (m_emShopItem == Map_Define.emShopItem.emShopItem_Heart)
		{
			m_ObjPanelHeart.GetComponent<KaKaoHeartManager>().Check_EventItem();
		}
		else if (m_emShopItem == Map_Define.emShopItem.emShopItem_Ruby)
		{
			m_ObjPanelRuby.GetComponent<KaKaoRubyManager>().Check_ItemEvent();
		}
		else if (m_emShopItem == Map_Define.emShopItem.emShopItem_Event)
		{
		}
	}

    /// <summary>
    /// Only the Heart and Ruby tabs can lead to a purchase. Any other tab leaves both flags false
    /// and returns without action.
    /// </summary>
    public void Touch_Item(Map_Define.emShopItem mShopItem, int nIndex)
	{
		bool isBuy = false;
        bool isOffline = false;

        // The ruby balance is narrowed to int, so it can only be compared with the int-cast price.
        System.Int32 irubyIndex = 	(int)CFileManger.mcd_userInfo.lUser_ruby;
		if (mShopItem == Map_Define.emShopItem.emShopItem_Heart)
		{
			// Casting the float price truncates it. A price of 9.9 needs 9 rubies, so a balance of
			// exactly 9 buys.
			int nNeedRuby = (int)SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[nIndex].fProduct_Price;
			if (irubyIndex >= nNeedRuby)
			{
				isBuy = true;
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
			}
		}
		else if (mShopItem == Map_Define.emShopItem.emShopItem_Ruby)
		{
			// Ruby purchases need an online state, but there is no balance check.
			if (Singleton<MyInfo>.Instance.isOnline)
			{
				isBuy = true;
			}
			else
			{
                isOffline = true;
			}
		}

        if(isBuy)
        {
            StartCoroutine(BuyItem(mShopItem, nIndex));
        }
        else if(isOffline)
        {
            // The offline popup appears only when the loaded Unity scene is "MapScene". In any
            // other scene an offline ruby touch does nothing.
            if(Application.loadedLevelName.Equals("MapScene"))
            {
                // The second argument is true only when the scene-change manager also reports the
                // map scene type.
                if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, true);
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOffline(emConnectPopup.Offline, false);
                }
            }
        }
	}

    /// <summary>
    /// Builds one purchase record from the tapped index, stamped with local time and the locale's
    /// country code. It queues and saves the record, then waits for the send coroutine.
    /// </summary>
    private IEnumerator BuyItem(Map_Define.emShopItem mShopItem, int nIndex)
	{
        CFileManger.mcd_SendBuyItem data = new CFileManger.mcd_SendBuyItem();
        data.strBuy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        data.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;
        if(mShopItem == Map_Define.emShopItem.emShopItem_Ruby)
        {
            // 600 and 620 are the item-type codes written for ruby and heart purchases. The item
            // index is the product number from the matching shop list, not the tapped row.
            data.iItem_type = 600;

            int nItemIndex = SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo[nIndex].iProduct_no;
            data.iItem_index = nItemIndex;
        }
        else if(mShopItem == Map_Define.emShopItem.emShopItem_Heart)
        {
            data.iItem_type = 620;

            int nItemIndex = SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[nIndex].iProduct_no;
            data.iItem_index = nItemIndex;
        }

        // The gold, heart and ruby amounts are all sent as zero.
        data.iGet_gold = 0;
        data.iGet_heart = 0;
        data.iUse_ruby = 0;
        data.iUse_gold = 0;
        SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem(data);
        // The record is added and written to the item file before the send starts.
        SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();
        yield return StartCoroutine (Singleton<CDataManager>.Instance.SendBuyItemDataToSever (false));
	}
}
