/// <summary>
/// Shared enums for game state, items, missions, pushes, locales and logging. Several enums give
/// two or more names to one value, which makes those names aliases: a switch can list only one of
/// them, and ToString on that value may print any of them. Many enums end in a SIZE or Size member;
/// in most of them it equals the number of distinct values, which in the 1-based item sub-type
/// enums is also the last value.
/// </summary>
public enum emCharacterListChoiceState
{
	DeSelect = 0,
	Select = 1,
}

/// <summary>
/// Uses the same Fail, Success and Start values as emCostumeResult.
/// </summary>
public enum emCharacterListResult
{
	Fail = 0,
	Success = 1,
	Start = 2,
}

/// <summary>
/// Matches emCostumeSlotState value for value.
/// </summary>
public enum emCharacterListSlotState
{
	Empty = 0,
	Exist = 1,
	Lock = 2,
}

public enum emCharacterListState
{
	CharacterList = 0,
	Sticker = 1,
	Size = 2,
}

/// <summary>
/// Thirteen names numbered 0 to 12 in declaration order.
/// </summary>
public enum emCharacterNameData
{
	Kevin = 0,
	Constantine = 1,
	Frogi = 2,
	Sedna = 3,
	FoamClown = 4,
	Singh = 5,
	Jellyish = 6,
	Stephanie = 7,
	Flora = 8,
	Adil = 9,
	Tedpoli = 10,
	Jellybi = 11,
	BabyFlora = 12,
}

public enum emCommonPopupType
{
	emSendHeart = 0,
	emInviteFriend = 1,
	emWakeup = 2,
	emBlock = 3,
}

public enum emConnectPopup
{
	Offline = 0,
	Facebook = 1,
}

public enum emCostumeChoiceState
{
	DeSelect = 0,
	Select = 1,
}

public enum emCostumeGainType
{
	Shop = 0,
	Daily = 1,
	Boss = 2,
	Event = 3,
}

public enum emCostumeResult
{
	Fail = 0,
	Success = 1,
	Start = 2,
}

public enum emCostumeSlotState
{
	Empty = 0,
	Exist = 1,
	Lock = 2,
}

/// <summary>
/// Same eight codes and values as emFaceBook, with SIZE 7 counting LOGIN_OK to NETWORK_ERROR.
/// </summary>
public enum emDevice
{
	emDevice_LOGIN_OK = 0,
	emDevice_INVALID_TOKEN = 1,
	emDevice_USER_CANCELED = 2,
	emDevice_ACCOUNT_SIGNIN = 3,
	emDevice_DEVICE_SIGNIN = 4,
	emDevice_NO_ACCOUNTS = 5,
	emDevice_NETWORK_ERROR = 6,
	emDevice_SIZE = 7,
}

public enum emDeviceOrientation
{
	PortraitView = 0,
	LandscapeView = 1,
	Size = 2,
}

public enum emDressDealType
{
	Free = 0,
	Buy = 1,
	Sell = 2,
	Slot = 3,
	Equip = 4,
	Init = 5,   // 첫 코스튬 동기화
}

/// <summary>
/// Values rise strictly from None 0 to Marvelous 40; emEncourageStateScore below uses the same
/// member names with values from 0 to 13000.
/// </summary>
public enum emEncourageState
{
	emEncourageStateNone = 0,
	emEncourageStateWow = 6,
	emEncourageStateGreat = 12,
	emEncourageStateAmazing = 20,
	emEncourageStateUnbelievable = 28,
	emEncourageStateMarvelous = 40,
}

public enum emEncourageStateScore
{
	emEncourageStateNone = 0,
	emEncourageStateWow = 3000,
	emEncourageStateGreat = 5000,
	emEncourageStateAmazing = 7000,
	emEncourageStateUnbelievable = 10000,
	emEncourageStateMarvelous = 13000,
}

