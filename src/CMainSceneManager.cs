/*
 * Holds the shared state of the main scene as one component that other code reaches through the
 * SingletonNotCreate base. It keeps Inspector-set roots, cameras and objects, and many popups
 * stored as an instance field and a prefab field, usually with a get-only property. It also keeps
 * a large set of public flags, counters and strings that callers read and write directly. Its
 * behavior is two CommonTextLabel overloads, which apply localized text, size and spacing to a
 * label, and Init_MainScene, which clears a few result-related flags before the main scene is used
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager> {
    // 카카오 팝업 결과: 1이 확인
    public enum emKakaoPopupResult
    {
        /// <summary>
        /// The only member is fixed at 1 rather than the default 0, so casting 0 or any other int
        /// to this enum gives a value with no name.
        /// </summary>
        emKakaoPopupResult_OK = 1,
    }

    /// <summary>
    /// Public and not hidden, so Unity serializes it and a value saved in the scene or prefab
    /// replaces this false default when the object loads.
    /// </summary>
    public bool m_bDevSever = false;
    /// <summary>
    /// HideInInspector only hides the field in the editor; the public field is still serialized, so
    /// a value saved earlier can still replace the initializer.
    /// </summary>
    [HideInInspector]
    public bool m_bVideoUsing = false;
    /// <summary>
    /// These root and offset objects have no initializer and must be wired in the Inspector; a slot
    /// left empty stays null and any code that uses it will throw.
    /// </summary>
    public GameObject m_Root1Offset;
    public GameObject m_Root2Offset;
    public GameObject m_RootLoadingOffset;
    public GameObject m_RootMessageOffset;
    public GameObject m_RootExitOffset;
    public Camera m_TopCamera;
    /// <summary>
    /// These scene objects and the success camera are also Inspector references, so each one is
    /// null unless it is assigned in the scene.
    /// </summary>
    public GameObject m_SelvadorSplash;
    public GameObject m_Selvador;
    public GameObject m_DraveLioound;
    public Camera m_SuccessCamera;
    public GameObject objCallarixLogo;

    //TalkObject
    [HideInInspector]
    public GameObject m_ObjPopupTutorial;
    /// <summary>
    /// Private fields are not serialized by Unity, so this prefab and the others declared the same
    /// way start as null on every run and must be assigned by code before a popup can be built from
    /// them.
    /// </summary>
    GameObject Prefab_PopupTutorial = null;
    
    //Message
    GameObject m_ObjPopupMessage;
	/// <summary>
	/// The message and update popups have no property, so only members of this partial class can
	/// read or replace their instances.
	/// </summary>
	GameObject Prefab_PopupMessage = null;
    
    //Update
    GameObject m_ObjPopupUpdate;
	GameObject Prefab_PopupUpdate = null;
    
    //AlertMessage
    [HideInInspector]
    public GameObject m_ObjPopupAlertMessage;
	/// <summary>
	/// The alert message instance is public, unlike the message and update instances, so callers
	/// can also replace or destroy it directly.
	/// </summary>
	GameObject Prefab_PopupAlertMessage = null;
    
    //WelcomeBack
    GameObject m_ObjPopupWelcomeBack;
    GameObject Prefab_PopupWelcomeBack = null;
    /// <summary>
    /// This property and the ones that follow it have only a getter, so the stored instance can
    /// change only inside this class; callers get null until the popup is created.
    /// </summary>
    public GameObject ObjectPopupWelcomeBack
    {
        get { return m_ObjPopupWelcomeBack; }
    }

    //Popup_BuyEvent
    GameObject m_ObjPopupBuyItem;
    GameObject Prefab_PopupBuyItem = null;
    public GameObject ObjectPopupBuyItem
    {
        get { return m_ObjPopupBuyItem; }
    }

    //Popup_BuyInfinityItem
    GameObject m_ObjPopupBuyInfinityItem;
    GameObject Prefab_PopupBuyInfinityItem = null;
    public GameObject ObjectPopupBuyInfinityItem
    {
        get { return m_ObjPopupBuyInfinityItem; }
    }

    //Popup_BuyInfinityInGame
    GameObject m_ObjPopupBuyInfinityInGame;
    GameObject Prefab_PopupBuyInfinityInGame = null;
    public GameObject ObjectPopupBuyInfinityInGame
    {
        get { return m_ObjPopupBuyInfinityInGame; }
    }

    //Popup_MainEvent
    GameObject m_ObjPopupMainEvent;
    GameObject Prefab_PopupMainEvent = null;
    public GameObject ObjectPopupMainEvent
    {
        get { return m_ObjPopupMainEvent; }
    }

    //Popup_DetailEvent
    GameObject m_ObjPopupDetailEvent;
    GameObject Prefab_PopupDetailEvent = null;
    public GameObject ObjectPopupDetailEvent
    {
        get { return m_ObjPopupDetailEvent; }
    }

    //Popup_EventItemReward
    GameObject m_ObjPopupEventItemReward;
    GameObject Prefab_PopupEventItemReward = null;
    public GameObject ObjectPopupEventItemReward
    {
        get { return m_ObjPopupEventItemReward; }
    }

    //Popup_Boast
    GameObject m_ObjPopupBoast;
    GameObject Prefab_PopupBoast = null;
    public GameObject ObjectPopupBoast
    {
        get { return m_ObjPopupBoast; }
    }

    //Popup_BoastFriendList
    GameObject m_ObjPopupBoastFriendList;
    GameObject Prefab_PopupBoastFriendList = null;
    public GameObject ObjectPopupBoastFriendList
    {
        get { return m_ObjPopupBoastFriendList; }
    }

    //Popup_AskFriend
    GameObject m_ObjPopupAskFriend;
    GameObject Prefab_PopupAskFriend = null;
    public GameObject ObjectPopupAskFriend
    {
        get { return m_ObjPopupAskFriend; }
    }

    //Popup_Request
    GameObject m_ObjPopupRequestHeart;
    GameObject Prefab_PopupRequestHeart = null;
    public GameObject ObjectPopupRequestHeart
    {
        get { return m_ObjPopupRequestHeart; }
    }

    //Popup_ShopDesc
    GameObject m_ObjPopupShopDesc;
    GameObject Prefab_PopupShopDesc = null;
    public GameObject ObjectPopupShopDesc
    {
        get { return m_ObjPopupShopDesc; }
    }

    //Popup_RankingReward
    GameObject m_ObjPopupRankingReward;
    GameObject Prefab_PopupRankingReward = null;
    public GameObject ObjectPopupRankingReward
    {
        get { return m_ObjPopupRankingReward; }
    }

    
    //Popup_RankingRewardDesc
    GameObject m_ObjPopupRankingRewardDesc;
    GameObject Prefab_PopupRankingRewardDesc = null;
    public GameObject ObjectPopupRankingRewardDesc
    {
        // Every pair here uses the same pattern: a private instance, a private prefab that starts
        // as null, and a get-only property that returns the instance.
        get { return m_ObjPopupRankingRewardDesc; }
    }

    //Popup_MyGrade
    GameObject m_ObjPopupMyGrade;
	GameObject Prefab_PopupMyGrade = null;
    public GameObject ObjectPopupMyGrade {
        get { return m_ObjPopupMyGrade; }
    }
    
    //Popup_MailBox
    GameObject m_ObjPopupMailBox;
    GameObject Prefab_PopupMailBox = null;
    public GameObject ObjectPopupMailBox
    {
        get { return m_ObjPopupMailBox; }
    }

    //Popup_StageReady
    GameObject m_ObjPopupStageReady;
    GameObject Prefab_PopupStageReady = null;
    public GameObject ObjectPopupStageReady
    {
        get { return m_ObjPopupStageReady; }
    }

    //Popup_Survey
    GameObject m_ObjPopupServey;
    /// <summary>
    /// The survey pair keeps the spelling of its own names, and that spelling is used again in
    /// ObjectPopupServey.
    /// </summary>
    GameObject Prefab_PopupServey = null;
    public GameObject ObjectPopupServey
    {
        get { return m_ObjPopupServey; }
    }

    //Popup_OpenInifnity
    GameObject m_ObjPopupOpenInfinity;
    GameObject Prefab_PopupOpenInfinity = null;
    public GameObject ObjectPopupOpenInfinity
    {
        get { return m_ObjPopupOpenInfinity; }
    }

    //Popup_CloseInifnity
    GameObject m_ObjPopupInfinityClose;
    GameObject Prefab_PopupInfinityClose = null;
    public GameObject ObjectPopupInfinityClose
    {
        get { return m_ObjPopupInfinityClose; }
    }

    //Popup_InfinityReady
    GameObject m_ObjPopupInfinityReady;
    GameObject Prefab_PopupInfinityReady = null;
    public GameObject ObjectPopupInfinityReady
    {
        get { return m_ObjPopupInfinityReady; }
    }
    
    //Popup_InfinityResult
    GameObject m_ObjPopupInfinityResult;
    GameObject Prefab_PopupInfinityResult = null;
    public GameObject ObjectPopupInfinityResult
    {
        get { return m_ObjPopupInfinityResult; }
    }

    //Popup_InfinityPause
    GameObject m_ObjPopupInfinityPause;
    GameObject Prefab_PopupInfinityPause = null;
    public GameObject ObjectPopupInfinityPause
    {
        get { return m_ObjPopupInfinityPause; }
    }

    //Popup_PushReward
    GameObject m_ObjPopupPushReward;
    GameObject Prefab_PopupPushReward = null;
    public GameObject ObjectPopupPushReward
    {
        get { return m_ObjPopupPushReward; }
    }

    //Popup_UpdateReward
    GameObject m_ObjPopupUpdateReward;
    GameObject Prefab_PopupUpdateReward = null;
    public GameObject ObjectPopupUpdateReward
    {
        get { return m_ObjPopupUpdateReward; }
    }

    //Popup_Attend
    GameObject m_ObjPopupAttend;
    GameObject Prefab_PopupAttend = null;
    public GameObject ObjectPopupAttend
    {
        get { return m_ObjPopupAttend; }
    }

    /// <summary>
    /// This instance has neither a prefab field nor a property, so it can be set and read only
    /// inside this class.
    /// </summary>
    GameObject _objPopupAttendReward;

    
    /// <summary>
    /// The "None" pair has no property and can only be used inside this class.
    /// </summary>
    GameObject _objPopupNone;
    GameObject Prefab_PopupNone = null;

    //Popup_Result
    GameObject m_ObjPopupResult;
    GameObject Prefab_PopupResult = null;
    public GameObject ObjectPopupResult
    {
        get { return m_ObjPopupResult; }
    }


    //Popup_Exit
    GameObject m_ObjPopupExit;
    GameObject Prefab_PopupExit = null;
    /// <summary>
    /// The exit, story book, setting and alarm-setting properties use an ObjPopup prefix instead of
    /// ObjectPopup, so searches for accessors need both prefixes.
    /// </summary>
    public GameObject ObjPopupExit
    {
        get { return m_ObjPopupExit; }
    }

    

    
    //Popup_ShowStoryBook
    GameObject m_ObjPopupStoryBook;
    GameObject Prefab_PopupStoryBook = null;
    public GameObject ObjPopupStoryBook
    {
        get { return m_ObjPopupStoryBook; }
    }

    //Popup_Setting
    GameObject m_ObjPopupSetting;
    GameObject Prefab_PopupSetting = null;
    public GameObject ObjPopupSetting
    {
        get { return m_ObjPopupSetting; }
    }

    //Popup_AlramSetting
    GameObject m_ObjPopupAlramSetting;
    GameObject Prefab_PopupAlramSetting = null;
    public GameObject ObjPopupAlramSetting
    {
        get { return m_ObjPopupAlramSetting; }
    }

    //Popup_Support
    GameObject m_ObjPopupSupport;
    /// <summary>
    /// The support pair has no property and stays private to this class.
    /// </summary>
    GameObject Prefab_PopupSupport = null;

    //Popup_ThemeDowload     
    GameObject m_ObjPopupThemeDownLoad;
    GameObject Prefab_PopupThemeDownLoad = null;
    public GameObject ObjectPopupThemeDownLoad
    {
        get { return m_ObjPopupThemeDownLoad; }
    }

    //Popup_InGameSetting
    GameObject m_ObjPopupInGameSetting;
    /// <summary>
    /// The in-game setting pair has no property and stays private to this class.
    /// </summary>
    GameObject Prefab_PopupInGameSetting = null;

    //Popup_CheckBuyItem
    GameObject m_ObjPopupCheckBuyItem;
    GameObject Prefab_PopupCheckBuyItem = null;
    public GameObject ObjectPopupCheckBuyItem
    {
        get { return m_ObjPopupCheckBuyItem; }
    }

    //Popup_InviteReward
    GameObject m_ObjPopupInviteReward;
    /// <summary>
    /// The invite reward pair has no property, even though public fields such as
    /// m_bShowInviteReward and m_nShowInviteRewardIndex are declared further down.
    /// </summary>
    GameObject Prefab_PopupInviteReward = null;


    //Popup_Ticket
    GameObject m_ObjPopupTicket;
    GameObject Prefab_PopupTicket = null;
    public GameObject ObjectPopupTicket
    {
        get { return m_ObjPopupTicket; }
    }

    //Popup_Terms
    GameObject _ObjPopupTerms;
    /// <summary>
    /// The terms pair uses an underscore prefix and has no property.
    /// </summary>
    GameObject Prefab_PopupTerms = null;


    //Popup_Shop
    GameObject m_ObjPopupShop;
    GameObject Prefab_PopupShop = null;
    public GameObject ObjectPopupShop
    {
        get { return m_ObjPopupShop; }
    }

    //Popup_Social
    GameObject m_ObjPopupSocial;
    GameObject Prefab_PopupSocial = null;
    public GameObject ObjectPopupSocial
    {
        get { return m_ObjPopupSocial; }
    }

    //Popup_Ranking
    GameObject m_ObjPopupRanking;
    GameObject Prefab_PopupRanking = null;
    public GameObject ObjectPopupRanking
    {
        get { return m_ObjPopupRanking; }
    }

    //Popup_TextMessage
    GameObject m_ObjPopupTextMessage;
    GameObject Prefab_PopupTextMessage = null;
    public GameObject ObjectPopupTextMessage
    {
        get { return m_ObjPopupTextMessage; }
    }

    //Popup_Offline
    GameObject _ObjPopupOffline;
    /// <summary>
    /// The property below returns _ObjPopupOffline even though its name follows the ObjectPopup
    /// form of the m_-prefixed pairs.
    /// </summary>
    GameObject Prefab_PopupOffline = null;
    public GameObject ObjectPopupOffline
    {
        get { return _ObjPopupOffline; }
    }

    //Popup_NoMoreLives
    GameObject m_ObjPopupNoMoreLives;
    GameObject Prefab_PopupNoMoreLives = null;
    public GameObject ObjectPopupNoMoreLives
    {
        get { return m_ObjPopupNoMoreLives; }
    }

    //Popup_BuyEpisode
    GameObject m_ObjPopupBuyEpisode;
    GameObject Prefab_PopupBuyEpisode = null;
    public GameObject ObjectPopupBuyEpisode
    {
        get { return m_ObjPopupBuyEpisode; }
    }

    
    //Popup_NewEpisode
    GameObject m_ObjPopupNewEpisode;
    GameObject Prefab_PopupNewEpisode = null;
    public GameObject ObjectPopupNewEpisode
    {
        get { return m_ObjPopupNewEpisode; }
    }

    //Popup_UserInfo
    GameObject m_ObjPopupUserInfo;
    GameObject Prefab_PopupUserInfo = null;    
    public GameObject ObjectPopupUserInfo {
        get { return m_ObjPopupUserInfo; }
    }

    /// <summary>
    /// This property and the next two return the prefab itself rather than an instance, so callers
    /// can instantiate their own copies; the field has no initializer but, being a reference, still
    /// starts as null.
    /// </summary>
    GameObject Prefab_MapEffect;
    public GameObject PrefabMapEffect
    {
        get { return Prefab_MapEffect; }
    }

    GameObject prefab_Exclamation;
    public GameObject PrefabExclamation
    {
        get { return prefab_Exclamation; }
    }

    GameObject prefab_BoomBossEffect;
    public GameObject PrefabBoomBossEffect
    {
        get { return prefab_BoomBossEffect; }
    }

    /// <summary>
    /// The indicator pair has no property, and neither do the animal prefab or the three effect
    /// fields below it.
    /// </summary>
    GameObject m_ObjIndicator;
    GameObject Prefab_Indicator = null;

    GameObject Prefab_PopupAnimal = null;

    /// <summary>
    /// This effect instance has no matching prefab field.
    /// </summary>
    GameObject m_objFeedResultEffect;

    GameObject m_ObjOpenGraphEffect;
    GameObject Prefab_OpenGraphEffect = null;

    GameObject m_ObjCrownOpenGraphEffect;
    GameObject Prefab_CrownOpenGraphEffect = null;
  
    //Popup_ShowMail
    GameObject m_ObjPopupShowMail;
    GameObject Prefab_PopupShowMail = null;
    public GameObject ObjectPopupShowMail 
    {
        get { return m_ObjPopupShowMail; }
    }

    /// <summary>
    /// These strings start as string.Empty rather than null, so length checks and comparisons work
    /// before anything has set them.
    /// </summary>
    [HideInInspector]
    public string m_strCouponNumber = string.Empty;

    [HideInInspector]
    public string m_strFriendNextPage = string.Empty;

    [HideInInspector]
    public string m_strTagFriendNextPage = string.Empty;

    [HideInInspector]
    public string m_strSnapShotName = string.Empty;

    [HideInInspector]
    public string m_strBrowser = string.Empty;

    //Popup_Achievement
    GameObject _ObjPopupAchievement;
    GameObject Prefab_PopupAchievement = null;
    /// <summary>
    /// This is a second achievement prefab and has no matching instance field.
    /// </summary>
    GameObject Prefab_AchievementItem = null;
    public GameObject ObjectPopupAchievement {
        get { return _ObjPopupAchievement; }
    }

    //Popup_AchievementFinish
    GameObject _ObjPopupAchievementFinish;
    GameObject Prefab_PopupAchievementFinish = null;
    public GameObject ObjectPopupAchievementFinish
    {
        get { return _ObjPopupAchievementFinish; }
    }

    //Popup_HellOfFrame
    GameObject _ObjPopupHellOfFrame;
    /// <summary>
    /// The hall-of-fame-style popup pair has no property; m_bAfterClosePopupHellOfFrame below is
    /// the public flag that shares its name.
    /// </summary>
    GameObject Prefab_PopupHellOfFrame = null;

    //Popup_DontSendHeart
    GameObject _ObjPopupDontSendHeart;
    GameObject Prefab_PopupDontSendHeart = null;
    public GameObject ObjectPopupDontSendHeart {
        get { return _ObjPopupDontSendHeart; }
    }

    //Popup_TutorialReward
    GameObject _ObjPopupTutorialReward;
    GameObject Prefab_PopupTutorialReward = null;
    public GameObject ObjectPopupTutorialReward {
        get { return _ObjPopupTutorialReward; }
    }

    /// <summary>
    /// These two counters start at 0 and are public, so any caller may set or reset them between
    /// stages.
    /// </summary>
    [HideInInspector]
    public int m_nStageFailCount = 0;
    [HideInInspector]
    public int m_nPlayStageNumber = 0;
    
    // 하트 부스트.
    GameObject m_objSpineHeartBoost = null;
    /// <summary>
    /// Unlike the popup properties, this property and ObjSpineHeartBoost2 also have a setter, so
    /// outside code can assign or clear these objects.
    /// </summary>
    public GameObject ObjSpineHeartBoost {
        get { return m_objSpineHeartBoost; }
        set { m_objSpineHeartBoost = value; }
    }
    GameObject m_objSpineHeartBoost2 = null;
    public GameObject ObjSpineHeartBoost2 {
        get { return m_objSpineHeartBoost2; }
        set { m_objSpineHeartBoost2 = value; }
    }

	/// <summary>
	/// Assigns the localized dynamic font and the text first, then applies the size and spacing
	/// only when each is below 1000; a value of 1000 or more leaves the label's current setting
	/// unchanged. For example, Size 24 with Spacing 1000 gives fontSize 24 and keeps the existing
	/// spacingX. A null mTextData throws before the label is touched, because Size is read first.
	/// </summary>
	public void CommonTextLabel(UILabel label , string strMSG , LocalizeLabelData mTextData)
    {
        int nSize = mTextData.Size;
        int nSpacing = mTextData.Spacing;

        label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.text = strMSG;

        if (nSize < 1000)
        {
            label.fontSize = nSize;
        }

        if (nSpacing < 1000)
        {
            label.spacingX = nSpacing;
        }
    }

    /// <summary>
    /// The UGUI overload follows the same rules below 1000 but does not set any font, so the label
    /// keeps whatever font it already has; only mText, mFontSize and mSpacingChar can change.
    /// </summary>
    public void CommonTextLabel(UGUI_CustomText label, string strMSG, LocalizeLabelData mTextData)
    {
        int nSize = mTextData.Size;
        int nSpacing = mTextData.Spacing;

        label.mText = strMSG;

        if (nSize < 1000)
        {
            label.mFontSize = nSize;
        }

        if (nSpacing < 1000)
        {
            label.mSpacingChar = nSpacing;
        }
    }    

    /// <summary>
    /// The public hidden fields from here onward act as shared session state; each starts at the
    /// value shown and keeps whatever callers last wrote.
    /// </summary>
    [HideInInspector]
    public bool game_InOutCheck = false;

    [HideInInspector]
    public bool m_isRecordVideo = false;

    [HideInInspector]
    public bool m_isRecordVideoFaceCam = false;
    
    [HideInInspector]
    public int m_nDataChoice = 0;
    
    [HideInInspector]
    public bool m_bShowCoupon = false;
    
    [HideInInspector]
    public bool m_bBlockMapStageTouch = false;

    [HideInInspector]
    public bool m_bInviteRandom = false;
    
    [HideInInspector]    
    public bool m_bCDNOffline = false;

    [HideInInspector]
    public bool is_HumanClick = false;

    [HideInInspector]
    public int ticket_Index = 0;

    [HideInInspector]
    public bool fail_StoryBookDownload = false;

    [HideInInspector]
    public bool stop_StoryBook = false;

    [HideInInspector]
    public bool is_UsingStoryBook = false;

    [HideInInspector]
    public int storyBook_BundleIndex = 0;

    [HideInInspector]
    public int storyBook_Index = 0;

    /// <summary>
    /// Unlike most of the fields around it, this index is not hidden, so it shows in the Inspector
    /// and a value saved there replaces the 0.
    /// </summary>
    public int m_nStoryIndex = 0;

    [HideInInspector]
    public int m_nPrevLanguageIndex = 0;

    [HideInInspector]
    public bool m_bSelectLanguage = false;

    [HideInInspector]
    public bool m_bShowMail = false;

    [HideInInspector]
    public bool updateStagePopupReady = false;
    
    [HideInInspector]
    public bool m_goTitleScene = false;

    [HideInInspector]
    public int m_nRealCdnMode = 0;

    [HideInInspector]
    public bool m_bSnapShotGoMap = false;

    [HideInInspector]
    public bool m_bLoginLanguagePopup = false;

    [HideInInspector]
    public bool m_bItemUseCheck = false;

    [HideInInspector]
    public int m_nServerStageCount = 0;

    [HideInInspector]
    public int m_nCalcStageCount = 0;

    [HideInInspector]
    public bool m_bAccountDisConnectUser = false;

    [HideInInspector]
    public bool m_bMainEventGoShop = false;

    [HideInInspector]
    public bool m_bPushShop = false;

    [HideInInspector]
    public bool m_bShowBoastScorePopup = false;

    /// <summary>
    /// These stage-info fields have no initializer, so they hold the default value of their type
    /// until a caller assigns them.
    /// </summary>
    [HideInInspector]
    public CFileManger.mcd_StageInfoFriend m_MyStageInfo;

    [HideInInspector]
    public CFileManger.mcd_StageInfoFriend m_FriendStageInfo;

    [HideInInspector]
    public bool m_bShowBoastLevelPopup = false;

    [HideInInspector]
    public int m_nShowInviteRewardIndex = 0;

    [HideInInspector]
    public int m_nTheHallOfFameGuest = 0;

    [HideInInspector]
    public bool m_bTouchUGUI = false;

    [HideInInspector]
    public bool m_bAutoStart = false;

    [HideInInspector]
    public int m_nTotalRam = 0;

    [HideInInspector]
    public CFileManger.mcd_FacebookUserInfo m_MyKakaoInfo;
    
    [HideInInspector]
    public CFileManger.mcd_FacebookUserInfo m_FriendKakaoInfo;

    [HideInInspector]
    public int m_nAchieveBadge = 0;

    [HideInInspector]
    public bool m_bUseGuset = false;

    /// <summary>
    /// This string starts as "-1" rather than empty, so a check against "-1" is how an unset value
    /// can be told apart from a received one.
    /// </summary>
    [HideInInspector]
    public string m_strNoticePop = "-1";

    [HideInInspector]
    public string m_strRegistrationID = string.Empty;

    /// <summary>
    /// Both arrays hold one element: the first holds 1, and the second is allocated with its
    /// element left at 0.
    /// </summary>
    int[] whereKrArray = new int[] { 1 };
    int[] whereEnArray = new int[1];

    [HideInInspector]
    public bool m_bOnINAPP = true;

    /// <summary>
    /// Because the field is private, it is neither serialized nor shown, so HideInInspector changes
    /// nothing and the field starts as string.Empty on each run.
    /// </summary>
    [HideInInspector]
    string m_strUserNickName = string.Empty;

    /// <summary>
    /// Public and not hidden, so the bundle state is set from the Inspector or by callers.
    /// </summary>
    public BundleAddressState _emBundleState;

    // 폰트 컬러 and Outline사이
    int[][] fontDataArry;
    
    /// <summary>
    /// This is private and not serialized, so the title skeleton prefab is null until code assigns
    /// it.
    /// </summary>
    GameObject PrefabSkeleton_Title = null;
    public mst_Setup	m_stSetup;

    /// <summary>
    /// The list starts empty rather than null, so callers can Add or Clear it without a null check.
    /// </summary>
    [HideInInspector]
    public List<CFileManger.mcd_FacebookUserInfo> m_listSelectFeedFriend = new List<CFileManger.mcd_FacebookUserInfo>();

    [HideInInspector]
    public bool m_bBossStage = false;
    
    [HideInInspector]
    public int m_nResultFailIndex = 0;

    [HideInInspector]
    public int m_nTempResultFailIndex = 0;

    [HideInInspector]
    public int m_nStagePlayTime = 0;
    
    [HideInInspector]
    public int m_nStageLeftBlock = 0;
    
    [HideInInspector]
    public int m_nAllMailCount = 0;
    
    [HideInInspector]
    public int m_nMessageMailCount = 0;
    
    [HideInInspector]
    public int m_nGiftMailCount = 0;
    
    [HideInInspector]
    public bool m_bFirstEpisodeClear = false;
    
    [HideInInspector]
    public bool m_bEpisodeClear = false;
    
    [HideInInspector]
    public int m_nPrologShow = 0;

    [HideInInspector]
    public int m_nSelectFeedFriend = 0;

    [HideInInspector]
    public int m_nFeedCount = 0;

    /// <summary>
    /// Despite its n prefix, this field is a float, so fractional timer values are kept.
    /// </summary>
    [HideInInspector]
    public float m_nFeedNextTimer = 0;
    
    [HideInInspector]
    public int m_nOpenEvent = 0;
    
    [HideInInspector]
    public bool re_posCharacter = false;

    [HideInInspector]
    public bool m_bBossLaugh = false;
    
    [HideInInspector]
    public bool m_bShowBossChat = false;
    
    [HideInInspector]
    public bool m_bCheckBossChat = false;
    
    [HideInInspector]
    public bool m_bShowShocutChat = false;

    [HideInInspector]
    public int m_nAttendCount = 0;

    [HideInInspector]
    public int m_nSelectStageIndex = 0;
    
    [HideInInspector]
    public bool m_bInitUserInfo = false;
    
    [HideInInspector]
    public bool m_bShowMapEffect = false;
    
    [HideInInspector]
    public bool m_bShowShotcutEffect = false;

    [HideInInspector]
    public bool m_bFinishTextData = false;

    [HideInInspector]
    public bool m_bPushStart = false;
    
    [HideInInspector]
    public bool m_bDontTouchEpisodePopup = false;

    /// <summary>
    /// The public bools from here to m_bUnityMoviePlayer are not hidden and act as Inspector
    /// toggles; the scene's saved values replace these false defaults.
    /// </summary>
    public bool m_bAssetBundle = false;
    
    public bool m_bSurvey = false;

    public bool m_bFriendTest = false;
    
    public bool m_bPlayerPrefsDeleteAll = false;

    public bool m_bNewWebPlayer = false;

    public bool m_bUnityMoviePlayer = false;

    [HideInInspector]
    public bool m_bCheckAssetTitleBundle = false;

    [HideInInspector]
    public int m_nLocalPushCount = 0;

    [HideInInspector]
    public int m_nShowLocalPushIndex = 0;

    [HideInInspector]
    public bool m_bShowInviteReward = false;
    
    [HideInInspector]
    public bool m_bShowUpdateReward = false;

    [HideInInspector]
    public bool m_bOverInviteReward = false;

    [HideInInspector]
    public bool m_bAlreadyFacebookPopup = false;
    
    [HideInInspector]
    public bool m_bGameCenterLogin = false;

    [HideInInspector]
    public bool m_bFirstFacebookLogin = false;

    [HideInInspector]
    public bool m_bShowSendLives = false;

    /// <summary>
    /// This list has no initializer and is private, so it stays null until code in this class
    /// assigns it.
    /// </summary>
    List<Map_Define.stBundleInfo> g_BundleInfoList;

    [HideInInspector]
    public bool m_bShowStageMaxScore = false;

    [HideInInspector]
    public int m_nStageMaxScoreStage = 0;

    [HideInInspector]
    public int m_nStageMaxScore = 0;

    /// <summary>
    /// These fields use an n prefix but are bools.
    /// </summary>
    [HideInInspector]
    public bool m_nStartTutorial = false;

    [HideInInspector]
    public Map_Define.emShopItem m_PrevSelectShop;

    [HideInInspector]
    public bool m_nNewTitleBundle = false;

    [HideInInspector]
    public bool m_nPushGoogleLogin = false;

    [HideInInspector]
    public int m_nPrevStageCurrent = 0;

    [HideInInspector]
    public int m_nTempMoveItemCount = 0;

    [HideInInspector]
    public int m_nTempSunderCount = 0;

    [HideInInspector]
    public bool m_bButtonNetworkCheck = false;

    [HideInInspector]
    public int m_nSurveyStart = 0;

    [HideInInspector]
    public int m_nSurveyEnd = 0;

    [HideInInspector]
    public bool m_bAfterClosePopupHellOfFrame = false;

    [HideInInspector]
    public int m_nEventCount = 0;

    [HideInInspector]
    public bool m_bInfinitytoMap = false;

    [HideInInspector]
    public bool m_bMapStartHeartTime = false;

    // 메세지 처리 중복으로  2번 누를경우 체크 처리
    [HideInInspector]
    public bool m_bReStartNext = false;

    [HideInInspector]
    public bool m_bPrevShowNoMoreHeart = false;

    public UnityEngine.GameObject m_objVideo;

    /// <summary>
    /// The two original-size ints are private and start at 0 until code in this class records a
    /// size.
    /// </summary>
    int m_iOrgWidth;
    int m_iOrgHeight;

    [HideInInspector]
    public int m_nLoginPop = 0;

    /// <summary>
    /// The theme index starts at 1, not 0.
    /// </summary>
    [HideInInspector]
    public int m_nThemeIndex = 1;

    /// <summary>
    /// Holds four flags, all false at first; indexes 0 to 3 are valid, and any other index throws.
    /// </summary>
    [HideInInspector]
    public bool[] m_bLoadMapMat = new bool[4];

    /// <summary>
    /// This camera-init flag is private, so only this class can set it.
    /// </summary>
    bool m_bInitCamera = false;

    // 서버에서 받은 계급
    [HideInInspector]
    public int m_nMyGradeID;

    // 서버에서 받은 이전 계급
    [HideInInspector]
    public int m_nMyPrevGradeID;

    // 계급이 상승 : 11 하락 : 12 동일 : 0
    [HideInInspector]
    public int m_nMyGradeChange;

    // 획들한 계급
    [HideInInspector]
    public int m_nMyGradeBadge;

    // 보낼 하트 ( 랜덤 하트 )
    [HideInInspector]
    public int m_nNowSendHeart;

    // 계급 팝업이 계급이 올라간 팝업을 보여줬는가?
    [HideInInspector]
    public bool m_bFinishRankingUp = false;

    // 계급 팝업이 계급이 내려간 팝업을 보여줬는가?
    [HideInInspector]
    public bool m_bFinishRankingDown = false;
    
    [HideInInspector]
    public bool m_bTitleFinish = false;

    /// <summary>
    /// The roulette open count starts at 5.
    /// </summary>
    [HideInInspector]
    public int m_nFailRouletteOpenCount = 5;

    [HideInInspector]
    public string m_strEventStart = string.Empty;
    
    [HideInInspector]
    public string m_strEventEnd = string.Empty;

    [HideInInspector]
    public bool m_bShopBuyRuby = true;
    
    /// <summary>
    /// The attend popup value and the attend month both start at 1.
    /// </summary>
    [HideInInspector]
    public int m_nShowAttendPopup = 1;
    
    [HideInInspector]
    public int m_nAttendMonth = 1;

    // 플레이키
    [HideInInspector]
    public string m_strPlaykey = "-1";
    
    /// <summary>
    /// The boss difficulty starts at -1, which lets a caller tell an unset value apart from any
    /// value of 0 or more.
    /// </summary>
    [HideInInspector]
    public string m_strContinueTime = string.Empty;
    
    [HideInInspector]
    public int m_nBossDifficult = -1;

    /// <summary>
    /// The language maximum starts at 1.
    /// </summary>
    [HideInInspector]
    public int m_nMaxLanguage = 1;

    // 게임 데이터 세이브 관련.
    public bool m_bSaveStageData = true;
    
    // 게임 로그 보낼지.
    public bool m_bSendLog = true;
    
    // 그로우 모바일 사용?
    public bool m_bGrowMobile = true;
    
    /// <summary>
    /// These switches and the test mode are public and not hidden, so the values saved in the scene
    /// replace the defaults shown; the mode defaults to QA.
    /// </summary>
    public bool m_bUSEADJUST = true;
    
    public bool m_bGameCenter = true;
    
    public emTestMode m_emTestMode = emTestMode.QA;

    [HideInInspector]
    public string m_StrPinID = string.Empty;
    
    /// <summary>
    /// The unlock-item index starts at -1, so 0 remains a usable index.
    /// </summary>
    [HideInInspector]
    public int m_nShowUnlockItemIndex = -1;
    
    [HideInInspector]
    public List<string> m_ListFanPage = new List<string>();

    /// <summary>
    /// The tutorial canvas value starts at 1, and m_bPassLanguage starts as true.
    /// </summary>
    [HideInInspector]
    public int m_ncanvasTutorial = 1;
    
    [HideInInspector]
    public bool m_bPassLanguage = true;

    // 설문조사 관련.
    string m_strDataCheckText = string.Empty;
    
    /// <summary>
    /// This survey list starts empty rather than null.
    /// </summary>
    [HideInInspector]
    public List<int> m_ListSurveyMiddle = new List<int>();
    
    [HideInInspector]
    public int m_nEventGoodView = -1;
    
    /// <summary>
    /// The heart status starts as true, and the send-heart maximum starts at 10.
    /// </summary>
    [HideInInspector]
    public bool m_bHeartStatus = true;

    [HideInInspector]
    public int m_nMaxSendHeart = 10;

    //로그인 팝업을 실행 할 것인가 체크
    [HideInInspector]
    public bool m_bLoginPopup = true;
    
    // 푸시 리스트 리워크 플레이 스테이지
    [HideInInspector]
    public int m_nShowoffStage = 16;
    
    /// <summary>
    /// The achieve stage starts at 16, the same value as m_nShowoffStage above.
    /// </summary>
    [HideInInspector]
    public int m_nAchieveStage = 16;

    /// <summary>
    /// This update text is private and unserialized, so it starts as string.Empty on each run.
    /// </summary>
    string m_strUpdateText = string.Empty;
    
    // 최초 무조건 보여줄 팝업 리스트.
    [HideInInspector]
    public List<int> m_ListOncePopup = new List<int>();
    
    // 통신에서 받은 보여줄 팝업 리스트.
    [HideInInspector]
    public List<int> m_ListLoopPopup = new List<int>();

    /// <summary>
    /// Resets the map-effect flag through the singleton Instance and the two boast flags on this
    /// object, then empties the result achievement description on the file manager singleton. When
    /// this object is the registered instance, the first two steps act on the same component.
    /// </summary>
    public void Init_MainScene()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;

        m_bShowBoastLevelPopup = false;
        m_bShowBoastScorePopup = false;

        SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc = "";
    }

    /// <summary>
    /// The dictionary is private and starts empty, so code in this class can add entries without
    /// first creating it.
    /// </summary>
    Dictionary<string, string> FriendRequests_ = new Dictionary<string, string>();
    /// <summary>
    /// These two private strings are fixed literals that code in this class can use as a
    /// placeholder name and a lookup key.
    /// </summary>
    string strTmpString = "TempUserName";
    string _strTalkManager = "CTalkManager";
}
