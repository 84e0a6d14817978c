using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using NMSSSV;
using LitJson;
using Facebook.MiniJSON;

public partial class CGameManager : SingletonNotCreate<CGameManager>
{
	#region instance value

	[HideInInspector] const int	_numMakeFish		= 6;		// 생성 어복 제한
	const int _numMakeFishTest						= 6;			// 생성 어복 제한

	#region 인스턴스 참조 값

	public bool isUsingItem;
	public int yonghwaFake;	// 튜토리얼 하이라이트 테스트용 (1이면 숨김)
	// 보스 스테이지 종류 (mcd_playInfo.numBossStageType); the numbers are a guess
	public enum bossType
	{
		Demon = 1,
		eatBlock = 2,
		Cat = 4,
	}
	public static string version { get { return Singleton<MyGameInfo>.Instance.VER; } }

	public GameObject m_objDownWall; // 기본 DownWall
	public bool canTouch;
	public CDOilController m_scrDOilController;
	public CBearController m_scrBearController;
	public CNewTypeStageHelper m_scrNewTypeStageHelper;
	public CSheaveController m_scrSheaveController;
	public CBubbleManagerInWater m_scrBubbleManagerInWater;

	//폭발
	public int nBlockType;

	public GameObject allClear_Prefab;
	bool isFirstDropGameClear;


#endregion

	#region 인스턴스변수

	[HideInInspector] public float			fBaseScore;		// 기본 점수
	public float fBaseGold;		// 기본 코인

	[HideInInspector] public bool isRecordingFinished;

	float speedRotation;			// (프로퍼티)	블럭 회전 속도
	float speedDown;			// (프로퍼티)   블럭 일반 다운 스피드
	public float speedDownUser;			//		블럭 유저 다운 스피드

	[HideInInspector] public bool isRotateSkip;
	Transform downWallPos;		// (프로퍼티)	다운 벽 위치

	public float SpeedDown
	{
		get { return speedDown; }
	}

	public Vector3 DownWallPos
	{
		get { return downWallPos.position; }
	}

	#endregion

	#region 튜토리얼

	public bool isStage1TutorialLock;							// 튜토리얼 중지 여부
	[HideInInspector] public bool isTutorialFX;
	[HideInInspector] public bool isTutorialMana;					
	[HideInInspector] public bool isTutorial;

	[HideInInspector] public bool is10TurnMakeFx;
	[HideInInspector] public	bool	isFirstLanding			= false;	// 첫번째 블럭 착지시
	[HideInInspector] public bool isFirstLandingOk		= false;	// 첫 번째 블럭 착지 이펙트가 모두 완료가 되었을때

	#endregion

	#region 스킨 변수

	string skinBasefileName			= "bg";

	#endregion

	#region 아틀라스 변수

	[HideInInspector] public bool isCreated; // ui 등 모든 초기 생성이 끝났음을 확인
	#endregion

	#region 효과를 나타낼 변수들
	public Transform lCellEffect;
	public Transform lIceEffect;
	public float m_startYPos;
	public float m_endYPos;

	int _nBeforeScore;

	public emEncourageState _emEncourageState;
	public bool isGameOverClearLock;
	public emBlockColors lastBlockColor;
	[HideInInspector] public bool isMyBgShell;

	public int		_numNewBlock = 4;	// 생성 블럭 개수
	int _countIsNewBlockMoving			= 0;		// 생성 블럭 무브 체크 횟수

	int		_numBlockLandingImg	= 3; //임시
	public	bool	is_HighLightMove		= false;	// 착지 전에 블럭 확인 가능 여부
	[HideInInspector]	bool	isHoldDropInRailMove		= false;

	public int nRelayMissionMaxCnt					= 4; // 릴레이 최대 미션

	string 	_strUIRoot1							= "Popup Root";	// [UI] : [UI 참조 값 - 루트]
	string 	_strUIRoot2							= "Popup Root2";	// [UI] : [UI 참조 값 - 루트2]
	GameObject prbBgShell;
	string parentBgShell						= "objBgShells";
	public CFeverController m_scrFeverController;
	public CLight splight; //착지시 쓸 스크립트.
	public Transform traLayerPlay;
	public Transform traMiniZone;
	public GameObject blockHighlight;
	GameObject obj_BlockHighlight;

	string playKey										= "-1";

	private List<List <CBlock>> _listDestoryBlocks;

