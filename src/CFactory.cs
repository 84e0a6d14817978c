/*
 * Runs a block-spawning factory slot on the board, with four kinds picked by emType: bubble,
 * rainbow, ghost and brick. Its turn counter and maximum live in wrapper-managed values, which
 * Awake creates and OnDestroy releases. The digit-sprite label shows the maximum whenever a
 * factory acts. Action and MangerCallAction reset the counter, play the attack animation and
 * launch a CFly, either at a random eligible block from guessToVec_bubble or at a given target.
 * StayToUpStart is a separate path that moves the factory straight up by a number of block steps,
 * using the step size cached in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 실질적인 오브젝트 류의 `동작`을 스크립트로 작성하여 부착합니다.
/// </summary>
public class CFactory : CSlotBase
{
    /// <summary>
    /// 유령 블럭이 나올수 있는 최대 맥스 블럭수
    /// </summary>
    public int maxGhostNum;

    #region 만들고싶은거
    enum emAniState
    {
        emAniStateIdle,
        emAniStateBubbleIdle,
        emAniStateRainBowIdle,
        emAniStateRainBowAttack,
        emAniStateRainBowDestory,
        emAniStateBrickIdle,
        emAniStateBrickAttack,
        emAniStateBrickDestory,
    }
    #endregion

    #region private 필드

    int _nMoveBlockMaxY;		
	RaycastHit2D hitInGeussToVec_onlyUp;		
	Transform traHitTmpInGussToVec_onlyUp;		
	public int m_nOnlyUpCount;		
	public int m_nNewBlockCount;
	public bool bUpNoBlock;

    #region [추가]
    /// <summary>
    /// 이동 게이지
    /// </summary>
    [SerializeField]
    private float _speedDown;

    #endregion [추가]

    #region [추가] 편리한 접근을 위해 작성됨
    /// <summary>
    /// 현재 인스턴스의 Transform을 WrapReal로 정의합니다.
    /// </summary>
    [HideInInspector]
    public Transform MyTran;
    #endregion

    Transform traFactory;
    /// <summary>
    /// //남은 배운이펙트 
    /// </summary>
    public SpriteRenderer srSprLabelTurn;

    /// <summary>
    /// 남은 배운이펙트 10단위 
    /// </summary>
    public SpriteRenderer srSprLabelTurn_10;

    [HideInInspector]
    public Animator MyAnimator;
    public SpriteRenderer srBg;
    public SpriteRenderer srInBg;
    public Transform preFly;
	public BoxCollider2D m_box2dThis;
    public bool isHideStart;

    GameObject[] blocks;
    List<CBlock> listblockToVec;
    #endregion

    #region property

    /// <summary>
    /// Ghost flies spawned by this factory, added in CorAction and counted down each call to
    /// ReFlyFlyItem.
    /// </summary>
    public List<CFly> listGhost = new List<CFly>();
    /// <summary>
    /// Picks the factory kind, which decides the start animation in Start and which branch Action,
    /// MangerCallAction and DestroyCFactory take.
    /// </summary>
    public emBlockColors emType = emBlockColors.emBlockColors_BubbleFactory;
    /// <summary>
    /// 공장의 절대좌표
    /// </summary>
    public override void SetXY()
    {
		// Only an object tagged as a wall gets its grid coordinates from the base class; any other
		// tag returns with nothing set.
		if(tag != Singleton<MyGameInfo>.Instance.tagWall)
			return;

		base.SetXY ();
	}
    /// <summary>
    /// Holds a handle from ctsvar, not the turn itself; it stays -1 until Init_SecureVar runs in
    /// Awake, so S_currentTurn must not be used before then.
    /// </summary>
    private long currentTurn = -1;
    public int S_currentTurn
    {
        set { NMSSSV.CNmssSvWrapper.setnvl(currentTurn, value); }
        get { return (int)NMSSSV.CNmssSvWrapper.getnvl(currentTurn); }
    }
    /// <summary>
    /// Same handle scheme as currentTurn, created in Awake and released in OnDestroy.
    /// </summary>
    private long MaxTurn = -1;
    public int S_MaxTurn
    {
        set { NMSSSV.CNmssSvWrapper.setnvl(MaxTurn, value); }
        get { return (int)NMSSSV.CNmssSvWrapper.getnvl(MaxTurn); }
    }

    private List<int> _ArrNoBlock = new List<int>();
    public Vector3 toVec = Vector3.zero;
    /// <summary>
    /// Both sizes stay -1 until Start assigns BlockMoveSize, so geussToVec_onlyUp would step
    /// downward if called before Start.
    /// </summary>
    private float _blockMoveSize = -1f;
    private float _blockHalfMoveSize = -1f;
    private string strFactory = "offset/factory";
    private string strSprLabelTurn = "sprLabelTurn";
    private string strSprLabelTurn_10 = "sprLabelTurn_10";

    public float BlockMoveSize
    {
        get { return _blockMoveSize; }
        set
        {
            _blockMoveSize = value;
            // The setter keeps the half size in step, e.g. a move size of 1.2 also stores 0.6.
            _blockHalfMoveSize = value / 2;
        }
    }

    #region [편법추가] Block 정보 데이터

    public float SpeedDown
    {
        get { return _speedDown; }
        set
        {
            _speedDown = value;
        }
    }
    #endregion
    #endregion

    #region 팩토리 하이드

    public void ShowFctory()
    {
        // The tens renderer is re-enabled whenever the maximum has two digits. Whether it is
        // visible is then decided by its GameObject's active state, which the label code sets.
        if (S_MaxTurn >= 10)
        {
            srSprLabelTurn_10.enabled = true;
        }
        srSprLabelTurn.enabled = true;
        srBg.enabled = true;
        srInBg.enabled = true;
    }
    /// <summary>
    /// Only the four renderers are switched off; the collider and animator keep running, and
    /// ShowFctory turns the renderers back on.
    /// </summary>
    void HideFctory()
    {
        srSprLabelTurn_10.enabled = false;
        srSprLabelTurn.enabled = false;
        srBg.enabled = false;
        srInBg.enabled = false;
    }

    #endregion

    #region To overrideable functions

    /// <summary>
    /// Must run before any access to S_currentTurn or S_MaxTurn, because Init_SecureVar here
    /// creates the handles those properties read and write.
    /// </summary>
    void Awake()
    {
        m_emSlotType = emSlotType.emSlotTypeCFactory;

        #region 편리한 접근을 위해 작성됨.
        MyTran = transform;
        MyAnimator = GetComponent<Animator>();
        // The label renderers are found by child name, so the prefab must have children called
        // sprLabelTurn and sprLabelTurn_10 or GetComponent fails here.
        srSprLabelTurn = MyTran.FindChild(strSprLabelTurn).GetComponent<SpriteRenderer>();
        srSprLabelTurn_10 = MyTran.FindChild(strSprLabelTurn_10).GetComponent<SpriteRenderer>();
        #endregion [편리한 접근을 위해 작성됨]

        #region      [편법]
        // Takes the manager's current speed; CorUpingStart reads it again each time a move starts.
        _speedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
        #endregion         [편법]

        Init_SecureVar();
    }

	void OnDestroy()
	{
		Release_SecureVar();
	}
	
	private void Init_SecureVar()
	{
		currentTurn = NMSSSV.CNmssSvWrapper.ctsvar(3);
        MaxTurn = NMSSSV.CNmssSvWrapper.ctsvar(3);
	}
	
	public void Release_SecureVar()
	{
		NMSSSV.CNmssSvWrapper.rlsvar(currentTurn);
        NMSSSV.CNmssSvWrapper.rlsvar(MaxTurn);
	}
    /// <summary>
    /// Background renderers and the collider are cached here, not in Awake, and the label first
    /// shows S_MaxTurn, not the current turn.
    /// </summary>
    void Start()
    {
        traFactory = MyTran.FindChild(strFactory);
        srBg = GetComponent<SpriteRenderer>();
        srInBg = traFactory.GetComponent<SpriteRenderer>();
        m_box2dThis = GetComponent<BoxCollider2D>();

        // Two-digit values are split into tens and units sprites, e.g. 12 shows sprNum[1] on the
        // tens renderer and sprNum[2] on the units one; below 10 the tens object is deactivated.
        if (S_MaxTurn >= 10)
        {
            srSprLabelTurn_10.transform.gameObject.SetActive(true);
            srSprLabelTurn_10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn / 10];
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn % 10];
        }
        else 
		{
            srSprLabelTurn_10.transform.gameObject.SetActive(false);
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn];
        }

        switch (emType)
        {
            case emBlockColors.emBlockColors_BubbleFactory:
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBubbleIdle); break;
            case emBlockColors.emBlockColors_RainBowFactory:
                srBg.sprite = null;
                srInBg.sprite = null;
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowIdle); break;
            // A ghost factory gets no idle animation and loses its collider and animator.
            case emBlockColors.emBlockColors_GhostFactory:
                GetComponent<BoxCollider2D>().enabled = false;
                MyAnimator.enabled = false;
                break;
            case emBlockColors.emBlockColors_BrickBlockFactory:
                srBg.sprite = null;
                srInBg.sprite = null;
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickIdle); break;
        }
        if (isHideStart)
            HideFctory();
        // toVec starts at the current position, so a later move measures from where the factory
        // was placed.
        BlockMoveSize = Singleton<MyGameInfo>.Instance.moveSize;
        toVec = transform.position;
        SetXY();

    }
    /// <summary>
    /// Shows the current turn, not the maximum, using the same tens and units split as Start.
    /// </summary>
    public void SetLabelImg()
    {
        if (S_currentTurn >= 10)
        {
            srSprLabelTurn_10.gameObject.SetActive(true);
            srSprLabelTurn_10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn / 10];
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn % 10];
        }
        else
        {
            srSprLabelTurn_10.gameObject.SetActive(false);
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn];
        }
    }
    public void MangerCallAction(CBlock target)
    {
        StartCoroutine(CorMangerCallAction(target));
    }
    /// <summary>
    /// For rainbow and brick factories the counter is reset and the attack animation plays for 0.6
    /// seconds before a fly is sent at the given target; other kinds only refresh the label.
    /// </summary>
    IEnumerator CorMangerCallAction(CBlock target)
    {
        if (S_MaxTurn >= 10)
        {
            srSprLabelTurn_10.gameObject.SetActive(true);
            srSprLabelTurn_10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn / 10];
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn % 10];
        }
        else
        {
			srSprLabelTurn_10.gameObject.SetActive(false);
            srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn];
        }
        switch (emType)
        {
            case emBlockColors.emBlockColors_RainBowFactory:
                S_currentTurn = S_MaxTurn;
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowAttack);
                yield return new WaitForSeconds(0.6f);
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowIdle);
                // A null target stops the coroutine here, before the brick branch reads
                // target.transform.
                if (target == null) yield break;
                break;
            case emBlockColors.emBlockColors_BrickBlockFactory:
                S_currentTurn = S_MaxTurn;
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickAttack);
                yield return new WaitForSeconds(0.6f);
                MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickIdle);
                if (target == null) yield break;break;
        }
        #region 레인보우디스트로이
		if (emType == emBlockColors.emBlockColors_RainBowFactory)
        {
            Transform transFly = null;
            CFly scripteFly = null;
            transFly = (Transform)Instantiate(preFly);
            // The rainbow ball starts just left of and above the factory, 0.55 and 0.5 units away,
            // under the play layer.
            transFly.position = new Vector3(MyTran.position.x - 0.55f, MyTran.position.y + 0.5f, 0);
            transFly.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
            scripteFly = transFly.GetComponent<CFly>();
            scripteFly.emType = emFlyType.emFlyTypeRainBowBall;
            scripteFly.Fly(target, this);
            yield return new WaitForSeconds(0.3f);
            // Sets idle again after the ball has been flying for 0.3 seconds.
            MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowIdle);
        }
        #region 브릭블록
		else if (emType == emBlockColors.emBlockColors_BrickBlockFactory)
        {

            Transform transFly = null;
            CFly scripteFly = null;
            transFly = (Transform)Instantiate(preFly);
            transFly.position = MyTran.position;
            // Unlike the other flies, the brick is parented to the target block, so it moves with
            // that block.
            transFly.parent = target.transform;
            scripteFly = transFly.GetComponent<CFly>();

			// A brick fly gets a ghost-turn count of 1, against 2 for ghosts spawned in CorAction.
			scripteFly.MaxGhostTurn = 1;
			scripteFly.currentGhostTurn = 1;
			
            scripteFly.emType = emFlyType.emFlyTypeBrick;
            scripteFly.Fly(target, this);
            // The stage manager keeps track of the new brick in its own list.
            SingletonNotCreate<CStageManger>.Instance.listBrick.Add(scripteFly);
        }
        #endregion
        #endregion
        yield return 0;
        
    }
    public void Action()
	{
		StartCoroutine(CorAction());
	}
	/// <summary>
	/// Handles a factory's own turn: it resets the counter and chooses what to launch, checking the
	/// ghost cap and the skipped-turn flag before any target is chosen.
	/// </summary>
	IEnumerator CorAction()
	{
		CBlock[] tmpBlock = null;
		switch (emType)
		{
			// A bubble factory resets its counter first, so even with no eligible block found it
			// still waits a full cycle.
			case emBlockColors.emBlockColors_BubbleFactory: S_currentTurn = S_MaxTurn; tmpBlock = new CBlock[1]; tmpBlock[0] = guessToVec_bubble(); if (tmpBlock[0] == null) yield break; 
				break;
			case emBlockColors.emBlockColors_RainBowFactory: S_currentTurn = S_MaxTurn;
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowAttack);
				yield return new WaitForSeconds(0.6f);
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowIdle);
				if (tmpBlock == null) yield break; 
				break;
			case emBlockColors.emBlockColors_GhostFactory:
				// With the cap reached, the counter is reset and no ghost is made, so the factory
				// tries again after a full cycle.
				if (listGhost.Count >= maxGhostNum) { S_currentTurn = S_MaxTurn; yield break; }
				// If a ghost has just died, the counter is set one above the maximum and the flag
				// is cleared, giving one extra turn of wait, e.g. maximum 3 gives current 4.
				if (SingletonNotCreate<CGameManager>.Instance.isBeforGhostDie == true) { S_currentTurn = S_MaxTurn + 1; SingletonNotCreate<CGameManager>.Instance.isBeforGhostDie = false; yield break; }
				S_currentTurn = S_MaxTurn;
				tmpBlock = new CBlock[1]; 
				tmpBlock[0] = guessToVec_bubble(); 
				if (tmpBlock[0] == null) yield break; 
				break;
			case emBlockColors.emBlockColors_BrickBlockFactory: S_currentTurn = S_MaxTurn;
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickAttack);
				yield return new WaitForSeconds(0.9f);
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickIdle);
				if (tmpBlock == null) yield break;
				break;
		}
		#region 버블일때. start
		if (emType == emBlockColors.emBlockColors_BubbleFactory)
		{
			Transform transFly = (Transform)Instantiate(preFly);
			transFly.position = MyTran.position;
			CFly scripteFly = transFly.GetComponent<CFly>();
			scripteFly.emType = emFlyType.emFlyTypeBubble;
			transFly.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			scripteFly.Fly(tmpBlock[0], this);
		}
		
		else if (emType == emBlockColors.emBlockColors_RainBowFactory)
		{}
		#region 고스트일때
		else if (emType == emBlockColors.emBlockColors_GhostFactory)
		{
			Transform transFly = (Transform)Instantiate(preFly);
			// Random.Range with ints excludes the upper bound, so the ghost starts at start point
			// 0 or 1, converted from UI-camera to main-camera space.
			transFly.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CStageManger>.Instance.transStartGhostPos[Random.Range(0, 2)].position);
			CFly scripteFly = transFly.GetComponent<CFly>();
			scripteFly.emType = emFlyType.emFlyTypeGhost;
			scripteFly.MaxGhostTurn = 2;
			scripteFly.currentGhostTurn = 2;
			// The ghost is added to listGhost before Fly, so ReFlyFlyItem and the cap check see it
			// at once.
			listGhost.Add(scripteFly);
			transFly.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			scripteFly.Fly(tmpBlock[0], this);


		}
		#endregion 유령
		else if (emType == emBlockColors.emBlockColors_BrickBlockFactory)
		{
		}
		#endregion 버블일때
		#region 라벨이미지
		// Refreshes the label with the maximum after a launch, like MangerCallAction does before
		// one.
		if (S_MaxTurn >= 10)
		{
			srSprLabelTurn_10.gameObject.SetActive(true);
			srSprLabelTurn_10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn / 10];
			srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn % 10];
		}
		else
		{
			srSprLabelTurn_10.gameObject.SetActive(false);
			srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_MaxTurn];
		}
		#endregion
		yield return 0;
	}
	
	/// <summary>
	/// 팩토리에서 유령이 나갔을시에는 다시 포지션을 잡을수 있어야한다.
	/// </summary>
	public CBlock guessToVec_bubble()
	{
		// Every object with the block tag must carry a CBlock, since the component is read without
		// a null check.
		blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
		listblockToVec = new List<CBlock>();
		CBlock tmpblock = null;
		for (int i = 0; i < blocks.Length; i++)
		{
			tmpblock = blocks[i].GetComponent<CBlock>();
			
			// Only idle blocks with no fly attached qualify; star, fixed iron, iron and brick
			// blocks are excluded.
			if (tmpblock.State == emBlockState.emBlockState_stayIdle
				&& tmpblock.BlockColor != emBlockColors.emBlockColors_Star
				&& tmpblock.BlockColor != emBlockColors.emBlockColors_FixIron
				&& tmpblock.BlockColor != emBlockColors.emBlockColors_Iron
                && tmpblock.BlockColor != emBlockColors.emBlockColors_Brick
				&& tmpblock.emflyType == emFlyType.emFlyTypeNone)
			{

                listblockToVec.Add(tmpblock);
			}
		}
        if (listblockToVec.Count <= 0)
            return null;

        // Each candidate gets the same weight of 100, so no block is favoured, e.g. four
        // candidates all weigh the same.
        int[] pList = new int[listblockToVec.Count];
        for (int i = 0; i < pList.Length; i++)
        {
            pList[i] = 100;
        }
        tmpblock = listblockToVec[Singleton<MyProbSelector>.Instance.SelectorRelative(pList)];

        return tmpblock;
    }
	public void DestroyCFactory()
	{
		switch (emType)
		{
			case emBlockColors.emBlockColors_BubbleFactory: break;
			// Bubble factories get no destroy animation, and ghost factories, having no case, are
			// left unchanged.
			case emBlockColors.emBlockColors_RainBowFactory: MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateRainBowDestory); break;
			case emBlockColors.emBlockColors_BrickBlockFactory: MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateBrickDestory); break;
		}
	}
	/// <summary>
	/// 유령날리기 인터벌 2turn
	/// </summary>
	public void ReFlyFlyItem()
	{
		switch (emType)
		{
			case emBlockColors.emBlockColors_GhostFactory:
				// Only ghost factories act; each ghost loses one turn per call, and any ghost at
				// zero or below is sent to a newly chosen block, which can be null when none
				// qualify.
				if (listGhost.Count <= 0) return;
				else
				{
					foreach (var e in listGhost)
					{
						e.currentGhostTurn -= 1;
						if (e.currentGhostTurn <= 0)
							e.Fly(guessToVec_bubble(), this);
					}
				} break;
		}
	}
    #endregion

    #region 긁어오던 땡땡
	public void StayToUpStart(int nIndex, List<int> arrNoBlock, int nMoveMax)
	{
		// The list is stored by reference, not copied, so later changes by the caller show up
		// here.
		_ArrNoBlock = null;
		_ArrNoBlock = arrNoBlock;
		_nMoveBlockMaxY = nMoveMax;
		StartCoroutine(CorStayToUpStart(nIndex));
	}
	IEnumerator CorStayToUpStart(int nIndex)
	{
		// Waits 0.25 seconds before working out the target, so the position read is the one after
		// that delay.
		yield return new WaitForSeconds(0.25f);
		toVec = geussToVec_onlyUp(nIndex);
		yield return StartCoroutine(CorUpingStart());
	}
	/// <summary>
	/// The loop ends at count equal to nIndex, so the result is the current position raised by
	/// nIndex steps, e.g. nIndex 3 with step 0.8 gives y plus 2.4; for zero or negative input the
	/// position is unchanged.
	/// </summary>
	public Vector3 geussToVec_onlyUp(int nIndex)
	{
		Vector3 getPos = Vector3.zero;
		// These public fields are reset on each call, and m_nNewBlockCount keeps the requested
		// step count.
		m_nOnlyUpCount = 0;
		m_nNewBlockCount = nIndex;
		bUpNoBlock = false;
		int count = 0;
		bUpNoBlock = false;
		if (m_nNewBlockCount > 0)
		{
			while (true)
			{
				count++;
				getPos = new Vector3(MyTran.position.x, MyTran.position.y + count * _blockMoveSize, 0);
				if (count >= m_nNewBlockCount)
					break;
			}
		}
		else
		{
			getPos = new Vector3(MyTran.position.x, MyTran.position.y, 0);
		}
		return getPos;

	}
	IEnumerator CorUpingStart()
	{
		float rotateSkipValue = 0;
		Vector3 tmpMypos = Vector3.zero;
		Vector3 tmpToVecpos = Vector3.zero;
		Vector3 dir = Vector3.zero;
		float offset = 0;

		// Reads the speed again so each move uses the manager's current value.
		_speedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
		
		while (true)
		{
			tmpMypos = MyTran.position;
			tmpToVecpos = toVec;

			// Zeroing both x values makes distance and direction vertical only, so any sideways
			// offset from toVec is fixed only by the final snap.
			tmpToVecpos.x = tmpMypos.x = 0.0f;

			dir = tmpToVecpos - tmpMypos; float s = dir.magnitude; dir.Normalize();

			// The snap distance is 0.1 when _speedDownUser is zero or less and 0.5 otherwise,
			// which allows for the larger steps at higher speed.
			offset = _speedDownUser <= 0 ? 0.1f : 0.5f;
			rotateSkipValue = _speedDownUser <= 0 ? 0.3f : 2.5f;

			if (s <= offset || dir.y < -1.0f)
			{
				// Snapping to toVec ends the move at the exact target, including its x.
				MyTran.position = toVec;
				
				break;
			}
			// The step scales by the summed speeds and the manager's time scale, e.g. speed 4,
			// extra 0, deltaTime 0.02 and scale 1 move 0.08 units per fixed step.
			MyTran.position += dir * (_speedDown + _speedDownUser) * Time.deltaTime * (SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale);
			yield return new WaitForFixedUpdate();
		}
		yield return 0;
	}
	#endregion
}
