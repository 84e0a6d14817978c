/*
 * Holds one stage's play settings and live counters, plus three classes of fixed key and name
 * strings. mcd_PlayInfo's constructor sizes the main board layers, the per-type delete counters
 * and the block-rate arrays from its field defaults, and opens one protected value through
 * NMSSSV.CNmssSvWrapper. The InitLine3Data, InitSlideBlock and InitBgLayerData methods later
 * allocate the arrays for other board layouts, each sized from its arguments. DestoryData releases
 * the protected value and drops most array references, so it must come last. mcd_PlayerPreKeys,
 * mcd_JsonKeys and mcd_SortingLayrerInfo only carry string fields.
 */
using UnityEngine;

public class mcd_PlayInfo
{
	/**
     * PlayData에서 사용하는 Class.
     * 스테이지의 기본 정보.
     */
	//==================================================
	public int m_nMissionStatueClearNum = 0; // 임무 석상 클리어 필요한 갯수(0이상이면 사용)
	public int m_nBlockMakePreBlink = 0;	//블럭 생성전 반짝임
	public int m_nMissionMatchBlock = 0;	//매치에 필요한 블럭
	public int m_nMissionHoneyGom = 0;
	public int m_nRailTurn = 0;				//기관차 턴
	public int m_nRailLine = 0;				//기관차 열
	public int m_nRailMission = 0;			//기관차 임무카운트
	public int m_nBearCount = 0;			//곰 갯수
	public int m_nFish = 0;						//임무_물고기 전체 갯수
	public int m_nFishOne = 0;					//임무_물고기 1단계 갯수
	public int m_nFishThree = 0;				//임무_몰고기 3단계 갯수
	public int m_nFishAll = 0;					//임무_몰고기 올 갯수
	public int m_nWaterStartY = 0;
	//===========================================================
	public mst_LayerInfo[] stZone1;
	public mst_LayerInfo[] stZone2;
	public mst_LayerInfo[] stZone3;

	/// <summary>
	/// Stays null until InitBgLayerData runs. Its length comes from that call's argument, not from
	/// numShells.
	/// </summary>
	public mst_LayerInfo[] stZoneBg1;
	public mst_LayerInfo[] stZoneBg2;
	public mst_LayerInfo[] stZoneBg3;

	/// <summary>
	/// Stays null until InitSlideBlock runs. stSlideZoneType gets one entry per count, while each
	/// of the six layer arrays below gets count × line entries.
	/// </summary>
	public mst_BlockZoneType[] stSlideZoneType;
	public mst_LayerInfo[] stSlideZone1;
	public mst_LayerInfo[] stSlideZone2;
	public mst_LayerInfo[] stSlideZone3;
	
	public mst_LayerInfo[] stSlideZoneBg1;
	public mst_LayerInfo[] stSlideZoneBg2;
	public mst_LayerInfo[] stSlideZoneBg3;

	/// <summary>
	/// Stays null until InitLine3Data runs, which also sets the width, height, shell count and
	/// stage type below.
	/// </summary>
	public mst_LayerInfo[] stLine3Zone1;
	public mst_LayerInfo[] stLine3Zone2;
	public mst_LayerInfo[] stLine3Zone3;
	public int m_nLine3Width = 0;
	public int m_nLine3Height = 0;
	public int m_nLine3ShellCount = 0;
	public int m_nNewStageType = 0;
	//slide
	public int m_nBaseX = 9;
	public int m_nBaseY = 12;
	public int m_nSlideLine = 9;
	// game info
	public int numShells = 108;
	/// <summary>
	/// Private, and used only to size npDeleteBlock and npDeleteBlockMax. Both arrays therefore
	/// start with 34 slots, indexed 0 to 33.
	/// </summary>
	private int numBlocks = 34;
	/// <summary>
	/// Gives the length of both npLineupBlockRate and npNextBlockRate. numDropBlocks gives the
	/// length of npBlockRandom, and numFruit gives the length of the two fruit delete arrays.
	/// </summary>
	public int numDownUpBlock = 9;
	public int numDropBlocks = 7;
	public int numFruit = 6;
	public int nNewDropType = 4;
	public int nNewDropColor = 3;

	public int nContinue = 0;

