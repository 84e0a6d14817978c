/*
 * Runs the title screen. Awake decides whether a prologue movie plays and, if so, whether through
 * Handheld.PlayFullScreenMovie or CMainSceneManager.Show_Movie. Start then takes one of three
 * paths to hide the black cover, start the intro music and run Start_BIAni, whose end calls
 * CreateSingleton.Start_CreateSingleton. The ShowMovie preference and m_bTitleFinish are written
 * at the end of Start, so later loads skip the movie. Public methods drive the download gauge, the
 * loading gauge, the login buttons and the final touch prompt, and orientation events re-lay out
 * the panels and reapply the last button state kept in m_nShowButtonIndex.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public partial class CTitleManager : SingletonNotCreate<CTitleManager>
{
	/// <summary>
	/// Set true once the intro animation has been started, on whichever path Start or
	/// Finish_Prologue takes.
	/// </summary>
	public bool m_bCreated;

	public RectTransform Offset_TitleBoard;

	public RectTransform Offset_VelviNo;

	public RectTransform Offset_CopyRight;

	public RectTransform Offset_Fenreto;

	public RectTransform Offset_TitleTextLand;

	public RectTransform Offset_TitleTextPort;

	public RectTransform Sprite_TitleTextPort;

	public RectTransform Sprite_TitleTextLand;

	public RectTransform Offset_StartButton;

	public RectTransform Offset_FacebookButton;

	public RectTransform Offset_Download;

	public UGUI_CustomText m_UITextDownloadText;

	public UGUI_CustomText m_UITextDownloadCount;

	public Image m_SpriteDownloadGaugeBar;

	public Image m_SpriteDownloadGauge;

	public RectTransform Offset_Loading;

	public UGUI_CustomText m_UITextLoadingText;

	public Image m_SpriteLoadingGauge;

	public RectTransform Offset_Touch;

	public UGUI_CustomText m_UITextTouch;

	public UGUI_CustomText m_UITextTouch2;

	public SkeletonAnimation m_SpineTitleBI;

	public SkeletonAnimation m_SpineEye;

	public SkeletonAnimation m_SpineMuffler;

	public GameObject m_ObjCube;

	public GameObject m_ObjSmallCube;

	public GameObject m_ObjSmallLoading;

	public GameObject m_ObjBlack;

	public PackerSpriteChanger m_PSCTouch1;

	public PackerSpriteChanger m_PSCTouch2;

	/// <summary>
	/// Orientation captured in Start, after Init_Screen has applied the initial button state.
	/// </summary>
	private ScreenOrientation PreOrientation;

	/// <summary>
	/// Localized download title kept by Show_UpdateLoading when the download panel opens.
	/// </summary>
	private string m_strDataUpdate = string.Empty;

	/// <summary>
	/// Last case given to ShowButton; Change_Button and Init_Button reapply it, so the buttons keep
	/// their state across orientation changes.
	/// </summary>
	private int m_nShowButtonIndex;

	private bool m_bIsAssetBundle;

	/// <summary>
	/// Set by Change_Button: true from the landscape callers, false from the portrait ones.
	/// </summary>
	private bool m_bIsGaro;

	/// <summary>
	/// Tracks whether the download panel is open; Show_UpdateLoading acts only on a change of this
	/// value, and LoadingProgress does nothing while it is false.
	/// </summary>
	private bool m_bShowUpdateLoading;

	/// <summary>
	/// Whether the loading panel is shown; Show_Loading resets the gauge only when this goes from
	/// true to false.
	/// </summary>
	private bool m_bShowLoading;

	/// <summary>
	/// Target fill of the loading gauge; CorLoadingLoop climbs to it, and the next Set_Loading
	/// starts the gauge from it.
	/// </summary>
	private float fEndGuage;

	/// <summary>
	/// Name of CorLoadingLoop, used with the string overloads of StartCoroutine and StopCoroutine
	/// so Set_Loading can stop a running loop by name; it must match the method name.
	/// </summary>
	private string strCorLoadingLoop = "CorLoadingLoop";

	/// <summary>
	/// Animation names looked up in the skeleton data of the three Spine objects; each must exist
	/// there for SetAnimation to find it.
	/// </summary>
	private string _strBIStop = "bi_stop";

	private string _strBIAni = "bi_event";

	private string _strBIIdle = "bi_idle";

	private string _strEyeStop = "eye_stop";

	private string _strEyeIdle = "eye_idle";

	private string _strMufflerStop = "muffler_stop";

	private string _strMufflerIdle = "muffler_idle";

	/// <summary>
	/// Set in Awake when a prologue movie was started; Start checks it after m_bTitleFinish to pick
	/// its path.
	/// </summary>
	private bool _bPlayProlog;

	/// <summary>
	/// True when the movie went through Handheld.PlayFullScreenMovie, false when Show_Movie
	/// accepted it.
	/// </summary>
	private bool _bPlayUnityMovie;

	/// <summary>
	/// Movie file passed to Handheld.PlayFullScreenMovie on every Handheld path.
	/// </summary>
	private string _strPlayFileName = "prologue.mp4";

	private void Awake()
	{
		// Any one of three checks marks the title finished so no movie plays: the H264 check flag
		// being false, the device model matching, or the ShowMovie preference already being 1,
		// which Start writes.
		if (!SingletonNotCreate<CLoginManager>.Instance.m_bH264Check)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish = true;
		}
		string deviceModel = SystemInfo.deviceModel;
		if (deviceModel.Equals("Sony C2105"))
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish = true;
		}
		if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_ShowMovie, 0) == 1)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish = true;
		}
		if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish)
		{
			string operatingSystem = SystemInfo.operatingSystem;
			// Reads the digits starting at index 11 of the OS string as the major version; a shorter
			// string gives an empty version.
			string versionDigit = string.Empty;
			for (int i = 11; i < operatingSystem.Length && char.IsDigit(operatingSystem[i]); i++)
			{
				versionDigit += operatingSystem[i];
			}
			Debug.Log("devtest _strPlayFileName = " + this._strPlayFileName);
			// A major version above 3 tries Show_Movie unless m_bUnityMoviePlayer is set, and
			// falls back to Handheld when Show_Movie returns false; 3 or less, or no digits at
			// all, goes to Handheld. Example: digits "4" give 4, so Show_Movie is tried; "3" goes
			// straight to Handheld.
			if (!string.IsNullOrEmpty(versionDigit))
			{
				int majorVersion = int.Parse(versionDigit);
				if (majorVersion > 3)
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bUnityMoviePlayer)
					{
						this._bPlayUnityMovie = true;
						Handheld.PlayFullScreenMovie(this._strPlayFileName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
					}
					else
					{
						this._bPlayUnityMovie = false;
						if (!SingletonNotCreate<CMainSceneManager>.Instance.Show_Movie())
						{
							this._bPlayUnityMovie = true;
							Handheld.PlayFullScreenMovie(this._strPlayFileName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
						}
					}
				}
				else
				{
					this._bPlayUnityMovie = true;
					Handheld.PlayFullScreenMovie(this._strPlayFileName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
				}
			}
			else
			{
				this._bPlayUnityMovie = true;
				Handheld.PlayFullScreenMovie(this._strPlayFileName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
			}
			this._bPlayProlog = true;
		}
		else
		{
			// No movie, so the black cover is dropped at once.
			this.m_ObjBlack.SetActive(false);
		}
		CFileManger.m_bFileSaveLoadLock = false;
		SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);
		// Subscribed here to a static event and removed in OnDestroy; the two must stay paired, or
		// the event keeps a handler on a destroyed title manager.
		COrientationManager.OnScreenChangeEvent += new COrientationManager.ScreenChangeEvent(this.OnScreenChange);
		// Applies the layout for the current orientation right away instead of waiting for the
		// event.
		if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			this.OnScreenChange(emOrientation.LandscapView);
		}
		else
		{
			this.OnScreenChange(emOrientation.PortraitView);
		}
		SingletonNotCreate<CTitleSceneInitManager>.Instance.SetSpineAnimationData();
		// Runs on this component, so the coroutine stops if this object is destroyed.
		base.StartCoroutine(SingletonNotCreate<CLodingNotAniManager>.Instance.CorHiddenLoading());
	}

	private void Start()
	{
		// Init_GameUITop runs only when a CGameUITopManager instance exists.
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Init_GameUITop();
		}
		// Both login buttons start hidden; Init_Screen below reapplies the stored button case
		// through ShowButton.
		this.Offset_StartButton.gameObject.SetActive(false);
		this.Offset_FacebookButton.gameObject.SetActive(false);
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bFriendTest)
		{
			this.Offset_StartButton.gameObject.SetActive(false);
		}
		this.Init_Screen();
		this.PreOrientation = Screen.orientation;
		// Three paths. Title already finished, or no prologue: music and Start_BIAni start now.
		// Handheld movie: the music waits 0.5 s, but the animation starts now. Show_Movie movie:
		// only the black cover drops after 0.1 s, and music and animation are left to
		// Finish_Prologue.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish)
		{
			this.m_ObjBlack.SetActive(false);
			Singleton<CItroSoundManager>.Instance.PlayBGM(CItroSoundManager.BGM.ItroBGM1);
			base.StartCoroutine(this.Start_BIAni());
			this.m_bCreated = true;
		}
		else if (this._bPlayProlog)
		{
			if (this._bPlayUnityMovie)
			{
				this.m_ObjBlack.SetActive(false);
				// Invoke finds Play_BGM by name, so this string must match the method name.
				base.Invoke("Play_BGM", 0.5f);
				base.StartCoroutine(this.Start_BIAni());
				this.m_bCreated = true;
			}
			else
			{
				base.Invoke("Close_Black", 0.1f);
			}
		}
		else
		{
			this.m_ObjBlack.SetActive(false);
			Singleton<CItroSoundManager>.Instance.PlayBGM(CItroSoundManager.BGM.ItroBGM1);
			base.StartCoroutine(this.Start_BIAni());
			this.m_bCreated = true;
		}
		// Written on every path, so the next Awake finds the preference at 1 and skips the movie.
		CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_ShowMovie, 1);
		SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish = true;
		SingletonNotCreate<CMainSceneManager>.Instance.Init_GoMapToTitle();
		base.StartCoroutine(this.Start_TextData());
	}

	/// <summary>
	/// Does the start-up steps that the Show_Movie path in Start leaves out, matching the other
	/// branches of Start.
	/// </summary>
	public void Finish_Prologue()
	{
		this.m_ObjBlack.SetActive(false);
		Singleton<CItroSoundManager>.Instance.PlayBGM(CItroSoundManager.BGM.ItroBGM1);
		base.StartCoroutine(this.Start_BIAni());
		this.m_bCreated = true;
	}

	/// <summary>
	/// Invoked by name from Start 0.1 s after a Show_Movie prologue begins.
	/// </summary>
	private void Close_Black()
	{
		this.m_ObjBlack.SetActive(false);
	}

	/// <summary>
	/// Closes any movie view through Close_Video, then resets the three skeletons and clears track
	/// 0 so each animation starts fresh; the title clip plays once while the eye and muffler stop
	/// clips loop.
	/// </summary>
	private IEnumerator Start_BIAni()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Close_Video();
		this.m_SpineTitleBI.Reset();
		this.m_SpineTitleBI.state.ClearTrack(0);
		this.m_SpineTitleBI.state.SetAnimation(0, this._strBIAni, false);
		this.m_SpineEye.Reset();
		this.m_SpineEye.state.ClearTrack(0);
		this.m_SpineEye.state.SetAnimation(0, this._strEyeStop, true);
		this.m_SpineMuffler.Reset();
		this.m_SpineMuffler.state.ClearTrack(0);
		this.m_SpineMuffler.state.SetAnimation(0, this._strMufflerStop, true);
		// Waits the EndTime of the entry just set on track 0 before Start_CreateSingleton runs;
		// the stop loops keep playing until Change_SpineIdle replaces them.
		yield return new WaitForSeconds(this.m_SpineTitleBI.state.GetCurrent(0).EndTime);
		SingletonNotCreate<CreateSingleton>.Instance.Start_CreateSingleton();
		yield break;
	}

	/// <summary>
	/// Swaps all three skeletons to their idle loops, then adds ping-pong tweens. The large cube
	/// swings between y 50 and -50 and 0 to 45 degrees over 5 s; the small cube swings between y
	/// -250 and -300 and 0 to -45 degrees over 2.5 s, so it cycles twice as often. Each call adds
	/// new tween components to the cubes.
	/// </summary>
	private IEnumerator Change_SpineIdle()
	{
		// Unlike the eye and muffler, the title skeleton is not reset before its idle loop is set.
		this.m_SpineTitleBI.state.SetAnimation(0, this._strBIIdle, true);
		this.m_SpineEye.Reset();
		this.m_SpineEye.state.ClearTrack(0);
		this.m_SpineEye.state.SetAnimation(0, this._strEyeIdle, true);
		this.m_SpineMuffler.Reset();
		this.m_SpineMuffler.state.ClearTrack(0);
		this.m_SpineMuffler.state.SetAnimation(0, this._strMufflerIdle, true);
		TweenPosition tweenMove = null;
		TweenRotation tweenRotation = null;
		tweenMove = this.m_ObjCube.AddComponent<TweenPosition>();
		tweenMove.ResetToBeginning();
		tweenMove.from = new Vector3(0f, 50f, 0f);
		tweenMove.to = new Vector3(0f, -50f, 0f);
		tweenMove.duration = 5f;
		// Tweens follow Time.timeScale, so a time scale of zero freezes the cubes.
		tweenMove.ignoreTimeScale = false;
		tweenMove.style = UITweener.Style.PingPong;
		tweenRotation = this.m_ObjCube.AddComponent<TweenRotation>();
		tweenRotation.ResetToBeginning();
		tweenRotation.from = new Vector3(0f, 0f, 0f);
		tweenRotation.to = new Vector3(0f, 0f, 45f);
		tweenRotation.duration = 5f;
		tweenRotation.ignoreTimeScale = false;
		tweenRotation.style = UITweener.Style.PingPong;
		tweenMove.Play();
		tweenRotation.Play();
		TweenPosition tweenMove2 = null;
		TweenRotation tweenRotation2 = null;
		tweenMove2 = this.m_ObjSmallCube.AddComponent<TweenPosition>();
		tweenMove2.ResetToBeginning();
		tweenMove2.from = new Vector3(-92f, -250f, 0f);
		tweenMove2.to = new Vector3(-92f, -300f, 0f);
		tweenMove2.duration = 2.5f;
		tweenMove2.ignoreTimeScale = false;
		tweenMove2.style = UITweener.Style.PingPong;
		tweenRotation2 = this.m_ObjSmallCube.AddComponent<TweenRotation>();
		tweenRotation2.ResetToBeginning();
		tweenRotation2.from = new Vector3(0f, 0f, 0f);
		tweenRotation2.to = new Vector3(0f, 0f, -45f);
		tweenRotation2.duration = 2.5f;
		tweenRotation2.ignoreTimeScale = false;
		tweenRotation2.style = UITweener.Style.PingPong;
		tweenMove.Play();
		tweenRotation.Play();
		tweenMove2.Play();
		tweenRotation2.Play();
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Sets the anchored offsets for each orientation; any other value leaves the layout as it is.
	/// Each orientation moves only its own title text offset, only the landscape title sprite is
	/// toggled, and both branches reapply the stored button case through Change_Button.
	/// </summary>
	public void OnScreenChange(emOrientation type)
	{
		if (type == emOrientation.LandscapView)
		{
			this.Offset_TitleBoard.anchoredPosition = new Vector2(0f, 115f);
			this.Offset_VelviNo.anchoredPosition = new Vector2(-40f, -40f);
			this.Offset_CopyRight.anchoredPosition = new Vector2(0f, 40f);
			this.Offset_Fenreto.anchoredPosition = new Vector2(40f, -40f);
			this.Offset_TitleTextLand.anchoredPosition = new Vector2(50f, -60f);
			this.Offset_StartButton.anchoredPosition = new Vector2(0f, 235f);
			this.Offset_FacebookButton.anchoredPosition = new Vector2(0f, 150f);
			this.Offset_Download.anchoredPosition = new Vector2(0f, 120f);
			this.Offset_Loading.anchoredPosition = new Vector2(0f, 90f);
			this.Offset_Touch.anchoredPosition = new Vector2(0f, 120f);
			this.Sprite_TitleTextLand.gameObject.SetActive(true);
			this.Change_Button(true);
		}
		else if (type == emOrientation.PortraitView)
		{
			this.Offset_TitleBoard.anchoredPosition = new Vector2(0f, 0f);
			this.Offset_VelviNo.anchoredPosition = new Vector2(-40f, -40f);
			this.Offset_CopyRight.anchoredPosition = new Vector2(0f, 40f);
			this.Offset_Fenreto.anchoredPosition = new Vector2(40f, -40f);
			this.Offset_TitleTextPort.anchoredPosition = new Vector2(0f, -70f);
			this.Offset_StartButton.anchoredPosition = new Vector2(0f, 220f);
			this.Offset_FacebookButton.anchoredPosition = new Vector2(0f, 130f);
			this.Offset_Download.anchoredPosition = new Vector2(0f, 180f);
			this.Offset_Loading.anchoredPosition = new Vector2(0f, 90f);
			this.Offset_Touch.anchoredPosition = new Vector2(0f, 120f);
			this.Sprite_TitleTextLand.gameObject.SetActive(false);
			this.Change_Button(false);
		}
	}

	/// <summary>
	/// Called by name through Invoke from Start; the string there must match.
	/// </summary>
	private void Play_BGM()
	{
		Singleton<CItroSoundManager>.Instance.PlayBGM(CItroSoundManager.BGM.ItroBGM1);
	}

	/// <summary>
	/// Reacts only to an object named Button_Google. The click sound plays even when
	/// m_bGameCenterLogin is already set, but in that case no new connection is attempted.
	/// </summary>
	private void Click_Button(GameObject mObj)
	{
		if (mObj.name.Equals("Button_Google"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin)
			{
				return;
			}
			Singleton<CGameCenterManager>.Instance.ConnectToGameCenter();
		}
	}

	/// <summary>
	/// Removing a new delegate works because delegate equality compares target and method, so this
	/// removes the handler added in Awake. References are cleared before base.OnDestroy runs.
	/// </summary>
	protected override void OnDestroy()
	{
		COrientationManager.OnScreenChangeEvent -= new COrientationManager.ScreenChangeEvent(this.OnScreenChange);
		this.Offset_TitleBoard = null;
		this.Offset_VelviNo = null;
		this.Offset_CopyRight = null;
		this.Offset_Fenreto = null;
		this.Offset_TitleTextLand = null;
		this.Offset_TitleTextPort = null;
		this.Sprite_TitleTextPort = null;
		this.Sprite_TitleTextLand = null;
		this.Offset_StartButton = null;
		this.Offset_FacebookButton = null;
		this.Offset_Download = null;
		this.m_UITextDownloadText = null;
		this.m_UITextDownloadCount = null;
		this.m_SpriteDownloadGaugeBar = null;
		this.m_SpriteDownloadGauge = null;
		this.Offset_Loading = null;
		this.m_UITextLoadingText = null;
		this.m_SpriteLoadingGauge = null;
		this.Offset_Touch = null;
		this.m_UITextTouch = null;
		this.m_UITextTouch2 = null;
		this.m_SpineTitleBI = null;
		this.m_SpineEye = null;
		this.m_SpineMuffler = null;
		this.m_ObjCube = null;
		this.m_ObjSmallCube = null;
		base.OnDestroy();
	}

	/// <summary>
	/// Acts only when the requested state differs from the current one, so repeated calls with the
	/// same value do nothing. Opening hides the small loading object, shows the download panel and
	/// starts the counter at zero; for example, with m_nAllUpdateCount 12 the argument is "[0%]
	/// 0/12".
	/// </summary>
	public void Show_UpdateLoading(bool isShow)
	{
		if (this.m_bShowUpdateLoading != isShow)
		{
			this.m_bShowUpdateLoading = isShow;
			if (!isShow)
			{
				if (this.Offset_Download != null)
				{
					this.Offset_Download.gameObject.SetActive(false);
				}
			}
			else
			{
				this.Show_SmallLoading(false);
				if (this.Offset_Download != null)
				{
					this.Offset_Download.gameObject.SetActive(true);
				}
				this.m_UITextDownloadText.mText = string.Empty;
				CLocalizeManager.LocalizeLabel(this.m_UITextDownloadText, "ID_Title_DownLoadText");
				CLocalizeManager.LocalizeLabel(this.m_UITextDownloadCount, "ID_Title_DownLoadCountText", string.Concat(new object[]
				{
					"[",
					0,
					"%] ",
					0,
					"/",
					SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount
				}));
				this.m_strDataUpdate = CLocalizeManager.GetLocalizeText("ID_Title_DownLoadText");
			}
		}
	}

	/// <summary>
	/// Ignored unless the download panel is open. value is a percent and nFocus the current item:
	/// value 45, nFocus 3 and 12 updates give "[45%] 3/12" and a gauge fill of 0.45.
	/// </summary>
	public void LoadingProgress(int value, int nFocus)
	{
		if (!this.m_bShowUpdateLoading)
		{
			return;
		}
		CLocalizeManager.LocalizeLabel(this.m_UITextDownloadText, "ID_Title_DownLoadText");
		CLocalizeManager.LocalizeLabel(this.m_UITextDownloadCount, "ID_Title_DownLoadCountText", string.Concat(new object[]
		{
			"[",
			value,
			"%] ",
			nFocus,
			"/",
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount
		}));
		// The float cast keeps the division from truncating; integer 45/100 would give 0.
		this.m_SpriteDownloadGauge.fillAmount = (float)value / 100f;
	}

	public void Show_SmallLoading(bool bShow)
	{
		this.m_ObjSmallLoading.SetActive(bShow);
	}

	/// <summary>
	/// Cases 0 and 4 hide both buttons, 2 shows only the other button, 1 shows it, and 3 hides it
	/// and the small loading object. In cases 1 and 3 the start button is shown only when
	/// m_bUseGuset is set, and otherwise keeps its current state. Any other index changes neither
	/// button, and m_bFriendTest then hides the start button whatever the case.
	/// </summary>
	public void ShowButton(int nIndex)
	{
		this.m_nShowButtonIndex = nIndex;
		switch (this.m_nShowButtonIndex)
		{
		case 0:
			this.Offset_FacebookButton.gameObject.SetActive(false);
			this.Offset_StartButton.gameObject.SetActive(false);
			break;
		case 1:
			this.Offset_FacebookButton.gameObject.SetActive(true);
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset)
			{
				this.Offset_StartButton.gameObject.SetActive(true);
			}
			break;
		case 2:
			this.Offset_FacebookButton.gameObject.SetActive(true);
			this.Offset_StartButton.gameObject.SetActive(false);
			break;
		case 3:
			this.m_ObjSmallLoading.SetActive(false);
			this.Offset_FacebookButton.gameObject.SetActive(false);
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bUseGuset)
			{
				this.Offset_StartButton.gameObject.SetActive(true);
			}
			break;
		case 4:
			this.Offset_FacebookButton.gameObject.SetActive(false);
			this.Offset_StartButton.gameObject.SetActive(false);
			break;
		}
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bFriendTest)
		{
			this.Offset_StartButton.gameObject.SetActive(false);
		}
	}

	private void Init_Button()
	{
		this.ShowButton(this.m_nShowButtonIndex);
	}

	/// <summary>
	/// Ends the loading phase. Switches the title to its idle animations, shows a pending push
	/// reward once and clears its index so it does not repeat, records the loading-end log, then
	/// swaps the loading panel for the touch prompt.
	/// </summary>
	public void Show_ScreenTouch()
	{
		base.StartCoroutine(this.Change_SpineIdle());
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_nShowLocalPushIndex > 0)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupPushReward(SingletonNotCreate<CMainSceneManager>.Instance.m_nShowLocalPushIndex);
			SingletonNotCreate<CMainSceneManager>.Instance.m_nShowLocalPushIndex = 0;
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Init_TopCamera();
		SingletonNotCreate<CNewLogDataManager>.Instance.Set_LoadingEndLog();
		this.Offset_Loading.gameObject.SetActive(false);
		this.Offset_Touch.gameObject.SetActive(true);
		this.m_PSCTouch1.SetSprite("i_touch");
		this.m_PSCTouch2.SetSprite("i_touch");
		// Sized after the sprite swap so each image takes the new sprite's native size.
		this.m_PSCTouch1.GetComponent<Image>().SetNativeSize();
		this.m_PSCTouch2.GetComponent<Image>().SetNativeSize();
		// Text is chosen by the language index in setup; a language not listed leaves both labels
		// as they were.
		switch ((emLocationInfo)SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage)
		{
		case emLocationInfo.EN:
			this.m_UITextTouch.mText = "START";
			this.m_UITextTouch2.mText = "START";
			break;
		case emLocationInfo.DE:
			this.m_UITextTouch.mText = "START";
			this.m_UITextTouch2.mText = "START";
			break;
		case emLocationInfo.ES:
			this.m_UITextTouch.mText = "EMPEZAR";
			this.m_UITextTouch2.mText = "EMPEZAR";
			break;
		case emLocationInfo.FR:
			this.m_UITextTouch.mText = "JOUER";
			this.m_UITextTouch2.mText = "JOUER";
			break;
		case emLocationInfo.ID:
			this.m_UITextTouch.mText = "MULAI";
			this.m_UITextTouch2.mText = "MULAI";
			break;
		case emLocationInfo.IT:
			this.m_UITextTouch.mText = "INIZIA";
			this.m_UITextTouch2.mText = "INIZIA";
			break;
		case emLocationInfo.JA:
			this.m_UITextTouch.mText = "画面をタッチしてください";
			this.m_UITextTouch2.mText = "画面をタッチしてください";
			break;
		case emLocationInfo.KO:
			this.m_UITextTouch.mText = "화면을 터치하세요.";
			this.m_UITextTouch2.mText = "화면을 터치하세요.";
			break;
		case emLocationInfo.PT:
			this.m_UITextTouch.mText = "INICIAR";
			this.m_UITextTouch2.mText = "INICIAR";
			break;
		case emLocationInfo.RU:
			this.m_UITextTouch.mText = "СТАРТ";
			this.m_UITextTouch2.mText = "СТАРТ";
			break;
		case emLocationInfo.TH:
			this.m_UITextTouch.mText = "แต่ที่หน้าจอ";
			this.m_UITextTouch2.mText = "แต่ที่หน้าจอ";
			break;
		case emLocationInfo.TR:
			this.m_UITextTouch.mText = "BAŞLA";
			this.m_UITextTouch2.mText = "BAŞLA";
			break;
		case emLocationInfo.TW:
			this.m_UITextTouch.mText = "請碰觸畫面。";
			this.m_UITextTouch2.mText = "請碰觸畫面";
			break;
		case emLocationInfo.ZH:
			this.m_UITextTouch.mText = "START";
			this.m_UITextTouch2.mText = "START";
			break;
		}
	}

	/// <summary>
	/// The gauge is reset only when hiding a panel that was shown, so two Show_Loading(false) calls
	/// in a row reset it once. fEndGuage is not reset here, so the next Set_Loading starts the
	/// gauge from the last target.
	/// </summary>
	public void Show_Loading(bool isShow)
	{
		if (!isShow && this.m_bShowLoading)
		{
			this.m_SpriteLoadingGauge.fillAmount = 0f;
		}
		this.Offset_Loading.gameObject.SetActive(isShow);
		if (isShow)
		{
			this.m_UITextLoadingText.mText = "LOADING";
		}
		this.m_bShowLoading = isShow;
	}

	/// <summary>
	/// Snaps the gauge to the previous target before restarting, so an interrupted climb does not
	/// leave it partway. The first call with 0.5 starts from fEndGuage's default of 0 and aims at
	/// 0.5.
	/// </summary>
	public void Set_Loading(float fGuage)
	{
		this.m_SpriteLoadingGauge.fillAmount = this.fEndGuage;
		// Stops a running loop first, so two loops never add to the gauge at once.
		base.StopCoroutine(this.strCorLoadingLoop);
		this.fEndGuage = fGuage;
		base.StartCoroutine(this.strCorLoadingLoop);
	}

	/// <summary>
	/// Each step is a fiftieth of the target, added every 0.1 s, so a climb from zero takes about
	/// 50 steps or 5 s. From 0.5 to 0.8 the step is 0.016 and the gauge gets there in 19 steps. A
	/// target of 0 ends at once, and a target below the current fill ends after one step and snaps
	/// down.
	/// </summary>
	private IEnumerator CorLoadingLoop()
	{
		float addFillAmount = this.fEndGuage / 5f / 10f;
		while (true)
		{
			this.m_SpriteLoadingGauge.fillAmount += addFillAmount;
			if (this.m_SpriteLoadingGauge.fillAmount >= this.fEndGuage)
			{
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		this.m_SpriteLoadingGauge.fillAmount = this.fEndGuage;
		yield break;
	}

	/// <summary>
	/// Records the flag given by its orientation callers and reapplies the stored button case.
	/// </summary>
	private void Change_Button(bool isGaro)
	{
		this.m_bIsGaro = isGaro;
		this.ShowButton(this.m_nShowButtonIndex);
	}

	/// <summary>
	/// Both portrait orientations pass false and both landscape ones pass true; any other
	/// Screen.orientation value leaves the buttons as Start set them.
	/// </summary>
	private void Init_Screen()
	{
		if (Screen.orientation == ScreenOrientation.Portrait)
		{
			this.Change_Button(false);
		}
		else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
		{
			this.Change_Button(false);
		}
		else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			this.Change_Button(true);
		}
		else if (Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			this.Change_Button(true);
		}
	}

	/// <summary>
	/// On resume the black cover is hidden, whatever path Start took; pausing changes nothing.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		}
		else
		{
			this.m_ObjBlack.SetActive(false);
		}
	}
}
