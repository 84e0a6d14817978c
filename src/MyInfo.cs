/*
 * Holds player-wide session state in one persistent object and acts as the entry point for
 * asset-bundle loading. Event data sits in a private list with add, find, count and
 * texture-clearing helpers, and event points are turned into per-step reward checks and gauge
 * fractions. The Cor* coroutines ask BundleData to check or fetch a bundle and pass the caller's
 * callback through. Where a CFileManger record is needed first, they report 0 to the callback and
 * stop if none exists. The Get* methods read named assets out of bundles whose names BundleDefine
 * builds from indexes. Start must run before m_stUserInfo, m_BossMapNum or the two frame-info
 * objects are relied on, because it creates or replaces them and then sets isCreated.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Reached as Singleton&lt;MyInfo&gt;.Instance. Methods below also call back into that instance, so
/// they share the fields declared here.
/// </summary>
public class MyInfo : Singleton<MyInfo>
{
	/////////////////////////////////////////////////////////////////
#region public variable...
	public delegate void SnapShotRewardReceived();
	public const int FirstSlotIndex = 0;
	/// <summary>
	/// Dress numbering starts here. SelectSlotIndex and PreviewDressIndex default to it, and
	/// IsCostumeUnlock probes the dress right after it, which is 1002.
	/// </summary>
	public const int FirstDressIndex = 1001; 
	public Boolean m_bTitleTouch = false;
	public Boolean m_bTitleHttpOk = false;
	public Boolean isCreated = false;

	public long lHeart = 0;

    public long lGold = 0;
	public long lLuby = 0;

	public mst_MyInfo m_stUserInfo;

	public Dictionary<long, mst_FriendInfo> FriendData = new Dictionary<long, mst_FriendInfo>();

    public Dictionary<string, string> FriendRequest = new Dictionary<string, string>();
    /// <summary>
    /// Filled by LoadPicture, keyed by each friend's strDB_Num, and emptied at the start of
    /// FriendPicture. Dictionary.Add throws if the same key is added twice without a clear in
    /// between.
    /// </summary>
    public Dictionary<string, Texture2D> Friendphoto = new Dictionary<string, Texture2D>();
    public Dictionary<string, Texture2D> UnPlayedFriendphoto = new Dictionary<string, Texture2D>();


	private int m_nResultIndex = 0;

	public int iResult_Index
    {
        get
        {
            return m_nResultIndex;
        }
        set
        {
            m_nResultIndex = value;
        }
    }


	//Event관련 변수	

	private int _nLoginCount = 0;
	private int _nOldStage = 0;

	private string m_sApplicationId = string.Empty;

	private int _nEventPoint = 0;
	/// <summary>
	/// Three steps of STEP_EVENTPOINT reach this cap (3 × 5 = 15), matching reward box indexes 0 to
	/// 2 in IsRewardEventBox.
	/// </summary>
	public static readonly int MAX_EVENTPOINT = 15;
	public static readonly int STEP_EVENTPOINT = 5;

	public int m_nLoginCount
	{
		get 
		{ 
			return _nLoginCount; 
		}
		set 
		{ 
			_nLoginCount = value; 
		}
	}
    public int m_nOldStage
    {
        get
        {
            return _nOldStage;
        }
        set
        {
            _nOldStage = value;
        }
    }
	public string strApplicationId
	{
		get
		{
			return m_sApplicationId;
		}
		set
		{
			m_sApplicationId = value;
		}
	}
	public int	 iEventPoint
	{
		get
		{
			return _nEventPoint;
		}
		set
		{
			_nEventPoint = value;
		}
	}

	private int _nEventCount = 0;
	public int iEventCount
	{
		get
		{
			return _nEventCount;
		}
		set
		{
			_nEventCount = value;
		}
	}

	/// <summary>
	/// Starts as three zeros. The setter swaps in the whole array, so code holding the previous
	/// array reference keeps reading the previous values.
	/// </summary>
	private int[] _nEventPrices = new int[3];
	public int[] iEventPrices
	{
		get
		{
			return _nEventPrices;
		}
		set
		{
			_nEventPrices = value;
		}
	}
	// step btn 0 1 2
	public bool IsRewardEventBox(int index)
	{
		// Box index is ready once points reach (index + 1) × 5. With 10 points, indexes 0 and 1
		// are true and index 2, which needs 15, is false.
		return iEventPoint >= (index + 1) * STEP_EVENTPOINT;
	}
	public float GetEventPointStepGauge(int index)
	{
		// Points already poured into step index, as a fraction of one step. With 7 points, step 1
		// gives (7 − 5) / 5 = 0.4 and step 2 gives −0.6, clamped to 0. Step 0 gives 1.4, because
		// only negative results are clamped.
		int nValue = iEventPoint - index * STEP_EVENTPOINT;
		float fGague = (float)nValue / (float)STEP_EVENTPOINT;
		return fGague > 0 ? fGague : 0;
	}

    private List<mcd_EventInfo> _listEventInfo = new List<mcd_EventInfo>();
    
    /// <summary>
    /// 새로운 이벤트 추가
    /// </summary>
    public void AddEvnetList(mcd_EventInfo data)
    {
        // An entry equal to data under the type's equality is removed first, then data is
        // appended. Re-adding an event therefore moves it to the end instead of storing it twice.
        if (_listEventInfo.Contains(data))
        {
            _listEventInfo.Remove(data);
        }
        _listEventInfo.Add(data);
    }

    /// <summary>
    /// 이벤트에 있는 모든 이미지데이터 삭제
    /// </summary>
    public void DeleteEvnetTitleTextures()
    {
        // Only each entry's title texture reference is dropped; the events stay in the list.
        // DelEventImage performs the same loop.
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return;

        foreach (var data in _listEventInfo)
        {
            data.textureTitle = null;
        }        
    }
    /// <summary>
    /// 이벤트의 타이틀 이미지데이터 있는지 검사
    /// </summary>
    public bool IsEvnetTitleTextures(List<mcd_EventInfo> datas)
    {
        // This emptiness check is on the stored event list, not on datas. With no stored events
        // the answer is false whatever datas holds; otherwise it is true if any entry in datas has
        // a title texture.
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return false;

        foreach (var data in datas)
        {
            if (data.textureTitle != null)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 이벤트리스트에 데이터가 있는가?
    /// </summary>
    public bool ContainsEvent(int index)
    {
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return false;

        // Matches on iEventNum. FindEvent uses the same test and returns the first entry that
        // matches.
        return _listEventInfo.Exists(data => data.iEventNum == index);
    }
    /// <summary>
    /// 찾는 이벤트 인덱스 반환
    /// </summary>
    public mcd_EventInfo FindEvent(int index)
    {
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return null;

        return _listEventInfo.Find(data => data.iEventNum == index);
    }
    /// <summary>
    /// 이벤트 리스트 리턴
    /// </summary>
    public List<mcd_EventInfo> GetEventList()
    {
        // Returns null rather than an empty list when there are no events. Otherwise it hands out
        // the live internal list, so changes made by callers show up here.
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return null;

        return _listEventInfo;
    }
    /// <summary>
    /// 광고 닫을 때 이벤트이미지 모두 삭제
    /// </summary>
    public void DelEventImage()
    {
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return;

        foreach(var data in _listEventInfo)
        {
            data.textureTitle = null;
        }
       
    }
    /// <summary>
    /// 현재 이벤트 갯수 반환
    /// </summary>
    public int GetEventCount()
    {
        int nCount = 0;
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return nCount;

        foreach (var data in _listEventInfo)
        {
            // Only entries not yet at ClearType.Reward are counted. Three events with one already
            // rewarded give 2.
            if (data.emEvnetClear != mcd_EventInfo.ClearType.Reward)
                nCount++;
        }
        return nCount;
    }
    /// <summary>
    /// 이벤트 리스트 모두 삭제
    /// </summary>
    public void ClearEventList()
    {
        if (CRule.IsNullOrEmpty(_listEventInfo))
            return;

        // Leaves the list object in place, so earlier references obtained through GetEventList see
        // it empty.
        _listEventInfo.Clear();
    }


	private int[] _arrEventNo;
	public int[] iArrEventNo
	{
		get
		{
			// An unset or zero-length array is reported as null, so callers need only a null
			// check.
			if(CRule.IsNullOrEmpty(_arrEventNo))
				return null;

			return _arrEventNo;
		}
		set
		{
			_arrEventNo = value;
		}
	}

	private string _strEventPopDesc = string.Empty;
	public string strEventPopDesc
	{
		get
		{
			return _strEventPopDesc;
		}
		set
		{
			_strEventPopDesc = value;
		}
	}

	private int _nEventPopItemIndex = 0;
	public int iEventPopItemIndex
	{
		get
		{
			return _nEventPopItemIndex;
		}
		set
		{
			_nEventPopItemIndex = value;
		}
	}

	private int _nEventPopItemCount = 0;
	public int iEventPopItemCount
	{
		get
		{
			return _nEventPopItemCount;
		}
		set
		{
			_nEventPopItemCount = value;
		}
	}

	private bool _bIsEventPop = false;
	public bool bIsEventPop
	{
		get
		{
			return _bIsEventPop;
		}
		set
		{
			_bIsEventPop = value;
		}
	}

	public mcd_ValentineInfo FindValentineInfo (int eventIndex)
	{
		// Only one valentine record is held; any other event number returns null.
		if(_valentineInfo.iEventNum == eventIndex)
			return _valentineInfo;

		return null;
	}
	public mcd_ValentineInfo _valentineInfo = new mcd_ValentineInfo();

	/// <summary>
	/// Both this object and m_TutorialRewardInfo are replaced with new instances in Start.
	/// References taken before Start ran point to the discarded objects.
	/// </summary>
	public mcd_HellOfFrameInfo m_HellOfFrameInfo = new mcd_HellOfFrameInfo(); // 지옥 쓰레드 일경우
	public mcd_HellOfFrameInfo m_TutorialRewardInfo = new mcd_HellOfFrameInfo(); // 튜토리얼 보상 지급 쓰레드
    
	public bool m_bNormalUpdate = false;

	/// <summary>
	/// Null until Start allocates 15 entries.
	/// </summary>
	public int[] m_BossMapNum;
	
	/////////////////////////////////////////////////////////////////
	
#endregion
	
	/////////////////////////////////////////////////////////////////
	//로컬
#region local variable...

	public emTalkType m_TalkType = emTalkType.Map;
	public emTalkObjectType m_TalkObjectType = emTalkObjectType.Not;

	public emTalkBossType m_TalkBossType = emTalkBossType.BossOne;
	public emTalkManFaceType m_TalkManFaceType = emTalkManFaceType.Normal;

	
	// OS정보
	public String phoneInfo = string.Empty;
	/// <summary>
	/// Stays −1 until Start sets it to 1.
	/// </summary>
	public int myOS = -1;

	public string [] phoneDeviceNum = new string [] {
		"iPhone5",
		"iPhone3",
		"iPhone4"
	};

	//위치정보
	public int numLocation = 1; //북

	//드레스 선택정보
	public int SelectSlotIndex = FirstDressIndex;
	public int PreviewDressIndex = FirstDressIndex;
	public emDressDealType eDressDealType = emDressDealType.Buy;

#endregion

	/////////////////////////////////////////////////////////////////
	
	/////////////////////////////////////////////////////////////////
	//함수
#region function...

	//init
	IEnumerator Start()
	{
		// Runs as a coroutine because Start returns IEnumerator. Every step up to the yield runs
		// in the first frame.
		m_BossMapNum = new int[15];
		
		phoneInfo = SystemInfo.deviceModel;

		myOS = 1;

		Application.targetFrameRate = 60;

		// Created before fHeartRegenTime is set below; reversing the two lines would write to a
		// null reference.
		m_stUserInfo = new mst_MyInfo();

		// Keeps this object alive across scene loads, so the state held here survives scene
		// changes.
		DontDestroyOnLoad(this);
		m_stUserInfo.fHeartRegenTime = 1800f;
		isCreated = true;

		// Replaces the instances made by the field initialisers with fresh ones.
		m_HellOfFrameInfo = new mcd_HellOfFrameInfo();
		m_TutorialRewardInfo = new mcd_HellOfFrameInfo();

		// Yields a single frame and then ends.
		yield return 0;
    }
    
	public bool IsCostumeUnlock
	{
		get
		{
			// The getter has a side effect: if slot dress 1002 exists in CFileManger, it first
			// writes the unlocked flag to MyPlayerPrefManager. It then returns the stored flag, so
			// once written the flag stays true even if that dress later disappears.
			if (SingletonNotCreate<CFileManger>.Instance.ExistsCostumeSlotDress(MyInfo.FirstDressIndex + 1))
				Singleton<MyPlayerPrefManager>.Instance.Set_IsCostumeUnlock(true);

			return Singleton<MyPlayerPrefManager>.Instance.Get_IsCostumeUnlock();
		}
		set
		{
			Singleton<MyPlayerPrefManager>.Instance.Set_IsCostumeUnlock(value);
		}
	}

	/////////////////////////////////////////////////////////////////
    //CAssetBundleManager

	private GameObject _currentCharacterOriginal;
	private GameObject _currentCharacterPreview;
	private GameObject _currentCharacterFace;
	private GameObject _currentCharacterMapFace;
	private GameObject _currentSnapShot;
    
    public GameObject CurrentCharacterOriginal  // 커스럼에서도 사용중!
    {
        get
        {
			// Nothing is cached. Each read looks up the currently selected character number in
			// CAssetBundleManager and fetches the prefab from that character's bundle, so the
			// result follows selection changes.
			return GetCharacterOriginal (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSelectCharacter);
        }
    }
    public GameObject CurrentCharacterPreview
    {
        get
        {
			return GetCharacterPreview (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSelectCharacter);
        }
    }
    public GameObject CurrentCharacterFace
    {
        get
        {
			return GetCharacterFace (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSelectCharacter);
        }
    }
    public GameObject CurrentCharacterMapFace
    {
        get
        {
			return GetCharacterMapFace (SingletonNotCreate<CAssetBundleManager>.Instance.m_nSelectCharacter);
        }
    }
    public GameObject CurrentSnapShot
    {
        get
        {
			// Uses m_nSnapShotIndex as the snapshot number, going through the same
			// resource-or-bundle choice as GetSnapShotBundle.
			return GetSnapShotBundle (m_nSnapShotIndex);
        }
    }

	
	/// <summary>
    /// 카카오 캐릭터 리소스 가져오기 (SkeletonDataAsset)
    /// </summary>
	public SkeletonDataAsset GetKakaoCharacterSkeletonDataAsset(string strName)
	{		
		// Unlike the other character getters, this takes an asset name and always reads from the
		// currently selected character's bundle, not from a dress index passed in.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<SkeletonDataAsset>(strName, BundleDefine.GetCharacterBundleName(SingletonNotCreate<CAssetBundleManager>.Instance.m_nSelectCharacter));
	}

    /// <summary>
    /// 카카오 캐릭터 리소스 가져오기 (Original)
    /// </summary>
    public GameObject GetKakaoCharacterOriginal(int dressIndex)
    {
		// Same asset name and bundle as GetCharacterOriginal for the same index, so both return
		// the same object. The Preview, Face and MapFace pairs below follow the same rule.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterOriginal", BundleDefine.GetCharacterBundleName(dressIndex));
    }
	public GameObject GetCharacterOriginal(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterOriginal", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	/// <summary>
	/// 카카오 캐릭터 리소스 가져오기 (Preview)
	/// </summary>
	public GameObject GetKakaoCharacterPreview(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterPreview", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	public GameObject GetCharacterPreview(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterPreview", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	/// <summary>
	/// 카카오 캐릭터 리소스 가져오기 (Face)
	/// </summary>
	public GameObject GetKakaoCharacterFace(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterFace", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	public GameObject GetCharacterFace(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterFace", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	/// <summary>
	/// 카카오 캐릭터 리소스 가져오기 (MapFace)
	/// </summary>
	public GameObject GetKakaoCharacterMapFace(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterMapFace", BundleDefine.GetCharacterBundleName(dressIndex));
	}
	public GameObject GetCharacterMapFace(int dressIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_CharacterMapFace", BundleDefine.GetCharacterBundleName(dressIndex));
	}



	/// <summary>
	/// 캐릭터 클릭 시 호출!!!
	/// </summary>
	public IEnumerator CorCharacter (int dressIndex, CMethod.FunctionInt callback = null) 
	{
		// Yields until BundleData finishes checking that dress's bundle and forwards callback.
		// CorKakaoCharacter starts exactly the same check.
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckKakaoCharacterBundle (dressIndex, callback));
	}

	/// <summary>
	/// 스킨 코스트럼 번들 요청!
	/// </summary>
	/// <param name="dressIndex">Dress index.</param>	
	public IEnumerator CorKakaoCharacter (int dressIndex, CMethod.FunctionInt callback = null) 
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckKakaoCharacterBundle (dressIndex, callback));
	}
	/////////////////////////////////////////////////////////////////
	
	//CSnapshot	
	public IEnumerator CorSnapShot (int index, CMethod.FunctionInt callback)
	{
		// Looks up the snapshot record first. If none exists, the callback gets 0 and no bundle
		// work starts.
		CFileManger.mcd_SnapshotBundle snapshotData = SingletonNotCreate<CFileManger>.Instance.FindSnapShotBundle(index);
		
		//번들데이터가 없을 경우 리턴
		if(snapshotData == null)
		{
			if (callback != null)
				callback(0);
			yield break;
		}
		
		// Requires m_nCurrentSnapShotBundleVersion to have an entry at index. A version of 0 or
		// less means the snapshot comes from built-in resources (CheckSnapShotResource); a
		// positive version means the downloadable bundle. Both calls are given the record's
		// iSnapShotNumber, not index.
		if (Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[index] <= 0)
		{
			yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckSnapShotResource(snapshotData.iSnapShotNumber, callback));
		}
		else
		{
			yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckSnapShotBundle(snapshotData.iSnapShotNumber, callback));
		}
		
	}
	
	public GameObject GetSnapShotBundle(int index)
	{
		CFileManger.mcd_SnapshotBundle snapshotData = SingletonNotCreate<CFileManger>.Instance.FindSnapShotBundle(index);
		
		//번들데이터가 없을 경우 리턴
		if(snapshotData == null)
			return null;
		
		// Must make the same version choice as CorSnapShot. Otherwise the asset would be read from
		// a source that was never checked, for example asking the bundle for "Prefab_Snapshot"
		// when only the resource copy was prepared.
		if (Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion[index] <= 0)
		{
			return SingletonNotCreate<BundleData>.Instance.GetResourceBundleData<GameObject>("Prefab_Snapshot");
		}
		else
		{
			return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Snapshot", BundleDefine.GetSnapshotBundleName(index));
		}
	}
	


	/////////////////////////////////////////////////////////////////
	//CEventContentManager.cs//이벤트 에셋번들	
	
    
	public IEnumerator CorEventContent (int eventindex, CMethod.FunctionInt callback)
	{
		// No CFileManger lookup here, unlike CorTheme or CorStory; the event index goes straight
		// to BundleData.
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckEventContentBundle(eventindex, callback));
	}
	
	public GameObject GetEventContentBundle(int eventIndex)
	{		
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_EventContent", BundleDefine.GetEventContentBundleName(eventIndex));
	}
	

	/////////////////////////////////////////////////////////////////
	
	
	//CMainSceneManager//테마 리소스 로드 및 참고	
	public Texture GetThemeBundleTextureMap(int MapIndex, int themeIndex)
	{
		// The asset name comes from the map index and the bundle name from the theme index. Pair
		// this with GetThemeIndex(MapIndex) to pick the right bundle.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Texture>(BundleDefine.GetThemeMapName(MapIndex), BundleDefine.GetThemeBundleName(themeIndex));
	}
	
	/////////////////////////////////////////////////////////////////
	//CInfiniteManager//무한 에셋번들 가져오기	
	public Texture GetInfiniteTexture(string strName)
	{
		// Always reads from theme bundle 1, whatever theme is current.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Texture>(strName, BundleDefine.GetThemeBundleName(1));
	}
	
	
	
	/////////////////////////////////////////////////////////////////
		
	//CStoryManager//테마 리소스 가져오기	
	public AudioClip GetThemeBundleBGM(int themeIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<AudioClip>(BundleDefine.GetThemeBGMName(themeIndex), BundleDefine.GetThemeBundleName(themeIndex));
	}
	
	public Sprite[] GetThemeBundleInGameTheme(int themeIndex)
	{
		// Returns every Sprite stored under that name in the theme bundle, not just one.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleDataAll<Sprite>(BundleDefine.GetThemeInGameSpriteName(themeIndex), BundleDefine.GetThemeBundleName(themeIndex));
	}
	
	public int GetThemeIndex (int nMapIndex)
	{
		// Maps are grouped into themes in consecutive runs: 1–3 → 1, 4–6 → 2, 7–10 → 3, 11–13 → 4,
		// 14–17 → 5 and 18–24 → 6. For example, map 9 gives theme 3. Any value outside 1–24,
		// including 0 and negatives, falls through to theme 1.
		int nThemeIndex = 1;
		switch(nMapIndex)
		{
		case 1:case 2:case 3: return nThemeIndex = 1; //fairy tale
		case 4:case 5:case 6: return nThemeIndex = 2; //magical girl
		case 7:case 8:case 9: case 10: return nThemeIndex = 3; //time_machine
		case 11:case 12: case 13: return nThemeIndex = 4; //magical girl2
		case 14:case 15:case 16: case 17: return nThemeIndex = 5; //sky
		case 18: case 19: case 20: case 21: case 22: case 23: case 24: return nThemeIndex = 6; //space
		}
		return nThemeIndex;
	}

	public IEnumerator CorTheme(int themeIndex, CMethod.FunctionInt callback)
	{
		// A missing theme record reports 0 to the callback and stops. Otherwise the record's
		// iIndex, not the requested number, is handed to CheckThemeBundle.
		CFileManger.mcd_ThemeBundle themeData = SingletonNotCreate<CFileManger>.Instance.FindTheme(themeIndex);

		//번들데이터가 없을 경우 리턴
		if(themeData == null)
		{
			if (callback != null)
				callback(0);
			yield break;
		}
		
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckThemeBundle(themeData.iIndex, callback));
	}

	//CDiaryManager//스토리북 번들 인덱스 설정
	public void Set_StoryIndex (int nIndex)
    {        
        // Only even inputs 2 to 12 change anything. Each sets the story-book bundle (input / 2)
        // and the starting book index: 2 → 0, 4 → 3, 6 → 6, 8 → 9, 10 → 13, 12 → 17. Any other
        // input leaves the two CMainSceneManager fields as they were.
        if (nIndex == 2)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 1;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 0;
        }
        else if (nIndex == 4)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 2;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 3;
        }
        else if (nIndex == 6)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 3;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 6;
        }
        else if (nIndex == 8)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 4;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 9;
        }
        else if (nIndex == 10)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 5;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 13;
        }
        else if (nIndex == 12)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_BundleIndex = 6;
            SingletonNotCreate<CMainSceneManager>.Instance.storyBook_Index = 17;
        }
	}
	



	/////////////////////////////////////////////////////////////////
	//CPopupManager 컷씬 에셋번들
	public int GetBossFaceBundleIndex(int nBossFaceIndex)
	{
		// Boss faces 0–2 share bundle 1, then pairs share a bundle: 3–4 → 2, 5–6 → 3, 7–8 → 4,
		// 9–10 → 5, 11–12 → 6. For example, face 8 gives bundle 4. Any other number falls back to
		// bundle 1.
		int bossfaceBundleIndex = 1;
		switch (nBossFaceIndex) 
		{//컷씬에 들어가야할 보스얼굴
		case 0:
		case 1:
		case 2:
			bossfaceBundleIndex = 1;
			break;
		case 3:
		case 4:
			bossfaceBundleIndex = 2;
			break;
		case 5:
		case 6:
			bossfaceBundleIndex = 3;
			break;
		case 7:
		case 8:
			bossfaceBundleIndex = 4;
			break;
		case 9:
		case 10:
			bossfaceBundleIndex = 5;
			break;
		case 11:
		case 12:
			bossfaceBundleIndex = 6;
			break;
		default:
			bossfaceBundleIndex = 1;
			break;
		}
		return bossfaceBundleIndex;
	}

	//번들 로드
    public SimpleSpritePacker.SPInstance GetBossFaceBundleSPInstance(int bossfaceIndex, int bossfaceBundleIndex)
    {
		// The two indexes are independent here. The bundle index is expected to come from
		// GetBossFaceBundleIndex for the same face, otherwise the named asset is looked up in the
		// wrong bundle.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<SimpleSpritePacker.SPInstance>(BundleDefine.GetBossFaceName(bossfaceIndex), BundleDefine.GetBossFaceBundleName(bossfaceBundleIndex));
    }

	/// <summary>
	/// 컷씬 캐릭터 얼굴 번들 요청
	/// </summary>
	public IEnumerator CorBossFace (int BossFaceIndex, CMethod.FunctionInt callback)
	{
		// Follows the same pattern as CorTheme: no record means callback(0) and stop; otherwise
		// the record's iIndex is checked.
		CFileManger.mcd_BossFaceBundle bossfaceData = SingletonNotCreate<CFileManger>.Instance.FindBossFace(BossFaceIndex);
		
		//번들데이터가 없을 경우 리턴
		if(bossfaceData == null)
		{
			if (callback != null)
				callback(0);
			yield break;
		}
		
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckBossFaceBundle(bossfaceData.iIndex, callback));
	}
	
	/////////////////////////////////////////////////////////////////
	
	//CStoryManager//스토리 에셋번들 참고	
	public  Texture GetStoryBundleTexture(int storyIndex, int storyBundleIndex)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Texture>(BundleDefine.GetStoryName(storyIndex), BundleDefine.GetStoryBundleName(storyBundleIndex));
	}
	
	public IEnumerator CorStory (int storyIndex, CMethod.FunctionInt callback)
	{
		// A missing story record reports 0 to the callback. Note that GetStoryBundleTexture needs
		// a separate story bundle index, which Set_StoryIndex stores on CMainSceneManager.
		CFileManger.mcd_StoryBundle storyData = SingletonNotCreate<CFileManger>.Instance.FindStory(storyIndex);
		
		//번들데이터가 없을 경우 리턴
		if(storyData == null)
		{
			if (callback != null)
				callback(0);
			yield break;
		}
		
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckStoryBundle(storyData.iIndex, callback));
	}
	
	
	/////////////////////////////////////////////////////////////////
	
	//CSoundManager	
	public GameObject GetSoundsBundle(emSoundType mType)
	{
		// Game and Infinity each have their own manager prefab. Every other emSoundType value gets
		// the map sound manager, and all three come from the same sounds bundle.
		if (mType == emSoundType.Game)
				return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("GameSoundManager", "android_bundle_sounds.unity3d");
		else if (mType == emSoundType.Infinity)
				return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("InfinityGameSoundManager", "android_bundle_sounds.unity3d");
		else
				return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("MapSoundManager", "android_bundle_sounds.unity3d");
	}
	
	public AudioClip GetSoundsBundleAudioClip(string strName)
	{
		// Reads from the same sounds bundle as GetSoundsBundle, so it depends on that bundle
		// already being prepared, for example through CorSounds.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<AudioClip>(strName, "android_bundle_sounds.unity3d");
	}
	
	public IEnumerator CorTexts (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckTextsBundle(callback));
	}

	public IEnumerator CorSounds (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckSoundsBundle(callback));
	}


	/////////////////////////////////////////////////////////////////
	
	//CGetCostumeSENManager//튜토리얼
	public Texture2D GetTemplateBundleTexture(string strName)
	{
		// Tutorial textures share one template bundle. CorTemplate is the matching check.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Texture2D>(strName, "android_bundle_template.unity3d");
	}
	
	public IEnumerator CorTemplate (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckTemplateBundle(callback));
	}
	
    
		
	/////////////////////////////////////////////////////////////////
	//PopupResult 여기서 스파인 로드
	public SkeletonDataAsset GetSpineBundleSkeletonData(string strName)
	{
		// The three spine getters read from one spines bundle, and CorSpine is its check.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<SkeletonDataAsset>(strName, "android_bundle_spines.unity3d");
	}
	
	public GameObject GetSpineBundleGameObject(string strName)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>(strName, "android_bundle_spines.unity3d");
	}
	
	public GameObject GetSpineManagerBundle()
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("SpineManager", "android_bundle_spines.unity3d");
	}
	
	

	public GameObject GetPrefabInGameSkin (int nSkinNum)
	{
		// The skin number goes into the asset name as-is but is shifted by one for the theme
		// bundle. Skin 2 reads "preSkinInGame2" from theme bundle 3.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("preSkinInGame"+nSkinNum, "android_bundle_theme_"+(nSkinNum+1)+".unity3d");
	}

	public IEnumerator CorSpine(CMethod.FunctionInt callback)
    {
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckSpineBundle(callback));
    }
	
	/////////////////////////////////////////////////////////////////
	
	public IEnumerator CorFonts (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckFontsBundle(callback));
	}
	
	/////////////////////////////////////////////////////////////////
	//CTactileManager.cs, CCrumpleManager.cs, CEraseManager.cs
	//, CHitManager.cs, CMagicVesselManager.cs, CRainbowStickerManager.cs, CStickerManager.cs
	
	public IEnumerator CorStageAsset(CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckStageAssetBundle(callback));
	}
	
	
	/////////////////////////////////////////////////////////////////
	// CPrologManager
	public GameObject GetPrologBundle()
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<GameObject>("Prefab_Skeleton_Prolog", "android_bundle_prolog.unity3d");
	}

	public IEnumerator CorProlog (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckPrologBundle(callback));
	}
	
	/////////////////////////////////////////////////////////////////
	// CStageManager
	public TextAsset GetStageInfoBundle (int stageInfoNum)
	{	
		// Stage info and stage play text assets live in the same stage bundle and differ only by
		// asset name. CorStage checks that bundle.
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<TextAsset>(BundleDefine.GetStageInfoName(stageInfoNum), BundleDefine.GetStageBundleName());
	}
	
	public TextAsset GetStagePlayBundle (int stagePlayNum)
	{
		return SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<TextAsset>(BundleDefine.GetStagePlayName(stagePlayNum), BundleDefine.GetStageBundleName());
	}
	
	public IEnumerator CorStage (CMethod.FunctionInt callback)
	{
		yield return StartCoroutine (SingletonNotCreate<BundleData>.Instance.CheckStageBundle(callback));
	}
	
	/////////////////////////////////////////////////////////////////


	
	public bool IsEventActive (int index)
	{
		mcd_EventInfo eInfo = FindEvent(index);

		if(eInfo == null)
			return false;
		// Remaining time is the event's end time minus the scene manager's current time. The event
		// is active only when time is left and its clear state is still None. For example, an end
		// time of 1000 and a current time of 900 leave 100, which counts as active unless the
		// event was cleared. A missing event is never active.
		int nLeftTime = eInfo.iEventTime - SingletonNotCreate<CMainSceneManager>.Instance.getNowTime();
		return nLeftTime > 0 ? eInfo.emEvnetClear == mcd_EventInfo.ClearType.None ? true : false : false;
	}


	/////////////////////////////////////////////////////////////////
	
	public void Set_Label(String mStr)
	{

	}
	/////////////////////////////////////////////////////////////////

    public Boolean isOnline = true;
	
	public IEnumerator courutineFriendData()
	{
        yield return StartCoroutine(FriendPicture());
    }
    
    IEnumerator FriendPicture()
    {
        // Clears the friend photo cache before anything else. The title-scene branch then finishes
        // the loading bar, waits 0.1 s and swaps it for the touch prompt.
        Friendphoto.Clear();

        //예외 처리 안해주면 첫 번째 타이틀로  
        if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
        {
            SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1f);

            yield return new WaitForSeconds(0.1f);

            SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
            SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
        }
    }

    IEnumerator LoadPicture()
    {
        // Reads each played friend's cached photo from local storage, using the path built by
        // pathForDocumentsFile. Files that fail to load are skipped, so the dictionary can hold
        // fewer entries than the friend list.
        foreach (CFileManger.mcd_FacebookUserInfo info in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
        {
            string savePath = pathForDocumentsFile(info.strDB_Num + ".jpg");
            WWW www = new WWW("file://" + savePath);
            yield return www;

            if (www.isDone)
            {
                if (www.error == null)
                {
                    // The 128 × 128 size is only a starting size; Texture2D.LoadImage resizes the
                    // texture to the decoded image.
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    tex.LoadImage(www.bytes);            
                    Friendphoto.Add(info.strDB_Num, tex);
                }
            }            
        }
    }

	public void MoveMapScene()
	{
		// Resets the stored prolog flag to 0 through the encrypted player-prefs helper before the
		// title root is removed.
		CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, 0);
		// The title's touch moves on to the map: the title root kept over the switch (SceneManager.SwitchScene) goes here.
		GameObject tmpTitle = GameObject.Find(SceneManager.m_strFindTitleObj);
		if (tmpTitle != null)
			UnityEngine.Object.Destroy(tmpTitle);
	}
    
    public string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS, the last five characters of dataPath are cut and then everything after the
            // last '/' is dropped, which leaves the folder above the app bundle. For example,
            // ".../X/App.app/Data" becomes ".../X/App.app", then ".../X", and the file lands in
            // ".../X/Documents/filename".
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return System.IO.Path.Combine(System.IO.Path.Combine(path, "Documents/"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android uses the writable persistent data folder. Every other platform, including
            // the editor, uses a downloadPic folder under dataPath.
            return Application.persistentDataPath + "/" + filename;
        }
        else
        {
            return Application.dataPath + "/downloadPic/" + filename;
        }
    }


	public bool Check_CostumeTutorial (int nMaxStage, bool isMaxSmall)
	{
		bool ret = false;
		// Stage numbers of 0 or less are treated as stage 1 so that the nMaxStage − 1 index is
		// never negative. listStageMapInfo must still hold at least five entries, because index 4
		// is always read.
		if(nMaxStage<=0)
		{
			nMaxStage = 1;
		}
		if(isMaxSmall)
		{
			if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage-1].iLine_Number < 5 &&
			   CFileManger.mcd_userInfo.iCoustume_Tutorial == 0 &&
			   SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[4].iStage_ClearCount>0
			   )
			{
				ret = true;
			}
		}
		else
		{
			if(
				SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage-1].iLine_Number >= 5 &&
				CFileManger.mcd_userInfo.iCoustume_Tutorial == 0 &&
				SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[4].iStage_ClearCount>0
				)
			{
				ret = true;
			}
		}
		
		return ret;
	}
	
	public bool Check_CostumeBuyTab (int nMaxStage)
	{
		bool ret = false;
		if(nMaxStage<=0)
		{
			nMaxStage = 1;
		}
		if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nMaxStage-1].iLine_Number >= 5
			&& SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[4].iStage_ClearCount>0) 
		{
			ret = true;
		}
		
		// This check runs even when ret is already true, so the IsCostumeUnlock getter's side
		// effect, writing the unlock flag, happens on every call.
		if(Singleton<MyInfo>.Instance.IsCostumeUnlock)
		{
			ret = true;
		}
		
		return ret;
	}
	
	private void Init_MapCamera ()
	{
		// Passes straight through to the map UI manager, which owns the camera setup.
		SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();
		
	}
	

	public int NgetNowTime()
	{
		// Whole seconds since 1970-01-01 UTC, truncated to int.
		return (int)(System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}
	public float FgetNowTime()
	{
		// Same count as a float. At today's magnitudes, float steps are 128 seconds apart, so this
		// value is coarse compared with NgetNowTime.
		return (float)(System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}
	public string GetGradeName(int nGrade)
	{
		// Grades 1 to 10 map to ID_Grade_1 through ID_Grade_10. Every other value, including 0 and
		// negatives, gets ID_Grade_100.
		string str = CLocalizeManager.GetLocalizeText("ID_Grade_100");
		switch (nGrade)
		{
		case 1:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_1");
			break;
		case 2:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_2");
			break;
		case 3:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_3");
			break;
		case 4:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_4");
			break;
		case 5:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_5");
			break;
		case 6:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_6");
			break;
		case 7:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_7");
			break;
		case 8:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_8");
			break;
		case 9:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_9");
			break;
		case 10:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_10");
			break;
		default:
			str = CLocalizeManager.GetLocalizeText("ID_Grade_100");
			break;
		}
		return str;
	}
	/// <summary>
	/// 광고에서 보상지급받은 이미지가 호루라기 보상인지?
	/// </summary>
	public int m_nSnapShotShareReward = 0;
	/// <summary>
	/// 스냅샷 리워드 받았을 때 호출 이벤트
	/// </summary>
	public SnapShotRewardReceived SnapShotRewardReceiveEvent;
	/// <summary>
	/// 최신 스냅샷 창에 사용된 번들 버전
	/// </summary>
	public int[] m_nCurrentSnapShotBundleVersion;
	/// <summary>
	/// 스냅샷 첫번째 아이템 인덱스
	/// </summary>
	public int m_nSnapShotIndex = 1;
	/// <summary>
	/// 스냅샷 총 탭의 수
	/// </summary>
	public int m_nSnapShotTotalCount = 3;

	/// <summary>
	/// 각 탭의 보상 아이템 개수
	/// </summary>
	public int m_nSnapShotRewardItemCount = 0;

	/// <summary>
	/// 각 탭의 보상 아이템 타입
	/// </summary>
	public int m_nSnapShotRewardItemType = 501;

#endregion
}