	/// <summary>
	/// These boss values all start at -1, except numBossStageType, which defaults to 0. numBossHp
	/// is also reachable through S_numBossHp.
	/// </summary>
	public int numBossStartTalkIndex = -1;
	public int numBossStageType;
	public int numBossIndex = -1;
	public int numSkinType = -1;
	public int numBossHp = -1;
	
	/// <summary>
	/// Holds the value returned by CNmssSvWrapper.ctsvar in Init_SecureVar, not the count itself.
	/// It is read and written only through S_nCloseTotalDelete and passed to rlsvar in DestoryData.
	/// </summary>
	long nCloseTotalDelete;
  	/// <summary>
  	/// Never touches the field as a number. The getter passes the stored long to getnvl and casts
  	/// the result to int, and the setter hands the same long and the new value to setnvl.
  	/// </summary>
  	public int S_nCloseTotalDelete
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(nCloseTotalDelete); }
		set { NMSSSV.CNmssSvWrapper.setnvl(nCloseTotalDelete, value); }
	}
	
	/// <summary>
	/// Writes straight into the private array with no bounds check of its own. An index outside 0
	/// to 33 (for the default size) throws IndexOutOfRangeException, and any call after DestoryData
	/// throws NullReferenceException.
	/// </summary>
	public void S_SetDeleteBlock(int nIndex, int nValue)
	{
		npDeleteBlock[nIndex] = nValue;
	}
	/// <summary>
	/// Same as S_SetDeleteBlock, but for the fruit array, which holds numFruit (6) slots, indexed 0
	/// to 5.
	/// </summary>
	public void S_SetDeleteFruit(int nIndex, int nValue)
	{
		npDeleteFruit[nIndex] = nValue;
	}
	public int S_GetDeleteBlock(int nIndex)
	{
		return npDeleteBlock[nIndex];
	}
	public int S_GetDeleteFruit(int nIndex)
	{
		return npDeleteFruit[nIndex];
	}
	/// <summary>
	/// Returns the current length of the private block array, 34 unless numBlocks is edited.
	/// Callers can loop over S_GetDeleteBlock with it.
	/// </summary>
	public int npDeleteBlockCount()
	{
		return npDeleteBlock.Length;
	}
								  
	/// <summary>
	/// npDeleteBlockMax and npDeleteFruitMax are also public fields, so outside code may replace
	/// them. These accessors and npDeleteBlockMaxCount always act on whichever array is assigned at
	/// call time.
	/// </summary>
	public void S_SetDeleteBlockMax(int nIndex, int nValue)
	{
		npDeleteBlockMax[nIndex] = nValue;
	}
	public void S_SetDeleteFruitMax(int nIndex, int nValue)
	{
		npDeleteFruitMax[nIndex] = nValue;
	}
	public int S_GetDeleteBlockMax(int nIndex)
	{
		return npDeleteBlockMax[nIndex];
	}
	public int S_GetDeleteFruitMax(int nIndex)
	{
		return npDeleteFruitMax[nIndex];
	}
	/// <summary>
	/// Can differ from npDeleteBlockCount once npDeleteBlockMax has been reassigned from outside.
	/// </summary>
	public int npDeleteBlockMaxCount()
	{
		return npDeleteBlockMax.Length;
	}
    /// <summary>
    /// A plain pass-through to numBossHp with no checks, so it reads -1 until something assigns it.
    /// </summary>
    public int S_numBossHp
    { 
        get { return numBossHp; } 
        set { numBossHp = value; } 
    }
	                    						      
	public string strHelp;						  
												  
	public float fLifeTime;						  
	public float fCloseTime;					  
	public int nCloseCombo;                       
	public long lCloseScore;					  
	public int nMaxGhostCount;					  
	public int nGhostMakerCount;				  
	public int nGhostMakerTurn;					  
	public int nGhostTurn;						  
	public int nDropBlockCount;					  
	public bool bNewLineRand;					  
	public float fNewLineTime;					
	public int nNewLineDelete;					
	public int nNewLineBlockCount;
	public int nMaxNextLine;
	public long lStar1;
	public long lStar2;
	public long lStar3;

    public int nStar1GiftType;
    public int nStar2GiftType;
    public int nStar3GiftType;
    public int nStar1GiftCount;
    public int nStar2GiftCount;
    public int nStar3GiftCount; 

	public bool bStartPos;
	public float fDropSpeed;					  // 드랍 속도
	public float fSpeedupTime;					  // 스피드업 시간
	public int nSpeedupDelete;					  // 스피드업 삭제 개수
	public float fSpeedupUnit;					  // 스피드업 배율
	/// <summary>
	/// Only the S_ accessors above reach these two arrays, so their lengths stay fixed from
	/// construction until DestoryData sets them to null.
	/// </summary>
	private int[] npDeleteBlock;
	private int[] npDeleteFruit;
	public int[] npDeleteBlockMax;
	public int[] npDeleteFruitMax;
	public int nQueryType;
	public int nQueryCount;						  // 쿼리카운트
	public int nContinueTypeState;
	public int[] npUseItem;

	public bool m_bEachFruitNew;
	public int[] npLineupBlockRate;
	public int[] npNextBlockRate;
	public int[] npBlockRandom;
    public int[] m_nMultModeClearCount;

	/// <summary>
	/// Sets the size and type fields, then allocates three arrays of nX × nY elements. For example,
	/// nX = 7 and nY = 9 give nAll = 63, three arrays of 63 default elements, and
	/// m_nLine3ShellCount = 63. A negative product makes the allocation throw OverflowException,
	/// and 0 gives empty arrays.
	/// </summary>
	public void InitLine3Data(int nType, int nX, int nY)
	{
		m_nLine3Width = nX;
		m_nLine3Height = nY;
		m_nNewStageType = nType;

		int nAll = nY *nX;

		stLine3Zone1 = new mst_LayerInfo[nAll];
		stLine3Zone2 = new mst_LayerInfo[nAll];
		stLine3Zone3 = new mst_LayerInfo[nAll];

		m_nLine3ShellCount = nAll;
	}

	/// <summary>
	/// line replaces m_nSlideLine. For example, nCount = 12 and line = 9 give one type array of 12
	/// and six layer arrays of 108, three for blocks and three for backgrounds. Calling it again
	/// throws away all earlier slide arrays.
	/// </summary>
	public void InitSlideBlock(int nCount, int line)
	{
		m_nSlideLine = line;
		int nAll = nCount * line;
		stSlideZoneType = new mst_BlockZoneType[nCount];
		stSlideZone1 = new mst_LayerInfo[nAll];
		stSlideZone2 = new mst_LayerInfo[nAll];
		stSlideZone3 = new mst_LayerInfo[nAll];

		stSlideZoneBg1 = new mst_LayerInfo[nAll];
		stSlideZoneBg2 = new mst_LayerInfo[nAll];
		stSlideZoneBg3 = new mst_LayerInfo[nAll];
	}

	/// <summary>
	/// Replaces all three background arrays with new ones of nCount default elements each, dropping
	/// whatever they held before.
	/// </summary>
	public void InitBgLayerData(int nCount)
	{
		stZoneBg1 = new mst_LayerInfo[nCount];
		stZoneBg2 = new mst_LayerInfo[nCount];
		stZoneBg3 = new mst_LayerInfo[nCount];
	}
											   
	/// <summary>
	/// Called from the constructor. Its result is the handle that S_nCloseTotalDelete later passes
	/// to getnvl and setnvl.
	/// </summary>
	private void Init_SecureVar()
	{
		nCloseTotalDelete	= NMSSSV.CNmssSvWrapper.ctsvar(eSecureVariable.PT_CloseTotalDelete);
	}
	
	/// <summary>
	/// Pairs with Init_SecureVar and is called only from DestoryData.
	/// </summary>
	private void Release_SecureVar()
	{
		NMSSSV.CNmssSvWrapper.rlsvar(nCloseTotalDelete);
	}

	/// <summary>
	/// Sizes every array from the field defaults above, which are already set when this body runs.
	/// </summary>
	public mcd_PlayInfo()
	{
		stZone1 = new mst_LayerInfo[numShells];
		stZone2 = new mst_LayerInfo[numShells];
		stZone3 = new mst_LayerInfo[numShells];

		npDeleteBlock		= new int[numBlocks];
		npDeleteBlockMax	= new int[numBlocks];
		npDeleteFruit		= new int[numFruit];
		npDeleteFruitMax	= new int[numFruit];

		// Runs before any outside code can use S_nCloseTotalDelete, since the constructor finishes
		// first.
		Init_SecureVar();

		npLineupBlockRate	 = new int[numDownUpBlock];
		npNextBlockRate		 = new int[numDownUpBlock];
		npBlockRandom		 = new int[numDropBlocks];

        // The two JSON arrays start out null and stay null until something outside this class
        // assigns them.
        jaNewBlockType = null;
        jaNewBlockColor = null;
    }
	/// <summary>
	/// Must be the last call on the instance. Afterwards the delete-counter accessors and the count
	/// methods throw NullReferenceException, and no method here allocates those arrays again.
	/// </summary>
	public void DestoryData()
	{
		// Runs before the references are cleared, while the handle is still intact.
		Release_SecureVar();
		
		stZone1						= null;
		stZone2						= null;
		stZone3 					= null;
		stZoneBg1					= null;
		stZoneBg2					= null;

		npDeleteBlock				= null;
		npDeleteBlockMax			= null;
		npDeleteFruit				= null;
		npDeleteFruitMax			= null;

		npLineupBlockRate			= null;
		npNextBlockRate				= null;
		npBlockRandom				= null;
		npUseItem					= null;
        m_nMultModeClearCount       = null;
        jaNewBlockType              = null;
        jaNewBlockColor             = null;

        stLine3Zone1				= null;
		stLine3Zone2				= null;
		stLine3Zone3				= null;
	}

    /////////////////////////////////////////////////////
	public SimpleJSON.JSONArray jaNewBlockType;
	public SimpleJSON.JSONArray jaNewBlockColor;
    /////////////////////////////////////////////////////
}
/*====================================================================================================
	데이터 프리팹 키값
  ====================================================================================================*/
