/*
 * Shows a paged tutorial popup. Init_Popup takes a list of entries: the first entry, parsed as a
 * number, picks the starting title and text and the numbered skeleton assets, and each entry also
 * names the animation played on its page. The board waits off-screen, snaps into place on open,
 * and the Next/Play button appears only after the current animation's end time has passed.
 * Click_Ok steps through the pages until the last one turns the button into Play. After that, any
 * close path runs the slide-out tween, releases the skeleton data, unloads unused assets and asks
 * the scene manager to destroy the popup. Opening also appends a tutorial log record and saves it.
 */
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;

public class CPopupTutorial : CBasePopup
{
	public SkeletonAnimation m_skaTutorial;

	public UGUI_CustomText m_UITextButton;

	public UGUI_CustomText m_UITextTitle;

	public UGUI_CustomText m_UITextDesc;

	public GameObject m_ObjButton;

	/// <summary>
	/// Index into _strTutorialTitle and _strTutorialText for the next page to show; it starts at
	/// the number parsed from the first entry and goes up by one per shown page.
	/// </summary>
	private int _nTutorialTextIndex;

	/// <summary>
	/// Entries passed to Init_Popup; every entry is used as an animation name, but only the first
	/// is parsed as a number.
	/// </summary>
	private string[] _strTutorialIndexs;

	/// <summary>
	/// True while the button means Next; when false, Click_Ok closes the popup instead.
	/// </summary>
	private bool _bButtonNext;

	private bool m_bInitPopup;

	private bool m_bTimeFinish;

	/// <summary>
	/// Tutorial number, used here only to build the completion key in Click_CloseButton.
	/// </summary>
	private int _nTutorialIndex;

	/// <summary>
	/// Looked up at the parsed first number plus the page offset, so that sum must stay below the
	/// array's 15 entries or the lookup throws.
	/// </summary>
	private string[] _strTutorialText = new string[]
	{
		"강제튜토리얼",
		"강제튜토리얼",
		"강제튜토리얼",
		"강제튜토리얼",
		"Match the Fruits with the same colored blocks.",
		"Connect 6~7 blocks! A magical butterfly will appear and pop the blocks in a cross!",
		"Connect 8 or more blocks! A magical butterfly will appear and pop the blocks in a horizontal line!",
		"Try using the hammer that pops a horizontal and vertical line of blocks!",
		"Look for Ginger hiding behind the blocks!",
		"Pop the blocks with the same color as the butterfly! The magical butterfly will help you out!",
		"Pop the blocks with the same color as the butterfly! The magical butterfly will help you out!",
		"Try using the magical brush that changes 8 of the surrounding block's colors!",
		"Pop the blocks around the honey jar to find Ginger!",
		"Use the magic wand that changes the blocks into magical butterflies!",
		"Connect the marbles to release Ginger! Pop the blocks between marbles!"
	};

	private string[] _strTutorialTitle = new string[]
	{
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial",
		"Tutorial"
	};

	/// <summary>
	/// One skeleton asset per entry, loaded by name with suffix num + i; cleared again in
	/// CorDestroy_Popup.
	/// </summary>
	private SkeletonDataAsset[] skaAniDatas;

	/// <summary>
	/// Position of the next entry to show; nMaxAniIndex below holds the page count.
	/// </summary>
	private int nCurrentAniIndex;

	private int nMaxAniIndex;

	public override void OnInit()
	{
	}

	public override void OnRenewal()
	{
	}

	public override void OnScreenChange(emOrientation type)
	{
	}

	/// <summary>
	/// Runs the same slide-out and destroy sequence as the buttons, but without the m_bTimeFinish
	/// check.
	/// </summary>
	public override void Callback_ClosePopup()
	{
		base.StartCoroutine(this.Move_LargeBoard(true));
	}

