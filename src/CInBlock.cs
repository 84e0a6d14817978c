/*
 * A single falling coloured block on the play grid, run as a state machine of coroutines. Each
 * emSTATE value names a private coroutine that NextState finds by reflection and starts. A normal
 * fall goes SetDefault, CorREADY, CorDOWN, then CorLANDING, which flood-fills same-coloured
 * neighbours and picks either CorGOOD (clear) or CorSTOP (rest). A clear runs CorGOOD,
 * CorGOODSTART and CorGOODEND, which sends the block back to the manager's pool. Blocks above a
 * removed or unsupported block are pushed through CorPrevSHAKE and CorSHAKE back into CorDOWN.
 * Other blocks change m_State through ForceNextState, and several coroutines wait on m_State
 * changing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CInBlock : MonoBehaviour 
{
	/// <summary>
	/// Each name must match a coroutine method name exactly, because NextState looks the method up
	/// with m_State.ToString(); renaming only one side makes the lookup fail.
	/// </summary>
	public enum emSTATE
	{
		CorSTAY,
		CorREADY,
		CorDOWN,
		CorLANDING,
		CorGOOD,
		CorGOODSTART,
		CorGOODEND,
		CorSTOP,
		CorPrevSHAKE,
		CorSHAKE,
	}

	public float m_fDelayTime;
	public emSTATE m_State;
	public int m_nSerial;
	public float m_fSpeed;
	int m_IdxBlock;
	public bool m_IsDownBlock;
	float m_fTimer;
	Vector3 m_vecMod;
	public Vector3 m_vecNew;
	Vector3 m_vecCenter;
	Vector3 m_vecMoveCmd;
	Coroutine m_CurrentCoroutine = null;

	int m_TileX;
	int m_TileY;

	Vector3 m_vecMove;
	Rect m_Boundary;
	float m_Timer = 0.0f;

	[SerializeField]
	public GameObject m_ObjCapsule;        // Capsule물체
	[SerializeField]
	public GameObject m_ObjKernel;        // Kernel물체
	[SerializeField]
	public Animator m_AnEffect;     // 애니메이션 컴퍼넌트
	
	[SerializeField]
	public SpriteRenderer m_SrCapsule;        // sprite-renderer
	[SerializeField]
	public SpriteRenderer m_SrKernel;        // sprite-renderer

	string m_strRunAni;

	/// <summary>
	/// Filled by CheckGoodBlock's flood fill in CorLANDING and cleared once the match has been
	/// acted on.
	/// </summary>
	public List<CInBlock> m_listGoodBlock;
	/// <summary>
	/// Visited flag for the flood fill. CorLANDING has the manager reset it on all blocks before
	/// each fill.
	/// </summary>
	public bool m_IsGood;

	/// <summary>
	/// Last block found by the collision check in FrameMove. CorSTOP uses it to learn whether this
	/// block landed on one that is being cleared.
	/// </summary>
	CInBlock m_CollisionBlock = null; // 충돌체크 하고 무시하도록 하기.
	float m_TempTimer;
	float m_LandingTimer;
	/// <summary>
	/// Shine sprite index is m_FrameStartIdx + m_FrameAddIdx. Each colour has three frames, so
	/// colour 2 uses frames 6, 7 and 8.
	/// </summary>
	int m_FrameStartIdx = 0;
	int m_FrameAddIdx = 0;
	public bool m_IsShine = false;

	public int m_Point = 0;

	Vector3 m_ShotOrig;
	Vector3 m_ShotGoal;
	Vector3 m_vecTemp;

	// 위치 보정
	private Vector3 m_vecOffset;

	private Vector3 m_vecOrigCapsule;
	private Vector3 m_vecOrigKernel;
	public bool m_IsPangSound = false;

	/// <summary>
	/// World units per second at which FrameMove slides the capsule sprite back to its rest
	/// position.
	/// </summary>
	private float m_fSpeedRotation = 7.2f;
	private float m_fSpeedRise = 6.0f;

	// 물리 FPS 60에서 1프레임당 보이는 70Frame에서는 이동경로가 짤림.
	private float m_FixFrameTime = 0.016f;

	public string[] m_Color = {"파랑", "보라", "노랑",  "빨강", "초록", "주황"};

	void Awake() 
	{
		m_vecMod = new Vector3();
		m_vecNew = new Vector3();
		m_vecCenter = new Vector3();
		m_vecMoveCmd = new Vector3();
		m_vecMove = new Vector3();
		m_Boundary = new Rect();
		m_ShotOrig = new Vector3();
		m_ShotGoal = new Vector3();
		m_vecTemp = new Vector3();
		// Equals m_vecOrigKernel minus m_vecOrigCapsule, (-0.03, 0.03, 0). This keeps the kernel
		// at the same spot relative to the capsule while the capsule slides.
		m_vecOffset = new Vector3(-0.03f, 0.03f, 0.0f);
		m_listGoodBlock = new List<CInBlock>();

		m_AnEffect = GetComponent<Animator>();

		m_vecOrigCapsule = new Vector3(0.0f, 0.72f, 0.0f);
		m_vecOrigKernel = new Vector3(-0.03f, 0.75f, 0.0f);
	}

	/// <summary>
	/// A block accepts move commands only while it is active, still flagged as a down block, and
	/// falling.
	/// </summary>
	public bool IsEnableMoveCommand()
	{
		if ( gameObject.activeSelf &&
				m_IsDownBlock &&
				m_State == emSTATE.CorDOWN)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Raises speed by a fraction of itself. For example, rate 0.5 on speed 2.0 gives 3.0.
	/// </summary>
	void SetSpeed(float rate)
	{
		float temp = m_fSpeed * rate;

		m_fSpeed += temp;
	}

	public void SetBoundary()
	{
		// The transform position is the lower-left corner of a 0.72 by 0.72 cell.
		m_Boundary.Set(transform.position.x, transform.position.y,
			0.72f, 0.72f);
	}

	public Vector3 GetCenter()
	{
		// Adds half a cell (0.36) on each axis to the lower-left position.
		m_vecCenter.Set(transform.position.x + 0.36f, transform.position.y + 0.36f, 0.0f);

		return m_vecCenter;
	}

	/// <summary>
	/// Puts both sprite children back at rest, syncs the boundary to the transform and starts the
	/// coroutine for the given state. NextState does nothing on an inactive object, so the block
	/// must be active first.
	/// </summary>
	public void SetDefault(emSTATE state = emSTATE.CorREADY, bool isShine = true)
	{
		m_ObjKernel.transform.parent.localPosition = Vector3.zero;
		m_ObjCapsule.transform.localPosition       = m_vecOrigCapsule;
		m_ObjKernel.transform.localPosition        = m_vecOrigKernel;

		m_IsShine = isShine;

		SetBoundary();

		m_State = state;
		NextState();
	}

	public void SetIndex(int v)
	{
		m_IdxBlock = v;

		if (m_SrCapsule != null)
		{
			// v indexes the game's sprite arrays directly, so it must lie within them.
			m_SrCapsule.sprite = CInBlockGame.Instance.m_SprBlockCapsule[v];
		}
		if (m_SrKernel != null)
		{
			m_SrKernel.sprite = CInBlockGame.Instance.m_SprBlockKernel[v];
		}
	}

	public int GetIndex()
	{
		return m_IdxBlock;
	}

	/// <summary>
	/// Sets the colour, then shifts both sprites one cell opposite to dir. FrameMove later slides
	/// the capsule back to rest, so the block appears to move in from the neighbouring cell. LEFT,
	/// for example, offsets the sprites by +0.72 on x.
	/// </summary>
	public void SetIndexAndMove(int v, CInBlockDefines.emROTATION dir)
	{
		m_IdxBlock = v;

		if (m_SrCapsule != null)
		{
			m_SrCapsule.sprite = CInBlockGame.Instance.m_SprBlockCapsule[v];
		}
		if (m_SrKernel != null)
		{
			m_SrKernel.sprite = CInBlockGame.Instance.m_SprBlockKernel[v];
		}
		
		switch(dir)
		{
		case CInBlockDefines.emROTATION.LEFT:
			m_vecMoveCmd.Set(0.72f, 0.0f, 0.0f);
			break;
		case CInBlockDefines.emROTATION.RIGHT:
			m_vecMoveCmd.Set(-0.72f, 0.0f, 0.0f);
			break;
		case CInBlockDefines.emROTATION.TOP:
			m_vecMoveCmd.Set(0.0f, -0.72f, 0.0f);
			break;
		case CInBlockDefines.emROTATION.BOTTOM:
			m_vecMoveCmd.Set(0.0f, 0.72f, 0.0f);
			break;
		}
		
		m_ObjCapsule.transform.localPosition += m_vecMoveCmd;
		m_ObjKernel.transform.localPosition += m_vecMoveCmd;
	}

	public int GetTileX()
	{
		// Works from the centre, so a block at x 1.44 gives 1.80 / 0.72 = 2.5, which truncates to
		// column 2. A value sitting just under a cell edge then does not fall into the previous
		// column.
		return (int) (GetCenter().x / 0.72f);
	}
	public int GetTileY()
	{
		return (int) (GetCenter().y / 0.72f);
	}
	
	// x + 7 * Y = 2차배열
	public int GetTileIndex()
	{
		// The multiplier 7 is the board width m_nBlockSizeW.
		return GetTileX() + GetTileY() * 7;
	}

	public int Serial
	{
		get { return m_nSerial; }
		set { m_nSerial = value; }
	}

	public emSTATE State
	{
		get { return m_State; }
		set { m_State = value; }
	}

	public float Speed
	{
		get { return m_fSpeed; }
		set { m_fSpeed = value; }
	}

	public Rect Boundary
	{
		get { return m_Boundary; }
		set { m_Boundary = value; }
	}

	// Left Right 조작은 충돌의 영향없이 즉시 반영하도록 처리.
	public void LeftRightMove(float moveValue)
	{
		// Only the pending position changes here. CorDOWN writes m_vecNew to the transform after
		// its FrameMove steps.
		m_vecNew.x = moveValue;
	}

	/// <summary>
	/// One fixed physics step of the fall. It moves the pending position down, eases the sprites
	/// back to rest, and checks for a collision with a block below.
	/// </summary>
	void FrameMove(float passedTime)
	{
		// A single step never exceeds m_FixFrameTime. At m_fMaxSpeed 28 a step moves at most 28 *
		// 0.016 = 0.448, which is less than one 0.72 cell, so a block cannot pass through another
		// between checks.
		if (passedTime >= m_FixFrameTime)
		{
			passedTime = m_FixFrameTime;
		}

		m_vecMod.Set(0.0f, -passedTime * m_fSpeed, 0.0f);

		m_vecNew = m_vecMod + m_vecNew;
		
		m_Boundary.Set(m_vecNew.x, m_vecNew.y, 0.72f, 0.72f);

		// 1. 이미지 원위치 하기
		m_vecMove = m_vecOrigCapsule - m_ObjCapsule.transform.localPosition;
		
		// Snaps to rest once within sqrt(0.1), about 0.32 units, so the capsule does not
		// overshoot.
		if (m_vecMove.sqrMagnitude > 0.1f)
		{
			m_vecMove.Normalize();

			m_ObjCapsule.transform.localPosition += m_vecMove * passedTime * m_fSpeedRotation;
		}
		else
		{
			m_ObjCapsule.transform.localPosition = m_vecOrigCapsule;
		}
		
		m_ObjKernel.transform.localPosition = m_ObjCapsule.transform.localPosition + m_vecOffset;

		// 충돌체크.
		CInBlock block = CInBlockManager.Instance.IsCollision(this.gameObject);

		m_CollisionBlock = block;

		// 충돌하는 경우.
		if (block != null && transform.position.y > block.transform.position.y)
		{
			CInBlock blockScript = block.GetComponent<CInBlock>();

			// A resting block below stops this one exactly one cell above it and moves it to
			// landing. A moving block below instead makes this one ride on it at its speed, and it
			// also loses the down-block flag if that block has lost it.
			if (blockScript.Speed == 0.0f)
			{
				m_vecNew.y = block.transform.position.y + CInBlockDefines.m_OffsetY;
				
				m_fSpeed = 0.0f;
				m_State = emSTATE.CorLANDING;
			}
			else
			{
				m_vecNew.y = m_CollisionBlock.transform.position.y + CInBlockDefines.m_OffsetY;
				
				m_fSpeed = blockScript.Speed;
				
				if (m_CollisionBlock.m_IsDownBlock == false)
				{
					m_IsDownBlock = false;
				}
			}
		}
	}

	/// <summary>
	/// Recursive four-way flood fill over the 7 by 18 grid from the given tile. The m_IsGood mark
	/// stops any block from being added twice or revisited, and the bounds checks keep the tiles
	/// inside the board.
	/// </summary>
	public void CheckGoodBlock(int tileX, int tileY, int blockIdx)
	{
		CInBlock block = CInBlockManager.Instance.FindGoodBlock(tileX, tileY, blockIdx);
		
		if (block == null)
			return;
		
		if (block.m_IsGood == true)
			return;
		
		block.m_IsGood = true;
		m_listGoodBlock.Add(block);

		if (tileX - 1 >= 0)
		{
			CheckGoodBlock(tileX - 1, tileY, blockIdx);
		}
		if (tileX + 1 < CInBlockDefines.m_nBlockSizeW)
		{
			CheckGoodBlock(tileX + 1, tileY, blockIdx);
		}

		if (tileY - 1 >= 0)
		{
			CheckGoodBlock(tileX, tileY - 1, blockIdx);
		}
		if (tileY + 1 < CInBlockDefines.m_nBlockSizeH)
		{
			CheckGoodBlock(tileX, tileY + 1, blockIdx);
		}
	}

	/// <summary>
	/// Picks the animator state name for the given state and plays it. Only Pang gets a colour
	/// suffix, taken from the index plus one, so index 0 gives PangBlue. States not listed play an
	/// empty name.
	/// </summary>
	string RunActionBlock(emSTATE state)
	{
		string strString = string.Empty;

		int nIdx = m_IdxBlock + 1;

		switch (state)
		{
		case emSTATE.CorSHAKE:
			strString = "StayToDown";
			break;
		case emSTATE.CorGOODSTART:
			strString = "Pang";
			break;
		case emSTATE.CorSTOP:
			strString = "Landing";
			break;
		}

		if (state == emSTATE.CorGOODSTART)
		{
			switch (nIdx)
			{
			case 1: strString = strString + "Blue";		break;
			case 2: strString = strString + "Violet";	break;
			case 3: strString = strString + "Yellow";	break;
			case 4: strString = strString + "Red";      break;
			case 5: strString = strString + "Green";    break;
			case 6: strString = strString + "Orange";   break;
			}
		}

		m_AnEffect.Play(strString);
		
		return strString;
	}

	/// <summary>
	/// Holds until another caller moves m_State off CorPrevSHAKE, then starts the shake.
	/// </summary>
	IEnumerator CorPrevSHAKE()
	{
		while (m_State == emSTATE.CorPrevSHAKE)
			yield return null;

		m_State = emSTATE.CorSHAKE;
		NextState();
	}

	IEnumerator CorSHAKE()
	{
		m_listGoodBlock.Clear();
		
		m_IsGood = false;
		m_CollisionBlock = null;
		
		string strRunAni = RunActionBlock(m_State);
		
		// Waits one frame so the animator has entered the new state before IsName is checked.
		// Checking at once could end the wait loop straight away.
		yield return null;
		
		while (m_AnEffect.GetCurrentAnimatorStateInfo(0).IsName(strRunAni))
		{
			yield return null;
		}
		
		yield return null;
		
		// Shaken blocks fall at m_fMaxSpeed, not at the level speed that CorREADY uses.
		m_fSpeed = CInBlockDefines.m_fMaxSpeed;
		m_State = emSTATE.CorDOWN;
		NextState();
	}

	IEnumerator CorREADY()
	{
		m_listGoodBlock.Clear();		
		m_fSpeed = CInBlockGame.Instance.m_fLevelBlockDownSpeed;
		
		m_IsGood = false;
		m_CollisionBlock = null;

		yield return null;

		m_State = emSTATE.CorDOWN;
		NextState();
	}
	
	IEnumerator CorDOWN()
	{
		// Starts the pending position from the real one, because FrameMove accumulates into
		// m_vecNew.
		m_vecNew = transform.position;

		yield return null;

		while (m_fSpeed > 0.0f && m_State == emSTATE.CorDOWN)
		{
			float passedTime = Time.deltaTime;

			// While paused, FrameMove still runs once with a zero step, so collision checks go on
			// but nothing moves.
			if (CInBlockGame.Instance.m_IsGamePause || CInBlockGame.Instance.m_IsPause || CInBlockGame.Instance.m_IsBonusTime)
			{
				passedTime = 0.0f;
			}

			int nLoopCount = 0;
			// Splits the frame time into fixed steps. With deltaTime 0.04, FrameMove runs with
			// 0.04 (clamped to 0.016), then 0.024 (clamped to 0.016), then 0.008, and the loop
			// stops at -0.008.
			while (true)
			{
				FrameMove(passedTime);

				passedTime -= m_FixFrameTime;

				if (passedTime <= 0)
				{
					break;
				}

				nLoopCount++;
			}

			// The board floor is y 0.
			if (m_vecNew.y <= 0.0f)
			{
				m_vecNew.y = 0.0f;
				
				m_fSpeed = 0.0f;
				m_State = emSTATE.CorLANDING;
			}
			
			transform.position = m_vecNew;
			
			m_Boundary.Set(m_vecNew.x, m_vecNew.y, 0.72f, 0.72f);
			
			yield return null;
		}

		// Reached once FrameMove or the floor check sets speed to zero or moves m_State out of
		// CorDOWN.
		m_IsDownBlock = false;
		m_State = emSTATE.CorLANDING;
		NextState();
	}
	
	IEnumerator CorLANDING()
	{
		m_fSpeed = 0.0f;
		// Waits for the end of the frame so the match check sees positions set by every block's
		// updates this frame.
		yield return new WaitForEndOfFrame();
		
		// 모두 체크를 해제한다.
		CInBlockManager.Instance.ResetAllGood();
		
		m_listGoodBlock.Clear();
		
		CheckGoodBlock (GetTileX(), GetTileY(), m_IdxBlock);

		// 4 is m_nMaxBlockGoodSize.
		if (m_listGoodBlock.Count >= 4)
		{
			m_State = emSTATE.CorGOOD;
		}
		else
		{
			m_State = emSTATE.CorSTOP;

			m_listGoodBlock.Clear();			
		}
		
		NextState();
	}

	/// <summary>
	/// Pulls every matched block that is already resting into CorGOOD too, then waits until another
	/// caller moves this block on.
	/// </summary>
	IEnumerator CorGOOD()
	{
		m_fSpeed = 0.0f;

		for (int a = 0; a < m_listGoodBlock.Count; a++)
		{
			if (m_listGoodBlock[a].m_State == emSTATE.CorSTOP)
			{
				m_listGoodBlock[a].ForceNextState(emSTATE.CorGOOD, true);
			}
		}
		m_listGoodBlock.Clear();
		
		yield return null;
		
		while (m_State == emSTATE.CorGOOD)
		{
			yield return null;
		}

		m_SrCapsule.enabled = false;
		m_SrKernel.enabled = false;
		m_State = emSTATE.CorGOODSTART;
		NextState();
	}
	
	IEnumerator CorGOODSTART()
	{
		m_fSpeed = 0.0f;

		if (m_IsPangSound == true)
		{
			if (CInfinitySoundManager.Instance != null)
				CInfinitySoundManager.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_Combos);
		}
		
		m_strRunAni = RunActionBlock(m_State);
		
		yield return new WaitForSeconds(0.4f);

		m_State = emSTATE.CorGOODEND;
		NextState();
	}
	
	/// <summary>
	/// Restarts the fall of every resting block above in the same column, may fire a shot toward a
	/// point near cell (2, 2), then waits for the Pang animation and returns the block to the pool.
	/// </summary>
	IEnumerator CorGOODEND()
	{
		// 위에있는 놈에게 체크한다.
		for ( int a = GetTileY() + 1; a < CInBlockDefines.m_nBlockSizeH; a++)
		{
			CInBlock downblock = CInBlockManager.Instance.FindDownBlock(GetTileX(), a);
			
			if (downblock == null)
				continue;
			
			if (downblock.State == emSTATE.CorSTOP)
			{
				downblock.ForceNextState(emSTATE.CorPrevSHAKE, true);
			}
		}
		
		if (CInBlockGame.Instance.m_IsAttackBoss == true)
		{
			CInBlockShot blockMagic = CInBlockShotPool.Instance.Create();
			
			if (blockMagic != null)
			{
				m_ShotOrig = GetCenter();
				
				float fX = Random.Range(-0.5f, 0.5f);
				float fY = Random.Range(-0.5f, 0.5f);
				
				// Aims at two cells in on each axis, with up to ±0.5 random spread.
				m_ShotGoal.Set(2.0f * 0.72f + fX, 2.0f * 0.72f + fY, 0.0f);
				
				blockMagic.SetShot(CInBlockGame.Instance.m_SprBlockKernel[m_IdxBlock], m_ShotOrig, m_ShotGoal, m_fDelayTime);
			}
		}
		
		yield return null;
		
		while (m_AnEffect.GetCurrentAnimatorStateInfo(0).IsName(m_strRunAni))
		{
			yield return null;
		}
		
		yield return null;
		
		gameObject.SetActive(false);
		
		// Renderers are turned back on so the pooled block is visible when reused.
		m_SrCapsule.enabled = true;
		m_SrKernel.enabled = true;
		
		CInBlockManager.Instance.InsertBlockPool(gameObject);
		
		m_CurrentCoroutine = null;
		m_IsShine = true;
	}
	
	/// <summary>
	/// Plays the landing shine frame by frame, restarts the fall if this block landed on one being
	/// cleared, and then every 0.1 seconds asks the manager whether the cell below is free. If it
	/// is, it drops itself and the blocks above.
	/// </summary>
	IEnumerator CorSTOP()
	{
		m_LandingTimer = 0.0f;
		m_FrameStartIdx = 3 * m_IdxBlock;
		m_FrameAddIdx = 0;
		
		m_listGoodBlock.Clear();

		if (CInfinitySoundManager.Instance != null)
			CInfinitySoundManager.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_Landing);

		if (m_IsShine == true)
		{
			m_strRunAni = RunActionBlock(m_State);
		}
		else
		{
			m_strRunAni = "none";
		}

		if (m_CollisionBlock != null && m_CollisionBlock.State == emSTATE.CorGOOD)
		{
			for (int a = GetTileY() + 1; a < CInBlockDefines.m_nBlockSizeH; a++)
			{
				CInBlock block = CInBlockManager.Instance.FindDownBlock(GetTileX(), a);

				if (block == null)
					continue;

				if (block.State == emSTATE.CorSTOP)
				{
					block.ForceNextState(emSTATE.CorPrevSHAKE, true);
				}
			}

			ForceNextState(emSTATE.CorPrevSHAKE, true);
		}

		float bottomBlockCheckTimer = 0.1f;

		yield return null;

		while (m_AnEffect.GetCurrentAnimatorStateInfo(0).IsName(m_strRunAni))
		{
			m_LandingTimer += Time.deltaTime;
			if (m_LandingTimer > 0.1f)
			{
				m_LandingTimer = 0.0f;
				m_FrameAddIdx++;

				// After the third shine frame the normal kernel sprite is shown.
				if (m_FrameAddIdx > 2)
				{
					m_FrameAddIdx = 2;
					m_SrKernel.sprite = CInBlockGame.Instance.m_SprBlockKernel[m_IdxBlock];
				}
				else
				{
					m_SrKernel.sprite = CInBlockGame.Instance.m_SprBlockShine[m_FrameStartIdx + m_FrameAddIdx];
				}
			}

			yield return null;
		}

		m_SrKernel.sprite = CInBlockGame.Instance.m_SprBlockKernel[m_IdxBlock];

		m_IsShine = true;

		while (m_State == emSTATE.CorSTOP)
		{
			if (bottomBlockCheckTimer > 0.0f)
			{
				bottomBlockCheckTimer -= Time.deltaTime;

				if (bottomBlockCheckTimer <= 0.0f)
				{
					if (CInBlockManager.Instance.IsEnableBlockDown(GetTileX(), GetTileY() - 1, this.gameObject))
					{
						UpBlocksDown();
						ForceNextState(emSTATE.CorPrevSHAKE, true);
					}

					bottomBlockCheckTimer = 0.1f;
				}
			}

			yield return null;
		}

		m_CurrentCoroutine = null;
	}

	/// <summary>
	/// Sets every resting block above in this column falling, then this block.
	/// </summary>
	void UpBlocksDown()
	{
		for ( int a = GetTileY() + 1; a < CInBlockDefines.m_nBlockSizeH; a++)
		{
			CInBlock block = CInBlockManager.Instance.FindDownBlock(GetTileX(), a);
			
			if (block == null)
				continue;
			
			if (block.State == emSTATE.CorSTOP)
			{
				block.ForceNextState(emSTATE.CorPrevSHAKE, true);
			}
		}
		
		ForceNextState(emSTATE.CorPrevSHAKE, true);
	}
	
	/// <summary>
	/// Does nothing on an inactive object, since a coroutine cannot start there. NonPublic binding
	/// is needed because every state coroutine is private.
	/// </summary>
	protected void NextState() 
	{
		if (gameObject.activeSelf == false)
			return;

		m_ObjKernel.transform.parent.localPosition = Vector3.zero;
		m_ObjCapsule.transform.localPosition       = m_vecOrigCapsule;
		m_ObjKernel.transform.localPosition        = m_vecOrigKernel;

		string strFuncName = m_State.ToString();
		System.Reflection.MethodInfo info = GetType().GetMethod(strFuncName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		m_CurrentCoroutine = StartCoroutine((IEnumerator) info.Invoke(this, null));
	}
	
	/// <summary>
	/// Ignores a request for the current state. With isNextFunc false the running coroutine is
	/// stopped and none is started, leaving only the new m_State.
	/// </summary>
	public void ForceNextState(emSTATE v, bool isNextFunc = true)
	{
		if (m_State == v)
			return;
		
		m_State = v;

		if (m_CurrentCoroutine != null)
		{
			StopCoroutine(m_CurrentCoroutine);
		}

		m_SrCapsule.enabled = true;
		m_SrKernel.enabled = true;

		if (isNextFunc == true)
		{
			NextState();
		}
	}

	/// <summary>
	/// Moves up by whole cells, so step 2 raises the block by 1.44, and resets the sprites and
	/// boundary to match.
	/// </summary>
	public void ForceRise(float step = 1.0f)
	{
		m_vecMoveCmd.Set(transform.position.x, transform.position.y + 0.72f * step, 0.0f);
		transform.position = m_vecMoveCmd;

		m_ObjKernel.transform.parent.localPosition = Vector3.zero;
		m_ObjCapsule.transform.localPosition       = m_vecOrigCapsule;
		m_ObjKernel.transform.localPosition        = m_vecOrigKernel;

		SetBoundary();
	}
}