public class mcd_PlayerPreKeys
{
	/// <summary>
	/// Every key here is an instance field, not a const, so callers need an object of this class to
	/// read it. Two different fields must not share a value, or they would point at the same stored
	/// entry.
	/// </summary>
	public	string	strKey_SoundsAsset = "GlobalSoundsAsset";	// 사운드 Json 에셋 파일 다운로드 여부
	public	string	strKey_TemplateAsset = "GlobalTemplateAsset";	// 공용화 템플릿 Json 에셋 다운로드 여부
	public	string	strKey_SpineAsset = "GlobalSpineAsset";	// 스파인 빈 Json 에셋 다운로드 여부
	public	string	strKey_FontsAsset = "GlobalFontsAsset";	// 폰트 이미지/Json 에셋 다운로드 여부
	public	string	strKey_StageAsset = "GlobalStageAsset";	// 스테이지 데이터 다운로드 여부
	public	string	strKey_PrologueAsset = "GlobalPrologueAsset";	// 프로필로그 데이터 다운로드 여부
	public	string	strKey_StageVersion = "GlobalStageVersion";	// 스테이지 로컬 데이터 버전
	public	string	strKey_FirstLoginOk = "GlobalFirstLoginOk";	// 최초 접속 여부(-1, 1)
	public	string	strKey_TextsAsset = "GlobalTextsAsset";	// 텍스트 데이터 다운로드 여부
	public	string	strKey_BossFaceAsset = "GlobalBossFaceAsset";	// 보스페이스 데이터 다운로드 여부
	/// <summary>
	/// Unlike the keys above, this value and strKey_ShowMovie repeat their own field names instead
	/// of a Global prefix.
	/// </summary>
	public	string	strKey_FirstOneStageStart = "strKey_FirstOneStageStart";

