/*
 * Fetches a JSON configuration document from a CDN address. On success it copies the game server
 * list, request timeout, asset and icon URLs, story and language bundle versions, localized texts,
 * share links and feature flags into CFileManger, CMainSceneManager, MyInfo and other singletons,
 * saving several of them to files. On failure it reads back the values saved by an earlier
 * successful run and marks the player offline. MakeBasePostData builds the common query suffix,
 * and SelecedUrlGameSever picks a server only after GetCDNData has filled UrlGameSever.
 * cor_CheckType1002Result routes the login flow by whether user data came back, and most other
 * fields are flags and result states for the rest of the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.Linq;
using UnityEngine;



// 게임 서버로 송수신하는 부분의 파일
public partial class CDataManager : Singleton<CDataManager>
{
    [HideInInspector] public static bool makeOfflineData;
    /// <summary>
    /// Holds one JSONArray per language index. GetCDNData replaces the whole array and fills slots
    /// 0 through Max-2 from the document, keyed by each language code, so the last slot stays null.
    /// </summary>
    [HideInInspector] public JSONArray[] m_ArrJsonTextData = new JSONArray[(int)emLocationInfo.emLocationInfo_Max];

    [HideInInspector] public string m_strWebplayerFBID = string.Empty;
#region  CDN
    public bool m_bStopDataChangeError = false;
    private int n_StoryDownMax;
    private int n_StageDownMax;
    /// <summary>
    /// Holds the game server addresses. It is filled from the CDN document, or from the saved CDN
    /// file when the request fails, and stays null until then, in which case SelecedUrlGameSever
    /// returns null.
    /// </summary>
    public JSONArray                UrlGameSever;
    /// <summary>
    /// Holds the address GetCDNData requests, taken from Global_Define when the instance is
    /// created.
    /// </summary>
    private string urlPathCDN = Global_Define.CDN_url_btel;

    public CFileManger.mcd_UserInfoNew mGetUserInfo;
    private bool isBreakSetUserInfoToGameSever = true;
    private double _dCheckLoginTime ;
    private bool isBreakStageDownload = true;
    private bool isBreakStoryDownload = true;
    private bool isBreakThemeDownload = true;

    /// <summary>
    /// Both result states start at None, so a reader can tell no request has finished yet.
    /// </summary>
    public emWWWResult emWWWResultFacebookUserAuth = emWWWResult.emWWWResult_None;
    public emWWWResult emWWWResultFacebookFriendToGameSever = emWWWResult.emWWWResult_None;

    /// <summary>
    /// Holds the key under which a response carries the heart time value.
    /// </summary>
    private string receive_JsonKey_Heart_time = "heartTime";
    


    public emWWWResult emWWWResultGoodsSyncToGameSever = emWWWResult.emWWWResult_None;
    public emWWWResult emWWWResultStageMapToGameSever = emWWWResult.emWWWResult_None;
    
    /// <summary>
    /// Stays empty until MakeBasePostData runs, so requests built before that call carry no common
    /// parameters.
    /// </summary>
    private string basePostData = string.Empty;

    /// <summary>
    /// Passing true makes this encoder emit a UTF-8 byte order mark from GetPreamble; encoding with
    /// GetBytes alone does not add it.
    /// </summary>
    private static System.Text.UTF8Encoding utf8Encoding = new System.Text.UTF8Encoding(true);

    public bool isBreakSetStageInfoToGameSever = true;
    public bool isBreakSetStagePlayToGameSever = true;

    /// <summary>
    /// These are the key names used to read fields from a purchase result document.
    /// </summary>
    private string ReceivePurchaseItemJsonKey_TransactionId = "transactionId";
    private string ReceivePurchaseItemJsonKey_productId = "productId";
    private string ReceivePurchaseItemJsonKey_applicationId = "applicationId";
    private string ReceivePurchaseItemJsonKey_result_cd = "result_cd";

    public bool IsBreakMoneySyncToServer = true;
    
                 private static int nDummyDBNo = 10970;

    // 서버 요청에 공통으로 붙는 파라미터를 만든다.
    public void                     MakeBasePostData()
    {
        // Reloads the user info file first, so strUser_no reflects the saved file; without a
        // CFileManger instance the static mcd_userInfo is read as it stands.
        if (SingletonNotCreate<CFileManger>.Instance != null)
        {
            SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
        }

        // Starts with "&" so it can be appended after a request's own parameters, e.g.
        // "&uid=123&auth=…&ver=…&os=…". When no stored hash key exists, the auth value falls back
        // to "-1".
        basePostData = "&uid=" + CFileManger.mcd_userInfo.strUser_no +
                          "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") +
                          "&ver=" + Singleton<MyGameInfo>.Instance.VER +
                          "&os=" + Singleton<MyInfo>.Instance.myOS;

    
        // Records a login through the log manager, but only when that manager exists.
        if(SingletonNotCreate<CNewLogDataManager>.Instance != null)
        {
            SingletonNotCreate<CNewLogDataManager>.Instance.Set_LoginLog(true);
        }
    }


    /// <summary>
    /// Random.Range with ints excludes its upper bound, so with three servers each call returns
    /// index 0, 1 or 2 with equal chance, spreading requests across the list.
    /// </summary>
    public string                   SelecedUrlGameSever()
    {
        if (UrlGameSever == null)
            return null;
        else
            return (string)UrlGameSever[UnityEngine.Random.Range(0, UrlGameSever.Count)];
    }

    void Start()
    {
        // Keeps this object, and with it the server state held here, alive across scene loads.
        DontDestroyOnLoad(this);
    }

#region GetDataFromServer

    // --------------------------------------------------------------------------------
    // CDN(웹) 에서 게임서버의 URL을 가져온다
    // --------------------------------------------------------------------------------
    public IEnumerator              GetCDNData()
    {
        // yield return StartCoroutine suspends this coroutine until the GET coroutine finishes.
        // The lambda receives the parsed document and a result code, and all state changes happen
        // inside it.
        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GET(urlPathCDN,
            (jsonData, emResult) =>
            {
                if (emResult == emWWWResult.emWWWResult_OK)
                {
                    // Only the string "1" applies the configuration. Any other value shows the CDN
                    // error popup with the close message for the current language.
                    string strUsing = (string)jsonData["use"];                      // cdn 에 등록되 정보 '사용' 중인지 여부

                    if (strUsing.Equals("1"))
                    {
                        // 한번만 보내도록 한다.
                        UrlGameSever = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_gameServer].AsArray;
                        string strAndroidUpdate = string.Empty;

                        // Turns video on only when the value is exactly 1; any other number turns
                        // it off.
                        if(jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_EveryPlay].AsInt ==1)
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bVideoUsing = true;
                        }
                        else
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bVideoUsing = false;
                        }

                        //마켓리뷰용 버전으로 리턴해주자.
                        strAndroidUpdate = (string)jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_patch_Android];

                        // Stores the server list as JSON text, which the failure branch later
                        // turns back into an array through LoadCdnInfoFromFileToArrayList.
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.GameServer = UrlGameSever.ToString();

                        
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL = strAndroidUpdate.ToString();
                        // Set to "Y" on every successful fetch, whatever the document contains.
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.HEART_ENABLE = "Y";



                        // Each entry is a pair [countryCode, seconds].
                        JSONArray timeoutArray = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_timeoutGlobal].AsArray;

                        bool isFind = false;

                        // A non-empty list sets the timeout from the first pair whose code matches
                        // the device country. For example, with [["KR",10],["US",20]] a "US"
                        // device gets 20, and a country not in the list falls back to the first
                        // pair's 10. An empty list sets 15.
                        if (timeoutArray.Count > 0)
                        {
                            for(int i=0;i<timeoutArray.Count;i++)
                            {
                                string timeoutCode = (string)timeoutArray[i].AsArray[0];

                                if(SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode.Equals(timeoutCode))
                                {
                                    // The chained assignment writes the same timeout to the live
                                    // request manager and to the saved CDN info, so the offline
                                    // branch can restore it.
                                    CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = timeoutArray[i].AsArray[1].AsFloat;
                                    isFind = true;
                                    break;
                                }
                            }

                            // Uses the first pair when no country code matched.
                            if (!isFind) CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = timeoutArray[0].AsArray[1].AsFloat;
                        }
                        else
                        {
                            CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut = 15f;
                        }
                            

                        // The chained assignment sets the saved field and the static bundle URL
                        // together, and the next line also writes it to encrypted prefs.
                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strAssetsUrl
                                            = BundleDefine.MCS_ASSETBUNDLE_URL = (string)jsonData["assetsUrl"];
                        CEncPlayerPreData.SetEncString("assetsUrl", BundleDefine.MCS_ASSETBUNDLE_URL);

                        SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strItemUrl
                                            = BundleDefine.MCS_COSTUMEICON_URL = (string)jsonData["itemUrl"];
                        CEncPlayerPreData.SetEncString("itemUrl", BundleDefine.MCS_COSTUMEICON_URL);

                        // Writes the CDN info after all of its fields above are set; these are the
                        // values the failure branch reads back.
                        SingletonNotCreate<CFileManger>.Instance.SaveCdnInfoFile();

                        // Copies the application id from the document into MyInfo.
                        Singleton<MyInfo>.Instance.strApplicationId = (string)jsonData["applicationId"];

                        //카카오 , webview  확인 방법.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nRealCdnMode = jsonData["webviewStatus"].AsInt;

                        //webview show
                        Singleton<MyGameInfo>.Instance.m_bWebViewShow = jsonData["webviewStatus"].AsInt == 1 ? true : false;

                        //친구 초대 보상 패널 보여睛 말지
                        string strInviteReward = (string)jsonData["friendReward"];

                        // Only "Y" sets the flag; any other value leaves its previous state
                        // unchanged.
                        if (strInviteReward.Equals("Y"))
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowInviteReward = true;
                        }

                        // 스토리 정보 ( 인덱스, 버전 )
                        JSONArray storyArray = jsonData["story"].AsArray;

                        // Each story entry is [index, version]. A non-empty list replaces the
                        // saved one, marks every entry not downloaded (iDownLoad 0) and saves it;
                        // an empty list reloads the previously saved file instead.
                        if (storyArray.Count > 0)
                        {
                            SingletonNotCreate<CFileManger>.Instance.listStoryBundle.Clear();
                            for(int n = 0; n<storyArray.Count;n++ )
                            {
                                CFileManger.mcd_StoryBundle mcd = new CFileManger.mcd_StoryBundle();

                                mcd.iIndex = storyArray[n].AsArray[0].AsInt;
                                mcd.iVer = storyArray[n].AsArray[1].AsInt;
                                mcd.iDownLoad = 0;

                                SingletonNotCreate<CFileManger>.Instance.listStoryBundle.Add(mcd);
                            }
                           
                            SingletonNotCreate<CFileManger>.Instance.SaveStoryBundleFile();
                        }
                        else
                        {
                            SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();
                        }

                        // 언어리소스 최신 버전 가져오기
                        JSONArray locationData = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_Language].AsArray;

                        // The number of language entries in the document becomes the maximum
                        // language count.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxLanguage = locationData.Count;

                        // Loads the saved bundle versions first so FindAssetBundle can compare
                        // them with the new ones, and resets the pending update count to zero.
                        SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
                        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount = 0;

                        if (locationData.Count > 0)
                        {
                            CFileManger.mcd_AssetBundle mcd;
                            for (int i = 0; i < locationData.Count; i++)
                            {
                                // Each language entry must hold at least 13 values: the language
                                // number at 0, bundle versions at 1 through 11 and the active flag
                                // at 12.
                                int   iLanguageNum = locationData[i].AsArray[0].AsInt;

                                mcd = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(iLanguageNum);

                                // A language seen for the first time gets iDownLoad 1 when
                                // CLocalizeManager.IsResource reports it as a resource; otherwise
                                // both download markers are 0. New languages never raise the
                                // update count.
                                if (mcd == null)
                                {
                                    mcd = new CFileManger.mcd_AssetBundle();

                                    if(CLocalizeManager.IsResource((emLocationInfo)iLanguageNum))
                                    {
                                        mcd.iDownLoad = 1;
                                    }
                                    else
                                    {
                                        mcd.iDownLoad = 0;
                                        mcd.iTitleDownLoad = 0;
                                    }
                                }
                                else
                                {   
                                    // For a known language, only the one currently selected in
                                    // setup is compared. For example, if the saved font version is
                                    // 3 and the document has 4, and the string version also
                                    // changed, the update count becomes 2.
                                    if(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage == iLanguageNum)
                                    {
                                        if(mcd.iFontVer != locationData[i].AsArray[1].AsInt)        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iStringVer != locationData[i].AsArray[2].AsInt)      SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iImageVer != locationData[i].AsArray[3].AsInt)       SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iSoundVer != locationData[i].AsArray[4].AsInt)       SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iMapVer != locationData[i].AsArray[5].AsInt)         SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iEventAlramVer != locationData[i].AsArray[6].AsInt)  SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iFailVer != locationData[i].AsArray[7].AsInt)        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iFeedVer != locationData[i].AsArray[8].AsInt)        SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iTreasureVer != locationData[i].AsArray[9].AsInt)    SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 
                                        if(mcd.iSnapShotVer != locationData[i].AsArray[10].AsInt)   SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1 ; 

                                     
                                        // A changed title version also clears iTitleDownLoad and
                                        // raises the new-title flag besides counting one update.
                                        if (mcd.iTitleVer != locationData[i].AsArray[11].AsInt)
                                        {
                                            mcd.iTitleDownLoad = 0;

                                            SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount += 1;
                                            SingletonNotCreate<CMainSceneManager>.Instance.m_nNewTitleBundle = true;
                                        }

                                    }
                                }

                                // For both new and known languages, all versions are then
                                // overwritten with the document's values, so the next launch
                                // compares against these.
                                mcd.iLanguageNum = locationData[i].AsArray[0].AsInt;   
                                mcd.iFontVer = locationData[i].AsArray[1].AsInt;;
                                
                                if(i==0) mcd.iStringVer = locationData[i].AsArray[2].AsInt;
                                else mcd.iStringVer = locationData[i].AsArray[2].AsInt;

                                mcd.iImageVer = locationData[i].AsArray[3].AsInt;   
                                mcd.iSoundVer = locationData[i].AsArray[4].AsInt;   
                                mcd.iMapVer = locationData[i].AsArray[5].AsInt;   
                                mcd.iEventAlramVer = locationData[i].AsArray[6].AsInt;   
                                mcd.iFailVer = locationData[i].AsArray[7].AsInt;   
                                mcd.iFeedVer = locationData[i].AsArray[8].AsInt;   
                                mcd.iTreasureVer = locationData[i].AsArray[9].AsInt;
                                mcd.iSnapShotVer = locationData[i].AsArray[10].AsInt;

                                mcd.iTitleVer = locationData[i].AsArray[11].AsInt; 

                                // Copies the active flag from index 12 of the entry.
                                mcd.iActive = locationData[i].AsArray[12].AsInt;


                                // Hands the entry back to CFileManger; a known entry is the same
                                // object FindAssetBundle returned and has already been updated in
                                // place.
                                SingletonNotCreate<CFileManger>.Instance.AddAssetBundle(mcd);
                            }
                        }

                        // Saves the bundle file even when the language list was empty, which
                        // rewrites what LoadAssetBundleFile read.
                        SingletonNotCreate<CFileManger>.Instance.SaveAssetBundleFile();

                        // Replaces the array and fills it as described at its declaration, so
                        // texts from a previous fetch do not remain.
                        m_ArrJsonTextData = new JSONArray[(int)emLocationInfo.emLocationInfo_Max];

                        for (int i = 0; i < (int)emLocationInfo.emLocationInfo_Max -1; i++)
                        {
                            m_ArrJsonTextData[i] = jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)].AsArray;
                        }

                        // Both texts come from fixed positions in the array for the currently
                        // selected language.
                        SingletonNotCreate<CMainSceneManager>.Instance.strUpdateText = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[(int)emJsonValue.emJsonValue_Update];
                        SingletonNotCreate<CMainSceneManager>.Instance.strDataCheckText = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[(int)emJsonValue.emJsonValue_Data_Check];
                        
                        
                        //발표회 Master 페북 자료 넣어주려고
                        SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Clear();
                        // Adds one fan page per language index from 0 to Max-2. A missing language
                        // key adds a fixed default address, so each list position still matches
                        // its language index.
                        for (int i = 0; i < (int)emLocationInfo.emLocationInfo_Max - 1; i++)
                        {
                            if (jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)] != null)
                            {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Add((string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(i)].AsArray[(int)emJsonValue.emJsonValue_FaceBookPage]);
                            }
                            else
                            {
                                SingletonNotCreate<CMainSceneManager>.Instance.m_ListFanPage.Add("https://fanpage.example/pages/Magic-Cat-Story");
                                
                            }
                        }

                        // xlx 버전 가져오기
                        SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer = jsonData["xlsx"].AsInt;
                        // Saves the sheet bundle version that the line above read from the
                        // document.
                        SingletonNotCreate<CFileManger>.Instance.SaveXLSBundleFile();
                        
                        // 아이템 광고 사용시 현재 아이템 개수와 여부 
                        SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iItemMove_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_ItemMove_Info].AsInt;
                        // Both move counts are copied from the document as integers.
                        SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove_Count = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_CDN_ContinueMove_Info].AsInt;

                    
                        // OpenGraph
                        SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL = (string)jsonData["fbLink"];
                        // These three link fields are plain strings copied from the document.
                        SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelCleared.strURL = (string)jsonData["fbStage"];
                        SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelClear.strURL = (string)jsonData["fbImage1"];
                        SingletonNotCreate<CFileManger>.Instance.mcd_openGraphMaxScore.strURL = (string)jsonData["fbImage2"];

                        // 에피소드 오픈
                        JSONArray jsonOpenGraphEpisodeOpen = jsonData["fbImage3"].AsArray;
                        // URLs are appended to whatever these lists already hold; unlike
                        // listStoryBundle, they are not cleared here first.
                        for (int i = 0; i < jsonOpenGraphEpisodeOpen.Count; i++)
                        {
                            CFileManger.mcd_OpenGraphEpisodeOpen mcd = new CFileManger.mcd_OpenGraphEpisodeOpen();
                            // The JSONNode converts implicitly to string when assigned to strURL.
                            mcd.strURL = jsonOpenGraphEpisodeOpen[i];
                            SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeOpen.Add(mcd);
                        }

                        // 에피소드 혼공
                        JSONArray jsonOpenGraphEpisodeClear = jsonData["fbImage4"].AsArray;
                        for (int i = 0; i < jsonOpenGraphEpisodeClear.Count; i++)
                        {
                            CFileManger.mcd_OpenGraphEpisodeClear mcd = new CFileManger.mcd_OpenGraphEpisodeClear();
                            mcd.strURL = jsonOpenGraphEpisodeClear[i];
                            SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeClear.Add(mcd);
                        }

                        // 친구
                        JSONArray jsonOpenGraphFriendFeed = jsonData["fbFeed"].AsArray;
                        for (int i = 0; i < jsonOpenGraphFriendFeed.Count; i++)
                        {
                            CFileManger.mcd_OpenGraphFriendFeed mcd = new CFileManger.mcd_OpenGraphFriendFeed();
                            mcd.strURL = jsonOpenGraphFriendFeed[i];
                            SingletonNotCreate<CFileManger>.Instance.listOpenGraphFriendFeed.Add(mcd);
                        }

                        // 쿠폰 사용하기
                        string couponEnable = (string)jsonData["couponEnable"];

                        // Like the invite flag, only "Y" sets it, and nothing here sets it back to
                        // false.
                        if (couponEnable.Equals("Y"))
                        {
                            SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon = true;
                        }

                        //스냅샷 코스튬 추가로 인해 넣어진 버전
                        JSONArray snapShotArray = jsonData["snapshotCharacter"].AsArray;

                        // The version array is sized count+1 and entry i lands at index i+1,
                        // leaving index 0 unused. For example, versions 5 and 7 give [0,5,7]. A
                        // missing or empty list sets the total to 3 and the array to null.
                        if (snapShotArray != null && snapShotArray.Count > 0)
                        {
                            int snapShotCount = snapShotArray.Count;

                            Singleton<MyInfo>.Instance.m_nSnapShotTotalCount = snapShotCount;
                            Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion = new int[snapShotCount + 1];

                            for (int i = 0; i < snapShotCount; i++)
                            {
                                Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[i + 1] = snapShotArray[i][1].AsInt;
                            }
                        }
                        else
                        {
                            Singleton<MyInfo>.Instance.m_nSnapShotTotalCount = 3;
                            Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion = null;
                        }
                    }
                    else
                    {
                        // This is the branch for a "use" value other than "1": it reads the close
                        // message from the current language's array and shows the CDN error popup.
                        string strMessageClose = (string)jsonData[SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCode(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)].AsArray[(int)emJsonValue.emJsonValue_ErrorClose];
                        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_CDNError, strMessageClose, null);
                    }

                    // Any OK response, whatever its "use" value, marks the player online and
                    // clears IsBreak on the login wrapper.
                    Singleton<MyInfo>.Instance.isOnline = true;
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
                }
                else      // CDN 서버에 요청한 데이터를 가져오지 못한 경우
                {
                    // On failure, the player is marked offline and URLs, timeout and item, shop
                    // and bundle data are reloaded from files saved on an earlier successful run.
                    Singleton<MyInfo>.Instance.isOnline = false;

                    UrlGameSever = SingletonNotCreate<CFileManger>.Instance.LoadCdnInfoFromFileToArrayList();
                    BundleDefine.MCS_ASSETBUNDLE_URL = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strAssetsUrl;
                    CEncPlayerPreData.SetEncString("assetsUrl", BundleDefine.MCS_ASSETBUNDLE_URL);

                    BundleDefine.MCS_COSTUMEICON_URL = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_strItemUrl;
                    CEncPlayerPreData.SetEncString("itemUrl", BundleDefine.MCS_COSTUMEICON_URL);

                    

                    // Restores the timeout saved with the CDN info, so requests keep the last
                    // known value.
                    CWWWManager.fMaxTimeOut = SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut;

                    SingletonNotCreate<CFileManger>.Instance.LoadItemMoveInfoFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadItemInfoFile();              // 개인 아이템 정보 가져오기
                    SingletonNotCreate<CFileManger>.Instance.LoadShopInfoFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
                    SingletonNotCreate<CFileManger>.Instance.LoadStoryBundleFile();


                    // IsBreak is cleared on this path too, so both outcomes release the login
                    // wrapper's flag.
                    SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

                }
            }
        ));

        // Yields one more time after the request coroutine has finished, then ends.
        yield return 0;
    }


    /// <summary>
    /// Starts the routing coroutine and returns at once, without waiting for it.
    /// </summary>
    private void Check_Type1002Result(bool isUserNull, int nLocale, string uid)
    {
        StartCoroutine(cor_CheckType1002Result(isUserNull, nLocale, uid));

    }

    /// <summary>
    /// When isUserNull is true, only nLocale -1 acts: it marks a first start and opens the channel
    /// connection, as Load or Update depending on isFirstFBLoginContinue. Any other locale does
    /// nothing. When isUserNull is false, the first start is marked and the uid and saved prefs
    /// pick between Load and the welcome-back popup.
    /// </summary>
    private IEnumerator cor_CheckType1002Result(bool isUserNull, int nLocale, string uid)
    {


        if (isUserNull)
        {
            if (nLocale == -1)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
                CEncPlayerPreData.SetEncString("FirstGameStart", "1"); // 신규 유저들은 1
                
                if (!SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
                }
                else
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.UpdateChannelConnection);
                }
            }
        }
        else
        {
            SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
            CEncPlayerPreData.SetEncString("FirstGameStart", "1"); // 신규 유저들은 1

            // A uid of "-3" goes straight to the Load option without checking the prologue or
            // start prefs.
            if (uid.Equals("-3"))
            {
                SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
            }
            else
            {
                // A missing prologue key counts as 1 and a missing game-start key counts as 0, so
                // a device with neither key goes to Load. Only a device that has seen the prologue
                // and started a game gets the data-sync welcome-back popup.
                if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, 1) == 1 || CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerGameStart, 0) == 0)
                {
                    SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupWelcomeBack(Map_Define.emAlertPopupType.emAlertPopupType_DataSync);
                }
            }
        }

        yield return 0;
    }



#endregion
#endregion

#region PostDataToGameServer

    public bool isBreakSendEpisodeInfoDataToSever = true;
    public bool isBreakSendTicketToSever = true;
    public bool isBreakSendInviteToSever = true;

    /// <summary>
    /// These are the key names used to read stage, episode, ticket and server time fields from
    /// responses.
    /// </summary>
    private string receiveJsonKey_stage = "stage";
    private string receiveJsonKey_episodeNo = "episodeNo";
    private string receiveJsonKey_episodeOpen = "episodeOpen";
    private string receiveJsonKey_episodeTime = "episodeTime";
    private string receiveJsonKey_ticket1 = "ticket1";
    private string receiveJsonKey_ticket2 = "ticket2";
    private string receiveJsonKey_ticket3 = "ticket3";
    private string receiveJsonKey_serverTime = "serverTime";
    private string receiveJsonKey_ticketRuby = "ticketRuby";


    /// <summary>
    /// Both mailbox tab keys are declared in one statement.
    /// </summary>
    private string receiveJsonKey_mailRequestlist       = "tabReq",
                   receiveJsonKey_mailGiftlist          = "tabGift";

    public bool isBreakMailBoxToSever = true;

    public bool isBreakSendHeartToSever = true;
    public bool isBreakMailShowToSever = true;

    public bool isBreakSendEpisodeOpenToServer = true;

    public bool isBreakSendAttendToServer = true;

    public bool isBreakSendFriendFeedToServer = true;
    /// <summary>
    /// Starts at 0.
    /// </summary>
    public long _lFeedNum = 0;

    public bool isBreakSendOpenEventToServer = true;

    public bool isBreakGetStageMapListEP = true;

    private int _nResultErrorLine;
    /// <summary>
    /// Starts at None.
    /// </summary>
    public emTCPResult emGameDataToSever = emTCPResult.emTCPResult_None;

    public bool isBreakSendResultDataToSever = true;

    public bool isBreakSendSNSInfoToSever = true;

    public emTCPResult emStoreDataToSever = emTCPResult.emTCPResult_None;
    public bool isBreakStoreDataToSeverDataToSever = true;
    /// <summary>
    /// Starts at -1.
    /// </summary>
    private int _nDataChocie = -1;

    public bool isBreakChageSeverCnToSever = true;
    public bool isChageDataDivecToSever = true;

    public bool isUserLanguageToSever = true;

#endregion

#region GetDataFromGameServer

#region MyInfoFromsServer 

                    /// <summary>
                    /// The ".png" extension string.
                    /// </summary>
                    private string strPng = ".png";


    // 빠른 약식 로그인
    private string urlPathCDNFacebook = "http://203.0.113.10:12010/cdn";


    

    public bool isBreakGameStartToServer = true;

    
    public bool isBreakBuyItemToServer = true;
    public bool isBreakUseItemToServer = true;
    private bool isBreakSetTBotStageInfoToGameServer = true;
    private bool isBreakSendTBotResultDataToServer = true;
    private bool isBreakSetTBotReplayToGameServer = true;

    public bool isBreakSetUserTransToGameServer = true;

    /// <summary>
    /// The base address of the game data location.
    /// </summary>
    private string urlPathCDNData = "http://files.example/whitecat/gamedata";
    /// <summary>
    /// Holds stage information as a JSON array.
    /// </summary>
    public JSONArray            m_JSonArrayStageInfo;

    private int _nKakaoStageVersion;
    #region 사진 리소스 확인
    public bool isBreakSendResoureInfoToServer = true;

    private int nTempCount;

    private bool isBreakDownloadProlog = true;
    private bool isBreakDownloadTexts = true;
    private bool isBreakDownloadSounds = true;
    private bool isBreakDownloadTemplate = true;
    private bool isBreakDownloadSpine = true;
    private bool isBreakDownloadFonts = true;
    private bool isBreakDownloadStageAsset = true;
    private bool isBreakDownloadBossFace = true;
    private bool isBreakDownloadStory = true;
    private bool isBreakDownloadTheme = true;
    private bool isBreakCharacterDownload = true;
#endregion


#endregion

    private bool _bBreakKakaoUserInfoToGameServer = true;
    private bool _bBreakKakaoFriendToGameServer = true;
    

    public bool isBreakSendKakaoInviteToServer = true;
    public bool isBreakSendKakaoInviteSyncToServer = true;

    public emWWWResult emWWWResultKakaoStageMapToGameServer = emWWWResult.emWWWResult_None;

    public bool isBreakSetAchievementToServer = true;
    public bool isBreakSendAchievementRewardToServer = true;
    public bool isBreakSendKakaoUserSettingToServer = true;
    public bool isBreakSendKakaoWithdrawalToServer = true;
    private bool _bWithdrawal = false;

    public bool isBreakSendHeartSettingToServer = true;
    public bool isBreakKakaoGetStageMapListEP = true;

    public bool isBreakKakaoBuyInfinityItemToServer = true;

    public string _strIndunUseRuby = string.Empty;
    public bool isBreakSetKakaoIndunInfoToGameServer = true;
    public bool isBreakKakaoIndunStartToServer = true;
    /// <summary>
    /// Both item strings are declared together and start empty.
    /// </summary>
    public string                   m_strPrevIngameItem     = string.Empty,
                                    m_strIngameItem         = string.Empty;
    public bool isBreakSendKakaoIndunResultDataToServer = true;
    public bool isBreakSetKakaoStageInfoToGameServer = true;
    public bool isBreakKakaoGameStartToServer = true;
    private bool _nTempBool = false;
    public bool isBreakSendKakaoResultDataToServer = true;
    public bool isBreakSendSurveyToServer = true;
    public bool isBreakSendFriendRankingToServer = true;
    public bool isBreakSendEachRankingToServer = true;
    public bool isBreakSendRankingToServer = true;

    public bool isBreakKakaoShopInfoToServer = true;
    public bool isBreakKakaoBuyItemToServer = true;
    public bool isBreakKakaoUseItemToServer = true;
    public bool isBreakKakaoCostumeListToServer = true;
    public bool isBreakRavenSearchToServer = true;
    public bool isBreakKakaoEpisodeInfoToServer = true;
    public bool isBreakKakaoMailBoxToServer = true;
    public bool isBreakKakaoMailShowToServer = true;
    public bool isBreakSendMessageToSever = true;
    public bool isBreakSendHeartMessageToSever = true;
    public bool isBreakSendRewardRequestToServer = true;
    

#endregion

}
