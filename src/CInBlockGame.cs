/*
 * Runs one session of a falling-block puzzle game as a chain of coroutines, one for each emSTATE
 * value. NextState finds and starts each coroutine by its state name. Start loads the level-1
 * table values and enters CorGameReady, which hands off to CorGameStart. CorGameStart builds
 * m_listGameFlow, a queue of level numbers and "BossProspectTime", "BossTime" and "BonusTime"
 * markers, then CorGamePlay runs every frame: it spawns falling pieces, raises rows on a timer,
 * resolves cleared blocks and combos, and reads touch input. Boss, bonus, clear and over states
 * pop the queue head and pick the next state, and CorGameResult stores and sends the record.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Awake takes CInBlockMake from this same GameObject, and the last instance to run Awake becomes
/// the static Instance.
/// </summary>
public class CInBlockGame : MonoBehaviour
{
    public Camera m_camMain = null;
    public Transform m_tranGuiPoint = null;
    /// <summary>
    /// Each member must match the name of a parameterless, non-public instance coroutine on this
    /// class. NextState looks the method up through m_State.ToString(), so renaming either side
    /// breaks the lookup.
    /// </summary>
    public enum emSTATE
    {
        CorGameReady,
        CorGameStart,
        CorGamePlay,
        CorGameOver,
        CorGameClear,
        CorGameResult,
        CorGameBonusTime,
        CorGameBossEnter,
        CorGameBossWin,
        CorGameBossLose,
        CorGameBossProspect,
    }

    public float m_fLevelBlockDownSpeed = 1.0f;

    private string strAniState = "State";

    /// <summary>
    /// Set in Awake and read by the coroutines here through Instance, so every read goes through
    /// this one shared reference.
    /// </summary>
    public static CInBlockGame m_Instance = null;
    public static CInBlockGame Instance
    {
        get { return m_Instance; }
    }


    private emSTATE m_State;
    public emSTATE State
    {
        get { return m_State; }
        set { m_State = value; }
    }

    #region GAME_INPUT_CONTROL

    /// <summary>
    /// Screen-space mouse position at touch start; it is written but not read in this class.
    /// </summary>
    private Vector3 m_vecTouchDownScreen = default( Vector3 );
    /// <summary>
    /// World-space start of the current drag segment. EventOnMouseDrag moves it forward after each
    /// horizontal move and EventOnMouseUp after a drop, so later swipes are measured from there.
    /// </summary>
    private Vector3 m_vecTouchDown = default( Vector3 );
    /// <summary>
    /// World-space press point kept for the whole touch, so the release can tell a tap (rotate)
    /// from a swipe.
    /// </summary>
    private Vector3 m_vecTouchDownForRot = default( Vector3 );
    /// <summary>
    /// World-space release point, compared with the two start points in EventOnMouseUp.
    /// </summary>
    private Vector3 m_vecTouchUp = default( Vector3 );
    /// <summary>
    /// Written as a side effect by IsDropDownCommand and IsRotationCommand, and read by
    /// EventOnMouseDrag right after its IsDropDownCommand call to size a horizontal move.
    /// </summary>
    private Vector3 m_vecTouchDir = default( Vector3 );
    public Vector2 m_vecNewPos = default( Vector2 );
    private Vector2 m_vecTouchPos = default( Vector2 );
    /// <summary>
    /// One slot per falling-piece block, indices 0 to 3, matching GetDownBlockScript(i).
    /// </summary>
    public Vector3[] m_vecBlockPlayOrig = null;
    /// <summary>
    /// Makes Moved and Ended touch phases count only after a Began phase has been seen.
    /// </summary>
    private bool m_bIsTouchDown = false;

    #endregion

    #region GAME_UP_DOWN_CONTROL

    /// <summary>
    /// Reused buffer for the screen point passed to ScreenToWorldPoint, so GetTouchPosition
    /// allocates nothing.
    /// </summary>
    private Vector3 m_vecCurrentScreenPoint = default( Vector3 );

    #endregion

    public CInBlockMake m_CInBlockMake = null;

    /// <summary>
    /// Cell size in world units; Awake sets both axes to 0.72.
    /// </summary>
    private Vector2 m_Offset = default( Vector2 );
    /// <summary>
    /// Board extent in world units: 7 columns by 18 rows gives 5.04 by 12.96.
    /// </summary>
    private Vector2 m_Size = default( Vector2 );

    private Coroutine m_CurrentCoroutine = null;
    private Coroutine m_ComboCoroutine = null;

    /// <summary>
    /// Rows still waiting to rise. CorGamePlay executes one rise per frame and decrements this
    /// until it reaches 0.
    /// </summary>
    public int m_nRiseCount = 0;
    /// <summary>
    /// Horizontal moves made during the current touch. Any nonzero value makes EventOnMouseUp
    /// ignore the release, so a drag never also rotates or drops. A new touch resets it to 0, and a
    /// pause forces it to 1.
    /// </summary>
    public int m_nCommandLeftRightMoveCount = 0;
    /// <summary>
    /// 0 means idle. A positive value counts down to the next piece spawn in CorGamePlay.
    /// </summary>
    private float m_BlockDownTimer = 0.0f;    
    /// <summary>
    /// Countdown to the next row rise. 0 makes CorGamePlay reload it from m_fLevelBlockUpCycle on
    /// the following frame.
    /// </summary>
    public float m_BlockUpTimer = 0.0f; 

    public Record m_Record;
    public int m_nLevelUI;
    public int m_nMaxLevelUI;
    public int m_nLevel;
    public int m_nRemainBlockCount;
    public int m_nRemainBlockTotal;
    public int m_nRemainSpeedUpBlockCount;
    public float m_fLevelBlockUpCycle;
    public float m_fAccumulateTimeGamePlay;
    public float m_fAccumulateTimeGameLevel;
    public float m_fTestParameter;

    public GameObject m_objGameOver;    
    public GameObject m_objGameClear;   
    public GameObject m_objGameReadyGo;  
    public GameObject m_objGameBonusTime;
    public GameObject m_objGameLevelUp; 
    public GameObject m_objGameSpeedUp; 
    public GameObject m_objGameCombo;
    public GameObject m_objGameBossClear;
    public GameObject m_objGameBossBallonText;
    public UGUI_CustomText m_uLabelCombo;
    public Animator m_aniCombo;

    public bool m_IsGamePause = false;
    public bool m_IsPause = false;

    public bool m_IsBonusTime = false;

    public bool m_IsAttackBoss;

    private GameObject m_preBlockBoom;
    public GameObject m_preBossShot;
    public GameObject[] m_objBlockBooms;

    private GameObject m_preWarning;
    public GameObject[] m_objWarnigs;

    /// <summary>
    /// Seconds left in which a new clear extends the current combo. ComoboExecute lowers it by the
    /// frame delta on each call.
    /// </summary>
    private float m_ComboTimer = 0;
    /// <summary>
    /// Running combo total. CorComboCountingProcess sets it back to 0 when the combo window closes.
    /// </summary>
    private int m_CurrentComboCount = 0;

    /// <summary>
    /// One entry per board cell, 7 x 18 = 126, indexed x + y * 7.
    /// </summary>
    public CInBlockPoint[] m_BlockPoints = null;

    public Sprite[] m_SprBlockCapsule;
    public Sprite[] m_SprBlockKernel;
    public Sprite[] m_SprBlockShine;

    public GameObject m_objBossSmoke;
    public GameObject m_objBossBg;
    public GameObject m_objBossHpGuage;

    /// <summary>
    /// Stage queue. Its head is the current stage, and the boss, bonus and clear coroutines remove
    /// the head when they finish.
    /// </summary>
    public List<string> m_listGameFlow;


    private GameObject _GameSoundManager = null;
    /// <summary>
    /// Creates the sound manager object from the bundle prefab only once, while the field is still
    /// null.
    /// </summary>
    IEnumerator CorSetSoundManager()
    {
        if (_GameSoundManager == null)
        {
            GameObject Prefab_SoundGameManager = Singleton<MyInfo>.Instance.GetSoundsBundle(emSoundType.Infinity);
            _GameSoundManager = Instantiate(Prefab_SoundGameManager, Prefab_SoundGameManager.transform.position, Quaternion.identity) as GameObject;
            _GameSoundManager.name = "CInfinityGameSoundManager";
            Prefab_SoundGameManager = null;
        }
        yield return 0;
    }

    private void Awake()
    {
        // StartCoroutine runs the body up to its first yield right away, so the sound manager
        // exists before the rest of Awake runs.
        StartCoroutine(CorSetSoundManager());

        m_Instance = this;

        m_vecTouchDownScreen = new Vector3();
        m_vecTouchDown = new Vector3();
        m_vecTouchDownForRot = new Vector3();
        m_vecTouchUp = new Vector3();
        m_vecTouchDir = new Vector3();
        // m_vecNewPos is a Vector2, so the new Vector3 is converted and its z is dropped.
        m_vecNewPos = new Vector3();
        m_vecTouchPos = new Vector2();
        m_vecCurrentScreenPoint = new Vector3();

        m_Offset = new Vector2(0.72f, 0.72f);
        // 0.72 * 7 = 5.04 wide and 0.72 * 18 = 12.96 tall.
        m_Size = new Vector2(m_Offset.x * 7.0f, m_Offset.y * 18.0f);
        m_listGameFlow = new List<string>();

        m_CInBlockMake = GetComponent<CInBlockMake>();

        m_vecBlockPlayOrig = new Vector3[4];

        m_Record = new Record();

        m_preBlockBoom = Resources.Load("Prefabs/InfinityScene/BlockBoomEx") as GameObject;
        // Pool of 10 boom effects. Bonus time uses slots 0 to 4, game over and clear use up to all
        // 10.
        m_objBlockBooms = new GameObject[10];
        for(int i=0; i<10; i++)
        {
            m_objBlockBooms[i] = Instantiate<GameObject>(m_preBlockBoom);
            m_objBlockBooms[i].transform.SetParent(gameObject.transform);
            m_objBlockBooms[i].SetActive(false);
        }

        m_preBossShot = Resources.Load("Prefabs/InfinityScene/InBossShot") as GameObject;

        m_preWarning = Resources.Load("Prefabs/InfinityScene/upWarning") as GameObject;
        // One inactive warning marker per column, placed at x = 0.72 * i, from 0 for column 0 to
        // 4.32 for column 6.
        m_objWarnigs = new GameObject[7];
        for(int i=0; i<7; ++i)
        {
            m_objWarnigs[i] = Instantiate<GameObject>(m_preWarning);
            m_objWarnigs[i].transform.SetParent(gameObject.transform);
            m_objWarnigs[i].SetActive(false);
            m_objWarnigs[i].transform.position = new Vector3(0.72f * i, 0f, 0f);
        }

        // The array always has 126 slots, but it is filled only when the BlockPoints UI object is
        // found; otherwise every slot stays null.
        m_BlockPoints = new CInBlockPoint[126];
        GameObject objBlockPoints = GameObject.Find("InfinityUI/Canvas/BlockPoints");
        if (objBlockPoints) {
            GameObject objBlockPoint = null;
            GameObject preBlockPoint = Resources.Load("Prefabs/InfinityScene/BlockPoint") as GameObject;
            for (int x = 0; x < 7; x++) {
                for (int y = 0; y < 18; y++) {
                    objBlockPoint = Instantiate<GameObject>(preBlockPoint);
                    objBlockPoint.transform.SetParent(objBlockPoints.transform);
                    objBlockPoint.GetComponent<RectTransform>().localScale = Vector3.one;
                    // UI spacing is 72 units per column and row, with the origin at cell (0,0).
                    objBlockPoint.GetComponent<RectTransform>().position  = new Vector3(72.0f * x, 72.0f * y, 0.0f);
                    // Row-major index: x = 2, y = 3 gives slot 2 + 21 = 23.
                    m_BlockPoints[x + (y * 7)] = objBlockPoint.GetComponent<CInBlockPoint>(); 
                    objBlockPoint.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s, then plays the first BGM track only if the CInfinitySoundManager singleton
    /// exists at that moment; otherwise the game runs without music.
    /// </summary>
    IEnumerator CorStartBGM() {
        yield return new WaitForSeconds(0.1f);

        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayBGM(CInfinitySoundManager.BGM.Game1);
        }
        yield return 0;
    }


    private void Start() {
        StartCoroutine(CorStartBGM());

        m_nLevelUI = 1;
        m_nLevel = 1;

        // Rise cycle for level 1, copied into m_fLevelBlockUpCycle, which CorGamePlay later
        // replaces with ReservedRiseLayer's return value.
        CInBlockUpTable.Element elemUp = CInBlockUpTable.Instance.GetElement(m_nLevel);
        m_fLevelBlockUpCycle = elemUp.m_CycleTime;

        CInBlockDownTable.Element elemDown = CInBlockDownTable.Instance.GetElement(m_nLevel);
        m_nRemainBlockCount = elemDown.m_NextLevelBlockCount;
        m_nRemainBlockTotal = elemDown.m_NextLevelBlockCount;
        // Integer division: a next-level count of 41 gives 20.
        m_nRemainSpeedUpBlockCount = elemDown.m_NextLevelBlockCount / 2;
        m_fLevelBlockDownSpeed = elemDown.m_SpeedUpPercent;

        SetDefault();
    }

    /// <summary>
    /// Sets the state and starts its coroutine. It does not stop a coroutine that is already
    /// running.
    /// </summary>
    public void SetDefault(emSTATE state = emSTATE.CorGameReady)
    {
        m_State = state;
        NextState();
    }

    /// <summary>
    /// True only while the queue head is exactly "BossTime". A level-number head or an empty or
    /// null list returns false.
    /// </summary>
    public bool IsBossTime() {
        if (m_listGameFlow != null && m_listGameFlow.Count > 0 && m_listGameFlow[0] == "BossTime")
            return true;

        return false;
    }

    /// <summary>
    /// Call once per frame with that frame's clear count. While the window is open, a positive
    /// count adds to the combo and refills the window to the file-manager time, or 3.2 s. If the
    /// window has closed, the combo starts over at this count and the counting display restarts.
    /// Example: 2 clears, then 3 more 1 s later, gives a combo of 5 and a fresh window.
    /// </summary>
    public void ComoboExecute(int pangCount) {
        // Decay happens before the new count is checked, so a window that runs out this frame
        // starts a new combo instead of extending the old one.
        if (m_ComboTimer > 0) {
            m_ComboTimer -= Time.deltaTime;
            if (m_ComboTimer < 0)
                m_ComboTimer = 0;
        }

        if (pangCount > 0) {
            if (m_ComboTimer > 0) {
                m_CurrentComboCount += pangCount;
                if(SingletonNotCreate<CFileManger>.Instance != null )
                {
                    m_ComboTimer = SingletonNotCreate<CFileManger>.Instance.m_fIndunComboTime;
                }
                else {
                    m_ComboTimer = 3.2f;
                }
            } else {
                m_CurrentComboCount = pangCount;
                // Stops an older display coroutine so only one tally runs against
                // m_CurrentComboCount.
                if (m_ComboCoroutine != null)
                    StopCoroutine(m_ComboCoroutine);

                if(SingletonNotCreate<CFileManger>.Instance != null )
                {
                    m_ComboTimer = SingletonNotCreate<CFileManger>.Instance.m_fIndunComboTime;
                }
                else {
                    m_ComboTimer = 3.2f;
                }

                m_ComboCoroutine = StartCoroutine(CorComboCountingProcess());
            }

            // Keeps the highest combo of the run for the record.
            m_Record.m_BestComboCount = Mathf.Max(m_Record.m_BestComboCount, m_CurrentComboCount);
        }
    }

    /// <summary>
    /// Waits one frame, then moves to CorGameStart.
    /// </summary>
    private IEnumerator CorGameReady() {
        
        yield return null;
        m_State = emSTATE.CorGameStart;
        NextState();
    }

    private IEnumerator CorGameStart() {
        
        // Zeroes the record and both play timers before the ready-go display.
        m_Record.Reset();
        m_fAccumulateTimeGamePlay = 0.0f;
        m_fAccumulateTimeGameLevel = 0.0f;

        m_objGameReadyGo.SetActive(true);

        Animator animator = m_objGameReadyGo.GetComponent<Animator>();
        animator.Play("aniReadyGo");
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_redyGo);
        }

        // The ready-go object stays visible for 1.66 s before the queue is built and play begins.
        yield return new WaitForSeconds(1.66f);
        m_objGameReadyGo.SetActive(false);

        m_listGameFlow.Clear();
        // Levels run 1..count. A missing table element adds nothing for that level.
        for (int i = 0; i < CInBlockDownTable.Instance.GetElemetCount(); ++i) {
            int level = i + 1;
            CInBlockDownTable.Element elemDown = CInBlockDownTable.Instance.GetElement(level);
            if (elemDown == null) {
                continue;
            }

            m_listGameFlow.Add(level.ToString());

            CInBossManager.BossElement elemBoss = CInBossManager.Instance.GetElement(level);
            if (elemBoss != null) {
                // The boss with index 1 is marked as entering, so its level always gets "BossTime"
                // instead of a prospect.
                if (elemBoss.m_BossIdx == 1) {
                    elemBoss.m_IsEnter = 1;
                }

                // Example entries: level 3 whose boss is not entering and that has clear time adds
                // "3", "BossProspectTime", "BonusTime". An entering boss adds "3", "BossTime". No
                // boss but clear time adds "3", "BonusTime".
                if (elemBoss.m_IsEnter == 0) {
                    m_listGameFlow.Add("BossProspectTime");
                    if (elemDown.m_IsClearTime != 0) {
                        m_listGameFlow.Add("BonusTime");
                    }
                } else {
                    m_listGameFlow.Add("BossTime");
                }
                // m_nMaxLevelUI counts one step per level plus one per boss element, matching the
                // m_nLevelUI++ in CorGameBossEnter.
                m_nMaxLevelUI += 1;
            } else if (elemDown.m_IsClearTime != 0) {
                m_listGameFlow.Add("BonusTime");
            }
            m_nMaxLevelUI += 1;
        }

        m_State = emSTATE.CorGamePlay;
        m_IsBonusTime = false;
        m_CurrentComboCount = 0;
        NextState();
    }

    /// <summary>
    /// Runs once per frame until m_State changes, either here (game over or boss lose) or through
    /// ForceNextState. The NextState after the loop then starts whatever state was set.
    /// </summary>
    private IEnumerator CorGamePlay()
    {
        while(m_State == emSTATE.CorGamePlay)
        {
            float passedTime = Time.deltaTime;
            // Pause sets passedTime to 0, which freezes every timer below. It also forces the move
            // count to 1 so a release after the pause is not read as a tap or drop.
            if (Instance.m_IsGamePause)
            {
                m_nCommandLeftRightMoveCount = 1;
                passedTime = 0f;
            }

            if (Instance.m_IsPause)
            {
                m_nCommandLeftRightMoveCount = 1;
                passedTime = 0f;
            }

            m_fAccumulateTimeGamePlay += passedTime;
            m_fAccumulateTimeGameLevel += passedTime;

            if(m_BlockDownTimer > 0.0f)
            {
                // When the countdown runs out, the spawn goes to the one-ton item if it is
                // registered; otherwise a new falling piece is made from the queue and the GUI is
                // shown the reserved next block.
                m_BlockDownTimer -= passedTime;
                if(m_BlockDownTimer <= 0.0f)
                {
                    m_BlockDownTimer = 0.0f;
                    if( CInBlockItemManager.Instance.m_IsOneTonRegister == true )
                        CInBlockItemManager.Instance.ExecuteOneTonDown();
                    else
                    {
                        m_CInBlockMake.MakeGoDownBlock( m_listGameFlow );
                        CInBlockGuiManager.Instance.SetReservedBlock( CInBlockDownTable.Instance.m_ReseredBlock );
                    }
                }
            }
            else if (m_BlockDownTimer == 0f && CInBlockItemManager.Instance.IsOneTonDown() == false &&  CInBlockManager.Instance.IsAllSpeedZero() && !m_CInBlockMake.IsExistDownBlock())
            {
                // The timer is re-armed only once no one-ton drop is active, all blocks have
                // stopped and no piece is falling. A new piece therefore appears 0.5 s after the
                // board settles.
                m_BlockDownTimer = 0.5f;
            }

            if (IsBossTime()) {
                // In boss time the rise timer is frozen and only the HP gauge is updated from the
                // boss HP rate.
                m_objBossHpGuage.GetComponent<Slider>().value = CInBossManager.Instance.GetCurrentBossRateHP();
            }
            else if (m_BlockUpTimer > 0.0f) {
                m_BlockUpTimer -= passedTime;
                // When less than 1.5 s remain and no rise is reserved yet, one layer is reserved
                // and a warning sound plays. ReservedRiseLayer returns the length of the next
                // cycle.
                if (m_CInBlockMake.GetRiseLayerCount() == 0 && m_BlockUpTimer < 1.5f) {
                    if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
                        SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_warning);
                    }
                    m_fLevelBlockUpCycle = m_CInBlockMake.ReservedRiseLayer(m_nLevel, false);

                    int[] res = m_CInBlockMake.GetRiseLayerInfo(0);
                    // res has one entry per column, and -1 means that column gets nothing, so
                    // markers appear only above the columns that will rise.
                    for (int i = 0; i < res.Length; i++) {
                        if (res[i] != -1) {
                            m_objWarnigs[i].SetActive(true);
                            m_objWarnigs[i].GetComponent<CInBlockWarning>().SetWarning(0f);
                        }
                    }
                }

                if (m_BlockUpTimer <= 0.0f) {
                    m_BlockUpTimer = 0.0f;
					// Once the countdown ends, every reserved layer becomes a pending rise, and
					// the block below runs one per frame.
					m_nRiseCount = m_CInBlockMake.GetRiseLayerCount();
				}
            }
            else if (m_BlockUpTimer == 0.0f) {
                // Re-arms the rise countdown one frame after it reached 0.
                m_BlockUpTimer = m_fLevelBlockUpCycle;
            }


            if(m_nRiseCount > 0) {
                m_CInBlockMake.MakeGoUpBlock();
                --m_nRiseCount;
            }
            
            // Game over needs the board fully settled and topped out. The rest of this iteration
            // still runs, and the loop exits at its next check.
            if(CInBlockManager.Instance.IsAllStopState() && CInBlockManager.Instance.IsMaxBlockRise())
            {

                if (!IsBossTime()) {
                    m_State = emSTATE.CorGameOver;
                }
                else {
                    m_State = emSTATE.CorGameBossLose;
                }

            }

            // Clears are checked with the current combo count, and the result feeds ComoboExecute.
            int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
            CInBlockManager.Instance.CheckBlockStateShake();

            ComoboExecute(pangCount);

            ProcessTouchCommand();
            CInBlockKeyManager.Instance.Process();
            yield return null;

        }

        NextState();
    }

    /// <summary>
    /// If the current level's boss is not entering, the boss is shown, and a localized balloon with
    /// its stage level is shown for 3 s. Then the queue head is removed. An empty queue leads to
    /// clear, a "BonusTime" head to bonus time, and anything else back to play, with a level-up
    /// first if no blocks remain for this level.
    /// </summary>
    private IEnumerator CorGameBossProspect()
    {
        CInBossManager.BossElement elem = CInBossManager.Instance.GetElement(m_nLevel);
        if (elem != null && elem.m_IsEnter == 0) {
            GameObject objBoss = CInBossManager.Instance.GetBoss(m_nLevel);
            if (objBoss != null) {
                objBoss.transform.SetParent(gameObject.transform);
                objBoss.GetComponent<CInBossEmphy>().RunReservedEnter();
                yield return new WaitForSeconds(1.5f);


                int stageLev = CInBossManager.Instance.GetBossStageLevel(m_nLevel);
                m_objGameBossBallonText.SetActive(true);
                string strLevel = string.Format( CLocalizeManager.GetLocalizeText("ID_Infinity_Wait"), stageLev.ToString() );
                m_objGameBossBallonText.GetComponent<CInBossBallon>().SetText(strLevel, false);
                yield return new WaitForSeconds(3.0f);
                m_objGameBossBallonText.SetActive(false);
            }
        }

        yield return new WaitForSeconds(1f);
        if (m_listGameFlow.Count > 0) {
            m_listGameFlow.RemoveAt(0);
        }

        if (m_listGameFlow.Count == 0) {
            m_State = emSTATE.CorGameClear;
        }
        else if (m_listGameFlow[0] == "BonusTime") {
            m_State = emSTATE.CorGameBonusTime;
        }
        else {
            m_State = emSTATE.CorGamePlay;
            if (m_nRemainBlockCount <= 0) {
                m_CInBlockMake.LevelUp();
            }
        }
        NextState();
    }

    /// <summary>
    /// Keeps resolving clears and input until the board settles, then pauses, brings in the boss,
    /// shows the boss visuals and pops the blocks outside the boundary. It then places a 4x4 boss
    /// block and returns to play. The queue head is not removed, so IsBossTime stays true during
    /// the fight.
    /// </summary>
    private IEnumerator CorGameBossEnter()
    {
        int pangCount = 0;
        while (!CInBlockManager.Instance.IsAllStopState()) {
            pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
            ComoboExecute(pangCount);
            CInBlockManager.Instance.CheckBlockStateShake();

            ProcessTouchCommand();
            CInBlockKeyManager.Instance.Process();

            yield return null;
        }
        yield return null;
        // Pause is set only after the board has settled, with one frame yielded on each side.
        m_IsPause = true;
        yield return null;

        CInBossManager.Instance.Enter(m_nLevel);
        CInBlockGame.Instance.m_nLevelUI++;

        yield return new WaitForSeconds(1f);
        m_objBossSmoke.SetActive(true);
        m_objBossSmoke.GetComponent<SkeletonAnimation>().state.SetAnimation( 0, "smoke2", false );
        m_objBossBg.SetActive(true);
        m_objBossBg.GetComponent<Animator>().Play( "InBossBgFadeIn" );
        m_objBossHpGuage.SetActive(true);

        CInBlockManager.Instance.InActiveOutBoudaryBlock();
        CInBlockManager.Instance.ForceAllNextState(CInBlock.emSTATE.CorGOOD, 6);
        pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
        ComoboExecute(pangCount);
        
        yield return new WaitForSeconds(1f);
        // 4x4 grid of positions: i = 5 gives (0.72, 0.72, 0) and i = 15 gives (2.16, 2.16, 0).
        Vector3[] poses = new Vector3[16];
        for(int i=0; i<poses.Length; ++i) {
            poses[i].Set(0.72f * (i % 4), 0.72f * (int)(i / 4), 0f);
        }
        CInBlockGame.Instance.m_CInBlockMake.MakeBossBlock(poses);
        
        m_IsAttackBoss = true;
        m_IsPause = false;

        m_State = emSTATE.CorGamePlay;
        NextState();
    }

    /// <summary>
    /// Pauses and removes the boss and its blocks, then pops the remaining blocks and waits 2 s. It
    /// shows the clear banner, adds 5000 points and, after 1 more second, unpauses. It removes the
    /// "BossTime" head and goes to play, or to clear if the queue is now empty.
    /// </summary>
    private IEnumerator CorGameBossWin()
    {
        m_IsPause = true;
        m_IsAttackBoss = false;
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) 
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_BossWinScore);

        m_objBossBg.GetComponent<Animator>().Play("InBossBgFadeOut");

        CInBossManager.Instance.Remove();
        CInBlockGame.Instance.m_CInBlockMake.ClearBossBlock();

        m_objBossSmoke.SetActive(false);
        m_objBossHpGuage.SetActive(false);
        CInBlockManager.Instance.InActiveOutBoudaryBlock();
        CInBlockManager.Instance.ForceAllNextState(CInBlock.emSTATE.CorGOOD, 6);
        int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
        ComoboExecute(pangCount);
        yield return new WaitForSeconds(2f);

        m_objGameBossClear.SetActive(true);
        m_objGameBossClear.GetComponent<Animator>().Play("aniBossclear 1");
        CInBlockGame.Instance.m_Record.m_Point += 5000;
        yield return new WaitForSeconds(1.75f);
        m_objGameBossClear.SetActive(false);

        m_objBossBg.SetActive(false);

        // Levels up only if the level's block count is already used up.
        if (m_nRemainBlockCount <= 0) {
            m_CInBlockMake.LevelUp();
        }

        yield return new WaitForSeconds(1f);
        m_IsPause = false;


        m_State = emSTATE.CorGamePlay;

        if (m_listGameFlow.Count > 0) {
            m_listGameFlow.RemoveAt(0);
        }

        if ( m_listGameFlow.Count == 0 ) {
            m_State = emSTATE.CorGameClear;
        }

        NextState();
    }

    /// <summary>
    /// Waits each frame while the background animator's current state is the fade-out. Then it
    /// removes the boss and its blocks, drops the queue head and goes to game over.
    /// </summary>
    private IEnumerator CorGameBossLose()
    {
        m_IsAttackBoss = false;

        m_objBossBg.GetComponent<Animator>().Play("InBossBgFadeOut");
        while(m_objBossBg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("InBossBgFadeOut"))
        {
            yield return null;
        }

        CInBossManager.Instance.Remove();
        CInBlockGame.Instance.m_CInBlockMake.ClearBossBlock();

        m_objBossBg.SetActive(false);

        m_IsPause = false;
        m_State = emSTATE.CorGameOver;

        if (m_listGameFlow.Count > 0) {
            m_listGameFlow.RemoveAt(0);
        }

        NextState();
    }

    /// <summary>
    /// Waits for the board to settle, shows the banner for 1 s, then places up to five bombs on
    /// shuffled blocks and detonates them in order.
    /// </summary>
    private IEnumerator CorGameBonusTime()
    {
        while (!CInBlockManager.Instance.IsAllStopState()) {
            int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
            ComoboExecute(pangCount);
            CInBlockManager.Instance.CheckBlockStateShake();

            ProcessTouchCommand();
            CInBlockKeyManager.Instance.Process();

            yield return null;
        }

        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_bonusTime);
        }
        
        // Total display budget. The banner takes 1, each placed bomb 0.3, each explosion 0.2, and
        // the settling frames their delta times; whatever is left, clamped at 0, is waited at the
        // end. With 5 bombs: 3.4 - 1 - 1.5 - 1.0 = -0.1, so the final wait is 0. With 2 bombs, 1.4
        // s minus the settling time remains.
        float delayTimer = 3.4f;

        m_IsBonusTime = true;

        m_objGameBonusTime.SetActive(true);
        {
            Animator animator = m_objGameBonusTime.GetComponent<Animator>();
            animator.Play("aniBonustime");
            delayTimer -= 1f;
        }

        yield return new WaitForSeconds(1f);
        m_objGameBonusTime.SetActive(false);

        List<CInBlock> listBlock = CInBlockManager.Instance.ShuffleBlock(6);
        // i advances only while the game is not paused, so a paused frame retries the same bomb
        // 0.3 s later. The cap of 5 keeps to pool slots 0 to 4.
        for (int i = 0; i < listBlock.Count; ) {

            if (i >= 5)
                break;

            if (Instance.m_IsGamePause == false)
            {
                CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
                if (blockBoom)
                {
                    blockBoom.SetBoomIdle(listBlock[i].transform.position);
                }

                delayTimer -= 0.3f;
                ++i;
            }

            yield return new WaitForSeconds(0.3f);
        }
        for (int i = 0; i < listBlock.Count; ) {

            if (i >= 5)
                break;

            if (Instance.m_IsGamePause == false)
            {
                CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
                if (blockBoom)
                {
                    blockBoom.SetBoomExplode();
                    // Forces every block within 1.3 world units of the bomb's center, about 1.8
                    // cells, into the cleared state.
                    CInBlockManager.Instance.ForceNextStateInRadius(listBlock[i].GetCenter(), CInBlock.emSTATE.CorGOOD, 1.3f, 6);
                    int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
                    ComoboExecute(pangCount);
                }

                delayTimer -= 0.2f;
                ++i;
            }

            yield return new WaitForSeconds(0.2f);
        }

        m_IsBonusTime = false;
        CInBlockManager.Instance.CheckBlockStateShake();

        while (!CInBlockManager.Instance.IsAllStopState())
        {
            int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
            ComoboExecute(pangCount);
            CInBlockManager.Instance.CheckBlockStateShake();

            delayTimer -= Time.deltaTime;
            yield return null;
        }

        if (delayTimer < 0)
            delayTimer = 0f;

        yield return new WaitForSeconds(delayTimer);
        m_objBossSmoke.SetActive(false);

        m_State = emSTATE.CorGamePlay;

        // Removes the "BonusTime" head. An empty queue leads to clear; otherwise a level-up
        // happens if no blocks remain.
        if (m_listGameFlow.Count > 0) {
            m_listGameFlow.RemoveAt(0);
        }

        if (m_listGameFlow.Count == 0 ) {
            m_State = emSTATE.CorGameClear;
        }
        else if (m_nRemainBlockCount <= 0) {
            m_CInBlockMake.LevelUp();
        }

        NextState();
    }

    /// <summary>
    /// Stops the BGM and hides the boss UI, then bombs up to 10 shuffled blocks. Unlike bonus time,
    /// this has no pause check. It then speeds up falling until the board settles, shows the
    /// game-over banner for 4.1 s, waits 2 s and moves to the result.
    /// </summary>
    private IEnumerator CorGameOver() {
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.StopBGM(true);
        }

        m_objBossHpGuage.SetActive(false);
        m_objBossBg.SetActive(false);

        // m_IsBonusTime stays true only while the bombs are placed and detonated, and is cleared
        // again after the explosions.
        m_IsBonusTime = true;

        List<CInBlock> listBlock = CInBlockManager.Instance.ShuffleBlock(6);

        CInBlockManager.Instance.InActiveOutBoudaryBlock();
        yield return null;

        for (int i = 0; i < listBlock.Count; ++i) {

            if (i >= 10)
                break;

            CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
            if (blockBoom) {
                blockBoom.SetBoomIdle(listBlock[i].transform.position);
            }
            yield return new WaitForSeconds(0.3f);
        }
        for (int i = 0; i < listBlock.Count; ++i) {

            if (i >= 10)
                break;

            CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
            if (blockBoom) {
                blockBoom.SetBoomExplode();
                CInBlockManager.Instance.ForceNextStateInRadius(listBlock[i].GetCenter(), CInBlock.emSTATE.CorGOOD, 1.3f, 6);
                int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
                ComoboExecute(pangCount);
            }
            yield return new WaitForSeconds(0.2f);
        }

        CInBlockManager.Instance.CheckBlockStateShake();
        m_IsBonusTime = false;
        yield return null;


		while (!CInBlockManager.Instance.IsAllStopState()) {
			// Sets every block's fall speed to 28 on each frame until all blocks have stopped.
			CInBlockManager.Instance.ForceDownSpeedAllBlock(28f);
			int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
			ComoboExecute(pangCount);
            CInBlockManager.Instance.CheckBlockStateShake();
            yield return null;
		}

        yield return new WaitForSeconds(1f);

        m_objGameOver.SetActive(true);

        {
            Animator animator = m_objGameOver.GetComponent<Animator>();
            animator.Play("aniGameover");
            if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
                SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_gameOver);
            }

        }

        yield return new WaitForSeconds(4.1f);
        m_objGameOver.SetActive(false);

        yield return new WaitForSeconds(2f);

        m_State = emSTATE.CorGameResult;
        NextState();
    }

    /// <summary>
    /// Shows the crown and a localized balloon for 3 s, then runs the same bombing and settling as
    /// game over. It shows the clear banner for 4.1 s, waits 2 s and moves to the result.
    /// </summary>
    private IEnumerator CorGameClear() {
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.StopBGM(true);
        }

        GameObject preBoss = Resources.Load("Prefabs/InfinityScene/InBossCrown") as GameObject;
        GameObject objBoss = Instantiate<GameObject>(preBoss);
        objBoss.transform.SetParent(gameObject.transform);
        objBoss.GetComponent<CInBossCrown>().RunEnter();

        yield return new WaitForSeconds(1.5f);

        m_objGameBossBallonText.SetActive(true);
        string strLevel = CLocalizeManager.GetLocalizeText("ID_Infinity_Comming");
        m_objGameBossBallonText.GetComponent<CInBossBallon>().SetText(strLevel, true);
        yield return new WaitForSeconds(3.0f);
        m_objGameBossBallonText.SetActive(false);

        m_IsBonusTime = true;

        List<CInBlock> listBlock = CInBlockManager.Instance.ShuffleBlock(6);

        CInBlockManager.Instance.InActiveOutBoudaryBlock();
        yield return null;

        for (int i = 0; i < listBlock.Count; ++i) {

            if (i >= 10)
                break;

            CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
            if (blockBoom) {
                blockBoom.SetBoomIdle(listBlock[i].transform.position);
            }
            yield return new WaitForSeconds(0.3f);
        }
        for (int i = 0; i < listBlock.Count; ++i) {

            if (i >= 10)
                break;

            CInBlockBoom blockBoom = m_objBlockBooms[i].GetComponent<CInBlockBoom>();
            if (blockBoom) {
                blockBoom.SetBoomExplode();
                CInBlockManager.Instance.ForceNextStateInRadius(listBlock[i].GetCenter(), CInBlock.emSTATE.CorGOOD, 1.3f, 6);
                int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
                ComoboExecute(pangCount);
            }

            yield return new WaitForSeconds(0.2f);
        }

        CInBlockManager.Instance.CheckBlockStateShake();
        m_IsBonusTime = false;
        yield return null;

        while(!CInBlockManager.Instance.IsAllStopState())
        {
            int pangCount = CInBlockManager.Instance.CheckBlockStateGood(m_CurrentComboCount);
            ComoboExecute(pangCount);
            CInBlockManager.Instance.CheckBlockStateShake();
            yield return null;

        }

        yield return new WaitForSeconds(2f);


        m_objGameClear.SetActive(true);

        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_gameClear);
        }

        yield return new WaitForSeconds(4.1f);
        m_objGameClear.SetActive(false);

        yield return new WaitForSeconds(2f);

        m_State = emSTATE.CorGameResult;
        NextState();
    }

    /// <summary>
    /// Removes any boss, stores the rounded play time and the level reached, and waits for the data
    /// manager's upload coroutine to finish. No further state is started.
    /// </summary>
    private IEnumerator CorGameResult()
    {
        CInBossManager.Instance.Remove();

        // Convert.ToInt32 rounds half to even: 12.5 s becomes 12 and 13.5 s becomes 14.
        m_Record.m_PlaySecond = Convert.ToInt32(m_fAccumulateTimeGamePlay);
        m_Record.m_ArrivalLev = m_nLevel;

        yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoIndunResultDataToServer());
        yield break;
    }

    /// <summary>
    /// Per-run stats. CorGameStart calls Reset, CorGameResult fills in time and level, and the
    /// combo and boss code add to the rest.
    /// </summary>
    public class Record
    {
        public int m_Heart;
        public int m_Ruby;
        public int m_Point;
        public int m_ArrivalLev;
        public int m_PlaySum;
        public int m_PangBlockSum;
        public int m_PlaySecond;
        public int m_EndStatus;
        public int m_BestComboCount;

        /// <summary>
        /// Made once in the constructor; Reset clears it and does not replace it.
        /// </summary>
        public List<int> m_listLevSecond = null;

        public Record()
        {
            m_listLevSecond = new List<int>();
        }

        public void Reset()
        {
            m_Heart = 0;
            m_Ruby = 0;
            m_Point = 0;
            m_ArrivalLev = 0;
            m_PlaySum = 0;
            m_PangBlockSum = 0;
            m_PlaySecond = 0;
            m_EndStatus = 0;
            m_BestComboCount = 0;
            m_listLevSecond.Clear();
        }
    }

    /// <summary>
    /// Reflection finds only non-public instance methods, so each state coroutine must stay private
    /// or protected, with no parameters, and return IEnumerator. m_CurrentCoroutine is overwritten
    /// without stopping the coroutine it held.
    /// </summary>
    protected void NextState()
    {
        string methodName = m_State.ToString();
        System.Reflection.MethodInfo theMethod = GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        m_CurrentCoroutine = StartCoroutine((IEnumerator)theMethod.Invoke(this, null));
    }

    /// <summary>
    /// A request for the current state is ignored. With isNextFunc false only m_State changes, and
    /// a running CorGamePlay loop then leaves at its next check and starts the new state through
    /// its own NextState.
    /// </summary>
    public void ForceNextState(emSTATE v, bool isNextFunc = true) {
        if (m_State == v)
            return;

        m_State = v;

        if (isNextFunc)
            NextState();
    }

    /// <summary>
    /// A drop is a downward swipe longer than 0.6 world units (squared 0.36) that is more vertical
    /// than horizontal. Example: dir (0.3, -0.8) has a squared length of 0.73 and |-0.8| &gt; 0.3,
    /// so it returns true.
    /// </summary>
    private bool IsDropDownCommand(Vector3 start, Vector3 end)
    {
        m_vecTouchDir = end - start;
        if( m_vecTouchDir.y < 0.0f )
            if( m_vecTouchDir.sqrMagnitude > 0.36f )
                if( Mathf.Abs(m_vecTouchDir.y) > Mathf.Abs(m_vecTouchDir.x) )
                    return true;
        return false;
    }

    /// <summary>
    /// A tap is any release less than 0.6 world units from the start, whatever the direction.
    /// </summary>
    private bool IsRotationCommand(Vector3 start, Vector3 end)
    {
        m_vecTouchDir = end - start;
        if( m_vecTouchDir.sqrMagnitude < 0.36f )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The rotate test uses the original press point, but the drop test uses m_vecTouchDown, which
    /// a drag may already have moved forward. Any horizontal move in this touch cancels both.
    /// </summary>
    private void EventOnMouseUp()
    {
        if(EventSystem.current.currentSelectedGameObject != null ) 
            return;

        if (Instance.m_IsGamePause)
            return;

        if (Instance.m_IsPause)
            return;

        if (m_CInBlockMake.IsExistDownBlock() == false)
            return;
        
        if (m_nCommandLeftRightMoveCount > 0)
            return;

        m_vecTouchUp = GetTouchPosition();
        if (IsRotationCommand(m_vecTouchDownForRot, m_vecTouchUp)) {
            if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
                SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_BlockChange);
            }
            m_CInBlockMake.RotationBlock();
        }
        else if (IsDropDownCommand(m_vecTouchDown, m_vecTouchUp) )
        {
            // The drop sound plays only when no block already has a drop command.
            if ( m_CInBlockMake.IsExistDownCommandBlock() == false ) {
                if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
                    SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_BlockDown);
                }

            }

            // Only falling blocks that accept move commands get the fast speed of 28.
            for ( int i = 0; i < 4; ++i ) {
                if (m_CInBlockMake.GetDownBlockScript(i).IsEnableMoveCommand() == true && m_CInBlockMake.GetDownBlockScript(i).State == CInBlock.emSTATE.CorDOWN )
                {
                    m_CInBlockMake.GetDownBlockScript(i).Speed = 28f;
                }
            }
            // Moves the drag origin to the release point.
            m_vecTouchDown = m_vecTouchUp;
        }
    }

    /// <summary>
    /// Reads only the first touch. Stationary and Canceled phases are ignored, so a canceled touch
    /// leaves m_bIsTouchDown set.
    /// </summary>
    private void ProcessTouchCommand() {
        if (Input.touchCount > 0) {
           
            if ( Input.GetTouch(0).phase == TouchPhase.Began ) {
                m_bIsTouchDown = true;
                // Each new touch clears the move count, so its own release can rotate or drop
                // again.
                m_nCommandLeftRightMoveCount = 0;
				EventOnMouseDown();
			} else if ( Input.GetTouch(0).phase == TouchPhase.Moved ) {
                if ( m_bIsTouchDown == true )
				    EventOnMouseDrag();
			} else if ( Input.GetTouch(0).phase == TouchPhase.Ended ) {
                if ( m_bIsTouchDown == true )
                    EventOnMouseUp();

                m_bIsTouchDown = false;
            }
        }
    }

    private void EventOnMouseDown()
    {
        if (EventSystem.current.currentSelectedGameObject != null)
            return;

        if (Instance.m_IsGamePause)
            return;

        if (Instance.m_IsPause)
            return;

        if (m_CInBlockMake.IsExistDownBlock() == false)
            return;

        m_vecTouchPos = Input.GetTouch(0).deltaPosition;
        m_vecTouchDownScreen = Input.mousePosition;
        m_vecTouchDown = GetTouchPosition();
        m_vecTouchDownForRot = m_vecTouchDown;
        // Saves the start positions of the active blocks that are moving; hidden or stopped blocks
        // keep their old slot values.
        for ( int i = 0; i < 4; ++i ) {
            if ( m_CInBlockMake.GetDownBlockScript(i).gameObject.activeSelf == false )
                continue;

            if( m_CInBlockMake.GetDownBlockScript(i).Speed == 0 )
                continue;

            m_vecBlockPlayOrig[i] = m_CInBlockMake.GetDownBlockScript(i).transform.position;
        }
    }

    /// <summary>
    /// Rounds the control setting up to the next 0.1 step within 0.1 to 1.0: 0.25 gives 0.3,
    /// exactly 0.2 gives 0.3, 0.05 gives 0.1 and 1.5 gives 1.0. Without the main scene manager it
    /// returns 1.0.
    /// </summary>
    float GetLeftRightSpeedRate()
    {
        if (SingletonNotCreate<CMainSceneManager>.Instance == null)
            return 1.0f;

        float rate = 1f;
        float timeToMoveOneBlock = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.fControl;
        if (timeToMoveOneBlock < 0.1f)
            rate = 0.1f;
        else if (timeToMoveOneBlock < 0.2f)
            rate = 0.2f;
        else if (timeToMoveOneBlock < 0.3f)
            rate = 0.3f;
        else if (timeToMoveOneBlock < 0.4f)
            rate = 0.4f;
        else if (timeToMoveOneBlock < 0.5f)
            rate = 0.5f;
        else if (timeToMoveOneBlock < 0.6f)
            rate = 0.6f;
        else if (timeToMoveOneBlock < 0.7f)
            rate = 0.7f;
        else if (timeToMoveOneBlock < 0.8f)
            rate = 0.8f;
        else if (timeToMoveOneBlock < 0.9f)
            rate = 0.9f;
        else
            rate = 1.0f;

        return rate;
    }

    private void EventOnMouseDrag()
    {
        if(EventSystem.current.currentSelectedGameObject != null ) 
            return;

        if (Instance.m_IsGamePause) 
            return;

        if (Instance.m_IsPause)
            return;

        if (m_CInBlockMake.IsExistDownBlock() == false)
            return;

        float x = 0;
        int nMoveCount = 0;
        Vector3 vec = GetTouchPosition();
        // The IsDropDownCommand call also refreshes m_vecTouchDir, which sizes the horizontal move
        // below, so downward swipes never move sideways.
        if (IsDropDownCommand(m_vecTouchDown, vec) == false)
        {
            for ( int i = 0; i < 4; ++i ) {
                CInBlock block = m_CInBlockMake.GetDownBlockScript(i);
                if (block == null)
                    continue;

                if (block.IsEnableMoveCommand() == false)
                    continue;

                // Cells to move = dx * rate / 0.6, rounded half to even. dx 1.0 at rate 1 gives
                // 1.67, so 2 cells; dx 1.0 at rate 0.3 gives 0.5, so 0 and nothing moves.
                nMoveCount = Convert.ToInt32(m_vecTouchDir.x * GetLeftRightSpeedRate() / 0.6f);
                if (nMoveCount == 0)
                    return;

                // The drag origin moves to the current point as soon as a nonzero count is found,
                // before checking is done.
                m_vecTouchDown = GetTouchPosition();
                for(int m=0; m<Mathf.Abs(nMoveCount); ++m)
                {
                    m_vecBlockPlayOrig[i] = block.transform.position;
                    if (nMoveCount > 0)
                    {
                        x = m_vecBlockPlayOrig[i].x + 0.72f;
                    }
                    else
                    {
                        x = m_vecBlockPlayOrig[i].x - 0.72f;
                    }
                    // The left edge plus 0.36, half a cell, gives the cell center checked for
                    // bounds and collisions.
                    m_vecNewPos.Set(x + 0.36f, block.transform.position.y);

                    // Valid centers lie between 0 and 5.04. Any step outside that, or any
                    // collision, ends the whole move with no block moved, since this first pass
                    // only checks.
                    if (m_vecNewPos.x < 0 || m_vecNewPos.x > 5.04f)
                        return;

                    if( CInBlockManager.Instance.IsCollision(m_vecNewPos,m_CInBlockMake.m_listBlockDown) )
                        return;
                }
            }

            // Second pass: every movable block takes the same number of steps, so the piece keeps
            // its shape.
            for(int i=0; i<4; ++i) {
                CInBlock block = m_CInBlockMake.GetDownBlockScript(i);
                if (block == null)
                    continue;

                if (block.IsEnableMoveCommand() == false)
                    continue;

                for(int m=0; m<Mathf.Abs(nMoveCount); ++m) {
                    m_vecBlockPlayOrig[i] = block.transform.position;

                    if (nMoveCount > 0) {
                        x = m_vecBlockPlayOrig[i].x + 0.72f;
                    }
                    else {
                        x = m_vecBlockPlayOrig[i].x - 0.72f;
                    }
                    m_vecNewPos.Set(x + 0.36f, block.transform.position.y);

                    block.LeftRightMove(x);
                }
            }

            if (SingletonNotCreate<CInfinitySoundManager>.Instance != null)
            {
                SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_BlockMove);
            }

            // Marks this touch as a drag so its release does not rotate or drop.
            ++m_nCommandLeftRightMoveCount;
        }

    }

    private Vector3 GetTouchPosition()
    {
        m_vecCurrentScreenPoint.Set( Input.mousePosition.x, Input.mousePosition.y, 0.0f );
        // Uses Camera.main, not m_camMain, and passes z = 0 as the depth.
        return Camera.main.ScreenToWorldPoint( m_vecCurrentScreenPoint );
    }

    /// <summary>
    /// Counts the shown combo up by one about every 0.075 s, or by three once the combo passes 100,
    /// capped at the real total. Each step refills the window so counting is not cut short. It ends
    /// when ComoboExecute has run the window down to 0, then zeroes the combo and hides it.
    /// Example: at 105 the label climbs by 3 per step and stops at 105.
    /// </summary>
    private IEnumerator CorComboCountingProcess() {
        int coutingNumber = 0;

        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_Combo);
        }
        yield return new WaitForEndOfFrame();

        while (m_ComboTimer > 0) {
            if (coutingNumber < m_CurrentComboCount) {
                // Turns the combo object off for one frame and then back on for each counted step.
                m_objGameCombo.SetActive(false);
                yield return new WaitForEndOfFrame();
                m_objGameCombo.SetActive(true);

                if (SingletonNotCreate<CInfinitySoundManager>.Instance != null) {
                    SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_ComboCount);
                }

                ++coutingNumber;
                if (m_CurrentComboCount > 100) {
                    coutingNumber += 2;
                    if (coutingNumber > m_CurrentComboCount)
                        coutingNumber = m_CurrentComboCount;
                }

                if(SingletonNotCreate<CFileManger>.Instance != null )
                {
                    m_ComboTimer = SingletonNotCreate<CFileManger>.Instance.m_fIndunComboTime;
                }
                else {
                    m_ComboTimer = 3.2f;
                }

                m_uLabelCombo.mText = "" + coutingNumber;
                m_uLabelCombo.mFontSize = 120.0f;
            }

            yield return new WaitForSeconds(0.075f);
        }

        m_CurrentComboCount = 0;
        m_objGameCombo.SetActive(false);
        m_ComboCoroutine = null;
    }

    void OnDestroy() {
        _GameSoundManager = null;
    }


    /// <summary>
    /// Opens the pause popup and sets m_IsGamePause only when play is running and no result popup
    /// exists. This method never clears the flag.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if (paused) {
            if (m_State == emSTATE.CorGamePlay) {
                if (SingletonNotCreate<CMainSceneManager>.Instance != null) {
                    if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupInfinityResult == null) {
                        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInfinityPause();
                        m_IsGamePause = true;
                    }
                }
            }
        }
    }
}
