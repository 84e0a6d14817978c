/*
 * Holds the game's shared settings and session state in one singleton: tag, layer and key name
 * strings, score and board constants, and the current event-shop data. Plain data classes for the
 * player, friends and server-sent events follow it. The constructor fills in most names and
 * constants, but the integer layer masks stay -1 until Start turns the layer names into masks
 * through LayerMask and keeps the object across scene loads. Play-session data lives in the static
 * mcd_playInfo, which StartGamePlay creates and EndGamePlay tears down. The event classes store
 * each value as a string passed through CEnc.Encrypt and decrypt it on every read, so the string,
 * int and enum properties over one field all read the same stored value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// All settings are public fields with no checks; moveSize is the only member with logic, and it
/// keeps moveHalfSize at half of what it is given.
/// </summary>
public class MyGameInfo : Singleton<MyGameInfo>
{       
    /// <summary>
    /// Runs when the instance is created, before Unity calls Start, so every value set here is
    /// readable early, but the layer masks are not.
    /// </summary>
    public  MyGameInfo()
    {

        m_strMoney = "$";
        // -1 is also the value ResetData puts back, so a reset object and a new one look alike
        // here.
        m_nPayPop = -1;

        m_dicEventInapp = new Dictionary<int, CDataEventInapp>();

        m_arrEventMonthlyItem = new List<int>();

        m_nLineDistance = 3;
        m_nPayMentOK = 1;
        MAX_MISSION = 15;

        CELL_MISSION = 6;
        VER = "2.05";

        pathImageInPlayGameScene = "Images/PlayGameScene/";
        pathImageInfinityGameScene = "Images/InfinityScene/";
        nameBgImageInPlayGameScen = "ingame_grid_";

        nguiScaleSize = -1.0f;

        scaleSize = -1.0f;

        // These two are set directly rather than through moveSize, so they are not yet in the half
        // relation: moveHalfSize is 1 while _moveSize is -1 until moveSize is first assigned.
        moveHalfSize = 1;
        _moveSize = -1.0f;

        m_vecNothing = new Vector3(-9, -9, -9);

        //---------------------태그
        tagHoney = "honeyBlock";
        // Tag strings here and in the line above are plain text; Unity tag lookups only find them
        // if the same tags are defined in the project.
        tagDoil = "doil";
        tagFxBoom = "fxboom";
        tagDownWall = "downWall";
        tagWall = "wall";
        tagWaterWall = "waterWall";
        tagBlock = "block";
        tagNewBlock = "newBlock";
        tagLayer1 = "layer1";
        tagLayer2 = "layer2";
        tagFlyItem = "flyItem";
        tagBossFlyItem = "bossFlyItem";
        tagOil = "oil";
        tagflystarmission = "flystarmission";
        tagMinion = "minion";
        //----------------------

        layerStrMapLayer = "Map";
        // Layer names stay strings here; each matching *Mask field set to -1 in this block gets a
        // real bit mask only when Start runs.
        layerStrPopupLayer = "Popup";
        layerStrGameHLayer = "GameH";
        layerStrPrologLayer = "Prolog";
        layerStrUGUILayer = "PrologEffect1";
        layerMaskPopupLayer = -1;
        layerAction = "Action";
        layerActionTop = "ActionTop";
        layerShell = "shell";
        layerTutorial = "Tutorial";
        layerPlay = "play";
        layerPlayAction = "playAction";
        layerPlayMask = -1;
        layerPlayActionMask = -1;
        layerPlayChoco = "playChoco";
        layerPlayChocoMask = -1;
        layerPlayIce = "playIce";
        layerPlayIceMask = -1;
        layerPlayAndChocoMask = -1;
        layerPlayAndChocoPlayAndAtionMask = -1;
        layerChocoAndICEMask = -1;
        layerPlayAllMask = -1;
        layerUI = "UI";
        layerUITop = "UITop";
        layerUIAndUITopMask = -1;

        fTimeComboBoomDelay = 0.2f;


        // Only some score values are set here; the m_nScoreInfoMission* fields are never assigned
        // in this class, so they read 0 unless something else writes them.
        m_nScoreInfoAdd = 5;
        m_nScoreInfoStart = 150;
        m_nScoreInfoDestroyHoneyBlockStep = 100;
        m_nScoreInfoDestroySpideWebIceStep = 100;
        m_nScoreInfoDestroyCStatueStep = 100;
        m_nScoreInfoDestroyCStatue = 100;
        m_nScoreInfoFishMake = 1000;
        m_nScoreInfoFishOneMake = 3000;
        m_nScoreInfoFishBoom = 1000;
        m_nScoreInfoFishOneBoom = 2000;
        m_nScoreInfoMax = 200;
        m_nScoreInfoLeftBlock = 3000;

        flyStarSpeed = 10;

        // Seven fixed six-character hex strings, so valid indexes run from 0 to 6.
        sBlockColor = new string[] { "004FEB", "BB2EF7", "FEDB32", "E8271A", "1DA91F", "FC2DA3", "61677A" };

        //---------------------------
        aniState = "State";
        aniBlockColor = "BlockColor";
        // The animator state numbers below are a guess (the animator controllers are not in the repository).
        aiIdle = 0;
        aiDown = 1;
        aiCreate = 2;
        aiIdle2 = 3;
        aiCreate2 = 4;
        aiboon = 5;
        //-----------------------------------

        stageIndex = -1;
        stagePos = Vector2.zero;

        numLastBoom = 5;


        //------------------------
        keyFBUserKeyBefore = "keyFBUserKey";
        // Key strings are assigned only in this constructor and read through the fields, so
        // editing a value here changes every lookup that uses that field.
        keyPlayerIdBefore = "keyPlayerId";
        m_LanguageDefalut = "en_us";


        strKeyFirstStarthOnlineGame = "KeyFirstStartGame";
        strKey_isUpdateFBAndMoblieCross = "isUpdateFBAndMoblieCross";
        strKey_blockPlayerID = "keybeforePlayerID";

        keyISFIRSTSTART = "keyisFirstStart1";
        keyUserKey = "keyUserKey";
        keyBeforUid = "keyBeforUid";

        keyKakaoId = "keyKakaoID";
        keyFacebookId = "keyFacebookId";
        keyBeforeGeustPID = "keyBeforeGeustPID";

        keyUserToken = "keyUserToken";
        keyapkToken = "keyapkToken";

        keyLanguageCD = "keyLanguageCDNew";

        keyUserHashKey = "keyUserHashKey";
        keyBeforeUserHashKey = "keyBeforeUserHashKey";

        keyEpisodeNew = "keyEpisodeNew";

        keyShopFirstOpen = "keyShopFirstOpen";

        keyTutorialManaFirst = "keyTutorialManaFirst";
        keyTutorialFxFirst = "keyTutorialFxFirst";



        strKey_Hammer_ExCount = "keyHammerExCount";
        strKey_RotateTip = "strKey_RotateTip";
        strKey_MoveTip = "strKey_MoveTip";
        strKey_ColorSpray_ExCount = "keyColorSprayExCount";
        strKey_ButterFly_ExCount = "keyButterExCount";
        strKey_MagicCancel_ExCount = "keyMagicCancelExCount";

        keyPlayerId = "keyPlayerIdNew";
        keyPlayerShowPrologN = "ShowPrologNew";
        keyPlayerGameStart = "PlayGameStartNew";

        keyTitleBundle = "keyTitleBundle";
        keyBeforLoginCh = "keyBeforLoginCh";
        keyBeforLoginChFB = "keyBeforLoginChFB";


        keyEquipMoveItem = "keyEquipMoveItem";

        keySurveyStart = "NewkeySurveyStart";
        keySurveyEnd = "NewkeySurveyEnd";
        keySurveyJemi = "NewkeySurveyJemi";

        keyNewTutorial = "keyNewTutorial";
    }
    public bool m_bBuyMoveItem;
    public int m_nLineDistance;

    /// <summary>
    /// The setter writes both _moveSize and moveHalfSize; writing the backing field directly would
    /// leave moveHalfSize out of step.
    /// </summary>
    public float moveSize
    {
        get
        {
            return _moveSize;
        }
        set
        {
            _moveSize = value;
            // For example, moveSize = 1.5f stores 1.5 and makes moveHalfSize 0.75.
            moveHalfSize = value * 0.5f;
        }
    }

    public bool m_bWebViewShow;

    /// <summary>
    /// Unity calls this once, after the constructor; code that reads m_cDataEvent, the mcd_*
    /// helpers or any layer mask before then sees null or -1.
    /// </summary>
    void Start()
    {
        // m_cDataEvent is created only here, so ResetData called before Start finds it null and
        // returns without doing anything.
        m_cDataEvent = new CDataEventHeart();

        mcd_jsonKeys = new mcd_JsonKeys();
        mcd_playerPreKeys = new mcd_PlayerPreKeys();
        mcd_sortingLayrerInfo = new mcd_SortingLayrerInfo();


        // LayerMask.NameToLayer gives the layer number and the shift turns it into a single bit: a
        // layer at index 8 becomes 1 << 8 = 256. If a name is not defined, NameToLayer returns -1,
        // and C# masks the shift count to 31, so the result is int.MinValue.
        layerPlayMask = 1 << LayerMask.NameToLayer(Instance.layerPlay);
        layerPlayActionMask = 1 << LayerMask.NameToLayer(Instance.layerPlayAction);
        layerPlayIceMask = 1 << LayerMask.NameToLayer(Instance.layerPlayIce);
        layerPlayChocoMask = 1 << LayerMask.NameToLayer(Instance.layerPlayChoco);
        // Combined masks OR the single bits together; with play at 8 and playChoco at 9 this gives
        // 256 | 512 = 768, which selects both layers in one physics query.
        layerPlayAndChocoMask = (1 << LayerMask.NameToLayer(Instance.layerPlay) | 1 << LayerMask.NameToLayer(Instance.layerPlayChoco));
        layerPlayAndChocoPlayAndAtionMask = (1 << LayerMask.NameToLayer(Instance.layerPlay) | 1 << LayerMask.NameToLayer(Instance.layerPlayChoco) | 1 << LayerMask.NameToLayer(Instance.layerPlayAction));
        layerChocoAndICEMask = (1 << LayerMask.NameToLayer(Instance.layerPlayChoco) | 1 << LayerMask.NameToLayer(Instance.layerPlayIce));
        layerPlayAllMask = (1 << LayerMask.NameToLayer(Instance.layerPlayChoco) | 1 << LayerMask.NameToLayer(Instance.layerPlayIce) | 1 << LayerMask.NameToLayer(Instance.layerPlay));
        // layerUIAndUITopMask is not computed here and keeps the -1 from the constructor.
        layerMaskPopupLayer = (1 << LayerMask.NameToLayer(Instance.layerStrPopupLayer) | 1 << LayerMask.NameToLayer(Instance.layerStrPrologLayer) | 1 << LayerMask.NameToLayer(Instance.layerStrGameHLayer));

        // Keeps this object's GameObject alive when scenes change, so the shared settings outlive
        // the scene that created them.
        DontDestroyOnLoad(this);

        // Set last, so it becomes true only after every mask and helper above has been assigned.
        isCreated = true;
    }

    //---------------------------------------------------------------------------static
    public static void StartGamePlay()
    {
        // Repeat calls keep the existing mcd_playInfo instead of replacing it, so data from the
        // current session survives until EndGamePlay.
        if (mcd_playInfo == null)
        {
            mcd_playInfo = new mcd_PlayInfo();
        }
    }
    //---------------------------------------------------------------------------static
    public static void EndGamePlay()
    {
        // Safe to call with no session running: a null mcd_playInfo makes this a no-op, and a
        // second call in a row does nothing.
        if (mcd_playInfo != null)
        {
            // DestoryData runs on the old object before the static reference is dropped, so a
            // later StartGamePlay always begins with a new instance.
            mcd_playInfo.DestoryData();
            mcd_playInfo = null;
        }
    }
    //---------------------------------------------------------------------------static
    public static bool Check_MoveBlock(emBlockColors blockcolor)
    {
        // Depends on the numeric order of emBlockColors: every value not greater than
        // emBlockColors_Green counts as movable, plus the three named special colors below; any
        // other value returns false.
        if (blockcolor <= emBlockColors.emBlockColors_Green)
        {
            return true;
        }
        if (blockcolor == emBlockColors.emBlockColors_Star)
        {
            return true;
        }
        if (blockcolor == emBlockColors.emBlockColors_Iron)
        {
            return true;
        }
        if (blockcolor == emBlockColors.emBlockColors_Brick)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Clears the event-heart popup data, the pay popup index and the in-app price table, so a new
    /// set of event data can be loaded.
    /// </summary>
    public void ResetData()
    {
        // When there is no event object or its list is empty, the method returns at once, and
        // m_nPayPop and m_dicEventInapp are left as they are too.
        if (m_cDataEvent == null || m_cDataEvent.m_listEvent == null || m_cDataEvent.m_listEvent.Count < 1)
        {
            return;
        }

        m_cDataEvent.bCanOpen = false;

        m_cDataEvent.m_strPopupTitle = null;
        m_cDataEvent.m_strStartTime = null;
        m_cDataEvent.m_strEndTime = null;
        m_cDataEvent.m_nUnixEndTime = 0;
        m_cDataEvent.m_nUnixOpenControlTime = 0;
        m_cDataEvent.m_strGaroImgUrl = null;
        m_cDataEvent.m_strGaroImgUrlFileName = null;
        m_cDataEvent.m_strSeroImgUrl = null;
        m_cDataEvent.m_strSeroImgUrlFileName = null;
        m_cDataEvent.m_tex2D_L = null;
        m_cDataEvent.m_tex2D_P = null;
        // The list is cleared after the fields, and an empty list makes the next ResetData return
        // early.
        m_cDataEvent.m_listEvent.Clear();

        m_nPayPop = -1;
        m_dicEventInapp.Clear();
    }
    /// <summary>
    /// Drops texture references only (the per-product textures and the two event-heart textures)
    /// and keeps the URLs and other data, so the images can be loaded again later.
    /// </summary>
    public void ResetEvetImgInMemory()
    {
        // An empty or null price table ends the call before the event-heart textures are touched,
        // so those two stay set in that case.
        if (m_dicEventInapp == null || m_dicEventInapp.Count < 1)
        {
            return;
        }

        foreach (CDataEventInapp value in m_dicEventInapp.Values)
        {
            value.m_tex2D = null;
        }
        m_cDataEvent.m_tex2D_L = null;
        m_cDataEvent.m_tex2D_P = null;
    }

    /// <summary>
    /// Created in Start, not in the constructor, and reused afterwards; ResetData empties it rather
    /// than replacing it.
    /// </summary>
    public CDataEventHeart m_cDataEvent;

    public String m_strMoney;
    /// <summary>
    /// -1 is the value set by both the constructor and ResetData.
    /// </summary>
    public int m_nPayPop;

    // 상품 가격 정보 구조체 
    public Dictionary<int, CDataEventInapp> m_dicEventInapp;

    /// <summary>
    /// One event popup: its title text, start and end times, two image URLs with their file names
    /// and loaded textures, and a list of per-button entries.
    /// </summary>
    public class CDataEventHeart
    {
        public bool bCanOpen;

        public string m_strPopupTitle;
        public string m_strStartTime;
        public string m_strEndTime;
        public int m_nUnixEndTime;
        public int m_nUnixOpenControlTime;

        public string m_strGaroImgUrl;
        public string m_strGaroImgUrlFileName;
        public string m_strSeroImgUrl;
        public string m_strSeroImgUrlFileName;
        public Texture2D m_tex2D_L;
        public Texture2D m_tex2D_P;

        public List<CDataEventHeartOneInfo> m_listEvent;


        public CDataEventHeart()
        {
            m_listEvent = new List<CDataEventHeartOneInfo>();
        }
        /// <summary>
        /// Parses m_strPopupTitle as a JSON array and picks the entry at the current language index
        /// from CMainSceneManager; a null title returns null without parsing.
        /// </summary>
        public string GetTileToLanguageSetting()
        {
            if (m_strPopupTitle == null)
                return null;
            SimpleJSON.JSONArray arr = SimpleJSON.JSONArray.Parse(m_strPopupTitle) as SimpleJSON.JSONArray;
            // For example, a title of ["Sale","Soldes"] with nLanguage 1 returns "Soldes"; the
            // index must be inside the array.
            return arr[SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage];
        }
    }

    /// <summary>
    /// One button entry in an event popup: two coordinate pairs, show and enable flags, a buy type,
    /// and the package code and value strings.
    /// </summary>
    public class CDataEventHeartOneInfo
    {
        /// <summary>
        /// The -1 default is always overwritten, because the only constructor assigns nBuyType.
        /// </summary>
        public int m_nBuyType = -1;
        public float m_fGaroX;
        public float m_fGaroY;

        public float m_fSeroX;
        public float m_fSeroY;

        public int m_nShowButton;
        public int m_nEnableButton;

        public string m_strPackageCode;
        public string m_strValue;
        public string m_strValueDC;
        /// <summary>
        /// Arguments are copied field by field in the given order; the show and enable ints come
        /// before nBuyType, so swapping them would be easy to miss.
        /// </summary>
        public CDataEventHeartOneInfo(float fGaroX, float fGaroY, float fSeroX, float fSeroY, int nShowButton, int nEnableButton, int nBuyType, string strPackageCode, string strValue, string strValueDc)
        {
            m_fGaroX = fGaroX;
            m_fGaroY = fGaroY;
            m_fSeroX = fSeroX;
            m_fSeroY = fSeroY;

            m_nShowButton = nShowButton;
            m_nEnableButton = nEnableButton;

            m_nBuyType = nBuyType;
            m_strPackageCode = strPackageCode;
            m_strValue = strValue;
            m_strValueDC = strValueDc;
        }

    }

    //---------------------
    public int m_nEventMonthly;
    /// <summary>
    /// Created empty in the constructor, so it is never null, even before any monthly event data
    /// arrives.
    /// </summary>
    public List<int> m_arrEventMonthlyItem;
    //-----------------

    public int m_nPayMentOK;
    public int MAX_MISSION;

    public int CELL_MISSION;
    public string VER;

    public string pathImageInPlayGameScene;
    public string pathImageInfinityGameScene;
    public string nameBgImageInPlayGameScen;

    //-----------------nGUI 위치-------------------------------------------
    public float nguiScaleSize = -1;

    //-------------게임보드-------------------------------------------------

    //---Ingame Scale
    public float scaleSize = -1;

    /// <summary>
    /// Written only by the moveSize setter after construction; the constructor starts it at 1.
    /// </summary>
    public float moveHalfSize;  // = moveSize * 0.5f
    #region -- moveSize
    /// <summary>
    /// The initializer and the constructor both give -1.
    /// </summary>
    private float _moveSize = -1.0f;
    #endregion // moveSize

    //-------------------------------------
    public Vector3 m_vecNothing = new Vector3(-9, -9, -9);

    //------------------tag
    public string tagHoney;
    public string tagDoil;
    public string tagFxBoom;
    public string tagDownWall;
    public string tagWall;
    public string tagWaterWall;
    public string tagBlock;
    public string tagNewBlock;
    public string tagLayer1;
    public string tagLayer2;
    public string tagFlyItem;
    public string tagBossFlyItem;
    public string tagOil;
    public string tagflystarmission;
    public string tagMinion;

    //----------------layer
    public string layerStrMapLayer;
    public string layerStrPopupLayer;
    public string layerStrGameHLayer;
    public string layerStrPrologLayer;
    public string layerStrUGUILayer;
    /// <summary>
    /// Set in Start to the Popup, Prolog and GameH layer bits ORed together.
    /// </summary>
    public int layerMaskPopupLayer;
    public string layerAction;
    public string layerActionTop;
    public string layerShell;
    public string layerTutorial;
    public string layerPlay;
    public string layerPlayAction;
    public int layerPlayMask;
    public int layerPlayActionMask;
    public string layerPlayChoco;
    public int layerPlayChocoMask;
    public string layerPlayIce;
    public int layerPlayIceMask;
    public int layerPlayAndChocoMask;
    public int layerPlayAndChocoPlayAndAtionMask;
    public int layerChocoAndICEMask;
    public int layerPlayAllMask;
    public string layerUI;
    public string layerUITop;
    public int layerUIAndUITopMask;

    //-------

    public float fTimeComboBoomDelay;

    public int m_nScoreInfoAdd;
    public int m_nScoreInfoStart;
    public int m_nScoreInfoDestroyHoneyBlockStep;
    public int m_nScoreInfoDestroySpideWebIceStep;
    public int m_nScoreInfoDestroyCStatueStep;
    public int m_nScoreInfoDestroyCStatue;
    public int m_nScoreInfoMissionBall;
    public int m_nScoreInfoMissionBear;
    public int m_nScoreInfoMissionMacthBear;
    public int m_nScoreInfoMissionHoneyBear;
    public int m_nScoreInfoMissionCStatue;
    public int m_nScoreInfoFishMake;
    public int m_nScoreInfoFishOneMake;
    public int m_nScoreInfoFishBoom;
    public int m_nScoreInfoFishOneBoom;
    public int m_nScoreInfoMax;
    public int m_nScoreInfoLeftBlock;
    public float flyStarSpeed;

    public int flyStartCount;

    public string[] sBlockColor;

    //------------------------
    public string aniState;
    public string aniBlockColor;
    // 블록 애니메이터 State 값
    public int aiIdle;
    public int aiDown;
    public int aiCreate;
    public int aiIdle2;
    public int aiCreate2;
    public int aiboon;
    //-------------------------

    public bool isBeforGameScene = false;

    public int stageIndex;
    public Vector2 stagePos;
    public emStageMode stageMode;
    /// <summary>
    /// Starts at -1 until a play mode is assigned.
    /// </summary>
    public int nPlayMode = -1;	//playGameMode

    public int numLastBoom = 5;

    public bool isCreated = false;
    /// <summary>
    /// Static, so it is shared by every reference to the class and is not reset by the constructor;
    /// its lifetime follows StartGamePlay and EndGamePlay.
    /// </summary>
    public static mcd_PlayInfo mcd_playInfo = null;

    //-------------------------Key Define------------------------------------------

    //--------------
    public string keyFBUserKeyBefore;
    public string keyPlayerIdBefore;
    //Language

    public string m_LanguageDefalut;

    public string strKeyFirstStarthOnlineGame;
    public string strKey_isUpdateFBAndMoblieCross;

    public string strKey_blockPlayerID;

    public string keyISFIRSTSTART;
    public string keyUserKey;
    public string keyBeforUid;

    public string keyKakaoId;
    public string keyFacebookId;


    public string keyBeforeGeustPID;

    public string keyUserToken;
    public string keyapkToken;

    public string keyLanguageCD;

    public string keyUserHashKey;
    public string keyBeforeUserHashKey;

    public string keyEpisodeNew;

    public string keyShopFirstOpen;

    public string keyTutorialManaFirst;
    public string keyTutorialFxFirst;

    public string strKey_Hammer_ExCount;
    public string strKey_RotateTip;
    public string strKey_MoveTip;
    public string strKey_ColorSpray_ExCount;
    public string strKey_ButterFly_ExCount;
    public string strKey_MagicCancel_ExCount;

    public string keyPlayerId;
    public string keyPlayerShowPrologN;
    public string keyPlayerGameStart;
    public string keyTitleBundle;

    public string keyBeforLoginCh;
    public string keyBeforLoginChFB;
    //
    public string keyEquipMoveItem;

    public string keySurveyStart;
    public string keySurveyEnd;
    public string keySurveyJemi;


    public string keyNewTutorial;
    // ---------------------------------------------------------------------------
    public mcd_JsonKeys mcd_jsonKeys;
    public mcd_PlayerPreKeys mcd_playerPreKeys;
    public mcd_SortingLayrerInfo mcd_sortingLayrerInfo;



    // ---------------------------------------------------------------------------

    public string m_strMobilceInduceUrl;
    public Texture2D m_tex2DMobilceInduce;
    public int m_nMobilceInducePop;
}




/// <summary>
/// The player's profile and currency values; a plain data holder with no logic apart from
/// allocating the item array.
/// </summary>
public class mst_MyInfo
{
    public string strID;
    public string strName;
    public string strUrl;
    public double dID;
    public Int64 lHeart;
    public Int64 lOneDayStarTime;
    public Int64 lGold;
    public Int64 lLuby;
    public Int64 lTmpGold;
    public bool bPhoto;
    public int nMaxItem;
    public int[] npMyItem;

    public int nNowStage;
    public int nTopStage;
    public int nFriendRank;

    public float fHeartRegenTime;	// 하트 발생 남은 시간

    private Texture2D MyPicture;

    public mst_MyInfo()
    {
        // The item array always has 100 slots, whatever nMaxItem holds, so item indexes must stay
        // between 0 and 99.
        npMyItem = new int[100];
    }
}

/// <summary>
/// One friend's ranking row: set once by the constructor and read through getter-only properties,
/// with only Picture writable afterwards.
/// </summary>
public class mst_FriendInfo
{
    private string strID;
    private string strName;
    private string strUrl;
    private int nMessageBlocked;
    private bool bPhoto;
    private double dID;
    private int nNowRank;
    private int nMaxStage;
    private long lTotalScore;
    private string strTalk;

    private int nStar;
    private int nMaxStar;
    private int nGold;
    private int nSilver;
    private int nDong;

    private bool bMyRank;

    private Texture2D FriendPicture;

    /// <summary>
    /// TempWeekRank is taken but not stored; the other arguments fill the matching private fields.
    /// </summary>
    public mst_FriendInfo(string TempstrID, string TempstrName, string TempstrUrl,
                          int TempNowRank, int TempWeekRank, long TempTotalScore, int TempMaxStage, bool TempMyRank)
    {
        strID = TempstrID;
        strName = TempstrName;
        strUrl = TempstrUrl;

        nNowRank = TempNowRank;
        lTotalScore = TempTotalScore;
        nMaxStage = TempMaxStage;
        bMyRank = TempMyRank;
    }
    public string ID
    {
        get { return strID; }
    }

    public string NAME
    {
        get { return strName; }
    }

    public string PhotoURL
    {
        get { return strUrl; }
    }

    public int MAXSTAGE
    {
        get { return nMaxStage; }
    }
    public int NOWRANK
    {
        get { return nNowRank; }
    }
    public long TOTALSCORE
    {
        get { return lTotalScore; }
    }
    public bool ISMYRANK
    {
        get { return bMyRank; }
    }

    /// <summary>
    /// The only writable member, so a downloaded picture can be attached after the row has been
    /// built.
    /// </summary>
    public Texture2D Picture
    {
        set
        {
            FriendPicture = value;
        }

        get
        {
            return FriendPicture;
        }
    }
}
#region -- mcd_EventPopupInfo
/// <summary>
/// Event popup data whose values are stored as strings passed through CEnc.Encrypt and decrypted
/// again on every get, so each read pays for a decrypt.
/// </summary>
public class mcd_EventInfo
{
    /// <summary>
    /// emEvnetClear reads this by casting the parsed integer, so a stored number outside 0 to 2
    /// gives an enum value with no name.
    /// </summary>
    public enum ClearType
    {
        None = 0,
        Success = 1,
        Reward = 2,
    }

    private string _EventNum;
    private string _EvnetTitleURL;
    private string _EvnetSpineURL;
    private string _EvnetContentURL;
    private string _EvnetClear;
    private string _EventTime;

    private string _ContentType;
    private string _EventType;
    private string _TitleText;
    private string _ContentText;
    private string _StageIndex;
    private string _ItemIndex;
    private string _SpineVer;

    private UnityEngine.Texture2D _textureTitle;
    private UnityEngine.Texture2D _textureContent;

    public bool IsFirstSpineDownLoad;


    //---------
    public string strEventNum
    {
        // strEventNum and iEventNum share _EventNum, so writing either one changes what the other
        // reads.
        get { return CEnc.Decrypt(this._EventNum, false); }
        set { this._EventNum = CEnc.Encrypt(value, false); }
    }
    public int iEventNum
    {
        // Has no empty check, unlike the guarded properties below; int.Parse throws
        // FormatException if the decrypted text is not an integer.
        get { return int.Parse(CEnc.Decrypt(this._EventNum, false)); }
        set { this._EventNum = CEnc.Encrypt(value, false); }
    }
    public string strEvnetTitleURL
    {
        get { return CEnc.Decrypt(this._EvnetTitleURL, false); }
        set { this._EvnetTitleURL = CEnc.Encrypt(value, false); }
    }

    public string strEvnetSpineURL
    {
        get { return CEnc.Decrypt(this._EvnetSpineURL, false); }
        set { this._EvnetSpineURL = CEnc.Encrypt(value, false); }
    }

    public string strEvnetContentURL
    {
        get { return CEnc.Decrypt(this._EvnetContentURL, false); }
        set { this._EvnetContentURL = CEnc.Encrypt(value, false); }
    }

    public string strEvnetClear
    {
        get { return CEnc.Decrypt(this._EvnetClear, false); }
        set { this._EvnetClear = CEnc.Encrypt(value, false); }
    }
    public int iEvnetClear
    {
        get { return int.Parse(CEnc.Decrypt(this._EvnetClear, false)); }
        set { this._EvnetClear = CEnc.Encrypt(value, false); }
    }
    public ClearType emEvnetClear
    {
        // The clear state can be read and written as string, int or ClearType; all three views use
        // _EvnetClear.
        get { return (ClearType)int.Parse(CEnc.Decrypt(this._EvnetClear, false)); }
        set { this._EvnetClear = CEnc.Encrypt((int)value, false); }
    }


    public int iEventTime
    {
        get { return int.Parse(CEnc.Decrypt(this._EventTime, false)); }
        set { this._EventTime = CEnc.Encrypt(value, false); }
    }
    public string strEventTime
    {

        get { return CEnc.Decrypt(this._EventTime, false); }
        set { this._EventTime = CEnc.Encrypt(value, false); }
    }

    public int iContentType
    {
        get
        {
            // The check is on the stored field, before any decryption, so a field never set reads
            // as 0 instead of reaching int.Parse.
            if (string.IsNullOrEmpty(_ContentType))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._ContentType, false));
        }
        set { this._ContentType = CEnc.Encrypt(value, false); }
    }

    public emEventContentType emContentType
    {
        get
        {
            if (string.IsNullOrEmpty(_ContentType))
            {
                // A content type that was never set reads as emEventContentType.Image.
                return emEventContentType.Image;
            }
            return (emEventContentType)int.Parse(CEnc.Decrypt(this._ContentType, false));
        }
        set { this._ContentType = CEnc.Encrypt((int)value, false); }
    }

    public int iEventType
    {
        get
        {
            if (string.IsNullOrEmpty(_EventType))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._EventType, false));
        }
        set { this._EventType = CEnc.Encrypt(value, false); }
    }

    public string strTitleText
    {
        get
        {
            if (string.IsNullOrEmpty(_TitleText))
            {
                // Text fields never set read as an empty string, not null.
                return string.Empty;
            }
            return CEnc.Decrypt(this._TitleText, false);
        }
        set { this._TitleText = CEnc.Encrypt(value, false); }
    }

    public string strContentText
    {
        get
        {
            if (string.IsNullOrEmpty(_ContentText))
            {
                return string.Empty;
            }
            return CEnc.Decrypt(this._ContentText, false);
        }
        set { this._ContentText = CEnc.Encrypt(value, false); }
    }

    public int iStageIndex
    {
        get
        {
            if (string.IsNullOrEmpty(_StageIndex))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._StageIndex, false));
        }
        set { this._StageIndex = CEnc.Encrypt(value, false); }
    }

    public int iItemIndex
    {
        get
        {
            if (string.IsNullOrEmpty(_ItemIndex))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._ItemIndex, false));
        }
        set { this._ItemIndex = CEnc.Encrypt(value, false); }
    }

    public int iSpineVer
    {
        get
        {
            if (string.IsNullOrEmpty(_SpineVer))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._SpineVer, false));
        }
        set { this._SpineVer = CEnc.Encrypt(value, false); }
    }

    public UnityEngine.Texture2D textureTitle
    {
        // The textures are kept as they are, without encryption.
        get { return _textureTitle; }
        set { this._textureTitle = value; }
    }


    public UnityEngine.Texture2D textureContent
    {
        get { return _textureContent; }
        set { this._textureContent = value; }
    }
}
#endregion // mcd_EventPopupInfo

#region -- mcd_ValentineInfo
/// <summary>
/// Valentine event data: an event number and two dress indexes, each stored through CEnc.Encrypt.
/// </summary>
public class mcd_ValentineInfo
{
    private string _EventNum;
    private string _DressIndex1;
    private string _DressIndex2;

    //---------
    public string strEventNum
    {
        get { return CEnc.Decrypt(this._EventNum, false); }
        set { this._EventNum = CEnc.Encrypt(value, false); }
    }
    public int iEventNum
    {
        get
        {
            // The int views here return 0 for a field never set; strEventNum above has no such
            // check.
            if (string.IsNullOrEmpty(_EventNum))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._EventNum, false));
        }
        set { this._EventNum = CEnc.Encrypt(value, false); }
    }

    public int iDressIndex1
    {
        get
        {
            if (string.IsNullOrEmpty(_DressIndex1))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._DressIndex1, false));
        }
        set { this._DressIndex1 = CEnc.Encrypt(value, false); }
    }

    public int iDressIndex2
    {
        get
        {
            if (string.IsNullOrEmpty(_DressIndex2))
            {
                return 0;
            }
            return int.Parse(CEnc.Decrypt(this._DressIndex2, false));
        }
        set { this._DressIndex2 = CEnc.Encrypt(value, false); }
    }
}
#endregion // mcd_ValentineInfo


#region -- mcd_HellOfFrameInfo
/// <summary>
/// Event settings where a field never set falls back to a fixed default instead of 0.
/// </summary>
public class mcd_HellOfFrameInfo
{
    private string _ClearStageNum;
    private string _ItemCode;
    private string _ItemCount;

    //---------
    public string strClearStageNum
    {
        get
        {
            if (string.IsNullOrEmpty(_ClearStageNum))
            {
                // With nothing stored, both clear-stage views report 10, as "10" and as 10.
                return "10";
            }
            return CEnc.Decrypt(this._ClearStageNum, false);
        }
        set { this._ClearStageNum = CEnc.Encrypt(value, false); }
    }
    public int iClearStageNum
    {
        get
        {
            if (string.IsNullOrEmpty(_ClearStageNum))
            {
                return 10;
            }
            return int.Parse(CEnc.Decrypt(this._ClearStageNum, false));
        }
        set { this._ClearStageNum = CEnc.Encrypt(value, false); }
    }

    public string strItemCode
    {
        get
        {
            // With nothing stored, both item-code views report 501.
            if (string.IsNullOrEmpty(_ItemCode))
            {
                return "501";
            }
            return CEnc.Decrypt(this._ItemCode, false);
        }
        set { this._ItemCode = CEnc.Encrypt(value, false); }
    }

    public int iItemCode
    {
        get
        {
            if (string.IsNullOrEmpty(_ItemCode))
            {
                return 501;
            }
            return int.Parse(CEnc.Decrypt(this._ItemCode, false));
        }
        set { this._ItemCode = CEnc.Encrypt(value, false); }
    }

    public string strItemCount
    {
        get
        {
            if (string.IsNullOrEmpty(_ItemCount))
            {
                return "501";
            }
            return CEnc.Decrypt(this._ItemCount, false);
        }
        set { this._ItemCount = CEnc.Encrypt(value, false); }
    }


    public int iItemCount
    {
        get
        {
            if (string.IsNullOrEmpty(_ItemCount))
            {
                return 501;
            }
            return int.Parse(CEnc.Decrypt(this._ItemCount, false));
        }
        set { this._ItemCount = CEnc.Encrypt(value, false); }
    }
}
#endregion // mcd_HellOfFrameInfo
