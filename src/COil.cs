/*
 * Drives one oil drop. Start places it at fromVec under the play layer, registers it with
 * CSlotManager and marks it created. Fly then tweens it to toVec through fly, paint and idle
 * animation states, tags it as oil and destroys block-like objects at its cell center. CorFly
 * waits for Start, so Fly may be called straight after instantiation. The drop sets the shared
 * CStageManger oil lock count to _nMaxCount when it flies, and OilDestory raises that count again,
 * unlists the drop, spawns a fragment and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class COil : CSlotBase {
	private enum emAniState {
		emAniStateNone,
		emAniStateFly,
		emAniStateFlyLeft,
		emAniStatePaint,
		emAniStateIdle,

		emAniStateFly2,
		emAniStatePaint2,
		emAniStateIdle2
	};

	public bool			m_bMakeBoss = false;

	private List<int>	_ArrNoBlock = new List<int>();

	private int 		_nMoveBlockMaxY;
	private float 		_blockMoveSize = -1;
	private float 		_blockHalfMoveSize = -1;
	private RaycastHit2D hitInGeussToVec_onlyUp;
	private Transform 	traHitTmpInGussToVec_onlyUp;
	public int 			m_nOnlyUpCount 	= 0;
	public int 			m_nNewBlockCount 	= 0;
	public bool 		bUpNoBlock = false;

	[SerializeField]
	private float 			_speedDown;
	
	[HideInInspector] 	public float 		speedTime 			= 0.5f;			// 기름방울이 날아가는 시간.
	[HideInInspector] 	public Vector3 		toVec 				= Vector3.zero;	// 기름 방울이 도착하는 위치.
	[HideInInspector] 	public Vector3 		fromVec 			= Vector3.zero;	// 기름 방울이 출발하는 위치.
	[HideInInspector] 	public int 		OilGroupIndex		= -1;			// 기름 위치 그룹 인덱스.
	private int 		_nMaxCount = 3;
	public bool 		isCopyLock = false;
	public bool 		isMakeFactory = false;
	
	public SpriteRenderer srFly;
	/// <summary>
	/// Last orientation CorFly has seen; it starts as Portrait, so a drop flying in portrait keeps
	/// its prefab layers until the orientation changes.
	/// </summary>
	private ScreenOrientation _preOrientation = ScreenOrientation.Portrait;
	
	/// <summary>
	/// Stays false while the drop flies and paints, and is set true only after CorFly has cleared
	/// its cell.
	/// </summary>
	[HideInInspector]
	public bool			m_bDestroyBlock = false;
	
	/// <summary>
	/// The setter also stores half the value, so 0.8 gives a half size of 0.4 and the two fields
	/// stay paired.
	/// </summary>
	public float BlockMoveSize { 	// 블럭의 이동 사이즈.
		get { return _blockMoveSize;}
		set { 
			_blockMoveSize = value; 
			_blockHalfMoveSize = value/2f;
		}
	}
	
	public emFlyItemState State = emFlyItemState.emFlyItemStateIdle;

	private bool	isCreated = false;

	[HideInInspector] 	public Animator	MyAnimator;
	private RaycastHit2D[] hits;

	public BoxCollider2D	m_box2DThis;

	public float SpeedDown { 	// 블럭 떨어는 속도.
		get { return _speedDown;}
		set { _speedDown = value;}
	}

	public GameObject preFragment;

	void Start() {
		m_emSlotType		= emSlotType.emSlotTypeCOil;
		m_box2DThis			= GetComponent<BoxCollider2D>();
		m_bDestroyBlock 	= false;
		myTrans 			= transform;
		myTrans.position 	= fromVec;
		MyAnimator 			= GetComponent<Animator>();
		srFly 				= myTrans.Find("offset/oil").GetComponent<SpriteRenderer>();
		_speedDown			= SingletonNotCreate<CGameManager>.Instance.SpeedDown;
		
		// Both branches give a cap of 1 on the shared oil lock count.
		if(!isMakeFactory) {
			_nMaxCount = 1;
		}else{
			_nMaxCount = 1;
		}

		transform.parent 	= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

		isCreated = true;

		BlockMoveSize = Singleton<MyGameInfo>.Instance.moveSize;

		SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(this);

		SetXY();
	}

	public override void SetXY() {
		base.SetXY();
	}

	public void Fly() {
		StartCoroutine(CorFly());
	}

	public override void StopAllCoroutinesThis() {
	}
	
	/// <summary>
	/// The position is the cell's top-left corner, so this moves half a cell right and down:
	/// position (1, 2) with half size 0.5 gives (1.5, 1.5).
	/// </summary>
	public Vector3 GetCenter() {
		return new Vector3( myTrans.position.x + Singleton<MyGameInfo>.Instance.moveHalfSize, myTrans.position.y - Singleton<MyGameInfo>.Instance.moveHalfSize, 0);
	}
	
	public bool IsOilIdle() {
		return State == emFlyItemState.emFlyItemStateIdle;
	}
	
	IEnumerator CorFly() {
		m_bDestroyBlock = false;
		// Fly can run right after Instantiate, before Start has set the animator, renderer and
		// position, so this yields frames until Start sets isCreated.
		while(!isCreated) {
			yield return 0;
		}
		SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount = _nMaxCount;

		TweenPosition tweenMove = gameObject.AddComponent<TweenPosition>();
		tweenMove.from = fromVec;
		tweenMove.to = toVec;
		tweenMove.duration = speedTime;
		tweenMove.method = UITweener.Method.Linear;
		tweenMove.PlayForward();

		// The layer and sorting layer are reassigned only when the orientation differs from the
		// last one seen.
		if(_preOrientation != Screen.orientation) {
			_preOrientation = Screen.orientation;
			if(CUtil.GetOrientationType() == emOrientation.PortraitView) {
				srFly.gameObject.layer  = LayerMask.NameToLayer("playAction");
				srFly.sortingLayerName = "gamehelper";
			} else {
				srFly.gameObject.layer  = LayerMask.NameToLayer("Action");
				srFly.sortingLayerName = "MapLine";
			}
		}

		// Drops not made by a factory, and boss-made ones, use the first animation set, and other
		// factory drops use the second.
		if(!isMakeFactory || m_bMakeBoss) {
			MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateFly);
		}else{
			MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateFly2);
		}

		yield return new WaitForSeconds(speedTime);	// 기름이 날아가는 중.
		
		myTrans.position = toVec;
		if(!isMakeFactory || m_bMakeBoss) {
			MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStatePaint);
		}else{
			MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStatePaint2);
		}

		yield return new WaitForSeconds(0.43f);	// 기름이 붙는 중.
		
		// The oil tag is applied after the paint delay, so the raycast below skips this drop along
		// with other landed drops.
		transform.tag 			= Singleton<MyGameInfo>.Instance.tagOil;

		if(!isMakeFactory || m_bMakeBoss) {
			if(!isMakeFactory)
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateIdle);
			else
				MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateFly2);

			srFly.sprite				= SingletonNotCreate<CImgManager>.Instance.m_sprOil;
		}else{
			MyAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emAniState.emAniStateIdle2);
			srFly.sprite				= SingletonNotCreate<CImgManager>.Instance.m_sprOil2;
		}

		// A 0.01-long ray up from the cell center returns only colliders at that point, which
		// means whatever shares this cell.
		hits = Physics2D.RaycastAll(GetCenter(), Vector2.up, 0.01f);

		Transform tmp = null;
		for(int i = 0; i < hits.Length; ++i) {
			tmp = hits[i].transform;
			if(tmp.CompareTag(Singleton<MyGameInfo>.Instance.tagOil)) 				continue;
			if(tmp.gameObject.layer == LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayIce))	continue;
			if(tmp.CompareTag(Singleton<MyGameInfo>.Instance.tagBossFlyItem))		continue;
			if(tmp.CompareTag(Singleton<MyGameInfo>.Instance.tagWall)) 				continue;

			// Blocks and honey blocks are taken out of the slot manager's data first, and any
			// other object not skipped above is destroyed without that step.
			if(tmp.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
				SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(tmp.GetComponent<CBlock>());
			} else if(tmp.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney)) {
				SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(tmp.GetComponent<CHoneyBlock>());
			}
			Destroy(tmp.gameObject);
		}
		
		SetXY();
		m_bDestroyBlock = true;

		yield return 0;
	}

	public void OilDestory() {
		// Adds one to the shared count but never past _nMaxCount: with a cap of 1, a count of 0
		// becomes 1 and a count of 1 stays 1.
		SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount = (SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount+1>_nMaxCount) ? _nMaxCount : SingletonNotCreate<CStageManger>.Instance.m_nOilMoveLockCount+1;
		SingletonNotCreate<CStageManger>.Instance.listOilList.Remove(this);
		StartCoroutine(CorOilDestory());
	}

	IEnumerator CorOilDestory() {
		GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, transform.position);
		objFragment.transform.position = transform.position;
		objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;

		CFragment scripteFragment = objFragment.GetComponent<CFragment>();
		if(!isMakeFactory) {
			scripteFragment.emType = emFragmentType.emFragmentType_Oil;
		}else{
			scripteFragment.emType = emFragmentType.emFragmentType_Oil2;
		}
		scripteFragment.Initialization();

		// The pooled fragment appears first, and the drop object is destroyed 0.1 seconds later.
		yield return new WaitForSeconds(0.1f);
		
		Destroy(gameObject);
		
		yield return 0;
	}
}