public enum emEventContentType
{
	Image = 0,
	Spine = 1,
	Costume = 2,
	CharactetBuy = 3,
	Shop = 4,
	PanPage = 5,
	SnapShot = 6,
}

public enum emFaceBook
{
	emFaceBook_LOGIN_OK = 0,
	emFaceBook_INVALID_TOKEN = 1,
	emFaceBook_USER_CANCELED = 2,
	emFaceBook_ACCOUNT_SIGNIN = 3,
	emFaceBook_DEVICE_SIGNIN = 4,
	emFaceBook_NO_ACCOUNTS = 5,
	emFaceBook_NETWORK_ERROR = 6,
	emFaceBook_SIZE = 7,
}

/// <summary>
/// CDN, TYPE1 and connectDataCDN all equal 0, so ToString on 0 may return any of the three; from
/// InitDraveLio on, each name has its own number from 1 to 14.
/// </summary>
public enum emFailedConnectPopup
{
	CDN = 0,
	TYPE1 = 0,
	connectDataCDN = 0,
	InitDraveLio = 1,
	SignIn = 2,
	GetFacebookUser = 3,
	GetFacebookBuddy = 4,
	GetFacebookBuddyNotGame = 5,
	GetFacebookTagBuddy = 6,
	SignInFacebook = 7,
	SelectChannelConnectOption = 8,
	TYPE1002 = 9,
	GetQQUser = 10,
	GetQQBuddy = 11,
	GetWXUser = 12,
	GetWXBuddy = 13,
	GetFacebookInviters = 14,
}

public enum emFlyItemState
{
	emFlyItemStateIdle = 0,
	emFlyItemStateFlying = 1,
	emFlyItemStateDestory = 2,
	emFlyItemStateSize = 2,
}

/// <summary>
/// emFlyTypeNone and emFlyType_none share 0; SIZE 5 counts the distinct values 0 to 4.
/// </summary>
public enum emFlyType
{
	emFlyTypeNone = 0,
	emFlyType_none = 0,
	emFlyTypeBubble = 1,
	emFlyTypeRainBowBall = 2,
	emFlyTypeGhost = 3,
	emFlyTypeBrick = 4,
	emFlyTypeSize = 5,
}

public enum emFragmentType
{
	emFragmentType_choco = 0,
	emFragmentType_lock = 1,
	emFragmentType_ball = 2,
	emFragmentType_ice = 3,
	emFragmentType_brick = 4,
	emFragmentType_Star = 5,
	emFragmentType_Secret = 6,
	emFragmentType_Oil = 7,
	emFragmentType_BrickFactoryBlock = 8,
	emFragmentType_Oil2 = 9,
	emFragmentType_SpideWeb = 10,
	emFragmentType_Honey = 11,
	emFragmentType_Statue = 12,
	emFragmentType_SIZE = 13,
}

/// <summary>
/// Heart states use 0 to 3 and wake-up states use 11 and 12, leaving 4 to 10 unassigned.
/// </summary>
public enum emFriendState
{
	MESSAGEBLOCK = 0,
	HEARTWAIT = 1,
	HEARTPOSSIBLE = 2,
	HEARTBLOCK = 3,
	WAKEUPWAIT = 11,
	WAKEUPPOSSIBLE = 12,
}

/// <summary>
/// Three spellings of none share 0; SIZE 6 counts the distinct values 0 to 5.
/// </summary>
public enum emFxBoom
{
	emFxBoom_none = 0,
	emFxBoom_None = 0,
	emFxBoomTypeNone = 0,
	emFxBoom_leftRight = 1,
	emFxBoom_upDown = 2,
	emFxBoom_cross = 3,
	emFxBoom_AIFish = 4,
	emFxBoom_AIFishFxOne = 5,
	emFxBoom_SIZE = 6,
}

