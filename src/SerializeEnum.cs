/*
 * Holds shared game-wide enums and plain data structs with no methods, so changes matter only
 * through the integer values that other code stores or compares. Most enums number their members
 * implicitly from the first explicit value, so inserting a member shifts every later value.
 * Several end with a SIZE-style member whose value equals the count of distinct values before it,
 * and a few declare aliases that share a value with an earlier member. The structs are value
 * types, so assigning one copies its fields, while any array fields inside still refer to the same
 * arrays.
 */
using System;
using UnityEngine;

/// <summary>


/// enum 모음
/// </summary>
public enum emTestMode : int
{
    REAL = 0,
    QA = 1,
    DEV = 2,
}

public enum emSetupCheckIndex : int
{
    /// <summary>
    /// Indices run from 0 to 10 by implicit increment, so the last member, emStageMode_SIZE, comes
    /// out as 11, the count of indices before it; it is a separate constant from
    /// emStageMode.emStageMode_SIZE, which is 9.
    /// </summary>
    emSetupCheckIndex_BGM = 0,
    emSetupCheckIndex_Effect,
    emSetupCheckIndex_AllPush,
    emSetupCheckIndex_GamePush,
    emSetupCheckIndex_Invite,
    emSetupCheckIndex_Heart,
    emSetupCheckIndex_Control,
    emSetupCheckIndex_KaKaoMessage,
    emSetupCheckIndex_NoticePush,
    emSetupCheckIndex_NightNoticePush,
    emSetupCheckIndex_PhotoAll,
    emStageMode_SIZE,
}

public struct mst_Setup
{
    /// <summary>
    /// The field order here differs from the order of emSetupCheckIndex, and nothing in this struct
    /// ties a field to an index.
    /// </summary>
    public bool bMusic;
    public bool bSound;
    public bool bAllPush;
    public bool bGamePush;
    public bool bKaKaoMessage;
    public bool bNoticePush;
    public bool bNightNoticePush;
    public bool bInvite;
    public bool bHeart;
    public float fControl;
    public int nLanguage;
    public bool bPhotoAll;
    public int nBlock;
}

public enum emStageResult : int
{
    /// <summary>
    /// emStageResult, emStoryResult and emThemeResult share the same numbers but are distinct
    /// types, so converting between them needs a cast through int.
    /// </summary>
    Fail = 0,
    Success = 1,
    Start = 2,
}

public enum emStoryResult : int
{
    Fail = 0,
    Success = 1,
    Start = 2,
}

public enum emThemeResult : int
{
    Fail = 0,
    Success = 1,
    Start = 2,
}


public enum emTCPResult : int
{
    /// <summary>
    /// Only Success equals 1, so a comparison against Success alone does not match
    /// SuccessBuyFinish, which is 2.
    /// </summary>
    Fail = 0,
    Success = 1,
    SuccessBuyFinish = 2,
    emTCPResult_None = -1,  // 아직 결과 없음
}

public enum emStageMode : int
{
    /// <summary>
    /// This enum has one member, set explicitly to 9.
    /// </summary>
    emStageMode_SIZE = 9,
}

public enum emPayEventType : int
{
    Normal = 0,
    Monthly = 1
}

public enum emSlotType : int
{
    /// <summary>
    /// Members are numbered 0 to 12 implicitly, so emSlotTypeSize is 13; emSlotTypeNone holds 0,
    /// which is also what default(emSlotType) gives.
    /// </summary>
    emSlotTypeNone = 0,
    emSlotTypeCBlock,
    emSlotTypeCLayer,
    emSlotTypeCFactory,
    emSlotTypeCOil,
    emSlotTypeCOilFactory,
    emSlotTypeCBear,
    emSlotTypeCDOil,
    emSlotTypeCTile,
    emSlotTypeCHoneyBlock,
    emSlotTypeCBlockMake,
    emSlotTypeCStatue,
    emSlotTypeCWater,
    emSlotTypeSize,
}