	public	string	strKey_ShowMovie = "strKey_ShowMovie";
}

/*====================================================================================================
	보낸 Json 데이터에 관한 Key 값 정의.
  ====================================================================================================*/
public class mcd_JsonKeys
{
	// Base
	public	string	strKey_Base_id = "_id";

	// CDN 정보
	public	string	strKey_CDN_gameServer = "gameServer";		// 실제 접속 서버
	public	string	strKey_CDN_timeout = "timeout";
	public	string	strKey_CDN_timeoutGlobal = "timeoutGlobal";
	public	string	strKey_CDN_patch_IOS = "ios_url";		// 패치 URL
	public	string	strKey_CDN_patch_Android = "android_url";		// 패치 URL
	public	string	strKey_CDN_patchNote_IOS = "ios_note";		// 업데이트 노트
	public	string	strKey_CDN_patchNote_Android = "android_note";		// 업데이트 노트
	public	string	strKey_CDN_ruby_Info = "ruby";
	public	string	strKey_CDN_gold_Info = "gold";
	public	string	strKey_CDN_heart_Info = "heart";
	public	string	strKey_CDN_ItemMove_Info = "itemMove";
	public	string	strKey_CDN_ContinueMove_Info = "continueMove";

	public	string	strKey_CDN_EveryPlay = "everyplay";
	public string strKey_CDN_Language = "lang";