/// <summary>
/// Move, Count, Block and stage all equal 0, so they cannot be told apart at run time; Time is the
/// only other value, and SIZE 2 counts the two.
/// </summary>
public enum emGameType
{
	emGameType_Move = 0,
	emGameType_Count = 0,  //블록의 갯수
	emGameType_Block = 0,
	stage = 0,
	emGameType_Time = 1,
	emGameType_SIZE = 2,
}

/// <summary>
/// Each suffix n maps to 20 plus n; for example, emHelpTextData_3 is 23.
/// </summary>
public enum emHelpTextData
{
	emHelpTextData_0 = 20,
	emHelpTextData_1 = 21,
	emHelpTextData_2 = 22,
	emHelpTextData_3 = 23,
}

public enum emInfiniteButton
{
	Button = 0,
	Effect = 1,
}

/// <summary>
/// Codes line up with the emItemType bases plus sub-type values. InGame_ButterFly 151 is
/// emItemType_InGameItem 150 plus emItemTypeInGame_ButterFly 1, and Episode_OpenKey 553 is 550 plus
/// emItemTypeEpisode_OpenKey 3. Continue codes add ten for each sub-type after the first plus the
/// number in the name, so Continue_ResetCountBomb2 is 200 + 10 + 2 = 212.
/// </summary>
public enum emItemCode
{
	Equip_AdditionalMove = 101,
	Equip_VerticalThunderBlocks = 102,
	Equip_AdditionalTime = 103,
	InGame_ButterFly = 151,
	Ingame_Hammer = 152,
	InGame_MagicBrush = 153,
	InGame_UnequipMagic = 154,
	Infinity_1Ton = 161,
	Infinity_ButterFly = 162,
	Continue_AdditionalMove1 = 201,
	Continue_AdditionalMove2 = 202,
	Continue_AdditionalMove3 = 203,
	Continue_ResetCountBomb1 = 211,
	Continue_ResetCountBomb2 = 212,
	Continue_ResetCountBomb3 = 213,
	Continue_AdditionalTime = 223,
	BossHP_DecreaseBossHealth1 = 251,
	BossHP_DecreaseBossHealth2 = 252,
	Goods_Ruby = 501,
	Goods_Gold = 502,
	Goods_Heart = 503,
	Goods_EventPoint = 504,
	Goods_Key = 505,
	Request_Heart = 513,
	Request_Ticket = 515,
	Goods_CanvasHeart = 523,
	Goods_InfinityHeart = 533,
	Episode_OpenRuby = 551,
	Episode_OpenTime = 552,
	Episode_OpenKey = 553,
	BuyRuby_10 = 601,
	BuyRuby_53 = 602,
	BuyRuby_110 = 603,
	BuyRuby_345 = 604,
	BuyRuby_600 = 605,
	BuyRuby_1300 = 606,
	BuyGold_1000 = 610,
	BuyGold_3150 = 611,
	BuyGold_6600 = 612,
	BuyGold_11500 = 613,
	BuyGold_36000 = 614,
	BuyGold_65000 = 615,
	BuyHeart_5 = 620,
	CompensationBox_Gold = 651,
	CompensationBox_Silver = 652,
	CompensationBox_Normal = 653,
	BossCostume_01 = 1921,
	BossCostume_02 = 1922,
	BossCostume_03 = 1923,
	BossCostume_04 = 1924,
}

public enum emItemEventType
{
	NoEvent = 0,
	Monthly = 1,
	Package = 2,
}

/// <summary>
/// Bases are spaced so that each range holds its item codes; for example, codes 151 to 154 fall
/// between InGameItem 150 and InfinityItem 160, and BuyRuby codes 601 to 606 fall below BuyGold
/// 610.
/// </summary>
public enum emItemType
{
	emItemType_EquipItem = 100,
	emItemType_InGameItem = 150,
	emItemType_InfinityItem = 160,
	emItemType_ContinueItem = 200,
	emItemType_BossHpItem = 250,
	emItemType_MagicCardItem = 300,
	emItemType_GoodsItem = 500,
	emItemType_EpisodeItem = 550,
	emItemType_BuyRuby = 600,
	emItemType_BuyGold = 610,
	emItemType_BuyHeart = 620,
	emItemType_CompensationItem = 650,
}

