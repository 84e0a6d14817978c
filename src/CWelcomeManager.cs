/*
 * Runs a welcome-back popup that sets device-side save data (read from the user-info file) beside
 * server-side data and lets the player keep one. Init_Popup stores the popup type, fills the
 * labels and slides the board in from the left. The device and server buttons each open a confirm
 * alert that deletes the other side, with the alert variant picked by the stored type. The close
 * button goes through Game_Exit, which either cancels the channel connect choice and removes the
 * popup or opens the app-exit popup. The close tween in Move_LargeBoard ends in Destroy_Popup,
 * which passes m_strButton to the scene manager.
 */
using UnityEngine;

public partial class CWelcomeManager : CBasePopup
{
    public GameObject m_ObjCloseButton;

    public UGUI_CustomText m_UITextTitle;

    public UGUI_CustomText m_UITextDescription;

    public UGUI_CustomText m_UITextDeviceUse;

    public UGUI_CustomText m_UITextServerUse;

    public UGUI_CustomText m_UITextDeviceTitle;

    public UGUI_CustomText m_UITextLevelTitle1;

    public UGUI_CustomText m_UITextGoldTitle1;

    public UGUI_CustomText m_UITextRubyTitle1;

    public UGUI_CustomText m_UITextLevel1;

    public UGUI_CustomText m_UITextGold1;

    public UGUI_CustomText m_UITextRuby1;

    public UGUI_CustomText m_UITextServerTitle;

    public UGUI_CustomText m_UITextLevelTitle2;

    public UGUI_CustomText m_UITextGoldTitle2;

    public UGUI_CustomText m_UITextRubyTitle2;

    public UGUI_CustomText m_UITextLevel2;

    public UGUI_CustomText m_UITextGold2;

    public UGUI_CustomText m_UITextRuby2;

    /// <summary>
    /// Set by Init_Popup; it picks the data source for the second column and which alert the device
    /// and server buttons open.
    /// </summary>
    private Map_Define.emAlertPopupType m_PopupType;

    /// <summary>
    /// "Close" once the close button is pressed, empty otherwise; Destroy_Popup hands it to
    /// Destroy_PopupWelcomeBack.
    /// </summary>
    private string m_strButton = string.Empty;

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

