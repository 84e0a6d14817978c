/*
 * Runs a settings popup. Init_Popup localizes its labels and picks which login, ID and reward
 * widgets show, based on CLoginWrapper.isFBLogin. It then loads the music, sound, push and
 * sensitivity state from CMainSceneManager's m_stSetup and slides the board in with
 * Move_LargeBoard(false). Each toggle handler re-reads m_stSetup, flips the value through an
 * OnCheck_ method that writes it back with Set_SetupValue, and swaps the button sprite. Other
 * buttons open popups, links or login coroutines. Closing plays the reverse slide, and the tween's
 * finish callback asks CMainSceneManager to destroy the popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using static Map_Define;

public class Popup_KakaoSetting : CBasePopup
{
    public UGUI_CustomText m_UITextMusicTitle;
    public UGUI_CustomText m_UITextSoundTitle;
    public UGUI_CustomText m_UITextNotiTitle;
    public UGUI_CustomText m_UITextSensiTitle;
    public UGUI_CustomText m_UITextCafeTitle;
    public UGUI_CustomText m_UITextCouponTitle;
    public UGUI_CustomText m_UITextSupportTitle;
    public UGUI_CustomText m_UITextSetAlramTitle;
    public UGUI_CustomText m_UITextDeletAccountTitle;

    public UGUI_CustomText UIText_GameVersion;
    public UGUI_CustomText UIText_KakaoID;
    public UGUI_CustomText UIText_KakaoText;

    public UGUI_CustomText UIText_PhotoTitle;
    public UGUI_CustomText UIText_PhotoAll;
    public PackerSpriteChanger m_SprPhotoAll;

    public UGUI_CustomText m_UITextTitle;
    public PackerSpriteChanger m_SprMusic;
    public PackerSpriteChanger m_SprSound;
    public PackerSpriteChanger m_SprNoti;
    public GameObject Button_Logout;
    public GameObject Button_DeleteAccount;
    public GameObject Button_Login;
    public GameObject Button_MyPhoto;
    public GameObject Button_Coupon;
    public GameObject Button_Support;

    public GameObject ObjKakaoBoard;
    public GameObject ObjFacebookBoard;
    public GameObject Button_FacebookLogout;
    public GameObject Button_FacebookLogin;
    public UGUI_CustomText UIText_FacebookID;
    public GameObject ObjFacebookReward;
    public UGUI_CustomText UIText_FacebookRewardCount;

    public UGUI_CustomText UIText_FacebookConnect;
    public UGUI_CustomText UIText_FacebookLogOut;

    /// <summary>
    /// Sensitivity slider; Init_Check loads it from m_stSetup.fControl and OnCheck_Control writes
    /// its value back.
    /// </summary>
    public Slider _slider;
    private float _lastControlSensitivity = 0.0f;
    /// <summary>
    /// Local copies of the m_stSetup flags; Click_ButtonCommon refreshes them before every toggle,
    /// so they follow the shared setup rather than only this popup's own changes.
    /// </summary>
    bool m_MusicOn;
    bool m_SoundOn;
    bool m_AlramOn;
    bool m_KaKaoAlramOn;
    bool m_FirstMessageBlocked = false;
    /// <summary>
    /// Starts true; only SetPhotoButton assigns it, reached through Set_PhotoAll and
    /// Click_PhotoFriendButton.
    /// </summary>
    bool m_PhotoAll = true;
    
    static KaKaoMessage.FuncCallBack1 bhn;


    public override void OnInit()
    { }

    public override void OnRenewal()
    { }

    public override void Callback_ClosePopup()
    { }

    public override void OnScreenChange(emOrientation type)
    { }

    /// <summary>
    /// Drops the inspector references listed here when the popup object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_UITextMusicTitle = null;
        m_UITextSoundTitle = null;
        m_UITextNotiTitle = null;
        m_UITextSensiTitle = null;
        m_UITextCafeTitle = null;
        m_UITextCouponTitle = null;
        m_UITextSupportTitle = null;
        m_UITextSetAlramTitle = null;
        m_UITextDeletAccountTitle = null;
        UIText_GameVersion = null;
        UIText_KakaoID = null;
        UIText_KakaoText = null;
        m_UITextTitle = null;
        m_SprMusic = null;
        m_SprSound = null;
        m_SprNoti = null;
        Button_Logout = null;
        Button_DeleteAccount = null;
        UIText_PhotoTitle = null;
        UIText_PhotoAll = null;
        m_SprPhotoAll = null;
        _slider = null;
    }

    /// <summary>
    /// Called only by name from the close tween's EventDelegate in Move_LargeBoard, so renaming it
    /// breaks the close path without a compile error.
    /// </summary>
    void Destroy_Popup()
    {
        CMainSceneManager.Instance.Destroy_PopupSetting();
    }

    public void Init_Popup()
    {
		// Parks the board 1500 units to the left, the same point the opening tween starts from, so
		// it does not flash at its final spot before sliding in.
		_objMainBoard.transform.localPosition = new Vector3 (-1500f, 0, 0);
         
        if (m_UITextTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupSetting_Settings");
        }

        if (m_UITextMusicTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextMusicTitle, "ID_PopupSetting_Music" );
        }

        if (m_UITextSoundTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextSoundTitle, "ID_PopupSetting_Sound" );
        }

        if (m_UITextSensiTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextSensiTitle, "ID_PopupSetting_Sensitivity" );
        }

        if (m_UITextNotiTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextNotiTitle, "ID_PopupSetting_Notification" );
        }
        // These labels are localized by a literal key passed first, unlike the ID-based calls
        // above that pass the label first.
        if (m_UITextCafeTitle != null)
        {
            CLocalizeManager.LocalizeLabel("공식카페", m_UITextCafeTitle);
        }
        if (m_UITextCouponTitle != null)
        {
            CLocalizeManager.LocalizeLabel( m_UITextCouponTitle, "ID_PopupSetting_Coupon" );
        }
        if (m_UITextSupportTitle != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextSupportTitle, "ID_PopupSetting_Support");
        }

        if (m_UITextSetAlramTitle != null)
        {
            CLocalizeManager.LocalizeLabel(m_UITextSetAlramTitle, "ID_PopupSetting_Notification");
        }

        if (m_UITextDeletAccountTitle != null)
        {
            CLocalizeManager.LocalizeLabel("탈퇴하기", m_UITextDeletAccountTitle);
        }

        if (UIText_PhotoTitle != null)
        {
            CLocalizeManager.LocalizeLabel("내사진보이기", UIText_PhotoTitle);
        }

        // Must run before the rest of the setup; it dereferences _slider, so the slider has to be
        // assigned.
        Init_Check();


        string strPlayerID = string.Empty;
        // Reads the encrypted stored player ID, falling back to StatusManager's PlayerID as the
        // default value.
        strPlayerID = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

        string strIDDisplay = string.Empty;
        if (!string.IsNullOrEmpty(strPlayerID))
        {

            // Copies each character of the ID into strIDDisplay in order, so the display string
            // equals the stored ID; a null or empty ID leaves it empty.
            foreach (char id in strPlayerID)
            {
                if (char.IsNumber(id))
                {
                    strIDDisplay += id;
                }
                else
                {
                    strIDDisplay += id;
                }
            }            
        }

        // With isFBLogin the displayed ID is replaced by the stored info's player ID. Otherwise
        // the photo, logout and delete-account buttons are hidden and only login stays visible.
        if (CLoginWrapper.Instance.isFBLogin == true)
        {
            strIDDisplay = CFileManger.Instance.mcd_MyFacebookInfo.strPlayer_ID;
        }
        else
        {
            if (Button_MyPhoto != null)
            {
                Button_MyPhoto.SetActive(false);
            }

            if (Button_Login != null)
            {
                Button_Login.SetActive(true);
            }

            if (Button_Logout != null)
            {
                Button_Logout.SetActive(false);
            }


            if (Button_DeleteAccount != null)
            {
                Button_DeleteAccount.SetActive(false);
            }
        }


        if (CLoginWrapper.Instance.isFBLogin == true)
        {
            if(UIText_KakaoText != null)
            {
                CLocalizeManager.LocalizeLabel("카카오톡 회원번호", UIText_KakaoText);
            }

            if (UIText_KakaoID != null)
            {
                CLocalizeManager.LocalizeLabel(UIText_KakaoID, "ID_PopupSetting_ID", strIDDisplay + " COPY");
            }

            if (UIText_FacebookID != null)
            {
                CLocalizeManager.LocalizeLabel(UIText_FacebookID, "ID_PopupSetting_ID", "ID : " + strIDDisplay);
            }
        }
        else
        {
            if (UIText_KakaoText != null)
            {
                UIText_KakaoText.mText = string.Empty;
            }

            // Without isFBLogin the ID label is re-centred and widened to 440 to fill the row that
            // the cleared caption text leaves empty.
            if (UIText_KakaoID != null)
            {
                UIText_KakaoID.transform.localPosition = Vector3.zero;
                UIText_KakaoID.m_TextAreaWidth = 440;
                CLocalizeManager.LocalizeLabel(UIText_KakaoID, "ID_PopupSetting_ID", strIDDisplay + " COPY");
            }

            if (UIText_FacebookID != null)
            {
                CLocalizeManager.LocalizeLabel(UIText_FacebookID, "ID_PopupSetting_ID", "ID : " + strIDDisplay);
            }
        }


        string strReal = string.Empty;
        // Modes 0 and 1 map to REAL and REVIEW; any other mode leaves strReal empty.
        if (CMainSceneManager.Instance.m_nRealCdnMode == 0)
        {
            strReal = "REAL";
        }
        else if (CMainSceneManager.Instance.m_nRealCdnMode == 1)
        {
            strReal = "REVIEW";
        }

        string LANG = string.Empty;

        // The version reads VER_REAL(S) for mode 0, where VER and S are the client and server
        // version strings. UIText_GameVersion is used without a null check.
        CLocalizeManager.LocalizeLabel(UIText_GameVersion, "ID_PopupSetting_Ver", Singleton<MyGameInfo>.Instance.VER + "_" + strReal +"(" + CFileManger.mcd_userInfo.strServer_Version + ")" + LANG);

        if (ObjKakaoBoard != null)
        {
            ObjKakaoBoard.SetActive(false);
        }

        // ObjFacebookBoard, the two login buttons, their labels and ObjFacebookReward are used
        // without null checks and must be assigned in the prefab.
        ObjFacebookBoard.SetActive(true);

        if (CLoginWrapper.Instance.isFBLogin == true)
        {
            Button_FacebookLogin.SetActive(false);
            Button_FacebookLogout.SetActive(true);
            CLocalizeManager.LocalizeLabel(UIText_FacebookLogOut, "ID_PopupSetting_Logout");
        }
        else
        {
            Button_FacebookLogin.SetActive(true);
            Button_FacebookLogout.SetActive(false);
            CLocalizeManager.LocalizeLabel(UIText_FacebookConnect, "ID_PopupSetting_Connect");
            // A stored FirstFacebook value of "1" hides the connect reward. Any other value,
            // including the "0" default, shows it and shifts the connect label to (65, 3) to make
            // room for the count.
            if (CEncPlayerPreData.GetEncString("FirstFacebook", "0").Equals("1"))
            {
                ObjFacebookReward.SetActive(false);
            }
            else
            {
                UIText_FacebookConnect.transform.localPosition = new Vector3(65f, 3f, 0f);
                ObjFacebookReward.SetActive(true);
                if (UIText_FacebookRewardCount != null)
                {
                    CLocalizeManager.LocalizeLabel(UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount", "20"); 
                }
            }
        }

        // When coupons are off, the support button moves to (0, -160) to take the hidden coupon
        // button's place.
        if (!CMainSceneManager.Instance.m_bShowCoupon)
        {
            Button_Coupon.SetActive(false);
            Button_Support.transform.localPosition = new Vector3(0.0f, -160.0f, 0.0f);
        }

        // Starts the slide-in from the position set at the top of this method.
        Move_LargeBoard(false);
    }

    void Init_Check()
    {
        // Keeps the slider's previous value before it is overwritten from the stored setup.
        _lastControlSensitivity = _slider.value;
        m_MusicOn = CMainSceneManager.Instance.m_stSetup.bMusic;
        m_SoundOn = CMainSceneManager.Instance.m_stSetup.bSound;
        _slider.value = CMainSceneManager.Instance.m_stSetup.fControl;

        if (m_MusicOn ==true)
        {
            SetButtonOn(m_SprMusic, emButtonType.MUSIC);
        }
        else
        {
            SetButtonOff(m_SprMusic, emButtonType.MUSIC);
        }

        
        if (m_SoundOn ==true)
        {
            SetButtonOn(m_SprSound, emButtonType.SOUND);
        }
        else
        {
            SetButtonOff(m_SprSound, emButtonType.SOUND);
        }

        // Only music, sound and game push are shown here; the other push flags are read only by
        // the photo and toggle handlers.
        m_AlramOn = CMainSceneManager.Instance.m_stSetup.bGamePush;

        if (m_AlramOn == true)
        {
            SetButtonOn(m_SprNoti, emButtonType.GAMEPUSH);
        }
        else
        {
            SetButtonOff(m_SprNoti, emButtonType.GAMEPUSH);
        }
    }

    /// <summary>
    /// NGUI's TweenPosition lerps from -&gt; to by the curve value, and both branches use the same
    /// endpoints. Only the curve sets the direction: opening goes 0 to 1 and closing goes 1 to 0.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (isClose == false)
        {
			// Resets the popup root so that only _objMainBoard moves during the slide.
			this.transform.localPosition = Vector3.zero;

            TweenPosition mTweenPosition = null;
            // Reuses an existing TweenPosition so that repeated opens do not stack tweens on the
            // board.
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }
            // Rewinds the tween before its settings change, so Play starts from factor 0 even
            // after an earlier run.
            mTweenPosition.ResetToBeginning();
            mTweenPosition.from = new Vector3(-1500, 0, 0);
            mTweenPosition.to = new Vector3(0, 0, 0);
            mTweenPosition.duration = 0.5f;
            mTweenPosition.ignoreTimeScale = false;

            // The curve overshoots to 1.05 at 70% of the 0.5 s. With from x = -1500 and to x = 0,
            // that factor gives x = -1500 * (1 - 1.05) = 75, so the board passes 75 before
            // settling at 0.
            mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0, 0), 
                                                               new Keyframe(0.7f, 1.05f, 0, 0), 
                                                               new Keyframe(1f, 1f, 0, 0));

            mTweenPosition.Play();
        }
        else
        {
            TweenPosition mTweenPosition = null;
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                mTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                mTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
            }
            mTweenPosition.ResetToBeginning();
            mTweenPosition.from = new Vector3(-1500, 0, 0);
            mTweenPosition.to = new Vector3(0, 0, 0);
            mTweenPosition.duration = 0.5f;
            mTweenPosition.ignoreTimeScale = false;

            // The reverse curve moves out to x = 75 at 30% of the time, then reaches factor 0,
            // which is x = -1500, off screen.
            mTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0, 0),
                                                               new Keyframe(0.3f, 1.05f, 0, 0),
                                                               new Keyframe(1f, 0f, 0, 0));

            // The finish callback names the method as a string; it runs Destroy_Popup once the
            // board has slid out.
            EventDelegate mEventDelegate = new EventDelegate();
            mEventDelegate.Set(this.gameObject.GetComponent<Popup_KakaoSetting>(), "Destroy_Popup");
            mTweenPosition.SetOnFinished(mEventDelegate);

            mTweenPosition.Play();

            // Only the closing branch plays a sound; opening is silent here.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    public void Click_CafeButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // Indexes the fan page list by the language setting, so the list needs an entry for every
        // language index or this throws.
        string strTmp = CMainSceneManager.Instance.m_ListFanPage[CMainSceneManager.Instance.m_stSetup.nLanguage];
        Application.OpenURL(strTmp);
    }

    public void Click_CouponButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        CLoginGlobal.Instance.Show_Coupon();
    }

    public void Click_AgreementsButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Application.OpenURL("https://account.publisher.example/resources/html/agreementDetail_KR.html");
    }



    public void Click_SetAlramButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        CMainSceneManager.Instance.Create_PopupAlramSetting();
    }

    public void Click_CustomSupportButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        CMainSceneManager.Instance.Create_PopupSupport();
    }

    public void Click_DeleteAccountButton()
    {
        // In m_bFriendTest mode the button does nothing, not even the click sound.
        if (CMainSceneManager.Instance.m_bFriendTest == true)
        {
            return;
        }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Unregistering happens only when the confirmation popup returns result 1; any other
        // result leaves the account as is.
        CMainSceneManager.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_KakaoAccountDisConnect, string.Empty, (Map_Define.emMessagePopupType mPopupType, int nResult) =>
        {
            if (nResult == 1)
            {
                CLoginKaKao.Instance.KakaoUnregister();
            }
        });
    }

    public void Click_LogOutButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        StartCoroutine(CLoginWrapper.Instance.SignOut("0", false));
    }

    public void Click_LogInButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // Shows the indicator before the login coroutine starts; the coroutine runs on this popup,
        // so destroying the popup stops it.
        CMainSceneManager.Instance.Show_Indicator(true, false);

        StartCoroutine(CLoginWrapper.Instance.CorLoginInGame(true, false));
    }

    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

        Move_LargeBoard(true);
    }


    /// <summary>
    /// Refreshes the local flags from the shared setup, so each toggle flips the stored value even
    /// if another screen changed it.
    /// </summary>
    void Click_ButtonCommon()
    {
        m_MusicOn = CMainSceneManager.Instance.m_stSetup.bMusic;
        m_SoundOn = CMainSceneManager.Instance.m_stSetup.bSound;
        m_AlramOn = CMainSceneManager.Instance.m_stSetup.bGamePush;
        m_KaKaoAlramOn = CMainSceneManager.Instance.m_stSetup.bKaKaoMessage;
    }

    public void Click_MusicButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Click_ButtonCommon();

        // Asks for the opposite of the refreshed flag; OnCheck_Music ignores a request that
        // matches the current state.
        if (m_MusicOn == true) { OnCheck_Music(false); }
        else { OnCheck_Music(true); }
    }

    public void Click_SoundButton()
    {
        Click_ButtonCommon();

        if (m_SoundOn == true) { OnCheck_Sound(false); }
        else { OnCheck_Sound(true); }
        // This handler plays its click after the toggle, while the other toggles play it first.
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    public void Click_NotiButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Click_ButtonCommon();

        if (m_AlramOn == true) { OnCheck_Alram(false); }
        else { OnCheck_Alram(true); }
    }


    public void Click_PhotoAllButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Resends the current push flags unchanged, with only the photo flag inverted from the
        // local m_PhotoAll. The local flag and the label are not changed here.
        bool bTmp1 = CMainSceneManager.Instance.m_stSetup.bGamePush;
        bool bTmp2 = CMainSceneManager.Instance.m_stSetup.bKaKaoMessage;
        bool bTmp3 = CMainSceneManager.Instance.m_stSetup.bNoticePush;
        bool bTmp4 = CMainSceneManager.Instance.m_stSetup.bNightNoticePush;

        StartCoroutine(CDataManager.Instance.SendKakaoUserSettingToServer(bTmp1, bTmp2, bTmp3, bTmp4, !m_PhotoAll));        
    }

    public void Set_PhotoAll(bool bPhotoAll)
    {
        SetPhotoButton(bPhotoAll);
    }

    public void Click_PhotoFriendButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Sets the friends-only state locally and on the label only; nothing is sent to the server
        // from this handler.
        m_PhotoAll = false;
        SetPhotoButton(m_PhotoAll);
    }

    public void Click_AlramButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Click_ButtonCommon();

        if (m_AlramOn == true) { OnCheck_Alram(false); }
        else { OnCheck_Alram(true); }
    }

    public void Click_KaKaoAlramButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Click_ButtonCommon();

        if (m_KaKaoAlramOn == true) { OnCheck_KaKaoAlram(false); }
        else { OnCheck_KaKaoAlram(true); }
    }

    public void Click_KaKaoCopy()
    {
        string strKeyID = string.Empty;
        // Same ID source as Init_Popup; with isFBLogin the stored channel ID is copied instead.
        strKeyID = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

        if (CLoginWrapper.Instance.isFBLogin == true)
        {
            strKeyID = CFileManger.Instance.mcd_MyKakaoInfo.strChannel_ID;
        }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // An empty or null ID copies nothing and shows no toast. The toast is skipped when there
        // is no top UI manager, but the copy still happens.
        if(string.IsNullOrEmpty(strKeyID) == false)
        {
            if(CGameUITopManager.Instance != null)
            {
                CGameUITopManager.Instance.Show_ToastMessage(CLocalizeManager.GetLocalizeText("ID_Setting_CopyClipBoard"));
            }

            UniPasteBoard.SetClipBoardString(strKeyID);
        }
    }

    /// <summary>
    /// Each branch returns early when the flag already matches. Otherwise it stores 0 or 1 for BGM,
    /// updates the sprite, and stops the sound or starts the game BGM.
    /// </summary>
    void OnCheck_Music(bool bOn)
	{
        if (bOn == false)
        {
            if (m_MusicOn == false)
            {
                return;
            }

            m_MusicOn = false;
			CMainSceneManager.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_BGM);
            SetButtonOff(m_SprMusic, emButtonType.MUSIC);
            CMapSoundManager.instance.StopSound();
        }
        else
        {
            if (m_MusicOn == true)
            {
                return;
            }

            m_MusicOn = true;
            CMainSceneManager.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_BGM);
            SetButtonOn(m_SprMusic, emButtonType.MUSIC);

            CMapSoundManager.instance.PlayBGM(CMapSoundManager.BGM.Game);                        
        }
    }

    /// <summary>
    /// Same early-return pattern as OnCheck_Music, storing 0 or 1 for effects; it does not start or
    /// stop any sound itself.
    /// </summary>
    void OnCheck_Sound(bool bOn)
	{
        if (bOn == false)
        {
            if (m_SoundOn == false)
            {
                return;
            }

            m_SoundOn = false;
            CMainSceneManager.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_Effect);
            SetButtonOff(m_SprSound, emButtonType.SOUND);
        }
        else
        {
            if (m_SoundOn == true)
            {
                return;
            }

            m_SoundOn = true;
            CMainSceneManager.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_Effect);
            SetButtonOn(m_SprSound, emButtonType.SOUND);
        }
    }

    /// <summary>
    /// Public, so callers outside this popup can set push state. Besides storing 0 or 1 and
    /// swapping the sprite, it turns push on or off through CLoginWrapper.
    /// </summary>
    public void OnCheck_Alram(bool bOn)
	{
        if (bOn == false)
        {
            if (m_AlramOn == false)
            {
                return;
            }

            m_AlramOn = false;
			CMainSceneManager.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_GamePush);
            SetButtonOff(m_SprNoti, emButtonType.GAMEPUSH);

            CLoginWrapper.Instance.Set_PushOnOff(false);
        }
        else
        {
            if (m_AlramOn == true)
            {
                return;
            }
            m_AlramOn = true;
            CMainSceneManager.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_GamePush);
            SetButtonOn(m_SprNoti, emButtonType.GAMEPUSH);

            CLoginWrapper.Instance.Set_PushOnOff(true);
        }
    }

    public void OnCheck_KaKaoAlram(bool bOn)
    {
        
    }

    /// <summary>
    /// The label text is chosen first and the flag stored last. A null label still updates
    /// m_PhotoAll.
    /// </summary>
    void SetPhotoButton(bool bOn)
    {
        if (bOn == true)
        {
            if (UIText_PhotoAll != null)
            {
                CLocalizeManager.LocalizeLabel("모두", UIText_PhotoAll);
            }
        }
        else
        {
            if (UIText_PhotoAll != null)
            {
                CLocalizeManager.LocalizeLabel("친구", UIText_PhotoAll);
            }
        }

        m_PhotoAll = bOn;
    }

    /// <summary>
    /// GAMEPUSH and KAKAOMESSAGE share one sprite name; any other button type leaves the sprite
    /// unchanged. _sprite must not be null for a matched type.
    /// </summary>
    void SetButtonOn(PackerSpriteChanger _sprite, emButtonType mEmType)																				 
    {
        switch(mEmType)
        {
            case emButtonType.MUSIC:
                _sprite.SetSprite("i_bgm_on");
                break;
            case emButtonType.SOUND:
                _sprite.SetSprite("i_sound_on");
                break;
            case emButtonType.GAMEPUSH:
                _sprite.SetSprite("i_setting_on");
                break;
            case emButtonType.KAKAOMESSAGE:
				_sprite.SetSprite("i_setting_on");
                break;
        }		
    }

    /// <summary>
    /// Mirror of SetButtonOn with the off sprites and the same type-to-sprite pairing.
    /// </summary>
    void SetButtonOff(PackerSpriteChanger _sprite, emButtonType mEmType)
    {
        switch (mEmType)
        {
            case emButtonType.MUSIC:
                _sprite.SetSprite("i_bgm_off");
                break;
            case emButtonType.SOUND:
                _sprite.SetSprite("i_sound_off");
                break;
            case emButtonType.GAMEPUSH:
                _sprite.SetSprite("i_setting_off");
                break;
            case emButtonType.KAKAOMESSAGE:
				_sprite.SetSprite("i_setting_off");
                break;
        }
    }

    /// <summary>
    /// Stores the slider's current float as the control sensitivity in the shared setup on every
    /// call.
    /// </summary>
    public void OnCheck_Control()
    {
        CMainSceneManager.Instance.Set_SetupfValue(_slider.value, emSetupCheckIndex.emSetupCheckIndex_Control);
    }
}
