/*
 * Keeps the registry of spawned CInBlock objects and answers board-wide questions about them:
 * counts per state, lookups by tile, collision probes, random picks and forced state changes.
 * Blocks enter through Insert, and nothing here removes them from m_listCInBlock; they are
 * switched off with SetActive(false) instead. Because of that, nearly every loop skips inactive
 * objects first, and many also ignore blocks whose tile index falls outside 0 to 125. A separate
 * first-in first-out pool holds spare GameObjects. Several methods reuse the shared lists
 * m_listTempCInBlock and m_listShuffleCInBlock, so a returned list is only valid until the next
 * call that clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CInBlockManager : MonoBehaviour
{
	#region CInBlockManager
	/// <summary>
	/// Set in Awake; Instance returns null until that has run.
	/// </summary>
	public static CInBlockManager m_Instance = null;
	public static CInBlockManager Instance
	{
		get
		{
			return m_Instance;
		}
	}

	//블럭이 마구 팡팡거리면 너무 시끄럽다.
	//그래서 시간지연 해준다.
	private const float _fDelayTimeAdd = 0.1f;
	
	/// <summary>
	/// Every block registered through Insert, active or not. Its order is registration order, which
	/// decides the match returned by the first-hit searches below.
	/// </summary>
	public List<CInBlock> m_listCInBlock;
	/// <summary>
	/// Scratch list cleared and refilled by ShuffleBlock, GetInRadius, GetRandomBlock and
	/// GetBlockListInRadius; GetBlockListInRadius returns it directly.
	/// </summary>
	public List<CInBlock> m_listTempCInBlock;
	public List<CInBlock> m_listShuffleCInBlock;
	public List<CInBlock> m_listShotCInBlock;
	/// <summary>
	/// Spare GameObjects handed out oldest first by GetObjectBlockPool.
	/// </summary>
	private List<GameObject> m_listBlockPool;
	/// <summary>
	/// Shared probe point written by the IsCollision overloads before each Rect test.
	/// </summary>
	private Vector2 m_TempPos;

	public int m_SumDOWN;
	public int m_SumLANDING;
	public int m_SumGOOD;
	public int m_SumGOODEND;
	public int m_SumSTOP;
	public int m_SumSHAKE;
	public int m_SumSpeed;

	/// <summary>
	/// Next slot in CInBlockGame.Instance.m_BlockPoints to use for a score popup. It keeps its
	/// value across calls and wraps to 0 at 126.
	/// </summary>
	private int m_BlockPointViewCount;
	/// <summary>
	/// Running stagger delay for the current CheckBlockStateGood call; reset to 0 at its start.
	/// </summary>
	private float _fCurrentDelayTime;

	void Awake()
	{
		//스테이지가 시작되면 상단 UI 감춤
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);

		m_listCInBlock = new List<CInBlock>();
		m_listTempCInBlock = new List<CInBlock>();
		m_listShuffleCInBlock = new List<CInBlock>();
		m_listBlockPool = new List<GameObject>();
		m_TempPos = new Vector2();
		// Instance is assigned last, after the lists have been created.
		m_Instance = this;
	}

    //블럭의 상태를 카운팅한다.
    public void CountingBlockState()
	{
		// All seven counters are rebuilt from zero on each call. m_SumSpeed counts active blocks
		// with positive Speed regardless of state, so a block can be counted both there and in one
		// state counter. States other than the six listed, such as CorGOODSTART or CorPrevSHAKE,
		// add to no counter. Tile range is not checked here.
		m_SumSpeed = 0;
		m_SumDOWN = 0;
		m_SumLANDING = 0;
		m_SumGOOD = 0;
		m_SumGOODEND = 0;
		m_SumSTOP = 0;
		m_SumSHAKE = 0;

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].Speed > 0)
			{
				m_SumSpeed++;
			}

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorDOWN)
				m_SumDOWN++;
			else if (m_listCInBlock[i].State == CInBlock.emSTATE.CorLANDING)
				m_SumLANDING++;
			else if(m_listCInBlock[i].State == CInBlock.emSTATE.CorGOOD)
				m_SumGOOD++;
			else if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODEND)
				m_SumGOODEND++;
			else if (m_listCInBlock[i].State == CInBlock.emSTATE.CorSTOP)
				m_SumSTOP++;
			else if (m_listCInBlock[i].State == CInBlock.emSTATE.CorSHAKE)
				m_SumSHAKE++;
		}
	}

	//체크후 상태 변경까지..
	//밖으로 나가면 Disable..
	public void InActiveOutBoudaryBlock()
	{
		// Any active block whose tile index is below 0 or at least 126 is stopped and deactivated;
		// blocks inside the range are left alone.
		int tileX = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0 || tileX >= 126)
			{
				//강제로 비활성화
				m_listCInBlock[i].StopAllCoroutines();
				m_listCInBlock[i].gameObject.SetActive(false);
			}
		}
	}

    //모든 블럭을 제거해버림
    public void InActiveAllBlock()
    {
        // Unlike InActiveOutBoudaryBlock there is no tile test: every active block has its
        // coroutines stopped and is switched off.
        for (int i = 0; i < m_listCInBlock.Count; ++i)
        {
            if (m_listCInBlock[i].gameObject.activeSelf == false)
                continue;

            //강제로 비활성화
            m_listCInBlock[i].StopAllCoroutines();
            m_listCInBlock[i].gameObject.SetActive(false);
        }
    }

	public void InActiveBlock( int idxBlock )
	{
		// Deactivates every active block whose GetIndex equals idxBlock, not just the first one
		// found.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if ( m_listCInBlock[i].GetIndex() == idxBlock )
			{
				//강제로 비활성화
				m_listCInBlock[i].StopAllCoroutines();
				m_listCInBlock[i].gameObject.SetActive( false );
			}
		}
	}

	//팡팡 구현
	public int CheckBlockStateGood( int countCombo, bool isCounting = true )
	{
		// Turns every active CorGOOD block with tile index 0 to 125 into CorGOODSTART and returns
		// how many were counted. Delays are handed out in list order as 0, 0.1 and 0.2 s, and so
		// on, so the pops are spread out. With isCounting false the states and delays still
		// change, but nothing is scored and the result is 0.
		int tileX = 0;
		int countGood = 0;

		_fCurrentDelayTime = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0)
			{
				continue;
			}
			else if (tileX >= 126)
			{
				continue;
			}

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOOD)
			{
				m_listCInBlock[i].State = CInBlock.emSTATE.CorGOODSTART;
				m_listCInBlock[i].m_fDelayTime = _fCurrentDelayTime;
				_fCurrentDelayTime += _fDelayTimeAdd;

				if (isCounting == true)
				{
					countGood++;
					// countGood is 1 for the first block, so only the first six blocks of one call
					// get m_IsPangSound set.
					if (countGood < 7)
					{
						m_listCInBlock[i].m_IsPangSound = true;
					}

					// Outside boss time each popped block lowers both remaining counters by one,
					// clamped so they never go below 0.
					if (CInBlockGame.Instance.IsBossTime() == false )
					{
						//팡블럭 속도업 버그 잡음
						CInBlockGame.Instance.m_nRemainBlockCount--;
						if(CInBlockGame.Instance.m_nRemainBlockCount < 0)
						{
							CInBlockGame.Instance.m_nRemainBlockCount = 0;
						}

						CInBlockGame.Instance.m_nRemainSpeedUpBlockCount--;
						if (CInBlockGame.Instance.m_nRemainSpeedUpBlockCount < 0)
						{
							CInBlockGame.Instance.m_nRemainSpeedUpBlockCount = 0;
						}
					}            

					// countCombo is passed by value, so the increase stays local. It is raised
					// before scoring and capped at 20. Example: called with 3, the first block
					// scores with combo 4 for 10 + 4 = 14 points, and the next with combo 5 for
					// 15. At the cap every block scores 30.
					countCombo++;

					//팡블럭갯수
					CInBlockGame.Instance.m_Record.m_PangBlockSum++;

					if (countCombo > 20)
						countCombo = 20;
					m_listCInBlock[i].m_Point = 10 + (countCombo * 1);
					CInBlockGame.Instance.m_Record.m_Point += m_listCInBlock[i].m_Point;

					// The popup is placed 0.36 up and right of the block, and it receives the
					// combo as a percentage of the cap: combo 4 gives 4 * 100 / 20 = 20, and combo
					// 20 gives 100.
					CInBlockGame.Instance.m_BlockPoints[m_BlockPointViewCount].m_thisRectTrans.position = new Vector3(
						m_listCInBlock[i].transform.position.x + 0.36f, m_listCInBlock[i].transform.position.y + 0.36f, 0);

					CInBlockGame.Instance.m_BlockPoints[m_BlockPointViewCount].SetRun
						(
							m_listCInBlock[i].m_Point.ToString(),
							(countCombo * 100) / 20
						);
					// Wraps after 126 popups so the slots are reused as a ring.
					m_BlockPointViewCount++;
					if (m_BlockPointViewCount >= 126)
					{
						m_BlockPointViewCount = 0;
					}


				}
			}
		}

		return countGood;
	}

	/// <summary>
	/// Promotes every active CorPrevSHAKE block to CorSHAKE in one pass and returns how many
	/// changed; 0 means no block was waiting.
	/// </summary>
	public int CheckBlockStateShake()
	{
		int countBlockStateShake = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorPrevSHAKE)
			{
				m_listCInBlock[i].State = CInBlock.emSTATE.CorSHAKE;
				countBlockStateShake++;
			}
		}

		return countBlockStateShake;
	}

	//몽땅 떨어지는 놈으로 변신하게 함
	//충돌체크나 이런거에 대한 부분은 자동으로 진행되게함
	public void ForceDownSpeedAllBlock(float val = 28f)
	{
		// Only blocks already in CorDOWN get the new Speed (default 28); blocks in other states
		// keep their speed.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if(m_listCInBlock[i].State == CInBlock.emSTATE.CorDOWN)
			{
				m_listCInBlock[i].Speed = val;
			}
		}
	}

	public void InsertBlockPool(GameObject val)
	{
		m_listBlockPool.Add(val);
	}
	/// <summary>
	/// Returns null on an empty pool; otherwise it removes and returns the oldest inserted object.
	/// </summary>
	public GameObject GetObjectBlockPool()
	{
		if (m_listBlockPool.Count == 0)
			return null;

		GameObject temp = m_listBlockPool[0];
		m_listBlockPool.RemoveAt(0);
		return temp;
	}
	/// <summary>
	/// val must carry a CInBlock component. Serial becomes the list count after adding, so the
	/// first block gets 1 and the second gets 2.
	/// </summary>
	public void Insert(GameObject val)
	{
		CInBlock temp = val.GetComponent<CInBlock>();
		m_listCInBlock.Add(temp);
		temp.Serial = m_listCInBlock.Count;
	}

	/// <summary>
	/// Returns the first block in list order that is active, has tile index 0 to 125, is not
	/// flagged m_IsGood, has block index idx_block, and has Speed 0 or less. It must also be
	/// outside CorGOODEND, CorDOWN, CorPrevSHAKE and CorSHAKE and sit exactly on tile (x, y).
	/// Otherwise it returns null. A block flagged m_IsGood stays skipped until the flag is cleared,
	/// for example by ResetAllGood.
	/// </summary>
	public CInBlock FindGoodBlock(int x, int y, int idx_block)
	{
		int tileX = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0)
			{
				continue;
			}
			else if (tileX >= 126)
			{
				continue;
			}

			if (m_listCInBlock[i].m_IsGood == true)
				continue;

			//필요한 블럭만 탐색
			if (m_listCInBlock[i].GetIndex() != idx_block)
				continue;

			//속도가 있어도 배제
			if (m_listCInBlock[i].Speed > 0)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODEND)
				continue;

			//떨어짐 상태면 배제
			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorDOWN)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorPrevSHAKE)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorSHAKE)
				continue;

			//해당 타일이 아니면 배제
			if (x != m_listCInBlock[i].GetTileX())
				continue;

			//해당 타일이 아니면 배제
			if (y != m_listCInBlock[i].GetTileY())
				continue;

			//어떠한 조건이건 해당되면 리턴함
			return m_listCInBlock[i];
		}

		return null;
	}

	/// <summary>
	/// Like FindGoodBlock, but it ignores block index and m_IsGood. It returns the first active,
	/// in-range, non-moving block on tile (x, y) that is in no CorGOOD stage and neither shake
	/// state, or null.
	/// </summary>
	public CInBlock FindDownBlock(int x, int y)
	{
		int tileX = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0)
			{
				continue;
			}
			else if (tileX >= 126)
			{
				continue;
			}

			//속도가 있어도 배제
			if (m_listCInBlock[i].Speed > 0)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOOD)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODSTART)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODEND)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorPrevSHAKE)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorSHAKE)
				continue;

			//해당 타일이 아니면 배제
			if (x != m_listCInBlock[i].GetTileX())
				continue;

			//해당 타일이 아니면 배제
			if (y != m_listCInBlock[i].GetTileY())
				continue;

			//어떠한 조건이건 해당되면 리턴함
			return m_listCInBlock[i];
		}

		return null;
	}

	public void SortBottomBock()
	{
	}

	/// <summary>
	/// Clears m_IsGood on every registered block, inactive ones included.
	/// </summary>
	public void ResetAllGood()
	{
		for (int i = 0; i < m_listCInBlock.Count; ++i)
			m_listCInBlock[i].m_IsGood = false;
	}

	/// <summary>
	/// Only active blocks with tile index 0 to 125 are checked, and if there are none the answer is
	/// true. Returns false at the first such block not in CorSTOP.
	/// </summary>
	public bool IsAllStopState()
	{
		int tileX = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0)
			{
				continue;
			}
			else if (tileX >= 126)
			{
				continue;
			}

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Same filter as IsAllStopState, but returns false as soon as one block has positive Speed.
	/// </summary>
	public bool IsAllSpeedZero()
	{
		int tileX = 0;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			tileX = m_listCInBlock[i].GetTileIndex();
			if (tileX < 0)
			{
				continue;
			}
			else if (tileX >= 126)
			{
				continue;
			}

			if (m_listCInBlock[i].Speed > 0)
				return false;
		}
		return true;
	}

	/// <summary>
	/// val must carry a CInBlock. Two points are probed, both 0.36 right of its Boundary x, at its
	/// y and 0.72 above it; a boundary at (1.44, 3.60) gives (1.80, 3.60) and (1.80, 4.32). Returns
	/// the first other active block not in CorGOOD or CorGOODEND whose Boundary contains either
	/// point, else null.
	/// </summary>
	public CInBlock IsCollision(GameObject val)
	{
		Rect r = val.GetComponent<CInBlock>().Boundary;

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (val == m_listCInBlock[i].gameObject)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOOD)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODEND)
				continue;


			//현재 내놈 주변에 놈이 있냐?
			Rect r2 = m_listCInBlock[i].Boundary;
			m_TempPos.Set(r.x + 0.36f, r.y);
			if (r2.Contains(m_TempPos))
			{
                
                return m_listCInBlock[i];
			}

			m_TempPos.Set(r.x + 0.36f, r.y + 0.72f);
			if (r2.Contains(m_TempPos))
			{
                
                return m_listCInBlock[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Tests pos and the point 0.72 above it against every active block except exception, in any
	/// state, and returns the first hit's GameObject or null.
	/// </summary>
	public GameObject IsCollision(Vector2 pos, GameObject exception)
	{
		m_TempPos.Set(pos.x, pos.y + 0.72f);
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (exception == m_listCInBlock[i].gameObject)
				continue;

			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//현재 내놈 주변에 놈이 있냐?
			Rect r = m_listCInBlock[i].Boundary;
			if (r.Contains(pos))
			{
                
                return m_listCInBlock[i].gameObject;
			}

			if (r.Contains(m_TempPos))
			{
                
                return m_listCInBlock[i].gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// A block is skipped only when it appears in listException and that entry has nonzero Speed;
	/// listed blocks with Speed 0 still count as obstacles. The remaining blocks are probed like
	/// the previous overload.
	/// </summary>
	public GameObject IsCollision(Vector2 pos, List<CInBlock> listException )
	{
		m_TempPos.Set(pos.x, pos.y + 0.72f);
		bool noCheck = false;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			noCheck = false;
			for (int j = 0; j < listException.Count; ++j)
			{
				if (listException[j].Speed == 0)
					continue;

				if (listException[j] == m_listCInBlock[i])
				{
					noCheck = true;
					continue;
				}
			}

			if (noCheck == true)
				continue;

			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//현재 내놈 주변에 놈이 있냐?
			Rect r = m_listCInBlock[i].Boundary;
			if (r.Contains(pos))
			{
				return m_listCInBlock[i].gameObject;
			}

			if (r.Contains(m_TempPos))
			{
				return m_listCInBlock[i].gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns true when every active block not in listException is in CorSTOP. No tile-range
	/// filter is applied, and an empty board gives true.
	/// </summary>
	public bool IsStopAllBlock(List<GameObject> listException)
	{
		bool noCheck = false;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			noCheck = false;
			for (int j = 0; j < listException.Count; ++j)
			{
				if (listException[j] == m_listCInBlock[i].gameObject)
				{
					noCheck = true;
					break;
				}
			}
			if (noCheck == true)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
			{
				return false;
			}
		}

		return true;
	}

	//체크후 만약 자기 바로 아래 블럭이 움직임 상태인지 체크
	public bool IsExistBlockState(int x, int y, CInBlock.emSTATE state, GameObject exception)
	{
		// A negative row returns false before scanning. Otherwise the result is true if any active
		// block other than exception sits exactly on (x, y) in the given state; exception may be
		// null.
		if (y < 0)
			return false;

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (exception != null && m_listCInBlock[i].gameObject == exception)
				continue;

			if (m_listCInBlock[i].GetTileX() != x)
				continue;

			if (m_listCInBlock[i].GetTileY() != y)
				continue;

			if (m_listCInBlock[i].State == state)
			{
				return true;
			}
		}

		return false;
	}

	//체크후 다음 블럭쪽으로 진행시킬 수 있는지..
	//움직이나 멈춘거나 UpdateIndex해서 넘어가면 상관없는데
	//그렇지 않을때를 대비해 체크 객체를 따로 만들어주기로..
	public bool IsEnableBlockDown(int x, int y, GameObject exception)
	{
		// Returns false for a negative row. Otherwise the tile counts as free unless an active
		// CorSTOP block other than exception occupies (x, y). Blocks there in other states do not
		// block it, and an empty tile gives true.
		if (y < 0)
			return false;

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (exception != null && m_listCInBlock[i].gameObject == exception)
				continue;

			if (m_listCInBlock[i].GetTileX() != x)
				continue;

			if (m_listCInBlock[i].GetTileY() != y)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorSTOP)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Only resting blocks (Speed 0 or less) count, so a falling block above the line does not
	/// trigger it. Returns true as soon as one resting block has a centre above y 12.960001.
	/// </summary>
	public bool IsMaxBlockRise()
	{
		Vector3 vecCenter;
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].Speed > 0)
				continue;

			vecCenter = m_listCInBlock[i].GetCenter();
			if (vecCenter.y > 12.960001f)
				return true;
		}
		return false;
	}


	/// <summary>
	/// Each round draws a random remaining element and moves it to the output, so every order is
	/// possible. The input list is emptied and a new list is returned; an empty input yields an
	/// empty list.
	/// </summary>
	public List<int> Shuffle(List<int> input)
	{
		List<int> listOut = new List<int>();
		while (input.Count > 0)
		{
			int randomPivotIndex = UnityEngine.Random.Range(0, input.Count);

			listOut.Add(input[randomPivotIndex]);
			input.RemoveAt(randomPivotIndex);
		}

		input.Clear();
		return listOut;
	}

	/// <summary>
	/// Collects active CorSTOP blocks whose index is not exceptionBlock, then moves them in random
	/// order into m_listShuffleCInBlock. The result is that shared field, and the next ShuffleBlock
	/// call clears it, so copy it if it must last longer.
	/// </summary>
	public List<CInBlock> ShuffleBlock( int exceptionBlock = 6 )
	{
		m_listTempCInBlock.Clear();
		m_listShuffleCInBlock.Clear();

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;

			m_listTempCInBlock.Add(m_listCInBlock[i]);
		}

		while (m_listTempCInBlock.Count > 0)
		{
			CInBlock v;
			int v1 = UnityEngine.Random.Range(0, m_listTempCInBlock.Count);
			v = m_listTempCInBlock[v1];

			m_listShuffleCInBlock.Add(v);
			m_listTempCInBlock.RemoveAt(v1);
		}

		m_listTempCInBlock.Clear();
		return m_listShuffleCInBlock;
	}

	/// <summary>
	/// Returns the active CorSTOP block at tile index tileIdx, skipping block index 6, or null.
	/// </summary>
	public CInBlock GetBlockFromTileIndex(int tileIdx)
	{
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].GetIndex() == 6)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;


			if (m_listCInBlock[i].GetTileIndex() == tileIdx)
				return m_listCInBlock[i];
		}
		return null;
	}

	//해당 범위안에 있는 블럭을 팡터치가 있는 블럭으로 변경
	public void GetInRadius(float radius, int exceptionBlock = 6)
	{
		// Picks a random pivot among active CorSTOP blocks whose index is not exceptionBlock and
		// forces it through ForceNextState to CorSTOP. It then forces every other such CorSTOP
		// block near the pivot to CorGOOD. Nothing happens when there is no candidate.
		m_listTempCInBlock.Clear();
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;

			m_listTempCInBlock.Add(m_listCInBlock[i]);
		}

		if (m_listTempCInBlock.Count == 0)
			return;

		int v = UnityEngine.Random.Range(0, m_listTempCInBlock.Count);
		CInBlock pivotBlock = m_listTempCInBlock[v];
		pivotBlock.ForceNextState(CInBlock.emSTATE.CorSTOP, true);
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;

			if (pivotBlock == m_listCInBlock[i])
				continue;

			// dist is the squared distance between transform positions and is compared with radius
			// as given, so radius acts as a squared length: radius 0.6 takes blocks closer than
			// about 0.77 units.
			float dist = (pivotBlock.transform.position - m_listCInBlock[i].transform.position).sqrMagnitude;
			if (dist < radius)
			{
				//강제로 팡 터치를 할 수 있게끔 변경
				m_listCInBlock[i].ForceNextState(CInBlock.emSTATE.CorGOOD, true);
			}
		}
	}


	//해당 범위안에 있는 블럭의 상태를 강제로 변경
	public void ForceNextStateInRadius(Vector3 center, CInBlock.emSTATE state, float radius, int exceptionBlock = 6)
	{
		// Forces every active block into state when the squared distance from center to its
		// GetCenter is below radius. Blocks of index exceptionBlock and blocks already in state
		// are skipped; unlike GetInRadius, any current state qualifies.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State == state)
				continue;

			float dist = (center - m_listCInBlock[i].GetCenter()).sqrMagnitude;
			if (dist < radius)
			{
				//강제로
				m_listCInBlock[i].ForceNextState(state, true);
			}
		}
	}
	//특정레이어에 강제로 상태를 변경시킴
	public void ForceNextStateLayer(CInBlock.emSTATE state, int layer, int exception_block = 6)
	{
		// Only active CorSTOP blocks whose GetTileY equals layer are forced into state;
		// exception_block is skipped.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;

			if (m_listCInBlock[i].GetIndex() == exception_block)
				continue;

			if (m_listCInBlock[i].GetTileY() == layer)
			{
				//강제로
				m_listCInBlock[i].ForceNextState(state, true);
			}
		}
	}

	//충돌된 팡블럭인 경우는 반응
	public void ForceNextPangIsCollision(Vector2[] pos, int exception_block = 6)
	{
		// Each active block outside the CorGOOD stages and not of index exception_block is forced
		// to CorGOOD if any point of pos lies in its Boundary. The break limits this to one forced
		// change per block per call.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].State == CInBlock.emSTATE.CorGOOD
				|| m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODSTART
				|| m_listCInBlock[i].State == CInBlock.emSTATE.CorGOODEND
				)
				continue;

			if (m_listCInBlock[i].GetIndex() == exception_block)
				continue;

			//현재 내놈 주변에 놈이 있냐?
			Rect r = m_listCInBlock[i].Boundary;
			for (int j = 0; j < pos.Length; ++j)
			{
				if (r.Contains(pos[j]))
				{
					//강제로
					m_listCInBlock[i].ForceNextState(CInBlock.emSTATE.CorGOOD, true);
					break;
				}
			}
		}
	}

	//강제로 적용됨
	public void ForceAllNextState(CInBlock.emSTATE state, int exception_block = 6)
	{
		// Forces every active block into state, except those already in it or of index
		// exception_block.
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			if (m_listCInBlock[i].State == state)
				continue;

			if (m_listCInBlock[i].GetIndex() == exception_block)
				continue;

			m_listCInBlock[i].ForceNextState(state, true);
		}
	}

	/// <summary>
	/// Picks uniformly among active blocks in state that are not of index exceptionBlock, or
	/// returns null when none qualify.
	/// </summary>
	public CInBlock GetRandomBlock( CInBlock.emSTATE state, int exceptionBlock = 6 )
	{
		m_listTempCInBlock.Clear();

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State != state)
				continue;

			m_listTempCInBlock.Add(m_listCInBlock[i]);
		}

		if (m_listTempCInBlock.Count == 0)
			return null;

		int v = UnityEngine.Random.Range(0, m_listTempCInBlock.Count);
		return m_listTempCInBlock[v];
	}

	//해당 범위안에 있는 블럭 리스트 얻기
	public List<CInBlock> GetBlockListInRadius(Vector3 center, float radius, int exceptionBlock = 6)
	{
		// Returns the shared m_listTempCInBlock holding active CorSTOP blocks whose squared centre
		// distance from center is below radius. Any later call that clears that list also empties
		// this result.
		m_listTempCInBlock.Clear();

		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (m_listCInBlock[i].State != CInBlock.emSTATE.CorSTOP)
				continue;

			float dist = (center - m_listCInBlock[i].GetCenter()).sqrMagnitude;
			if (dist < radius)
			{
				m_listTempCInBlock.Add(m_listCInBlock[i]);
			}
		}
		return m_listTempCInBlock;
	}

	/// <summary>
	/// Returns the first other block in the same column as block whose squared centre distance is
	/// below dist. It skips index exceptionBlock and blocks with IsEnableMoveCommand true, and list
	/// order decides between several matches.
	/// </summary>
	public CInBlock GetBlockInDiatance(CInBlock block, float dist, int exceptionBlock = 6)
	{
		for (int i = 0; i < m_listCInBlock.Count; ++i)
		{
			if (m_listCInBlock[i].gameObject.activeSelf == false)
				continue;

			//로이는 배제
			if (m_listCInBlock[i].GetIndex() == exceptionBlock)
				continue;

			if (block == m_listCInBlock[i])
				continue;

			if( m_listCInBlock[i].IsEnableMoveCommand() == true )
				continue;

			if( block.GetTileX() != m_listCInBlock[i].GetTileX() )
				continue;

			float distance = (block.GetCenter() - m_listCInBlock[i].GetCenter()).sqrMagnitude;
			if (distance < dist)
			{
				return m_listCInBlock[i];
			}
		}
		return null;
	}
	#endregion CInBlockManager

}
