/*
 * Carries a player's saved progress from an earlier install to the game server, loads the CDN
 * configuration that sets server lists, asset URLs and timeouts, and resets asset-bundle state for
 * offline play. setSetUserTransToGameServer reads the earlier player id, user info file and stage
 * list, and posts them as one form body. It then loops each frame while the shared flag
 * isBreakSetUserTransToGameServer is true, so it returns only after some POST succeeds.
 * GetCDNDataforGame copies the CDN JSON into CFileManger, BundleDefine, CWWWManager and the scene
 * manager. If that request fails after an earlier login, it restores the same values from the
 * saved CDN file instead. Set_ResourecesOffLineData clears download counters and flags, then
 * reloads saved asset versions and bundle files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
    /// <summary>
    /// Runs only when both an earlier player id and an earlier user info file exist; otherwise it
    /// ends at once, sends nothing and leaves the break flag untouched.
    /// </summary>
    public IEnumerator setSetUserTransToGameServer()
    {
        if (string.IsNullOrEmpty(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerIdBefore, null)))
        {
            yield break;
        }

        if (!SingletonNotCreate<CFileManger>.Instance.IsExistUserInfoFileBefore())
        {
            yield break;
        }

        // Both earlier files must be loaded here, because mcd_userInfoBefore and
        // listStageMapInfoBefore are read below to build the request.
        SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFileBefore();

        SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFileBefore();
        // Set before the POST so the wait loop at the end holds this coroutine; only the OK branch
        // of the callback clears it.
        isBreakSetUserTransToGameServer = true;
        // Collects one [number, star, score] array per saved stage, in list order; for example,
        // two saved stages serialize as [[n1,s1,sc1],[n2,s2,sc2]], and an empty list gives [].
        var j = JSON.Parse("[]");
        JSONArray ja = null;
        for (var i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore.Count; i++)
        {
            ja = null;
            ja = JSON.Parse("[]").AsArray;
            ja[0] = SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore[i].strStage_Number;
            ja[1] = SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore[i].strStage_star;
            ja[2] = SingletonNotCreate<CFileManger>.Instance.listStageMapInfoBefore[i].strStage_score;
            j[i] = ja;
        }
        // A missing earlier player id or user key is sent as -1, and a missing language falls back
        // to the default language.
        string postData = "type=19999&pid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerIdBefore, "-1") +
                                    "&ver=" + Singleton<MyGameInfo>.Instance.VER +
                                    "&os=" + Singleton<MyInfo>.Instance.myOS +
                                    "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) +
                                    "&cid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, "-1") +
                                    "&clientRuby=" + CFileManger.mcd_userInfoBefore.lUser_ruby +
                                    "&clientGold=" + CFileManger.mcd_userInfoBefore.lUser_gold +
                                    "&clientHeart=" + CFileManger.mcd_userInfoBefore.iHeart +
                                    "&clientMap=" + CFileManger.mcd_userInfoBefore.iStage_max +
                                    "&stageMapStar=" + j.ToString() +
                                    "&itemHold=" + CFileManger.mcd_userInfoBefore.iItem_hold +
                                    "&itemHammer=" + CFileManger.mcd_userInfoBefore.iItem_Hammer +
                                    "&itemBrush=" + CFileManger.mcd_userInfoBefore.iItem_Spray +
                                    "&itemPotion=" + CFileManger.mcd_userInfoBefore.iItem_Disjoint;

        // Yielding on StartCoroutine makes this method wait until the POST coroutine has finished.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, (jsonData, result) =>
        {
            if (result == emWWWResult.emWWWResult_OK)
            {
                // Success marks the player online and releases the wait loop below.
                Singleton<MyInfo>.Instance.isOnline = true;
                isBreakSetUserTransToGameServer = false;
            }
            else
            {
                isBreakSetUserTransToGameServer = true;
                // On failure the flag stays true; choosing result 1 starts a new run of this whole
                // method, and its success clears the shared flag, which lets this run end too; any
                // other choice leaves this run looping.
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (mPopupType, nResult) =>
                {
                    if (nResult == 1)
                    {
                        StartCoroutine(setSetUserTransToGameServer());
                        return;
                    }
                });
            }
        }));

        // Yielding 0 waits one frame per check.
        while (isBreakSetUserTransToGameServer)
        {
            yield return 0;
        }

        yield return 0;
    }

    public IEnumerator GetCDNDataforGame()
    {
        // The URL comes from the CDN entry currently chosen in CFileManger.
        urlPathCDNData = SingletonNotCreate<CFileManger>.Instance.m_cDataCDNSelect.m_strCDNUrl;

        // Only an exact match with this one address sets the development-server flag; every other
        // address clears it.
        if (urlPathCDNData.Equals("http://block.gcdn.example/block/cdn/qa_01.json"))
            SingletonNotCreate<CMainSceneManager>.Instance.m_bDevSever = true;
        else
            SingletonNotCreate<CMainSceneManager>.Instance.m_bDevSever = false;

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GET(urlPathCDNData, (jsonData, emResult) =>
        {
            if (emResult == emWWWResult.emWWWResult_OK)
            {
                // The "use" field gates the whole configuration: "1" applies it, and any other
                // value shows the CDN error popup with text 0 of the current language instead.
                var strGateWayUse = (string)jsonData["use"];
                if (strGateWayUse.Equals("1"))
                {
                    // The server list is kept live as a JSON array and saved as serialized text in
                    // mcd_cdnInfo, which the offline branch reads back through
                    // LoadCdnInfoFromFileToArrayList.
                    UrlGameSever = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_gameServer].AsArray;

                    string temp_Patch_Android = string.Empty;
                    temp_Patch_Android = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_patch_Android];
                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.GameServer = UrlGameSever.ToString();
                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL = temp_Patch_Android.ToString();
                    // The heart setting is set to "Y" whatever the CDN sends.
                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.HEART_ENABLE = "Y";

                    // timeoutGlobal holds [country, seconds] pairs. The pair that matches the
                    // device country is used; with no match the first pair is used, and an empty
                    // array gives 15 seconds. For example, [["KR",10],["US",20]] yields 20 for
                    // "US" and 10 for "JP". The value goes to both CWWWManager.fMaxTimeOut and the
                    // saved info.
                    var temp_TimeoutGlobal = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_timeoutGlobal].AsArray;
                    bool bFind = false;
                    if (temp_TimeoutGlobal.Count > 0)
                    {
                        for(int i = 0; i < temp_TimeoutGlobal.Count; i++)
                        {
                            string country = (string)temp_TimeoutGlobal[i].AsArray[0];
                            if(SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode.Equals(country))
                            {
                                CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = (float)temp_TimeoutGlobal[i].AsArray[1].AsFloat;
                                bFind = true;
                                break;
                            }
                        }

                        if (bFind == false)
                        {
                            CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = (float)temp_TimeoutGlobal[0].AsArray[1].AsFloat;
                        }
                    }
                    else
                    {
                        CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = 15.0f;
                    }
                    
                    // Asset and item URLs are written to the BundleDefine statics, to the CDN info
                    // and to encrypted prefs; the offline branch rebuilds the same three places
                    // from the saved file.
                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strAssetsUrl = BundleDefine.MCS_ASSETBUNDLE_URL = (string)jsonData["assetsUrl"];
                    CEncPlayerPreData.SetEncString("assetsUrl", BundleDefine.MCS_ASSETBUNDLE_URL);

                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strItemUrl = BundleDefine.MCS_COSTUMEICON_URL = (string)jsonData["itemUrl"];
                    CEncPlayerPreData.SetEncString("itemUrl", BundleDefine.MCS_COSTUMEICON_URL);

                    SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strEventUrl = (string)jsonData["eventUrl"];

                    // The file is saved after the server list, timeout and URLs are set, so a
                    // later offline start can restore them.
                    SingletonNotCreate<CFileManger>.Instance.SaveCdnInfoFile();

                    Singleton<MyInfo>.Instance.strApplicationId = (string)jsonData["applicationId"];

                    // webviewStatus is stored raw as m_nRealCdnMode and also as a bool that is
                    // true only for 1.
                    SingletonNotCreate<CMainSceneManager>.Instance.m_nRealCdnMode = jsonData["webviewStatus"].AsInt;

                    string strInviteReward = (string)jsonData["friendReward"];

                    Singleton<MyGameInfo>.Instance.m_bWebViewShow = jsonData["webviewStatus"].AsInt == 1 ? true : false; ;
                    
                    // Only "Y" sets the invite flag; other values leave whatever it held before.
                    if (strInviteReward.Equals("Y"))
                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowInviteReward = true;
                    
                    // Caches the text array for each language index 0 to 13, using the key from
                    // Change_LangCode.
                    m_ArrJsonTextData = new JSONArray[15];
                    for (int i = 0; i < 14; i++)
                        m_ArrJsonTextData[i] = jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)].AsArray;
                    
                    // In each language array, index 1 is the update text and index 2 the
                    // data-check text; index 0 is the CDN error text and index 3 the fan page
                    // link.
                    SingletonNotCreate<CMainSceneManager>.Instance.strUpdateText = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[1];
                    SingletonNotCreate<CMainSceneManager>.Instance.strDataCheckText = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[2];

                    // The list is cleared first so a repeated fetch does not append twice.
                    // Afterwards it holds exactly 14 links, one per language index, with a fixed
                    // fallback link where a language key is absent.
                    SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Clear();

                    for (int i = 0; i < 14; i++)
                        if (jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)] != null)
                            SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Add((string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)].AsArray[3]);
                        else
                            SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Add("https://fanpage.example/pages/Magic-Cat-Story");

                    SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iItemMove_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_ItemMove_Info].AsInt;
                    SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_ContinueMove_Info].AsInt;

                    // A missing or empty guestEnable allows guests, "Y" allows them, and any other
                    // value disables them.
                    string strUseGuest = (string)jsonData["guestEnable"];
                    if (!string.IsNullOrEmpty(strUseGuest))
                    {
                        if (strUseGuest.Equals("Y"))
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset = true;
                        else
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset = false;
                    }
                    else
                        SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset = true;

                    string strUseCoupon = (string)jsonData["couponEnable"];
                    // Only "Y" turns the coupon flag on; other values leave it as it was.
                    if(strUseCoupon.Equals("Y"))
                    {
                        Debug.Log("ADWDAWDAWFAFQWFAWFAWDAWDAWDAWDAWDAWDWADAWDWDWDAWD");
                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon = true;
                    }

                    // Clearing IsBreak marks the CDN step as done. The error-popup branch and the
                    // no-earlier-login branch leave it unchanged.
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                }
                else
                {
                    string strUpdateText = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[0];
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_CDNError, strUpdateText, null);
                }
            }
            else
            {
                // A failed request is tolerated only if a login has succeeded before; the game
                // then runs offline on the values last saved by SaveCdnInfoFile.
                if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk())
                {
                    Singleton<MyInfo>.Instance.isOnline = false;
                    
                    // Mirrors the online branch: it restores the server list, the asset and item
                    // URLs (to statics and prefs) and the timeout from the saved CDN info.
                    UrlGameSever = SingletonNotCreate<CFileManger>.Instance.LoadCdnInfoFromFileToArrayList();
                    
                    BundleDefine.MCS_ASSETBUNDLE_URL = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strAssetsUrl;
                    CEncPlayerPreData.SetEncString("assetsUrl", BundleDefine.MCS_ASSETBUNDLE_URL);
                    
                    BundleDefine.MCS_COSTUMEICON_URL = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strItemUrl;
                    CEncPlayerPreData.SetEncString("itemUrl", BundleDefine.MCS_COSTUMEICON_URL);
                    
                    CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut;

                    // Item, shop and bundle data come from local files here, since nothing was
                    // fetched.
                    SingletonNotCreate<CFileManger>.Instance.LoadItemMoveInfoFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadItemInfoFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadShopInfoFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();

                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                }
                else
                {
                    // With no earlier login there is nothing saved to fall back on, so only the
                    // offline popup is shown.
                    SingletonNotCreate<CLoginGlobal>.Instance.ShowOfflinePop(emFailedConnectPopup.CDN);
                }
            }
        }));

        // The extra frame comes after the GET coroutine and its callback have finished.
        yield return 0;
    }
    
    /// <summary>
    /// Prepares asset-bundle state for an offline start. Every counter and download flag is reset,
    /// the theme and character counts are fixed at 6 and 1, and the bundle version is set to 0.
    /// </summary>
    void Set_ResourecesOffLineData()
    {
        // The current count starts at 1 while the total stays 0.
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount = 1;

        // Most of these zeros are replaced below by versions read from encrypted prefs, each with
        // a default of 0; m_nMapAsset is not reloaded and stays 0.
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nMapAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset = 0;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nBossFaceAsset = 0;

        SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad = false;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad = false;

        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllThemeCount = 6;
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllCharacterCount = 1;
        SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer = 0;

        SingletonNotCreate<CFileManger>.Instance.LoadThemeBundleFile();

        // Reloads the asset versions saved under the mcd_playerPreKeys keys. m_nFontsAsset is set
        // only here, not in the reset above.
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SoundsAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TemplateAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SpineAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nFontsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FontsAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_PrologueAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TextsAsset, 0);
        SingletonNotCreate<CAssetBundleManager>.Instance.m_nBossFaceAsset = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_BossFaceAsset, 0);

        // Story, character and asset bundle files are reloaded after the saved versions have been
        // restored.
        SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();
        SingletonNotCreate<CFileManger>.Instance.LoadCharacterBundleFile();
        SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
    }
}