	public List<CBlock> ListNewBlock;
	public List<CBlock> ListNextBlock;
	[HideInInspector] public string m_strMissionType											= string.Empty;
	[HideInInspector] public string strContinueItem											= string.Empty;
	[SerializeField]
	public float BlockHalfMoveSize							= -1f;

	private int[] dataProbSelectro;
	int[] LastTwoCount											= new int[2];

	private long allBlockCount;				// 드랍한 블럭 개수

	public int ixvetroFake										= 0;
	int ixvetroDropCount										= 0;

	public Transform objStandardPos;
	public Transform tranActorLeftDown;

	public int m_nStartBlockCount								= 0;

	private int remainderCount;						//(프로퍼티)	남은 드랍 개수
	int		numFinishStarCount							= 0;

	public int[] numExplosionBlock;						// 블럭 폭발 시킨 블럭 타입 별 개수
	public int numExplosionTotalBlocks;					// 폭발 개수(현재 판)

	private int numBeforeExplosionTotalBlocks;			// 폭발 개수(이전 판)

	private long numGameScore; 						// 게임 점수
	private long numCurrectCombo;					// 현재 콤보
	private long numBeforCombo;						// 이전 콤보

	private long numBeforComboToDisplay;			// 이전 콤보(화면에 표시할 현재 콤보)
	string strStartTime											= null;
	private int _nTmpLeftBlock;	// 폭발 후 남은 블럭 수
	private int _nTmpLeftTime;		// 폭발 후 남은 시간

	bool	isLockfxBoomCrate								= false;

	[HideInInspector] public	int		m_iScore;					// 점수 (게임 오버 후 부터값을 가지고 있음)
	public int		m_nGameTurn;				// 현재 차례

	[HideInInspector] public int		m_nButterFlyCount			= 0;		// 현재 나비소멸수

	int _nTipDropPerRotate				= 0;

	int _nTipDropPerMove				= 0;
	bool isBlockBoom;
	[HideInInspector] public bool isGameStart;		// 모든 생성이 끝나고 첫 착지 블럭 생성이 끝났는가
	bool _bFirstStart								= true;				// 게임이 최초로 들어왔는가

	[HideInInspector] public int missonCount;             // 클리어 해야될 블럭 개수
	[HideInInspector] public int missonCountMax;          // 맨 처음 클리어 개수
	[HideInInspector] public emMissonType[] missonTypes;      // 미션에서 지워야 될 블럭 타입
	[HideInInspector] public bool[] missonTypesISClear;   // 미션에서 클리어 여부


	//=========================
	/*
	 * 미션
	 */
	public emGameType gameType;

	int _nMissonNumCheck							= 0;

	bool beforIsLandscapeMode;

	float fScreenWidth;
	float fScreenHeight;

	[HideInInspector] public int nContinueGameCount;
	bool isRotating;	// 블럭 방향 회전을 확인하기 위한 변수
	bool _bRotateDown										= false;

	public int m_nMatchIndex				= 0; // 콤보 검사 인덱스
	bool bLockCallDownCheckBlocks;

	private int numSelectOilIndex;
	private int numOilLoopCount;

	[HideInInspector] public float bossDamageFlyDelayTime							= 0; // 보스 대미지 차례대로 날라가는 시간
	[HideInInspector] public float addBossDamageFlyDelayTime							= 0.05f; // 보스 대미지 차례대로 날라가는 시간
	[HideInInspector] public float bossDamageFlyDelayTimeBall							= 0; // 보스 대미지 차례대로 날라가는 시간(구슬)
	[HideInInspector] public	float addBossDamageFlyDelayTimeBall							= 0.01f; // 보스 대미지 차례대로 날라가는 시간(구슬)

	[HideInInspector] public	float	m_fDelayTimeFlyMissionStar								= 0;
	[HideInInspector] public	float	m_fAddDelayTimeFlyMissionStar								= 0.01f;

	public bool isFlyComboBoom;

	bool isMissionAllClear2Block = false;
	public bool isClear;
	[HideInInspector] public bool isAllClear;

	float fFeverBgAniTime = 0.5f;

	int[] nBossEvetPrb = new int[] { 50, 40, 10 };
	Vector3 vRemainderMoveCountScaleMax = new Vector3(2.2f, 2.2f, 2.2f);
	Vector3 vRemainderMoveCountScaleBase = new Vector3(2f, 2f, 2f);

	private float curTime							= 0;																	// 터치 후 계산 시간
	private float maxTimeRotate = 0.1f;

