using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

/// <summary>
/// Reached as SingletonNotCreate&lt;CLoginGlobal&gt;.Instance, which ShowOfflinePop also uses.
/// Nearly all login state lives in CLoginWrapper, StatusManager and CFileManger; the fields below
/// hold only what the callbacks of this class pass to each other.
/// </summary>
public class CLoginGlobal : SingletonNotCreate<CLoginGlobal>
{
    /// <summary>
    /// Set back to "2" when the Facebook disconnect in OnDisconnectToFACEBOOK succeeds.
    /// </summary>
    private string m_strSignOutNum = "2";

    /// <summary>
    /// Stays -1 until a share starts. Each Cor_OpenGraph* coroutine sets it to a
    /// CLogFileManager.emSnapshotOpengraphSendType value, and OnPostPhoto and the friend-feed
    /// callbacks copy it into the log record as iShareType.
    /// </summary>
    private int m_nOpenGraphType = -1;

    /// <summary>
    /// Player ID of the LoadChannelConnection option, taken when the Facebook connect returns
    /// NEED_UPDATE_CHANNEL_CONNECTION. It is passed to GetGlobalUserInfoToGameServer, and the
    /// TYPE1002 retry passes it again.
    /// </summary>
    private string m_strId = string.Empty;
    /// <summary>
    /// Channel ID from the same option. OnConnectToFacebook compares it with the ID stored under
    /// keyBeforLoginChFB to decide between a server lookup and loading the linked account directly.
    /// If no Load option is found, it keeps its earlier value, which starts out empty.
    /// </summary>
    private string m_strFBId = string.Empty;

    /// <summary>
    /// Chosen by SendMessageForFacebook. OnPostStatusUpdate branches on it to pick the server call,
    /// the log record or the retry rule after a post.
    /// </summary>
    public Map_Define.emPopupFriendType m_FriendType = Map_Define.emPopupFriendType.emPopupFriendType_AskFriend;
    /// <summary>
    /// Cleared at the start of each SendMessageForFacebook call, then filled with the played-friend
    /// profiles whose FacebookID matches a target. OnPostStatusUpdate hands it to
    /// SendMessageToServer.
    /// </summary>
    public List<NMFacebookProfile> m_ListSendNMFacebookProfile = new List<NMFacebookProfile>();

    /// <summary>
    /// Invite targets gathered by the list overload of SendMessageForFacebook; it is cleared at the
    /// start of every call.
    /// </summary>
    public List<CFileManger.mcd_FacebookUserInfo> m_ListUnPlayFacebook = new List<CFileManger.mcd_FacebookUserInfo>();

    /// <summary>
    /// Set_Template stores the level, score and episode numbers as strings. Boast messages format
    /// them in, and each defaults to "1" until Set_Template is called.
    /// </summary>
    public string m_StrLevelNumber= "1";
    public string m_StrLevelScore = "1";
    public string m_StrEpisodeNumber = "1";

    /// <summary>
    /// Created in Start and rebuilt by OnRequestFriends. It maps a target's Facebook channel ID to
    /// its SDK profile when a message or boast is sent.
    /// </summary>
    public List<NMFacebookProfile> m_PlayedFacebookProfileList;
    /// <summary>
    /// Created empty in Start. This class only reads it, to look up the invite target in the
    /// single-friend SendMessageForFacebook.
    /// </summary>
    public List<NMFacebookProfile> m_UnplayedFacebookProfileList;

    /// <summary>
    /// Options the SDK last offered for linking a channel. Select_Option and the
    /// SelectChannelConnectOption retry index into it, so it must be set and non-empty before they
    /// run.
    /// </summary>
    private List<NMChannelConnectOption> m_ChannelConnectOptionList;
    /// <summary>
    /// Type of the option last chosen. OnSelectChannelConnectOption treats LoadChannelConnection
    /// specially. The NONE pick in OnSignIn leaves this value unchanged.
    /// </summary>
    private NMChannelConnectOptionType m_ChannelConnectOptionType;

    /// <summary>
    /// Reset to 0 when OnJSPostFriendFeedUpdate receives data.
    /// </summary>
    public int m_nFailCount = 0;

    private double _dCheckLoginTime = 0f;

    /// <summary>
    /// Counts friend-feed post failures. Both feed callbacks retry while it is below 5. Nothing in
    /// this class lowers it, so the count carries across posts.
    /// </summary>
    public int m_nFeedRetryCount = 0;

    /// <summary>
    /// Name and friend info of the last friend-feed request, kept so a failed post can be resent
    /// with the same arguments.
    /// </summary>
    private string _strFriendFeedName = string.Empty;
    private CFileManger.mcd_FacebookUserInfo _cFriendFeedInfo = null;

    /// <summary>
    /// Both set true by OnJSPostFriendFeedUpdate, whether or not data arrived, and reset by
    /// Send_OpenGraphFriendFeed.
    /// </summary>
    private bool m_bReciveFriendFeed = false;
    private bool m_bSuccessFriendFeed = false;

    /// <summary>
    /// Arguments of the last single-friend SendMessageForFacebook call, stored so
    /// OnPostStatusUpdate can repeat a failed boast post.
    /// </summary>
    private string _TempstrMSG = string.Empty;
    private Map_Define.emPopupFriendType _TempFriendType = Map_Define.emPopupFriendType.emPopupFriendType_BoastScore;

    /// <summary>
    /// True when the Load option's channel ID differs from the stored previous Facebook ID.
    /// OnSelectChannelConnectOption then sets m_bPrevSendResultData, so CorSycData uploads the
    /// local user file before syncing.
    /// </summary>
    private bool m_bPrevChannelID = false;

    /// <summary>
    /// Completion callback for the friend feed. It is invoked at most once: each caller sets it to
    /// null right after invoking it.
    /// </summary>
    private Action<bool> _onCompletePost = null;

    private int m_nChannelConnectOptionIndex = -1;

    /// <summary>
    /// Set only by CorFbFirstLoginCheck when the server returns result 0. LoginInGameCoutinue reads
    /// it to choose between continuing the game and signing out.
    /// </summary>
    private bool _bFirstFBLogin = false;

    private int nLoginReCount = 0;

    private bool m_bfbloginstart = false;

    /// <summary>
    /// Released by the Facebook callbacks and by CorFbFirstLoginCheck. CorLoginInGame and
    /// LoginInGameCoutinue poll it each frame before going on to loginOkInGame.
    /// </summary>
    private bool  isInGameLoginOk = false;
    /// <summary>
    /// Set when the player cancels a button-started in-game login. The in-game sequences then stop
    /// without running loginOkInGame.
    /// </summary>
    private bool isUserCancel = false;

    /// <summary>
    /// True only while the last message was the wake-up variant of SendLives, chosen by comparing
    /// strMSG with a fixed literal.
    /// </summary>
    public bool m_bSendWakeup = false;

    // 페이스북 보낸 메시지 작업중 이면...
    private bool isComplatedSendMessageForFacebook = false;

    /// <summary>
    /// Profile of the single friend a boast or message targets. OnPostStatusUpdate passes it to
    /// SendRewardRequestToServer. It is not reset per call, so a call that finds no match keeps the
    /// previous profile.
    /// </summary>
    public NMFacebookProfile m_SendNMFacebookProfile;

    CFileManger.mcd_FacebookUserInfo _TempUserInfo;
    private bool _bTempUseImage;

    /// <summary>
    /// Retry count for failed boast posts in OnPostStatusUpdate. A success or the final failure
    /// resets it to 0.
    /// </summary>
    private int _nRetryCount = 0;

    /// <summary>
    /// Unity calls Awake before Start. The Facebook flag starts cleared, so nothing counts as a
    /// Facebook login until a connect succeeds.
    /// </summary>
    void Awake()
    {
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        // Keeps this object across SceneManager.SwitchScene. CorSycData switches from the title to
        // the map scene and then keeps yielding; coroutines of a destroyed object would stop
        // there.
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        // The friend lists must exist before any Facebook callback clears or fills them.
        m_PlayedFacebookProfileList = new List<NMFacebookProfile>();
        m_UnplayedFacebookProfileList = new List<NMFacebookProfile>();
        // Replaces the list created by the field initializer, so inviters gathered before Start
        // are dropped.
        m_InvitersFacebookProfileList = new List<NMFacebookProfile>();
        // The session must exist before UpdateLoginInfo reads NMSession.GetInstance(), and before
        // any later SignIn or ConnectToChannel.
        NMSession.CreateSession();
        UpdateLoginInfo();
    }

    /// <summary>
    /// Copies the SDK's identity values into StatusManager. Each value becomes an empty string when
    /// no session exists. Every SDK callback calls this first, so GameToken, PlayerID and
    /// FacebookID are current before the callback persists them.
    /// </summary>
    private void UpdateLoginInfo()
    {
        // Read without the session check the other fields use, because it comes from
        // NMConfiguration rather than the session.
        StatusManager.Instance.SDKVersion = NMConfiguration.GetSDKVersion();
        StatusManager.Instance.PlayerID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetPlayerID() : string.Empty;
        StatusManager.Instance.GameToken = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetGameToken() : string.Empty;
        StatusManager.Instance.FacebookID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetChannelID(NMChannel.Facebook) : string.Empty;
        StatusManager.Instance.GooglePlusID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetChannelID(NMChannel.GooglePlus) : string.Empty;
        StatusManager.Instance.EMAID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetChannelID(NMChannel.EveryFenreto) : string.Empty;
        StatusManager.Instance.AppleGameCenterID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetChannelID(NMChannel.AppleGameCenter) : string.Empty;
        StatusManager.Instance.KakaoID = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetChannelID(NMChannel.Kakao) : string.Empty;
        StatusManager.Instance.CountryCode = (NMSession.GetInstance() != null) ? NMSession.GetInstance().GetCountryCode() : string.Empty;
    }

    // Game 시작.
    public void Play_Guest()
    {
        // Hides the title buttons and goes straight to the server sync as a guest, skipping the
        // Facebook connect.
        SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        StartCoroutine(CorSycData()); 
    }

    // Game 시작 with Facebook
    public void Play_Facebook()
    {
        // Marks the session as Facebook before connecting. OnConnectToFacebook then starts loginOk
        // on the title scene.
        SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
        Login_Facebook();
    }

    // 넷마블 로그인.
    public void StartLogin()
    {
        // 처음 게임 로그인일대는 Facebook 로그인도 별도로 해주어야 한다.
        // 넷마블 기능 사용이 필요 없는 게임은 Facebook 로그인이 필요하므로....
        // 넷마블 로그인 -> 페이스북 로그인 -> 넷마블 로그인 - >페이스북 로그인 -> 원하는 Scene 이동.

        StartCoroutine(CorStartLogin());
    }

