/*
 * Moves one game piece from where it spawns onto a board block and then keeps it there. The piece
 * is a bubble, rainbow ball, ghost or brick, chosen by emType. Fly links the piece to its target
 * and starts CorFly, which moves it each frame (ghosts instead go through CorGhostFly's tween),
 * plays the landing animation and, for pieces that stay, starts CorReAction to keep the block
 * underneath linked. DestoryFly later runs CorDestoryFly, which plays the removal effects for each
 * type, unlinks the block, drops the piece from its manager lists and destroys the object. Several
 * entry points check State, which goes Flying, then Idle, then Destory.
 */
using UnityEngine;
using System.Collections;

public class CFly : CSlotBase
{
    #region CONST

    /// <summary>
    /// Values written to the Animator's integer state parameter, in one block of ten per type: red
    /// for bubbles, blue for rainbow balls, pink for bricks and 40 upward for ghosts. The numbers
    /// must match the Animator's transition conditions.
    /// </summary>
    private enum emAniState
    {
        emAniStateStartIdle = 0,

        RedFly = 10,
        RedFlyLeft,
        RedHit,
        RedIdle,
        RedDestory,
        RedDestroyBySkill,

        BlueFly = 20,
        BlueFlyLeft,
        BlueHit,


        PinkFly = 30,
        PinkFlyLeft,
        PinkHit,
        PinkIdle,
        PinkDestory,

        GhotstFly = 40,
        GhotstFly2,
        GhotstIdleStart,
        GhotstIdle,
        GhotstDefOk,
        GhotstDestory,
    }

    #endregion

    #region PUBLIC

    /// <summary>
    /// Copied into currentGhostTurn each time a ghost lands.
    /// </summary>
    public int MaxGhostTurn;

    public int currentGhostTurn;

    /// <summary>
    /// Flying from the start of CorFly, Idle after landing, Destory once removal starts. DestoryFly
    /// refuses to run while the piece is Flying, and CorReAction unlinks its block and stops once
    /// the piece is no longer Idle.
    /// </summary>
    public emFlyItemState State;

    #endregion

    #region PRIVATE

    private Animator myAni;

    /// <summary>
    /// Must be set before Start and Fly run, as SetBubbleMakeCrossWhenFinalBoss does right after
    /// instantiating. It selects the sprite, speed, animations, landing and removal behaviour.
    /// </summary>
    public emFlyType emType;

    public Sprite sprRainBow;
    public Sprite sprBrickFactoryBlock;
    public Sprite sprBrickFactoryBlockBoss;
    /// <summary>
    /// Element 0 is shown when a ghost starts, and again when a ghost lands in the flight loop
    /// before isGhostFlyEndAni is set.
    /// </summary>
    public Sprite[] sprGhost;

    /// <summary>
    /// Given by Fly and may be null. When it is null, replacement targets come from CFactoryManager
    /// and ghost removal skips the factory's ghost list.
    /// </summary>
    private CFactory factory;

    private SpriteRenderer srFly;


    #endregion

    #region VAR_INT

    /// <summary>
    /// Compared with Screen.orientation on every flight frame. On a change, the flying sprite's
    /// layer and sorting layer are switched between the portrait and landscape settings.
    /// </summary>
    private ScreenOrientation _preOrientation;
    /// <summary>
    /// Set at the end of Start. CorFly waits on it, so centerXY and the first sprite are in place
    /// even when Fly is called in the same frame the object is instantiated.
    /// </summary>
    private bool isCreated = false;

    [HideInInspector]
    public bool isMBossUsing = false;
    private bool isFirstLanding;
    /// <summary>
    /// Cleared when a ghost flight starts and set by GhostFlyEnd. While it is still false at
    /// landing, the flight loop's ghost branch shows sprGhost[0] and waits 1 s.
    /// </summary>
    private bool isGhostFlyEndAni;

    [HideInInspector]
    public CBlock currentCBlock = null;

    #endregion