	// UserInfo - AppStart
	public	string	strKey_UserInfo_user_hashkey = "connectAuth";
	public	string	strKey_UserInfo_user_no = "uid";
	public	string	strKey_UserInfo_dataChoice = "dataChoice";	// 로컬DB 또는 서버Info 선택
	public	string	strKey_UserInfo_notice = "notice";				// 공지사항
	public	string	strKey_UserInfo_payEvent = "eventPayList";	// 캐시 지급 이벤트
	public	string	strKey_UserInfo_payPop = "eventPayPop";		// [ 결제페이지 추가 ] 충전 팝업 체크.
	public	string	strKey_UserInfo_SnapShotReward = "eventSnapshot";
	public	string	strKey_UserInfo_eventMain = "eventMain";
	public	string	strKey_UserInfo_sign = "sign";
	public	string	strKey_UserInfo_heart = "heart";				// 하트개수
	public	string	strKey_UserInfo_heart_unlimited = "unlimited";			// 0 : False, 1 : True
	public	string	strKey_UserInfo_heart_Time = "heartTime";			// 하트가 무제한이면, 해당 잔여시간 체크
	public	string	strKey_UserInfo_heart_refresh = "refresh";			// 새벽 0시 갱신할 수 있는 하트 갯수(0 : 하트가 모두 차지 않았다. 1: 갱신가능)
	public	string	strKey_UserInfo_heart_refreshTime = "refreshTime";			// 새벽 0시 갱신까지
	/// <summary>
	/// Same string as strKey_CDN_gold_Info. The same goes for ruby and heart, so the section a key
	/// belongs to comes from the JSON object it is read from, not from the string.
	/// </summary>
	public	string	strKey_UserInfo_user_gold = "gold";			// 골드
	public	string	strKey_UserInfo_user_ruby = "ruby";			// 루비
	public	string	strKey_UserInfo_item = "item";
	public	string	strKey_UserInfo_itemSpray = "itemSpray";
	public	string	strKey_UserInfo_itemDisjoint = "itemDisjoint";
	public	string	strKey_UserInfo_itemHold = "itemHold";
	public	string	strKey_UserInfo_itemUndo = "itemUndo";
	public	string	strKey_UserInfo_itemAddBlock = "itemAddBlock";
	public	string	strKey_UserInfo_itemAddTime = "itemAddTime";
	public	string	strKey_UserInfo_itemSprayTime = "itemSprayTime";
	public	string	strKey_UserInfo_itemDisjointTime = "itemDisjointTime";
	public	string	strKey_UserInfo_itemHoldTime = "itemHoldTime";
	public	string	strKey_UserInfo_itemUndoTime = "itemUndoTime";
	public	string	strKey_UserInfo_itemContinue = "itemContinue";
	public	string	strKey_UserInfo_itemBombHeight = "itemBombHeight";
	public	string	strKey_UserInfo_stage_current = "mapCurrent";
	public	string	strKey_UserInfo_stage_max = "mapMax";
	public	string	strKey_UserInfo_status_bgm = "status_bgm";
	public	string	strKey_UserInfo_status_sound = "status_sound";
	public	string	strKey_UserInfo_status_push = "status_push";
	public	string	strKey_UserInfo_server_version = "serverVersion";
	public	string	strKey_UserInfo_status_invite = "status_invite";
	public	string	strKey_UserInfo_status_heart = "status_heart";
	public	string	strKey_UserInfo_status_stage = "status_stage";
	public	string	strKey_UserInfo_server_time = "serverTime";
	public	string	strKey_UserInfo_episode_no = "episodeNo";
	public	string	strKey_UserInfo_episode_open = "episodeOpen";
	public	string	strKey_UserInfo_episode_time = "episodeTime";
	public	string	strKey_UserInfo_episode_new = "episodeNew";
	public	string	strKey_UserInfo_episode_opentime = "openTime";		// 오픈시간 : 0(즉시), 1(48시간 or openTime)
	public	string	strKey_UserInfo_episode_boss = "episodeBoss";

