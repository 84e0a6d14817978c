/*
 * Shows a modal alert board whose text and button layout depend on an alert type, records which
 * button the player pressed, and hands that choice to CMainSceneManager once the board has slid
 * away. Init_Popup stores the type and an optional callback, fills the labels through
 * CLocalizeManager, and slides the board in with Move_LargeBoard(false). Each click handler maps
 * the stored type to a button string in m_strButton and calls Move_LargeBoard(true). The finished
 * close tween then calls Destroy_Popup, which passes the type, that string and whether a callback
 * exists to Destroy_PopupMessage. Init_Popup has to run before any click, since every handler
 * branches on the stored type.
 */
using UnityEngine;

/// <summary>
/// Popup whose moving part is _objMainBoard, the object every tween here animates. The four
/// CBasePopup overrides are empty, so all behaviour runs through Init_Popup, the click handlers and
/// Move_LargeBoard.
/// </summary>
public class KaKaoAlertMessage : CBasePopup
{

    #region Public Values
    /// <summary>
    /// Close, down and up buttons. Init_Popup moves or hides the down and up buttons per type, so
    /// their scene positions are only the starting layout.
    /// </summary>
    public GameObject m_ButtonClose;
    public GameObject m_ButtonDown;
    public GameObject m_ButtonUp;

    /// <summary>
    /// Labels filled by CLocalizeManager.LocalizeLabel in Init_Popup. For DataSync the description
    /// label also receives the user's stage, gold and ruby values.
    /// </summary>
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextDescription;
    public UGUI_CustomText m_UITextButtonDownText;
    public UGUI_CustomText m_UITextButtonUpText;
    #endregion

    #region Private Values
    /// <summary>
    /// Set by Init_Popup and read by the click handlers, Game_Exit and Destroy_Popup. Its value
    /// decides both the layout and which string each button produces.
    /// </summary>
    private Map_Define.emAlertPopupType m_PopupType;
    /// <summary>
    /// Optional listener. It is invoked directly only by Click_UpButton for DataSyncFailed and
    /// ServerConnectFailed. Otherwise only its presence is reported to Destroy_PopupMessage.
    /// </summary>
    private FuncCallBack1 callBack;
    #endregion

    /// <summary>
    /// Name of the last chosen button, passed on when the close tween ends. It keeps its previous
    /// value if a handler has no branch for the current type, e.g. Click_UpButton with
    /// FailConnectFaceBook.
    /// </summary>
    private string m_strButton = string.Empty;


    #region Interface Func
    /// <summary>
    /// The CBasePopup hooks do nothing here; setup happens in Init_Popup instead.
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
    #endregion