    #region GHOST

    /// <summary>
    /// Set by CorGhostDefOk. The ghost's next CorFly clears it, plays the defence sound and pauses
    /// 0.6 s before moving.
    /// </summary>
    private bool isGhostDefOk;

    #endregion
    #region BUBBLE

    /// <summary>
    /// Keeps the CorReAction loop running. Each new CorReAction sets it false, then true after 0.2
    /// s, so a loop already running from an earlier call also keeps going.
    /// </summary>
    private bool bReAction;

    private Transform tranTmp;

    /// <summary>
    /// Half of moveSize, set in Start. It offsets the top-left piece position to its cell centre
    /// for the raycast in CorReAction.
    /// </summary>
    private float centerXY;

    #endregion

    /// <summary>
    /// Speeds are in world units per second. Pieces other than ghosts get +2 beyond distance 3 and
    /// +1 more beyond 5; a bubble 6 units away moves at 8+2+1 = 11.
    /// </summary>
    private float speed_bubble = 8f;
    private float speed_rainbowball = 10f;
    private float speed_ghost = 6f;
    private float speed_brick = 12f;

    [SerializeField]
    private Vector3 toVec = Vector3.zero;

    private string strOffset = "offset";
    private string strFly = "flys";

    #region GHOST_POS

    /// <summary>
    /// Used both as the ghost tween duration and as the wait before the ghost settles.
    /// </summary>
    private float flyTime = 1.8f;

    #endregion

    #region BOSS_DAMAGE

    public Transform preBossDamageFlyItemBall;
    public GameObject preFragment;

    /// <summary>
    /// When true, a bubble that lands on a final-boss stage spawns cross bubbles. The spawned
    /// bubbles set it false, so they never spawn more.
    /// </summary>
    [HideInInspector]
    public bool m_bMakeBoss = true;

    #region LOCAL_VAR

    /// <summary>
    /// Scratch references reused by each boss-damage star spawned in CorDestoryFly.
    /// </summary>
    private Transform transTmp;
    private CBossDamageStar scripteTmp;

    #endregion

    #endregion

    #region COMMON_CALLBACK

    /// <summary>
    /// Overrides the base hook with no action.
    /// </summary>
    public override void StopAllCoroutinesThis()
    {
    }

    #endregion

    #region COMMON_FUNC

