/*
 * Collects game analytics events into per-event queues held by CLogFileManager, writes each queue
 * to its file, and drains the queues to NMLog.SendGameLog. Each record goes out as a string-keyed
 * dictionary tagged with a group id and an event id. Most Set_ methods take a snapshot of user and
 * device state, append one record, save, and start the matching flush when logging is switched on
 * and the device is online. Other queues are filled outside this class and drained when a caller
 * starts the matching AllInfo coroutine. Each flush sends one record per frame and pauses a second
 * after every fifth send. It then removes the drained records from the queue and saves the file
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using Facebook.MiniJSON;

/// <summary>
/// Every coroutine here is started with this component's StartCoroutine. Unity stops such
/// coroutines when the component's GameObject is destroyed or deactivated, so a flush only finishes
/// while this object stays alive and active.
/// </summary>
public class CNewLogDataManager : SingletonNotCreate<CNewLogDataManager> {


    string urlLogServer = "http://gamelog.example";
    string strGameCode = "I_GameCode";
    string strLogId = "I_LogId";
    string strLogDetailId = "I_LogDetailId";
    string strChannelUserId = "I_ChannelUserId";
    string strPCSeq = "I_PCSeq";
    string strLogDes = "I_LogDes";
    string strConnectIP = "I_ConnectIP";
    string strSDKVersion = "I_SDKVersion";
    string strPID = "I_PID";
    string strFenretoGameCode = "block";

    /// <summary>
    /// One scratch list per queue, shared across calls on this instance. Each flush replaces its
    /// list with a new empty one when it starts. After emptying the queue, the flush appends the
    /// list's contents back, so anything in the list at that point survives the flush.
    /// </summary>
    List<CLogFileManager.mcd_LoginInfo> TempListLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();
    List<CLogFileManager.mcd_LogoutInfo> TempListLogoutInfo = new List<CLogFileManager.mcd_LogoutInfo>();
    List<CLogFileManager.mcd_CashChargeInfo> TempListCashChargeInfo = new List<CLogFileManager.mcd_CashChargeInfo>();
    List<CLogFileManager.mcd_CashExchangeInfo> TempListCashExchangeInfo = new List<CLogFileManager.mcd_CashExchangeInfo>();
    List<CLogFileManager.mcd_GameStartInfo> TempListGameStartInfo = new List<CLogFileManager.mcd_GameStartInfo>();
    List<CLogFileManager.mcd_GameEndInfo> TempListGameEndInfo = new List<CLogFileManager.mcd_GameEndInfo>();
    List<CLogFileManager.mcd_ItemBuyInfo> TempListItemBuyInfo = new List<CLogFileManager.mcd_ItemBuyInfo>();
    List<CLogFileManager.mcd_ItemLotteryInfo> TempListItemLotteryInfo = new List<CLogFileManager.mcd_ItemLotteryInfo>();
    List<CLogFileManager.mcd_InviteFriendInfo> TempListInviteFriendInfo = new List<CLogFileManager.mcd_InviteFriendInfo>();
    List<CLogFileManager.mcd_AttendInfo> TempListAttendInfo = new List<CLogFileManager.mcd_AttendInfo>();
    List<CLogFileManager.mcd_PresentInfo> TempListPresentInfo = new List<CLogFileManager.mcd_PresentInfo>();
    List<CLogFileManager.mcd_RankingInfo> TempListRankingInfo = new List<CLogFileManager.mcd_RankingInfo>();
    List<CLogFileManager.mcd_HeartSendInfo> TempListHeartSendInfo = new List<CLogFileManager.mcd_HeartSendInfo>();
    List<CLogFileManager.mcd_HeartRequestInfo> TempListHeartRequestInfo = new List<CLogFileManager.mcd_HeartRequestInfo>();
    List<CLogFileManager.mcd_EpisodeRequestInfo> TempListEpisodeRequestInfo = new List<CLogFileManager.mcd_EpisodeRequestInfo>();
    List<CLogFileManager.mcd_EpisodeSendInfo> TempListEpisodeSendInfo = new List<CLogFileManager.mcd_EpisodeSendInfo>();
    List<CLogFileManager.mcd_OpengraphSendInfo> TempListOpengraphSendInfo = new List<CLogFileManager.mcd_OpengraphSendInfo>();
    List<CLogFileManager.mcd_TutorialInfo> TempListTutorialInfo = new List<CLogFileManager.mcd_TutorialInfo>();
    /// <summary>
    /// Tutorial start and tutorial end use the same record type, mcd_TutorialInfo, but keep
    /// separate scratch lists and separate queues in CLogFileManager.
    /// </summary>
    List<CLogFileManager.mcd_TutorialInfo> TempListTutorialEndInfo = new List<CLogFileManager.mcd_TutorialInfo>();
    List<CLogFileManager.mcd_OpenEpisodeInfo> TempListOpenEpisodeInfo = new List<CLogFileManager.mcd_OpenEpisodeInfo>();
    List<CLogFileManager.mcd_RewardInfo> TempListRewardInfo = new List<CLogFileManager.mcd_RewardInfo>();
    List<CLogFileManager.mcd_AppStartInfo> TempListAppStartInfo = new List<CLogFileManager.mcd_AppStartInfo>();
    List<CLogFileManager.mcd_LoadingEndInfo> TempListLoadingEndInfo = new List<CLogFileManager.mcd_LoadingEndInfo>();
    List<CLogFileManager.mcd_PatchStartInfo> TempListPatchStartInfo = new List<CLogFileManager.mcd_PatchStartInfo>();
    List<CLogFileManager.mcd_PatchEndInfo> TempListPatchEndInfo = new List<CLogFileManager.mcd_PatchEndInfo>();
    List<CLogFileManager.mcd_UnityStartInfo> TempListUnityStartInfo = new List<CLogFileManager.mcd_UnityStartInfo>();
    List<CLogFileManager.mcd_UnityLoadInfo> TempListUnityLoadInfo = new List<CLogFileManager.mcd_UnityLoadInfo>();
    List<CLogFileManager.mcd_CharacterBuyInfo> TempListCharacterBuyInfo = new List<CLogFileManager.mcd_CharacterBuyInfo>();
    List<CLogFileManager.mcd_CharacterSellInfo> TempListCharacterSellInfo = new List<CLogFileManager.mcd_CharacterSellInfo>();
    List<CLogFileManager.mcd_CharacterChangeInfo> TempListCharacterChangeInfo = new List<CLogFileManager.mcd_CharacterChangeInfo>();
    List<CLogFileManager.mcd_WithdrawalInfo> TempListWithdrawalInfo = new List<CLogFileManager.mcd_WithdrawalInfo>();
    List<CLogFileManager.mcd_WithdrawalCancelInfo> TempListWithdrawalCancelInfo = new List<CLogFileManager.mcd_WithdrawalCancelInfo>();
    List<CLogFileManager.mcd_DGameStartInfo> TempListDGameStartInfo = new List<CLogFileManager.mcd_DGameStartInfo>();
    List<CLogFileManager.mcd_DGameEndInfo> TempListDGameEndInfo = new List<CLogFileManager.mcd_DGameEndInfo>();
    
    void Awake(){
        // Replaces the field initializer's value during Awake, so any read after Awake sees this
        // value instead of the initializer's.
        strFenretoGameCode = "mcs";
    }

    // Use this for initialization
    void Start () {
        // Keeps this object alive across scene loads. A flush started in one scene can therefore
        // keep running after the game switches scenes, because its coroutine lives on this object
        // and not on the caller.
        DontDestroyOnLoad(this);
	}

    public string GetNowTime()
    {
        // DateTime.Now is local device time with no zone offset, and HH gives a 24-hour clock, so
        // every stamp has 19 characters. In a custom format string ':' stands for the current
        // culture's time separator, while '-' is copied literally.
        string strNowTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        return strNowTime;
    }

    public string GetMarket()
    {
        // The result starts empty, so any eMyOS value other than the three checked below returns
        // an empty market string.
        string strMarketName = string.Empty;

        // iPhone maps to "A", Android to "G" and Windows to "F". The checks are exclusive, so only
        // the first matching branch runs.
        if (Singleton<MyInfo>.Instance.myOS == eMyOS.iPhonePlayer)
        {
            strMarketName = "A";
        }
        else if (Singleton<MyInfo>.Instance.myOS == eMyOS.AndroidPlayer)
        {
            strMarketName = "G";
        }
        else if( Singleton<MyInfo>.Instance.myOS == eMyOS.WindowPlayer ){
            strMarketName = "F";
        }

        return strMarketName;
    }

    public string GetMyIP() {
        // Reads the local address from Unity's legacy Network API. A null address is replaced with
        // "-1", so callers always receive a non-null string.
        string strIP = Network.player.ipAddress;

        if ( strIP == null ) {
            strIP = "-1";
        }

        return strIP;
    }

    public int GetLoginType()
    {
        // The result depends on the online flag first: online with Facebook login gives 1, online
        // without it gives 0, and offline gives 2 no matter what the login wrapper reports.
        int iLoginType = 0;

        if (Singleton<MyInfo>.Instance.isOnline)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            {
                iLoginType = 1;
            }
            else
            {
                iLoginType = 0;
            }
        }
        else
        {
            iLoginType = 2;
        }

        return iLoginType;
    }
    public int GetChannelType()
    {
        // The checks run in a different order from GetLoginType. Facebook login is tested first
        // and gives 1 even when MyInfo reports offline. A non-Facebook session gives 0 when online
        // and 5 otherwise.
        int iChannelType = 0;

        if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            iChannelType = 1;
        }
        else if( Singleton<MyInfo>.Instance.isOnline )
        {
            iChannelType = 0;
        }
        else
        {
            iChannelType = 5;
        }

        return iChannelType;
    }

    // 가입
    public IEnumerator Log_SendJoinToServer( CLogFileManager.mcd_JoinInfo LogInfo )
    {
        // Sends the join record that the caller passes in, straight away as group 1, event 1,
        // without going through a queue. The stored join record is then replaced with a new one
        // whose time is "-1" and saved.
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", LogInfo.strNow_Time);
        logDataDIc.Add("Hashed_talk_user_id", LogInfo.strUserId);
        // Like every send in this class, the user key is read from CFileManger.mcd_userInfo at the
        // moment of sending and is not stored in the record.
        NMLog.SendGameLog(1, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        CLogFileManager.mcd_JoinInfo TempLogInfo = new CLogFileManager.mcd_JoinInfo();
        TempLogInfo.strNow_Time = "-1";
        SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo = TempLogInfo;
        SingletonNotCreate<CLogFileManager>.Instance.SaveJoinInfoFile();

        // Everything before this yield runs in the coroutine's first step. The send, the reset and
        // the save therefore all happen in the frame the coroutine is started; the yield only
        // holds back a waiting caller by one frame.
        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 로그인
    public void Set_LoginLog( bool bOffline )
    {
        // Loads the login queue file before appending, and saves right after appending. The new
        // record is therefore persisted even when no flush follows, for example when bOffline is
        // true or m_bSendLog is false.
        SingletonNotCreate<CLogFileManager>.Instance.LoadLoginInfoFile();

        CLogFileManager.mcd_LoginInfo InLoginInfo = new CLogFileManager.mcd_LoginInfo();
        InLoginInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        // The language code is read through CEncPlayerPreData under MyGameInfo's language key,
        // with m_LanguageDefalut passed as the second argument.
        InLoginInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        InLoginInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        // GetLoginType yields 1, 0 or 2 from the online and Facebook flags.
        InLoginInfo.iLogin_Type = SingletonNotCreate<CNewLogDataManager>.Instance.GetLoginType();
        
        // The long balances are cast to int. In C#'s default unchecked context, a balance above
        // 2147483647 wraps to a negative value instead of throwing.
        InLoginInfo.iRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
        InLoginInfo.iGold = (int)CFileManger.mcd_userInfo.lUser_gold;
        InLoginInfo.iHeart = CFileManger.mcd_userInfo.iHeart;

        int iMaxStage = CFileManger.mcd_userInfo.iStage_max;
        // Integer division by 15 turns the highest stage into an episode number. Max stages 0 to
        // 14 give 0, 15 to 29 give 1, and a max stage of 31 gives 2.
        int iEpisodeNum = iMaxStage / 15;
        InLoginInfo.iEpisodeNum = iEpisodeNum;
        InLoginInfo.iCurrentStage = CFileManger.mcd_userInfo.iStage_current;
        InLoginInfo.iMaxStage = iMaxStage;
        // The three crown counts are always recorded as 0 by this method.
        InLoginInfo.iCrownGold = 0;
        InLoginInfo.iCrownSilver = 0;
        InLoginInfo.iCrownBronze = 0;
        // The character index is the costume dress index that CFileManger reports at the moment of
        // the snapshot.
        InLoginInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex() ;

        SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Add(InLoginInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoginInfoFile();

        // Flushing needs both the scene manager's m_bSendLog switch and a false bOffline. This
        // path takes the offline state from its caller, while most other Set_ methods read
        // MyInfo.isOnline.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && !bOffline)
        {
            // The enumerator is built on the singleton instance but scheduled on this component,
            // so the flush runs on the object that Start keeps across scene loads.
            StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendLoginAllInfo() );
        }
    }
    /// <summary>
    /// This is the shared flush pattern used by every AllInfo coroutine below, except that those
    /// empty their whole queue after the loop, while this one removes only the records it sent.
    /// </summary>
    public IEnumerator Log_SendLoginAllInfo() {
        // nCount counts only records actually sent. Null slots skipped below do not advance it, so
        // they have no effect on when the pauses fall.
        int nCount = 0;

        // A new empty list replaces the field each flush. What gets re-added later is only what
        // something put into this field while the flush was running.
        TempListLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();

        CLogFileManager.mcd_LoginInfo InLoginInfo = null;
        // The count is read once. Records appended while this coroutine is waiting are not
        // visited; they stay in the queue for a later batch.
        List<CLogFileManager.mcd_LoginInfo> SentLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Count;
        for (int i = 0; i < listCount; i++ )
        {
            // Cleared on every pass, so a lookup that throws leaves null and the slot is skipped.
            // Without this, the previous record would still be in the variable and would be sent a
            // second time.
            InLoginInfo = null;
            // listCount was fixed before the loop. If the queue holds fewer entries by the time
            // index i is read, the indexer throws ArgumentOutOfRangeException, which is logged
            // here and becomes a skipped slot.
            try
            {
                InLoginInfo = SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo[i];
            }
            catch (Exception e)
            {
                Debug.LogError("devlog Log_SendLoginAllInfo e : " + e.Message.ToString());
            }

            // A null slot, whether from a failed lookup or a null entry in the queue, is neither
            // sent, nor tracked for removal, nor counted.
            if (InLoginInfo == null)
            {
                continue;
            }

            // List.Remove below uses the record type's default equality and takes out one matching
            // entry per call. A record object queued twice is therefore sent twice and removed
            // twice.
            SentLoginInfo.Add(InLoginInfo);
            // yield return StartCoroutine waits for the send coroutine to finish, which takes one
            // frame because it ends on yield return 0. Records therefore leave at most one per
            // frame and in queue order.
            yield return StartCoroutine(Log_SendLoginToServer(InLoginInfo));

            // nCount is tested before it is incremented. With 12 records the one-second pauses
            // fall after the 6th and 11th sends (nCount 5 and 10), not after the 5th and 10th.
            if (nCount % 5 == 0 && nCount != 0)
            {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The records sent in this pass leave the queue whether or not each SendGameLog call
        // delivered its record. Adding back the empty Temp list and saving then leaves on disk
        // only the records appended meanwhile.
        foreach (CLogFileManager.mcd_LoginInfo SentInfo in SentLoginInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Remove(SentInfo);
        }
        foreach (CLogFileManager.mcd_LoginInfo TempInfo in TempListLoginInfo )
        {
            SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoginInfoFile();

        // One more frame passes here before a caller yielding on this flush resumes.
        yield return 0;
    }
    /// <summary>
    /// Builds the login payload from the record's string members (type, balances, stage fields,
    /// user type) and sends it as group 1, event 2. The int fields set in Set_LoginLog are not read
    /// directly here.
    /// </summary>
    public IEnumerator Log_SendLoginToServer(CLogFileManager.mcd_LoginInfo LoginInfo)
    {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        // Dictionary.Add throws on a duplicate key, so each key may appear only once per payload
        // in this and every other send method.
        logDataDIc.Add("Now", LoginInfo.strNow_Time);
        logDataDIc.Add("Type", LoginInfo.strLogin_Type);
        logDataDIc.Add("MyRuby", LoginInfo.strRuby);
        logDataDIc.Add("MyGold", LoginInfo.strGold);
        logDataDIc.Add("MyHeart", LoginInfo.strHeart);
        logDataDIc.Add("StageEpisode", LoginInfo.strEpisodeNum );
        logDataDIc.Add("StageCurrent", LoginInfo.strCurrentStage);
        logDataDIc.Add("StageMax", LoginInfo.strMaxStage);
        logDataDIc.Add("UserType", LoginInfo.strUserType);
        // The user number is taken at send time, so a record queued under one user and flushed
        // after strUser_no changes is sent under the new number.
        NMLog.SendGameLog(1, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 로그아웃
    public void Set_LogoutLog( bool bOffline ) {
        // Uses the same load, append and save order as the login path. A logout record captures
        // the time, language, OS and the three balances, but no login type or stage data.
        SingletonNotCreate<CLogFileManager>.Instance.LoadLogoutInfoFile();

        CLogFileManager.mcd_LogoutInfo InLogoutInfo = new CLogFileManager.mcd_LogoutInfo();
        InLogoutInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        InLogoutInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        InLogoutInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        // The same long-to-int casts as in Set_LoginLog apply, with the same wrap above
        // int.MaxValue.
        InLogoutInfo.iRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
        InLogoutInfo.iGold = (int)CFileManger.mcd_userInfo.lUser_gold;
        InLogoutInfo.iHeart = CFileManger.mcd_userInfo.iHeart;

        SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Add(InLogoutInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveLogoutInfoFile();

        // Like the login path, this relies on the caller's bOffline flag instead of
        // MyInfo.isOnline.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && !bOffline )
        {
            StartCoroutine( Log_SendLogoutAllInfo() );
        }
    }
    /// <summary>
    /// Drains listLogoutInfo. It does not track which records it sent, because the whole queue is
    /// cleared after the loop.
    /// </summary>
    public IEnumerator Log_SendLogoutAllInfo() {
        int nCount = 0;

        TempListLogoutInfo = new List<CLogFileManager.mcd_LogoutInfo>();

        CLogFileManager.mcd_LogoutInfo InLogoutInfo = null;
        // Snapshot of the queue length. The loop visits at most the records present when the flush
        // began, however many are appended during its waits.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Count;
        for (int i = 0; i < listCount; i++) {
            // Reset each pass for the same reason as in the login flush: a failed lookup must not
            // resend the previous record.
            InLogoutInfo = null;
            try {
                InLogoutInfo = SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InLogoutInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendLogoutToServer(InLogoutInfo));

            // With five or fewer records there is no pause at all. The first pause needs nCount 5,
            // which is only reached on the sixth send.
            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Clear takes out every record in the queue, including any appended while this coroutine
        // waited between sends. Only the scratch list's contents are put back before the save.
        SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Clear();
        foreach (CLogFileManager.mcd_LogoutInfo TempInfo in TempListLogoutInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Add( TempInfo );
        }
        // The clear and the save run only after the whole loop. If the coroutine is stopped
        // midway, for example because this object is destroyed, the queue and its file still hold
        // every record, including those already sent.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLogoutInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Logout payload: the time plus the three balance strings, sent as group 1, event 3.
    /// </summary>
    public IEnumerator Log_SendLogoutToServer(CLogFileManager.mcd_LogoutInfo LogoutInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", LogoutInfo.strNow_Time);
        logDataDIc.Add("MyRuby", LogoutInfo.strRuby);
        logDataDIc.Add("MyGold", LogoutInfo.strGold);
        logDataDIc.Add("MyHeart", LogoutInfo.strHeart);
        NMLog.SendGameLog(1, 3, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 탈퇴
    public void Set_WithdrawalLog() {
        // Records only the time. From here on, every Set_ method except Set_AppStartLog starts its
        // flush when m_bSendLog is set and MyInfo.isOnline is true.
        SingletonNotCreate<CLogFileManager>.Instance.LoadWithdrawalInfoFile();

        CLogFileManager.mcd_WithdrawalInfo InWithdrawalInfo = new CLogFileManager.mcd_WithdrawalInfo();
        InWithdrawalInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        // The record is appended and saved before any online check, so an offline withdrawal stays
        // queued until some later flush of this queue.
        SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalInfo.Add(InWithdrawalInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveWithdrawalInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(Log_sendWithdrawalAllInfo());
        }
    }
    /// <summary>
    /// Drains listWithdrawalInfo. Each record becomes a group 1, event 4 event that carries only
    /// its time.
    /// </summary>
    public IEnumerator Log_sendWithdrawalAllInfo() {
        int nCount = 0;

        TempListWithdrawalInfo = new List<CLogFileManager.mcd_WithdrawalInfo>();

        CLogFileManager.mcd_WithdrawalInfo InWithdrawalInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InWithdrawalInfo = null;
            // The catch takes any exception from the lookup, not only a bad index, and logs its
            // message through Debug.LogError.
            try {
                InWithdrawalInfo = SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalInfo[i];
            }
            catch ( Exception e ) {
                Debug.LogError("devlog Log_SendWithdrawalAllInfo e : " + e.Message.ToString());
            }

            if (InWithdrawalInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendWithdrawalToServer(InWithdrawalInfo));

            // The pause check comes after the send, so a pause delays the next record rather than
            // the current one.
            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Clearing must come before the re-add. In the reverse order the scratch list's records
        // would be cleared together with the sent ones.
        SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalInfo.Clear();
        foreach (CLogFileManager.mcd_WithdrawalInfo TempInfo in TempListWithdrawalInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveWithdrawalInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Withdrawal payload: only the time, as group 1, event 4.
    /// </summary>
    public IEnumerator Log_SendWithdrawalToServer(CLogFileManager.mcd_WithdrawalInfo WithdrawalInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", WithdrawalInfo.strNow_Time);
        NMLog.SendGameLog(1, 4, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 탈퇴취소
    public void Set_WithdrawalCancelCancelLog() {
        // Mirrors Set_WithdrawalLog for the cancel queue. The record holds only the time, is saved
        // before any flush, and is flushed when online with m_bSendLog set.
        SingletonNotCreate<CLogFileManager>.Instance.LoadWithdrawalCancelInfoFile();

        CLogFileManager.mcd_WithdrawalCancelInfo InWithdrawalCancelInfo = new CLogFileManager.mcd_WithdrawalCancelInfo();
        InWithdrawalCancelInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalCancelInfo.Add(InWithdrawalCancelInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveWithdrawalCancelInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(Log_sendWithdrawalCancelAllInfo());
        }
    }
    /// <summary>
    /// A caller that yields on this coroutine resumes only after every record has been sent, the
    /// queue cleared and the file saved.
    /// </summary>
    public IEnumerator Log_sendWithdrawalCancelAllInfo() {
        int nCount = 0;

        TempListWithdrawalCancelInfo = new List<CLogFileManager.mcd_WithdrawalCancelInfo>();

        CLogFileManager.mcd_WithdrawalCancelInfo InWithdrawalCancelInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalCancelInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InWithdrawalCancelInfo = null;
            try {
                InWithdrawalCancelInfo = SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalCancelInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendWithdrawalCancelAllInfo e : " + e.Message.ToString());
            }

            if (InWithdrawalCancelInfo == null) {
                continue;
            }

            // Each send finishes before the next lookup, so the queue cannot be read ahead of what
            // has already been sent.
            yield return StartCoroutine(Log_SendWithdrawalCancelToServer(InWithdrawalCancelInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalCancelInfo.Clear();
        foreach (CLogFileManager.mcd_WithdrawalCancelInfo TempInfo in TempListWithdrawalCancelInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listWithdrawalCancelInfo.Add(TempInfo);
        }
        // An empty queue gives listCount 0. Nothing is sent, but the clear and the save still run
        // and rewrite the file with an empty queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveWithdrawalCancelInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Withdrawal-cancel payload: only the time, as group 1, event 5.
    /// </summary>
    public IEnumerator Log_SendWithdrawalCancelToServer(CLogFileManager.mcd_WithdrawalCancelInfo WithdrawalCancelInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", WithdrawalCancelInfo.strNow_Time);
        NMLog.SendGameLog(1, 5, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }

    
    //------------------------------------------------------------------------ 로그 : 패치시작
    public void Set_PatchStartLog()
    {
        // The OS comes from MyInfo and the patch count is always an empty string, so only the time
        // and that empty count reach the payload.
        SingletonNotCreate<CLogFileManager>.Instance.LoadPatchStartInfoFile();

        CLogFileManager.mcd_PatchStartInfo InPatchStartInfo = new CLogFileManager.mcd_PatchStartInfo();
        InPatchStartInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        InPatchStartInfo.iPatch_OS = Singleton<MyInfo>.Instance.myOS;
        InPatchStartInfo.strPatch_Count = string.Empty;

        SingletonNotCreate<CLogFileManager>.Instance.listPatchStartInfo.Add(InPatchStartInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SavePatchStartInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(Log_SendPatchStartAllInfo());
        }
    }
    /// <summary>
    /// Drains listPatchStartInfo into group 1, event 6 events.
    /// </summary>
    public IEnumerator Log_SendPatchStartAllInfo()
    {
        int nCount = 0;

        TempListPatchStartInfo = new List<CLogFileManager.mcd_PatchStartInfo>();

        CLogFileManager.mcd_PatchStartInfo InPatchStartInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listPatchStartInfo.Count;
        // Indexing instead of foreach lets the queue change during the waits. A foreach over a
        // List<T> would throw InvalidOperationException on the next step after any Add or Remove.
        for (int i = 0; i < listCount; i++)
        {
            InPatchStartInfo = null;
            try
            {
                InPatchStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listPatchStartInfo[i];
            }
            catch (Exception e)
            {
                Debug.LogError("devlog Log_SendPatchStartAllInfo e : " + e.Message.ToString());
            }

            if (InPatchStartInfo == null)
            {
                continue;
            }

            // The send coroutine finishes before this flush moves on, so events from this queue
            // arrive in the order they were queued.
            yield return StartCoroutine(Log_SendPatchStartToServer(InPatchStartInfo));

            if (nCount % 5 == 0 && nCount != 0)
            {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Records appended during this flush's waits are cleared here along with the sent ones.
        SingletonNotCreate<CLogFileManager>.Instance.listPatchStartInfo.Clear();
        foreach (CLogFileManager.mcd_PatchStartInfo TempInfo in TempListPatchStartInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listPatchStartInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SavePatchStartInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Patch-start payload: the time and the patch count, as group 1, event 6.
    /// </summary>
    public IEnumerator Log_SendPatchStartToServer(CLogFileManager.mcd_PatchStartInfo PatchStartInfo)
    {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", PatchStartInfo.strNow_Time);
        logDataDIc.Add("PatchCount", PatchStartInfo.strPatch_Count);
        NMLog.SendGameLog(1, 6, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 패치완료
    public void Set_PatchEndLog()
    {
        // Patch time and patch count are both stored as empty strings, so the PatchTime and
        // PatchCount keys carry empty values when sent.
        SingletonNotCreate<CLogFileManager>.Instance.LoadPatchEndInfoFile();

        CLogFileManager.mcd_PatchEndInfo InPatchEndInfo = new CLogFileManager.mcd_PatchEndInfo();
        InPatchEndInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        InPatchEndInfo.iPatch_OS = Singleton<MyInfo>.Instance.myOS;
        InPatchEndInfo.strPatch_Time = string.Empty;
        InPatchEndInfo.strPatch_Count = string.Empty;

        SingletonNotCreate<CLogFileManager>.Instance.listPatchEndInfo.Add(InPatchEndInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SavePatchEndInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(Log_SendPatchEndAllInfo());
        }
    }
    /// <summary>
    /// Drains listPatchEndInfo into group 1, event 7 events.
    /// </summary>
    public IEnumerator Log_SendPatchEndAllInfo()
    {
        int nCount = 0;

        TempListPatchEndInfo = new List<CLogFileManager.mcd_PatchEndInfo>();

        CLogFileManager.mcd_PatchEndInfo InPatchEndInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listPatchEndInfo.Count;
        for (int i = 0; i < listCount; i++)
        {
            InPatchEndInfo = null;
            try
            {
                InPatchEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listPatchEndInfo[i];
            }
            catch (Exception e)
            {
                Debug.LogError("devlog Log_SendPatchEndAllInfo e : " + e.Message.ToString());
            }

            if (InPatchEndInfo == null)
            {
                continue;
            }

            yield return StartCoroutine(Log_SendPatchEndToServer(InPatchEndInfo));

            // Timing for a full flush of N records: about N frames plus floor((N - 1) / 5)
            // seconds. For example, 20 records pause after the 6th, 11th and 16th sends, so about
            // 3 seconds in all.
            if (nCount % 5 == 0 && nCount != 0)
            {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The file is rewritten only by the save after this; until then the file still lists the
        // records already sent.
        SingletonNotCreate<CLogFileManager>.Instance.listPatchEndInfo.Clear();
        foreach (CLogFileManager.mcd_PatchEndInfo TempInfo in TempListPatchEndInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listPatchEndInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SavePatchEndInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Patch-end payload: time, patch time and patch count, as group 1, event 7.
    /// </summary>
    public IEnumerator Log_SendPatchEndToServer(CLogFileManager.mcd_PatchEndInfo PatchEndInfo)
    {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", PatchEndInfo.strNow_Time);
        logDataDIc.Add("PatchTime", PatchEndInfo.strPatch_Time);
        logDataDIc.Add("PatchCount", PatchEndInfo.strPatch_Count);
        NMLog.SendGameLog(1, 7, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 앱시작
    public void Set_AppStartLog() {
        // Queues an app-start record with only the time and saves it. No flush is started here, so
        // these records wait until a caller runs Log_SendAppStartAllInfo.
        SingletonNotCreate<CLogFileManager>.Instance.LoadAppStartInfoFile();

        CLogFileManager.mcd_AppStartInfo InAppStartInfo = new CLogFileManager.mcd_AppStartInfo();
        InAppStartInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Add(InAppStartInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveAppStartInfoFile();
    }
    /// <summary>
    /// Drains listAppStartInfo. Since Set_AppStartLog never starts this, the queue can hold several
    /// app starts by the time it runs, and all of them go out in one pass.
    /// </summary>
    public IEnumerator Log_SendAppStartAllInfo() {
        int nCount = 0;

        TempListAppStartInfo = new List<CLogFileManager.mcd_AppStartInfo>();

        CLogFileManager.mcd_AppStartInfo InAppStartInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InAppStartInfo = null;
            try {
                InAppStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendAppStartAllInfo e : " + e.Message.ToString());
            }

            if (InAppStartInfo == null) {
                continue;
            }

            // The pacing is the same as in the other flushes: one record per frame and one-second
            // pauses once six or more records have gone.
            yield return StartCoroutine(Log_SendAppStartToServer(InAppStartInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Clear and re-add happen in the frame the loop ends, with no yield in between, so nothing
        // else can change the queue during that step.
        SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Clear();
        foreach (CLogFileManager.mcd_AppStartInfo TempInfo in TempListAppStartInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveAppStartInfoFile();

        yield return 0;
    }
    /// <summary>
    /// App-start payload: only the time, as group 1, event 8.
    /// </summary>
    public IEnumerator Log_SendAppStartToServer(CLogFileManager.mcd_AppStartInfo AppStartInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", AppStartInfo.strNow_Time);
        // App-start events use the literal user key "-1" instead of strUser_no, so they do not
        // depend on a user record being loaded.
        NMLog.SendGameLog(1, 8, "-1", logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 로딩완료
    public void Set_LoadingEndLog() {
        // Follows the same load, append and save order as the other Set_ methods.
        SingletonNotCreate<CLogFileManager>.Instance.LoadLoadingEndInfoFile();

        CLogFileManager.mcd_LoadingEndInfo InLoadingEndInfo = new CLogFileManager.mcd_LoadingEndInfo();
        InLoadingEndInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        // Concatenating with string.Empty turns GetChannelType's int into text. A Facebook login
        // gives "1", an online non-Facebook session gives "0", and anything else gives "5".
        InLoadingEndInfo.strChannel_Type = string.Empty + GetChannelType();

        SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Add(InLoadingEndInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoadingEndInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(Log_SendLoadingEndAllInfo());
        }
    }
    /// <summary>
    /// Drains listLoadingEndInfo into group 1, event 9 events.
    /// </summary>
    public IEnumerator Log_SendLoadingEndAllInfo() {
        int nCount = 0;

        TempListLoadingEndInfo = new List<CLogFileManager.mcd_LoadingEndInfo>();

        CLogFileManager.mcd_LoadingEndInfo InLoadingEndInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InLoadingEndInfo = null;
            try {
                InLoadingEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendLoadingEndAllInfo e : " + e.Message.ToString());
            }

            if (InLoadingEndInfo == null) {
                continue;
            }

            // The send is awaited, so at most one record from this queue is in flight per frame.
            yield return StartCoroutine(Log_SendLoadingEndToServer(InLoadingEndInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Records appended while this flush waited are removed by this Clear as well.
        SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Clear();
        foreach (CLogFileManager.mcd_LoadingEndInfo TempInfo in TempListLoadingEndInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoadingEndInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Loading-end payload: only the time, as group 1, event 9.
    /// </summary>
    public IEnumerator Log_SendLoadingEndToServer(CLogFileManager.mcd_LoadingEndInfo LoadingEndInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", LoadingEndInfo.strNow_Time);
        NMLog.SendGameLog(1, 9, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 유니티시작
    public void Set_UnityStartLog() {
        // The browser type is always stored as an empty string, and it is sent under the Agent
        // key.
        SingletonNotCreate<CLogFileManager>.Instance.LoadUnityStartInfoFile();

        CLogFileManager.mcd_UnityStartInfo InUnityStartInfo = new CLogFileManager.mcd_UnityStartInfo();
        InUnityStartInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        InUnityStartInfo.strBrowser_Type = string.Empty;

        SingletonNotCreate<CLogFileManager>.Instance.listUnityStartInfo.Add(InUnityStartInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveUnityStartInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline) {
            StartCoroutine(Log_SendUnityStartAllInfo());
        }
    }
    /// <summary>
    /// Drains listUnityStartInfo into group 1, event 101 events.
    /// </summary>
    public IEnumerator Log_SendUnityStartAllInfo() {
        int nCount = 0;

        TempListUnityStartInfo = new List<CLogFileManager.mcd_UnityStartInfo>();

        CLogFileManager.mcd_UnityStartInfo InUnityStartInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listUnityStartInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InUnityStartInfo = null;
            try {
                // A lookup at an index past the current end throws, is logged and skipped, and the
                // loop goes on to the next index.
                InUnityStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listUnityStartInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendUnityStartAllInfo e : " + e.Message.ToString());
            }

            if (InUnityStartInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendUnityStartToServer(InUnityStartInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The scratch list was reset at the top of this coroutine, so the re-add after Clear puts
        // back only what was added to it during the flush.
        SingletonNotCreate<CLogFileManager>.Instance.listUnityStartInfo.Clear();
        foreach (CLogFileManager.mcd_UnityStartInfo TempInfo in TempListUnityStartInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listUnityStartInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveUnityStartInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Unity-start payload: the time and the Agent value, as group 1, event 101.
    /// </summary>
    public IEnumerator Log_SendUnityStartToServer(CLogFileManager.mcd_UnityStartInfo UnityStartInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", UnityStartInfo.strNow_Time);
        logDataDIc.Add("Agent", UnityStartInfo.strBrowser_Type);
        NMLog.SendGameLog(1, 101, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 유니티로딩
    public void Set_UnityLoadLog() {
        // The browser type is fixed to the string "0" for Unity-load records.
        SingletonNotCreate<CLogFileManager>.Instance.LoadUnityLoadInfoFile();

        CLogFileManager.mcd_UnityLoadInfo InUnityLoadInfo = new CLogFileManager.mcd_UnityLoadInfo();
        InUnityLoadInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        InUnityLoadInfo.strBrowser_Type = "0";

        SingletonNotCreate<CLogFileManager>.Instance.listUnityLoadInfo.Add(InUnityLoadInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveUnityLoadInfoFile();

        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline) {
            StartCoroutine(Log_SendUnityLoadAllInfo());
        }
    }
    /// <summary>
    /// Drains listUnityLoadInfo into group 1, event 102 events.
    /// </summary>
    public IEnumerator Log_SendUnityLoadAllInfo() {
        int nCount = 0;

        TempListUnityLoadInfo = new List<CLogFileManager.mcd_UnityLoadInfo>();

        CLogFileManager.mcd_UnityLoadInfo InUnityLoadInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listUnityLoadInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InUnityLoadInfo = null;
            try {
                InUnityLoadInfo = SingletonNotCreate<CLogFileManager>.Instance.listUnityLoadInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendUnityLoadAllInfo e : " + e.Message.ToString());
            }

            if (InUnityLoadInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendUnityLoadToServer(InUnityLoadInfo));

            // Pauses use WaitForSeconds, which runs on scaled game time, so setting Time.timeScale
            // to 0 would hold the flush at its next pause.
            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        SingletonNotCreate<CLogFileManager>.Instance.listUnityLoadInfo.Clear();
        foreach (CLogFileManager.mcd_UnityLoadInfo TempInfo in TempListUnityLoadInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listUnityLoadInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveUnityLoadInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Unity-load payload: the time and the Agent value "0", as group 1, event 102.
    /// </summary>
    public IEnumerator Log_SendUnityLoadToServer(CLogFileManager.mcd_UnityLoadInfo UnityLoadInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", UnityLoadInfo.strNow_Time);
        logDataDIc.Add("Agent", UnityLoadInfo.strBrowser_Type);
        NMLog.SendGameLog(1, 102, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 젬충전
    public IEnumerator Log_SendCashChargeAllInfo() {
        // Drains listCashChargeInfo, which no method of this class appends to. The coroutine runs
        // only when a caller starts it.
        int nCount = 0;

        TempListCashChargeInfo = new List<CLogFileManager.mcd_CashChargeInfo>();

        CLogFileManager.mcd_CashChargeInfo InCashChargeInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InCashChargeInfo = null;
            try {
                InCashChargeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InCashChargeInfo == null) {
                continue;
            }

            // Each charge record is sent on its own, one per frame, in queue order.
            yield return StartCoroutine(Log_SendCashChargeToServer(InCashChargeInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The charge queue is emptied after the pass, even though nothing here checks whether
        // SendGameLog delivered each record.
        SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Clear();
        foreach (CLogFileManager.mcd_CashChargeInfo TempInfo in TempListCashChargeInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveCashChargeInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Charge payload under group 200, event 1: market, amount paid, item, ruby gained and the two
    /// transaction ids.
    /// </summary>
    public IEnumerator Log_SendCashChargeToServer(CLogFileManager.mcd_CashChargeInfo CashChargeInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", CashChargeInfo.strNow_Time);
        logDataDIc.Add("Market", CashChargeInfo.strMarket);
        logDataDIc.Add("PayAmount", CashChargeInfo.strPayAmount);
        logDataDIc.Add("ItemIdx", CashChargeInfo.strItemIdx);
        logDataDIc.Add("GetRuby", CashChargeInfo.strGetRuby);
        // ReceiveUserID is always sent as an empty string, whatever the record holds.
        logDataDIc.Add("ReceiveUserID", string.Empty );
        logDataDIc.Add("TID", CashChargeInfo.strTID);
        logDataDIc.Add("MarketTID", CashChargeInfo.strMarketTID);

        NMLog.SendGameLog(200, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 젬교환
    public IEnumerator Log_SendCashExchangeAllInfo() {
        // Drains listCashExchangeInfo, which is filled outside this class. The coroutine runs only
        // when a caller starts it.
        int nCount = 0;

        TempListCashExchangeInfo = new List<CLogFileManager.mcd_CashExchangeInfo>();

        CLogFileManager.mcd_CashExchangeInfo InCashExchangeInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InCashExchangeInfo = null;
            try {
                InCashExchangeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InCashExchangeInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendCashExchangeToServer(InCashExchangeInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // After the clear, the queue holds only what the scratch list held at this point, and the
        // save writes that.
        SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Clear();
        foreach (CLogFileManager.mcd_CashExchangeInfo TempInfo in TempListCashExchangeInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveCashExchangeInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Exchange payload under group 200, event 2: item, ruby used, stage and hearts gained.
    /// </summary>
    public IEnumerator Log_SendCashExchangeToServer(CLogFileManager.mcd_CashExchangeInfo CashExchangeInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", CashExchangeInfo.strNow_Time);
        logDataDIc.Add("ItemIdx", CashExchangeInfo.strItemIdx);
        logDataDIc.Add("UseRuby", CashExchangeInfo.strUseRuby);
        logDataDIc.Add("Stage", CashExchangeInfo.strStage);
        logDataDIc.Add("GetHeart", CashExchangeInfo.strGetHeart);

        NMLog.SendGameLog(200, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 상점화면 첫열기
    public IEnumerator Log_SendShopFirstOpenToServer(CLogFileManager.mcd_FirstOpenInfo FirstOpenInfo) {
        // Sends one first-open record as group 200, event 3, without a queue. The stored
        // first-open record is then reset to time "-1" and saved, and "1" is written under the
        // encrypted keyShopFirstOpen preference.
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", FirstOpenInfo.strNow_Time);

        NMLog.SendGameLog(200, 3, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        // 초기화
        CLogFileManager.mcd_FirstOpenInfo mTempInfo = new CLogFileManager.mcd_FirstOpenInfo();
        mTempInfo.strNow_Time = "-1";
        SingletonNotCreate<CLogFileManager>.Instance.mcd_firstOpenInfo = mTempInfo;
        SingletonNotCreate<CLogFileManager>.Instance.SaveFirstOpenInfoFile();
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyShopFirstOpen, "1");

        // The send, the reset and the preference write all run in the coroutine's first step,
        // before this yield, so they happen together in one frame.
        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 게임시작
    public void Log_SendGameStartAllInfoInGameScene() {
        // A void wrapper so that code without its own coroutine host can start the game-start
        // flush. The coroutine runs on this persistent object.
        StartCoroutine( Log_SendGameStartAllInfo() );
    }
    /// <summary>
    /// Drains listGameStartInfo into group 300, event 1 events.
    /// </summary>
    public IEnumerator Log_SendGameStartAllInfo() {
        int nCount = 0;

        TempListGameStartInfo = new List<CLogFileManager.mcd_GameStartInfo>();

        CLogFileManager.mcd_GameStartInfo InGameStartInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Count;
        for (int i = 0; i < listCount; i++)
        {
            InGameStartInfo = null;
            try
            {
                InGameStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo[i];
            }
            catch (Exception e)
            {
                Debug.LogError("devlog Log_SendGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InGameStartInfo == null)
            {
                continue;
            }

            // The flush holds the coroutine for one frame per record, so a long queue spreads over
            // many frames instead of blocking one.
            yield return StartCoroutine(Log_SendGameStartToServer(InGameStartInfo));

            if (nCount % 5 == 0 && nCount != 0)
            {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Game-start records queued while this flush waited are removed by this Clear too.
        SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Clear();
        foreach (CLogFileManager.mcd_GameStartInfo TempInfo in TempListGameStartInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveGameStartInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Game-start payload: mode, stage (under PlayStageNo), item, ruby used and play key, as group
    /// 300, event 1.
    /// </summary>
    public IEnumerator Log_SendGameStartToServer(CLogFileManager.mcd_GameStartInfo GameStartInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", GameStartInfo.strNow_Time);
        logDataDIc.Add("PlayMode", GameStartInfo.strPlayMode);
        logDataDIc.Add("PlayStageNo", GameStartInfo.strStage);
        logDataDIc.Add("ItemIdx", GameStartInfo.strItemIdx);
        logDataDIc.Add("UseRuby", GameStartInfo.strUseRuby);
        logDataDIc.Add("PlayKey", GameStartInfo.strPlayKey);

        NMLog.SendGameLog(300, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 게임끝
    public IEnumerator Log_SendGameEndAllInfo() {
        // Drains listGameEndInfo into group 300, event 2 events.
        int nCount = 0;

        TempListGameEndInfo = new List<CLogFileManager.mcd_GameEndInfo>();

        CLogFileManager.mcd_GameEndInfo InGameEndInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InGameEndInfo = null;
            try {
                InGameEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InGameEndInfo == null) {
                continue;
            }

            // Game-end payloads are the largest here, but pacing stays one record per frame no
            // matter what size the payload is.
            yield return StartCoroutine(Log_SendGameEndToServer(InGameEndInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The clear and the save run in the same frame as the end of the loop.
        SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Clear();
        foreach (CLogFileManager.mcd_GameEndInfo TempInfo in TempListGameEndInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveGameEndInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Game-end payload of 17 keys, sent as group 300, event 2. It covers mode, stage, items, time,
    /// score, turns, rewards, spending, result, remaining missions and play key.
    /// </summary>
    public IEnumerator Log_SendGameEndToServer(CLogFileManager.mcd_GameEndInfo GameEndInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", GameEndInfo.strNow_Time);
        logDataDIc.Add("PlayMode", GameEndInfo.strPlayMode );
        logDataDIc.Add("PlayStageNo", GameEndInfo.strStage);
        logDataDIc.Add("ItemIdx", GameEndInfo.strItemIdx);
        logDataDIc.Add("arrUseItem", GameEndInfo.strarrUseItem );
        logDataDIc.Add("PlayTime", GameEndInfo.strPlayTime );
        logDataDIc.Add("PlayScore", GameEndInfo.strScore);
        logDataDIc.Add("LeftTurn", GameEndInfo.strLeftTurn);
        logDataDIc.Add("UseTurn", GameEndInfo.strUseTurn );
        logDataDIc.Add("ContinueItem", GameEndInfo.strContinueItem);
        logDataDIc.Add("GetStar", GameEndInfo.strStar);
        logDataDIc.Add("GetGold", GameEndInfo.strGetGold);
        logDataDIc.Add("GetHeart", GameEndInfo.strGetHeart);
        logDataDIc.Add("UseRuby", GameEndInfo.strUseRuby );
        logDataDIc.Add("Result", GameEndInfo.strResult );
        logDataDIc.Add("LeftMission", GameEndInfo.strLeftMission);
        logDataDIc.Add("Playkey", GameEndInfo.strPlayKey);

        NMLog.SendGameLog(300, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 튜토리얼시작
    public IEnumerator Log_SendTutorialAllInfo() {
        // Drains listTutorialInfo into group 300, event 3 events.
        int nCount = 0;

        TempListTutorialInfo = new List<CLogFileManager.mcd_TutorialInfo>();

        CLogFileManager.mcd_TutorialInfo InTutorialInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InTutorialInfo = null;
            try {
                InTutorialInfo = SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendTutorialAllInfo e : " + e.Message.ToString());
            }

            if (InTutorialInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendTutorialToServer(InTutorialInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Only the tutorial-start queue is cleared here; the tutorial-end queue has its own flush.
        SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Clear();
        foreach (CLogFileManager.mcd_TutorialInfo TempInfo in TempListTutorialInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Tutorial-start payload: the time and the stage (under PlayStageNo), as group 300, event 3.
    /// </summary>
    public IEnumerator Log_SendTutorialToServer(CLogFileManager.mcd_TutorialInfo TutorialInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", TutorialInfo.strNow_Time);
        logDataDIc.Add("PlayStageNo", TutorialInfo.strStage);

        NMLog.SendGameLog(300, 3, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 튜토리얼 끝
    public IEnumerator Log_SendTutorialEndAllInfo() {
        // Drains listTutorialEndInfo. It uses the same record type as tutorial start but its own
        // queue and its own TempListTutorialEndInfo.
        int nCount = 0;

        TempListTutorialEndInfo = new List<CLogFileManager.mcd_TutorialInfo>();

        CLogFileManager.mcd_TutorialInfo InTutorialEndInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InTutorialEndInfo = null;
            try {
                InTutorialEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendTutorialEndAllInfo e : " + e.Message.ToString());
            }

            if (InTutorialEndInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendTutorialEndToServer(InTutorialEndInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Clear();
        foreach (CLogFileManager.mcd_TutorialInfo TempInfo in TempListTutorialEndInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Add(TempInfo);
        }

        // Saves through SaveTutorialEndInfoFile, not the tutorial-start save, so the two queues
        // persist separately.
        SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialEndInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Tutorial-end payload: the time and the stage, as group 300, event 4.
    /// </summary>
    public IEnumerator Log_SendTutorialEndToServer(CLogFileManager.mcd_TutorialInfo TutorialEndInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", TutorialEndInfo.strNow_Time);
        logDataDIc.Add("PlayStageNo", TutorialEndInfo.strStage);

        NMLog.SendGameLog(300, 4, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 드래곤게임 시작
    public IEnumerator Log_SendDGameStartAllInfo() {
        // Drains listDGameStartInfo into group 300, event 5 events.
        int nCount = 0;

        TempListDGameStartInfo = new List<CLogFileManager.mcd_DGameStartInfo>();

        CLogFileManager.mcd_DGameStartInfo InDGameStart = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InDGameStart = null;
            try {
                InDGameStart = SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendDGameStartAllInfo e : " + e.Message.ToString());
            }

            if (InDGameStart == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendDGameStartToServer(InDGameStart));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // After the pass, this queue holds only what TempListDGameStartInfo held.
        SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Clear();
        foreach (CLogFileManager.mcd_DGameStartInfo TempInfo in TempListDGameStartInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameStartInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Payload: mode, item index array, play key and gold used, as group 300, event 5.
    /// </summary>
    public IEnumerator Log_SendDGameStartToServer(CLogFileManager.mcd_DGameStartInfo DGameStartInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", DGameStartInfo.strNow_Time);
        logDataDIc.Add("PlayMode", DGameStartInfo.strPlayMode);
        logDataDIc.Add("arrItemIdx", DGameStartInfo.strarrItemIdx);
        logDataDIc.Add("PlayKey", DGameStartInfo.strPlayKey);
        logDataDIc.Add("UseGold", DGameStartInfo.strUseGold);
        NMLog.SendGameLog(300, 5, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 드래곤게임 끝
    public IEnumerator Log_SendDGameEndAllInfo() {
        // Drains listDGameEndInfo into group 300, event 6 events.
        int nCount = 0;

        TempListDGameEndInfo = new List<CLogFileManager.mcd_DGameEndInfo>();

        CLogFileManager.mcd_DGameEndInfo InDGameEndInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InDGameEndInfo = null;
            try {
                InDGameEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendDGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InDGameEndInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendDGameEndToServer(InDGameEndInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The clear and the re-add run with no yield in between, so no other coroutine can change
        // the queue between them.
        SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Clear();
        foreach (CLogFileManager.mcd_DGameEndInfo TempInfo in TempListDGameEndInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameEndInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Payload of 13 keys, sent as group 300, event 6. It covers mode, max level, item arrays,
    /// time, score, matched blocks, time by level, combo, ruby used, result and play key.
    /// </summary>
    public IEnumerator Log_SendDGameEndToServer(CLogFileManager.mcd_DGameEndInfo DGameEndInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", DGameEndInfo.strNow_Time);
        logDataDIc.Add("PlayMode", DGameEndInfo.strPlayMode);
        logDataDIc.Add("MaxLevel", DGameEndInfo.strMaxLevel);
        logDataDIc.Add("arrItemIdx", DGameEndInfo.strarrItemIdx);
        logDataDIc.Add("arrUseItem", DGameEndInfo.strarrUseItem);
        logDataDIc.Add("PlayTime", DGameEndInfo.strPlayTime);
        logDataDIc.Add("Score", DGameEndInfo.strScore);
        logDataDIc.Add("MatchingBlock", DGameEndInfo.strMatchingBlock);
        logDataDIc.Add("TimeByLevel", DGameEndInfo.strTimeByLevel);
        logDataDIc.Add("PlayCombo", DGameEndInfo.strPlayCombo);
        logDataDIc.Add("UseRuby", DGameEndInfo.strUseRuby);
        logDataDIc.Add("Result", DGameEndInfo.strResult);
        logDataDIc.Add("PlayKey", DGameEndInfo.strPlayKey);
        NMLog.SendGameLog(300, 6, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 아이템 상점 사용
    public IEnumerator Log_SendItemBuyAllInfo() {
        // Drains listItemBuyInfo into group 400, event 1 events.
        int nCount = 0;

        TempListItemBuyInfo = new List<CLogFileManager.mcd_ItemBuyInfo>();

        CLogFileManager.mcd_ItemBuyInfo InItemBuyInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InItemBuyInfo = null;
            try {
                InItemBuyInfo = SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendItemBuyAllInfo e : " + e.Message.ToString());
            }

            if (InItemBuyInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendItemBuyToServer(InItemBuyInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Item-buy records appended during this flush's waits are cleared along with the sent
        // ones.
        SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Clear();
        foreach (CLogFileManager.mcd_ItemBuyInfo TempInfo in TempListItemBuyInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Item-buy payload: type (from strItmeType), item, gold and hearts gained, ruby and gold
    /// spent, and the three balances after the purchase.
    /// </summary>
    public IEnumerator Log_SendItemBuyToServer(CLogFileManager.mcd_ItemBuyInfo ItemBuyInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", ItemBuyInfo.strNow_Time);
        logDataDIc.Add("Type", ItemBuyInfo.strItmeType);
        logDataDIc.Add("ItemIdx", ItemBuyInfo.strItemIdx);
        logDataDIc.Add("GetGold", ItemBuyInfo.strGetGold);
        logDataDIc.Add("GetHeart", ItemBuyInfo.strGetHeart);
        logDataDIc.Add("UseRuby", ItemBuyInfo.strUseRuby);
        logDataDIc.Add("UseGold", ItemBuyInfo.strUseGold);
        logDataDIc.Add("MyRuby", ItemBuyInfo.strMyRuby);
        logDataDIc.Add("MyGold", ItemBuyInfo.strMyGold);
        logDataDIc.Add("MyHeart", ItemBuyInfo.strMyHeart);
        NMLog.SendGameLog(400, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 아이템 뽑기 사용
    public IEnumerator Log_SendItemLotteryAllInfo() {
        // Drains listItemLotteryInfo into group 400, event 4 events.
        int nCount = 0;

        TempListItemLotteryInfo = new List<CLogFileManager.mcd_ItemLotteryInfo>();

        CLogFileManager.mcd_ItemLotteryInfo InItemLotteryInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InItemLotteryInfo = null;
            try {
                InItemLotteryInfo = SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendItemLotteryAllInfo e : " + e.Message.ToString());
            }

            if (InItemLotteryInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendItemLotteryToServer(InItemLotteryInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // An empty lottery queue still goes through the clear and the save, which rewrites its
        // file.
        SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Clear();
        foreach (CLogFileManager.mcd_ItemLotteryInfo TempInfo in TempListItemLotteryInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveItemLotteryInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Lottery payload: lottery type, item index and count, ruby, gold and hearts gained, and gold
    /// used.
    /// </summary>
    public IEnumerator Log_SendItemLotteryToServer(CLogFileManager.mcd_ItemLotteryInfo ItemLotteryInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", ItemLotteryInfo.strNow_Time);
        logDataDIc.Add("LotteryType", ItemLotteryInfo.strLotteryType);
        logDataDIc.Add("Itemidx", ItemLotteryInfo.strItemIdx);
        logDataDIc.Add("ItemCount", ItemLotteryInfo.strItemCount);
        logDataDIc.Add("GetRuby", ItemLotteryInfo.strGetRuby);
        logDataDIc.Add("GetGold", ItemLotteryInfo.strGetGold);
        logDataDIc.Add("GetHeart", ItemLotteryInfo.strGetHeart);
        logDataDIc.Add("UseGold", ItemLotteryInfo.strUseGold);
        NMLog.SendGameLog(400, 4, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 초대하기
    public IEnumerator Log_SendInviteFriendAllInfo() {
        // Drains listInviteFriendInfo into group 600, event 1 events.
        int nCount = 0;

        TempListInviteFriendInfo = new List<CLogFileManager.mcd_InviteFriendInfo>();

        CLogFileManager.mcd_InviteFriendInfo InInviteFriendInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InInviteFriendInfo = null;
            try {
                InInviteFriendInfo = SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendInviteFriendAllInfo e : " + e.Message.ToString());
            }

            if (InInviteFriendInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendInviteFriendToServer(InInviteFriendInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The invite queue is emptied here whether or not each send was delivered.
        SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Clear();
        foreach (CLogFileManager.mcd_InviteFriendInfo TempInfo in TempListInviteFriendInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveInviteFriendInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Invite payload: the record's strCount under InviteCount and its strUserID under
    /// Hashed_talk_user_id.
    /// </summary>
    public IEnumerator Log_SendInviteFriendToServer(CLogFileManager.mcd_InviteFriendInfo InviteFriendInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", InviteFriendInfo.strNow_Time);
        logDataDIc.Add("InviteCount", InviteFriendInfo.strCount);
        logDataDIc.Add("Hashed_talk_user_id", InviteFriendInfo.strUserID);
        NMLog.SendGameLog(600, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 출석보상
    public IEnumerator Log_SendAttendAllInfo() {
        // Drains listAttendInfo into group 800, event 1 events.
        int nCount = 0;

        TempListAttendInfo = new List<CLogFileManager.mcd_AttendInfo>();

        CLogFileManager.mcd_AttendInfo InAttendInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InAttendInfo = null;
            try {
                InAttendInfo = SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendAttendAllInfo e : " + e.Message.ToString());
            }

            if (InAttendInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendAttendToServer(InAttendInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Only scratch-list entries survive this clear.
        SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Clear();
        foreach (CLogFileManager.mcd_AttendInfo TempInfo in TempListAttendInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveAttendInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Attendance payload: the record's strCount under EventCount, plus ruby, gold, hearts and one
    /// item with its count.
    /// </summary>
    public IEnumerator Log_SendAttendToServer(CLogFileManager.mcd_AttendInfo AttendInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", AttendInfo.strNow_Time);
        logDataDIc.Add("EventCount", AttendInfo.strCount);
        logDataDIc.Add("GetRuby", AttendInfo.strGetRuby);
        logDataDIc.Add("GetGold", AttendInfo.strGetGold);
        logDataDIc.Add("GetHeart", AttendInfo.strGetHeart);
        logDataDIc.Add("GetItemIdx", AttendInfo.strGetItemIdx);
        logDataDIc.Add("GetItemCount", AttendInfo.strGetItemCount);
        NMLog.SendGameLog(800, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 랭킹보상
    public IEnumerator Log_SendRankingAllInfo() {
        // Drains listRankingInfo into group 900, event 1 events.
        int nCount = 0;

        TempListRankingInfo = new List<CLogFileManager.mcd_RankingInfo>();

        CLogFileManager.mcd_RankingInfo InRankingInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listRankingInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InRankingInfo = null;
            try {
                InRankingInfo = SingletonNotCreate<CLogFileManager>.Instance.listRankingInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendRankingAllInfo e : " + e.Message.ToString());
            }

            if (InRankingInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendRankingToServer(InRankingInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The ranking queue is cleared only after the last record has been sent and any pause has
        // passed.
        SingletonNotCreate<CLogFileManager>.Instance.listRankingInfo.Clear();
        foreach (CLogFileManager.mcd_RankingInfo TempInfo in TempListRankingInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listRankingInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveRankingInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Ranking payload: reward item and count, plus grade index and grade rank.
    /// </summary>
    public IEnumerator Log_SendRankingToServer(CLogFileManager.mcd_RankingInfo RankingInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", RankingInfo.strNow_Time);
        logDataDIc.Add("GetItemIdx", RankingInfo.strGetItemIdx);
        logDataDIc.Add("GetItemCount", RankingInfo.strGetItemCount);
        logDataDIc.Add("GradeIdx", RankingInfo.strGradeIdx);
        logDataDIc.Add("GradeRank", RankingInfo.strGradeRank);
        NMLog.SendGameLog(900, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 우편 수신 - 완료
    public IEnumerator Log_SendPresentAllInfo() {
        // Drains listPresentInfo into group 900, event 2 events.
        int nCount = 0;

        TempListPresentInfo = new List<CLogFileManager.mcd_PresentInfo>();

        CLogFileManager.mcd_PresentInfo InPresentInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InPresentInfo = null;
            try {
                InPresentInfo = SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo[i];
            } catch ( Exception e ) {
                Debug.LogError("devlog Log_SendPresentAllInfo e : " + e.Message.ToString());
            }

            if (InPresentInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendPresentToServer(InPresentInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Present records appended during this flush's waits are removed by this Clear as well.
        SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Clear();
        foreach (CLogFileManager.mcd_PresentInfo TempInfo in TempListPresentInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Present payload: sender id, item and count, and the record's strMailType sent under
    /// RewardType.
    /// </summary>
    public IEnumerator Log_SendPresentToServer(CLogFileManager.mcd_PresentInfo PresentInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", PresentInfo.strNow_Time);
        logDataDIc.Add("SendUserID", PresentInfo.strSendUserID);
        logDataDIc.Add("GetItemIdx", PresentInfo.strGetItemIdx);
        logDataDIc.Add("GetItemCount", PresentInfo.strGetItemCount);
        logDataDIc.Add("RewardType", PresentInfo.strMailType);
        NMLog.SendGameLog(900, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 하트 보내기
    public IEnumerator Log_SendHeartSendAllInfo() {
        // Drains listHeartSendInfo into group 1000, event 1 events.
        int nCount = 0;

        TempListHeartSendInfo = new List<CLogFileManager.mcd_HeartSendInfo>();

        CLogFileManager.mcd_HeartSendInfo InHeartSendInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InHeartSendInfo = null;
            try {
                InHeartSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendHeartSendAllInfo e : " + e.Message.ToString());
            }

            if (InHeartSendInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendHeartSendToServer(InHeartSendInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // After the pass the heart-send queue holds only the scratch list's contents, and the save
        // writes that.
        SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Clear();
        foreach (CLogFileManager.mcd_HeartSendInfo TempInfo in TempListHeartSendInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveHeartSendInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Heart-send payload: the time and the receiving user id.
    /// </summary>
    public IEnumerator Log_SendHeartSendToServer(CLogFileManager.mcd_HeartSendInfo HeartSendInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", HeartSendInfo.strNow_Time);
        logDataDIc.Add("ReceiveUserID", HeartSendInfo.strReceiveUserID);
        NMLog.SendGameLog(1000, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 하트 요청하기
    public void Log_SendHeartRequestAllInfoInGameScene() {
        // A void wrapper that starts the heart-request flush on this persistent object, for
        // callers that cannot run a coroutine themselves.
        StartCoroutine( Log_SendHeartRequestAllInfo() );
    }
    /// <summary>
    /// Drains listHeartRequestInfo into group 1000, event 2 events.
    /// </summary>
    public IEnumerator Log_SendHeartRequestAllInfo() {
        int nCount = 0;

        TempListHeartRequestInfo = new List<CLogFileManager.mcd_HeartRequestInfo>();

        CLogFileManager.mcd_HeartRequestInfo InHeartRequestInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InHeartRequestInfo = null;
            try {
                InHeartRequestInfo = SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendHeartRequestAllInfo e : " + e.Message.ToString());
            }

            if (InHeartRequestInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendHeartRequestToServer(InHeartRequestInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The heart-request queue is emptied after the loop in the same frame as its final send or
        // pause.
        SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Clear();
        foreach (CLogFileManager.mcd_HeartRequestInfo TempInfo in TempListHeartRequestInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveHeartRequestInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Heart-request payload: the time and the receiving user id.
    /// </summary>
    public IEnumerator Log_SendHeartRequestToServer(CLogFileManager.mcd_HeartRequestInfo HeartRequestInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", HeartRequestInfo.strNow_Time);
        logDataDIc.Add("ReceiveUserID", HeartRequestInfo.strReceiveUserID);
        NMLog.SendGameLog(1000, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 스테이지 요청하기
    public IEnumerator Log_SendEpisodeRequestAllInfo() {
        // Drains listEpisodeRequestInfo into group 1000, event 101 events.
        int nCount = 0;

        TempListEpisodeRequestInfo = new List<CLogFileManager.mcd_EpisodeRequestInfo>();

        CLogFileManager.mcd_EpisodeRequestInfo InEpisodeRequestInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InEpisodeRequestInfo = null;
            try {
                InEpisodeRequestInfo = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendEpisodeRequestAllInfo e : " + e.Message.ToString());
            }

            if (InEpisodeRequestInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendEpisodeRequestToServer(InEpisodeRequestInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The clear runs even when every lookup failed and nothing was sent.
        SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Clear();
        foreach (CLogFileManager.mcd_EpisodeRequestInfo TempInfo in TempListEpisodeRequestInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeRequestInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Episode-request payload: the time, the episode and the receiving user id.
    /// </summary>
    public IEnumerator Log_SendEpisodeRequestToServer(CLogFileManager.mcd_EpisodeRequestInfo EpisodeRequestInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", EpisodeRequestInfo.strNow_Time);
        logDataDIc.Add("Episode", EpisodeRequestInfo.strEpisode);
        logDataDIc.Add("ReceiveUserID", EpisodeRequestInfo.strReceiveUserID);
        NMLog.SendGameLog(1000, 101, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 스테이지 보내기
    public IEnumerator Log_SendEpisodeSendAllInfo() {
        // Drains listEpisodeSendInfo into group 1000, event 102 events.
        int nCount = 0;

        TempListEpisodeSendInfo = new List<CLogFileManager.mcd_EpisodeSendInfo>();

        CLogFileManager.mcd_EpisodeSendInfo InEpisodeSendInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InEpisodeSendInfo = null;
            try {
                InEpisodeSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendEpisodeSendAllInfo e : " + e.Message.ToString());
            }

            if (InEpisodeSendInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendEpisodeSendToServer(InEpisodeSendInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Records appended while this flush was waiting are cleared here too.
        SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Clear();
        foreach (CLogFileManager.mcd_EpisodeSendInfo TempInfo in TempListEpisodeSendInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeSendInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Episode-send payload: the time and the receiving user id.
    /// </summary>
    public IEnumerator Log_SendEpisodeSendToServer(CLogFileManager.mcd_EpisodeSendInfo EpisodeSendInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", EpisodeSendInfo.strNow_Time);
        logDataDIc.Add("ReceiveUserID", EpisodeSendInfo.strReceiveUserID);
        NMLog.SendGameLog(1000, 102, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 오픈그래프 하트 공유
    public IEnumerator Log_SendOpenGraphAllInfo() {
        // Drains listOpengraphSendInfo into group 1000, event 3 events.
        int nCount = 0;

        TempListOpengraphSendInfo = new List<CLogFileManager.mcd_OpengraphSendInfo>();

        CLogFileManager.mcd_OpengraphSendInfo InOpengraphSendInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InOpengraphSendInfo = null;
            try {
                InOpengraphSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendOpenGraphAllInfo e : " + e.Message.ToString());
            }

            if (InOpengraphSendInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendOpengraphToServer(InOpengraphSendInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The share queue is cleared only after all sends and pauses are done.
        SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Clear();
        foreach (CLogFileManager.mcd_OpengraphSendInfo TempInfo in TempListOpengraphSendInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Share payload: the time and the share type.
    /// </summary>
    public IEnumerator Log_SendOpengraphToServer(CLogFileManager.mcd_OpengraphSendInfo OpengraphSendInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", OpengraphSendInfo.strNow_Time);
        logDataDIc.Add("ShareType", OpengraphSendInfo.strShareType);
        NMLog.SendGameLog(1000, 3, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 스테이지 열기
    public void Log_SendOpenEpisodeAllInfoInGameScene() {
        // A void wrapper that starts the open-episode flush on this persistent object.
        StartCoroutine(Log_SendOpenEpisodeAllInfo());
    }
    /// <summary>
    /// Drains listOpenEpisodeInfo into group 1000, event 103 events.
    /// </summary>
    public IEnumerator Log_SendOpenEpisodeAllInfo() {
        int nCount = 0;

        TempListOpenEpisodeInfo = new List<CLogFileManager.mcd_OpenEpisodeInfo>();

        CLogFileManager.mcd_OpenEpisodeInfo InOpenEpisodeInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InOpenEpisodeInfo = null;
            try {
                InOpenEpisodeInfo = SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendOpenGraphAllInfo e : " + e.Message.ToString());
            }

            if (InOpenEpisodeInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendOpenEpisodeToServer(InOpenEpisodeInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // After this clear, only the scratch list's entries remain in the open-episode queue.
        SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Clear();
        foreach (CLogFileManager.mcd_OpenEpisodeInfo TempInfo in TempListOpenEpisodeInfo) {
            SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Add(TempInfo);
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveOpenEpisodeInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Open-episode payload of 7 keys: open type, ruby used, cool time and three friend ticket
    /// fields.
    /// </summary>
    public IEnumerator Log_SendOpenEpisodeToServer(CLogFileManager.mcd_OpenEpisodeInfo OpenEpisodeInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", OpenEpisodeInfo.strNow_Time);
        logDataDIc.Add("OpenType", OpenEpisodeInfo.strOpenType);
        logDataDIc.Add("UseRuby", OpenEpisodeInfo.strUseRuby);
        logDataDIc.Add("CoolTime", OpenEpisodeInfo.strCoolTime);
        logDataDIc.Add("TicketFriend1", OpenEpisodeInfo.strTicketFriend1);
        logDataDIc.Add("TicketFriend2", OpenEpisodeInfo.strTicketFriend2);
        logDataDIc.Add("TicketFriend3", OpenEpisodeInfo.strTicketFriend3);
        NMLog.SendGameLog(1000, 103, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 캐릭터 구매
    public IEnumerator Log_SendCharacterBuyAllInfo() {
        // Drains listCharacterBuyInfo into group 5, event 1 events.
        int nCount = 0;

        TempListCharacterBuyInfo = new List<CLogFileManager.mcd_CharacterBuyInfo>();

        CLogFileManager.mcd_CharacterBuyInfo InCharacterBuyInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InCharacterBuyInfo = null;
            try {
                InCharacterBuyInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendCharacterBuyAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterBuyInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendCharacterBuyToServer(InCharacterBuyInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // Character purchases queued during this flush's waits are cleared with the sent ones.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Clear();
        foreach (CLogFileManager.mcd_CharacterBuyInfo TempInfo in TempListCharacterBuyInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterBuyInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Character-buy payload: language, OS, character index, ruby and gold spent, and the balances
    /// after the purchase. All of these come from the record's string members.
    /// </summary>
    public IEnumerator Log_SendCharacterBuyToServer(CLogFileManager.mcd_CharacterBuyInfo CharacterBuyInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", CharacterBuyInfo.strNow_Time);
        logDataDIc.Add("LanguageCD", CharacterBuyInfo.strLanguage_Code);
        logDataDIc.Add("OS", CharacterBuyInfo.strLogin_OS);
        logDataDIc.Add("CharacterIdx", CharacterBuyInfo.strCharacterIdx);
        logDataDIc.Add("UseRuby", CharacterBuyInfo.strUseRuby);
        logDataDIc.Add("UseGold", CharacterBuyInfo.strUseGold);
        logDataDIc.Add("MyRuby", CharacterBuyInfo.strMyRuby);
        logDataDIc.Add("MyGold", CharacterBuyInfo.strMyGold);

        NMLog.SendGameLog(5, 1, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 캐릭터 판매
    public IEnumerator Log_SendCharacterSellAllInfo() {
        // Drains listCharacterSellInfo into group 5, event 2 events.
        int nCount = 0;

        TempListCharacterSellInfo = new List<CLogFileManager.mcd_CharacterSellInfo>();

        CLogFileManager.mcd_CharacterSellInfo InCharacterSellInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InCharacterSellInfo = null;
            try {
                InCharacterSellInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendCharacterSellAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterSellInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendCharacterSellToServer(InCharacterSellInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The sell queue is emptied and saved in the frame the loop ends.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Clear();
        foreach (CLogFileManager.mcd_CharacterSellInfo TempInfo in TempListCharacterSellInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterSellInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Character-sell payload: language, OS, character index and gold gained.
    /// </summary>
    public IEnumerator Log_SendCharacterSellToServer(CLogFileManager.mcd_CharacterSellInfo CharacterSellInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", CharacterSellInfo.strNow_Time);
        logDataDIc.Add("LanguageCD", CharacterSellInfo.strLanguage_Code);
        logDataDIc.Add("OS", CharacterSellInfo.strLogin_OS);
        logDataDIc.Add("CharacterIdx", CharacterSellInfo.strCharacterIdx);
        logDataDIc.Add("GetGold", CharacterSellInfo.strGetGold);

        NMLog.SendGameLog(5, 2, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }


    //------------------------------------------------------------------------ 로그 : 캐릭터 착용
    public IEnumerator Log_SendCharacterChangeAllInfo() {
        // Drains listCharacterChangeInfo into group 5, event 101 events.
        int nCount = 0;

        TempListCharacterChangeInfo = new List<CLogFileManager.mcd_CharacterChangeInfo>();

        CLogFileManager.mcd_CharacterChangeInfo InCharacterChangeInfo = null;
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Count;
        for (int i = 0; i < listCount; i++) {
            InCharacterChangeInfo = null;
            try {
                InCharacterChangeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo[i];
            } catch (Exception e) {
                Debug.LogError("devlog Log_SendCharacterChangeAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterChangeInfo == null) {
                continue;
            }

            yield return StartCoroutine(Log_SendCharacterChangeToServer(InCharacterChangeInfo));

            if (nCount % 5 == 0 && nCount != 0) {
                yield return new WaitForSeconds(1.0f);
            }

            nCount++;
        }

        // The clear and the save follow the last send, so a coroutine stopped before this point
        // leaves the whole change queue on disk.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Clear();
        foreach (CLogFileManager.mcd_CharacterChangeInfo TempInfo in TempListCharacterChangeInfo ) {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Add( TempInfo );
        }
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterChangeInfoFile();

        yield return 0;
    }
    /// <summary>
    /// Character-change payload: language, OS and the index of the character now worn.
    /// </summary>
    public IEnumerator Log_SendCharacterChangeToServer(CLogFileManager.mcd_CharacterChangeInfo CharacterChangeInfo) {
        Dictionary<string, object> logDataDIc = new Dictionary<string, object>();
        logDataDIc.Add("Now", CharacterChangeInfo.strNow_Time);
        logDataDIc.Add("LanguageCD", CharacterChangeInfo.strLanguage_Code);
        logDataDIc.Add("OS", CharacterChangeInfo.strLogin_OS);
        logDataDIc.Add("CharacterIdx", CharacterChangeInfo.strCharacterIdx);

        NMLog.SendGameLog(5, 101, CFileManger.mcd_userInfo.strUser_no, logDataDIc);

        yield return 0;
    }

}