    /// <summary>
    /// Drops the references to the inspector-assigned buttons and labels when the object is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_ButtonClose = null;
        m_ButtonDown = null;
        m_ButtonUp = null;
        m_UITextTitle = null;
        m_UITextDescription = null;
        m_UITextButtonDownText = null;
        m_UITextButtonUpText = null;
    }

    /// <summary>
    /// Handles the up button. It picks the button string for the current type, runs the callback
    /// for the two retry types, then starts the closing slide. Types with no branch here, such as
    /// FailConnectFaceBook and DataError, leave m_strButton unchanged; Init_Popup hides the up
    /// button for both of those types.
    /// </summary>
    public void Click_UpButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSync)
        {
            m_strButton = "Up";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed)
        {
            m_strButton = "Retry";

            // The callback gets result 1 at click time. That is before the closing tween runs and
            // before Destroy_Popup reports the same choice as the string Retry.
            if (callBack != null)
            {
                callBack(m_PopupType, 1);
            }
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed)
        {
            m_strButton = "Retry";

            if (callBack != null)
            {
                callBack(m_PopupType, 1);
            }
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible)
        {
            m_strButton = "Online";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData)
        {
            // Every delete and prev-data type maps the up button to No, matching the Cancel label
            // Init_Popup puts on it.
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer)
        {
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice)
        {
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer)
        {
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice)
        {
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer)
        {
            m_strButton = "No";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice)
        {
            m_strButton = "No";
        }

        // The board closes whatever the type. It slides down, and Destroy_Popup runs when that
        // tween finishes.
        Move_LargeBoard(true);
    }

    /// <summary>
    /// Handles the down button. Unlike the up handler it never invokes the callback, so the choice
    /// reaches the rest of the game only through m_strButton in Destroy_Popup.
    /// </summary>
    public void Click_DownButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSync)
        {
            m_strButton = "Down";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed)
        {
            // All three connection types return Offline, and Init_Popup labels their down button
            // with the Offline text.
            m_strButton = "Offline";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed)
        {
            m_strButton = "Offline";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible)
        {
            m_strButton = "Offline";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook)
        {
            // FailConnectFaceBook shows only the down button, labelled Play.
            m_strButton = "Play";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice)
        {
            m_strButton = "Ok";
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataError)
        {
            // DataError is laid out only by the single-argument Init_Popup. Its down button is
            // labelled Confirm and maps to Ok.
            m_strButton = "Ok";
        }

        Move_LargeBoard(true);
    }

    /// <summary>
    /// The string is set before Game_Exit runs. The delete types then close the board and report
    /// Close. For other types the board stays open and an exit popup is created instead.
    /// </summary>
    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        m_strButton = "Close";
        Game_Exit();
    }

    /// <summary>
    /// Delete types treat exit as dismissing the popup with the string Close. Every other type,
    /// including DataSync and the connection failures, asks CMainSceneManager for the app-exit
    /// popup and leaves this board where it is.
    /// </summary>
    public void Game_Exit()
    {
        if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else if (m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice)
        {
            m_strButton = "Close";
            Move_LargeBoard(true);
        }
        else
        {
            // No close tween starts on this path, so Destroy_Popup is not reached from here for
            // these types.
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
        }
    }

    /// <summary>
    /// Called by name from the close tween's EventDelegate set up in Move_LargeBoard. Renaming this
    /// method breaks that link without any compile error.
    /// </summary>
    public void Destroy_Popup()
    {
        // Only whether a callback exists is passed on; the callback itself is not called here.
        bool isCallBack = false;

        if (callBack != null)
        {
            isCallBack = true;
        }

        // The main scene manager receives the type, the chosen button string and the callback
        // flag, and decides the follow-up from them.
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(m_PopupType, m_strButton, isCallBack);
    }

    /// <summary>
    /// Slides _objMainBoard in when isClose is false and out when it is true, using a 0.5 second
    /// TweenPosition. An existing tween on the board is reused. The curve value blends from and to
    /// as from*(1-f)+to*f, so values above 1 overshoot past the target.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            // The popup root is recentred before the board animates in.
            this.transform.localPosition = Vector3.zero;
            TweenPosition tp = null;

            // Reusing the component keeps a single tween on the board across both open and close.
            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tp = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tp = _objMainBoard.GetComponent<TweenPosition>();
            }

            tp.ResetToBeginning();
            tp.from = new Vector3(0, 2000, 0);
            tp.to = new Vector3(0, 0, 0);
            tp.duration = 0.5f;
            // With ignoreTimeScale false the slide follows Time.timeScale, so a time scale of 0
            // freezes it.
            tp.ignoreTimeScale = false;
            // Worked example: at t=0 the curve is 0, so y = 2000. At t=0.7 it is 1.05, so y = 2000
            // + (0 - 2000) * 1.05 = -100, a small dip below centre. At t=1 it is 1, so y settles
            // at 0.
            tp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            tp.Play();
        }
        else
        {
            TweenPosition tp = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tp = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tp = _objMainBoard.GetComponent<TweenPosition>();
            }

            tp.ResetToBeginning();
            // The board visibly moves from centre to below because the curve below runs from 1
            // down to 0.
            tp.from = new Vector3(0, -2000, 0);
            tp.to = new Vector3(0, 0, 0);
            tp.duration = 0.5f;
            tp.ignoreTimeScale = false;
            // Worked example: at t=0 the curve is 1, so y = -2000 + 2000 * 1 = 0 and the board
            // stays put. At t=0.3 it is 1.05, giving y = 100, a short lift. At t=1 it is 0, so y =
            // -2000 and the board has dropped out below.
            tp.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));

            EventDelegate ed = new EventDelegate();
            // Binds by method name on this component, so Destroy_Popup runs once the tween
            // finishes.
            ed.Set(this.gameObject.GetComponent<KaKaoAlertMessage>(), "Destroy_Popup");
            tp.SetOnFinished(ed);

            tp.Play();

            // The close sound plays as the slide starts, not when it ends.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    #region Public Func Define

    /// <summary>
    /// Callback signature: the popup type and an integer result. The code here only ever passes 1.
    /// </summary>
    public delegate void FuncCallBack1(Map_Define.emAlertPopupType mType, int result);

    /// <summary>
    /// Write-only way to set the callback. This is the only way to set one when using the
    /// single-argument Init_Popup, which does not touch it.
    /// </summary>
    public FuncCallBack1 CallBack { set { callBack = value; } }

    /// <summary>
    /// Stores the callback and type, parks the board at y = 2000, sets labels and button layout for
    /// the type, then slides the board in. This overload has no DataError case, so for that type no
    /// labels are set here.
    /// </summary>
    public void Init_Popup(Map_Define.emAlertPopupType mType, FuncCallBack1 callBack)
    {
        this.callBack = callBack;

        m_PopupType = mType;

        // Places the board at the same y the open tween starts from, before that tween is
        // configured.
        _objMainBoard.transform.localPosition = new Vector3(0, 2000, 0);

        // Types not listed fall through the switch with no labels set, but the board still slides
        // in.
        switch (m_PopupType)
        {
            case Map_Define.emAlertPopupType.emAlertPopupType_DataSync:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    // The description is the localized DataSync text plus three lines, e.g.
                    // MAXSTAGE : 12, GOLD : 500, RUBY : 30, read from CFileManger.mcd_userInfo.
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DataSync",
                    CLocalizeManager.GetLocalizeText("ID_PopupAlert_DataSync") + "\nMAXSTAGE : " + CFileManger.mcd_userInfo.strStage_max
                    + "\nGOLD : " + CFileManger.mcd_userInfo.strUser_gold + "\nRUBY : " + CFileManger.mcd_userInfo.strUser_ruby);
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Down");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Up");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_Reconnect");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Retry");

                    // Before the first login has succeeded, the down (Offline) button is hidden
                    // and the up button is moved to x = 0, y = -150, leaving one choice.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_ServerConnectFailed");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Retry");

                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_ServerPossible");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Online");

                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_PrevData:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_PrevData");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook:
                {
                    // Show_Indicator(false, false) is called for this type before its labels are
                    // set.
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_FailConnectFacebook");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Play");

                    // Single-button layout: the up button is hidden and the down button moves to x
                    // = 0, y = -150.
                    m_ButtonDown.transform.localPosition = new Vector3(0, -150, 0);
                    m_ButtonUp.gameObject.SetActive(false);
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            // The six delete types share one layout. The Prev and MultiDevice variants reuse the
            // DeleteServer or DeleteDevice description.
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
        }

        // Runs after the switch for every type, replacing whatever text the title label was given
        // above.
        m_UITextTitle.mText = string.Empty;
        // The open slide starts last, after all content and layout are set.
        Move_LargeBoard(false);
    }

    /// <summary>
    /// Builds the same layouts as the two-argument overload and adds a DataError case. It neither
    /// sets the callback nor moves the board to y = 2000 first, so any callback has to come through
    /// the CallBack property.
    /// </summary>
    public void Init_Popup(Map_Define.emAlertPopupType mType)
    {
        m_PopupType = mType;

        switch (m_PopupType)
        {
            case Map_Define.emAlertPopupType.emAlertPopupType_DataSync:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DataSync",
                    CLocalizeManager.GetLocalizeText("ID_PopupAlert_DataSync") + "\nMAXSTAGE : " + CFileManger.mcd_userInfo.strStage_max
                    + "\nGOLD : " + CFileManger.mcd_userInfo.strUser_gold + "\nRUBY : " + CFileManger.mcd_userInfo.strUser_ruby);
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Down");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Up");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_Reconnect");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Retry");

                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_ServerConnectFailed");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Retry");

                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_ServerPossible");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Offline");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Online");

                    if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk() == false)
                    {
                        m_ButtonUp.transform.localPosition = new Vector3(0, -150, 0);
                        m_ButtonDown.gameObject.SetActive(false);
                    }

                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_PrevData:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_PrevData");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook:
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_FailConnectFacebook");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Play");

                    m_ButtonDown.transform.localPosition = new Vector3(0, -150, 0);
                    m_ButtonUp.gameObject.SetActive(false);
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteServer");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice:
                {
                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DeleteDevice");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonUpText, "ID_PopupAlert_Cancel");
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
            case Map_Define.emAlertPopupType.emAlertPopupType_DataError:
                {
                    // DataError uses the DataSyncFailed description with a single Confirm button,
                    // laid out like FailConnectFaceBook.
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                    CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAlert_Notice");
                    CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupAlert_DataSyncFailed");
                    CLocalizeManager.LocalizeLabel(m_UITextButtonDownText, "ID_PopupAlert_Confirm");

                    m_ButtonDown.transform.localPosition = new Vector3(0, -150, 0);
                    m_ButtonUp.gameObject.SetActive(false);
                    m_ButtonClose.gameObject.SetActive(true);
                    break;
                }
        }

        // As in the other overload, this clears the title after the switch regardless of type.
        m_UITextTitle.mText = string.Empty;
        Move_LargeBoard(false);
    }

    #endregion

}