/// <summary>
/// 한 라인에 있는 모습
/// block 인지
/// opt 가 어떤지
/// cnt가 얼마인지
/// </summary>
public struct mst_LayerInfo
{
    public int nObject;
    public int nOpt;
    public int nCount;
};

/// <summary>
/// 땅에 감춰진 애는 어떤 종류의 애인지
/// 회전하면 다른 애로 바뀐다
/// 새로운 녀석이 나오는지?
/// </summary>

public enum emSBlockType : int
{
    /// <summary>
    /// Implicit numbering from 0 gives Fixing 0 through Split 4, and there is no SIZE member.
    /// </summary>
    emSBlockType_Fixing = 0,
    emSBlockType_Block,
    emSBlockType_Attachment,
    emSBlockType_Screening,
    emSBlockType_Split,
}


public enum emSkillID : int
{
    /// <summary>
    /// Aliases take no new numbers. BubbleMake is 2 and BalloonWithDisable repeats 2, so BrickMake
    /// continues at 3 and BalloonAndDelBlock is also 3. OilMake and OilPad are both 4, and SIZE is
    /// 5, the count of distinct values rather than of member names.
    /// </summary>
    BossActtack = 0,
    ChageColor,
    BubbleMake,
    BalloonWithDisable = BubbleMake,
    BrickMake,
    BalloonAndDelBlock = BrickMake,
    OilMake,
    OilPad = OilMake,
    SIZE,
}

public enum emSkillCode : int
{
    /// <summary>
    /// Starts at 1, giving Bubble 2, Jelly 3 and Oil 4; no member has 0, yet 0 is still the default
    /// value of an emSkillCode variable.
    /// </summary>
    Color = 1,
    Bubble,
    Jelly,
    Oil,
}

public enum emSearchVec : int
{
    /// <summary>
    /// Right, Down, Left and Up run from 0 to 3, then None is 4 and SIZE is 5, so SIZE counts None
    /// as well.
    /// </summary>
    emSearchVec_Right = 0,
    emSearchVec_Down,
    emSearchVec_Left,
    emSearchVec_Up,
    emSearchVec_None,
    emSearchVec_SIZE,
}


public enum emRotateBlock : int
{

    /// <summary>
    /// The first four directions and numbers match emSearchVec, with Top in place of Up; SIZE is 4
    /// here because there is no None member.
    /// </summary>
    emRotateBlock_Right = 0,
    emRotateBlock_Down,
    emRotateBlock_Left,
    emRotateBlock_Top,
    emRotateBlock_SIZE,
}

// 새로 블록 생성할떄 

public enum emNewBlockPostion : int
{
    /// <summary>
    /// The four positions are 0 to 3 and SIZE is 4.
    /// </summary>
    emNewBlockPostion_TopLeft = 0,
    emNewBlockPostion_TopRight,
    emNewBlockPostion_DownLeft,
    emNewBlockPostion_DownRight,
    emNewBlockPostion_SIZE,
}

public enum emNewStageType : int
{
    /// <summary>
    /// Values are explicit from 0 to 4, so emNewStageSize follows as 5.
    /// </summary>
    emNone = 0,
    em3Line = 1,
    emRail = 2,
    emMultMode = 3,
    emWater = 4,
    emNewStageSize,
}

public enum emNewBlockType : int
{
    /// <summary>
    /// Four shapes take 0 to 3 and emNewBlockTypeNone comes last at 4, so here None is not 0,
    /// unlike most enums in this file.
    /// </summary>
    emNewBlockTypeFour = 0,
    emNewBlockTypeLeftThree,
    emNewBlockTypeRightThree,
    emNewBlockTypeTwo,
    emNewBlockTypeNone,
}

/// <summary>
/// Boss
/// </summary>
public struct mst_BlockZoneType
{
    public int nTurn;
    public int nFormKeep;
    public int nPos;
}

