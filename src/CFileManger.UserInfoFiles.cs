/*
 * Loads, saves and sets up the singleton's saved player data: current and older-format user info,
 * CDN server info, friend lists, item movement, item details, shop lists, AI stage values,
 * per-stage gold tables and game results. Start builds the file-name table first, then runs the
 * Init methods in a fixed order; most of them pair a fresh object or list with a CFileIOManager
 * for its type. The Save and Load methods then move those objects to and from the file names held
 * in mcd_fileNameInfo. Game results are merged per stage as rounds end, and each merge rewrites
 * the result file, whose first entry carries the device identifier that loading checks. Two small
 * serializable types keep their values only as CEnc-encoded strings and decode them on every read.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class CFileManger : SingletonNotCreate<CFileManger>
{

    /// <summary>
    /// Holds one value in a single encoded field, which it exposes both as text and as a number.
    /// </summary>
    [System.Serializable]
    public class mcd_FreeEpisode
    {
        /// <summary>
        /// The only stored state; both properties below read and write this same encoded string, so
        /// setting one changes what the other returns.
        /// </summary>
        private string _FreeEpisode;

        public string strFreeEpisode { get { return CEnc.Decrypt("_FreeEpisode", _FreeEpisode, true); } set { _FreeEpisode = CEnc.Encrypt("_FreeEpisode", value, true); } }
        /// <summary>
        /// The getter runs int.Parse on the decoded text, so it throws if the stored text is null
        /// or not a whole number. The setter passes the int straight to CEnc.Encrypt.
        /// </summary>
        public int iFreeEpisode { get { return int.Parse(CEnc.Decrypt("_FreeEpisode", _FreeEpisode, true)); } set { _FreeEpisode = CEnc.Encrypt("_FreeEpisode", value, true); } }
    }


    [System.Serializable]
    public partial class mcd_AssetBundle
    {
        /// <summary>
        /// Each version and setting is kept only in encoded form, with the field name passed as the
        /// first argument to CEnc, so a value has to be read back with the same name it was written
        /// with.
        /// </summary>
        private string _VerCode;
        private string _LanguageNum;
        private string _FontVer, _StringVer;
        private string _ImageVer;
        private string _SoundVer;
        private string _MapVer;
        private string _EventAlramVer;
        private string _FailVer;
        private string _FeedVer;
        private string _TreasureVer;
        private string _SnapShotVer;
        private string _DownLoad;
        private string _TitleDownLoad;
        private string _Active;
        /// <summary>
        /// The only field with a start value; all the others stay null until their setters run.
        /// </summary>
        private string _TitleVer = "0";

        /// <summary>
        /// When nothing has been stored yet, the getter falls back to CEnc.VERCODE instead of
        /// decoding.
        /// </summary>
        public int iVerCode { get { if (_VerCode != null) { return int.Parse(CEnc.Decrypt("_VerCode", _VerCode, true)); } else { return CEnc.VERCODE; } } set { _VerCode = CEnc.Encrypt("_VerCode", value, true); } }
        /// <summary>
        /// Null or empty stored text reads as "0", and a null value written here is stored as "0".
        /// A plain read therefore gives "0" rather than null.
        /// </summary>
        public string strLanguageNum { get { if (string.IsNullOrEmpty(_LanguageNum)) { return "0"; } return CEnc.Decrypt("_LanguageNum", _LanguageNum, true); } set { if (value == null) { value = "0"; } _LanguageNum = CEnc.Encrypt("_LanguageNum", value, true); } }
        /// <summary>
        /// Shares _LanguageNum with strLanguageNum and emLanguageType. When the field is empty this
        /// reads 0, but the other two read "0" and emLocationInfo.EN, which need not be the same
        /// value.
        /// </summary>
        public int iLanguageNum { get { if (string.IsNullOrEmpty(_LanguageNum)) { return 0; } return int.Parse(CEnc.Decrypt("_LanguageNum", _LanguageNum, true)); } set { _LanguageNum = CEnc.Encrypt("_LanguageNum", value, true); } }
        /// <summary>
        /// Stores the enum as its int value and casts the parsed number back when read. For
        /// example, writing a member whose int value is 2 stores 2, and reading gives back that
        /// member.
        /// </summary>
        public emLocationInfo emLanguageType { get { if (string.IsNullOrEmpty(_LanguageNum)) { return emLocationInfo.EN; } return (emLocationInfo)(int.Parse(CEnc.Decrypt("_LanguageNum", _LanguageNum, true))); } set { _LanguageNum = CEnc.Encrypt("_LanguageNum", (int)(value), true); } }
        /// <summary>
        /// Null or empty reads as "0"; unlike strLanguageNum, the setter does not replace a null
        /// value.
        /// </summary>
        public string strFontVer { get { if (string.IsNullOrEmpty(_FontVer)) { return "0"; } return CEnc.Decrypt("_FontVer", _FontVer, true); } set { _FontVer = CEnc.Encrypt("_FontVer", value, true); } }
    }

    /// <summary>
    /// EpNum starts at 1: EpNum 1 reads element 0 of the episode-list array. The whole
    /// strEpisodeList string is parsed again on each call. The method returns null when no current
    /// user info is loaded.
    /// </summary>
    public SimpleJSON.JSONArray GetUserInfoEpisodeListOne(int EpNum)
    {
        if (mcd_userInfo != null)
        {
            return SimpleJSON.JSONNode.Parse(mcd_userInfo.strEpisodeList).AsArray[EpNum - 1].AsArray;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Replaces the current user info with an empty object and creates its file handler; Start
    /// calls this before the save and load methods below are used.
    /// </summary>
    private void InitUserInfo()
    {
        mcd_userInfo = new mcd_UserInfoNew();
        FIOM_UserInfo = new CFileIOManager<CFileManger.mcd_UserInfoNew>();
    }



    /// <summary>
    /// Static, so it works on the shared user-info fields. A user number of -1 stops the save
    /// unless CDataManager.makeOfflineData is set, so the file is not written for a user with no
    /// number.
    /// </summary>
    public static void SaveUserInfoFile()
    {
        if (mcd_userInfo != null)
        {
			if(mcd_userInfo.lUser_no == -1 && !CDataManager.makeOfflineData)
			{
				return;
            }
            FIOM_UserInfo.SaveFile(mcd_userInfo, mcd_fileNameInfo.fileUserInfo);
        }
    }

    /// <summary>
    /// The same LoadFile call runs whether or not the file exists. The result is true when the
    /// loaded object is non-null, and mcd_userInfo is replaced by whatever LoadFile returns, null
    /// included.
    /// </summary>
    public bool LoadUserInfoFile()
    {
        bool isReturn = false;
        if (FIOM_UserInfo.isExistFile(mcd_fileNameInfo.fileUserInfo))
        {
            mcd_userInfo = FIOM_UserInfo.LoadFile(mcd_fileNameInfo.fileUserInfo);
            isReturn = true;
        }
        else
        {
            mcd_userInfo = FIOM_UserInfo.LoadFile(mcd_fileNameInfo.fileUserInfo);
            isReturn = true;
        }

        if (mcd_userInfo == null)
        {
            return false;
        }
        else
            return isReturn;
    }


    /// <summary>
    /// Checks only whether the file exists; nothing is read.
    /// </summary>
    public bool IsExistUserInfoFile()
    {
        return FIOM_UserInfo.isExistFile(mcd_fileNameInfo.fileUserInfo);
    }


    /// <summary>
    /// Uses LoadFileNoMD5 instead of LoadFile and returns the result without storing it in
    /// mcd_userInfo, so the loaded copy stays separate from the current data.
    /// </summary>
    public mcd_UserInfoNew LoadUserInfoFileGetData()
    {
        return FIOM_UserInfo.LoadFileNoMD5(mcd_fileNameInfo.fileUserInfo);
    }

    /// <summary>
    /// Does the same as the current-user readers but on the older mcd_UserInfo record, parsing its
    /// whole episode list each time and returning null when that record is absent.
    /// </summary>
    public SimpleJSON.JSONArray GetUserInfoEpisodeListBefore()
    {
        if (mcd_userInfoBefore != null)
        {
            return SimpleJSON.JSONNode.Parse(mcd_userInfoBefore.strEpisodeList).AsArray;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Uses the same 1-based episode number as GetUserInfoEpisodeListOne: EpNum 3 reads element 2.
    /// </summary>
    public SimpleJSON.JSONArray GetUserInfoEpisodeListOneBefore(int EpNum)
    {
        if (mcd_userInfoBefore != null)
        {
            return SimpleJSON.JSONNode.Parse(mcd_userInfoBefore.strEpisodeList).AsArray[EpNum - 1].AsArray;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The older record has its own type and its own file handler, so it is saved and loaded apart
    /// from mcd_userInfoBefore's newer counterpart.
    /// </summary>
    private void InitUserInfoBefor()
    {
        mcd_userInfoBefore = new mcd_UserInfo();
        FIOM_UserInfoBefore = new CFileIOManager<CFileManger.mcd_UserInfo>();
    }



    /// <summary>
    /// Follows the same -1 user-number rule as SaveUserInfoFile, but logs an error before skipping
    /// the save.
    /// </summary>
    public static void SaveUserInfoFileBefore()
    {
        if (mcd_userInfoBefore != null)
        {
            if (mcd_userInfoBefore.lUser_no == -1 && !CDataManager.makeOfflineData)
            {
                Debug.LogError("devlog mcd_userInfo.lUser_no == -1 not save!!");
                return;
            }
            FIOM_UserInfoBefore.SaveFile(mcd_userInfoBefore, mcd_fileNameInfo.fileUserInfoBefore);
        }
    }

    /// <summary>
    /// As in LoadUserInfoFile, both branches run the same load, and the result only says whether
    /// the loaded object is non-null.
    /// </summary>
    public bool LoadUserInfoFileBefore()
    {
        bool isReturn = false;
        if (FIOM_UserInfoBefore.isExistFile(mcd_fileNameInfo.fileUserInfoBefore))
        {
            mcd_userInfoBefore = FIOM_UserInfoBefore.LoadFile(mcd_fileNameInfo.fileUserInfoBefore);
            isReturn = true;
        }
        else
        {
            mcd_userInfoBefore = FIOM_UserInfoBefore.LoadFile(mcd_fileNameInfo.fileUserInfoBefore);
            isReturn = true;
        }

        if (mcd_userInfoBefore == null)
        {
            return false;
        }
        else
            return isReturn;
    }


    /// <summary>
    /// Checks only whether the older user-info file exists.
    /// </summary>
    public bool IsExistUserInfoFileBefore()
    {
        return FIOM_UserInfoBefore.isExistFile(mcd_fileNameInfo.fileUserInfoBefore);
    }


    /// <summary>
    /// Returns the older record read with LoadFileNoMD5 and leaves mcd_userInfoBefore unchanged.
    /// </summary>
    public mcd_UserInfo LoadUserInfoFileGetDataBefore()
    {
        return FIOM_UserInfoBefore.LoadFileNoMD5(mcd_fileNameInfo.fileUserInfoBefore);
    }

    #region 이벤트 진행도 추가

    // 오픈 이벤트 진행 내역.
    private void Init_OpenEventInfo()
    {
        // Starts with an empty list; entries are added elsewhere.
        listOpenEventInfo = new List<mcd_OpenEventInfo>();
        listOpenEventInfo.Clear();
    }

    // 세일,픽업 이벤트.
    private void Init_ShopEventInfo()
    {
        listShopEventInfo = new List<mcd_ShopEventInfo>();
        listShopEventInfo.Clear();
        // Sets up exactly three shop-event slots, each with a bonus of 0, so code that reads slots
        // 0 to 2 finds an entry there.
        for (int i = 0; i < 3; i++)
        {
            mcd_ShopEventInfo add = new mcd_ShopEventInfo();
            add.iEvent_Bonus = 0;
            listShopEventInfo.Add(add);
        }
    }


    #endregion



    /// <summary>
    /// Sets up every container the save and load methods use before any of them runs.
    /// </summary>
    void Start()
    {
        // Keeps this object alive across scene loads, so the data set up here is still there after
        // a scene change.
        Object.DontDestroyOnLoad(this);

        // Created first because every Save and Load method reads its file name from this object.
        mcd_fileNameInfo = new mcd_FileNameInfo();
        mcd_cdnInfo = new mcd_CdnInfo();
        FIOM_CdnInfo = new CFileIOManager<CFileManger.mcd_CdnInfo>();


        mcd_MyFacebookInfo = new mcd_FacebookUserInfo();
        FIOM_MyFacebookInfo = new CFileIOManager<CFileManger.mcd_FacebookUserInfo>();

        mcd_MyKakaoInfo = new mcd_KakaoUserInfo();

        ListBoastRewardInfo = new List<mcd_BoastRewardInfo>();

        ListFacebookFriendRankingInfo = new List<mcd_FacebookUserInfo>();
        ListFacebookGameRankingInfo = new List<mcd_FacebookUserInfo>();


        // The user-info objects are built before the remaining Init calls.
        InitUserInfo();
        InitUserInfoBefor();

        Init_StageMapInfo();
        Init_StageMapInfoBefore();
        Init_KakaoInfo();
        InitCDataCDNSelect();
        Init_DefineStageInfo();
        Init_FacebookFriendInfo();
        Init_StageInfo();
        Init_EpisodeInfo();
        Init_StagePlay();
        Init_SendBuyItem();
        Init_ItemInfo();
        Init_ShopInfo();
        Init_PurchaseItem();
        Init_MailInfo();
        Init_GameResult();
        Init_ItemMoveInfo();
        Init_StoreData();
        Init_EpData();
        Init_ListAttendItem();

        // Init_InfinityInfo is not among the calls in this method.
        Init_LocalPush();

        InitCDataAI();

        Init_ListAssetBundle();
        Init_ListThemeBundle();
        Init_ListBossFaceBundle();
        Init_ListStoryBundle();
        Init_ListCharacterBundle();
        Init_StageBundle();
        Init_ListRewardItem();
        Init_FreeEpisode();
        Init_OpenGraphInfo();

        Init_ShopEventInfo();
        Init_OpenEventInfo();

        InitCFileManager_Update();
        Init_DefineStageInfo();

        Init_KakaoRankingInfo();

        Init_FailRewardInfo();
        Init_SNS();

        InitCDataGameInfo();

        Init_KakaoAchievement();

        Init_KakaoEventGoodInfo();
        Init_KakaoPackageItemInfo();
        // Set only after every call above has returned.
        m_bFinishStart = true;
    }




    // 유저 cdn 정보

    public void SaveCdnInfoFile()
    {
        // Writes the in-memory CDN info as it is; nothing checks it for null first.
        FIOM_CdnInfo.SaveFile(mcd_cdnInfo, mcd_fileNameInfo.fileCDN);
    }

    /// <summary>
    /// As with the other loaders, both branches run the same load; the result is true only when a
    /// non-null object comes back, and mcd_cdnInfo is replaced either way.
    /// </summary>
    public bool LoadCdnInfoFile()
    {
        bool reVal = false;

        if (FIOM_CdnInfo.isExistFile(mcd_fileNameInfo.fileCDN))
        {
            mcd_cdnInfo = FIOM_CdnInfo.LoadFile(mcd_fileNameInfo.fileCDN);
            if (mcd_cdnInfo != null)
            {
                reVal = true;
            }
            else
            {
                reVal = false;
            }
        }
        else
        {
            mcd_cdnInfo = FIOM_CdnInfo.LoadFile(mcd_fileNameInfo.fileCDN);

            if (mcd_cdnInfo != null)
            {
                reVal = true;
            }
            else
            {
                reVal = false;
            }
        }

        return reVal;
    }

    public bool isExistCdnFile()
    {
        return FIOM_CdnInfo.isExistFile(mcd_fileNameInfo.fileCDN);
    }

    /// <summary>
    /// Reloads the CDN file from disk on each call, then parses its GameServer string as a JSON
    /// array. Returns null when the load gives no object.
    /// </summary>
    public SimpleJSON.JSONArray LoadCdnInfoFromFileToArrayList()
    {
        if (LoadCdnInfoFile() == true)
        {
            return SimpleJSON.JSONNode.Parse(mcd_cdnInfo.GameServer).AsArray;
        }

        return null;
    }

    // 페이스북 친구 정보 json
    #region 페이스북 친구 정보 파일
    private void Init_FacebookFriendInfo()
    {
        // Three separate lists, each with its own file handler, so each list is saved and loaded
        // by itself.
        ListFacebookUnPlayedFriendInfo = new List<mcd_FacebookUserInfo>();
        ListFacebookPlayedFriendInfo = new List<mcd_FacebookUserInfo>();
        ListFacebookTagFriendInfo = new List<mcd_FacebookUserInfo>();
        FIOM_ListFacebookUnPlayedFriendInfo = new CFileIOManager<CFileManger.mcd_FacebookUserInfo>();
        FIOM_ListFacebookPlayedFriendInfo = new CFileIOManager<CFileManger.mcd_FacebookUserInfo>();
        FIOM_ListFacebookTagFriendInfo = new CFileIOManager<CFileManger.mcd_FacebookUserInfo>();
    }

    /// <summary>
    /// Has an empty body, as do LoadUnPlayedFreindInfoFile and SaveTagFreindInfoFile below.
    /// </summary>
    public void SaveUnPlayedFreindInfoFile()
    {

    }


    public void LoadUnPlayedFreindInfoFile()
    {
    }

    public void SavePlayedFreindInfoFile()
    {
        // Writes the whole played-friend list to its own file in one call.
        FIOM_ListFacebookPlayedFriendInfo.SaveFileList(ListFacebookPlayedFriendInfo, mcd_fileNameInfo.fileFacebookPlayedFriendInfo);
    }

    public void LoadPlayedFreindInfoFile()
    {
        // The old list is emptied before the field is replaced, so any other holder of a reference
        // to that list also sees it empty. There is no null check, so the field must hold a list
        // on entry.
        ListFacebookPlayedFriendInfo.Clear();
        ListFacebookPlayedFriendInfo = null;
        ListFacebookPlayedFriendInfo = FIOM_ListFacebookPlayedFriendInfo.LoadFileList(mcd_fileNameInfo.fileFacebookPlayedFriendInfo);
    }

    public void SaveTagFreindInfoFile()
    {

    }

    public void LoadTagFreindInfoFile()
    {
        // Same replace-after-clear order as the played-friend loader; the field must not be null
        // when this runs.
        ListFacebookTagFriendInfo.Clear();
        ListFacebookTagFriendInfo = null;
        ListFacebookTagFriendInfo = FIOM_ListFacebookTagFriendInfo.LoadFileList(mcd_fileNameInfo.fileFacebookTagFriendInfo);
    }

    #endregion

    #region 아이템 이동 정보 파일

    private void Init_ItemMoveInfo()
    {
        // Pairs the item-movement object with its handler; Start calls this before the save and
        // load methods below are used.
        mcd_itemmoveInfo = new mcd_ItemMoveInfo();
        FIOM_ItemMoveInfo = new CFileIOManager<CFileManger.mcd_ItemMoveInfo>();
    }

    public bool isExistItemMoveInfoFile()
    {
        return FIOM_ItemMoveInfo.isExistFile(mcd_fileNameInfo.fileItemMoveCount);
    }

    public void SaveItemMoveInfoFile()
    {
        FIOM_ItemMoveInfo.SaveFile(mcd_itemmoveInfo, mcd_fileNameInfo.fileItemMoveCount);
    }


    /// <summary>
    /// Both branches load the same way; true means the loaded object is non-null, and
    /// mcd_itemmoveInfo is replaced even when the load returns null.
    /// </summary>
    public bool LoadItemMoveInfoFile()
    {
        bool rBool = false;
        if (FIOM_ItemMoveInfo.isExistFile(mcd_fileNameInfo.fileItemMoveCount))
        {
            mcd_itemmoveInfo = FIOM_ItemMoveInfo.LoadFile(mcd_fileNameInfo.fileItemMoveCount);
            if (mcd_itemmoveInfo != null)
            {
                rBool = true;
            }
            else
            {
                rBool = false;
            }
        }
        else
        {
            mcd_itemmoveInfo = FIOM_ItemMoveInfo.LoadFile(mcd_fileNameInfo.fileItemMoveCount);
            if (mcd_itemmoveInfo != null)
            {
                rBool = true;
            }
            else
            {
                rBool = false;
            }
        }
        return rBool;
    }

    #endregion



    #region 아이템 상세 정보 파일
    private void Init_ItemInfo()
    {
        // Starts with an empty item list and a handler that saves and loads it as a whole list.
        listItemInfo = new List<mcd_ItemInfo>();
        FIOM_ItemInfo = new CFileIOManager<CFileManger.mcd_ItemInfo>();
    }

    public void SaveItemInfoFile()
    {
        FIOM_ItemInfo.SaveFileList(listItemInfo, mcd_fileNameInfo.fileItemInfo);
    }

    /// <summary>
    /// Unlike the friend and shop loaders, this one checks the list for null before Clear, so it
    /// still works after an earlier load left the field null. The result is true when the new list
    /// is non-null.
    /// </summary>
    public bool LoadItemInfoFile()
    {
        bool rBool = false;
        if (FIOM_ItemInfo.isExistFile(mcd_fileNameInfo.fileItemInfo))
        {
            if (listItemInfo != null) listItemInfo.Clear();
            listItemInfo = null;
            listItemInfo = FIOM_ItemInfo.LoadFileList(mcd_fileNameInfo.fileItemInfo);

            if (listItemInfo != null)
            {
                rBool = true;
            }
            else
            {
                rBool = false;
            }
        }
        else
        {
            if (listItemInfo != null) listItemInfo.Clear();
            listItemInfo = null;
            listItemInfo = FIOM_ItemInfo.LoadFileList(mcd_fileNameInfo.fileItemInfo);
            if (listItemInfo != null)
            {
                rBool = true;
            }
            else
            {
                rBool = false;
            }
        }
        return rBool;
    }

    #endregion



    #region 상점 정보 파일

    private void Init_ShopInfo()
    {
        // Three lists, one each for ruby, gold and heart items, each with its own file.
        listShopRubyInfo = new List<mcd_ShopInfo>();
        listShopGoldInfo = new List<mcd_ShopInfo>();
        listShopHeartInfo = new List<mcd_ShopInfo>();
        FIOM_ShopRubyInfo = new CFileIOManager<CFileManger.mcd_ShopInfo>();
        FIOM_ShopGoldInfo = new CFileIOManager<CFileManger.mcd_ShopInfo>();
        FIOM_ShopHeartInfo = new CFileIOManager<CFileManger.mcd_ShopInfo>();
    }

    /// <summary>
    /// Writes the three lists one after another to three separate files.
    /// </summary>
    public void SaveShopInfoFile()
    {
        FIOM_ShopRubyInfo.SaveFileList(listShopRubyInfo, mcd_fileNameInfo.fileShopRubyInfo);
        FIOM_ShopGoldInfo.SaveFileList(listShopGoldInfo, mcd_fileNameInfo.fileShopGoldInfo);
        FIOM_ShopHeartInfo.SaveFileList(listShopHeartInfo, mcd_fileNameInfo.fileShopHeartInfo);
    }

    /// <summary>
    /// Replaces each of the three lists in turn, clearing the old one first. Each list must be
    /// non-null on entry because Clear is called on it without a check.
    /// </summary>
    public void LoadShopInfoFile()
    {
        if (FIOM_ShopRubyInfo.isExistFile(mcd_fileNameInfo.fileShopRubyInfo))
        {
            listShopRubyInfo.Clear();
            listShopRubyInfo = null;
            listShopRubyInfo = FIOM_ShopRubyInfo.LoadFileList(mcd_fileNameInfo.fileShopRubyInfo);
        }
        else
        {
            listShopRubyInfo.Clear();
            listShopRubyInfo = null;
            listShopRubyInfo = FIOM_ShopRubyInfo.LoadFileList(mcd_fileNameInfo.fileShopRubyInfo);
        }

        if (FIOM_ShopGoldInfo.isExistFile(mcd_fileNameInfo.fileShopGoldInfo))
        {
            listShopGoldInfo.Clear();
            listShopGoldInfo = null;
            listShopGoldInfo = FIOM_ShopGoldInfo.LoadFileList(mcd_fileNameInfo.fileShopGoldInfo);
        }
        else
        {
            listShopGoldInfo.Clear();
            listShopGoldInfo = null;
            listShopGoldInfo = FIOM_ShopGoldInfo.LoadFileList(mcd_fileNameInfo.fileShopGoldInfo);
        }

        if (FIOM_ShopHeartInfo.isExistFile(mcd_fileNameInfo.fileShopHeartInfo))
        {
            listShopHeartInfo.Clear();
            listShopHeartInfo = null;
            listShopHeartInfo = FIOM_ShopHeartInfo.LoadFileList(mcd_fileNameInfo.fileShopHeartInfo);
        }
        else
        {
            listShopHeartInfo.Clear();
            listShopHeartInfo = null;
            listShopHeartInfo = FIOM_ShopHeartInfo.LoadFileList(mcd_fileNameInfo.fileShopHeartInfo);
        }


    }


    #endregion

    /// <summary>
    /// Calls nullInstance when this object is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        nullInstance();
    }

    #region AI 스테이지 확률 파일

    /// <summary>
    /// Starts the stress and probability values at 0 before any saved data is read.
    /// </summary>
    private void InitCDataAI()
    {
        m_cDataAI = new CDataAI();
        m_cDataAI.m_nUserStress = 0;
        m_cDataAI.m_nStageProbabilityAI = 0;

        _cFileIOCDataAI = new CFileIOManager<CDataAI>();
    }

    public void SaveCDataAI()
    {
        if (m_cDataAI != null)
        {
            _cFileIOCDataAI.SaveFile(m_cDataAI, mcd_fileNameInfo.fileDataAI);
        }
    }

    /// <summary>
    /// Requires m_cDataAI to be non-null, because its stage-probability string is read before the
    /// load. That string is written back over the loaded object, so the file never changes this
    /// field in memory. When no file exists, the current object is saved first to create it.
    /// </summary>
    public void LoadCDataAI()
    {
        if (_cFileIOCDataAI.isExistFile(mcd_fileNameInfo.fileDataAI))
        {
            string strTemp = m_cDataAI._strStageProbabilityAI;
            m_cDataAI = _cFileIOCDataAI.LoadFileNoMD5(mcd_fileNameInfo.fileDataAI);
            if (m_cDataAI == null)
            {
                // A failed load falls back to a fresh object with both values at 0, which then
                // takes the kept probability string.
                m_cDataAI = new CDataAI();
                m_cDataAI.m_nUserStress = 0;
                m_cDataAI.m_nStageProbabilityAI = 0;
            }
            m_cDataAI._strStageProbabilityAI = strTemp;
        }
        else
        {
            SaveCDataAI();
            if (m_cDataAI == null)
            {
                m_cDataAI = new CDataAI();
                m_cDataAI.m_nUserStress = 0;
                m_cDataAI.m_nStageProbabilityAI = 0;
            }
        }
    }



    #endregion

    #region CDataGameInfo_StagePerGold
    private void InitCDataGameInfo()
    {
        m_cDataGameInfo_stagePerGold = new CDataGameInfo_StagePerGold();

        _cFileIOCDataGameInfo_stagePerGold = new CFileIOManager<CDataGameInfo_StagePerGold>();
    }

    public void SaveCDataGameInfo()
    {
        if (m_cDataGameInfo_stagePerGold != null)
        {
            _cFileIOCDataGameInfo_stagePerGold.SaveFile(m_cDataGameInfo_stagePerGold, mcd_fileNameInfo.fileDataGameInfoStagePerGold);
        }
    }

    /// <summary>
    /// Loads without checking whether the file exists; if the load gives null, a default object is
    /// used instead, so the field is never null after this call.
    /// </summary>
    public void LoadCDataGameInfo()
    {
        m_cDataGameInfo_stagePerGold = _cFileIOCDataGameInfo_stagePerGold.LoadFileNoMD5(mcd_fileNameInfo.fileDataGameInfoStagePerGold);
        if(m_cDataGameInfo_stagePerGold == null)
        {
            m_cDataGameInfo_stagePerGold = new CDataGameInfo_StagePerGold();
        }
    }

    /// <summary>
    /// Reads the hard-mode gold value at an index. If the stored array has 0 or 1 entries, the
    /// default-value string is parsed instead. The index goes through CRule.OutOfRangeGetInt
    /// together with the array before the lookup. Returns -1 when no array is available.
    /// </summary>
    public int LoadJsonArrayStagePerGoldHardIndex(int index)
    {
        SimpleJSON.JSONArray arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldHard).AsArray;

        if (arrayjson != null && arrayjson.Count <= 1)
        {
            arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold._strJsonArrayStagePerGoldHardDefaultValue).AsArray;
        }

        if (arrayjson == null)
        {
            return -1;
        }

        return arrayjson[CRule.OutOfRangeGetInt(index, arrayjson)].AsInt;
    }

    /// <summary>
    /// Same steps as the hard-mode reader, but uses the normal-mode array and its default.
    /// </summary>
    public int LoadJsonArrayStagePerGoldNormalIndex(int index)
    {
        SimpleJSON.JSONArray arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold.m_strJsonArrayStagePerGoldNormal).AsArray;

        if (arrayjson.Count <= 1)
        {
            arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold._strJsonArrayStagePerGoldNormalDefaultValue).AsArray;
        }

        if (arrayjson == null)
        {
            return -1;
        }

        return arrayjson[CRule.OutOfRangeGetInt(index, arrayjson)].AsInt;
    }

    /// <summary>
    /// Same steps again, using the boss bonus score array and its default.
    /// </summary>
    public int LoadJsonArrayBossBonusScoreIndex(int index)
    {
        SimpleJSON.JSONArray arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold.m_strJsonArrayBossBonusScore).AsArray;

        if (arrayjson.Count <= 1)
        {
            arrayjson = SimpleJSON.JSONNode.Parse(m_cDataGameInfo_stagePerGold._strJsonArrayBossBonusScoreDefaultValue).AsArray;
        }

        if (arrayjson == null)
        {
            return -1;
        }

        return arrayjson[CRule.OutOfRangeGetInt(index, arrayjson)].AsInt;
    }

    #endregion

    #region GameResultDataSave
    /// <summary>
    /// Merges one round's result into the per-stage result list, then saves the list.
    /// </summary>
    public void AddListGameResult(mcd_newGameResult data, int nEventIndex)
    {
        mcd_newGameResult gameresultdata = null;
        bool bNewAddData = false;

        if (nEventIndex == (int)CStageManager.GameResultData.EVENT_INDEX_SAVE_SUCCESS)
        {
            // The gold for a clear is halved once for each earlier clear of the stage, then raised
            // to at least 1. For example, 100 gold per stage with 3 earlier clears gives 100 / 2^3
            // = 12.5, cast to 12; with 7 clears, 0.78 casts to 0, which then becomes 1.
            if (data.iStage_clean == 1)
            {
                // The current stage number is 1-based, so it is reduced by 1 to index the
                // stage-map list.
                int nIndex = mcd_userInfo.iStage_current;
                data.iGetGold = (int)(SingletonNotCreate<CFileManger>.Instance.m_cDataGameInfo_stagePerGold.m_nStagePerGold / Mathf.Pow(2, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIndex-1].iStage_ClearCount));
                data.iGetGold = data.iGetGold >= 1 ? data.iGetGold : 1;
                SingletonNotCreate<CFileManger>.Instance.m_lDisPlayGold = data.iGetGold;
                // The gold log starts with a slash, so UpdateData can later find the start of this
                // latest segment.
                data.strGetGoldLog = "/" + data.iGetGold;
            }
            else
            {
                data.iGetGold = 0;
                SingletonNotCreate<CFileManger>.Instance.m_lDisPlayGold = data.iGetGold;
                data.strGetGoldLog = "/" + data.iGetGold;
            }
        }

        // Only the first entry with the same stage number is updated, because the loop breaks
        // after the merge. If no entry matches, the new data is added as a new entry.
        for (int i = 0; i < listGameResultnew.Count; i++)
        {
            gameresultdata = null;
            gameresultdata = listGameResultnew[i];

            if (gameresultdata.iStage_no == data.iStage_no)
            {
                gameresultdata.strStart_time = data.strStart_time;
                gameresultdata.strEnd_time = data.strEnd_time;
                gameresultdata.strMissionType = data.strMissionType;
                gameresultdata.strPlayKey = data.strPlayKey;
                gameresultdata.iContinue_status = data.iContinue_status;

                if (nEventIndex == (int)CStageManager.GameResultData.EVENT_INDEX_SAVE_FAIL)
                {
                    // On failure each log is extended with the new round's text, so the record
                    // keeps one segment per failed attempt.
                    gameresultdata.strEndStatus += data.strEndStatus;
                    gameresultdata.strPlay_scoreLog += data.strPlay_scoreLog;
                    gameresultdata.strPlay_timeLog += data.strPlay_timeLog;
                    gameresultdata.strGetStarLog += data.strGetStarLog;
                    gameresultdata.strGetGoldLog += data.strGetGoldLog;
                    gameresultdata.strLeft_blockLog += data.strLeft_blockLog;
                    gameresultdata.strUse_blockLog += data.strUse_blockLog;
                    gameresultdata.strButterflyCount += data.strButterflyCount;
                    gameresultdata.strUseItem += data.strUseItem;
                    gameresultdata.strContinue_item += data.strContinue_item;
                    gameresultdata.strBuyItem += data.strBuyItem;
                    gameresultdata.strStartItem += data.strStartItem;
                }
                else
                {
                    if (nEventIndex == (int)CStageManager.GameResultData.EVENT_INDEX_SAVE_SUCCESS)
                    {
                        // On success the last segment of each log is swapped for the new round's
                        // segment, and the numeric totals take the new values.
                        gameresultdata.strEndStatus = UpdateData(gameresultdata.strEndStatus, data.strEndStatus);
                        gameresultdata.strPlay_scoreLog = UpdateData(gameresultdata.strPlay_scoreLog, data.strPlay_scoreLog);
                        gameresultdata.strPlay_timeLog = UpdateData(gameresultdata.strPlay_timeLog, data.strPlay_timeLog);
                        gameresultdata.strGetStarLog = UpdateData(gameresultdata.strGetStarLog, data.strGetStarLog);
                        gameresultdata.strGetGoldLog = UpdateData(gameresultdata.strGetGoldLog, data.strGetGoldLog);
                        gameresultdata.strLeft_blockLog = UpdateData(gameresultdata.strLeft_blockLog, data.strLeft_blockLog);
                        gameresultdata.strUse_blockLog = UpdateData(gameresultdata.strUse_blockLog, data.strUse_blockLog);
                        gameresultdata.strButterflyCount = UpdateData(gameresultdata.strButterflyCount, data.strButterflyCount);

                        gameresultdata.iStage_clean = data.iStage_clean;

                        gameresultdata.iPlay_score = data.iPlay_score;
                        gameresultdata.iGetStar = data.iGetStar;
                        gameresultdata.iGetGold = data.iGetGold;
                        gameresultdata.iBonus_score = data.iBonus_score;
                    }

                    // The item logs have their last segment replaced for every event type except
                    // failure, success included.
                    gameresultdata.strUseItem = UpdateData(gameresultdata.strUseItem, data.strUseItem);
                    gameresultdata.strContinue_item = UpdateData(gameresultdata.strContinue_item, data.strContinue_item);
                    gameresultdata.strBuyItem = UpdateData(gameresultdata.strBuyItem, data.strBuyItem);
                }
                mcd_gameResultnew = gameresultdata;
                listGameResultnew[i] = gameresultdata;

                bNewAddData = true;
                break;
            }
        }

        if (!bNewAddData)
        {
            listGameResultnew.Add(data);
        }

        SaveGameResultFile();
    }

    /// <summary>
    /// Replaces everything from the last '/' onward with the added text. "/10/20" plus "/30"
    /// becomes "/10/30". Without a slash, for example "" or "abc", the result is just the added
    /// text. strSaveData must not be null.
    /// </summary>
    private string UpdateData(string strSaveData, string strAddData)
    {
        int n = strSaveData.LastIndexOf('/');
        if (n != -1)
        {
            strSaveData = strSaveData.Substring(0, n);
            strSaveData += strAddData;
        }
        else
        {
            strSaveData = strAddData;
        }
        return strSaveData;
    }

    /// <summary>
    /// Unlike AddListGameResult, this does not stop at the first match: every entry with that stage
    /// number gets its continue count raised by one and its status set to 1, and the list is then
    /// saved.
    /// </summary>
    public void ContinueItemGameOverLastUpdata(int no)
    {
        mcd_newGameResult gameresultdata = null;

        for (int i = 0; i < listGameResultnew.Count; i++)
        {
            gameresultdata = null;
            gameresultdata = listGameResultnew[i];

            if (gameresultdata.iStage_no == no)
            {
                gameresultdata.iContinue_Count++;
                gameresultdata.iContinue_status = 1;
            }
        }

        SaveGameResultFile();
    }

    private void Init_GameResult()
    {
        // Starts with one empty current result, an empty result list and its file handler.
        mcd_gameResultnew = new mcd_newGameResult();
        listGameResultnew = new List<mcd_newGameResult>();
        FIOM_GameResult = new CFileIOManager<mcd_newGameResult>();
    }

    /// <summary>
    /// The first entry takes the device identifier the first time the list is saved, unless offline
    /// data is being made; entries that already hold a key keep it.
    /// </summary>
    public void SaveGameResultFile()
    {
        if (listGameResultnew != null && listGameResultnew.Count > 0 && listGameResultnew[0].DeviceKey == null)
        {
            if (!CDataManager.makeOfflineData) listGameResultnew[0].DeviceKey = SystemInfo.deviceUniqueIdentifier;
        }
        FIOM_GameResult.SaveFileList(listGameResultnew, mcd_fileNameInfo.fileGameResult);
    }


    /// <summary>
    /// After loading, the list is never null. If the first entry's device key is set and differs
    /// from this device's identifier, a security-error popup is opened, but the loaded list is
    /// still kept. Returns true only when the file exists.
    /// </summary>
    public bool LoadGameResultFile()
    {
        bool rBool = false;

        if (FIOM_GameResult.isExistFile(mcd_fileNameInfo.fileGameResult))
        {
            // Clear runs without a null check, so the list must be non-null when the file exists.
            listGameResultnew.Clear();
            listGameResultnew = null;
            listGameResultnew = FIOM_GameResult.LoadFileList(mcd_fileNameInfo.fileGameResult);

            if (listGameResultnew == null)
            {
                listGameResultnew = new List<mcd_newGameResult>();
            }

            rBool = true;
            if (listGameResultnew != null && listGameResultnew.Count > 0 && listGameResultnew[0].DeviceKey != null && !listGameResultnew[0].DeviceKey.Equals(SystemInfo.deviceUniqueIdentifier))
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_SecurityError, string.Empty, null);
            }
        }
        else
        {
            if (listGameResultnew == null)
            {
                listGameResultnew = new List<mcd_newGameResult>();
            }
            rBool = false;
        }

        return rBool;
    }

    /// <summary>
    /// Reads the result file from disk into a local list that hides the field of the same name, so
    /// the in-memory list is neither read nor changed. Returns true when any stored entry has the
    /// given stage number.
    /// </summary>
    public bool CheckLoadGameResultFileIn(int iStage_no)
    {
        List<mcd_newGameResult> listGameResultnew;
        listGameResultnew = FIOM_GameResult.LoadFileList(mcd_fileNameInfo.fileGameResult);

        if (listGameResultnew == null)
            return false;
        foreach (mcd_newGameResult item in listGameResultnew)
        {
            if (item.iStage_no == iStage_no)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region KakaoAchievement
    private void Init_KakaoAchievement()
    {
        // Resets the achievement timer and starts empty daily and main achievement lists.
        m_fAchievementTime = 0;
        m_KakaoBonusAchievement = new mcd_KakaoBonusAchievement();
        m_ListKakaoAchievementDaily = new List<mcd_KakaoAchievement>();
        m_ListKakaoAchievementMain = new List<mcd_KakaoAchievement>();
    }
    #endregion

    #region KakaoEvent
    private void Init_KakaoEventGoodInfo()
    {
        ListKakaoEventGoodInfo = new List<mcd_KakaoEventGood>();
    }
    #endregion
    #region KakaoPackagekItem
    private void Init_KakaoPackageItemInfo()
    {
        // Zeroes the package day and item counters and starts both package item lists empty.
        m_nPackageDay = 0;
        m_nItemAllCount = 0;
        ListKakaoPackageItemInfo = new List<mcd_KakaoPackageItem>();
        ListUpdateRewardItemInfo = new List<mcd_KakaoPackageItem>(); 
    }
    #endregion
    #region InfinityInfo
    /// <summary>
    /// Zeroes the score, time and play counters, clears both popup flags, sets the open stage to 5
    /// and starts the three list types empty.
    /// </summary>
    private void Init_InfinityInfo()
    {
        m_lIndunScore = 0;
        m_lIndunSecond = 0;
        m_nIndunPlayCount = 0;
        m_nIndunOpenStage = 5;
        m_bAfterClosePopupOpenInfinity = false;
        m_bIndunBossPopup = false;

        listInfinityDownInfo = new List<mcd_InfinityDownInfo>();
        listInfinityUpInfo = new List<mcd_InfinityUpInfo>();
        listInfinityBossInfo = new List<mcd_InfinityBossInfo>();
    }
    #endregion

    #region 카카오 친구 정보

    private void Init_KakaoInfo()
    {
        // Builds a new own-profile object, which replaces the one Start created earlier, along
        // with empty friend and ranking lists.
        mcd_MyKakaoInfo = new mcd_KakaoUserInfo();
        ListKakaoPlayedFriendInfo = new List<mcd_KakaoUserInfo>();
        ListKakaoUnPlayedFriendInfo = new List<mcd_KakaoUserInfo>();
        ListKakaoFriendRankingInfo = new List<mcd_KakaoUserInfo>();
        ListKakaoGameRankingInfo = new List<mcd_KakaoUserInfo>();
    }

    private void Init_KakaoRankingInfo()
    {
        // The two own-ranking fields share the mcd_KakaoMyRankingInfo type, and each gets its own
        // object.
        mcd_MyKakaoRankingInfo = new mcd_KakaoMyRankingInfo();
        mcd_MyFacebookRankingInfo = new mcd_KakaoMyRankingInfo();
        ListGradeInfo = new List<mcd_GradeInfo>();
    }

    #endregion
}