	public	string	strKey_UserInfo_apkAuth = "apkAuth";		// 앱패치시 얻는 권한

	public	string	strKey_UserInfo_episodeList = "episodeList";
	public	string	strKey_StageMap_syncstagemap = "stageMap";		// 에피소드 스테이지 리스트

	/// <summary>
	/// Same value, "heartTime", as strKey_UserInfo_heart_Time above. Both fields name the same JSON
	/// key.
	/// </summary>
	public	string	strKey_UserInfo_heartTime = "heartTime";
	public	string	strKey_UserInfo_ticketTime = "ticketTime";
	public	string	strKey_UserInfo_brushTime = "brushTime";
	public	string	strKey_UserInfo_holdTime = "holdTime";
	public	string	strKey_UserInfo_hammerTime = "hammerTime";
	public	string	strKey_UserInfo_shopItem = "shopItem";
	public	string	strKey_UserInfo_isCell = "cellStatus";

	// StageInfo - 2014.10.27 추가
	public	string	strKey_StageInfo_TotalStageNum = "";
	public string	strKey_StageInfo_ReceiveVersion = "stageVersion";
	public	string	strKey_StageInfo_StageIndex = "stageList";
	/// <summary>
	/// Same string as strKey_UserInfo_episode_no, and strKey_StageInfo_episodeOpen likewise repeats
	/// strKey_UserInfo_episode_open.
	/// </summary>
	public	string	strKey_StageInfo_episodeNo = "episodeNo";
	public	string	strKey_StageInfo_episodeOpen = "episodeOpen";
	public	string	strKey_StageInfo_stage = "stage";
	public	string	strKey_StageInfo_startTime = "startTime";
	public	string	strKey_StageInfo_ticket1 = "episodeTicket1";
	public	string	strKey_StageInfo_ticket2 = "episodeTicket2";
	public	string	strKey_StageInfo_ticket3 = "episodeTicket3";
	public	string	strKey_StageInfo_star = "star";
	public	string	strKey_StageInfo_score = "score";
	public	string	strKey_StageInfo_missionInfo = "missionInfo";
	public	string	strKey_StageInfo_preview = "preview";
	public	string	strKey_StageInfo_help = "help";
	public	string	strKey_StageInfo_restriction = "restriction";
	public	string	strKey_StageInfo_item_block = "item_block";
	public	string	strKey_StageInfo_item_time = "item_time";
	public	string	strKey_StageInfo_friendrank = "rank";
	public	string	strKey_StageInfo_bossitem = "bossItem";
	public	string	strKey_StageInfo_PlayHelpVideoCount = "PlayHelpVideoCount";
	public	string	strKey_StageInfo_HelpVideoLink = "HelpVideoLink";

	public	string	strKey_StageInfo_induceCount = "induceCount";
	public	string	strKey_StageInfo_induceItem = "induceItem";
	public	string	strKey_StageInfo_induceItemRuby = "induceItemRuby";

	// 2014.12.09 데일리 획득 코드 추가
	public	string	strKey_StageInfo_dailyBonus = "dailyBonus";		// 데일리 획득 가능 여부
	public	string	strKey_StageInfo_dailyBonusCount = "dailyBonusCount";
	public	string	strKey_StageInfo_dailyItem = "dailyItem";
	public	string	strKey_StageInfo_dailyItemBox = "dailyItemBox";		// 아이템 획득 가능 수량

	public string strKey_StageInfo_friendFeed = "friendFeed";
	public string strKey_StageInfo_friendFeedTimer = "friendFeedNext";
	public string strKey_StageInfo_friendFeedTime = "friendFeedTime";

	public	string	strKey_StageInfo_failRouletteChance = "failureRoulette";

