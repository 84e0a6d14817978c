/*
 * Queues game and account events as records held by CLogFileManager and posts each one as JSON to
 * a single log server URL. For most event types a batch coroutine walks the saved queue and waits
 * on a per-record send coroutine for each entry, pausing one second at intervals of five sends. It
 * then rebuilds the queue so that failed records stay and sent ones are dropped, and saves it to
 * file. Each per-record sender builds the same header of game code, log id and detail id pair,
 * user number, IP, encrypted player id and a fixed SDK version, and nests the event fields under
 * the description key. A reply counts as success only when the request result is OK and the body
 * is exactly the quoted string OK; anything else puts the record into a failure list field that
 * the batch reads after every awaited send has finished. The Set_ methods capture a new record,
 * append it to the loaded queue, save it, and start the matching batch only when sending is
 * enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Singleton component that hosts every batch and send coroutine through StartCoroutine, so this
/// object has to stay alive until a batch has finished and saved its queue.
/// </summary>
public class CLogDataManager : Singleton<CLogDataManager> {

	

    /// <summary>
    /// Every sender in this class, the join sender included, posts to this one URL; only the log id
    /// and detail id fields in the body tell the record types apart.
    /// </summary>
    private string urlLogServer = "http://logserver.example"; // 가입 이외 로그 서버
	
	/// <summary>
	/// Header key names shared by every message. The server reads these exact strings, so changing
	/// one changes the wire format of all event types at once.
	/// </summary>
	private string strGameCode= "I_GameCode";
	private string strLogId = "I_LogId";
	private string strLogDetailId = "I_LogDetailId";
	private string strChannelUserId = "I_ChannelUserId";
	private string strPCSeq = "I_PCSeq";
	/// <summary>
	/// The event-specific fields are not flattened into the header; they are stored as one nested
	/// JSON object under this key.
	/// </summary>
	private string strLogDes = "I_LogDes";
	private string strConnectIP = "I_ConnectIP";
	/// <summary>
	/// Every sender writes the literal "3" under this key, whatever the platform the game runs on.
	/// </summary>
	private string strSDKVersion = "I_SDKVersion";
	private string strPID= "I_PID";


    /// <summary>
    /// Game code written into every header. The initializer value is replaced in Awake, so messages
    /// built after Awake carry "mcs".
    /// </summary>
    private string strFenretoGameCode = "block"; // block
	
	
	/// <summary>
	/// Left empty; the only setup this component does happens in Awake and Start.
	/// </summary>
	public CLogDataManager()
	{
	}
	
	/// <summary>
	/// Sets the game code once when Unity wakes the component, before any of its coroutines can
	/// have been started on it.
	/// </summary>
	void Awake()
	{
        strFenretoGameCode = "mcs";
	}
	
	// Use this for initialization
	void Start () 
	{
		// Keeps the object through scene loads. Coroutines started on it stop if it is destroyed,
		// and a batch stopped before its final save leaves the file holding the queue as it was
		// before that batch.
		DontDestroyOnLoad (this);
	}
	
	
	/// <summary>
	/// Reads device local time, not UTC, and formats it with a 24-hour hour and zero-padded fields,
	/// so strings from one time zone sort in time order.
	/// </summary>
	public string GetNowTime()
	{
		System.DateTime dateTimeNow = System.DateTime.Now;
		return dateTimeNow.ToString("yyyy-MM-dd HH:mm:ss"); // 2012-11-06 14:29:47
	}
	
	/// <summary>
	/// Maps the OS value from MyInfo to a one-letter market code. Any OS other than the three
	/// tested falls through and returns the empty string, so callers must accept "".
	/// </summary>
	public string GetMarket()
	{
		string strMarket = string.Empty;
		if( Singleton<MyInfo>.Instance.myOS == Global.OSTYPE.ANDROID ) // android
		{
			strMarket = "A";
		}
		else if( Singleton<MyInfo>.Instance.myOS == Global.OSTYPE.IOS ) // ios
		{
			strMarket = "G";
		}
        else if (Singleton<MyInfo>.Instance.myOS == Global.OSTYPE.WP8) // wp8
        {
            strMarket = "F"; // 윈도우폰
        }
		return strMarket;
	}
	
	/// <summary>
	/// Reads the address through Unity's legacy Network API. A null address becomes "-1" so the
	/// header field always has a value; an empty string passes through unchanged.
	/// </summary>
	public string GetMyIP()
	{
		string strIP = UnityEngine.Network.player.ipAddress; 
		if(strIP == null) strIP = "-1";
		return strIP;
	}
	
	/// <summary>
	/// Checks the online flag first. Online gives 1 when the login wrapper reports a Facebook login
	/// and 0 otherwise; offline gives 2 whatever the Facebook flag says.
	/// </summary>
	public int GetLoginType()
	{
		int iLoginType = 0;
		if(Singleton<MyInfo>.Instance.isOnline == true)
		{ 
			if ( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin ) // facebook login
			{
				iLoginType = 1; // login
			}
			else
			{
				iLoginType = 0; // login
			}
		}
		else
		{
            iLoginType = 2; // authenlogin 게임 로그
		}
		return iLoginType;
	}

    /// <summary>
    /// Checks the Facebook flag before the online flag, which is where it differs from
    /// GetLoginType: offline with a Facebook login gives 1 here but 2 there. An online non-Facebook
    /// session gives 0, and every other case gives 5.
    /// </summary>
    public int GetChannelType()
    {
        int iLoginType = 0;
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) // facebook login
        {
            iLoginType = 1; // login
        }
        else if (Singleton<MyInfo>.Instance.isOnline == true)
        {        
            iLoginType = 0; // login
        }
        else
        {
            iLoginType = 5; // authenlogin 게임 로그
        }
        return iLoginType;
    }

#region 가입로그(아직 미사용)

    /// <summary>
    /// Sends the single stored join record with log id 1 and detail 1. It has no queue and no
    /// failure list: success replaces the stored join info with a reset record and saves it, and
    /// any failure leaves the stored record in CLogFileManager for another attempt.
    /// </summary>
    public IEnumerator Log_SendJoinToServer(CLogFileManager.mcd_JoinInfo LogInfo)
    {

        // Stays null only if building throws, and that path leaves the coroutine before the post,
        // so the post never receives null from here.
        string strJsonData = null;

        // C# does not allow yield return inside a try that has a catch clause, so the JSON is
        // built in this try and the awaited post comes after it; the catch can still end the
        // coroutine with yield break.
        try
        {
            // The parsed node is never used for output: jd is reassigned to the finished header
            // object before serializing.
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            // Assigning AsInt to a key that is not yet present makes SimpleJSON create that entry.
            // The pair of log id and detail id written here is what identifies a join record on
            // the server.
            jc[strLogId].AsInt = 1;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            // The user number is read from the static user record at send time, not taken from the
            // join record, so it reflects the user record as it is when the message is built.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            // The player id is read from encrypted player prefs at send time, with null as the
            // second argument; the app start sender passes "-1" there instead.
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디

            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            // Only these four join fields go into the description; they come from the record
            // passed in, captured before this call.
            Logjc["Now"] = LogInfo.strNow_Time;
			Logjc["LanguageCD"] = LogInfo.strLanguage_Code;
			Logjc["OS"] = LogInfo.strLogin_OS;
			Logjc["Hashed_talk_user_id"] = LogInfo.strUserId;

            Logjd = Logjc; // 로그 정보
            // Serializing the inner object and parsing it back gives a separate node tree, which
            // is stored under the description key, so header and event fields stay nested rather
            // than merged.
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            // Compact JSON text of the whole header; this is the request body passed to the post.
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            yield break;
        }

        // Waits for the post coroutine to finish. The lambda receives the response body and a
        // result code; exceptions thrown inside its try are logged and never reach this coroutine.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Success requires the body to equal the JSON string "OK" with its quotes. A
                    // bare OK, other text or added whitespace all fall to the failure branch. A
                    // null body makes Equals throw, which the catch below logs.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        // 로그에 저장되어 있는 데이터 삭제
                        CLogFileManager.mcd_JoinInfo InitJoinInfo = new CLogFileManager.mcd_JoinInfo();
                        // The reset record gets "-1" as its time; every other member keeps the
                        // default of a newly built mcd_JoinInfo.
                        InitJoinInfo.strNow_Time = "-1";
                        // The stored join info is replaced only after an accepted reply, so a
                        // rejected or failed post leaves it unchanged.
                        SingletonNotCreate<CLogFileManager>.Instance.mcd_joinInfo = InitJoinInfo;
                        SingletonNotCreate<CLogFileManager>.Instance.SaveJoinInfoFile();
                    }
                    else // 로그 전송 실패
                    {
                    }
                }
                else // 접속 실패
                {
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
            }
        }));

        // Yielding 0 waits one frame before the coroutine ends, so a caller waiting on it resumes
        // a frame after the callback has run.
        yield return 0;
    }

#endregion

#region 로그인 로그

    /// <summary>
    /// Captures a login record, appends it to the saved queue and writes the file before any send
    /// is tried, so the record is kept even when no send happens. The bOffline argument only gates
    /// sending; the record is queued either way.
    /// </summary>
    public void Set_LoginLog(bool bOffline) // 로그인 로그 (가입)
    {
        
        // 로그 정보 set
        SingletonNotCreate<CLogFileManager>.Instance.LoadLoginInfoFile();
        CLogFileManager.mcd_LoginInfo LoginInfo = new CLogFileManager.mcd_LoginInfo();
        // The timestamp and, two lines below, the login type come from the CNewLogDataManager
        // singleton, not from this class's GetNowTime and GetLoginType.
        LoginInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		// Language code from encrypted player prefs, with the game info's m_LanguageDefalut passed
		// as the second argument.
		LoginInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        LoginInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        LoginInfo.iLogin_Type = SingletonNotCreate<CNewLogDataManager>.Instance.GetLoginType();
        // Ruby and gold are cast from the long user fields to int with an unchecked cast: a value
        // above 2,147,483,647 does not fit and wraps.
        LoginInfo.iRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
        LoginInfo.iGold = (int)CFileManger.mcd_userInfo.lUser_gold;
        LoginInfo.iHeart = CFileManger.mcd_userInfo.iHeart;
        int iMaxStage = CFileManger.mcd_userInfo.iStage_max;
        // Integer division truncates: a max stage of 44 gives episode 2, 45 gives 3, 14 gives 0
        // and 0 gives 0.
        LoginInfo.iEpisodeNum = iMaxStage / 15; // Stage * 15번째(15, 30, 45, 60...)에서 에피소드 하나가 끝나므로 나누기15
        LoginInfo.iCurrentStage = CFileManger.mcd_userInfo.iStage_current;
        LoginInfo.iMaxStage = iMaxStage;
        // Crown counts are stored as 0 here, and the login sender writes the literal "0" for them
        // in any case.
        LoginInfo.iCrownGold = 0;
        LoginInfo.iCrownSilver = 0;
        LoginInfo.iCrownBronze = 0;
        // Costume index read from the CFileManger singleton when the record is captured, not when
        // it is sent.
        LoginInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();

        SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Add(LoginInfo);
        // Written before the send starts, so a crash or an offline session still leaves this login
        // in the file for a later batch.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoginInfoFile();
	
		// Sends only when the main scene manager's m_bSendLog is true and the caller did not mark
		// this login as offline.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true && false == bOffline)
		{
			// 정보 로그로 남기기
			StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendLoginAllInfo());
		}
    }

    /// <summary>
    /// Failure list shared by Log_SendLoginAllInfo and each Log_SendLoginToServer callback. The
    /// batch replaces it with a new list at its start, and callbacks add to whichever list is
    /// current at that moment.
    /// </summary>
    List<CLogFileManager.mcd_LoginInfo> TempListLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();
    public IEnumerator Log_SendLoginAllInfo()
    {
        // Counts records actually sent; skipped slots are not counted, which shifts where the
        // pauses fall.
        int nCount = 0;
        // A fresh list per batch so failures from an earlier pass are not applied again to this
        // pass's queue.
        TempListLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();
        CLogFileManager.mcd_LoginInfo InLoginInfo = null;
        // The count is read once, so entries added while the batch runs are not sent in this pass.
        // They stay in the queue for a later batch.
        List<CLogFileManager.mcd_LoginInfo> SentLoginInfo = new List<CLogFileManager.mcd_LoginInfo>();
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Count;
        for ( int i = 0 ; i < listCount ; ++i ) 
        {
            InLoginInfo = null;
            // The queue can change while the loop waits on sends. An index that no longer exists
            // throws, is logged here, and leaves InLoginInfo null so that slot is skipped.
            try { InLoginInfo = SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendLoginAllInfo e : " + e.Message.ToString());
            }

            // Null entries and failed reads are skipped without a send and without counting toward
            // the pause interval.
            if (InLoginInfo == null) continue;
            // Remembered before the send, so the cleanup below removes every record this pass
            // tried, whatever the outcome.
            SentLoginInfo.Add(InLoginInfo);
            // Waits for the send and its callback before the next record, so sends go strictly one
            // at a time and the failure list is complete when the loop ends.
            yield return StartCoroutine(Log_SendLoginToServer(InLoginInfo));
            // nCount is tested before it is incremented, so the pause follows the 6th, 11th, 16th
            // sent record. With 12 records the batch pauses twice, after the 6th and the 11th;
            // with 5 it never pauses.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Only the entries sent in this pass are removed, after every send has finished, then the
        // failures are added back. Entries that failed are kept, and entries that succeeded are
        // dropped. An entry no longer in the queue is not added back, since the queue already
        // holds its reloaded copy.
        foreach ( CLogFileManager.mcd_LoginInfo SentInfo in SentLoginInfo )
        {
            if (!SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Remove(SentInfo))
            {
                // Remove on the failure list simply returns false when this record did not fail,
                // so this is harmless for successful sends.
                TempListLoginInfo.Remove(SentInfo);
            }
        }

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach ( CLogFileManager.mcd_LoginInfo FailedLoginInfo in TempListLoginInfo )
        {
            // Failures are appended at the end, so a retried record moves behind records queued
            // after it; the send order is not the capture order.
            SingletonNotCreate<CLogFileManager>.Instance.listLoginInfo.Add(FailedLoginInfo);
        }

        // Writes the rebuilt queue so the file matches memory; until this line runs, the file
        // still holds the list as it was before the batch.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoginInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one login record with log id 1 and detail 2. It never removes the record itself: it
    /// only adds it to TempListLoginInfo on failure, and the batch decides what stays queued.
    /// </summary>
    public IEnumerator Log_SendLoginToServer(CLogFileManager.mcd_LoginInfo LoginInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1;
            // Detail 2 under log id 1 is what separates login records from join (1, 1) and logout
            // (1, 3) records.
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디

            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            // The description fields come from the record captured earlier; only the user number,
            // IP and player id in the header are read at send time.
            Logjc["Now"] = LoginInfo.strNow_Time;
            Logjc["LanguageCD"] = LoginInfo.strLanguage_Code;
			Logjc["OS"] = LoginInfo.strLogin_OS;
            Logjc["Type"] = LoginInfo.strLogin_Type;
            Logjc["MyRuby"] = LoginInfo.strRuby;
            Logjc["MyGold"] = LoginInfo.strGold;
            Logjc["MyHeart"] = LoginInfo.strHeart;
            Logjc["StageEpisode"] = LoginInfo.strEpisodeNum;
            Logjc["StageCurrent"] = LoginInfo.strCurrentStage;
            Logjc["StageMax"] = LoginInfo.strMaxStage;
			// The three crown fields are sent as the literal "0", so whatever the record holds for
			// them never reaches the server.
			Logjc["CrownGold"] = "0";
            Logjc["CrownSilver"] = "0";
            Logjc["CrownBronze"] = "0";
			// Costume index as captured when the login was recorded.
			Logjc["CharacterIdx"] = LoginInfo.strCharacterIdx;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            // If building the message throws, the coroutine ends before posting and the record is
            // not added to the failure list, so the batch removes it from the queue like a sent
            // one.
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Success leaves the failure list untouched; the batch treats any tried record
                    // that is absent from that list as done.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // The server answered with something other than the exact quoted OK; the
                        // record goes back into the queue after the batch.
                        TempListLoginInfo.Add(LoginInfo);
                    }
                }
                else // 접속 실패
                {
                    // The post itself did not report OK, for example a connection problem; handled
                    // the same way as a rejected body.
                    TempListLoginInfo.Add(LoginInfo);
                }
            }
            catch (System.Exception e)
            {
                // Any exception in the callback, including a null body, also re-queues the record
                // before the error is logged.
                TempListLoginInfo.Add(LoginInfo);
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
            }
        }));

        // One frame delay before the batch resumes; the pause interval is counted in sends, not in
        // frames.
        yield return 0;
    }

#endregion
#region 로그아웃 로그
    /// <summary>
    /// Same capture, save, then send order as Set_LoginLog, but the record holds only time,
    /// language, OS and current ruby, gold and heart, and the batch started is this class's own
    /// Log_SendLogoutAllInfo.
    /// </summary>
    public void Set_LogoutLog(bool bOffline) // 로그아웃 로그
    {
        
        // 로그 정보 set
        SingletonNotCreate<CLogFileManager>.Instance.LoadLogoutInfoFile();
        CLogFileManager.mcd_LogoutInfo LogoutInfo = new CLogFileManager.mcd_LogoutInfo();
        // Timestamp from the CNewLogDataManager singleton, as in Set_LoginLog.
        LogoutInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		LogoutInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        LogoutInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        // The same unchecked long-to-int cast as at login; values above int.MaxValue wrap.
        LogoutInfo.iRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
        LogoutInfo.iGold = (int)CFileManger.mcd_userInfo.lUser_gold;
        LogoutInfo.iHeart = CFileManger.mcd_userInfo.iHeart;
        
        SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Add(LogoutInfo);
        // The record reaches the file before any network attempt, so it survives an app exit
        // during the send.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLogoutInfoFile();

		// Sending needs both the global m_bSendLog switch and a caller that did not pass bOffline
		// as true.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true && false == bOffline)
		{
			// 정보 로그로 남기기
			StartCoroutine(Log_SendLogoutAllInfo());
		}
    }

    /// <summary>
    /// Failure list filled by Log_SendLogoutToServer callbacks and read by Log_SendLogoutAllInfo
    /// only after its loop; reset at the start of each batch.
    /// </summary>
    List<CLogFileManager.mcd_LogoutInfo> TempListLogoutInfo = new List<CLogFileManager.mcd_LogoutInfo>();
    /// <summary>
    /// Unlike the login batch, this one does not track which records were sent: after the loop it
    /// clears the whole queue and refills it with the failures only.
    /// </summary>
    public IEnumerator Log_SendLogoutAllInfo()
    {
        int nCount = 0;
        TempListLogoutInfo = new List<CLogFileManager.mcd_LogoutInfo>();
        CLogFileManager.mcd_LogoutInfo InLogoutInfo = null;
        // The count is taken once, so the loop tries at most the records present when the batch
        // began.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InLogoutInfo = null;
            // An index beyond the current end throws; the catch logs it and the slot is skipped.
            try { InLogoutInfo = SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InLogoutInfo == null) continue;
            // Each send is awaited, so its callback has added any failure before the next record
            // starts.
            yield return StartCoroutine(Log_SendLogoutToServer(InLogoutInfo));
            // Pause rule traced: with 7 records, nCount is 5 when the 6th finishes, so one
            // 1-second pause follows the 6th record and the 7th is sent after it.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Runs only after every awaited send has reported, so all failures of this pass are
        // already in TempListLogoutInfo when it is read below.
        SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_LogoutInfo FailedLogoutInfo in TempListLogoutInfo)
        {
            // Re-queued failures are the same record objects, so a later batch sends exactly the
            // same values again.
            SingletonNotCreate<CLogFileManager>.Instance.listLogoutInfo.Add(FailedLogoutInfo);
        }

        // Persists the rebuilt queue; an empty failure list leaves an empty logout queue on file.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLogoutInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one logout record with log id 1 and detail 3, adding it to TempListLogoutInfo on any
    /// failure.
    /// </summary>
    public IEnumerator Log_SendLogoutToServer(CLogFileManager.mcd_LogoutInfo LogoutInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1;
            jc[strLogDetailId].AsInt = 3;
            jc[strChannelUserId] = string.Empty;
            // User number read from the static user record when the message is built.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디

            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = LogoutInfo.strNow_Time;
            Logjc["LanguageCD"] = LogoutInfo.strLanguage_Code;
			Logjc["OS"] = LogoutInfo.strLogin_OS;
            // Ruby, gold and heart are the values captured at logout, not the current ones at send
            // time.
            Logjc["MyRuby"] = LogoutInfo.strRuby;
            Logjc["MyGold"] = LogoutInfo.strGold;
            Logjc["MyHeart"] = LogoutInfo.strHeart;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // A build failure ends the coroutine without touching the failure list, so the Clear
            // in the batch removes this record.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact match on the quoted string "OK"; any other body is a failure.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected by the server: kept for the next batch.
                        TempListLogoutInfo.Add(LogoutInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failed: kept for the next batch.
                    TempListLogoutInfo.Add(LogoutInfo);
                }
            }
            catch (System.Exception e) 
            {
                // Callback exception: kept for the next batch, then logged.
                TempListLogoutInfo.Add(LogoutInfo);
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
            }
        }));

        yield return 0;
    }
#endregion

#region AppStart 로그
    /// <summary>
    /// Captures only a timestamp. Unlike login and logout, sending is gated on MyInfo.isOnline
    /// instead of a caller flag.
    /// </summary>
    public void Set_AppStartLog() // AppStart 로그
    {

        //로그 정보 set
        SingletonNotCreate<CLogFileManager>.Instance.LoadAppStartInfoFile();
        CLogFileManager.mcd_AppStartInfo LogoutInfo = new CLogFileManager.mcd_AppStartInfo();
        // Timestamp from the CNewLogDataManager singleton.
        LogoutInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();

        SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Add(LogoutInfo);
        // Saved before the online check, so an offline start is still recorded and sent by a later
        // batch.
        SingletonNotCreate<CLogFileManager>.Instance.SaveAppStartInfoFile();

        // Both the m_bSendLog switch and the online flag must be true; otherwise the record only
        // waits in the file.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true
             && Singleton<MyInfo>.Instance.isOnline == true)
        {
            // 정보 로그로 남기기            
            StartCoroutine(Log_SendAppStartAllInfo());         
        }
    }

    /// <summary>
    /// Failure list for app start records, shared between the batch and the per-record callbacks.
    /// </summary>
    List<CLogFileManager.mcd_AppStartInfo> TempListAppStartInfo = new List<CLogFileManager.mcd_AppStartInfo>();
    /// <summary>
    /// Batch for app start records: sends each queued record in turn, then clears the queue and
    /// puts back only the failures before saving.
    /// </summary>
    public IEnumerator Log_SendAppStartAllInfo()
    {
        int nCount = 0;
        TempListAppStartInfo = new List<CLogFileManager.mcd_AppStartInfo>();
        CLogFileManager.mcd_AppStartInfo InAppStartInfo = null;
        // Count cached at the start; the loop never reaches past the records that existed then.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InAppStartInfo = null;
            // Out-of-range reads during the waits are caught here and the slot skipped.
            try { InAppStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendAppStartAllInfo e : " + e.Message.ToString());
            }

            if (InAppStartInfo == null) continue;
            yield return StartCoroutine(Log_SendAppStartToServer(InAppStartInfo));
            // Pacing example: 16 records give pauses after the 6th, 11th and 16th sends, three
            // seconds in total on top of the send times.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Safe to clear only here, after all awaited sends have put their failures into
        // TempListAppStartInfo.
        SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_AppStartInfo FailedAppStartInfo in TempListAppStartInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listAppStartInfo.Add(FailedAppStartInfo);
        }

        // Saves the failures-only queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveAppStartInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one app start record with log id 1 and detail 8. This header does not read the user
    /// record and passes "-1" as the second argument of the player id lookup, where most senders
    /// pass null.
    /// </summary>
    public IEnumerator Log_SendAppStartToServer(CLogFileManager.mcd_AppStartInfo AppStartInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1;
            jc[strLogDetailId].AsInt = 8;
            jc[strChannelUserId] = string.Empty;
            // A fixed "-1" instead of the user number used by the other senders.
            jc[strPCSeq] = "-1";
            jc[strConnectIP] = GetMyIP();
            // "-1" is passed as the second argument here, unlike the null used by other senders.
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, "-1"); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            // The description holds only the capture time.
            Logjc["Now"] = AppStartInfo.strNow_Time;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog Log_SendAppStartToServer1 e : " + e.ToString());
            // Ends without adding to the failure list, so the batch's Clear drops this record.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Only the exact quoted "OK" counts as delivered.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        // 로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected body: re-queued after the batch.
                        TempListAppStartInfo.Add(AppStartInfo);
                    }
                }
                else // 접속 실패
                {
                    // Failed request: re-queued after the batch.
                    TempListAppStartInfo.Add(AppStartInfo);
                }
            }
            catch (System.Exception e) 
            {
                Debug.LogError("applog Log_SendAppStartToServer2 e : " + e.ToString());
                // Exception in the callback: logged, then re-queued.
                TempListAppStartInfo.Add(AppStartInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region AppEndLoading 로그
    /// <summary>
    /// Captures time and channel type and gates sending on the online flag, like Set_AppStartLog.
    /// </summary>
    public void Set_LoadingEndLog() // AppEndLoading 로그
    {

        //로그 정보 set
        SingletonNotCreate<CLogFileManager>.Instance.LoadLoadingEndInfoFile();
        CLogFileManager.mcd_LoadingEndInfo LogoutInfo = new CLogFileManager.mcd_LoadingEndInfo();
        LogoutInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
        // The channel type is computed when the record is captured and stored as a decimal string:
        // GetChannelType returning 5 is stored as "5".
        LogoutInfo.strChannel_Type = "" + GetChannelType();

        SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Add(LogoutInfo);
        // Saved before any send so it survives an offline session.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoadingEndInfoFile();

        // Requires m_bSendLog and the online flag; when either is false the record waits in the
        // file.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog == true
             && Singleton<MyInfo>.Instance.isOnline == true)
        {
            // 정보 로그로 남기기            
            StartCoroutine(Log_SendLoadingEndAllInfo());
        }
    }

    /// <summary>
    /// Failure list for loading end records; the batch resets it before sending and reads it after
    /// the loop.
    /// </summary>
    List<CLogFileManager.mcd_LoadingEndInfo> TempListLoadingEndInfo = new List<CLogFileManager.mcd_LoadingEndInfo>();
    /// <summary>
    /// Sends every queued loading end record one at a time, then replaces the queue with the
    /// failures and saves it.
    /// </summary>
    public IEnumerator Log_SendLoadingEndAllInfo()
    {
        int nCount = 0;
        TempListLoadingEndInfo = new List<CLogFileManager.mcd_LoadingEndInfo>();
        CLogFileManager.mcd_LoadingEndInfo InLoadingEndInfo = null;
        // Count taken once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InLoadingEndInfo = null;
            // A read past the current end throws; logged, and the slot is skipped.
            try { InLoadingEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendLoadingEndAllInfo e : " + e.Message.ToString());
            }

            if (InLoadingEndInfo == null) continue;
            yield return StartCoroutine(Log_SendLoadingEndToServer(InLoadingEndInfo));
            // With 6 records exactly one pause happens, after the 6th and last send, so the batch
            // still waits a second before its cleanup.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // All sends have completed at this point, so the failure list is final for this pass.
        SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_LoadingEndInfo FailedLoadingEndInfo in TempListLoadingEndInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listLoadingEndInfo.Add(FailedLoadingEndInfo);
        }

        // Writes the rebuilt queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveLoadingEndInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one loading end record with log id 1 and detail 9; the description holds only the time
    /// and the channel type string.
    /// </summary>
    public IEnumerator Log_SendLoadingEndToServer(CLogFileManager.mcd_LoadingEndInfo LoadingEndInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1;
            jc[strLogDetailId].AsInt = 9;
            jc[strChannelUserId] = string.Empty;
            // User number read at send time, not when the record was captured.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = LoadingEndInfo.strNow_Time;
            // Channel type as captured in Set_LoadingEndLog, not recomputed at send time.
            Logjc["ChannelType"] = LoadingEndInfo.strChannel_Type;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog Log_SendLoadingEndToServer1 e : " + e.ToString());
            // Build failure: the coroutine ends and the record is not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // The exact quoted "OK" is the only accepted reply.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: kept for the next batch.
                        TempListLoadingEndInfo.Add(LoadingEndInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: kept for the next batch.
                    TempListLoadingEndInfo.Add(LoadingEndInfo);
                }
            }
            catch (System.Exception e) 
            {
                Debug.LogError("applog Log_SendLoadingEndToServer2 e : " + e.ToString());
                // Callback exception: kept for the next batch.
                TempListLoadingEndInfo.Add(LoadingEndInfo);
            }
        }));

        yield return 0;
    }
#endregion

    // 200 - 재화 로그

#region 캐쉬 충전 로그

    List<CLogFileManager.mcd_CashChargeInfo> TempListCashChargeInfo = new List<CLogFileManager.mcd_CashChargeInfo>();
    /// <summary>
    /// Sends the cash charge records CLogFileManager holds when the batch starts, then rebuilds
    /// that queue from the failures and saves it.
    /// </summary>
    public IEnumerator Log_SendCashChargeAllInfo()
    {
        int nCount = 0;
        // Fresh failure list so only this pass's failures go back into the queue.
        TempListCashChargeInfo = new List<CLogFileManager.mcd_CashChargeInfo>();
        CLogFileManager.mcd_CashChargeInfo InCashChargeInfo = null;
        // Count fixed at the start; records appended during the batch fall outside this loop.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InCashChargeInfo = null;
            // Out-of-range read is caught and logged; the slot is skipped.
            try { InCashChargeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InCashChargeInfo == null) continue;
            // Awaited so the charge callbacks run one after another and all failures are recorded
            // before the cleanup.
            yield return StartCoroutine(Log_SendCashChargeToServer(InCashChargeInfo));
            // Records 1 to 5 go out back to back; the first pause comes after the 6th send.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared only after every send has reported back.
        SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_CashChargeInfo FailedCashChargeInfo in TempListCashChargeInfo)
        {
            // Failed charge records are appended in the order their sends failed.
            SingletonNotCreate<CLogFileManager>.Instance.listCashChargeInfo.Add(FailedCashChargeInfo);
        }
        // Saves the failures-only charge queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveCashChargeInfoFile();
        yield return 0;
    }
    
    /// <summary>
    /// Posts one cash charge record with log id 200 and detail 1. ReceiveUserID is always sent
    /// empty; the other description fields come from the record.
    /// </summary>
    public IEnumerator Log_SendCashChargeToServer(CLogFileManager.mcd_CashChargeInfo CashChargeInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 200;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            // User number read when the message is built.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = CashChargeInfo.strNow_Time;
            Logjc["LanguageCD"] = CashChargeInfo.strLanguage_Code;
			Logjc["OS"] = CashChargeInfo.strLogin_OS;
			Logjc["GetRuby"] = CashChargeInfo.strGetRuby;
			// Market code as stored in the record; this sender does not call GetMarket.
			Logjc["Market"] = CashChargeInfo.strMarket;
			Logjc["PayAmount"] = CashChargeInfo.strPayAmount;
			Logjc["ItemIdx"] = CashChargeInfo.strItemIdx;
			// Always an empty string for charge records.
			Logjc["ReceiveUserID"] = string.Empty;
			// TID and MarketTID are copied unchanged from the record.
			Logjc["TID"] = CashChargeInfo.strTID;
			Logjc["MarketTID"] = CashChargeInfo.strMarketTID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: no post and no re-queue.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if (jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        // 로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: charge record kept for the next batch.
                        TempListCashChargeInfo.Add(CashChargeInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: charge record kept.
                    TempListCashChargeInfo.Add(CashChargeInfo);
                }
            }
            catch (System.Exception e)
            {
                // Callback exception: charge record kept, then logged.
                TempListCashChargeInfo.Add(CashChargeInfo);
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
            }
        }));

        yield return 0;
    }

#endregion
#region 캐쉬 교환 로그

    /// <summary>
    /// Failure list for cash exchange records, reset per batch and filled by the send callbacks.
    /// </summary>
    List<CLogFileManager.mcd_CashExchangeInfo> TempListCashExchangeInfo = new List<CLogFileManager.mcd_CashExchangeInfo>();
    /// <summary>
    /// Sends each queued cash exchange record, then clears the queue and restores only the failures
    /// before saving.
    /// </summary>
    public IEnumerator Log_SendCashExchangeAllInfo()
    {
        int nCount = 0;
        TempListCashExchangeInfo = new List<CLogFileManager.mcd_CashExchangeInfo>();
        CLogFileManager.mcd_CashExchangeInfo InCashExchangeInfo = null;
        // Count fixed when the batch starts.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InCashExchangeInfo = null;
            // Reads that fall past the current end are logged and skipped.
            try { InCashExchangeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendLogoutAllInfo e : " + e.Message.ToString());
            }

            if (InCashExchangeInfo == null) continue;
            // One send at a time; the next record waits for this one's callback.
            yield return StartCoroutine(Log_SendCashExchangeToServer(InCashExchangeInfo));
            // With 11 records the batch pauses twice, after the 6th and the 11th send.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after the loop, once every failure is in TempListCashExchangeInfo.
        SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_CashExchangeInfo FailedCashExchangeInfo in TempListCashExchangeInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Add(FailedCashExchangeInfo);
        }

        // Persists the failures-only exchange queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveCashExchangeInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one cash exchange record with log id 200 and detail 2.
    /// </summary>
    public IEnumerator Log_SendCashExchangeToServer(CLogFileManager.mcd_CashExchangeInfo CashExchangeInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 200;
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            // User number read at send time.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

			Logjc["Now"] = CashExchangeInfo.strNow_Time;
			Logjc["LanguageCD"] = CashExchangeInfo.strLanguage_Code;
			Logjc["OS"] = CashExchangeInfo.strLogin_OS;

			// Description fields are copied from the record as captured: character, item, ruby
			// used, and gold, heart and item received.
			Logjc["CharacterIdx"] = CashExchangeInfo.strCharacterIdx;
            Logjc["ItemIdx"] = CashExchangeInfo.strItemIdx;
			Logjc["UseRuby"] = CashExchangeInfo.strUseRuby;
			Logjc["GetGold"] = CashExchangeInfo.strGetGold;
			Logjc["GetHeart"] = CashExchangeInfo.strGetHeart;
			Logjc["GetItem"] = CashExchangeInfo.strGetItem;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: the coroutine ends and the record is not added to the failure list.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Only the exact quoted "OK" counts.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        // 로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: exchange record kept.
                        TempListCashExchangeInfo.Add(CashExchangeInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: exchange record kept.
                    TempListCashExchangeInfo.Add(CashExchangeInfo);
                }
            }
            catch (System.Exception e)
            {
                // Callback exception: exchange record kept.
                TempListCashExchangeInfo.Add(CashExchangeInfo);
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
            }
        }));

        yield return 0;
    }

#endregion

    // 상점 열기
	public IEnumerator Log_SendShopFirstOpenToServer(CLogFileManager.mcd_FirstOpenInfo FirstOpenInfo)
	{
		
		// Sends the single stored shop first-open record with log id 200 and detail 3, without a
		// queue. On an exact OK reply it resets the stored record and sets the shop first-open
		// pref; any failure leaves both as they were.
		string strJsonData = null;

		try
		{
			JSONNode jd = JSON.Parse(string.Empty);
			JSONClass jc = new SimpleJSON.JSONClass();
			
			jc[strGameCode] = strFenretoGameCode;
			jc[strLogId].AsInt = 200;
			jc[strLogDetailId].AsInt = 3;
			jc[strChannelUserId] = string.Empty;
			jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
			jc[strConnectIP] = GetMyIP();
			jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
			
			// Same fixed SDK version string as every other sender.
			jc[strSDKVersion] = "3"; // 안드로이드 버전
			
			JSONNode Logjd = JSON.Parse(string.Empty);
			JSONClass Logjc = new JSONClass();

			// The description holds only time, language and OS from the stored record.
			Logjc["Now"] = FirstOpenInfo.strNow_Time;
			Logjc["LanguageCD"] = FirstOpenInfo.strLanguage_Code;
			Logjc["OS"] = FirstOpenInfo.strLogin_OS;
			
			Logjd = Logjc; // 로그 정보
			jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보
			
			jd = jc;
			strJsonData = jd.ToString();
		}
		catch (System.Exception e)
		{
			Debug.LogError("applog CLogDataManager e : " + e.ToString());
			// Build failure ends the coroutine; the stored record and the pref are untouched.
			yield break;
		}
		
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
		                                                                    {
			try
			{
			    if (result == emWWWResult.emWWWResult_OK)
			    {
				    // Only the exact quoted "OK" triggers the reset below.
				    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
				    {
						// 로그에 저장되어 있는 데이터 삭제
						CLogFileManager.mcd_FirstOpenInfo InitFirstOpenInfo = new CLogFileManager.mcd_FirstOpenInfo();
						// The reset record carries "-1" as its time; its other members keep their
						// defaults.
						InitFirstOpenInfo.strNow_Time = "-1";
						SingletonNotCreate<CLogFileManager>.Instance.mcd_firstOpenInfo = InitFirstOpenInfo;
						SingletonNotCreate<CLogFileManager>.Instance.SaveFirstOpenInfoFile();
						// Set only after the server accepted the record, so the pref is "1" only
						// once a first open has been logged.
						CEncPlayerPreData.SetEncString (Singleton<MyGameInfo>.Instance.keyShopFirstOpen, "1");
				    }
				    else // 로그 전송 실패
				    {
				    }
			    }
			    else // 접속 실패
			    {
			    }
			}
			catch (System.Exception e)
			{
			    Debug.LogError("applog CLogDataManager e : " + e.ToString());
			}
		}));
		
		yield return 0;
	}

#region GameStart 로그
    /// <summary>
    /// Public void entry point that starts the game start batch on this object; the caller cannot
    /// wait for it or learn its outcome.
    /// </summary>
    public void Log_SendGameStartAllInfoInGameScene()
    {
        StartCoroutine(Log_SendGameStartAllInfo());
    }

    // 300 - 게임 시작 및 종료 로그

    List<CLogFileManager.mcd_GameStartInfo> TempListGameStartInfo = new List<CLogFileManager.mcd_GameStartInfo>();
    /// <summary>
    /// Sends every queued game start record one at a time, then replaces the queue with the
    /// failures and saves it.
    /// </summary>
    public IEnumerator Log_SendGameStartAllInfo()
    {
        int nCount = 0;
        // A new list per batch, so failures from an earlier pass are not appended twice.
        TempListGameStartInfo = new List<CLogFileManager.mcd_GameStartInfo>();
        CLogFileManager.mcd_GameStartInfo InGameStartInfo = null;
        // Count captured once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InGameStartInfo = null;
            // An index past the current end throws; logged and skipped.
            try { InGameStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InGameStartInfo == null) continue;
            // Awaited, so failures are recorded before the next record is read.
            yield return StartCoroutine(Log_SendGameStartToServer(InGameStartInfo));
            // Records [A, null, B, C, D, E, F]: the null is skipped uncounted, so the pause comes
            // after F, the 6th record sent.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Safe only after the loop, when every send has reported its failure or success.
        SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Clear();
        foreach (CLogFileManager.mcd_GameStartInfo FailedGameStartInfo in TempListGameStartInfo) // 로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        {
            SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Add(FailedGameStartInfo);
        }
        // Saves the failures-only game start queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveGameStartInfoFile();
        yield return 0;
    }
    
    /// <summary>
    /// Posts one game start record with log id 300 and detail 1.
    /// </summary>
    public IEnumerator Log_SendGameStartToServer(CLogFileManager.mcd_GameStartInfo GameStartInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            // User number read at send time.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = GameStartInfo.strNow_Time;
            Logjc["LanguageCD"] = GameStartInfo.strLanguage_Code;
            Logjc["OS"] = GameStartInfo.strLogin_OS;
            Logjc["PlayMode"] = GameStartInfo.strPlayMode;
            Logjc["Stage"] = GameStartInfo.strStage;
			Logjc["CharacterIdx"] = GameStartInfo.strCharacterIdx;

			// Item type, boss item type and item index come from the record as captured when the
			// game started.
			Logjc["Type"] = GameStartInfo.strItmeType;
			Logjc["bossItem"] = GameStartInfo.strBossItmeType;
			Logjc["ItemIdx"] = GameStartInfo.strItemIdx;
			// The same PlayKey key name also appears in the game end and DGame messages.
			Logjc["PlayKey"] = GameStartInfo.strPlayKey;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not posted and not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: record kept for the next batch.
                        TempListGameStartInfo.Add(GameStartInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: record kept.
                    TempListGameStartInfo.Add(GameStartInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendGameStartToServer e : " + e.Message.ToString());
                // Callback exception: logged, then kept.
                TempListGameStartInfo.Add(GameStartInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region GameEnd 로그

    /// <summary>
    /// Sends every queued game end record, then rebuilds the queue from the failures. Its failure
    /// list field is declared after this method, which C# allows; the list is reset here before any
    /// send.
    /// </summary>
    public IEnumerator Log_SendGameEndAllInfo()
    {
        int nCount = 0;
        TempListGameEndInfo = new List<CLogFileManager.mcd_GameEndInfo>();
        CLogFileManager.mcd_GameEndInfo InGameEndInfo = null;
        // Count taken once; the loop covers only records queued before it started.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InGameEndInfo = null;
            // Out-of-range reads during the waits are caught and skipped.
            try { InGameEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InGameEndInfo == null) continue;
            // Each send completes, callback included, before the next starts.
            yield return StartCoroutine(Log_SendGameEndToServer(InGameEndInfo));
            // 20 records give pauses after the 6th, 11th and 16th sends; the 17th to 20th follow
            // without a pause.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // All failures are in TempListGameEndInfo by now, since every send was awaited.
        SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Clear();
        foreach (CLogFileManager.mcd_GameEndInfo FailedGameEndInfo in TempListGameEndInfo) // 로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        {
            SingletonNotCreate<CLogFileManager>.Instance.listGameEndInfo.Add(FailedGameEndInfo);
        }
        // Writes the rebuilt game end queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveGameEndInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Failure list for game end records; callbacks of Log_SendGameEndToServer add to it.
    /// </summary>
    List<CLogFileManager.mcd_GameEndInfo> TempListGameEndInfo = new List<CLogFileManager.mcd_GameEndInfo>();
    /// <summary>
    /// Posts one game end record with log id 300 and detail 2. Unlike game start, the description
    /// has no language or OS.
    /// </summary>
    public IEnumerator Log_SendGameEndToServer(CLogFileManager.mcd_GameEndInfo GameEndInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            // User number read when the message is built.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = GameEndInfo.strNow_Time;
            Logjc["PlayMode"] = GameEndInfo.strPlayMode;
            Logjc["Stage"] = GameEndInfo.strStage;
            Logjc["ItemIdx"] = GameEndInfo.strItemIdx;
            // Filled from strItemIdx, the same value as the ItemIdx key above.
            Logjc["arrUseItem"] = GameEndInfo.strItemIdx;
            // Play time, score, stars, turns, currencies, result and missions are copied as
            // captured at game end.
            Logjc["PlayTime"] = GameEndInfo.strPlayTime;
            Logjc["Score"] = GameEndInfo.strScore;
            Logjc["Star"] = GameEndInfo.strStar;
            Logjc["LeftTurn"] = GameEndInfo.strLeftTurn;
            Logjc["UseTurn"] = GameEndInfo.strUseTurn;
            Logjc["ContinueItem"] = GameEndInfo.strContinueItem;
            Logjc["GetGold"] = GameEndInfo.strGetGold;
            Logjc["GetHeart"] = GameEndInfo.strGetHeart;
            Logjc["UseRuby"] = GameEndInfo.strUseRuby;
            Logjc["Result"] = GameEndInfo.strResult;
            Logjc["LeftMission"] = GameEndInfo.strLeftMission;
            Logjc["PlayKey"] = GameEndInfo.strPlayKey;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: no post, no re-queue.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: record kept.
                        TempListGameEndInfo.Add(GameEndInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: record kept.
                    TempListGameEndInfo.Add(GameEndInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendGameEndToServer e : " + e.Message.ToString());
                // Callback exception: record kept.
                TempListGameEndInfo.Add(GameEndInfo);
            }
        }));

        yield return 0;
    }

#endregion

#region Tutorial 로그
    /// <summary>
    /// Failure list for tutorial records, reset by the batch and filled by the send callbacks.
    /// </summary>
    List<CLogFileManager.mcd_TutorialInfo> TempListTutorialInfo = new List<CLogFileManager.mcd_TutorialInfo>();
    /// <summary>
    /// Sends each queued tutorial record, then clears the queue and puts back only the failures
    /// before saving.
    /// </summary>
    public IEnumerator Log_SendTutorialAllInfo()
    {
        int nCount = 0;
        TempListTutorialInfo = new List<CLogFileManager.mcd_TutorialInfo>();
        CLogFileManager.mcd_TutorialInfo InTutorialInfo = null;
        // Count read once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InTutorialInfo = null;
            // Reads past the current end are logged and skipped.
            try { InTutorialInfo = SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendTutorialAllInfo e : " + e.Message.ToString());
            }

            if (InTutorialInfo == null) continue;
            // Awaited so the callback has run before the next record.
            yield return StartCoroutine(Log_SendTutorialToServer(InTutorialInfo));
            // A queue of 5 records is sent without any pause; the 6th send is the first one
            // followed by a pause.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after the loop, when the failure list is complete.
        SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_TutorialInfo FailedTutorialInfo in TempListTutorialInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Add(FailedTutorialInfo);
        }

        // Saves the failures-only tutorial queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one tutorial record with log id 300 and detail 3; the description holds time,
    /// language, OS and stage.
    /// </summary>
    public IEnumerator Log_SendTutorialToServer(CLogFileManager.mcd_TutorialInfo TutorialInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            // The detail id is assigned as the string "3" rather than through AsInt as in most
            // senders.
            jc[strLogDetailId] = "3";
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = TutorialInfo.strNow_Time;
            Logjc["LanguageCD"] = TutorialInfo.strLanguage_Code;
            Logjc["OS"] = TutorialInfo.strLogin_OS;
            Logjc["Stage"] = TutorialInfo.strStage;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: the record is not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                        //  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
                        //  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: tutorial record kept.
                        TempListTutorialInfo.Add(TutorialInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: tutorial record kept.
                    TempListTutorialInfo.Add(TutorialInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
                // Callback exception: tutorial record kept.
                TempListTutorialInfo.Add(TutorialInfo);
            }
        }));

        yield return 0;
    }

    /// <summary>
    /// Tutorial end records use the same record type as tutorial records but have their own queue,
    /// file and failure list.
    /// </summary>
    List<CLogFileManager.mcd_TutorialInfo> TempListTutorialEndInfo = new List<CLogFileManager.mcd_TutorialInfo>();
    /// <summary>
    /// Sends each queued tutorial end record, then replaces the queue with the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendTutorialEndAllInfo()
    {
        int nCount = 0;
        TempListTutorialEndInfo = new List<CLogFileManager.mcd_TutorialInfo>();
        CLogFileManager.mcd_TutorialInfo InTutorialEndInfo = null;
        // Reads the separate tutorial end queue, not the tutorial queue.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InTutorialEndInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InTutorialEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendTutorialEndAllInfo e : " + e.Message.ToString());
            }

            if (InTutorialEndInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendTutorialEndToServer(InTutorialEndInfo));
            // Pauses follow the 6th, 11th, 16th record sent; skipped slots do not count.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared only after all sends have reported.
        SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_TutorialInfo FailedTutorialEndInfo in TempListTutorialEndInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Add(FailedTutorialEndInfo);
        }

        // Saves to the tutorial end file, separate from the tutorial file.
        SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialEndInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Posts one tutorial end record with log id 300 and detail 4, set through AsInt, unlike the
    /// tutorial sender.
    /// </summary>
    public IEnumerator Log_SendTutorialEndToServer(CLogFileManager.mcd_TutorialInfo TutorialEndInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            jc[strLogDetailId].AsInt = 4;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = TutorialEndInfo.strNow_Time;
            Logjc["LanguageCD"] = TutorialEndInfo.strLanguage_Code;
            Logjc["OS"] = TutorialEndInfo.strLogin_OS;
            Logjc["Stage"] = TutorialEndInfo.strStage;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: the record is not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
							//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
							//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListTutorialEndInfo.Add(TutorialEndInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListTutorialEndInfo.Add(TutorialEndInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
				// Callback exception: record kept.
				TempListTutorialEndInfo.Add(TutorialEndInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region DGameStart 로그
    /// <summary>
    /// Public void entry point that starts the DGame start batch on this object without waiting for
    /// it.
    /// </summary>
    public void Log_SendDGameStartAllInfoInGameScene()
    {
        StartCoroutine(Log_SendDGameStartAllInfo());
    }

    // 300 - 게임 시작 및 종료 로그

    List<CLogFileManager.mcd_DGameStartInfo> TempListDGameStartInfo = new List<CLogFileManager.mcd_DGameStartInfo>();
    /// <summary>
    /// Sends each queued DGame start record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendDGameStartAllInfo()
    {
        int nCount = 0;
        TempListDGameStartInfo = new List<CLogFileManager.mcd_DGameStartInfo>();
        CLogFileManager.mcd_DGameStartInfo InDGameStartInfo = null;
        // Count fixed at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InDGameStartInfo = null;
            // A read past the current end is logged and skipped.
            try { InDGameStartInfo = SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendDGameAllInfo e : " + e.Message.ToString());
            }

            if (InDGameStartInfo == null) continue;
            // Awaited send, so sends never overlap.
            yield return StartCoroutine(Log_SendDGameStartToServer(InDGameStartInfo));
            // With 8 records, one pause after the 6th; the 7th and 8th go out after it.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after all sends, once the failure list is final.
        SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Clear();
        foreach (CLogFileManager.mcd_DGameStartInfo FailedDGameStartInfo in TempListDGameStartInfo) // 로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        {
            SingletonNotCreate<CLogFileManager>.Instance.listDGameStartInfo.Add(FailedDGameStartInfo);
        }
        // Saves the failures-only DGame start queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameStartInfoFile();
        yield return 0;
    }
    
    /// <summary>
    /// Posts one DGame start record with log id 300 and detail "5", assigned as a string.
    /// </summary>
    public IEnumerator Log_SendDGameStartToServer(CLogFileManager.mcd_DGameStartInfo DGameStartInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            jc[strLogDetailId] = "5";
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = DGameStartInfo.strNow_Time;
			Logjc["PlayMode"] = DGameStartInfo.strPlayMode;
			// Item list, play key and gold used are copied from the record as strings.
			Logjc["arrItemIdx"] = DGameStartInfo.strarrItemIdx;
			Logjc["PlayKey"] = DGameStartInfo.strPlayKey;
			Logjc["UseGold"] = DGameStartInfo.strUseGold;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						// 로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListDGameStartInfo.Add(DGameStartInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListDGameStartInfo.Add(DGameStartInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
				// Callback exception: record kept.
				TempListDGameStartInfo.Add(DGameStartInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region DGameEnd 로그

    /// <summary>
    /// Sends every queued DGame end record, then clears the queue and restores the failures; its
    /// failure list field is declared after this method.
    /// </summary>
    public IEnumerator Log_SendDGameEndAllInfo()
    {
        int nCount = 0;
        TempListDGameEndInfo = new List<CLogFileManager.mcd_DGameEndInfo>();
        CLogFileManager.mcd_DGameEndInfo InDGameEndInfo = null;
        // Count captured once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InDGameEndInfo = null;
            // Out-of-range read is caught and skipped.
            try { InDGameEndInfo = SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendDGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InDGameEndInfo == null) continue;
            // Each send finishes before the next begins.
            yield return StartCoroutine(Log_SendDGameEndToServer(InDGameEndInfo));
            // 12 records give pauses after the 6th and 11th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after the loop, when every failure has been collected.
        SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Clear();
        foreach (CLogFileManager.mcd_DGameEndInfo FailedDGameEndInfo in TempListDGameEndInfo) // 로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        {
            SingletonNotCreate<CLogFileManager>.Instance.listDGameEndInfo.Add(FailedDGameEndInfo);
        }
        // Saves the failures-only DGame end queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveDGameEndInfoFile();
        yield return 0;
    }

    /// <summary>
    /// Failure list for DGame end records, filled by the callbacks of Log_SendDGameEndToServer.
    /// </summary>
    List<CLogFileManager.mcd_DGameEndInfo> TempListDGameEndInfo = new List<CLogFileManager.mcd_DGameEndInfo>();
    /// <summary>
    /// Posts one DGame end record with log id 300 and detail "6", assigned as a string.
    /// </summary>
    public IEnumerator Log_SendDGameEndToServer(CLogFileManager.mcd_DGameEndInfo DGameEndInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 300;
            jc[strLogDetailId] = "6";
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = DGameEndInfo.strNow_Time;
            Logjc["PlayMode"] = DGameEndInfo.strPlayMode;
            Logjc["MaxLevel"] = DGameEndInfo.strMaxLevel;
            Logjc["arrItemIdx"] = DGameEndInfo.strarrItemIdx;
            Logjc["arrUseItem"] = DGameEndInfo.strarrUseItem;
            Logjc["PlayTime"] = DGameEndInfo.strPlayTime;
            // The key is PlayScore, filled from the record's strScore.
            Logjc["PlayScore"] = DGameEndInfo.strScore;
            Logjc["MatchingBlock"] = DGameEndInfo.strMatchingBlock;
            Logjc["TimeByLevel"] = DGameEndInfo.strTimeByLevel;
            Logjc["PlayCombo"] = DGameEndInfo.strPlayCombo;
            Logjc["UseRuby"] = DGameEndInfo.strUseRuby;
            Logjc["Result"] = DGameEndInfo.strResult;
            // PlayKey uses the same key name as in the DGame start message.
            Logjc["PlayKey"] = DGameEndInfo.strPlayKey;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						// 로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListDGameEndInfo.Add(DGameEndInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListDGameEndInfo.Add(DGameEndInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
				// Callback exception: record kept.
				TempListDGameEndInfo.Add(DGameEndInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 아이템 구매 로그
    /// <summary>
    /// Failure list for item buy records, reset at each batch start.
    /// </summary>
    List<CLogFileManager.mcd_ItemBuyInfo> TempListItemBuyInfo = new List<CLogFileManager.mcd_ItemBuyInfo>();
    /// <summary>
    /// Sends each queued item buy record, then rebuilds the queue from the failures and saves it.
    /// </summary>
    public IEnumerator Log_SendItemBuyAllInfo()
    {
        int nCount = 0;
        TempListItemBuyInfo = new List<CLogFileManager.mcd_ItemBuyInfo>();
        CLogFileManager.mcd_ItemBuyInfo InItemBuyInfo = null;
        // Count read once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InItemBuyInfo = null;
            // Reads past the current end are caught and skipped.
            try { InItemBuyInfo = SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendGameEndAllInfo e : " + e.Message.ToString());
            }

            if (InItemBuyInfo == null) continue;
            // Awaited so the failure list is up to date before the next record.
            yield return StartCoroutine(Log_SendItemBuyToServer(InItemBuyInfo));
            // The pause comes after a send, so 6 records end with a one-second wait before the
            // cleanup runs.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Clear();

        // 로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_ItemBuyInfo FailedItemBuyInfo in TempListItemBuyInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(FailedItemBuyInfo);
        }
        // Saves the failures-only item buy queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one item buy record with log id 400 and detail 1.
    /// </summary>
    public IEnumerator Log_SendItemBuyToServer(CLogFileManager.mcd_ItemBuyInfo ItemBuyInfo)
    {
        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 400;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            // User number read at send time.
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = ItemBuyInfo.strNow_Time;
            Logjc["LanguageCD"] = ItemBuyInfo.strLanguage_Code;
            Logjc["OS"] = ItemBuyInfo.strLogin_OS;
			Logjc["CharacterIdx"] = ItemBuyInfo.strCharacterIdx;
			Logjc["Type"] = ItemBuyInfo.strItmeType;
			Logjc["ItemIdx"] = ItemBuyInfo.strItemIdx;
			Logjc["GetGold"] = ItemBuyInfo.strGetGold;
			Logjc["GetHeart"] = ItemBuyInfo.strGetHeart;
			Logjc["UseRuby"] = ItemBuyInfo.strUseRuby;
			Logjc["UseGold"] = ItemBuyInfo.strUseGold;
			// MyRuby, MyGold and MyHeart are the balances stored in the record, not re-read from
			// the user record when sending.
			Logjc["MyRuby"] = ItemBuyInfo.strMyRuby;
			Logjc["MyGold"] = ItemBuyInfo.strMyGold;
			Logjc["MyHeart"] = ItemBuyInfo.strMyHeart;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListItemBuyInfo.Add(ItemBuyInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListItemBuyInfo.Add(ItemBuyInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager 2 e : " + e.ToString());
                // Callback exception: record kept.
                TempListItemBuyInfo.Add(ItemBuyInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 아이템 뽑기 로그
    /// <summary>
    /// Failure list for item lottery records, shared with the send callbacks.
    /// </summary>
    List<CLogFileManager.mcd_ItemLotteryInfo> TempListItemLotteryInfo = new List<CLogFileManager.mcd_ItemLotteryInfo>();
    /// <summary>
    /// Sends each queued item lottery record, then clears the queue and restores the failures
    /// before saving.
    /// </summary>
    public IEnumerator Log_SendItemLotteryAllInfo()
    {
        int nCount = 0;
        TempListItemLotteryInfo = new List<CLogFileManager.mcd_ItemLotteryInfo>();
        CLogFileManager.mcd_ItemLotteryInfo InItemLotteryInfo = null;
        // Count fixed at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InItemLotteryInfo = null;
            // Out-of-range reads are logged and skipped.
            try { InItemLotteryInfo = SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendItemLotteryAllInfo e : " + e.Message.ToString());
            }

            if (InItemLotteryInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendItemLotteryToServer(InItemLotteryInfo));
            // With 3 records there is no pause at all; nCount reaches only 2 before its test.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after all sends have reported.
        SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_ItemLotteryInfo FailedItemLotteryInfo in TempListItemLotteryInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Add(FailedItemLotteryInfo);
        }
        // Saves the failures-only lottery queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveItemLotteryInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one item lottery record with log id 400 and detail 4.
    /// </summary>
    public IEnumerator Log_SendItemLotteryToServer(CLogFileManager.mcd_ItemLotteryInfo ItemLotteryInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 400;
            jc[strLogDetailId].AsInt = 4;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = ItemLotteryInfo.strNow_Time;
            Logjc["LanguageCD"] = ItemLotteryInfo.strLanguage_Code;
            Logjc["OS"] = ItemLotteryInfo.strLogin_OS;
			Logjc["CharacterIdx"] = ItemLotteryInfo.strCharacterIdx;
            // Lottery type, item, count and each reward and cost amount are copied from the record
            // as captured.
            Logjc["LotteryType"] = ItemLotteryInfo.strLotteryType;
            Logjc["ItemIdx"] = ItemLotteryInfo.strItemIdx;
            Logjc["ItemCount"] = ItemLotteryInfo.strItemCount;
            Logjc["GetRuby"] = ItemLotteryInfo.strGetRuby;
			Logjc["GetGold"] = ItemLotteryInfo.strGetGold;
			Logjc["GetHeart"] = ItemLotteryInfo.strGetHeart;
			Logjc["GetCanvasHeart"] = ItemLotteryInfo.strGetCanvasHeart;
			Logjc["UseGold"] = ItemLotteryInfo.strUseGold;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListItemLotteryInfo.Add(ItemLotteryInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListItemLotteryInfo.Add(ItemLotteryInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager 2 e : " + e.ToString());
                // Callback exception: record kept.
                TempListItemLotteryInfo.Add(ItemLotteryInfo);
            }
        }));

        yield return 0;
    }
#endregion


#region 친구 초대 보내기 로그
    /// <summary>
    /// Failure list for invite records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_InviteFriendInfo> TempListInviteFriendInfo = new List<CLogFileManager.mcd_InviteFriendInfo>();
    /// <summary>
    /// Sends each queued friend invite record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendInviteFriendAllInfo()
    {
        int nCount = 0;
        TempListInviteFriendInfo = new List<CLogFileManager.mcd_InviteFriendInfo>();
        CLogFileManager.mcd_InviteFriendInfo InInviteFriendInfo = null;
        // Count read once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InInviteFriendInfo = null;
            // Reads past the current end are caught and skipped.
            try { InInviteFriendInfo = SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendInviteFriendAllInfo e : " + e.Message.ToString());
            }

            if (InInviteFriendInfo == null) continue;
            // Awaited send, one at a time.
            yield return StartCoroutine(Log_SendInviteFriendToServer(InInviteFriendInfo));
            // 16 records give pauses after the 6th, 11th and 16th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after the loop, with the failure list complete.
        SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_InviteFriendInfo FailedInviteFriendInfo in TempListInviteFriendInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listInviteFriendInfo.Add(FailedInviteFriendInfo);
        }
        // Saves the failures-only invite queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveInviteFriendInfoFile();
        yield return 0;
    }
    
    /// <summary>
    /// Posts one friend invite record with log id 600 and detail 1.
    /// </summary>
    public IEnumerator Log_SendInviteFriendToServer(CLogFileManager.mcd_InviteFriendInfo InviteFriendInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 600;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = InviteFriendInfo.strNow_Time;
            Logjc["LanguageCD"] = InviteFriendInfo.strLanguage_Code;
            Logjc["OS"] = InviteFriendInfo.strLogin_OS;
			// The invite count key is InviteCount, filled from the record's strCount.
			Logjc["InviteCount"] = InviteFriendInfo.strCount;
			// Uses the same key name as the join message, filled here from the record's strUserID.
			Logjc["Hashed_talk_user_id"] = InviteFriendInfo.strUserID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
							//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
							//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: record kept.
                        TempListInviteFriendInfo.Add(InviteFriendInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: record kept.
                    TempListInviteFriendInfo.Add(InviteFriendInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
                // Callback exception: record kept.
                TempListInviteFriendInfo.Add(InviteFriendInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 출석 로그
    /// <summary>
    /// Failure list for attendance records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_AttendInfo> TempListAttendInfo = new List<CLogFileManager.mcd_AttendInfo>();
    /// <summary>
    /// Sends each queued attendance record, then clears the queue and restores the failures before
    /// saving.
    /// </summary>
    public IEnumerator Log_SendAttendAllInfo()
    {
        int nCount = 0;
        TempListAttendInfo = new List<CLogFileManager.mcd_AttendInfo>();
        CLogFileManager.mcd_AttendInfo InAttendInfo = null;
        // Count taken once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InAttendInfo = null;
            // Out-of-range reads are logged and the slot skipped.
            try { InAttendInfo = SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendAttendAllInfo e : " + e.Message.ToString());
            }

            if (InAttendInfo == null) continue;
            // Each send is awaited.
            yield return StartCoroutine(Log_SendAttendToServer(InAttendInfo));
            // The first pause follows the 6th send; later pauses come every 5 sends after that.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared only after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_AttendInfo FailedAttendInfo in TempListAttendInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listAttendInfo.Add(FailedAttendInfo);
        }
        // Saves the failures-only attendance queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveAttendInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one attendance record with log id 800 and detail 1.
    /// </summary>
    public IEnumerator Log_SendAttendToServer(CLogFileManager.mcd_AttendInfo AttendInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 800;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = AttendInfo.strNow_Time;
            Logjc["LanguageCD"] = AttendInfo.strLanguage_Code;
            Logjc["OS"] = AttendInfo.strLogin_OS;
			Logjc["CharacterIdx"] = AttendInfo.strCharacterIdx;
			// The key is EventCount, filled from the record's strCount.
			Logjc["EventCount"] = AttendInfo.strCount;
            Logjc["GetRuby"] = AttendInfo.strGetRuby;
            Logjc["GetGold"] = AttendInfo.strGetGold;
            Logjc["GetHeart"] = AttendInfo.strGetHeart;
			Logjc["GetCanvasHeart"] = AttendInfo.strGetCanvasHeart;
			// Item reward index and count as captured in the record.
			Logjc["GetItemIdx"] = AttendInfo.strGetItemIdx;
			Logjc["GetItemCount"] = AttendInfo.strGetItemCount;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // An accepted reply does nothing here; leaving the failure list alone is what
                    // lets the batch drop the record.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: record kept.
                        TempListAttendInfo.Add(AttendInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: record kept.
                    TempListAttendInfo.Add(AttendInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
                // Callback exception: record kept.
                TempListAttendInfo.Add(AttendInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 선물 로그
    /// <summary>
    /// Failure list for present records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_PresentInfo> TempListPresentInfo = new List<CLogFileManager.mcd_PresentInfo>();
    /// <summary>
    /// Sends each queued present record, then rebuilds the queue from the failures and saves it.
    /// </summary>
    public IEnumerator Log_SendPresentAllInfo()
    {
        int nCount = 0;
        TempListPresentInfo = new List<CLogFileManager.mcd_PresentInfo>();
        CLogFileManager.mcd_PresentInfo InPresentInfo = null;
        // Count read once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InPresentInfo = null;
            // Reads past the current end are caught and skipped.
            try { InPresentInfo = SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendPresentAllInfo e : " + e.Message.ToString());
            }

            if (InPresentInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendPresentToServer(InPresentInfo));
            // With 7 records, the pause falls between the 6th and 7th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after all sends have reported.
        SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_PresentInfo FailedPresentInfo in TempListPresentInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listPresentInfo.Add(FailedPresentInfo);
        }
        // Saves the failures-only present queue.
        SingletonNotCreate<CLogFileManager>.Instance.SavePresentInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one present record with log id 900 and detail 2.
    /// </summary>
    public IEnumerator Log_SendPresentToServer(CLogFileManager.mcd_PresentInfo PresentInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 900;
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = PresentInfo.strNow_Time;
            Logjc["LanguageCD"] = PresentInfo.strLanguage_Code;
            Logjc["OS"] = PresentInfo.strLogin_OS;
			Logjc["CharacterIdx"] = PresentInfo.strCharacterIdx;
			// Sender id and each received amount are copied from the record as captured.
			Logjc["SendUserID"] = PresentInfo.strSendUserID;
			Logjc["GetGold"] = PresentInfo.strGetGold;
			Logjc["GetRuby"] = PresentInfo.strGetRuby;
			Logjc["GetHeart"] = PresentInfo.strGetHeart;
			Logjc["GetCanvasHeart"] = PresentInfo.strGetCanvasHeart;
			Logjc["GetItemIdx"] = PresentInfo.strGetItemIdx;
			Logjc["GetItemCount"] = PresentInfo.strGetItemCount;
			// The key is RewardType, filled from the record's strMailType.
			Logjc["RewardType"] = PresentInfo.strMailType;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListPresentInfo.Add(PresentInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListPresentInfo.Add(PresentInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.Message.ToString());
                // Callback exception: record kept.
                TempListPresentInfo.Add(PresentInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 하트 보내기 로그
    /// <summary>
    /// Failure list for heart send records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_HeartSendInfo> TempListHeartSendInfo = new List<CLogFileManager.mcd_HeartSendInfo>();
    /// <summary>
    /// Sends each queued heart send record, then clears the queue and restores the failures before
    /// saving.
    /// </summary>
    public IEnumerator Log_SendHeartSendAllInfo()
    {
        int nCount = 0;
        TempListHeartSendInfo = new List<CLogFileManager.mcd_HeartSendInfo>();
        CLogFileManager.mcd_HeartSendInfo InHeartSendInfo = null;
        // Count fixed at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InHeartSendInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InHeartSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendHeartSendAllInfo e : " + e.Message.ToString());
            }

            if (InHeartSendInfo == null) continue;
            // Each send awaited before the next.
            yield return StartCoroutine(Log_SendHeartSendToServer(InHeartSendInfo));
            // 11 records give two pauses, after the 6th and the 11th.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_HeartSendInfo FailedHeartSendInfo in TempListHeartSendInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listHeartSendInfo.Add(FailedHeartSendInfo);
        }
        // Saves the failures-only heart send queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveHeartSendInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one heart send record with log id 1000 and detail 1; the description adds character
    /// index and receiver id.
    /// </summary>
    public IEnumerator Log_SendHeartSendToServer(CLogFileManager.mcd_HeartSendInfo HeartSendInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = HeartSendInfo.strNow_Time;
            Logjc["LanguageCD"] = HeartSendInfo.strLanguage_Code;
            Logjc["OS"] = HeartSendInfo.strLogin_OS;
			Logjc["CharacterIdx"] = HeartSendInfo.strCharacterIdx;
            Logjc["ReceiveUserID"] = HeartSendInfo.strReceiveUserID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListHeartSendInfo.Add(HeartSendInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListHeartSendInfo.Add(HeartSendInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendHeartSendToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListHeartSendInfo.Add(HeartSendInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 하트 요청 로그
    /// <summary>
    /// Public void entry point that starts the heart request batch on this object; the caller does
    /// not wait for it.
    /// </summary>
    public void Log_SendHeartRequestAllInfoInGameScene()
    {
        StartCoroutine(Log_SendHeartRequestAllInfo());
    }

    /// <summary>
    /// Failure list for heart request records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_HeartRequestInfo> TempListHeartRequestInfo = new List<CLogFileManager.mcd_HeartRequestInfo>();
    /// <summary>
    /// Sends each queued heart request record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendHeartRequestAllInfo()
    {
        int nCount = 0;
        TempListHeartRequestInfo = new List<CLogFileManager.mcd_HeartRequestInfo>();
        CLogFileManager.mcd_HeartRequestInfo InHeartRequestInfo = null;
        // Count read once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InHeartRequestInfo = null;
            // Reads past the current end are caught and skipped.
            try { InHeartRequestInfo = SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendHeartRequestAllInfo e : " + e.Message.ToString());
            }

            if (InHeartRequestInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendHeartRequestToServer(InHeartRequestInfo));
            // With 5 records no pause happens; with 6 the last send is followed by one.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after all sends have reported.
        SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_HeartRequestInfo FailedHeartRequestInfo in TempListHeartRequestInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listHeartRequestInfo.Add(FailedHeartRequestInfo);
        }
        // Saves the failures-only heart request queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveHeartRequestInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one heart request record with log id 1000 and detail 2; its fields match the heart
    /// send message, only the detail id differs.
    /// </summary>
    public IEnumerator Log_SendHeartRequestToServer(CLogFileManager.mcd_HeartRequestInfo HeartRequestInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = HeartRequestInfo.strNow_Time;
            Logjc["LanguageCD"] = HeartRequestInfo.strLanguage_Code;
            Logjc["OS"] = HeartRequestInfo.strLogin_OS;
			Logjc["CharacterIdx"] = HeartRequestInfo.strCharacterIdx;
			Logjc["ReceiveUserID"] = HeartRequestInfo.strReceiveUserID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog Log_SendHeartRequestToServer e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListHeartRequestInfo.Add(HeartRequestInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListHeartRequestInfo.Add(HeartRequestInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendHeartRequestToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListHeartRequestInfo.Add(HeartRequestInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 에피소드 요청 로그
    /// <summary>
    /// Failure list for episode request records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_EpisodeRequestInfo> TempListEpisodeRequestInfo = new List<CLogFileManager.mcd_EpisodeRequestInfo>();
    /// <summary>
    /// Sends each queued episode request record, then clears the queue and restores the failures
    /// before saving.
    /// </summary>
    public IEnumerator Log_SendEpisodeRequestAllInfo()
    {
        int nCount = 0;
        TempListEpisodeRequestInfo = new List<CLogFileManager.mcd_EpisodeRequestInfo>();
        CLogFileManager.mcd_EpisodeRequestInfo InEpisodeRequestInfo = null;
        // Count taken once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InEpisodeRequestInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InEpisodeRequestInfo = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendEpisodeRequestAllInfo e : " + e.Message.ToString());
            }

            if (InEpisodeRequestInfo == null) continue;
            // Awaited send, one at a time.
            yield return StartCoroutine(Log_SendEpisodeRequestToServer(InEpisodeRequestInfo));
            // 16 records give pauses after the 6th, 11th and 16th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_EpisodeRequestInfo FailedEpisodeRequestInfo in TempListEpisodeRequestInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeRequestInfo.Add(FailedEpisodeRequestInfo);
        }
        // Saves the failures-only episode request queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeRequestInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one episode request record with log id 1000 and detail 101.
    /// </summary>
    public IEnumerator Log_SendEpisodeRequestToServer(CLogFileManager.mcd_EpisodeRequestInfo EpisodeRequestInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 101;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = EpisodeRequestInfo.strNow_Time;
            Logjc["LanguageCD"] = EpisodeRequestInfo.strLanguage_Code;
            Logjc["OS"] = EpisodeRequestInfo.strLogin_OS;
			// Episode and receiver id as captured in the record.
			Logjc["Episode"] = EpisodeRequestInfo.strEpisode;
			Logjc["ReceiveUserID"] = EpisodeRequestInfo.strReceiveUserID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // An accepted reply does nothing here, so the batch drops the record.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
                    }
                    else // 로그 전송 실패
                    {
                        // Rejected: record kept.
                        TempListEpisodeRequestInfo.Add(EpisodeRequestInfo);
                    }
                }
                else // 접속 실패
                {
                    // Request failure: record kept.
                    TempListEpisodeRequestInfo.Add(EpisodeRequestInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
                // Callback exception: record kept.
                TempListEpisodeRequestInfo.Add(EpisodeRequestInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 에피소드 보내기 로그
    /// <summary>
    /// Failure list for episode send records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_EpisodeSendInfo> TempListEpisodeSendInfo = new List<CLogFileManager.mcd_EpisodeSendInfo>();
    /// <summary>
    /// Sends each queued episode send record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendEpisodeSendAllInfo()
    {
        int nCount = 0;
        TempListEpisodeSendInfo = new List<CLogFileManager.mcd_EpisodeSendInfo>();
        CLogFileManager.mcd_EpisodeSendInfo InEpisodeSendInfo = null;
        // Count read once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InEpisodeSendInfo = null;
            // Reads past the current end are caught and skipped.
            try { InEpisodeSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendEpisodeSendAllInfo e : " + e.Message.ToString());
            }

            if (InEpisodeSendInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendEpisodeSendToServer(InEpisodeSendInfo));
            // Pauses follow the 6th, 11th, 16th sent record.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_EpisodeSendInfo FailedEpisodeSendInfo in TempListEpisodeSendInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listEpisodeSendInfo.Add(FailedEpisodeSendInfo);
        }
        // Saves the failures-only episode send queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveEpisodeSendInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one episode send record with log id 1000 and detail 102; the description adds only the
    /// receiver id.
    /// </summary>
    public IEnumerator Log_SendEpisodeSendToServer(CLogFileManager.mcd_EpisodeSendInfo EpisodeSendInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 102;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = EpisodeSendInfo.strNow_Time;
            Logjc["LanguageCD"] = EpisodeSendInfo.strLanguage_Code;
            Logjc["OS"] = EpisodeSendInfo.strLogin_OS;
			Logjc["ReceiveUserID"] = EpisodeSendInfo.strReceiveUserID;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListEpisodeSendInfo.Add(EpisodeSendInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListEpisodeSendInfo.Add(EpisodeSendInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
				// Callback exception: record kept.
				TempListEpisodeSendInfo.Add(EpisodeSendInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 오픈그래프 로그
    /// <summary>
    /// Failure list for open graph share records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_OpengraphSendInfo> TempListOpengraphSendInfo = new List<CLogFileManager.mcd_OpengraphSendInfo>();
    /// <summary>
    /// Sends each queued share record, then clears the queue and restores the failures before
    /// saving.
    /// </summary>
    public IEnumerator Log_SendOpenGraphAllInfo()
    {
        int nCount = 0;
        TempListOpengraphSendInfo = new List<CLogFileManager.mcd_OpengraphSendInfo>();
        CLogFileManager.mcd_OpengraphSendInfo InOpengraphSendInfo = null;
        // Count fixed at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InOpengraphSendInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InOpengraphSendInfo = SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendOpenGraphAllInfo e : " + e.Message.ToString());
            }

            if (InOpengraphSendInfo == null) continue;
            // Awaited so sends do not overlap.
            yield return StartCoroutine(Log_SendOpengraphToServer(InOpengraphSendInfo));
            // With 9 records, one pause after the 6th; the last three follow without a pause.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_OpengraphSendInfo FailedOpengraphSendInfo in TempListOpengraphSendInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(FailedOpengraphSendInfo);
        }
        // Saves the failures-only share queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one share record with log id 1000 and detail 3.
    /// </summary>
    public IEnumerator Log_SendOpengraphToServer(CLogFileManager.mcd_OpengraphSendInfo OpengraphSendInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 3;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = OpengraphSendInfo.strNow_Time;
            Logjc["LanguageCD"] = OpengraphSendInfo.strLanguage_Code;
            Logjc["OS"] = OpengraphSendInfo.strLogin_OS;
			Logjc["ShareType"] = OpengraphSendInfo.strShareType;
			Logjc["ShareCount"] = OpengraphSendInfo.strShareCount;
			// These three keys start with a lower-case letter while GetCanvasHeart does not; JSON
			// keys are case-sensitive, so the server sees them exactly as written.
			Logjc["getRuby"] = OpengraphSendInfo.strGetRuby;
			Logjc["getGold"] = OpengraphSendInfo.strGetGold;
			Logjc["getHeart"] = OpengraphSendInfo.strGetHeart;
			Logjc["GetCanvasHeart"] = OpengraphSendInfo.strGetCanvasHeart;
			Logjc["CharacterIdx"] = OpengraphSendInfo.strCharacterIdx;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog Log_SendOpengraphToServer e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListOpengraphSendInfo.Add(OpengraphSendInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListOpengraphSendInfo.Add(OpengraphSendInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendOpengraphToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListOpengraphSendInfo.Add(OpengraphSendInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 에피소드 오픈 로그
    /// <summary>
    /// Public void entry point that starts the episode open batch on this object without waiting
    /// for it.
    /// </summary>
    public void Log_SendOpenEpisodeAllInfoInGameScene()
    {
        StartCoroutine(Log_SendOpenEpisodeAllInfo());
    }

    /// <summary>
    /// Failure list for episode open records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_OpenEpisodeInfo> TempListOpenEpisodeInfo = new List<CLogFileManager.mcd_OpenEpisodeInfo>();
    /// <summary>
    /// Sends each queued episode open record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendOpenEpisodeAllInfo()
    {
        int nCount = 0;
        TempListOpenEpisodeInfo = new List<CLogFileManager.mcd_OpenEpisodeInfo>();
        CLogFileManager.mcd_OpenEpisodeInfo InOpenEpisodeInfo = null;
        // Count read once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InOpenEpisodeInfo = null;
            // Reads past the current end are caught and skipped.
            try { InOpenEpisodeInfo = SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendOpenGraphAllInfo e : " + e.Message.ToString());
            }

            if (InOpenEpisodeInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendOpenEpisodeToServer(InOpenEpisodeInfo));
            // 12 records give pauses after the 6th and 11th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_OpenEpisodeInfo FailedOpenEpisodeInfo in TempListOpenEpisodeInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Add(FailedOpenEpisodeInfo);
        }
        // Saves the failures-only episode open queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveOpenEpisodeInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one episode open record with log id 1000 and detail 103.
    /// </summary>
    public IEnumerator Log_SendOpenEpisodeToServer(CLogFileManager.mcd_OpenEpisodeInfo OpenEpisodeInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 1000;
            jc[strLogDetailId].AsInt = 103;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = OpenEpisodeInfo.strNow_Time;
            Logjc["LanguageCD"] = OpenEpisodeInfo.strLanguage_Code;
            Logjc["OS"] = OpenEpisodeInfo.strLogin_OS;
			// Open type, ruby used, cool time and three ticket friend ids are copied from the
			// record.
			Logjc["OpenType"] = OpenEpisodeInfo.strOpenType;
			Logjc["UseRuby"] = OpenEpisodeInfo.strUseRuby;
			Logjc["CoolTime"] = OpenEpisodeInfo.strCoolTime;
			Logjc["TicketFriend1"] = OpenEpisodeInfo.strTicketFriend1;
			Logjc["TicketFriend2"] = OpenEpisodeInfo.strTicketFriend2;
			Logjc["TicketFriend3"] = OpenEpisodeInfo.strTicketFriend3;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListOpenEpisodeInfo.Add(OpenEpisodeInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListOpenEpisodeInfo.Add(OpenEpisodeInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog CLogDataManager e : " + e.ToString());
				// Callback exception: record kept.
				TempListOpenEpisodeInfo.Add(OpenEpisodeInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 획득 보상 로그
    /// <summary>
    /// Failure list for reward records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_RewardInfo> TempListRewardInfo = new List<CLogFileManager.mcd_RewardInfo>();
    /// <summary>
    /// Sends each queued reward record, then clears the queue and restores the failures before
    /// saving.
    /// </summary>
    public IEnumerator Log_SendRewardAllInfo()
    {
        int nCount = 0;
        TempListRewardInfo = new List<CLogFileManager.mcd_RewardInfo>();
        CLogFileManager.mcd_RewardInfo InRewardInfo = null;
        // Count taken once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InRewardInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InRewardInfo = SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendRewardAllInfo e : " + e.Message.ToString());
            }

            if (InRewardInfo == null) continue;
            // Each send awaited before the next.
            yield return StartCoroutine(Log_SendRewardToServer(InRewardInfo));
            // The first pause follows the 6th send, so a batch of up to 5 runs without any wait.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_RewardInfo FailedRewardInfo in TempListRewardInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listRewardInfo.Add(FailedRewardInfo);
        }
        // Saves the failures-only reward queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveRewardInfoFile();

        yield return 0;
    }

    /// <summary>
    /// Posts one reward record with log id 100 and detail 101; the description adds reward type,
    /// item and count.
    /// </summary>
    public IEnumerator Log_SendRewardToServer(CLogFileManager.mcd_RewardInfo RewardInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 100;
            jc[strLogDetailId].AsInt = 101;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();
            Logjc["Now"] = RewardInfo.strNow_Time;
            Logjc["LanguageCD"] = RewardInfo.strLanguage_Code;
            Logjc["OS"] = RewardInfo.strLogin_OS;
            Logjc["RewardType"] = RewardInfo.strRewardType;
            Logjc["RewardItem"] = RewardInfo.strRewardItem;
            Logjc["RewardCount"] = RewardInfo.strRewardCount;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListRewardInfo.Add(RewardInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListRewardInfo.Add(RewardInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendRewardToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListRewardInfo.Add(RewardInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 캐릭터 구매 로그
    /// <summary>
    /// Failure list for character buy records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_CharacterBuyInfo> TempListCharacterBuyInfo = new List<CLogFileManager.mcd_CharacterBuyInfo>();
    /// <summary>
    /// Sends each queued character buy record, then rebuilds the queue from the failures and saves
    /// it.
    /// </summary>
    public IEnumerator Log_SendCharacterBuyAllInfo()
    {
        int nCount = 0;
        TempListCharacterBuyInfo = new List<CLogFileManager.mcd_CharacterBuyInfo>();
        CLogFileManager.mcd_CharacterBuyInfo InCharacterBuyInfo = null;
        // Count read once at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InCharacterBuyInfo = null;
            // Reads past the current end are caught and skipped.
            try { InCharacterBuyInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterBuyAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterBuyInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendCharacterBuyToServer(InCharacterBuyInfo));
            // With 10 records, a single pause after the 6th.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_CharacterBuyInfo FailedCharacterBuyInfo in TempListCharacterBuyInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterBuyInfo.Add(FailedCharacterBuyInfo);
        }
        // Saves the failures-only character buy queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterBuyInfoFile();

        yield return 0;
    }
    
    /// <summary>
    /// Posts one character buy record with log id 5 and detail 1.
    /// </summary>
    public IEnumerator Log_SendCharacterBuyToServer(CLogFileManager.mcd_CharacterBuyInfo CharacterBuyInfo)
    {
        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 5;
            jc[strLogDetailId].AsInt = 1;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = CharacterBuyInfo.strNow_Time;
            Logjc["LanguageCD"] = CharacterBuyInfo.strLanguage_Code;
            Logjc["OS"] = CharacterBuyInfo.strLogin_OS;
			Logjc["CharacterIdx"] = CharacterBuyInfo.strCharacterIdx;
			Logjc["UseRuby"] = CharacterBuyInfo.strUseRuby;
			Logjc["UseGold"] = CharacterBuyInfo.strUseGold;
			// The balances after purchase are the ones stored in the record, not re-read at send
			// time.
			Logjc["MyRuby"] = CharacterBuyInfo.strMyRuby;
			Logjc["MyGold"] = CharacterBuyInfo.strMyGold;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListCharacterBuyInfo.Add(CharacterBuyInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListCharacterBuyInfo.Add(CharacterBuyInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterBuyToServer e : " + e.ToString());
                // Callback exception: record kept.
                TempListCharacterBuyInfo.Add(CharacterBuyInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 캐릭터 판매 로그
    /// <summary>
    /// Failure list for character sell records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_CharacterSellInfo> TempListCharacterSellInfo = new List<CLogFileManager.mcd_CharacterSellInfo>();
    /// <summary>
    /// Sends each queued character sell record, then clears the queue and restores the failures
    /// before saving.
    /// </summary>
    public IEnumerator Log_SendCharacterSellAllInfo()
    {
        int nCount = 0;
        TempListCharacterSellInfo = new List<CLogFileManager.mcd_CharacterSellInfo>();
        CLogFileManager.mcd_CharacterSellInfo InCharacterSellInfo = null;
        // Count fixed at the start.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InCharacterSellInfo = null;
            // Out-of-range reads are caught and skipped.
            try { InCharacterSellInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterSellAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterSellInfo == null) continue;
            // Awaited send, one at a time.
            yield return StartCoroutine(Log_SendCharacterSellToServer(InCharacterSellInfo));
            // Pauses follow the 6th, 11th and 16th sends.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }

        // Cleared after every send has reported.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Clear();

        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_CharacterSellInfo FailedCharacterSellInfo in TempListCharacterSellInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterSellInfo.Add(FailedCharacterSellInfo);
        }
        // Saves the failures-only character sell queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterSellInfoFile();

        yield return 0;
    }
    
    /// <summary>
    /// Posts one character sell record with log id 5 and detail 2; the description adds the
    /// character index and the gold received.
    /// </summary>
    public IEnumerator Log_SendCharacterSellToServer(CLogFileManager.mcd_CharacterSellInfo CharacterSellInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 5;
            jc[strLogDetailId].AsInt = 2;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = CharacterSellInfo.strNow_Time;
            Logjc["LanguageCD"] = CharacterSellInfo.strLanguage_Code;
            Logjc["OS"] = CharacterSellInfo.strLogin_OS;
			Logjc["CharacterIdx"] = CharacterSellInfo.strCharacterIdx;
			Logjc["GetGold"] = CharacterSellInfo.strGetGold;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListCharacterSellInfo.Add(CharacterSellInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListCharacterSellInfo.Add(CharacterSellInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterSellToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListCharacterSellInfo.Add(CharacterSellInfo);
            }
        }));

        yield return 0;
    }
#endregion

#region 캐릭터 교체 로그
    /// <summary>
    /// Failure list for character change records, reset per batch.
    /// </summary>
    List<CLogFileManager.mcd_CharacterChangeInfo> TempListCharacterChangeInfo = new List<CLogFileManager.mcd_CharacterChangeInfo>();
    /// <summary>
    /// Sends each queued character change record, then rebuilds the queue from the failures and
    /// saves it.
    /// </summary>
    public IEnumerator Log_SendCharacterChangeAllInfo()
    {
        int nCount = 0;
        TempListCharacterChangeInfo = new List<CLogFileManager.mcd_CharacterChangeInfo>();
        CLogFileManager.mcd_CharacterChangeInfo InCharacterChangeInfo = null;
        // Count read once.
        int listCount = SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Count;
        for (int i = 0; i < listCount; ++i)
        {
            InCharacterChangeInfo = null;
            // Reads past the current end are caught and skipped.
            try { InCharacterChangeInfo = SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo[i]; }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterChangeAllInfo e : " + e.Message.ToString());
            }

            if (InCharacterChangeInfo == null) continue;
            // One awaited send per record.
            yield return StartCoroutine(Log_SendCharacterChangeToServer(InCharacterChangeInfo));
            // With 6 records, one pause after the last send, before the cleanup.
            if (nCount % 5 == 0 && nCount != 0) { yield return new WaitForSeconds(1f); }
            nCount++;
        }
        // Cleared only after every send has reported, so no failure is lost to this Clear.
        SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Clear();
        //로그 전송이 완료 되고 Send실패 로그를 다시 저장합니다.
        foreach (CLogFileManager.mcd_CharacterChangeInfo FailedCharacterChangeInfo in TempListCharacterChangeInfo)
        {
            SingletonNotCreate<CLogFileManager>.Instance.listCharacterChangeInfo.Add(FailedCharacterChangeInfo);
        }
        // Saves the failures-only character change queue.
        SingletonNotCreate<CLogFileManager>.Instance.SaveCharacterChangeInfoFile();
        yield return 0;
    }
    
    /// <summary>
    /// Posts one character change record with log id 5 and detail 101; the description adds only
    /// the character index.
    /// </summary>
    public IEnumerator Log_SendCharacterChangeToServer(CLogFileManager.mcd_CharacterChangeInfo CharacterChangeInfo)
    {

        string strJsonData = null;

        try
        {
            JSONNode jd = JSON.Parse(string.Empty);
            JSONClass jc = new SimpleJSON.JSONClass();

            jc[strGameCode] = strFenretoGameCode;
            jc[strLogId].AsInt = 5;
            jc[strLogDetailId].AsInt = 101;
            jc[strChannelUserId] = string.Empty;
            jc[strPCSeq] = CFileManger.mcd_userInfo.strUser_no; // 유저 넘버
            jc[strConnectIP] = GetMyIP();
            jc[strPID] = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId , null); // 내 아이디
            jc[strSDKVersion] = "3"; // 안드로이드 버전

            JSONNode Logjd = JSON.Parse(string.Empty);
            JSONClass Logjc = new JSONClass();

            Logjc["Now"] = CharacterChangeInfo.strNow_Time;
            Logjc["LanguageCD"] = CharacterChangeInfo.strLanguage_Code;
            Logjc["OS"] = CharacterChangeInfo.strLogin_OS;
			Logjc["CharacterIdx"] = CharacterChangeInfo.strCharacterIdx;

            Logjd = Logjc; // 로그 정보
            jc[strLogDes] = JSON.Parse(Logjd.ToString()); // 로그 정보

            jd = jc;
            strJsonData = jd.ToString();
        }
        catch (System.Exception e)
        {
            Debug.LogError("applog CLogDataManager e : " + e.ToString());
            // Build failure: not re-queued.
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.LOGPOST(urlLogServer, strJsonData, (jsonData, result) =>
        {
            try
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // Exact quoted "OK" only.
                    if(jsonData.Equals("\"OK\"")) // 로그 전송 성공
                    {
						//  로그의 파일이름과 내용이 맞지 않음으로 로그 전송이 완료 되고
						//  Send실패 로그를 다시 저장하므로 여기서 로그 데이터 삭제하지 않습니다.
                    }
                    else // 로그 전송 실패
                    {
						// Rejected: record kept.
						TempListCharacterChangeInfo.Add(CharacterChangeInfo);
                    }
                }
                else // 접속 실패
                {
					// Request failure: record kept.
					TempListCharacterChangeInfo.Add(CharacterChangeInfo);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("applog Log_SendCharacterChangeToServer e : " + e.ToString());
				// Callback exception: record kept.
				TempListCharacterChangeInfo.Add(CharacterChangeInfo);
            }
        }));

        yield return 0;
    }
#endregion

}
