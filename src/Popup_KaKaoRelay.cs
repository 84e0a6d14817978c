/*
 * Shows an offer to continue a stage that has run out of moves. Init_Popup fills the board with
 * either the boss's remaining HP or the mission counters, shows the price for the current continue
 * count, and slides the board in with Move_LargeBoard(false). Click_RelayButton works out the same
 * price again, checks it against the player's ruby and runs BuyItem, which queues a purchase
 * record, waits for the server send and destroys the popup. Closing goes through Click_CloseButton
 * or Close_Popup, which start the end-game check and, 0.1 s later, OnClosePopup, which slides the
 * board away and destroys it when the tween ends. The m_bPushButton and m_bTouchBuy flags are
 * shared guards against repeated clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Popup_KaKaoRelay : CBasePopup
{
    /// <summary>
    /// Title label, set to the "no more moves" text near the end of Init_Popup.
    /// </summary>
    public   UGUI_CustomText    m_UITextTitle;
    public   UGUI_CustomText    m_UITextMove;
    /// <summary>
    /// Shows "+N", the number of moves the purchase adds, written by ApplyBuyBlocks.
    /// </summary>
    public   UGUI_CustomText    m_UITextMoveCount;
    /// <summary>
    /// Plain price label, used only when there is neither a table discount nor a stage discount;
    /// otherwise it is cleared and the discount board shows the prices instead.
    /// </summary>
    public   UGUI_CustomText    m_UITextItemCost;

    /// <summary>
    /// Holds the discounted price and the previous price; ApplyBuyBlocks hides it only when no
    /// discount applies.
    /// </summary>
    public   GameObject         m_ObjDisCountBoard;
    /// <summary>
    /// Mission and boss panels are exclusive: Init_Popup turns on m_ObjMission for normal stages
    /// and m_ObjBoss for boss stages.
    /// </summary>
    public   GameObject         m_ObjMission;
    public   GameObject         m_ObjBoss;
    public   GameObject         m_ObjSaleMark;
    public   UGUI_CustomText    m_UITextItemDisCost;
    public   UGUI_CustomText    m_UITextItemPrevCost;
    /// <summary>
    /// Fill amount is the boss HP percent divided by 100, so a label of 37% gives 0.37.
    /// </summary>
    public   Image              m_ImageBossGauge;
    public   UGUI_CustomText    m_UITextBossHP;

    /// <summary>
    /// Up to three mission slots, positioned in Init_Popup according to
    /// CGameManager.missonCountMax.
    /// </summary>
    public   RectTransform      m_Mission_1;
    public   RectTransform      m_Mission_2;
    public   RectTransform      m_Mission_3;

    /// <summary>
    /// Parallel arrays indexed by mission slot 0..2: mission icon, the check mark shown when that
    /// mission's counter reaches 0, and the counter text.
    /// </summary>
    public   PackerSpriteChanger[] sprMission;
    public   PackerSpriteChanger[] sprMissionCheck;
    public   UGUI_CustomText[]     labelMissionText;

    /// <summary>
    /// Popup kind; only emBuyItemPopupType_Continue fills in the item fields of the purchase record
    /// in BuyItem and shows a price in Init_Popup.
    /// </summary>
    private   Map_Define.emBuyItemPopupType     m_emBuyItemPopupType;
    /// <summary>
    /// When this is emBuyItemPopupType2_PurchasedInduction, Click_RelayButton prices the purchase
    /// from the stage's iInduceItemRuby instead of the continue-move price table.
    /// </summary>
    private   Map_Define.emBuyItemPopupType2    m_emBuyItemPopupType2;
    /// <summary>
    /// Overwritten by Init_Popup; any value other than emBuyItemType_Block makes Init_Popup close
    /// the popup at once.
    /// </summary>
    private   Map_Define.emBuyItemType          m_emBuyItemType = Map_Define.emBuyItemType.emBuyItemType_Brush;

                                                // 초기화 했는지.
    private     bool         m_bInitPopup       = false;
                                                // 시간이 끝났는지
    private     bool         m_bTimeFinish      = false;

    /// <summary>
    /// Set when a purchase coroutine starts so a second one can't start; Init_TouchBuy clears it 1
    /// s after the purchase finishes.
    /// </summary>
    private     bool         m_bTouchBuy        = false;

    /// <summary>
    /// First-click latch shared by the close and relay buttons; once set, both buttons ignore
    /// further clicks. In this class it is cleared only when the player has too little ruby.
    /// </summary>
    private     bool         m_bPushButton      = false;

    /// <summary>
    /// Stage-level discount in percent, read from listStageMapInfo in Init_Popup; 0 means no extra
    /// discount. It is applied on top of whichever table price is chosen.
    /// </summary>
    private     int          _nSmartDisCount    = 0;
                                                // 아이템 전체 가격
    private     int          _nItemPrice        = 0;


    /// <summary>
    /// Scene references for the continue and social-login buttons; Click_FacebookButton is the
    /// handler that uses CLoginWrapper.
    /// </summary>
    public  GameObject      ObjButtonContinue;
    public  GameObject      ObjButtonFacebook;
    public  GameObject      ObjFacebookReward;

    public UGUI_CustomText  UIText_FacebookRewardCount;
    public  UGUI_CustomText UIText_FacebookConnect;


    /// <summary>
    /// The base-class hooks are empty; all setup happens in Init_Popup, which the code that creates
    /// the popup must call.
    /// </summary>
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
    /// Drops the references to the serialized UI objects when this component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        m_UITextTitle       = null;
        m_UITextMove        = null;
        m_UITextMoveCount   = null;
        m_UITextItemCost    = null;

        m_ObjDisCountBoard  = null;
        m_ObjMission        = null;
        m_ObjBoss           = null;
        m_ObjSaleMark       = null;
        m_UITextItemDisCost = null;
        m_UITextItemPrevCost= null;
        m_ImageBossGauge    = null;
        m_UITextBossHP      = null;
        m_Mission_1         = null;
        m_Mission_2         = null;
        m_Mission_3         = null;

        sprMission          = null;
        sprMissionCheck     = null;
        labelMissionText    = null;
    }


    // 터치 할수 있는 상태로
    private void Init_TouchBuy()
    {
        // Called by name through Invoke from BuyItem, so renaming it breaks the delayed reset.
        m_bTouchBuy = false;
    }

    /// <summary>
    /// Called by name through Invoke from the close handlers 0.1 s after the end-game check starts.
    /// In MapScene it restores the top UI only when no stage-ready popup is open, then starts the
    /// slide-out, which destroys the popup when done.
    /// </summary>
    private void OnClosePopup()
    {
        if (Application.loadedLevelName.Equals("MapScene"))
        {
            if (CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
            {
                if (CMainSceneManager.Instance.ObjectPopupStageReady == null)
                {
                    if (CGameUITopManager.Instance != null)
                    {
                        CGameUITopManager.Instance.Move_UI(true);
                    }
                }
            }
            else
            {
                if (CMainSceneManager.Instance.ObjectPopupStageReady == null)
                {
                    if (CGameUITopManager.Instance != null)
                    {
                        CGameUITopManager.Instance.Move_UI(true);
                    }
                }
            }
        }

        // Move_LargeBoard(true) may call Move_UI(true) again under its own conditions before the
        // tween starts.
        StartCoroutine(Move_LargeBoard(true));
    }

    /// <summary>
    /// Closes without the click latch or sound. Unlike Click_CloseButton, it calls
    /// CEndGamePopup.Instance without a null check. Init_Popup calls it for non-Block item types.
    /// </summary>
    public void Close_Popup()
    {
        if (m_bTimeFinish == true)
        {
            return;
        }

        // The result-fail index is set to 2 right after the end-game check coroutine starts, and
        // the board closes 0.1 s later.
        StartCoroutine(CEndGamePopup.Instance.Check_AfterGame(true));
        CMainSceneManager.Instance.m_nResultFailIndex = 2;

        Invoke("OnClosePopup", 0.1f);
    }


    public void Click_CloseButton()
    {
        // Latch so that a double tap starts only one close; the sound plays only for the first
        // tap.
        if (m_bPushButton == false) { m_bPushButton = true; }
        else { return; }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

        // The latch is already set here, so if m_bTimeFinish is true the button stays dead for the
        // rest of this popup's life.
        if (m_bTimeFinish == true)
        {
            return;
        }

        CMainSceneManager.Instance.m_nResultFailIndex = 2;

        // The end-game check runs only if that manager exists, but the delayed close runs either
        // way.
        if (CEndGamePopup.Instance != null)
        {
            StartCoroutine(CEndGamePopup.Instance.Check_AfterGame(true));
        }

        Invoke("OnClosePopup", 0.1f);
    }

    public void Click_FacebookButton()
    {
        // Starts the in-game login coroutine on this object; the popup itself doesn't change here.
        StartCoroutine(CLoginWrapper.Instance.LoginInGameContinue(true));
    }


    /// <summary>
    /// Works out the ruby price of the next continue and buys it if the player can afford it. The
    /// price is chosen by CGameManager.nContinueGameCount (0, 1, or 2 and above pick the first,
    /// second or third price tier), then by popup type (induction uses the stage's
    /// iInduceItemRuby), then table discount price if above 0, else normal price. The stage
    /// discount percent is then taken off. Example: price 30 and _nSmartDisCount 15 gives 30 - 4.5
    /// = 25.5, which the int cast truncates to 25.
    /// </summary>
    public void Click_RelayButton()
    {
        if (m_bPushButton == false) { m_bPushButton = true; }
        else { return; }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        int nRuby   = (int)CFileManger.mcd_userInfo.lUser_ruby;
        int nGold   = (int)CFileManger.mcd_userInfo.lUser_gold;

        // Reset before the null checks, so an early return leaves the price at 0.
        _nItemPrice = 0;

        // Either missing table makes the click a no-op. The latch stays set, so later clicks on
        // this popup are ignored.
        if (CFileManger.Instance.mcd_itemmoveInfo == null)
        {
            return;
        }

        if (CFileManger.Instance.mcd_stageInfo == null)
        {
            return;
        }


        // Each tier repeats the same four-way choice; ApplyBuyBlocks uses the same formula for the
        // continue tiers, so the price shown and the price charged match there.
        switch (CGameManager.Instance.nContinueGameCount)
        {
            case 0:
                if (m_emBuyItemPopupType2 == Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_PurchasedInduction)
                {
                    if (_nSmartDisCount > 0)
                    {
                        float fPrice    = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby - (CFileManger.Instance.mcd_stageInfo.iInduceItemRuby * _nSmartDisCount / 100f);
                        _nItemPrice     = (int)fPrice;
                    }
                    else
                    {
                        _nItemPrice     = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby; 
                    }
                }
                else
                {
                    if (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice > 0)
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice;
                        }
                    }
                    else
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_Price - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_Price * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_Price;
                        }
                    }
                }
                break;

            case 1:
                if (m_emBuyItemPopupType2 == Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_PurchasedInduction)
                {
                    if (_nSmartDisCount > 0)
                    {
                        float fPrice    = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby - (CFileManger.Instance.mcd_stageInfo.iInduceItemRuby * _nSmartDisCount / 100f);
                        _nItemPrice     = (int)fPrice;
                    }
                    else
                    {
                        _nItemPrice     = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby;
                    }
                }
                else
                {
                    if (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice > 0)
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice     = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice;
                        }
                    }
                    else
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_Price - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_Price * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice     = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_Price;
                        }
                    }
                }
                break;

            default:
                if (m_emBuyItemPopupType2 == Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_PurchasedInduction)
                {
                    if (_nSmartDisCount > 0)
                    {
                        float fPrice    = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby - (CFileManger.Instance.mcd_stageInfo.iInduceItemRuby * _nSmartDisCount / 100f);
                        _nItemPrice     = (int)fPrice;
                    }
                    else
                    {
                        _nItemPrice     = CFileManger.Instance.mcd_stageInfo.iInduceItemRuby;
                    }
                }
                else
                {
                    if (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice > 0)
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice     = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice;
                        }
                    }
                    else
                    {
                        if (_nSmartDisCount > 0)
                        {
                            float fPrice    = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_Price - (CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_Price * _nSmartDisCount / 100f);
                            _nItemPrice     = (int)fPrice;
                        }
                        else
                        {
                            _nItemPrice     = CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_Price;
                        }
                    }
                }
                break;
        }

        // A price equal to the ruby balance is affordable. m_bTouchBuy is a second guard that
        // blocks a new purchase until Init_TouchBuy clears it.
        if (nRuby >= _nItemPrice)
        {
            if (m_bTouchBuy == false) { m_bTouchBuy = true; }
            else { return; }

            StartCoroutine(BuyItem());
        }
        else
        {
            // Re-enables the buttons so the player can try again after the no-ruby message.
            m_bPushButton = false;
            CMainSceneManager.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
        }
    }


    /// <summary>
    /// Builds one purchase record, queues it on CFileManger, and waits for CDataManager to send the
    /// queue before hiding the indicator and destroying the popup. The timestamp uses local time
    /// formatted as yyyy-MM-dd HH:mm:ss. The price comes from _nItemPrice, so this must run after
    /// Click_RelayButton has set it.
    /// </summary>
    private IEnumerator BuyItem()
    {
        CFileManger.mcd_SendBuyItem data    = new CFileManger.mcd_SendBuyItem();
        data.strBuy_time            = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        data.strCountry_code        = CLocaleManager.Instance.m_strCountryCode;
        // For any other popup type, only the time and country code are filled in before the record
        // is queued.
        if (m_emBuyItemPopupType    == Map_Define.emBuyItemPopupType.emBuyItemPopupType_Continue)
        {
            // Item type code 200 is sent as-is; the index comes from Map_Define based on the item
            // type and popup type.
            data.iItem_type         = 200;
            data.iItem_index        = Map_Define.SwitchItemTypeIndexByBuyItemType(m_emBuyItemType,m_emBuyItemPopupType);
            data.iGet_gold          = 0;
            data.iGet_heart         = 0;
            data.iUse_ruby          = _nItemPrice;

            switch (CGameManager.Instance.nContinueGameCount)
            {
                case 0:
                    break;

                case 1:
                    break;
            }

            data.iUse_gold      = 0;
        }

        // The record is added to the queue first; the send below takes the queued records, so the
        // order of these two steps matters.
        CFileManger.Instance.AddSendBuyItem(data);

        // Waits for the send coroutine to finish, so the steps below run only after it ends,
        // whatever the result.
        yield return StartCoroutine(CDataManager.Instance.SendBuyItemDataToSever(false));

        CMainSceneManager.Instance.Show_Indicator(false, false);

        // Same top-UI restore rule as OnClosePopup; in MapScene it happens only when no
        // stage-ready popup is open.
        if (Application.loadedLevelName.Equals("MapScene"))
        {

            if (CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
            {
                if (CMainSceneManager.Instance.ObjectPopupStageReady == null)
                {
                    if (CGameUITopManager.Instance != null)
                    {
                        CGameUITopManager.Instance.Move_UI(true);
                    }
                }
            }
            else
            {
                if (CMainSceneManager.Instance.ObjectPopupStageReady == null)
                {
                    if (CGameUITopManager.Instance != null)
                    {
                        CGameUITopManager.Instance.Move_UI(true);
                    }
                }
            }
        }

        // The popup is destroyed here without the slide-out tween that the close path uses.
        AfterBuyItem_DestroyPopup();

        // Delayed 1 s through a name-based Invoke, so the method name must match Init_TouchBuy.
        Invoke("Init_TouchBuy", 1.0f);

        yield return 0;
    }

    private void AfterBuyItem_DestroyPopup()
    {
        CMainSceneManager.Instance.Destroy_PopupBuyItem();
    }

    private void Destroy_Popup()
    {
        CMainSceneManager.Instance.Destroy_PopupBuyItem();
    }

    /// <summary>
    /// Slides _objMainBoard in (isClose false) or out (isClose true) using a TweenPosition that is
    /// reused if already present. The curve maps time to the blend between from (curve 0) and to
    /// (curve 1). Opening runs 0 to 1, going past 1 at 0.7 so the board overshoots slightly before
    /// settling at its target. Closing runs from 1 down to 0, so the board moves from its target
    /// position to y = -2000.
    /// </summary>
    public IEnumerator Move_LargeBoard(bool isClose)
    {
        if(isClose == false)
        {

            // Hides the top UI while the popup is open; the close path brings it back.
            if (CGameUITopManager.Instance != null)
            {
                CGameUITopManager.Instance.Move_UI(false);
            }

            // Resets the popup's own root; only the inner board is animated.
            this.transform.localPosition = Vector3.zero;

            TweenPosition tweenMove = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenMove = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenMove = _objMainBoard.GetComponent<TweenPosition>();
            }

            // Resetting first lets a reused tween restart from the start of the curve instead of
            // its last state.
            tweenMove.ResetToBeginning();
            tweenMove.@from = new Vector3(0f, 2000f, 0f);
            tweenMove.to = new Vector3(0f, 0f, 0f);
            tweenMove.duration = 0.5f;
            // With ignoreTimeScale false, the 0.5 s slide follows Time.timeScale and stalls if the
            // game is paused at scale 0.
            tweenMove.ignoreTimeScale = false;

                                                // 애니메이션 커브를 다르게 설정
            tweenMove.animationCurve = new AnimationCurve(new Keyframe[3]
            {
                new Keyframe(0f, 0, 0f, 0f), 
                new Keyframe(0.7f, 1.05f, 0, 0), 
                new Keyframe(1f, 1, 0, 0f)
            });

            tweenMove.Play();
            
        }
        else
        {
            // Outside the MapScene scene-type branch, the top UI is restored only when neither a
            // stage-ready popup nor a result popup is open. The 0.1 s wait lets that UI move begin
            // before the board slides away.
            if (Application.loadedLevelName.Equals("MapScene"))
            {

                if (CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {
                    if (CMainSceneManager.Instance.ObjectPopupStageReady == null)
                    {
                        if (CGameUITopManager.Instance != null)
                        {
                            CGameUITopManager.Instance.Move_UI(true);
                        }

                        yield return new WaitForSeconds(0.1f);
                    }
                }
                else
                {
                    if ((CMainSceneManager.Instance.ObjectPopupStageReady == null) && (CMainSceneManager.Instance.ObjectPopupResult == null))
                    {
                        if (CGameUITopManager.Instance != null)
                        {
                            CGameUITopManager.Instance.Move_UI(true);
                        }

                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }

            TweenPosition tweenMove = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenMove = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenMove = _objMainBoard.GetComponent<TweenPosition>();
            }

            tweenMove.ResetToBeginning();
            // Closing moves to the target at curve 1 and to y = -2000 at curve 0; the curve below
            // starts at 1 and ends at 0, so the board starts in place and slides down.
            tweenMove.from      = new Vector3(0f, -2000f, 0f);
            tweenMove.to        = new Vector3(0f, 0f, 0f);
            tweenMove.duration  = 0.5f;
            tweenMove.ignoreTimeScale = false;

                                                    // 애니메이션 커브를 다르게 설정
            tweenMove.animationCurve = new AnimationCurve(new Keyframe[3]
            {
                new Keyframe(0f, 1f, 0f, 0f), 
                new Keyframe(0.3f, 1.05f, 0, 0), 
                new Keyframe(1.0f, 0, 0, 0.0f)
            });

            // Destroy_Popup is bound by name to run when the tween finishes; renaming that method
            // silently breaks the removal.
            EventDelegate mLaegePopup = new EventDelegate();
            mLaegePopup.Set(this.gameObject.GetComponent<Popup_KaKaoRelay>(), "Destroy_Popup");

            tweenMove.SetOnFinished(mLaegePopup);

            tweenMove.Play();

                                                    // 공용 사운드 추가
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

            yield return 0;
        }
    }

    public void IsFaceBookInducing(bool check)
    {

       
    }

#region 아이템 팝업
    /// <summary>
    /// Must be called once after the popup is created. It stores the popup and item types, parks
    /// the board at y = 2000 so the slide-in starts off-screen, and stops game touch input. It
    /// reads the stage discount, fills the boss or mission panel, shows the price, then starts the
    /// slide-in. Any item type other than Block closes the popup and returns before the title,
    /// price or slide-in are set.
    /// </summary>
    public void Init_Popup(GameObject mParentObj, Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemPopupType2 mPopupType2, Map_Define.emBuyItemType mType)
    {
        m_emBuyItemPopupType    = mPopupType;
        m_emBuyItemPopupType2   = mPopupType2;
        m_emBuyItemType         = mType;


        _objMainBoard.transform.localPosition       = new Vector3(0 ,2000, 0);

        if (CGameManager.Instance != null)
        {
            CGameManager.Instance.canTouch              = false;
        }

        CLocalizeManager.LocalizeLabel(m_UITextMove, "ID_KakaoRelay_Move");

        // iStage_current is 1-based, so stage 1 reads list index 0. The null check covers a null
        // entry but not an index past the end of the list, which throws.
        int stage_idx = CFileManger.mcd_userInfo.iStage_current - 1;
        if (CFileManger.Instance.listStageMapInfo[stage_idx] != null)
        {
            // If the entry is null, _nSmartDisCount keeps its earlier value, which is 0 on a fresh
            // popup.
            _nSmartDisCount = CFileManger.Instance.listStageMapInfo[stage_idx].iItem_Discount;
        }

        if (m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Block)
        {
            int _nStageUserCurrent  = CFileManger.mcd_userInfo.iStage_current;

            bool m_bBossStageCheck = CMainSceneManager.Instance.m_bBossStage;
            // A stage whose iLine_Number is 15 always shows the mission panel, even when the scene
            // reports a boss stage.
            if (CFileManger.Instance.listStageMapInfo[_nStageUserCurrent - 1].iLine_Number == 15)
            {
                m_bBossStageCheck = false;
            }

            if(m_bBossStageCheck)
            {
                if (m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Block)
                {
                    m_ObjMission.SetActive(false);
                    m_ObjBoss.SetActive(true);
                
                    // Boss types 1 and 4 read HP from CmBossController and type 2 from
                    // CBossController. For any other type the gauge and HP label are left as they
                    // are.
                    if (MyGameInfo.mcd_playInfo.numBossStageType == 1)
                    {
                        // The HP label is expected to look like "37%": Split('%') gives "37" and
                        // an empty string, so int.Parse gets "37". A label whose text before '%'
                        // is not an integer makes int.Parse throw.
                        string[] splitHP    = CmBossController.Instance.labelHp.text.Split('%');
                        int nBossHP         = int.Parse(splitHP[0]);
                        m_ImageBossGauge.fillAmount     = (nBossHP / 100f);
                        CLocalizeManager.LocalizeLabel(m_UITextBossHP, "ID_PopupBuyItem_RemainingHP", CmBossController.Instance.labelHp.text);

                    }
                    else if (MyGameInfo.mcd_playInfo.numBossStageType == 4)
                    {
                        string[] splitHP    = CmBossController.Instance.labelHp.text.Split('%');
                        int nBossHP         = int.Parse(splitHP[0]);
                        m_ImageBossGauge.fillAmount     = (nBossHP / 100f);
                        CLocalizeManager.LocalizeLabel(m_UITextBossHP, "ID_PopupBuyItem_RemainingHP", CmBossController.Instance.labelHp.text);
                    }
                    else if (MyGameInfo.mcd_playInfo.numBossStageType == 2)
                    {
                        string[] splitHP    = CBossController.Instance.labelHp.text.Split('%');
                        int nBossHP         = int.Parse(splitHP[0]);
                        m_ImageBossGauge.fillAmount     = (nBossHP / 100f);
                        CLocalizeManager.LocalizeLabel(m_UITextBossHP, "ID_PopupBuyItem_RemainingHP", CBossController.Instance.labelHp.text);
                    }
                }
            }
            else
            {
                if (m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Block)
                {
                    m_ObjMission.SetActive(true);
                    m_ObjBoss.SetActive(false);

                    // Layout depends on the mission count. One mission is centred at x 0. Two
                    // missions sit at x 80 and -80. Three missions sit at x 0, -150 and 150.
                    // Unused slots are hidden, and a count other than 1 to 3 leaves all slots as
                    // they are.
                    if (CGameManager.Instance.missonCountMax == 1)
                    {
												m_Mission_1.gameObject.SetActive(true);
												m_Mission_1.transform.localPosition = new Vector3(0,20,0);

												// The icon name is looked up in
												// CImgManager.sprMission using the mission type enum
												// as an index.
												sprMission[0].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[0]].name);
		
												// The remaining count is parsed from the in-game
												// mission label text; a count of 0 shows the check
												// mark for that slot.
												int nMission1 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[0].text);

                        if (nMission1 != 0)
                        {
                            sprMissionCheck[0].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[0].gameObject.SetActive(true);
                        }

												CLocalizeManager.LocalizeLabel(labelMissionText[0], "ID_PopupBuyItem_MissionText1", ""+ nMission1);

												m_Mission_2.gameObject.SetActive(false);
                        m_Mission_3.gameObject.SetActive(false);


                    }
                    else if(CGameManager.Instance.missonCountMax == 2)
                    {
                        m_Mission_1.gameObject.SetActive(true);
                        m_Mission_1.transform.localPosition = new Vector3(80 ,20,0);

                        sprMission[0].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[0]].name);

                        int nMission1 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[0].text);

                        if (nMission1 != 0)
                        {
                            sprMissionCheck[0].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[0].gameObject.SetActive(true);
                        }

                        CLocalizeManager.LocalizeLabel(labelMissionText[0], "ID_PopupBuyItem_MissionText1", "" + nMission1);

                        m_Mission_2.gameObject.SetActive(true);
                        m_Mission_2.transform.localPosition = new Vector3(-80, 20, 0);

                        sprMission[1].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[1]].name);

                        int nMission2 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[1].text);

                        if (nMission2 != 0)
                        {
                            sprMissionCheck[1].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[1].gameObject.SetActive(true);
                        }

                        CLocalizeManager.LocalizeLabel(labelMissionText[1], "ID_PopupBuyItem_MissionText2", "" + nMission2);

                        m_Mission_3.gameObject.SetActive(false);
                    }
                    else if (CGameManager.Instance.missonCountMax == 3)
                    {
                        m_Mission_1.gameObject.SetActive(true);
                        m_Mission_1.transform.localPosition = new Vector3(0, 20, 0);

                        sprMission[0].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[0]].name);

                        int nMission1 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[0].text);

                        if (nMission1 != 0)
                        {
                            sprMissionCheck[0].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[0].gameObject.SetActive(true);
                        }

                        CLocalizeManager.LocalizeLabel(labelMissionText[0], "ID_PopupBuyItem_MissionText1", "" + nMission1);

                        m_Mission_2.gameObject.SetActive(true);
                        m_Mission_2.transform.localPosition = new Vector3(-150, 20, 0);

                        sprMission[1].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[1]].name);

                        int nMission2 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[1].text);

                        if (nMission2 != 0)
                        {
                            sprMissionCheck[1].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[1].gameObject.SetActive(true);
                        }

                        CLocalizeManager.LocalizeLabel(labelMissionText[1], "ID_PopupBuyItem_MissionText2", "" + nMission2);

                        m_Mission_3.gameObject.SetActive(true);
                        m_Mission_3.transform.localPosition = new Vector3(150, 20, 0);

                        sprMission[2].SetSprite(CImgManager.Instance.sprMission[(int)CGameManager.Instance.missonTypes[2]].name);

                        int nMission3 = int.Parse(CUIManager.Instance.m_labelNMissionInfo_P[2].text);

                        if (nMission3 != 0)
                        {
                            sprMissionCheck[2].gameObject.SetActive(false);
                        }
                        else
                        {
                            sprMissionCheck[2].gameObject.SetActive(true);
                        }

                        CLocalizeManager.LocalizeLabel(labelMissionText[2], "ID_PopupBuyItem_MissionText3", "" + nMission3);
                    }
                }
            }
        }
        else
        {
            Close_Popup();
            return;
        }

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyItem_NoMoreMoves");

        // The price tier follows nContinueGameCount, as in Click_RelayButton: 0 picks the first
        // tier, 1 the second, 2 and above the third.
        if (m_emBuyItemPopupType == Map_Define.emBuyItemPopupType.emBuyItemPopupType_Continue)
        {
            if(m_emBuyItemType == Map_Define.emBuyItemType.emBuyItemType_Block)
            {
                switch (CGameManager.Instance.nContinueGameCount)
                {
                    case 0:
                        ApplyBuyBlocks(CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_Price,CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_DiscountPrice, CFileManger.Instance.mcd_itemmoveInfo.iContinueMove1_num);
                        break;

                    case 1:
                        ApplyBuyBlocks(CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_Price, CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_DiscountPrice, CFileManger.Instance.mcd_itemmoveInfo.iContinueMove2_num);
                        break;

                    default:
                        ApplyBuyBlocks(CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_Price, CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_DiscountPrice, CFileManger.Instance.mcd_itemmoveInfo.iContinueMove3_num);
                        break;
                }
            }       
        }

        // Starts the slide-in last, after all labels are filled in.
        StartCoroutine(Move_LargeBoard(false));
    }

    /// <summary>
    /// Sets the move count and the price labels for one continue tier. There are four cases. With a
    /// table discount and a stage discount, the discounted price is shown next to the table
    /// discount price. With only a table discount, the discount price is shown next to the normal
    /// price. With only a stage discount, the reduced normal price is shown next to the normal
    /// price. With neither, only the plain cost label is shown. Example: discountPrice 20 and
    /// _nSmartDisCount 10 gives 20 - 2 = 18, shown next to 20.
    /// </summary>
    private void ApplyBuyBlocks(int price,int discountPrice, int count)
    {
        CLocalizeManager.LocalizeLabel("+" + count, m_UITextMoveCount);

        if (discountPrice > 0)
        {
            if (_nSmartDisCount > 0)
            {
                m_ObjSaleMark.SetActive(true);
                m_ObjDisCountBoard.SetActive(true);
                // The plain cost label is cleared in each discounted case so only the discount
                // board shows a price.
                m_UITextItemCost.mText      = string.Empty;
                float fPrice                = discountPrice - (discountPrice * _nSmartDisCount / 100f);
                int nPrice                  = (int)fPrice;
                // "###,##0" adds group separators and always at least one digit, so 1234 becomes
                // "1,234" and 0 becomes "0", using the current culture's separator.
                CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", nPrice.ToString("###,##0").ToMoneyUnit());
                CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", discountPrice.ToString("###,##0").ToMoneyUnit());

            }
            else
            {

                m_ObjSaleMark.SetActive(true);
                m_ObjDisCountBoard.SetActive(true);
                m_UITextItemCost.mText = string.Empty;
                CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", discountPrice.ToString("###,##0").ToMoneyUnit());
                CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", price.ToString("###,##0").ToMoneyUnit());
            }
        }
        else
        {
            if (_nSmartDisCount > 0)
            {
                m_ObjSaleMark.SetActive(true);
                m_ObjDisCountBoard.SetActive(true);
                m_UITextItemCost.mText = string.Empty;
                float fPrice = price - (price * _nSmartDisCount / 100f);
                int nPrice = (int)fPrice;
                CLocalizeManager.LocalizeLabel(m_UITextItemDisCost, "ID_PopupText_EnoughGold", nPrice.ToString("###,##0").ToMoneyUnit());
                CLocalizeManager.LocalizeLabel(m_UITextItemPrevCost, "ID_PopupText_EnoughGold", price.ToString("###,##0").ToMoneyUnit());

            }
            else
            {
                // Only this case hides the discount board; the sale mark keeps whatever state it
                // already had.
                m_ObjDisCountBoard.SetActive(false);
                CLocalizeManager.LocalizeLabel(m_UITextItemCost, "ID_PopupText_EnoughGold", price.ToString("###,##0").ToMoneyUnit());
            }
        }
    }
#endregion
}
