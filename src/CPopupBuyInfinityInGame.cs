/*
 * Runs an in-game item shop for the infinity mode, in which the player fills two slots with the
 * item ids 161 or 162, paid in rubies. _lStartRuby is a local working balance: picking an item
 * with Click_BuySlot1 or Click_BuySlot2 subtracts its price, and removing it with Click_Slot1 or
 * Click_Slot2 refunds that price, with the top UI's ruby display updated each time. Click_OkButton
 * either closes without buying or starts BuyItem, which totals the prices, queues the record and
 * waits for the server send. Finish_BuyItem writes the picks into the file manager's slots, counts
 * them and refreshes the in-game slot display before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopupBuyInfinityInGame : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextItemDescription;
    public UGUI_CustomText m_UITextItemCost1;
    public UGUI_CustomText m_UITextItemCost2;
    public UGUI_CustomText m_UITextOk;

    public PackerSpriteChanger m_PSCSlotItem1;
    public PackerSpriteChanger m_PSCSlotItem2;

    bool _bStart;
    bool _bPushButton;

    private int _nButterFlyCount;
    private int _n1TonCount;

    /// <summary>
    /// Item ids chosen for the two slots. 0 means empty, 162 is the id Click_BuySlot1 mounts
    /// (priced from listItemInfo[5]), and 161 is the id Click_BuySlot2 mounts (priced from
    /// listItemInfo[4]).
    /// </summary>
    int _nItemSlot1Index;
    int _nItemSlot2Index;
    /// <summary>
    /// Regular and discount prices cached in Init_Popup. A discount above 0 replaces the regular
    /// price everywhere a price is charged or refunded.
    /// </summary>
    int _n1TonRubyPrice;
    int _n1TonRubyDisPrice;
    int _nButterflyRubyPrice;
    int _nButterflyRubyDisPrice;

    /// <summary>
    /// Working ruby balance shown while picking. It starts from the user's saved balance and
    /// changes only locally until BuyItem sends the total.
    /// </summary>
    long _lStartRuby;
    Map_Define.emBuyItemType _EmBuyType = Map_Define.emBuyItemType.emBuyItemType_InfinityButterFly;

    public override void OnInit()
    { }

    public override void OnRenewal()
    { }

    public override void Callback_ClosePopup()
    { }

    public override void OnScreenChange(emOrientation type)
    { }

    void OnDestroy()
    {
        m_UITextTitle = null;
        m_UITextItemDescription = null;
        m_UITextItemCost1 = null;
        m_UITextItemCost2 = null;

        m_PSCSlotItem1 = null;
        m_PSCSlotItem2 = null;
    }

    /// <summary>
    /// Adds lRuby to the working balance, so 5 left plus 100 gives 105, and shows the new total if
    /// the top UI manager exists.
    /// </summary>
    public void Finish_BuyRuby(long lRuby)
    {
        _lStartRuby += lRuby;

        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
        }
    }

    /// <summary>
    /// With no item picked, nothing is bought: the file manager's slots are set to 0, so neither
    /// count check adds to m_nEquipItemCount, and the board slides out. Otherwise BuyItem starts
    /// and the popup stays open.
    /// </summary>
    public void Click_OkButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

        //아이템 미선택일 경우 장착하지 않고 그대로 닫음
        if( _nItemSlot1Index == 0 && _nItemSlot2Index == 0 )
        {
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = _nItemSlot1Index;
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = _nItemSlot2Index;
           
            if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 > 0)
            {
                SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount += 1;
            }

            if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 > 0)
            {
                SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount += 1;
            }
            
            CInBlockGuiManager.Instance.Set_ItemSlot();
           
            Move_LargeBoard(true);
        }
        else
        {
            StartCoroutine(BuyItem());
        }
    }
    /// <summary>
    /// Called by its name from the close tween's finish callback.
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyInfinityInGame();
    }

    /// <summary>
    /// Slides the board in or out with a TweenPosition that places it between 'from' and 'to' by
    /// the curve value. Opening also tells the top UI manager, if it exists, to move its UI with
    /// false. Closing moves it back with true only in the infinity scene, and only while no
    /// infinity ready popup object exists.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            if (SingletonNotCreate<CGameUITopManager>.Instance != null)
            {
                SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
            }

            this.transform.localPosition = Vector3.zero;

            TweenPosition tweenPosition = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }

            tweenPosition.ResetToBeginning();
            tweenPosition.from = new Vector3(0f, 2000f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);

            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;

            // The curve peaks at 1.05 at 70% of 0.5 s, so the board passes 100 units below centre
            // (2000 - 2000*1.05) before it settles at 0.
            AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f),
                                                         new Keyframe(1f, 1f, 0f, 0f));

            tweenPosition.animationCurve = aniCurve;
            tweenPosition.Play();
        }
        else
        {
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameInfinityScene) &&
                SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityReady == null)
            {
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
                }
            }

            TweenPosition tweenPosition = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }

            tweenPosition.ResetToBeginning();

            tweenPosition.from = new Vector3(0f, -2000f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);

            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;

            // The curve goes from 1 to 1.05 at 30% and then to 0, so the board rises 100 units
            // above centre and then drops to -2000.
            AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f),
                                                         new Keyframe(1f, 0f, 0f, 0f));

            tweenPosition.animationCurve = aniCurve;
            EventDelegate ee = new EventDelegate();
            // Destroy_Popup is found by its name, so the popup is destroyed only after the
            // slide-out finishes.
            ee.Set(this.gameObject.GetComponent<CPopupBuyInfinityInGame>(), "Destroy_Popup");
            tweenPosition.SetOnFinished(ee);
            
            tweenPosition.Play();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Builds one buy record covering both slots and waits for the server send. The shared
    /// _strIndunUseRuby string is cleared first and set to the ruby total once that total is known.
    /// </summary>
    IEnumerator BuyItem()
    {
        Singleton<CDataManager>.Instance._strIndunUseRuby = string.Empty;

        // The indicator is switched on here and is not switched off anywhere in this method.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        CFileManger.mcd_SendBuyItem data = new CFileManger.mcd_SendBuyItem();

        data.strBuy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        data.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;

        data.iItem_type = 160;
        // Both slot ids are sent as one comma-separated string, for example "162,0" for a single
        // item in slot 1 or "161,162" for both.
        data.strItem_index = _nItemSlot1Index.ToString() + "," + _nItemSlot2Index.ToString();
        data.iGet_gold = 0;
        data.iGet_heart = 0;

        int nUseRuby1 = 0;
        int nUseRuby2 = 0;

        // Each slot is priced by its id: the discount price if it is above 0, else the regular
        // price. For example, 162 at a regular 30 with no discount plus 161 discounted to 20 gives
        // 30 + 20 = 50, and an empty slot adds 0.
        if (_nItemSlot1Index == 161)
        {
            if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice > 0)
            {
                nUseRuby1 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice;
            }
            else
            {
                nUseRuby1 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_ruby;
            }
        }
        else if( _nItemSlot1Index == 162 )
        {
            if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice > 0)
            {
                nUseRuby1 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice;
            }
            else
            {
                nUseRuby1 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_ruby;
            }
        }
        
        if (_nItemSlot2Index == 161)
        {
            if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice > 0)
            {
                nUseRuby2 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice;
            }
            else
            {
                nUseRuby2 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_ruby;
            }
        }
        else if( _nItemSlot2Index == 162 )
        {
            if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice > 0)
            {
                nUseRuby2 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice;
            }
            else
            {
                nUseRuby2 = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_ruby;
            }
        }

        data.iUse_ruby = nUseRuby1 + nUseRuby2;
        // Stored as a string, for example "50".
        Singleton<CDataManager>.Instance._strIndunUseRuby = data.iUse_ruby + string.Empty;
        data.iUse_gold = 0;

        SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem(data);

        // The server call receives the item string, not the ruby total.
        yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoBuyInfinityItemToServer(data.strItem_index));
    }

    /// <summary>
    /// Resets the file manager's four item slots to 0, caches the prices, seeds the working balance
    /// from the saved user balance and fills the labels. It then slides the board in from 2000
    /// units above centre.
    /// </summary>
    public void Init_Popup()
    {
        _objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);

        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = 0;
        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = 0;
        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 = 0;
        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 = 0;

        _nButterFlyCount = 0;
        _n1TonCount = 0;

        // listItemInfo[4] holds the prices for id 161 and listItemInfo[5] those for id 162; these
        // cached copies are what the slot taps charge and refund.
        _n1TonRubyPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_ruby;
        _n1TonRubyDisPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice;
        _nButterflyRubyPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_ruby;
        _nButterflyRubyDisPrice = SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice;

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_Infinity_BuyInGameTitle");
        m_UITextItemDescription.mText = string.Empty;

        _lStartRuby = CFileManger.mcd_userInfo.lUser_ruby;

        Set_Slot();
        // Each cost label is first filled with the regular price text and then overwritten with
        // the discount when the discount is above 0. Label 1 shows the id 162 item and label 2 the
        // id 161 item.
        CLocalizeManager.LocalizeLabel(m_UITextItemCost1, "ID_Infinity_ItemCost1", SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].strItem_ruby);
        
        if( SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice > 0 )
            CLocalizeManager.LocalizeLabel(m_UITextItemCost1, "ID_Infinity_ItemCost1", (SingletonNotCreate<CFileManger>.Instance.listItemInfo[5].iItem_DiscountPrice + string.Empty));

        CLocalizeManager.LocalizeLabel(m_UITextItemCost2, "ID_Infinity_ItemCost2", SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].strItem_ruby);

        if (SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice > 0)
            CLocalizeManager.LocalizeLabel(m_UITextItemCost2, "ID_Infinity_ItemCost2", (SingletonNotCreate<CFileManger>.Instance.listItemInfo[4].iItem_DiscountPrice + string.Empty));

        CLocalizeManager.LocalizeLabel(m_UITextOk, "ID_Infinity_BuyInGameOk");

        Move_LargeBoard(false);
    }

    /// <summary>
    /// Copies both slot ids to the file manager and adds 1 to m_nEquipItemCount for each filled
    /// slot, so it grows by 0 to 2. It then refreshes the in-game slot display and closes.
    /// </summary>
    public void Finish_BuyItem()
    {
        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = _nItemSlot1Index;
        SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = _nItemSlot2Index;

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 > 0)
        {
            SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount += 1;
        }

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 > 0)
        {
            SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount += 1;
        }
        
        CInBlockGuiManager.Instance.Set_ItemSlot();

        Move_LargeBoard(true);
    }

    /// <summary>
    /// Shows the slot image and picks its sprite by id; any id other than 161 or 162 keeps the
    /// current sprite. SetNativeSize then resizes the Image to that sprite.
    /// </summary>
    void Set_ItemImage(PackerSpriteChanger mPSC, int nIndex)
    {
        mPSC.gameObject.SetActive(true);

        if (nIndex == 162)
        {
            mPSC.SetSprite("in_item_bt_nabi");
        }
        else if (nIndex == 161)
        {
            mPSC.SetSprite("in_item_bt_1t");
        }

        mPSC.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
    }

    /// <summary>
    /// Shows an image for each filled slot and hides each empty one.
    /// </summary>
    void Set_Slot()
    {
        if (_nItemSlot1Index > 0)
        {
            Set_ItemImage(m_PSCSlotItem1, _nItemSlot1Index);
        }
        else
        {
            m_PSCSlotItem1.gameObject.SetActive(false);
        }

        if (_nItemSlot2Index > 0)
        {
            Set_ItemImage(m_PSCSlotItem2, _nItemSlot2Index);
        }
        else
        {
            m_PSCSlotItem2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tapping a filled slot empties it and refunds its price at the cached rates; for example, a
    /// balance of 5 with a 161 discounted to 20 becomes 25. Tapping an empty slot does nothing.
    /// </summary>
    public void Click_Slot1()
    {
        if (_nItemSlot1Index > 0)
        {
            if (_nItemSlot1Index == 162)
            {
                if (_nButterflyRubyDisPrice > 0)
                {
                    _lStartRuby += _nButterflyRubyDisPrice;
                }
                else
                {
                    _lStartRuby += _nButterflyRubyPrice;
                }
            }
            else if (_nItemSlot1Index == 161)
            {
                if (_n1TonRubyDisPrice > 0)
                {
                    _lStartRuby += _n1TonRubyDisPrice;
                }
                else
                {
                    _lStartRuby += _n1TonRubyPrice;
                }
            }

            _nItemSlot1Index = 0;
            Set_Slot();

            if (SingletonNotCreate<CGameUITopManager>.Instance != null)
            {
                SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
            }

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
        }
    }

    /// <summary>
    /// Same flow as Click_Slot1, for the second slot.
    /// </summary>
    public void Click_Slot2()
    {
        if (_nItemSlot2Index > 0)
        {
            if (_nItemSlot2Index == 162)
            {
                if (_nButterflyRubyDisPrice > 0)
                {
                    _lStartRuby += _nButterflyRubyDisPrice;
                }
                else
                {
                    _lStartRuby += _nButterflyRubyPrice;
                }
            }
            else if (_nItemSlot2Index == 161)
            {
                if (_n1TonRubyDisPrice > 0)
                {
                    _lStartRuby += _n1TonRubyDisPrice;
                }
                else
                {
                    _lStartRuby += _n1TonRubyPrice;
                }
            }

            _nItemSlot2Index = 0;
            Set_Slot();

            if (SingletonNotCreate<CGameUITopManager>.Instance != null)
            {
                SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
            }

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.UnSetItem);
        }
    }

    /// <summary>
    /// Offers the id 162 item. The description label changes on every tap, and the price is the
    /// discount if above 0, else the regular price. With enough balance the item goes into slot 1
    /// if that slot is empty, else into slot 2; when both are full, nothing is charged and no sound
    /// plays. For example, a balance of 25 with a price of 20 and slot 1 empty gives slot 1 = 162
    /// and a balance of 5. A balance that is too low shows the no-ruby message.
    /// </summary>
    public void Click_BuySlot1()
    {
        CLocalizeManager.LocalizeLabel(m_UITextItemDescription, "ID_Infinity_ButterFly");

        if (_nButterflyRubyDisPrice > 0)
        {
            if (_lStartRuby >= _nButterflyRubyDisPrice)
            {
                bool bMount = false;

                if (_nItemSlot1Index == 0)
                {
                    bMount = true;
                    _nItemSlot1Index = 162;
                }
                else if (_nItemSlot2Index == 0)
                {
                    bMount = true;
                    _nItemSlot2Index = 162;
                }

                if (bMount)
                {
                    _lStartRuby -= _nButterflyRubyDisPrice;
                    Set_Slot();

                    if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                    {
                        SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
                    }

                    CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
                }
            }
            else
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
            }
        }
        else
        {
            if (_lStartRuby >= _nButterflyRubyPrice)
            {
                bool bMount = false;

                if (_nItemSlot1Index == 0)
                {
                    bMount = true;
                    _nItemSlot1Index = 162;
                }
                else if (_nItemSlot2Index == 0)
                {
                    bMount = true;
                    _nItemSlot2Index = 162;
                }

                if (bMount)
                {
                    _lStartRuby -= _nButterflyRubyPrice;
                    Set_Slot();

                    if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                    {
                        SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
                    }

                    CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
                }
            }
            else
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
            }
        }
    }

    /// <summary>
    /// Same flow as Click_BuySlot1, for id 161 with its own prices; one item may fill both slots if
    /// the balance covers it twice.
    /// </summary>
    public void Click_BuySlot2()
    {
        CLocalizeManager.LocalizeLabel(m_UITextItemDescription, "ID_Infinity_1Ton");

        if (_n1TonRubyDisPrice > 0)
        {
            if (_lStartRuby >= _n1TonRubyDisPrice)
            {
                bool bMount = false;

                if (_nItemSlot1Index == 0)
                {
                    bMount = true;
                    _nItemSlot1Index = 161;
                }
                else if (_nItemSlot2Index == 0)
                {
                    bMount = true;
                    _nItemSlot2Index = 161;
                }

                if (bMount)
                {
                    _lStartRuby -= _n1TonRubyDisPrice;
                    Set_Slot();

                    if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                    {
                        SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
                    }

                    CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
                }
            }
            else
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
            }
        }
        else
        {
            if (_lStartRuby >= _n1TonRubyPrice)
            {
                bool bMount = false;

                if (_nItemSlot1Index == 0)
                {
                    bMount = true;
                    _nItemSlot1Index = 161;
                }
                else if (_nItemSlot2Index == 0)
                {
                    bMount = true;
                    _nItemSlot2Index = 161;
                }

                if (bMount)
                {
                    _lStartRuby -= _n1TonRubyPrice;
                    Set_Slot();

                    if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                    {
                        SingletonNotCreate<CGameUITopManager>.Instance.Change_RubyDisplay(_lStartRuby);
                    }

                    CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.SetItem);
                }
            }
            else
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
            }
        }
    }
}
