using UnityEngine;
using System.Collections;

/// <summary>
/// 맵의 일반 보스 스파인(짝수 에피소드 2, 4, 6, 8, 10)을 관리한다. 마지막 보스는 CMapBossManagerFinal 이 맡는다.
/// </summary>
public class CMapBossManager : MonoBehaviour
{
	public SkeletonDataAsset[] _skeBossSpine = new SkeletonDataAsset[5];	//사용할 스켈레톤 데이터 변수
	public SkeletonAnimation[] m_BossAni = new SkeletonAnimation[5];		//보스 스파인 오브젝트
	public SkeletonAnimation _ResourceBoss;								//리소스에서 로드한 보스 스파인 오브젝트
	public GameObject m_boxCollider;										//보스 스파인 인터페이스 콜라이더

	private CSpineMiddlebossManager SpineBossManager;
	private int _nCurrentBossSpine = -1;									//현재 보스 스파인 인덱스

	// 보스 인덱스 0..4 의 맵 위치 (CMapManager.m_bossPosition 의 홀수 보스 자리). A guess: the pairing of
	// these places and of the episodes 2..10 (GetEpisode) with the boss index is not in the first commit.
	private static readonly Vector3[] s_vecBossPos = new Vector3[]
	{
		new Vector3(-248f, 1880f, 0f),
		new Vector3(-265.4f, 4440f, 0f),
		new Vector3(-224.1f, 6966.8f, 0f),
		new Vector3(-248.5f, 9525.6f, 0f),
		new Vector3(240f, 13250f, 0f),
	};

	void Awake()
	{
		SpineBossManager = this.GetComponent<CSpineMiddlebossManager>();
		_nCurrentBossSpine = -1;
	}

	/// <summary>
	/// 보스 스파인 객체를 생성해 자식으로 붙인다.
	/// </summary>
	void OnEnable()
	{
		if (_ResourceBoss == null)
		{
			if (CMapManager.m_ska_Prefab_Spine == null)
			{
				CMapManager.m_ska_Prefab_Spine = Resources.Load("Prefabs/Common/Prefab_Spine", typeof(SkeletonAnimation)) as SkeletonAnimation;
			}
			_ResourceBoss = CMapManager.m_ska_Prefab_Spine;
		}
		if (_ResourceBoss == null)
			return;

		for (int i = 0; i < m_BossAni.Length; i++)
		{
			if (m_BossAni[i] == null)
			{
				m_BossAni[i] = (SkeletonAnimation)GameObject.Instantiate(_ResourceBoss);
				m_BossAni[i].gameObject.name = "Boss_" + (i + 1).ToString();
				m_BossAni[i].transform.parent = this.transform;
				m_BossAni[i].gameObject.layer = this.gameObject.layer;
				m_BossAni[i].transform.localPosition = Vector3.zero;
				m_BossAni[i].transform.localRotation = Quaternion.identity;
				m_BossAni[i].transform.localScale = Vector3.one;
				m_BossAni[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 보스 스파인 데이터와 객체를 제거한다.
	/// </summary>
	void OnDisable()
	{
		for (int i = 0; i < _skeBossSpine.Length; i++)
		{
			_skeBossSpine[i] = null;
		}
		if (SpineBossManager != null)
			SpineBossManager.RemoveSkeletonAnimation();

		for (int i = 0; i < m_BossAni.Length; i++)
		{
			if (m_BossAni[i] != null)
			{
				m_BossAni[i].skeletonDataAsset = null;
				GameObject.Destroy(m_BossAni[i].gameObject);
				m_BossAni[i] = null;
			}
		}
		_nCurrentBossSpine = -1;
	}

	/// <summary>
	/// 현재 보스 스파인 인덱스를 초기화한다.
	/// </summary>
	public void InitSpineIndex()
	{
		_nCurrentBossSpine = -1;
	}

	/// <summary>
	/// 보스 인덱스 nIndex(0..4)의 에피소드 번호: 2, 4, 6, 8, 10.
	/// </summary>
	private int GetEpisode(int nIndex)
	{
		return (nIndex + 1) * 2;
	}

	/// <summary>
	/// 보스 스파인을 보여준다. 같은 보스를 다시 부르면 아무것도 하지 않는다.
	/// </summary>
	public void Show_Boss(int nIndex)
	{
		if (nIndex < 0 || nIndex >= m_BossAni.Length || nIndex >= s_vecBossPos.Length)
			return;
		if (nIndex == _nCurrentBossSpine)
			return;

		int nEpisode = GetEpisode(nIndex);
		this.transform.localPosition = s_vecBossPos[nIndex];
		this.transform.localEulerAngles = Vector3.zero;
		this.transform.localScale = Vector3.one;
		if (m_boxCollider != null)
		{
			m_boxCollider.transform.name = "Boss_" + nEpisode;
		}

		// 보스 스테이지를 깬 적이 있으면 깨진 모양(MAP2)으로 보여준다.
		bool bClear = false;
		int nStage = SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(nEpisode);
		if (nStage >= 1 && nStage <= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.Count)
		{
			bClear = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStage - 1].iStage_ClearCount > 0;
		}

		if (_skeBossSpine[nIndex] == null)
		{
			_skeBossSpine[nIndex] = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData(BundleSpineName.GetOutGameBoss(nEpisode));
		}

		//이전에 사용했던 객체는 끈다.
		for (int i = 0; i < m_BossAni.Length; i++)
		{
			if (m_BossAni[i] != null)
				m_BossAni[i].gameObject.SetActive(false);
		}

		_nCurrentBossSpine = nIndex;

		SkeletonAnimation ska = m_BossAni[nIndex];
		if (ska == null)
			return;
		ska.gameObject.SetActive(true);
		if (ska.skeletonDataAsset == null && _skeBossSpine[nIndex] != null)
		{
			ska.skeletonDataAsset = _skeBossSpine[nIndex];
			ska.Reset();
			ska.state.ClearTrack(0);
		}

		var mr = ska.GetComponent<MeshRenderer>();
		if (mr != null)
		{
			mr.sortingLayerName = CMapManager.m_strSL_Character;
			mr.sortingOrder = 1;
		}

		if (SpineBossManager != null && ska.skeletonDataAsset != null)
		{
			SpineBossManager.SetSkeletonAnimaiton(ska);
			SpineBossManager.Show_MapBossAni(bClear ? Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP2 : Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP1);
		}
	}

	/// <summary>
	/// 보스 스파인 반환. Show_Boss 전에는 null.
	/// </summary>
	public SkeletonAnimation GetSkeletonAnimation()
	{
		if (_nCurrentBossSpine < 0 || _nCurrentBossSpine >= m_BossAni.Length)
			return null;
		return m_BossAni[_nCurrentBossSpine];
	}
}
