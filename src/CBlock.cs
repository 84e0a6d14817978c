using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses several fields and methods that it does not declare itself (myTrans, myBox2d, m_nX, m_nY,
/// m_scrSlot, bInWater, bInDimension, _speedDownUser, IsOutBlock and others). These come from
/// CSlotBase, so the grid position and slot links shown here are shared with the slot manager
/// through that base type.
/// </summary>
public class CBlock : CSlotBase 
{
    // 블록 애니메이터 State 값 (보스 데미지 별); the numbers are a guess
    public enum EMAniFrame
    {
        Normal = 0,
        Empty = 1,
    }

    /// <summary>
    /// Score this block reports when it is destroyed. CorSetScore replaces a value of 0 with
    /// MyGameInfo's m_nScoreInfoStart before sending it to the score bar.
    /// </summary>
    public int m_nThisBlockScore;
    /// <summary>
    /// Does not hold the turn count itself. It holds a handle that NMSSSV.CNmssSvWrapper.ctsvar
    /// returns in Init_SecureVar, and S_currentTurn reads and writes the real value through that
    /// handle.
    /// </summary>
    private long currentTurn;
    /// <summary>
    /// Also a wrapper handle, read through S_maxTurn. It starts at -1 and only becomes a real
    /// handle when Init_SecureVar runs inside Start.
    /// </summary>
    private long MaxTurn = -1L;
    /// <summary>
    /// When true, setImage hides the block sprite and shows a pooled CFish child instead.
    /// CorDowningStart lets such a block keep falling even with its main sprite disabled, and
    /// CorSetAnimationPangEnd detaches the fish and plays it when the block breaks.
    /// </summary>
    public bool isFishCreated;
    /// <summary>
    /// setImage recomputes this on every call. It is true for balls and plain colors inside a
    /// dimension, and for matching blocks. Every idle-animation switch in this class reads it to
    /// choose between aiIdle2 and aiIdle.
    /// </summary>
    [SerializeField] private bool isIdleAni;
    private CFish m_scrFish;
    public CBlockAni m_scrBlockAni;
    public Transform m_traAniBlock;
    /// <summary>
    /// SetXY sets this when a block rises above the top row and is destroyed.
    /// CorSetChageLayerToPlayWait then leaves the sprites on the Action layer instead of moving
    /// them back to play.
    /// </summary>
    private bool bChageLayerLock;
    public CMybg myBg;
    private bool isRotating;
    private emRotateBlock moveRotateBlock;
    private Vector3 moveRotateToVec = Vector3.zero;
    /// <summary>
    /// Cell size copied from MyGameInfo.moveSize in Start. It and the half size below stay -1 until
    /// then, so getCenterPos, getCenter and every raycast offset in this class only give
    /// grid-aligned results after Start has run.
    /// </summary>
    private float _blockMoveSize = -1.0f;
    private float _blockHalfMoveSize = -1.0f;
    /// <summary>
    /// The IsBall setter sets this to true whenever a block becomes a ball. Setting IsBall to false
    /// leaves it unchanged.
    /// </summary>
    public bool isChangeBlock;
    /// <summary>
    /// SetIsBoom sets these two as opposites. While isLastBoom is true, CorStartDestory ignores
    /// every destroy type except meLastBoom.
    /// </summary>
    public bool isComboBoom;
    public bool isLastBoom;
    private bool isBall;
    private bool isBrick;
    /// <summary>
    /// Awake resets this to none. Any other value makes CorStartDestory fire scriptFx6Boom when the
    /// block breaks, and makes a surviving hit (hp still above 0) do nothing at all instead of
    /// running the damage-and-resume path.
    /// </summary>
    public emFxBoom typeFxBoom;
    /// <summary>
    /// Main state flag that the coroutines poll. A loop exits as soon as State leaves the value it
    /// expects, so changing State from outside is how one coroutine stops another.
    /// </summary>
    public emBlockState State;
    public bool bScoreChecked;
    /// <summary>
    /// When set, Start begins motion at once: a Star falls straight away, and any other non-empty
    /// color enters the stay loop.
    /// </summary>
    public bool isStartStay;
    /// <summary>
    /// Color value 0 means empty: setImage clears the sprite and Start skips the initial motion.
    /// Colors index the sprite arrays as value minus 1. StartDestory refuses values of 9 and above,
    /// except MatchingBlock.
    /// </summary>
    [SerializeField] private emBlockColors _blockColor;
    /// <summary>
    /// Base fall speed. The falling coroutines add the inherited _speedDownUser to it and scale the
    /// sum by the frame time and the game manager's time scale.
    /// </summary>
    [SerializeField] private float _speedDown;
    public SpriteRenderer mySprR;
    public SpriteRenderer mySprRC;
    private Sprite beforeSpr;
    public SpriteRenderer mySprPang;
    public SpriteRenderer mySprPangBlock;
    /// <summary>
    /// Sprite of the book bottom effect that Start creates for Star blocks. CorDowningStart removes
    /// its object when the star is collected.
    /// </summary>
    [HideInInspector] public SpriteRenderer sprBooklBottomEffect;
    [HideInInspector] private CBookEffectManager bookBottomEffectManager;
    private TweenColor _tweColorAni;
    private Animator myAnimator;
    private Transform tranBlock;
    private Transform tranBlockC;
    /// <summary>
    /// Created by AniStartFxBoom or SetFxBoom as a child of the Block transform. CorStartDestory
    /// calls its ActionBoom when the block breaks.
    /// </summary>
    [HideInInspector] public CFx6BoomController scriptFx6Boom;
    [HideInInspector] public bool isFxCrated;
    public bool isLastBlock;
    private CRainBowBlock scripteRainBowBlock;
    /// <summary>
    /// Scratch raycast results. Each guess or loop call overwrites them, so they carry no meaning
    /// from one call to the next.
    /// </summary>
    private RaycastHit2D hitInGeussToVec;
    private RaycastHit2D hitInGeussToVecIce;
    private Transform traHitTmpInGussToVec;
    private RaycastHit2D[] hitInGeussToVec_onlyDown;
    private Transform traHitTmpInGussToVec_onlyDown;
    /// <summary>
    /// Set when a landing guess counts an in-range CDOil. While it is true, CorDownStart stops
    /// recomputing toVec each frame, and the stay loops wait 0.1 s per counted CDOil before SetXY.
    /// </summary>
    public bool m_bDoilLock = false;
    /// <summary>
    /// Number of in-range CDOil hits counted by the last landing guess. Each one raises the
    /// downward landing point by one cell, or lowers the upward one by one cell, unless the recheck
    /// against listVecDoilPos cancels it.
    /// </summary>
    public int m_nDOilCount = 0;
    /// <summary>
    /// Latches in MatchBlockCheck. IsBlockMatchedInThisSloct returns true whenever this is already
    /// true, so after one matching neighbour is found, the later neighbour checks in the same call
    /// also report a match.
    /// </summary>
    private bool _bMatchedBlock;
    private const string strObjCoin = "coin";
    private const string childBlock = "AniBlock/Block";
    private const string childBlockC = "BlockC";
    private const string strFx6Boom = "Fx6Boom(Clone)";
    private const string strLeftRight = "leftRight";
    private const string strUpDown = "upDown";
    /// <summary>
    /// Passed to CorMatchBlock on landing and set back to true right after, so setting it to false
    /// suppresses only the next match.
    /// </summary>
    public bool m_bPossibleMatch = true;
    private const string strLayerMaskPlay = "play";

    private RaycastHit2D[] hitInCorStayLoops;
    private RaycastHit2D hitInCorStayLoop;
    private Transform tarTmpInCorStayLoop;
    private CBlock scripteBlockInCorStayLoop;
    /// <summary>
    /// Time the stay loop has spent polling a blocked cell. The loop gives up once this reaches
    /// fMaxTimeStayLoop, which is 2 seconds.
    /// </summary>
    private float fAddTimeStayLoop = 0;
    private float fMaxTimeStayLoop = 2;
    /// <summary>
    /// How many cells below (or above, in water) the stay loop probes. It starts at 1, and each
    /// in-range CDOil hit moves the probe one cell further on the next frame.
    /// </summary>
    private int nDoilCount = 1;
    /// <summary>
    /// State saved just before each transition. StartDestory and CorStartDestory copy it back into
    /// State before AutoSelectCorState resumes the matching coroutine.
    /// </summary>
    public emBlockState beforState = emBlockState.emBlockState_Empty;
    /// <summary>
    /// True only during the short damage window of a hit that leaves hp above 0 (0.1 s before the
    /// update and 0.2 s after). StartDestory ignores new hits while it is set.
    /// </summary>
    private bool isDestroy = false;
    public Transform preMiniFly;
    private Transform transTmp;
    private CBossDamageStar scripteTmp;
    public int m_nLogCount = 0;

    /// <summary>
    /// World positions of the in-range CDOil hits from the current raycast pass. The list is
    /// cleared at the start of each pass and used in the final landing recheck.
    /// </summary>
    private List<Vector3> listVecDoilPos = new List<Vector3>();

    private int addScore = 0;
    private const string strLayerMaskAction = "Action";

    private const string strRainBowBlock = "CRainBowBlock(Clone)";

    /// <summary>
    /// Both ids start at -9 and receive the same new value from the game manager's shared counter
    /// in Start.
    /// </summary>
    public int m_nId = -9;
    public int m_nMatchIndex = -9;
    private Vector3 _startPos = Vector3.zero;
    /// <summary>
    /// GetManaregenBlock requires this to still be -1.
    /// </summary>
    [HideInInspector] public float miniDelayTime = -1.0f;
    /// <summary>
    /// Column recorded by CorSetXPos on the block's first landing. It stays -1 before that.
    /// </summary>
    public int m_FirstX = -1;
    [HideInInspector] public CNewBoom scriptBoom;
    /// <summary>
    /// Staging values for the turn counters. Start copies them into S_maxTurn and S_currentTurn
    /// once the wrapper handles exist, because the handles are not created before Start.
    /// </summary>
    [HideInInspector] public int tmpMaxTurn = -1;
    [HideInInspector] public int tmpCurrentTurn = -1;
    /// <summary>
    /// Hit points, -1 by default. CorStartDestory decrements it and breaks the block once it is 0
    /// or below, so a default block (-1 to -2) breaks on its first hit. Brick sprites are indexed
    /// by hp - 1, so bricks need hp of at least 1.
    /// </summary>
    public int hp = -1;
    private Vector3 beforPos = Vector3.zero;
    /// <summary>
    /// Statues met by the last landing guess. They are replayed after the first stopping hit to
    /// push the landing point further.
    /// </summary>
    private List<CStatue> listCStatueCheck = new List<CStatue>();
    /// <summary>
    /// Target position the falling coroutines move toward. The landing guesses rewrite it, and
    /// StopAllCoroutinesThis snaps the block to it when the block is not resting.
    /// </summary>
    public Vector3 toVec = Vector3.zero;
    public Vector3 miniToVec = Vector3.zero;
    private Vector3 tmpToVec = Vector3.zero;
    [HideInInspector]
    public bool isCountBoom;
    [HideInInspector]
    public CCountBoom scripteCountBoom;
    /// <summary>
    /// CorSetXPos sets this on the first landing, so m_FirstX is recorded only once per block.
    /// </summary>
    [HideInInspector]
    public bool isFirstLanding;
    public emFlyType emflyType;
    [HideInInspector]
    public CFly flyItem;
    /// <summary>
    /// CorStartStayMatch sets this, and CorSetLandingImg consumes it by skipping its landing
    /// animation once and clearing it.
    /// </summary>
    public bool m_bPassLanding = false;
    /// <summary>
    /// True while CorDownStart or CorDownStartUp are following a fall. Cleared when the block
    /// reaches stayIdle.
    /// </summary>
    public bool downloop;
    /// <summary>
    /// Guards against a second stay loop running at once. The loop sets it before polling and
    /// clears it on every exit after that point.
    /// </summary>
    public bool stayloop;
    public int stayloopCount;

    /// <summary>
    /// A value of Vector3.zero means "keep the current position": Start only moves the block here
    /// when this was set to something else.
    /// </summary>
    public Vector3 StartPos {
        set {
            _startPos = value;
        }
    }

    /// <summary>
    /// Stops activity on a resting block and makes it look settled again. A block in any other
    /// state is only snapped to toVec, and its coroutines keep running.
    /// </summary>
    public override void StopAllCoroutinesThis() {
        stayloop = false;
        if( State != emBlockState.emBlockState_stayIdle ) {
            if( myTrans != null ) {
                myTrans.position = toVec;
            }
            return;
        }

        // A block color of 0 would index the sprite arrays at -1. The catch logs that failure and
        // still lets the tag reset and the coroutine stop run.
        try {
            if( isBall ) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBall[ (int)this._blockColor - 1 ];
                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[ (int)this._blockColor - 1 ];
            } else if( this.BlockColor == emBlockColors.emBlockColors_MatchingBlock ) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprMatchBlock;
                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprMatchBlockC;
            } else if( this.isFishCreated == false ) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[ (int)this._blockColor - 1 ];
                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[ (int)this._blockColor - 1 ];
            }
        } catch( Exception e ) {
            Debug.LogError( "devlog StopAllCoroutinesThis e : " + e.StackTrace );
        }


        // Restores the settled tag before stopping, so other blocks' raycasts see this block as an
        // obstacle instead of a moving block.
        this.tag = Singleton<MyGameInfo>.Instance.tagBlock;
        base.StopAllCoroutines();
    }


    /// <summary>
    /// Delay before a resting block starts to fall after the cell below it opens.
    /// CorStayToDownStart and CorStayToDownStartUp then wait another 0.1 s, so a block waits 0.29 s
    /// in total before moving.
    /// </summary>
    private static float _fWaveTime = 0.19f;
    private const float rayLength = 9.5f;//아래 방향 레이케스트 길이
    private const float rayLengthUp = 100f;//위 방향 레이케스트 길이


    private const int skillOneShotNum = 3;


    /// <summary>
    /// Turns the world position into grid indices, with y growing downward. For example, with
    /// startBlockMakeXY (-3.6, 2.0), a cell size of 0.72 and position (-2.16, 0.56): x = round(1.44
    /// / 0.72) = 2 and y = round((-1.44 / 0.72) * -1) = 2.
    /// </summary>
    public override void SetXY() {
        // Blocks carrying any tag other than the settled block tag, such as moving blocks, keep
        // their old cell until they land.
        if (tag != Singleton<MyGameInfo>.Instance.tagBlock) {
            return;
        }

        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;
        int tmpX = (int)Mathf.Round((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
        int tmpY = (int)Mathf.Round(((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) * -1);

        // A block pushed above the top row (tmpY < 0) while the fish-fx flag is on, outside a
        // dimension, is destroyed as a RailHammer hit. That type passes StartDestory's out-of-grid
        // check and forces hp to 1 in CorStartDestory.
        if (!bInDimension && m_bCanMakeFxFish)
        {
            if (tmpY < 0 && gameObject.activeSelf)
            {
                // The lock is set before the layers change, so a pending
                // CorSetChageLayerToPlayWait will not move the sprites back to the play layer.
                bChageLayerLock = true;
                mySprPang.gameObject.layer = LayerMask.NameToLayer(strLayerMaskAction);
                mySprPangBlock.gameObject.layer = LayerMask.NameToLayer(strLayerMaskAction);
                StartDestory(emBlockDestoryType.emBlockDestoryType_RailHammer, false);
            }
        }

        // Keeps the previous cell before overwriting it.
        m_beforeX = m_nX;
        m_beforeY = m_nY;
        m_nX = tmpX;
        m_nY = tmpY;
        // CorInWaterCheck runs up to its first yield right away, so bInWater already matches the
        // new row when SetXY returns.
        StartCoroutine(CorInWaterCheck());
        // In stage type 2, columns at or past m_nBaseX are drawn at half alpha, and columns before
        // it are drawn fully opaque.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            if (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
            {
                mySprR.color = new Color(1, 1, 1, 0.5f);
                mySprRC.color = new Color(1, 1, 1, 0.5f);
            } else {
                mySprR.color = new Color(1, 1, 1, 1f);
                mySprRC.color = new Color(1, 1, 1, 1f);
            }
        }
        // Clears any fly item carried on the old cell. CorDowningStart reads it again from the
        // landing cell before calling SetXY.
        emflyType = emFlyType.emFlyTypeNone;
        // Tells the slot manager the new cell, so grid lookups such as m_slots[x, y] find this
        // block.
        SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase(this);
    }
    /// <summary>
    /// A stage whose m_nWaterStartY is 0 has no water, and bInWater is left unchanged. Otherwise a
    /// block is in water when its row is at or below the water start row, for example row 6 with
    /// start row 5.
    /// </summary>
    private IEnumerator CorInWaterCheck() {
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0) {
            yield break;
        }

        if (m_nY >= MyGameInfo.mcd_playInfo.m_nWaterStartY) {
            bInWater = true;
        } else {
            bInWater = false;
        }
        yield return 0;
    }

    /// <summary>
    /// Inverse of SetXY: it returns the top-left corner of the current cell. With the numbers used
    /// in SetXY, cell (2, 2) maps back to (-2.16, 0.56, 0).
    /// </summary>
    public Vector3 GetNowPositionWithXy() {
        float fX = 0;
        float fY = 0;
        fX = (m_nX * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) + SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x;
        fY = (m_nY * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1) + SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y;
        return new Vector3(fX, fY, 0);
    }
    #region SERCURE
    /// <summary>
    /// Reads and writes the value through the wrapper handle in MaxTurn, cast to int. It only works
    /// after Init_SecureVar has run in Start.
    /// </summary>
    public int S_maxTurn {
        get {
            return (int)NMSSSV.CNmssSvWrapper.getnvl( this.MaxTurn );
        }
        set {
            NMSSSV.CNmssSvWrapper.setnvl( this.MaxTurn, value );
        }
    }
    public int S_currentTurn {
        get {
            return (int)NMSSSV.CNmssSvWrapper.getnvl( this.currentTurn );
        }
        set {
            NMSSSV.CNmssSvWrapper.setnvl( this.currentTurn, value );
        }
    }
    #endregion

    #region PROPERTY 블럭정보
    public bool ISRotating {
        set { this.isRotating = value; }
    }
    public emRotateBlock MoveRotateBlock {
        set { this.moveRotateBlock = value; }
    }
    public Vector3 MoveRotateToVec {
        set { this.moveRotateToVec = value; }
    }
    /// <summary>
    /// Turning a block into a ball also marks it as changed. Clearing the flag does not clear
    /// isChangeBlock.
    /// </summary>
    public bool IsBall {
        get {
            return this.isBall;
        }
        set {
            if( value )
                this.isChangeBlock = value;
            this.isBall = value;
        }
    }

    public bool IsBrick {
        get {
            return this.isBrick;
        }
        set {
            this.isBrick = value;
        }
    }

    public emBlockColors BlockColor {
        get { return _blockColor; }
        set { _blockColor = value; }
    }

    public float SpeedDown {
        get {
            return _speedDown;
        }
        set {
            _speedDown = value;
        }
    }

    public Animator MyAnimator {
        get {
            return myAnimator;
        }
    }
    #endregion
    /// <summary>
    /// Releases both wrapper handles together with the object.
    /// </summary>
    void OnDestroy() {
        this.beforeSpr = null;
        this.Release_SecureVar();
    }
    /// <summary>
    /// Creates the two int handles. Start calls this before it writes the staged turn values
    /// through S_currentTurn and S_maxTurn.
    /// </summary>
    void Init_SecureVar() {
        this.currentTurn = NMSSSV.CNmssSvWrapper.ctsvar( global::NMSSSV.CNmssSvWrapper.tsvar.emTSVAR_INT );
        this.MaxTurn = NMSSSV.CNmssSvWrapper.ctsvar( global::NMSSSV.CNmssSvWrapper.tsvar.emTSVAR_INT );
    }

    public void Release_SecureVar() {
        NMSSSV.CNmssSvWrapper.rlsvar( this.currentTurn );
        NMSSSV.CNmssSvWrapper.rlsvar( this.MaxTurn );
    }

    /// <summary>
    /// Caches components and the two sprite children by path. Every layer and sorting method
    /// assumes the AniBlock/Block and BlockC children exist.
    /// </summary>
    void Awake() {
        beforeSpr = null;//스프라이트 변경전 등록 이미지
        myBox2d = GetComponent<BoxCollider2D>();
        typeFxBoom = emFxBoom.emFxBoom_none;
        m_bSelectBtTaget = false;
        myTrans = this.transform;
        myAnimator = GetComponent<Animator>();
        tranBlock = myTrans.FindChild(childBlock);
        tranBlockC = myTrans.FindChild(childBlockC);
    }

    /// <summary>
    /// Moves both sprites to the Action layer and restores the sorting orders 2 and 3 used for new
    /// blocks.
    /// </summary>
    public void SetChageLayerToAction() {
        tranBlock.gameObject.layer = LayerMask.NameToLayer(strLayerMaskAction);
        tranBlockC.gameObject.layer = LayerMask.NameToLayer(strLayerMaskAction);
        SetNewBlockSortingOder();
    }

    /// <summary>
    /// Keeps the block on the play physics layer but draws it in the loading sorting layer, so it
    /// shows above the transition.
    /// </summary>
    public void SetChageLayerToActionTutorial() {
        tranBlock.gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
        tranBlockC.gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);

        tranBlock.GetComponent<SpriteRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_Loading;
        tranBlock.GetComponent<SpriteRenderer>().sortingOrder = 1000;//1000 은 트랜지션 마스크 이미지보다 위
        tranBlockC.GetComponent<SpriteRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_Loading;
        tranBlockC.GetComponent<SpriteRenderer>().sortingOrder = 1001;//1001 은 트랜지션 배경이미지보다 위
    }

    public void SetNewBlockSortingOder() {
        tranBlock.GetComponent<SpriteRenderer>().sortingOrder = 2;
        tranBlockC.GetComponent<SpriteRenderer>().sortingOrder = 3;
    }

    /// <summary>
    /// Waits 0.1 s, then puts the sprites back on the play layer unless SetXY locked them on Action
    /// in the meantime.
    /// </summary>
    public IEnumerator CorSetChageLayerToPlayWait() {
        yield return new WaitForSeconds(0.1f);
        if (bChageLayerLock == false)
        {
            SetChageLayerToPlay();
        }
    }

    /// <summary>
    /// Returns every sprite to the play layer. This includes the Fx6Boom child, which is found by
    /// its clone name, and its two parts. The block sprite gets order 0 in the block sorting layer
    /// and the C sprite gets order 1.
    /// </summary>
    public void SetChageLayerToPlay() {
        Transform traFx6Boom = tranBlock.FindChild(strFx6Boom);
        if (traFx6Boom != null) {
            traFx6Boom.gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
            traFx6Boom.FindChild(strUpDown).gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
            traFx6Boom.FindChild(strLeftRight).gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
        }
        tranBlock.gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
        tranBlock.GetComponent<SpriteRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_block;
        tranBlock.GetComponent<SpriteRenderer>().sortingOrder = 0;
        tranBlockC.gameObject.layer = LayerMask.NameToLayer(strLayerMaskPlay);
        tranBlockC.GetComponent<SpriteRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_block;
        tranBlockC.GetComponent<SpriteRenderer>().sortingOrder = 1;
    }

    /// <summary>
    /// Runs as a coroutine. The ids and the wrapper handles are set up first, then the grid cell
    /// and position, then the image. After that come the optional creation animation, then the
    /// initial motion and the FixIron effect.
    /// </summary>
    IEnumerator Start() {
        // Pre-increments the game manager counter, so every block gets a new value that is also
        // used as its first match index.
        this.m_nId = this.m_nMatchIndex = ++SingletonNotCreate<CGameManager>.Instance.m_nMatchIndex;
        m_scrBlockAni.Init(this);//블록에니메이션 컨트롤 초기화
        m_scrBlockAni.bLockCorStartAniBlock = false;

        m_emSlotType = emSlotType.emSlotTypeCBlock;//Data slot에 사용되는 개체
        Init_SecureVar();
        // Copied only after Init_SecureVar, because the properties write through handles that do
        // not exist before it runs.
        this.S_currentTurn = this.tmpCurrentTurn;
        this.S_maxTurn = this.tmpMaxTurn;
        bScoreChecked = false;
        // Runs against the position the object already has; _startPos is only applied a few steps
        // later.
        SetXY();
        tweenP = GetComponent<TweenPosition>();
        // A count-boom block shows its own object and hides both block sprites.
        if (scripteCountBoom != null) {
            this.mySprR.enabled = false;//이미지 안보이게
            this.mySprRC.enabled = false;//이미지 안보이게
            scripteCountBoom.gameObject.SetActive(true);
        }
        this.transform.localScale = Vector3.one;
        Vector3 tmp = _startPos != Vector3.zero ? _startPos : this.transform.position;
        this.transform.position = tmp;
        beforPos = tmp;
        toVec = this.transform.position;
        // The cell size is sampled here. The half size is used for cell centres, for example 0.72
        // gives 0.36.
        _blockMoveSize = Singleton<MyGameInfo>.Instance.moveSize;
        _blockHalfMoveSize = _blockMoveSize / 2;
        // Called before the creation animation because it sets isIdleAni, which decides which idle
        // animation follows.
        setImage();
        // A block created with an Fx boom gets its Fx6Boom child and plays the create animation
        // for 0.8 s, then switches to idle and waits 0.4 s more. A last block plays the same
        // create-then-idle sequence without the Fx child or the final wait.
        if( isFxCrated ) {
            StartCoroutine( AniStartFxBoom() );
            MyAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiCreate );
            yield return new WaitForSeconds( 0.8f );
            if( isIdleAni ) {
                myAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2 );
            } else {
                myAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle );
            }
            yield return new WaitForSeconds( 0.4f );
        } else if(isLastBlock == true) {
            MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiCreate);
            yield return new WaitForSeconds(0.8f);
            if(isIdleAni) {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2 );
            } else {
                myAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle );
            }
        }

        // A Star is given a landing target and starts falling immediately. Other non-empty colors
        // enter the stay loop, which only starts falling once the cell below is free.
        if (isStartStay && (int)_blockColor != 0)
        {
            if(_blockColor == emBlockColors.emBlockColors_Star) {
                beforState = State;
                toVec = geussToVec_onlyDown();
                this.State = emBlockState.emBlockState_Downing;
                StartCoroutine( CorDowningStart() );
                if( _blockColor == emBlockColors.emBlockColors_Star ) {
                    // The effect is placed at an x offset and y -5, then parented and set to local
                    // zero, so it ends up at the block's own origin. Its manager is given this
                    // block's transform to follow.
                    GameObject objBookBottomEffect = (GameObject)GameObject.Instantiate( Resources.Load( "Prefabs/GameScene/BookBottomEffect" ) );
                    objBookBottomEffect.transform.position = new Vector3( base.gameObject.transform.position.x + 0.4f, -5, 0 );
                    bookBottomEffectManager = objBookBottomEffect.GetComponent<CBookEffectManager>();
                    bookBottomEffectManager.Init( myTrans );
                    objBookBottomEffect.transform.parent = base.gameObject.transform;
                    objBookBottomEffect.transform.localPosition = Vector3.zero;
                    sprBooklBottomEffect = objBookBottomEffect.GetComponent<SpriteRenderer>();
                    m_scrBlockAni.SetBookBottomEffect( sprBooklBottomEffect );
                }
            } else {
                StayLoop();
            }
        }

        // Iron blocks run an endless sparkle effect.
        if( BlockColor == emBlockColors.emBlockColors_FixIron ) {
            StartCoroutine( CorBrickAnimation() );
        }

        m_scrBlockAni.SetBallSunder();
        yield return 0;
    }

    /// <summary>
    /// Creates the Fx6Boom child under the Block sprite and copies this block's typeFxBoom into it.
    /// Unlike SetFxBoom, it does not check whether a child already exists.
    /// </summary>
    private IEnumerator AniStartFxBoom() {
        Transform traFx6Boom = Instantiate( SingletonNotCreate<CPreFabManager>.Instance.preFx6Boom ) as Transform;
        traFx6Boom.parent = tranBlock;
        SetChageLayerToPlay();
        scriptFx6Boom = traFx6Boom.GetComponent<CFx6BoomController>();
        scriptFx6Boom.gameObject.SetActive( true );
        scriptFx6Boom.typeFxBoom = typeFxBoom;
        yield return 0;
    }

    /// <summary>
    /// Spawns the iron effect slightly below and right of the block and cycles its frames until the
    /// object is destroyed. A frame whose index is a multiple of 4 holds 0.2 s and any other holds
    /// 0.1 s, so 8 frames make a 1.0 s cycle.
    /// </summary>
    private IEnumerator CorBrickAnimation() {
        GameObject objEffect = Instantiate( Resources.Load( "Prefabs/GameScene/IronBlockEffect" ) ) as GameObject;
        SpriteRenderer effectSprite = objEffect.GetComponent<SpriteRenderer>();
        objEffect.name = "IronBlockEffect";
        objEffect.transform.parent = base.transform;
        objEffect.transform.position = base.transform.position + new Vector3( 0.11f, -0.15f, 0 );

        while( true ) {
            for( int i = 0; i < SingletonNotCreate<CImgManager>.Instance.sprBlockEffect.Length; i++ ) {
                effectSprite.sprite = SingletonNotCreate<CImgManager>.Instance.sprBlockEffect[i];
                yield return new WaitForSeconds( i % 4 == 0 ? 0.2f : 0.1f );
            }
        }
    }

    /// <summary>
    /// The transform sits at the cell's top-left corner, so the centre is half a cell right and
    /// half a cell down. With a cell of 0.72, (0, 0) gives (0.36, -0.36).
    /// </summary>
    public override Vector3 getCenterPos() {
        return myTrans.position + new Vector3( _blockHalfMoveSize, -_blockHalfMoveSize, 0 );
    }

    /// <summary>
    /// Same offset as getCenterPos, without the position added.
    /// </summary>
    public Vector3 getCenter() {
        return new Vector3( _blockHalfMoveSize, -_blockHalfMoveSize, 0 );
    }

    /// <summary>
    /// Chooses the visuals in priority order: ball, brick, rainbow, matching block, fish, then a
    /// plain color. Color 0 clears the main sprite. At the end, a missing C sprite hides the C
    /// child, and nothing in this method shows that child again.
    /// </summary>
    public void setImage() {
        isIdleAni = false;
        if ((int)_blockColor != 0) {
            // Ball and plain sprites are indexed by color minus 1, because 0 is empty. Inside a
            // dimension, the ball also switches to idle2 and shrinks its sprite parent to 0.9.
            if (isBall) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBall[(int)_blockColor - 1];
                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)_blockColor - 1];
                if( bInDimension == true ) {
                    isIdleAni = true;
                    MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2 );
                    mySprR.transform.parent.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
            } else if( this.isBrick == true ) {
                // The brick frame depends on remaining hp; for example hp 3 uses
                // SprBrick[2].items[0].
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBrick[ hp - 1 ].items[ 0 ];
            } 
             else if (this._blockColor == emBlockColors.emBlockColors_RainBow) {
                mySprR.sprite = null;
                Transform traRainBowBlock = myTrans.FindChild(strRainBowBlock);
                scripteRainBowBlock = traRainBowBlock.GetComponent<CRainBowBlock>();
                ChageBlockColorInRainBow();
                ShowDownTurn();
            } else if (BlockColor == emBlockColors.emBlockColors_MatchingBlock) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprMatchBlock;
                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprMatchBlockC;
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
                isIdleAni = true;
            } else if (isFishCreated)
            {
                if (m_scrFish == null)
                {
                    mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)_blockColor - 1];

                    mySprR.sprite = null;
                    mySprR.gameObject.SetActive(false);
                    var objFish = CPoolManager.Instance.Spawn(PoolType.Fish, getCenterPos());
                    m_scrFish = objFish.GetComponent<CFish>();
                    m_scrFish.transform.parent = transform;
                    m_scrFish.transform.localPosition = Vector3.zero;
                    m_scrFish.m_bInBlock = true;
                    m_scrFish.IdlePlay(typeFxBoom, BlockColor, getCenterPos());
                }
                else
                {
                    m_scrFish.IdlePlay(typeFxBoom, BlockColor, getCenterPos());
                }

                mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)_blockColor - 1];
                if (typeFxBoom == emFxBoom.emFxBoom_AIFishFxOne)
                {
                    m_scrFish.transform.localPosition = new Vector3(0.32f, -0.51f, 0);
                }
            } else {
                // Plain colors: a count boom recolors itself. Colors up to 6 get their C sprite,
                // and inside a dimension they also get the idle2 pose and the 0.9 scale.
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)_blockColor - 1];
                if (scripteCountBoom != null) {
                    scripteCountBoom.ChageColor(_blockColor);
                } else if ((int)BlockColor <= 6) {
                    if( bInDimension == true ) {
                        MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
                        isIdleAni = true;
                        mySprR.transform.parent.localScale = new Vector3( 0.9f, 0.9f, 0.9f );
                    }
                    mySprRC.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)_blockColor - 1];
                }
            }              
        } else {
            mySprR.sprite = null;
        }

        // Hides the C child whenever no C sprite was assigned.
        if (mySprRC.sprite == null) {
            mySprRC.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the current turn count on the rainbow label. It needs scripteRainBowBlock, which
    /// setImage sets for rainbow blocks.
    /// </summary>
    public void ShowDownTurn() {
        scripteRainBowBlock.SetLabelImg(S_currentTurn);
    }

    /// <summary>
    /// Ball variant of the rainbow recolor: it uses the create2 animation instead of the rainbow
    /// child's countdown.
    /// </summary>
    public void ChageBlockColorRainBowBall() {
        StartCoroutine(StartChageBlockColorInRainBowAni(true));
    }

    public void ChageBlockColorInRainBow() {
        StartCoroutine(StartChageBlockColorInRainBowAni(false));
    }

    /// <summary>
    /// The coroutine runs up to its first yield right away, so the sprite is refreshed before this
    /// call returns.
    /// </summary>
    public void ChageBlockColorInSpray() {
        StartCoroutine(CorChageBlockColorInSpray());
    }

    private IEnumerator CorChageBlockColorInSpray() {
        setImage();
        yield return 0;
    }

    /// <summary>
    /// Picks a new color with SelectorRelative over npNextBlockRate, plus 1 to skip the empty
    /// value; for example, a result of 2 gives color value 3. The rainbow path waits for the
    /// child's animation and then resets the current turn to the maximum. The ball path plays
    /// create2 for 0.35 s and then idles. setImage runs last, so the new color shows.
    /// </summary>
    public IEnumerator StartChageBlockColorInRainBowAni(bool isRainBowBall) {
        BlockColor = (emBlockColors)(Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npNextBlockRate) + 1);
        if (isRainBowBall == false) {
            yield return StartCoroutine(scripteRainBowBlock.CorStartAni(S_maxTurn));
            S_currentTurn = S_maxTurn;
        } else    {
            MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiCreate2 );
            yield return new WaitForSeconds(0.35f);
            if( isIdleAni ) {
                myAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2 );
            } else {
                myAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle );
            }

        }
        setImage();
    }

    /// <summary>
    /// Predicts the landing point in any of the four directions. Each pass casts from the
    /// neighbouring cell in searchDir for 9.5 units. A moving block adds one cell of weight and
    /// moves the next cast to start from that block. For any other hit, the result is the hit
    /// position stepped back by weight cells.
    /// </summary>
    public Vector3 geussToVec(emRotateBlock searchDir) {
        Vector3 returnVector = Vector3.zero;
        int sendindex = 1;
        float weightMultiflyIndex = 1;
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        Vector2 tmpRayStartPos = Vector2.zero;
        Vector2 dirRay = Vector2.up;
        while (true) {
            switch (searchDir) {
                case emRotateBlock.emRotateBlock_Right:
                    tmpRayStartPos = rayStartPos + new Vector2(_blockMoveSize, 0);
                    dirRay = Vector2.right;
                    break;
                case emRotateBlock.emRotateBlock_Left:
                    tmpRayStartPos = rayStartPos - new Vector2(_blockMoveSize, 0);
                    dirRay = -Vector2.right;
                    break;
                case emRotateBlock.emRotateBlock_Down:
                    tmpRayStartPos = rayStartPos - new Vector2(0, _blockMoveSize);
                    dirRay = -Vector2.up;
                    break;
                case emRotateBlock.emRotateBlock_Top:
                    tmpRayStartPos = rayStartPos + new Vector2(0, _blockMoveSize);
                    dirRay = Vector2.up;
                    break;

            }
            hitInGeussToVec = Physics2D.Raycast(tmpRayStartPos, dirRay, rayLength, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            // Example for Down: with this block at y 0.0 and a cell size of 0.72, one moving block
            // below and then a settled block at y -2.88 give weight 2, so the landing point is
            // -2.88 + 1.44 = -1.44.
            if (hitInGeussToVec) {
                traHitTmpInGussToVec = hitInGeussToVec.transform;
                if (traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                    weightMultiflyIndex++;
                    rayStartPos = new Vector2(traHitTmpInGussToVec.position.x + _blockHalfMoveSize, traHitTmpInGussToVec.position.y - _blockHalfMoveSize);
                } else {
                    switch (searchDir) {
                        case emRotateBlock.emRotateBlock_Right:
                            // Left and right moves keep the block's y and change x. Up and down
                            // moves keep x and change y.
                            returnVector = new Vector3(traHitTmpInGussToVec.position.x - (weightMultiflyIndex * _blockMoveSize), myTrans.position.y, 0);
                            break;
                        case emRotateBlock.emRotateBlock_Left:
                            returnVector = new Vector3(traHitTmpInGussToVec.position.x + (weightMultiflyIndex * _blockMoveSize), myTrans.position.y, 0);
                            break;
                        case emRotateBlock.emRotateBlock_Down:
                            returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec.position.y + (weightMultiflyIndex * _blockMoveSize), 0);
                            break;
                        case emRotateBlock.emRotateBlock_Top:
                            returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec.position.y - (weightMultiflyIndex * _blockMoveSize), 0);
                            break;
                    }
                    // Only blocks, walls, both layer kinds and oil end the search. Any other hit
                    // leaves the cast start unchanged, so the same cast repeats until the 20-pass
                    // cap.
                    if (traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) || traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)
                        || traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1) || traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2) || traHitTmpInGussToVec.CompareTag(Singleton<MyGameInfo>.Instance.tagOil)) {
                        break;
                    }
                }
            }
            sendindex++;
            // After 20 passes the result is returned as it stands, without rounding. If nothing
            // was hit it is Vector3.zero.
            if (sendindex > 20) {
                return returnVector;
            }
        }
        // Rounded to two decimals, so later position comparisons are not thrown off by float
        // drift.
        returnVector.y = (float)System.Math.Round((double)returnVector.y, 2);
        return returnVector;

    }

    /// <summary>
    /// Predicts where a falling block lands. It casts all hits downward from the cell below, in
    /// order of distance. Moving blocks each add a cell of weight and statues are collected. The
    /// first other hit fixes the landing point at hit.y + weight × cell size. Statue and CDOil
    /// adjustments are then applied, and the loop stops at a solid tag. It also resets m_nDOilCount
    /// and may set m_bDoilLock.
    /// </summary>
    public Vector3 geussToVec_onlyDown() {
        CDOil scrDOil = null;
        Vector3 returnVector = Vector3.zero;
        int sendindex = 1;
        int weightMultiflyIndex = 1;
        int cStatueIndex = 0;
        m_nDOilCount = 0;
        bool isBreak = false;
        listVecDoilPos.Clear();
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        Vector2 tmpRayStartPos = Vector2.zero;
        Vector2 dirRay = Vector2.up;
        CStatue scriptCStatue = null;
        listCStatueCheck.Clear();
        while (true) {
            listVecDoilPos.Clear();
            tmpRayStartPos = rayStartPos - new Vector2(0, _blockMoveSize);
            dirRay = -Vector2.up;
            hitInGeussToVec_onlyDown = Physics2D.RaycastAll(tmpRayStartPos, dirRay, rayLength, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            isBreak = false;
            // Example: with the block at y 0.0 and a cell size of 0.72, two moving blocks below
            // and then a wall top at y -2.88 give weight 3, so the landing point is -2.88 + 2.16 =
            // -0.72.
            for (int i = 0; i < hitInGeussToVec_onlyDown.Length; i++) {
                if (hitInGeussToVec_onlyDown[i]) {
                    traHitTmpInGussToVec_onlyDown = hitInGeussToVec_onlyDown[i].transform;
                    if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                        scriptCStatue = traHitTmpInGussToVec_onlyDown.GetComponent<CStatue>();
                        if (scriptCStatue == null) {
                            weightMultiflyIndex++;
                        } else {
                            listCStatueCheck.Add(scriptCStatue);
                            cStatueIndex++;
                        }
                    } else {
                        returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y + (weightMultiflyIndex * _blockMoveSize), 0);
                        if (cStatueIndex > 0) {
                            for (int i2 = cStatueIndex - 1; i2 >= 0; i2--) {
                                // Row of the current landing point, counted the way SetXY counts
                                // rows. For example, y -1.6 with a start y of 2.0 and a cell of
                                // 0.72 gives round(5.0) = row 5.
                                int iLastY = (int)Mathf.Round(((returnVector.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) * -1);
                                for (int i3 = 0; i3 < iLastY - m_nY; i3++) {
                                    int tmp = 1;
                                    // Checks the column beside this block on the statue's side:
                                    // the left column when the statue is further left, otherwise
                                    // the right.
                                    if (listCStatueCheck[i2].m_nX < m_nX) {
                                        tmp = -1;
                                    }

                                    // Walks upward from the landing row toward this block's row.
                                    // Each consecutive cell beside it holding a block that cannot
                                    // move pushes the landing up one more cell, and the walk stops
                                    // at the first free cell.
                                    if (SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX + tmp, iLastY - i3].IsExistsMoveFailBlock()) {
                                        weightMultiflyIndex++;
                                    } else {
                                        break;
                                    }
                                }

                                weightMultiflyIndex += 4;//따로 체크없이 2스테이지 와 맞춰서 4박스 더해줌
                            }
                            returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y + (weightMultiflyIndex * _blockMoveSize), 0);
                        }


                        // CDOil handling only runs when the slot manager knows of at least one
                        // CDOil.
                        if (SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count != 0) {
                            if (bInDimension == true) {
                                if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                                    scrDOil = traHitTmpInGussToVec_onlyDown.GetComponent<CDOil>();
                                    if (scrDOil.bLastY == true) {
                                        // A block inside a dimension that meets the last-row CDOil
                                        // lands one cell lower than the normal formula gives, and
                                        // returns at once.
                                        returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y + ((weightMultiflyIndex - 1) * _blockMoveSize), 0);
                                        returnVector.y = (float)System.Math.Round((double)returnVector.y, 2);
                                        return returnVector;
                                    }
                                }
                            } else {
                                if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                                    CDOil scripeDoil = traHitTmpInGussToVec_onlyDown.GetComponent<CDOil>();
                                    // Outside a dimension, each CDOil inside the grid is counted
                                    // and its position stored. The scan then goes on past it
                                    // instead of stopping.
                                    if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(scripeDoil.m_nX, scripeDoil.m_nY) == false) {
                                        m_nDOilCount++;
                                        listVecDoilPos.Add(traHitTmpInGussToVec_onlyDown.position);
                                        m_bDoilLock = true;
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagOil) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall)) {
                        if (bInDimension == false) {
                            if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
                                CBlock scriptBlock = traHitTmpInGussToVec_onlyDown.GetComponent<CBlock>();
                                if (scriptBlock != null) {
                                    if (scriptBlock.bInDimension == true) {
                                        // Outside a dimension, blocks that belong to a dimension
                                        // do not stop the fall.
                                        continue;
                                    }
                                }
                            }
                        }

                        if (bInDimension == false) {
                            // Raises the landing point one cell per counted CDOil; for example,
                            // two at a cell of 0.72 add 1.44.
                            returnVector.y += Singleton<MyGameInfo>.Instance.moveSize * m_nDOilCount;

                            //===============VecDoil에 한번 더 체크해줌 !! 중요
                            float fTmpRes = 0;
                            for (int j = 0; j < listVecDoilPos.Count; j++) {
                                // If the raised point is less than 0.1 above a stored CDOil, with
                                // both rounded to two decimals, it drops back one cell and the
                                // CDOil count and lock are cleared. For example, landing -0.72
                                // against a CDOil at -0.72 gives 0, so the result becomes -1.44.
                                fTmpRes = (float)System.Math.Round((double)(returnVector.y - listVecDoilPos[j].y), 2);
                                if (fTmpRes < 0.1f) {
                                    returnVector.y -= Singleton<MyGameInfo>.Instance.moveSize;
                                    m_nDOilCount = 0;
                                    m_bDoilLock = false;
                                }
                            }
                        }

                        if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall)) {
                            // A water wall whose slot holds no block lowers the landing point by
                            // one cell.
                            if (traHitTmpInGussToVec_onlyDown.GetComponent<CWater>().m_scrSlot.m_scrBlock == null) {
                                returnVector.y -= Singleton<MyGameInfo>.Instance.moveSize;
                            }
                        }
                        isBreak = true;
                        break;
                    }
                }
            }

            sendindex++;
            // The cast start never moves here, so each pass repeats the same cast. A solid hit or
            // the 20-pass cap ends the loop, and the cap returns the value unrounded.
            if (sendindex > 20) {
                return returnVector;
            }

            if (isBreak == true) {
                break;
            }
        }

        returnVector.y = (float)System.Math.Round((double)returnVector.y, 2);
        return returnVector;


    }
    /// <summary>
    /// Starts a fall from outside. Inactive blocks are ignored. A block whose previous state is
    /// Empty is new: it registers with the slot manager and falls down. Other blocks fall down, or
    /// up when bInWater is set.
    /// </summary>
    public void DownStart() {
        if( this.gameObject.activeSelf == false )
            return;

        if( this.beforState == emBlockState.emBlockState_Empty ) {
            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData( this );
            this.State = emBlockState.emBlockState_DownStart;
            toVec = geussToVec_onlyDown();
            StartCoroutine( CorDowningStart() );
            return;
        }

        if( bInWater == false ) {
            toVec = geussToVec_onlyDown();
            StartCoroutine( CorDowningStart() );
        } else {
            toVec = geussToVec_onlyUp();
            StartCoroutine( CorDowningStartUp() );
        }


    }
    /// <summary>
    /// Delayed start used by the stay loops: it picks the downward or upward version from bInWater.
    /// </summary>
    public void StayToDownStart() {
        if( bInWater == false ) {
            StartCoroutine( CorStayToDownStart() );
        } else {
            StartCoroutine( CorStayToDownStartUp() );
        }
    }

    /// <summary>
    /// Marks DownStart first, so other stay loops see this block as busy. It waits 0.19 s, switches
    /// to idle, waits 0.1 s, clears the CDOil lock, and only then predicts the landing point and
    /// falls.
    /// </summary>
    private IEnumerator CorStayToDownStart() {
        beforState = State;
        State = emBlockState.emBlockState_DownStart;
        yield return new WaitForSeconds(_fWaveTime);
        if (isIdleAni) {
            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
        } else {
            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle);
        }
        yield return new WaitForSeconds(0.1f);
        m_bDoilLock = false;
        toVec = geussToVec_onlyDown();
        StartCoroutine(CorDowningStart());


    }
    /// <summary>
    /// Follows a fall frame by frame. While the block is starting or falling it recomputes toVec,
    /// unless a CDOil lock holds, and it starts CorDowningStart whenever State is still DownStart.
    /// It stops when the block rests. AutoSelectCorState uses it to resume a block that was
    /// interrupted in DownStart.
    /// </summary>
    private IEnumerator CorDownStart( bool isStayToDown ) {
        if( isStayToDown ) {
            yield return new WaitForSeconds( _fWaveTime );
            if (isIdleAni) {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
            } else {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle);
            }
        }

        emflyType = emFlyType.emFlyTypeNone;
        beforState = State;
        // The new-block tag marks this block as moving for every other block's raycasts.
        tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
        State = emBlockState.emBlockState_DownStart;
        m_bDoilLock = false;
        while (true) {
            if (myTrans == null) {
                yield break;
            }

            if (State == emBlockState.emBlockState_DownStart || State == emBlockState.emBlockState_Downing) {
                if (!m_bDoilLock) {
                    toVec = geussToVec_onlyDown();
                }
                downloop = true;
                if (State == emBlockState.emBlockState_DownStart) {
                    // CorDowningStart sets State to Downing before its first yield, so each
                    // DownStart starts only one movement coroutine.
                    StartCoroutine(CorDowningStart());
                }
            }
            if (State == emBlockState.emBlockState_stayIdle) {
                downloop = false;
                yield break;
            }
            yield return 0;
        }
    }
    /// <summary>
    /// Moves the block to toVec, then resolves the landing. A block whose main sprite is hidden and
    /// which carries no fish is marked DestroyEnd, tagged settled and has its collider disabled
    /// before it moves, and it is destroyed after landing.
    /// </summary>
    private IEnumerator CorDowningStart() {
        beforState = State;
        State = emBlockState.emBlockState_Downing;
        float rotateSkipValue = 0.0f; //건너뛰기 표시
        Vector3 tmpMypos = Vector3.zero;
        Vector3 tmpToVecpos = Vector3.zero;
        Vector3 dir = Vector3.zero;
        float offset = 0f;

        if (!mySprR.enabled && !isFishCreated)
        {
            beforState = State;
            State = emBlockState.emBlockState_DestroyEnd;
            myTrans.tag = Singleton<MyGameInfo>.Instance.tagBlock;
            myBox2d.enabled = false;
        }

        while (true) {
            // Only y is compared: x is zeroed on both sides. toVec is read on every step, so
            // CorDownStart can move the target while the block is falling.
            tmpMypos = myTrans.position;
            tmpToVecpos = toVec;
            tmpToVecpos.x = tmpMypos.x = 0;
            dir = tmpToVecpos - tmpMypos;
            float leftDistance = dir.magnitude;
            dir.Normalize();

            offset = _speedDownUser <= 0f ? 0.2f : 0.5f;
            rotateSkipValue = _speedDownUser <= 0f ? 0.3f : 2.5f;

            // Snaps to the target once it is within the offset (0.2, or 0.5 when the user speed-up
            // is positive), or once the direction points upward, which means the block has passed
            // the target.
            if (leftDistance <= offset || dir.y > 0) {
                myTrans.position = toVec;
                break;
            }
            // Moves by (_speedDown + _speedDownUser) × frame time × the game manager's block time
            // scale. For example, a speed of 10, a frame time of 0.02 and a scale of 1 give 0.2
            // units per step.
            myTrans.position += (dir * (_speedDown + _speedDownUser) * (Time.deltaTime * SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale));

            yield return new WaitForFixedUpdate();
        }
        // A landed Star checks for a wall right under its cell. In stage type 1 that wall must
        // also carry a CWall. If it finds one, the star is collected: it plays a sound, updates
        // the star mission, is hidden, removed from the slot data and destroyed, and a new down
        // check is triggered.
        if (BlockColor == emBlockColors.emBlockColors_Star) {

            Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize - _blockMoveSize);
            RaycastHit2D[] hit = Physics2D.RaycastAll(rayStartPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
            for (int i = 0; i < hit.Length; i++) {
                if (hit[i].transform.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)) {
                    if (State == emBlockState.emBlockState_Destroying) {
                        yield break;
                    }
                    if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1) {
                        CWall wall = hit[i].transform.GetComponent<CWall>();
                        if (wall == null) { continue; }
                    }
                    beforState = State;
                    State = emBlockState.emBlockState_Destroying;
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.CompassCrush);
                    if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Star_Destory) == true) {
                        // The stored mission count goes down by one and may go below zero, but the
                        // label is clamped at 0. A count of 1 shows "0", and a count of 0 is
                        // stored as -1 and also shows "0".
                        int nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)BearMssionType.BearMssionType_stoneCompass) - 1;
                        MyGameInfo.mcd_playInfo.S_SetDeleteBlock((int)BearMssionType.BearMssionType_stoneCompass, nTempBlock);

                        int nTmp = nTempBlock;
                        nTmp = nTmp <= 0 ? 0 : nTmp;

                        SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_Star_Destory), "" + nTmp, this.getCenterPos(),
                                this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                    }

                    if( sprBooklBottomEffect != null ) {
                        Destroy( sprBooklBottomEffect.gameObject );
                        sprBooklBottomEffect = null;
                    }
                    yield return new WaitForSeconds(0.1f);
                    myBox2d.enabled = false;
                    mySprR.enabled = false;
                    StartCurveHide();
                    SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);
                    yield return new WaitForSeconds(0.5f);
                    beforState = State;
                    State = emBlockState.emBlockState_DestroyEnd;
                    DestroyBlock();

                    SingletonNotCreate<CGameManager>.Instance.CallDownCheckBlocks( false );
                    yield break;
                }
            }
        }
        // Records a fly item lying under the landing cell, so StartDestory and findLayer can
        // destroy it later.
        RaycastHit2D hit1 = Physics2D.Raycast( getCenterPos(), -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayIceMask );

        if (hit1) {
            CFly scrFly = hit1.transform.GetComponent<CFly>();
            if (scrFly != null) {
                emflyType = scrFly.emType;
                flyItem = scrFly;
            }
        }

        // The landing column is saved only once per block.
        if (isFirstLanding == false) {
            StartCoroutine(CorSetXPos());
        }
        // Visible blocks, or those allowed to make a fish effect, settle and run a match. State,
        // tag and cell are updated before CorMatchBlock so the match sees the new position. Other
        // blocks are destroyed.
        if (mySprR.enabled || m_bCanMakeFxFish) {
            beforState = State;
            State = emBlockState.emBlockState_macthing;
            myTrans.tag = Singleton<MyGameInfo>.Instance.tagBlock;
            SetXY();
            yield return StartCoroutine( SingletonNotCreate<CGameManager>.Instance.CorMatchBlock( this, m_bPossibleMatch ) );
            m_bPossibleMatch = true;
        } else {
            DestroyBlock();
        }

        // Freezes the star's book effect where the star landed.
        if( BlockColor == emBlockColors.emBlockColors_Star && bookBottomEffectManager != null ) {
            bookBottomEffectManager.HoldPosition();
        }
    }

    /// <summary>
    /// Works in hundredths of a unit, with an integer division by the cell size in hundredths. For
    /// example, x -2.16 gives -216 + 360 = 144, and 144 / 72 = 2 with a cell of 0.72.
    /// </summary>
    private IEnumerator CorSetXPos() {
        isFirstLanding = true;
        int tmp = (int)((myTrans.position.x) * 100) + 360;
        if (tmp == 0) {
            m_FirstX = 0;
        } else {
            m_FirstX = tmp / (int)((_blockMoveSize) * 100);
        }
        SingletonNotCreate<CGameManager>.Instance.FirstLandingResultSave(m_FirstX);
        yield return 0;
    }

    /// <summary>
    /// Cleared by the stay loops in stages without water. Read by SetXY, for the above-grid
    /// destroy, and by CorDowningStart, to keep a block whose sprite is hidden.
    /// </summary>
    public bool m_bCanMakeFxFish;
    /// <summary>
    /// Starts the resting poll: the downward version on land, the upward one in water.
    /// </summary>
    public void StayLoop() {
        if (bInWater == false) {
            StartCoroutine(CorStayLoop());
        } else {
            StartCoroutine(CorStayLoopUp());
        }
    }
    /// <summary>
    /// Makes a resting block wait for the cell below to open. It returns early in any of these
    /// cases: inside a dimension, in a honey or maker slot, under a spider web, while being
    /// destroyed, when a loop is already running, on a dimension's last row, outside the base area,
    /// or for iron. Otherwise it polls each frame for up to 2 s, and when the cell opens it falls
    /// and wakes the resting blocks above it.
    /// </summary>
    private IEnumerator CorStayLoop() {
        if (bInDimension == true) {
            yield break;
        }

        // Honey and maker slots hold the block in place. A spider web additionally forces
        // stayIdle, so the block counts as resting.
        if (m_scrSlot.m_scrHoneyBlock != null || m_scrSlot.m_scrBlockMake != null
            || (m_scrSlot.m_scrLayer1 != null && m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)) {
            if (m_scrSlot.m_scrLayer1 != null && m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb) {
                State = emBlockState.emBlockState_stayIdle;
            }
            yield break;
        }
        fAddTimeStayLoop = 0;
        nDoilCount = 1;
        if (State == emBlockState.emBlockState_Destroying || State == emBlockState.emBlockState_DestroyEnd)
        {
            yield break;
        }
        // A second call does not start a parallel loop. It only normalises State to stayIdle when
        // the block is neither falling nor already resting.
        if (stayloop == true) {//이미 돌고 있다면 넘어감
            if (State != emBlockState.emBlockState_DownStart && State != emBlockState.emBlockState_Downing && State != emBlockState.emBlockState_stayIdle) {
                State = emBlockState.emBlockState_stayIdle;
            }
            nDoilCount = 1;
            yield break; //이미 코루틴 실행중  
        }

        beforState = State;
        State = emBlockState.emBlockState_stayIdle;


        // A dimension block on its background's last row settles right there without polling.
        if( bInDimension == true && IsOutBlock() == false ) {
            if( m_scrSlot.m_scrBgLayer1 != null ) {
                if( m_scrSlot.m_scrBgLayer1.bLastY ) {
                    tag = Singleton<MyGameInfo>.Instance.tagBlock;
                    SetXY();
                    yield break;
                }
            }
        }
            
        // Blocks outside the base grid never fall.
        if( m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX || m_nY >= MyGameInfo.mcd_playInfo.m_nBaseY)
            yield break;
        

        if (BlockColor == emBlockColors.emBlockColors_FixIron) {//철창블럭
            yield break;
        }
        stayloop = true;
        if( myTrans == null )
        {
            myTrans = this.transform;
        }

        emflyType = emFlyType.emFlyTypeNone;
        m_bSelectBtTaget = false;
        tag = Singleton<MyGameInfo>.Instance.tagBlock;
        if (m_bDoilLock) {
            // Waits 0.1 s per CDOil counted by the last landing guess; for example, two give 0.2
            // s.
            yield return new WaitForSeconds(0.1f * m_nDOilCount);
        }
        SetXY();

        // In a stage without water (start row 0) the fish-effect flag is turned off, so SetXY and
        // CorDowningStart treat the block as an ordinary one.
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0) {// 물이 있는 스테이지에서만
            m_bCanMakeFxFish = false;
        }

        _speedDownUser = 0;
        int csendindex = 1;
        nDoilCount = 1;
        // Resets the target to the resting spot, so a later snap to toVec keeps the block where it
        // is.
        toVec = myTrans.position;
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        Vector2 tmpRayStartPos = Vector2.zero;
        rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        bool isBreak = true;
        stayloopCount = 0;
        while (true) {
            stayloopCount++;
            if (myTrans == null) {
                stayloop = false;
                yield break;
            }
            if (State != emBlockState.emBlockState_stayIdle) {
                stayloop = false;
                yield break;//스테이가 뒤에서 변경되면 리턴함
            }
            // Uses a very short ray at the probed cell (nDoilCount cells below), so it only sees
            // what occupies that cell.
            hitInCorStayLoops = Physics2D.RaycastAll(rayStartPos - new Vector2(0, _blockMoveSize * nDoilCount), -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            isBreak = true;
            int nCurrentDoil = 0;
            for (int i = 0; i < hitInCorStayLoops.Length; i++) {
                if (hitInCorStayLoops[i]) {
                    tarTmpInCorStayLoop = hitInCorStayLoops[i].transform;
                    if (bInDimension == false) {
                        // An in-range CDOil moves the probe one cell further for the next frame.
                        // The block still waits this frame, because the hit also counts as
                        // occupied.
                        if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                            CDOil scrDOil = tarTmpInCorStayLoop.GetComponent<CDOil>();
                            if (scrDOil != null)
                                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(scrDOil.m_nX, scrDOil.m_nY) == false) {
                                    nDoilCount++;
                                    nCurrentDoil++;

                                }
                        }
                    } else {
                        if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                            CDOil scrDOil = tarTmpInCorStayLoop.GetComponent<CDOil>();
                            if (scrDOil != null)
                            {
                                // Inside a dimension, CDOil hits are ignored and do not block the
                                // fall.
                                continue;
                            }

                        }
                    }
                    isBreak = false;
                }
            }

            // No hit means the probed cell is free, so the block stops polling and falls.
            if (isBreak == true) {
                break;
            }

            fAddTimeStayLoop += Time.deltaTime;
            // After 2 s of continuous blocking the loop gives up and the block stays resting,
            // until something calls StayLoop again.
            if (fAddTimeStayLoop >= fMaxTimeStayLoop) {
                stayloop = false;
                yield break;
            }
            yield return 0;
        }

        if (myTrans == null) {
            stayloop = false;
            yield break;
        }

        // Marks itself as moving before waking the column, so the blocks above count it as a
        // moving block.
        myTrans.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
        myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiDown);
        StayToDownStart();
        // Walks up the column one cell at a time and wakes each resting block with the same
        // dimension flag. The walk stops at moving blocks, walls, layers, honey, iron, non-resting
        // blocks, honey or maker slots, a spider web, a statue (which is told to fall and ends the
        // walk), or an empty cell.
        while (true) {
            tmpRayStartPos = rayStartPos + new Vector2(0, _blockMoveSize * csendindex);
            hitInCorStayLoop = Physics2D.Raycast(tmpRayStartPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            if (hitInCorStayLoop) {
                tarTmpInCorStayLoop = hitInCorStayLoop.transform;
                if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock) || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)
                    || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1)
                    || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2) || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney)) {
                    break;
                } else if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
                    scripteBlockInCorStayLoop = tarTmpInCorStayLoop.GetComponent<CBlock>();
                    if (scripteBlockInCorStayLoop != null && (scripteBlockInCorStayLoop.BlockColor == emBlockColors.emBlockColors_FixIron ||
                                    scripteBlockInCorStayLoop.State != emBlockState.emBlockState_stayIdle || scripteBlockInCorStayLoop.m_scrSlot.m_scrHoneyBlock != null || scripteBlockInCorStayLoop.m_scrSlot.m_scrBlockMake != null)) {
                        break;
                    }

                    if (scripteBlockInCorStayLoop != null && scripteBlockInCorStayLoop.m_scrSlot.m_scrLayer1 != null
                         && scripteBlockInCorStayLoop.m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb) {
                        break;
                    }

                    if( scripteBlockInCorStayLoop != null && bInDimension == scripteBlockInCorStayLoop.bInDimension ) {
                        scripteBlockInCorStayLoop.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
                        scripteBlockInCorStayLoop.MyAnimator.SetInteger( Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiDown );
                        scripteBlockInCorStayLoop.StayToDownStart();
                    }

                    if( scripteBlockInCorStayLoop == null ) {
                        CStatue scrStatue = tarTmpInCorStayLoop.GetComponent<CStatue>();
                        scrStatue.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
                        scrStatue.DownStart( true );
                        csendindex += 3;
                        break;
                    }
                }
            } else {
                break;
            }
            csendindex++;
            // Wakes at most 20 cells above.
            if (csendindex > 20) {

                break;
            }
        }
        stayloop = false;
    }

    /// <summary>
    /// Only colors up to 6 rotate. After 0.2 s, each frame holds 0.1 s except index 4, which holds
    /// 0.2 s. The plain sprite is then restored and the game manager's idle-rotate flag is cleared.
    /// </summary>
    public IEnumerator CorStartBlockWaitAnimation() {
        if ((int)BlockColor <= 6) {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < SingletonNotCreate<CImgManager>.Instance.SprBlockRotate[(int)BlockColor - 1].items.Length; i++) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockRotate[(int)BlockColor - 1].items[i];
                yield return new WaitForSeconds(i == 4 ? 0.2f : 0.1f);
            }
            mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)BlockColor - 1];
            SingletonNotCreate<CGameManager>.Instance.BlockIdleRotate = false;
        }
    }

    /// <summary>
    /// Restores the plain sprite at once. StopCoroutine with a name string only affects coroutines
    /// that were started with that same string.
    /// </summary>
    public void StopWaitAnimation() {
        if ((int)BlockColor <= 6) {
                    mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)BlockColor - 1];
                    SingletonNotCreate<CGameManager>.Instance.BlockIdleRotate = false;
                    StopCoroutine("CorStartBlockWaitAnimation");
        }
    }

    /// <summary>
    /// Plays the landing squash. A pending pass flag skips it once. Balls and fish only wait 0.11
    /// s. Other blocks show three frames at 0.03 s each and then restore the sprite they had
    /// before, switching to the boom animation instead if they start being destroyed partway
    /// through.
    /// </summary>
    private IEnumerator CorSetLandingImg() {

        if (m_bPassLanding) {
            m_bPassLanding = false;
            yield break;
        }

        if (State != emBlockState.emBlockState_Destroying && State != emBlockState.emBlockState_DownStart) {
            if (isIdleAni) {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
            } else {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle);
            }
        }

        if (isBall || isFishCreated) {
            yield return new WaitForSeconds(0.11f);
            yield break;
        }

        beforeSpr = mySprR.sprite;
        for (int i = 0; i < 3; i++) {
            if (mySprR == null)
                yield break;

            if (State == emBlockState.emBlockState_Destroying) {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiboon);
                yield break;
            }
            if (isBrick)  {
                // Brick landing frames start at index 1 because index 0 is the resting brick
                // frame, so each brick entry needs at least four items.
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBrick[hp - 1].items[i+1];
            } else if (BlockColor == emBlockColors.emBlockColors_MatchingBlock) {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprMatchBlock;
            }else {
                mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockLandings[(int)_blockColor - 1].items[i];
            }
            yield return new WaitForSeconds(0.03f);
        }
        mySprR.sprite = beforeSpr;

    }

    public IEnumerator CorStayToDown() {

        yield return 0;
    }
    public void SetAniPangStart()
    {
    }

    /// <summary>
    /// Entry point for damaging the block. A hit is ignored during a damage window, when the block
    /// is outside the grid (unless the hit is a RailHammer), on a Star, on a color value of 9 or
    /// above other than MatchingBlock, or when the block is already destroyed or empty.
    /// </summary>
    public void StartDestory(emBlockDestoryType Dtype, bool isMacthed = false)
    {
        if (isDestroy || (Dtype != emBlockDestoryType.emBlockDestoryType_RailHammer && IsOutBlock() == true))
        {
            return;
        }

        if (BlockColor == emBlockColors.emBlockColors_Star)
        {
            return;
        }

        if ((int)BlockColor >= 9 && BlockColor != emBlockColors.emBlockColors_MatchingBlock)
        {
            return;
        }

        if (State == emBlockState.emBlockState_Destroying || State == emBlockState.emBlockState_Empty || State == emBlockState.emBlockState_DestroyEnd)
        {
            return;
        }

        // A matched brick is not damaged by matching. It only restarts its stay loop.
        if (isMacthed)
        {
            if (isBrick)
            {
                StartCoroutine(CorStayLoop());
                return;
            }
        }

        // A spider web on this block's cell absorbs the hit and starts its own destruction
        // instead.
        if (FindCSpideWeb())
        {
            m_bSelectBtTaget = false;
            return;
        }

        beforState = State;
        State = emBlockState.emBlockState_Destroying;
        // A combo, last or Fx6 boom that hits a block carrying a fly item destroys only that item,
        // unless it is a brick fly. The block then returns to its earlier state and resumes its
        // motion.
        if (emflyType != emFlyType.emFlyTypeNone)
        {
            if (Dtype == emBlockDestoryType.emBlockDestoryType_ComboBoom
                || Dtype == emBlockDestoryType.emBlockDestoryType_toLastBoom || Dtype == emBlockDestoryType.emBlockDestoryType_Fx6Boom)
            {
                if (emflyType != emFlyType.emFlyTypeBrick) {
                    StartFlyItemDestory();
                }
                State = beforState;
                AutoSelectCorState();
                return;
            }
        }
        StartCoroutine(CorStartDestory(Dtype, isMacthed));
    }

    public void StartFlyItemDestory() {
        StartCoroutine(CorFlyItemDestory());
    }
    private IEnumerator CorFlyItemDestory() {

        if (flyItem != null) {
            flyItem.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
        }

        emflyType = emFlyType.emFlyTypeNone;
        yield return 0;
    }

    /// <summary>
    /// Resumes motion after an interrupted hit: DownStart goes back to the frame-by-frame follow,
    /// Downing restarts the movement, and any other state becomes stayIdle with a new stay loop.
    /// </summary>
    private void AutoSelectCorState() {
        switch (State) {
            case emBlockState.emBlockState_DownStart:
                StartCoroutine(CorDownStart(false));
                break;
            case emBlockState.emBlockState_Downing:
                State = emBlockState.emBlockState_Downing;
                StartCoroutine(CorDowningStart());
                break;
            default:
                State = emBlockState.emBlockState_stayIdle;
                StartCoroutine(CorStayLoop());
                break;
        }
    }

    /// <summary>
    /// Applies one hit. RailHammer forces hp to 1 so the block breaks at once. A last-boom block
    /// reacts only to meLastBoom, which runs its boom action first. If hp is still above 0, a
    /// non-Fx block updates its brick and lock images and resumes. Otherwise the block breaks,
    /// through the ball path or the normal path.
    /// </summary>
    public IEnumerator CorStartDestory(emBlockDestoryType Dtype, bool isMacthed) {

        if( Dtype == emBlockDestoryType.emBlockDestoryType_RailHammer ) {
            this.hp = 1;
        }

        if ( this.isLastBoom && Dtype != emBlockDestoryType.emBlockDestoryType_meLastBoom ) {
            yield break;
        }

        // For a default block, hp -1 becomes -2, which breaks it. A brick with hp 3 becomes 2 and
        // shows SprBrick[1].items[0].
        this.hp--;
        if (this.isLastBoom && Dtype == emBlockDestoryType.emBlockDestoryType_meLastBoom ) {
            if (State == emBlockState.emBlockState_Destroying) {
                yield break;
            }
            State = emBlockState.emBlockState_Destroying;
            if (scriptBoom == null) {
                yield break;
            }
            scriptBoom.centerPos = getCenterPos();
            yield return StartCoroutine(scriptBoom.ActionBoom(isLastBoom));
        }

        // A surviving Fx block does nothing here: there is no damage window and no motion restart.
        if (hp > 0) {
            if (typeFxBoom != emFxBoom.emFxBoom_none) {
            } else {
                isDestroy = true;
                yield return new WaitForSeconds(0.1f);

                if(isBrick) {
                    Transform childFxObj = base.transform.FindChild("BrickEffect");
                    // The brick's effect child is removed when it reaches its last hit point.
                    if (hp == 1 && childFxObj != null) {
                        Destroy(childFxObj.gameObject);
                    }

                    mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBrick[hp - 1].items[0];
                }
                
                // Every surviving hit needs a CLock somewhere under the block, because its image
                // is set from the remaining hp.
                myTrans.GetComponentInChildren<CLock>().SetImg(hp);
                State = beforState;
                tag = Singleton<MyGameInfo>.Instance.tagBlock;
                AutoSelectCorState();
                // The window stays closed for 0.2 s after the motion resumes, so hits in that
                // window are ignored.
                yield return new WaitForSeconds(0.2f);
                isDestroy = false;
            }
            yield break;
        }
        if( hp <= 0 && isBrick ) {
            var objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, base.transform.position);
            CFragment scripteFragment = objFragment.GetComponent<CFragment>();
            objFragment.transform.position = this.transform.position;
            objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
            scripteFragment.emType = emFragmentType.emFragmentType_brick;
            scripteFragment.Initialization();
        }
        // An Fx block fires its explosion from its centre and is retagged as moving.
        if (typeFxBoom != emFxBoom.emFxBoom_none && scriptFx6Boom != null) {
            this.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
            StartCoroutine(scriptFx6Boom.ActionBoom(getCenterPos()));
        }
        if (Dtype == emBlockDestoryType.emBlockDestoryType_Fx6Boom) {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockBomb);
        }
        if( this.isCountBoom ) {
            scripteCountBoom.BoomDestory();
        }

        // Breaking a ball: it hits its neighbours, leaves a colored fragment outside boss stages,
        // updates ball missions and boss damage, then hides after 0.38 s. After 0.5 s more it is
        // marked DestroyEnd and scores, and 1.9 s later it is destroyed.
        if (isBall) {

            StartCoroutine(findLayer(Dtype));

            if (MyGameInfo.mcd_playInfo.numBossStageType == 0) {
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BallCrush);
                var objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, base.transform.position);
                CFragment scripteFragment = objFragment.GetComponent<CFragment>();
                objFragment.transform.position = this.transform.position;
                objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                scripteFragment.emType = emFragmentType.emFragmentType_ball;
                scripteFragment.emColor = this._blockColor;
                scripteFragment.Initialization();
            }
            
            if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Ball_Destory) || SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Boss)
                        || (SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_Ball_BLUE) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_Ball_PINK)))
            {
                if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Ball_Destory) == true) {
                    int nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)BearMssionType.BearMssionType_BallDestroy) - 1;
                    MyGameInfo.mcd_playInfo.S_SetDeleteBlock((int)BearMssionType.BearMssionType_BallDestroy,nTempBlock);

                    int nTmp = nTempBlock;
                    nTmp = nTmp <= 0 ? 0 : nTmp;

                    SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_Ball_Destory), "" + nTmp, this.getCenterPos(), 
                            this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                }

                if (SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_Ball_BLUE) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_Ball_PINK))
                {
                    foreach (emMissonType tmp in SingletonNotCreate<CGameManager>.Instance.missonTypes)
                    {                        
                        if (tmp == emMissonType.emMissonType_Empty)
                        {
                            continue;
                        }
                        // Matches the per-color ball mission whose enum value is the block's color
                        // value shifted by a fixed offset. That color's remaining count goes down
                        // by one and is shown clamped at 0.
                        if (SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_Ball_BLUE) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_Ball_PINK)
                            && (int)tmp == ((int)BlockColor + 18))
                        {
                            int tmpNum = SingletonNotCreate<CStageManger>.Instance.S_GetBallCountEachColor((int)BlockColor -1) - 1;
                            SingletonNotCreate<CStageManger>.Instance.S_SetBallCountEachColor( (int)BlockColor - 1, tmpNum);

                            SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(tmp), "" + (tmpNum<=0?0: tmpNum)
                                                                    , this.getCenterPos(), this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                        }
                        
                    }
                }

                if (MyGameInfo.mcd_playInfo.numBossStageType != 0) {
                    if (!SingletonNotCreate<CStageManger>.Instance.isLastFXStart) {
                        Vector3 tmpVec = Vector3.zero;
                        if (MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4) {
                            tmpVec = Singleton<CBossManager>.Instance.mBossTargetPos.position;
                        } else {
                            tmpVec = Singleton<CBossManager>.Instance.BossTargetPos.position;
                        }

                        // A ball in a boss stage sends 10 damage pieces of 1000 / 10 = 100 each.
                        // Each piece starts a further step later, and both shared delays keep
                        // growing for the blocks that follow.
                        int loopCount = 10;
                        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall += 0.5f;
                        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTime;
                        for (int i = 0; i < loopCount; i++) {
                            transTmp = null;

                            GameObject objDamageBlock = CPoolManager.Instance.Spawn(PoolType.CBossDamageBlock, getCenterPos());
                            objDamageBlock.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                            scripteTmp = null;
                            scripteTmp = objDamageBlock.GetComponent<CBossDamageStar>();
                            scripteTmp.fromVec = getCenterPos();
                            scripteTmp.toVec = tmpVec;
                            scripteTmp.color = this._blockColor;
                            scripteTmp.delayTime = SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall;
                            scripteTmp.index = i;
                            scripteTmp.Damage = 1000 / loopCount;
                            scripteTmp.skillType = emBossDamageSkillID.BossActtackBall;
                            scripteTmp.StartBossDamageStar();
                            SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTimeBall;
                            SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTime;
                        }
                    }
                }
            }

            if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 0) {
                SingletonNotCreate<CGameManager>.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;
            }

            yield return new WaitForSeconds(0.38f);

            // Hidden and uncollidable before it leaves the slot data, so other blocks' raycasts no
            // longer see it.
            mySprR.enabled = false;
            myBox2d.enabled = false;
            StartCurveHide();

            SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);

            yield return new WaitForSeconds( 0.5f );
            beforState = State;
            State = emBlockState.emBlockState_DestroyEnd;
            tag = Singleton<MyGameInfo>.Instance.tagBlock;
            yield return StartCoroutine( CorSetScore( Dtype ) );

            yield return new WaitForSeconds( 1.9f );
            
            DestroyBlock();
        } else {

            // Normal break: it updates the brick mission, hits its neighbours unless this is a
            // combo boom, releases rainbow sprites, and plays the boom animation in its color.
            // BLUE to YELLOW map to 0 to 5, and any other color uses 0. After 0.38 s it hands over
            // to CorSetAnimationPangEnd.
            if( isBrick && SingletonNotCreate<CGameManager>.Instance.IsThisMisson( emMissonType.emMissonType_Brick_Destory ) ) 
            {
                int nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)BearMssionType.BearMssionType_Brick) - 1;
                MyGameInfo.mcd_playInfo.S_SetDeleteBlock((int)BearMssionType.BearMssionType_Brick, nTempBlock);
                int nTmp = nTempBlock;
                nTmp = nTmp <= 0 ? 0 : nTmp;

                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_Brick_Destory), "" + nTmp,
                                        this.getCenterPos(), this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            }

            if (Dtype != emBlockDestoryType.emBlockDestoryType_ComboBoom) {
                StartCoroutine(findLayer(Dtype));
            }
            if (scripteRainBowBlock != null) {
                scripteRainBowBlock.enableFalseSrs(this);
            }
            if (Dtype == emBlockDestoryType.emBlockDestoryType_CrateFx6BoomFlyMini) {
                StartCoroutine(flyMini());
            }

            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiboon);

            int tmpBlockIndex = 0;
            switch (_blockColor)
            {
                case emBlockColors.emBlockColors_BLUE:
                    tmpBlockIndex = 0;
                    break;
                case emBlockColors.emBlockColors_GREEN:
                    tmpBlockIndex = 1;
                    break;
                case emBlockColors.emBlockColors_PINK:
                    tmpBlockIndex = 2;
                    break;
                case emBlockColors.emBlockColors_PURPLE:
                    tmpBlockIndex = 3;
                    break;
                case emBlockColors.emBlockColors_RED:
                    tmpBlockIndex = 4;
                    break;
                case emBlockColors.emBlockColors_YELLOW:
                    tmpBlockIndex = 5;
                    break;
            }
            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniBlockColor, tmpBlockIndex);

            if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 0)
            {
                SingletonNotCreate<CGameManager>.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;
            }
            yield return new WaitForSeconds(0.38f);
            StartCoroutine(CorSetAnimationPangEnd(Dtype));

            
        }
        yield return 0;

    }

    /// <summary>
    /// Stops this component's coroutines first, so no loop touches the block while Unity destroys
    /// the object at the end of the frame.
    /// </summary>
    private void DestroyBlock() {
        StopAllCoroutines();
        Destroy(this.gameObject);
    }

    private IEnumerator flyMini() {
        yield return 0;
    }

    /// <summary>
    /// Side effects of a break on the four neighbouring cells, with a RailHammer break skipping all
    /// of them. An itemHammer break also removes a brick fly item on this block, and an Fx6Boom
    /// break stops after that step. The right and lower cells are only probed when they lie inside
    /// the grid.
    /// </summary>
    private IEnumerator findLayer(emBlockDestoryType Dtype) {
        if (Dtype == emBlockDestoryType.emBlockDestoryType_RailHammer) {
            yield break;
        }
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        if (Dtype == emBlockDestoryType.emBlockDestoryType_itemHammer && emflyType == emFlyType.emFlyTypeBrick && flyItem != null) {
            flyItem.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);

        }

        if (Dtype == emBlockDestoryType.emBlockDestoryType_Fx6Boom) {
            yield break;
        }
        Vector2 tmpRayStartPos = new Vector2(rayStartPos.x - _blockMoveSize, rayStartPos.y);
        RaycastHit2D[] hits = Physics2D.RaycastAll(tmpRayStartPos, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoPlayAndAtionMask);
        inFindLayerHitProcess(hits);

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX + 1, m_nY) == false) {
            tmpRayStartPos = new Vector2(rayStartPos.x + _blockMoveSize, rayStartPos.y);
            hits = Physics2D.RaycastAll(tmpRayStartPos, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoPlayAndAtionMask);
            inFindLayerHitProcess(hits);
        }

        tmpRayStartPos = new Vector2(rayStartPos.x, rayStartPos.y + _blockMoveSize);
        hits = Physics2D.RaycastAll(tmpRayStartPos, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoPlayAndAtionMask);
        inFindLayerHitProcess(hits);

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY + 1) == false) {
            tmpRayStartPos = new Vector2(rayStartPos.x, rayStartPos.y - _blockMoveSize);
            hits = Physics2D.RaycastAll(tmpRayStartPos, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoPlayAndAtionMask);
            inFindLayerHitProcess(hits);
        }

        yield return 0;


    }

    /// <summary>
    /// Returns true and starts tearing the web when this block's own cell holds a spider web. It
    /// returns false when the cell is outside the grid.
    /// </summary>
    private bool FindCSpideWeb() {
        bool isExistsFindSpideWeb = false;
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY) == true) {
            return isExistsFindSpideWeb;
        }

        CLayer scriptLayer = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY].m_scrLayer1;
        if (scriptLayer != null && scriptLayer.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb) {
            scriptLayer.StartDestorySpideWeb(emBlockDestoryType.emBlockDestoryType_Macthed);
            isExistsFindSpideWeb = true;
        }

        return isExistsFindSpideWeb;
    }

    /// <summary>
    /// For each neighbour hit, damages what the ray found: fly items are destroyed, layers other
    /// than spider webs are destroyed, blocks lose their fly item, statues lose hp, oil and honey
    /// start their own destruction.
    /// </summary>
    private void inFindLayerHitProcess(RaycastHit2D[] hit) {
        for (int i = 0; i < hit.Length; i++) {
            if (hit[i]) {
                Transform tarTag = hit[i].transform;
                if (tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagFlyItem)) {
                    CFly scrFlyItem = tarTag.GetComponent<CFly>();
                    if (scrFlyItem != null) {
                        scrFlyItem.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
                    }

                } else if (tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1) || tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2)) {
                    CLayer scriptLayer = tarTag.GetComponent<CLayer>();
                    if( scriptLayer.emLayer1Kind != emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb ) {
                        scriptLayer.StartDestory( emBlockDestoryType.emBlockDestoryType_Macthed );
                    }
                } else if (tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
                    CBlock scriptBlock = tarTag.GetComponent<CBlock>();
                    if (scriptBlock != null) {
                        if (scriptBlock.emflyType != emFlyType.emFlyTypeNone) {
                            scriptBlock.StartFlyItemDestory();
                        }
                    }

                    if (scriptBlock == null) {
                        CStatue scriptStatue = tarTag.GetComponent<CStatue>();
                        if (scriptStatue != null) {
                            scriptStatue.DownHp(emBlockDestoryType.emBlockDestoryType_Macthed, m_nX, m_nY, false);
                        }
                    }
                } else if (tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagOil)) {
                    COil scriptOil = tarTag.GetComponent<COil>();
                    scriptOil.OilDestory();
                } else if (tarTag.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney)) {
                    CHoneyBlock scriptHoney = tarTag.GetComponent<CHoneyBlock>();
                    scriptHoney.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                }
            }
        }
    }
    public IEnumerator CorSetAniPangEnd() {
        yield return 0;
    }

    /// <summary>
    /// Finishes a normal break. The block leaves the slot data first, a fish is released to play,
    /// and mission counters are updated. The block is then marked DestroyEnd, sends boss damage in
    /// boss stages, scores, and is destroyed 0.5 s later. Any exception in the counting step
    /// destroys the block at once instead.
    /// </summary>
    public IEnumerator CorSetAnimationPangEnd(emBlockDestoryType Dtype = 0) {
        SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);
        if (isFishCreated)
        {
            if (m_scrFish != null)
            {
                m_scrFish.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                m_scrFish.Action(typeFxBoom, BlockColor, getCenterPos(), 1.6f);
                m_scrFish = null;
                isFishCreated = false;
            }
        }

        try {
            // Progress marker through the counting step: it holds 0 to 6 depending on how far the
            // block got.
            m_nLogCount = 0;
            if ( mySprR != null ) {
                mySprR.enabled = false;
            }
            StartCurveHide();
            m_nLogCount = 1;
            if ( myBox2d != null ) {
                myBox2d.enabled = false;
            }
            m_nLogCount = 2;
            if( Singleton<CGameCenterManager>.Instance != null ) {
                Singleton<CGameCenterManager>.Instance.Check_AchMove10BlockBroken0( false );
            }
            m_nLogCount = 3;
            // Only blocks with a real maximum turn, not -1, are taken out of the stage's rainbow
            // list.
            if( S_maxTurn != -1 && SingletonNotCreate<CStageManger>.Instance.listRainbowBlocks != null) {
                SingletonNotCreate<CStageManger>.Instance.listRainbowBlocks.Remove( this );
            }

            m_nLogCount = 4;
            if ( isBall == false && Dtype != emBlockDestoryType.emBlockDestoryType_RailHammer ) {
		        
                // Per-color and total destroy counts are kept only for colors that fit the array.
                // Balls and RailHammer breaks are not counted.
                if (SingletonNotCreate<CGameManager>.Instance.numExplosionBlock != null && (int)this.BlockColor < SingletonNotCreate<CGameManager>.Instance.numExplosionBlock.Length) {
                    SingletonNotCreate<CGameManager>.Instance.numExplosionBlock[(int)this.BlockColor]++;
                    SingletonNotCreate<CGameManager>.Instance.numExplosionTotalBlocks++;
                }


                if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_allBlockDestory) == true) {
                    // Remaining count is the stage total minus everything destroyed so far, shown
                    // clamped at 0.
                    int nTempBlock = MyGameInfo.mcd_playInfo.S_nCloseTotalDelete - SingletonNotCreate<CGameManager>.Instance.numExplosionTotalBlocks;
                    if (SingletonNotCreate<CUIManager>.Instance != null)
                    {
                        SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_allBlockDestory)
                        , "" + (nTempBlock <= 0 ? 0 : nTempBlock), this.getCenterPos(), this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                    }
		        } else if(SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_BLUE_BlockDestory) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_BLACK_BlockDestory))
                {
                    foreach (emMissonType tmp in SingletonNotCreate<CGameManager>.Instance.missonTypes)
                    {
                        if (tmp == emMissonType.emMissonType_Empty)
                        {
                            continue;
                        }
                        if (SingletonNotCreate<CGameManager>.Instance.IsThisMissonSmallAndSame(emMissonType.emMissonType_BLUE_BlockDestory) && SingletonNotCreate<CGameManager>.Instance.IsThisMissonBigAndSame(emMissonType.emMissonType_BLACK_BlockDestory)
                            && (int)tmp == (int)this.BlockColor)
                        {

                            int nTempBlock = 0;

                            if ( SingletonNotCreate<CGameManager>.Instance.numExplosionBlock != null && (int)tmp < SingletonNotCreate<CGameManager>.Instance.numExplosionBlock.Length) {
                                // Remaining count for one color is its mission maximum minus that
                                // color's destroy count; for example, 20 - 5 shows 15.
                                nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlockMax((int)tmp - 1) - SingletonNotCreate<CGameManager>.Instance.numExplosionBlock[(int)tmp];
                            }
                            if (SingletonNotCreate<CUIManager>.Instance != null) {
                                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(tmp), "" + (nTempBlock <= 0 ? 0 : nTempBlock)
                                                                        , this.getCenterPos(), this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                            }

                        }
                    }
                }
                else if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_MacthBlock) && this.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    // The match-block counter is lowered before it is shown; for example, 3
                    // becomes 2.
                    int nTempBlock = --MyGameInfo.mcd_playInfo.m_nMissionMatchBlock;
                    if (SingletonNotCreate<CUIManager>.Instance != null)
                    {
                        SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_MacthBlock)
                        , "" + (nTempBlock <= 0 ? 0 : nTempBlock), this.getCenterPos(), emBlockColors.emBlockColors_Empty, emBearType.emBearType1x2, emBearAniType.emBearTypeIdle1);
                    }
                }
            }

            m_nLogCount = 6;
        } catch (Exception e) {
            Debug.LogError("devlog block CorSetAniPangEnd e : " + e.StackTrace);
            this.State = emBlockState.emBlockState_DestroyEnd;
            this.tag = Singleton<MyGameInfo>.Instance.tagBlock;
            DestroyBlock();
            yield break;
        }
        
        yield return new WaitForSeconds(0.1f);

        beforState = State;
        State = emBlockState.emBlockState_DestroyEnd;
        tag = Singleton<MyGameInfo>.Instance.tagBlock;

        // In boss stages, each non-ball block sends one damage piece to the boss target, unless
        // the final effect has started or this was a RailHammer break. The shared delay then grows
        // for the next block.
        if (MyGameInfo.mcd_playInfo.numBossStageType != 0 && !isBall) {
            if (!SingletonNotCreate<CStageManger>.Instance.isLastFXStart && Dtype != emBlockDestoryType.emBlockDestoryType_RailHammer) {
                //콤보수 세기
		        if ( Singleton<ComboBomManager>.Instance != null )
		        {
			        Singleton<ComboBomManager>.Instance.setComboBomCount( this.BlockColor );
		        }

		        Transform damageFly = CPoolManager.Instance.Spawn( PoolType.CBossDamageBlock, getCenterPos()).transform;
                if (damageFly != null) {
                    damageFly.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                    var scripteFly = damageFly.GetComponent<CBossDamageStar>();
                    if (scripteFly != null) {
                        scripteFly.color = this.BlockColor;
                        scripteFly.fromVec = this.getCenterPos();
                        scripteFly.skillType = emBossDamageSkillID.BossActtackBlock;
                        scripteFly.delayTime = SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime;
                        if (MyGameInfo.mcd_playInfo.numBossStageType == 1 || MyGameInfo.mcd_playInfo.numBossStageType == 4) {
                            scripteFly.toVec = Singleton<CBossManager>.Instance.mBossTargetPos.position;
                        } else {
                            scripteFly.toVec = Singleton<CBossManager>.Instance.BossTargetPos.position;
                        }
                        scripteFly.StartBossDamageStar();
                    }
                }
                SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTime;
            }
        }
        yield return StartCoroutine(CorSetScore(Dtype));
        yield return new WaitForSeconds( 0.5f );
        if( this.gameObject != null ) {
	        DestroyBlock();
        }
    }

    /// <summary>
    /// Adds this block's score to the score bar, using the default start score when none was set.
    /// An Fx6Boom break also shows a floating score label and calls the bar update a second time.
    /// In a score mission, the label then shows the close score minus the current game score,
    /// clamped at 0.
    /// </summary>
    private IEnumerator CorSetScore(emBlockDestoryType Dtype) {
        if (SingletonNotCreate<CUIManager>.Instance != null) {
            if (SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null) {
                if (m_nThisBlockScore == 0) {
                    m_nThisBlockScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoStart ;
                }

                yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), m_nThisBlockScore));
            }

            if (SingletonNotCreate<CUIManager>.Instance != null && Dtype == emBlockDestoryType.emBlockDestoryType_Fx6Boom)
            {
                if (SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null)
                {
                    var objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(getCenterPos()));
                    objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, m_nThisBlockScore.ToString(), emBlockColors.emBlockColors_PINK);
                    yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), m_nThisBlockScore));
                }
            }
        }

        if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Score) && Dtype != emBlockDestoryType.emBlockDestoryType_RailHammer) {
            int nTemp = (int)MyGameInfo.mcd_playInfo.lCloseScore - SingletonNotCreate<CGameManager>.Instance.S_numGameScore;

            nTemp = (int)nTemp <= 0 ? 0 : nTemp;
           
            if (SingletonNotCreate<CUIManager>.Instance != null) {
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_Score), "" 
                                                        + (int)nTemp, this.getCenterPos(), this.BlockColor, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
            }
        }

        yield return 0;
    }

    /// <summary>
    /// 마나 블럭인지 체크
    /// </summary>
    /// <returns></returns>
    public bool GetManaregenBlock() {
        // Only true outside boss stages, for non-balls, before the final effect, with
        // miniDelayTime still -1, and once the stage episode number has passed nNotFxEp.
        if( MyGameInfo.mcd_playInfo.numBossStageType == 0 && isBall == false && SingletonNotCreate<CStageManger>.Instance.isLastFXStart == false
            && this.miniDelayTime == -1 && SingletonNotCreate<CStageManger>.Instance.m_NowEpNum > SingletonNotCreate<CGameManager>.Instance.nNotFxEp )
        {
                return true;
        }
        return false;
    }

    /// <summary>
    /// Combo and last boom exclude each other. Random.Range with ints excludes the upper bound, so
    /// it returns 0 to 10 and a red boom comes up with a chance of 1 in 11; that boom is scaled to
    /// 1.6 and drawn one sorting step higher.
    /// </summary>
    public void SetIsBoom(bool isLastBoom) {
        isComboBoom = !isLastBoom;
        this.isLastBoom = isLastBoom;
        Transform tempT = Instantiate(SingletonNotCreate<CPreFabManager>.Instance.m_preBoom) as Transform;
        tempT.parent = myTrans;
        scriptBoom = tempT.GetComponent<CNewBoom>();
        scriptBoom.isLastBoom = isLastBoom;

        if (UnityEngine.Random.Range(0, 11) == 5) {
            scriptBoom.bRedBoom = true;
            scriptBoom.m_traOffset.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            scriptBoom.m_srBoom.sortingOrder++;
        }
    }

    /// <summary>
    /// Does nothing when an Fx6Boom child already exists, so repeated calls create at most one.
    /// </summary>
    public void SetFxBoom() {
        if (scriptFx6Boom != null) {
            return;
        }
        Transform traFx6Boom = Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFx6Boom) as Transform;
        traFx6Boom.parent = tranBlock;
        scriptFx6Boom = traFx6Boom.GetComponent<CFx6BoomController>();
        scriptFx6Boom.gameObject.SetActive(true);
        scriptFx6Boom.typeFxBoom = typeFxBoom;
    }

    /// <summary>
    /// Blocks outside the base grid are deactivated, and blocks inside it are activated.
    /// </summary>
    public void AIOutBlock() {
        if( m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX || m_nY >= MyGameInfo.mcd_playInfo.m_nBaseY ) {
            base.gameObject.SetActive( false );
        } else {
            base.gameObject.SetActive( true );
        }
    }

    private void StartCurveHide() {
        StartCoroutine(CorStartCurveHide());
    }

    /// <summary>
    /// Fades the C sprite from opaque to clear over 0.5 s. t stops growing at 1, and Color.Lerp
    /// clamps t to that value. For example, frames of 0.1 s add 0.2 each, so the sprite is clear
    /// after 5 frames. The loop does not end by itself: it runs until coroutines are stopped or the
    /// object is destroyed.
    /// </summary>
    private IEnumerator CorStartCurveHide() {
        float duration = 0.5f;
        float t = 0;
        Color startColor = Color.white;
        Color endColor = new Color(1f, 1f, 1f, 0f);
        while (true) {
            mySprRC.color = Color.Lerp(startColor, endColor, t);
            if (t < 1) {
                t += Time.deltaTime / duration;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void SetSRsEnable( bool bEnable ) {
        mySprR.enabled = bEnable;
        mySprRC.enabled = bEnable;
    }

    /// <summary>
    /// Only a matching block inside the grid runs this. It checks the cells above, left, right and
    /// below in turn, destroys each neighbour that is also a matching block, and destroys itself
    /// when any match was found.
    /// </summary>
    public void MatchBlockCheck() {
        if (BlockColor != emBlockColors.emBlockColors_MatchingBlock) {
            return;
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY)) {
            return;
        }

        CSlot tmpCSlot = null;
        
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY-1) == false) {
            tmpCSlot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY-1];
            _bMatchedBlock = IsBlockMatchedInThisSloct(tmpCSlot);
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX-1, m_nY) == false) {
            tmpCSlot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX-1, m_nY];
            _bMatchedBlock = IsBlockMatchedInThisSloct(tmpCSlot);
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX+1, m_nY) == false) {
            tmpCSlot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX+1, m_nY];
            _bMatchedBlock = IsBlockMatchedInThisSloct(tmpCSlot);
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY+1) == false) {
            tmpCSlot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY+1];
            _bMatchedBlock = IsBlockMatchedInThisSloct(tmpCSlot);
        }
        
        if (_bMatchedBlock) {
            StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
        }
    }

    /// <summary>
    /// Destroys a neighbouring matching block and reports true. It also reports true when a match
    /// was already found earlier, so a later empty neighbour cannot clear the flag.
    /// </summary>
    private bool IsBlockMatchedInThisSloct(CSlot slotTmp) {
        if (slotTmp.m_scrBlock != null) {
            if (slotTmp.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock) {
                slotTmp.m_scrBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
                return true;
            }
        }

        if (_bMatchedBlock) {
            return true;
        }

        return false;
    }
	
    /// <summary>
    /// Moves the book effect back under this block and hands its sprite to the block animator
    /// again.
    /// </summary>
    private void Reset_BookEffect() {
        bookBottomEffectManager.transform.position = new Vector3( base.gameObject.transform.position.x + 0.4f, -5, 0 );
        bookBottomEffectManager.SetPos( myTrans );
        m_scrBlockAni.SetBookBottomEffect( sprBooklBottomEffect );
    }

    #region INWATER
    /// <summary>
    /// Upward twin of geussToVec_onlyDown, used in water. A block on the water's top row with
    /// nothing directly above it rises exactly one cell. Otherwise it casts up to 100 units and
    /// counts moving blocks with the same water flag as extra cells. The first solid hit gives
    /// hit.y minus weight cells, and water walls and CDOil then shift the result.
    /// </summary>
    public Vector3 geussToVec_onlyUp() {
        CDOil scrDOil = null;
        Vector3 returnVector = Vector3.zero;
        int sendindex = 1;
        int weightMultiflyIndex = 1;
        int cStatueIndex = 0;
        m_nDOilCount = 0;
        bool isBreak = false;
        bool isFindBlockInColumn = false;
        listVecDoilPos.Clear();
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        Vector2 tmpRayStartPos = Vector2.zero;
        Vector2 dirRay = Vector2.zero;
        CBlock scripteBlock = null;
        CStatue scriptCStatue = null;
        listCStatueCheck.Clear();

        bool bCheckBlock = false;//수조 제일 윗칸에 블럭이 있는지 체크
        if (m_nY == MyGameInfo.mcd_playInfo.m_nWaterStartY)
        {
            tmpRayStartPos = rayStartPos + new Vector2(0, _blockMoveSize);
            dirRay = Vector2.up;
            hitInGeussToVec_onlyDown = Physics2D.RaycastAll(tmpRayStartPos, dirRay, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            for (int i = 0; i < hitInGeussToVec_onlyDown.Length; i++)
            {
                if (hitInGeussToVec_onlyDown[i])
                {
                    bCheckBlock = true;
                }
            }

            if (bCheckBlock == false)//흘러나오는 맨 윗칸에 블럭이 없다면 
            {
                return new Vector3(myTrans.position.x, myTrans.position.y + Singleton<MyGameInfo>.Instance.moveSize, 0);
            }
        }

        while (true) {
            listVecDoilPos.Clear();
            tmpRayStartPos = rayStartPos + new Vector2(0, _blockMoveSize);
            dirRay = Vector2.up;
            hitInGeussToVec_onlyDown = Physics2D.RaycastAll(tmpRayStartPos, dirRay, rayLengthUp, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            isFindBlockInColumn = false;
            isBreak = false;
            for (int i = 0; i < hitInGeussToVec_onlyDown.Length; i++) {
                if (hitInGeussToVec_onlyDown[i]) {
                    traHitTmpInGussToVec_onlyDown = hitInGeussToVec_onlyDown[i].transform;
                    if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                        scripteBlock = traHitTmpInGussToVec_onlyDown.GetComponent<CBlock>();
                        // Moving blocks only add weight when they share this block's water flag.
                        // Other moving hits are checked for statues.
                        if (scripteBlock != null && scripteBlock.bInWater == bInWater)
                        {
                            weightMultiflyIndex++;
                        }
                        else
                        {
                            scriptCStatue = traHitTmpInGussToVec_onlyDown.GetComponent<CStatue>();
                            if (scriptCStatue != null)
                            {
                                listCStatueCheck.Add(scriptCStatue);
                                cStatueIndex++;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < hitInGeussToVec_onlyDown.Length; i++) {
                if (hitInGeussToVec_onlyDown[i]) {
                    traHitTmpInGussToVec_onlyDown = hitInGeussToVec_onlyDown[i].transform;
                    if (!traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                        // Example: with a solid hit at y 1.44, two weight cells and a cell of
                        // 0.72, the landing point is 1.44 - 1.44 = 0.0.
                        returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y - (weightMultiflyIndex * _blockMoveSize), 0);
                        if (cStatueIndex > 0) {
                            for (int i2 = cStatueIndex - 1; i2 >= 0; i2--) {
                                int iLastY = (int)Mathf.Round(((returnVector.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) * -1);
                                // Same statue walk as the downward guess, but pushing the landing
                                // point down one cell per blocked side cell.
                                for (int i3 = 0; i3 < iLastY - m_nY; i3++) {
                                    int tmp = 1;
                                    if (listCStatueCheck[i2].m_nX < m_nX) {
                                        tmp = -1;
                                    }

                                    if (SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX + tmp, iLastY - i3].IsExistsMoveFailBlock())
                                    {
                                        weightMultiflyIndex++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                weightMultiflyIndex += 4;//따로 체크없이 5스테이지 와 맞춰서 4박스 더해줌
                            }
                            returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y - (weightMultiflyIndex * _blockMoveSize), 0);
                        } 

                        
                        if (SingletonNotCreate<CSlotManager>.Instance.m_listCDOil.Count != 0) {
                            if (bInDimension == true) {
                                if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                                    scrDOil = traHitTmpInGussToVec_onlyDown.GetComponent<CDOil>();
                                    if (scrDOil.bLastY == true) {
                                        returnVector = new Vector3(myTrans.position.x, traHitTmpInGussToVec_onlyDown.position.y - ((weightMultiflyIndex - 1) * _blockMoveSize), 0);
                                        returnVector.y = (float)System.Math.Round((double)returnVector.y, 2);
                                        return returnVector;
                                    }
                                }
                            } else {
                                if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil)) {
                                    CDOil scripeDoil = traHitTmpInGussToVec_onlyDown.GetComponent<CDOil>();
                                    if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(scripeDoil.m_nX, scripeDoil.m_nY) == false) {
                                        m_nDOilCount++;
                                        listVecDoilPos.Add(traHitTmpInGussToVec_onlyDown.position);
                                        isFindBlockInColumn = true;
                                        m_bDoilLock = true;
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagOil) || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney)
                        || traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall)) {
                        if (bInDimension == false) {
                            if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
                                CBlock scriptBlock = traHitTmpInGussToVec_onlyDown.GetComponent<CBlock>();
                                if (scriptBlock != null) {
                                    if (scriptBlock.bInDimension == true) {
                                        continue;
                                    }
                                }
                            }
                        }

                        isBreak = true;
                        break;
                    }
                }
            } 

            sendindex++;
            if (sendindex > 20) {
                return returnVector;
            }

            if (isBreak == true) {
                // A water wall stop checks the water's top row and the row just above it in this
                // column. If both are empty or moving, the block rises two more cells. If only the
                // top row is empty or moving, it rises one. If the top row is settled but the row
                // above it is empty, it also rises one.
                if (traHitTmpInGussToVec_onlyDown.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall)) {
                    RaycastHit2D hitWaterTop = Physics2D.Raycast(SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, MyGameInfo.mcd_playInfo.m_nWaterStartY].GetCenterPos(), Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
                    if (!hitWaterTop || hitWaterTop.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                        hitWaterTop = Physics2D.Raycast(SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, MyGameInfo.mcd_playInfo.m_nWaterStartY - 1].GetCenterPos(), Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
                        if (!hitWaterTop || hitWaterTop.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock)) {
                            returnVector.y += Singleton<MyGameInfo>.Instance.moveSize * 2;
                        } else {
                            returnVector.y += Singleton<MyGameInfo>.Instance.moveSize;
                        }
                    } else {
                        hitWaterTop = Physics2D.Raycast(SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, MyGameInfo.mcd_playInfo.m_nWaterStartY - 1].GetCenterPos(), Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
                        if (!hitWaterTop) {
                            returnVector.y += Singleton<MyGameInfo>.Instance.moveSize;
                        }
                    }
                }

                if (bInDimension == false) {
                    // Each counted CDOil lowers the point by one cell. If the result ends up less
                    // than 0.1 below a stored CDOil, it rises one cell back and the count and lock
                    // are cleared.
                    returnVector.y -= Singleton<MyGameInfo>.Instance.moveSize * m_nDOilCount;

                    float fTmpRes = 0;
                    for (int i = 0; i < listVecDoilPos.Count; i++) {
                        fTmpRes = (float)System.Math.Round((double)(returnVector.y - listVecDoilPos[i].y), 2);
                        if (fTmpRes > -0.1f) {
                            returnVector.y += Singleton<MyGameInfo>.Instance.moveSize;
                            m_nDOilCount = 0;
                            m_bDoilLock = false;
                        }
                    }
                }
            }

            if (isBreak == true) {
                break;
            }
        }
        returnVector.y = (float)System.Math.Round((double)returnVector.y, 2);
        return returnVector;


    }

    /// <summary>
    /// Water twin of CorStayToDownStart: the same 0.19 s plus 0.1 s delay, followed by an upward
    /// guess and movement.
    /// </summary>
    private IEnumerator CorStayToDownStartUp()
    {
        beforState = State;
        State = emBlockState.emBlockState_DownStart;
        yield return new WaitForSeconds(_fWaveTime);
        if (isIdleAni)
        {
            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
        }
        else
        {
            myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle);
        }
        yield return new WaitForSeconds(0.1f);
        m_bDoilLock = false;
        toVec = geussToVec_onlyUp();
        StartCoroutine(CorDowningStartUp());   
    }
    /// <summary>
    /// Water twin of CorDownStart: it follows an upward move and recomputes toVec with
    /// geussToVec_onlyUp.
    /// </summary>
    private IEnumerator CorDownStartUp(bool isStayToDown)
    {
        if (isStayToDown)
        {
            yield return new WaitForSeconds(_fWaveTime);
            if (isIdleAni)
            {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle2);
            }
            else
            {
                myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiIdle);
            }
        }

        emflyType = emFlyType.emFlyTypeNone;
        beforState = State;
        tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
        State = emBlockState.emBlockState_DownStart;
        m_bDoilLock = false;
        while (true)
        {
            if (myTrans == null)
            {
                yield break;
            }

            if (State == emBlockState.emBlockState_DownStart || State == emBlockState.emBlockState_Downing)
            {
                if (!m_bDoilLock)
                {
                    toVec = geussToVec_onlyUp();
                }
                downloop = true;
                if (State == emBlockState.emBlockState_DownStart)
                {
                    StartCoroutine(CorDowningStartUp());
                }
            }
            if (State == emBlockState.emBlockState_stayIdle)
            {
                downloop = false;
                yield break;
            }
            yield return 0;
        }
    }
    /// <summary>
    /// Moves a block upward in water. It does nothing while the block is destroying or matching.
    /// Above the water's start row, or at or past m_nBaseX, the block simply rests. It snaps within
    /// 0.1 (0.5 with a user speed-up) or once it has passed the target, then settles and matches,
    /// or is destroyed if its sprite is hidden and it carries no fish.
    /// </summary>
    private IEnumerator CorDowningStartUp()
    {
        if (State == emBlockState.emBlockState_DestroyEnd || State == emBlockState.emBlockState_Destroying || State == emBlockState.emBlockState_macthing)
        {
            yield break;
        }

        if (m_nY < MyGameInfo.mcd_playInfo.m_nWaterStartY || m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
        {
            State = emBlockState.emBlockState_stayIdle;
            yield break;
        }

        beforState = State;
        State = emBlockState.emBlockState_Downing;
        Vector3 tmpMypos = Vector3.zero;
        Vector3 tmpToVecpos = Vector3.zero;
        Vector3 dir = Vector3.zero;
        float offset = 0f;
        while (true)
        {
            tmpMypos = myTrans.position;
            tmpToVecpos = toVec;
            tmpToVecpos.x = tmpMypos.x = 0;
            dir = tmpToVecpos - tmpMypos;
            float leftDistance = dir.magnitude;
            dir.Normalize();

            offset = _speedDownUser <= 0f ? 0.1f : 0.5f;

            if (leftDistance <= offset || dir.y < 0)
            {
                myTrans.position = toVec;
                break;
            }
            myTrans.position += (dir * (_speedDown + _speedDownUser) * (Time.deltaTime * SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale));

            yield return new WaitForFixedUpdate();
        }

        RaycastHit2D hit1 = Physics2D.Raycast(getCenterPos(), -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayIceMask);

        if (hit1)
        {
            CFly scrFly = hit1.transform.GetComponent<CFly>();
            if (scrFly != null)
            {
                emflyType = scrFly.emType;
                flyItem = scrFly;
            }
        }

        if (mySprR.enabled || isFishCreated)
        {
            beforState = State;
            State = emBlockState.emBlockState_macthing;
            myTrans.tag = Singleton<MyGameInfo>.Instance.tagBlock;
            SetXY();
            // The match coroutine is started without waiting for it, so the flag goes back to true
            // once the match reaches its first yield.
            StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorMatchBlock(this, m_bPossibleMatch));
            m_bPossibleMatch = true;
        }
        else
        {
            DestroyBlock();
        }

        if (BlockColor == emBlockColors.emBlockColors_Star && bookBottomEffectManager != null)
        {
            bookBottomEffectManager.HoldPosition();
        }
    }

    /// <summary>
    /// Matches a block where it stands, without falling, and skips the next landing animation.
    /// After the match and 0.1 s more, the fish-effect flag is cleared.
    /// </summary>
    public void StartStayMatch()
    {
        StartCoroutine(CorStartStayMatch());
    }

    private IEnumerator CorStartStayMatch()
    {
        m_bPassLanding = true;
        beforState = State;
        State = emBlockState.emBlockState_macthing;
        myTrans.tag = Singleton<MyGameInfo>.Instance.tagBlock;
        SetXY();
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorMatchBlock(this, m_bPossibleMatch));

        yield return new WaitForSeconds(0.1f);
        m_bCanMakeFxFish = false;
    }

    /// <summary>
    /// Water twin of CorStayLoop. It also exits when the block is above the water's start row or at
    /// or past m_nBaseX. It probes the cell above instead of below, ignores water-wall hits, and
    /// after rising wakes resting blocks below it for up to 40 cells, stopping at a water wall.
    /// </summary>
    private IEnumerator CorStayLoopUp()
    {
        if (bInDimension == true)
        {
            yield break;
        }

        if (m_nY < MyGameInfo.mcd_playInfo.m_nWaterStartY || m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX)
        {
            State = emBlockState.emBlockState_stayIdle;
            yield break;
        }

        if (m_scrSlot.m_scrHoneyBlock != null || m_scrSlot.m_scrBlockMake != null
                    || (m_scrSlot.m_scrLayer1 != null && m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb))
        {
            if (m_scrSlot.m_scrLayer1 != null && m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
            {
                State = emBlockState.emBlockState_stayIdle;
            }
            yield break;
        }

        if (MyGameInfo.mcd_playInfo.m_nWaterStartY == 0)
        {// 물이 있는 스테이지에서만
            m_bCanMakeFxFish = false;
        }
        fAddTimeStayLoop = 0;
        nDoilCount = 1;
        if (State == emBlockState.emBlockState_Destroying || State == emBlockState.emBlockState_DestroyEnd)
        {
            yield break;
        }
        if (stayloop == true)
        {//이미 돌고 있다면 넘어감
            if (State != emBlockState.emBlockState_DownStart && State != emBlockState.emBlockState_Downing && State != emBlockState.emBlockState_stayIdle)
            {
                State = emBlockState.emBlockState_stayIdle;
            }
            nDoilCount = 1;
            yield break; //이미 코루틴 실행중  
        }

        beforState = State;
        State = emBlockState.emBlockState_stayIdle;


        if (bInDimension == true && IsOutBlock() == false)
        {
            if (m_scrSlot.m_scrBgLayer1 != null)
            {
                if (m_scrSlot.m_scrBgLayer1.bLastY)
                {
                    tag = Singleton<MyGameInfo>.Instance.tagBlock;
                    SetXY();
                    yield break;
                }
            }
        }

        if (BlockColor == emBlockColors.emBlockColors_FixIron)
        {//철창블럭
            yield break;
        }
        stayloop = true;
        if (myTrans == null)
        {
            myTrans = this.transform;
        }

        emflyType = emFlyType.emFlyTypeNone;
        m_bSelectBtTaget = false;
        tag = Singleton<MyGameInfo>.Instance.tagBlock;
        if (m_bDoilLock)
        {
            yield return new WaitForSeconds(0.1f * m_nDOilCount);
        }
        SetXY();


        _speedDownUser = 0;
        int csendindex = 1;
        nDoilCount = 1;
        toVec = myTrans.position;
        Vector2 rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        Vector2 tmpRayStartPos = Vector2.zero;
        rayStartPos = new Vector2(myTrans.position.x + _blockHalfMoveSize, myTrans.position.y - _blockHalfMoveSize);
        bool isBreak = true;
        stayloopCount = 0;
        while (true)
        {
            stayloopCount++;
            if (myTrans == null)
            {
                stayloop = false;
                yield break;
            }
            if (State != emBlockState.emBlockState_stayIdle)
            {
                stayloop = false;
                yield break;//스테이가 뒤에서 변경되면 리턴함
            }
            hitInCorStayLoops = Physics2D.RaycastAll(rayStartPos + new Vector2(0, _blockMoveSize * nDoilCount), -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            isBreak = true;
            int nCurrentDoil = 0;
            for (int i = 0; i < hitInCorStayLoops.Length; i++)
            {
                if (hitInCorStayLoops[i])
                {
                    tarTmpInCorStayLoop = hitInCorStayLoops[i].transform;
                    if (bInDimension == false)
                    {
                        if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil))
                        {
                            CDOil scrDOil = tarTmpInCorStayLoop.GetComponent<CDOil>();
                            if (scrDOil != null)
                                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(scrDOil.m_nX, scrDOil.m_nY) == false)
                                {
                                    nDoilCount++;
                                    nCurrentDoil++;
                                }
                        }
                    }
                    else
                    {
                        if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil))
                        {
                            CDOil scrDOil = tarTmpInCorStayLoop.GetComponent<CDOil>();
                            if (scrDOil != null)
                            {
                                continue;
                            }

                        }
                    }

                    if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
                    {
                        continue;
                    }
                    isBreak = false;
                }
            }

            if (isBreak == true)
            {
                break;
            }

            fAddTimeStayLoop += Time.deltaTime;
            if (fAddTimeStayLoop >= fMaxTimeStayLoop)
            {
                stayloop = false;
                yield break;
            }
            yield return 0;
        }

        if (myTrans == null)
        {
            stayloop = false;
            yield break;
        }

        myTrans.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
        myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiDown);
        StayToDownStart();
        while (true)
        {
            tmpRayStartPos = rayStartPos - new Vector2(0, _blockMoveSize * csendindex);
            hitInCorStayLoop = Physics2D.Raycast(tmpRayStartPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
            if (hitInCorStayLoop)
            {
                tarTmpInCorStayLoop = hitInCorStayLoop.transform;
                if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock) || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)
                    || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1)
                    || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2) || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney) || tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
                {
                    break;
                }
                else if (tarTmpInCorStayLoop.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    scripteBlockInCorStayLoop = tarTmpInCorStayLoop.GetComponent<CBlock>();
                    if (scripteBlockInCorStayLoop != null && (scripteBlockInCorStayLoop.BlockColor == emBlockColors.emBlockColors_FixIron ||
                                    scripteBlockInCorStayLoop.State != emBlockState.emBlockState_stayIdle || scripteBlockInCorStayLoop.m_scrSlot.m_scrHoneyBlock != null || scripteBlockInCorStayLoop.m_scrSlot.m_scrBlockMake != null))
                    {
                        break;
                    }

                    if (scripteBlockInCorStayLoop != null && scripteBlockInCorStayLoop.m_scrSlot.m_scrLayer1 != null
                         && scripteBlockInCorStayLoop.m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                    {
                        break;
                    }

                    if (scripteBlockInCorStayLoop != null && bInDimension == scripteBlockInCorStayLoop.bInDimension)
                    {
                        scripteBlockInCorStayLoop.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
                        scripteBlockInCorStayLoop.MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, Singleton<MyGameInfo>.Instance.aiDown);
                        scripteBlockInCorStayLoop.StayToDownStart();
                    }

                    if (scripteBlockInCorStayLoop == null)
                    {
                        CStatue scrStatue = tarTmpInCorStayLoop.GetComponent<CStatue>();
                        scrStatue.tag = Singleton<MyGameInfo>.Instance.tagNewBlock;
                        scrStatue.DownStart(true);
                        csendindex += 3;
                        break;
                    }
                }
            }
            else
            {
                break;
            }
            csendindex++;
            if (csendindex > 40)
            {

                break;
            }
        }
        stayloop = false;
    }
    #endregion
    #region STORM
    /// <summary>
    /// Storm move: the block goes to the centre, 1.2 s later toward the target, and 0.6 s after
    /// that it takes its new cell. In boss stage type 4, when the cell has no layers, it gets a
    /// honey block with hp 2: an existing one is refreshed, otherwise a new one is created and
    /// registered with the slot manager, and this block's collider is turned off.
    /// </summary>
    public void ShowStormEffect(Vector3 fromVec, Vector3 centerVec, Vector3 toVec ) {
        StartCoroutine(CorShowStormEffect(fromVec, centerVec, toVec));
    }

    private IEnumerator CorShowStormEffect(Vector3 fromVec, Vector3 centerVec, Vector3 toVec) {
        StartCoroutine(CorMoveStormEffect(centerVec));
        yield return new WaitForSeconds(1.2f);
        StartCoroutine(CorMoveStormEffect(toVec));
        yield return new WaitForSeconds(0.6f);
        SetXY();
        yield return new WaitForSeconds(0.1f);

        if (MyGameInfo.mcd_playInfo.numBossStageType == 4 && m_scrSlot.m_scrLayer1 == null && m_scrSlot.m_scrLayer2 == null) {
            if (m_scrSlot.m_scrHoneyBlock != null) {
                m_scrSlot.m_scrHoneyBlock.hp = 2;
                m_scrSlot.m_scrHoneyBlock.SetImg();
            } else {
              Transform traHoneyBlock = Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preHoneyBlock ) as Transform;
              traHoneyBlock.position = myTrans.position;
              traHoneyBlock.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
              CHoneyBlock scrHoneyBlock = traHoneyBlock.GetComponent<CHoneyBlock>();
              scrHoneyBlock.hp = 2;
              scrHoneyBlock.m_emSlotType = emSlotType.emSlotTypeCHoneyBlock;
              scrHoneyBlock.SetXY();
              m_scrSlot.m_scrHoneyBlock = scrHoneyBlock;
              scrHoneyBlock.bInDimension = false;
              SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scrHoneyBlock);
              scrHoneyBlock.m_bBear = false;
              scrHoneyBlock.m_scrInBlock = this;
              myBox2d.enabled = false;
            }
        }
    }

    /// <summary>
    /// Speed comes from the square roots of the x and y gaps added together, divided by 0.5. For
    /// example, gaps of 4 and 1 give 2 + 1 = 3, so the speed is 6, and since that is above 5 the
    /// snap offset is 0.4. Each fixed step moves by speed × fixed time step × the block time scale,
    /// and the loop also stops if the transform is gone.
    /// </summary>
    private IEnumerator CorMoveStormEffect(Vector3 toVec)
    {
        double dX = System.Math.Sqrt((double)System.Math.Abs(myTrans.position.x - toVec.x)); 
        double dY = System.Math.Sqrt((double)System.Math.Abs(myTrans.position.y - toVec.y)); 
        double distance = dX + dY; 
        float fMoveSpeed = (float)distance / 0.5f; //0.5초간 이동 후 도착
        int timeScale = SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale;
        Vector3 dir = Vector3.zero;
        float offset = 0f;

        offset = fMoveSpeed <= 5 ? 0.1f : 0.4f;

        while (true)
        {
            if (myTrans == null)
            {
                break;
            }
            

            dir = toVec - myTrans.position;
            float leftDistance = dir.magnitude;
            dir.Normalize();
            if (leftDistance <= offset)
            {
                myTrans.position = toVec;
                break;
            }
            myTrans.position += (dir * fMoveSpeed * (Time.fixedDeltaTime * timeScale));

            yield return new WaitForFixedUpdate();

        }
    }
    #endregion
}