/// <summary>
/// SIZE equals the member count, which for these 1-based values is also the last member. The other
/// item sub-type enums below follow the same pattern except Equip, which starts at Empty 0, so its
/// SIZE of 4 is one past its last member.
/// </summary>
public enum emItemTypeBossHp
{
	emItemTypeBossHp_Decrease10 = 1,
	emItemTypeBossHp_Decrease20 = 2,
	emItemTypeBossHp_SIZE = 2,
}

public enum emItemTypeCompensation
{
	emItemTypeCompensation_Gold = 1,
	emItemTypeCompensation_Magic = 2,
	emItemTypeCompensation_Heart = 3,
	emItemTypeCompensation_Bonus = 4,
	emItemTypeCompensation_SIZE = 4,
}

public enum emItemTypeContinue
{
	emItemTypeContinue_AdditionalMove = 1,
	emItemTypeContinue_ResetCountBomb = 2,
	emItemTypeContinue_AdditionalTime = 3,
	emItemTypeContinue_SIZE = 3,
}

public enum emItemTypeEpisode
{
	emItemTypeEpisode_OpenRuby = 1,
	emItemTypeEpisode_OpenTime = 2,
	emItemTypeEpisode_OpenKey = 3,
	emItemTypeEpisode_SIZE = 3,
}

public enum emItemTypeEquip
{
	emItemTypeEquip_Empty = 0,
	emItemTypeEquip_AdditionalMove = 1,
	emItemTypeEquip_VerticalThunderBlock = 2,
	emItemTypeEquip_AdditionalTime = 3,
	emItemTypeEquip_SIZE = 4,
}

public enum emItemTypeGoods
{
	emItemTypeGoods_Ruby = 1,
	emItemTypeGoods_Gold = 2,
	emItemTypeGoods_Heart = 3,
	emItemTypeGoods_SIZE = 3,
}

public enum emItemTypeInGame
{
	emItemTypeInGame_ButterFly = 1,
	emItemTypeInGame_MagicHammer = 2,
	emItemTypeInGame_MagicBrush = 3,
	emItemTypeInGame_UnequipMagic = 4,
	emItemTypeInGame_SIZE = 4,
}

public enum emKakaoAchiRewardState
{
	Progress = 0,
	Done = 1,
	Rewarded = 2,
}

public enum emKakaoAchiType
{
	DAILY = 0,
	MAIN = 1,
	BONUS = 2,
}

/// <summary>
/// SIZE 8 counts Ice 0 to CellBlock 7.
/// </summary>
public enum emLayerImgInfo
{
	emLayerImgInfo_Ice = 0,
	emLayerImgInfo_Choco = 1,
	emLayerImgInfo_Secret = 2,
	emLayerImgInfo_Bubble = 3,
	emLayerImgInfo_Ghost = 4,
	emLayerImgInfo_Fire = 5,
	emLayerImgInfo_Boy = 6,
	emLayerImgInfo_CellBlock = 7,
	emLayerImgInfo_SIZE = 8,
}

public enum emLayerIndex
{
	emLayerIndexNone = 0,
	emLayerIndexLayer1 = 1,
	emLayerIndexLayer2 = 2,
	emLayerIndexBgLayer3 = 3,
	emParticleLayer = 4,
}

/// <summary>
/// SIZE 3 counts Idle, HpDowning and Destorying.
/// </summary>
public enum emLayerState
{
	emLayerState_Idle = 0,
	emLayerState_HpDowning = 1,
	emLayerState_Destorying = 2,
	emLayerState_SIZE = 3,
}

