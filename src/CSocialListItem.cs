/*
 * Binds one row of a friend list to a user-info object and keeps the row's button, frames, name,
 * check mark and picture in step with that object. SetData and Reset_UserInfo rebind the row, and
 * m_EmListItemType and the friend's state choose the styling. While a wait is showing, Update
 * counts down through CheckFeedTime and GetEventTime. GetEventTime moves an expired wait to its
 * possible state and restyles the button through Change_Button. A wait is paused by storing the
 * current time in nFriend_PauseTime when the row lets go of its data, and SetData subtracts the
 * elapsed gap when that data is bound again. Profile pictures come from a disk cache keyed by
 * channel and URL hash, or the DownLoadUserImage coroutine downloads and caches them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class CSocialListItem : EnhancedUI.ListItemBase {
    public UGUI_CustomText m_UITextButton;
    public UnityEngine.UI.Text m_TextName;
    public UGUI_CustomText m_UITextLevel;
    public PackerSpriteChanger m_PSCButton;
    public PackerSpriteChanger m_PSCFrame1;
    public PackerSpriteChanger m_PSCFrame2;
    public GameObject m_ObjBlock;
    public GameObject m_ObjButtonSend;
    public GameObject m_ObjButtonAll;
    /// <summary>
    /// Chooses which branch the binders, Update and Click_SendButton take. Only FRIENDINFO rows run
    /// the countdown. The initializer gives FRIENDREQUESTHEART unless the prefab sets another
    /// value.
    /// </summary>
    public emListItemType m_EmListItemType = emListItemType.FRIENDREQUESTHEART;
    public RectTransform pic;
    private GameObject m_ObjParent;
    private emCommonPopupType _EmPopupType;
    /// <summary>
    /// False while a binder runs and true once it finishes. Update ticks timers only when it is
    /// true, so an exception partway through a rebind leaves the countdown stopped.
    /// </summary>
    private bool _bInit = false;
    private int _nFriendIndex;
    private string _strTab = "List";
    /// <summary>
    /// Passed by name to StartCoroutine and StopCoroutine. It must match the DownLoadUserImage
    /// method name, or pictures never load and a running download is never stopped.
    /// </summary>
    private string _strCorDownLoadPhoto = "DownLoadUserImage";

    /// <summary>
    /// Set only by SetData and Reset_UserInfo. The timers, the check toggles and the picture loader
    /// change this object in place, so anything else that holds the same object sees those changes.
    /// </summary>
    public CFileManger.mcd_FacebookUserInfo data {
        get;
        private set;
    }

    // Awake -> OnEnable 순서.
    private void Awake() {
        // 각 프리팹에서 통제가 나았는데 오히려 그게 더 번거로워서 코드에서 ON/OFF.
        if (m_ObjButtonAll != null) {
            m_ObjButtonAll.SetActive(true);
        }
        if (m_ObjButtonSend != null) {
            m_ObjButtonSend.SetActive(false);
        }
    }

    // 친구 리스트에서 체크박스 눌렀을때.
    public void Click_CheckButton() {
        // Toggles the flag on the data object and mirrors it on m_ObjCheck, so the mark comes back
        // when this data is bound again. Data must already be bound.
        if (data.m_bCheck) {
            data.m_bCheck = false;
            m_ObjCheck.SetActive(false);
        }
        else {
            data.m_bCheck = true;
            m_ObjCheck.SetActive(true);
        }
    }
    /// <summary>
    /// Check mark that mirrors data.m_bCheck. Both binders, Click_CheckButton and ChangeCheck keep
    /// the two in step.
    /// </summary>
    public GameObject m_ObjCheck;
    void Start() {
    }

    // 친구 정보 화면이 사라지기 직전에 친구의 생체 시간을 멈추고 멈춘 시간을 현재 시간으로 기록한다.
    void OnDestroy() {
        // Only FRIENDINFO rows in a wait state store a pause point, because the other states have
        // no timer. SetData subtracts the seconds since this point when the data is bound again.
        if (m_EmListItemType == emListItemType.FRIENDINFO && data != null) {
            if (data.iFriend_State == (int)emFriendState.HEARTWAIT) {
                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
            }
            else if (data.iFriend_State == (int)emFriendState.WAKEUPWAIT) {
                data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
            }
        }
    }

    void Update() {
        // Ticks only the two wait states. Once GetEventTime moves a wait to its possible state,
        // this test fails and the per-frame work stops.
        if (_bInit && m_EmListItemType == emListItemType.FRIENDINFO && data != null) {
            if (data.iFriend_State == (int)emFriendState.HEARTWAIT || data.iFriend_State == (int)emFriendState.WAKEUPWAIT) {
                CheckFeedTime();
            }
        }
    }
    public void Change_InviteButton() {
        // The flag is set before the checks, so the button is gray in both branches. The flag also
        // makes Click_SendButton ignore later FRIENDINVITE clicks.
        data.iPossible_RequestInvite = 1;
        if (data.strMessage_Blocked.Equals("1")) {
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
        }
        else {
            if (data.iPossible_RequestInvite == 1) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
            }
        }
        CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupInviteFriend_Add");
    }

    public void Change_RequestButton() {
        if (data != null) {
            // Marks the key as requested, so the button is gray whether or not messages are
            // blocked. Unlike Change_InviteButton, this method skips styling when data is null.
            data.iPossible_RequestKey = 1;
            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestKey == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
        }

        if (m_UITextButton != null) {
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_RequestKey");
        }
    }

    // 리스트에 친구가 들어 있을때 정보만 재갱신할 경우에는 이 함수로 들어 온다.
    public void Reset_UserInfo(System.Object objectData) {
        // Cleared first so Update does not tick during the rebind. The running download is stopped
        // so it cannot put the previous friend's picture into pic.
        _bInit = false;
        StopCoroutine(_strCorDownLoadPhoto);
        base.SetData(objectData);

        // Channel ID of the outgoing data, or -1 when there was none, which forces a download.
        // Unlike SetData, this path gives the outgoing data no pause point and the incoming data
        // no pause correction.
        string strChannel_ID = "-1";
        if (data != null) {
            strChannel_ID = data.strChannel_ID;
        }
        // objectData must be of the type of data. Any other object makes data null, and the next
        // line throws.
        data = objectData as CFileManger.mcd_FacebookUserInfo;
        if (data.m_bCheck) {
            m_ObjCheck.SetActive(true);
        }
        else {
            m_ObjCheck.SetActive(false);
        }

        if (m_EmListItemType == emListItemType.FRIENDINFO) {
            // The picture reloads only when the channel changed, for example from -1 or from
            // another friend. The same friend keeps the picture already shown.
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }

            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            // For a max stage of 42 this builds the localized title followed by " : 42" and passes
            // it as the level label's text.
            string LevelMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_Welcome_LevelTitle1") + " : " + data.iStage_MaxNum, new object[0]);
            if (m_UITextLevel != null) {
                CLocalizeManager.LocalizeLabel(m_UITextLevel, "ID_Welcome_LevelTitle1", LevelMessage);
            }

            // Leagues above zero use frame_<league>, for example frame_3. Zero or below falls back
            // to frame_100. Both frame layers always get the same sprite.
            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }

            // The block overlay is hidden first and shown again only for MESSAGEBLOCK.
            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            // Each state picks a popup type, a button color and a label. Waits are gray with the
            // remaining time, HEARTPOSSIBLE is pink, WAKEUPPOSSIBLE is yellow, and MESSAGEBLOCK is
            // gray with the overlay. Any other state value leaves the button as it was.
            switch ((emFriendState)data.iFriend_State) {
                case emFriendState.MESSAGEBLOCK:
                    _EmPopupType = emCommonPopupType.emBlock;
                    if (m_ObjBlock != null) {
                        m_ObjBlock.SetActive(true);
                    }
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                    break;
                case emFriendState.HEARTWAIT:
                    _EmPopupType = emCommonPopupType.emBlock;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton , "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    break;
                case emFriendState.HEARTPOSSIBLE:
                    _EmPopupType = emCommonPopupType.emSendHeart;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                    break;
                case emFriendState.WAKEUPWAIT:
                    _EmPopupType = emCommonPopupType.emBlock;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    break;
                case emFriendState.WAKEUPPOSSIBLE:
                    _EmPopupType = emCommonPopupType.emWakeup;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                    break;
            }
        }
        else if (m_EmListItemType == emListItemType.FRIENDREQUESTKEY) {
            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            _EmPopupType = emCommonPopupType.emInviteFriend;
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }

            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestKey == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_RequestKey");
        }
        else if (m_EmListItemType == emListItemType.FRIENDREQUESTHEART) {
            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            _EmPopupType = emCommonPopupType.emInviteFriend;
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }

            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestHeart == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_RequestKey");
        }
        // Only now may Update start ticking this row's timer.
        _bInit = true;
    }

    /// <summary>
    /// Sets the flag to the given value instead of toggling it and mirrors it on the check mark.
    /// Data must already be bound.
    /// </summary>
    public override void ChangeCheck(bool isCheck) {
        if (isCheck) {
            data.m_bCheck = true;
            m_ObjCheck.SetActive(true);
        }
        else {
            data.m_bCheck = false;
            m_ObjCheck.SetActive(false);
        }
    }


    // 화면상 리스트에 없는 친구의 데이터가 넘어 올 경우 이 함수로 넘어온다.
    // 이 함수로 넘어오는 경우에는 무조건 생명 주기 재갱신이 일어난다.
    public override void SetData(System.Object objectData) {
        // Same preparation as Reset_UserInfo: stop ticking and stop any running download before
        // the data changes.
        _bInit = false;
        StopCoroutine(_strCorDownLoadPhoto);
        base.SetData(objectData);

        string strChannel_ID = "-1";
        // The outgoing data gets the current time as its pause point, so its wait can be caught up
        // when it is bound again later.
        if (data != null) {
            strChannel_ID = data.strChannel_ID;
            data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
        }
        // objectData must be of the type of data, or data becomes null and the next line throws.
        data = objectData as CFileManger.mcd_FacebookUserInfo;
        if (data.m_bCheck) {
            m_ObjCheck.SetActive(true);
        }
        else {
            m_ObjCheck.SetActive(false);
        }

        // Pause point of the incoming data. -1 means no pause is recorded, for example after
        // GetEventTime ended its wait, so no correction is applied.
        int nPauseTime = data.nFriend_PauseTime;

        if (m_EmListItemType == emListItemType.FRIENDINFO) { // 친구 정보
            if (strChannel_ID.Equals("-1")) {
                this.pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    this.pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            // Only the two wait states carry a timer that needs catching up.
            if (nPauseTime != -1) {
                if (data.iFriend_State == (int)emFriendState.HEARTWAIT) { // 생명 대기 상태 시간이 멈춘적이 있으면 보정한다.
                    int nNowTime = Singleton<MyInfo>.Instance.NgetNowTime();
                    // Worked example: paused at 1000, now 1030, and 120 seconds left leaves 90. A
                    // long gap can push the time to zero or below, which is handled before the
                    // switch.
                    int nGapSeconds = nNowTime - nPauseTime;
                    data.fFriend_StateTime = data.fFriend_StateTime - (float)nGapSeconds;
                }
                else if (data.iFriend_State == (int)emFriendState.WAKEUPWAIT) { // 생명 깨우기 상태 시간이 멈춘적이 있으면 보정한다.
                    int nNowTime = Singleton<MyInfo>.Instance.NgetNowTime();
                    int nGapSeconds = nNowTime - nPauseTime;
                    data.fFriend_StateTime = data.fFriend_StateTime - (float)nGapSeconds;
                }
            }
            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            string LevelMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_Welcome_LevelTitle1") + " : " + data.iStage_MaxNum, new object[0]);
            if (m_UITextLevel != null) {
                CLocalizeManager.LocalizeLabel(m_UITextLevel, "ID_Welcome_LevelTitle1", LevelMessage);
            }

            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }


            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            // A wait that ran out while off screen moves to its possible state first, so the switch
            // styles that state instead of a 00:00:00 wait.
            GetEventTime(data.fFriend_StateTime);
            switch ((emFriendState)data.iFriend_State) {
                case emFriendState.MESSAGEBLOCK:
                    _EmPopupType = emCommonPopupType.emBlock;
                    if (m_ObjBlock != null) {
                        m_ObjBlock.SetActive(true);
                    }
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                    break;
                case emFriendState.HEARTWAIT:
                    _EmPopupType = emCommonPopupType.emBlock;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    break;
                case emFriendState.HEARTPOSSIBLE:
                    _EmPopupType = emCommonPopupType.emSendHeart;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                    break;
                case emFriendState.WAKEUPWAIT:
                    _EmPopupType = emCommonPopupType.emBlock;
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    break;
                case emFriendState.WAKEUPPOSSIBLE:
                    _EmPopupType = emCommonPopupType.emWakeup;

                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                    CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                    break;
            }
        }
        else if (m_EmListItemType == emListItemType.FRIENDINVITE) {
            _EmPopupType = emCommonPopupType.emInviteFriend;
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            m_PSCFrame1.SetSprite("frame_none");
            m_PSCFrame2.SetSprite("frame_none");

            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestInvite == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupInviteFriend_Add");


        }
        else if (m_EmListItemType == emListItemType.FRIENDREQUESTKEY) {
            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            _EmPopupType = emCommonPopupType.emInviteFriend;
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }

            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestKey == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_RequestKey");
        }
        else if (m_EmListItemType == emListItemType.FRIENDREQUESTHEART) {
            if (m_ObjBlock != null) {
                m_ObjBlock.SetActive(false);
            }
            _EmPopupType = emCommonPopupType.emInviteFriend;
            if (strChannel_ID.Equals("-1")) {
                pic.gameObject.SetActive(false);
                StartCoroutine(_strCorDownLoadPhoto);
            }
            else {
                if (!strChannel_ID.Equals(data.strChannel_ID)) {
                    pic.gameObject.SetActive(false);
                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }
            if (data.nUser_League > 0) {
                m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
                m_PSCFrame2.SetSprite("frame_" + data.nUser_League);
            }
            else {
                m_PSCFrame1.SetSprite("frame_" + 100);
                m_PSCFrame2.SetSprite("frame_" + 100);
            }
            CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, this.m_TextName);

            if (data.strMessage_Blocked.Equals("1")) {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else {
                if (data.iPossible_RequestHeart == 1) {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                }
                else {
                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                }
            }
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_RequestKey");
        }
        // Only now may Update start ticking this row's timer.
        _bInit = true;
    }


    private void CheckFeedTime() {
        // Counts down by the frame's deltaTime. GetEventTime may end an expired wait and restyle
        // the button, so the state is tested again before writing the time. That keeps the new
        // label from being replaced with 00:00:00.
        data.fFriend_StateTime = data.fFriend_StateTime - Time.deltaTime;
        string strTime = GetEventTime(data.fFriend_StateTime);
        if (data.iFriend_State == (int)emFriendState.HEARTWAIT || data.iFriend_State == (int)emFriendState.WAKEUPWAIT) {
            CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", strTime);
        }
    }

    /// <summary>
    /// Formats the seconds left, and ends an expired wait as a side effect. At zero or below it
    /// moves HEARTWAIT or WAKEUPWAIT to the matching possible state, sets the pause point to -1 and
    /// restyles the button. Data must be bound.
    /// </summary>
    public string GetEventTime(float nEndTime) {
        string strTemp = string.Empty;
        float nResultTime = nEndTime;
        if (nResultTime <= 0f) {
            strTemp = "00:00:00";
            if (data.iFriend_State == (int)emFriendState.HEARTWAIT) {
                data.iFriend_State = (int)emFriendState.HEARTPOSSIBLE;
                // -1 keeps SetData from applying a pause correction to a wait that is already
                // over.
                data.nFriend_PauseTime = -1;
                Change_Button(emFriendState.HEARTPOSSIBLE);
            }
            else if (data.iFriend_State == (int)emFriendState.WAKEUPWAIT) {
                data.iFriend_State = (int)emFriendState.WAKEUPPOSSIBLE;
                data.nFriend_PauseTime = -1;
                Change_Button(emFriendState.WAKEUPPOSSIBLE);

            }
            return strTemp;
        }
        // Worked examples: 3725 seconds gives 1 hour and 2 minutes, shown as 01:02 with the
        // seconds hidden. 125 gives 02:05, and 45 gives 45. The int casts drop fractions.
        int nHour = (int)(nResultTime / 3600);
        float nHourLeft = (nResultTime - (nHour * 3600));
        int nMin = (int)(nHourLeft / 60);
        int nSec = (int)(nResultTime % 60);

        // One hour or more shows hours:minutes, under an hour shows minutes:seconds, and under a
        // minute shows seconds alone. {0:0#} pads a single digit, so 7 shows as 07.
        if (nHour > 0) {
            strTemp = string.Format("{0:0#}", nHour) + ":" + string.Format("{0:0#}", nMin);
        }
        else {
            if (nMin > 0) {
                strTemp = string.Format("{0:0#}", nMin) + ":" + string.Format("{0:0#}", nSec);
            }
            else {
                strTemp = string.Format("{0:0#}", nSec);
            }
        }
        return strTemp;
    }
    /// <summary>
    /// Restyles the button for a given state. It changes neither data nor _EmPopupType.
    /// GetEventTime calls it with the two possible states when a wait runs out.
    /// </summary>
    private void Change_Button(emFriendState mState) {
        if (m_ObjBlock != null) {
            m_ObjBlock.SetActive(false);
        }
        switch (mState) {
            case emFriendState.MESSAGEBLOCK:
                if (m_ObjBlock != null) {
                    m_ObjBlock.SetActive(true);
                }
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                break;
            case emFriendState.HEARTWAIT:
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                break;
            case emFriendState.HEARTPOSSIBLE:
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupSendLives_SendLives");
                break;
            case emFriendState.WAKEUPWAIT:
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                break;
            case emFriendState.WAKEUPPOSSIBLE:
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                break;
        }
    }
    /// <summary>
    /// Sends only when the item type and state allow it. The message coroutine runs on this
    /// component, so destroying or deactivating the row's GameObject stops it.
    /// </summary>
    public void Click_SendButton() {
        if (data == null) {
            return;
        }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // FRIENDINFO rows send only in the two possible states. Clicks during waits or
        // MESSAGEBLOCK do nothing.
        if (m_EmListItemType == emListItemType.FRIENDINFO) {
            if (data.iFriend_State == (int)emFriendState.HEARTPOSSIBLE) {
                // Shows the busy indicator before the message coroutine starts.
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(this.data, "하트를 보냅니다",
                    Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));
            }
            else if (data.iFriend_State == (int)emFriendState.WAKEUPPOSSIBLE) {
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(this.data, "친구를 깨웁니다.",
                    Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));
            }
        }
        else if (m_EmListItemType == emListItemType.FRIENDINVITE) {
            // An invite needs messages not blocked ("0") and no earlier invite (flag 0).
            // FRIENDREQUESTKEY tests its key flag the same way. Other item types do nothing here.
            if (data.strMessage_Blocked.Equals("0") && data.iPossible_RequestInvite == 0) {
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(
                    this.data, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_InviteFriend, false, false));
            }
        }
        else if (m_EmListItemType == emListItemType.FRIENDREQUESTKEY) {
            if (data.strMessage_Blocked.Equals("0") && data.iPossible_RequestKey == 0) {
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(this.data, "친구를 초대합니다.",
                    Map_Define.emPopupFriendType.emPopupFriendType_AskFriend, false, false));
            }
        }
    }



    /// <summary>
    /// Loads the profile picture into pic and data.TextureFriend, from the disk cache when the file
    /// exists and from the URL otherwise. Every failure path hides pic.
    /// </summary>
    IEnumerator DownLoadUserImage() {
        // -1 or an empty URL means there is no picture to show.
        if (data.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(data.strProfile_URL)) {
            pic.gameObject.SetActive(false);
            yield break;
        }
        string strDir = CPathManger.getBasePath() + "/";

        string TempsavePath = data.strProfile_URL;
        // The cache file is named <channel>_<MD5 of URL>.jpg, so a changed URL for the same
        // channel misses the cache and starts a new download.
        string savePath = CPathManger.getBasePath() + "/" +  data.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath) + ".jpg";

        if (!File.Exists(savePath)) {
            string urlPath = data.strProfile_URL;
            WWW www = new WWW(urlPath);
            float fCurrectTime = 0f;
            // Polls once per frame and gives up after more than 8 seconds of summed frame time,
            // hiding the picture.
            while (false == www.isDone) {
                fCurrectTime = fCurrectTime + Time.deltaTime;
                if (fCurrectTime > 8f) {
                    pic.gameObject.SetActive(false);
                    yield break;
                }
                yield return 0;
            }
            if (www.isDone) {
                if (www.error == null) {
                    Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(img);

                    // Only images that pass MyUtil.isErrorImage are cached and shown.
                    if (!MyUtil.isErrorImage(img)) {
                        try {
                            FileStream fs = new FileStream(savePath, FileMode.Create);
                            fs.Seek(0, SeekOrigin.Begin);
                            // Writes the downloaded bytes as received. Files in the folder whose
                            // names start with this channel ID, other than this one, are then
                            // deleted.
                            fs.Write(www.bytes, 0, www.bytes.Length);
                            fs.Close();
                            DirectoryInfo di = new DirectoryInfo(strDir);
                            FileInfo[] fileInfoList = di.GetFiles();
                            foreach (FileInfo temp in fileInfoList) {
                                if (temp.Name.StartsWith(data.strChannel_ID) && !(strDir + temp.Name).Equals(savePath)) {
                                    File.Delete(strDir + temp.Name);
                                }
                            }
                            pic.gameObject.SetActive(true);
                            data.TextureFriend = img;
                            pic.GetComponent<UnityEngine.UI.RawImage>().texture = data.TextureFriend;
                        }
                        catch (Exception e) {
                            Debug.LogError("Exception : " + e);
                            pic.gameObject.SetActive(false);
                        }
                    }
                    else {
                        pic.gameObject.SetActive(false);
                    }
                    img = null;
                } else {
                    pic.gameObject.SetActive(false);
                }
            }
            else {
                pic.gameObject.SetActive(false);
            }
        }
        else {
            WWW www = new WWW("file://" + savePath);
            yield return www;

            if (www.isDone) {
                if (www.error == null) {
                    pic.gameObject.SetActive(true);
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    tex.LoadImage(www.bytes);
                    data.TextureFriend = tex;
                    pic.gameObject.SetActive(true);
                    pic.GetComponent<UnityEngine.UI.RawImage>().texture = data.TextureFriend;
                } else {
                    pic.gameObject.SetActive(false);
                }
            }
            else {
                pic.gameObject.SetActive(false);
            }
        }
    }
}