public enum emServeyType
{
    /// <summary>
    /// NONE is 0 and the rest count up implicitly to NEW at 7.
    /// </summary>
    NONE = 0,
    START,
    LOOPNORMAL,
    LOOPBOSS,
    LOOPMIDDLEBOSS,
    END1,
    END2,
    NEW,

}

public enum emOrientation : int
{
    /// <summary>
    /// The three portrait names are aliases of 0; LandscapView follows the last alias and so gets
    /// 1, and Size is 2.
    /// </summary>
    PortraitView = 0,
    Portrait = 0,
    PorTraitView = 0,
    LandscapView,
    Size,
}

public enum emToastStatus
{
    /// <summary>
    /// IDLE is 0, then DOWN 1, STAY 2 and UP 3 by implicit increment.
    /// </summary>
    IDLE = 0,
    DOWN,
    STAY,
    UP
};

public enum emWWWResult : int
{
    /// <summary>
    /// emWWWResult_NONE and emWWWResult_None both hold 0; numbering then resumes with OK at 1
    /// through FailLoadTexture at 4, and SIZE is 5.
    /// </summary>
    emWWWResult_NONE = 0,
    emWWWResult_None = 0,
    emWWWResult_OK,
    emWWWResult_Error,
    emWWWResult_timeOut,
    emWWWResult_FailLoadTexture,
    emWWWResult_SIZE,
}


public enum emRewardType : int
{
    /// <summary>
    /// Every value is explicit and the values are sparse (single digits, 11 to 18, 100 to 131, then
    /// 43011 and 51001 upward). A new member needs its own explicit value, because implicit
    /// numbering would just follow the member above it.
    /// </summary>
    Normal = 0,
    FacebookConnect = 1,
    FriendAdd = 2,
    GoodReview = 3,
    Event_Login1 = 11,
    Event_Login2 = 12,
    Event_Stage = 14,
    Event_StageStar = 15,
    Event_StageClear = 18,
    GoogleQuest = 100,
    GoogleGift = 101,
    Get09Badge = 102,
    GetBadge = 103,
    FriendFeed = 104,
    Failed = 105,
    Daily = 106,
    Video = 108,
    FacebookShare = 109,
    Coupon = 110,
    Costume = 111,
    EventAlarm = 112,
    LongTime = 131,
    BoastScore = 43011,
    BoastLevel = 43012,
    BoastEpisode = 43013,
    AttendConfirm = 43021,
    AchievementDaily = 51001,
    AchievementAllDaily = 51002,
}


