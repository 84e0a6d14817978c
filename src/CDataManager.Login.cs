/*
 * Builds three login-stage requests as `key=value` query strings and posts each through
 * `CWWWManager.POST` to `SelecedUrlGameSever()`, yielding until that POST coroutine finishes.
 * Values come from encrypted prefs (`CEncPlayerPreData`), the `MyGameInfo` and `MyInfo` singletons
 * and the static `CFileManger.mcd_userInfo` record. `GetUserInfoToGameSever` sends type 1002 and
 * hands the returned uid and locale index to `Check_Type1002Result`. `setAndroidAppCheckGameSever`
 * sends type 1000 and acts only on failure. `setUserInitToGameSever` sends type 2 with saved
 * progress, then polls `isBreakSetUserInfoToGameSever`, which it sets true itself, so it keeps
 * running until other code sets that flag false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using SimpleJSON;


public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Sends a type 1002 request built from the caller's ids, then picks between a "-1" uid path
    /// and a parsed-user path inside the response callback.
    /// </summary>
    public IEnumerator GetUserInfoToGameSever(string cpid, string spid, string strFBId)
    {
        string strCn = "-1";

        string strSDK = "3";

        string strCID = strFBId;
        // A null or empty Facebook id becomes "-1", so the fb field and the stored key are never
        // blank.
        if (string.IsNullOrEmpty(strCID))
            strCID = "-1";

        // Stores the id, possibly "-1", under keyFBUserKeyBefore; setUserInitToGameSever reads
        // this key back for its fb and channel_id fields when isFBLogin is set.
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, strCID);

        string postData = null;
        // Values are joined as they are, with no escaping; spid is sent both as id and as spid.
        postData = "type=1002"
            + "&id=" + spid
            + "&sdk=" + strSDK
            + "&fb=" + strCID
            + "&cn=" + strCn
            + "&ver=" + Singleton<MyGameInfo>.Instance.VER
            + "&os=" + Singleton<MyInfo>.Instance.myOS
            + "&cpid=" + cpid
            + "&spid=" + spid
            + "&blockPid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.strKey_blockPlayerID, "-1");
        // The callback runs inside the POST coroutine, so Check_Type1002Result or the offline
        // popup has already run by the time this yield resumes.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData,
            new CWWWManager.FuncCallBack((JSONNode jsonData, emWWWResult result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                string strUid = (string)jsonData["uid"];

                // A uid of "-1" skips all parsing and passes true with language index -1.
                if (strUid.Equals("-1"))
                {
                    Check_Type1002Result(true, -1, strUid);
                }
                else
                {
                    // Replaces any earlier mGetUserInfo with a fresh record; heart is parsed as an
                    // int, while gold, ruby and road are kept as strings, and road goes into
                    // strUser_no.
                    mGetUserInfo = new CFileManger.mcd_UserInfoNew();

                    mGetUserInfo.iHeart = jsonData["heart"].AsInt;
                    mGetUserInfo.strUser_gold = (string)jsonData["gold"];
                    mGetUserInfo.strUser_ruby = (string)jsonData["ruby"];
                    mGetUserInfo.strUser_no = (string)jsonData["road"];
                    string strLanguage = (string)jsonData["locale"];

                    // The index is computed before the "-1" test; when locale is "-1" it is
                    // discarded and -1 is passed instead.
                    int iLanguageIndex = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeIndex(strLanguage);


                    if (strLanguage.Equals("-1"))//server locale info none
						Check_Type1002Result(false, -1, strUid);
                    else
                        Check_Type1002Result(false, iLanguageIndex, strUid);

                }


            }
            else
            {
                // On any non-OK result only the offline popup is shown, and Check_Type1002Result
                // is not called.
                SingletonNotCreate<CLoginWrapper>.Instance.ShowOfflinePop(emFailedConnectPopup.TYPE1002);
            }
        })));

        // Waits one more frame after the request completes.
        yield return 0;
    }


    public IEnumerator setAndroidAppCheckGameSever()
    {
        // Creating an empty record guarantees the strUser_no read below cannot dereference null.
        if (CFileManger.mcd_userInfo == null)
        {
            CFileManger.mcd_userInfo = new CFileManger.mcd_UserInfoNew();
        }

        string postData = null;
        // id and apkToken default to null; string concatenation turns null into an empty string,
        // so a missing key sends, for example, "&id=" with no value.
        postData = "type=1000"
            + "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null)
            + "&uid=" + CFileManger.mcd_userInfo.strUser_no
            + "&apkToken=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyapkToken, null)
            + "&LanguageCD=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut)
            + "&ver=" + Singleton<MyGameInfo>.Instance.VER
            + "&os=" + Singleton<MyInfo>.Instance.myOS;

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData,
            new CWWWManager.FuncCallBack((JSONNode jsonData, emWWWResult result) =>
                {
                    // A successful response is ignored; the only effect of this request is
                    // clearing isOnline on failure.
                    if (result == emWWWResult.emWWWResult_OK)
                    {
                    }
                    else
                    {
                        Singleton<MyInfo>.Instance.isOnline = false;
                    }
                })));

        yield return 0;
    }

    public IEnumerator setUserInitToGameSever()
    {
        // Must be set before the POST, because the wait loop at the end spins until this flag
        // turns false.
        isBreakSetUserInfoToGameSever = true;
        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

        _nDataChocie = -1;

        string StrIDs = string.Empty;

        if (CFileManger.mcd_userInfo == null)
            CFileManger.mcd_userInfo = new CFileManger.mcd_UserInfoNew();

        string postData = null;

        string strCn = "-1";

        // The friend id list is built only for Facebook logins; otherwise fid is sent empty.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) // if is facebook login only 
        {
            string strMyFID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strUser_Key;

            //friend ids...
            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count > 0)
            {
                int iCount = 0;

                // Skips the entry whose strFBUser_Key equals this player's strUser_Key, then
                // comma-joins the others' strUser_Key values.
                foreach (CFileManger.mcd_FacebookUserInfo FriendInfo in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
                {
                    if (FriendInfo.strFBUser_Key.Equals(strMyFID))
                    {
                        continue;
                    }

                    // iCount keeps the first id free of a leading comma, so friends A and B give
                    // "A,B".
                    if (iCount == 0)
                        StrIDs = FriendInfo.strUser_Key;
                    else
                        StrIDs += "," + FriendInfo.strUser_Key;

                    iCount++;
                }
            }

            //my info
            if (!string.IsNullOrEmpty(strMyFID))
            {
                // Own key goes last: "A,B" becomes "A,B,M", or just "M" when no friend was added.
                if (!string.IsNullOrEmpty(StrIDs))
                {
                    StrIDs += "," + strMyFID;
                }
                else
                {
                    StrIDs = strMyFID;
                }
            }
        }

        string strLocal = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        // The stored locale must contain '_', because arrLocal[1] is read below and a value
        // without it would throw.
        string[] arrLocal = strLocal.Split('_');


        //불러온 국가로 localcode 수정
        string strfinalLocal = string.Format("{0}_{1}", SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeName(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage), arrLocal[1]);
        // Keeps the stored region part and swaps in the current language setting's code. If
        // Change_LangCodeName returns "en" and "ko_KR" is stored, "en_KR" is saved, and the locale
        // field below reads that saved value.
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, strfinalLocal);

        // Reports the player id to CrittercismInit, falling back to StatusManager.PlayerID when
        // the encrypted key is missing.
        CrittercismInit.SetUserName(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID));

        postData = "type=2"
            + "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID)
            + "&token=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, null)
            + "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut)
            + "&cn=" + strCn
            + "&ver=" + Singleton<MyGameInfo>.Instance.VER
            + "&os=" + Singleton<MyInfo>.Instance.myOS
            + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");



        // Facebook logins send the key saved by GetUserInfoToGameSever; other logins send a
        // literal "-1".
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            postData = postData + "&fb=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1");
        }
        else
        {
            postData += "&fb=-1";
        }

        // A missing keyISFIRSTSTART reads as 0, which selects this first-start branch and sends -1
        // for every item, currency and timer field.
        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyISFIRSTSTART, 0) == 0)//first user
        {
            postData +=
                "&itemSpray=" + (int)-1
                + "&itemHammer=" + (int)-1
                + "&itemDisjoint=" + (int)-1
                + "&itemBombHeight=" + (int)-1
                + "&itemAddBlock=" + (int)-1
                + "&itemAddTime=" + (int)-1
                + "&ruby=" + (int)-1
                + "&gold=" + (int)-1
                + "&heart=" + (int)-1
                + "&uid=" + (int)-1
                + "&heartTime=" + (int)-1
                + "&ticketTime=" + (int)-1
                + "&brushTime=" + (int)-1
                + "&holdTime=" + (int)-1
                + "&hammerTime=" + (int)-1
                + "&stageCurrent=" + (int)-1
                + "&cellStatus=" + (int)-1
                + "&slot_no=" + (int)-1
                + "&dress_tutorial=" + (int)-1  // 처음 유저 튜토리얼
                + "&itemButterfly=" + (int)-1
                ;


            // On first start the load result is not checked here; only strStage_max is taken from
            // the file, if one exists.
            if (SingletonNotCreate<CFileManger>.Instance.IsExistUserInfoFile())
            {
                SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();

                postData += "&maxStage=" + CFileManger.mcd_userInfo.strStage_max;

            }
            else
            {
                postData += "&maxStage=" + (int)-1;
            }
        }
        else
        {
            // LoadUserInfoFile's return value decides between sending the saved progress and
            // stopping.
            if (SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile())
            {
                // Heart timers start only after a successful load, so they run against the loaded
                // record.
                SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
                postData +=
                    "&itemSpray=" + CFileManger.mcd_userInfo.strItem_Spray
                    + "&itemButterfly=" + CFileManger.mcd_userInfo.strItem_Butterfly
                    + "&itemHammer=" + CFileManger.mcd_userInfo.strItem_Hammer
                    + "&itemDisjoint=" + CFileManger.mcd_userInfo.strItem_Disjoint
                    + "&itemBombHeight=" + CFileManger.mcd_userInfo.strItem_Sunder
                    + "&itemAddBlock=" + CFileManger.mcd_userInfo.strItem_block
                    + "&itemAddTime=" + CFileManger.mcd_userInfo.strItem_time
                    + "&ruby=" + CFileManger.mcd_userInfo.strUser_ruby
                    + "&gold=" + CFileManger.mcd_userInfo.strUser_gold
                    + "&heart=" + CFileManger.mcd_userInfo.strHeart
                    + "&uid=" + CFileManger.mcd_userInfo.strUser_no
                    + "&heartTime=" + CFileManger.mcd_userInfo.strHeartTime
                    + "&ticketTime=" + CFileManger.mcd_userInfo.strTicketTime
                    + "&brushTime=" + CFileManger.mcd_userInfo.strBrushTime
                    + "&holdTime=" + CFileManger.mcd_userInfo.strHoldTime
                    + "&hammerTime=" + CFileManger.mcd_userInfo.strHammerTime
                    + "&slot_no=" + CFileManger.mcd_userInfo.iSlotIndex
                    + "&dress_tutorial=" + CFileManger.mcd_userInfo.iCostumeUnlockIndex

                    + "&stageCurrent=" + CFileManger.mcd_userInfo.strStage_current
                    + "&maxStage=" + CFileManger.mcd_userInfo.strStage_max;

				// Saves the uid just sent under keyBeforUid.
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforUid, CFileManger.mcd_userInfo.strUser_no);
            }
            else
            {
                postData +=
                    "&itemSpray=" + (int)-1
                    + "&itemHammer=" + (int)-1
                    + "&itemDisjoint=" + (int)-1
                    + "&itemBombHeight=" + (int)-1
                    + "&itemAddBlock=" + (int)-1
                    + "&itemAddTime=" + (int)-1
                    + "&ruby=" + (int)-1
                    + "&gold=" + (int)-1
                    + "&heart=" + (int)-1
                    + "&uid=" + (int)-1
                    + "&heartTime=" + (int)-1
                    + "&ticketTime=" + (int)-1
                    + "&brushTime=" + (int)-1
                    + "&holdTime=" + (int)-1
                    + "&hammerTime=" + (int)-1
                    + "&slot_no=" + (int)-1
                    + "&dress_tutorial=" + (int)-1

                    + "&stageCurrent=" + (int)-1
                    + "&stageCurrent=" + (int)-1
                    + "&cellStatus=" + (int)-1
                    + "&maxStage=" + (int)-1
                    + "&itemButterfly=" + (int)-1;
                // Ends the coroutine here without any request or callback; both break flags stay
                // true as set at the top.
                yield break; // error...
            }
        }

        // for DATA
        StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.CorCheck_LocalPushGift());
        // for displayweight & height
        string strDisplay = string.Empty;
        // Gives a value such as "1080 X 1920".
        strDisplay = CScreenManager.Instance.m_MyPhoneScreenW + " X " + CScreenManager.Instance.m_MyPhoneScreenH;

        string channel = string.Empty;
        string channel_info = string.Empty;
        // Facebook logins send the saved Facebook key and nickname as channel id and name; other
        // logins send a fixed channel name with "-1" for both.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            channel = "facebook";
            channel_info = "&channel_id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1") + "&channel_name=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name;
        }
        else
        {
            channel = "fenreto";
            channel_info = "&channel_id=-1&channel_name=-1";
        }

        string strSDK = "3";

        // fbReward is read as a string defaulting to "0" and pushReward as an int defaulting to 0,
        // while stageVersion comes from plain PlayerPrefs with default 1, not from the encrypted
        // store.
        postData = postData
            + "&fbReward=" + CEncPlayerPreData.GetEncString("FacebookGift", "0")
            + "&pushReward=" + CEncPlayerPreData.GetEncInt("LocalPushGift", 0)
            + "&display=" + strDisplay
            + "&fid=" + StrIDs
            + "&channel=" + channel + channel_info
            + "&dataChoice=" + SingletonNotCreate<CMainSceneManager>.Instance.m_nDataChoice
            + "&sdk=" + strSDK
            + "&device=" + SystemInfo.deviceModel
            + "&blockPid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.strKey_blockPlayerID, "-1")
            + "&stageVersion=" + PlayerPrefs.GetInt("FirstStageDownload", 1);

        // Set_LocalPush runs before the request is sent, whatever the response turns out to be.
        SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData,
            new CWWWManager.FuncCallBack((JSONNode jsonData, emWWWResult result) =>
        {
            // CorSetUserInfoResult runs as its own coroutine, so the POST coroutine returns
            // without waiting for it.
            StartCoroutine(CorSetUserInfoResult(jsonData, result));
        })));

        // Polls once per frame, so a caller yielding on this coroutine resumes only after the flag
        // is cleared, normally after the result has been handled.
        while (isBreakSetUserInfoToGameSever)
        {
            yield return 0;
        }
    }
}