	public void Init_Popup(GameObject mParentObj, string[] strTutorialIndexs, int nTutorialIndex)
	{
		this._nTutorialIndex = nTutorialIndex;
		// Parks the board 1500 units to the left and hides the button until the first animation
		// has run.
		this._objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
		this.m_ObjButton.SetActive(false);
		// With no entries the popup closes at once; skaAniDatas is still null on that path, which
		// the loop guard in CorDestroy_Popup allows for.
		if (strTutorialIndexs == null || strTutorialIndexs.Length == 0)
		{
			base.StartCoroutine(this.Move_LargeBoard(true));
			return;
		}
		this._strTutorialIndexs = strTutorialIndexs;
		this.nMaxAniIndex = strTutorialIndexs.Length;
		if (this.nMaxAniIndex > 1)
		{
			this.SetButtonName(true);
		}
		else
		{
			this.SetButtonName(false);
		}
		this.skaAniDatas = new SkeletonDataAsset[this.nMaxAniIndex];
		// Example: entries {"5","6"} give num 5. Page one shows text 5, loads assets
		// SkeletonData_tutorial_new5 and SkeletonData_tutorial_new6, and plays animation "5". The
		// first Click_Ok shows text 6 with animation "6" and turns the button into Play.
		int num = int.Parse(this._strTutorialIndexs[0]);
		this._nTutorialTextIndex = num;
		CLocalizeManager.LocalizeLabel(this.m_UITextTitle, "ID_Tutorial_Title", new object[]
		{
			this._strTutorialTitle[this._nTutorialTextIndex]
		});
		// The post-increment leaves _nTutorialTextIndex pointing at the next page's text.
		CLocalizeManager.LocalizeLabel(this.m_UITextDesc, "ID_Tutorial_Text", new object[]
		{
			this._strTutorialText[this._nTutorialTextIndex++]
		});
		for (int i = 0; i < this.nMaxAniIndex; i++)
		{
			this.skaAniDatas[i] = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_tutorial_new" + (num + i));
		}
		// The animation must be set before Move_LargeBoard starts, because the nested
		// CorTimer_Button reads track 0's current entry as soon as it is started.
		this.m_skaTutorial.skeletonDataAsset = this.skaAniDatas[this.nCurrentAniIndex];
		this.m_skaTutorial.Reset();
		this.m_skaTutorial.state.ClearTrack(0);
		this.m_skaTutorial.state.SetAnimation(0, strTutorialIndexs[this.nCurrentAniIndex++], true);
		base.StartCoroutine(this.Move_LargeBoard(false));
		// Loads the stored tutorial log list, appends a record with time, language, OS and current
		// stage, and saves it back.
		SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialInfoFile();
		string nowTime = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		CLogFileManager.mcd_TutorialInfo mcd_TutorialInfo = new CLogFileManager.mcd_TutorialInfo();
		mcd_TutorialInfo.strNow_Time = nowTime;
		mcd_TutorialInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		mcd_TutorialInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		mcd_TutorialInfo.strStage = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.strStage;
		SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Add(mcd_TutorialInfo);
		SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialInfoFile();
		// When log sending is on, the file is reloaded and a coroutine on this popup sends the
		// stored tutorial records.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialInfoFile();
			base.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendTutorialAllInfo());
		}
		this.m_bInitPopup = true;
	}

	private void SetButtonName(bool bNext)
	{
		this._bButtonNext = bNext;
		if (bNext)
		{
			CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_Tutorial_Next");
		}
		else
		{
			CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_Tutorial_Play");
		}
	}

	/// <summary>
	/// Opening snaps the board to the origin, then waits for the button timer. Closing tweens for
	/// 0.5 s with a curve of 1, then 1.05, then 0. Since 1 is the to position (x 0) and 0 is the
	/// from position (x -1500), the board overshoots slightly and then slides out left. The wait
	/// matches the duration before teardown and the close sound.
	/// </summary>
	public IEnumerator Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			this._objMainBoard.transform.position = Vector3.zero;
			yield return base.StartCoroutine(this.CorTimer_Button());
		}
		else
		{
			TweenPosition tweenMove;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(-1500f, 0f, 0f);
			tweenMove.to = new Vector3(0f, 0f, 0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f)
			});
			tweenMove.Play();
			yield return new WaitForSeconds(0.5f);
			yield return base.StartCoroutine(this.CorDestroy_Popup());
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			yield return 0;
		}
		yield break;
	}

	/// <summary>
	/// Waits for the end time of the entry on track 0, then shows the button; the wait length is
	/// read when the coroutine starts.
	/// </summary>
	private IEnumerator CorTimer_Button()
	{
		yield return new WaitForSeconds(this.m_skaTutorial.state.GetCurrent(0).EndTime);
		this.m_ObjButton.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Drops every reference to the skeleton assets and waits a frame so
	/// Resources.UnloadUnusedAssets can free them, then has the scene manager destroy the popup.
	/// </summary>
	private IEnumerator CorDestroy_Popup()
	{
		this.m_skaTutorial.skeletonDataAsset = null;
		for (int i = 0; this.skaAniDatas != null && i < this.skaAniDatas.Length; i++)
		{
			this.skaAniDatas[i] = null;
		}
		this.skaAniDatas = null;
		yield return new WaitForEndOfFrame();
		Resources.UnloadUnusedAssets();
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_TutorialPopupRoot2();
		yield break;
	}

	/// <summary>
	/// Ignored while m_bTimeFinish is set.
	/// </summary>
	public void Close_Popup()
	{
		if (this.m_bTimeFinish)
		{
			return;
		}
		base.StartCoroutine(this.Move_LargeBoard(true));
	}

	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		if (this.m_bTimeFinish)
		{
			return;
		}
		// Stores 1 under a key built from keyNewTutorial, the tutorial number, an underscore and
		// the player ID, so the flag is kept per tutorial and per player.
		CEncPlayerPreData.SetEncInt(string.Concat(new object[]
		{
			Singleton<MyGameInfo>.Instance.keyNewTutorial,
			this._nTutorialIndex,
			"_",
			NMSession.GetInstance().GetPlayerID()
		}), 1);
		base.StartCoroutine(this.Move_LargeBoard(true));
	}

	/// <summary>
	/// Hides the button until the timer for the next animation shows it again.
	/// </summary>
	public void Click_Ok()
	{
		this.m_ObjButton.SetActive(false);
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		// On Next, shows the next title and text, swaps in the next skeleton asset and animation,
		// and turns the button into Play once nCurrentAniIndex reaches the page count; otherwise
		// it closes.
		if (this._bButtonNext)
		{
			CLocalizeManager.LocalizeLabel(this._strTutorialTitle[this._nTutorialTextIndex], this.m_UITextTitle);
			CLocalizeManager.LocalizeLabel(this._strTutorialText[this._nTutorialTextIndex++], this.m_UITextDesc);
			base.StartCoroutine(this.CorTimer_Button());
			this.m_skaTutorial.skeletonDataAsset = this.skaAniDatas[this.nCurrentAniIndex];
			this.m_skaTutorial.Reset();
			this.m_skaTutorial.state.ClearTrack(0);
			this.m_skaTutorial.state.SetAnimation(0, this._strTutorialIndexs[this.nCurrentAniIndex++], true);
			if (this.nCurrentAniIndex >= this.nMaxAniIndex)
			{
				this.SetButtonName(false);
			}
		}
		else
		{
			base.StartCoroutine(this.Move_LargeBoard(true));
		}
	}
}