/// <summary>
/// skeleton.cs 
/// </summary>
public enum emSkeletonName : int
{
    /// <summary>
    /// Every member has an explicit value from 0 to 62 with no gaps, giving 63 members and no SIZE
    /// entry.
    /// </summary>
    SkeletonData_animal = 0,
    SkeletonData_animal2 = 1,
    SkeletonData_animal3 = 2,
    SkeletonData_animal4 = 3,
    SkeletonData_animal5 = 4,
    SkeletonData_BossFrogy = 5,
    SkeletonData_BossFrogyOut = 6,
    SkeletonData_BossEmphy = 7,
    SkeletonData_BossEmphyOut = 8,
    SkeletonData_BossClown = 9,
    SkeletonData_BossClownOut = 10,
    SkeletonData_BossCrop = 11,
    SkeletonData_BossCropOut = 12,
    SkeletonData_BossJellish = 13,
    SkeletonData_BossJellishOut = 14,
    SkeletonData_BossGummy = 15,
    SkeletonData_BossGummyOut = 16,
    SkeletonData_BossFlowra = 17,
    SkeletonData_BossFlowraOut = 18,
    SkeletonData_BossManeat = 19,
    SkeletonData_BossManeatOut = 20,
    SkeletonData_BossHipoduck = 21,
    SkeletonData_BossHipoduckOut = 22,
    SkeletonData_BossCaptain = 23,
    SkeletonData_BossCaptainOut = 24,
    SkeletonData_cage = 25,
    SkeletonData_Boss = 26,
    skeleton_SkeletonData = 27,
    SkeletonData_BossMuzzleFlash = 28,
    SkeletonDataButterfly = 29,
    SkeletonDataButterflyEffect = 30,
    SkeletonData_catFont = 31,
    SkeletonData_gageStar = 32,
    SkeletonData_help = 33,
    SkeletonData_itemArrow = 34,
    SkeletonData_brush = 35,
    SkeletonData_hammer = 36,
    SkeletonData_magicwand = 37,
    SkeletonDataRail = 38,
    SkeletonData_tutorial = 39,
    SkeletonData_tutorial_new = 40,
    SkeletonData_tutorial_new1 = 41,
    SkeletonData_tutorial_new2 = 42,
    SkeletonData_tutorial_new3 = 43,
    SkeletonData_tutorial_new4 = 44,
    SkeletonData_tutorial_new5 = 45,
    SkeletonData_tutorial_new6 = 46,
    SkeletonData_tutorial_new7 = 47,
    SkeletonData_tutorial_new8 = 48,
    SkeletonData_tutorial_new9 = 49,
    SkeletonData_tutorial_new10 = 50,
    SkeletonData_tutorial_new11 = 51,
    SkeletonData_tutorial_new12 = 52,
    SkeletonData_tutorial_new13 = 53,
    SkeletonData_tutorial_new14 = 54,
    SkeletonData_tutorial_new15 = 55,
    SkeletonData_BossBoomEffect = 56,
    SkeletonData_MapEffect = 57,
    SkeletonData_EpisodeBoss = 58,
    SkeletonData_MapExclamation = 59,
    SkeletonData_Property_FX = 60,
    SkeletonData_bearescape = 61,
    SkeletonData_MapExclamation2 = 62,
}
public struct mst_StageStartInfo
{
    /// <summary>
    /// vec2MapPos relies on UnityEngine.Vector2, and the Int64 fields rely on the System namespace.
    /// </summary>
    public Vector2 vec2MapPos;
    public int nStage;
    public int nOldStar;
    public Int64 lTargetScore;
    public string strHelp;
    public string strUrl;
    public string strOpt;
    /// <summary>
    /// The array fields are references, so copying this struct copies only the references and both
    /// copies see the same array contents; nothing here makes ullID, strName and lRankSocre have
    /// equal lengths.
    /// </summary>
    public int[] npSellItem;
    public int nCrownEvent;
    public int nMyRank;
    public int nMaxRank;
    public Int64[] ullID;
    public string[] strName;
    public Int64[] lRankSocre;
};


public enum emScreen : int
{
    /// <summary>
    /// Implicit numbering from 0 runs up to ScreenOther at 19, so a member inserted in the middle
    /// renumbers every entry after it.
    /// </summary>
    Screen4x3 = 0,
    Screen3x2,
    Screen16x10,
    Screen16x9,
    Screen5x3,
    Screen71x40,
    Screen1080x1776,
    Screen1080x1803,
    Screen800x1205,
    Screen1200x1824,
    Screen1440x2392,
    Screen8x5,
    Screen1184x768,
    Screen80x47,
    Screen1232x800,
    Screen1532x2560,
    Screen1920x1128,
    Screen74x45,
    Screen782x480,
    ScreenOther,
}


/// <summary>
/// Bear 설정값
/// </summary>
public struct mst_BearConfig
{
    public int nMissionType;
    public int nSizeIndex0Count;
    public int nSizeIndex1Count;
    public int nSizeIndex2Count;
}

public enum emRelayMissionCnt : int
{
    /// <summary>
    /// emRelayMission_Cnt is 0, then each of missions 1 to 4 takes a color slot and then a count
    /// slot. Mission k therefore has its color at 2k-1 and its count at 2k; for example, mission 3
    /// gives 5 and 6. SIZE comes out as 9.
    /// </summary>
    emRelayMission_Cnt = 0,
    emRelayMission_1_Color,
    emRelayMission_1_Cnt,
    emRelayMission_2_Color,
    emRelayMission_2_Cnt,
    emRelayMission_3_Color,
    emRelayMission_3_Cnt,
    emRelayMission_4_Color,
    emRelayMission_4_Cnt,
    emRelayMission_SIZE,
}


