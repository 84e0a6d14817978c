/*
 * Runs an oil factory cell. Action asks CFactoryManager for a target, plays the attack animation,
 * and spawns a COil flagged as factory-made, which it appends to the stage's oil list. Action also
 * resets the turn label to MaxTurn. Separately, StayToUpStart lifts the factory straight up by a
 * number of cells: geussToVec_onlyUp computes the target, and CorUpingStart steps toward it each
 * physics step. Awake caches the child renderers that Start then uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class COilFactory : CSlotBase {
	private enum emAniState {
		emAniStateIdle,
		emAniStateAttack,
		emAniStateDestroy
	};

	public int			currentTurn			= -1;
	public int			MaxTurn				= -1;			// 영업 종료.

	private Transform	traFactory;
	public Transform 	preOil;

	private SpriteRenderer 	srSprLabelTurn;

	private List<int>	_ArrNoBlock = new List<int>();
	private int 		_nMoveBlockMaxY;
	private float 		_blockMoveSize = -1;
	private float 		_blockHalfMoveSize = -1;
	private RaycastHit2D hitInGeussToVec_onlyUp;
	private Transform 	traHitTmpInGussToVec_onlyUp;
	public int 			m_nOnlyUpCount 	= 0;
	public int 			m_nNewBlockCount 	= 0;
	public bool 		bUpNoBlock = false;
	
	public Vector3 		toVec 				= Vector3.zero;
	private string	 	strFactory = "offset/factory";
	private string 		strSprLabelTurn 	= "sprLabelTurn";

	[SerializeField]
	private float 			_speedDown;

	[HideInInspector] 	public Animator 		MyAnimator;
	[HideInInspector] 	public Transform		MyTran = null;
	public SpriteRenderer	sr;
	public bool isCreatedLock = true;
	public bool isHideStart = false;
	
	public float BlockMoveSize { 	// 블럭의 이동 사이즈.
		get { return _blockMoveSize;}
		set { 
			_blockMoveSize = value; 
			_blockHalfMoveSize = value/2f;
		}
	}
	
	/// <summary>
	/// sr is assigned in Start from the factory child, so showing or hiding depends on Start having
	/// run or on the inspector value.
	/// </summary>
	public void ShowFctory() {
		sr.enabled = true;
	}
	
	private void HideFctory() {
		sr.enabled = false;
	}
	
	public BoxCollider2D	m_box2DThis;

	public float SpeedDown { 	// 블럭 떨어는 속도.
		get { return _speedDown;}
		set { _speedDown = value;}
	}

	/// <summary>
	/// Grid coordinates are refreshed through the base class only while this object carries the
	/// wall tag.
	/// </summary>
	public override void SetXY() {
		if(tag != Singleton<MyGameInfo>.Instance.tagWall)	return;

		base.SetXY();
	}

	void Awake() {
		MyTran					= transform; 
		MyAnimator 				= GetComponent<Animator>();

		srSprLabelTurn			= MyTran.FindChild(strSprLabelTurn).GetComponent<SpriteRenderer>();
		traFactory				= MyTran.FindChild(strFactory);

		_speedDown				= SingletonNotCreate<CGameManager>.Instance.SpeedDown;
	}

	void Start() {
		m_box2DThis			= GetComponent<BoxCollider2D>();

		// MaxTurn indexes the number sprites, so it must hold a valid index before Start runs; its
		// default of -1 is out of range.
		srSprLabelTurn.sprite	= SingletonNotCreate<CUIManager>.Instance.sprNum[MaxTurn];
		MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)COilFactory.emAniState.emAniStateIdle);
		sr						= traFactory.GetComponent<SpriteRenderer>();

		if(isHideStart) {
			HideFctory();
		}

		BlockMoveSize = Singleton<MyGameInfo>.Instance.moveSize;
		// Holds the current position as the lift target until StayToUpStart computes one.
		toVec = transform.position;

		SetXY();
	}

	public Vector3 GetCenter() {

		return new Vector3( MyTran.position.x + Singleton<MyGameInfo>.Instance.moveHalfSize, MyTran.position.y - Singleton<MyGameInfo>.Instance.moveHalfSize, 0 );
	}

	public void SetLabelImg() {
		srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[currentTurn];
	}

	public void Action() {
		StartCoroutine(CorAction());
	}

	Vector3 tmpPos = Vector3.zero;
	IEnumerator CorAction() {
		// A Vector3.zero target means no cell to aim at. The label and currentTurn are reset to
		// MaxTurn before that check, so the turn count restarts even when no drop is fired.
		tmpPos = Singleton<CFactoryManager>.Instance.guessToVec(MyTran.position);
		srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[MaxTurn];
		currentTurn = MaxTurn;
		if(tmpPos == Vector3.zero) yield break;

		MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)COilFactory.emAniState.emAniStateAttack);
		yield return new WaitForSeconds(0.6f);
		MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)COilFactory.emAniState.emAniStateIdle);

		Transform transOil = (Transform)Instantiate(preOil);
		COil scripteOil = transOil.GetComponent<COil>();
		// The drop starts 0.08 right of and 0.3 above the factory position, and Fly is called
		// before the drop's Start runs, which CorFly waits out.
		scripteOil.fromVec = new Vector3(MyTran.position.x + 0.08f, MyTran.position.y + 0.3f, 0);
		scripteOil.toVec = tmpPos;
		scripteOil.isMakeFactory = true;
		scripteOil.Fly();
		transOil.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;	

		SingletonNotCreate<CStageManger>.Instance.listOilList.Add(scripteOil);
		// The index is the drop's slot just after appending, so a list holding 3 drops gives index
		// 2.
		scripteOil.OilGroupIndex	= SingletonNotCreate<CStageManger>.Instance.listOilList.Count-1;
		
		yield return 0;
	}

	public void OilFactoryDestroy() {
		MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)COilFactory.emAniState.emAniStateDestroy);
	}

	public void StayToUpStart(int nIndex, List<int> arrNoBlock, int nMoveMax) {
		_ArrNoBlock			= null;
		_ArrNoBlock			= arrNoBlock;
		_nMoveBlockMaxY		= nMoveMax;

		StartCoroutine( CorStayToUpStart(nIndex) );
	}
	
	IEnumerator CorStayToUpStart(int nIndex) {
		// The target is computed after the 0.25-second delay, from the factory's position at that
		// moment.
		yield return new WaitForSeconds( 0.25f );

		toVec			= geussToVec_onlyUp(nIndex);

		yield return StartCoroutine(CorUpingStart());
	}

	public Vector3 geussToVec_onlyUp(int nIndex) {
		Vector3 	vecTarget 		= Vector3.zero;
		
		m_nOnlyUpCount				= 0;
		m_nNewBlockCount			= nIndex;
		bUpNoBlock					= false;

		Vector2 	pos				= new Vector2(MyTran.position.x + _blockHalfMoveSize, MyTran.position.y + _blockHalfMoveSize + 0.02f);
		Vector2		origin 			= Vector2.zero;
		Vector2 	dir				= Vector2.up;
		
		CBlock 		tmpScript		= null;

		int			nIndexCntSave	= 0;
		bUpNoBlock					= false;
		bool	bChainDown			= false;
		bool	bNewBlockDown		= false;


		// The loop counts up to nIndex and keeps the last target, so the result is nIndex cells
		// straight up: y 2, move size 0.5 and nIndex 3 give y 3.5. Zero or a negative index
		// returns the current position.
		if(m_nNewBlockCount > 0) {
			while(true) {
				nIndexCntSave++;
				vecTarget = new Vector3(MyTran.position.x, MyTran.position.y + (nIndexCntSave) * _blockMoveSize, 0);
				pos = new Vector2(MyTran.position.x + _blockHalfMoveSize, MyTran.position.y + (nIndexCntSave) * _blockMoveSize + _blockHalfMoveSize + 0.02f);

				if(nIndexCntSave >= m_nNewBlockCount) break;
			}
		} else {
			vecTarget = new Vector3(MyTran.position.x, MyTran.position.y , 0);
		}
		
		return vecTarget;
	}
	
	IEnumerator CorUpingStart() {
		float 	rotateSkipValue		= 0;

		Vector3 tmpMypos			= Vector3.zero;
		Vector3 tmpToVecpos			= Vector3.zero;

		Vector3	dir 				= Vector3.zero;
		float	offset				= 0;

		_speedDown					= SingletonNotCreate<CGameManager>.Instance.SpeedDown;

		while(true) {
			tmpMypos				= MyTran.position;
			tmpToVecpos				= toVec;

			// Both x values are zeroed so distance and direction are vertical only, and x changes
			// only in the final snap to toVec.
			tmpToVecpos.x			= tmpMypos.x = 0;
			dir				 	 	= tmpToVecpos - tmpMypos;

			float speed				= dir.magnitude;
			dir.Normalize();

			// The stop threshold is 0.1 units with no extra user speed and 0.5 otherwise.
			offset					= (_speedDownUser <= 0) ? 0.1f : 0.5f;
			rotateSkipValue			= (_speedDownUser <= 0) ? 0.3f : 2.5f;

			// Within the threshold the position snaps to toVec and the loop ends, for example with
			// 0.08 units left and no user speed.
			if (speed <= offset || dir.y < -1) {
				MyTran.position 	= toVec;
				break;
			}


			// Each step moves by the summed speeds times frame time scaled by the game manager's
			// block time scale, so a time scale of zero halts the lift.
			MyTran.position			+= dir * (_speedDown + _speedDownUser) * 
									   ( Time.deltaTime * SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale);
			yield return new WaitForFixedUpdate();	// 한프레임 쉰다.
		}

		yield return 0;	// 한프레임 쉰다.

	}

}
