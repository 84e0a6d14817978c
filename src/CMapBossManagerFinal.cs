/*
 * Places one of five final-boss Spine animations on the map, loads its skeleton data and sets up
 * the touch collider and the exclamation marker for it. Awake caches the sibling
 * CSpineMiddlebossManager, and OnEnable creates one child SkeletonAnimation per slot from a shared
 * prefab. Show_Boss moves this object to the slot's map pose and decides between the MAP1 and MAP2
 * animations from the stage clear count. On the first call after enabling it loads the data
 * synchronously; on later calls it loads it through a coroutine. SetBossFinalSkeletonData then
 * activates only the chosen slot, hands it to the manager and shows the marker. OnDisable and
 * OnDestroy drop the data and the spine objects.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 보스 스파인들과 지도 터치를 매니져 단게에서 관리한다.
/// </summary>
public class CMapBossManagerFinal : MonoBehaviour
{
    /// <summary>
    /// Skeleton data per slot, filled lazily by SetBossSpine or CorSetBossSpine; slot 0..4
    /// corresponds to boss episode 3, 5, 7, 9 and 11, and the indices match m_BossFinalAni.
    /// </summary>
    public SkeletonDataAsset[] _skeBossSpineFinal;				//사용할 스켈레톤 데이터 변수
    private CSpineMiddlebossManager SpineBossManager;
    
    /// <summary>
    /// One child spine per slot, created in OnEnable; after SetBossFinalSkeletonData runs, only the
    /// chosen slot is left active.
    /// </summary>
    public SkeletonAnimation[] m_BossFinalAni;					//보스 스파인 오브젝트 
	/// <summary>
	/// Template that every slot is cloned from; it comes from CMapManager's static prefab cache.
	/// </summary>
	public SkeletonAnimation _ResourceBossFinal;					//리소스에서 로드한 보스 스파인 오브젝트 
    public GameObject m_boxCollider;								//보스 스파인 인터페이스 콜라이더 
    
    /// <summary>
    /// Set to -1 when no slot is shown, so the first Show_Boss for any index passes the same-index
    /// check.
    /// </summary>
    private int _nCurrentBossSpineFinal;							//현재 보스 스파인이 인터페이스 인덱스 정보를 가지고 있다.

	/// <summary>
	/// Stays false until the first Show_Boss after enabling; that call loads synchronously and
	/// skips the coroutine. OnDisable sets it back to false.
	/// </summary>
	bool bFirstLoaded;
	/// <summary>
	/// Receives the result of the async bundle load before it is copied into its slot.
	/// </summary>
	private SkeletonDataAsset _TmpSkeBossSpine;
    /// <summary>
    /// 리소스를 모두 해제한다.
    /// </summary>
    void OnDestroy()
    {
		_skeBossSpineFinal.Initialize();


		int i = 0;
		
		// Unloads every loaded data asset through Resources and empties its slot.
		for (i = 0; i < _skeBossSpineFinal.Length; i++)
		{
			if(_skeBossSpineFinal[i] && _skeBossSpineFinal[i] != null)
			{
				Resources.UnloadAsset(_skeBossSpineFinal[i]);
				_skeBossSpineFinal[i] = null;
			}
		}
		
		for (i = 0; i < m_BossFinalAni.Length; i++)
		{
			if (m_BossFinalAni[i] != null)
			{
				// Destroy receives the component here, so only the SkeletonAnimation component is
				// removed; OnDisable destroys the whole GameObject instead.
				m_BossFinalAni[i].skeletonDataAsset = null;

				Destroy(m_BossFinalAni[i]);
				m_BossFinalAni[i] = null;
			}
		}

		_ResourceBossFinal	= null;
    }



    /// <summary>
    /// 인자생성은 이곳에서 모두한다.
    /// </summary>
    void Awake()
    {
        SpineBossManager = this.GetComponent<CSpineMiddlebossManager>();
        // -1 marks that nothing is shown yet.
        _nCurrentBossSpineFinal = -1;
    }

    /// <summary>
    /// 보스 스파인 객체를 생성해 자식으로 붙인다.
    /// </summary>
    void OnEnable()
    {
        if (_ResourceBossFinal == null)
        {
			// The prefab is cached statically on CMapManager, so it is loaded from Resources only
			// while that cache is empty.
			if(CMapManager.m_ska_Prefab_Spine == null)
			{
				CMapManager.m_ska_Prefab_Spine = Resources.Load("Prefabs/Common/Prefab_Spine", typeof(SkeletonAnimation)) as SkeletonAnimation;
        }
        
			_ResourceBossFinal = CMapManager.m_ska_Prefab_Spine;
		}

        //보스 객체 생성
        for (int i = 0; i < m_BossFinalAni.Length; i++)
        {
            // new하면 오류남.
            if (m_BossFinalAni[i] == null)
            {
                // Only empty slots are cloned, so after OnDisable has nulled them, re-enabling
                // recreates all of them.
                m_BossFinalAni[i] = (SkeletonAnimation)GameObject.Instantiate(_ResourceBossFinal);
                m_BossFinalAni[i].gameObject.name = "BossFinal_" + (i + 1).ToString();
                m_BossFinalAni[i].transform.parent = this.transform;
                m_BossFinalAni[i].gameObject.layer = this.gameObject.layer;
                // The world pose is set first and the local pose after it, so the spine ends up at
                // the parent's origin with identity rotation and unit scale.
                m_BossFinalAni[i].transform.position = Vector3.zero;
                m_BossFinalAni[i].transform.rotation = Quaternion.identity;
                m_BossFinalAni[i].transform.localPosition = Vector3.zero;
                m_BossFinalAni[i].transform.localRotation = Quaternion.identity;
                m_BossFinalAni[i].transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// 보스 스파인 데이터와 객체를 제거한다.
    /// </summary>
    void OnDisable()
    {
		int i = 0;
		
		// Only the references are dropped here; unlike OnDestroy, the assets are not unloaded.
		for (i = 0; i < _skeBossSpineFinal.Length; i++)
		{
			if(_skeBossSpineFinal[i])
			{
				_skeBossSpineFinal[i] = null;
			}
		}
        
        //몹 인터페이스 리소스 제거
        SpineBossManager.RemoveSkeletonAnimation();


        //인터페이스 제거
        for (i = 0; i < m_BossFinalAni.Length; i++)
        {
            // Destroys the whole spine GameObject, so the next OnEnable clones a fresh one.
            if (m_BossFinalAni[i] && m_BossFinalAni[i].gameObject)
            {
				m_BossFinalAni[i].skeletonDataAsset = null;
				GameObject.Destroy(m_BossFinalAni[i].gameObject);
                m_BossFinalAni[i] = null;

            }
        }

        // Resets the index and bFirstLoaded, so the next enable starts again with a synchronous
        // first load.
        _nCurrentBossSpineFinal = -1;

		bFirstLoaded = false;
    }

    /// <summary>
    /// 현재 보스 스파인 인덱스를 초기화한다.
    /// </summary>
    public void InitSpineIndex()
    {
        _nCurrentBossSpineFinal = -1;
    }

    /// <summary>
    /// 보스 스파인을 보여준다.
    /// </summary>
    public void Show_Boss(int nIndex)
    {
        //인터페이스 허용 인덱스 범위 체크
        if (nIndex < 0 || nIndex >= m_BossFinalAni.Length)
            return;
        
        //현재 인터페이스 인덱스와 같으면 하지말자.
        if (nIndex == _nCurrentBossSpineFinal)
            return;


        // bFirst marks the call that loads synchronously; bBFinalAni picks MAP2 (true) or MAP1.
        bool bFirst = false;
        bool bBFinalAni = false;

        // Each slot sets this object's local pose and the collider box, and writes "FinalBoss_"
        // plus the episode number into the collider and marker names. SetBossFinalSkeletonData
        // later parses that name, so slot 2 becomes "FinalBoss_7" and episode 7.
        if (nIndex == 0)
        {
            this.transform.localPosition = new Vector3(257, 3080, 0);
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0);
			m_boxCollider.transform.name = "FinalBoss_3";
			SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.name = "FinalBoss_3";
            m_boxCollider.GetComponent<BoxCollider>().center   = new Vector3(50, 170, 0);
            m_boxCollider.GetComponent<BoxCollider>().size     = new Vector3(150, 200, 0);

            // The stage number returned for episode 3 is decreased by 1 to index listStageMapInfo;
            // a clear count above zero selects MAP2.
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(3) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }
        else if (nIndex == 1)
        {
            this.transform.localPosition    = new Vector3(285, 5790, 0);
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
            this.transform.localScale = new Vector3(1, 1, 1);
			m_boxCollider.transform.name = "FinalBoss_5";
			SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.name = "FinalBoss_5";
            m_boxCollider.GetComponent<BoxCollider>().center   = new Vector3(20, 120, 0);
            m_boxCollider.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);


            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(5) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }
        else if (nIndex == 2)
        {
            this.transform.localPosition =  new Vector3(220,8180, 0);
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
            this.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            m_boxCollider.transform.name = "FinalBoss_7";
			SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.name = "FinalBoss_7";
            m_boxCollider.GetComponent<BoxCollider>().center = new Vector3(80, 120, 0);
            m_boxCollider.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);

            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(7) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }
        else if (nIndex == 3)
        {
            this.transform.localPosition = new Vector3(217, 10727, 0);
            // A Y rotation of 180 turns this boss to face the opposite way.
            this.transform.localEulerAngles = new Vector3(0, 180, 0);
            this.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            m_boxCollider.transform.name = "FinalBoss_9";
			SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.name = "FinalBoss_9";
            m_boxCollider.GetComponent<BoxCollider>().center = new Vector3(50, 250, 0);
            m_boxCollider.GetComponent<BoxCollider>().size = new Vector3(255, 370, 0);
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(9) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }
        else if (nIndex == 4)
        {
            this.transform.localPosition    = new Vector3(260, 15330, 0);
            this.transform.localEulerAngles = new Vector3(0, 150, 0);
            this.transform.localScale = new Vector3(1, 1, 1);
            m_boxCollider.transform.name = "FinalBoss_11";
			SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.name = "FinalBoss_11";
            m_boxCollider.GetComponent<BoxCollider>().center    = new Vector3(50, 170, 0);
            m_boxCollider.GetComponent<BoxCollider>().size = new Vector3(150, 200, 0);

            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(11) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }

        
        // On the first call after enabling, the data is fetched synchronously and set up at once.
        // This clear-count check uses episode 11's stage whatever nIndex is, and it can only
        // switch bBFinalAni on.
        if (!bFirstLoaded)
        {
            SetBossSpine(nIndex);
            bFirst = true;
            bFirstLoaded = true;

            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(11) - 1].iStage_ClearCount > 0)
            {
                bBFinalAni = true;
            }
        }

        

        //이전에 사용했던 객체는 꺼지도록
        if (_nCurrentBossSpineFinal > 0 && _nCurrentBossSpineFinal < m_BossFinalAni.Length)
            m_BossFinalAni[_nCurrentBossSpineFinal].gameObject.SetActive(false);


        //객체를 켜주고, 초기화 함류 호출 :: 이전 시작 전에 미리 로딩 함.
        if(bFirst)
            SetBossFinalSkeletonData(nIndex , bBFinalAni);

        // 처음이 아니면 코루틴에서 데이터를 로드한 뒤 초기화한다.
		if(!bFirst)
        StartCoroutine(CorSetBossSpine(nIndex , bBFinalAni));

        //마지막 사용한 인터페이스 갱신
        _nCurrentBossSpineFinal = nIndex;
    }


    /// <summary>
    /// 보스 스파인 초기화
    /// </summary>
    private void SetBossFinalSkeletonData(int nIndex , bool bBossAniFinal)
    {
        // Guards against a slot that OnDisable or OnDestroy has already removed.
        if (m_BossFinalAni[nIndex] == null)
            return;

		//해당 스파인에 데이터 설정
        if (m_BossFinalAni[nIndex].skeletonDataAsset == null && _skeBossSpineFinal[nIndex] != null)
        {
			m_BossFinalAni[nIndex].skeletonDataAsset = _skeBossSpineFinal[nIndex];
			m_BossFinalAni[nIndex].Reset();
			m_BossFinalAni[nIndex].state.ClearTrack(0);
        }

        
		if(m_BossFinalAni[nIndex] != null)
		{
			// set sortlayer
	        var mr = m_BossFinalAni[nIndex].GetComponent<MeshRenderer>();
	        if (mr != null && mr)
	        {
	            // Draws the spine on the character sorting layer, order 1.
	            mr.sortingLayerName = CMapManager.m_strSL_Character;
	            mr.sortingOrder = 1;
	        }
		}

        //현재 스파인 뺴고 다 끄기
        for(int a = 0; a < m_BossFinalAni.Length; a++)
        {
			if(m_BossFinalAni[a] != null)
				m_BossFinalAni[a].gameObject.SetActive(false);
        }

        if(m_BossFinalAni[nIndex] != null)
			m_BossFinalAni[nIndex].gameObject.SetActive(true);
        
		
        if (SpineBossManager != null && m_BossFinalAni[nIndex])
        {
            // The manager drives this spine from now on; the Show_MapBossAni calls below act on
            // it.
            SpineBossManager.SetSkeletonAnimaiton(m_BossFinalAni[nIndex]);
        }

        if (SpineBossManager != null)
        {
            //보스 놓기 뽑기 때문에 MAP2 가 일반 기본 애니 이다
            if (bBossAniFinal)
            {
                SpineBossManager.Show_MapBossAni(Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP2);
            }
            else
            {   //스테이지 클리어 하지 않은 보스
                SpineBossManager.Show_MapBossAni(Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP1);
            }
        }

        

        // Removes the 10-character "FinalBoss_" prefix and leaves the episode digits, e.g.
        // "FinalBoss_11" becomes "11".
        string strIdx = m_boxCollider.transform.name.Remove(0, 10);
        if (!string.IsNullOrEmpty(strIdx))
        {
            // The marker is shown only when this boss's episode equals the highest cleared
            // episode, the spine is playing "Map2", game_InOutCheck is false and the marker
            // exists.
            if (SingletonNotCreate<CMapManager>.Instance.m_MaxClearEpisode == int.Parse(strIdx)
                && m_BossFinalAni[nIndex] != null && m_BossFinalAni[nIndex].AnimationName.Equals("Map2")
                && !SingletonNotCreate<CMainSceneManager>.Instance.game_InOutCheck
                && SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation != null)
            {
                SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.SetActive(true);
                // The offset is taken from this object's pose. Slot 2 at (220, 8180) with "7"
                // gives (40, 8300); slot 1 at (285, 5790) with "5" gives (45, 5910); slot 0 at
                // (257, 3080) gives (-23, 3230).
                if (this.transform.localPosition.x > 0)
                {
                    if (strIdx.Equals("7"))
                    {
                        SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.transform.localPosition = new Vector3(this.transform.localPosition.x - 180
                            , this.transform.localPosition.y + 120
                            , this.transform.localPosition.z);
                    }
                    else if (strIdx.Equals("5"))
                    {
                        SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.transform.localPosition = new Vector3(this.transform.localPosition.x - 240
                            , this.transform.localPosition.y + 120
                            , this.transform.localPosition.z);
                    }
                    else
                    {
                        SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.transform.localPosition = new Vector3(this.transform.localPosition.x - 280
                            , this.transform.localPosition.y + 150
                            , this.transform.localPosition.z);
                    }
                }
                // Restarts the marker's looping "animation" clip on track 0.
                SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
                SingletonNotCreate<CMapManager>.Instance.m_MapBossExclamation.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", true);
            }
        }
        
    }


    /// <summary>
    /// 보스 스파인 초기화
    /// </summary>
    private void SetBossSpine(int nIndex)
    {
        // An out-of-range index or an already loaded slot leaves the data unchanged.
        if (nIndex < 0 || nIndex >= _skeBossSpineFinal.Length)
            return;
        if (_skeBossSpineFinal[nIndex] != null)
            return;

		int nTmpIndex = 0;
        //보스별로 Skeleton 데이터
		if(nIndex == 0)
		{		
			// Maps the slot to its boss episode, the same mapping Show_Boss uses for the collider
			// names.
			nTmpIndex = 3;
		}
		else if(nIndex == 1)
		{		
			nTmpIndex = 5;
		}
		else if(nIndex == 2)
		{		
			nTmpIndex = 7;
		}
		else if(nIndex == 3)
		{		
			nTmpIndex = 9;
		}
		else if(nIndex == 4)
		{	
			nTmpIndex = 11;
		}


		// If MyInfo has no data for this boss, the slot stays null; SetBossFinalSkeletonData then
		// skips the data assignment but still activates the spine.
		if (Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData(BundleSpineName.GetOutGameBoss(nTmpIndex)) == null)
		{
			return;
		}

		_skeBossSpineFinal[nIndex] = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData(BundleSpineName.GetOutGameBoss(nTmpIndex));

	}


    /// <summary>
    /// Boss Skeleton Data 갱신
    /// </summary>
    public IEnumerator CorSetBossSpine(int nIndex , bool bBossFinalAni)
    {
        // An invalid index ends the coroutine before any setup.
        if (nIndex < 0 || nIndex >= _skeBossSpineFinal.Length)
        {
            yield break;
        }

        if (_skeBossSpineFinal[nIndex] == null)
        {
			int nTmpIndex = 0;
			//보스별로 Skeleton 데이터
			if(nIndex == 0)
			{		
				nTmpIndex = 3;
			}
			else if(nIndex == 1)
			{		
				nTmpIndex = 5;
			}
			else if(nIndex == 2)
			{		
				nTmpIndex = 7;
			}
			else if(nIndex == 3)
			{		
				nTmpIndex = 9;
			}
			else if(nIndex == 4)
			{	
				nTmpIndex = 11;
			}

			if (_skeBossSpineFinal[nIndex] == null)
			{
                // Loads the boss data asynchronously from a bundle that BundleData already holds;
                // yielding the request resumes this coroutine once the load completes.
                AssetBundleRequest request = SingletonNotCreate<BundleData>.Instance.DicAssetBundle["android_bundle_spines.unity3d"].LoadAssetAsync(BundleSpineName.GetOutGameBoss(nTmpIndex), typeof(SkeletonDataAsset));
				yield return request;
				
			    _TmpSkeBossSpine = request.asset as SkeletonDataAsset;
				
				// A null or mistyped result leaves the slot empty, and setup below proceeds
				// without data.
				if (_TmpSkeBossSpine != null)
				{
					_skeBossSpineFinal[nIndex] = _TmpSkeBossSpine;
				}
			}
        }

        //몬스터 위치좌표 WaitForEndOfTrame가 작동하지 않아서 여기서 호출했다.
        SetBossFinalSkeletonData(nIndex , bBossFinalAni);
        // Waits one more frame after setup before the coroutine ends.
        yield return 0;
    }

	/// <summary>
	/// 보스 스파인 반환
	/// </summary>
	public SkeletonAnimation GetSkeletonAnimation()
	{
        // Valid only after Show_Boss has set a current slot; while the index is -1 it is outside
        // the array.
        return m_BossFinalAni[_nCurrentBossSpineFinal];
    }
	
	/// <summary>
	/// 보스 스파인 Renderer 반환
	/// </summary>
	public SkeletonRenderer GetSkeletonRenderer()
	{
        // Same precondition as GetSkeletonAnimation: a current slot must be set.
        return m_BossFinalAni[_nCurrentBossSpineFinal].GetComponent<SkeletonRenderer>();
    }
}