public enum emSoundType : int
{
   Map = 0,
   Game,
   Infinity,
}


public enum emTutorialTextData : int
{
    emTutorialTextDataTouch = 0,
    emTutorialTextDataDragSide,
    emTutorialTextDataDragDown,
}

/// <summary>
/// Stage Map
/// </summary>
public struct mst_StageMapInfo
{
    public int nNo;
    public int nType;
    public int nRank;
    public int nLock;
    public int nStar;
    public Int64 lScore;
}
/// <summary>
/// snap shot manager
/// </summary>
public enum emPopupSnapShotManagerLabel : int
{
    /// <summary>
    /// Both snapshot enums use explicit values and share member names such as Save and Share with
    /// different numbers, for example 421 here against 462 in emPopupSnapShotManagerTextData, so
    /// casting one into the other changes the meaning.
    /// </summary>
    SharePhoto = 420,
    Save = 421,
    Share = 422,
    Success = 423,
}

public enum emPopupSnapShotManagerTextData : int
{
    SharePhoto = 460,
    Share = 461,
    Save = 462,
    ShareSuccess = 463,
    SaveSuccess = 464,
}
/// <summary>
/// login
/// </summary>
public enum emDraveLio : int
{
    /// <summary>
    /// LOGIN_OK is 0 and the other codes follow implicitly up to NETWORK_ERROR at 7, with SIZE at
    /// 8.
    /// </summary>
    emDraveLio_LOGIN_OK = 0,
    emDraveLio_INVALID_TOKEN,
    emDraveLio_USER_CANCELED,
    emDraveLio_ACCOUNT_SIGNIN,
    emDraveLio_DEVICE_SIGNIN,
    emDraveLio_NO_ACCOUNTS,
    emDraveLio_TIMEOUT,
    emDraveLio_NETWORK_ERROR,
    emDraveLio_SIZE,
}

public enum emSNSLogType : int
{
    /// <summary>
    /// Starts at 1, like emTemplateType below, so the default value 0 matches no member of either
    /// enum.
    /// </summary>
    friendFeed = 1,
    levelComplete =  2,
    episodeOpen = 3,
    episodeComplate = 4,
    snapShotShare = 5,
    snapShotSave = 6,
}
public enum emTemplateType : int
{
    BoastScore = 1,
    BoastLevel = 2,
    BoastEpisode = 3,
    InviteFriend = 4,
    SendLives = 5,
    WakeUp = 6,
    RequestKey = 7,
    RequestHeart = 8
}


public enum emShowLoopPopupType
{
    /// <summary>
    /// None is -1, and the remaining values are explicit and sparse, ranging from 11 up to 1001.
    /// </summary>
    None = -1,
    WebView  = 11,
    EventPopup = 12,
    BuyPopup = 13,
    InvitePopup = 21,
    FriendPopup = 22,
    AttendPopup = 31,
    HellPopup = 1000,
    AchiPopup = 1001,
}

public enum emPopupAnimationType : int
{
    /// <summary>
    /// Values are explicit, and SIZE is 2, the count of the two animation types before it.
    /// </summary>
    emPopupAnimationType_OpenPull = 0,
    emPopupAnimationType_ClosePull = 1,
    emPopupAnimationType_SIZE = 2,
}

/// <summary>
/// talk
/// </summary>
public enum emTalkType : int
{
    /// <summary>
    /// emTalkType_None and Map are both 0, while the other members are set explicitly to 30000,
    /// 40000 and 70000.
    /// </summary>
    emTalkType_None = 0,
    Map = 0,
    emTalkType_FirstTalk = 30000,
    emTalkType_ZeroBossTalk = 40000,
    emTalkType_CostumeTutorialTalk = 70000,
}