    public void Init_Popup(Map_Define.emAlertPopupType mType)
    {
        this.m_PopupType = mType;
        // Parked at x −1500, the open tween's start, so the board stays off-screen until
        // Move_LargeBoard slides it in.
        this._objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
        CLocalizeManager.LocalizeLabel(this.m_UITextTitle, "ID_Welcome_WelcomeBack");
        CLocalizeManager.LocalizeLabel(this.m_UITextDeviceTitle, "ID_Welcome_DeviceData");
        CLocalizeManager.LocalizeLabel(this.m_UITextServerTitle, "ID_Welcome_ServerData");
        CLocalizeManager.LocalizeLabel(this.m_UITextDescription, "ID_Welcome_AnotherData");
        CLocalizeManager.LocalizeLabel(this.m_UITextLevelTitle1, "ID_Welcome_LevelTitle1");
        CLocalizeManager.LocalizeLabel(this.m_UITextLevelTitle2, "ID_Welcome_LevelTitle2");
        CLocalizeManager.LocalizeLabel(this.m_UITextGoldTitle1, "ID_Welcome_GoldTitle1");
        CLocalizeManager.LocalizeLabel(this.m_UITextGoldTitle2, "ID_Welcome_GoldTitle2");
        CLocalizeManager.LocalizeLabel(this.m_UITextRubyTitle1, "ID_Welcome_RubyTitle1");
        CLocalizeManager.LocalizeLabel(this.m_UITextRubyTitle2, "ID_Welcome_RubyTitle2");
        CLocalizeManager.LocalizeLabel(this.m_UITextDeviceUse, "ID_Welcome_UseTitle1");
        CLocalizeManager.LocalizeLabel(this.m_UITextServerUse, "ID_Welcome_UseTitle2");
        // The "1" labels always come from the user-info file; the "2" labels come from
        // CDataManager.mGetUserInfo for MultiGoogle and from the static CFileManger.mcd_userInfo
        // for every other type.
        CFileManger.mcd_UserInfoNew mcdUserInfoNew = CFileManger.Instance.LoadUserInfoFileGetData();
        if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiGoogle)
        {
            CLocalizeManager.LocalizeLabel(this.m_UITextLevel1, "ID_Welcome_Level1", mcdUserInfoNew.strStage_max);
            CLocalizeManager.LocalizeLabel(this.m_UITextGold1, "ID_Welcome_Gold1", mcdUserInfoNew.strUser_gold);
            CLocalizeManager.LocalizeLabel(this.m_UITextRuby1, "ID_Welcome_Ruby1", mcdUserInfoNew.strUser_ruby);
            CFileManger.mcd_UserInfoNew mGetUserInfo = CDataManager.Instance.mGetUserInfo;
            CLocalizeManager.LocalizeLabel(this.m_UITextLevel2, "ID_Welcome_Level2", mGetUserInfo.strStage_max);
            CLocalizeManager.LocalizeLabel(this.m_UITextGold2, "ID_Welcome_Gold2", mGetUserInfo.strUser_gold);
            CLocalizeManager.LocalizeLabel(this.m_UITextRuby2, "ID_Welcome_Ruby2", mGetUserInfo.strUser_ruby);
        }
        else
        {
            CLocalizeManager.LocalizeLabel(this.m_UITextLevel1, "ID_Welcome_Level1", mcdUserInfoNew.strStage_max);
            CLocalizeManager.LocalizeLabel(this.m_UITextGold1, "ID_Welcome_Gold1", mcdUserInfoNew.strUser_gold);
            CLocalizeManager.LocalizeLabel(this.m_UITextRuby1, "ID_Welcome_Ruby1", mcdUserInfoNew.strUser_ruby);
            CLocalizeManager.LocalizeLabel(this.m_UITextLevel2, "ID_Welcome_Level2", CFileManger.mcd_userInfo.strStage_max);
            CLocalizeManager.LocalizeLabel(this.m_UITextGold2, "ID_Welcome_Gold2", CFileManger.mcd_userInfo.strUser_gold);
            CLocalizeManager.LocalizeLabel(this.m_UITextRuby2, "ID_Welcome_Ruby2", CFileManger.mcd_userInfo.strUser_ruby);
        }
        this.Move_LargeBoard(false);
    }

    public void Click_ButtonClose()
    {
        this.m_strButton = "Close";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        this.Game_Exit();
    }

    public void Click_ButtonDevice()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // Keeping device data opens the matching delete-server alert: MultiGoogle, PrevData and
        // MultiDevice each have their own variant, and any other type opens nothing.
        if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiGoogle)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer);
        }
        else if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer);
        }
        else if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiDevice)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer);
        }
    }

    public void Click_ButtonServer()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // Keeping server data opens the matching delete-device alert, with the same type mapping
        // as Click_ButtonDevice.
        if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiGoogle)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice);
        }
        else if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice);
        }
        else if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiDevice)
        {
            CMainSceneManager.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice);
        }
    }

    /// <summary>
    /// MultiGoogle cancels the channel connect choice and removes the popup directly with an empty
    /// button string; every other type opens the app-exit popup and leaves this one in place.
    /// </summary>
    public void Game_Exit()
    {
        if (this.m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_MultiGoogle)
        {
            CLoginWrapper.Instance.Select_Option(NMChannelConnectOptionType.Cancel);
            CMainSceneManager.Instance.Destroy_PopupWelcomeBack(string.Empty);
        }
        else
        {
            CMainSceneManager.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
        }
    }

    /// <summary>
    /// Same tween pattern as the user-info popup but horizontal; _objMainBoard is used without a
    /// null check.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            base.transform.localPosition = Vector3.zero;
            TweenPosition component = null;
            if (this._objMainBoard.GetComponent<TweenPosition>() == null)
            {
                component = this._objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                component = this._objMainBoard.GetComponent<TweenPosition>();
            }
            component.ResetToBeginning();
            component.from = new Vector3(-1500f, 0f, 0f);
            component.to = new Vector3(0f, 0f, 0f);
            component.duration = 0.5f;
            component.ignoreTimeScale = false;
            // At 70% the factor 1.05 puts the board at x = −1500 + 1.05 × 1500 = 75, overshooting
            // right before settling at 0.
            component.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f) });
            component.Play();
        }
        else
        {
            TweenPosition tweenPosition = null;
            if (this._objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = this._objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = this._objMainBoard.GetComponent<TweenPosition>();
            }
            tweenPosition.ResetToBeginning();
            tweenPosition.from = new Vector3(-1500f, 0f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);
            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;
            // Closing runs the factor 1 → 1.05 → 0: from x 0 out to 75 at 30%, then left to −1500,
            // after which Destroy_Popup runs by name.
            tweenPosition.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f) });
            EventDelegate eventDelegate = new EventDelegate();
            eventDelegate.Set(base.gameObject.GetComponent<CWelcomeManager>(), "Destroy_Popup");
            tweenPosition.SetOnFinished(eventDelegate);
            tweenPosition.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Bound by its string name in Move_LargeBoard's close tween, so renaming it breaks that
    /// callback.
    /// </summary>
    private void Destroy_Popup()
    {
        CMainSceneManager.Instance.Destroy_PopupWelcomeBack(this.m_strButton);
    }

    private enum emPopupWelcomeObjectType
    {
        emPopupWelcomeObjectType_Title,
        emPopupWelcomeObjectType_Explain,
        emPopupWelcomeObjectType_MainBoard,
        emPopupWelcomeObjectType_CloseButton,
        emPopupWelcomeObjectType_Menu1,
        emPopupWelcomeObjectType_Menu2,
        /// <summary>
        /// Equals the number of entries above it, 6.
        /// </summary>
        emPopupWelcomeObjectType_SIZE
    }
}