    public override void SetXY()
    {
        // Only bubbles take grid coordinates; any other type returns with the indices unchanged.
        if (emType != emFlyType.emFlyTypeBubble) return;

        if (myTrans == null)
        {
            myTrans = this.transform;
        }

        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;

        // Converts world position to cell indices relative to startBlockMakeXY, rounding to the
        // nearest cell. Y is negated because the index grows as y falls. With BlockMoveSize 1,
        // start (-3, 4) and position (-1, 2): m_nX = 2 and m_nY = (2-4)*-1 = 2.
        int a = (int)Mathf.Round((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) /
              SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
        int b = (int)Mathf.Round((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) /
              SingletonNotCreate<CGameManager>.Instance.BlockMoveSize *
              -1);

        // The old indices are kept before being overwritten, and the old world position was saved
        // above.
        m_beforeX = m_nX;
        m_beforeY = m_nY;
        m_nX = a;
        m_nY = b;

    }

    #endregion
    #region UNITY_CALLBACK

    void Awake()
    {
        myTrans = this.transform;
        myAni = GetComponent<Animator>();
        // Requires a child "offset" with a child "flys" that has a SpriteRenderer.
        srFly = myTrans.FindChild(strOffset).FindChild(strFly).GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        // Bubbles keep the sprite they already have, rainbow balls clear it, and ghosts and bricks
        // take their assigned sprites.
        switch (emType)
        {
            case emFlyType.emFlyTypeBubble:
                break;
            case emFlyType.emFlyTypeRainBowBall:
                srFly.sprite = null;
                break;
            case emFlyType.emFlyTypeGhost:
                srFly.sprite = sprGhost[0];
                break;
            case emFlyType.emFlyTypeBrick:
                srFly.sprite = sprBrickFactoryBlock;
                break;
        }

        centerXY = Singleton<MyGameInfo>.Instance.moveSize * 0.5f;

        // Releases the wait at the top of CorFly.
        isCreated = true;
    }

    #endregion

    #region PUBLIC_FUNC

    /// <summary>
    /// Links the piece to its target and launches the flight. Ghosts and unlisted types write
    /// themselves onto the block at once. Bubbles join the slot manager's list instead. Rainbow
    /// balls and bricks link nothing here; bricks set the block's type on landing and CorReAction
    /// links them afterwards.
    /// </summary>
    public void Fly(CBlock block, CFactory factory)
    {
        this.factory = factory;
        switch (emType)
        {
            case emFlyType.emFlyTypeRainBowBall:
                break;
            case emFlyType.emFlyTypeGhost:
                block.emflyType = emType;
                block.flyItem = this;
                break;
            case emFlyType.emFlyTypeBubble:
                SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Add(this);
                break;
            case emFlyType.emFlyTypeBrick:
                break;
            default:
                block.emflyType = emType;
                block.flyItem = this;
                break;
        }

        // Any earlier block link is cleared before the new target becomes currentCBlock.
        if (currentCBlock != null)
        {
            currentCBlock.emflyType = emFlyType.emFlyTypeNone;
            currentCBlock.flyItem = null;

            currentCBlock = null;
        }

        currentCBlock = block;

        StartCoroutine(CorFly(block));
    }

    /// <summary>
    /// Sets isGhostFlyEndAni, which the ghost branch of the flight loop reads on landing.
    /// </summary>
    public void GhostFlyEnd()
    {
        isGhostFlyEndAni = true;
    }
    #endregion

    #region CONDITION_CHECK
    public bool IsBubbleIdle()
    {
        return emType == emFlyType.emFlyTypeBubble && State == emFlyItemState.emFlyItemStateIdle;
    }

    /// <summary>
    /// True for a brick (emFlyTypeBrick) that has landed and is not being removed.
    /// </summary>
    public bool IsJellyIdle()
    {
        return emType == emFlyType.emFlyTypeBrick && State == emFlyItemState.emFlyItemStateIdle;
    }

    #endregion
    #region ROUTINE

    IEnumerator CorFly(CBlock block)
    {
        // A null target ends the routine before State or position change.
        if (block == null)
            yield break;

        #region INIT

        while (!isCreated)
        {
            yield return 0;
        }

        if (myTrans == null)
        {
            myTrans = this.transform;
        }

        // From here DestoryFly is refused until the piece lands.
        State = emFlyItemState.emFlyItemStateFlying;

        // The target position is captured once and only replaced when the block disappears
        // mid-flight.
        toVec = block.transform.position;

        float speed = 0;
        // Arrival radius; bricks use 0.5 and everything else uses 0.2.
        float offset = 0.2f;

        switch (emType)
        {
            case emFlyType.emFlyTypeBubble:
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.bubble_make);

                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedFly);

                    speed = speed_bubble;
                    break;
                }
            case emFlyType.emFlyTypeRainBowBall:
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.chage_color);

                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.BlueFly);

                    speed = speed_rainbowball;
                    break;
                }
            // Ghosts leave this routine here. After an optional defence pause they run CorGhostFly
            // to completion, so nothing below runs for them.
            case emFlyType.emFlyTypeGhost:
                {
                    speed = speed_ghost;

                    if (isGhostDefOk)
                    {
                        isGhostDefOk = false;

                        if (State != emFlyItemState.emFlyItemStateDestory)
                        {
                            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ghost_defence);
                            yield return new WaitForSeconds(0.6f);
                        }
                    }
                    yield return StartCoroutine(CorGhostFly(block));
                    yield break;
                }

            case emFlyType.emFlyTypeBrick:
                {
                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkFly);

                    speed = speed_brick;
                    offset = 0.5f;
                    break;
                }
        }

        #endregion

        Vector3 dir = Vector3.zero;
        Vector3 beforDir = Vector3.zero;

        float distance = 0;

        bool isFirst = true;

        dir = toVec - myTrans.position;
        distance = dir.magnitude;
        // Distance-based speed boost, measured once at launch from the starting distance.
        if (emType != emFlyType.emFlyTypeGhost)
        {
            if (distance > 3)
            {
                speed += 2;
            }

            if (distance > 5)
            {
                speed += 1;
            }
        }

        dir.Normalize();


        #region FLY_ANI
        if (emType == emFlyType.emFlyTypeGhost)
        {
            speed = speed_ghost;

            isGhostFlyEndAni = false;

            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ghost_move);
            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstFly);
        }
        else if (emType == emFlyType.emFlyTypeRainBowBall)
        {
            // The facing animation is chosen from the sign of the horizontal direction; straight
            // up or down counts as left.
            if (dir.x > 0)
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.BlueFly);
            }
            else
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.BlueFlyLeft);
            }
        }
        else if (emType == emFlyType.emFlyTypeBrick)
        {
            if (dir.x > 0)
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkFly);
            }
            else
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkFlyLeft);
            }
        }
        else if (emType == emFlyType.emFlyTypeBubble)
        {
            if (dir.x > 0)
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedFly);
            }
            else
            {
                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedFlyLeft);
            }
        }

        #endregion

        float loopTime = 0;

        while (true)
        {
            // Stops the flight if the object's transform is gone.
            if (myTrans == null)
                break;

            // Reached only when the block was destroyed mid-flight. The factory supplies a new
            // target; a piece with no factory (the boss's, the stage's own and the crosses spawned
            // for the final boss, which pass null) takes one from CFactoryManager instead.
            if (block == null)
            {
                currentCBlock = factory != null ? factory.guessToVec_bubble() : Singleton<CFactoryManager>.Instance.guessToVec_Factory(1)[0];
                block = currentCBlock;
                toVec = currentCBlock.myTrans.position;
            }

            // Direction and distance are recomputed every frame from the current position.
            dir = toVec - myTrans.position;
            distance = dir.magnitude;
            dir.Normalize();

            if (isFirst)
            {
                isFirst = false;
                beforDir = dir;
            }

            if (_preOrientation != Screen.orientation)
            {
                _preOrientation = Screen.orientation;
                if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode == false)
                {
                    srFly.gameObject.layer = LayerMask.NameToLayer("playAction");
                    srFly.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_Loading;
                }
                else
                {
                    srFly.gameObject.layer = LayerMask.NameToLayer("Action");
                    srFly.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_MapLine;
                }
            }

            // The piece arrives when it is within offset or when the direction differs from last
            // frame's. The second case occurs after a step carries it past the target. In either
            // case it snaps exactly onto toVec.
            if (distance <= offset || beforDir != dir)
            {
                myTrans.position = toVec;

                switch (emType)
                {
                    case emFlyType.emFlyTypeBubble:
                        {
                            // Bubbles record their grid cell, then enable their BoxCollider2D only
                            // after landing.
                            SetXY();
                            if (isMBossUsing)
                            {
                                myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedHit);
                                yield return new WaitForSeconds(0.58f);
                            }

                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedIdle);
                            this.GetComponent<BoxCollider2D>().enabled = true;

                            // Stage type 4 with a live CmBossController is the only case that
                            // spawns the cross, and only from bubbles whose m_bMakeBoss is still
                            // true.
                            if (MyGameInfo.mcd_playInfo.numBossStageType == 4 && SingletonNotCreate<CmBossController>.Instance != null && m_bMakeBoss == true)
                                SetBubbleMakeCrossWhenFinalBoss();

                            // CorReAction waits 0.2 s before its first check, so State is already
                            // Idle when it first runs.
                            StartCoroutine(CorReAction());
                            State = emFlyItemState.emFlyItemStateIdle;
                            break;
                        }

                    case emFlyType.emFlyTypeRainBowBall:
                        {
                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.BlueHit);
                            // A rainbow ball recolours the block, waits 0.2 s and destroys itself;
                            // it never stays on the board.
                            block.ChageBlockColorRainBowBall();
                            yield return new WaitForSeconds(0.2f);
                            State = emFlyItemState.emFlyItemStateIdle;
                            Destroy(gameObject);
                            break;
                        }

                    case emFlyType.emFlyTypeGhost:
                        {
                            currentCBlock = block;

                            if (!isGhostFlyEndAni)
                            {
                                srFly.sprite = sprGhost[0];
                                yield return new WaitForSeconds(1f);
                            }
                            // Landing resets the ghost's turn counter to MaxGhostTurn.
                            currentGhostTurn = MaxGhostTurn;
                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstIdleStart);
                            yield return new WaitForSeconds(0.4f);
                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstIdle);
                            State = emFlyItemState.emFlyItemStateIdle;
                            StartCoroutine(CorReAction());

                            break;
                        }
                    case emFlyType.emFlyTypeBrick:
                        {
                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkHit);
                            yield return new WaitForSeconds(0.58f);
                            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkIdle);
                            StartCoroutine(CorReAction());
                            // Sets only the block's type here; CorReAction adds the flyItem link
                            // on its first idle check.
                            block.emflyType = emType;
                            State = emFlyItemState.emFlyItemStateIdle;
                            break;
                        }
                }

                // Every landing branch ends the loop; the rainbow ball's object is already
                // destroyed by then.
                isFirstLanding = true;
                break;
            }



            if (myTrans == null)
                break;

            // Frame-rate independent step. At speed 8 and deltaTime 0.02 the piece moves 0.16
            // units, under the 0.2 arrival radius, and the direction check catches larger steps.
            myTrans.position += dir * speed * Time.deltaTime;
            beforDir = dir;
            yield return new WaitForEndOfFrame();
        }

        yield return 0;
    }

    /// <summary>
    /// Sends a bubble toward each in-range orthogonal neighbour of this bubble's cell whose block
    /// holds no fly item. It relies on m_nX and m_nY from SetXY. Each spawned bubble starts at this
    /// position under the play layer, is marked as boss-made and flies with a null factory.
    /// </summary>
    void SetBubbleMakeCrossWhenFinalBoss()
    {
        CBlock[] arrTmp = new CBlock[4];

        // 행 검사 : 좌
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX + 1, m_nY))
            arrTmp[0] = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX + 1, m_nY].m_scrBlock;

        // 열 검사 : 상
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY + 1))
            arrTmp[1] = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY + 1].m_scrBlock;

        // 행 검사 : 우
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX - 1, m_nY))
            arrTmp[2] = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX - 1, m_nY].m_scrBlock;

        // 열 검사 : 하
        if (!SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX, m_nY - 1))
            arrTmp[3] = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX, m_nY - 1].m_scrBlock;

        for (int i = 0; i < arrTmp.Length; i++)
        {
            // Missing slots and occupied blocks are skipped, so up to four bubbles are spawned.
            if (arrTmp[i] != null && arrTmp[i].emflyType == emFlyType.emFlyTypeNone)
            {
                transTmp = (Transform)Instantiate(SingletonNotCreate<CmBossController>.Instance.preFly);
                transTmp.position = myTrans.position;
                transTmp.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                CFly scrteTmp = transTmp.GetComponent<CFly>();
                scrteTmp.emType = emFlyType.emFlyTypeBubble;
                scrteTmp.isMBossUsing = true;
                scrteTmp.m_bMakeBoss = false;
                scrteTmp.Fly(arrTmp[i], null);

            }
        }
    }

    /// <summary>
    /// Moves a ghost with an eased TweenPosition over flyTime rather than per-frame steps. After
    /// the same wait it relinks currentCBlock, resets its turns, plays idle-start then idle, goes
    /// Idle and starts CorReAction.
    /// </summary>
    IEnumerator CorGhostFly(CBlock block)
    {
        isGhostFlyEndAni = false;

        Vector3 dir = toVec - myTrans.position;
        dir.Normalize();

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ghost_move);

        if (dir.x > 0)
        {
            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstFly);
        }
        else
        {
            myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstFly);
        }

        // The replacement-target path needs a non-null factory; every ghost has one.
        if (block == null)
        {
            currentCBlock = factory.guessToVec_bubble();

            toVec = currentCBlock.myTrans.position;
        }

        // A TweenPosition component is added to the object for this flight, from the current
        // position to toVec.
        TweenPosition tweenMove = this.gameObject.AddComponent<TweenPosition>();
        tweenMove.from = myTrans.position;
        tweenMove.to = toVec;
        tweenMove.duration = flyTime;
        tweenMove.ignoreTimeScale = false;
        tweenMove.method = UITweener.Method.EaseInOut;

        tweenMove.Play();

        // The tween does not ignore time scale, and WaitForSeconds also follows time scale, so
        // both stay in step.
        yield return new WaitForSeconds(flyTime);

        currentCBlock = block;

        currentGhostTurn = MaxGhostTurn;
        myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstIdleStart);
        yield return new WaitForSeconds(0.4f);
        myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstIdle);
        State = emFlyItemState.emFlyItemStateIdle;
        StartCoroutine(CorReAction());
    }

    /// <summary>
    /// Only an idle ghost reacts. The flag set by the coroutine makes its next flight play the
    /// defence sound and pause 0.6 s first.
    /// </summary>
    public void GhostDefOk()
    {
        if (State != emFlyItemState.emFlyItemStateIdle)
            return;

        StartCoroutine(CorGhostDefOk());
    }

    IEnumerator CorGhostDefOk()
    {
        isGhostDefOk = true;

        myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstDefOk);
        yield return new WaitForSeconds(0.4f);
        myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstIdle);
    }

    /// <summary>
    /// Every 0.1 s, casts a ray 0.01 units downward from the piece's cell centre on the play layer
    /// mask to find the block underneath. While the piece is Idle that block is linked to it. Once
    /// the piece is in any other state, the block under it is unlinked and the routine ends.
    /// </summary>
    IEnumerator CorReAction()
    {
        CBlock scripteBlock = null;

        bReAction = false;

        yield return new WaitForSeconds(0.2f);

        bReAction = true;

        Vector3 tmpVec = Vector3.zero;
        Vector3 tmpAddVec = Vector3.zero;

        while (bReAction)
        {
            yield return new WaitForSeconds(0.1f);

            // With moveSize 1 (centerXY 0.5), a piece at (2, -3) probes (2.5, -3.5). tmpAddVec
            // stays zero.
            tmpVec = new Vector3(myTrans.position.x + centerXY, myTrans.position.y - centerXY + tmpAddVec.y, 0);



            RaycastHit2D hit = Physics2D.Raycast(tmpVec, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);

            // 적이 조각을 먹는 시기의 문제로 null이 넘어와 아래 오류가 남 방지.
            if (hit)
            {
                tranTmp = hit.transform;

                if (tranTmp == null)
                {
                    if (currentCBlock != null)
                    {
                        currentCBlock.emflyType = emFlyType.emFlyTypeNone;
                        currentCBlock.flyItem = null;

                        currentCBlock = null;
                    }

                    yield return 0;
                }

                // Only hits tagged as blocks count; anything else is ignored until the next tick.
                if (tranTmp.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    scripteBlock = tranTmp.GetComponent<CBlock>();

                    if (scripteBlock == null)
                        continue;


                    // A piece being removed frees the block under it, so the block no longer
                    // reports this piece.
                    if (State == emFlyItemState.emFlyItemStateDestory)
                    {
                        scripteBlock.emflyType = emFlyType.emFlyTypeNone;
                        scripteBlock.flyItem = null;

                        yield break;
                    }
                    if (State == emFlyItemState.emFlyItemStateIdle)
                    {
                        currentCBlock = scripteBlock;

                        scripteBlock.emflyType = emType;
                        scripteBlock.flyItem = this;
                    }

                    else
                    {
                        // Any other state, such as Flying after a new Fly call, also unlinks and
                        // ends this loop; the landing starts a fresh one.
                        scripteBlock.emflyType = emFlyType.emFlyTypeNone;
                        scripteBlock.flyItem = null;

                        yield break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignored while the piece is flying. The default destroy type emNone removes every type except
    /// bricks, which CorDestoryFly skips unless a type is given.
    /// </summary>
    public void DestoryFly(emBlockDestoryType Dtype = emBlockDestoryType.emNone)
    {
        if (State == emFlyItemState.emFlyItemStateFlying)
            return;

        StartCoroutine(CorDestoryFly(Dtype));
    }

    /// <summary>
    /// Skill removal of a bubble; it must be run as a coroutine by the caller. After the 0.3 s
    /// skill animation it leaves the slot manager's list and is destroyed.
    /// </summary>
    public IEnumerator DestroyBubbleBySkill()
    {
        // These yields only pause one frame; the routine continues afterwards either way.
        if (State == emFlyItemState.emFlyItemStateFlying)
            yield return 0;

        if (gameObject == null)
            yield return 0;

        State = emFlyItemState.emFlyItemStateDestory;

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.bubble_remove);

        myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedDestroyBySkill);
        yield return new WaitForSeconds(0.3f);
        SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Remove(this);
        Destroy(gameObject);
    }
    public override Vector3 getCenterPos()
    {
        //the fly is placed in top left in the position doing center of the grid
        //=move in grid, -move in grid ex;(100, -100)
        return transform.position
            + new Vector3(Singleton<MyGameInfo>.Instance.moveHalfSize, -Singleton<MyGameInfo>.Instance.moveHalfSize, 0);
    }
    IEnumerator CorDestoryFly(emBlockDestoryType Dtype = emBlockDestoryType.emNone)
    {
        // With no destroy type, bricks stay on the board.
        if (Dtype == emBlockDestoryType.emNone)
        {
            if (emType == emFlyType.emFlyTypeBrick)
                yield break;
        }

        bool bReturn = false;

        // If the object is already gone, or checking it throws, nothing is changed.
        try
        {
            if (gameObject == null)
            {
                bReturn = true;
            }
        }
        catch(System.Exception e)
        {
            bReturn = true;
            Debug.LogError("dbglog CorDestoryFly gameobject == null! e : " + e.StackTrace);
        }

        if (bReturn)
            yield break;

        // Setting Destory makes CorReAction unlink the block and stop.
        State = emFlyItemState.emFlyItemStateDestory;

        switch (emType)
        {
            case emFlyType.emFlyTypeBubble:
                {
                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.bubble_remove);

                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.RedDestory);

                    SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Remove(this);
                    break;
                }
            // Rainbow balls play no effect and are only destroyed after the final 0.3 s.
            case emFlyType.emFlyTypeRainBowBall:
                {
                    break;
                }
            case emFlyType.emFlyTypeGhost:
                {
                    #region MISSION check
                    // Ghost-destroy mission: the stored remaining count drops by one and the label
                    // shows it clamped at zero. Stored 1 becomes 0 and shows 0; stored 0 becomes
                    // -1 and also shows 0.
                    if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_Ghost_Destory))
                    {
                        int nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlock((int)emBlockColors.emBlockColors_Ghost) - 1;
                        MyGameInfo.mcd_playInfo.S_SetDeleteBlock((int)emBlockColors.emBlockColors_Ghost, nTempBlock);

                        int nTmp = nTempBlock;
                        nTmp = (nTmp <= 0) ? 0 : nTmp;
                        SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_Ghost_Destory), "" + nTmp, this.transform.position, emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
                    }
                    #endregion
                    // On boss stages, until the last FX has started, the ghost sends ten damage
                    // stars at the boss. godCastle and egypt use mBossTargetPos; other boss stages
                    // use BossTargetPos.
                    if (MyGameInfo.mcd_playInfo.numBossStageType != (int)emBossStageType.none && SingletonNotCreate<CStageManger>.Instance.isLastFXStart == false)
                    {
                        Vector3 tmpVec = Vector3.zero;

                        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossStageType.godCastle || MyGameInfo.mcd_playInfo.numBossStageType == (int)emBossStageType.egypt)
                            tmpVec = Singleton<CBossManager>.Instance.mBossTargetPos.position;
                        else
                            tmpVec = Singleton<CBossManager>.Instance.BossTargetPos.position;


                        int loopCount = 10;
                        // The shared delay counters in CGameManager grow with each star, so stars
                        // from this and other pieces launch staggered rather than together.
                        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall += 0.5f;
                        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTime;
                        for (int i = 0; i < loopCount; i++)
                        {
                            transTmp = null;

                            transTmp = CPoolManager.Instance.Spawn(PoolType.CBossDamageBlock, getCenterPos()).transform;

                            transTmp.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                            scripteTmp = null;
                            scripteTmp = transTmp.GetComponent<CBossDamageStar>();
                            scripteTmp.fromVec = getCenterPos();
                            scripteTmp.toVec = tmpVec;
                            scripteTmp.delayTime = SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall;
                            scripteTmp.index = i;
                            // Integer share per star: 1000 / 10 = 100, so the ten stars together
                            // deal 1000.
                            scripteTmp.Damage = 1000 / loopCount;
                            scripteTmp.skillType = emBossDamageSkillID.BossActtackGhost;
                            scripteTmp.StartBossDamageStar();


                            //뒤에 호출되는 c.uiManger.UpdateLabelScore보다 보스데미지 효과가 먼저 호출되야 기존 체력을 알수 잇다. 그렇기 때문에 보스데미지 효과의 딜래이 타임을 더 뒤로 줬다.
                            SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTimeBall;
                            SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime += SingletonNotCreate<CGameManager>.Instance.addBossDamageFlyDelayTime;
                        }
                    }

                    SingletonNotCreate<CGameManager>.Instance.isBeforGhostDie = true;

                    CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ghost_remove);

                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.GhotstDestory);

                    // The ghost's block is freed before the object goes away.
                    if (currentCBlock != null)
                    {
                        currentCBlock.emflyType = emFlyType.emFlyTypeNone;
                        currentCBlock.flyItem = null;

                        currentCBlock = null;
                    }
                    // Ghosts flown without a factory have no ghost list to leave.
                    if (factory != null)
                        factory.listGhost.Remove(this);
                    yield return new WaitForSeconds(0.3f);
                    break;
                }

            case emFlyType.emFlyTypeBrick:
                {
                    // A brick plays its destroy animation, then after 0.2 s spawns a pooled
                    // fragment at its spot and leaves the stage's brick list.
                    myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.PinkDestory);

                    yield return new WaitForSeconds(0.2f);

                    GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, transform.position);
                    objFragment.transform.position = transform.position;

                    objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
                    CFragment scripteFragment = objFragment.GetComponent<CFragment>();
                    scripteFragment.emType = emFragmentType.emFragmentType_BrickFactoryBlock;
                    scripteFragment.Initialization();

                    SingletonNotCreate<CStageManger>.Instance.listBrick.Remove(this);
                    yield return new WaitForSeconds(0.1f);

                    break;
                }
        }

        // Every type that reaches here waits a last 0.3 s, so ghosts and bricks take about 0.6 s
        // to disappear and bubbles and rainbow balls 0.3 s.
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }
    #endregion
}