/// <summary>
/// FRIENDLIST and FRIENDINFO both equal 0 and cannot be told apart once stored.
/// </summary>
public enum emListItemType
{
	FRIENDLIST = 0,
	FRIENDINFO = 0,
	FRIENDINVITE = 1,
	FRIENDREQUESTKEY = 2,
	FRIENDREQUESTHEART = 3,
}

public enum emListRankingType
{
	FRIEND = 0,
	GAME = 1,
}

public enum emLocalPushID
{
	emLocalPushID_COOLTIMESPRAY = 0,
	emLocalPushID_COOLTIMEHAMMER = 1,
	emLocalPushID_COOLTIMEHOLD = 2,
	emLocalPushID_COOLTIMEDISJOINT = 3,
	emLocalPushID_COOLTIMEHEART = 4,
	emLocalPushID_COOLTIMEEPISODE = 5,
	emLocalPushID_NOGAME24HOURS = 6,
	emLocalPushID_NOGAME72HOURS = 7,
	emLocalPushID_NOGAME168HOURS = 8,
	emLocalPushID_NOGAME192HOURS = 9,
	emLocalPushID_NOGAME240HOURS = 10,
	emLocalPushID_NOGAME336HOURS = 11,
	emLocalPushID_NOGAME72HOURSRUBY = 12,
	emLocalPushID_NOGAME168HOURSRUBY = 13,
	emLocalPushID_SIZE = 11,
}

/// <summary>
/// Text ids are not contiguous: the cool-time entries run 101 to 106, the no-game ones 177 to 179
/// and 227 to 228, and FirstFacebookLoginPush is 299.
/// </summary>
public enum emLocalPushTextData
{
	emLocalPushTextData_COOLTIMESPRAY = 101,
	emLocalPushTextData_COOLTIMEHAMMER = 102,
	emLocalPushTextData_COOLTIMEHOLD = 103,
	emLocalPushTextData_COOLTIMEDISJOINT = 104,
	emLocalPushTextData_COOLTIMEHEART = 105,
	emLocalPushTextData_COOLTIMEEPISODE = 106,
	emLocalPushTextData_NOGAME12HOURS = 177,
	emLocalPushTextData_NOGAME24HOURS = 178,
	emLocalPushTextData_NOGAME72HOURS = 179,
	emLocalPushTextData_NOGAME24HOURSRUBY = 227,
	emLocalPushTextData_NOGAME72HOURSRUBY = 228,
	FirstFacebookLoginPush = 299,
}

/// <summary>
/// Language members EN to TR take 0 to 13 in declaration order, and SIZE 14 counts them.
/// </summary>
public enum emLocationInfo
{
	EN = 0,
	ZH = 1,
	KO = 2,
	FR = 3,
	DE = 4,
	IT = 5,
	ID = 6,
	JA = 7,
	PT = 8,
	RU = 9,
	ES = 10,
	TH = 11,
	TW = 12,
	TR = 13,
	SIZE = 14,
	/// <summary>
	/// Text tables are sized by Max and filled up to Max - 2, so Max is one past TR. The region
	/// names below are the asset-bundle regions CFileManger seeds. They take numbers of their own
	/// rather than sharing a language's number, because the language names are read back with
	/// ToString (bundle and locale codes) and a shared number could print the region name. The
	/// numbers 16 to 23 themselves are a guess.
	/// </summary>
	emLocationInfo_Max = 15,
	KOREA = 16,
	VIETNAMESE = 17,
	INDIA = 18,
	GUINEAS = 19,
	EUROPE = 20,
	PORTUGAL = 21,
	JAPAN = 22,
	SOUTHAMERICA = 23,
}

/// <summary>
/// Members are not declared in numeric order; sorted by value they run Account 1, Character 5,
/// Reward 100, BuyCash 200, Game 300, Item 400, Invite 600, EventLog 800, MailBox 900 and SocialLog
/// 1000.
/// </summary>
public enum emLogID
{
	Account = 1,
	BuyCash = 200,
	Game = 300,
	Item = 400,
	Character = 5,
	Invite = 600,
	EventLog = 800,
	MailBox = 900,
	SocialLog = 1000,
	Reward = 100,
}

