/*
 * Runs one pooled board piece from launch to removal. IdlePlay shows it resting at a position with
 * a colour-specific Spine loop. Action starts CorAction, which awards a creation score and picks a
 * target cell. In live play GetToVecAI ranks the candidates and the choice is logged to
 * CTBotManager; in replay mode the cell and point are read back from it. The piece then turns to
 * face the target, tweens there over m_fAniTime and runs CorBoom to clear blocks. Finally it
 * resets and returns to the pool. Init clears the target fields and State on each use, and the
 * coroutines share them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFish : MonoBehaviour
{
    /// <summary>
    /// Looping animation set on the main skeleton once the piece lands, before the blast.
    /// </summary>
    private static string	strStartAniName		= "start";
    /// <summary>
    /// Indexed by (int)m_emBlockColor - 1 in SetImg and SetFlyAni, so a colour whose integer value
    /// is 1 selects the first entry and 6 selects the last; any value outside 1..6 indexes past the
    /// array.
    /// </summary>
    private static string[]	strIdleAniName		= { "1_blue", "1_violet", "1_yellow", "1_red", "1_green", "1_orange" };
    private static string[]	strFlyAniName		= { "2_blue", "2_violet", "2_yellow", "2_red", "2_green", "2_orange" };
    /// <summary>
    /// One-shot animation played on the effect skeleton by CorEffectCall.
    /// </summary>
    private string			strEffectAniName    = "make";

    /// <summary>
    /// When true, SetFlyAni detaches the piece from its parent before the flight starts.
    /// </summary>
    public	bool			m_bInBlock			= false;
    /// <summary>
    /// Chooses the scale in Init and SetImg, the animation set, the score values in CorAction and
    /// the branch taken in CorBoom.
    /// </summary>
    public	emFxBoom		m_emFishFXType		= emFxBoom.emFxBoom_AIFish;
    /// <summary>
    /// Marker placed at the destination during flight; it is unparented first so it stays put while
    /// the piece moves, and reparented to the piece at the end.
    /// </summary>
    public	Transform		m_traTarget;
    public	Transform		offsetUp;
    public	GameObject		objFlyFx;

    public	SkeletonAnimation m_skaButterFly;
    public	SkeletonAnimation m_skaButterFlyEffect;

    [HideInInspector]
    public	emBlockColors	m_emBlockColor		= emBlockColors.emBlockColors_BLUE;
    [HideInInspector]
    public	Vector3			m_vecFrom			= Vector3.zero;
    [HideInInspector]
    public	Vector3			m_vecTo				= Vector3.zero;
    [HideInInspector]
    public	static	float	m_fAniTime			= 0;
    [HideInInspector]
    public	Transform		m_traMy;

    /// <summary>
    /// -999 stands for "no target cell"; Init restores it before each use.
    /// </summary>
    private	int				_nTagetX			= -999;
    private	int				_nTagetY			= -999;
    private	TweenPosition	tweenMove;
    /// <summary>
    /// Idle after Init, Flying from the start of CorAction, Destory just before the object goes
    /// back to the pool.
    /// </summary>
    public	emFlyItemState	State;
    /// <summary>
    /// Set by GetToVecAI in live play or from the replayed cell; CorBoom re-reads the cell's
    /// current block when the piece lands.
    /// </summary>
    private	CBlock			scrTagetBlock;
    private	CHoneyBlock		scrTagetHoneyBlock;
    private	Animator		_atFish;

    /// <summary>
    /// Candidate lists for GetToVecAI, kept as fields and cleared at the start of each call so no
    /// lists are allocated per flight.
    /// </summary>
    private List<CBlock>		tmplistSameColorBall				= new List<CBlock>();
    private List<CBlock>		tmplistBall							= new List<CBlock>();
    private List<CBlock>		tmplistHoneyInBlock					= new List<CBlock>();
    private List<CHoneyBlock>	tmplistHoneyInBear					= new List<CHoneyBlock>();
    private List<CBlock>		tmplistSameColorBlockInBear			= new List<CBlock>();
    private List<CBlock>		tmplistOtherColorBlockInBear		= new List<CBlock>();
    private List<CBlock>		tmplistSameColorBlockInIce			= new List<CBlock>();
    private List<CBlock>		tmplistOtherColorBlockInIce			= new List<CBlock>();
    private List<CBlock>		tmplistSameColorBlock				= new List<CBlock>();
    private List<CBlock>		tmpOtherColorBlock					= new List<CBlock>();
    /// <summary>
    /// Horizontal facing set by CorFishLookAtOne: 1 when the target lies to the right, otherwise
    /// -1; used to nudge the landing point.
    /// </summary>
    private int					nDir								= -1;

    /// <summary>
    /// Runs Init once on creation so a fresh instance starts with its skeletons, animator and fly
    /// effect hidden.
    /// </summary>
    private void Awake()
    {
        m_fAniTime = 1.6f;
        Init();
    }

    /// <summary>
    /// Hides both skeletons and stops the animator when the pooled object is deactivated, so a
    /// reused instance does not show its last pose. Null checks let this run even if Init never
    /// completed.
    /// </summary>
    private void OnDisable()
    {
        if (m_skaButterFly != null)
        {
            m_skaButterFly.gameObject.SetActive(false);
        }
        if (m_skaButterFlyEffect != null)
        {
            m_skaButterFlyEffect.gameObject.SetActive(false);
        }
        if (_atFish != null)
        {
            _atFish.enabled = false;
        }
    }

    /// <summary>
    /// Resets per-use state. Missing skeleton data assets are filled from CImgManager, and
    /// components are looked up only when not cached yet. The target references and cell indices
    /// are cleared and all visuals hidden. Because CorAction and IdlePlay call this again, any
    /// target picked earlier is dropped, which is why CorAction calls it before GetToVecAI.
    /// </summary>
    private void Init()
	{
		if (m_skaButterFly.skeletonDataAsset == null)
		{
            m_skaButterFly.skeletonDataAsset = SingletonNotCreate<CImgManager>.Instance.m_skdAssetDataButterFly;
		}

        if (m_skaButterFlyEffect.skeletonDataAsset == null)
        {
            m_skaButterFlyEffect.skeletonDataAsset = SingletonNotCreate<CImgManager>.Instance.m_skdAssetDataButterFlyEffect;
        }

        scrTagetBlock		= null;
        scrTagetHoneyBlock	= null;
        State				= emFlyItemState.emFlyItemStateIdle;
        if (m_traMy == null)
        {
            m_traMy = transform;
        }
        if (tweenMove == null)
        {
            tweenMove = gameObject.GetComponent<TweenPosition>();
        }
        if (_atFish == null)
        {
            _atFish = this.GetComponent<Animator>();
        }

        m_skaButterFlyEffect.gameObject.SetActive(false);
        m_skaButterFly.gameObject.SetActive(false);
        _atFish.enabled = false;

        objFlyFx.SetActive(false);

        _nTagetX = -999;
        _nTagetY = -999;

		// The basic type keeps scale 1 and every other type gets 1.3; SetImg later shrinks the
		// FxOne type to 0.8 and SetFlyAni sets 1 for the flight.
		if (m_emFishFXType == emFxBoom.emFxBoom_AIFish)
		{
			transform.localScale	= Vector3.one;
		}
		else
		{
			transform.localScale	= new Vector3(1.3f, 1.3f, 1.3f);
        }
    }

    /// <summary>
    /// Puts the piece at rest at vecFrom without flying: Init first clears state, then the position
    /// is set, the skeleton moves to the play layer and SetImg shows the colour loop.
    /// </summary>
    public void IdlePlay(emFxBoom emFishFxtype, emBlockColors emBlockColor, Vector3 vecFrom)
	{
        m_emFishFXType		= emFishFxtype;
        m_vecFrom			= vecFrom;
        m_emBlockColor		= emBlockColor;
        Init();
        m_traMy.position	= m_vecFrom;
        m_skaButterFly.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlay);
        SetImg();
    }

	/// <summary>
	/// Stores the parameters and starts CorAction on this component, returning at once; the flight,
	/// blast and return to the pool all happen inside that coroutine.
	/// </summary>
	public void Action(emFxBoom emFishFxtype, emBlockColors emBlockColor, Vector3 vecFrom, float fAniTime = 1.6f)
	{
		m_emFishFXType		= emFishFxtype;
		m_emBlockColor		= emBlockColor;
		m_fAniTime			= fAniTime;
		m_vecFrom			= vecFrom;
        m_skaButterFly.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
        StartCoroutine(CorAction());
	}

    /// <summary>
    /// Offsets the transform by moveHalfSize right and down; e.g. with a half size of 0.5 a piece
    /// at (2, 3) reports (2.5, 2.5, z).
    /// </summary>
    public virtual Vector3 getCenterPos()
    {
        return transform.position + new Vector3(Singleton<MyGameInfo>.Instance.moveHalfSize, -Singleton<MyGameInfo>.Instance.moveHalfSize, 0);
    }

    /// <summary>
    /// Full life of one launch: creation score, target choice, facing, tween, blast, blast score,
    /// reset and pool return. Each yield on a nested coroutine waits for it to finish, so the steps
    /// never overlap except for the effect animations.
    /// </summary>
    public IEnumerator CorAction()
    {
        Init();
        State				= emFlyItemState.emFlyItemStateFlying;
        if (m_emFishFXType == emFxBoom.emFxBoom_AIFishFxOne)
		{
			objFlyFx.SetActive(true);
		}

        m_traMy.position = m_vecFrom;
        
        // Scoring runs only when a UI manager with a score bar exists, and the flight does not
        // begin until the score bar coroutine has finished.
        if(SingletonNotCreate<CUIManager>.Instance != null && SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null) {
            int nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoFishMake;
            if (m_emFishFXType == emFxBoom.emFxBoom_AIFishFxOne)
            {
                nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoFishOneMake;
            }

            GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(transform.position));
            objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(),m_emBlockColor);

            yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(transform.position, nAddScore));
        }

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.FxBoomCreate);

        // In live play the target is chosen now; in replay mode it is read from CTBotManager after
        // the launch effect.
        if (SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode == false)
        {
            m_vecTo = GetToVecAI();

            // A block target gives its grid indices directly, and the m_bSelectBtTaget flag makes
            // GetToVecAI in other pieces skip it.
            if (scrTagetBlock != null)
            {
                _nTagetX = scrTagetBlock.m_nX;
                _nTagetY = scrTagetBlock.m_nY;
                scrTagetBlock.m_bSelectBtTaget = true;
            }
            else
            {
                // With no block (a bear honey target or nothing at all) the cell is derived from
                // the world point. Example: board origin (0, 0), half size 0.5, cell size 1 and
                // target (3.5, -2.5) give x = round(3) = 3 and y = round(-2 * -1) = 2.
                _nTagetX = (int)Mathf.Round((m_vecTo.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x - Singleton<MyGameInfo>.Instance.moveHalfSize) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
                _nTagetY = (int)Mathf.Round(((m_vecTo.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y + Singleton<MyGameInfo>.Instance.moveHalfSize) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) * -1);
            }
        }

        // The skeleton is shown and one frame passes before the fly animation is set; the launch
        // effect runs in parallel and is hidden after 0.5 s even if it has not ended.
        m_skaButterFly.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
		SetFlyAni();
        StartCoroutine(CorEffectCall());
        yield return new WaitForSeconds(0.5f);
        m_skaButterFlyEffect.gameObject.SetActive(false);
        // Replay takes the cell from CTBotManager, preferring a honey block in that slot over its
        // block, and overwrites only x and y of m_vecTo, so z keeps its previous value.
        if (SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode == true)
        {
            _nTagetX = SingletonNotCreate<CTBotManager>.Instance.GetFishX();
            _nTagetY = SingletonNotCreate<CTBotManager>.Instance.GetFishY();
            if (SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY].m_scrHoneyBlock != null)
            {
                scrTagetHoneyBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY].m_scrHoneyBlock;
            }
            else
            {
                scrTagetBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY].m_scrBlock;
                if (scrTagetBlock != null)
                {
                    scrTagetBlock.m_bSelectBtTaget = true;
                }
            }
            m_vecTo.x = SingletonNotCreate<CTBotManager>.Instance.GetFishVecX();
            m_vecTo.y = SingletonNotCreate<CTBotManager>.Instance.GetFishVecY();
        }
		else
		{
			// Records the chosen cell and world point with CTBotManager, the same manager replay
			// mode reads them back from.
			SingletonNotCreate<CTBotManager>.Instance.AddLogFish(_nTagetX, _nTagetY, m_vecTo.x, m_vecTo.y);
		}

        if (scrTagetHoneyBlock != null)
        {
            // Marks the honey target so GetToVecAI in other pieces skips it while this one is in
            // flight.
            scrTagetHoneyBlock.m_bSelectBtTaget = true;
        }
        // Detaching before moving keeps the marker at the destination instead of travelling with
        // the piece.
        m_traTarget.parent	= null;
        m_traTarget.position	= m_vecTo;
		m_traTarget.gameObject.SetActive(true);
        // Must finish before the offset below, because nDir is set inside it; the landing point
        // then shifts 0.1 toward the flight direction and 0.1 down, e.g. (+0.1, -0.1) when flying
        // right.
        yield return StartCoroutine(CorFishLookAtOne());
        m_vecTo	+= new Vector3(0.1f * nDir, -0.1f, 0);
		

        // The animator runs only during the flight. The tween start is set and rewound before the
        // new end point is set, and it follows Time.timeScale just like the WaitForSeconds that
        // matches its duration.
        _atFish.enabled		= true;
        tweenMove.from = m_vecFrom;
        tweenMove.ResetToBeginning();

        tweenMove.to = m_vecTo;
        tweenMove.duration = m_fAniTime;
        tweenMove.ignoreTimeScale = false;
        tweenMove.enabled = true;
        tweenMove.PlayForward();

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockMana);

        yield return new WaitForSeconds(m_fAniTime);

        // Clears three delay values on CGameManager at landing, before the blast begins.
        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTime = 0;
        SingletonNotCreate<CGameManager>.Instance.bossDamageFlyDelayTimeBall = 0;
        SingletonNotCreate<CGameManager>.Instance.m_fDelayTimeFlyMissionStar = 0;
        // At landing the loop switches to the start animation, the animator stops and the effect
        // plays again while CorBoom runs to completion.
        m_skaButterFly.state.SetAnimation(0, strStartAniName, true);


        _atFish.enabled = false;
        StartCoroutine(CorEffectCall());
        yield return StartCoroutine(CorBoom());

        // Blast score, same rule as the creation score but with the boom values.
        if (SingletonNotCreate<CUIManager>.Instance != null && SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null)
        {
            int nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoFishBoom;
            if (m_emFishFXType == emFxBoom.emFxBoom_AIFishFxOne)
            {
                nAddScore = Singleton<MyGameInfo>.Instance.m_nScoreInfoFishOneBoom;
            }

            GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, Singleton<MyUtil>.Instance.GetPosMainCamToUICam(transform.position));
            objScore.GetComponent<CBlockScore>().Play(objScore.transform.position, nAddScore.ToString(), m_emBlockColor);

            yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(transform.position, nAddScore));
        }

        // After a short pause every part moved during the flight is put back: rotation undoes the
        // Y flip, the marker is reparented, the parent becomes the pool layer, and only then is
        // the object handed to CPoolManager.
        yield return new WaitForSeconds(0.15f);

        m_skaButterFly.gameObject.SetActive(false);
        State				    = emFlyItemState.emFlyItemStateDestory;
        m_traMy.localRotation   = Quaternion.identity;
        offsetUp.localPosition  = Vector3.zero;
        m_skaButterFlyEffect.gameObject.SetActive(false);
        m_traTarget.gameObject.SetActive(false);
        m_traTarget.parent      = m_traMy;
        objFlyFx.SetActive(false);

        transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
        CPoolManager.Instance.Destroy(PoolType.Fish, gameObject);
        yield return 0;
    }

	/// <summary>
	/// The basic type clears the target cell and its four orthogonal neighbours; the FxOne type
	/// runs one blast effect at the landing point. Any other type only yields.
	/// </summary>
	private IEnumerator CorBoom()
	{
		switch (m_emFishFXType)
		{
			case emFxBoom.emFxBoom_AIFish:
			{
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.FXBoomDestroy);
				// The slot's current block replaces the one chosen at launch, so whatever occupies
				// the cell at landing is hit; outside the board the earlier reference is kept.
				if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_nTagetX, _nTagetY) == false)
				{
                    CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY];
                    scrTagetBlock = slot.m_scrBlock;
				}

                // Order for the centre cell: a honey target is destroyed first; otherwise an
                // ordinary block is destroyed if it is not a MatchingBlock, not isLastBoom, and
                // its slot has no honey and no BlockMake; otherwise the honey in the block's slot
                // is destroyed.
                if (scrTagetHoneyBlock != null)
                {
                    scrTagetHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                }
                else if (scrTagetBlock != null && scrTagetBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && scrTagetBlock.isLastBoom == false && scrTagetBlock.m_scrSlot.m_scrHoneyBlock == null && scrTagetBlock.m_scrSlot.m_scrBlockMake == null)
                {
                    scrTagetBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fish);
                }
                else if (scrTagetBlock != null && scrTagetBlock.m_scrSlot.m_scrHoneyBlock != null)
                {
                    scrTagetBlock.m_scrSlot.m_scrHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                }

                // Left, right, y+1 and y-1 follow the same rule. The honey comes from the block's
                // slot or, with no block, straight from the slot, and both variables are
                // reassigned in every check so nothing carries over.
                CBlock tmpBlock = null;
                CHoneyBlock tmpHoneyBlock = null;
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_nTagetX - 1, _nTagetY) == false)
                {
                    tmpBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX - 1, _nTagetY].m_scrBlock;
                    if (tmpBlock != null)
                    {
                        tmpHoneyBlock = tmpBlock.m_scrSlot.m_scrHoneyBlock;
                    }
                    else
                    {
                        tmpHoneyBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX - 1, _nTagetY].m_scrHoneyBlock;
                    }

                    if (tmpHoneyBlock != null)
                    {
                        tmpHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                    }
                    else if (tmpBlock != null && tmpBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && tmpBlock.isLastBoom == false && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                    {
                        tmpBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fish);
                    }
                }
                
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_nTagetX + 1, _nTagetY) == false)
                {
                    tmpBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX + 1, _nTagetY].m_scrBlock;
                    if (tmpBlock != null)
                    {
                        tmpHoneyBlock = tmpBlock.m_scrSlot.m_scrHoneyBlock;
                    }
                    else
                    {
                        tmpHoneyBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX + 1, _nTagetY].m_scrHoneyBlock;
                    }

                    if (tmpHoneyBlock != null)
                    {
                        tmpHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                    }
                    else if (tmpBlock != null && tmpBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && tmpBlock.isLastBoom == false && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                    {
                        tmpBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fish);
                    }
                }

                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_nTagetX, _nTagetY + 1) == false)
                {
                    tmpBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY + 1].m_scrBlock;
                    if (tmpBlock != null)
                    {
                        tmpHoneyBlock = tmpBlock.m_scrSlot.m_scrHoneyBlock;
                    }
                    else
                    {
                        tmpHoneyBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY + 1].m_scrHoneyBlock;
                    }

                    if (tmpHoneyBlock != null)
                    {
                        tmpHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                    }
                    else if (tmpBlock != null && tmpBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && tmpBlock.isLastBoom == false && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                    {
                        tmpBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fish);
                    }
                }

                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_nTagetX, _nTagetY - 1) == false)
                {
                    tmpBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY - 1].m_scrBlock;
                    if (tmpBlock != null)
                    {
                        tmpHoneyBlock = tmpBlock.m_scrSlot.m_scrHoneyBlock;
                    }
                    else
                    {
                        tmpHoneyBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[_nTagetX, _nTagetY - 1].m_scrHoneyBlock;
                    }

                    if (tmpHoneyBlock != null)
                    {
                        tmpHoneyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed);
                    }
                    else if (tmpBlock != null && tmpBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && tmpBlock.isLastBoom == false && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                    {
                        tmpBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fish);
                    }
                }

                // Runs after all five cells have been handled so the board settles once.
                SingletonNotCreate<CGameManager>.Instance.CallDownCheckBlocks();

                break;
			}
			case emFxBoom.emFxBoom_AIFishFxOne:
			{
                // Only the first position of CorSetFxBoom is used, the landing point itself.
                yield return StartCoroutine(CorSetFxBoom(1));
				break;
			}
		}

		yield return 0;
	}

    /// <summary>
    /// Spawns nCount blast effects at the landing point, then one cell below and one cell above.
    /// All but the last start without waiting, and the last is awaited, so this ends when the final
    /// effect finishes; nCount above 3 indexes past the array.
    /// </summary>
    private IEnumerator CorSetFxBoom(int nCount)
	{
		Vector3[] vecs			= new Vector3[3];
		vecs[0]					= m_vecTo;
		vecs[1]					= new Vector3(m_vecTo.x, m_vecTo.y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
		vecs[2]					= new Vector3(m_vecTo.x, m_vecTo.y + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
		for (int i = 0; i < nCount; ++i)
		{
			Transform		traFx6Boom	= Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFx6Boom);
			CFx6BoomController scriptFx6Boom				= traFx6Boom.GetComponent<CFx6BoomController>();
			traFx6Boom.parent			= m_traMy;
			scriptFx6Boom.gameObject.SetActive(true);
			scriptFx6Boom.typeFxBoom	= emFxBoom.emFxBoom_leftRight;
			scriptFx6Boom.isInBlock		= false;
			if (i != nCount -1)
			{
				StartCoroutine(scriptFx6Boom.ActionBoom(vecs[i]));
			}
			else
			{
				yield return StartCoroutine(scriptFx6Boom.ActionBoom(vecs[i]));
			}
		}
	}

    /// <summary>
    /// Picks a target and returns its centre, or Vector3.zero when nothing qualifies. It first
    /// sorts the slot manager's own list in place by m_nY, largest first, so that order stays for
    /// other users of the list. It then sorts each eligible piece into candidate lists and picks at
    /// random from the first non-empty list in this order: same-colour ball, other ball,
    /// honey-covered block (mixed with bear honeys), bear honey, block in a bear (same colour then
    /// other), spider-web block (same colour then other), plain block (same colour then other).
    /// </summary>
    private Vector3 GetToVecAI()
    {
        scrTagetBlock                           = null;

        List<CSlotBase>	listCSlotBase           = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        tmplistSameColorBall.Clear();
        tmplistBall.Clear();
        tmplistHoneyInBlock.Clear();
        tmplistHoneyInBear.Clear();
        tmplistSameColorBlockInBear.Clear();
        tmplistOtherColorBlockInBear.Clear();
        tmplistSameColorBlockInIce.Clear();
        tmplistOtherColorBlockInIce.Clear();
        tmplistSameColorBlock.Clear();
        tmpOtherColorBlock.Clear();

        CBlock tmpBlock                         = null;
        scrTagetHoneyBlock                      = null;
        tmpBlock                                = null;

        listCSlotBase.Sort(delegate (CSlotBase one, CSlotBase two) {
            return two.m_nY.CompareTo(one.m_nY);
        });
        for (int i = 0; i < listCSlotBase.Count; ++i)
        {
            // Only active slots count; blocks and honey blocks are told apart by m_emSlotType.
            if (listCSlotBase[i] != null && listCSlotBase[i].gameObject.activeSelf == true &&  listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCBlock)
            {
                tmpBlock                        = (CBlock)listCSlotBase[i];

                // Skips blocks that are being destroyed or matched, already claimed by another
                // piece, outside the board, flying, MatchingBlock, or in a slot with a BlockMake.
                if (tmpBlock != null && tmpBlock.State != emBlockState.emBlockState_DestroyEnd && tmpBlock.State != emBlockState.emBlockState_Destroying && tmpBlock.State != emBlockState.emBlockState_macthing && tmpBlock.m_bSelectBtTaget == false && tmpBlock.IsOutBlock() == false && tmpBlock.emflyType == emFlyType.emFlyTypeNone && tmpBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                {
                    // A block can land in several lists, such as a ball or web block also going to
                    // a bear or plain list; the earlier priority decides which list is used.
                    if (tmpBlock.IsBall == true && tmpBlock.m_scrSlot.m_scrHoneyBlock == null)
                    {
                        if (tmpBlock.BlockColor == m_emBlockColor)
                        {
                            tmplistSameColorBall.Add(tmpBlock);
                        }
                        else
                        {
                            tmplistBall.Add(tmpBlock);
                        }
                    }

                    if (tmpBlock.m_scrSlot.m_scrHoneyBlock != null)
                    {
                        tmplistHoneyInBlock.Add(tmpBlock);
                    }

                    // Web blocks stay in the bear and plain lists as well.
                    if (tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrLayer1 != null && tmpBlock.m_scrSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                    {
                        if (tmpBlock.BlockColor == m_emBlockColor)
                        {
                            tmplistSameColorBlockInIce.Add(tmpBlock);
                        }
                        else
                        {
                            tmplistOtherColorBlockInIce.Add(tmpBlock);
                        }
                    }

                    // Blocks inside a bear go to the bear lists; the rest go to the plain lists,
                    // both split by colour.
                    if (tmpBlock.BlockColor == m_emBlockColor && tmpBlock.m_scrSlot.m_scrHoneyBlock == null)
                    {
                        if (SetTmpListBlockInBear(tmpBlock, tmplistSameColorBlockInBear, tmplistOtherColorBlockInBear) == false)
                        {
                            tmplistSameColorBlock.Add(tmpBlock);
                        }
                    }
                    else
                    {
                        if (tmpBlock.m_scrSlot.m_scrHoneyBlock == null)
                        {
                            if (SetTmpListBlockInBear(tmpBlock, tmplistSameColorBlockInBear, tmplistOtherColorBlockInBear) == false)
                            {
                                tmpOtherColorBlock.Add(tmpBlock);
                            }
                        }
                    }

                    tmpBlock                        = null;
                }
            }
            else if (listCSlotBase[i] != null && listCSlotBase[i].gameObject.activeSelf == true && listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCHoneyBlock)
            {
                CHoneyBlock tmpBlockHoney       = (CHoneyBlock)listCSlotBase[i];
                // Only bear honey blocks inside the board that are not yet claimed qualify.
                if (tmpBlockHoney.m_bBear == true && tmpBlockHoney.IsOutBlock() == false && tmpBlockHoney.m_bSelectBtTaget == false)
                {
                    tmplistHoneyInBear.Add(tmpBlockHoney);
                }
            }
        }

        // A bear honey is pre-picked here, but it becomes the target only on the two honey
        // branches below. If a block wins instead, scrTagetHoneyBlock is reset to that block's
        // own honey before returning.
        if (tmplistHoneyInBear.Count > 0)
        {
            scrTagetHoneyBlock                  = tmplistHoneyInBear[UnityEngine.Random.Range(0, tmplistHoneyInBear.Count)];
        }
        if (scrTagetBlock == null && tmplistSameColorBall.Count > 0)
        {
            scrTagetBlock                       = tmplistSameColorBall[UnityEngine.Random.Range(0, tmplistSameColorBall.Count)];
        }
        else if (scrTagetBlock == null && tmplistBall.Count > 0)
        {
            scrTagetBlock                       = tmplistBall[UnityEngine.Random.Range(0, tmplistBall.Count)];
        }
        else if (scrTagetBlock == null && tmplistHoneyInBlock.Count > 0)
        {
            // Weighted choice between bear honeys and honey-covered blocks. Example: 2 bear honeys
            // and 3 covered blocks give nRand 0..4, and values 0 and 1 (2 in 5) return the
            // pre-picked bear honey with scrTagetBlock left null. With no bear honey
            // scrTagetHoneyBlock is null and a covered block is always taken.
            int nRand                           = UnityEngine.Random.Range(0, tmplistHoneyInBlock.Count + tmplistHoneyInBear.Count);
            if (scrTagetHoneyBlock != null && nRand >= 0 && nRand < tmplistHoneyInBear.Count)
            {
                return scrTagetHoneyBlock.getCenterPos();
            }
            
            scrTagetBlock                       = tmplistHoneyInBlock[UnityEngine.Random.Range(0, tmplistHoneyInBlock.Count)];
            if (scrTagetBlock != null)
            {
                scrTagetHoneyBlock              = scrTagetBlock.m_scrSlot.m_scrHoneyBlock;
            }
        }
        else if (scrTagetBlock == null && tmplistHoneyInBlock.Count == 0 && tmplistHoneyInBear.Count > 0)
        {
            scrTagetHoneyBlock                  = tmplistHoneyInBear[UnityEngine.Random.Range(0, tmplistHoneyInBear.Count)];
            return scrTagetHoneyBlock.getCenterPos();
        }
        else if (scrTagetBlock == null && tmplistSameColorBlockInBear.Count > 0)
        {
            scrTagetBlock                       = tmplistSameColorBlockInBear[UnityEngine.Random.Range(0, tmplistSameColorBlockInBear.Count)];
        }
        else if (scrTagetBlock == null && tmplistOtherColorBlockInBear.Count > 0)
        {
            scrTagetBlock                       = tmplistOtherColorBlockInBear[UnityEngine.Random.Range(0, tmplistOtherColorBlockInBear.Count)];
        }
        else if (scrTagetBlock == null && tmplistSameColorBlockInIce.Count > 0)
        {
            scrTagetBlock                       = tmplistSameColorBlockInIce[UnityEngine.Random.Range(0, tmplistSameColorBlockInIce.Count)];
        }
        else if (scrTagetBlock == null && tmplistOtherColorBlockInIce.Count > 0)
        {
            scrTagetBlock                       = tmplistOtherColorBlockInIce[UnityEngine.Random.Range(0, tmplistOtherColorBlockInIce.Count)];
        }
        else if (scrTagetBlock == null)
        {
            // Plain blocks are the last resort, same colour before other colours.
            if (tmplistSameColorBlock.Count > 0 || tmpOtherColorBlock.Count > 0)
            {
                if (scrTagetBlock == null && tmplistSameColorBlock.Count > 0)
                {
                    scrTagetBlock               = tmplistSameColorBlock[UnityEngine.Random.Range(0, tmplistSameColorBlock.Count)];
                }
                else if (scrTagetBlock == null && tmpOtherColorBlock.Count > 0)
                {
                    scrTagetBlock               = tmpOtherColorBlock[UnityEngine.Random.Range(0, tmpOtherColorBlock.Count)];
                }
            }
        }
        
        if (scrTagetBlock != null)
        {
            scrTagetHoneyBlock                  = scrTagetBlock.m_scrSlot.m_scrHoneyBlock;
            // The block's centre is returned; CorAction reads the block's own grid indices rather
            // than converting this point.
            return scrTagetBlock.getCenterPos();
        }
        else
        {
            // With no candidate the piece flies to the world origin and CorAction converts that
            // point to a cell.
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Tests the block's grid cell against every bear in m_listCBear and adds it to the same- or
    /// other-colour list for each bear that contains it. A block inside two bears is added twice,
    /// which doubles its chance in the random pick. Returns true if any bear contains it, so the
    /// caller keeps it out of the plain lists.
    /// </summary>
    private bool SetTmpListBlockInBear(CBlock block, List<CBlock> tmplistSameColorBlockInBear, List<CBlock> tmplistOtherColorBlockInBear)
    {
        bool    bRet                = false;
        for (int b = 0; b < SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count; ++b)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear[b].IsBlockInBear(new Vector2(block.m_nX, block.m_nY)) == true)
            {

                if (block.BlockColor == m_emBlockColor)
                {
                    tmplistSameColorBlockInBear.Add(block);
                    bRet            = true;
                }
                else
                {
                    tmplistOtherColorBlockInBear.Add(block);
                    bRet            = true;
                }
            }
        }

        return bRet;
    }

    /// <summary>
    /// Shows the resting look: the skeleton turns on, the FxOne type shrinks to 0.8 over Init's
    /// 1.3, and the loop is chosen by type and colour. Any other type keeps its previous animation.
    /// </summary>
    private void SetImg()
    {
        m_skaButterFly.gameObject.SetActive(true);
		if (m_emFishFXType == emFxBoom.emFxBoom_AIFishFxOne)
		{
			transform.localScale	= new Vector3(0.8f, 0.8f, 0.8f);
		}
        switch (m_emFishFXType)
        {
            case emFxBoom.emFxBoom_AIFish:
                {
                    m_skaButterFly.state.SetAnimation(0, strIdleAniName[(int)m_emBlockColor - 1], true);
                    break;
                }
            case emFxBoom.emFxBoom_AIFishFxOne:
                {
                    m_skaButterFly.state.SetAnimation(0, strFlyAniName[(int)m_emBlockColor - 1], true);
                    break;
                }
        }
	}

	/// <summary>
	/// Restores scale 1 for the flight, detaches from the parent when m_bInBlock is set, and
	/// applies the same type-and-colour animation choice as SetImg.
	/// </summary>
	private void SetFlyAni()
	{
		transform.localScale	= Vector3.one;
        if (m_bInBlock == true)
        {
            transform.parent = null;
        }

		switch (m_emFishFXType)
		{
			case emFxBoom.emFxBoom_AIFish:
			{
                m_skaButterFly.state.SetAnimation(0, strIdleAniName[(int)m_emBlockColor - 1], true);
                break;
			}
			case emFxBoom.emFxBoom_AIFishFxOne:
			{
                m_skaButterFly.state.SetAnimation(0, strFlyAniName[(int)m_emBlockColor - 1], true);
                break;
			}
		}
	}
    
	/// <summary>
	/// Defaults to facing left with nDir -1. Only a target strictly to the right flips the piece
	/// 180 degrees around Y, after waiting one frame, and sets nDir to 1. Equal x counts as left
	/// and returns without waiting.
	/// </summary>
	private IEnumerator CorFishLookAtOne()
	{
		float	fAngleZ				= 0;
		float	fAngleY				= 0;
		float	fAngleX				= 0;
        nDir                        = -1;
		if (m_vecTo.x > m_vecFrom.x)
		{
			fAngleY					= -180;
			fAngleZ					= fAngleZ * -1;
            nDir                    = 1;
        }

		if (fAngleY != 0)
		{
			yield return new WaitForEndOfFrame();
			m_traMy.localRotation	= Quaternion.AngleAxis(fAngleY, Vector3.up);
		}
	}

	/// <summary>
	/// Decrements the per-type counter in MyGameInfo.mcd_playInfo whether or not its mission is
	/// active, and updates that mission's label only when it is. The all-type counter is
	/// decremented only when its mission is active. Labels never go below zero: a counter going
	/// from 0 to -1 still shows "0".
	/// </summary>
	private void CheckMission()
	{
		int nNum = 0;
		emMissonType emtype = emMissonType.emMissonType_Fish;

		switch (m_emFishFXType)
		{
			case emFxBoom.emFxBoom_AIFish:
				{
					emtype = emMissonType.emMissonType_Fish;
					nNum = --MyGameInfo.mcd_playInfo.m_nFish;
					break;
				}
			case emFxBoom.emFxBoom_AIFishFxOne:
				{
					emtype = emMissonType.emMissonType_FishOne;
					nNum = --MyGameInfo.mcd_playInfo.m_nFishOne;
					break;
				}
		}

		if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emtype) == true && SingletonNotCreate<CUIManager>.Instance != null)
		{
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emtype), "" + (nNum <= 0 ? 0 : nNum), this.transform.position);
		}

		if (SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMissonType.emMissonType_FishAll) == true)
		{
			nNum = --MyGameInfo.mcd_playInfo.m_nFishAll;
			if (SingletonNotCreate<CUIManager>.Instance != null)
			{
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_FishAll), "" + (nNum <= 0 ? 0 : nNum), this.transform.position);
			}
		}
	}

	/// <summary>
	/// Plays the effect animation once, waits for the end time of track 0 and hides it; CorAction
	/// may hide it sooner and calls this again at landing.
	/// </summary>
	private IEnumerator CorEffectCall()
	{
        m_skaButterFlyEffect.gameObject.SetActive(true);
        m_skaButterFlyEffect.state.SetAnimation(0, strEffectAniName, false);
        yield return new WaitForSeconds(m_skaButterFlyEffect.state.GetCurrent(0).EndTime);
        m_skaButterFlyEffect.gameObject.SetActive(false);
    }
}
