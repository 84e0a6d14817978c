/*
 * Runs the scrolling stage map. It builds pooled stage buttons, map strips, check maps, lock
 * buttons, boss and player markers and friend boards, and keeps the camera, textures and buttons
 * in step with the visible strip. Start allocates the arrays and runs PreLoading_Resources, which
 * loads prefabs and calls Create_Map. CorStart re-runs Create_Map without rebuilding pooled
 * objects, so Start must have run first. Create_Map fills m_nActiveButtonNum and m_BossPosIndex,
 * which GetMapIndex and corChange_PoolButton read. Change_Map swaps strips and buttons and flags
 * Update to stream textures; post-game coroutines tween the marker, play boss sequences and open
 * popups with the map camera disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMapManager : SingletonNotCreate<CMapManager> 
{
	
	public static string m_strSL_Character = "Character";
	public static string m_strSL_Loading = "Loading";

	
	public UICamera			m_MapCamera;
	public UICamera			m_MapUICamera;
	public GameObject		m_MapRoot;
	public GameObject		m_MapPanel;
	public GameObject		m_BossPanel;
	public GameObject		m_CharacterPanel;
	public GameObject		m_MapCameraPanel;
	public Transform		m_traCheckMapBoard;
	public Transform		m_traMapTextureBoard;
	public Transform		m_traStageButtonBoard;
	public CMapEffectMaterialManager	m_cEffectMaterialManager;
	public GameObject		m_objStageCover;
	public CMapCharacterManager		m_cMapChaManager;
	public CMapBossManager			m_cMapBossManager;
	public CMapBossManagerFinal		m_cMapBossManagerFinal;
	public GameObject		m_MapBossExclamation;
	public GameObject mapEffect_10;
	
	public GameObject m_ObjOffsetHeartBar;
	public GameObject m_ObjOffsetRubyBar;
	
	public int[] m_beforeBossStage = new int[]{14, 29, 44, 59, 74, 89, 104, 119, 134, 151, 179};
	private int[] m_BossMapNum = new int[]{16, 31, 46, 60, 75, 90, 105, 120, 135, 191, 218};
	
	/// <summary>
	/// Boss-effect positions on m_MapPanel, read as m_bossPosition[_nFinishBossIndex - 1].
	/// Create_BoomBossEffect only runs for indices 1 to 9, so it reads entries 0 to 8, and
	/// Cor_EarthBossFinal offsets the same entry by (188, -300). Example: _nFinishBossIndex 2 reads
	/// (257, 3080).
	/// </summary>
	private Vector2[] m_bossPosition = new Vector2[]{
		new Vector2(-248, 1880),
		new Vector2(257, 3080),
		new Vector2(-265.4f, 4440),
		new Vector2(285, 5790),
		new Vector2(-224.1f, 6966.8f),
		new Vector2(220, 8180), 
		new Vector2(-248.5f, 9525.6f),
		new Vector2(217, 10727),
		new Vector2(240.0f, 13250.0f),
		new Vector2(-10.0f, 15315.0f)
	};
	
	/// <summary>
	/// Transform of the final boss, saved by AppearFinalBoss before it moves and enlarges the boss
	/// and written back by DisappearFinalBoss once the fly-out tween ends. Both start as zero
	/// vectors, so DisappearFinalBoss relies on AppearFinalBoss having run first.
	/// </summary>
	public Vector3 returnBossFinalPosition = new Vector3(0, 0, 0);
	public Vector3 returnBossFinalScale = new Vector3(0, 0, 0);
	
	// BOSS의 위치를 나타내는 값, ex) BOSS1의 정중앙인 15스테이지
	private int[] m_BossPosIndex = new int[]{15, 30, 45, 60, 75, 90, 105, 
											120, 135, 150, 165, 165, 165, 165, 165, 165, 165, 165, 165};
	
	/// <summary>
	/// Per-episode anchor positions, indexed by episode number minus one. For episodes 1 to 11 the
	/// y value places m_objStageCover and sets the camera top to y + 560. Entries 0, 2, 4 and 6
	/// split the map into the five sound zones of ChangeMapEffectSound. Example: episode 3 puts the
	/// cover at 3108 and the camera top at 3668.
	/// </summary>
	private Vector2[] m_vMapEpisodeButtonPos = new Vector2[]{
        new Vector2(243.5f, 628), 
        new Vector2(287.8f, 1870), 
        new Vector2(289, 3108), 
        new Vector2(235.2f, 4488),
        new Vector2(282.3f, 5821.2f), 
        new Vector2(282.3f, 6993.0f),
        new Vector2(245.4f, 8205.9f),
        new Vector2(300, 9530),
        new Vector2(239.5f,10748.7f), 
        new Vector2(-280, 13300),
        new Vector2(285, 15560)
	};
	
	public bool only_firstTalk = true;
	public int m_TalkCheckNum;
	
	/// <summary>
	/// For each map strip k, the zero-based index of the next stage, in list order, whose button
	/// sits above the y of strip k-1; Create_Map fills it once. Entry 0 is stage 0 and unused tail
	/// entries hold the stage count. corChange_PoolButton reads two entries as a [start, end) stage
	/// range, and GetMapIndex maps a stage back to a strip. Example: if index 3 is the first stage
	/// above y 80 and index 9 the next above y 800, entries 1 and 2 are 3 and 9.
	/// </summary>
	private int[] m_nActiveButtonNum = new int[25];
	/// <summary>
	/// True while the sky effect is hidden. ChangeMapTexture shows it and clears the flag when an
	/// upward load reaches strip 17, then hides it and sets the flag again when a downward load
	/// passes strip 13, so each show or hide runs once per crossing.
	/// </summary>
	private bool is_CreateSkyEffect = true;
	
	public bool m_bSendHeartFriend;
	
	/// <summary>
	/// Mirror of the map camera's orthographic size. The clamp helpers derive the half view height
	/// from it as size * 1280 / 2 in portrait and size * 720 / 2 in landscape, so any code that
	/// changes the camera size has to update this value too.
	/// </summary>
	private float		m_fNowCameraSize;
	public UILabel Text_InfinityTime;
	public UILabel Text_InfinityGo;
	public GameObject m_ObjInfinityButton;
	public GameObject m_ObjInfinityBallon;
	
	// ScreenOrientationManager 에서 Touch For Move 관리
	private GameObject m_CMapTouchManager;
	
	/// <summary>
	/// The prefab references below are loaded lazily by PreLoading_Resources and set back to null
	/// in CorDestroy and OnDestroy, so the next PreLoading_Resources call loads them again.
	/// </summary>
	private GameObject Prefab_MapStageButton;
	
	private GameObject m_PreMapImage;
	private GameObject Prefab_MapImage;
	
	private GameObject[] m_PreCheckMap;
	private GameObject Prefab_CheckMap;

	private GameObject[] m_ButtonLock;
	private GameObject Prefab_ButtonLock;
	
    private GameObject m_MapSkyEffect;
    private GameObject Prefab_MapSkyEffect;
	
	private GameObject m_ObjMapSelectCharacter;
	private GameObject Prefab_MapSelectCharacter;
	
	private GameObject m_ObjMapBossCharacter;
	private GameObject Prefab_MapBossCharacter; 
	
	private GameObject[] m_ObjStageFriendBoard;
	private GameObject Prefab_StageFriendBoard;
	
	private GameObject Prefab_MapUserBoard;   
	private GameObject Prefab_MapUserBoard2;

	/// <summary>
	/// False from the start of each Create_Map until its last steps. Change_Map drops trigger calls
	/// while it is false, unless the first build is the one in progress.
	/// </summary>
	private bool m_bCreateMap;
	
	/// <summary>
	/// Pool of 65 stage buttons reused as the view scrolls. Their CMapStageButtonManager components
	/// are cached in the parallel array, and all Init_Button calls go through that cache.
	/// </summary>
	private GameObject[] m_ObjMapButton;
	CMapStageButtonManager[]	m_ObjMapButtonComponent;
	
	/// <summary>
	/// Number of Change_Map calls since InitMapObject reset it to 0. corChange_PoolButton refreshes
	/// the button grid only while it is at most 1, and Change_Map tests it against 2 in its
	/// portrait guard.
	/// </summary>
	private int _nChangeMapCount;
	
	/// <summary>
	/// The 24 map image strips that Create_Map creates once, at y = 80 + 720 * k; for example,
	/// strip 5 sits at y 3680.
	/// </summary>
	private CMapImageManager[] _cMapImage;
	private int _nCurrentMapIndex;
	
	/// <summary>
	/// Set by Change_Map and consumed by Update. Update starts LoadMapTexture for the current strip
	/// only when this flag is set and no touch is active, and clears the flag first.
	/// </summary>
	private bool _btexLoaded;
	/// <summary>
	/// Texture cache indexed by map number minus one (maps 1 to 24); LoadMapTexture fills it and
	/// UnloadMapTexture empties it.
	/// </summary>
	public Texture[] m_texMapTexture;
	/// <summary>
	/// True when the last Change_Map moved to an equal or higher strip. It decides which strips
	/// ChangeMapTexture refreshes, which pool window corChange_PoolButton uses and which characters
	/// ChangeMapCharacter switches.
	/// </summary>
	private bool _bNowDirectionUp;
	
#region Check Map Var
	/// <summary>
	/// Two water textures, loaded from water_0 and water_1 on the first Create_Map; _nWaterMap
	/// picks which one each strip uses.
	/// </summary>
	private Texture[] _texWater = new Texture[2];
	/// <summary>
	/// For each strip, the _texWater index of its water effect, or -1 for no water: strips 0 to 5
	/// use texture 0, strip 6 none, strips 7 to 12 texture 1, and the rest none.
	/// </summary>
	private int[] _nWaterMap = new int[24]
	{
		0, 0, 0,0,0,0, -1,
		1,1,1,1,1,1, -1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1
	};
	private int[] _nAlphaMap = new int[24]
	{
		1, 0, 3,0,0,0,-1,
		1,1,1,1,1,1,-1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1
	};
#endregion

	private GameObject _preMapWaterEffect;
	/// <summary>
	/// Upper limit for the camera's top view edge. It is the y of the highest opened episode's
	/// anchor plus 560, or 16212 from episode 12 on.
	/// </summary>
	private float _fMaxCameraHeight;
	public Vector3 m_vecCameraPosition;
	
	/// <summary>
	/// Episode number of the stage at iStage_max. corChange_PoolButton shows no buttons past it,
	/// and it chooses the cover position, the camera top and the lock button to refresh.
	/// </summary>
	private int _nMaxClearEpisode;
	
	/// <summary>
	/// Login count seen by the previous Create_Map; when the count changes, Create_Map
	/// reinitialises every lock button.
	/// </summary>
	private int _nOldLoginCount;
	
	private GameObject _objBoomBossEffect;
	private GameObject m_ObjBoomBossEffect;
	
	// 무한이 오픈되는 애니메이션 이펙트
	private GameObject _ObjBoomInfinityEffect;
	private GameObject _ObjBoomInfinityEffect2;
	
	private GameObject _objMapEffect;
	private GameObject m_ObjMapEffect;
	
	/// <summary>
	/// Boss index that InitMapObject picks from the max stage's line number, or 0 when no boss map
	/// matches. Create_BoomBossEffect, Cor_EarthBossFinal and the ticket popup in
	/// DisappearFinalBoss read it.
	/// </summary>
	public int _nFinishBossIndex;
	
	/// <summary>
	/// Zero-based stage index the player marker tweens to. corGo_NextMove, Finish_CostumeTutorial
	/// and Check_MoveSelectCharacter set it, and corFinish_MoveSelectCharacter reads it when the
	/// tween ends.
	/// </summary>
	private int _nFinishCharacterIndex;
	private bool m_bShowCosTume;
	/// <summary>
	/// Set by AfterPopupMoveCharacter so that Check_MoveSelectCharacter still animates after
	/// isBeforGameScene has been cleared; each Create_Map resets it.
	/// </summary>
	private bool m_bAfterPopupMove;
	
	/// <summary>
	/// Last accepted strip index from Change_Map; Start and CorStart reset it to 0.
	/// </summary>
	public int		m_nChangeMapIndex;

    public CMapTouchManager m_MapTouchManager;
	
	/// <summary>
	/// Spine prefab shared through a static field. Awake loads it only while it is null, and
	/// OnDestroy clears it so the next map scene loads it again.
	/// </summary>
	public static SkeletonAnimation m_ska_Prefab_Spine = null;

	/// <summary>
	/// Expects an episode index from 0 to 10; the table has 11 entries and any other index throws.
	/// </summary>
	public Vector2 MapEpisodeButtonPos(int nIndex)
	{
		return m_vMapEpisodeButtonPos[nIndex];
	}

	public GameObject PrefabMapStageButton
	{
		get { return Prefab_MapStageButton; }
	}

	public GameObject PrefabMapUserBoard
	{
		get { return Prefab_MapUserBoard; }
	}

	public GameObject PrefabMapUserBoard2
	{
		get { return Prefab_MapUserBoard2; }
	}

	public bool ISCreateMap
	{
		get { return m_bCreateMap; }
	}

	public float m_fMaxCameraHeight
	{
		get { return _fMaxCameraHeight; }
	}

	public int m_MaxClearEpisode
	{
		get { return _nMaxClearEpisode; }
	}

    /// <summary>
    /// Awake runs before Start, so the user and stage-map files loaded here are in place when Start
    /// reads the stage list and friend list. It also turns off multi-touch and connects to Game
    /// Center when m_bFirstGameCenter is not set.
    /// </summary>
    private void Awake() 
	{
		if(m_ska_Prefab_Spine == null)
        {
			m_ska_Prefab_Spine = Resources.Load("Prefabs/Common/Prefab_Spine", typeof(SkeletonAnimation)) as SkeletonAnimation;
		}

        Input.multiTouchEnabled = false;

        SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
		SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFile();

		if(!Singleton<CGameCenterManager>.Instance.m_bFirstGameCenter) {
            Singleton<CGameCenterManager>.Instance.ConnectToGameCenter();
		}
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable() 
	{
	}

	/// <summary>
	/// Teardown: calls nullInstance and CPoolManager.Object_Clear, destroys the lock buttons,
	/// unloads unused assets, nulls the scene and prefab references, and forces a garbage
	/// collection.
	/// </summary>
	protected override void OnDestroy() 
	{
        nullInstance();

        m_ska_Prefab_Spine = null;

        CPoolManager.Instance.Object_Clear();

        _cMapImage.Initialize();

        Prefab_CheckMap = null;
        Prefab_MapImage = null;

        if(m_ButtonLock != null)
        {
            for(int i=0; i<m_ButtonLock.Length; i++)
            {
                Destroy( m_ButtonLock[i] );
            }
        }
        

		Resources.UnloadUnusedAssets();

        m_MapCamera = null;
        m_MapRoot = null;
        m_MapPanel = null;
        m_BossPanel = null;
        m_MapCameraPanel = null;
        m_CMapTouchManager = null;

        Prefab_MapStageButton = null;

        m_ButtonLock = null;
        Prefab_ButtonLock = null;

        m_MapSkyEffect = null;
        Prefab_MapSkyEffect = null;

        m_ObjMapSelectCharacter = null;
        Prefab_MapSelectCharacter = null;

        m_ObjMapBossCharacter = null;
        Prefab_MapBossCharacter = null;

        m_ObjStageFriendBoard = null;
        Prefab_StageFriendBoard = null;

        Prefab_MapUserBoard = null;
        m_ObjMapButton = null;

        m_CharacterPanel = null ;
        m_ObjMapEffect = null;
        m_ObjBoomBossEffect = null;

        _texWater = null;
        _preMapWaterEffect = null;
        m_MapTouchManager = null;

        System.GC.Collect();
    }

	public float Get_NowCameraSize() 
	{
		return m_fNowCameraSize;
	}
	
	/// <summary>
	/// Re-entry path for a map scene that is already set up. Unlike Start, it does not allocate the
	/// button, strip and texture arrays. It only reallocates the friend-board array for the current
	/// friend count, reloads missing prefabs and runs Create_Map(false), which skips the one-time
	/// builds.
	/// </summary>
	public IEnumerator CorStart() 
	{
		// 처음 플레이한 사람이 아니면 처음만 보여주는 대화를 하지 않게 한다.
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo != null && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[0].iStage_ClearCount > 0)
        {
			// Create_Map shows the first talk only while OnlyFirstTalk reads 0, so once the first
			// stage has been cleared, the talk no longer appears.
			PlayerPrefs.SetInt("OnlyFirstTalk", 1);
		}
		is_CreateSkyEffect = true;
		m_nChangeMapIndex = 0;
		
        // The camera is turned on before the rebuild; the marker and boss coroutines started by
        // Create_Map turn it off again while they animate.
        Set_CameraEnable(true);
        // Sized to the friend list, because Create_Map builds at most one board per list entry.
        m_ObjStageFriendBoard = new GameObject[SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count];
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
			SingletonNotCreate<CMapUIManager>.Instance.Move_GoogleButton(false);
			SingletonNotCreate<CMapUIManager>.Instance.Check_ItemEvent();
		}

        Set_MapTouchManager();

		// CorDestroy nulls the prefabs, and Create_Map instantiates them, so this load is awaited
		// before the map is rebuilt.
		yield return StartCoroutine(PreLoading_Resources(false));
		if (CEventButton.Instance != null)
        {
			CEventButton.Instance.RenewalEventCount();
		}
		yield return StartCoroutine( Create_Map(false) );
		
		// 메인씬에서 바로 게임씬으로 넘어온거라면 이 체크는 하지 않는다.
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bSelectLanguage) 
		{
			RealCheckDailyBonus();
		}
		else 
		{
			// The language-selection flag is consumed here, so the next CorStart runs the
			// daily-bonus check.
			SingletonNotCreate<CMainSceneManager>.Instance.m_bSelectLanguage = false;
		}

        if(SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
		    SingletonNotCreate<CGameUITopManager>.Instance.Init_GameUITop();

            // 맵씬 들어오면 상단 UI 숨김.
		    SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
        }
	}
	
	/// <summary>
	/// Destroys the friend boards and effect instances with DestroyImmediate and drops the prefab
	/// references. The pooled buttons, strips and markers are kept for the next Create_Map(false).
	/// </summary>
	public IEnumerator CorDestroy() 
	{
	    for(int iCount = 0; iCount < m_ObjStageFriendBoard.Length; iCount++) 
	    {
	        DestroyImmediate(m_ObjStageFriendBoard[iCount], true);
            m_ObjStageFriendBoard[iCount] = null;
	    }

	    DestroyImmediate(m_ObjMapEffect, true);
	    m_ObjMapEffect = null;

	    DestroyImmediate(m_MapSkyEffect, true);
	    m_MapSkyEffect = null;

	    DestroyImmediate(m_ObjBoomBossEffect, true);
	    m_ObjBoomBossEffect = null;

	    Prefab_MapSkyEffect = null;

        _objMapEffect = null;

	    Prefab_MapStageButton = null;

        Prefab_MapImage = null;
        Prefab_CheckMap = null;

        _preMapWaterEffect = null;
        Prefab_ButtonLock = null;
        Prefab_MapSelectCharacter = null;
        Prefab_MapBossCharacter = null;
        Prefab_StageFriendBoard = null;
        Prefab_MapUserBoard = null;
	    Prefab_MapUserBoard2 = null;

	    yield return 0;
	}

	/// <summary>
	/// First entry into the map scene. It starts the heart and infinity timers once, guarded by
	/// m_bMapStartHeartTime. It allocates the pools (65 buttons, 11 lock slots, 24 strips, textures
	/// and check maps) and starts PreLoading_Resources(true), which builds the whole map through
	/// Create_Map(true). That build is a coroutine, so the lines after the StartCoroutine call run
	/// before it finishes.
	/// </summary>
	private void Start() 
	{
		// 처음 플레이한 사람이 아니면 처음만 보여주는 대화를 하지 않게 한다.
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo != null && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[0].iStage_ClearCount > 0)
        {
			PlayerPrefs.SetInt("OnlyFirstTalk", 1);
		}
		
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
        m_nChangeMapIndex = 0;
		
		// 게임에서 맵씬으로 바로 온 경우, 진행중인 타이머가 초기화되지 않도록 한다.
		if ( !SingletonNotCreate<CMainSceneManager>.Instance.m_bMapStartHeartTime )
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bMapStartHeartTime = true;
			SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
			SingletonNotCreate<CInfinityTimer>.Instance.StartCheckTimes();
		}
		// Starting camera size; Change_Screen inside Create_Map replaces it for every listed
		// screen type.
		m_fNowCameraSize = 1;
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
        {
			SingletonNotCreate<CMapUIManager>.Instance.Init_HeartTime();
		}

        m_ObjMapButton = new GameObject[65];
        m_ObjMapButtonComponent = new CMapStageButtonManager[65];

        m_ButtonLock = new GameObject[11];
        m_ObjStageFriendBoard = new GameObject[SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count];
        _cMapImage = new CMapImageManager[24];

        // The first Change_Map compares the requested strip against this value to set the scroll
        // direction.
        _nCurrentMapIndex = 1;
        m_texMapTexture = new Texture[24];
		_btexLoaded = false;
		
		// Create_Map fills slots 1 to 22; slots 0 and 23 stay null.
		m_PreCheckMap = new GameObject[24];
		_bNowDirectionUp = true;
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
        {
			SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
		}

        Set_MapTouchManager();
		StartCoroutine( PreLoading_Resources(true) );

		SingletonNotCreate<CSceneChageManager>.Instance.m_bMapSceneFirstStartOk = true;

		// 맵씬 들어오면 상단 UI 숨김.
		SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
	}
	
	private void Open_LockButton(int nIndex)
	{
		m_ButtonLock[nIndex].GetComponent<CMapLockButtonManager>().Change_ButtonOpen(true);
	}

	private void RealCheckDailyBonus() 
	{
	}

    /// <summary>
    /// Screen shake for the final boss landing. It plays the smoke animation on the boom effect at
    /// double scale, offset (188, -300) from the boss position, then moves the camera nine times at
    /// 0.05-second intervals. The x steps (-15, +15, +15, -15, +8, -8, -8, +8, 0) and y steps (0,
    /// +15, -15, -15, +15, -8, +8, +8, -8) each sum to zero, so the camera ends where it started,
    /// except that z is set to 0. Needs m_ObjBoomBossEffect to exist and _nFinishBossIndex to be at
    /// least 1.
    /// </summary>
    public IEnumerator Cor_EarthBossFinal()
    {
        m_ObjBoomBossEffect.SetActive(true);
        m_ObjBoomBossEffect.transform.localPosition = new Vector3(m_bossPosition[_nFinishBossIndex -1].x + 188, m_bossPosition[_nFinishBossIndex -1].y - 300, 0);
        m_ObjBoomBossEffect.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);

        m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().Reset();
        m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
        m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smoke", false);
		
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x - 15.0f, m_MapCamera.transform.localPosition.y , 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x + 15.0f, m_MapCamera.transform.localPosition.y + 15.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x + 15.0f, m_MapCamera.transform.localPosition.y - 15.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x - 15.0f, m_MapCamera.transform.localPosition.y - 15.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x + 8.0f, m_MapCamera.transform.localPosition.y + 15.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x - 8.0f, m_MapCamera.transform.localPosition.y - 8.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x - 8.0f, m_MapCamera.transform.localPosition.y + 8.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x + 8.0f, m_MapCamera.transform.localPosition.y + 8.0f, 0);
        yield return new WaitForSeconds(0.05f);
        m_MapCamera.transform.localPosition = new Vector3(m_MapCamera.transform.localPosition.x + 0.0f, m_MapCamera.transform.localPosition.y - 8.0f, 0);

        // Scale returns to 1 because Create_BoomBossEffect reuses this instance without setting
        // its scale.
        m_ObjBoomBossEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_ObjBoomBossEffect.SetActive(false);
    }
	
	/// 라스트 보스 등장 시 분노하는 사운드가 없어 대화가 나오도록 함
	public IEnumerator FinalBossLaugh()
	{
		// 보스 모션 재생
		m_cMapBossManagerFinal.GetSkeletonAnimation().state.ClearTrack(0);
		// The track is cleared first so the attack animation starts fresh on track 0;
		// AppearFinalBoss waits for this entry's EndTime before switching to idle.
		m_cMapBossManagerFinal.GetSkeletonAnimation().state.SetAnimation(0, "attack", false);
		
		// 대화창 바로 출력
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh) 
		{
			// The talk runs only when m_bBossLaugh is set, and AppearFinalBoss sets it before
			// calling this.
			Singleton<MyInfo>.Instance.m_TalkType = emTalkType.emTalkType_FirstTalk;
			Singleton<CTalkManager>.Instance.Start_Talk();
		}

		yield return null;
	}

    /// <summary>
    /// Final-boss entrance. It disables the map camera, hides the map UI, saves the boss transform
    /// and places the boss above the regular boss. It then tweens the boss down, shakes the screen,
    /// plays the attack animation and talk, idles two seconds and closes the talk. Last, it hands
    /// over to DisappearFinalBoss, which restores the boss and the UI. Before the hand-over this
    /// takes about 1 + 0.5 + 0.4 seconds, plus the attack length, plus 2 seconds.
    /// </summary>
    public IEnumerator AppearFinalBoss()
    {
        Set_CameraEnable(false);

		SingletonNotCreate<CMapUIManager>.Instance.ClearMapUI();
		
		// 마지막이면 대사 출력되도록 수정
		SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh = true;

        returnBossFinalPosition = m_cMapBossManagerFinal.gameObject.transform.localPosition;
        returnBossFinalScale = m_cMapBossManagerFinal.gameObject.transform.localScale;

        // Start point: x 180 and 800 units above the regular boss marker, at 1.5 scale, keeping
        // the final boss's own z.
        m_cMapBossManagerFinal.gameObject.transform.localPosition = new Vector3(180.0f, m_cMapBossManager.gameObject.transform.localPosition.y + 800 , m_cMapBossManagerFinal.gameObject.transform.localPosition.z);
        m_cMapBossManagerFinal.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1f);

        yield return new WaitForSeconds(1.0f);
		
        // Landing target: 500 below the regular boss in portrait and 150 below in landscape; any
        // other orientation leaves the target at the origin.
        Vector3 toBossFinal = new Vector3(0.0f, 0.0f, 0.0f);
        if (CUtil.GetOrientationType() == emOrientation.PortraitView) {
            toBossFinal = new Vector3(0.0f, m_cMapBossManager.gameObject.transform.localPosition.y - 500, m_cMapBossManagerFinal.gameObject.transform.localPosition.z);
        } else if (CUtil.GetOrientationType() == emOrientation.LandscapView) {
            toBossFinal = new Vector3(0.0f, m_cMapBossManager.gameObject.transform.localPosition.y - 150, m_cMapBossManagerFinal.gameObject.transform.localPosition.z);
        }

		// The same TweenPosition is reused: from, to and duration are rewritten, then
		// ResetToBeginning restarts it from the new start point.
		m_cMapBossManagerFinal.GetComponent<TweenPosition>().from = m_cMapBossManagerFinal.gameObject.transform.localPosition;
		m_cMapBossManagerFinal.GetComponent<TweenPosition>().to = toBossFinal;
		m_cMapBossManagerFinal.GetComponent<TweenPosition>().duration = 0.5f;
		m_cMapBossManagerFinal.GetComponent<TweenPosition>().enabled = true;
		m_cMapBossManagerFinal.GetComponent<TweenPosition>().ResetToBeginning();

        yield return new WaitForSeconds(0.5f);

        yield return StartCoroutine(Cor_EarthBossFinal());

        yield return StartCoroutine(FinalBossLaugh());

		// Waits for the attack animation that FinalBossLaugh set; GetCurrent(0) still holds that
		// entry at this point.
		yield return new WaitForSeconds(m_cMapBossManagerFinal.GetSkeletonAnimation().state.GetCurrent(0).EndTime);

        m_cMapBossManagerFinal.GetSkeletonAnimation().state.ClearTrack(0);
        m_cMapBossManagerFinal.GetSkeletonAnimation().state.SetAnimation(0, "idle", true);

		yield return new WaitForSeconds(2.0f);

		// 보스 대화가 나왔으면 닫음
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bBossLaugh)
		{
			Singleton<CTalkManager>.Instance.Close_Talk();
		}
		
        yield return StartCoroutine(DisappearFinalBoss());

        yield return null;
    }

    /// <summary>
    /// Fly-out and hand-back. The boss dips 10 units over 0.2 s, then rises 1220 units toward x 180
    /// over 0.5 s. After that, its saved transform, looping Map1 animation and sorting are
    /// restored, and the map UI comes back. It then opens either the new-episode popup, when the
    /// max stage's episode is not open yet, or the ticket popup for the next boss index. The ticket
    /// timer starts once per episode, guarded by the keyEpisodeNew flag.
    /// </summary>
    public IEnumerator DisappearFinalBoss()
    {
        Vector3 toBossFinal = new Vector3(0.0f, m_cMapBossManagerFinal.gameObject.transform.localPosition.y - 10, m_cMapBossManagerFinal.gameObject.transform.localPosition.z);

        m_cMapBossManagerFinal.GetComponent<TweenPosition>().from = m_cMapBossManagerFinal.gameObject.transform.localPosition;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().to = toBossFinal;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().duration = 0.2f;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().enabled = true;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().ResetToBeginning();

        yield return new WaitForSeconds(0.3f);

        toBossFinal = new Vector3(180, m_cMapBossManagerFinal.gameObject.transform.localPosition.y + 1220, m_cMapBossManagerFinal.gameObject.transform.localPosition.z);

        m_cMapBossManagerFinal.GetComponent<TweenPosition>().from = m_cMapBossManagerFinal.gameObject.transform.localPosition;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().to = toBossFinal;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().duration = 0.5f;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().enabled = true;
        m_cMapBossManagerFinal.GetComponent<TweenPosition>().ResetToBeginning();

        yield return new WaitForSeconds(0.5f);

        m_cMapBossManagerFinal.gameObject.transform.localScale = CMapManager.Instance.returnBossFinalScale;
        m_cMapBossManagerFinal.gameObject.transform.localPosition = CMapManager.Instance.returnBossFinalPosition;

        m_cMapBossManagerFinal.GetSkeletonAnimation().state.ClearTrack(0);
        m_cMapBossManagerFinal.GetSkeletonAnimation().state.SetAnimation(0, "Map1", true);
        m_cMapBossManagerFinal.GetSkeletonRenderer().GetComponent<Renderer>().sortingLayerName = "Character";
        m_cMapBossManagerFinal.GetSkeletonRenderer().GetComponent<Renderer>().sortingOrder = 1;

        SingletonNotCreate<CMapUIManager>.Instance.ShowMapUI();
		
		// iStage_max is one-based, so iStage_max - 1 indexes the highest opened stage in
		// listStageMapInfo.
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iEpisode_Open == 0)
        {
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
		}
		else 
		{
			// 에피소드 마지막 스테이지 클리어, 스테이지 오픈 되는 경우
			if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max -1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage
				&& !CEncPlayerPreData.GetEncString( Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1")) 
			{
				// Writing "1" marks the new episode as handled, so this timer setup does not run
				// again while the flag stays "1". Create_Map also reads this flag to decide
				// whether to show the ticket popup.
				CEncPlayerPreData.SetEncString( Singleton<MyGameInfo>.Instance.keyEpisodeNew, "1");
				
				// 실시간 갱신 끔
				CFileManger.mcd_userInfo.lTicketTime = 0;
				if(SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals("0") || SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals("0") || SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals("0"))
                {
					Singleton<CTicketTimeManager>.Instance.Start_CheckTime(1);
				}
				else 
				{
					Singleton<CTicketTimeManager>.Instance.Start_CheckTime(0);
				}
			}
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTicket(SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex + 1);
		}

        SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();

        yield return null;
    }
	
	/// <summary>
	/// Boss-destruction sequence, run only for _nFinishBossIndex 1 to 9; odd indices animate the
	/// regular boss and even ones the final boss. Timeline: Map1 for 1 s, then the smoke2 effect
	/// and sound at m_bossPosition[index - 1], looping Map2 after 0.1 s, the effect hidden after
	/// 1.2 s, and a final 1.5 s pause, about 3.8 s in all. Example: index 3 uses the regular boss
	/// at (-265.4, 4440). The map camera is still disabled when this returns.
	/// </summary>
	public IEnumerator Create_BoomBossEffect()
    {
		if (_nFinishBossIndex >= 1 && _nFinishBossIndex < 10)
        {
			// 보스 연출하기 끝날때 까지 터치 되지 않도록 한다.
			Set_CameraEnable(false);
			
			// 처치하는 보스 단계에 따라서 애니메이션이 없는 보스는 미리 애니메이션 실행해줌
			if(_nFinishBossIndex % 2 == 1)
			{
				m_cMapBossManager.GetSkeletonAnimation().state.ClearTrack(0);
				m_cMapBossManager.GetSkeletonAnimation().state.SetAnimation(0, "Map1", false);
			}
			else if(_nFinishBossIndex % 2 == 0)
			{
				m_cMapBossManagerFinal.GetSkeletonAnimation().state.ClearTrack(0);
				m_cMapBossManagerFinal.GetSkeletonAnimation().state.SetAnimation(0, "Map1", false);
			}
			
			yield return new WaitForSeconds(1.0f);
			
			// The boom effect is created on first use and reused afterwards; Cor_EarthBossFinal
			// depends on this instance existing.
			if (m_ObjBoomBossEffect == null)
            {
				_objBoomBossEffect = (GameObject)Resources.Load("Prefabs/MapScene/Map/Spine_BossBoomEffect");
				m_ObjBoomBossEffect = Instantiate(_objBoomBossEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				m_ObjBoomBossEffect.transform.parent = m_MapPanel.transform;
				m_ObjBoomBossEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				m_ObjBoomBossEffect.transform.localPosition = m_bossPosition[_nFinishBossIndex -1];

				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().Reset();
				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smoke2", false);
			}
            else
            {
				m_ObjBoomBossEffect.SetActive(true);
				m_ObjBoomBossEffect.transform.localPosition = m_bossPosition[_nFinishBossIndex -1];

				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().Reset();
				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
				m_ObjBoomBossEffect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smoke2", false);
			}

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BossBoom);
			
			yield return new WaitForSeconds(0.1f);
			
			// 보스 몸체 파괴
			if(_nFinishBossIndex % 2 == 1)
			{
				m_cMapBossManager.GetSkeletonAnimation().state.ClearTrack(0);
				m_cMapBossManager.GetSkeletonAnimation().state.SetAnimation(0, "Map2", true);
			}
			else if(_nFinishBossIndex % 2 == 0)
			{
				m_cMapBossManagerFinal.GetSkeletonAnimation().state.ClearTrack(0);
				m_cMapBossManagerFinal.GetSkeletonAnimation().state.SetAnimation(0, "Map2", true);
			}
			
			yield return new WaitForSeconds(1.2f);

			m_ObjBoomBossEffect.SetActive(false);

			yield return new WaitForSeconds(1.5f);
        }
	}
	
	/// <summary>
	/// Loads the effect prefab on first use. Each call instantiates a new instance at Posvec3 on
	/// m_MapPanel at scale 2, and m_ObjMapEffect holds only the newest one, which is the one
	/// CorDestroy destroys.
	/// </summary>
	public void Create_MapEffect(Vector3 Posvec3)
    {
		if (_objMapEffect == null)
        {
			_objMapEffect = (GameObject)Resources.Load("Prefabs/MapScene/Map/Spine_MapEffect");
		}
        if (_objMapEffect)
        {
			m_ObjMapEffect = Instantiate(_objMapEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			m_ObjMapEffect.transform.parent = m_MapPanel.transform;
			m_ObjMapEffect.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
			m_ObjMapEffect.transform.localPosition = Posvec3;
		}
	}
	

	
	/// <summary>
	/// Fills the first 15 pool slots with stages nIndex * 15 + 1 to nIndex * 15 + 15 and names each
	/// button after its stage. New slots are created and initialised with true; existing ones are
	/// reactivated and initialised with false. Example: nIndex 2 puts stages 31 to 45 into slots 0
	/// to 14. These buttons are parented to m_MapPanel, whereas the pooled window uses
	/// m_traStageButtonBoard.
	/// </summary>
	public void Open_Line(int nIndex) 
	{
		int nIdx = nIndex * 15;
		int iLocalCount = 0;
		for(int iCount = nIdx; iCount < nIdx + 15; iCount++) 
		{
			if(m_ObjMapButton[iLocalCount] == null) 
			{
				m_ObjMapButton[iLocalCount] = (GameObject)Instantiate(PrefabMapStageButton, new Vector3(0, 0, 0), Quaternion.identity);
				m_ObjMapButtonComponent[iLocalCount] = m_ObjMapButton[iLocalCount].GetComponent<CMapStageButtonManager>();
				
				m_ObjMapButton[iLocalCount].transform.parent = m_MapPanel.transform;
				m_ObjMapButton[iLocalCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				m_ObjMapButton[iLocalCount].name = "Map_StageButton_" + (iCount + 1);

				m_ObjMapButtonComponent[iLocalCount].Init_Button(iCount + 1, true);
			}
            else
            {
				m_ObjMapButton[iLocalCount].SetActive(true);
				
				m_ObjMapButton[iLocalCount].name = "Map_StageButton_" + (iCount + 1);
				
				m_ObjMapButtonComponent[iLocalCount].Init_Button(iCount + 1, false);
			}

			iLocalCount++;
		}
	}

	/// <summary>
	/// The lock slots animated here are the ones Create_Map creates (indices 0, 1 and the odd
	/// indices), so only existing lock buttons are used.
	/// </summary>
	public IEnumerator Start_LockButtonAni(int nIndex)
	{
		// 두번째 줄 이후 짝수 인덱스는 해금 애니메이션을 보여주지 않음
		if(nIndex < 2 || nIndex % 2 != 0)
		{
			yield return StartCoroutine(m_ButtonLock[nIndex].GetComponent<CMapLockButtonManager>().Show_Ani(nIndex));
		}

        yield return 0;
	}
	
	/// <summary>
	/// Opens the next line after an episode ends. It records the opened episode and advances
	/// iStage_current by one. It then rebuilds the pooled buttons around the old current stage's
	/// strip and raises the camera top. PreMove_Charater moves the camera and marker, the cover is
	/// repositioned, the lock animation plays, and the final marker tween starts. Example: episode
	/// 5 gives a camera top of 5821.2 + 560 = 6381.2, the cover at 5821.2, and lock index 3, which
	/// animates.
	/// </summary>
	public IEnumerator Craete_OpenLine()
	{
		yield return new WaitForSeconds(0.25f);
		Set_CameraEnable(false);
		_nMaxClearEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max -1].iEpisode_Number;
        
        int nCurrent = CFileManger.mcd_userInfo.iStage_current;
		CFileManger.mcd_userInfo.iStage_current = nCurrent + 1;
		// The pool is rebuilt around the strip of the stage before the increment, with the
		// direction forced upward.
		int nIndex = GetMapIndex(nCurrent);
		
		m_cMapChaManager.InitIndex();
		_bNowDirectionUp = true;
		
		// Awaited so the buttons exist before the later steps look them up by name.
		yield return StartCoroutine(corChange_PoolButton(nIndex));

        yield return new WaitForSeconds(0.5f);
		
        if(_nMaxClearEpisode < 12)
        {
		    _fMaxCameraHeight = m_vMapEpisodeButtonPos [_nMaxClearEpisode - 1].y + 560;
        }
        else
        {
            // 16212 는 맵의 높이이며 맵의 높이보다 카메라가 높게 설정되면 맵을 지정된 위치로 내리지 않기 때문에 강제 설정함
            _fMaxCameraHeight = 16212;
        }
        
		yield return StartCoroutine(PreMove_Charater());
		// 에피소들 12하고 13하고 갯수가 안맞아서 버그생김.
		if(_nMaxClearEpisode < 12)
        {
			m_objStageCover.SetActive(true);
			m_objStageCover.GetComponent<UIWidget>().alpha = 1;
			
			m_objStageCover.transform.localPosition = new Vector3(0.0f, m_vMapEpisodeButtonPos[_nMaxClearEpisode - 1].y, 0.0f);
		}else
		{
			m_objStageCover.SetActive(false);
		}
		
		// The lock index is the episode number minus 2; for episode 4 that is 2, which
		// Start_LockButtonAni skips because it is even.
		int nLockIndex = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max -1].iEpisode_Number - 2;
        yield return StartCoroutine(SingletonNotCreate<CMapManager>.Instance.Start_LockButtonAni(nLockIndex));

        yield return StartCoroutine(Move_Character());
    }
	
	/// <summary>
	/// Places the marker on the button at list index iStage_max - 2 and tweens the camera to index
	/// iStage_max - 1, fading the cover out over 0.95 s. Example: iStage_max 46 puts the marker on
	/// stage 45 and the camera on stage 46. It also sets the episode effects for those two stages
	/// and reselects the strip character, then hides the marker circle after 0.7 s.
	/// </summary>
	private IEnumerator PreMove_Charater() {
		int nMaxStage = CFileManger.mcd_userInfo.iStage_max - 1;
		m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nMaxStage - 1);
		Vector3 mTempvec3 = GetMapButtonPos(nMaxStage);
		Set_CameraEnable(false);
		
		TweenAlpha.Begin(m_objStageCover, 0.95f, 0.0f);
		Set_UiCameraMoveCharacter(mTempvec3, true);
		yield return new WaitForSeconds(0.3f);
		
        // Craete_OpenLine has already advanced iStage_current, so this is the strip of the new
        // current stage.
        int nIndex = GetMapIndex(CFileManger.mcd_userInfo.iStage_current);
		m_cEffectMaterialManager.InitEpisodeEffect(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 1].iEpisode_Number, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage].iEpisode_Number);
		ChangeMapCharacter(nIndex, true);
		
		// 캐릭터가 날아가기전에 비율을 강제로 줄여줘서 커졌다가 작아지는 현상 수정.
		yield return new WaitForSeconds(0.7f);
		m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(false);
	}
	
	
	/// <summary>
	/// After 0.5 s the marker tweens linearly for 1.5 s to the button of the highest opened stage.
	/// When the map effect is pending, that button is first switched to its empty state. The finish
	/// callback is bound by the method name Finish_MoveSelectCharacter2, so renaming that method
	/// breaks the chain without a compile error.
	/// </summary>
	private IEnumerator Move_Character() 
	{
        int nMaxStage = CFileManger.mcd_userInfo.iStage_max - 1;
		
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
        {
            CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage];
            GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
            if (mTempObj != null)
            {
                mTempObj.GetComponent<CMapStageButtonManager>().Init_Empty(nMaxStage + 1);
            }
        }

        yield return new WaitForSeconds(0.5f);
        TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, GetMapButtonPos(nMaxStage)).method = UITweener.Method.Linear;
        EventDelegate mFInishEvent = new EventDelegate();
		mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter2");
		m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
		
		yield return 0;
    }

	private void Finish_MoveSelectCharacter2() 
    {
        StartCoroutine(corFinish_MoveSelectCharacter2());
    }

	/// <summary>
	/// Runs when the marker tween ends. If a map effect is pending, it restores the target button,
	/// spawns the effect on it and waits 1.6 s. It then shows the marker circle, opens the ready
	/// popup for stage iStage_max, clears the effect flag and re-enables the camera.
	/// </summary>
	private IEnumerator corFinish_MoveSelectCharacter2()
	{
		// 이펙트 보여주고 ready창 나오기 전에 위치 변경됨. 지연시간 다시 추가
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
			
			
			int nMaxStage = CFileManger.mcd_userInfo.iStage_max - 1;
			
			CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage];
			GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
			if (mTempObj != null)
			{
				mTempObj.GetComponent<CMapStageButtonManager>().Init_Button(nMaxStage + 1, true);
			}
			Create_MapEffect(GetMapButtonPos(nMaxStage));
		
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
			yield return new WaitForSeconds(1.6f);
		}
		
		int nButtonIdx = CFileManger.mcd_userInfo.iStage_max;
		m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(true);
		SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady(nButtonIdx, false, false);
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
		Set_CameraEnable(true);

		yield return 0;
	}

	/// <summary>
	/// Opens the next stage once the episode ticket is resolved. It increments iStage_max, marks
	/// that stage open, saves both files, resets the ticket time and shows the new-episode popup.
	/// Example: iStage_max 45 becomes 46, and list index 45 gets iStage_Open 1.
	/// </summary>
	public IEnumerator TicketPopup_AfterOpenEpisode()
    {
		CFileManger.mcd_userInfo.iStage_max++;
		SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max - 1].iStage_Open = 1;
		SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();
		CFileManger.SaveUserInfoFile();

		// 티켓타임 초기화, 에피소드 오픈시..
		Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
		
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
		yield return 0;
	}
	
	
	/// <summary>
	/// Entry point after a game result closes. It always hides the talk background and sets auto
	/// orientation. Only for result index 1 does it disable the camera, hide the marker circle and
	/// start the marker move; other results re-enable the camera and clear isBeforGameScene.
	/// </summary>
	public void Move_Boss()
    {
		Singleton<CTalkManager>.Instance.Set_BlackGround(false);
		//스크린의 회전모드 자동모드로 변환 
   		SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
		
		// 게임 끝나고 나왔고 결과가 승리인 경우만 실행
		if(Singleton<MyInfo>.Instance.iResult_Index == 1)
        {
			Set_CameraEnable(false);
			m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(false);
			StartCoroutine(Check_MoveSelectCharacter());
		}
        else
        {
			Set_CameraEnable(true);
			Singleton<MyGameInfo>.Instance.isBeforGameScene = false;
		}
	}

    private void Init_ScreenOri() {
		Set_CameraEnable(true);

		Singleton<CTalkManager>.Instance.Set_BlackGround(false);

		SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
    }
	
    /// <summary>
    /// Switches the active map strip. Trigger calls are dropped only while a Create_Map(false)
    /// rebuild is unfinished; before and during the first build they pass. In portrait, if two
    /// calls are already counted and the build is not finished, a call that moves downward is
    /// dropped. Indices 24 and above are counted but otherwise ignored.
    /// </summary>
    public void Change_Map(int nIndex, bool bFromTrigger)
    {
        if(!m_bCreateMap && bFromTrigger && !_bIsFirstCreateMap)
        {
            return;
        }

			if( _nChangeMapCount == 2 && Screen.orientation == ScreenOrientation.Portrait && !m_bCreateMap ) {
				if(nIndex < _nCurrentMapIndex) 
				{
					return;
				}
			}

				
		_nChangeMapCount ++;
		if (nIndex < 24)
        {
			// Strips 0 and 1 are raised to 2; for example, a request for strip 0 refreshes the
			// windows around strip 2.
			if (nIndex < 2)
            {
				nIndex = 2;
			}
			// An equal index counts as moving up.
			if (nIndex >= _nCurrentMapIndex)
            {
				_bNowDirectionUp = true;
			}
            else
            {
				_bNowDirectionUp = false;
			}
			
			_nCurrentMapIndex = nIndex;
			
			// All three refresh steps read _bNowDirectionUp, so it has to be set before them; the
			// button rebuild runs as a coroutine.
			ChangeMapTexture(nIndex);
			ChangeMapCharacter(nIndex, false);
			Change_PoolButton(nIndex);
			
			// Flags Update to stream textures around the new strip as soon as the screen is not
			// touched.
			_btexLoaded = true;
			
			m_nChangeMapIndex = nIndex;
		}
	}


	
	/// <summary>
	/// Re-initialises four strips around nIndex: moving up, nIndex down to nIndex - 3; moving down,
	/// nIndex + 1 down to nIndex - 2. Example: nIndex 5 refreshes strips 5, 4, 3 and 2 going up,
	/// and 6, 5, 4 and 3 going down. Change_Map keeps nIndex between 2 and 23, so each loop needs a
	/// bounds check on one side only. Strips with a water entry also get their water texture.
	/// </summary>
	private void ChangeMapTexture(int nIndex)
    {
		if(_bNowDirectionUp) {
			for (int iCount = nIndex; iCount >= nIndex - 3; iCount--) {
				if (iCount >= 0)
	            {
					_cMapImage[iCount].Init_MapImage(iCount);
					
					// 물 이펙트 설정
					if (_nWaterMap[iCount] > -1)
	                {
						Singleton<CMapWaterEffectManager>.Instance.SetTextureNum( _nWaterMap[iCount] );
						_cMapImage[iCount].cWaterEffect.SetWaterTexture( _texWater[ _nWaterMap[iCount] ] );
					}
				}

                // 이펙트 설정
                if (iCount >= 17 && is_CreateSkyEffect)
                {
                    // The first upward crossing loads the sky prefab and instantiates it at y
                    // 13300 on the texture board; later crossings just reactivate it. mapEffect_10
                    // is turned on with it.
                    if (Prefab_MapSkyEffect == null)
                    {
                        Prefab_MapSkyEffect = (GameObject)Resources.Load("Prefabs/MapScene/Map/MapSkyEffect");
    
					    if (m_MapSkyEffect == null)
					    {
						    m_MapSkyEffect = Instantiate(Prefab_MapSkyEffect, new Vector3(0.0f, 0.0f, 0), Quaternion.identity) as GameObject; 
					    }

					    m_MapSkyEffect.transform.parent = m_traMapTextureBoard.transform;
					    m_MapSkyEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					    m_MapSkyEffect.transform.localPosition = new Vector3(0, 13300, 0);
                    }
                    else
                    {
                        m_MapSkyEffect.SetActive(true);
                    }
					mapEffect_10.SetActive(true);

                    is_CreateSkyEffect = false;
				}
			}
		}
        else 
        {
			for (int iCount = nIndex + 1; iCount >= nIndex - 2; iCount--) {
				if (iCount < 24)
	            {
					_cMapImage[iCount].Init_MapImage(iCount);
					
					// 물 이펙트 설정
					if (_nWaterMap[iCount] > -1)
	                {
						Singleton<CMapWaterEffectManager>.Instance.SetTextureNum( _nWaterMap[iCount] );
						_cMapImage[iCount].cWaterEffect.SetWaterTexture( _texWater[ _nWaterMap[iCount] ] );
					}
				}

                // 이펙트 끔.
                if (iCount == 13 && !is_CreateSkyEffect)
                {
                    // Moving down, passing strip 13 hides the sky effect and mapEffect_10 and
                    // re-arms is_CreateSkyEffect for the next upward crossing.
                    if (m_MapSkyEffect != null)
					{
						m_MapSkyEffect.SetActive(false);
					}
					mapEffect_10.SetActive(false);

					is_CreateSkyEffect = true;
				}
			}
		}
	}

	/// <summary>
	/// Chooses the character that ShowCharacter displays for a strip. On init the band is chosen
	/// directly: strips below 8 give 0, 8 to 10 give 1, 11 to 13 give 2, 14 to 16 give 3, and above
	/// 16 give 4. While scrolling, only band edges switch it: upward at strips 4, 8, 11, 15 and 19
	/// with true, and downward at 6, 9, 12, 16 and 20 with false, so the switch points depend on
	/// direction.
	/// </summary>
	private void ChangeMapCharacter(int nIndex, bool bInit) 
	{
		if (bInit)
		{
			if (nIndex < 8)
			{
				m_cMapChaManager.ShowCharacter(0, true);
			}
			else if (nIndex >= 8 && nIndex < 11)
			{
				m_cMapChaManager.ShowCharacter(1, true);
			}
			else if (nIndex >= 11 && nIndex <= 13)
			{
				m_cMapChaManager.ShowCharacter(2, true);
			}
			else if (nIndex >= 14 && nIndex <= 16)
			{
				m_cMapChaManager.ShowCharacter(3, true);
			}
            else if (nIndex > 16)
            {
                m_cMapChaManager.ShowCharacter(4, true);
            }
		}
        else
        {
			if (_bNowDirectionUp)
            {
				if (nIndex == 4)
                {
					m_cMapChaManager.ShowCharacter(0, true);
				}
                else if (nIndex == 8)
                {
					m_cMapChaManager.ShowCharacter(1, true);
				}
                else if (nIndex == 11)
                {
					m_cMapChaManager.ShowCharacter(2, true);
				}
                else if (nIndex == 15)
                {
					m_cMapChaManager.ShowCharacter(3, true);
				}
                else if (nIndex == 19)
                {
					m_cMapChaManager.ShowCharacter(4, true);
				}
			}
            else
            {
				if (nIndex == 6)
                {
					m_cMapChaManager.ShowCharacter(0, false);
				}
                else if (nIndex == 9)
                {
					m_cMapChaManager.ShowCharacter(1, false);
				}
                else if (nIndex == 12)
                {
					m_cMapChaManager.ShowCharacter(2, false);
				}
                else if (nIndex == 16)
                {
					m_cMapChaManager.ShowCharacter(3, false);
				}
                else if (nIndex == 20)
                {
					m_cMapChaManager.ShowCharacter(4, false);
				}
			}
		}
	}

	
	public void Change_PoolButton(int nIndex) 
	{
		StartCoroutine(corChange_PoolButton(nIndex));
	}
	
	/// <summary>
	/// Rebuilds the pooled buttons for a six-strip window: n - 3 to n + 2 moving up, or n - 2 to n
	/// + 3 moving down, clamped to 0..23. m_nActiveButtonNum turns the window into a zero-based
	/// stage range [start, end). Example: moving up at strip 5 covers strips 2 to 7, that is,
	/// stages from entry 2 up to entry 7 minus one. Buttons fill slots from 0 in stage order, so
	/// the range has to fit in the 65 slots.
	/// </summary>
	public IEnumerator corChange_PoolButton(int nIndex) 
	{
		int nButtonCount = 0;
		int nStartIndex = 0;
		int nEndIndex = 0;
		int nStartMapIndex = 0;
		int nEndMapIndex = 0;
		
		if (_bNowDirectionUp) 
		{
			nStartMapIndex = nIndex - 3;
			nEndMapIndex = nIndex + 2;
		}
        else 
		{
			nStartMapIndex = nIndex - 2;
			nEndMapIndex = nIndex + 3;
		}
		
		if (nStartMapIndex < 0) 
		{
			nStartMapIndex = 0;
		}
		if (nEndMapIndex >= 24) 
		{
			nEndMapIndex = 23;
		}
		
		nStartIndex = SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum[nStartMapIndex];
		nEndIndex = SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum[nEndMapIndex];
		
		// Episode effects are set from the episodes of the first and last stage in the range.
		m_cEffectMaterialManager.InitEpisodeEffect(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStartIndex].iEpisode_Number, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nEndIndex - 1].iEpisode_Number);
		
		for (int iCount = nStartIndex;iCount < nEndIndex; iCount ++) 
		{
			// Stops at iMaxStage, the number of defined stages.
			if(iCount >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
            {
				break;
			}
			
			// Stages in episodes up to _nMaxClearEpisode get a button. The first stage past that
			// disables the current slot, counts it and ends the loop, so no button after it is
			// shown.
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iCount].iEpisode_Number <= _nMaxClearEpisode)
			{
				if (m_ObjMapButton[nButtonCount] == null)
				{
					// 한번 생성된적이 없으면 생성
					m_ObjMapButton[nButtonCount] = (GameObject)Instantiate(PrefabMapStageButton, new Vector3(0, 0, 0), Quaternion.identity);
					m_ObjMapButtonComponent[nButtonCount] = m_ObjMapButton[nButtonCount].GetComponent<CMapStageButtonManager>();
				}
				else
				{
					// 동적생성이 아닌 기존 오브젝트 활성화
					m_ObjMapButton[nButtonCount].SetActive(true);		
				}   		
			}
			else
			{
				if (m_ObjMapButton[nButtonCount] != null) 
                {
					m_ObjMapButton[nButtonCount].SetActive(false);
				}
                
				nButtonCount ++;
                break;
			}
			
			m_ObjMapButton[nButtonCount].transform.parent = m_traStageButtonBoard;
			m_ObjMapButton[nButtonCount].transform.localScale = Vector3.one;
			
			// The name carries the stage's line number; other methods find the live button with
			// GameObject.Find using that name.
			m_ObjMapButton[nButtonCount].name = "Map_StageButton_" + SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iCount].iLine_Number;

			// 게임 스테이지 생성
			m_ObjMapButtonComponent[nButtonCount].Init_Button(iCount + 1, false);

			nButtonCount ++;
		}
		
		// 나머지 버튼 비활성화
		for(int iCount = nButtonCount; iCount < m_ObjMapButton.Length; iCount++) 
		{
			// Leftover slots lose their stage name and are deactivated, so the name lookups match
			// only buttons in the current window.
			if(m_ObjMapButton[iCount] != null)
            {
				m_ObjMapButton[iCount].name = "Map_StageButton_";
				m_ObjMapButton[iCount].SetActive(false);
			}
		}
		
		// UIGrid 갱신 (동적으로 생성되면 상단에 보이고 있는 버튼창과 다른 위치에 생성됨)
		if (_nChangeMapCount <= 1)
        {
            m_traStageButtonBoard.gameObject.SetActive(false);
            m_traStageButtonBoard.gameObject.SetActive(true);
        }
		
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Streams textures for map numbers nIndex - 3 to nIndex + 3, clipped to 1..24, into
	/// m_texMapTexture[map - 1] from the theme's asset bundle, one asynchronous load at a time.
	/// Slots already cached are skipped, and a null asset leaves its slot empty. Example: nIndex 2
	/// covers maps 1 to 5. The theme's bundle has to be in DicAssetBundle already, or the
	/// dictionary lookup throws.
	/// </summary>
	public IEnumerator LoadMapTexture(int nIndex, bool bUp)
    {
		int nStart;
		int nEnd;
		if (bUp)
        {
			nStart = nIndex - 3;
			nEnd = nIndex + 3;
		}
        else {
			nStart = nIndex - 3;
			nEnd = nIndex + 3;
		}
		
		for(int iCount = nStart; iCount <= nEnd; iCount ++) 
		{
			if(iCount < 1)
			{
				continue;
			}else
			if(iCount > 24)
			{
				break;
			}
			if (m_texMapTexture[iCount - 1] == null)
			{
                int nThemeIndex = Singleton<MyInfo>.Instance.GetThemeIndex(iCount);
                int nMapIndex = iCount;

                AssetBundleRequest request = SingletonNotCreate<BundleData>.Instance.DicAssetBundle[BundleDefine.GetThemeBundleName(nThemeIndex)].LoadAssetAsync(BundleDefine.GetThemeMapName(nMapIndex), typeof(Texture));
                yield return request;

                tmpMapTexture = request.asset as Texture;

                if (tmpMapTexture == null)
                {
                    continue;
                }

                m_texMapTexture[iCount - 1] = tmpMapTexture;
			}
		}

        yield return null;
	}
	
	/// <summary>
	/// Unloads cached textures on one side of nIndex. With bBottom it starts at nIndex - 1 and
	/// walks down; otherwise it starts at nIndex + 1 and walks up, stopping at the first empty
	/// slot. Example: bBottom with nIndex 5 unloads 4, 3 and so on until a null entry; a start
	/// outside 0..23 does nothing.
	/// </summary>
	public void UnloadMapTexture(int nIndex, bool bBottom) 
	{
		if (bBottom)
        {
			nIndex -= 1;
		}
        else 
		{
			nIndex += 1;
		}
		if(nIndex >= m_texMapTexture.Length || nIndex < 0) 
		{
			return;
		}
		if (bBottom)
        {
			for(int iCount = nIndex; iCount >= 0; iCount--) 
			{
				if(m_texMapTexture[iCount] != null)
				{
					Resources.UnloadAsset(m_texMapTexture[iCount]);
					m_texMapTexture[iCount] = null;
				}
                else
                {
					break;
				}
			}
		}
		else 
		{
			for(int iCount = nIndex; iCount < m_texMapTexture.Length; iCount++) 
			{
				if(m_texMapTexture[iCount] != null)
				{
					Resources.UnloadAsset(m_texMapTexture[iCount]);
					m_texMapTexture[iCount] = null;
				}
				else
				{
					break;
				}
			}
		}
	}
	

    /// <summary>
    /// Holds the asset that LoadMapTexture received last, before it is stored in the cache.
    /// </summary>
    private Texture tmpMapTexture;
	
    /// <summary>
    /// Count of boss-type stages that Create_Map found, not counting line-15 stages; when
    /// iBossClear_Count exceeds it, the boss marker is parked at x -10000.
    /// </summary>
    private int _nBossMaxCount;
   
	/// <summary>
	/// Sets the infinity button, balloon and UI button together. They are hidden when offline and
	/// while m_bAfterClosePopupOpenInfinity marks the open animation as pending. They are shown
	/// only when iStage_max is past m_nIndunOpenStage and either the play count is 0 or time
	/// remains in m_lIndunSecond. Create_Map repeats this logic inline, so a change here needs the
	/// same change there.
	/// </summary>
	public void Check_InfinityButton()
    {
		if (Singleton<MyInfo>.Instance.isOnline == false)
		{
			m_ObjInfinityButton.SetActive(false);
			m_ObjInfinityBallon.SetActive(false);
			
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
			}
		}
		else 
		{
			// 풍선 애니메이션 보여주고 나서 실행
			if (SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity)
			{
				m_ObjInfinityButton.SetActive(false);
				m_ObjInfinityBallon.SetActive(false);

				if (SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
				}
			}
			else 
			{
				// 스테이지 오픈상태 체크
				if (CFileManger.mcd_userInfo.iStage_max > SingletonNotCreate<CFileManger>.Instance.m_nIndunOpenStage)
				{
					if (SingletonNotCreate<CFileManger>.Instance.m_nIndunPlayCount == 0)
					{
						m_ObjInfinityButton.SetActive(true);
						m_ObjInfinityBallon.SetActive(true);
						
						if (SingletonNotCreate<CMapUIManager>.Instance != null)
						{
							SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(true);
						}
						// 버튼 텍스트 설정해줌
						Check_infinityTime();
					}
					else if (SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond > 0)
					{
						m_ObjInfinityButton.SetActive(true);
						m_ObjInfinityBallon.SetActive(true);
						
						if (SingletonNotCreate<CMapUIManager>.Instance != null)
						{
							SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(true);
						}
						// 버튼 텍스트 설정해줌
						Check_infinityTime();
					}
					else 
					{
						m_ObjInfinityButton.SetActive(false);
						m_ObjInfinityBallon.SetActive(false);

						if (SingletonNotCreate<CMapUIManager>.Instance != null)
						{
							SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
						}
					}
				}
				else 
				{
					m_ObjInfinityButton.SetActive(false);
					m_ObjInfinityBallon.SetActive(false);

					if (SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/** 에피소드별 맵 BGM 제어 함수 */
	public void ChangeMapEffectSound()
    {
		// Zones use the y of the episode 1, 3, 5 and 7 anchors: below 628 plays 1, up to 3108
		// plays 2, up to 5821.2 plays 3, up to 8205.9 plays 4, and anything higher plays 5.
		// Example: camera y 4000 plays 3. InitMapObject picks the same five ids from the episode
		// number.
		Vector3 cameraPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
		
		if (cameraPos.y < m_vMapEpisodeButtonPos[0].y)
        {
			CMapSoundManager.instance.PlayMapEffectSound(1);
		}
		else if(cameraPos.y >= m_vMapEpisodeButtonPos[0].y && cameraPos.y < m_vMapEpisodeButtonPos[2].y)
        {
			CMapSoundManager.instance.PlayMapEffectSound(2);
		}
		else if(cameraPos.y >= m_vMapEpisodeButtonPos[2].y && cameraPos.y < m_vMapEpisodeButtonPos[4].y)
        {
			CMapSoundManager.instance.PlayMapEffectSound(3);
		}
		else if(cameraPos.y >= m_vMapEpisodeButtonPos[4].y && cameraPos.y < m_vMapEpisodeButtonPos[6].y)
        {
			CMapSoundManager.instance.PlayMapEffectSound(4);
		}
		else if (cameraPos.y >= m_vMapEpisodeButtonPos[6].y)
        {
			CMapSoundManager.instance.PlayMapEffectSound(5);
		}
	}

    /// <summary>
    /// Each Create_Map sets this to its isFirst argument; it lets Change_Map accept trigger calls
    /// while the first build is still running.
    /// </summary>
    private bool _bIsFirstCreateMap = true;

    /// <summary>
    /// Builds or rebuilds the map for the current progress. With isFirst true it also creates the
    /// one-time objects and lookup tables that every later step reads; with false it reuses them.
    /// The rest of the build places the camera and markers, lock buttons, infinity button, friend
    /// boards and boss marker, and starts the BGM. It may run the post-game marker move and the
    /// first popups, and it sets m_bCreateMap at the end.
    /// </summary>
    private IEnumerator Create_Map(bool isFirst)
    {
        if (SingletonNotCreate<CMainSceneManager>.Instance.re_posCharacter)
        {
            if (m_ObjMapSelectCharacter != null)
            {
                int nStageCurNarrow = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
                if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageCurNarrow].iLine_Number <= 15)
                {
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(15);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageCurNarrow].iLine_Number > 30)
                {
                    int nStageCurL = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current - 2, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nStageCurL);
                }
            }
            SingletonNotCreate<CMainSceneManager>.Instance.re_posCharacter = false;
        }
        _bIsFirstCreateMap = isFirst;
        // Cleared first, so Change_Map ignores trigger calls during a rebuild until this build
        // finishes.
        m_bCreateMap = false;
		if(isFirst) 
		{
			m_cEffectMaterialManager.Init();
		}
		m_bShowCosTume = false;
		m_bAfterPopupMove = false;

        // nIdx is the zero-based current stage as returned by CRule.OutOfRangeGetInt;
        // InitMapObject and the marker placement below use it.
        int nIdx = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
        CFileManger.mcd_StageMapInfoNew mCurrentMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx];
		
		int maxIdx = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
		_nMaxClearEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[maxIdx].iEpisode_Number;

		// 에피소들 12하고 13하고 갯수가 안맞아서 버그생김.
        if(_nMaxClearEpisode < 12)
        {
		    m_objStageCover.SetActive(true);
            // While m_bEpisodeClear is set, the cover is shown but neither moved nor used to raise
            // the camera top.
            if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear)
            {
                m_objStageCover.transform.localPosition = new Vector3(0.0f, m_vMapEpisodeButtonPos[_nMaxClearEpisode - 1].y, 0.0f);
                _fMaxCameraHeight = m_vMapEpisodeButtonPos[_nMaxClearEpisode - 1].y + 560;
            }
        }
        else
        {
            // 16212 는 맵의 높이이며 맵의 높이보다 카메라가 높게 설정되면 맵을 지정된 위치로 내리지 않기 때문에 강제 설정함
		    m_objStageCover.SetActive(false);
            _fMaxCameraHeight = 16212;
        }
        // Change_Screen sets m_fNowCameraSize before Set_UiCameraMoveCharacter uses it for the
        // clamp, so the order of these two calls matters.
        Change_Screen();

	    // The camera is centred on the current stage's button without a tween.
	    Vector3 mTempvec3 = new Vector3(mCurrentMapInfo.iButton_PosX, mCurrentMapInfo.iButton_PosY, 0);
		Set_UiCameraMoveCharacter(mTempvec3, false);

        // 초기화 시 한번만 생성 되도록 함.
        if (isFirst)
        {
            // One-time build. It loads the water textures and creates 65 inactive buttons, set to
            // stage 1, under the button board. It also creates the 24 strips at y = 80 + 720 * k,
            // the active-button and boss tables, 22 check maps, and the water rect. Later builds
            // reuse all of these.
            for (int iCount = 0; iCount < 2; iCount ++)
            {
                _texWater[ iCount ] = (Texture)Resources.Load("Images/MapScene/MapEffect/water_" + iCount, typeof(Texture));
            }
		
            for (int iCount = 0; iCount < 65; iCount++)
            {
                if(m_ObjMapButton[iCount] == null)
                {
                    m_ObjMapButton[iCount] = (GameObject)Instantiate(PrefabMapStageButton, new Vector3(0, 0, 0), Quaternion.identity);
                    m_ObjMapButtonComponent[iCount] = m_ObjMapButton[iCount].GetComponent<CMapStageButtonManager>();
                }

                m_ObjMapButton[iCount].transform.parent = m_traStageButtonBoard;
                m_ObjMapButton[iCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // 기본 클리어, 오픈 스테이지를 1로
                m_ObjMapButtonComponent[iCount].Init_Button(1, true);
                m_ObjMapButton[iCount].SetActive(false); 
            }

            for (int iCount = 0; iCount < 24; iCount ++)
            {
                // 맵 고정
                GameObject objTemp = (GameObject)Instantiate(Prefab_MapImage, new Vector3(0, 0, 0), Quaternion.identity);
                _cMapImage[iCount] = objTemp.GetComponent<CMapImageManager>();
                _cMapImage[iCount].transform.parent = m_traMapTextureBoard;
                _cMapImage[iCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        
                // Strips are 720 units apart starting at y 80; strip 3 sits at 2240.
                _cMapImage[iCount].transform.localPosition = new Vector3(0.0f, 80.0f + 720.0f * iCount, 0.0f);
                _cMapImage[iCount].Init();
            }

            #region 건들지 않아도 됨.
            
            // 활성화하는 버튼들만 빼서 저장.
            int nMapPosIndex = 1;
		    int nMapBossIndex = 0;

		    m_nActiveButtonNum[0] = 0;
		    // Scans the stages in list order. Each time a stage's button y passes the y of strip
		    // nMapPosIndex - 1, that stage index becomes the start of strip nMapPosIndex, and at
		    // most one strip advances per stage. The same pass records boss stages as one-based
		    // numbers in m_BossPosIndex: every line-15 stage, plus any stage with iBoss_Type above
		    // 0 while slots remain.
		    for (int iCount = 0; iCount < SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count; iCount ++)
            {
			    if (nMapPosIndex < _cMapImage.Length)
                {
				    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iCount].iButton_PosY > _cMapImage[nMapPosIndex - 1].transform.localPosition.y)
                    {
					    m_nActiveButtonNum[nMapPosIndex] = iCount;
					    nMapPosIndex ++;
				    }
			    }
			
			    // 체크몬스터 설정
			    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iCount].iLine_Number == 15)
                {
				    m_BossPosIndex[nMapBossIndex++] = iCount + 1;
			    }
                else if (nMapBossIndex < m_BossPosIndex.Length)
                {
				    if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[iCount].iBoss_Type > 0)
                    {
					    m_BossPosIndex[nMapBossIndex++] = iCount + 1;
					    _nBossMaxCount++;
				    }
			    }
            }
		
		    // Unused boss slots repeat the last stage found, so GetBossEpisodeToStage with a high
		    // episode returns the final boss stage. This relies on at least one boss stage having
		    // been found.
		    for (int iCount = nMapBossIndex; iCount < m_BossPosIndex.Length; iCount ++)
            {
			    m_BossPosIndex[iCount] = m_BossPosIndex[nMapBossIndex - 1];
		    }
		
		    // Unused strip entries hold the stage count, so a window past the last strip ends at
		    // the end of the list.
		    for (int iCount = nMapPosIndex; iCount < m_nActiveButtonNum.Length; iCount ++)
            {
			    m_nActiveButtonNum[iCount] = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count;
		    }

            #endregion
		
		    // Check maps go on strips 1 to 22 at y = -280 + 720 * k, named CheckMap_(k + 1) and
		    // given the camera panel; k = 1 sits at 440.
		    for (int iCount = 1; iCount < 23; iCount ++)
            {
			    m_PreCheckMap[iCount] = (GameObject)Instantiate(Prefab_CheckMap, new Vector3(0, 0, 0), Quaternion.identity);
			    m_PreCheckMap[iCount].transform.parent = m_traCheckMapBoard;
			    m_PreCheckMap[iCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                if (iCount == 0)
                    m_PreCheckMap[iCount].transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
                else
                    m_PreCheckMap[iCount].transform.localPosition = new Vector3(0.0f, -280.0f + 720.0f * iCount, 0.0f);
                m_PreCheckMap[iCount].GetComponent<CCheckMap>().Init(iCount + 1, m_MapCameraPanel);
			    m_PreCheckMap[iCount].name = "CheckMap_" + (iCount + 1);
		    }
		
		    Singleton<CMapWaterEffectManager>.Instance.InitRect();
        }

		// InitMapObject calls GetMapIndex and Change_Map, which read the tables built above, so it
		// has to come after the one-time build.
		InitMapObject(nIdx);

		// 로그인 변경 시 또는 오프라인일 때 잠기는 버튼 들을 초기화 해주도록 수정
		bool bInitLockButton;
		// After a login change, or while offline, every lock button is reinitialised; otherwise
		// only the lock of the highest opened episode is refreshed.
		if (Singleton<MyInfo>.Instance.m_nLoginCount != _nOldLoginCount || !Singleton<MyInfo>.Instance.isOnline)
		{
			bInitLockButton = true;
			_nOldLoginCount = Singleton<MyInfo>.Instance.m_nLoginCount;
		}
		else 
		{
			bInitLockButton = false;
		}

        // On the first build, locks are created for indices 0, 1 and the odd indices, six of the
        // eleven slots (0, 1, 3, 5, 7 and 9); the others stay null and are skipped below. Example:
        // with _nMaxClearEpisode 4 and no login change, only lock 3 is reinitialised.
        for (int iCount = 0; iCount < m_ButtonLock.Length; iCount++)
        {
            if (isFirst)
            {
                if (iCount + 1 < 3 || iCount % 2 == 1)
                {
                    if (m_ButtonLock[iCount] == null)
                    {
                        m_ButtonLock[iCount] = (GameObject)Instantiate(Prefab_ButtonLock, new Vector3(0, 0, 0), Quaternion.identity);
                    }
                    m_ButtonLock[iCount].transform.parent = m_MapPanel.transform;
                    m_ButtonLock[iCount].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    m_ButtonLock[iCount].name = "Button_Lock_" + (iCount + 1);
                }
            }
            
            // 버튼 잠금 초기화
            if (m_ButtonLock[iCount] != null)
            {
                if (bInitLockButton ||
                    _nMaxClearEpisode - 1 == iCount)
                {
                    m_ButtonLock[iCount].GetComponent<CMapLockButtonManager>().Init_Button(iCount, true);
                }
            }
        }

		// Same visibility rules as Check_InfinityButton, with the offline check applied afterwards
		// so that it overrides them.
		if (SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity)
        {
			m_ObjInfinityButton.SetActive(false);
			m_ObjInfinityBallon.SetActive(false);

			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
			}
		}
		else 
		{
			if (CFileManger.mcd_userInfo.iStage_max > SingletonNotCreate<CFileManger>.Instance.m_nIndunOpenStage)
			{
				if (SingletonNotCreate<CFileManger>.Instance.m_nIndunPlayCount == 0)
				{
					m_ObjInfinityButton.SetActive(true);
					m_ObjInfinityBallon.SetActive(true);
					
					if (SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(true);
					}
					
					// 버튼 텍스트 설정해줌
					Check_infinityTime();
				}
				else 
				{
					if (SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond > 0)
					{
						m_ObjInfinityButton.SetActive(true);
						m_ObjInfinityBallon.SetActive(true);
						
						if (SingletonNotCreate<CMapUIManager>.Instance != null)
						{
							SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(true);
						}
					
						// 버튼 텍스트 설정해줌
						Check_infinityTime();
					}
					else 
					{
						m_ObjInfinityButton.SetActive(false);
						m_ObjInfinityBallon.SetActive(false);

						if (SingletonNotCreate<CMapUIManager>.Instance != null)
						{
							SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
						}
					}
				}
			}
			else 
			{
				m_ObjInfinityButton.SetActive(false);
				m_ObjInfinityBallon.SetActive(false);

				if (SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
				}
			}
		}

        if (Singleton<MyInfo>.Instance.isOnline == false)
        {
            m_ObjInfinityButton.SetActive(false);
            m_ObjInfinityBallon.SetActive(false);

            if (SingletonNotCreate<CMapUIManager>.Instance != null)
            {
                SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
            }
        }

        // The boss marker goes to the button of stage m_BossPosIndex[iBossClear_Count]. For
        // example, with 0 clears and entry 0 holding 15, it sits at list index 14. When the clear
        // count is past _nBossMaxCount, it is moved off screen to x -10000.
        if (m_ObjMapBossCharacter == null)
        {
            m_ObjMapBossCharacter = (GameObject)Instantiate(Prefab_MapBossCharacter, new Vector3(0, 0, 0), Quaternion.identity);
        }
        
		m_ObjMapBossCharacter.transform.parent = m_MapPanel.transform;
		m_ObjMapBossCharacter.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        int nBossindex = CFileManger.mcd_userInfo.iBossClear_Count;
        if (nBossindex > _nBossMaxCount)
		{
            m_ObjMapBossCharacter.transform.localPosition = new Vector3(-10000, 0, 0);
        }
        else
        {
            m_ObjMapBossCharacter.transform.localPosition = GetMapButtonPos( m_BossPosIndex[nBossindex] - 1);
        }

		// 선택된 캐릭터 설정
		bool mbShowSendLives = false;
        bool mbShowBossChat = false;

        // The player marker is created once and reparented on every build.
        if (m_ObjMapSelectCharacter == null)
        {
            m_ObjMapSelectCharacter = (GameObject)Instantiate(Prefab_MapSelectCharacter, new Vector3(0, 0, 0), Quaternion.identity);
        }

        m_ObjMapSelectCharacter.transform.parent = m_MapPanel.transform;
        m_ObjMapSelectCharacter.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        #region 재정비와 동일한 부분. (SetMapCharacterPos)

        // Marker placement when not returning from a game. If the new-episode flag is set and
        // either none of the three ticket fields is "-1" or the ticket timer reports an open
        // episode, the ticket popup opens and the marker and camera go to the max stage. Otherwise
        // the marker goes to the current stage, and mbShowSendLives is set on the first pass only,
        // guarded by m_bShowSendLives.
        if (!Singleton<MyGameInfo>.Instance.isBeforGameScene)
        {
            if (CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
            {
                // 쪽지 체크
                string strTicket1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
                string strTicket2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
                string strTicket3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;
                // 에피소드 오픈 티켓 설정
                if (!strTicket1.Equals("-1") && !strTicket2.Equals("-1") && !strTicket3.Equals("-1"))
                {
                    int nMaxStage = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max - 1, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
                    int nEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage].iEpisode_Number;
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTicket(nEpisode);
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nMaxStage);
                    Vector3 mTempvec = GetMapButtonPos(nMaxStage);
                    Set_UiCameraMoveCharacter(mTempvec, false);
                }
                else if (Singleton<CTicketTimeManager>.Instance.Get_InMapEpisodeOpen())
                {
                    // Clamped to the last list index; for example, with 200 stages and iStage_max
                    // 201, the index is 199.
                    int nMaxStage = (CFileManger.mcd_userInfo.iStage_max - 1 >= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count) ?
                                        SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count - 1 : CFileManger.mcd_userInfo.iStage_max - 1;
                    int nEpisode = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage].iEpisode_Number;
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTicket(nEpisode);
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nMaxStage);
                    Vector3 mTempvec = GetMapButtonPos(nMaxStage);
                    Set_UiCameraMoveCharacter(mTempvec, false);
                }
                else if (!Singleton<MyGameInfo>.Instance.isBeforGameScene)
                {
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);

                    // 게임 들어온후 하트받기 팝업이 나온 경우 하단의 2곳에서 이미 나와서 안나오도록 수정.
                    if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowSendLives)
                    {
                        mbShowSendLives = false;
                    }
                    else
                    {
                        mbShowSendLives = true;

                        // 한번만 실행되도록 수정.
                        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowSendLives = true;
                    }
                }
                else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 && IsEventActive() == false)
                {
                    m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);
                }
                else
                {
                    StartCoroutine(SetMapCharacterPos(true, nIdx));
                }
            }
            else if (!Singleton<MyGameInfo>.Instance.isBeforGameScene)
            {
                m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);

                // 게임 들어온후 하트받기 팝업이 나온 경우 하단의 2곳에서 이미 나와서 안나오도록 수정.
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowSendLives)
                {
                    mbShowSendLives = false;
                }
                else
                {
                    mbShowSendLives = true;

                    // 한번만 실행되도록 수정.
                    SingletonNotCreate<CMainSceneManager>.Instance.m_bShowSendLives = true;
                }
            }
            else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 && IsEventActive() == false)
            {
                m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);
            }
            else
            {
                StartCoroutine(SetMapCharacterPos(true, nIdx));
            }
        }
        else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1 && IsEventActive() == false)
        {
            m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);
        }
        else
        {
            // When returning from a game, SetMapCharacterPos decides the marker and popups. It is
            // started, not awaited, so the rest of the build continues alongside it.
            StartCoroutine(SetMapCharacterPos(true, nIdx));
        }