public enum emMailType
{
	RECEIVE = 0,
	RECEIVEALL = 1,
	SEND = 2,
	WAKEUP = 3,
	INVITE = 4,
	REQUESTKEY = 5,
	BOASTSCORE = 6,
	BOASTLEVEL = 7,
	BOASTEPISODE = 8,
}

/// <summary>
/// MISSIONSIZE 29 counts allClear 0 through bearCount 28.
/// </summary>
public enum emMissionType
{
	allClear = 0,
	popTotal = 1,
	popBlue = 2,
	popPurple = 3,
	popYellow = 4,
	popRed = 5,
	popGreen = 6,
	popPink = 7,
	popBlack = 8,
	popStone = 9,
	popDefense = 10,
	popFruit = 11,
	popBook = 12,
	popIce = 13,
	popChoco = 14,
	popGhost = 15,
	popGhostMax = 16,
	popRainbow = 17,
	fruitBlue = 18,
	fruitPurple = 19,
	fruitYellow = 20,
	fruitRed = 21,
	fruitGreen = 22,
	fruitOrange = 23,
	fishStripe = 24,
	fishStripe0 = 25,
	fishStripe1 = 26,
	fishStripe3 = 27,
	bearCount = 28,
	MISSIONSIZE = 29,
}

/// <summary>
/// Empty is -1, so default(emMissonType), and any field left unset, holds allBlockDestory (0), not
/// Empty.
/// </summary>
public enum emMissonType
{
	emMissonType_Empty = -1,
	emMissonType_allBlockDestory = 0,
	emMissonType_BLUE_BlockDestory = 1,
	emMissonType_PURPLE_BlockDestory = 2,
	emMissonType_YELLOW_BlockDestory = 3,
	emMissonType_RED_BlockDestory = 4,
	emMissonType_GREEN_BlockDestory = 5,
	emMissonType_PINK_BlockDestory = 6,
	emMissonType_BLACK_BlockDestory = 7,
	emMissonType_Brick_Destory = 8,
	emMissonType_Lock_Destory = 9,
	emMissonType_Ball_Destory = 10,
	emMissonType_Star_Destory = 11,
	emMissonType_Ice_Destory = 12,
	emMissonType_Choco_Destory = 13,
	emMissonType_Ghost_Destory = 14,
	emMissonType_RainBow_Destory = 15,
	emMissonType_Score = 16,
	emMissonType_Boss = 17,
	emMissonType_AllBlockClear = 18,
	emMissonType_Ball_BLUE = 19,
	emMissonType_Ball_PURPLE = 20,
	emMissonType_Ball_YELLOW = 21,
	emMissonType_Ball_RED = 22,
	emMissonType_Ball_GREEN = 23,
	emMissonType_Ball_PINK = 24,
	emMissonType_Cell_BLUE = 25,
	emMissonType_Cell_PURPLE = 26,
	emMissonType_Cell_YELLOW = 27,
	emMissonType_Cell_RED = 28,
	emMissonType_Cell_GREEN = 29,
	emMissonType_Cell_PINK = 30,
	emMissonType_Relay_Destroy = 31,
	emMissonType_Fish = 32,
	emMissonType_FishOne = 33,
	emMissonType_FishThree = 34,
	emMissonType_Bear = 35,
	emMissonType_FishAll = 36,
	emMissonType_MacthBlock = 37,
	emMissonType_HoneyBlock = 38,
	emMissonType_Statue = 39,
	emMissonType_SIZE = 42,
}

/// <summary>
/// None is 0, so a default value means no money type.
/// </summary>
public enum emMoneyType
{
	None = 0,
	Gold = 1,
	Ruby = 2,
}
