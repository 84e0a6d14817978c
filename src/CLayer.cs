/*
 * Each hit on a layer runs CorStartDestory, which lowers hp by one, plays a fragment, and either
 * swaps the sprite or, at zero, updates the ice or choco mission, unregisters from CSlotManager
 * and CStageManger, frees the hidden child blocks, shows the score and destroys the object. Spider
 * webs break only through StartDestorySpideWeb, all other kinds only through StartDestory. Floor
 * layers (LayerIndex 3) take their sprite from CSlotManager's ice grid, so neighbouring ice pieces
 * join up.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 슬롯 위에 덮이는 레이어 (1층: 초코, 버블, 얼음, 거미줄 ... / 2층: 초코, 고스트, 얼음 ... / 3층: 바닥 에너지 얼음).
/// 한 번 맞을 때마다 hp 가 하나 줄고, 0 이 되면 미션과 점수를 올린 뒤 안에 숨겨 둔 블럭을 꺼내고 사라진다.
/// </summary>
public class CLayer : CSlotBase
{
	public int					LayerIndex = 0;				// 1, 2 = 레이어 층, 3 = 바닥 레이어
	public emBlockLayer1Kind	emLayer1Kind = emBlockLayer1Kind.emBlockLayer1Kind_Empty;
	public emBlockLayer2Kind	emLayer2Kind = emBlockLayer2Kind.emBlockLayer2Kind_Empty;
	public emBgLayer			m_emBgLayer = emBgLayer.emBgLayerEmpty;
	/// <summary>
	/// With the default of -1, SetImg leaves the sprite alone until hp is set to 1 or more.
	/// </summary>
	public int					hp = -1;
	public emLayerState			emState = emLayerState.emLayerState_Idle;

	public SpriteRenderer		mySR;
	/// <summary>
	/// If hp is larger than the array, SetImg clamps to the last sprite.
	/// </summary>
	public Sprite[]				m_sprHp;					// hp - 1 번째 그림 (프리팹에서 넣어 준다)

	void Awake()
	{
		myTrans = transform;
		m_emSlotType = emSlotType.emSlotTypeCLayer;
		if (mySR == null)
		{
			mySR = GetComponent<SpriteRenderer>();
		}
	}

	void Start()
	{
		SetImg();
	}

	public override void StopAllCoroutinesThis()
	{
	}

	public override void SetXY()
	{
		base.SetXY();

		// 2형 스테이지에서 판 오른쪽 밖에 있는 레이어는 반투명으로 보인다.
		if (mySR != null && MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
		{
			// Layers at or right of m_nBaseX get half alpha; the others are reset to opaque, so a
			// layer moved back onto the board shows fully again.
			mySR.color = (m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX) ? new Color(1f, 1f, 1f, 0.5f) : new Color(1f, 1f, 1f, 1f);
		}

		if (SingletonNotCreate<CSlotManager>.Instance != null)
		{
			SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase(this);
		}
	}

	private bool IsSpiderWeb()
	{
		return LayerIndex == 1 && emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb;
	}

	private bool IsIce()
	{
		// Every floor layer counts as ice, whatever its kind fields hold.
		return LayerIndex == 3
			|| (LayerIndex == 1 && emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_Ice)
			|| (LayerIndex == 2 && emLayer2Kind == emBlockLayer2Kind.emBlockLayer2Kind_Ice);
	}

	private bool IsChoco()
	{
		return (LayerIndex == 1 && emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_ChoCo)
			|| (LayerIndex == 2 && emLayer2Kind == emBlockLayer2Kind.emBlockLayer2Kind_ChoCo);
	}

	/// <summary>
	/// hp 에 맞는 그림으로 바꾼다. hp 가 0 이하면 그대로 둔다.
	/// </summary>
	public void SetImg()
	{
		if (mySR == null || hp - 1 < 0)
			return;

		if (LayerIndex == 3)
		{
			SetImgIceTogether();
			return;
		}

		Sprite[] arr = m_sprHp;
		if (IsSpiderWeb() && SingletonNotCreate<CImgManager>.Instance != null && SingletonNotCreate<CImgManager>.Instance.m_sprSpideWeb != null && SingletonNotCreate<CImgManager>.Instance.m_sprSpideWeb.Length > 0)
		{
			arr = SingletonNotCreate<CImgManager>.Instance.m_sprSpideWeb;
		}
		if (arr != null && arr.Length > 0)
		{
			// For example, hp 5 with three sprites gives Min(4, 2) = 2, the last sprite.
			mySR.sprite = arr[Mathf.Min(hp - 1, arr.Length - 1)];
		}
	}

	/// <summary>
	/// 바닥 얼음은 이웃한 얼음과 이어진 그림을 쓴다. 위 1, 오른쪽 2, 아래 4, 왼쪽 8 을 더한 값이 sprNewIces 의 인덱스다.
	/// </summary>
	public void SetImgIceTogether()
	{
		if (mySR == null || SingletonNotCreate<CSlotManager>.Instance == null || SingletonNotCreate<CImgManager>.Instance == null)
			return;
		Sprite[] arr = SingletonNotCreate<CImgManager>.Instance.sprNewIces;
		int[,] ices = SingletonNotCreate<CSlotManager>.Instance.m_nIces;
		if (arr == null || arr.Length == 0 || ices == null)
			return;

		int nMask = 0;
		// For example, ice above and to the left gives 1 | 8 = 9; if sprNewIces has fewer than ten
		// entries, sprite 0 is used instead.
		if (IsIceAt(ices, m_nX, m_nY - 1)) nMask |= 1;
		if (IsIceAt(ices, m_nX + 1, m_nY)) nMask |= 2;
		if (IsIceAt(ices, m_nX, m_nY + 1)) nMask |= 4;
		if (IsIceAt(ices, m_nX - 1, m_nY)) nMask |= 8;

		mySR.sprite = arr[nMask < arr.Length ? nMask : 0];
	}

	private bool IsIceAt(int[,] ices, int x, int y)
	{
		// The grid is indexed [x, y], and cells outside it never count as ice, so edge pieces look
		// unjoined on that side.
		if (x < 0 || y < 0 || x >= ices.GetLength(0) || y >= ices.GetLength(1))
			return false;
		return ices[x, y] == 1;
	}

	/// <summary>
	/// 맞았을 때. 거미줄은 StartDestorySpideWeb 으로만 깨진다.
	/// </summary>
	public void StartDestory(emBlockDestoryType emType)
	{
		if (IsSpiderWeb())
			return;
		if (!gameObject.activeInHierarchy)
			return;
		StartCoroutine(CorStartDestory(emType));
	}

	/// <summary>
	/// 거미줄 레이어만 깬다.
	/// </summary>
	public void StartDestorySpideWeb(emBlockDestoryType emType)
	{
		if (!IsSpiderWeb())
			return;
		if (!gameObject.activeInHierarchy)
			return;
		StartCoroutine(CorStartDestory(emType));
	}

	IEnumerator CorStartDestory(emBlockDestoryType emType)
	{
		// 깨지는 중이면 더 맞지 않는다. 같은 매치로 두 번 맞는 것도 막는다.
		if (emState == emLayerState.emLayerState_Destorying)
			yield break;
		// A second matched hit during the 0.1 s HpDowning wait is dropped, but other destroy types
		// still take hp then.
		if (emState == emLayerState.emLayerState_HpDowning && emType == emBlockDestoryType.emBlockDestoryType_Macthed)
			yield break;

		hp--;
		emState = emLayerState.emLayerState_HpDowning;

		PlayCrush();

		// A layer whose hp was already 0 or below also falls through to the destroy path on its
		// next hit.
		if (hp > 0)
		{
			SetImg();
			yield return new WaitForSeconds(0.1f);
			emState = emLayerState.emLayerState_Idle;
			yield break;
		}

		// The state is set before the 0.13 s wait, so every hit during it returns at the first
		// check.
		emState = emLayerState.emLayerState_Destorying;
		yield return new WaitForSeconds(0.13f);

		UpdateMission();

		// Spider webs and ice score m_nScoreInfoDestroySpideWebIceStep; every other kind scores
		// m_nScoreInfoStart.
		int nAddScore = (IsSpiderWeb() || IsIce()) ? Singleton<MyGameInfo>.Instance.m_nScoreInfoDestroySpideWebIceStep : Singleton<MyGameInfo>.Instance.m_nScoreInfoStart;

		// 레이어가 슬롯에서 빠진 뒤 숨겨 둔 블럭을 꺼낸다.
		SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase(this);
		if (SingletonNotCreate<CStageManger>.Instance != null && SingletonNotCreate<CStageManger>.Instance.listCLayer != null)
		{
			SingletonNotCreate<CStageManger>.Instance.listCLayer.Remove(this);
		}
		ReleaseInBlock();

		if (mySR != null)
		{
			// Only the sprite is hidden; the object stays alive while the score bar coroutine
			// runs, and is destroyed afterwards.
			mySR.enabled = false;
		}

		if (SingletonNotCreate<CUIManager>.Instance != null && SingletonNotCreate<CUIManager>.Instance.curretTranScorBar != null && nAddScore > 0)
		{
			yield return StartCoroutine(SingletonNotCreate<CUIManager>.Instance.curretTranScorBar.CorMyUpdateScoreBar(getCenterPos(), nAddScore));
		}

		Destroy(gameObject);
	}

	private void PlayCrush()
	{
		emFragmentType emFragment = emFragmentType.emFragmentType_choco;
		// Sounds play only for ice and for the fallback branch; spider web, secret and oil
		// fragments are silent, and any unlisted kind uses the choco fragment.
		if (IsSpiderWeb())
		{
			emFragment = emFragmentType.emFragmentType_SpideWeb;
		}
		else if (IsIce())
		{
			emFragment = emFragmentType.emFragmentType_ice;
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.IceCush);
		}
		else if ((LayerIndex == 1 && emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_Secret) || (LayerIndex == 2 && emLayer2Kind == emBlockLayer2Kind.emBlockLayer2Kind_Secret))
		{
			emFragment = emFragmentType.emFragmentType_Secret;
		}
		else if ((LayerIndex == 1 && emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_Oil) || (LayerIndex == 2 && emLayer2Kind == emBlockLayer2Kind.emBlockLayer2Kind_Oil))
		{
			emFragment = emFragmentType.emFragmentType_Oil;
		}
		else
		{
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ChocoCush);
		}

		GameObject objFragment = CPoolManager.Instance.Spawn(PoolType.CFragment, transform.position);
		if (objFragment == null)
			return;
		objFragment.transform.position = transform.position;
		// The spawned fragment is placed and parented to the layer pool before Initialization,
		// which runs only when a CFragment component is found.
		objFragment.transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
		CFragment scripteFragment = objFragment.GetComponent<CFragment>();
		if (scripteFragment != null)
		{
			scripteFragment.emType = emFragment;
			scripteFragment.Initialization();
		}
	}

	/// <summary>
	/// 얼음과 초코 미션의 남은 개수를 하나 줄인다. 표시는 0 밑으로 내려가지 않는다.
	/// </summary>
	private void UpdateMission()
	{
		emMissonType emMission = emMissonType.emMissonType_Empty;
		if (IsIce())
			emMission = emMissonType.emMissonType_Ice_Destory;
		else if (IsChoco())
			emMission = emMissonType.emMissonType_Choco_Destory;

		if (emMission == emMissonType.emMissonType_Empty)
			return;
		if (!SingletonNotCreate<CGameManager>.Instance.IsThisMisson(emMission))
			return;

		// The delete-count slot is the mission enum value minus one.
		int nIndex = (int)emMission - 1;
		int nTempBlock = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(nIndex) - 1;
		// The stored count can go below zero: a remaining count of 1 becomes 0, and 0 becomes -1,
		// while the label shows "0" in both cases.
		MyGameInfo.mcd_playInfo.S_SetDeleteBlock(nIndex, nTempBlock);
		int nTmp = nTempBlock <= 0 ? 0 : nTempBlock;
		SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMission), "" + nTmp, getCenterPos(), emBlockColors.emBlockColors_Empty, emBearType.emBearType1x1, emBearAniType.emBearTypeIdle1);
	}

	/// <summary>
	/// 초코 안에 숨겨 두었던 블럭을 플레이 레이어로 돌려 놓고 켠다.
	/// </summary>
	private void ReleaseInBlock()
	{
		// Passing true includes inactive children, which is how hidden blocks are found;
		// reparenting them before Destroy(gameObject) keeps them from being destroyed with the
		// layer.
		CBlock[] inBlocks = GetComponentsInChildren<CBlock>(true);
		for (int i = 0; i < inBlocks.Length; i++)
		{
			if (inBlocks[i] == null)
				continue;
			inBlocks[i].transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			inBlocks[i].gameObject.SetActive(true);
		}
	}
}