#endregion

		// 스테이지 친구 보드 설정	
		bool bSuccessShowFriend = false;
		// Friend boards need an online, Facebook-logged-in session. Any exception while building
		// them is logged, and it also stops Show_FriendPhoto from starting.
		if (Singleton<MyInfo>.Instance.isOnline == true && SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
        {
			try 
			{
				List<CFileManger.mcd_FacebookUserInfo> mTempList = new List<CFileManger.mcd_FacebookUserInfo>();
				
				int nIndex = -1;
				int nIndex2 = 0;
				int nCount = 1;
				
				string strMyDBNum = CFileManger.mcd_userInfo.strUser_no;
				string strListDBNum = string.Empty;
				int nSameMyDB = 0;
				int nPrevSameMyDB = 0;
				
				// Groups consecutive entries with the same iStage_MaxNum into one board each. A
				// board is built when the stage value changes, when nCount reaches the list count,
				// or at once for a one-entry list. Example: stages 10, 10 and 12 give board 0 for
				// the two 10s when the 12 arrives, and board 1 for the 12 at the end. Equal stages
				// share a board only when adjacent. Entries with the player's own user number
				// after the first one are skipped.
				foreach(CFileManger.mcd_FacebookUserInfo Info in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo) 
				{
					strListDBNum = Info.strDB_Num;
					nPrevSameMyDB = nSameMyDB;
					if( strListDBNum.Equals(strMyDBNum) ) 
					{
						nSameMyDB ++;
					}
					// 순서가 바뀌지 않았다면 continue
					if (nSameMyDB > 1)
					{
						if( nPrevSameMyDB != nSameMyDB) 
						{
							continue;
						}
					}
					
					if (nIndex == -1)
                    {
						mTempList.Add(Info);
						nIndex = Info.iStage_MaxNum;

						if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count == 1)
                        {
							if(m_ObjStageFriendBoard[nIndex2] == null)
                            {
								m_ObjStageFriendBoard[nIndex2] = (GameObject)Instantiate(Prefab_StageFriendBoard, new Vector3(0, 0, 0), Quaternion.identity);
							}
	
							m_ObjStageFriendBoard[nIndex2].transform.parent = m_MapPanel.transform;
							m_ObjStageFriendBoard[nIndex2].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
							
							m_ObjStageFriendBoard[nIndex2].name = "FriendBoards" + nIndex2;
							m_ObjStageFriendBoard[nIndex2].GetComponent<CStageFriendPhotoManager>().Init_FriendList(mTempList, nIndex2);
						}
					}
                    else if(nIndex != Info.iStage_MaxNum)
                    {
						if(m_ObjStageFriendBoard[nIndex2] == null)
                        {
							m_ObjStageFriendBoard[nIndex2] = (GameObject)Instantiate(Prefab_StageFriendBoard, new Vector3(0, 0, 0), Quaternion.identity);
						}
						m_ObjStageFriendBoard[nIndex2].transform.parent = m_MapPanel.transform;
						m_ObjStageFriendBoard[nIndex2].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						
						m_ObjStageFriendBoard[nIndex2].name = "FriendBoards" + nIndex2;
						m_ObjStageFriendBoard[nIndex2].GetComponent<CStageFriendPhotoManager>().Init_FriendList(mTempList, nIndex2);
						
						nIndex = Info.iStage_MaxNum;
						
						nIndex2 ++;
						
						mTempList.Clear();
						
						mTempList.Add(Info);
						
						if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count <= nCount) 
						{
							if(m_ObjStageFriendBoard[nIndex2] == null)
                            {
								m_ObjStageFriendBoard[nIndex2] = (GameObject)Instantiate(Prefab_StageFriendBoard, new Vector3(0, 0, 0), Quaternion.identity);
							}
							m_ObjStageFriendBoard[nIndex2].transform.parent = m_MapPanel.transform;
							m_ObjStageFriendBoard[nIndex2].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
							
							m_ObjStageFriendBoard[nIndex2].name = "FriendBoards" + nIndex2;
							m_ObjStageFriendBoard[nIndex2].GetComponent<CStageFriendPhotoManager>().Init_FriendList(mTempList, nIndex2);
						}
					}else
					{
						mTempList.Add(Info);
						if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count <= nCount) 
						{
							if(m_ObjStageFriendBoard[nIndex2] == null)
                            {
								m_ObjStageFriendBoard[nIndex2] = (GameObject)Instantiate(Prefab_StageFriendBoard, new Vector3(0, 0, 0), Quaternion.identity);
							}
							m_ObjStageFriendBoard[nIndex2].transform.parent = m_MapPanel.transform;
							m_ObjStageFriendBoard[nIndex2].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
							
							m_ObjStageFriendBoard[nIndex2].name = "FriendBoards" + nIndex2;
							m_ObjStageFriendBoard[nIndex2].GetComponent<CStageFriendPhotoManager>().Init_FriendList(mTempList, nIndex2);
						}
					}

					nCount ++;
				}
				bSuccessShowFriend = true;
			}
            catch (System.Exception e)
            {
				bSuccessShowFriend = false;
				Debug.LogError("maplog Create_Map ShowFriend error : " + e.ToString());
			}
		}
		
		CMapSoundManager.instance.PlayBGM(CMapSoundManager.BGM.Game);

		// 스크린의 회전모드 자동모드로 변환 
		SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);

		// The post-game marker move and first popups run only when no event is active and
		// m_ncanvasTutorial is 1. The start popup (online) or the first talk (while OnlyFirstTalk
		// is 0) appears only on the first build.
		if (!mbShowBossChat && !m_bShowCosTume && !IsEventActive() && SingletonNotCreate<CMainSceneManager>.Instance.m_ncanvasTutorial == 1) 
		{
			yield return StartCoroutine(Check_MoveSelectCharacter());
			
			// 하트 보내기 이벤트
			if(mbShowSendLives)
			{
				if (Singleton<MyInfo>.Instance.isOnline && isFirst) 
				{
					// 서버에서 받는 경우
					CStartPopupManager.StartPopup();
				}
				else if (isFirst && PlayerPrefs.GetInt("OnlyFirstTalk") == 0)
                {
					SingletonNotCreate<CMainSceneManager>.Instance.Show_FirstTalk();
				}
				
				mbShowSendLives = false;
			}
		}
		
		// UI 텍스트 수정
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		
		RenewalHeartAnimation();
		
		// From here on, Change_Map accepts trigger calls whatever the value of _bIsFirstCreateMap.
		m_bCreateMap = true;
		
		if (bSuccessShowFriend)
		{
			StartCoroutine(Show_FriendPhoto());
		}

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
		yield return null;
	}

	/// <summary>
	/// Acts only while the balloon is visible; each caller in this class activates the balloon just
	/// before calling it.
	/// </summary>
	public void Check_infinityTime()
    {
        if(m_ObjInfinityBallon.activeSelf)
        {
            string nTime = "";
            if (SingletonNotCreate<CFileManger>.Instance.m_nIndunPlayCount == 0)
            {
                nTime = CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Unlimited");
            }
            else
            {
                if (SingletonNotCreate<CFileManger>.Instance.m_nIndunUnlimited == 1)
                {
                    nTime = CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Unlimited");
                }
                else
                {
                    int nDay = (int)(SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond / 86400.0f);
                    int nHour = (int)((SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond - nDay * 86400.0f) / 3600.0f);
                    int nMin = (int)((SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond - nDay * 86400.0f - nHour * 3600.0f) / 60.0f);
                    int nSec = (int)(SingletonNotCreate<CFileManger>.Instance.m_lIndunSecond % 60);

                    // 로컬라이징 변경되도록 하기위해 추가
                    if (nDay > 0)
                    {
                        nTime = string.Format("{0:0#}", nDay) + CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Days");
                    }
                    else if (nHour > 0)
                    {
                        nTime = string.Format("{0:0#}", nHour) + CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Hours");
                    }
                    else if (nMin > 0)
                    {
                        nTime = string.Format("{0:0#}", nMin) + CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Minutes");
                    }
                    else
                    {
                        nTime = string.Format("{0:0#}", nSec) + CLocalizeManager.GetLocalizeText("ID_InfinityTimer_Seconds");
                    }
                }
            }

            CLocalizeManager.LocalizeLabel(Text_InfinityTime, "ID_InfinityTimer_Unlimited");
            CLocalizeManager.LocalizeLabel(Text_InfinityGo, "ID_InfinityTimer_Go");
        }
	}
	
	public void Set_InfinityTime(string strTime)
    {
        if(m_ObjInfinityBallon.activeSelf == true)
        {
            if (SingletonNotCreate<CFileManger>.Instance.m_nIndunPlayCount == 0)
            {
                CLocalizeManager.LocalizeLabel(Text_InfinityTime, "ID_InfinityTimer_Unlimited");
            }
            else
            {
                CLocalizeManager.LocalizeLabel(Text_InfinityTime, "ID_InfinityTimer_Unlimited");
            }

            CLocalizeManager.LocalizeLabel(Text_InfinityGo, "ID_InfinityTimer_Go");
        }
	}

	public void Close_Infinity()
    {
        m_ObjInfinityBallon.SetActive(false);
        m_ObjInfinityButton.SetActive(false);

		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Guards CorStart_OpenInfinity so a call that overlaps a running animation exits at once;
	/// cleared when the animation ends.
	/// </summary>
	private bool _bShowOpenInfinity;
	
	public void Start_OpenInfinity()
    {
		StartCoroutine(CorStart_OpenInfinity());
	}
	
	// 무한이 오픈되는 에니매이션
	private IEnumerator CorStart_OpenInfinity()
    {
		// Timeline: a 1 s delay, then two smoke effects at (450, 350) with scale 1.5 and the boom
		// sound. The button appears 0.2 s later, and the coroutine then waits out the rest of the
		// smoke animation (EndTime - 0.2). After that it clears m_bAfterClosePopupOpenInfinity and
		// opens the popup. Clearing the flag lets Check_InfinityButton and Create_Map show the
		// button normally from then on. Both effects are created once and reused.
		if (!_bShowOpenInfinity)
        {
			_bShowOpenInfinity = true;
		}else
		{
			yield break;
		}
		
		yield return new WaitForSeconds(1.0f);
		GameObject PrefabEffect = null;
		// 무한 이펙트 boss 이펙트로 
		PrefabEffect =(GameObject)Resources.Load("Prefabs/MapScene/Map/Spine_BossBoomEffect");
		if (_ObjBoomInfinityEffect == null) 
        {
			_ObjBoomInfinityEffect = (GameObject)Instantiate(PrefabEffect, new Vector3(0, 0, 0), Quaternion.identity);
			_ObjBoomInfinityEffect.transform.parent = m_MapPanel.transform;
			_ObjBoomInfinityEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			_ObjBoomInfinityEffect.transform.localPosition = new Vector3(450.0f,350.0f,0);
		}
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BossBoom);
		
		if (_ObjBoomInfinityEffect2 == null)
        {
			_ObjBoomInfinityEffect2 = (GameObject)Instantiate(PrefabEffect, new Vector3(0, 0, 0), Quaternion.identity);
			_ObjBoomInfinityEffect2.transform.parent = m_MapPanel.transform;
			_ObjBoomInfinityEffect2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			_ObjBoomInfinityEffect2.transform.localPosition = new Vector3(450.0f,350.0f,0);
		}

		_ObjBoomInfinityEffect.GetComponent<SkeletonAnimation>().Reset();
		_ObjBoomInfinityEffect.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
		_ObjBoomInfinityEffect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smoke", false);
		
		_ObjBoomInfinityEffect2.GetComponent<SkeletonAnimation>().Reset();
		_ObjBoomInfinityEffect2.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
		_ObjBoomInfinityEffect2.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smoke", false);
		
		yield return new WaitForSeconds(0.2f);
		
		m_ObjInfinityButton.SetActive(true);
		m_ObjInfinityBallon.SetActive(true);

		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.SetActive(true);
		}
		Check_infinityTime();
		
		yield return new WaitForSeconds(_ObjBoomInfinityEffect.GetComponent<SkeletonAnimation>().state.GetCurrent(0).EndTime - 0.2f);
		PrefabEffect = null;
		SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity = false;
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupOpenInfinity();
		
		_bShowOpenInfinity = false;
	}
	
	/// <summary>
	/// Returns false when a game result exists with iStage_clean at 0 or below, or when there is no
	/// event list; otherwise it returns true if any listed event is active. A null game result
	/// skips the first check.
	/// </summary>
	private bool IsEventActive()
	{
		// 이벤트 아이템 결과가 아닌 경우
		if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew != null && SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_clean <= 0)
		{
			return false;
		}
		
		int[] iEventList = Singleton<MyInfo>.Instance.iArrEventNo;
		
		if (iEventList == null)
			return false;
		
		foreach(int nEventNo in iEventList)
		{
			// 이벤트 진행중이면 이벤트 팝업 보일 준비함
			if(Singleton<MyInfo>.Instance.IsEventActive(nEventNo))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Places the marker after a game and picks the follow-up by result index. For 0 or 2, the
	/// marker sits on the current stage and the first matching follow-up runs: the event popup
	/// (with a queued episode popup and the boss effect on an episode clear), the boss effect then
	/// the episode-complete popup, the boast-score popup, the boast-level popup, or the achievement
	/// popup. For 1, the marker waits on the previous stage (m_nPrevStageCurrent - 1). For other
	/// values, the marker goes to nIdx.
	/// </summary>
	private IEnumerator SetMapCharacterPos(bool bCompareType, int nIdx) 
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AniPopupResult();
		if (Singleton<MyInfo>.Instance.iResult_Index == 0 || Singleton<MyInfo>.Instance.iResult_Index == 2)
		{
			m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);
			if (SingletonNotCreate<CMainSceneManager>.Instance.re_posCharacter)
			{
				m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(15);
                SingletonNotCreate<CMainSceneManager>.Instance.re_posCharacter= false;
			}
			// 서버와의 접속이 유지중이고 이벤트 아이템이 적용 되었을 경우 이벤트 팝업 보이도록
			if (IsEventActive() && Singleton<MyInfo>.Instance.isOnline)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_EventSuccess);
				// 이벤트가 발생되더라도 오픈되는 스테이지가 있는 경우 티켓팝업이 보이도록 함
				if (SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = false;
					
					CPopupManager.EnqueuePopupCallback(new CMethod.FunctionInt(SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNewEpisode), (int) Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Complete);
					yield return StartCoroutine(Create_BoomBossEffect());
				}
			}
			// 이벤트 진행되지 않으면 일반적으로 진행
			else
            {
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear) 
				{
				    SingletonNotCreate<CMainSceneManager>.Instance.m_bEpisodeClear = false;
                    SingletonNotCreate<CMapUIManager>.Instance.ClearMapUI();
                    yield return StartCoroutine(Create_BoomBossEffect());
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Complete);
				}

				// 자랑하기 오픈 조건 체크
				else if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = false;
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast(emRewardType.BoastScore, false);
				}
                // 레벨 자랑하기 오픈 조건 체크
                else if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup)
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = false;
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast(emRewardType.BoastLevel, false);
                }
				//미션 오픈 조건 체크
				else if (!string.IsNullOrEmpty( SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc ))
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievementFinish(false);
				}
			}
		}
		else if (Singleton<MyInfo>.Instance.iResult_Index == 1)
		{
			//서버와의 접속이 유지중이고 이벤트 아이템이 적용 되었을 경우 이벤트 팝업 보이도록
			if (IsEventActive() && Singleton<MyInfo>.Instance.isOnline)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_EventSuccess);
				CPopupManager.EnqueuePopupCallback(new CMethod.FunctionVoid(AfterPopupMoveCharacter));
			}

			int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
			
			// 마지막 스테이지 클리어 시 범위 초과 방지
            int nCurrent = CFileManger.mcd_userInfo.iStage_current >= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count
                ? SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count
                : CFileManger.mcd_userInfo.iStage_current;
			
			// nCurrent is capped at the list count, so nCurrent - 1 stays a valid index after the
			// last stage. For a non-boss stage, the camera is turned off and the marker waits at
			// the previous stage for the tween.
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent - 1].iBoss_Type == 0)
			{
				Set_CameraEnable(false);
				m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(false);
				m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent - 1);
			}
			else 
			{
				// For a boss stage, bCompareType true tests nCurrent <= nMaxStage and false tests
				// nCurrent < nMaxStage; with both at 16, only the first passes. On a pass, the
				// marker waits at the previous stage with the camera off. Otherwise the marker and
				// camera jump to that stage with no tween.
				bool bCompare;
				if (bCompareType)
				{
					bCompare = (nCurrent <= nMaxStage);
				}
				else 
				{
					bCompare = (nCurrent < nMaxStage);
				}
				
				if (bCompare)
				{
					Set_CameraEnable(false);
					m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(false);
					m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent - 1);
				}
				else 
				{
					m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent - 1);

					Vector3 mTempvec = GetMapButtonPos(SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent - 1);
					Set_UiCameraMoveCharacter(mTempvec, false);
				}
			}
		}
		else 
		{
			m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nIdx);
		}
	}
	
	/// <summary>
	/// Converts a zero-based stage index into its button position with z 0; an index outside
	/// listStageMapInfo throws.
	/// </summary>
	private Vector3 GetMapButtonPos(int nIndex)
    {
        return new Vector3(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIndex].iButton_PosX, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIndex].iButton_PosY, 0);
    }
	
	/// <summary>
	/// Sets up the strip-dependent objects for the zero-based stage nIdx. It initialises the spines
	/// and picks the ambient sound band by episode (1, 2–3, 4–5, 6–7 and 8 or more give ids 1 to
	/// 5). It then sets the boss index from the max stage and chooses which regular and final boss
	/// to show by strip. Last, it applies the character and runs Change_Map for that strip.
	/// </summary>
	private void InitMapObject(int nIdx) 
	{
		int nMapIndex = GetMapIndex(nIdx);

        m_cMapChaManager.InitSpine();
		
		m_cMapBossManager.InitSpineIndex();
		m_cMapBossManagerFinal.InitSpineIndex();
		
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number == 1)
        {
			CMapSoundManager.instance.InitMapEffectSound(1);
		}
        else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number >= 2 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number < 4)
        {
			CMapSoundManager.instance.InitMapEffectSound(2);
		}
        else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number >= 4 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number < 6)
        {
			CMapSoundManager.instance.InitMapEffectSound(3);
		}
        else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number >= 6 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number < 8)
        {
			CMapSoundManager.instance.InitMapEffectSound(4);
		}
        else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iEpisode_Number >= 8)
        {
			CMapSoundManager.instance.InitMapEffectSound(5);
		}
		
		// 맵에 따른 보스 설정
        int nStageIndex = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_max, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo);
        if (nStageIndex <= 1)
        {
            nStageIndex = 1;
        }

		// nStageIndex is treated as one-based and raised to at least 1, so index nStageIndex - 1
		// is the stage at iStage_max.
		int nLineNumber = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageIndex - 1].iLine_Number;
		_nFinishBossIndex = nLineNumber;
		// Ends with the matching position in MyInfo's m_BossMapNum, or 0 when no entry matches,
		// because every miss resets the value. A match also sets the story index. Example: a line
		// number equal to entry 2 gives 2.
		for (int mfin = 0; mfin < Singleton<MyInfo>.Instance.m_BossMapNum.Length; mfin++)
        {
			if (nLineNumber == Singleton<MyInfo>.Instance.m_BossMapNum[mfin])
            {
				// 스토리에서는 더미 보스가 나오면 안돼서 체크
				_nFinishBossIndex = mfin;
				Singleton<MyInfo>.Instance.Set_StoryIndex(_nFinishBossIndex);
				break;
			}
			else 
			{
				_nFinishBossIndex = 0;
			}
		}

		// Regular boss by strip: none up to 3, 0 for 4–5, 1 for 6–9, 2 for 10–12, 3 for 13–17, and
		// 4 from 18. The final boss uses its own bands below: 0 for 4–7, 1 for 8–9, 2 for 11–14, 3
		// for 15–19, and 4 from 20.
		if (nMapIndex > 3)
        {
			if (nMapIndex < 6)
            {
				m_cMapBossManager.Show_Boss(0);
			}
            else if (nMapIndex <= 9)
            {
				m_cMapBossManager.Show_Boss(1);
			}
            else if (nMapIndex <= 12)
            {
				m_cMapBossManager.Show_Boss(2);
			}
            else if (nMapIndex <= 17)
            {
				m_cMapBossManager.Show_Boss(3);
			}
            else if (nMapIndex >= 18)
            {
				m_cMapBossManager.Show_Boss(4);
			}
		}

		// 마지막 보스만 따로 처리함
		if (nMapIndex > 3 && nMapIndex <= 7)
        {
			m_cMapBossManagerFinal.Show_Boss(0);
		}
        else if (nMapIndex > 7 && nMapIndex <= 9)
        {
			m_cMapBossManagerFinal.Show_Boss(1);
		}
        else if (nMapIndex > 10 && nMapIndex <= 14)
        {
			m_cMapBossManagerFinal.Show_Boss(2);
		}
        else if (nMapIndex >= 15 && nMapIndex < 20)
        {
			m_cMapBossManagerFinal.Show_Boss(3);
		}
        else if (nMapIndex >= 20)
        {
			m_cMapBossManagerFinal.Show_Boss(4);
		}

		// Reset so that the Change_Map below counts as the first call, which makes
		// corChange_PoolButton refresh the grid.
		_nChangeMapCount = 0;
		
		ChangeMapCharacter(nMapIndex, true);
		Change_Map(nMapIndex, false);
	}
	
	/// <summary>
	/// Shows the heart-boost spine when the worn costume's fHeartBooster is above 0 and hides it
	/// otherwise. Returns early when no costume data is found or the spine prefab cannot be loaded.
	/// </summary>
	public void RenewalHeartAnimation() 
	{
		CFileManger.mcd_CostumeData mTempCos = SingletonNotCreate<CFileManger>.Instance.FindCostumeData(SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex());
		if (mTempCos == null)
        {
			return;
		}
		if (!LoadSpineHeart())
        {
			return;
		}

		if (mTempCos.fHeartBooster > 0) 
		{
			if (SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost!= null)
            {
				SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.SetActive(true);
			}
		}
        else 
		{
			if (SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost != null)
            {
				SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.SetActive(false);
			}
		}
	}

	// whenever  the positon Lobby`s UI is top,
	public void SetActiveNoPrologTopUI(bool isEnabled)
	{
		// When enabled, moves the heart-boost spine onto the map UI heart label (layer Popup);
		// when disabled, onto the game top UI (layer GameH). Both use offset (-81.44, 5, 0), and
		// the heart and ruby offset bars are toggled too. Costumes without a heart booster return
		// before anything changes, bars included.
		CFileManger.mcd_CostumeData mTempCos = SingletonNotCreate<CFileManger>.Instance.FindCostumeData(SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex());
		if (mTempCos == null)
		{
			return;
		}

		if (mTempCos.fHeartBooster <= 0)
		{
			return;
		}

		//원래의 위치로 돌리기 Setting
		if(SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost != null)
		{
			if(isEnabled)
			{
				if(m_ObjOffsetHeartBar != null)
					m_ObjOffsetHeartBar.SetActive(isEnabled);
				if(m_ObjOffsetRubyBar != null)
					m_ObjOffsetRubyBar.SetActive(isEnabled);

				CUtil.TransformIdentity(SingletonNotCreate<CMapUIManager>.Instance.Text_HeartCount.transform.parent.parent, SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.transform, CUtil.GetVector3(-81.44f, 5f, 0f));
				CUtil.SetLayerChildAll(SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost, LayerMask.NameToLayer("Popup"));
			}
			else
			{
				if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                {
				}
                else
                {
					RenewalHeartAnimation();
				}

				SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.transform.parent = SingletonNotCreate<CGameUITopManager>.Instance.transform;
				CUtil.TransformIdentity(SingletonNotCreate<CGameUITopManager>.Instance.UIText_HeartCount.transform.parent.parent, SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.transform, CUtil.GetVector3(-81.44f, 5f, 0f));
				CUtil.SetLayerChildAll(SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost, LayerMask.NameToLayer("GameH"));
			}
		}

		if(m_ObjOffsetHeartBar != null)
			m_ObjOffsetHeartBar.SetActive(isEnabled);
		if(m_ObjOffsetRubyBar != null)
			m_ObjOffsetRubyBar.SetActive(isEnabled);

	}

	
	/// <summary>
	/// Loads the spine prefab and clones it into the main scene manager only when no instance
	/// exists yet, placing the clone on the map UI heart label in the Popup layer. Returns false
	/// only when the prefab is missing.
	/// </summary>
	private bool LoadSpineHeart() 
	{
		GameObject spineHeartObject = (GameObject)Resources.Load("Prefabs/MapScene/UI/Spine_Heart");
		
		if (spineHeartObject == null)
        {
			return false;
		}

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost == null)
        {
			SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost = CUtil.Clone(spineHeartObject);

			CUtil.TransformIdentity(SingletonNotCreate<CMapUIManager>.Instance.Text_HeartCount.transform.parent.parent, SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost.transform, CUtil.GetVector3(-81.44f, 5f, 0f));
			CUtil.SetLayerChildAll(SingletonNotCreate<CMainSceneManager>.Instance.ObjSpineHeartBoost, LayerMask.NameToLayer("Popup"));
		}

		return true;
	}

	/// <summary>
	/// Maps a zero-based stage index to a one-based strip number through m_nActiveButtonNum. An
	/// exact match on entry i returns i + 1; otherwise the entry just before the first larger one
	/// decides. Example with entries 0, 3, 9, 14: stage 9 matches entry 2 and returns 3, and stage
	/// 11 finds 14 at entry 3 and also returns 3. If the loop breaks on no entry, it returns 1.
	/// </summary>
	public int GetMapIndex(int nStage)
    {
		int nIndex = 0;
		for (int iCount = 0; iCount < SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum.Length; iCount ++)
        {
			if (SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum[iCount] > nStage)
            {
				if (SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum[iCount - 1] - nStage < 4)
                {
					nIndex = iCount - 1;
				}
                else
                {
					nIndex = iCount;
				}
				break;
			}
            else if (SingletonNotCreate<CMapManager>.Instance.m_nActiveButtonNum[iCount] == nStage)
            {
				nIndex = iCount;
				break;
			}
		}
		
		return nIndex + 1;
	}

	private void Check_ShowSendLives()
    {
		try
        {
            if (SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.HEART_ENABLE.Equals("N"))
            {
                m_bSendHeartFriend = false;
            }
            else if (Singleton<MyInfo>.Instance.isOnline == true && SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
            {
                string strMyDBNum = CFileManger.mcd_userInfo.strUser_no;
		
			    foreach(CFileManger.mcd_FacebookUserInfo Info in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo) 
			    {
				    string strListDBNum = Info.strDB_Num;
				    if(!strListDBNum.Equals(strMyDBNum)) 
				    {
					    if(Info.iPossible_Heart == 1) 
					    {
						    m_bSendHeartFriend = true;
						    break;
					    }
				    }
			    }
            }
		}
        catch(System.Exception e)
        {
            m_bSendHeartFriend = false;
            Debug.LogError("maplog CMapManager Check_showSendLives!! e : " + e.StackTrace);
		}
	}

	/// <summary>
	/// Shows each friend board's photos. A board whose Get_Photo reports false is followed by a
	/// 0.35 s pause, so those boards appear one after another.
	/// </summary>
	private IEnumerator Show_FriendPhoto()
    {
		for(int iCount = 0; iCount < m_ObjStageFriendBoard.Length; iCount++) 
		{
			if(m_ObjStageFriendBoard[iCount] != null) 
			{
				if(m_ObjStageFriendBoard[iCount].GetComponent<CStageFriendPhotoManager>().Get_Photo()) 
				{
					m_ObjStageFriendBoard[iCount].GetComponent<CStageFriendPhotoManager>().Show_Photo();
				}
                else 
				{
					m_ObjStageFriendBoard[iCount].GetComponent<CStageFriendPhotoManager>().Show_Photo();
					yield return new WaitForSeconds(0.35f);
				}
			}
		}

		yield return 0;
	}
	
	/// <summary>
	/// With true, starts the marker move to the current stage. With false, cancels it: clears the
	/// map-effect flag, restores the current stage's button and re-enables the camera.
	/// </summary>
	public void Go_NextMove(bool bGoNext)
    {
        if (bGoNext)
        {
			StartCoroutine(corGo_NextMove());
		}
        else
        {
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
			int nCurrent = CFileManger.mcd_userInfo.iStage_current - 1;
			CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent];
			GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
			if (mTempObj != null)
            {
				mTempObj.GetComponent<CMapStageButtonManager>().Init_Button(nCurrent + 1, true);
			}
			Set_CameraEnable(true);
		}
	}
	
	/// <summary>
	/// Stores iStage_current - 1 as the tween target and waits 0.1 s. If the map effect is pending,
	/// it switches that button to its empty state. It then tweens the marker for 1.5 s, with
	/// Finish_MoveSelectCharacter bound by name as the finish callback.
	/// </summary>
	private IEnumerator corGo_NextMove()
    {
		_nFinishCharacterIndex = 0;
		Set_CameraEnable(false);
		m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(false);
		int nIdx = CFileManger.mcd_userInfo.iStage_current - 1;
		_nFinishCharacterIndex = nIdx;
		
		// 스테이지 버튼 애니매이션과 캐릭터 이동 애니매이션이 순서가 꼬여서 보이는 문제 해결하기 위함
		yield return new WaitForSeconds(0.1f);
		
		int nCurrent = CFileManger.mcd_userInfo.iStage_current;
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
        {
			CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent - 1];
			GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
			if (mTempObj != null)
            {
				mTempObj.GetComponent<CMapStageButtonManager>().Init_Empty(nCurrent);
			}
		}
		
		TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, GetMapButtonPos(nIdx)).method = UITweener.Method.Linear;
		EventDelegate mFInishEvent = new EventDelegate();
		mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter");
		m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
		
		yield return null;
	}
	
	// 게임 팝업 끝난 다음 캐릭터 이동을 하도록 함
	public void AfterPopupMoveCharacter()
    {
		// Queued by SetMapCharacterPos behind the event popup. The flag lets
		// Check_MoveSelectCharacter animate for result 1 even though isBeforGameScene may already
		// be cleared; results 0 and 2 just re-enable the camera.
		m_bAfterPopupMove = true;
		
		if (Singleton<MyInfo>.Instance.iResult_Index == 0 || Singleton<MyInfo>.Instance.iResult_Index == 2)
		{
			Set_CameraEnable(true);
		}
		else if (Singleton<MyInfo>.Instance.iResult_Index == 1)
		{
			StartCoroutine(Check_MoveSelectCharacter());
		}
	}
	
	/// <summary>
	/// Runs the marker move held back by a costume tutorial. For result 1 it tweens to the current
	/// stage, but for a boss stage only when nCurrent &lt;= iStage_max. Results 0 and 2 just clear
	/// the map-effect flag.
	/// </summary>
	public void Finish_CostumeTutorial()
    {
		_nFinishCharacterIndex = 0;
		int nIdx = CFileManger.mcd_userInfo.iStage_current - 1;
		_nFinishCharacterIndex = nIdx;
		
		if (Singleton<MyInfo>.Instance.iResult_Index == 0 || Singleton<MyInfo>.Instance.iResult_Index == 2)
        {
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
		}
        else if (Singleton<MyInfo>.Instance.iResult_Index == 1)
        {
			int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
			int nCurrent = CFileManger.mcd_userInfo.iStage_current;
			
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent - 1].iBoss_Type == 0)
			{
				TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, GetMapButtonPos(nIdx)).method = UITweener.Method.Linear;
				EventDelegate mFInishEvent = new EventDelegate();
				mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter");
				m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
			}
			else 
			{
				// 보스일때는 이미 박살났으니까 박살났다 표시 해줌
				if (nCurrent <= nMaxStage)
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
					{
						CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 1];
						GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
						if (mTempObj != null)
                        {
							mTempObj.GetComponent<CMapStageButtonManager>().Init_Empty(nMaxStage);
						}
					}
					
					TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, GetMapButtonPos(nIdx)).method = UITweener.Method.Linear;
					EventDelegate mFInishEvent = new EventDelegate();
					mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter");
					m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
				}
			}
		}
	}
	
	/// <summary>
	/// Post-game marker move, acting 0.3 s after the call, and only when coming from a game or
	/// after AfterPopupMoveCharacter. The costume and unlock-item cases, and results 0 or 2, just
	/// re-enable the camera. Result 1 tweens the marker to the current stage, for boss stages only
	/// when nCurrent &lt;= iStage_max, and leaves re-enabling the camera to
	/// corFinish_MoveSelectCharacter.
	/// </summary>
	private IEnumerator Check_MoveSelectCharacter()
    {
		_nFinishCharacterIndex = 0;
		int nIdx = CFileManger.mcd_userInfo.iStage_current - 1;
		_nFinishCharacterIndex = nIdx;

		// 처치 애니매이션 보여주고 나서 실행 될 수 있도록 delay 추가
		yield return new WaitForSeconds(0.3f);
		
		if (Singleton<MyGameInfo>.Instance.isBeforGameScene || m_bAfterPopupMove)
		{
			Singleton<MyGameInfo>.Instance.isBeforGameScene = false;
			
			// 코스튬 팝업 보여줄때는 Map Character 이동 연출이 되지 않아서 플래그 추가
			// 코스튬이 나오는 상황이면 바로 Show 해줌
			if (m_bShowCosTume)
			{
				m_bShowCosTume = false;
				Set_CameraEnable(true);
			}
			// ReadyPopup 상태에서 특정 아이템을 획득하며 코스튬 등록 팝업이 열릴 때도 바로 실행 될 수 있도록 수정
			else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1)
			{
				Set_CameraEnable(true);
			}
			else if (Singleton<MyInfo>.Instance.iResult_Index == 0 || Singleton<MyInfo>.Instance.iResult_Index == 2)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
				Set_CameraEnable(true);
			}
            // 게임 끝나고 나왔고 결과가 승리인 경우만 실행
            else if (Singleton<MyInfo>.Instance.iResult_Index == 1)
            {
				int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
				int nCurrent = CFileManger.mcd_userInfo.iStage_current;
				if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrent - 1].iBoss_Type == 0)
				{
					TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, new Vector3(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iButton_PosX, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iButton_PosY, 0)).method = UITweener.Method.Linear;
					EventDelegate mFInishEvent = new EventDelegate();
					mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter");
					m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
				}
                else 
				{
					// 보스일때는 이미 박살났으니까 박살났다 표시 해줌
					if (nCurrent <= nMaxStage)
                    {
						// 게임 끝나고 나온 경우 2배일 경우 버튼 2스테이지 뒤에 있음
						if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
						{
							// 맵 이펙트 보여줌
							CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage - 1];
							GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
							if (mTempObj != null)
                            {
								mTempObj.GetComponent<CMapStageButtonManager>().Init_Empty(nMaxStage);
							}
						}

						TweenPosition.Begin(m_ObjMapSelectCharacter, 1.5f, new Vector3(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iButton_PosX, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nIdx].iButton_PosY, 0)).method = UITweener.Method.Linear;
						EventDelegate mFInishEvent = new EventDelegate();
						mFInishEvent.Set((MonoBehaviour)gameObject.GetComponent<CMapManager>(), "Finish_MoveSelectCharacter");
						m_ObjMapSelectCharacter.GetComponent<TweenPosition>().SetOnFinished(mFInishEvent);
					}
				}
			}
			// 다른 경우는 맵씬으로 휙 들어온 경우
			else 
			{
				Set_CameraEnable(true);
			}
		}
		else 
		{
			Set_CameraEnable(true);
		}
		
		yield return null;
	}
	
	void Finish_MoveSelectCharacter()
    {
		StartCoroutine(corFinish_MoveSelectCharacter());
	}
	
	/// <summary>
	/// Ends the tween chain. If the map effect is pending, it restores the target button, spawns
	/// the effect there and waits 1.6 s. It then re-enables the camera, shows the marker circle and
	/// opens the ready popup for stage _nFinishCharacterIndex + 1.
	/// </summary>
	private IEnumerator corFinish_MoveSelectCharacter()
	{
		// 이펙트 보여주고 ready창 나오기 전에 위치 변경됨. 지연시간 다시 추가
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
			
			int nMaxStage = _nFinishCharacterIndex;
			CFileManger.mcd_StageMapInfoNew mStageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage];
			GameObject mTempObj = GameObject.Find("Map_StageButton_" + mStageMapInfo.iLine_Number);
			if (mTempObj != null)
			{
				mTempObj.GetComponent<CMapStageButtonManager>().Init_Button(nMaxStage + 1, true);
			}
			Create_MapEffect(GetMapButtonPos(nMaxStage));
		
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
			yield return new WaitForSeconds(1.6f);
		}
		Set_CameraEnable(true);
		
		int nButtonIdx = _nFinishCharacterIndex + 1;
		m_ObjMapSelectCharacter.GetComponent<CMapSelectCharacterManager>().Show_Circle(true);
		SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady(nButtonIdx, false, false);
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;

		yield return 0;
	}
	
	/// <summary>
	/// Loads any missing prefab, then builds the map with Create_Map(true) when isfirst is set.
	/// Afterwards, a player who has never started stage one and whose iStage_max is 1 gets the
	/// auto-start flag and the ready popup for stage 1.
	/// </summary>
	private IEnumerator PreLoading_Resources(bool isfirst)
	{
		if (Prefab_MapStageButton == null)
        {
			Prefab_MapStageButton = (GameObject)Resources.Load("Prefabs/MapScene/Map/Map_StageButton");
		}
		if (Prefab_MapImage == null)
        {
			Prefab_MapImage = (GameObject)Resources.Load("Prefabs/MapScene/Map/Map_");
		}
		if (Prefab_CheckMap == null)
        {
			Prefab_CheckMap = (GameObject)Resources.Load("Prefabs/MapScene/Map/CheckMap");
		}
        if (_preMapWaterEffect == null)
        {
            _preMapWaterEffect = (GameObject)Resources.Load("Prefabs/MapScene/Map/MapWaterEffect");
        }
		if (Prefab_ButtonLock == null)
        {
			Prefab_ButtonLock = (GameObject)Resources.Load("Prefabs/MapScene/Map/Button_Lock");
		}
		if (Prefab_MapSelectCharacter == null)
        {	
			Prefab_MapSelectCharacter = (GameObject)Resources.Load("Prefabs/MapScene/Map/Map_SelectCharacter");
		}
		if (Prefab_MapBossCharacter == null)
        {	
			Prefab_MapBossCharacter = (GameObject)Resources.Load("Prefabs/MapScene/Map/Map_BossCharacter");
		}
		if (Prefab_StageFriendBoard == null)
        {
			Prefab_StageFriendBoard = (GameObject)Resources.Load("Prefabs/MapScene/Map/Stage_FreindPhotoBoard");
		}
		if (Prefab_MapUserBoard == null)
        {
			Prefab_MapUserBoard = (GameObject)Resources.Load("Prefabs/MapScene/Map/Button_UserBoard");
		}
		if (Prefab_MapUserBoard2 == null)
        {	
			Prefab_MapUserBoard2 = (GameObject)Resources.Load("Prefabs/MapScene/Map/Button_UserBoard2");
		}
        if (isfirst)
        {
            yield return StartCoroutine( Create_Map(true) );
        }
        else
        {
            yield return 0;
        }

		if( CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstOneStageStart, 0) == 0 && CFileManger.mcd_userInfo.iStage_max == 1 )
        {
           SingletonNotCreate<CMainSceneManager>.Instance.m_bAutoStart = true;
		   SingletonNotCreate<CMainSceneManager>.Instance.Show_PopupStageReady(1, false, false);
		}
	}

	/// <summary>
	/// Sets the camera's orthographic size and m_fNowCameraSize from the orientation and screen
	/// type; an unlisted type leaves both unchanged. Example: portrait 16x9 gives 1.0, a half view
	/// height of 640, and landscape 16x9 gives 0.8, a half view height of 288. Init_CameraSetting
	/// holds the same tables, so a change here needs the matching change there.
	/// </summary>
	void Change_Screen() 
	{
		if (CUtil.GetOrientationType() == emOrientation.PortraitView)
        {
			if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9)
            {
				// 세로, 16x9
				m_MapCamera.GetComponent<Camera>().orthographicSize = 1.0f;
				m_fNowCameraSize = 1.0f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10)
            {
				// 세로, 16x10
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.9f;
				m_fNowCameraSize = 0.9f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2)
            {
				// 세로, 3x2
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.84f;
				m_fNowCameraSize = 0.84f;
			}
            else if(CScreenManager.Instance.m_ScreenType == emScreen.ScreenOther)
            {
				// 세로, 기타
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.75f;
				m_fNowCameraSize = 0.75f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3)
            {
				// 세로, 5x3
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.94f;
				m_fNowCameraSize = 0.94f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40)
            {
				// 세로, 71x40
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.995f;
				m_fNowCameraSize = 0.995f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776)
            {
				// 세로, 1080x1776
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.92f;
				m_fNowCameraSize = 0.92f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45)
            {
				// 세로, 74x45
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.92f;
				m_fNowCameraSize = 0.92f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803)
            {
				// 세로, 1080x1803
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.935f;
				m_fNowCameraSize = 0.935f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205)
            {
				// 세로, 800x1205
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.84f;
				m_fNowCameraSize = 0.84f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824)
            {
				// 세로, 1200x1824
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.855f;
				m_fNowCameraSize = 0.855f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392)
            {
				// 세로, 1440x2392
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.931f;
				m_fNowCameraSize = 0.931f;
			}   
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5)
            {
				// 세로, 8x5
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.9f;
				m_fNowCameraSize = 0.9f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47)
            {
				// 세로, 80x47
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.955f;
				m_fNowCameraSize = 0.955f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768)
            {
				// 세로, 1184x768
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.866f;
				m_fNowCameraSize = 0.866f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800)
            {
				// 세로, 1232x800
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.864f;
				m_fNowCameraSize = 0.864f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560)
            {
				// 세로, 1532x2560
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.937f;
				m_fNowCameraSize = 0.937f;
			}
            else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128)
            {
				// 세로, 1920x1128
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.86f;
				m_fNowCameraSize = 0.86f;
			}
		}
		else if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9)
	        {
				// 가로, 16x9
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.8f;
				m_fNowCameraSize = 0.8f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10)
	        {
				// 가로, 16x10
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.885f;
				m_fNowCameraSize = 0.885f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2)
	        {
				// 가로, 3x2
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.798f;
				m_fNowCameraSize = 0.798f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.ScreenOther)
	        {
				// 가로, 기타
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.795f;
				m_fNowCameraSize = 0.795f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3)
	        {
				// 가로, 5x3
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40)
	        {
				// 가로, 71x40
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.795f;
				m_fNowCameraSize = 0.795f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776)
	        {
				// 가로, 1080x1776
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.86f;
				m_fNowCameraSize = 0.86f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45)
	        {
				// 가로, 74x45
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803)
	        {
				// 가로, 1080x1803
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.845f;
				m_fNowCameraSize = 0.845f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205)
	        {
				// 가로, 800x1205
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.815f;
				m_fNowCameraSize = 0.815f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824)
	        {
				// 가로, 1200x1824
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.815f;
				m_fNowCameraSize = 0.815f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392)
	        {
				// 가로, 1440x2392
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}   
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5)
	        {
				// 가로, 8x5
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.885f;
				m_fNowCameraSize = 0.885f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47)
	        {
				// 가로, 80x47
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768)
	        {
				// 가로, 1184x768
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.915f;
				m_fNowCameraSize = 0.915f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800)
	        {
				// 가로, 1232x800
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560)
	        {
				// 가로, 1532x2560
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.845f;
				m_fNowCameraSize = 0.845f;
			}
	        else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128)
	        {
				// 가로, 1920x1128
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
		}
	}
	
    /// <summary>
    /// Takes a one-based episode number and returns the one-based stage number of its boss from
    /// m_BossPosIndex; values outside 1 to 19 throw.
    /// </summary>
    public int GetBossEpisodeToStage(int nIndex)
    {
		return m_BossPosIndex[nIndex - 1];
    }
	
    /// <summary>
    /// Texture streaming waits until no finger is on the screen, then loads around the latest strip
    /// once per burst of Change_Map calls.
    /// </summary>
    void Update()
    {
		if(Input.touchCount == 0 && _btexLoaded)
        {
			_btexLoaded = false;
			StartCoroutine(LoadMapTexture(_nCurrentMapIndex, _bNowDirectionUp));
		}
	}
	
	/// <summary>
	/// Clamps the camera so its lower view edge stays at or above -640 and its upper edge at or
	/// below _fMaxCameraHeight, then stores and applies the position. Example at portrait size 1.0
	/// (half height 640): y -100 gives an edge of -740, so y becomes 0; with a top of 3668, y 3200
	/// gives 3840, so y becomes 3028. When the bottom clamp applies, the top check is skipped. With
	/// bInitTouch set, a clamp also resets the touch drag.
	/// </summary>
	private void SetCameraPosition(float fNowHalfHeight, Vector3 vecTemp, bool bInitTouch) 
	{
		if ( (vecTemp.y - fNowHalfHeight) < -640)
        {
			if (bInitTouch)
            {
				m_CMapTouchManager.GetComponent<CMapTouchManager>().Init_MoveTouch();
			}
			vecTemp.y = -640 + fNowHalfHeight;
        }
        else if ( (vecTemp.y + fNowHalfHeight) > _fMaxCameraHeight )
        {
			if(bInitTouch)
            {
				m_CMapTouchManager.GetComponent<CMapTouchManager>().Init_MoveTouch();
			}
			vecTemp.y = _fMaxCameraHeight - fNowHalfHeight;
		}

		m_vecCameraPosition = vecTemp;

		m_MapCamera.GetComponent<Camera>().transform.localPosition = vecTemp;
	}
	
	/// <summary>
	/// Same clamp as SetCameraPosition, but the camera reaches the result through a 1 s
	/// TweenPosition; m_vecCameraPosition holds the target immediately.
	/// </summary>
	private void SetCameraPositionTween(float fNowHalfHeight, Vector3 vecTemp, bool bInitTouch) 
	{
		if ( (vecTemp.y - fNowHalfHeight) < -640)
        {
			if (bInitTouch)
            {
				m_CMapTouchManager.GetComponent<CMapTouchManager>().Init_MoveTouch();
			}
			vecTemp.y = -640 + fNowHalfHeight;
        }
        else if ( (vecTemp.y + fNowHalfHeight) > _fMaxCameraHeight )
        {
			if(bInitTouch)
            {
				m_CMapTouchManager.GetComponent<CMapTouchManager>().Init_MoveTouch();
			}
			vecTemp.y = _fMaxCameraHeight - fNowHalfHeight;
		}

		m_vecCameraPosition = vecTemp;

        TweenPosition.Begin(m_MapCamera.gameObject, 1.0f, vecTemp);
    }
	
	/// <summary>
	/// Centres the camera on mMovePos with x forced to 0, then clamps it, with or without a tween.
	/// The half height is size * 1280 / 2 in portrait and size * 720 / 2 in landscape. Example:
	/// landscape size 0.8 gives 288, so a target at y -500 becomes -352. Other orientations do
	/// nothing.
	/// </summary>
	public void Set_UiCameraMoveCharacter(Vector3 mMovePos, bool bTween)
    {
        if (CUtil.GetOrientationType() == emOrientation.PortraitView)
        {
            m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
            Vector3 mTempvec3 = mMovePos;
            Vector3 m_mTempvec3 = mTempvec3;
            float fTempHalfHeight = m_fNowCameraSize * 1280.0f / 2.0f;
            mTempvec3.x = 0.0f;
            m_mTempvec3.x = 0.0f;
			if (bTween)
			{
				SetCameraPositionTween(fTempHalfHeight, m_mTempvec3, false);
			}
			else 
			{
				SetCameraPosition(fTempHalfHeight, m_mTempvec3, false);
			}
        }
        else if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            float fOriginHeight = 0.0f;
            fOriginHeight = 720.0f;

            m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
            Vector3 mTempvec3 = mMovePos;
            Vector3 m_mTempvec3 = mTempvec3;
            float fTempHalfHeight = m_fNowCameraSize * fOriginHeight / 2.0f;
            mTempvec3.x = 0.0f;
            m_mTempvec3.x = 0.0f;
			if (bTween)
			{
				SetCameraPositionTween(fTempHalfHeight, m_mTempvec3, false);
			}
			else 
			{				
				SetCameraPosition(fTempHalfHeight, m_mTempvec3, false);
			}
        }
    }
	
	/// <summary>
	/// Sets the world position directly, without the x reset or the clamps of the other move
	/// helpers.
	/// </summary>
	public void Set_UiCameraMove(Vector3 mMovePos)
    {
		m_MapCamera.GetComponent<Camera>().transform.position = mMovePos;
	}
	
	/// <summary>
	/// Adds the zoom delta to the orthographic size and tests the new size plus the delta against
	/// the 1.65 and 0.75 limits. The result is mirrored into m_fNowCameraSize, and
	/// Set_CameraEndSetting re-clamps the position. The touch manager is stored first because that
	/// re-clamp resets the drag through it.
	/// </summary>
	public void Set_UiCameraScale(float mScale, GameObject mCMapTouchManager)
    {
		m_CMapTouchManager = mCMapTouchManager;
		float fScale = m_MapCamera.GetComponent<Camera>().orthographicSize + mScale;
		if (fScale + mScale > 1.65f)
        {
			fScale = 1.65f;
		}
		if (fScale + mScale < 0.75f)
        {
			fScale = 0.75f;
		}
		m_MapCamera.GetComponent<Camera>().orthographicSize = fScale;
		m_fNowCameraSize = fScale;
		Set_CameraEndSetting();
	}

	/// <summary>
	/// Applies the size table that isPortrait selects, then re-clamps the current camera position
	/// using the half height of the actual orientation.
	/// </summary>
	public void Init_CameraSetting(bool isPortrait)
	{
		if(isPortrait)
		{
			if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9)
			{
				// 세로, 16x9
				m_MapCamera.GetComponent<Camera>().orthographicSize = 1.0f;
				m_fNowCameraSize = 1.0f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10)
			{
				// 세로, 16x10
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.9f;
				m_fNowCameraSize = 0.9f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2)
			{
				// 세로, 3x2
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.84f;
				m_fNowCameraSize = 0.84f;
			}
			else if(CScreenManager.Instance.m_ScreenType == emScreen.ScreenOther)
			{
				// 세로, 기타
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.75f;
				m_fNowCameraSize = 0.75f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3)
			{
				// 세로, 5x3
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.94f;
				m_fNowCameraSize = 0.94f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40)
			{
				// 세로, 71x40
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.995f;
				m_fNowCameraSize = 0.995f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776)
			{
				// 세로, 1080x1776
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.92f;
				m_fNowCameraSize = 0.92f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45)
			{
				// 세로, 74x45
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.92f;
				m_fNowCameraSize = 0.92f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803)
			{
				// 세로, 1080x1803
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.935f;
				m_fNowCameraSize = 0.935f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205)
			{
				// 세로, 800x1205
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.84f;
				m_fNowCameraSize = 0.84f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824)
			{
				// 세로, 1200x1824
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.855f;
				m_fNowCameraSize = 0.855f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392)
			{
				// 세로, 1440x2392
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.931f;
				m_fNowCameraSize = 0.931f;
			}   
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5)
			{
				// 세로, 8x5
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.9f;
				m_fNowCameraSize = 0.9f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47)
			{
				// 세로, 80x47
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.955f;
				m_fNowCameraSize = 0.955f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768)
			{
				// 세로, 1184x768
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.866f;
				m_fNowCameraSize = 0.866f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800)
			{
				// 세로, 1232x800
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.864f;
				m_fNowCameraSize = 0.864f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560)
			{
				// 세로, 1532x2560
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.937f;
				m_fNowCameraSize = 0.937f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128)
			{
				// 세로, 1920x1128
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.86f;
				m_fNowCameraSize = 0.86f;
			}
		}
		else
		{
			if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9)
			{
				// 가로, 16x9
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.8f;
				m_fNowCameraSize = 0.8f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10)
			{
				// 가로, 16x10
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.885f;
				m_fNowCameraSize = 0.885f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2)
			{
				// 가로, 3x2
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.798f;
				m_fNowCameraSize = 0.798f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.ScreenOther)
			{
				// 가로, 기타
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.795f;
				m_fNowCameraSize = 0.795f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3)
			{
				// 가로, 5x3
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40)
			{
				// 가로, 71x40
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.795f;
				m_fNowCameraSize = 0.795f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776)
			{
				// 가로, 1080x1776
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.86f;
				m_fNowCameraSize = 0.86f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45)
			{
				// 가로, 74x45
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803)
			{
				// 가로, 1080x1803
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.845f;
				m_fNowCameraSize = 0.845f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205)
			{
				// 가로, 800x1205
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.815f;
				m_fNowCameraSize = 0.815f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824)
			{
				// 가로, 1200x1824
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.815f;
				m_fNowCameraSize = 0.815f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392)
			{
				// 가로, 1440x2392
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.85f;
				m_fNowCameraSize = 0.85f;
			}   
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5)
			{
				// 가로, 8x5
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.885f;
				m_fNowCameraSize = 0.885f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47)
			{
				// 가로, 80x47
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768)
			{
				// 가로, 1184x768
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.915f;
				m_fNowCameraSize = 0.915f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800)
			{
				// 가로, 1232x800
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560)
			{
				// 가로, 1532x2560
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.845f;
				m_fNowCameraSize = 0.845f;
			}
			else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128)
			{
				// 가로, 1920x1128
				m_MapCamera.GetComponent<Camera>().orthographicSize = 0.83f;
				m_fNowCameraSize = 0.83f;
			}
		}

		if (CUtil.GetOrientationType() == emOrientation.PortraitView)
		{
			Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
			Vector3 mTempvec3 = mTempPos;
			float fTempHalfHeight = m_fNowCameraSize * 1280.0f / 2.0f;
			mTempvec3.x = 0.0f;
			SetCameraPosition(fTempHalfHeight, mTempvec3, false);
		}
		else if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			float fOriginHeight = 0.0f;
			bool isTall = false;
			fOriginHeight = 720.0f;

			if (isTall)
			{
				m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
				Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
				Vector3 mTempvec3 = mTempPos;
				float fTempHalfHeight = m_fNowCameraSize * fOriginHeight / 2.0f;
				mTempvec3.x = 0.0f;
				SetCameraPosition(fTempHalfHeight, mTempvec3, false);
			}
			else 
			{
				m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
				Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
				Vector3 mTempvec3 = mTempPos;
				float fTempHalfHeight = m_fNowCameraSize * fOriginHeight / 2.0f;
				mTempvec3.x = 0.0f;
				SetCameraPosition(fTempHalfHeight, mTempvec3, false);
			}
		}
	}

	/// <summary>
	/// Re-clamps the current camera position after a zoom, with x reset to 0. bInitTouch is true
	/// here, so m_CMapTouchManager has to be set before any clamp hits.
	/// </summary>
	private void Set_CameraEndSetting() 
	{
		if (CUtil.GetOrientationType() == emOrientation.PortraitView)
        {
			m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
			Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
			Vector3 mTempvec3 = mTempPos;
			float fTempHalfHeight = m_fNowCameraSize * 1280.0f / 2.0f;
			mTempvec3.x = 0.0f;
			SetCameraPosition(fTempHalfHeight, mTempvec3, true);
		}
        else if (CUtil.GetOrientationType() == emOrientation.LandscapView) 
		{
			float fOriginHeight = 0.0f;
            fOriginHeight = 720.0f;
			
		    m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
		    
            Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition;
			Vector3 mTempvec3 = mTempPos;
			float fTempHalfHeight = m_fNowCameraSize * fOriginHeight / 2.0f;
			mTempvec3.x = 0.0f;
			SetCameraPosition(fTempHalfHeight, mTempvec3, true);
		}
	}

	/// <summary>
	/// Caches the touch manager component from the camera panel the first time both are available.
	/// </summary>
	public void Set_MapTouchManager()
	{
		if( m_MapTouchManager == null && m_MapCameraPanel != null ) {
			m_MapTouchManager = m_MapCameraPanel.GetComponent<CMapTouchManager>();
		}

	}

	/// <summary>
	/// ScreenOrientationManager의 Touch For Move 사용 부분
	/// </summary>
	public void Set_UiCameraMoveLocal(Vector3 mMovePos, GameObject mCMapTouchManager)
    {
		// Drag handler: subtracts the drag delta from the camera position, forces x to 0 and
		// clamps. Example: camera y 1000 and a delta y of 50 move the camera to 950. A null touch
		// manager argument keeps the one stored earlier.
		if( mCMapTouchManager != null ) {
			m_CMapTouchManager = mCMapTouchManager;
		}
		
        if (CUtil.GetOrientationType() == emOrientation.PortraitView)
        {
            m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
            Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition - mMovePos;
            Vector3 mTempvec3 = mTempPos;
            Vector3 m_mTempvec3 = mTempvec3;
            float fTempHalfHeight = m_fNowCameraSize * 1280.0f / 2.0f;
            mTempvec3.x = 0.0f;
            m_mTempvec3.x = 0.0f;
            SetCameraPosition(fTempHalfHeight, m_mTempvec3, false);
        }
        else if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            float fOriginHeight = 0.0f;
            fOriginHeight = 720.0f;

            m_MapCamera.GetComponent<Camera>().transform.localPosition = new Vector3(0, m_MapCamera.GetComponent<Camera>().transform.localPosition.y, m_MapCamera.GetComponent<Camera>().transform.localPosition.z);
            Vector3 mTempPos = m_MapCamera.GetComponent<Camera>().transform.localPosition - mMovePos;
            Vector3 mTempvec3 = mTempPos;
            Vector3 m_mTempvec3 = mTempvec3;
            float fTempHalfHeight = m_fNowCameraSize * fOriginHeight / 2.0f;
            mTempvec3.x = 0.0f;
            m_mTempvec3.x = 0.0f;
            SetCameraPosition(fTempHalfHeight, m_mTempvec3, false);
        }
    }
	
	/// <summary>
	/// Snaps the marker to the current stage's button, if the marker exists.
	/// </summary>
	public void Change_SelectCharacter()
	{
		if (m_ObjMapSelectCharacter != null)
        {
			int nCurrent = CFileManger.mcd_userInfo.iStage_current - 1;
			m_ObjMapSelectCharacter.transform.localPosition = GetMapButtonPos(nCurrent);
		}
	}

	/// <summary>
	/// Turns the map UICamera on or off; the animation coroutines turn it off while they run, and
	/// their finish steps turn it back on.
	/// </summary>
	public void Set_CameraEnable(bool isShow)
	{
		m_MapCamera.enabled = isShow;
	}
}