    // Facebook 로그인 코루틴.
    IEnumerator corLogin_Facebook()
    {
        // Raised before any branch runs. The branches decide from the FacebookID saved by the last
        // sign-in, without asking the SDK, and each branch either lowers the flag or hands over to
        // Login_Facebook.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        // Facebook ID가 없다면...
        if (string.IsNullOrEmpty(StatusManager.Instance.FacebookID))
        {
            // On the title with no Facebook ID, the login buttons are shown and IsBreak stays
            // raised, so CorStartLogin's next CheckBreak is left until Play_Guest or Play_Facebook
            // continues the flow.
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
            {
                if (SingletonNotCreate<CTitleManager>.Instance != null)
                {
                    SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
                    SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
                }
            }
            else
            {
                // In game, a button-started login without an ID opens the Facebook connect.
                // OnConnectToFacebook later lowers IsBreak and releases isInGameLoginOk.
                if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                {
                    Login_Facebook();
                }
                else
                {
                    // An automatic in-game login with no ID finishes as a guest: isInGameLoginOk
                    // releases the wait loop in CorLoginInGame.
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                    isInGameLoginOk = true;
                }
            }
        }
        else
        {
            // An ID is already linked, so on the title the Facebook data fetch in loginOk starts
            // at once.
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
            {
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
                StartCoroutine(loginOk());
            }
            else
            {
                // In game, an existing ID counts as a Facebook login only when the player pressed
                // the button; an automatic re-login stays a guest even with a linked ID.
                if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
                    isInGameLoginOk = true;
                }
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                    isInGameLoginOk = true;
                }
            }
        }

        // Yields one frame; the result is conveyed through the flags set above, not through this
        // coroutine.
        yield return 0;
    }

    // 넷마블 로그인 코루틴.
    public IEnumerator corSignIn_DraveLio()
    {
        // Raised here and lowered only by a successful OnSignIn, so a failed sign-in keeps the
        // next CheckBreak from passing until the retry popup runs this again.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        // Push 동의 정보 가져오기.
        NMPush.GetUsePushNotification(OnGetUsePushNotification);
        // The push-setting query and the sign-in run side by side. Their callbacks can arrive in
        // either order, because they touch different state.
        NMSession.GetInstance().SignIn(OnSignIn);

        yield return 0;
    }

    /// <summary>
    /// Mirrors the SDK's push consent into the game's settings as 1 or 0. A failed query only logs
    /// and leaves the setting as it was.
    /// </summary>
    private void OnGetUsePushNotification(NMResult result, bool use)
    {
        if (result.IsSuccess())
        {
            Debug.Log("GetUsePushNotification OK.");
            Debug.Log("Push Use : " + (use ? "true" : "false"));

           if(use)
               SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_GamePush);
           else
               SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_GamePush);

        }
        else
        {
            Debug.Log("GetUsePushNotification Failed.");
        }
    }

    private void OnSignIn(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        // Runs on every sign-in result, success or not, before UpdateLoginInfo refreshes the
        // identity that the branches below read.
        SingletonNotCreate<CLoginWrapper>.Instance.GetRegistrationID();
        UpdateLoginInfo();
        StatusManager.Instance.LastResult = result;

        if (result.IsSuccess())
        {
            // The game token and player ID are stored encrypted so later launches and the server
            // calls can reuse them.
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

            SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = true;

            SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = true;
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

            // 처음 실행시 마다, App 정보를 보낸다.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
                StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendAppStartAllInfo());
        }
        else
        {
            // The SDK asks which account link to use. The first option of type NONE is taken, or
            // index 0 when none exists; for example, options [LoadChannelConnection, NONE] give
            // index 1. The list must hold at least one entry.
            if (result.Code == NMResult.NMRESULT_CODE_NEED_SELECT_CHANNEL_CONNECTION)
            {
                m_ChannelConnectOptionList = ChannelConnectOptionList;

                int nIndex = 0;
                for (int i = 0; i < m_ChannelConnectOptionList.Count; i++)
                {
                    if (m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.NONE)
                    {
                        nIndex = i;
                        break;
                    }
                }

                // The result comes back in OnSelectChannelConnectOption, which reads
                // m_ChannelConnectOptionType; this branch does not update that value.
                NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[nIndex], OnSelectChannelConnectOption);
            }
            else
            {
                // Any sign-in failure other than a connection-choice request goes to the offline
                // or retry popup. Its retry button runs corSignIn_DraveLio again.
                ShowOfflinePop(emFailedConnectPopup.InitDraveLio);
            }
        }
    }

    // Facebook 로그인
    public void Login_Facebook()
    {
        // Used by Play_Facebook, ReLoginFacebook and corLogin_Facebook. Every outcome is handled
        // in OnConnectToFacebook.
        nLoginReCount = 0;
        NMSession.GetInstance().ConnectToChannel(NMChannel.Facebook, OnConnectToFacebook);
    }

    private void OnConnectToFacebook(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        UpdateLoginInfo();
        StatusManager.Instance.LastResult = result;
        if (result.IsSuccess())
        {
            nLoginReCount = 0;
            // A connect can change the player behind the session, so the token, player ID and
            // Facebook ID are all stored again.
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, StatusManager.Instance.FacebookID);

            // In the continue flow (LoginInGameCoutinue), the Facebook flag and IsBreak are left
            // to CorFbFirstLoginCheck, whose response handler lowers IsBreak.
            if (!SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
            {
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

            }

            // 타이틀에서 이고...
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
            {
                StartCoroutine(loginOk());
            }
            else
            {
                isInGameLoginOk = true;

                if (SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
                    StartCoroutine(CorFbFirstLoginCheck(result, ChannelConnectOptionList));
            }
        }
        else
        {
            nLoginReCount = 0;

            // For a blocked user, the CreateChannelConnection option is chosen. If none is
            // offered, index 0 is used and the stored type is not updated. With a null list, no
            // further call is made.
            if (result.Code == NMResult.NMRESULT_CODE_FAIL_BLOCK_USER)
            {
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                m_ChannelConnectOptionList = ChannelConnectOptionList;
                if (m_ChannelConnectOptionList != null)
                {
                    int nIndex = 0;
                    for (int i = 0; i < m_ChannelConnectOptionList.Count; i++)
                    {
                        if (m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.CreateChannelConnection)
                        {
                            nIndex = i;
                            m_ChannelConnectOptionType = NMChannelConnectOptionType.CreateChannelConnection;
                            break;
                        }
                    }

                    NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[nIndex], OnSelectChannelConnectOption);
                }
            }
            else if (result.Code == NMResult.NMRESULT_CODE_NEED_UPDATE_CHANNEL_CONNECTION)
            {
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                m_ChannelConnectOptionList = ChannelConnectOptionList;
                int nIndex = 0;

                if (m_ChannelConnectOptionList != null)
                {
                    for (int i = 0; i < m_ChannelConnectOptionList.Count; i++)
                    {
                        if (m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.LoadChannelConnection)
                        {
                            nIndex = i;
                            m_strId = m_ChannelConnectOptionList[i].PlayerID;
                            m_strFBId = m_ChannelConnectOptionList[i].ChannelID;
                            m_ChannelConnectOptionType = NMChannelConnectOptionType.LoadChannelConnection;
                            m_nChannelConnectOptionIndex = nIndex;
                            break;
                        }
                    }
                }

                // The Facebook ID saved at the end of the previous login, or "-1" when none was
                // ever saved. CorStartLogin, CorLoginInGame, LoginInGameCoutinue and GoSignOut
                // write this key.
                string strPrevChannelID = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, "-1");

                if (!m_strFBId.Equals(strPrevChannelID))
                    m_bPrevChannelID = true;
                else
                    m_bPrevChannelID = false;

                // Same ID, or nothing stored, leads to the server lookup; a different stored ID
                // loads the linked account directly. Stored "-1" with option "123" takes the
                // lookup path; stored "123" with option "456" takes the direct load.
                if (!m_bPrevChannelID || strPrevChannelID.Equals("-1"))
                {
                    if (SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
                        StartCoroutine(CorFbFirstLoginCheck(result, ChannelConnectOptionList));
                    else
                        StartCoroutine(Singleton<CDataManager>.Instance.GetGlobalUserInfoToGameServer(StatusManager.Instance.PlayerID, m_strId, m_strFBId));
                }
                else
                {
                    // Makes CorSycData skip uploading the local game data, because the data of the
                    // linked account is loaded instead.
                    SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData = true;
                    if (m_ChannelConnectOptionList != null)
                        NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[nIndex], OnSelectChannelConnectOption);
                }
            }
            else if (result.Code == NMResult.NMRESULT_CODE_USER_CANCEL)
            {
                nLoginReCount = 0;
                if (SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
                {
                    if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                    {
                        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                        isUserCancel = true;
                        isInGameLoginOk = true;
                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    }
                    else
                    {
                        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                        isUserCancel = false;
                        isInGameLoginOk = true;
                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    }
                } 
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                    if (SingletonNotCreate<CTitleManager>.Instance != null)
                    {
                        SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
                        SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
                        SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
                    }
                }
            }
            else if (result.Code == NMResult.NMRESULT_CODE_FAIL_FACEBOOK_ID_NULL)
            {
                nLoginReCount = 0;
                if (SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
                {
                    if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                    {
                        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                        isUserCancel = true;
                        isInGameLoginOk = true;
                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    }
                    else
                    {
                        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                        isUserCancel = false;
                        isInGameLoginOk = true;
                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                    }
                }
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                    if (SingletonNotCreate<CTitleManager>.Instance != null)
                    {
                        SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
                        SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
                        SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
                    }
                }

            }
            else
            {
                nLoginReCount = 0;
                // Any other failure opens the failure popup. Its retry button reruns
                // corLogin_Facebook, which rechecks the saved ID before connecting.
                ShowOfflinePop(emFailedConnectPopup.SignIn);
            }
        }
    }

    private void OnSelectChannelConnectOption(NMResult result) 
    {
        // Refreshes identity first, because choosing an option can change the player and token the
        // branches below store.
        UpdateLoginInfo();
        StatusManager.Instance.LastResult = result;
        if (result.IsSuccess())
        {
            // The Facebook flag is set only when the chosen link left a Facebook ID in the
            // session.
            if (!string.IsNullOrEmpty(StatusManager.Instance.FacebookID))
            {
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, StatusManager.Instance.FacebookID);
            }
            
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

            if (m_ChannelConnectOptionType == NMChannelConnectOptionType.LoadChannelConnection)
            {
                // Loading an existing link overwrites the stored user hash key with a fixed value.
                CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "4444");

                // Set when the linked account's Facebook ID differed from the previous one;
                // CorSycData then uploads the local user file before its regular sync.
                if(m_bPrevChannelID == true)
                    SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = true;
            }

            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            // Title에서 로그인 했으면...
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
            {
                StartCoroutine(loginOk());
            }
            else
            {
                isInGameLoginOk = true;
            }
        }
        else
        {
            // On failure, the retry button in the popup calls Select_Option with the same stored
            // option type.
            ShowOfflinePop(emFailedConnectPopup.SelectChannelConnectOption);
        }
    }

    // 모든 로그인이 통과하면...
    IEnumerator loginOk()
    {
        // The title manager may still be loading when a callback starts this, so it polls each
        // frame until the instance exists and reports m_bCreated.
        while(SingletonNotCreate<CTitleManager>.Instance == null || !SingletonNotCreate<CTitleManager>.Instance.m_bCreated)
            yield return 0;

        // Starts a fresh count of pending fetches; CorWaitCheckListZero below waits until the list
        // is empty again.
        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();

        SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
        SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
        SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);

        // Facebook 유저로 서비스를 시작했다면...
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            // One false entry is added per fetch started in parallel. OnRequestMyProfile and
            // OnRequestFriends each remove one when they succeed. A failed fetch leaves its entry,
            // and the wait only ends through the retry popup or offline mode.
            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
            StartCoroutine(GetUserInfoFacebook());
            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
            StartCoroutine(corGetBuddyForFacebook());
            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
            StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.getBuddyForFacebookNotGame());

            if (SingletonNotCreate<CTitleManager>.Instance != null)
                SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.3f);
        }

        // The push consent is read again after login, because the session may now belong to
        // another player.
        NMPush.GetUsePushNotification(OnGetUsePushNotification);

        // The sync must not start until every Facebook fetch is done, because CorSycData uploads
        // the friend list those fetches build.
        yield return StartCoroutine(CorWaitCheckListZero());
        yield return StartCoroutine(CorSycData());
    }

    /// <summary>
    /// The in-game counterpart of loginOk. It runs the Facebook fetches one after another, each
    /// followed by CheckBreak, instead of counting them in listCheckLogin.
    /// </summary>
    public IEnumerator loginOkInGame()
    {
        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();

        // A successful continue flow is turned into a Facebook login once, and the flag is
        // consumed at once so a later login does not repeat it.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk)
        {
            SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
            SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
        }

        // Facebook 유저로 서비스를 시작했다면...
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            yield return StartCoroutine(GetUserInfoFacebook());

            yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

            // Checked again because OnRequestMyProfile clears isFBLogin when the access token is
            // missing or invalid.
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            {
                yield return StartCoroutine(corGetBuddyForFacebook());

                yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

                yield return StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.getBuddyForFacebookNotGame());
            }
        }

        NMPush.GetUsePushNotification(OnGetUsePushNotification);

        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        yield return StartCoroutine(CorSycData());

        // After the sync, a Facebook login refreshes what the guest session showed: stage info,
        // heart timers, rankings and open popups.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
            {
                // Off the map scene type, the current stage is uploaded before the heart timers
                // start. listStageMapInfo is indexed by iStage_current - 1: stage 5 reads entry 4.
                if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
                {
                    yield return StartCoroutine(Singleton<CDataManager>.Instance.setKakaoStageInfoToGameServer(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iStage_Number));
                    SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
                }
                else
                {
                    SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
                }
            }

            // Open result popups redraw their ranking so it includes the newly loaded friends.
            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult != null)
            {
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultClear>() != null)
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultClear>().UpdateRankingInfo();
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultFail>() != null)
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultFail>().UpdateRankingInfo();
            }

            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking != null)
                SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupRanking.GetComponent<CPopupKakaoRanking>().Move_LargeBoard(true);

            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting != null)
                SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Move_LargeBoard(true);

            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop != null)
                SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupShop.GetComponent<Popup_KaKaoShop>().Move_LargeBoard(true);

            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupOffline != null)
                SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupOffline.GetComponent<CPopupOffline>().Move_LargeBoard(true);

            // A pending hall-of-fame popup flagged during the guest session is shown now, and its
            // flag is cleared first so it shows only once.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_nTheHallOfFameGuest == 1)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_nTheHallOfFameGuest = 0;
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupHellOfFrame();
			}

            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup = false;

                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_AlreadyFacebookPaid);
            }

            if (SingletonNotCreate<CMapManager>.Instance != null)
                SingletonNotCreate<CMapManager>.Instance.Check_InfinityButton();
        }

        // Hidden on every path that reaches the end, including guest logins that skip the Facebook
        // block.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
    }

    /// <summary>
    /// Filled by OnRequestInviters, which appends without clearing, so repeated requests add the
    /// same inviters again.
    /// </summary>
    public List<NMFacebookProfile> m_InvitersFacebookProfileList = new List<NMFacebookProfile>();

    /// <summary>
    /// Logs and keeps each inviter profile on success; a failed request changes nothing.
    /// </summary>
    private void OnRequestInviters(NMResult result, List<NMFacebookProfile> inviterFacebookProfileList)
    {
        if (result.IsSuccess())
        {
            foreach (NMFacebookProfile profile in inviterFacebookProfileList)
            {
                Debug.Log("Inviter Facebook Profile");
                Debug.Log("Player ID : " + profile.PlayerID);
                Debug.Log("Facebook ID : " + profile.FacebookID);
                Debug.Log("Name : " + profile.Name);
                Debug.Log("ProfileImageURL : " + profile.GetProfileImageURL(true));

                m_InvitersFacebookProfileList.Add(profile);
            }
        }
    }

    // 유저 정보 가져오기.
    IEnumerator GetUserInfoFacebook()
    {
        // IsBreak stays raised until OnRequestMyProfile succeeds; on the title path that callback
        // also removes one listCheckLogin entry.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        NMFacebook.RequestMyProfile(OnRequestMyProfile);
        yield return 0;
    }

    // 페이스북 유저정보 가져오는것 처리 하기.
    private void OnRequestMyProfile(NMResult result, NMFacebookProfile FacebookProfile) 
    {
        if (result.IsSuccess())
        {
            // Both strUser_Key and strPlayer_ID take the SDK player ID; the Facebook ID is stored
            // as the channel ID.
            CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, FacebookProfile.FacebookID);
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strUser_Key = FacebookProfile.PlayerID;
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strPlayer_ID = FacebookProfile.PlayerID;
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID = FacebookProfile.FacebookID;
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name = FacebookProfile.Name;
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL = FacebookProfile.ProfileImageURL;
            SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_ThumbnailURL = FacebookProfile.ProfileThumbnailImageURL;

            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

            // Guarded, because loginOkInGame clears the list and adds no entries; removing from an
            // empty list would throw.
            if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
                SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
        }
        else if (result.Code == NMResult.NMRESULT_CODE_FAIL_FACEBOOK_NULL_ACCESSTOKEN || 
                 result.Code == NMResult.NMRESULT_CODE_FAIL_INVALID_FACEBOOK_ACCESSTOKEN ||
                 result.Code == NMResult.NMRESULT_CODE_FAIL_FACEBOOK_ID_NULL)
        {
            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
            SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

            ReLoginFacebook();
        }
        else
        {
            // Any other failure gets the retry popup; GetFacebookUser reruns this fetch.
            ShowOfflinePop(emFailedConnectPopup.GetFacebookUser);
        }
    }

    // 페이스북 배틀로얄 친구들 정보.
    IEnumerator corGetBuddyForFacebook()
    {
        // IsBreak stays raised until OnRequestFriends succeeds.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        NMFacebook.RequestFriends(OnRequestFriends);
        yield return 0;
    }

    // 친구들 가져오기.
    private void OnRequestFriends(NMResult result, List<NMFacebookProfile> facebookProfileList)
    {
        if (result.IsSuccess())
        {
            // Both friend lists are cleared before rebuilding, so an empty result leaves them
            // empty instead of holding stale friends.
            SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
            m_PlayedFacebookProfileList.Clear();
            if (facebookProfileList.Count > 0)
            {
                NMFacebookProfile profile = null;
                for (int i = 0; i < facebookProfileList.Count; i++)
                {
                    profile = facebookProfileList[i];

                    // Each SDK profile is copied into the game's friend record. The player ID is
                    // used as both user key and player ID, and iPossible_RequestInvite starts at
                    // 0.
                    CFileManger.mcd_FacebookUserInfo cInfo = new CFileManger.mcd_FacebookUserInfo();
                    cInfo.strPlayer_ID = profile.PlayerID;
                    cInfo.strNick_Name = profile.Name;
                    cInfo.strUser_Key = profile.PlayerID;
                    cInfo.strChannel_ID = profile.FacebookID;
                    cInfo.strProfile_URL = profile.ProfileImageURL;
                    cInfo.strProfile_ThumbnailURL = profile.ProfileThumbnailImageURL;
                    cInfo.iPossible_RequestInvite = 0;

                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(cInfo);

                    m_PlayedFacebookProfileList.Add(profile);
                }
            }

            SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

            if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
                SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
        }
        else
        {
            // On failure both lists keep their previous contents; GetFacebookBuddy reruns the
            // friend request.
            ShowOfflinePop(emFailedConnectPopup.GetFacebookBuddy);
        }
    }

    // Off Line로 Game을 시작할때.
    public void OffLineLogin()
    {
        // Stops this object's login coroutines first, so no pending online step resumes after the
        // switch to offline.
        StopAllCoroutines();
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
        LoginOffLine();
    }

    // Offline 모드
    public void LoginOffLine()
    {
        // isOnline is cleared before the other managers are stopped, so code that checks it sees
        // offline at once. Coroutines on the title, wrapper, login, web, bundle and data managers
        // are stopped too.
        Singleton<MyInfo>.Instance.isOnline = false;
        if (SingletonNotCreate<CTitleManager>.Instance != null)
            SingletonNotCreate<CTitleManager>.Instance.StopAllCoroutines();
        SingletonNotCreate<CLoginWrapper>.Instance.StopAllCoroutines();
        SingletonNotCreate<CLoginManager>.Instance.StopAllCoroutines();
        Singleton<CWWWManager>.Instance.StopAllCoroutines();
        SingletonNotCreate<BundleData>.Instance.StopAllCoroutines();
        Singleton<CDataManager>.Instance.StopAllCoroutines();

        // Stopped again because LoginOffLine is public and can be called without going through
        // OffLineLogin.
        StopAllCoroutines();
        StartCoroutine(CorOffLineLogin());
    }

    private IEnumerator CorOffLineLogin()
    {
        // Waits 0.1 s, so the coroutines just stopped are gone before the scene switch.
        yield return new WaitForSeconds(0.1f);

        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
            SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);

        // Cleared right before the check below, so that check runs its title-screen branch on
        // every offline login.
        SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = false;

        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
        {
            if (SingletonNotCreate<CTitleManager>.Instance != null)
            {
                SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
                SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
            }
        }

        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");

        // The session is treated as not initialised and not Facebook. IsBreak is raised below and
        // this coroutine does not lower it.
        SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = false;

        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();

        // Game data is loaded from the files on the device, since no server data will arrive.
        SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
        SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();
        SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();
        SingletonNotCreate<CFileManger>.Instance.LoadItemInfoFile();
        SingletonNotCreate<CFileManger>.Instance.LoadItemMoveInfoFile();

        SingletonNotCreate<CFileManger>.Instance.LoadDefineStageInfo();

        // AccessXLS is created only when the resource-bundle check reports 1.
        yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle(delegate(int result)
        {
            if (result == 1)
                AccessXLS.Create();
        }));

        yield return StartCoroutine(CorStartAssetCheck());

        if (SingletonNotCreate<CTitleManager>.Instance != null)
        {
            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
        }

        // Builds the base request data so later server calls can be made if the game goes online
        // again.
        Singleton<CDataManager>.Instance.MakeBasePostData();

        SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishTextData = true;

        SingletonNotCreate<CFileManger>.Instance.LoadEpisodeInfoFile();
        SingletonNotCreate<CFileManger>.Instance.LoadShopInfoFile();
        SingletonNotCreate<CFileManger>.Instance.LoadCDataGameInfo();
        SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFile();

        Debug.Log(SingletonNotCreate<CHeartManager>.Instance);
        Debug.Log(Singleton<CTicketTimeManager>.Instance); 

        // The ticket timer runs only when the stored new-episode flag is "1"; the default "0"
        // leaves it off.
        if (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
        {
            Singleton<CTicketTimeManager>.Instance.Start_CheckTime(0);
        }

        // On the title, the loading bar is filled, m_bTitleHttpOk is set and the tap-to-start
        // prompt appears, the same finish CorSycData gives an online title login.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
        {
            if (SingletonNotCreate<CTitleManager>.Instance != null)
                SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1f);

            yield return new WaitForSeconds(0.1f);

            Singleton<MyInfo>.Instance.m_bTitleHttpOk = true;

            if (SingletonNotCreate<CTitleManager>.Instance != null)
            {
                SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
            }
        }

        if (SingletonNotCreate<CTitleManager>.Instance != null)
        {
            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
        }

        // Cleared once more after all the loading steps, so the session ends offline.
        Singleton<MyInfo>.Instance.isOnline = false;

        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupWelcomeBack(string.Empty);
    }

    // Facebook으로 다시 시작.
    public void ReLoginFacebook()
    {
        // Stops any login or sync coroutine of this object still waiting on the old token before
        // connecting again.
        StopAllCoroutines();

        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
        // Marked as Facebook before the connect, so corLogin_Facebook and loginOk treat the retry
        // as a Facebook session.
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
        Login_Facebook();
    }

  

    #region Login1

    // Title에서 다운로드 내용 확인.
    public IEnumerator CorStartCDN()
    {
        // 최초 로그인시에만 넣어주면 되고...
        SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue = false;
 
        // Raised while the CDN data downloads, and online is assumed from here; CorStartLogin's
        // first CheckBreak follows this step.
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        Singleton<MyInfo>.Instance.isOnline = true;

        yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());
    }

    // Title에서 Server 통신 시작.
    public IEnumerator CorStartLogin()
    {
        // Title login sequence: wait for the CDN step, download and patch assets, check data
        // tables, sign in to the SDK, set up in-app purchases, then connect Facebook. Each
        // download waits for the one before it.
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // 첫 로그인이라면...
        if(CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstLoginOk, 0) == 0)
            yield return StartCoroutine(Singleton<CDataManager>.Instance.setSetUserTransToGameServer());

        yield return StartCoroutine(Singleton<CDataManager>.Instance.SendResoureInfoToServer());

        // Each bundle shows the update-loading bar only when its download flag is set and
        // m_nAllUpdateCount is above 0, but its download coroutine is started either way.
        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartSoundsDownload());

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartTemplateDownload());

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartSpineDownload());

        // The prologue download runs only when m_nPrologueAsset counts at least one asset.
        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset > 0)
            yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartPrologDownload());

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartCharacterDownload());

        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartStoryDownload());

        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartThemeDownload());

        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartBossFaceDownload());

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartFontsDownload());

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
        yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartTextsDownload());

        // Stage assets and stage play info are fetched only when their flags are set.
        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad)
        {
            if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
                SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
            yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartStageAssetDownload());
        }

        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad)
        {
            if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
                SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
            yield return StartCoroutine(Singleton<CDataManager>.Instance.CorSave_StagePlayInfo());
        }
            
        // Drops the stage JSON before the garbage collection below, so that memory can be
        // reclaimed.
        Singleton<CDataManager>.Instance.m_JSonArrayStageInfo = null;

        // Waits for the end of the frame before collecting, after the downloads have released
        // their buffers.
        yield return new WaitForEndOfFrame();

        System.GC.Collect();

        if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);

        // The data tables must be ready before sign-in. The asset check on the next line is
        // started without waiting and runs alongside the rest of the sequence.
        yield return StartCoroutine(CorAccessXLSCheck());

        StartCoroutine(CorStartAssetCheck());

        SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);

        // 넷마블 로그인 하기전에...
        yield return StartCoroutine(corSignIn_DraveLio());

        
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // In-app setup is started without waiting, so the Facebook step is not held up by the
        // store.
        StartCoroutine(CorStartInitInapp());

        // The title manager must exist before corLogin_Facebook shows buttons or starts loginOk.
        while (SingletonNotCreate<CTitleManager>.Instance == null || !SingletonNotCreate<CTitleManager>.Instance.m_bCreated)
            yield return 0;

        // Facebook 로그인 하기전에...
        yield return StartCoroutine(corLogin_Facebook());
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // 로그인 확인용.
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
    }

    #endregion


    #region Game에서 로그인
    public void LoginInGame(bool isFbButtonClick)
    {
        // isFbButtonClick tells the sequence whether the player pressed the Facebook button or the
        // game is logging in again by itself.
        StartCoroutine(CorLoginInGame(isFbButtonClick));
    }

    // Game에서 로그인
    public IEnumerator CorLoginInGame(bool isFbButtonClick)
    {
        if (isFbButtonClick)
        {
            // A pressed button gets a loading indicator after a 0.1 s delay; an automatic login
            // shows it only after the SDK sign-in.
            yield return new WaitForSeconds(0.1f);
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        }

        // Reset before any step, so the wait loop below waits for this attempt and not for one
        // that finished earlier.
        isInGameLoginOk = false;

        // corLogin_Facebook and OnConnectToFacebook read these two flags to decide between a guest
        // finish and a Facebook finish.
        SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick = isFbButtonClick;
        SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = true;

        isUserCancel = false;

        Singleton<MyInfo>.Instance.isOnline = true; 

        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());

     
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
        // 넷마블 로그인 하기전에...
        yield return StartCoroutine(corSignIn_DraveLio());
  
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // 온라인이 아니면 스탑.
        if (!Singleton<MyInfo>.Instance.isOnline)
        {
            if (isFbButtonClick)
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            
            yield break;
        }

        if (!isFbButtonClick)
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();


        yield return StartCoroutine(CorStartInitInapp());

        if (isFbButtonClick)
        {
            m_bfbloginstart = true;
        }

        // After the Facebook step, the loop polls isInGameLoginOk each frame. It gives up without
        // finishing when the game goes offline, and drops the Facebook flag if the button started
        // it.
        yield return StartCoroutine(corLogin_Facebook());
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        while (!isInGameLoginOk)
        {
            if (!Singleton<MyInfo>.Instance.isOnline)
            {
                if (isFbButtonClick)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                }
                yield break;
            }

            yield return 0;
        }

        // A button-started cancel ends the attempt before loginOkInGame and before the Facebook ID
        // is stored.
        if (isUserCancel)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
             
            yield break;
        }

        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);

        // Waits one second before loginOkInGame runs the Facebook fetches and the sync.
        yield return new WaitForSeconds(1f);

        yield return StartCoroutine(loginOkInGame());

        yield return 0;
    }

    /// <summary>
    /// In-game login offered from the continue prompt. It runs the same steps as CorLoginInGame
    /// with the button flag set, but marks isFirstFBLoginContinue, so OnConnectToFacebook asks the
    /// server through CorFbFirstLoginCheck whether this Facebook account is new.
    /// </summary>
    public IEnumerator LoginInGameCoutinue()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        SingletonNotCreate<CGameManager>.Instance.isResultFacebook = false;

        // The Facebook flag stays off until the server confirms a first login;
        // isFirstFBLoginContinueOk then lets loginOkInGame turn it on later.
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        _bFirstFBLogin = false;
        SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick = true;
        SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = true;

        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
        SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue = true;
        SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
        isUserCancel = false;
        // The continue flow starts with IsBreak lowered and online not forced on, so the CDN step
        // and sign-in set the state themselves.
        yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());


        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
        // 넷마블 로그인 하기전에...
        yield return StartCoroutine(corSignIn_DraveLio());

        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // 온라인이 아니면 스탑.
        if (!Singleton<MyInfo>.Instance.isOnline)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

            yield break;
        }

        yield return StartCoroutine(CorStartInitInapp());

        m_bfbloginstart = true;

        yield return StartCoroutine(corLogin_Facebook());
        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        while (!isInGameLoginOk)
        {
            if (!Singleton<MyInfo>.Instance.isOnline)
            {
     
                SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                
                yield break;
            }

            yield return 0;
        }

        if (isUserCancel)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

            yield break;
        }

        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);

        yield return new WaitForSeconds(1f);

        // A first Facebook login is rewarded by continuing the interrupted game: the top UI is
        // moved back when no stage-ready popup is open, on either map scene type, and the buy
        // popup is closed.
        if (_bFirstFBLogin)
        {
            if (Application.loadedLevelName.Equals("MapScene"))
            {
                if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {

                    if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null && SingletonNotCreate<CGameUITopManager>.Instance != null)
                        SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
                }
                else
                {

                    if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null && SingletonNotCreate<CGameUITopManager>.Instance != null)
                        SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
                }
            }


            SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyItem();

            // isFirstFBLoginContinueOk lets a later loginOkInGame turn the Facebook flag on; the
            // flag is cleared here so gameplay resumes as a guest session.
            SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = true;
            SingletonNotCreate<CGameManager>.Instance.ContinueGame();

            SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        }
        else
        {
            // The account was not new, so the continue offer is withdrawn: the Facebook channel is
            // dropped and a message explains why.
            SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
            SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue = false;

            // Calls CLoginWrapper.SignOut, not the SignOut of this class, with the arguments "0"
            // and false. m_bDraveLioInitOk is then set to true again, so the SDK session counts
            // as initialised after the Facebook disconnect.
            StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SignOut("0", false));

            SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = true;

            // When the message closes, an open buy-item popup stops pointing the player to
            // Facebook.
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_NotContinueFB, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
            {
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyItem != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyItem.GetComponent<Popup_KaKaoRelay>().IsFaceBookInducing(false);
                }
            });
        }

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
    }
    #endregion
    #region Facebook 로그인 체크.
    private IEnumerator CorFbFirstLoginCheck(NMResult resultNM, List<NMChannelConnectOption> ChannelConnectOptionList)
    {
        // Form-encoded request with a fixed type code, the client version, OS, stored locale
        // (default "en_us") and the Facebook channel ID as cid.
        string postData = "type="
                                + "10103" 
                                + "&ver="
                                + Singleton<MyGameInfo>.Instance.VER
                                + "&os="
                                + Singleton<MyInfo>.Instance.myOS
                                + "&locale="
                                + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, "en_us")
                                + "&cid="
                                + StatusManager.Instance.FacebookID;

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(Singleton<CDataManager>.Instance.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Result 0 marks the account as a first Facebook login. The global user lookup
                    // runs only while the in-game wait is still open, which is the case from the
                    // NEED_UPDATE branch but not from a successful connect, which has already
                    // released it.
                    if (jsonData["result"].AsInt == 0)
                    {
                        _bFirstFBLogin = true;

                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false; 


                        // 처음 FB 로그인 하는 계정 데이터가 있었다면... 접속할지 체크...
                        if (!isInGameLoginOk)
                            StartCoroutine(Singleton<CDataManager>.Instance.GetGlobalUserInfoToGameServer(StatusManager.Instance.PlayerID, m_strId, m_strFBId));
                    }
                    else
                    {
                        // Any other result means not a first login; the in-game wait is released
                        // so LoginInGameCoutinue moves on to its sign-out branch.
                        isInGameLoginOk = true;
                        _bFirstFBLogin = false;
                    }
                }
                else
                {
                    // On a network failure, the wait is released, this object's coroutines are
                    // stopped and a retry popup offers to send the same check again with the
                    // original arguments.
                    isInGameLoginOk = true;
                    _bFirstFBLogin = false;
                    StopAllCoroutines();
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            StartCoroutine(CorFbFirstLoginCheck(resultNM, ChannelConnectOptionList));
                        }
                    });
                }

                // Lowered on every outcome, so a CheckBreak waiting in the continue flow can pass.
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
            }));
    }

    #endregion


    /// <summary>
    /// Finds the first option of the requested type and records that type. If none matches, index 0
    /// is used and the stored type stays as it was. m_ChannelConnectOptionList must be set and
    /// non-empty.
    /// </summary>
    public void Select_Option(NMChannelConnectOptionType mType)
    {
        int nIndex = 0;
        for (int i = 0; i < m_ChannelConnectOptionList.Count; i++)
        {
            if (m_ChannelConnectOptionList[i].Type == mType)
            {
                nIndex = i;
                m_ChannelConnectOptionType = mType;
                break;
            }
        }

        NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[nIndex], OnSelectChannelConnectOption);
    }

    #region 연결 실패 팝업.

    // 연결이 실패 했을때 팝업.
    public void ShowOfflinePop(emFailedConnectPopup mType)
    {
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

        // After the player's first successful login, a failure switches to offline play without
        // asking; before that, the player is offered a retry.
        if(SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk())
            SingletonNotCreate<CLoginGlobal>.Instance.OffLineLogin();
        else
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, delegate(Map_Define.emAlertPopupType mPopupType, int nResult)
            {
                // Only button result 1 retries. Any other result leaves IsBreak raised and starts
                // no step.
                if (nResult == 1)
                {
                    // Off the title scene, the indicator comes back while the retried step runs.
                    if (!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
                        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();

                    // GetCDNKakao 다시 하기서부터 다시 실행..
                    if (mType == emFailedConnectPopup.TYPE1)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());
                    }
                    else if (mType == emFailedConnectPopup.InitDraveLio)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(corSignIn_DraveLio());
                    }
                    else if (mType ==  emFailedConnectPopup.SignIn)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(corLogin_Facebook());
                    }
                    else if (mType == emFailedConnectPopup.GetFacebookUser)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(GetUserInfoFacebook());
                    }
                    else if (mType == emFailedConnectPopup.GetFacebookBuddy)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(corGetBuddyForFacebook());
                    }
                    else if (mType == emFailedConnectPopup.GetFacebookBuddyNotGame)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.getBuddyForFacebookNotGame());
                    }
                    else if (mType == emFailedConnectPopup.SelectChannelConnectOption)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        Select_Option(m_ChannelConnectOptionType);
                    }
                    else if (mType == emFailedConnectPopup.TYPE1002)
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
                        StartCoroutine(Singleton<CDataManager>.Instance.GetGlobalUserInfoToGameServer(StatusManager.Instance.PlayerID, m_strId, m_strFBId));
                    }
                }
            });
        }
    }
    #endregion

    /// <summary>
    /// Prepares the data tables for AccessXLS. With asset bundles on, the downloaded XLS bundle is
    /// tried first when its version is above 0, and the resource bundle is the fallback.
    /// AccessXLS.Create runs only on a result of 1. A missing bundle record ends the check without
    /// creating anything.
    /// </summary>
    private IEnumerator CorAccessXLSCheck()
    {
        // AssetBundle을 확인하고...
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
        {
            SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();

            if (SingletonNotCreate<CFileManger>.Instance.xlsBundle == null)
            {
                yield break;
            }
            else if (SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer > 0)
            {
                bool bResult = false;

                yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSBundle(delegate(int result)
                {
                    if (result == 1)
                    {
                        AccessXLS.Create();
                        bResult = true;
                    }
                }));

                // bResult is set inside the callback, which runs before the awaited check
                // coroutine finishes; false means the downloaded bundle was not usable.
                if (!bResult)
                {
                    yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle(delegate(int result)
                    {
                        if (result == 1)
                            AccessXLS.Create();
                    }));
                }
            }
            else
            {
                yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle(delegate(int result)
                {
                    if (result == 1)
                        AccessXLS.Create();
                }));
            }
        }
        else
        {
            yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle(delegate(int result)
            {
                if (result == 1)
                    AccessXLS.Create();
            }));
        }
    }

    /// <summary>
    /// Applies the language's resource patch and localization when asset bundles are on. Without
    /// asset bundles, or with no bundle record for the language, nothing happens.
    /// </summary>
    private IEnumerator CorStartAssetCheck()
    {
        int nLanguage = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

        // AssetBundle을 확인하고...
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
        {
            CFileManger.mcd_AssetBundle bundle = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
            if (bundle == null)
            {
                yield break ;
            }
           

            // The two branches run the same steps: patch, re-localize, wait for the title manager,
            // then hide the update-loading bar.
            if (bundle.iFontVer > 0 || bundle.iStringVer > 0 || bundle.iImageVer > 0 || bundle.iTitleVer > 0)
            {
                yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));

                yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
                while (SingletonNotCreate<CTitleManager>.Instance == null || !SingletonNotCreate<CTitleManager>.Instance.m_bCreated)
                    yield return 0;

                if (SingletonNotCreate<CTitleManager>.Instance != null)
                    SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
            }
            else
            {
                yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));

                yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
                while (SingletonNotCreate<CTitleManager>.Instance == null || !SingletonNotCreate<CTitleManager>.Instance.m_bCreated)
                    yield return 0;

                if (SingletonNotCreate<CTitleManager>.Instance != null)
                    SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
            }

        }
    }

    // In App 결제 시스템 초기화
    // 넷마블 로그인후.
    public IEnumerator CorStartInitInapp()
    {
        // Runs only when in-app purchases are enabled. The callback does nothing, so a timeout is
        // not reported anywhere.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)
        {
            CMethod.FunctionBool callback = null;
            callback = delegate(bool bRseult)
            {
            };

            yield return StartCoroutine(CorInit_IAP(callback));

            yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
        }

        yield return 0;
    }

    /// <summary>
    /// Returns at once when the store is already initialised. Otherwise it creates it and polls
    /// each frame until CLoginWrapper reports completion or fMaxTimeOut seconds pass, for example
    /// about 600 frames at 60 fps if the limit were 10 seconds. Only the timeout calls
    /// callback(false).
    /// </summary>
    public IEnumerator CorInit_IAP(CMethod.FunctionBool callback)
    {
        if (SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP)
            yield break;

        SingletonNotCreate<InappManager>.Instance.Create_IAP(callback);

        float timeOut = CWWWManager.fMaxTimeOut;
        float currectTime = 0f;

        while (!SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP)
        {
            yield return 0;

            // Elapsed time is added after the yield, so the limit is measured in real frame time.
            currectTime += Time.deltaTime;
            if (currectTime > timeOut)
            {
                if (callback != null)
                {
                    callback(false);
                }
                break ;
            }
        }
    }

    // 넷마블 배틀로얄 시스템에 유저 정보 보내기.
    private IEnumerator CorSycData()
    {
        // A title login switches to the map scene first and continues there; DontDestroyOnLoad
        // keeps this coroutine alive across the switch.
        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
        {
            // Title 씬을 닫아주고...
            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
            SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = false;
            SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);
        }

        // Cleared at the start of every sync.
        SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie = false;

        // After loading a linked account whose Facebook ID differed from the previous one, the
        // local user file is read and uploaded before the regular sync.
        if (SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData)
        {
            SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();

            yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoGameDataToServer(true, false));

            yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

            // Title progress steps used through this method are 0.35, 0.5, 0.7, 0.8 and 1; in-game
            // logins show no bar.
            if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin )
                SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.35f);
        }

        // One pending entry for the user-init request, which runs alongside while
        // CorWaitCheckListZero polls the list.
        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);

        StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.setUserInitToGameSever());

        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
            SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.5f);

        yield return StartCoroutine(CorWaitCheckListZero());

        yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

        // A pending account-disconnect request is sent once and its flag is cleared first.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAccountDisConnectUser)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.m_bAccountDisConnectUser = false;

            yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoWithdrawalToServer(false));
        }


        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
            SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.7f);

        yield return StartCoroutine(CorWaitCheckListZero());

        // Skipped when the linked account was loaded directly in OnConnectToFacebook, so local
        // data does not overwrite it.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData)
        {
            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
            StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoGameDataToServer(true, false));

            if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
                SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.8f);

            yield return StartCoroutine(CorWaitCheckListZero());
        }

        if (SingletonNotCreate<CTitleManager>.Instance != null)
        {
            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
        }



        // Facebook으로 게임을 플레이할때...
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.setKakaoFriendToGameServer());

            SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
            yield return StartCoroutine(Singleton<CDataManager>.Instance.CorDownLoadFreindImage());
        }

        // Notice and promotion views appear only on a title login with the web-view flag set, and
        // run alongside.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin && Singleton<MyGameInfo>.Instance.m_bWebViewShow)
        {
            StartCoroutine(CorTitleNSPopup());
        }
        
        // The stage map upload is tracked by one more entry. On the title the bar goes to 1; in
        // game the sequence first waits on CheckBreak.
        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
        StartCoroutine(Singleton<CDataManager>.Instance.setKakaoStageMapToGameServer());

        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
        {
            SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1f);
        }
        else
        {
            yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
        }

        yield return StartCoroutine(CorWaitCheckListZero());

        // A title login ends by setting m_bTitleHttpOk, hiding the loading screen and showing the
        // tap prompt.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
        {
            Singleton<MyInfo>.Instance.m_bTitleHttpOk = true;

            SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1f);
        
            yield return new WaitForSeconds(0.1f);
            
            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
            SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
            // The map was built before the login's reply: its badges and start-up queue follow it now,
            // and a social login's map is built again through its re-entry (CMapManager.CorStart), its friend boards from the
            // server's list (not while a stage is played over it: the map is built anew when the stage ends).
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin && SingletonNotCreate<CMapManager>.Instance != null && SingletonNotCreate<CMapManager>.Instance.gameObject.activeInHierarchy)
                StartCoroutine(SingletonNotCreate<CMapManager>.Instance.CorStart());
            // The mail badge and start-up popups are refreshed once the map scene's data is
            // synced.
            if (SingletonNotCreate<CMapUIManager>.Instance != null)
                SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
            CStartPopupManager.StartPopup();
        }
    }

    /// <summary>
    /// Polls every 0.1 s until listCheckLogin is empty, then clears it. With three entries removed
    /// at 0.25 s, 0.4 s and 0.9 s, it exits on the check at about 1.0 s. There is no time limit.
    /// </summary>
    private IEnumerator CorWaitCheckListZero()
    {
        while (true)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count <= 0)
                break;

            yield return new WaitForSeconds(0.1f);
        }

        SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
    }



    #region android start DraveLioDK

    /// <summary>
    /// Opens the notice view, then promotion views 3, 2 and 1, with 0.1 s between calls.
    /// </summary>
    public IEnumerator CorTitleNSPopup()
    {
        NMUiView.ShowNoticeView(1, OnShowNoticeView);
        yield return new WaitForSeconds(0.1f);
        NMUiView.ShowPromotionView(3, false, OnShowPromotionView);
        yield return new WaitForSeconds(0.1f);
        NMUiView.ShowPromotionView(2, false, OnShowPromotionView);
        yield return new WaitForSeconds(0.1f);
        NMUiView.ShowPromotionView(1, false, OnShowPromotionView);

        yield return 0;
    }

    // Coupon
    public void Show_Coupon()
    {
        // The coupon view reports through OnShowCouponView.
        NMUiView.ShowCouponView(OnShowCouponView);
    }

    // 이벤트 팝업.
    public void Show_Event()
    {
        NMUiView.ShowNoticeView(1, OnShowNoticeView);
    }

    /// <summary>
    /// 쿠폰 팝업 창이 끝나면.
    /// </summary>
    private void OnShowCouponView(NMUiViewState viewState)
    {
        // Every SDK view callback here reacts only to REWARDED, by sending
        // SendRavenSearchToServer.
        if (viewState == NMUiViewState.REWARDED)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
        }
    }

    /// <summary>
    /// 리뷰 팝업 창이 끝나면.
    /// </summary>
    private void OnShowGameReviewView(NMUiViewState viewState)
    {
        if (viewState == NMUiViewState.REWARDED)
        {
            // The int overload of Random.Range excludes its upper bound, so stress grows by 1 or 2
            // and is saved right away.
            SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress+= UnityEngine.Random.Range(1,3);
            SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();

            StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
        }

        // Cleared whatever state the review view ends in.
        SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup = false;
    }

    /// <summary>
    /// 고객센터 팝업 창이 끝나면.
    /// </summary>
    private void OnShowCustomerSupportView(NMUiViewState viewState)
    {
        if (viewState == NMUiViewState.REWARDED)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
        }
    }


    private void OnShowNoticeView(NMUiViewState viewState)
    {
        if (viewState == NMUiViewState.REWARDED)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
        }
    }

    private void OnShowPromotionView(NMUiViewState viewState)
    {
        if (viewState == NMUiViewState.REWARDED)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
        }
    }


    // 친구 연결.
    // Facebook 친구에게 Push를 보낸다. 처음 로그인시에만.
    public IEnumerator corSend_FirstFacebookLoginPush()
    {
        // Collects the player IDs of played Facebook friends, leaving out the player's own ID, and
        // pushes to them. With no player ID, nothing is sent.
        string MyUserkey = StatusManager.Instance.PlayerID;

        if(string.IsNullOrEmpty(MyUserkey))
            yield break;

        List<string> playerIDList = new List<string>();

        for (int iCount = 0; iCount < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; iCount++)
        {
            
            string strTemp = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[iCount].strPlayer_ID;
            // With friends A, B and the player's own ID, only A and B are kept.
            if (strTemp.Equals(MyUserkey))
            {
               
                continue ;
            }
            playerIDList.Add(strTemp );
        }

        if (!string.IsNullOrEmpty(MyUserkey))
            Send_FirstFacebookLoginPush(playerIDList);

        yield return 0;
    }


    // 처음 로그인 할때 Push 보냅니다.
    public void Send_FirstFacebookLoginPush(List<string> strFriendID)
    {
        // Only a Facebook session sends the push; the message is the localized text formatted with
        // the player's nickname.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            return;

        string PushMSG = string.Empty;
        PushMSG = string.Format(CLocalizeManager.GetLocalizeText("ID_Login_FirstFacebookLoginPush"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);

        NMPush.SendPushNotification(PushMSG, strFriendID, OnSendPushNotification);
    }

    // 넷마블 Push
    public void Send_FenretoPush(string message,string strPid)
    {
        // Sends one push to a single player ID; the result is recorded in StatusManager.
        List<string> targetIDs = new List<string>();

        targetIDs.Add(strPid);

        NMPush.SendPushNotification(message, targetIDs, OnSendPushNotification);
    }

    // Push 결과.
    private void OnSendPushNotification(NMResult result)
    {
        StatusManager.Instance.LastResult = result;
    }

    #endregion

    /// <summary>
    /// Drops the login flags and every cached friend list and photo set, checking each for null
    /// first.
    /// </summary>
    public void Init_Value()
    {
        SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
        SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = false;

        if (Singleton<MyInfo>.Instance.Friendphoto != null)
            Singleton<MyInfo>.Instance.Friendphoto.Clear();
        if (Singleton<MyInfo>.Instance.UnPlayedFriendphoto != null)
            Singleton<MyInfo>.Instance.UnPlayedFriendphoto.Clear();

        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo != null)
            SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo != null)
            SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();

        if (SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo != null)
            SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo.Clear();
        if (SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo != null)
            SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo.Clear();
    }

    // 친구초대.
    public void Show_InviteFriends()
    {
        // Opens the SDK's Facebook invite dialog with fixed title and message.
        NMFacebook.InviteFriends("Invite", "Play with me.", OnInviteFriends);
    }

    /// <summary>
    /// 친구초대 팝업창이 종료되면...
    /// </summary>
    private void OnInviteFriends(NMResult result, List<string> inviteeFacebookIDList)
    {
        // The map camera is reset whatever the invite result.
        StatusManager.Instance.LastResult = result;

        if (SingletonNotCreate<CMapUIManager>.Instance != null)
            SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();
    }

    // 게임종료.
    public IEnumerator SignOut(string strIndex)
    {
        // The wrapper is marked not initialised and not signed in before the disconnect starts.
        SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = false;
        SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;
        yield return StartCoroutine(GoSignOut(strIndex));
    }

    private IEnumerator GoSignOut(string strIndex)
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        // Saves the Facebook ID before disconnecting, so the next login's NEED_UPDATE branch can
        // compare against it.
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
        NMSession.GetInstance().DisconnectFromChannel(NMChannel.Facebook, OnDisconnectToFACEBOOK);
        yield return 0;
    }
    
    /// <summary>
    /// A successful disconnect closes the settings popup, writes the logout log, resets the stored
    /// local-push gift flag and restarts at the title scene.
    /// </summary>
    private void OnDisconnectToFACEBOOK(NMResult result)
    {
        if (result.IsSuccess())
        {
            m_strSignOutNum = "2";

            if (SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting != null)
                SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Click_CloseButton();

            SingletonNotCreate<CNewLogDataManager>.Instance.Set_LogoutLog(false);

            CEncPlayerPreData.SetEncInt("LocalPushGift", 0);

            SingletonNotCreate<CMainSceneManager>.Instance.ReStartTiltleScene();
        }
        else
        {
            // On failure, the retry button runs the disconnect again.
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
            {
                if (nResult == 1)
                {
                    StartCoroutine(GoSignOut("1"));
                }
            });
        }
    }

    #region 페이스북 오브젝트 가져오기.

    /// <summary>
    /// Default callback for snapshot photo posts. It hides the indicator, and on success shows the
    /// share notice and appends a share record.
    /// </summary>
    private void OnPostPhoto(NMResult result)
    {
        StatusManager.Instance.LastResult = result;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

        if (result.IsSuccess())
        {
            Singleton<CSnapShotNotice>.Instance.OpenNoticeShare();

            CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
            cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            cInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
            cInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
            cInfo.iShareType = m_nOpenGraphType;
            cInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
            // The share count is read from player prefs with default 1; this method does not
            // change it.
            int nCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
            cInfo.iShareCount = nCount;
        
            SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);
            SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();

            // The log is sent only when logging is enabled and online; otherwise the record stays
            // in the saved file.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
                StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());

        }
    }

    #endregion
    
    #region 오픈 그래프

    /// <summary>
    /// Stores the values the boast messages format in; call it before SendMessageForFacebook for
    /// the boast types.
    /// </summary>
    public void Set_Template(string StrLevelNumber,string StrLevelScore,string StrEpisodeNumber)
    {
        m_StrLevelNumber = StrLevelNumber;
        m_StrLevelScore = StrLevelScore;
        m_StrEpisodeNumber = StrEpisodeNumber;
    }

    /// <summary>
    /// Sends one request or invite to several friends. It selects a template from mFriendType and
    /// builds a comma-separated channel ID list, where ["a","b","c"] becomes "a,b,c". The send goes
    /// through CLoginManager.SendMessageForFacebook, so OnPostStatusUpdate is not called by this
    /// overload.
    /// </summary>
    public IEnumerator SendMessageForFacebook(List<CFileManger.mcd_FacebookUserInfo> Listdata, string strMSG, Map_Define.emPopupFriendType mFriendType, bool bUseImage)
    {
        m_bSendWakeup = false;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        isComplatedSendMessageForFacebook = false;
        Texture2D imageTexture = null;
        m_FriendType = mFriendType;
        emTemplateType emtype = emTemplateType.SendLives;
        m_ListSendNMFacebookProfile.Clear();
        m_ListUnPlayFacebook.Clear();
        string strFriendId = string.Empty;
        // Invites collect the targets into m_ListUnPlayFacebook; the other types look up each
        // target's played-friend profile for the server call.
        if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_InviteFriend)
        {
            emtype = emTemplateType.InviteFriend;

            for (int iCount = 0; iCount < Listdata.Count; iCount++)
            {
                if (iCount == 0)
                    strFriendId = Listdata[iCount].strChannel_ID;
                else
                    strFriendId = strFriendId + "," + Listdata[iCount].strChannel_ID;

                m_ListUnPlayFacebook.Add(Listdata[iCount]);
            }
        }
        else
        {
            if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
            {
                emtype = emTemplateType.RequestKey;
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
            {
                // The SendLives type becomes the wake-up template when strMSG equals a fixed
                // literal, and m_bSendWakeup records it.
                if (strMSG.Equals("친구를 깨웁니다."))
                {
                    m_bSendWakeup = true;
                    emtype = emTemplateType.WakeUp;
                }
                else
                    emtype = emTemplateType.SendLives;
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_RequestLives)
            {
                emtype = emTemplateType.RequestHeart;
            }

            // Friend types not named above, such as the boasts, keep the SendLives template chosen
            // as the default.
            for (int iCount = 0; iCount < Listdata.Count; iCount++)
            {
                if (iCount == 0)
                    strFriendId = Listdata[iCount].strChannel_ID;
                else
                    strFriendId = strFriendId + "," + Listdata[iCount].strChannel_ID;
                
                if (m_PlayedFacebookProfileList.Count > 0)
                {
                    foreach (NMFacebookProfile profile in m_PlayedFacebookProfileList)
                    {
                        if (profile.FacebookID.Equals(Listdata[iCount].strChannel_ID))
                        {
                            m_ListSendNMFacebookProfile.Add(profile);
                            break;
                        }
                    }
                }
            }
        }
        string strURL = SingletonNotCreate<CFileManger>.Instance.mcd_facebookImage.strURL;
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_facebookPage.strURL;
        string strPic = string.Empty; ;
        string strMessage = string.Empty;
        string strDesc = string.Empty;
        Dictionary<string, string> tagDic = new Dictionary<string, string>();
        switch (emtype)
        {
            case emTemplateType.InviteFriend:
                strMessage = CLocalizeManager.GetLocalizeText("ID_FacebookFeedInvite");
                // Only the invite passes true as the last argument to CLoginManager.
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(strFriendId, strMessage, true));
                break;
            case emTemplateType.SendLives:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedHeart"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(strFriendId, strMessage, false));
                break;
            case emTemplateType.WakeUp:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedWakeup"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(strFriendId, strMessage, false));
                break;
            case emTemplateType.RequestKey:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedKey"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(strFriendId, strMessage, false));
                break;
            case emTemplateType.RequestHeart:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_AskingLife"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(strFriendId, strMessage, false));
                break;
        }
        yield return 0;
    }

    //친구추가 Opengraph 4번 Script
    private int Check_ThemeNumber(int nEpisodeIndex)
    {
        switch (nEpisodeIndex)
        {
            case 0:
            case 1:
                return 1;
            case 2:
            case 3:
                return 2;
            case 4:
            case 5:
                return 3;
            case 6:
            case 7:
                return 4;
            case 8:
            case 9:
                return 5;
            case 10:
            case 11:
                return 6;
            default:
                return 1;

        }
    }

    /// <summary>
    /// Sends a boast or message about one friend. The arguments are saved in the _Temp fields
    /// first, so OnPostStatusUpdate can repeat a failed boast post. Boasts are posted to the
    /// player's own feed with OnPostStatusUpdate as callback; the other types go through
    /// CLoginManager.
    /// </summary>
    public IEnumerator SendMessageForFacebook(CFileManger.mcd_FacebookUserInfo mUserInfo, string strMSG, Map_Define.emPopupFriendType mFriendType, bool bUseImage)
    {
        _TempUserInfo = mUserInfo;
        _TempstrMSG = strMSG;
        _TempFriendType = mFriendType;
        _bTempUseImage = bUseImage;

        m_bSendWakeup = false;
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        isComplatedSendMessageForFacebook = false;
        Texture2D imageTexture = null;
        m_FriendType = mFriendType;

        emTemplateType emtype = emTemplateType.SendLives;

        m_ListSendNMFacebookProfile.Clear();
        m_ListUnPlayFacebook.Clear();

        // 초대하기.
        if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_InviteFriend)
        {
            emtype = emTemplateType.InviteFriend;
            string strFriendId = mUserInfo.strChannel_ID;
          
            // An invite target is looked up among unplayed friends; without a match,
            // m_SendNMFacebookProfile keeps its previous value.
            if (m_UnplayedFacebookProfileList.Count > 0)
            {
                foreach (NMFacebookProfile profile in m_UnplayedFacebookProfileList)
                {
                    if (profile.FacebookID.Equals(strFriendId))
                    {
                        m_SendNMFacebookProfile = profile;
                        break;
                    }
                }
            }
        }
        else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastScore)
        {
            emtype = emTemplateType.BoastScore;
            // A score boast targets the friend held in CMainSceneManager.m_FriendStageInfo, not
            // mUserInfo.
            string strFriendId = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendStageInfo.strChannel_ID;

            if (m_PlayedFacebookProfileList.Count > 0)
            {
                foreach (NMFacebookProfile profile in m_PlayedFacebookProfileList)
                {
                    if (profile.FacebookID.Equals(strFriendId))
                    {
                        m_SendNMFacebookProfile = profile;
                        break;
                    }
                }
            }
        }
        else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel)
        {
            emtype = emTemplateType.BoastLevel;
            // A level boast targets CMainSceneManager.m_FriendKakaoInfo.
            string strFriendId = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo.strChannel_ID;

            if (m_PlayedFacebookProfileList.Count > 0)
            {
                foreach (NMFacebookProfile profile in m_PlayedFacebookProfileList)
                {
                    if (profile.FacebookID.Equals(strFriendId))
                    {
                        m_SendNMFacebookProfile = profile;
                        break;
                    }
                }
            }
        }
        else
        {
            if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
            {
                emtype = emTemplateType.RequestKey;
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode)
            {
                emtype = emTemplateType.BoastEpisode;
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
            {
                if (strMSG.Equals("친구를 깨웁니다."))
                {
                    m_bSendWakeup = true;
                    emtype = emTemplateType.WakeUp;
                }
                else
                    emtype = emTemplateType.SendLives;
            }

            // For the remaining types, the profile is both added to the list for the server and
            // kept as the single target.
            string strFriendId = mUserInfo.strChannel_ID;

            if (m_PlayedFacebookProfileList.Count > 0)
            {
                foreach (NMFacebookProfile profile in m_PlayedFacebookProfileList)
                {
                    if (profile.FacebookID.Equals(strFriendId))
                    {
                        m_ListSendNMFacebookProfile.Add(profile);
                        m_SendNMFacebookProfile = profile;
                        break;
                    }
                }
            }
        }

        string strURL = SingletonNotCreate<CFileManger>.Instance.mcd_facebookImage.strURL;
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_facebookPage.strURL;
        string strPic = string.Empty; ;
        string strMessage = string.Empty;
        string strDesc = string.Empty;
        Dictionary<string, string> tagDic = new Dictionary<string, string>();
        switch (emtype)
        {
            case emTemplateType.BoastScore:

                int ntheme = 1;
                int nRandomIndex = 1;
                try
                {
                    // Reads the episode of the stage before the current one (iStage_current - 2)
                    // and a random image number from 1 to 5. An index out of range lands in the
                    // catch, giving theme 1, image 1.
                    ntheme = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 2].iEpisode_Number;
                    nRandomIndex = UnityEngine.Random.Range(1, 6);
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    ntheme = 1;
                    nRandomIndex = 1;
                }

                int nThemeIndex = Check_ThemeNumber(ntheme);

                // Image path is base URL, boast folder, theme, "_", random number, ".png"; episode
                // 3 with random 4 gives theme 2 and "2_4.png".
                strPic = strURL + SingletonNotCreate<CFileManger>.Instance.mcd_facebookScoreBoast.strURL + nThemeIndex + "_" + nRandomIndex + ".png";

                // "you" stands in when the friend record cannot be read.
                string strNickname = "you";

                try
                {
                    strNickname = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendStageInfo.strNick_Name;
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    strNickname = "you";
                }

                // The same formatted text is used as message and description.
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedScoreBoast"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, m_StrLevelNumber, m_StrLevelScore, strNickname);
                strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedScoreBoast"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, m_StrLevelNumber, m_StrLevelScore, strNickname);
                NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
                break;
            case emTemplateType.BoastLevel:
                int ntheme2 = 1;
                int nRandomIndex2 = 1;

                try
                {
                    // The level boast reads the current stage (iStage_current - 1) instead of the
                    // previous one.
                    ntheme2 = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iEpisode_Number;
                    nRandomIndex2 = UnityEngine.Random.Range(1, 6);
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    ntheme2 = 1;
                    nRandomIndex2 = 1;
                }

                string strNickname2 = "you";

                try
                {
                    strNickname2 = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo.strNick_Name;
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    strNickname2 = "you";
                }

                int nThemeIndex2 = Check_ThemeNumber(ntheme2);

                strPic = strURL + SingletonNotCreate<CFileManger>.Instance.mcd_facebookLevelBoast.strURL + nThemeIndex2 + "_" + nRandomIndex2 + ".png";

                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedLevelBoast"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, strNickname2, m_StrLevelNumber);
                strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedLevelBoast"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, strNickname2, m_StrLevelNumber);
                NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
                break;
            case emTemplateType.BoastEpisode:

                int ntheme3 = 1;
                try
                {
                    // The episode boast uses the episode number directly as the image number, with
                    // no theme mapping or random part.
                    ntheme3 = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 2].iEpisode_Number;
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    ntheme3 = 1;
                }
                int nThemeIndex3 = ntheme3;

                strPic = strURL + SingletonNotCreate<CFileManger>.Instance.mcd_facebookEpisodeBoast.strURL + nThemeIndex3 + ".png";
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), m_StrEpisodeNumber);
                strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), m_StrEpisodeNumber);
                NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);

                break;
            case emTemplateType.InviteFriend:
                strMessage = CLocalizeManager.GetLocalizeText("ID_FacebookFeedInvite");
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(mUserInfo.strChannel_ID, strMessage, true));
                break;
            case emTemplateType.SendLives:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedHeart"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(mUserInfo.strChannel_ID, strMessage, false));
                break;
            case emTemplateType.WakeUp:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedWakeup"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(mUserInfo.strChannel_ID, strMessage, false));
                break;
            case emTemplateType.RequestKey:
                strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_FacebookFeedKey"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
                StartCoroutine(SingletonNotCreate<CLoginManager>.Instance.SendMessageForFacebook(mUserInfo.strChannel_ID, strMessage, false));
                break;
        }
        yield return 0;
    }

    /// <summary>
    /// Returns false without posting when the session is not Facebook; otherwise it shows the
    /// indicator and starts the post, which OnPostPhoto finishes.
    /// </summary>
    public bool Send_OpenGraphSnapShot(string strMsg, Texture2D texture2D)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            return false;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        StartCoroutine(Cor_OpenGraphSnapShot(strMsg, texture2D));
        return true;
    }

    public IEnumerator Cor_OpenGraphSnapShot(string strMsg, Texture2D texture2D)
    {
        // When coupons are shown, the coupon is received from the server before posting.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }

        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.AllResultSnapshot;

        NMFacebook.PostPhoto(strMsg, texture2D, OnPostPhoto);

        yield return 0;
    }

    /// <summary>
    /// Posts with the caller's callback instead of OnPostPhoto, so no share log is written and
    /// hiding the indicator is left to that callback. Unlike the other overload, no coupon is
    /// fetched.
    /// </summary>
    public bool Send_OpenGraphSnapShot(string strMsg, Texture2D texture2D, NMFacebook.PostPhotoDelegate onPostPhotoEnd)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            return false;

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator();
        StartCoroutine(Cor_OpenGraphSnapShot(strMsg, texture2D, onPostPhotoEnd));
        return true;
    }

    public IEnumerator Cor_OpenGraphSnapShot(string strMsg, Texture2D texture2D, NMFacebook.PostPhotoDelegate onPostPhotoEnd)
    {
        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.AllResultSnapshot;

        NMFacebook.PostPhoto(strMsg, texture2D, onPostPhotoEnd);

        yield return 0;
    }


    /// <summary>
    /// Handles the result of boast posts from SendMessageForFacebook. On success it picks the
    /// server request for m_FriendType; on failure boasts are retried and other types just hide the
    /// indicator.
    /// </summary>
    private void OnPostStatusUpdate(NMResult result)
    {
        StatusManager.Instance.LastResult = result;
        if (result.IsSuccess())
        {
            _nRetryCount = 0;

            // Message types send the matching item (ticket request, heart or heart request) to the
            // profiles in m_ListSendNMFacebookProfile.
            if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
            {
                StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(m_ListSendNMFacebookProfile, emItemCode.Request_Ticket));
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox)
            {
                StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(m_ListSendNMFacebookProfile, emItemCode.Goods_Heart));
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
            {
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo.GetComponent<CPopupUserInfoManager>().Click_CloseButton();
                }
                StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(m_ListSendNMFacebookProfile, emItemCode.Goods_Heart));
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_RequestLives)
            {
                StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(m_ListSendNMFacebookProfile, emItemCode.Request_Heart));
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastScore)
            {
                // Each boast replaces the pending share log with one record and sends it when
                // logging is on, without the online check OnPostPhoto makes. It then requests the
                // reward for m_SendNMFacebookProfile, closes the boast popup and shows a toast.
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Clear();
                CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
                cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                cInfo.iShareType = (int)CLogFileManager.emOpengraphSendType.UpdateScoreOpengraph;
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);

                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
               

                StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(m_SendNMFacebookProfile, emRewardType.BoastScore));
                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast.GetComponent<CPopupBoast>().Click_ButtonClose();
                }

                string strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendBoast");
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                }

                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel)
            {
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Clear();
                CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
                cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                cInfo.iShareType = (int)CLogFileManager.emOpengraphSendType.UpdateLevelOpengraph;
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);


                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());

                StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(m_SendNMFacebookProfile, emRewardType.BoastLevel));

                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoast.GetComponent<CPopupBoast>().Click_ButtonClose();
                }

                string strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendBoast");
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                }
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            }
            else if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode)
            {
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Clear();
                CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
                cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
                cInfo.iShareType = (int)CLogFileManager.emOpengraphSendType.UpdateNewEpisodeOpengraph;
                SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);

                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
              

                StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(m_SendNMFacebookProfile, emRewardType.BoastEpisode));

                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoastFriendList != null)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBoastFriendList.GetComponent<CPopupBoastFriendList>().Reset_FriendList();
                }

                if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode != null)
                {
                    StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
                }

                string strMessage = CLocalizeManager.GetLocalizeText("ID_Toast_SendBoast");
                if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                {
                    SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
                }
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            }
            else
            {
                // Any other friend type is reported as an invite.
                StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoInviteToServer(string.Empty));
            }
        }
        else
        {
            // Boasts are posted again with the saved arguments up to three times: the count goes
            // 0, 1, 2, 3, and the fourth failure resets it and hides the indicator.
            if (_nRetryCount < 3)
            {
                _nRetryCount++;

                if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastScore || m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel || m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode)
                {
                    StartCoroutine(SendMessageForFacebook(_TempUserInfo, _TempstrMSG, _TempFriendType, _bTempUseImage));
                }
                else
                {
                    _nRetryCount = 0;
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
                }
            }
            else
            {
                _nRetryCount = 0;
                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
            }
        }
    }
  
    // Open graph posts only record the result. They do not depend on m_FriendType.
    private void OnPostOpenGraphUpdate(NMResult result)
    {
        StatusManager.Instance.LastResult = result;
    }

    // 에피소드 클리어.
    public IEnumerator Send_OpenGraphEpisodeClear(string strStage)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            yield break;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }

        if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode != null)
        {
            StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
        }

        // Set before the early exits, so the type stays EpisodeClear even when nothing is posted.
        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.EpisodeClear;

        int nCurrentStage = CFileManger.mcd_userInfo.iStage_current;
        int nEpisodelastStage = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrentStage - 1].iLine_Number;
        if (nEpisodelastStage == 15)
        {
            yield break;
        }

        // Wrapper flags record which share was sent last; this one marks episode clear.
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph = true;

        int nEpiCount = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrentStage - 1].iEpisode_Number;

        string strPic = string.Empty;
        string strMessage = string.Empty;
        try
        {
            strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_RescuedFriend"), nEpiCount);
        }
        catch (Exception ex)
        {
            Debug.LogError("FormatException : " + ex + " - " + "ID_OpenGraph_RescuedFriend");
        }

        string strFriendName = string.Empty;

        // Image index is the episode number minus 2: episode 3 reads entry 1. The character name
        // comes from CHARACTERDATA at the episode number itself.
        strPic = SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeClear[nEpiCount - 2].strURL;
        strFriendName = Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[nEpiCount].Text;

        string strEpisodelastStage = nEpisodelastStage + "";
        string strDesc = string.Empty;
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;

        // Even episodes use the DefeatedLevel text and odd ones DefeatedConst. A format error is
        // logged and leaves the description empty.
        if (nEpiCount % 2 == 0)
        {
            try
            {
                strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_DefeatedLevel"), strFriendName, strEpisodelastStage);
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_DefeatedLevel 1'");
            }
        }
        else
        {
            try
            {
                strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_DefeatedConst"), strFriendName, strEpisodelastStage);
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_DefeatedConst 2'");
            }
        }

        // When a coupon code exists, it is appended as "\n [ code ] \n" followed by the localized
        // usage line formatted with "5".
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            string strDesc2 = string.Empty;

            try
            {
                strDesc2 = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_CanUse'");
            }

            if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
            {
                strDesc = strDesc + "\n [ " + SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber + " ] \n" + strDesc2;
            }
        }

        // Open-graph posts use OnPostOpenGraphUpdate, so they write no share log here.
        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostOpenGraphUpdate);

        yield return 0;
    }

    // StageClear
    public void Send_OpenGraphStageCleared(string strStage, int nScore)
    {
        StartCoroutine(Cor_OpenGraphStageCleared(strStage, nScore));
    }

    /// <summary>
    /// Posts a stage-cleared story with stage, score and stars for a Facebook session, and records
    /// stage and score in the wrapper.
    /// </summary>
    public IEnumerator Cor_OpenGraphStageCleared(string strStage, int nScore)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            yield break;

        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = true;


        SingletonNotCreate<CLoginWrapper>.Instance.m_strStage = strStage;
        SingletonNotCreate<CLoginWrapper>.Instance.m_nScore = nScore;
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }

        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.StageClear;

        // int.Parse throws on a non-numeric stage, before the try block below. Stage "12" reads
        // listStageMapInfo[11].
        int nStageNum = int.Parse(strStage);
        string strScore = nScore + "";
        string strStar = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum - 1].strStage_star;
        string strStageNum = string.Empty;

        // A positive line type shows the stage as episode and turn, for example "3-4"; otherwise
        // the line number is shown.
        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum - 1].iLine_Type > 0)
        {
            strStageNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum - 1].iEpisode_Number + "-" + SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum - 1].iLine_Turn;
        }
        else
        {
            strStageNum = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum - 1].strLine_Number + string.Empty;
        }

        string strURL = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelCleared.strURL;
        string strPic = string.Empty;
        string strMessage = string.Empty;
        string strDesc = string.Empty;
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
        try
        {
            // The stage is inserted into the image URL template through string.Format.
            strPic = string.Format(strURL, strStage);
            strMessage = string.Empty;
            strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_LevelClearedText"), strStageNum, strScore, strStar);

            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
            {
                string strDesc2 = string.Empty;
                try
                {
                    strDesc2 = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
                }
                catch (Exception ex)
                {
                    Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_CanUse'");
                }

                if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
                {
                    strDesc = strDesc + "\n [ " + SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber + " ] \n" + strDesc2;
                }
            }

            NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostOpenGraphUpdate);

        }
        catch (ArgumentNullException ex)
        {
            throw new ArgumentNullException("Argument Null Exception.", ex);
        }

        yield return 0;
    }

    // 스테이지 클리어.
    public void Send_OpenGraphStageClear(string strStage, int nScore)
    {
        StartCoroutine(Cor_OpenGraphStageClear(strStage, nScore));
    }

    /// <summary>
    /// Posts a stage-clear story with a fixed image and a description of stage and score, for a
    /// Facebook session.
    /// </summary>
    public IEnumerator Cor_OpenGraphStageClear(string strStage, int nScore)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            yield break;

        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = true;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = true;


        SingletonNotCreate<CLoginWrapper>.Instance.m_strStage = strStage;
        SingletonNotCreate<CLoginWrapper>.Instance.m_nScore = nScore;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }
        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.StageClear;

        string strScore = nScore + "";
        string strPic = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelClear.strURL;
        string strMessage = CLocalizeManager.GetLocalizeText("ID_OpenGraph_LevelClear");
        string strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_ClearScore"), strStage, strScore);

        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            string strDesc2 = string.Empty;
            try
            {
                strDesc2 = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_CanUse'");
            }
            if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
            {
                strDesc = strDesc + "\n [ " + SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber + " ] \n" + strDesc2;
            }
        }

        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostOpenGraphUpdate);

        yield return 0;
    }

    // 새로운 에피소드.
    public void Send_OpenGraphNewEpisode(string strStage)
    {
        StartCoroutine(Cor_OpenGraphNewEpisode(strStage));
    }

    /// <summary>
    /// Posts an episode-unlock story and lowers the new-episode popup, for a Facebook session.
    /// </summary>
    public IEnumerator Cor_OpenGraphNewEpisode(string strStage)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            yield break;


        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = true;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = true;


        SingletonNotCreate<CLoginWrapper>.Instance.m_strStage = strStage;

        // 에피소드가 처음 열리면...
        // 에피소드 팝업 다운....
        if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode != null)
        {
            StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
        }

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }
        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.NewEpisode;

        // The episode number indexes the image list at nEpisodeNum - 2; episode 1 gives -1, which
        // CRule.OutOfRange reports, and the post is skipped.
        int nEpisodeNum = int.Parse(strStage);

        if (CRule.OutOfRange(nEpisodeNum - 2, SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeOpen))
             yield break;

        string strPic = SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeOpen[nEpisodeNum - 2].strURL;
        string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), nEpisodeNum);
        string strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), nEpisodeNum);

        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            string strDesc2 = string.Empty;
            try
            {
                strDesc2 = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_CanUse'");
            }
            if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
            {
                strDesc = strDesc + "\n [ " + SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber + " ] \n" + strDesc2;
            }
        }

        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostOpenGraphUpdate);

        yield return 0;
    }

    // 금관.
    public void Send_OpenGraphStageMaxNumber(string strStage, string strNumber)
    {
        StartCoroutine(Cor_OpenGraphStageMaxNumber(strStage, strNumber));
    }

    /// <summary>
    /// Posts a golden-crown story with stage and number, for a Facebook session, and stores both in
    /// the wrapper.
    /// </summary>
    public IEnumerator Cor_OpenGraphStageMaxNumber(string strStage, string strNumber)
    {
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            yield break;


        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = true;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = true;


        SingletonNotCreate<CLoginWrapper>.Instance.m_strStage = strStage;
        SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber = strNumber;
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }

        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.FirstCrownScore;

        string strPic = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphMaxScore.strURL;

        string strMessage = CLocalizeManager.GetLocalizeText("ID_OpenGraph_EarnedGoldenCrown");
        string strDesc = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_PassedGoldenCrown"), strStage, strNumber);
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            string strDesc2 = string.Empty;
            try
            {
                strDesc2 = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
            }
            catch (Exception ex)
            {
                Debug.LogError("FormatException : " + ex + "'ID_OpenGraph_CanUse'");
            }

            if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
            {
                strDesc = strDesc + "\n [ " + SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber + " ] \n" + strDesc2;
            }
        }

        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostOpenGraphUpdate);

        yield return 0;
    }

    /// <summary>
    /// 첫 로그인(NM)시, 친구들 Push. -> 친구에게 OpenGraph 테스트.
    /// </summary>
    public void Send_OpenGraphFriendFeed(string strName, Action<bool> OnCompletePost, CFileManger.mcd_FacebookUserInfo cFriendInfo = null)
    {
        m_bReciveFriendFeed = false;
        m_bSuccessFriendFeed = false;
        _onCompletePost = OnCompletePost;
        StartCoroutine(Cor_OpenGraphFriendFeed(strName, OnCompletePost, cFriendInfo));
    }

    public IEnumerator Cor_OpenGraphFriendFeed(string strName, Action<bool> OnCompletePost, CFileManger.mcd_FacebookUserInfo cFriendInfo = null)
    {
        _strFriendFeedName = strName;

        // Saved only when given, so a later call without a friend keeps the earlier one and its
        // retries use it.
        if(cFriendInfo != null)
            _cFriendFeedInfo = cFriendInfo;

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
        {
            yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
        }

        m_nOpenGraphType = (int)CLogFileManager.emSnapshotOpengraphSendType.FriendFeed;

        string strMessage;

        // Both branches format the same text with the player's nickname.
        if (cFriendInfo == null)
        {
            strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_FriendFeed"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
        }
        else
        {
            strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_FriendFeed"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
        }

        // The int overload of Random.Range excludes the upper bound, so any list entry can be
        // picked; the list must not be empty.
        int nRandom = UnityEngine.Random.Range(0, SingletonNotCreate<CFileManger>.Instance.listOpenGraphFriendFeed.Count);

        string strPic = SingletonNotCreate<CFileManger>.Instance.listOpenGraphFriendFeed[nRandom].strURL;
        string strLink = SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;

        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", string.Empty, OnPostFriendFeedUpdate);

        yield return 0;
    }

    // Open Graph 관련.
    private void OnPostFriendFeedUpdate(NMResult result)
    {
        StatusManager.Instance.LastResult = result;

        if (result.IsSuccess())
        {
            CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
            cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            cInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
            cInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
            cInfo.iShareType = m_nOpenGraphType;
            // The share count is read with default 1 and not changed here; the reward fields are
            // all 0 for a feed.
            int nCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
            cInfo.iGetRuby = 0;
            cInfo.iGetGold = 0;
            cInfo.iGetHeart = 0;
            cInfo.iGetCanvasHeart = 0;
            cInfo.iShareCount = nCount;
            cInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
            SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);
            SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();

            if (Singleton<MyInfo>.Instance.isOnline)
            {
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
                SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.friendFeed);
                StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
            }

            // Invoked once and cleared, so the retry path cannot report twice.
            if (_onCompletePost != null)
            {
                _onCompletePost(true);
                _onCompletePost = null;
            }
        }
        else if (result.Code == NMResult.NMRESULT_CODE_USER_CANCEL)
        {
            if (_onCompletePost != null)
            {
                _onCompletePost(false);
                _onCompletePost = null;
            }
        }
        else
        {
            // The counter is raised before the check: the fifth failure in a row reaches 5 and
            // reports false instead of retrying.
            m_nFeedRetryCount++;

            if (m_nFeedRetryCount < 5)
            {
                if (_cFriendFeedInfo != null)
                    Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost, _cFriendFeedInfo);
                else
                    Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost);
            }
            else
            {
                if (_onCompletePost != null)
                {
                    _onCompletePost(false);
                    _onCompletePost = null;
                }
            }
        }
    }

    /// <summary>
    /// String-based feed callback. Null data counts as a failure and follows the same retry rule;
    /// any other data is logged as a successful share.
    /// </summary>
    private void OnJSPostFriendFeedUpdate(string fbdata)
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);

        // Both flags are set before the data is checked, so they turn true even on a failed post.
        m_bReciveFriendFeed = true;

        if (!m_bSuccessFriendFeed)
        {
            m_bSuccessFriendFeed = true;
        }

        if (fbdata == null)
        {
            m_nFeedRetryCount++;

            if (m_nFeedRetryCount < 5)
            {
                if (_cFriendFeedInfo != null)
                    Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost, _cFriendFeedInfo);
                else
                    Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost);
            }
            else
            {
                if (_onCompletePost != null)
                {
                    _onCompletePost(false);
                    _onCompletePost = null;
                }
            }
        }
        else
        {
            // Received data resets the fail counter before the share record is written.
            m_nFailCount = 0;

            CLogFileManager.mcd_OpengraphSendInfo cInfo = new CLogFileManager.mcd_OpengraphSendInfo();
            cInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            cInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
            cInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
            cInfo.iShareType = m_nOpenGraphType;

            int nCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
            cInfo.iGetRuby = 0;
            cInfo.iGetGold = 0;
            cInfo.iGetHeart = 0;
            cInfo.iGetCanvasHeart = 0;
            cInfo.iShareCount = nCount;
            cInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
            SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cInfo);
            SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();

            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
                StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());

            SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.friendFeed);
            StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));

            if (_onCompletePost != null)
            {
                _onCompletePost(true);
                _onCompletePost = null;
            }
        }

        // Clears all four share flags in the wrapper on every result, so no open-graph type stays
        // marked after the feed.
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;
    }

    #endregion
}