public enum emTalkManFaceType
{
    /// <summary>
    /// None is -1 and the faces start at 1, so 0 matches no member.
    /// </summary>
    None = -1,
    Normal = 1, //기본
    Sadness = 2, //슬픔
    Sickness = 3, //아픔
    Laugh = 4, //웃음
    Embarrassed = 5, //당황
    sigh = 6, //한숨
    innocent = 7, //순수
    angry = 8, //분노
}

public enum emTalkBossType : int
{
    /// <summary>
    /// Each BossN member's value equals its number, from BossZero at 0 to BossEight at 8, with None
    /// at -1.
    /// </summary>
    None = -1,
    BossZero = 0,
    BossOne = 1,
    BossTwo = 2,
    BossThree = 3,
    BossFour = 4,
    BossFive = 5,
    BossSix = 6,
    BossSeven = 7,
    BossEight = 8,
}



public enum emTalkObjectType : int
{
    /// <summary>
    /// My and Me are aliases of 0, End is -1, and Passerby jumps to 5, leaving 3 and 4 unused.
    /// </summary>
    My = 0,
    Me = 0,
    Boss = 1,
    Not = 2,
    Passerby = 5,
    End = -1,

}

public enum emTalkEventType : int
{
    None = 0,
    Button = 1,
}

public enum emStoryBookType : int
{
    emStoryBook_Base = 10000,
}

public enum emStoryBookObjectType : int
{
    /// <summary>
    /// Base takes 0 by implicit numbering and End is explicitly -1.
    /// </summary>
    Base,

    End = -1,
}

public enum emStoryBookEventType : int
{
    None = 0,
}

public enum emStoryBookUpDownType : int
{
    up = 0,
    down,
}

public enum emOpenGraphType : int
{
    StageMaxScore = 0,
    StageClear = 1,
    EpisodeClear = 2,
    EpisodeOpen = 3,
}



public enum emOpenGraphTextData : int
{
    /// <summary>
    /// Explicit values run from 264 to 271 in title and text pairs, then EpisodeClearText2 and
    /// OpenGraphCouponText jump to 301 and 479.
    /// </summary>
    StageClearTitle = 264,
    StageClearText = 265,
    StageMaxScoreTitle = 266,
    StageMaxScoreText = 267,
    EpisodeOpenTitle = 268,
    EpisodeOpenText = 269,
    EpisodeClearTitle = 270,
    EpisodeClearText = 271,
    EpisodeClearText2 = 301,
    OpenGraphCouponText = 479,
}

public enum emWhereFontSet : int
{
    emWhereFontSetTutorial = 0,
}

public enum emTipTextData
{
    /// <summary>
    /// Twenty members are numbered 0 to 19, each name's suffix equal to its value, and there is no
    /// SIZE member holding that count of 20.
    /// </summary>
    emTipTextData_0 = 0,
    emTipTextData_1,
    emTipTextData_2,
    emTipTextData_3,
    emTipTextData_4,
    emTipTextData_5,
    emTipTextData_6,
    emTipTextData_7,
    emTipTextData_8,
    emTipTextData_9,
    emTipTextData_10,
    emTipTextData_11,
    emTipTextData_12,
    emTipTextData_13,
    emTipTextData_14,
    emTipTextData_15,
    emTipTextData_16,
    emTipTextData_17,
    emTipTextData_18,
    emTipTextData_19,
}

public enum emTutoKevinAni
{
    /// <summary>
    /// Surprise is 1, Happy 2 and Normal 3; no member has 0.
    /// </summary>
    Surprise = 1,
    Happy,
    Normal
}

public struct mst_NoAppFriendInfo
{
    private string strID;
    private string strCODEID;
    private string strName;
    private string strUrl;
    private int nMessageBlocked;
    private bool bPhoto;
}
