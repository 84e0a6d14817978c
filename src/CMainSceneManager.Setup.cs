/*
 * Sets up the main scene manager and provides its shared UI helpers. Awake resets the session
 * flags. Start builds the settings record from stored player preferences, touches the other
 * singletons, and launches a coroutine. That coroutine waits for the file manager, starts the CDN
 * step, plays the intro, sizes the top camera and starts the first scene. Most settings changes
 * write the preference store first and then mirror the value into m_stSetup, so both stay in step.
 * The label helpers apply localized fonts and sizes, and the popup, indicator and effect helpers
 * each load a prefab from Resources on demand and keep at most one live instance in a field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager> {
	/// <summary>
	/// Only the two web player platforms change the wheel factor; on any other platform the scroll
	/// view keeps the factor it already has. The macOS value of 0.01 is fifty times smaller than
	/// the Windows value of 0.5.
	/// </summary>
	public void Set_ScrollWheelSpeed(UIScrollView mScroll)
	{
		if(Application.platform == RuntimePlatform.OSXWebPlayer)
			mScroll.scrollWheelFactor = 0.01f;
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer)
			mScroll.scrollWheelFactor = 0.5f;
	}

	/// <summary>
	/// Applies the same platform rule as Set_ScrollWheelSpeed to the reuse scroll view type, so a
	/// changed factor has to be changed in both methods.
	/// </summary>
	public void Set_ReuseScrollWheelSpeed(UIReuseScrollView mScroll)
	{
		if(Application.platform == RuntimePlatform.OSXWebPlayer)
			mScroll.scrollWheelFactor = 0.01f;
		else if(Application.platform == RuntimePlatform.WindowsWebPlayer)
			mScroll.scrollWheelFactor = 0.5f;
	}
	//비트맵 폰트
	public void CommonTextShadowLabel(UILabelShadow label, string strMSG, LocalizeLabelData mTextData)
	{
		// A Size or Spacing of 1000 or more leaves the label's own value untouched: Size 24 sets
		// the font size to 24, while Size 1000 keeps whatever the label already had.
		int iOrgSize = mTextData.Size;
		int iOrgSpacing = mTextData.Spacing;

		// The shadow label always switches to the localize manager's dynamic font before the text
		// is set, whatever the language or bundle state.
		label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
		label.text = strMSG;

		if(iOrgSize < 1000)
			label.fontSize = iOrgSize;
		if(iOrgSpacing < 1000)
			label.spacingX = iOrgSpacing;
	}

	public void Show_LabelBMLevel(UILabel label, string strMsg, LocalizeLabelData mTextData)
	{
		// The level bitmap font is applied only in asset-bundle mode. For Korean it also needs the
		// Korean bundle entry to have a font version above zero, while any other language takes
		// the font unconditionally. Without bundles the label keeps its existing font and only its
		// text, size and spacing change.
		int iOrgSize = mTextData.Size;
		int iOrgSpacing = mTextData.Spacing;
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle) {
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage == (int)emLanguage.emLanguage_kr){
				// listAssetBundle is indexed by the language enum value, so it must have an entry
				// at the Korean index whenever Korean is the active language.
				if(SingletonNotCreate<CFileManger>.Instance.listAssetBundle[(int)emLanguage.emLanguage_kr].iFontVer > 0)
					label.bitmapFont = Singleton<CLocalizeManager>.Instance.BMFontLevel;
			}else {
				label.bitmapFont = Singleton<CLocalizeManager>.Instance.BMFontLevel;
			}
		}
		label.text = strMsg;

		if(iOrgSize < 1000)
			label.fontSize = iOrgSize;
		if(iOrgSpacing < 1000)
			label.spacingX = iOrgSpacing;
	}

	public void Show_LabelBMShop(UILabel label, string strMsg, LocalizeLabelData mTextData)
	{
		// Unlike the level variant, this check ignores the language. It asks the file manager for
		// its current bundle entry and applies the shop bitmap font only when that entry exists
		// and its font version is above zero.
		int iOrgSize = mTextData.Size;
		int iOrgSpacing = mTextData.Spacing;
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle) {
			var mMultiLine = SingletonNotCreate<CFileManger>.Instance.GetAssetBungle();
			if(mMultiLine!=null && mMultiLine.iFontVer > 0) { //있으면...
				label.bitmapFont = Singleton<CLocalizeManager>.Instance.BMFontShop;
			}
		}
		label.text = strMsg;

		if(iOrgSize < 1000)
			label.fontSize = iOrgSize;
		if(iOrgSpacing < 1000)
			label.spacingX = iOrgSpacing;
	}
	
	public void AIFontSelect(UILabel label, emWhereFontSet where)
	{
		label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
	}

	public void AIFontSelectOfIndex(UILabel label, int nIndex)
	{
		label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
	}

	/// <summary>
	/// Fonts are switched only when both text mesh fonts are loaded, so a half-loaded pair leaves
	/// the label's current fonts in place instead of passing one null font to SetFont.
	/// </summary>
	public void AIFontSelectOfIndex(UGUI_CustomText label, int nIndex)
	{
		if(Singleton<CLocalizeManager>.Instance.TextMeshFont != null && Singleton<CLocalizeManager>.Instance.TextMeshFontB != null)
			label.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB);
	}

	//feedUI 타이틀 저장 (다른 프리팹에도 계속 한개의 타이틀을 사용할 수 있도록 제작함)
	public GameObject PrefabSkeletonTitle{
		get{ return PrefabSkeleton_Title; }
		set{ PrefabSkeleton_Title = value; }
	}

	//유저 닉네임
	public string strUserNickName
	{
		get { return m_strUserNickName; }
		set { m_strUserNickName = value; }
	}
	
	//다운로드 업데이트 저장
	public string strUpdateText
	{
		get { return m_strUpdateText; }
		set { m_strUpdateText = value; }
	}

	//다운로드 업데이트 저장
	public string strDataCheckText           
	{
		get { return m_strDataCheckText; }
		set { m_strDataCheckText = value; }
	}

	/// <summary>
	/// Runs before Start. It keeps the screen from sleeping, fixes the session to the real test
	/// mode with in-app purchase on and data choice 0, and clears the chat and attendance state.
	/// </summary>
	private void Awake() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		m_emTestMode = emTestMode.REAL; //테스트(인앱 테스트 필요 없음)
		
		m_bOnINAPP = true;
		m_nDataChoice = 0; //현재는 실서버에 계속 붙는다.
		switch(_emBundleState)
		{
			case BundleAddressState.DevTest :
				break;
			case BundleAddressState.QAReal :
				break;
		}
		
		m_ListFanPage.Add("https://www.facebook.com/pages/Example-Fan-Page/0000000000000000");
		
		m_bCheckBossChat = false;
		m_bShowBossChat = false;
		m_bShowShocutChat = false;
		m_nShowAttendPopup = 1; //0 off
		m_nAttendCount = 0;
		// The prolog flag is read through CEncPlayerPreData with a default of 1, so when no value
		// has been stored yet the prolog flag reads as 1.
		m_nPrologShow = CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, 1);
		if(m_bGrowMobile) {
			GrowMobileSDK.reportOpen();
		}
		
		// Every map material flag starts true; an empty array leaves the loop with nothing to do.
		for(int i = 0; i < m_bLoadMapMat.Length; i++) {
			m_bLoadMapMat[i] = true;
		}
	}

	/// <summary>
	/// Each call reads the singleton's Instance and discards the ToString result, so the only
	/// effect is whatever resolving Instance does. The file manager is resolved first, and
	/// Play_DraveLioound later polls its m_bFinishStart flag.
	/// </summary>
	private void CreateSingleton()
	{
		SingletonNotCreate<CFileManger>.Instance.ToString();
		
		Singleton<MyGameInfo>.Instance.ToString();
		Singleton<MyInfo>.Instance.ToString();
		Singleton<CGameCenterManager>.Instance.ToString();
		
		Singleton<CDataManager>.Instance.ToString();
		Singleton<CWWWManager>.Instance.ToString();
	}

	/// <summary>
	/// Order matters here. m_stSetup must exist before Init_Setup fills it, and the bundle list is
	/// reset to empty before anything adds to it. The intro coroutine starts last, after the
	/// singletons have been touched.
	/// </summary>
	void Start() {
		string strCurrenttime = System.DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss");

		m_stSetup = new mst_Setup();
		
		g_BundleInfoList = new System.Collections.Generic.List<Map_Define.stBundleInfo>();
		
		Init_Setup();
		CreateSingleton();
		StartCoroutine(Play_DraveLioound());
	}

	/// <summary>
	/// Records the current screen size in m_iOrgWidth and m_iOrgHeight, then sizes the top camera
	/// for the detected screen type.
	/// </summary>
	void Resize() {		
		m_iOrgWidth = Screen.width;
		m_iOrgHeight = Screen.height;
		float aspect = (float)m_iOrgHeight/(float)m_iOrgWidth;
		Set_TopCameraSize();
	}
	
	/// <summary>
	/// Maps the screen manager's detected screen type to an orthographic size for the top camera:
	/// Screen16x9 gives 1.0 and Screen4x3 gives 0.75, for example. A type not listed leaves the
	/// camera size unchanged.
	/// </summary>
	void Set_TopCameraSize()
	{
		if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x9)
			m_TopCamera.orthographicSize = 1.0f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen16x10)
			m_TopCamera.orthographicSize = 0.9f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen3x2)
			m_TopCamera.orthographicSize = 0.84f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen4x3)
			m_TopCamera.orthographicSize = 0.75f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen782x480)
			m_TopCamera.orthographicSize = 0.9f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen5x3)
			m_TopCamera.orthographicSize = 0.94f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen71x40)
			m_TopCamera.orthographicSize = 0.995f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1776)
			m_TopCamera.orthographicSize = 0.92f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen74x45)
			m_TopCamera.orthographicSize = 0.92f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1080x1803)
			m_TopCamera.orthographicSize = 0.935f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen800x1205)
			m_TopCamera.orthographicSize = 0.84f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1200x1824)
			m_TopCamera.orthographicSize = 0.855f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1440x2392)
			m_TopCamera.orthographicSize = 0.931f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen8x5)
			m_TopCamera.orthographicSize = 0.9f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen80x47)
			m_TopCamera.orthographicSize = 0.955f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1184x768)
			m_TopCamera.orthographicSize = 0.866f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1232x800)
			m_TopCamera.orthographicSize = 0.864f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1532x2560)
			m_TopCamera.orthographicSize = 0.937f;
		else if (CScreenManager.Instance.m_ScreenType == emScreen.Screen1920x1128)
			m_TopCamera.orthographicSize = 0.86f;
	}

	/// <summary>
	/// Raises m_bTouchUGUI and clears it 0.5 seconds later. A second call inside that window queues
	/// a second clear, but the first one still fires on its own schedule.
	/// </summary>
	public void Set_TouchUGUI()
	{
		m_bTouchUGUI = true;
		// Invoke finds the method by its string name, so renaming Init_TouchUGUI without updating
		// this string means the flag is never cleared.
		Invoke("Init_TouchUGUI", 0.5f);
	}

	void Init_TouchUGUI()
	{
		m_bTouchUGUI = false;
	}
	
	public bool Get_FristLoginOk() //서버 로그인 처음
	{
		// Returns true only when the stored first-login value equals 1; a missing key reads as 0
		// and gives false.
		if(CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstLoginOk, 0) == 1) {
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Turns on the video mesh, starts playback and hooks OnEnd. Any exception, such as a null
	/// m_objVideo after OnEnd or Close_Video, is logged and reported as false rather than thrown.
	/// </summary>
	public bool Show_Movie() {
		bool bSuccess = false;
		try {
			Debug.Log("devTest Show_Movie1");
			m_objVideo.GetComponent<MeshRenderer>().enabled = true;
			Debug.Log("devTest Show_Movie2");
			m_objVideo.transform.GetComponent<MediaPlayerCtrl>().Play();
			Debug.Log("devTest Show_Movie3");
			// The handler is added only while OnEnd is still null, so repeated calls do not stack
			// a second subscription.
			if(m_objVideo.transform.GetComponent<MediaPlayerCtrl>().OnEnd == null) m_objVideo.transform.GetComponent<MediaPlayerCtrl>().OnEnd += OnEnd;
			Debug.Log("devTest Show_Movie4");
			bSuccess = true;
		}catch (System.Exception e) {
			Debug.LogError(e);
		}
		return bSuccess;
	}

	IEnumerator Cor_ShowMovie()
	{
		// This coroutine does the same work as Show_Movie, but it waits one fixed update before
		// playing and has no exception handling.
		yield return new WaitForFixedUpdate();
		MediaPlayerCtrl MPCVideo = m_objVideo.transform.GetComponent<MediaPlayerCtrl>();
		m_objVideo.GetComponent<MeshRenderer>().enabled = true;
		MPCVideo.Play();
		if(MPCVideo.OnEnd == null) MPCVideo.OnEnd += OnEnd;
		
		yield return 0;
	}

	/// <summary>
	/// Stopping also goes through OnEnd, so a stopped movie finishes the prologue and destroys the
	/// video object just like one that played to the end.
	/// </summary>
	public void Stop_Movie() {
		m_objVideo.transform.GetComponent<MediaPlayerCtrl>().Stop();
		m_objVideo.GetComponent<MeshRenderer>().enabled = false;
		OnEnd();
	}

	/// <summary>
	/// Destroys the video and restores the camera size without notifying the title manager, which
	/// is the difference from OnEnd. The size 6.427668 is shared with OnEnd and Init_TopCamera, so
	/// change all three together.
	/// </summary>
	public void Close_Video() 
	{
		Object.Destroy(m_objVideo);
		m_objVideo = null;
		m_TopCamera.orthographicSize = 6.427668f;
	}

	void OnEnd() {
		// The prologue is finished only if a title manager is present; the video is destroyed and
		// the camera reset in either case.
		if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Finish_Prologue();
		Object.Destroy(m_objVideo);
		m_objVideo = null;
		m_TopCamera.orthographicSize = 6.427668f;
	}

	public void Init_TopCamera()
	{
		m_TopCamera.orthographicSize = 6.427668f;
	}

	void OnGUI()
	{
		GUI.Button(new Rect(-100,100,50,50),strTmpString);
	}
	
	/// <summary>
	/// Returns the stored list itself, not a copy, so changes the caller makes show up here.
	/// </summary>
	public List<Map_Define.stBundleInfo> Get_BundleInfo()
	{
		return g_BundleInfoList;
	}

	public void SetBundleInfo(List<Map_Define.stBundleInfo> list)
	{
		// Keeps the caller's list by reference, replacing the empty list created in Start.
		g_BundleInfoList = list;
	}

	public void Push_ShopButton()
	{
		// Uses the same half-second flag pattern as Set_TouchUGUI, here for m_bPushShop, and has
		// the same string-name dependency on Init_PushShop.
		m_bPushShop = true;
		Invoke("Init_PushShop", 0.5f);
	}
	void Init_PushShop()
	{
		m_bPushShop = false;
	}

	public void Init_GoMapToTitle()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShowSendLives = false;
		Singleton<MyGameInfo>.Instance.isBeforGameScene = false;
		SingletonNotCreate<CMainSceneManager>.Instance.m_bLoginPopup = true;
	}

	void Init_Setup() {
		// Default preferences are written first when the check fails, so every read below finds a
		// stored value.
		if(!Singleton<MyPlayerPrefManager>.Instance.Check_PlayerPref()) {
			Singleton<MyPlayerPrefManager>.Instance.InitPlayerPref();
		}

		// Integer toggles become booleans through Get_SetupBoolean, where only 1 counts as on.
		// Control, language and block are copied as they are, and bPhotoAll is never read from
		// storage and always starts true.
		m_stSetup.bMusic = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.Get_SetupBGM());
		m_stSetup.bSound = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.Get_SetupEffect());
		m_stSetup.bGamePush = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.Get_SetupGamePush());
		m_stSetup.bKaKaoMessage = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.GetSetupKaKaoMessage());
		m_stSetup.bNoticePush = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.GetSetupNoticePush());
		m_stSetup.bNightNoticePush = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.GetSetupNightNoticePush());
		m_stSetup.bInvite = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.Get_SetupInvite());
		m_stSetup.bHeart = Get_SetupBoolean(Singleton<MyPlayerPrefManager>.Instance.Get_SetupHeart());
		m_stSetup.fControl = Singleton<MyPlayerPrefManager>.Instance.Get_SetupControl();
		m_stSetup.nLanguage = Singleton<MyPlayerPrefManager>.Instance.Get_SetupLanguage();
		m_stSetup.nBlock = Singleton<MyPlayerPrefManager>.Instance.Get_SetupBlock();
		m_stSetup.bPhotoAll = true;
	}

	public void Set_SetupBlock(int nIndex) {
		// Writes the preference store before the in-memory copy, so the next Init_Setup reads the
		// same value this session already uses.
		Singleton<MyPlayerPrefManager>.Instance.Set_SetupBlock(nIndex);
		m_stSetup.nBlock = nIndex;
	
	}
	public void Set_SetupLanguage(int nIndex) {
		// No font is reloaded here; a label picks up the new language only when Show_LabelBMLevel
		// next reads m_stSetup.nLanguage.
		Singleton<MyPlayerPrefManager>.Instance.Set_SetupLanguage(nIndex);
		m_stSetup.nLanguage = nIndex;
		
	}

	public void RenewalPossession() {
		// Refreshes the displayed holdings on whichever of the map and game top UI managers
		// currently exist; either one may be absent.
		if(SingletonNotCreate<CMapUIManager>.Instance != null) SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		if(SingletonNotCreate<CGameUITopManager>.Instance != null) SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
	}

	public void Set_SetupValue(int nValue, emSetupCheckIndex emSetupIndex) {
		// Each toggle case stores the raw integer and mirrors its boolean form, so 1 turns the
		// setting on and 0 or any other value turns it off. An index with no case changes nothing.
		switch(emSetupIndex) {
			case emSetupCheckIndex.emSetupCheckIndex_BGM:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupBGM(nValue);
				m_stSetup.bMusic = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_Effect:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupEffect(nValue);
				m_stSetup.bSound = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_GamePush:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupGamePush(nValue);
				m_stSetup.bGamePush = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_KaKaoMessage:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupKaKaoMessage(nValue);
				m_stSetup.bKaKaoMessage = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_NoticePush:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupNoticePush(nValue);
				m_stSetup.bNoticePush = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_NightNoticePush:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupNightNoticePush(nValue);
				m_stSetup.bNightNoticePush = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_Invite:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupInvite(nValue);
				m_stSetup.bInvite = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_Heart:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupHeart(nValue);
				m_stSetup.bHeart = Get_SetupBoolean(nValue);
				break;
			case emSetupCheckIndex.emSetupCheckIndex_Control:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupControl(nValue);
				// fControl is read back from the store rather than taken from nValue, so it holds
				// whatever value the store returns.
				m_stSetup.fControl = Singleton<MyPlayerPrefManager>.Instance.Get_SetupControl();
				break;

			case emSetupCheckIndex.emSetupCheckIndex_PhotoAll:
				// PhotoAll changes only the in-memory flag, so Init_Setup sets it back to true at
				// the next start.
				m_stSetup.bPhotoAll = Get_SetupBoolean(nValue);
				break;
		}
	}
	
	public void Set_SetupfValue(float nValue, emSetupCheckIndex emSetupIndex) {
		// This float variant acts only on the control index; every other index is ignored.
		switch(emSetupIndex) {
		case emSetupCheckIndex.emSetupCheckIndex_Control:
				Singleton<MyPlayerPrefManager>.Instance.Set_SetupControl(nValue);
				m_stSetup.fControl = Singleton<MyPlayerPrefManager>.Instance.Get_SetupControl();
				break;
		}
	}

	bool Get_SetupBoolean(int nIndex) {
		bool bSetup;
		// Only exactly 1 maps to true: 0, 2 and -1 all give false.
		if(nIndex == 1) {
			bSetup = true;
		}else {
			bSetup = false;
		}
		return bSetup;
	}

	public int Get_SetupControlInGame() {
		int zIndex = 1;
		// Splits fControl into five bands of width 0.2 and returns 1 to 5. For example, 0.35 is
		// below 0.4 and gives 2, values of 0.8 and above, including anything over 1, give 5, and
		// negative values give 1.
		if(m_stSetup.fControl < 0.2f) {
			zIndex = 1;
		}else if(m_stSetup.fControl < 0.4f) {
			zIndex = 2;
		}else if(m_stSetup.fControl < 0.6f) {
			zIndex = 3;
		}else if(m_stSetup.fControl < 0.8f) {
			zIndex = 4;
		}else {
			zIndex = 5;
		}
		return zIndex;
	}

	IEnumerator Play_DraveLioound()
	{
		// The stored URLs replace the current BundleDefine values only when a stored value exists;
		// otherwise the existing values are kept.
		BundleDefine.MCS_ASSETBUNDLE_URL = CEncPlayerPreData.GetEncString("assetsUrl", BundleDefine.MCS_ASSETBUNDLE_URL);
		BundleDefine.MCS_COSTUMEICON_URL = CEncPlayerPreData.GetEncString("itemUrl", BundleDefine.MCS_COSTUMEICON_URL);
		
		// Polls every 0.01 seconds. If m_bFinishStart never becomes true, the coroutine never
		// moves on and the first scene never starts.
		while( SingletonNotCreate<CFileManger>.Instance.m_bFinishStart == false)
			yield return (new WaitForSeconds(0.01f));
		StartCoroutine(SingletonNotCreate<CLoginGlobal>.Instance.CorStartCDN());
		
		// After the CDN coroutine starts, the intro plays 0.2 seconds later, and the app start log
		// and first scene follow 1.75 seconds after that, about 1.95 seconds after the file
		// manager reported ready.
		yield return new WaitForSeconds(0.2f);
		CDraveLiooundManager.instance.PlayFenreto();
		Resize();
		yield return new WaitForSeconds(1.75f);
		SingletonNotCreate<CNewLogDataManager>.Instance.Set_AppStartLog();
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle) {
			Go_PrologScene();
		} else {
			Go_PrologScene();
		}
		yield return 0;
		
	}
	
	/// <summary>
	/// Destroys the three intro objects, clears their fields so nothing here still refers to them,
	/// and then asks Unity to unload assets that are no longer referenced, which completes
	/// asynchronously.
	/// </summary>
	public void Destroy_Fenreto()
	{
		Object.Destroy(m_Selvador);
		Object.Destroy(m_SelvadorSplash);
		Object.Destroy(m_DraveLioound);
		
		m_Selvador = null;
		m_SelvadorSplash = null;
		m_DraveLioound = null;
		
		Resources.UnloadUnusedAssets();
	}

	void Go_PrologScene() {
		SceneManager.Start_Scene();
	}
	
	public void Show_Indicator(bool bShow = true, bool isMoveScene = false)
	{
		// The first show creates the indicator under the loading root, loading its prefab if
		// needed, and later shows reuse that instance. Hiding destroys the instance and drops the
		// cached prefab, so the next show loads the prefab again.
		bool bCreate = false;

		if(bShow){
			if(m_ObjIndicator == null) {
				if(Prefab_Indicator == null) {
					Prefab_Indicator = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Network_Indicator");
				}
				
				m_ObjIndicator = Instantiate(Prefab_Indicator, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				m_ObjIndicator.transform.parent = m_RootLoadingOffset.transform;
				m_ObjIndicator.transform.localPosition = Vector3.zero;
				m_ObjIndicator.transform.localScale = new Vector3(1,1,1);
		 	}
		
			if(m_ObjIndicator != null) {
				m_ObjIndicator.SetActive(bShow);
			}
		}else{
			if(m_ObjIndicator != null) {
				Destroy(m_ObjIndicator);
				Prefab_Indicator = null;
		  	}
		}
	}

	public void Control_PopupNone(bool _active)
	{
		// The coroutine finishes all its work before its first yield, so the blocking popup
		// already exists, or is already gone, when this call returns.
		StartCoroutine(Cor_Control_PopupNone(_active));
	}

	IEnumerator Cor_Control_PopupNone(bool _active)
	{
		if(_active) {	
			if(Prefab_PopupNone == null) {
				Prefab_PopupNone = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_None");
			}

			if(_objPopupNone == null)
			{
				_objPopupNone = Instantiate(Prefab_PopupNone, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				_objPopupNone.transform.parent = m_RootLoadingOffset.transform;
				_objPopupNone.transform.localPosition = Vector3.zero;
				_objPopupNone.transform.localScale = Vector3.one;
				// _active is always true in this branch, so the new popup's collider is switched
				// on.
				_objPopupNone.GetComponent<BoxCollider>().enabled = _active;
			}
		}else{
			if(_objPopupNone != null)
			{
				// Hiding destroys the instance but keeps the cached prefab, unlike the indicator
				// and the message popups.
				Destroy(_objPopupNone);
				_objPopupNone = null;
			}
		}

		yield return 0;
	}
	
	public void Create_PopupUpdate(Map_Define.emMessagePopupType mPopupType, string mText, KaKaoUpdateMessage.FuncCallBack1 callBack)
	{
		StartCoroutine(Cor_Create_PopupUpdate(mPopupType, mText, callBack));
	}
	
	IEnumerator Cor_Create_PopupUpdate(Map_Define.emMessagePopupType mPopupType, string mText, KaKaoUpdateMessage.FuncCallBack1 callBack)
	{
		// Nothing happens while a popup already exists. Otherwise the prefab loads, the sound
		// plays and the indicator hides, but the popup is created and the callback passed on only
		// in the map or title scene.
		if(m_ObjPopupUpdate == null) {
			if(Prefab_PopupUpdate == null) {
				Prefab_PopupUpdate = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoUpdateMessage");
			}	
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			Show_Indicator(false, false);

			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
			{
				m_ObjPopupUpdate = Instantiate(Prefab_PopupUpdate, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				m_ObjPopupUpdate.transform.SetParent(m_RootMessageOffset.transform, false);
				m_ObjPopupUpdate.transform.localScale = new Vector3(1,1,1);
				m_ObjPopupUpdate.GetComponent<KaKaoUpdateMessage>().Init_Popup(mPopupType, mText, callBack);
			}
			else if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				m_ObjPopupUpdate = Instantiate(Prefab_PopupUpdate, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				m_ObjPopupUpdate.transform.SetParent(m_RootMessageOffset.transform, false);
				m_ObjPopupUpdate.transform.localScale = new Vector3(1,1,1);
				m_ObjPopupUpdate.GetComponent<KaKaoUpdateMessage>().Init_Popup(mPopupType, mText, callBack);	
			}
		}
		
		yield return 0;
    }
	
	public void Destroy_PopupUpdate()
	{
		// Destroys the popup and drops its prefab so the next popup loads it again; does nothing
		// if no popup exists.
		if(m_ObjPopupUpdate != null) {
			Destroy(m_ObjPopupUpdate);
			m_ObjPopupUpdate = null;
			Prefab_PopupUpdate = null;
		}
	}

	public void Create_PopupMessage(Map_Define.emMessagePopupType mPopupType, string mText, KaKaoMessage.FuncCallBack1 callBack)
	{
		StartCoroutine(Cor_Create_PopupMessage(mPopupType, mText, callBack));	
	}
	
	IEnumerator Cor_Create_PopupMessage(Map_Define.emMessagePopupType mPopupType, string mText, KaKaoMessage.FuncCallBack1 callBack)
	{
		// SecurityError only hides the indicator and stops without showing a popup.
		// SecurityErrorNull also locks file saving and stops all coroutines on the login wrapper
		// and the WWW and data managers, then goes on to show the message.
		if( mPopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityError 
			|| mPopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityErrorNull)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			
			if(mPopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityError)
				yield break;
			
			// The lock is a static flag on CFileManger, so it applies to every user of the file
			// manager, and nothing in this method clears it.
			CFileManger.m_bFileSaveLoadLock = true; //파일 저장을 통해 빌빙시 하는 버그 에러 처리
			SingletonNotCreate<CLoginWrapper>.Instance.StopAllCoroutines();
			Singleton<CWWWManager>.Instance.StopAllCoroutines();
			Singleton<CDataManager>.Instance.StopAllCoroutines();	
		}
		
		// A message requested while another is open is dropped together with its callback rather
		// than queued.
		if(m_ObjPopupMessage == null) {
			if(Prefab_PopupMessage == null) {
				Prefab_PopupMessage = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoMessage");
			}
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			Show_Indicator(false, false);
			m_ObjPopupMessage = Instantiate(Prefab_PopupMessage, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			m_ObjPopupMessage.transform.SetParent(m_RootMessageOffset.transform, false);
			m_ObjPopupMessage.transform.localScale = new Vector3(1,1,1);
			m_ObjPopupMessage.GetComponent<KaKaoMessage>().Init_Popup(mPopupType, mText, callBack);
		}
		
		yield return 0;
    }
	
	public void Destroy_PopupMessage()
	{
		if(m_ObjPopupMessage != null) {
			Destroy(m_ObjPopupMessage);
			m_ObjPopupMessage = null;
			Prefab_PopupMessage = null;
		}
	}
	
	public void Create_OpenGraphEffect()
	{
		// Keeps at most one open-graph effect, placed at the world origin with no parent;
		// destroying it also drops the cached prefab.
		if(m_ObjOpenGraphEffect == null) {
			if(Prefab_OpenGraphEffect == null) {
				Prefab_OpenGraphEffect = (GameObject)Resources.Load("Fx/OpenGraphEffect");
			}
			m_ObjOpenGraphEffect = Instantiate(Prefab_OpenGraphEffect, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		}
	}
	
	public void Destroy_OpenGraphEffect()
	{
		if(m_ObjOpenGraphEffect != null) {
			Destroy(m_ObjOpenGraphEffect);
			m_ObjOpenGraphEffect = null;
			Prefab_OpenGraphEffect = null;
		}
	}
	
	public void Create_CrownOpenGraphEffect()
	{
		// Follows the same single-instance rule as the open-graph effect, using its own prefab and
		// field.
		if(m_ObjCrownOpenGraphEffect == null) {
			if(Prefab_CrownOpenGraphEffect == null) {
				Prefab_CrownOpenGraphEffect = (GameObject)Resources.Load("Fx/CrownOpenGraphEffect");
			}
			m_ObjCrownOpenGraphEffect = Instantiate(Prefab_CrownOpenGraphEffect, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		}
	}
	
	public void Destroy_CrownOpenGraphEffect()
	{
		if(m_ObjCrownOpenGraphEffect != null) {
			Destroy(m_ObjCrownOpenGraphEffect);
			m_ObjCrownOpenGraphEffect = null;
			Prefab_CrownOpenGraphEffect = null;
		}
	}
	
	public void Create_PopupWelcomeBack(Map_Define.emAlertPopupType mType)
	{
		StartCoroutine(Cor_Create_PopupWelcomeBack(mType));
	}
}
