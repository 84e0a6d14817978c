/*
 * Declares the game's shared vocabulary: delegate types for callbacks and coroutine bodies, two
 * small interfaces, and many enums that give names to states, kinds, colours, indexes and fixed
 * numbers. None of it runs or holds state. Most enums set their numbers explicitly, so a cast to
 * int keeps the number and drops the name. Renaming a member keeps its number, but renumbering
 * changes the meaning of any stored int. Several enums give one number more than one name, and a
 * few declare members after their SIZE member, so SIZE is not always one past the largest value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------------------
public static class CMethod
{
    /// <summary>
    /// A static class that only groups delegate signatures, so callers can name a callback type
    /// such as CMethod.FunctionInt instead of declaring their own; it has no fields and no state.
    /// </summary>
    public delegate void FunctionVoid();
    public delegate void FunctionBool(bool arg);
    public delegate void FunctionInt(int arg);
    public delegate void FunctionString(string arg);
    public delegate void FunctionObject(object arg);
    public delegate void FunctionRankType(emListRankingType arg);
    /// <summary>
    /// The Cor* delegates and FunctionCoroutine return IEnumerator, so a target written as an
    /// iterator runs none of its body when the delegate is invoked; the body runs step by step as
    /// the returned enumerator is advanced, for example by Unity's StartCoroutine.
    /// </summary>
    public delegate IEnumerator CorFunctionBool(bool arg);
    public delegate IEnumerator CorFunctionInt(int arg);
    public delegate IEnumerator CorCallBackAlertMessage(Map_Define.emAlertPopupType mType, int result);
    public delegate IEnumerator FunctionCoroutine();
    /// <summary>
    /// Written with the full UnityEngine prefix because the file imports only System namespaces.
    /// </summary>
    public delegate void FunctionGameObject(UnityEngine.GameObject arg);
}

public enum emBossType
{
    emBossTypeNone,
    emBossTypeCenter,
    emBossTypeBoss,
    emBossTypeSIZE,
	/// <summary>
	/// emBossTypeSIZE is 3 and emBossTypeFinal, declared after it, is 4, so an array of length
	/// emBossTypeSIZE has slots only for None, Center and Boss, and indexing it with Final is out
	/// of range.
	/// </summary>
	emBossTypeFinal,
};
public enum BundleAddressState
{
	/// <summary>
	/// None is 0, the default of any field of this type, so an unset field reads as None.
	/// </summary>
	None,
	DevTest,
	QAReal,
};
public interface ISceneInit
{
    /// <summary>
    /// Both members return IEnumerator, so an implementer writes them as iterators whose work
    /// happens only as the enumerator is advanced, not at the call.
    /// </summary>
    IEnumerator CorInitScene();
    IEnumerator CorEndScene();
}

public interface IReuseCellData
{
    int Index { get; set; }
}

public enum emButtonColor
{
	GREEN,
	BLUE,
	GRAY,
	YELLOW,
    PINK
};

/// <summary>
/// Declared internal, so it cannot appear in the signature of a public member of a public type.
/// </summary>
internal enum emButtonType
{
    MUSIC,
    SOUND,
    GAMEPUSH,
    KAKAOMESSAGE,
    NOTICEPUSH,
    NIGHTNOTICEPUSH
};

public enum FriendRankType
{
    None,
    Friend,
    Global
};

public enum TokenType
{
    Comma,
    Quote,
    Value
};

public enum PoolType
{
    Gold,
    Star,
    MiniBlockEffect,
    MissionStar,
    MissionStarEffect,
    FinishScoreStarEffect,
    MissionStarFruit,
    CFragment,
    FragmentChild,
    CBossDamageBlock,
    CBossDamageBlockEffect,
    CBlock,
    CellEffect,
    BookEffect,
    BlockScore,
    BossDamage,
    Fish
};

/// <summary>
/// Backed by byte, so each value occupies one byte and only 0 to 255 can be held; the four named
/// values are 0 to 3.
/// </summary>
public enum SNAP_TUTO_EXPRESSION : byte
{
    NO_TARGET = 0,
    TARGET_ONLY = 1,
    CLICK_SOME_BUTTON = 2,
    ONLY_TALK = 3
};

/// <summary>
/// Each page is its own bit, so several can be OR'd into one byte: INITIATE | CAPTURING is 3, and
/// (value &amp; DECORATE) != 0 tests one page. NULL (0) means no page is set.
/// </summary>
[Flags]
public enum SNAP_TUTO_PAGE : byte
{
    NULL = 0,
    INITIATE = 1,
    CAPTURING = 2,
    DECORATE = 4,
    SHARE_IN_TOP_RIGHT = 8,
    SHARE_BUTTON = 16,
    /// <summary>
    /// ALL_FINISHED is its own bit, 32, not the OR of the five steps (1+2+4+8+16 = 31), so setting
    /// every step still leaves ALL_FINISHED clear until it is set on its own; bits 64 and 128 are
    /// unused.
    /// </summary>
    ALL_FINISHED = 32
};

public enum emAniState
{
    emAniState_Idle = 0,
    emAniState_Landing = 1,
    emAniState_StayToDown = 2,
    emAniState_ExPlosion = 3,
    emAniState_CreateFxAni = 4,
    emAniState_ChageColor = 5,
    emAniState_IdleAni = 6,
    /// <summary>
    /// emAniState_SIZE is 6, the same number as emAniState_IdleAni, so an array sized by SIZE has
    /// indexes 0 to 5 and no slot for IdleAni, and ToString on 6 may return either name.
    /// </summary>
    emAniState_SIZE = 6,
};

public enum emBearAniType
{
    emBearTypeIdle1,
    emBearTypeHelp1
};

public enum emBearType
{
    emBearType1x1,
    emBearType1x2,
    emBearType2x1,
    emBearType2x4,
    emBearType4x2,
    emBearType3x6,
    emBearType6x3,
    /// <summary>
    /// Takes the next number after emBearType6x3 (6), so it is 7 and equals the count of bear
    /// shapes.
    /// </summary>
    emBearTypeSize
};

public enum emBgLayer
{
    emBgLayerEmpty,
    emBgLayerDimensionOil,
    UNION_DIL = emBgLayerDimensionOil,
    /// <summary>
    /// A member without a value takes the previous member's value plus one, even when that member
    /// is an alias, so emBgLayerGom follows UNION_DIL (1) and is 2, BEAR is 2 as well, SpiderWeb is
    /// 3 and Ice is 4.
    /// </summary>
    emBgLayerGom,
    BEAR = emBgLayerGom,
    emBgLayerSpiderWeb,
    emBgLayerIce,
    ENERGY,    // a guess: CStageManger reads this bgLayer3 value; its number (and so emBgLayerSIZE 6) is not in the first commit
    emBgLayerSIZE
};

public enum emBgShellPosition
{
    emBgShellPosition_1,
    emBgShellPosition_2,
    emBgShellPosition_3,
    emBgShellPosition_4,
    /// <summary>
    /// emBgShellPosition_SIZE is 4, one past emBgShellPosition_4 (3).
    /// </summary>
    emBgShellPosition_SIZE
};

public enum emBlockAndLayerMakeType
{
    None,
    Line3,
    BgLayer,
    SHIFT,
    SHIFTBg
};

public enum emBlockAttribute
{
    /// <summary>
    /// Numbering starts at 1, and SIZE is 8, one past Butterfly (7), so an array of length SIZE
    /// indexed by attribute value leaves slot 0 unused.
    /// </summary>
    emBlockAttribute_hp = 1,
    emBlockAttribute_count = 2,
    emBlockAttribute_num = 3,
    emBlockAttribute_Ball = 4,
    emBlockAttribute_ComboBoom = 5,
    emBlockAttribute_FX = 6,
    emBlockAttribute_Butterfly = 7,
    emBlockAttribute_SIZE = 8,
};

/// <summary>
/// Values are explicit because they can be stored or read as numbers. 21 to 23 are unused, and
/// emBlockColors_SIZE is 25, one past MatchingBlock (24). An array sized by SIZE covers every value
/// including the gap.
/// The names after a value are other names the code uses for it; the numbers given to them are a
/// guess unless a comment gives the evidence: 6 as the last plain colour (MyGameInfo and
/// CCustomSkillManager read "<= Green" as a plain colour), 7 as the first that is not.
/// </summary>
public enum emBlockColors
{
    emBlockColors_Empty = 0,
    emBlockColors_BLUE = 1,
    emBlockColors_PURPLE = 2,
    emBlockColors_YELLOW = 3,
    emBlockColors_RED = 4,
    /// <summary>
    /// emBlockColors_GREEN (5) and emBlockColors_Green (6) differ only by case but are separate
    /// members with different numbers.
    /// </summary>
    emBlockColors_GREEN = 5,
    emBlockColors_PINK = 6,
    /// <summary>
    /// All names set to 6 are one value: comparison, casts and switch cannot tell them apart, a
    /// switch listing two of them as cases does not compile, and ToString on 6 returns one of the
    /// names without a defined choice. The same holds for each other shared number here.
    /// </summary>
    emBlockColors_Pink3 = 6,
    emBlockColors_6 = 6,
    emBlockColors_Gom = 6,
    emBlockColors_Green = 6,
    green = 6,
    emBlockColors_GOLD = 6,
    emBlockColors_BLACK = 7,
    emBlockColors_Back = 7,
    emBlockObstacle = 7,
    emBlockColors_IceNormal = 7,
    emBlockColors_Cage_Red = 7,
    emBlockColors_Brick = 8,
    emBlockColors_Iron = 9,
    emBlockColors_FixIron = 10,
    emBlockColors_Star = 11,
    emBlockColors_BubbleFactory = 12,
    emBlockColors_RainBow = 13,
    emBlockColors_Rainbow = 13,
    emBlockColors_Ghost = 13,   // 유령 미션 카운트 인덱스 (emMissonType_Ghost_Destory - 1)
    emBlockColors_RainBowFactory = 14,
    emBlockColors_RainbowFactory = 14,
    emBlockColors_RandomBlock = 15,
    emBlockColors_Rondom = 15,
    emBlockColors_AiRandom = 15,
    emBlockColors_GhostFactory = 16,
    emBlockColors_CountBoom = 17,
    emBlockColors_OilBlockFactory = 18,
    emBlockColors_OilFactory = 18,
    emBlockColors_BrickBlockFactory = 19,
    emBlockColors_BrickFactory = 19,
    emBlockColors_CountBoomInSecret = 20,
    emBlockColors_CountTimeShutFish = 20,
    emBlockColors_GabJsc = 21,        // a guess: CStageManger creates it, the first commit leaves 21 unused
    emBlockColors_IceTyeBall = 22,    // a guess, as GabJsc
    emBlockColors_MatchingBlock = 24,
    emBlockColors_SIZE = 25,
};

public enum emBlockDestoryType
{
    emBlockDestoryType_Macthed,
    /// <summary>
    /// EmNormalTypeMatch is 0 like emBlockDestoryType_Macthed, and emBlockDestoryType_ComboBoom,
    /// which follows it, is 1.
    /// </summary>
    EmNormalTypeMatch = emBlockDestoryType_Macthed,
    emBlockDestoryType_ComboBoom,
    emBlockDestoryType_toLastBoom,
    emBlockDestoryType_meLastBoom,
    emBlockDestoryType_Fx6Boom,
    emBlockDestoryType_meFx6Boom,
    emBlockDestoryType_itemHammer,
    emBlockDestoryType_CrateFx6BoomFlyMini,
    emBlockDestoryType_RailHammer,
    emBlockDestoryType_Fish,
    /// <summary>
    /// Counting from Macthed at 0 through Fish at 9, SIZE is 10.
    /// </summary>
    emBlockDestoryType_SIZE,
    /// <summary>
    /// Set explicitly to -1 after SIZE, so SIZE stays 10. A field left at its default holds 0,
    /// which is Macthed, not emNone, and -1 cannot index an array sized by SIZE.
    /// </summary>
    emNone = -1,    // 종류 없음 (CFly: a plain call)
};

public enum emBlockLayer1Kind
{
    emBlockLayer1Kind_Empty,
    emBlockLayer1Kind_ChoCo,
    emBlockLayer1Kind_Bubble,
    emBlockLayer1Kind_Zero,
    emBlockLayer1Kind_Ice,
    emBlockLayer1Kind_Oil,
    emBlockLayer1Kind_Secret,
    emBlockLayer1Kind_SpiderWeb,
    emBlockLayer1Kind_BlockMake,
    emBlockLayer1Kind_HoneyBlock,
    emBlockLayer1Kind_Statue,
    /// <summary>
    /// Numbered from Empty at 0 to Statue at 10, so SIZE is 11.
    /// </summary>
    emBlockLayer1Kind_SIZE
};

public enum emBlockLayer2Kind
{
    emBlockLayer2Kind_Empty,
    emBlockLayer2Kind_ChoCo,
    emBlockLayer2Kind_Bubble,
    /// <summary>
    /// Number 3 is Ghost here but Zero in emBlockLayer1Kind, while 0 to 2 and 4 to 6 have matching
    /// names in both. A cast between the two types keeps the number, so Layer1 Zero becomes Layer2
    /// Ghost.
    /// </summary>
    emBlockLayer2Kind_Ghost,
    emBlockLayer2Kind_Ice,
    emBlockLayer2Kind_Oil,
    emBlockLayer2Kind_Secret,
    emBlockLayer2Kind_Cell,
    /// <summary>
    /// Numbered from Empty at 0 to Cell at 7, so SIZE is 8.
    /// </summary>
    emBlockLayer2Kind_SIZE
};

public enum emBlockState
{
    /// <summary>
    /// newIdle and stayWait are both 0, and Destroying and Release are both 5, so a check for one
    /// name is also true for the other.
    /// </summary>
    emBlockState_newIdle = 0,
    emBlockState_stayWait = 0,  // 새 블록 대기 중
    emBlockState_DownStart = 1,
    emBlockState_Downing = 2,
    emBlockState_macthing = 3,
    emBlockState_stayIdle = 4,
    emBlockState_Destroying = 5,
    emBlockState_Release = 5,
    emBlockState_DestroyEnd = 6,
    emBlockState_Empty = 7,     // 아직 상태 없음 (a guess: CBlock's start state; 7 is one of the spare slots)
    /// <summary>
    /// SIZE is 8 while the largest named state is 7, so an array of length SIZE covers every state.
    /// </summary>
    emBlockState_SIZE = 8,
};

public enum emBoastType
{
    /// <summary>
    /// Explicit consecutive numbers far from zero, so the default value 0 and any cast from a
    /// number outside 43011 to 43013 give an unnamed value.
    /// </summary>
    Score = 43011,
    Level = 43012,
    Episode = 43013,
};

public enum emBossDamageSkillID
{
    BossActtackBallMagic = 0,
    BossActtackBall = 1,
    BossActtackBlock = 2,
    BossActtackGhost = 3,
    /// <summary>
    /// SIZE is 2, the same number as BossActtackBlock, so an array of length SIZE holds only
    /// BallMagic and Ball. Ghost (3) and HP (4) fall outside it.
    /// </summary>
    SIZE = 2,
    BossActtackHP = 4,
};

public enum emBoxLevel
{
    /// <summary>
    /// Starts at 1, so default(emBoxLevel) is 0, which has no name, and Enum.IsDefined returns
    /// false for it.
    /// </summary>
    Bronze = 1,
    Silver = 2,
    Gold = 3,
};

public enum emBuyType
{
    Normal = 0,
    Monthly = 1,
    Package = 2,
    /// <summary>
    /// Numbers jump from 2 to 65101, so 3 through 65100 have no name, and a range check on the
    /// number must treat the two groups separately.
    /// </summary>
    MonthlyFirstBuy = 65101,
    ShopEventDisCount = 65102,
    FirstBuy = 65103,
};



public enum NMChannel
{
    /// <summary>
    /// Numbers are explicit with gaps at 3, 4 and 8. A cast from those numbers gives an unnamed
    /// value.
    /// </summary>
    EveryFenreto = 0,
    Facebook = 1,
    Kakao = 2,
    GooglePlus = 5,		// Android
    AppleGameCenter = 6,	// iOS
    Naver = 7,
    QQ = 9,
    WeChat = 10,
    CO = 11,				// CollaboOne
}

public enum NMCipherType
{
    RC4_40 = 0,
    AES_128_CBC = 1
}

public enum NMChannelConnectOptionType
{
    /// <summary>
    /// Cancel and NONE are both 0, so the default value is both, and ToString on it may return
    /// either name.
    /// </summary>
    Cancel = 0,
    NONE = 0,
    UpdateChannelConnection = 1,
    LoadChannelConnection = 2,
    CreateChannelConnection = 3,
    ChangeChannelConnection = 4
}

public enum NMGender
{
    MALE,
    FEMALE,
    OTHER
}

public enum NMLanguage
{
    /// <summary>
    /// After None at 0, each language takes the next number: Korean 1, Japanese 2, up to Arabic 8.
    /// </summary>
    None = 0,
    Korean,
    Japanese,
    English,
    Thai,
    SimplifiedChinese,
    TraditionalChinese,
    Turkish,
    Arabic
}

public enum NMUiViewState
{
    OPENED = 0,
    CLOSED = 1,
    FAILED = 2,
    REWARDED = 3,
    PREPARED = 4
};

public enum NMQuickMenuType
{
    NMQuickMenuViewTypeTopToBottom = 0,
    NMQuickMenuViewTypeRightToLeft = 1,
    NMQuickMenuViewTypeBottomToTop = 2,
    NMQuickMenuViewTypeLeftToRight = 3
};

public enum NMCustomerSupportPage
{
    Home = 0,
    FAQ = 1,
    Inquiry = 2,
    Guide = 3,
    InquiryHistory = 4
};

/// <summary>
/// Declared outside CMethod, so it is referenced by its bare name, unlike the CMethod delegates.
/// </summary>
public delegate void SelectedChangedDelegate(bool selected);
public enum DeviceInfo
{
    /// <summary>
    /// The only member is 0, so every default DeviceInfo is iPhone5.
    /// </summary>
    iPhone5,
};


#region AchievementEnum
public enum emAchievement
{
    /// <summary>
    /// Numbers are implicit from 0 in declaration order: the nine Episode*AllStar members are 9 to
    /// 17, Combo30 is 18, and Episode1Clear is 26. Inserting or removing a member shifts every
    /// later number and changes what any stored number refers to.
    /// </summary>
    Level10Clear,
    First1Fail,                         // 1 판에 실패하기
    Sum10Fail,                          // 누적 실패 10회 달성
    Sum30Fail,                          // 누적 실패 30회 달성
    Sum60Fail,                          // 누적 실패 60회 달성
    Sum100Fail,                         // 누적 실패 100회 달성
    Row5FailAfterSuccess,
    Row10FailAfterSuccess,              // 연속해서 10번 시도해서야 성공(실패후 성공)
    Row20FailAfterSuccess,              // 연속해서 20번 시도해서야 성공(실패후 성공)
    Episode1AllStar,
    Episode2AllStar,
	Episode3AllStar,
	Episode4AllStar,
	Episode5AllStar,
	Episode6AllStar,
	Episode7AllStar,
	Episode8AllStar,
	Episode9AllStar,
    Combo30,                            // 단번에 콤보 30 이상
    Combo60,                            // 단번에 콤보 60 이상
    Combo90,                            // 단번에 콤보 90 이상
    Combo120,                           // 단번에 콤보 120 이상
    SumGold5000,                        // 누적 골드 5000
    SumGold10000,                       // 누적 골드 10000
    SumGold20000,                       // 누적 골드 20000
    SumGold50000,                       // 누적 골드 50000
    Episode1Clear,                      // 에피소드 1 달성
    Episode2Clear,
	Episode3Clear,
	Episode4Clear,
	Episode5Clear,
	Episode6Clear,
	Episode7Clear,
	Episode8Clear,
	Episode9Clear,
    Sum10Magic,
	Sum50Magic,
	Sum100Magic,
    Sum200Magic,
    Sum500Magic,
    OneStage5Maigc,                     // 마법 사용 5회이하 플레이 달성
    Send1Heart,                         // 친구에게 1하트 보내기 달성
    Send100Heart,
	Send500Heart,
    Receive10Heart,                     // 친구에게 10하트 받기 달성.
    Receive100Heart,
	Receive500Heart,
    Sum1ItemUse,                        // 아이템 1회 사용 달성
	Sum50ItemUse,
	Sum100ItemUse,
    OneStage5ItemUse,                   // 아이템 사용 5회이하 플레이 달성
    OneStage5HammerUse,                 // 한판에 망치 5개이하 사용 달성.
	OneStage5SprayUse,                  // 한판에 스프레이 사용 5개이하 사용 달성.
	OneStage5HoldUse,                   // 한판에 홀드  사용 5개이하 사용 달성.
	Sum10MagicCancelUse,                // 마법사용 취소 10개 달성
	Sum10BlockItemUse,
    Sum1HourPlayTime,                   // 누적 플레이 시간 1시간 달성
	Sum20HourPlayTime,
	Sum50HourPlayTime,
	Sum100HourPlayTime,
    DeadLineFail,
    Move0Stage1Clear,                   // 무브 소진없이 스테이지 1회 클리어 달성
    Move0Stage10Clear,                  // 무브 소진없이 스테이지 10회 클리어 달성
    Sec10InClear,                       // 10초 안에 클리어 달성
    Sec300OutClear,                     // 300초 후에 클리어 달성
    OneBlock100Spin,                    // 한 블럭에 100 회 돌리기 달성
    TouchAnimal,                        // 동물 터치하기
    Move10BlockBroken0,
    BossHp100GameOver,                  // 보스 플레이시 hp 100% 상태에서 벽돌에 닿아 종료
    NoExtraDamageBossClear,             // 추가 데미지 없이 보스스테이지 클리어
    Plus1ExtraDamageBossClear,          // 추가 데미지 1개 이상으로 보스스테이지 클리어
    Plus2ExtraDamageBossClear,          // 추가 데미지 2개 이상으로 보스스테이지 클리어
    Get1MagicBlock,                     // 마법 블록 1개 이상 획득
    Get2MagicBlock,                     // 마법 블록 2개 이상 획득
    ManaFullGet1GaroMagicBlock,
    ManaFullGet1SeroMagicBlock,
    ManaFullGet1CrossMagicBlock,
    ManaFullGet10GaroMagicBlock,
    ManaFullGet10SeroMagicBlock,
    ManaFullGet10CrossMagicBlock,
    FirstGetGoldCrown,      //	황금 왕관 첫 획득	
    FirstGetSilverCrown,    //	은청 왕관 첫 획득	
    FirstGetBronzeCrown,    //	동색 왕관 첫 획득	
    SumGet10GoldCrown,      //	금색 왕관 10회 획득
    SumGet10SilverCrown,    //	은색 왕관 10회 획득
    SumGet10BronzeCrown,    //	동색 왕관 10회 획득
    NormalStageGet1Star,	//일반 스테이지중 별1개 이상 달성한 스테이지 갯수
    NormalStageGet2Star,	//일반 스테이지중 별2개 이상 달성한 스테이지 갯수
    NormalStageGet3Star,	//일반 스테이지중 별3개 이상 달성한 스테이지 갯수
    BossStageGet1Star,		//보스 스테이지중 별1개 이상 달성한 스테이지 갯수
    BossStageGet2Star,		//보스 스테이지중 별2개 이상 달성한 스테이지 갯수
    BossStageGet3Star,		//보스 스테이지중 별3개 이상 달성한 스테이지 갯수
}
#endregion  // AchievementEnum


public enum emCDataManagerTextData
{
	/// <summary>
	/// The (int) cast does not change the literal, which is already an int, the default underlying
	/// type; only the number is kept after a conversion to int.
	/// </summary>
	SendLive					= (int) 95,
};

public enum emCEventListItemLabel
{
	Time						= (int) 447,
};




public enum emCEventListItemTextData
{
	Time						= (int) 489,
	Event						= (int) 490,
};

public enum emCEventRewardItemLabel
{
	/// <summary>
	/// Enums of different types may share a number: 418 is both this Accept and
	/// emCInviteListItemManagerTextData.ACCEPTSEND. Comparing them needs a cast to int, and after
	/// that cast they compare equal.
	/// </summary>
	Accept						= (int) 418,
	Point						= (int) 419,
};

public enum emCEventRewardItemTextData
{
	Accept						= (int) 458,
	Point						= (int) 459,
};

public enum emCExitManagerLabel
{
	Text						= (int) 205,
	No							= (int) 206,
	Yes							= (int) 207,
	Title						= (int) 333,
};

public enum emCExitManagerTextData
{
	Confirm						= (int) 151,
	Cancel						= (int) 168,
	GameExit					= (int) 174,
	QuitLevel					= (int) 371,
	QuitGame					= (int) 372,
};

/// <summary>
/// Shares member names with emCMapUIManagerLabel but not numbers: Coin is 268 here and 272 there. A
/// cast from one type to the other keeps the number, so it does not map Coin to Coin.
/// </summary>
public enum emCGameUITopManagerLabel
{
	CoinBonus					= (int) 265,
	HeartBonus					= (int) 266,		//하트텍스트
	RubyBonus					= (int) 267,		//루비텍스트
	Coin						= (int) 268,
	HeartTime					= (int) 269,		//하트 시간
	HeartCount					= (int) 270,		//하트 카운트
	Ruby						= (int) 271,
};

public enum emCGameUITopManagerTextData
{
	RubyEvent					= (int) 293,
	CoinEvent					= (int) 295,
	HeartEvent					= (int) 297,
};

public enum emCHelpBoxLabel
{
	m_labelMissionEx			= (int) 412,
	m_labelMissionEx1			= (int) 413,
	m_labelMissionEx2			= (int) 414,
};

public enum emCInviteListItemManagerLabel
{
	MailName					= (int) 139,
	MailText					= (int) 140,
	MailTime					= (int) 141,
	ItemCount					= (int) 142,
	ButtonText					= (int) 368,
};

public enum emCInviteListItemManagerTextData
{
	AskingLife					= (int) 73,
	AskingHelp					= (int) 74,
	Hoursago					= (int) 75,
	Daysago						= (int) 76,
	GaveRuby					= (int) 77,
	GaveGold					= (int) 78,
	GaveLife					= (int) 79,
	GaveItem					= (int) 80,
	GaveKey						= (int) 81,
	ACCEPT						= (int) 416,
	SEND						= (int) 417,
	ACCEPTSEND					= (int) 418,
};

public enum emCMapMessageCountManagerLabel
{
	MessageCount				= (int) 304,
};

public enum emCMapUIManagerLabel
{
	Coin						= (int) 272,
	HeartTime					= (int) 273,
	HeartCount					= (int) 274,
	Ruby						= (int) 275,
	PhoneInfo					= (int) 276,
	MessageCount				= (int) 277,
	CoinBonus					= (int) 278,
	HeartBonus					= (int) 279,
	RubyBonus					= (int) 280,
};

public enum emCMapUIManagerTextData
{
	RubyEvent					= (int) 294,
	CoinEvent					= (int) 296,
	HeartEvent					= (int) 298,
};

public enum emCNewEpisodeManagerLabel
{
	Number						= (int) 208,
	Text						= (int) 209,
	Check						= (int) 210,
	ButtonText					= (int) 211,
	TitleNew					= (int) 356,
	TitleClear					= (int) 357,
};

public enum emCNewEpisodeManagerTextData
{
	Confirm						= (int) 152,
	ShareFriends				= (int) 300,
	TitleNew					= (int) 392,
	TitleClear					= (int) 393,
};

public enum emCNewPrologManagerLabel
{
	LabelButton					= (int) 424,		//뉴프롤로그 스킵버튼
};

public enum emCNewPrologManagerTextData
{
	Skip						= (int) 465,
};

public enum emCNickNameManagerLabel {
	CouponText					= (int) 433,			// 닉네임
};

public enum emCPopupAlertMessageLabel
{
	Title						= (int) 9,
	Text						= (int) 10,
	ButtonDownText				= (int) 11,
	ButtonUpText				= (int) 12,
};

public enum emCPopupAlertMessageTextData
{
	ConnectFailText				= (int) 2,
	DataSync					= (int) 67,
	DataSyncFailed				= (int) 68,
	ServerConnectFailed			= (int) 69,
	ServerPossible				= (int) 70,
	Down						= (int) 108,
	Up							= (int) 109,
	Offline						= (int) 110,
	Online						= (int) 111,
	Retry						= (int) 112,
	Play						= (int) 125,
	Confirm						= (int) 153,
	Cancel						= (int) 169,
	PrevData					= (int) 186,
	FailConnectFacebook			= (int) 190,
	DeleteServer				= (int) 229,
	DeleteDevice				= (int) 230,
	ALERT						= (int) 231,
};

public enum emCPopupAskFriendManagerLabel
{
	Text						= (int) 160,
	Send						= (int) 161,
	FB							= (int) 162,
	SelectAll					= (int) 163,
	Title						= (int) 360,
};

public enum emCPopupAskFriendManagerTextData
{
	RequestKey					= (int) 99,
	SelectAll					= (int) 132,
	Connect						= (int) 135,
	Send						= (int) 175,
	Title						= (int) 396,
};

public enum emCPopupAttendManagerLabel
{
	Text						= (int) 220,
	NBonus						= (int) 221,
	Title						= (int) 361,
};

public enum emCPopupAttendManagerTextData
{
	CollectRewards				= (int) 164,
	AttendCount					= (int) 328,
	BonusMessage				= (int) 329,
	Title						= (int) 397,
};

public enum emCPopupBossManagerLabel
{
	/// <summary>
	/// Members are consecutive within each group of three, and C# allows enum plus int, so
	/// m_LabelCost0 + 2 is 147 + 2 = 149, m_LabelCost2. Each group (Cost, ExtraDamage, BossNum)
	/// starts from its own base.
	/// </summary>
	m_LabelCost0				= (int) 147,
	m_LabelCost1				= (int) 148,
	m_LabelCost2				= (int) 149,
	m_LabelExtraDamage0			= (int) 150,
	m_LabelExtraDamage1			= (int) 151,
	m_LabelExtraDamage2			= (int) 152,
	Title						= (int) 362,
	m_LabelBossNum0				= (int) 409,
	m_LabelBossNum1				= (int) 410,
	m_LabelBossNum2				= (int) 411,
};

public enum emCPopupBossManagerTextData
{
	UseGoldBoss					= (int) 93,
	ExtraDamage					= (int) 94,
	Constantine					= (int) 398,	// 콘스탄타인
	Frogi						= (int) 399,	// 프로기
	BubbleClown					= (int) 400,	// 버블클라운
	Jellyish					= (int) 401,	// 젤리쉬
	Flora						= (int) 402,	// 플로라
	No							= (int) 452,
};

public enum emCPopupBuyEpisodeManagerLabel
{
	ItemText					= (int) 136,
	ItemCost					= (int) 137,
	ButtonText					= (int) 138,
	Title						= (int) 330,
};

public enum emCPopupBuyEpisodeManagerTextData
{
	RubyOpen					= (int) 48,
	Unlock						= (int) 159,
	Title						= (int) 366,
};

public enum emCPopupBuyItemLabel
{
	Number						= (int) 15,
	ItemText					= (int) 16,
	ItemCost					= (int) 17,
	ButtonText					= (int) 18,
	Plus3						= (int) 19,
	Timer						= (int) 20,
	MissionText1				= (int) 21,
	MissionText2				= (int) 22,
	MissionText3				= (int) 23,
	Title						= (int) 363,
};

public enum emCPopupBuyItemTextData
{
	/// <summary>
	/// Numbers are not consecutive (5, 7, 9, 11, 13, 14, 16, then larger), so a cast from a gap
	/// such as 6 gives an unnamed value that Enum.IsDefined rejects.
	/// </summary>
	ColorSprayText				= (int) 5,
	HammerText					= (int) 7,
	HoldText					= (int) 9,
	BlockText1					= (int) 11,
	ContinueTimeText			= (int) 13,
	BlockText2					= (int) 14,
	GameReadyTimeText			= (int) 16,
	CountBoomText				= (int) 59,
	MagicCancelText				= (int) 60,
	SunderText					= (int) 66,
	Buynow						= (int) 82,
	Rechargein					= (int) 87,
	RemainHp					= (int) 90,
	Moves						= (int) 167,
	MagicBrush					= (int) 403,	// 마법의 붓
	MagicHammer					= (int) 404,	// 마법의 망치
	Hold						= (int) 405,	// 홀드
	NomoreMoves					= (int) 406,	// 횟수제한
	AddMoves					= (int) 407,	// 횟수 추가
	ResettheBomb				= (int) 408,	// 폭탄 리셋
	DispelPotion				= (int) 409,	// 마법 해제 물약
	MagicBlock					= (int) 410,	// 마법 블록
	RecordToPlay				= (int) 411,	// 횟수 설명
};

public enum emCPopupCheckAttendBoxManagerLabel
{
	NButton						= (int) 53,
};

public enum emCPopupCheckAttendBoxManagerTextData
{
	Collect						= (int) 165,
};

public enum emCPopupCheckAttendManagerLabel
{
	Collect						= (int) 49,
	ItemCount					= (int) 50,
	BlockCount					= (int) 51,
	Title						= (int) 52,
};

public enum emCPopupCheckAttendManagerTextData
{
	BlockText1					= (int) 12,
	BlockText2					= (int) 15,
	Collect						= (int) 166,
	Hold						= (int) 194,
	Spray						= (int) 196,
	MagicWand					= (int) 198,
	Dispel						= (int) 200,
	Gold						= (int) 202,
	Ruby						= (int) 205,
	Life						= (int) 210,
};

public enum emCPopupCheckBuyItemLabel
{
	CostType					= (int) 24,
	ItemCount					= (int) 25,
	ItemCost					= (int) 26,
	ItemCostDollar				= (int) 27,
	ButtonText					= (int) 28,
	PrevItemCount				= (int) 29,
	EventPersent				= (int) 30,
	Title						= (int) 331,
};

public enum emCPopupCheckBuyItemTextData
{
	Buynow						= (int) 83,
	TitleRuby					= (int) 367,
	TitleGold					= (int) 368,
	TitleLives					= (int) 369,
};

public enum emCPopupCheckLanguageManagerLabel
{
	Text						= (int) 243,
	Yes							= (int) 244,
	No							= (int) 245,
	Title						= (int) 317,
};

public enum emCPopupCheckLanguageManagerTextData
{
	Confirm						= (int) 154,
	Cancel						= (int) 170,
	ChangeLanguage				= (int) 354,
	Title						= (int) 355,
};

public enum emCPopupCouponManagerLabel
{
	LabelShadowTitle			= (int) 430,			// 이벤트 발생 안내
	LabelText					= (int) 431,			// 쿠폰번호 입력하세요
	LabelButtonAccept			= (int) 432,			// 교환하기,
	/// <summary>
	/// This enum has no member for 433, which is emCNickNameManagerLabel.CouponText, so
	/// ButtonConfirm is 434 rather than the next number after 432.
	/// </summary>
	LabelButtonConfirm			= (int) 434,			// 확인
};

public enum emCPopupCouponManagerTextData
{
	Title						= (int) 473,			// 이벤트 발생 안내
	Text						= (int) 474,			// 쿠폰번호 입력하세요
	ButtonAccept				= (int) 475,			// 교환하기,
	ButtonConfirm				= (int) 476,			// 확인
	CouponSuccess				= (int) 477,			// 쿠폰교환에 성공하였습니다.
	CouponFailed				= (int) 478,			// 쿠폰이 유효하지 않습니다. 입력된 쿠폰번호를 확인하세요.
};

public enum emCPopupCrownOpenGraphManagerLabel
{
	Text						= (int) 255,
	Yes							= (int) 256,
	MyRank						= (int) 257,
	MyName						= (int) 258,
	MyScore						= (int) 259,
	FriendRank					= (int) 260,
	FriendName					= (int) 261,
	FriendScore					= (int) 262,
	Title						= (int) 332,
};

public enum emCPopupCrownOpenGraphManagerTextData
{
	Share						= (int) 291,
	PopupOpengraphCrown			= (int) 302,
	Title						= (int) 370,
};

public enum emCPopupDownLoadManagerLabel
{
	Title						= (int) 318,
	Text						= (int) 319,
	DownloadText				= (int) 320,
	Button						= (int) 321,
	/// <summary>
	/// Declared last but numbered 326, after the DownloadText and Button values. Enum.GetValues
	/// sorts by number, not by declaration order.
	/// </summary>
	PersentText					= (int) 326,
};

public enum emCPopupDownLoadManagerTextData
{
	Title						= (int) 356,
	Text						= (int) 357,
	DownloadText				= (int) 358,
	Button						= (int) 359,
};

public enum emCPopupEventManagerLabel
{
	DontEventN					= (int) 310,
	ShadowTitle					= (int) 311,
	Description					= (int) 312,
	EventPoint					= (int) 313,
	EventReward					= (int) 415,
};

public enum emCPopupEventManagerTextData
{
	Event						= (int) 348,
	NoEvent						= (int) 349,
	GetTreasure					= (int) 350,
	EventReward					= (int) 456,
};

public enum emCPopupEventRewardInformationLabel
{
	SenToInbox					= (int) 435,
};

public enum emCPopupEventRewardInformationTextData
{
	SendToInBox					= (int) 480,
};

public enum emCPopupEventRewardListLabel
{
	RewardList					= (int) 416,
	EventPoint					= (int) 417,
};

public enum emCPopupEventRewardListTextData
{
	RewardList					= (int) 457,
};

public enum emCPopupFailRouletteLabel
{
	NRouletteButton				= (int) 168,
	/// <summary>
	/// NItemCount0 to NItemCount7 are 169 to 176, so NItemCount0 + i gives slot i for i from 0 to
	/// 7. Adding 8 reaches 177, which has no name here.
	/// </summary>
	NItemCount0					= (int) 169,
	NItemCount1					= (int) 170,
	NItemCount2					= (int) 171,
	NItemCount3					= (int) 172,
	NItemCount4					= (int) 173,
	NItemCount5					= (int) 174,
	NItemCount6					= (int) 175,
	NItemCount7					= (int) 176,
	NCloseButton				= (int) 322,
	NRetryMsg					= (int) 323,
	NRetryButton				= (int) 324,
	NRetryPrice					= (int) 325,
};

public enum emCPopupFailRouletteTextData
{
	Start						= (int) 330,
	Stop						= (int) 331,
	Close						= (int) 360,
	Retry						= (int) 361,
	RetryMsg					= (int) 362,
	Get							= (int) 363,
};

public enum emCPopupFeedResultLabel
{
	NBigMsg						= (int) 299,
	NMsg						= (int) 300,
	NButton						= (int) 301,
	Title						= (int) 302,
	NItemCount					= (int) 303,
};

public enum emCPopupFeedResultTextData
{
	Congratulation				= (int) 337,
	GetReward					= (int) 338,
	Posting						= (int) 339,
	Fail						= (int) 340,
	OneMore						= (int) 341,
	Ok							= (int) 342,
};

public enum emCPopupFeedStartLabel
{
	Msg							= (int) 296,
	NButton						= (int) 297,
	Title						= (int) 298,
	FriendName					= (int) 364,
};

public enum emCPopupFeedStartTextData
{
	SearchFriend				= (int) 332,
	RemoveFriend				= (int) 333,
	Start						= (int) 334,
	Remove						= (int) 335,
	Select						= (int) 336,
	Lose						= (int) 412,
};

public enum emCPopupGetHeartLabel
{
	OK							= (int) 54,
	Text						= (int) 55,
};

public enum emCPopupGetHeartTextData
{
	RewardHeart					= (int) 27,
};

public enum emCPopupGetItemLabel
{
	NCount						= (int) 166,
	NButton						= (int) 167,
	Title						= (int) 359,
};

public enum emCPopupGetItemTextData
{
	Ok							= (int) 115,
	Title						= (int) 395,
};

public enum emCPopupGiftListManagerLabel
{
	/// <summary>
	/// ItemCount1 to ItemCount4 are 246 to 249, and InviteCount1 starts at 250. Stepping one past
	/// ItemCount4 (ItemCount1 + 4) lands on InviteCount1.
	/// </summary>
	ItemCount1					= (int) 246,
	ItemCount2					= (int) 247,
	ItemCount3					= (int) 248,
	ItemCount4					= (int) 249,
	InviteCount1				= (int) 250,
	InviteCount2				= (int) 251,
	InviteCount3				= (int) 252,
	InviteCount4				= (int) 253,
	InviteFriendCount			= (int) 254,
	Title						= (int) 391,
};

public enum emCPopupGiftListManagerTextData
{
	GiftAdd						= (int) 238,
	FriendsAdded				= (int) 239,
	Title						= (int) 438,
};

public enum emCPopupInGameSettingManagerLabel
{
	SensitivityText				= (int) 56,
	MusicText					= (int) 57,
	SoundText					= (int) 58,
	AlertText					= (int) 59,
	MusicOnText					= (int) 60,
	MusicOffText				= (int) 61,
	SoundOnText					= (int) 62,
	SoundOffText				= (int) 63,
	AlertOnText					= (int) 64,
	AlertOffText				= (int) 65,
	MusicOnOffText				= (int) 66,
	SoundOnOffText				= (int) 67,
	AlertOnOffText				= (int) 68,
	ChangeBGM					= (int) 69,
	Title						= (int) 334,
};

public enum emCPopupInGameSettingManagerTextData
{
	BGM							= (int) 28,
	Sound						= (int) 30,
	Alram						= (int) 32,
	Control						= (int) 34,
	ON							= (int) 145,
	OFF							= (int) 147,
	Title						= (int) 373,
};

public enum emCPopupInviteFriendManagerLabel
{
	Text						= (int) 188,
	ButtonInvite				= (int) 189,
	ButtonSelectAll				= (int) 190,
	Connect						= (int) 191,
	InviteFriendCount			= (int) 192,
	Title						= (int) 372,
};

public enum emCPopupInviteFriendManagerTextData
{
	Invite						= (int) 128,
	SelectAll					= (int) 133,
	Connect						= (int) 136,
	InviteText					= (int) 185,
	FriendsAdded				= (int) 240,
	DonotCountInvite			= (int) 284,
	ADD							= (int) 424,
};

public enum emCPopupInviteRewardManagerLabel
{
	ItemCount1					= (int) 177,
	ButtonText					= (int) 178,
	Text						= (int) 179,
	Text2						= (int) 180,
	Title						= (int) 358,
};

public enum emCPopupInviteRewardManagerTextData
{
	Ok							= (int) 116,
	InviteReward				= (int) 234,
	InviteRewardMailBox			= (int) 236,
	Title						= (int) 394,
};

public enum emCPopupLanguageManagerLabel
{
	/// <summary>
	/// The Label and TextData enums of a popup use different numbers (Title is 314 here and 351 in
	/// emCPopupLanguageManagerTextData), so a value of one cannot be cast into the other.
	/// </summary>
	Title						= (int) 314,
	Text						= (int) 315,
	Button						= (int) 316,
};

public enum emCPopupLanguageManagerTextData
{
	Title						= (int) 351,
	Text						= (int) 352,
	Button						= (int) 353,
};

public enum emCPopupMailManagerLabel
{
	NoMessage					= (int) 164,
	RequestCount				= (int) 165,
	/// <summary>
	/// Title is 373, between RequestCount (165) and the button members (385 to 390). Its position
	/// in the declaration does not affect its number.
	/// </summary>
	Title						= (int) 373,
	ButtonGiftC					= (int) 385,
	ButtonGiftB					= (int) 386,
	ButtonRequestC				= (int) 387,
	ButtonRequestB				= (int) 388,
	BarGift						= (int) 389,
	BarRequest					= (int) 390,
};
