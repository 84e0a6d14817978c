/*
 * Drives the top bar of the UI: heart, ruby and gold counters with their shop-event bonus boards,
 * a queued toast banner, and a heart fly-in effect. Counter text is read from
 * CFileManger.mcd_userInfo and written through CLocalizeManager labels. Move_UI tweens the three
 * counter offsets between y -3 and the off-screen y 200. Toasts pass through _QueueToast and
 * _bShowToast so one shows at a time: drop, two-second hold, rise, then the next. Tween callbacks
 * and one coroutine are bound by method name string, so those method names must stay as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGameUITopManager : SingletonNotCreate<CGameUITopManager>
{
    public GameObject           m_GameUITop;

    public GameObject           m_MoveOffsetHeart;
    public GameObject           m_MoveOffsetRuby;
    public GameObject           m_MoveOffsetGold;

    public GameObject           Obj_HeartBonusBoard;
    public GameObject           Obj_RubyBonusBoard;
    public GameObject           Obj_GoldBonusBoard;

    public GameObject           Obj_MapMenuHeartBoard;
    public GameObject           Obj_MapMenuRubyBoard;
    public GameObject           Obj_MapMenuGoldBoard;

    public GameObject           Obj_MoveHeart;

    public UGUI_CustomText         UIText_HeartBonus;
    public UGUI_CustomText         UIText_RubyBonus;
    public UGUI_CustomText         UIText_GoldBonus;

    public UGUI_CustomText         UIText_HeartTime;
    public UGUI_CustomText         UIText_HeartCount;
    public UGUI_CustomText         UIText_Ruby;
    public UGUI_CustomText         UIText_Gold;

    /// <summary>
    /// Cleared to false by Init_ISMoveUI and CorInit_ISMoveUIDisable when a counter tween finishes.
    /// </summary>
    bool                        m_bMoveUI;

    /// <summary>
    /// Name of the object last passed to Click_UIButton, compared against fixed names to pick the
    /// shop tab.
    /// </summary>
    string                      m_SButtonName = string.Empty;

    public UnityEngine.UI.Text  Text_Toast;
    public GameObject           Obj_MoveToast;

    /// <summary>
    /// Pending toast texts in arrival order; Show_ToastMessage enqueues and each displayed toast
    /// dequeues one.
    /// </summary>
    System.Collections.Generic.Queue<string> _QueueToast = new Queue<string>();

    /// <summary>
    /// Toast phase: DOWN while dropping, STAY during the hold, UP while rising, IDLE when done;
    /// Click_ToastButton acts only in STAY.
    /// </summary>
    emToastStatus               _EmToastStatus;

    /// <summary>
    /// True from the start of a toast's drop until Init_ToastMessage runs after it rises; while
    /// true, CorShow_Toast does nothing and new messages wait in the queue.
    /// </summary>
    bool                        _bShowToast;

    public GameObject           Obj_HeartInfinity;

    public GameObject           Obj_MoveHeartEff;
    
    void Start()
    {
    }
    
    public void Show_HeartRubyBoard(bool bShow)
    {
        Obj_MapMenuHeartBoard.SetActive(bShow);
        Obj_MapMenuRubyBoard.SetActive(bShow);
        Obj_MapMenuGoldBoard.SetActive(bShow);
    }

    public void Check_UIFont()
    {
        if (CMainSceneManager.Instance.m_bAssetBundle)
        {
            CFileManger.mcd_AssetBundle mcd_AB = CFileManger.Instance.GetAssetBungle();
            // The seven counter texts switch to the localized font pair only when asset bundles
            // are used, the bundle's font version is above zero and both fonts are loaded;
            // otherwise the scene's fonts stay.
            if (mcd_AB != null && mcd_AB.iFontVer > 0 && CLocalizeManager.Instance.TextMeshFont != null && CLocalizeManager.Instance.TextMeshFontB != null)            //폰트버전에 따른 적용
            { 
                UIText_HeartBonus.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_GoldBonus.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_RubyBonus.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_HeartTime.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_HeartCount.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_Ruby.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);
                UIText_Gold.SetFont(CLocalizeManager.Instance.TextMeshFont, CLocalizeManager.Instance.TextMeshFontB);

            } 
        }
    }

    public void Check_ItemEvent()
    {
        // Entries 0, 1 and 2 of listShopEventInfo map to ruby, gold and heart; this overload only
        // hides boards with no bonus and never shows one.
        if (CFileManger.Instance.listShopEventInfo[0].iEvent_Bonus == 0)              //아이템 보너스 없으면
        {
            Obj_RubyBonusBoard.SetActive(false);
        }
        if (CFileManger.Instance.listShopEventInfo[1].iEvent_Bonus == 0)              //아이템 보너스 없으면
        {
            Obj_GoldBonusBoard.SetActive(false);
        }
        if (CFileManger.Instance.listShopEventInfo[2].iEvent_Bonus == 0)              //아이템 보너스 없으면
        {
            Obj_HeartBonusBoard.SetActive(false);
        }
    }

    /// <summary>
    /// With bShow true, boards with a bonus above zero are shown and the rest keep their state;
    /// with false all three are hidden regardless of bonus.
    /// </summary>
    public void Check_ItemEvent(bool bShow)
    {
        if (bShow)
        {
            if (CFileManger.Instance.listShopEventInfo[0].iEvent_Bonus > 0)
            {
                Obj_RubyBonusBoard.SetActive(true);
            }
            if (CFileManger.Instance.listShopEventInfo[1].iEvent_Bonus > 0)
            {
                Obj_GoldBonusBoard.SetActive(true);
            }
            if (CFileManger.Instance.listShopEventInfo[2].iEvent_Bonus > 0)
            {
                Obj_HeartBonusBoard.SetActive(true);
            }
        }
        else
        {
            Obj_RubyBonusBoard.SetActive(false);
            Obj_GoldBonusBoard.SetActive(false);
            Obj_HeartBonusBoard.SetActive(false);
        }
    }

    public void SetItemEvent(int nIndex, string strMsg, bool bStart)
    {

        // Starting a board is skipped while any ready or result popup exists; stopping always goes
        // through.
        if (bStart)
        {
            if (CMainSceneManager.Instance.ObjectPopupStageReady != null)
                return;

            if (CMainSceneManager.Instance.ObjectPopupInfinityReady != null)
                return;

            if (CMainSceneManager.Instance.ObjectPopupResult != null)
                return;

            if (CMainSceneManager.Instance.ObjectPopupInfinityResult != null)
                return;
        }
      
        // nIndex uses the same mapping as listShopEventInfo, 0 ruby, 1 gold, 2 heart; other values
        // change nothing.
        switch (nIndex)
        {
            case 0:
                if (bStart)
                {
                    CLocalizeManager.LocalizeLabel(UIText_RubyBonus, "ID_GameUITop_RubyEvent", strMsg);
                    Obj_RubyBonusBoard.SetActive(true);           
                }
                else
                {
                    Obj_RubyBonusBoard.SetActive(false);
                }

                break;
            case 1:
                if (bStart)
                {
                    CLocalizeManager.LocalizeLabel(UIText_GoldBonus, "ID_GameUITop_GoldEvent", strMsg);
                    Obj_GoldBonusBoard.SetActive(true);
                }
                else
                {
                    Obj_GoldBonusBoard.SetActive(false);
                }

                break;
            case 2:
                if (bStart)
                {
                    CLocalizeManager.LocalizeLabel(UIText_HeartBonus, "ID_GameUITop_LifeEvent", strMsg);
                    Obj_HeartBonusBoard.SetActive(true);
                }
                else
                {
                    Obj_HeartBonusBoard.SetActive(false);
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the effect, starts the CFlyHeart flight, and hides the effect after a fixed three
    /// seconds.
    /// </summary>
    IEnumerator CorMoveHeart()
    {
        Obj_MoveHeartEff.SetActive(true);
        Obj_MoveHeart.GetComponent<CFlyHeart>().Fly();
        
        yield return new WaitForSeconds(3.0f);
        Obj_MoveHeartEff.SetActive(false);
    }
    
    public void Move_Heart()
    {
        StartCoroutine(CorMoveHeart());
    }

    public void Move_UI(bool isUp)
    {
        // A hide request is dropped when both the loaded level and CSceneChageManager report the
        // map scene, so the counters stay visible there.
        if (isUp && Application.loadedLevelName.Equals("MapScene") && CSceneChageManager.Instance.emType == CSceneChageManager.emSceneType.MapScene)
        {
            return;
        }
        
        StartCoroutine(Cor_Move_UI(isUp));
    }

    IEnumerator Cor_Move_UI(bool isUp)
    {
        // isUp true sends the counters up to y 200 and hides the map-menu boards; false brings
        // them down to y -3 and shows the boards.
        if (isUp)
        {
            if (CMapManager.Instance != null)
            {
                CMapManager.Instance.SetActiveNoPrologTopUI(true);
            }

            MoveDown_UIButton();
        }
        else
        {
            StartCoroutine(MoveUp_UIButton());
        }
        
        // Waits one frame after starting the tweens, which run on their own.
        yield return 0;
    }

    public void Init_GameUITop()
    {
        // Sets the counter offsets at y 200 and the toast at y 100, the same positions the hide
        // tween and the toast close tween end at.
        m_MoveOffsetHeart.transform.localPosition       = new Vector3(0.0f, 200.0f, 0.0f);
        m_MoveOffsetRuby.transform.localPosition        = new Vector3(0.0f, 200.0f, 0.0f);
        m_MoveOffsetGold.transform.localPosition        = new Vector3(0.0f, 200.0f, 0.0f);
        
        Obj_MoveToast.transform.localPosition           = new Vector3(0.0f, 100.0f, 0.0f);
    }

    void Init_ISMoveUI()
    {
        m_bMoveUI                                       = false;
    }

    /// <summary>
    /// Runs when the hide tween on m_MoveOffsetHeart finishes; it clears m_bMoveUI and deactivates
    /// only the heart offset, while the ruby and gold offsets stay active.
    /// </summary>
    void Init_ISMoveUIDisable()
    {
        StartCoroutine(CorInit_ISMoveUIDisable());
    }

    IEnumerator CorInit_ISMoveUIDisable()
    {
        m_bMoveUI                                       = false;
        m_MoveOffsetHeart.SetActive(false);
        yield return 0;
    }


    /// <summary>
    /// Every call starts CorShow_Toast, but only one shows while idle; others stay queued until
    /// Init_ToastMessage drains them. Example: three quick calls show A, then B after A rises, then
    /// C after B.
    /// </summary>
    public void Show_ToastMessage(string strMsg)
    {
        _QueueToast.Enqueue(strMsg);
        StartCoroutine(CorShow_Toast());
    }
    
    IEnumerator CorShow_Toast()
    {
        if (!_bShowToast)
        {
            _EmToastStatus              = emToastStatus.DOWN;
            _bShowToast                 = true;
            
            if (Obj_MoveToast != null)
            {
                string strMessage       = _QueueToast.Dequeue();
                CLocalizeManager.LocalizeLabelNickName(strMessage, Text_Toast);
                
                // Drops the toast from y 100 to y -50 over 0.7 seconds; when the tween ends,
                // Close_ToastMessage is called by name to begin the hold.
                TweenPosition.Begin(Obj_MoveToast, 0.7f, new Vector3(0.0f, -50.0f, 0.0f)).method   = UITweener.Method.EaseIn;
                EventDelegate mFInishEvent = new EventDelegate();
                mFInishEvent.Set(gameObject.GetComponent<CGameUITopManager>(), "Close_ToastMessage");
                Obj_MoveToast.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
            }
        }
        
        yield return 0;
    }

    void Close_ToastMessage()
    {
        // Started by name so Click_ToastButton can stop it with StopCoroutine by the same string;
        // Unity stops a coroutine by name only if it was started by name.
        StartCoroutine("CorStartClose_ToastMessage");
    }

    IEnumerator CorStartClose_ToastMessage()
    {
        // STAY covers the two-second hold, the only phase in which tapping the toast closes it
        // early.
        _EmToastStatus = emToastStatus.STAY;
        yield return new WaitForSeconds(2.0f);
        yield return StartCoroutine(CorEndClose_ToastMessage());    
    }

    IEnumerator CorEndClose_ToastMessage()
    {
        // Raises the toast back to y 100 over 0.5 seconds, then Init_ToastMessage resets state and
        // shows the next queued message.
        _EmToastStatus = emToastStatus.UP;
        TweenPosition.Begin(Obj_MoveToast, 0.5f, new Vector3(0.0f, 100.0f, 0.0f)).method       = UITweener.Method.Linear;
        EventDelegate mFInishEvent = new EventDelegate();
        mFInishEvent.Set(gameObject.GetComponent<CGameUITopManager>(), "Init_ToastMessage");
        Obj_MoveToast.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
        yield return 0;
    }

    void Init_ToastMessage()
    {
        // State is reset before the queue check because CorShow_Toast does nothing while
        // _bShowToast is still true.
        _EmToastStatus = emToastStatus.IDLE;
        _bShowToast = false;

        if (_QueueToast.Count > 0)
        {
            StartCoroutine(CorShow_Toast());
        }
    }

    public void Click_ToastButton()
    {
        if (_EmToastStatus == emToastStatus.STAY)
        {
            // Setting UP first makes further taps ignored, and stopping the hold coroutine keeps
            // it from starting a second close after its wait.
            _EmToastStatus = emToastStatus.UP;
            StopCoroutine("CorStartClose_ToastMessage");
            StartCoroutine(CorEndClose_ToastMessage());
        }
    }

    IEnumerator MoveUp_UIButton()
    {
        m_MoveOffsetHeart.SetActive(true);
        
        // Counter texts are refreshed before the boards and offsets come into view.
        Set_UIInfo();
        Show_HeartRubyBoard(true);

        if (m_MoveOffsetHeart != null && m_MoveOffsetRuby != null && m_MoveOffsetGold != null)
        {
            // All three offsets tween to y -3 over 0.05 seconds; only the heart tween carries the
            // callback that clears m_bMoveUI.
            TweenPosition.Begin(m_MoveOffsetHeart, 0.05f, new Vector3(0.0f, -3.0f, 0.0f)).method = UITweener.Method.EaseIn;
            TweenPosition.Begin(m_MoveOffsetRuby, 0.05f, new Vector3(0.0f, -3.0f, 0.0f)).method = UITweener.Method.EaseIn;
            TweenPosition.Begin(m_MoveOffsetGold, 0.05f, new Vector3(0.0f, -3.0f, 0.0f)).method = UITweener.Method.EaseIn;
        
            EventDelegate mFInishEvent = new EventDelegate();
            mFInishEvent.Set(gameObject.GetComponent<CGameUITopManager>(), "Init_ISMoveUI");
        
            m_MoveOffsetHeart.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
        }


        // Waits out the 0.05-second tween before turning off the map's no-prolog top UI.
        yield return new WaitForSeconds(0.05f);
        if (CMapManager.Instance != null)
        {
            CMapManager.Instance.SetActiveNoPrologTopUI(false);
        }
    }

    void MoveDown_UIButton()
    {
        if (CMapManager.Instance != null)
        {
            CMapManager.Instance.SetActiveNoPrologTopUI(true);
        }
        
        Show_HeartRubyBoard(false);

        // All three offsets tween to y 200 over 0.1 seconds; only the heart tween's finish calls
        // Init_ISMoveUIDisable.
        TweenPosition.Begin(m_MoveOffsetHeart, 0.1f, new Vector3(0.0f, 200.0f, 0.0f)).method = UITweener.Method.Linear;
        TweenPosition.Begin(m_MoveOffsetRuby, 0.1f, new Vector3(0.0f, 200.0f, 0.0f)).method = UITweener.Method.Linear;
        TweenPosition.Begin(m_MoveOffsetGold, 0.1f, new Vector3(0.0f, 200.0f, 0.0f)).method = UITweener.Method.Linear;

        EventDelegate mFInishEvent = new EventDelegate();
        mFInishEvent.Set(gameObject.GetComponent<CGameUITopManager>(), "Init_ISMoveUIDisable");

        m_MoveOffsetHeart.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
    }

    public void Set_UIInfo()
    {
        try
        {
        int iHeartCount = CFileManger.mcd_userInfo.iHeart;          //하트
        // Time label shows full at five or more hearts without unlimited hearts; -999 shows ∞; a
        // positive iHeart_unlimited shows the remaining unlimited time. Example: three hearts with
        // iHeart_unlimited 0 leave the time label unchanged here and set the count to 3.
        if (iHeartCount >= 5 && CFileManger.mcd_userInfo.iHeart_unlimited < 1 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
        {
            CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartFull");
        }
        else
        {
            if (CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
            {
                if (CFileManger.mcd_userInfo.iHeart_unlimited == -999)
                {
                    CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", "∞");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", CHeartManager.Instance.m_strUnlimitedTime);
                }
            }
        }
        //무제한 하트면
        if (CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
        {
            Obj_HeartInfinity.SetActive(true);
            UIText_HeartCount.mText = string.Empty;                         //카운트 표시 안함
        }
        else
        {
            Obj_HeartInfinity.SetActive(false);
            CLocalizeManager.LocalizeLabel(UIText_HeartCount, "ID_GameUITop_HeartCount", iHeartCount.ToString());
        }


        
        Int64 UserRuby = CFileManger.mcd_userInfo.lUser_ruby;
        // "###,##0" groups thousands and keeps at least one digit, so 1234567 becomes 1,234,567
        // with comma grouping and 0 becomes 0, before ToMoneyUnit is applied.
        CLocalizeManager.LocalizeLabel(UIText_Ruby, "ID_GameUITop_RubyCount", UserRuby.ToString("###,##0").ToMoneyUnit());

        Int64 UserGold = CFileManger.mcd_userInfo.lUser_gold;
        CLocalizeManager.LocalizeLabel(UIText_Gold, "ID_GameUITop_GoldCount", UserGold.ToString("###,##0").ToMoneyUnit());
        
        }
        catch (Exception)
        {
        }
        
    }

    /// <summary>
    /// Shows the given amount without touching the stored user gold; Init_GoldDisplay puts the
    /// stored value back.
    /// </summary>
    public void Change_GoldDisplay(Int64 lCount)
    {
        CLocalizeManager.LocalizeLabel(UIText_Gold, "ID_GameUITop_GoldCount", lCount.ToString("###,##0").ToMoneyUnit());
    }

    public void Init_GoldDisplay()
    {
        Int64 UserGold = CFileManger.mcd_userInfo.lUser_gold;
        CLocalizeManager.LocalizeLabel(UIText_Gold, "ID_GameUITop_GoldCount", UserGold.ToString("###,##0").ToMoneyUnit());
    }

    /// <summary>
    /// Shows the given amount without touching the stored user ruby; Init_RubyDisplay puts the
    /// stored value back.
    /// </summary>
    public void Change_RubyDisplay(Int64 lCount)
    {
        CLocalizeManager.LocalizeLabel(UIText_Ruby, "ID_GameUITop_RubyCount", lCount.ToString("###,##0").ToMoneyUnit());
    }

    public void Init_RubyDisplay()
    {
        Int64 UserRuby = CFileManger.mcd_userInfo.lUser_ruby;
        CLocalizeManager.LocalizeLabel(UIText_Ruby, "ID_GameUITop_RubyCount", UserRuby.ToString("###,##0").ToMoneyUnit());
    }

    void Init_UIText()
    {
        // A 00:00 placeholder is written first and is overwritten only by the full or
        // timed-unlimited cases below.
        CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", "00:00");

        int iHeartCount = CFileManger.mcd_userInfo.iHeart;
        // Unlike Set_UIInfo, -999 has no ∞ case here: with five or more hearts it shows full, with
        // fewer the 00:00 placeholder stays.
        if (iHeartCount >= 5 && CFileManger.mcd_userInfo.iHeart_unlimited < 1)
        {
            CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartFull");
        }
        else
        {
            if (CFileManger.mcd_userInfo.iHeart_unlimited > 0)
            {
                CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", CHeartManager.Instance.m_strUnlimitedTime);
            }
        }

        if (CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
        {
            Obj_HeartInfinity.SetActive(true);

            UIText_HeartCount.mText = string.Empty;
        }
        else
        {
            Obj_HeartInfinity.SetActive(false);
            CLocalizeManager.LocalizeLabel(UIText_HeartCount, "ID_GameUITop_HeartCount", iHeartCount.ToString());
        }

        Int64 UserRuby = CFileManger.mcd_userInfo.lUser_ruby;
        CLocalizeManager.LocalizeLabel(UIText_Ruby, "ID_GameUITop_RubyCount", UserRuby.ToString("###,##0").ToMoneyUnit());

        Int64 UserGold = CFileManger.mcd_userInfo.lUser_gold;
        CLocalizeManager.LocalizeLabel(UIText_Gold, "ID_GameUITop_GoldCount", UserGold.ToString("###,##0").ToMoneyUnit());
    }

   

    public void Set_TextHeartCount(string iCount)
    {
       CLocalizeManager.LocalizeLabel(UIText_HeartCount, "ID_GameUITop_HeartCount", iCount);

    }

    /// <summary>
    /// Seconds are split into hours, minutes and seconds, but only mm:ss is shown. Example: 125.7
    /// truncates to 125, giving Hour 0, Min 2, Sec 5 and "02:05"; 3725 also gives "02:05" because
    /// its one hour is not shown.
    /// </summary>
    public void Set_TextHeartTime(float fCount)
    {
        int Hour = (int)fCount / 3600;
        int Min = (int)(fCount - Hour * 3600) / 60;
        int Sec = (int)fCount - (Hour * 3600 + Min * 60);
        // -1 is the value that selects the full text instead of a time.
        if (fCount == -1f)
        {
            CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartFull");
        }
        else
        {
            CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", Min.ToString("00") + ":" + Sec.ToString("00"));
        }

    }

    public void Set_TextHeartTime(string strTime)
    {
            CLocalizeManager.LocalizeLabel(UIText_HeartTime, "ID_GameUITop_HeartTime", strTime);

    }

    public void Click_Menu_HeartBar()
    {
        // Nothing happens while a title-scene init manager exists.
        if (CTitleSceneInitManager.Instance != null) {
            return;
        }
        
        // The click sound plays before the remaining checks, so a click blocked below still makes
        // a sound.
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // The map-effect, pending infinity popup and hell-of-frame flags each block the click
        // unless a result popup is open.
        if (CMainSceneManager.Instance.m_bShowMapEffect && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        if (CFileManger.Instance.m_bAfterClosePopupOpenInfinity && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        if (CMainSceneManager.Instance.m_bAfterClosePopupHellOfFrame && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        CMainSceneManager.Instance.Push_ShopButton();
        CMainSceneManager.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Heart);
    }

    /// <summary>
    /// Same checks and order as Click_Menu_HeartBar, but it opens the shop on the ruby item.
    /// </summary>
    public void Click_Menu_RubyBar()
    {
        if (CTitleSceneInitManager.Instance != null) {
            return;
        }
        
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        if (CMainSceneManager.Instance.m_bShowMapEffect && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        if (CFileManger.Instance.m_bAfterClosePopupOpenInfinity && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        if (CMainSceneManager.Instance.m_bAfterClosePopupHellOfFrame && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        CMainSceneManager.Instance.Push_ShopButton();
        CMainSceneManager.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Ruby);
    }

    public void Click_Menu_GoldBar()
    {
    }

    void Click_UIButton(GameObject mObj)
    {
        // Unlike the menu bar handlers, the map effect blocks here even with a result popup open,
        // and the sound plays only after every check passes.
        if (CMainSceneManager.Instance.m_bShowMapEffect)
            return;

        if (CFileManger.Instance.m_bAfterClosePopupOpenInfinity && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        if (CMainSceneManager.Instance.m_bAfterClosePopupHellOfFrame && CMainSceneManager.Instance.ObjectPopupResult == null)
            return;

        m_SButtonName = mObj.name;
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // The shop tab is chosen by the clicked object's name; any other name only plays the
        // sound.
        if (m_SButtonName.Equals("Map_Menu_HeartBar"))
        {
            CMainSceneManager.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Heart);
        }
        else if (m_SButtonName.Equals("Map_Menu_RubyBar"))
        {
            CMainSceneManager.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Ruby);
        }
    }
}