	// PlayStart - 2014.10.27 추가
	public	string	strKey_StagePlay_PlayKey = "PlayKey";
	public	string	strKey_StagePlay_PlayMode = "PlayMode";
	public	string	strKey_StagePlay_mission = "mission";
	public	string	strKey_StagePlay_multimode = "multiBoardMode";
	public string strKey_StagePlay_StageSubVer = "stageSubNo";
	public	string	strKey_StagePlay_StageInfo = "stageInfo";
	public	string	strKey_StagePlay_StageBlock = "block";
	public	string	strKey_StagePlay_blockSlide = "blockSlide1";
	public	string	strKey_StagePlay_blockSlideType = "blockSlideType";
	public	string	strKey_StagePlay_blockBgSlide = "blockSlide2";
	public	string	strKey_StagePlay_StageBgLayer1 = "bgLayer1";
	public	string	strKey_StagePlay_StageBgLayer2 = "bgLayer2";
	public	string	strKey_StagePlay_StageBgLayer3 = "bgLayer3";
	public	string	strKey_StagePlay_line3Block = "3lineBlock";
	public	string	strKey_StagePlay_line3Setting = "3lineSetting";

	// 생성블럭 타입별 퍼센트, 색상 퍼센트
	public	string	strKey_StagePlay_dropBlockType = "dropBlockType";
	public	string	strKey_StagePlay_dropBlockColor = "dropBlockColor";

	// 결과 전송(에피소드/타입) - 2014.10.27 추가
	public	string	strKey_SendResult_success = "success";
	public	string	strKey_SendResult_index = "index";
	public	string	strKey_SendResult_stageCurrent = "stageCurrent";
	public	string	strKey_SendResult_stageMax = "stageMax";
	public	string	strKey_SendResult_totalStar = "totalStar";
	public	string	strKey_SendResult_totalScore = "totalScore";

	// 아이템 구매 - 2014.10.27 추가
	public	string	strKey_SendBuyItem_success = "success";
	public	string	strKey_SendBuyItem_index = "index";

	// 상점 정보 - 2014.10.27 추가
	public	string	strKey_StoreData_success = "storeSuccess";
	public	string	strKey_StoreData_index = "storeIndex";

	// 에피소드별 추가 정보 - 2014.10.27 추가
	public	string	strKey_EpData_success = "episodeSuccess";
	public	string	strKey_EpData_index = "episodeIndex";

	// SNS 피드 - 2014.10.27 추가
	public	string	strKey_SNS_success = "feedSuccess";
	public	string	strKey_SNS_index = "feedIndex";
	public	string	strKey_SNS_reward = "rewardType";
	public	string	strKey_SNS_rewardItem = "rewardItem";
}

/*====================================================================================================
	Sorting Layer Info
  ====================================================================================================*/
public class mcd_SortingLayrerInfo
{
	/// <summary>
	/// Values are Unity sorting layer names, which Unity matches by exact, case-sensitive string.
	/// Draw order comes from the project's layer list, not from the order of these fields.
	/// </summary>
	public	string	strSL_sprBg  = "sprBg";
	public	string	strSL_blockPang  = "blockPang";
	public	string	strSL_block  = "block";
	public	string	strSL_boom  = "boom";
	/// <summary>
	/// The three background values begin with a capital B while the field names use lowercase, so
	/// the strings must keep this casing to match the layers.
	/// </summary>
	public	string	strSL_bgLayer1  = "BgLayer1";
	public	string	strSL_bgLayer2  = "BgLayer2";
	public	string	strSL_bgLayer3  = "BgLayer3";
	public	string	strSL_layer1AttachmentBlock  = "layer1AttachmentBlock";
	public	string	strSL_layer1ScreeningBlock  = "layer1ScreeningBlock";
	public	string	strSL_layer1SplitBlock  = "layer1SplitBlock";
	public	string	strSL_layer2AttachmentBlock  = "layer2AttachmentBlock";
	public	string	strSL_layer2ScreeningBlock  = "layer2ScreeningBlock";
	public	string	strSL_layer2SplitBlock  = "layer2SplitBlock";
	public	string	strSL_layer3AttachmentBlock  = "layer3AttachmentBlock";
	public	string	strSL_layer3ScreeningBlock  = "layer3ScreeningBlock";
	public	string	strSL_layer3SplitBlock  = "layer3SplitBlock";
	public	string	strSL_gamehelper  = "gamehelper";
	public	string	strSL_Character  = "Character";
	public	string	strSL_Loading = "Loading";
	public	string	strSL_MapLine = "MapLine";
}
