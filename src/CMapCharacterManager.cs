/*
 * Shows one map character at a time for indexes 0 to 4, each with an animal variant and a human
 * variant that is chosen once a boss stage entry has been cleared. OnEnable clones one
 * SkeletonAnimation per slot from a shared prefab. ShowCharacter then sets the variant, placement
 * and collider. SetCharacter attaches skeleton data synchronously only on its first call after
 * enabling; otherwise CorSetSpine loads the data from an asset bundle. Both paths end in SetHuman,
 * which enables the matching manager pair and the exclamation marker. _nCurrentChaSpine ties these
 * steps together and lets the coroutine drop loads that finish after another index was shown.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class CMapCharacterManager : SingletonNotCreate<CMapCharacterManager>
{
    public Transform m_traSpine;
    public CSpineHumanManager m_cHumanManager;
    public CSpineMapAnimalManager m_cAnimalManager;
    /// <summary>
    /// One SkeletonAnimation instance per character index, created in OnEnable; its indexes line up
    /// with _skeChaSpine.
    /// </summary>
    public SkeletonAnimation[] m_NpcAni;
    /// <summary>
    /// Prefab cloned for each slot, taken from CMapManager's static field so it is loaded from
    /// Resources once and reused by later enables.
    /// </summary>
    public SkeletonAnimation _ResourceNpc;
    public CTouchMapHumanManager m_cTouchHuman;
    public CTouchMapAnimalManager m_cTouchAnimal;
    public BoxCollider m_boxCollider;
    /// <summary>
    /// Marker shown over a character whose instance idles in Human_Idle; ShowCharacter moves and
    /// rotates it for human variants only.
    /// </summary>
    public GameObject map_Exclamation;

    /// <summary>
    /// Skeleton data cached per character index, filled by SetSpine or CorSetSpine; a null slot
    /// means the data has not been loaded yet.
    /// </summary>
    public SkeletonDataAsset[] _skeChaSpine;
    /// <summary>
    /// Index of the character currently shown, or -1 when none is.
    /// </summary>
    [SerializeField]
    int _nCurrentChaSpine;
    // 최초 한번만 load 하기 위한 bool, 호칭은 다른 load와 구분하기 위해 적음.
    bool bFirstLoaded;

    /// <summary>
    /// Result of the latest asynchronous load; it is shared by every CorSetSpine coroutine that is
    /// running.
    /// </summary>
    SkeletonDataAsset _TmpSkeSpine;

    /// <summary>
    /// Sorting layer given to every character renderer, always with order 0.
    /// </summary>
    string _strLayerName = "Character";

    /// <summary>
    /// Unloads each cached skeleton asset through Resources.UnloadAsset, removes the
    /// SkeletonAnimation components and clears every reference held here.
    /// </summary>
    protected override void OnDestroy()
    {
        _skeChaSpine.Initialize();

        for(int i = 0; i < _skeChaSpine.Length; ++i)
        {
            if (_skeChaSpine[i] != null && _skeChaSpine[i] != null)
            {
                Resources.UnloadAsset(_skeChaSpine[i]);
                _skeChaSpine[i] = null;
            }
        }

        for(int i = 0; i < m_NpcAni.Length; ++i)
        {
            if(m_NpcAni[i] != null)
            {
                m_NpcAni[i].skeletonDataAsset = null;
                // Destroy on a component removes only the SkeletonAnimation; its GameObject stays
                // in the scene.
                Destroy(m_NpcAni[i]);
                m_NpcAni[i] = null;
            }
        }

        _ResourceNpc = null;
    }

    void Awake()
    {
        // -1 means nothing is shown, so the first ShowCharacter call never takes the same-index
        // early return.
        _nCurrentChaSpine = -1;
    }

    void OnEnable()
    {
        if(_ResourceNpc == null)
        {
            // The prefab lives in a static field on CMapManager, so Resources.Load runs only while
            // that field is still null.
            if(CMapManager.m_ska_Prefab_Spine == null)
            {
                CMapManager.m_ska_Prefab_Spine = Resources.Load("Prefabs/Common/Prefab_Spine", typeof(SkeletonAnimation)) as SkeletonAnimation;
            }

            _ResourceNpc = CMapManager.m_ska_Prefab_Spine;
        }

        Transform tmpDummy;
               
        for(int i = 0; i < m_NpcAni.Length; ++i)
        {
            // Only empty slots are filled, so after re-enabling, the instance that OnDisable kept
            // for the shown index is reused rather than cloned again.
            if (m_NpcAni[i] == null)
            {             
                m_NpcAni[i] = Instantiate(_ResourceNpc);
                tmpDummy = m_NpcAni[i].transform;
                
                tmpDummy.parent = m_traSpine.transform;
                // World position and rotation are cleared first; the clone then takes m_traSpine's
                // own local position, rotation, scale and layer as its values under that parent.
                tmpDummy.position = Vector3.zero;
                tmpDummy.rotation = Quaternion.identity;

                tmpDummy.localPosition = m_traSpine.transform.localPosition;
                tmpDummy.localRotation = m_traSpine.transform.localRotation;
                tmpDummy.localScale = m_traSpine.transform.localScale;
                tmpDummy.gameObject.layer = m_traSpine.gameObject.layer;


                MeshRenderer tmpMeshRenderer = tmpDummy.GetComponent<MeshRenderer>();
                if (tmpMeshRenderer)
                {
                    tmpMeshRenderer.sortingLayerName = _strLayerName;
                    tmpMeshRenderer.sortingOrder = 0;
                }
            }
        }
    }

    /// <summary>
    /// Forgets the cached skeleton data without unloading it and destroys every instance except the
    /// one at the current index. It then resets the index and the first-load flag, so the next
    /// SetCharacter call tries the synchronous path again.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < _skeChaSpine.Length; ++i)
        {
            if (_skeChaSpine[i])
            {
                _skeChaSpine[i] = null;
            }
        }

        for (int i = 0; i < m_NpcAni.Length; ++i)
        {
            if (m_NpcAni[i] && m_NpcAni[i].gameObject)
            {
                // The shown instance keeps its skeletonDataAsset, so after re-enabling
                // SetCharacter can report it as loaded even while the cache is empty.
                if (i != _nCurrentChaSpine)
                {
                    m_NpcAni[i].skeletonDataAsset = null;
                    Destroy(m_NpcAni[i].gameObject);
                    m_NpcAni[i] = null;
                }
            }
        }

        _nCurrentChaSpine = -1;
        bFirstLoaded = false;
    }

    /// <summary>
    /// Clears all cached data and the current index, so ShowCharacter sets everything up again,
    /// even for the index that was already shown.
    /// </summary>
    public void InitSpine()
	{
		_nCurrentChaSpine = -1;
		for (int i = 0; i < _skeChaSpine.Length; ++i)
		{
			_skeChaSpine[i] = null;
		}
	}

	/// <summary>
	/// Resets only the index; the cached data is kept, but ShowCharacter will redo the setup for
	/// the same index.
	/// </summary>
	public void InitIndex()
	{
		_nCurrentChaSpine = -1;
	}

	/// <summary>
	/// Returns null while nothing is shown (-1) or when the stored index lies past the instance
	/// array.
	/// </summary>
	public SkeletonAnimation GetCurrentSKAnimation()
    {
        if(_nCurrentChaSpine < 0 || _nCurrentChaSpine >= m_NpcAni.Length )
        {
            return null;
        }

        return m_NpcAni[_nCurrentChaSpine];
    }

    /// <summary>
    /// 스파인 보여주기
    /// </summary>
    /// <param name="nIndex">캐릭터 인덱스 (0~4)</param>
    public void ShowCharacter(int nIndex, bool bUp)
    {
        // Indexes outside the instance array are ignored, and the branches below return for any
        // index above 4.
        if (nIndex < 0 || nIndex >= m_NpcAni.Length)
            return;

		// 꺄악ㅋㅋㅋㅋ 어서 오던 길 가셈
		if (_nCurrentChaSpine == nIndex)
			return;

        if (_nCurrentChaSpine > 0 && _nCurrentChaSpine < m_NpcAni.Length)
        {
			m_NpcAni[_nCurrentChaSpine].gameObject.SetActive(false);
		}

        // Set before any loading starts, so CorSetSpine can check after its load whether this
        // request is still the current one.
        _nCurrentChaSpine = nIndex;

        // All four behaviours are turned off here, and SetHuman turns on only the pair that
        // matches the chosen variant.
        m_cAnimalManager.enabled = false;
        m_cHumanManager.enabled = false;
        m_cTouchAnimal.enabled = false;
        m_cTouchHuman.enabled = false;

        bool bCheckResoruce = false;
        bool bHuman = false;
        string strName = "";
        // Every branch that reaches the coroutine call assigns this, and the final else returns,
        // which keeps it definitely assigned.
        Map_Define.emSpineMapAnimalType emType;        
        

        // Default scale and rotation; every branch below then sets its own scale.
        this.transform.localScale = new Vector3(0.5f, 0.5f, 1f);        
        this.transform.localEulerAngles = Vector3.zero;

        if (nIndex == 0)
        {   
            // The human variant is used once the stage entry at GetBossEpisodeToStage(3) - 1 has
            // an iStage_ClearCount of 1 or more; indexes 1 to 4 follow the same rule with
            // arguments 5, 7, 9 and 11.
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(3) - 1].iStage_ClearCount >= 1)
            {   // 사막화가 완료된 상황, 키자니아 보스 클리어
                // SetCharacter runs before this branch positions the object, and it sets the
                // collider from the last two vectors, here center (15, 190) and size (300, 420).
                bCheckResoruce = SetCharacter(nIndex, "HumanPenguin", true, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_RABBIT, new Vector3(15f, 190f, 0f), new Vector3(300f, 420f, 0f));

                this.transform.localPosition = new Vector3(-273.7f, 2428.4f, 0f);
                this.transform.localScale = new Vector3(0.6f, 0.6f, 1f);

                // Only the human branches move the marker; the animal branches leave it where the
                // last human setup put it, and SetHuman decides whether it is visible.
                map_Exclamation.transform.localPosition = new Vector3(100f, 350f, 0);
                // The 180 degree Y rotation mirrors the marker for indexes 0 and 1, while indexes
                // 2 to 4 use no rotation.
                map_Exclamation.transform.eulerAngles = new Vector3(0, 180f, 0f);
                bHuman = true;
                strName = "HumanPenguin";
                emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_RABBIT;
            }            
            else
            {   // 사막화 완료되지 않은 상황, 키자니아 보스 미클리어
                bCheckResoruce = SetCharacter(nIndex, "MapPenguin", false, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_PIG, new Vector3(0f, 140f, 0f), new Vector3(195.6775f, 315.382f, 0f));

                this.transform.localPosition = new Vector3(-261.7f, 2432.4f, 0f);
                this.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                bHuman = false;
                strName = "MapPenguin";
                emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_PIG;
            }
        }
        else if (nIndex == 1)
        {      
            emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_CAMEL;
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(5) - 1].iStage_ClearCount >= 1)
            {   // 극지화 완료상황, 이집트 보스 클리어
                bCheckResoruce = SetCharacter(nIndex, "HumanCamel", true, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_CAMEL, new Vector3(15f, 200f, 0f), new Vector3(255f, 400f, 0f));

                this.transform.localPosition = new Vector3(-234.9f, 5113.2f, 0f);
                this.transform.localScale = new Vector3(0.65f, 0.65f, 1f);

                map_Exclamation.transform.localPosition = new Vector3(100f, 350f, 0);
                map_Exclamation.transform.eulerAngles = new Vector3(0, 180f, 0f);
                bHuman = true;
                strName = "HumanCamel";

            }
            else
            {   // 극지화 완료되지 않은 상황, 이집트 보스 미클리어
				bCheckResoruce = SetCharacter(nIndex, "Camel", false, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_CAMEL, new Vector3(-18.43211f, 206.9991f, 0f), new Vector3(356.9958f, 391.9982f, 0f));

                this.transform.localPosition = new Vector3(-234.9f, 5113.2f, 0f);
                this.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                bHuman = false;
                strName = "Camel";
            }
        }
        else if (nIndex == 2)
        {             
            emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_UNICORN;
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(7) - 1].iStage_ClearCount >= 1)
            {   // 대도시화 완료상황, 말레이시아 보스클리어
                bCheckResoruce = SetCharacter(nIndex, "HumanUnicorn", true, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_UNICORN, new Vector3(0f, 200f, 0f), new Vector3(230f, 380f, 0f));

                this.transform.localPosition = new Vector3(280.2f, 7324.2f, 0f);
                this.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                map_Exclamation.transform.localPosition = new Vector3(-70f, 350f, 0f);
                map_Exclamation.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                bHuman = true;
                strName = "HumanUnicorn";
            }
            else
            {   // 대도시화 완료되지 않은 상황, 말레이시아 보스 미클리어
				bCheckResoruce = SetCharacter(nIndex, "MapUnicorn", false, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_UNICORN, new Vector3(-21.85876f, 212.394f, 0f), new Vector3(271.4224f, 417.1855f, 0f));

                this.transform.localPosition = new Vector3(252f, 7324.6f, 0f);
                this.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                bHuman = false;
                strName = "MapUnicorn";
            }
        }
        else if (nIndex == 3)
        {            
            emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BAT;
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(9) - 1].iStage_ClearCount >= 1)
            {   // 원더월드화 완료상황, 이탈리아 보스클리어
                bCheckResoruce = SetCharacter(nIndex, "HumanBat", true, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BAT, new Vector3(0f, 200f, 0f), new Vector3(255f, 390f, 0f));

                this.transform.localScale = new Vector3(0.6f, 0.6f, 1f);

                this.transform.localPosition = new Vector3(292.5f, 10466.8f, 0f);
                map_Exclamation.transform.localPosition = new Vector3(-70f, 350f, 0f);
                map_Exclamation.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                bHuman = true;
                strName = "HumanBat";
            }
            else
            {   // 원더월드화 완료되지 않은 상황, 이탈리아 보스 미클리어
				bCheckResoruce = SetCharacter(nIndex, "MapBat", false, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BAT, new Vector3(18.75831f, 146.7054f, 0f), new Vector3(318.1844f, 266.2846f, 0f));

                this.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
                this.transform.localPosition = new Vector3(288.1f, 10231f, 0f);
                bHuman = false;
                strName = "MapBat";
            }
        }
        else if (nIndex == 4)
        {
            emType = Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BLUEBIRD;
            if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CMapManager>.Instance.GetBossEpisodeToStage(11) - 1].iStage_ClearCount >= 1)
            {   // 파랑새 왕국 보스 클리어
                bCheckResoruce = SetCharacter(nIndex, "HumanBlueBird", true, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BLUEBIRD, new Vector3(0f, 200f, 0f), new Vector3(255f, 390f, 0f));

                this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                this.transform.localPosition = new Vector3(300f, 14840f, 0f);
                map_Exclamation.transform.localPosition = new Vector3(-170f, 300f, 0f);
                map_Exclamation.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                bHuman = true;
                strName = "HumanBlueBird";
            }
            else
            {   // 파랑새 왕국 보스 미클리어
                bCheckResoruce = SetCharacter(nIndex, "MapBlueBird", false, Map_Define.emSpineMapAnimalType.emSpineMapAnimalType_BLUEBIRD, new Vector3(18.75831f, 146.7054f, 0f), new Vector3(318.1844f, 266.2846f, 0f));

				this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                this.transform.localPosition = new Vector3(300f, 14840f, 0f);
                bHuman = false;
                strName = "MapBlueBird";
            }
        }
        else
        {
            return;
        }

        // A false result means this was not the first load since enabling, or that the first
        // load found no skeleton data. The skeleton then arrives asynchronously, and SetHuman
        // runs when the coroutine finishes, unless another index is shown by then.
        if (!bCheckResoruce)
        {            
			StartCoroutine(CorSetSpine(nIndex, bHuman, strName, emType));
        }
    }

    /// <summary>
    /// Loads skeleton data into an empty cache slot, attaches it to the instance, leaves only that
    /// instance active and calls SetHuman. When the slot is already cached there is no yield before
    /// SetHuman, so StartCoroutine finishes the whole setup within the ShowCharacter call.
    /// </summary>
    public IEnumerator CorSetSpine(int nSpineIndex, bool bHuman, string strName, Map_Define.emSpineMapAnimalType emType)
    {
        string strSkeleton = null;

        if (nSpineIndex < 0 || nSpineIndex >= _skeChaSpine.Length)
        {            
            yield break;
        }
                
        {
            if (_skeChaSpine[nSpineIndex] == null)
            {
                // Uses the same index-to-asset mapping as SetSpine.
                switch(nSpineIndex)
                {
                    case 0: strSkeleton = "SkeletonData_animal"; break;
                    case 1: strSkeleton = "SkeletonData_animal4"; break;
                    case 2: strSkeleton = "SkeletonData_animal3"; break;
                    case 3: strSkeleton = "SkeletonData_animal2"; break;
                    case 4: strSkeleton = "SkeletonData_animal5"; break;

                }

                if (_skeChaSpine[nSpineIndex] == null)
                {
                    // The bundle is looked up by its key in BundleData's dictionary, and the
                    // coroutine resumes once the asynchronous load completes.
                    AssetBundleRequest request = SingletonNotCreate<BundleData>.Instance.DicAssetBundle["android_bundle_spines.unity3d"].LoadAssetAsync(strSkeleton, typeof(SkeletonDataAsset));

                    yield return request;

                    _TmpSkeSpine = request.asset as SkeletonDataAsset;

                    // A failed load leaves the slot null, so the next request for this index tries
                    // again.
                    if (_TmpSkeSpine != null)
                    {
                        _skeChaSpine[nSpineIndex] = _TmpSkeSpine;
                    }

                    // If ShowCharacter switched to another index during the load, this request
                    // stops here; the loaded data stays cached for when this index is shown again.
                    if (_nCurrentChaSpine != nSpineIndex)
                    {
                        yield break;
                    }
                }
            }
        }

		// Data is attached only to an instance that has none, so an instance that already has data
		// is not reset.
		if (m_NpcAni[nSpineIndex].skeletonDataAsset == null && _skeChaSpine[nSpineIndex] != null)
        {   
            m_NpcAni[nSpineIndex].skeletonDataAsset = _skeChaSpine[nSpineIndex];
            m_NpcAni[nSpineIndex].Reset();
        }
		
        if (m_NpcAni[nSpineIndex] != null)
        {
            MeshRenderer meshRender = m_NpcAni[nSpineIndex].GetComponent<MeshRenderer>();
            if (meshRender)
            {
                meshRender.sortingLayerName = _strLayerName;
                meshRender.sortingOrder = 0;
            }
        }

		// 혹시 모르니 나머지 애는 끔
		for (int i = 0; i < m_NpcAni.Length; i++)
        {
            if (m_NpcAni[i] != null)
            {
                m_NpcAni[i].gameObject.SetActive(false);
            }
        }

		// Activated after the loop has hidden every instance, so only this one stays visible.
		if (m_NpcAni[nSpineIndex] != null)
		{
			m_NpcAni[nSpineIndex].gameObject.SetActive(true);
		}

		SetHuman(nSpineIndex, bHuman, strName, emType);
        yield return 0;
    }

    // spine만 리스소에서 셋팅해줌.
    private void SetSpine(int nIndex)
    {
        // Fills the cache slot synchronously from MyInfo's spine bundle data. A slot that is
        // already filled, or a null result, leaves the cache unchanged, and SetCharacter checks
        // the slot right afterwards.
        if (nIndex < 0 || nIndex >= _skeChaSpine.Length)
        {
            return;
        }

        if (_skeChaSpine[nIndex] != null)
        {
            return;
        }

        if (nIndex == 0)
        {
            SkeletonDataAsset tmpBundle = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_animal");

            if (tmpBundle == null)
            {
                return;
            }

            _skeChaSpine[nIndex] = tmpBundle;
        }
        else if (nIndex == 1)
        {
            SkeletonDataAsset tmpBundle = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_animal4");

            if (tmpBundle == null)
            {
                return;
            }

            _skeChaSpine[nIndex] = tmpBundle;
        }
        else if (nIndex == 2)
        {
            SkeletonDataAsset tmpBundle = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_animal3");

            if (tmpBundle == null)
            {
                return;
            }

            _skeChaSpine[nIndex] = tmpBundle;
        }
        else if (nIndex == 3)
        {
            SkeletonDataAsset tmpBundle = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_animal2");

            if (tmpBundle == null)
            {
                return;
            }

            _skeChaSpine[nIndex] = tmpBundle;
        }
        else if (nIndex == 4)
        {   
            SkeletonDataAsset tmpBundle = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_animal5");

            if ( tmpBundle == null)
            {                
                return;
            }

            _skeChaSpine[nIndex] = tmpBundle;
        }
    }

    /// <summary>
    /// Returns true only on the first call since enabling, when the spine is set up here directly
    /// from skeleton data at hand.
    /// The box collider is updated on every call either way.
    /// </summary>
    public bool SetCharacter(int nIndex, string strName, bool bHuman, Map_Define.emSpineMapAnimalType emType, Vector3 vecCenter, Vector3 vecSize)
    {
        bool bCheckLoaded = false;

        bCheckLoaded = false;
        // bFirstLoaded is set even when nothing was found, so every later call until OnDisable
        // returns false and leaves the work to CorSetSpine.
        if(!bFirstLoaded)
        {   // 최초로 load하는 경우
            // SetSpine may leave the slot null. In that case false is returned so the skeleton
            // loads asynchronously instead.
            SetSpine(nIndex);

            // An instance that already holds data also counts as loaded, such as the one kept by
            // OnDisable, even when the cache slot is null.
            bCheckLoaded = _skeChaSpine[nIndex] != null || m_NpcAni[nIndex].skeletonDataAsset != null;
            bFirstLoaded = true;
        }

        if (bCheckLoaded)
        {
			// Reset rebuilds the skeleton from the newly assigned data, and ClearTrack(0) stops
			// whatever animation that left on track 0.
			if (m_NpcAni[nIndex].skeletonDataAsset == null)
            {               
                m_NpcAni[nIndex].skeletonDataAsset = _skeChaSpine[nIndex];
                m_NpcAni[nIndex].Reset();
                m_NpcAni[nIndex].state.ClearTrack(0);
            }

            MeshRenderer meshRender = m_NpcAni[nIndex].GetComponent<MeshRenderer>();
            if(meshRender)
            {
                meshRender.sortingLayerName = _strLayerName;
                meshRender.sortingOrder = 0;
            }
            
            // Hides every instance, then shows only the chosen one.
            for(int i = 0; i < m_NpcAni.Length; ++i)
            {
                m_NpcAni[i].gameObject.SetActive(false);
            }

            m_NpcAni[nIndex].gameObject.SetActive(true);
        
            SetHuman(nIndex, bHuman, strName, emType);
        }

        // The collider is sized for the chosen variant on every call, even while the skeleton is
        // still loading asynchronously.
        m_boxCollider.center = vecCenter;
        m_boxCollider.size = vecSize;
        
        return bCheckLoaded;
    }

    /// <summary>
    /// Gives the shown character to the human or the animal manager pair, sets the animal type,
    /// renames their GameObjects after strName and calls Init_Animal. The marker is then shown only
    /// if AnimationName is Human_Idle, hidden for any other name, and left unchanged when
    /// AnimationName is null.
    /// </summary>
    private void SetHuman(int nIndex, bool bHuman, string strName, Map_Define.emSpineMapAnimalType emType)
    {
        if (bHuman)
        {   // 휴먼 캐릭터
            if (m_cHumanManager != null)
            {
                m_cHumanManager.m_AnimalType = emType;
                m_cHumanManager.enabled = true;
                // Setting name on a component renames its GameObject, so strName HumanCamel gives
                // Spine_HumanCamel.
                m_cHumanManager.name = "Spine_" + strName;

                if (m_cTouchHuman != null)
                {
                    m_cTouchHuman.enabled = true;
                    m_cTouchHuman.name = "Sprite_" + strName;
                    if (map_Exclamation != null)
                    {
                        map_Exclamation.name = "Touch_" + strName;
                    }
                }

                m_cHumanManager.Init_Animal();
            }
        }
        else
        {   // 동물 캐릭터
            if (m_cAnimalManager != null)
            {
                m_cAnimalManager.m_AnimalType = emType;
                m_cAnimalManager.enabled = true;
                m_cAnimalManager.name = "Spine_" + strName;

                if (m_cTouchAnimal != null)
                {
                    m_cTouchAnimal.enabled = true;
                    m_cTouchAnimal.name = "Sprite_" + strName;
                    if (map_Exclamation != null)
                    {
                        map_Exclamation.name = "Touch_" + strName;
                    }
                }

                m_cAnimalManager.Init_Animal();
            }
        }

        // AnimationName is read after Init_Animal has run, so it reflects any animation that call
        // started.
        if(m_NpcAni[nIndex] != null && m_NpcAni[nIndex].AnimationName != null)
        {
            if(m_NpcAni[nIndex].AnimationName.Equals("Human_Idle"))
            {
                if(map_Exclamation != null)
                {
                    map_Exclamation.SetActive(true);
                    // Each time the marker is shown, its own skeleton is reset and track 0
                    // restarts the looping animation named 8.
                    map_Exclamation.GetComponent<SkeletonAnimation>().Reset();
                    map_Exclamation.GetComponent<SkeletonAnimation>().state.ClearTrack(0);
                    map_Exclamation.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "8", true);
                }
            }
            else
            {
                if (map_Exclamation != null)
                {
                    map_Exclamation.SetActive(false);
                }
            }
        }
    }
}
