/*
 * Runs the game's server requests as coroutines: pushing locally saved user and stage progress,
 * sending or fetching the language setting and then applying it, posting error logs, buying event
 * items, downloading event images into local files, and reading CDN settings for server URLs and
 * shop tables. Each request builds a form string by concatenation and hands it to CWWWManager.POST
 * or GET with a callback. That callback updates shared singleton state, saved files, the loading
 * indicator and the isOnline flag. The language and data-sync coroutines then poll a shared flag
 * each frame until a callback or a follow-up coroutine clears it. Failures may open a popup whose
 * retry starts the same coroutine again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SimpleJSON;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Loads the user info and stage map files from disk, turns them into JSON, and posts them as
    /// request type 55 together with the uid, previous ids, auth key, version and OS. On success
    /// the returned hash key becomes the new auth key. On failure the key is rolled back to the
    /// saved previous one and a retry popup is offered. Both branches clear isChageDataDivecToSever
    /// so the wait loop at the end can finish.
    /// </summary>
    public IEnumerator ChageDataDivecToSever()
    {
        // The indicator turned on here is turned off first thing in the callback, in both the
        // success and the failure branch.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        // Running index into stageInfo, shared across the loop, so stages land in the array in
        // listStageMapInfo order.
        int count = 0;

        // 1. 유저 정보
        SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
        // Every value is copied as the string read from the user info file, so the server gets
        // exactly what is stored locally.
        JSONClass userInfo = new JSONClass();
        userInfo["heart"] = CFileManger.mcd_userInfo.strHeart;
        userInfo["gold"] = CFileManger.mcd_userInfo.strUser_gold;
        userInfo["ruby"] = CFileManger.mcd_userInfo.strUser_ruby;

        userInfo["itemSpray"] = CFileManger.mcd_userInfo.strItem_Spray;
        // JSON keys and field names do not match one to one (itemHold takes strItem_Butterfly,
        // itemAddBlock takes strItem_block, itemBombHeight takes strItem_Sunder), so keep this
        // mapping when adding or renaming items.
        userInfo["itemHold"] = CFileManger.mcd_userInfo.strItem_Butterfly;
        userInfo["itemAddBlock"] = CFileManger.mcd_userInfo.strItem_block;
        userInfo["itemAddTime"] = CFileManger.mcd_userInfo.strItem_time;
        userInfo["itemHammer"] = CFileManger.mcd_userInfo.strItem_Hammer;
        userInfo["itemDisjoint"] = CFileManger.mcd_userInfo.strItem_Disjoint;
        userInfo["itemBombHeight"] = CFileManger.mcd_userInfo.strItem_Sunder;
        userInfo["episodeBoss"] = CFileManger.mcd_userInfo.strBossClear_Count;

        userInfo["stage_current"] = CFileManger.mcd_userInfo.strStage_current;
        userInfo["stage_max"] = CFileManger.mcd_userInfo.strStage_max;

        userInfo["heartTime"] = CFileManger.mcd_userInfo.strHeartTime;
        userInfo["ticketTime"] = CFileManger.mcd_userInfo.strTicketTime;
        userInfo["brushTime"] = CFileManger.mcd_userInfo.strBrushTime;
        userInfo["holdTime"] = CFileManger.mcd_userInfo.strHoldTime;
        userInfo["hammerTime"] = CFileManger.mcd_userInfo.strHammerTime;


        // 2. 스테이지 정보
        SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFile();

        // Starts as an empty JSON array; assigning at index count appends one entry per stage.
        JSONNode stageInfo = JSON.Parse("[]");
        foreach(CFileManger.mcd_StageMapInfoNew data in SingletonNotCreate<CFileManger>.Instance.listStageMapInfo)
        {
            JSONArray stageData = null;
            // Each stage becomes a positional six-element array in the fixed order number, score,
            // star, rank, clear count, all-clear. For two stages the result is
            // [[n1,s1,st1,r1,c1,a1],[n2,…]], so the order here must match the order the server
            // reads.
            stageData = JSON.Parse("[]").AsArray;
            int i = 0;
            stageData[i++] = data.strStage_Number;
            stageData[i++] = data.strStage_score;
            stageData[i++] = data.strStage_star;
            stageData[i++] = data.strStage_Rank;
            stageData[i++] = data.strStage_ClearCount;
            stageData[i++] = data.strStage_AllClear;
            stageInfo[count++] = stageData;
        }

        // fb and beforeUID fall back to "-1" when the encrypted pref is missing. The user and
        // stage JSON text is appended as is after user= and stage=.
        string postData = "type=55"
                        + "&uid=" + CFileManger.mcd_userInfo.strUser_no
                        + "&fb=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1")
                        + "&beforeUID=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforUid, "-1")
                        + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
                        + "&ver=" + Singleton<MyGameInfo>.Instance.VER
                        + "&os=" + Singleton<MyInfo>.Instance.myOS
                        + "&user=" + userInfo.ToString()
                        + "&stage=" + stageInfo.ToString();

        // This coroutine continues only after the POST coroutine has finished.
        yield return StartCoroutine
        (
            Singleton<CWWWManager>.Instance.POST
            (
                SelecedUrlGameSever(),
                postData,
                delegate (JSONNode jsonData, emWWWResult result)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

                    if (result == emWWWResult.emWWWResult_OK)
                    {
                        // Later requests in this class (types 34 and 99) read keyUserHashKey as
                        // their auth value, so they use the key stored here.
                        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_hashkey]);

                        SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                        Singleton<MyInfo>.Instance.isOnline = true;
                    }
                    else
                    {
                        // Restores the auth key from keyBeforeUserHashKey, which gives "-1" when
                        // that pref is missing, so a failed sync does not keep a new key.
                        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforeUserHashKey, "-1"));

                        Singleton<MyInfo>.Instance.isOnline = false;
                        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, delegate (Map_Define.emAlertPopupType mPopupType, int nResult)
                        {
                            // A result of 1 from the alert popup means retry. The new run reloads
                            // both files from disk and builds the request again from scratch.
                            if (nResult == 1)
                            {
                                // The indicator is shown again only when the loaded scene is not
                                // the title scene.
                                if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene) == false)
                                {
                                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
                                }
                                StartCoroutine(ChageDataDivecToSever());
                            }
                        });
                    }

                    // Clearing the flag releases the wait loop below, whether the post worked or
                    // not.
                    isChageDataDivecToSever = false;
                }
            )
        );

        // Waits one frame at a time for as long as isChageDataDivecToSever stays true.
        while (isChageDataDivecToSever)
        {
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// With isSend true, posts type 1004 with the current language as a locale code. With false,
    /// leaves out locale so the server's stored locale comes back in the reply and is applied
    /// through Check_Type1004Result. The loop at the end waits on isUserLanguageToSever. It is
    /// cleared at once after a send, but in the fetch case it stays true until
    /// cor_CheckType1004Result finishes applying the language.
    /// </summary>
    public IEnumerator SendUserLanguageToServer(bool isSend)
    {
        string strLocale = string.Empty;

        string postData = string.Empty;

        if (isSend)
        {
            // The setup language index is turned into the code string the server expects by
            // Change_LangCodeName.
            int nLocale = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
            strLocale = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeName(nLocale);

            postData = "type=1004"
                        + "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId)
                        + "&locale=" + strLocale
                        + "&ver=" + Singleton<MyGameInfo>.Instance.VER
                        + "&os=" + Singleton<MyInfo>.Instance.myOS;
        }
        else
        {
            postData = "type=1004"
                        + "&id=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId)
                        + "&ver=" + Singleton<MyGameInfo>.Instance.VER
                        + "&os=" + Singleton<MyInfo>.Instance.myOS;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST
        (
            SelecedUrlGameSever(),
            postData,
            delegate (JSONNode jsonData, emWWWResult result)
            {
                if (result == emWWWResult.emWWWResult_OK)
                {
                    // A successful send needs no further work, so the wait flag is cleared right
                    // away.
                    if (isSend == true)
                    {
                        isUserLanguageToSever = false;
                    }
                    else
                    {
                        // Keeps the wait loop running; cor_CheckType1004Result clears the flag
                        // once the language has been applied.
                        isUserLanguageToSever = true;

                        string strServerLocale = jsonData["locale"];
                        // A locale of "-1" means the server has none stored, which leads to the
                        // first-start path in cor_CheckType1004Result.
                        if (strServerLocale.Equals("-1"))
                        {
                            Check_Type1004Result(-1);
                        }
                        else
                        {
                            // The server's locale code is turned back into a local language index
                            // before it is applied.
                            int nServerLocale = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeIndex(strServerLocale);
                            Check_Type1004Result(nServerLocale);
                        }
                    }
                    // Runs after every successful type 1004 reply, in both the send and the fetch
                    // case.
                    Singleton<MyInfo>.Instance.DeleteEvnetTitleTextures();

                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                    Singleton<MyInfo>.Instance.isOnline = true;
                }
                else
                {
                    // After a failure the flag stays true, so this instance keeps waiting until a
                    // later run, such as the popup's retry, clears it.
                    isUserLanguageToSever = true;

                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, delegate (Map_Define.emAlertPopupType mPopupType, int nResult)
                    {
                        if (nResult == 1)
                        {
                            // The retry reuses the same isSend value, so a fetch is retried as a
                            // fetch and a send as a send.
                            StartCoroutine(SendUserLanguageToServer(isSend));
                        }
                    });
                }
            }
        ));

        while (isUserLanguageToSever)
        {
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Starts the language-apply coroutine without waiting for it; SendUserLanguageToServer waits
    /// through the shared isUserLanguageToSever flag instead.
    /// </summary>
    public void Check_Type1004Result(int nLocale)
    {
        StartCoroutine(cor_CheckType1004Result(nLocale));
    }

    /// <summary>
    /// Applies the outcome of a type 1004 fetch. With -1, and when asset bundles are in use, it
    /// picks the language from the device locale and waits for CheckBreak. With a real index, and
    /// when a bundle entry exists, it either patches and reloads the localization (new language) or
    /// just sets it (same language). It always ends by clearing m_bPassLanguage, saving
    /// FirstGameStart as "1" and releasing isUserLanguageToSever.
    /// </summary>
    IEnumerator cor_CheckType1004Result(int nLocale)
    {
        if (nLocale == -1)
        {
            //init
            int nLanguage = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

            // Without asset bundles, the -1 case leaves the language setting as it is.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
            {
                SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
                // Language index taken from the locale manager's language code, for example the
                // device locale, converted by CUtil.GetLocalIndex.
                SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage = CUtil.GetLocalIndex(SingletonNotCreate<CLocaleManager>.Instance.m_strLanguageCode);

                //check asset
                CFileManger.mcd_AssetBundle languageBundle = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage);
                if (languageBundle != null)
                {
                    // Following the inline meaning, an entry with iActive 0 is served from
                    // resources rather than a bundle, so the language falls back to index 0.
                    if (languageBundle.iActive == 0) //asset bundle m_iActive 0 - resources, 1 - assetbundle
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage = 0;
                    }
                }

                SingletonNotCreate<CMainSceneManager>.Instance.m_bLoginLanguagePopup = false;

                // Holds the rest of this path until the login wrapper's CheckBreak coroutine ends;
                // IsBreak was set to true just above.
                yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

                SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex = nLanguage;

                CEncPlayerPreData.SetEncString("FirstGameStart", "1");
            }

            SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
        }
        else
        {
            int nLanguage = nLocale;
            // When asset bundles are off, or no bundle entry exists for this index, nothing is
            // applied here and only the closing flags are set.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
            {
                //check asset
                CFileManger.mcd_AssetBundle bundle = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
                if (bundle != null)
                {
                    //download start
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex != nLanguage)
                    {
                        if (SingletonNotCreate<CTitleManager>.Instance != null)
                        {
                            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
                        }

                        // Waits for the resource patch for this language to finish before marking
                        // the bundle as downloaded and saving the asset bundle file.
                        yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));

                        bundle.iDownLoad = 1; //asset bundle m_iDownLoad 0 - no, 1 - complete
                        SingletonNotCreate<CFileManger>.Instance.SaveAssetBundleFile();

                        // The setup and the locale manager are both updated before
                        // Cor_ChangeLocalize runs, so that coroutine works with the new language.
                        SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
                        SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);

                        yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());

                        Singleton<MyInfo>.Instance.DelEventImage();

                        if (SingletonNotCreate<CTitleManager>.Instance != null)
                        {
                            SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
                        }

                        // The map UI is refreshed only when the loaded scene is MapScene and the
                        // scene manager's type is also MapScene.
                        if (Application.loadedLevelName.Equals("MapScene"))
                        {
                            if( SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene )
                            {
                                SingletonNotCreate<CMapUIManager>.Instance.OnChangeLanguage();
                            }
                        }

                        SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex = nLanguage;
                        // Records the bundle's title version for the asset bundle manager
                        // alongside the new previous-language index.
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrevTitleVer = bundle.iTitleVer;
                    }
                    else //selected lang same core lang
                    {
                        SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
                        SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);
                    }
                }
            }

            // Set in every branch with a real locale, including when no bundle is found or asset
            // bundles are off.
            SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishTextData = true;
        }

        SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
        CEncPlayerPreData.SetEncString("FirstGameStart", "1");
        // Releases the wait loop in SendUserLanguageToServer, which stays in its fetch path until
        // this point.
        isUserLanguageToSever = false;
    }

    #region Error Log
    /// <summary>
    /// Fire-and-forget: starts the upload and returns at once, so callers never see the result.
    /// </summary>
    public void SendErrorLogToServer(string log)
    {
        StartCoroutine(CorSendErrorLogToServer(log));
    }

    /// <summary>
    /// Posts type 99 with the identity fields, current locale code and the log text appended as is.
    /// The reply is ignored, and neither the indicator nor isOnline is touched.
    /// </summary>
    IEnumerator CorSendErrorLogToServer(string log)
    {
        string strLocale = string.Empty;

        string postData = string.Empty;

        int nLocale = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
        strLocale = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeName(nLocale);

        postData = "type=99"
                    + "&uid=" + CFileManger.mcd_userInfo.strUser_no
                    + "&fb=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1")
                    + "&beforeUID=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforUid, "-1")
                    + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey)
                    + "&ver=" + Singleton<MyGameInfo>.Instance.VER
                    + "&os=" + Singleton<MyInfo>.Instance.myOS
                    + "&locale=" + strLocale
                    + "&log=" + log;

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST
        (
            SelecedUrlGameSever(),
            postData,
            delegate (JSONNode jsonData, emWWWResult result)
            {
                if (result == emWWWResult.emWWWResult_OK)
                {

                }
            }
        ));
        yield return null;
    }

    #endregion Error Log

    /// <summary>
    /// Posts type 34 for product produtCode along with the current ruby, gold and heart strings. On
    /// success it takes the server's values, refreshes whichever UIs exist, saves the user file and
    /// reports through callback or a popup. The callback receives 2 when an unlimited-heart value
    /// came back, 1 for a plain success and 0 for a network failure. The indicator shown here is
    /// hidden at the end of the callback in every case.
    /// </summary>
    public IEnumerator SendEventBuyItemToSever(int type, string produtCode, CMethod.FunctionInt callback)
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        // The StringBuilder comes from CUtil.GetStringBuilder; the balance fields are then added
        // by plain concatenation to its text.
        StringBuilder sb = CUtil.GetStringBuilder();
        sb.Append("type=34")
                            .Append("&uid=").Append(CFileManger.mcd_userInfo.strUser_no)
                            .Append("&no=").Append(produtCode)
                            .Append("&auth=").Append(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey))
                            .Append("&ver=").Append(Singleton<MyGameInfo>.Instance.VER)
                            .Append("&os=").Append(Singleton<MyInfo>.Instance.myOS);
        string postData = sb.ToString() + "&ruby=" + CFileManger.mcd_userInfo.strUser_ruby
                       + "&gold=" + CFileManger.mcd_userInfo.strUser_gold
                       + "&heart=" + CFileManger.mcd_userInfo.strHeart;

        yield return StartCoroutine
        (
            Singleton<CWWWManager>.Instance.POST
            (
                SelecedUrlGameSever(),
                postData,
                delegate (JSONNode jsonData, emWWWResult result)
                {
                    if (result == emWWWResult.emWWWResult_OK)
                    {
                        string strRuby = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_ruby];
                        string strGold = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_user_gold];
                        string strHeart = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_UserInfo_heart];
                        // Empty or missing values leave the local balance unchanged, so a partial
                        // reply only updates the fields it contains.
                        if (string.IsNullOrEmpty(strRuby) == false)
                        {
                            CFileManger.mcd_userInfo.strUser_ruby = strRuby;
                        }
                        if (string.IsNullOrEmpty(strGold) == false)
                        {
                            CFileManger.mcd_userInfo.strUser_gold = strGold;
                        }
                        if (string.IsNullOrEmpty(strHeart) == false)
                        {
                            // int.Parse throws on text that is not an integer, so the heart value
                            // must arrive as a plain integer string.
                            SingletonNotCreate<CHeartManager>.Instance.SetUIHeartTime(int.Parse(strHeart));
                        }
                        if (SingletonNotCreate<CMapUIManager>.Instance != null)
                        {
                            SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                        }
                        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
                        {
                            SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
                        }

                        // Saved before the unlimited check so the new balances persist even if
                        // nothing else changes.
                        CFileManger.SaveUserInfoFile();

                        int nHeartUnlimited = jsonData["unlimited"].AsInt;
                        // Any value other than -1 is stored. For example unlimited 1 with iHeart 2
                        // sets iHeart to 5 and saves the file a second time; with iHeart already 5
                        // or more it is left as is.
                        if (nHeartUnlimited != -1)
                        {
                            CFileManger.mcd_userInfo.iHeart_unlimited = nHeartUnlimited;
                            if (CFileManger.mcd_userInfo.iHeart_unlimited > 0 && CFileManger.mcd_userInfo.iHeart < 5)
                            {
                                CFileManger.mcd_userInfo.iHeart = 5;
                                CFileManger.SaveUserInfoFile();
                            }
                            // The heart timers are restarted whenever an unlimited value was
                            // stored, even if the heart count did not change.
                            SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
                        }

                        if (callback != null)
                        {
                            if (nHeartUnlimited != -1)
                            {
                                callback(2);
                            }
                            else
                            {
                                callback(1);
                            }
                        }
                        else
                        {
                            if (nHeartUnlimited != -1)
                            {
                                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_BuyFinish);
                            }
                            else
                            {
                                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_EventRewardToMail);
                            }
                        }
                        Singleton<MyInfo>.Instance.isOnline = true;
                    }
                    else
                    {
                        if (callback != null)
                        {
                            callback(0);
                        }
                        else
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FacebookNetworkTimeOut);
                        }

                        Singleton<MyInfo>.Instance.isOnline = false;
                    }

                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
                }
            )
        );
    }    

    /// <summary>
    /// Fire-and-forget wrapper around CorGetImgEventInappMission.
    /// </summary>
    public void GetImgEventInappMission()
    {
        StartCoroutine(CorGetImgEventInappMission());
    }

    /// <summary>
    /// Downloads the mission image for the entry keyed by m_nPayPop, only when the dictionary has
    /// entries and m_nPayPop is not -1. The file path and the URL both end in the language prefix
    /// and strPng. The texture is stored on that entry, or set to null when the download fails.
    /// </summary>
    public IEnumerator CorGetImgEventInappMission()
    {
        if (null != Singleton<MyGameInfo>.Instance.m_dicEventInapp &&
            0 < Singleton<MyGameInfo>.Instance.m_dicEventInapp.Count &&
            -1 != Singleton<MyGameInfo>.Instance.m_nPayPop)
        {
            // Takes the part before the first underscore of the stored language code; with the
            // default "en_" this gives "en".
            string[] tmp = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, "en_").Split('_');
            string strDir = CPathManger.getBasePath() + "/";
            // For example, m_nPayPop 3 with file name "x" and language "en" gives base path +
            // "/fEventMission3xen" + strPng.
            string strFilePath = strDir + "fEventMission" + Singleton<MyGameInfo>.Instance.m_nPayPop + Singleton<MyGameInfo>.Instance.m_dicEventInapp[Singleton<MyGameInfo>.Instance.m_nPayPop].m_strFileName + tmp[0] + strPng;

            // When the expected file is not present yet, every file in the folder whose name
            // starts with "fEventMission" plus m_nPayPop is deleted first, so older images for
            // that entry are cleared before the new one is saved.
            if (!File.Exists(strFilePath))
            {
                DirectoryInfo di = new DirectoryInfo(strDir);

                FileInfo[] files = di.GetFiles();
                foreach (FileInfo file in files)
                {
                    if (file.Name.StartsWith("fEventMission" + Singleton<MyGameInfo>.Instance.m_nPayPop))
                        File.Delete(strDir + file.Name);
                }
            }

            yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGSaveFile(
                                       Singleton<MyGameInfo>.Instance.m_dicEventInapp[Singleton<MyGameInfo>.Instance.m_nPayPop].m_strUrl + tmp[0] + strPng,
                                       strFilePath,
                                       (tex, result) =>
                                       {
                                           if (result != emWWWResult.emWWWResult_OK)
                                           {
                                               Singleton<MyGameInfo>.Instance.m_dicEventInapp[Singleton<MyGameInfo>.Instance.m_nPayPop].m_tex2D = null;
                                           }
                                           else
                                           {
                                               Singleton<MyGameInfo>.Instance.m_dicEventInapp[Singleton<MyGameInfo>.Instance.m_nPayPop].m_tex2D = tex;
                                           }
                                       }
                                   ));
        }
        yield return null;
    }

    /// <summary>
    /// Starts the landscape and portrait downloads side by side without waiting for either one.
    /// </summary>
    public void GetImgBuyEvent()
    {
        StartCoroutine(CorGetImgBuyEvent(true));
        StartCoroutine(CorGetImgBuyEvent(false));
    }

    /// <summary>
    /// Landscape uses the Garo URL and file name with the prefix "fBuyEventL"; portrait uses the
    /// Sero ones with "fBuyEventP". The language prefix and strPng are added to both the URL and
    /// the file name.
    /// </summary>
    public IEnumerator CorGetImgBuyEvent(bool bLandscape)
    {
        string strFileName = null;
        string strUrl = null;
        string strBaseFileName = "fBuyEvent";

        if (true == bLandscape)
        {
            strFileName = Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrlFileName;
            strUrl = Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strGaroImgUrl;
            strBaseFileName += "L";
        }
        else
        {
            strFileName = Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrlFileName;
            strUrl = Singleton<MyGameInfo>.Instance.m_cDataEvent.m_strSeroImgUrl;
            strBaseFileName += "P";
        }

        string[] tmp = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, "en_").Split('_');

        strFileName = strFileName + tmp[0] + strPng;
        strUrl = strUrl + tmp[0] + strPng;

        string strDir = CPathManger.getBasePath() + "/";
        string strFilePath = strDir + strBaseFileName + strFileName;

        // The cleanup only matches this orientation's prefix, so the landscape and portrait runs
        // never delete each other's files.
        if (!File.Exists(strFilePath))
        {
            DirectoryInfo di = new DirectoryInfo(strDir);

            FileInfo[] files = di.GetFiles();
            foreach (FileInfo file in files)
            {
                if (file.Name.StartsWith(strBaseFileName))
                    File.Delete(strDir + file.Name);
            }
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGSaveFile(
                                       strUrl,
                                       strFilePath,
                                       (tex, result) =>
                                       {
                                           // On failure the texture already stored for this
                                           // orientation is left as it was.
                                           if (result == emWWWResult.emWWWResult_OK)
                                           {
                                               if (true == bLandscape)
                                               {
                                                   Singleton<MyGameInfo>.Instance.m_cDataEvent.m_tex2D_L = tex;
                                               }
                                               else
                                               {
                                                   Singleton<MyGameInfo>.Instance.m_cDataEvent.m_tex2D_P = tex;
                                               }
                                           }
                                       }
                                   ));
        yield return null;
    }

    /// <summary>
    /// Runs only when the URL is set and m_nMobilceInducePop is exactly 1. It passes an empty
    /// string as the file path and stores the texture, or null when the download fails.
    /// </summary>
    public IEnumerator CorGetImgMobileInduce()
    {
        if (false == string.IsNullOrEmpty(Singleton<MyGameInfo>.Instance.m_strMobilceInduceUrl) &&
            1 == Singleton<MyGameInfo>.Instance.m_nMobilceInducePop)
        {
            string[] tmp = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, "en_").Split('_');
            yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGSaveFile(
                                        Singleton<MyGameInfo>.Instance.m_strMobilceInduceUrl + tmp[0] + strPng,
                                        string.Empty,
                                        (tex, result) =>
                                        {
                                            if (result != emWWWResult.emWWWResult_OK)
                                            {
                                                Singleton<MyGameInfo>.Instance.m_tex2DMobilceInduce = null;
                                            }
                                            else
                                            {
                                                Singleton<MyGameInfo>.Instance.m_tex2DMobilceInduce = tex;
                                            }
                                        }
                                    ));
        }
        yield return null;
    }

    /// <summary>
    /// Reads CDN settings through GET. When "use" is "1", it stores the game server list and the
    /// patch URL in the CDN info file, keeps the application id, and rebuilds the ruby, gold and
    /// heart shop lists before saving them. Any other "use" value shows the server's alert text in
    /// a CDN error popup. A network failure calls the login wrapper's showBox.
    /// </summary>
    public IEnumerator GetCDNDataforFacebook()
    {
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GET(urlPathCDNFacebook,
            (jsonData, emResult) =>
            {
                if (emResult == emWWWResult.emWWWResult_OK)
                {
                    string rst = jsonData["use"];
                    if (rst.Equals("1"))
                    {
                        // UrlGameSever is replaced with the returned array, and its JSON text is
                        // what gets saved as GameServer.
                        UrlGameSever = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_gameServer].AsArray;
                        string url_Android = string.Empty;
                        url_Android = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_patch_Android];
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.GameServer = UrlGameSever.ToString();
                        // Only the Android patch URL is read, and it is saved as UPDATE_URL.
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL = url_Android.ToString();
                        SingletonNotCreate<CFileManger>.Instance.SaveCdnInfoFile();

                        Singleton<MyInfo>.Instance.strApplicationId = jsonData["applicationId"];

                        int arrayIndex = 0;

                        // Each list is cleared before it is parsed, so entries left out of the new
                        // reply are dropped rather than kept.
                        SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Clear();
                        JSONArray ruby_Info = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_ruby_Info].AsArray;
                        for (int i = 0; i < ruby_Info.Count; i++)
                        {
                            arrayIndex = 0;
                            CFileManger.mcd_ShopInfo cd_shop = new CFileManger.mcd_ShopInfo();
                            // Each product is a positional array [no, count, price, type, bonus];
                            // for example [101, 50, 1.99, 0, 5] gives iProduct_no 101,
                            // iProduct_Count 50, fProduct_Price 1.99, iProduct_Type 0 and
                            // iProduct_Bonus 5.
                            cd_shop.iProduct_no = ruby_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Count = ruby_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.fProduct_Price = ruby_Info[i].AsArray[arrayIndex++].AsFloat;
                            cd_shop.iProduct_Type = ruby_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Bonus = ruby_Info[i].AsArray[arrayIndex++].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listShopRubyInfo.Add(cd_shop);
                        }

                        SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Clear();
                        JSONArray gold_Info = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_gold_Info].AsArray;
                        for (int i = 0; i < gold_Info.Count; i++)
                        {
                            arrayIndex = 0;
                            CFileManger.mcd_ShopInfo cd_shop = new CFileManger.mcd_ShopInfo();
                            // Same five-field positional layout as the ruby entries.
                            cd_shop.iProduct_no = gold_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Count = gold_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.fProduct_Price = gold_Info[i].AsArray[arrayIndex++].AsFloat;
                            cd_shop.iProduct_Type = gold_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Bonus = gold_Info[i].AsArray[arrayIndex++].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listShopGoldInfo.Add(cd_shop);
                        }

                        SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Clear();
                        JSONArray heart_Info = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_heart_Info].AsArray;
                        for (int i = 0; i < heart_Info.Count; i++)
                        {
                            arrayIndex = 0;
                            CFileManger.mcd_ShopInfo cd_shop = new CFileManger.mcd_ShopInfo();
                            // Same five-field positional layout as the ruby entries.
                            cd_shop.iProduct_no = heart_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Count = heart_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.fProduct_Price = heart_Info[i].AsArray[arrayIndex++].AsFloat;
                            cd_shop.iProduct_Type = heart_Info[i].AsArray[arrayIndex++].AsInt;
                            cd_shop.iProduct_Bonus = heart_Info[i].AsArray[arrayIndex++].AsInt;
                            SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo.Add(cd_shop);
                        }

                        // Saves all three rebuilt lists at once, after the last one is built.
                        SingletonNotCreate<CFileManger>.Instance.SaveShopInfoFile();
                    }
                    else
                    {
                        string alterMessage = jsonData["alert"];
                        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_CDNError, alterMessage, null);
                    }
                }
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.showBox();
                }

            }
        ));
        yield return null;
    }
}