	private float moveXDistance                     = 0; 																	// 이동 거리
	private float moveXDistanceABS					= 0;
	private float moveYDistanceABS					= 0;
	[HideInInspector] public float standardX						= 0;
	[HideInInspector] public float standardY						= 0;
	bool isBlockMove								= false;																// 문직이는 오브젝트
	string strVertical							= "Vertical";
	string strHorizontal						= "Horizontal";

	private Vector2 startPoint						= Vector2.zero;															// 시작 시 마우스 좌표
	private Vector2 movePoint						= Vector2.zero;															// 이동 중 마우스 좌표

	Vector3 startPointWorld							= Vector3.zero;															// 시작 시 월드 좌표
	Vector3 movePointWorld							= Vector3.zero;															// 이동 중 월드 좌표
	Vector3 tmpPointWorld							= Vector3.zero;															// 마지막으로 확인된 월드 좌표

	bool isPressUIButton							= true;																	// 버튼 입력 관련 체크

	bool isMoveFirstLeft							= false;																// 왼쪽 이동 체크
	bool isMoveFirstRight							= false;																// 오른쪽 이동 체크

	double timeStartTouch							= 0;																	// 터치 시작 시

	private float speed								= 0;																	// 자석 효과 상용(코인 획득)

	RaycastHit hitUI;																										// UI 확인

	[HideInInspector] public Camera uiCam;																									// UI 카메라 연결

	//===============================
	//빌런을 위한 3번째 아이들 타입
	public bool isIdle3										= false;
	float inputCurrentTime									= 0;																	// 빌런을 위한 3번째 아이들 타입
	float inputMaxTime										= 30f;																	// 빌런을 위한 3번째 아이들 타입
	float addSpeed = 1.0f;

	string	_strTopTouchKey				= "TopTouchKey";
	bool isTopTouch;
	public int m_nAddTurnAI	= 0;

	public GameObject sFlashBlack;
	public UI2DSprite sprUIClerInfo_P;
	public UI2DSprite sprUIClerInfo_L;

	public Sprite sprClerInfo;

	public Transform preShellBg;
	public GameObject m_objEarthQuakeSpine;

	int currentTurnFirstLandingX						= -1;
	#endregion

	#region outSideValue

	public bool BlockIdleRotate;
	public UILabel traEmpty_P;
	public UILabel traEmpty_L;
	public GameObject bossBar_L;
	#endregion


	private double dStartTime;
	private long numStar;
	public int S_numStar
	{
		// The stored value is a long, but the property returns it cast to int, so values above int
		// range would not round-trip.
		get { return	(int)NMSSSV.CNmssSvWrapper.getnvl(numStar); }
		set { NMSSSV.CNmssSvWrapper.setnvl(numStar, value); }
	}

	public bool isResultFacebook;

	/// <summary>
	/// 생성한 블럭 개수 반환
	/// </summary>
	public int ListNewBlockCount()
	{
		// Returns -1 when the list does not exist, so callers can tell it apart from an existing
		// but empty list, which returns 0.
		return	ListNewBlock == null ? -1 : ListNewBlock.Count;
	}

	public int S_allBlockCount
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(allBlockCount); }
		set { NMSSSV.CNmssSvWrapper.setnvl(allBlockCount, value); }
	}

	public int RemainderCount
	{
		get { return remainderCount; }
		set { remainderCount = value; }
	}

	public int NumFinishStarCount
	{
		get { return numFinishStarCount; }
		set { numFinishStarCount = value; }
	}

	public int S_numGameScore
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(numGameScore); }
		set { NMSSSV.CNmssSvWrapper.setnvl(numGameScore, value); }
	}

	public int S_numCurrectCombo
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(numCurrectCombo); }
		set { NMSSSV.CNmssSvWrapper.setnvl(numCurrectCombo, value); }
	}

	public int S_numBeforCombo
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(numBeforCombo); }
		set { NMSSSV.CNmssSvWrapper.setnvl(numBeforCombo, value); }
	}

	public int S_numBeforComboToDisplay
	{
		get { return (int)NMSSSV.CNmssSvWrapper.getnvl(numBeforComboToDisplay); }
		set { NMSSSV.CNmssSvWrapper.setnvl(numBeforComboToDisplay, value); }
	}


	public int m_nTmpLeftBlock
	{
		get { return _nTmpLeftBlock; }
	}

	#endregion

	#region out Side(ASS)
	void OnEnable()
	{


	}

	void OnDisable()
	{

	}

	float timeBlockSpeed											= -8.5f;	// 낙하 스피드

	[HideInInspector] public int nNotFxEp										= 1; //안내창 블럭제한 이펙트 인원

	int makeFxCount												= 10;


	int[] numLineDrop = new int[3*3];
	int[] numLineDropOK = new int[3*3];

	[HideInInspector] public bool isDisplayCombo;
	[HideInInspector] public bool isDisplayCatFont;

	#endregion


	#region secure val

	[HideInInspector]
	public bool isUndoUsing											= true;

	int GoldPerBlock											= 1; // 블럭 1개 당 코인 수량
	public int nBaseStar										= 1;

	[HideInInspector]
	public	float	BlockMoveSize								= -1f;
	public	Vector3		_createBlockXY							= new Vector3(-1f,-1f,0f);
	public	Vector3		_createBlockXYReal						= new Vector3(-1f,-1f,0f);

	float		_fCreatedBlockYoffset							= 0.1f;
	public int privateBlockTimeScale									= 1;

	string strStopCorfxBoomCrate = "fxBoomCrate";

	List<emBlockColors> fxBlockColorlist = new List<emBlockColors>();
	emBlockColors blockColor;
	int MatchBlockCounts										= -1;

	#endregion

	GameObject[] blocksInCorNextBlock;
	#region old
	GameObject[] flyItem;
	CFly scripteFly;
	CFish scripteFish;
	CBossSkillStorm scrSkillStorm;
	CBossFlyStar scripteBossFly;
	CBossDamageStar scripteBossDamageFly;
	#endregion

	bool _bStatePlayAniLock								= false;
	CCountBoom EndCountBoom;
	#region instance
	public bool isBeforGhostDie;
	#endregion


	public IEnumerator CorStart()
	{
		_nTipDropPerMove = 0;
		_nTipDropPerRotate = 0;
		SingletonNotCreate<CFileManger>.Instance.ToString();
		// Replay saving is turned off when the user has no replay flag, or when the first tutorial
		// has not been marked done and the current stage is 1. Every other case saves the replay.
		if (CFileManger.mcd_userInfo.iUserRePlay == 0 ||
			(CEncPlayerPreData.GetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 1) == 1 && CFileManger.mcd_userInfo.iStage_current == 1))
		{
			SingletonNotCreate<CTBotManager>.Instance.SetReplaySave(false);
		}
		else
		{
			SingletonNotCreate<CTBotManager>.Instance.SetReplaySave(true);
		}
		SingletonNotCreate<CUIButtonExit>.Instance.m_strUsingItem = string.Empty;
		SingletonNotCreate<CGameManager>.Instance.strContinueItem = string.Empty;

		m_nStartBlockCount = 0;
		_bStatePlayAniLock = false;
		m_nAddTurnAI	= 0;
		_nBeforeScore = 0;
		m_nMatchIndex = 0;
		m_scrNewTypeStageHelper.m_bFirstTileTopSetting = false;
		m_scrNewTypeStageHelper.m_objTileTop.SetActive(false);
		bLockCallDownCheckBlocks = false;

		numBeforeExplosionTotalBlocks = 0;
		SingletonNotCreate<CMainSceneManager>.Instance.m_strContinueTime = string.Empty;
		SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart = false;
		// Resets the per-round state before anything else here runs. It also stops every coroutine
		// started on this object, so it must stay ahead of every StartCoroutine call below, or
		// those coroutines would be stopped again.
		Init_SecureVar();

		m_iScore = 0;
		traEmpty_P.gameObject.SetActive(false);
		traEmpty_L.gameObject.SetActive(false);

		dStartTime = Singleton<MyUtil>.Instance.ConvertToUnixTimestampSeconds(DateTime.Now);
		strStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		Init_Achievement();

		// Init_SecureVar has just set this to 1. It is forced to 0 here for the start sequence, so
		// this line must stay after the Init_SecureVar call.
		privateBlockTimeScale = 0;

		CGameSoundManager.instance.ToString();

		uiCam = UICamera.mainCamera;

		for(int i = 0; i < numLineDrop.Length; i++)
		{
			numLineDrop [i] = 0;
			numLineDropOK [i] = 0;
		}

		Input.multiTouchEnabled = false;

		// A square screen counts as landscape. beforIsLandscapeMode is set to the opposite of the
		// current mode, so the first comparison against it sees a difference.
		if(Screen.width >= Screen.height)
		{
			SingletonNotCreate<CUIManager>.Instance.isLandscapeMode = true;
			beforIsLandscapeMode = false;
		}
		else
		{
			SingletonNotCreate<CUIManager>.Instance.isLandscapeMode = false;
			beforIsLandscapeMode = true;
		}

		SingletonNotCreate<CGameCatManager>.Instance.ToString();
		Singleton<MyProbSelector>.Instance.ToString();
		MyGameInfo.StartGamePlay();
		numExplosionBlock = new int[25];
		// Waits one frame at a time until both info singletons report they are created. If either
		// never sets isCreated, the round start never gets past this loop.
		while (!Singleton<MyGameInfo>.Instance.isCreated || !Singleton<MyInfo>.Instance.isCreated)
			yield return null;

		SingletonNotCreate<CFileManger>.Instance.LoadGameResultFile();
		// The loaded result data is cleared right after loading, so this round starts with no
		// leftover result object.
		SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew = null;

		SingletonNotCreate<CFileManger>.Instance.LoadSNSFile();
		SingletonNotCreate<CFileManger>.Instance.mcd_SNSTemp = null;

		yield return StartCoroutine(SingletonNotCreate<CTBotManager>.Instance.CorAIMachineInit());
		yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.InitStageManger());

		// The start log runs in parallel and is not awaited. Stage number and play key are read
		// when it runs, after InitStageManger has finished.
		StartCoroutine(CorSendGameStartLog());

		gameType = emGameType.emGameType_Move;
		// Any positive close time switches the round from move-limited to time-limited and starts
		// the countdown. Zero or a negative value keeps move mode.
		if (MyGameInfo.mcd_playInfo.fCloseTime > 0)
		{
			gameType = emGameType.emGameType_Time;
			StartCoroutine(CorTimeDownFun());
			sprUIClerInfo_L.sprite2D = sprClerInfo;
			sprUIClerInfo_P.sprite2D = sprClerInfo;
		}

		S_allBlockCount = MyGameInfo.mcd_playInfo.nDropBlockCount;

		// numDownUpBlock entries are copied from npNextBlockRate. That array must hold at least
		// that many entries, or the loop throws. A count of 0 gives an empty array.
		dataProbSelectro = new int[MyGameInfo.mcd_playInfo.numDownUpBlock];

		for (int i = 0; i < MyGameInfo.mcd_playInfo.numDownUpBlock; i++)
			dataProbSelectro[i] = MyGameInfo.mcd_playInfo.npNextBlockRate[i];

		// Runs only on the first round of this manager's lifetime. _bFirstStart is cleared near
		// the end of CorStart, so replays skip initGameManager and this fish spawn.
		if (_bFirstStart)
		{
			initGameManager();

			// A fish is spawned, played for one frame and returned to the pool straight away. Only
			// the pool state and the first IdlePlay call remain afterwards.
			GameObject objTmpFish =	CPoolManager.Instance.Spawn(PoolType.Fish, transform.position);
			objTmpFish.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
			objTmpFish.GetComponent<CFish>().IdlePlay(emFxBoom.emFxBoom_AIFish, emBlockColors.emBlockColors_PINK, transform.position);
			yield return new WaitForEndOfFrame();
			CPoolManager.Instance.Destroy(PoolType.Fish, objTmpFish);
		}

		// Destroy on these blocks takes effect at the end of the frame, while the lists are
		// cleared at once. The lists therefore no longer reference them, even though the objects
		// still exist for this frame.
		if (ListNextBlock.Count > 0)
		{
			foreach (CBlock tmp in ListNextBlock)
				Destroy(tmp.gameObject);
		}

		if (ListNewBlock.Count > 0)
		{
			foreach (CBlock tmp in ListNewBlock)
				Destroy(tmp.gameObject);
		}

		ListNewBlock.Clear();
		ListNextBlock.Clear();

		SingletonNotCreate<CSkinChangeManager>.Instance.InitializationSkinData();

		CreateMap();

		StartCoroutine(SingletonNotCreate<CImgManager>.Instance.CorStart());
		SingletonNotCreate<CUIManager>.Instance.HiddenSheave();

		// The stage must be fully created before WhatIsTheMission reads it and before the AI
		// helper is initialised.
		yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.CorCreateStage());
		StartCoroutine(Singleton<ComboBomManager>.Instance.CorStart());

		WhatIsTheMission();														// 미션 체크

		yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorInitAIHelper());
		SetAIData();
		isCreated = true;
		{
			// Fixed starting positions for this manager and the play layer. The rail and in-game
			// canvas start hidden, and only stage type 2 turns the rail hammer back on.
			transform.position = new Vector3 (0, -0.72f,0);
			SingletonNotCreate<CGameManager>.Instance.traLayerPlay.position = new Vector3 (0,0,0);
			m_scrNewTypeStageHelper.m_scrRail.gameObject.SetActive(false);
			m_scrNewTypeStageHelper.objCanvasInGame.SetActive(false);
			
			m_scrNewTypeStageHelper.m_scrRail.m_objRailHammer.SetActive(false);

			// Stage types 1 and 3 share the sheave/bear setup, which moves the sheave twice with
			// one frame between. Type 2 builds the rail instead. Any other type does neither.
			if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
			{
				m_scrNewTypeStageHelper.m_nMultModeBoradNum = 0;	// 멀티 스테이지는 보드판이 0세팅되어있음.
				yield return StartCoroutine(m_scrSheaveController.CorSetPositionAIMove(true,true,false));
				yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrBearController.CorSetAILeftBearPos());
				yield return new WaitForEndOfFrame();
				yield return StartCoroutine(m_scrSheaveController.CorSetPositionAIMove(true,false,false));
			}
			else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2) 
			{
				m_scrNewTypeStageHelper.m_scrRail.m_objRailHammer.SetActive(true);
				m_scrNewTypeStageHelper.InitRailNewStage();
				yield return StartCoroutine(m_scrNewTypeStageHelper.CorInitMakeRail());
				// Every slot recomputes its position after the rail has been built, and before the
				// rail is moved for the first start.
				for (int i=0; i<SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Count; i++)
				{
					SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase[i].SetXY();
				}
				yield return StartCoroutine(m_scrNewTypeStageHelper.CorMoveRailXWhenFirstStart(false,9));
			}
		}
		Singleton<CTutorialManager>.Instance.Init(false);
		yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorSetAIColorInit());

		SingletonNotCreate<CAIManager>.Instance.m_bCreatedBlock = false;

		// The helper target/colour pass with true runs only when the tutorial reports no created
		// block. The pass with false below always runs.
		if(Singleton<CTutorialManager>.Instance.isCreatedBlock == 0 )
		{
			yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget(false));
			yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperColor(true));
			SingletonNotCreate<CAIManager>.Instance.m_bCreatedBlock = false;
		}

		SingletonNotCreate<CUIManager>.Instance.SetMiniZone();

		// 미니존 배치가 앞에 배치되면 미니존이 사라지기 때문에 뒤로 옮김.
		if(Singleton<CBossManager>.Instance.UIHPBg.gameObject.activeSelf)
		{
			// Each object is switched off and on again after SetMiniZone. This re-enables the boss
			// HP background and label only when the background was already active, and keeps them
			// after the mini zone.
			Singleton<CBossManager>.Instance.UIHPBg.gameObject.SetActive(false);
			Singleton<CBossManager>.Instance.UIHPBg.gameObject.SetActive(true);
			Singleton<CBossManager>.Instance.UIHpLabel.gameObject.SetActive(false);
			Singleton<CBossManager>.Instance.UIHpLabel.gameObject.SetActive(true);
		}

		SingletonNotCreate<CUIManager>.Instance.SetCmBossPos();

		yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget(false));
		yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperColor(false));

		SingletonNotCreate<CAIManager>.Instance.m_bCreatedBlock = false;
		splight.ShowLight();					// 생성 블럭 불빛 설정
		DataResultBaseSetting(true);

		CheckItemsPurchasedInductionPlayCount();

		StartCoroutine(SingletonNotCreate<CUIButtonExit>.Instance.CorStart());
		StartCoroutine(m_scrBearController.CorStart());

		// The sorting-layer pass over all slots runs only when the stage has at least one DOil
		// entry.
		if(SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count > 0)
		{
			for(int i=0; i<SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Count; i++)
			{
				SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase[i].SetSortingLayerOfSameSlot();
			}
		}

		HidenNewBlock();
		ListNewAndNextPossibleMatch(false);
		CGameSoundManager.instance.indexCombos = 0;
		StartCoroutine(CorHoldUntilGameStartOk());
		// 최초 1회 셋팅
		_bFirstStart = false;
		UpdateScore();
		// A non-zero water start row hides the default down wall. The tile-top water setup is
		// skipped for rail stages (type 2).
		if (MyGameInfo.mcd_playInfo.m_nWaterStartY != 0)
		{
			m_objDownWall.SetActive(false);
			if (MyGameInfo.mcd_playInfo.m_nNewStageType != 2)
			{
				m_scrNewTypeStageHelper.SetTileTopInitInWater();
			}
		}
		else
		{
			m_objDownWall.SetActive(true);
		}

	}

	/// <summary>
	/// Builds one game-start record and always queues it in listGameStartInfo. Sending happens only
	/// when logging is enabled and the player is online; otherwise the record stays queued.
	/// </summary>
	IEnumerator CorSendGameStartLog()
	{
		CLogFileManager.mcd_GameStartInfo GameStartInfo = new CLogFileManager.mcd_GameStartInfo();
		GameStartInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		GameStartInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		GameStartInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		GameStartInfo.strPlayMode = "S";
		GameStartInfo.iStage = SingletonNotCreate<CStageManger>.Instance.stageNum;
		GameStartInfo.iItmeType = 4;	// 게임시작시 발송이므로 ITEM_TYPE은 4로 셋팅
		string strItemIdx = string.Empty;		
		// Item indexes by owned items: block only gives "101", sunder only gives "102", both give
		// "101,102", and neither leaves the string empty.
		if (CFileManger.mcd_userInfo.iItem_block > 0)
		{
			if (CFileManger.mcd_userInfo.iItem_Sunder > 0)
			{
				strItemIdx = "101,102";
			}
			else
			{
				strItemIdx = "101";
			}
		}
		else
		{
			if (CFileManger.mcd_userInfo.iItem_Sunder > 0)
			{
				strItemIdx = "102";
			}
		}
		GameStartInfo.strItemIdx = strItemIdx;
		// 보스사용모드여부
		if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 0)
		{
			GameStartInfo.strBossItmeType = "0";	
		}
		else if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 1)
		{
			GameStartInfo.strBossItmeType = "251";
		}
		else if (SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 2)
		{
			GameStartInfo.strBossItmeType = "252";
		}
		else
		{
			GameStartInfo.strBossItmeType = "-1";	
		}
		// 통신모드여부
		GameStartInfo.iUseHeart = 1;
		GameStartInfo.iUseCanvasHeart = 0;
		GameStartInfo.strPlayKey = SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey;
		GameStartInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		SingletonNotCreate<CLogFileManager>.Instance.listGameStartInfo.Add(GameStartInfo);
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
		{
			SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenEpisodeAllInfoInGameScene();
			SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendGameStartAllInfoInGameScene();
			SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendHeartRequestAllInfoInGameScene();
		}
		// Yielding 0 just ends after one frame. All work above runs synchronously on the first
		// step.
		yield return 0;
	}

	void Init_SecureVar()
	{
		// Stops every coroutine started on this MonoBehaviour so nothing from a previous round
		// keeps running into the new one. SAniManager's CorStart is started at the end of this
		// method, after the stop, so it survives.
		StopAllCoroutines();
		CGameSoundManager.instance.isKeyPlayLock = false;
		isRecordingFinished = false;
		currentTurnFirstLandingX = -1;

		// These zero assignments are overwritten by the ctsvar calls at the end of this method.
		// Only the ctsvar values are used afterwards.
		allBlockCount = 0;
		numExplosionTotalBlocks = 0;
		numGameScore = 0;
		numCurrectCombo = 0;
		numBeforCombo = 0;
		numBeforComboToDisplay = 0;

		// 터치 입력
		startPoint = Vector2.zero;
		movePoint = Vector2.zero;
		startPointWorld = Vector3.zero;
		movePointWorld = Vector3.zero;
		tmpPointWorld = Vector3.zero;
		moveXDistance = 0;
		moveXDistanceABS = 0;
		moveYDistanceABS = 0;
		standardX = 0;
		standardY = 0;
		isBlockMove = false;
		isPressUIButton = true;
		isMoveFirstLeft = false;
		isMoveFirstRight = false;
		timeStartTouch = 0;
		speed = 0;
		uiCam = null;

		isIdle3 = false;
		inputCurrentTime = 0;
		inputMaxTime = 30f;
		addSpeed = 1.0f;
		isTopTouch = false;
		maxTimeRotate = 0.1f;
		curTime = 0;

		isClear = false;
		isAllClear = false;
		_nTmpLeftBlock = 0;
		_nTmpLeftTime = 0;
		EndCountBoom = null;
		flyItem = null;
		scripteFly = null;
		scripteBossFly = null;
		scripteBossDamageFly = null;
		isBeforGhostDie = false;
		numSelectOilIndex = 0;
		numOilLoopCount = 0;
		isMissionAllClear2Block = false;
		isDisplayCombo = false;
		isDisplayCatFont = false;

		bossDamageFlyDelayTime = 0;
		addBossDamageFlyDelayTime = 0.05f;
		bossDamageFlyDelayTimeBall = 0;
		addBossDamageFlyDelayTimeBall = 0.01f;
		m_fDelayTimeFlyMissionStar = 0;
		// This reset value differs from the field's initial value, so the first round and later
		// rounds can start with different values.
		m_fAddDelayTimeFlyMissionStar = 0.1f;
		isFlyComboBoom = false;
		blocksInCorNextBlock = null;

		isLockfxBoomCrate = false;
		blockColor = emBlockColors.emBlockColors_Empty;
		fxBlockColorlist.Clear();
		MatchBlockCounts = -1;
		isBlockBoom = false;
		isRotating = false;

		isGameStart = false;
		missonCount = 0;
		missonCountMax = 0;
		missonTypes = null;
		missonTypesISClear = null;
		gameType = emGameType.emGameType_Move;
		strContinueItem = string.Empty;
		nContinueGameCount = 0;

		// Speed defaults are restored here each round. Anything that changes them during play must
		// not expect them to persist across rounds.
		speedRotation = 8f;
		timeBlockSpeed = -8.5f;
		speedDown = 12f;
		speedDownUser = 11f;
		isRotateSkip = false;
		// downWallPos is null after this, so DownWallPos throws until something assigns it again.
		downWallPos = null;
		nNotFxEp = 1;

		isStage1TutorialLock = false;
		isTutorialFX = false;
		isTutorialMana = false;
		isTutorial = false;
		is10TurnMakeFx = false;
		makeFxCount = 10;
		isUsingItem = false;
		// The arrays are reallocated here and also zeroed in CorStart. Both stay 9 entries long
		// (3*3).
		numLineDrop = new int[3*3];
		numLineDropOK = new int[3*3];
		isFirstLanding = false;
		isFirstLandingOk = false;
		isCreated = false;

		BlockMoveSize = -1f;
		BlockHalfMoveSize = -1f;
		_createBlockXY = new Vector3(-1f,-1f,0f);
		_emEncourageState = emEncourageState.emEncourageStateNone;
		privateBlockTimeScale = 1;
		canTouch = false;
		isGameOverClearLock = false;
		isMyBgShell = false;
		isUndoUsing = true;
		_countIsNewBlockMoving = 0;
		GoldPerBlock = 1;
		strStartTime = null;
		playKey = "-1";

		StartCoroutine(SingletonNotCreate<SAniManager>.Instance.CorStart());

		numStar = 0;
		m_nGameTurn = 0;
		m_nButterFlyCount = 0;

		// Each protected counter is replaced with the value returned by ctsvar(3). From here on it
		// must be read and written only through the S_ properties (getnvl/setnvl), never as a
		// plain number. The raw fields are assigned directly only here.
		numStar = NMSSSV.CNmssSvWrapper.ctsvar(3);
		numGameScore = NMSSSV.CNmssSvWrapper.ctsvar(3);
		numCurrectCombo = NMSSSV.CNmssSvWrapper.ctsvar(3);
		numBeforCombo = NMSSSV.CNmssSvWrapper.ctsvar(3);
		numBeforComboToDisplay = NMSSSV.CNmssSvWrapper.ctsvar(3);
		allBlockCount = NMSSSV.CNmssSvWrapper.ctsvar(3);
	}

	/// <summary>
	/// Releases every value created by ctsvar at once. Reading any S_ property after this and
	/// before the next Init_SecureVar is not backed by a live value.
	/// </summary>
	public void Release_SecureVar()
	{
		NMSSSV.CNmssSvWrapper.rlsvarall();
	}

	void UpdateScore()
	{
		SingletonNotCreate<CUIManager>.Instance.m_uctScoreText.text = ( S_numGameScore ).ToString();
	}

	IEnumerator CorInitSheave()
	{
		// The sheave is reset with a slower 1.5-second animation, then set back to 0.5 for normal
		// play. The restore runs only if the reset coroutine completes.
		m_scrSheaveController.m_fAniTime = 1.5f;
		yield return StartCoroutine(m_scrSheaveController.SetAllBlockBeforPosition());
		m_scrSheaveController.m_fAniTime = 0.5f;
	}

	void ShowNewBlock()
	{
		splight.gameObject.SetActive (true);
		splight.SetPos ();
	}

	void HidenNewBlock()
	{
		splight.gameObject.SetActive (false);
	}
}
