/*
 * Drives a scripted in-game tutorial as a singleton component. CorTutorial picks the path. Index 0
 * just re-enables touch. Indexes other than 1 open a tutorial popup and wait for it to close.
 * Index 1 loads the localized text rows and runs CorTutorialController while polling
 * TutorialInputT1 every frame. The controller walks one JSON step per text row. It sets the hint
 * animation, the dark overlay hole, the preview and the allowed moves in shared fields, then waits
 * for isNext. Input handlers report gestures through IsGoNext, which sets isNext only when the
 * gesture matches the step's activeIndex. TutorialEnd sets isEnd, hides the UI and stores progress
 * in encrypted prefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using Spine;
using UnityEngine;

public class CTutorialManager : Singleton<CTutorialManager>
{
	/// <summary>
	/// The enum values do two jobs. CorSetAni uses them as indexes into strAniName, the skeleton's
	/// animation list in data order. IsGoNext compares them with activeIndex, the action number
	/// read from each script step.
	/// </summary>
	private enum emActive
	{
		emActivedrag_down = 0,
		emActivedrag_left = 1,
		emActivedrag_right = 2,
		emActivedirect_down = 3,
		emActivedirect_up = 4,
		emActiveTouch = 5,
		emActiveRotate = 6,
		emActiveItemUse = 7,
		SIZE = 8
	}

	public Transform L_UIComboBoomTop;

	public Transform P_UIComboBoomTop;

	public GameObject objMovePosBlockPreview;

	public SpriteRenderer[] movePosBlockPreview;

	public SpriteRenderer[] movePosBlockCPreview;

	public GameObject objCTutorial;

	public CTutorialO blackO;

	public GameObject blackBg_L;

	public GameObject blackTopBg_L;

	public GameObject blackBg_P;

	public GameObject blackBottomBg_P;

	public GameObject objCat;

	public GameObject objTutorialUI1;

	public GameObject objTutorialUI2;

	public Transform transTutorialExBox;

	public UILabel LabelTutorialEx;

	public SkeletonAnimation TutorialAni;

	public SkeletonAnimation TutorialAniDown;

	public SkeletonAnimation TutorialAniCanvas;

	[HideInInspector]
	public SkeletonDataAsset TutorialAniAsset;

	[HideInInspector]
	public SkeletonDataAsset TutorialAniDownAsset;

	[HideInInspector]
	public SkeletonDataAsset TutorialAniCanvasAsset;

	public Transform traBlackHole;

	public Transform traO;

	public GameObject m_ObjButtonSkip;

	public int tutorialTextListCount;

	public int tutorialSetExIndexCount;

	[HideInInspector]
	public int m_nTutorialIndexMana = 3;

	[HideInInspector]
	public int m_nTutorialIndexFx = 30;

	[HideInInspector]
	public int m_nTutorialIndexFxStage1_30 = 18;

	[HideInInspector]
	public int m_nTutorialIndexOfFxStage1_1 = 25;

	[HideInInspector]
	public int m_nTutorialIndexOfFxStage1_2 = 26;

	[HideInInspector]
	public int m_nTutorialIndexOfManaStage1_1 = 27;

	[HideInInspector]
	public int m_nTutorialIndexOfManaStage1_2 = 28;

	[HideInInspector]
	public int m_nTutorialIndexOfStage26 = 29;

	/// <summary>
	/// Depths restored on an item button after an item step ends. Slot 0 is the button, 1 the dim
	/// and block sprites, 2 the label and 3 the label background. tutorialItemDepth uses the same
	/// slot order for the lowered depths that CorOPos applies while the item is highlighted.
	/// </summary>
	private int[] beforItemDepth = new int[4] { 7, 9, 11, 10 };

	private int[] tutorialItemDepth = new int[4] { 6, 7, 9, 8 };

	/// <summary>
	/// Child object names looked up with FindChild on the landscape and portrait item buttons.
	/// </summary>
	private string strDim = "dim";

	private string strBg = "bg";

	private string strLable = "label";

	private string[] strBlock = new string[4] { "block1", "block2", "block3", "block4" };

	/// <summary>
	/// Comma-separated list. CorTutorial parses the first entry as an int for the seen-flag prefs
	/// key and the popup call, and passes the whole split list to the popup.
	/// </summary>
	[HideInInspector]
	public string strTutorialIndex = "0";

	public GameObject _objOffsetFace;

	private GameObject _objPrefabFace;

	private SkeletonAnimation _skeletonAnimation;

	private bool _bPushSkipButton;

	private bool _bFxStart;

	private bool _bManaStart;

	[HideInInspector]
	public bool isEnd = true;

	/// <summary>
	/// -1 means each step takes its hole cell from the script. Any other value is a grid cell (row
	/// * 9 + column) found by CorSetOPosBlockIndex that replaces the script's cell. TutorialEnd
	/// puts it back to -1 on the Fx path.
	/// </summary>
	private int _nSetOPosIndex = -1;

	private string[] strIsThisStageBlockCratedData = new string[32]
	{
		"[1,1,3,1,3]", "[1,1,3,1,3]", "[0,1,2,3,1]", "[0]", "[1,1,5,3,2]", "[0]", "[1,1,3,2,4]", "[0]", "[0]", "[0]",
		"[1,0,3,1,2]", "[0]", "[1,0,3,1,3]", "[0]", "[0]", "[0]", "[0]", "[0]", "[1,0,2,1,3]", "[0]",
		"[0]", "[0]", "[0]", "[0]", "[1,0,2,5,0]", "[1,0,2,5,3]", "[1,0,4,5,3]", "[1,0,4,5,3]", "[0]", "[0]",
		"[1, 1, 1, 3, 3]", "[1, 0, 1, 3, 3]"
	};

	/// <summary>
	/// One JSON script per tutorial index, read as strStageTutorialData[index - 1]. Each inner
	/// array is one step. CorTutorialController reads its fields in order: action, hole cell, hole
	/// size, move target, then an optional value whose meaning depends on the step (direction when
	/// a move target is set, rotation count for action 6, item slot for action 7). Example:
	/// [5,94,2,-1] gives action 5 (touch), hole at cell 94, size 2 and no move target.
	/// </summary>
	private string[] strStageTutorialData = new string[32]
	{
		"[[5,-2,0,-1],[1,-2,0,0,1],[2,-2,0,3,2],[6,-2,0,-1,2],[0,-1,0,-1],[5,-2,0,-1]]", "[[5,94,2,-1],[5,94,2,-1]", "[[7,-2,0,-1,4],[7,-2,0,-1,4]]", "[[5,-2,0,-1],[7,-2,0,-1,0],[7,-2,0,-1,0]", "[[5,91,2,-1],[0,-1,0,-1],[5,53,1,-1]]", "[[5,83,2,-1],[5,83,2,-1],[5,83,2,-1],[5,83,2,-1]]", "[[5,-2,0,-1],[7,-2,0,-1,4],[0,-1,0,-1],[5,-2,0,-1]]", "[[5,97,4,-1],[5,97,4,-1],[7,-2,0,-1,1],[7,97,1,-1,1],[5,97,4,-1]]", "[[5,64,2,-1],[5,-2,0,-1],[0,-1,0,-1],[5,-2,0,-1]]", "[[7,-2,0,-1,2],[7,67,1,-1,2],[5,-2,0,-1]]",
		"[[5,94,2,-1],[5,94,2,-1]]", "[[5,99,2,-1],[5,-2,0,-1],[5,99,2,-1],[5,-2,0,-1]]", "[[5,94,2,-1]]", "[[5,85,2,-1],[5,85,2,-1],[5,85,2,-1]]", "[[5,83,2,-1]]", "[[5,107,2,-1],[5,107,2,-1],[5,-2,0,-1]]", "[[5,92,4,-1],[5,92,4,-1],[7,-2,1,-1,3],[5,92,4,-1]]", "[[5,1000,2,-1],[5,2,2,-1],[5,2,2,-1]]", "[[5,67,2,-1],[0,-1,0,-1]]", "[[5,85,2,-1]]",
		"[[5,85,2,-1],[5,85,2,-1]]", "[[5,99,2,-1],[5,99,2,-1]]", "[[5,100,2,-1]]", "[[5,85,2,-1],[5,85,2,-1]]", "[[5,-2,0,-1],[0,-1,0,-1]]", "[[1,-2,0,0,1],[6,-2,0,-1,1],[0,-1,0,-1]]", "[[5,-2,0,-1],[7,-2,0,-1,4],[5,-2,0,-1],[5,-2,0,-1]]", "[[6,-2,0,-1,1],[7,-2,0,-1,4],[0,-1,0,-1],[5,-2,0,-1]]", "[[5,99,2,-1]]", "[[5,1000,2,-1],[5,2,2,-1],[5,2,2,-1]]",
		"[[0,-2, 0, -1], [5, -2, 0, -1]]", "[[0,-2, 0, -1], [5, -2, 0, -1], [5, -2, 0, -1], [5, -2, 0, -1]"
	};

	/// <summary>
	/// Reset to 0 by Init, and set to 1 only for index 1 while the first-tutorial prefs flag is
	/// still 1.
	/// </summary>
	[HideInInspector]
	public int isCreatedBlock;

	/// <summary>
	/// Chooses how MakeBlock spreads CreatedBlockColor1 and CreatedBlockColor2. 0 places the two
	/// picks at blocks 0 and 3; any other value places them at blocks 0 and 2.
	/// </summary>
	[HideInInspector]
	public int CreatedBlockKind;

	[HideInInspector]
	public int CreatedBlockColor1;

	[HideInInspector]
	public int CreatedBlockColor2;

	/// <summary>
	/// Column offset added to the spawn position in MakeBlock, in multiples of moveSize.
	/// </summary>
	[HideInInspector]
	public int BlockPos;

	[HideInInspector]
	public CBlock ItemTutorialSelecedBlock;

	[HideInInspector]
	public bool isBoomClick;

	/// <summary>
	/// Tutorial id. 0 means no tutorial, 1 runs the scripted steps, and any other value shows a
	/// popup. It also selects the script row and the text rows.
	/// </summary>
	[HideInInspector]
	public int index;

	[HideInInspector]
	public int tutorialKind;

	[HideInInspector]
	public int nSceneLength;

	/// <summary>
	/// Localized rows whose Tutorialindex equals index as a string. Its count sets how many script
	/// steps the controller runs.
	/// </summary>
	private List<LocalizeTutorialData> textList;

	/// <summary>
	/// Names of TutorialAni's animations, filled at the start of each scripted run so emActive
	/// values can index them.
	/// </summary>
	private string[] strAniName;

	/// <summary>
	/// Set to 0 when a scripted run starts. While it is 1, horizontal swipes are ignored in the
	/// touch and mouse handlers.
	/// </summary>
	[HideInInspector]
	public int TutorialIndex;
	// 튜토리얼 종류 (index 값); the numbers are a guess
	public enum emTutorialIndex
	{
		NONE = 0,
		BONUS = 1,
		KKOMI = 2,
	}

	private int TutorialCountLeft;

	private int TutorialCountRight;

	private int TutorialCountRotate;

	/// <summary>
	/// True from touch or mouse press until release. It guards the move and release handling so a
	/// release without a tracked press does nothing.
	/// </summary>
	private bool isTouchedOK;

	/// <summary>
	/// Step-complete flag. IsGoNext or CorDelayDown raises it; CorTutorialController polls it and
	/// clears it.
	/// </summary>
	[HideInInspector]
	public bool isNext;

	/// <summary>
	/// Horizontal moves allowed on the current step, set from the step's direction value. Both are
	/// cleared between steps.
	/// </summary>
	private bool leftMove;

	private bool rightMove;

	/// <summary>
	/// Drop allowed only on action 0 steps. Every drop handler clears it first, so one step accepts
	/// a single drop.
	/// </summary>
	private bool isDropOk;

	/// <summary>
	/// The current step's array from the parsed script.
	/// </summary>
	private JSONArray jd2;

	/// <summary>
	/// Latches true on the first CorDelayDown run, so later calls skip the hiding and waiting.
	/// </summary>
	private bool isStartCorDelayDown;

	private bool isTutorialTouchLock;

	/// <summary>
	/// Start x minus current x in screen pixels. A positive value means the finger moved left.
	/// </summary>
	private float moveXDistance;

	private float moveXDistanceABS;

	private float moveYDistanceABS;

	private bool isBlockMove;

	/// <summary>
	/// Press time in Unix milliseconds.
	/// </summary>
	private double timeStartTouch;

	private float speed;

	private RaycastHit hitUI;

	public bool isIdle3;

	private float inputCurrentTime;

	/// <summary>
	/// Counts rightward swipe moves. Once it passes movePos, further right swipes are ignored.
	/// </summary>
	private int nRightMoveCount;

	/// <summary>
	/// Lets the first ShowLandscapeMode call only set up the overlay and layers.
	/// </summary>
	private bool isFirstShowLandscapeModeCall;

	[HideInInspector]
	public Vector3 startVecTutorialFx = Vector3.zero;

	/// <summary>
	/// Set per run to a point three block widths left of the spawn column plus half a block, one
	/// and a half blocks below the spawn row. It anchors both the move preview and the
	/// IsMosvePosBlock probe.
	/// </summary>
	private Vector2 startPosRay = Vector2.zero;

	/// <summary>
	/// Action of the current step (emActive value); -1 between steps.
	/// </summary>
	private int activeIndex = -1;

	/// <summary>
	/// Hole cell for the overlay. -1 hides the overlay, -2 shows it without a hole, and a positive
	/// value is row * 9 + column.
	/// </summary>
	private int blackOPos = -1;

	private int blackOSize = -1;

	/// <summary>
	/// Target column offset from startPosRay for move steps; -1 means the step has no move target.
	/// </summary>
	private int movePos = -1;

	/// <summary>
	/// Rotations still required on a rotate step. -1 means no rotate step, so taps are reported as
	/// touch and item actions instead of rotating.
	/// </summary>
	private int rotateCount = -1;

	/// <summary>
	/// Item slot for action 7 steps. 4 selects the combo-bomb button; other values index UIitem_L
	/// and UIitem_P.
	/// </summary>
	[HideInInspector]
	public int nOPos = -1;

	private emActive beforAnimation = emActive.emActiveTouch;

	private Vector2 startPoint = Vector2.zero;

	private Vector2 movePoint = Vector2.zero;

	/// <summary>
	/// Holds screen coordinates despite the World names. On release startPointWorld becomes start
	/// minus end, so a positive y means the finger moved down the screen. tmpPointWorld is the drag
	/// anchor and is moved after each horizontal step, so one long drag can make several moves.
	/// </summary>
	private Vector3 startPointWorld = Vector3.zero;

	private Vector3 movePointWorld = Vector3.zero;

	private Vector3 tmpPointWorld = Vector3.zero;

	/// <summary>
	/// Set true only when the uiCam ray at the press point hits nothing. Gameplay gestures are
	/// processed only then.
	/// </summary>
	private bool isPressUIButton = true;

	private float inputMaxTime = 30f;

	private float addSpeed = 1f;

	/// <summary>
	/// Switches the explanation label to the dynamic font when an asset bundle has been downloaded,
	/// the same setup Init_Font repeats per run.
	/// </summary>
	private IEnumerator Start()
	{
		isEnd = true;
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			CFileManger.mcd_AssetBundle assetBundle = SingletonNotCreate<CFileManger>.Instance.GetAssetBungle();
			if (assetBundle != null && assetBundle.iDownLoad > 0)
			{
				LabelTutorialEx.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
				LabelTutorialEx.fontSize = 40;
				LabelTutorialEx.spacingX = -1;
			}
		}
		yield return 0;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Drops the skeleton data references so the asset can be released while the object is
	/// disabled.
	/// </summary>
	private void OnDisable()
	{
		if (TutorialAniAsset)
		{
			TutorialAni.skeletonDataAsset = null;
			TutorialAniAsset = null;
		}
	}

	public void SetOPosBlockIndex()
	{
		StartCoroutine(CorSetOPosBlockIndex());
	}

	/// <summary>
	/// Casts 9 units straight down from a point half a block right of startVecTutorialFx.x and two
	/// and a half blocks below the spawn row. The first play or choco block hit becomes the hole
	/// cell, for example column 3, row 2 gives 2 * 9 + 3 = 21. If nothing is hit, touch is
	/// re-enabled and no tutorial starts.
	/// </summary>
	private IEnumerator CorSetOPosBlockIndex()
	{
		CBlock item = null;
		Vector2 startRay = new Vector2(startVecTutorialFx.x + SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize, SingletonNotCreate<CGameManager>.Instance._createBlockXY.y - (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * 2f));
		RaycastHit2D hit = Physics2D.Raycast(startRay, -Vector2.up, 9f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
		if (hit)
		{
			item = hit.transform.GetComponent<CBlock>();
			if (item != null)
			{
				int nX = item.m_nX;
				int nY = item.m_nY;
				Singleton<CTutorialManager>.Instance.Init(true);
				_nSetOPosIndex = nY * 9 + nX;
				StartCoroutine(Singleton<CTutorialManager>.Instance.CorTutorial());
			}
			else
			{
				SingletonNotCreate<CGameManager>.Instance.canTouch = true;
			}
		}
		else
		{
			SingletonNotCreate<CGameManager>.Instance.canTouch = true;
		}
		yield return 0;
	}

	private bool isNoTutorial()
	{
		if (index == 0)
		{
			return true;
		}
		return false;
	}

	private void Init_Font()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			CFileManger.mcd_AssetBundle assetBundle = SingletonNotCreate<CFileManger>.Instance.GetAssetBungle();
			if (assetBundle != null && assetBundle.iDownLoad > 0)
			{
				LabelTutorialEx.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
				LabelTutorialEx.fontSize = 40;
				LabelTutorialEx.spacingX = -1;
			}
		}
	}

	/// <summary>
	/// Only resets isCreatedBlock. The prefs flag defaults to 1 when unset, so a fresh player on
	/// index 1 gets isCreatedBlock = 1.
	/// </summary>
	public void Init(bool bNoInit)
	{
		isCreatedBlock = 0;
		if (index == 1 && CEncPlayerPreData.GetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 1) == 1)
		{
			isCreatedBlock = 1;
		}
	}

	/// <summary>
	/// Must be started as a coroutine. For index 1 it owns the input loop, and it returns only
	/// after isEnd is set.
	/// </summary>
	public IEnumerator CorTutorial()
	{
		Debug.LogError("devlog pre CorTutorial start");
		if (isNoTutorial())
		{
			SingletonNotCreate<CGameManager>.Instance.canTouch = true;
			yield break;
		}
		// Popup path. The popup opens only when the per-player key built from the first listed
		// index reads 0. The loop then waits, checking every half second, until the popup object
		// is gone; if no popup exists it exits at once.
		if (index != 1)
		{
			string[] strTutorialIndexs = strTutorialIndex.Split(',');
			if (strTutorialIndexs != null && strTutorialIndexs[0] != null && CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyNewTutorial + strTutorialIndexs[0] + "_" + NMSession.GetInstance().GetPlayerID(), 0) == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_TutorialPopupRoot2(strTutorialIndex.Split(','), int.Parse(strTutorialIndexs[0]));
			}
			while (SingletonNotCreate<CMainSceneManager>.Instance.m_ObjPopupTutorial != null)
			{
				yield return new WaitForSeconds(0.5f);
			}
			yield break;
		}
		// Fx and Mana runs exclude each other. If the other one has already started, touch is
		// re-enabled and this run quits before any UI is shown.
		if (index == m_nTutorialIndexFx)
		{
			if (_bManaStart)
			{
				SingletonNotCreate<CGameManager>.Instance.canTouch = true;
				yield break;
			}
			_bFxStart = true;
		}
		else if (index == m_nTutorialIndexMana)
		{
			if (_bFxStart)
			{
				SingletonNotCreate<CGameManager>.Instance.canTouch = true;
				yield break;
			}
			_bManaStart = true;
		}
		Init_Font();
		objTutorialUI1.SetActive(true);
		objTutorialUI2.SetActive(true);
		objCTutorial.SetActive(true);
		// Caches animation names in data order so CorSetAni can index them with emActive values.
		List<Spine.Animation> AniList = TutorialAni.skeleton.Data.Animations;
		strAniName = new string[AniList.Count];
		for (int i = 0; i < strAniName.Length; i++)
		{
			strAniName[i] = AniList[i].Name;
		}
		// Adds a tutorial-start record (time, language, OS, stage) to the tutorial info file and
		// saves it before the steps begin.
		SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialInfoFile();
		string strnowTime = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		CLogFileManager.mcd_TutorialInfo tutorialInfo = new CLogFileManager.mcd_TutorialInfo();
		tutorialInfo.strNow_Time = strnowTime;
		tutorialInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		tutorialInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		tutorialInfo.strStage = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.strStage;
		SingletonNotCreate<CLogFileManager>.Instance.listTutorialInfo.Add(tutorialInfo);
		SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialInfoFile();
		SingletonNotCreate<CMainSceneManager>.Instance.m_nStartTutorial = true;
		isDropOk = false;
		// Holds the controller wait and the input loop below open until TutorialEnd sets isEnd
		// back to true.
		isEnd = false;
		SingletonNotCreate<CUIButtonExit>.Instance.isTutorialLock = true;
		if (index != 0)
		{
			TutorialIndex = 0;
			if (textList != null)
			{
				textList.Clear();
				textList = null;
			}
			// Matches rows by comparing Tutorialindex with index turned into a string, for example
			// 1 becomes "1".
			textList = (from data in Singleton<CLocalizeManager>.Instance.TUTORIALDATA.dataArray
				where data.Tutorialindex.Equals(string.Empty + index)
				select data).ToList();
			tutorialTextListCount = textList.Count;
			// The controller has not started yet, so tutorialSetExIndexCount still holds the step
			// reached by an earlier run, or 0.
			if (Singleton<CTutorialManager>.Instance.tutorialTextListCount == 4 && Singleton<CTutorialManager>.Instance.tutorialSetExIndexCount == 2)
			{
				SingletonNotCreate<CGameManager>.Instance.HideBlockhighlight();
			}
			SingletonNotCreate<CGameManager>.Instance.isTutorial = true;
			// Example with spawn at (0, 5), BlockMoveSize 1 and BlockHalfMoveSize 0.5: x = 0 + 0.5
			// - 3 = -2.5 and y = 5 - 1.5 = 3.5.
			startPosRay = new Vector2(SingletonNotCreate<CGameManager>.Instance._createBlockXY.x + SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * 3f, SingletonNotCreate<CGameManager>.Instance._createBlockXY.y - (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize));
			StartCoroutine(CorTutorialController());
			// Input is read here once per frame, after the controller has configured the first
			// step.
			while (!isEnd)
			{
				TutorialInputT1();
				yield return 0;
			}
		}
		if (Singleton<CTutorialManager>.Instance.tutorialTextListCount == 3 && Singleton<CTutorialManager>.Instance.tutorialSetExIndexCount == 2 && SingletonNotCreate<CGameManager>.Instance.yonghwaFake == 1)
		{
			SingletonNotCreate<CGameManager>.Instance.HideBlockhighlight();
		}
	}

	/// <summary>
	/// Runs one loop pass per text row. Each pass shows the text, applies the step's script fields,
	/// waits for isNext, then undoes the step's item and overlay changes. The script row must have
	/// at least as many steps as textList has rows.
	/// </summary>
	private IEnumerator CorTutorialController()
	{
		int j = 0;
		JSONArray jd1 = JSONNode.Parse(strStageTutorialData[index - 1]).AsArray;
		int loopCount = textList.Count;
		int i = 0;
		while (i < loopCount)
		{
			objTutorialUI1.SetActive(true);
			objTutorialUI2.SetActive(true);
			objCTutorial.SetActive(true);
			traO.gameObject.SetActive(false);
			isNext = false;
			isDropOk = false;
			// In the two mana stage tutorials the second step (i == 1) switches on the tutorial
			// effect through ComboBomManager.
			if (index == m_nTutorialIndexOfManaStage1_1 || index == m_nTutorialIndexOfManaStage1_2)
			{
				if (i == 1)
				{
					Singleton<ComboBomManager>.Instance.SetTutorialUseFx();
				}
			}
			j = 0;
			SetExBox(i);
			tutorialSetExIndexCount = i;
			jd2 = jd1[i].AsArray;
			activeIndex = jd2[j++].AsInt;
			// Actions 0 to 5 play their own animation, rotate (6) reuses the touch animation, and
			// item use (7) hides the hand.
			if (activeIndex <= 5)
			{
				StartCoroutine(CorSetAni((emActive)activeIndex));
			}
			else if (activeIndex == 6)
			{
				StartCoroutine(CorSetAni(emActive.emActiveTouch));
			}
			else
			{
				TutorialAni.gameObject.SetActive(false);
			}
			// When CorSetOPosBlockIndex supplied a cell, the script's hole value is skipped but
			// still consumed, so the later fields stay aligned.
			if (_nSetOPosIndex == -1)
			{
				blackOPos = jd2[j++].AsInt;
			}
			else
			{
				j++;
				blackOPos = _nSetOPosIndex;
			}
			blackOSize = jd2[j++].AsInt;
			// blackOSize is assigned first because StartCoroutine runs CorBlackOPos up to its
			// first yield at once, and that code reads the field.
			StartCoroutine(CorBlackOPos(blackOPos));
			movePos = jd2[j++].AsInt;
			if (movePos != -1)
			{
				StartCoroutine(CorPreViewBlockMove());
				// Direction value: 1 allows left only, 2 right only, and anything else both.
				switch (jd2[j++].AsInt)
				{
				case 1:
					leftMove = true;
					rightMove = false;
					break;
				case 2:
					leftMove = false;
					rightMove = true;
					break;
				default:
					leftMove = true;
					rightMove = true;
					break;
				}
			}
			else if (activeIndex == 6)
			{
				rotateCount = jd2[j++].AsInt;
			}
			else if (activeIndex == 0)
			{
				isDropOk = true;
			}
			else if (activeIndex == 7)
			{
				// Item step. The exit-button lock is lifted and item mode is flagged so the player
				// can press the highlighted item.
				isDropOk = false;
				nOPos = jd2[j++].AsInt;
				SingletonNotCreate<CUIButtonExit>.Instance.isTutorialLock = false;
				SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart = true;
				SingletonNotCreate<CGameManager>.Instance.isUsingItem = true;
				if (nOPos == 4)
				{
					StartCoroutine(CorOPos());
				}
				else
				{
					// For ordinary item slots the ring and highlight are set up only while no
					// OK/cancel box is open. Slots 1 and 2 also record the block under the hole.
					if (!SingletonNotCreate<CUIButtonExit>.Instance.isShowOKCancelBox)
					{
						SingletonNotCreate<CUIButtonExit>.Instance.ShowAddOneItemLabel(nOPos);
						StartCoroutine(CorOPos());
					}
					if (nOPos == 1 || nOPos == 2)
					{
						CorSetSelecedBlock();
					}
				}
			}
			// Waits here until IsGoNext or CorDelayDown sets isNext, or until TutorialEnd sets
			// isEnd. If neither happens, this coroutine never finishes.
			while (!isNext && !isEnd)
			{
				yield return 0;
			}
			yield return new WaitForSeconds(0.1f);
			if (isEnd)
			{
				yield break;
			}
			isNext = false;
			activeIndex = -1;
			blackOPos = -1;
			blackOSize = -1;
			leftMove = false;
			rightMove = false;
			movePos = -1;
			rotateCount = -1;
			// Undoes CorOPos. For slot 4 the overlay depth goes back to 49. For other slots the
			// button depths go back to beforItemDepth, the collider shrinks from 110x260 to 110x94
			// and the dim is shown again.
			if (nOPos != -1)
			{
				if (nOPos == 4)
				{
					blackBottomBg_P.GetComponent<UI2DSprite>().depth = 49;
					blackBg_L.GetComponent<UI2DSprite>().depth = 49;
				}
				else
				{
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].depth = beforItemDepth[0];
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.GetComponent<BoxCollider>().size = new Vector2(110f, 94f);
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strDim).gameObject.SetActive(true);
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strDim).GetComponent<UISprite>().depth = beforItemDepth[1];
					Transform tmpTrans = SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strLable);
					tmpTrans.GetComponent<UILabel>().depth = beforItemDepth[2];
					tmpTrans.FindChild(strBg).GetComponent<UISprite>().depth = beforItemDepth[3];
					if (nOPos == 0)
					{
						for (int k = 0; k < strBlock.Length; k++)
						{
							SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strBlock[k]).GetComponent<UI2DSprite>().depth = beforItemDepth[1];
							SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strBlock[k]).GetComponent<UI2DSprite>().depth = beforItemDepth[1];
						}
					}
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].depth = beforItemDepth[0];
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.GetComponent<BoxCollider>().size = new Vector2(110f, 94f);
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strDim).gameObject.SetActive(true);
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strDim).GetComponent<UISprite>().depth = beforItemDepth[1];
					tmpTrans = SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strLable);
					tmpTrans.GetComponent<UILabel>().depth = beforItemDepth[2];
					tmpTrans.FindChild(strBg).GetComponent<UISprite>().depth = beforItemDepth[3];
				}
			}
			nOPos = -1;
			SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart = false;
			SingletonNotCreate<CUIButtonExit>.Instance.isTutorialLock = true;
			SingletonNotCreate<CGameManager>.Instance.isUsingItem = false;
			isDropOk = false;
			blackO.gameObject.SetActive(false);
			objMovePosBlockPreview.SetActive(false);
			i++;
		}
		// Reached only after every text row has been completed.
		TutorialEnd();
	}

	/// <summary>
	/// Does nothing unless index is 1. Otherwise it adds one to the per-stage "StageTutorial"
	/// counter in encrypted prefs and hides all tutorial UI.
	/// </summary>
	public void TutorialEnd()
	{
		if (index != 1)
		{
			return;
		}
		isEnd = true;
		CEncPlayerPreData.SetEncInt("StageTutorial" + SingletonNotCreate<CStageManger>.Instance.stageNum, CEncPlayerPreData.GetEncInt("StageTutorial" + SingletonNotCreate<CStageManger>.Instance.stageNum, 0) + 1);
		m_ObjButtonSkip.SetActive(false);
		blackO.gameObject.SetActive(false);
		objCTutorial.SetActive(false);
		objTutorialUI1.SetActive(false);
		Destroy_CatFace();
		objTutorialUI2.SetActive(false);
		SingletonNotCreate<CGameManager>.Instance.isTutorial = false;
		// On stage 16 the Mana and Fx branches leave touch disabled and do not write the
		// first-time flag. Elsewhere both are done here.
		if (index == m_nTutorialIndexMana)
		{
			_bManaStart = false;
			SingletonNotCreate<CGameManager>.Instance.isTutorialMana = false;
			if (SingletonNotCreate<CStageManger>.Instance.stageNum != 16)
			{
				SingletonNotCreate<CGameManager>.Instance.canTouch = true;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyTutorialManaFirst, 1);
			}
		}
		else if (index == m_nTutorialIndexFx || index == m_nTutorialIndexFxStage1_30)
		{
			_bFxStart = false;
			SingletonNotCreate<CGameManager>.Instance.isTutorialFX = false;
			if (SingletonNotCreate<CStageManger>.Instance.stageNum != 16)
			{
				SingletonNotCreate<CGameManager>.Instance.canTouch = true;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.keyTutorialFxFirst, 1);
			}
			_nSetOPosIndex = -1;
		}
		SingletonNotCreate<CUIButtonExit>.Instance.isTutorialLock = false;
		SingletonNotCreate<CUIButtonExit>.Instance.isTutorialItemStart = false;
		if (SingletonNotCreate<CHelpBox>.Instance != null)
		{
			SingletonNotCreate<CHelpBox>.Instance.IsFlyEnd = true;
		}
	}

	private void Destroy_CatFace()
	{
		// The face animation is stopped and its track cleared before the prefab is destroyed.
		if (_skeletonAnimation != null)
		{
			_skeletonAnimation.Reset();
			_skeletonAnimation.state.ClearTrack(0);
			_skeletonAnimation = null;
		}
		UnityEngine.Object.Destroy(_objPrefabFace);
	}

	/// <summary>
	/// A 0.01-unit ray from the hole centre picks the play block under it. If none is hit, the
	/// previously stored block is kept.
	/// </summary>
	private void CorSetSelecedBlock()
	{
		RaycastHit2D hit = Physics2D.Raycast(blackO.transform.position, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
		if (hit)
		{
			ItemTutorialSelecedBlock = hit.transform.GetComponent<CBlock>();
		}
	}

	public void SetActiveObjO(bool isShow)
	{
		traO.gameObject.SetActive(isShow);
	}

	/// <summary>
	/// Places the preview at startPosRay.x - half + movePos * size. With startPosRay.x -2.5, size 1
	/// and movePos 3 that is 0. BlockColor - 1 picks the sprite, so colour 1 uses slot 0.
	/// ListNewBlock needs at least as many entries as each preview array.
	/// </summary>
	private IEnumerator CorPreViewBlockMove()
	{
		objMovePosBlockPreview.SetActive(true);
		objMovePosBlockPreview.transform.position = new Vector3(startPosRay.x - SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * movePos, objMovePosBlockPreview.transform.position.y, 0f);
		for (int i = 0; i < movePosBlockPreview.Length; i++)
		{
			movePosBlockPreview[i].sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor - 1];
		}
		for (int i = 0; i < movePosBlockCPreview.Length; i++)
		{
			movePosBlockCPreview[i].sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor - 1];
		}
		yield return 0;
	}

	private IEnumerator CorOPos()
	{
		// Waits to the end of the frame before reading UI positions. The ring's position is mapped
		// from UI camera space to the main camera.
		yield return new WaitForEndOfFrame();
		traO.gameObject.SetActive(true);
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			if (nOPos == 4)
			{
				traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(L_UIComboBoomTop.position);
				// In landscape the ring on the combo-bomb button is shifted 0.5 units right, and
				// the overlay depth drops to 11.
				traO.position = new Vector3(traO.position.x + 0.5f, traO.position.y, traO.position.z);
				blackBg_L.GetComponent<UI2DSprite>().depth = 11;
			}
			else
			{
				// The collider grows to 110x260 while the item is highlighted;
				// CorTutorialController shrinks it back after the step.
				SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.GetComponent<BoxCollider>().size = new Vector2(110f, 260f);
				traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.position);
				SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].depth = tutorialItemDepth[0];
				SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strDim).GetComponent<UISprite>().depth = tutorialItemDepth[1];
				if (nOPos == 0)
				{
					for (int i = 0; i < strBlock.Length; i++)
					{
						SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strBlock[i]).GetComponent<UI2DSprite>().depth = tutorialItemDepth[1];
					}
				}
				Transform tmpTrans = SingletonNotCreate<CUIButtonExit>.Instance.UIitem_L[nOPos].transform.FindChild(strLable);
				tmpTrans.GetComponent<UILabel>().depth = tutorialItemDepth[2];
				tmpTrans.FindChild(strBg).GetComponent<UISprite>().depth = tutorialItemDepth[3];
			}
		}
		else if (nOPos == 4)
		{
			traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(P_UIComboBoomTop.position);
			blackBottomBg_P.GetComponent<UI2DSprite>().depth = 11;
		}
		else
		{
			SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.GetComponent<BoxCollider>().size = new Vector2(110f, 260f);
			traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.position);
			SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].depth = tutorialItemDepth[0];
			SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strDim).GetComponent<UISprite>().depth = tutorialItemDepth[1];
			if (nOPos == 0)
			{
				for (int i = 0; i < strBlock.Length; i++)
				{
					SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strBlock[i]).GetComponent<UI2DSprite>().depth = tutorialItemDepth[1];
				}
			}
			Transform tmpTrans = SingletonNotCreate<CUIButtonExit>.Instance.UIitem_P[nOPos].transform.FindChild(strLable);
			tmpTrans.GetComponent<UILabel>().depth = tutorialItemDepth[2];
			tmpTrans.FindChild(strBg).GetComponent<UISprite>().depth = tutorialItemDepth[3];
		}
		yield return 0;
	}

	/// <summary>
	/// The parameter shadows the field index. Only the special values -1 and -2 are tested on the
	/// parameter; placement uses the blackOPos field, which holds the same value when called from
	/// the controller.
	/// </summary>
	private IEnumerator CorBlackOPos(int index)
	{
		if (index == -1)
		{
			blackBg_L.SetActive(false);
			blackTopBg_L.SetActive(false);
			blackBg_P.SetActive(false);
			blackBottomBg_P.SetActive(false);
			yield break;
		}
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			blackBg_L.SetActive(true);
			blackTopBg_L.SetActive(true);
			blackBg_P.SetActive(false);
			blackBottomBg_P.SetActive(false);
		}
		else
		{
			blackBg_P.SetActive(true);
			blackBottomBg_P.SetActive(true);
			blackBg_L.SetActive(false);
			blackTopBg_L.SetActive(false);
		}
		if (index == -2)
		{
			blackO.gameObject.SetActive(false);
			yield break;
		}
		blackO.gameObject.SetActive(true);
		blackO.size = blackOSize;
		// Size 1 swaps the hand for the downward animation.
		if (blackOSize == 1)
		{
			TutorialAni.gameObject.SetActive(false);
			TutorialAniDown.gameObject.SetActive(true);
		}
		else
		{
			TutorialAniDown.gameObject.SetActive(false);
		}
		// Cell to world: column = pos % 9, row = pos / 9, x = start x + half + column * size, y =
		// start y - half - row * size. Cell 94 gives column 4, row 10. A cell value of 0 leaves
		// the hole where it was.
		if (blackOPos > 0)
		{
			int x = 0;
			int y = 0;
			x = blackOPos % 9;
			int tmp = blackOPos / 9;
			y = ((tmp >= 0) ? tmp : 0);
			float fx = SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x + Singleton<MyGameInfo>.Instance.moveHalfSize;
			fx += x * Singleton<MyGameInfo>.Instance.moveSize;
			float fy = SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y - Singleton<MyGameInfo>.Instance.moveHalfSize;
			fy -= y * Singleton<MyGameInfo>.Instance.moveSize;
			blackO.transform.position = new Vector3(fx, fy, 0f);
		}
		yield return 0;
	}

	/// <summary>
	/// Restarts the looping clip from a clean state, then waits one clip length. The loop keeps
	/// playing after that wait.
	/// </summary>
	private IEnumerator CorSetAni(emActive index)
	{
		TutorialAni.gameObject.SetActive(false);
		bool isLoop = true;
		TutorialAni.Reset();
		TutorialAni.state.ClearTrack(0);
		TutorialAni.state.SetAnimation(0, strAniName[(int)index], isLoop);
		beforAnimation = index;
		TutorialAni.gameObject.SetActive(true);
		yield return new WaitForSeconds(TutorialAni.state.GetCurrent(0).EndTime);
	}

	/// <summary>
	/// Plays the help sound, then shows the row's text. index must be below textList.Count.
	/// </summary>
	private void SetExBox(int index)
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);
		if (textList[index] != null)
		{
			LabelTutorialEx.text = textList[index].Text;
		}
	}

	/// <summary>
	/// Receives the action number a gesture produced and completes the step only when it equals
	/// activeIndex. Left and right need the block at the target column, and rotate needs
	/// rotateCount to reach 0; from 2, the first call leaves 1 and returns, the second reaches 0.
	/// Drag down always starts CorDelayDown instead. Item use counts only in the Mana tutorial.
	/// Touch and direct actions go straight to the match check.
	/// </summary>
	private void IsGoNext(int index)
	{
		switch ((emActive)index)
		{
		case emActive.emActivedrag_left:
		case emActive.emActivedrag_right:
			if (!IsMosvePosBlock())
			{
				return;
			}
			break;
		case emActive.emActiveRotate:
			rotateCount--;
			if (rotateCount > 0)
			{
				return;
			}
			break;
		case emActive.emActivedrag_down:
			StartCoroutine(CorDelayDown());
			return;
		case emActive.emActiveItemUse:
			if (this.index != m_nTutorialIndexMana)
			{
				return;
			}
			break;
		}
		if (activeIndex == index)
		{
			isNext = true;
		}
	}

	private IEnumerator CorDelayDown()
	{
		// Hides the tutorial UI, then sets isNext once item mode turns on in CGameManager.
		if (!isStartCorDelayDown)
		{
			isStartCorDelayDown = true;
			objCTutorial.SetActive(false);
			objTutorialUI1.SetActive(false);
			objTutorialUI2.SetActive(false);
			yield return 0;
			while (!SingletonNotCreate<CGameManager>.Instance.isUsingItem)
			{
				yield return 0;
			}
			isNext = true;
		}
	}

	/// <summary>
	/// Example: startPosRay (-2.5, 3.5), size 1, movePos 3 probes (0.5, 3.5) with a 0.01-unit ray.
	/// A play block there means the block has reached its target.
	/// </summary>
	private bool IsMosvePosBlock()
	{
		// The probe sits movePos block widths to the right of the ray start.
		Vector2 posRay = new Vector2(startPosRay.x + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * movePos, startPosRay.y);
		RaycastHit2D hit = Physics2D.Raycast(posRay, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
		if (hit)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keyboard version of the gestures. Up reports rotate, which lowers rotateCount before the
	/// block turns, and returns early when no rotate step is active. Right returns early when not
	/// allowed, which also skips the left check that frame.
	/// </summary>
	private void TutorialInput1()
	{
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			IsGoNext(6);
			if (rotateCount <= -1)
			{
				return;
			}
			SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Space))
		{
			if (isDropOk)
			{
				isDropOk = false;
				SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
				IsGoNext(0);
			}
			else
			{
				IsGoNext(5);
				IsGoNext(7);
			}
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			if (!rightMove)
			{
				return;
			}
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockLeftRight);
			SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
			IsGoNext(2);
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if (leftMove)
			{
				CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockLeftRight);
				SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
				IsGoNext(1);
			}
		}
	}

	/// <summary>
	/// Single-touch handler. Any other touch count is ignored.
	/// </summary>
	private void TutorialInputT1()
	{
		if (Input.touchCount != 1)
		{
			return;
		}
		inputCurrentTime = 0f;
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			isTouchedOK = true;
			timeStartTouch = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);
			isPressUIButton = false;
			moveXDistance = 0f;
			speed = 0f;
			startPoint = Input.GetTouch(0).position;
			movePoint = Vector2.zero;
			tmpPointWorld = (startPointWorld = new Vector3(startPoint.x, startPoint.y, 0f));
			isBlockMove = false;
			// The gesture is processed only when the uiCam ray hits no collider, so presses on UI
			// buttons don't also move the block.
			if (Physics.Raycast(SingletonNotCreate<CGameManager>.Instance.uiCam.ScreenPointToRay(tmpPointWorld), out hitUI))
			{
				isPressUIButton = false;
			}
			else
			{
				isPressUIButton = true;
			}
		}
		if (!isPressUIButton)
		{
			return;
		}
		if (Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			if (!isTouchedOK)
			{
				return;
			}
			movePoint = Input.GetTouch(0).position;
			movePointWorld = new Vector3(movePoint.x, movePoint.y, 0f);
			moveXDistance = tmpPointWorld.x - movePointWorld.x;
			moveXDistanceABS = Math.Abs(moveXDistance);
			moveYDistanceABS = Math.Abs(tmpPointWorld.y - movePointWorld.y);
			// Only mostly horizontal drags move the block. Example with standardX 50: anchor at x
			// 100 and finger at 160 gives -60, so one right move, and the anchor moves to 160.
			if (moveXDistanceABS < moveYDistanceABS)
			{
				return;
			}
			if (TutorialIndex == 1)
			{
				return;
			}
			if (moveXDistance < 0f)
			{
				if (!(moveXDistance < (0f - SingletonNotCreate<CGameManager>.Instance.standardX)))
				{
					return;
				}
				if (!rightMove)
				{
					return;
				}
				nRightMoveCount++;
				// Right moves stop counting past movePos, so a drag cannot push the block beyond
				// the target column.
				if (nRightMoveCount > movePos)
				{
					return;
				}
				SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
				IsGoNext(2);
				tmpPointWorld.x = movePointWorld.x;
				tmpPointWorld.y = movePointWorld.y;
				isBlockMove = true;
			}
			else
			{
				if (!(moveXDistance > SingletonNotCreate<CGameManager>.Instance.standardX))
				{
					return;
				}
				if (!leftMove)
				{
					return;
				}
				SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
				IsGoNext(1);
				tmpPointWorld.x = movePointWorld.x;
				tmpPointWorld.y = movePointWorld.y;
				isBlockMove = true;
			}
		}
		if (Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			if (!isTouchedOK)
			{
				return;
			}
			isTouchedOK = false;
			movePoint = Input.GetTouch(0).position;
			movePointWorld = new Vector3(movePoint.x, movePoint.y, 0f);
			startPointWorld -= movePointWorld;
			// A release with little or no downward travel counts as a tap. It reports touch and
			// item use, or rotates on a rotate step. Unlike the mouse handler, a tap here also
			// rotates after a drag that moved the block.
			if (startPointWorld.y <= SingletonNotCreate<CGameManager>.Instance.standardY)
			{
				if (rotateCount <= -1)
				{
					IsGoNext(5);
					IsGoNext(7);
					return;
				}
				IsGoNext(6);
				if (rotateCount > -1)
				{
					SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
				}
			}
			else if (Math.Abs(startPointWorld.x) < startPointWorld.y && startPointWorld.y > SingletonNotCreate<CGameManager>.Instance.standardY && isDropOk)
			{
				isDropOk = false;
				IsGoNext(0);
				SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
			}
		}
	}

	/// <summary>
	/// Mouse version of the touch handler. Any change in pointer position counts as a move, and a
	/// downward scroll also drops the block on drop steps.
	/// </summary>
	private void TutorialInputM1()
	{
		if (Input.GetMouseButton(0))
		{
			inputCurrentTime = 0f;
			if (Input.GetMouseButtonDown(0))
			{
				isTouchedOK = true;
				timeStartTouch = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);
				isPressUIButton = false;
				moveXDistance = 0f;
				speed = 0f;
				startPoint = Input.mousePosition;
				movePoint = Vector2.zero;
				tmpPointWorld = (startPointWorld = new Vector3(startPoint.x, startPoint.y, 0f));
				isBlockMove = false;
				if (Physics.Raycast(SingletonNotCreate<CGameManager>.Instance.uiCam.ScreenPointToRay(tmpPointWorld), out hitUI))
				{
					isPressUIButton = false;
				}
				else
				{
					isPressUIButton = true;
				}
			}
			if (!isPressUIButton)
			{
				return;
			}
			if (tmpPointWorld.x - Input.mousePosition.x != 0f || tmpPointWorld.y - Input.mousePosition.y != 0f)
			{
				if (!isTouchedOK)
				{
					return;
				}
				movePoint = Input.mousePosition;
				movePointWorld = new Vector3(movePoint.x, movePoint.y, 0f);
				moveXDistance = tmpPointWorld.x - movePointWorld.x;
				moveXDistanceABS = Math.Abs(moveXDistance);
				moveYDistanceABS = Math.Abs(tmpPointWorld.y - movePointWorld.y);
				if (moveXDistanceABS < moveYDistanceABS)
				{
					return;
				}
				if (TutorialIndex == 1)
				{
					return;
				}
				if (moveXDistance < 0f)
				{
					if (!(moveXDistance < (0f - SingletonNotCreate<CGameManager>.Instance.standardX)))
					{
						return;
					}
					if (!rightMove)
					{
						return;
					}
					nRightMoveCount++;
					if (nRightMoveCount > movePos)
					{
						return;
					}
					SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
					IsGoNext(2);
					tmpPointWorld.x = movePointWorld.x;
					tmpPointWorld.y = movePointWorld.y;
					isBlockMove = true;
				}
				else
				{
					if (!(moveXDistance > SingletonNotCreate<CGameManager>.Instance.standardX))
					{
						return;
					}
					if (!leftMove)
					{
						return;
					}
					SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
					IsGoNext(1);
					tmpPointWorld.x = movePointWorld.x;
					tmpPointWorld.y = movePointWorld.y;
					isBlockMove = true;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (!isTouchedOK)
			{
				return;
			}
			isTouchedOK = false;
			movePoint = Input.mousePosition;
			movePointWorld = new Vector3(movePoint.x, movePoint.y, 0f);
			startPointWorld -= movePointWorld;
			if (startPointWorld.y <= SingletonNotCreate<CGameManager>.Instance.standardY)
			{
				if (rotateCount <= -1)
				{
					IsGoNext(5);
					IsGoNext(7);
					return;
				}
				if (!isBlockMove)
				{
					IsGoNext(6);
					if (rotateCount > -1)
					{
						SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
					}
				}
				return;
			}
			if (Math.Abs(startPointWorld.x) < startPointWorld.y && startPointWorld.y > SingletonNotCreate<CGameManager>.Instance.standardY && isDropOk)
			{
				isDropOk = false;
				IsGoNext(0);
				SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
			}
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0f && isDropOk)
		{
			isDropOk = false;
			IsGoNext(0);
			SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
		}
	}

	/// <summary>
	/// In stage mode the label shows the remaining count clamped at 0; at 0 or below the count
	/// becomes -1 and no blocks are made. Blocks form a 2x2 group: 0 top-left, 1 top-right, 2
	/// bottom-right, 3 bottom-left. With isFirst they go onto the play layer at the spawn point;
	/// otherwise into the mini zone, scaled by its x scale.
	/// </summary>
	private void MakeBlock(bool isFirst)
	{
		if (SingletonNotCreate<CGameManager>.Instance.gameType == emGameType.stage)
		{
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + ((SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0) ? 0 : SingletonNotCreate<CGameManager>.Instance.S_allBlockCount));
			if (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0)
			{
				SingletonNotCreate<CGameManager>.Instance.S_allBlockCount = -1;
				return;
			}
		}
		GameObject objBlock = null;
		CBlock cBlock = null;
		int blockColor = -1;
		int pickedColor = -1;
		int randomValue = UnityEngine.Random.Range(0, 2);
		float miniZoneScale = SingletonNotCreate<CGameManager>.Instance.traMiniZone.localScale.x;
		Vector3 startPos = Vector3.zero;
		for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance._numNewBlock; i++)
		{
			startPos = Vector3.zero;
			objBlock = UnityEngine.Object.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBlock);
			if (isFirst)
			{
				objBlock.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			}
			else
			{
				objBlock.transform.parent = SingletonNotCreate<CGameManager>.Instance.traMiniZone;
			}
			cBlock = objBlock.GetComponent<CBlock>();
			cBlock.State = emBlockState.emBlockState_newIdle;
			cBlock.SpeedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
			// When PickColorinCreateBlock returns -1 the previous colour carries over. Kind 0
			// gives colours C1, C1, C1, C2; other kinds give C1, C1, C2, C2.
			if (CreatedBlockKind == 0)
			{
				pickedColor = PickColorinCreateBlock(i, 0, 3);
				if (pickedColor != -1)
				{
					blockColor = pickedColor;
				}
			}
			else
			{
				pickedColor = PickColorinCreateBlock(i, 0, 2);
				if (pickedColor != -1)
				{
					blockColor = pickedColor;
				}
			}
			cBlock.BlockColor = (emBlockColors)blockColor;
			Transform shellBg = null;
			if (SingletonNotCreate<CGameManager>.Instance.isMyBgShell)
			{
				shellBg = UnityEngine.Object.Instantiate(SingletonNotCreate<CGameManager>.Instance.preShellBg);
				cBlock.myBg = shellBg.GetComponent<CMybg>();
				shellBg.parent = cBlock.transform;
			}
			if (isFirst)
			{
				SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Add(cBlock);
				// Spawn x minus three moveSize steps, then BlockPos steps to the right.
				Vector3 createPos = new Vector3(SingletonNotCreate<CGameManager>.Instance._createBlockXY.x - Singleton<MyGameInfo>.Instance.moveSize * 3f, SingletonNotCreate<CGameManager>.Instance._createBlockXY.y, 0f);
				createPos.x += Singleton<MyGameInfo>.Instance.moveSize * BlockPos;
				if (i == 0)
				{
					startPos = createPos;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
					}
				}
				else if (i == 1)
				{
					startPos.x = createPos.x + Singleton<MyGameInfo>.Instance.moveSize;
					startPos.y = createPos.y;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
					}
				}
				else if (i == 2)
				{
					startPos.x = createPos.x + Singleton<MyGameInfo>.Instance.moveSize;
					startPos.y = createPos.y - Singleton<MyGameInfo>.Instance.moveSize;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
					}
				}
				else
				{
					startPos.x = createPos.x;
					startPos.y = createPos.y - Singleton<MyGameInfo>.Instance.moveSize;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
					}
				}
				cBlock.SetChageLayerToAction();
			}
			else
			{
				startPos.x = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.x;
				startPos.y = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.y;
				if (i == 1)
				{
					startPos.x += Singleton<MyGameInfo>.Instance.moveSize * miniZoneScale;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
					}
				}
				else if (i == 2)
				{
					startPos.x += Singleton<MyGameInfo>.Instance.moveSize * miniZoneScale;
					startPos.y -= Singleton<MyGameInfo>.Instance.moveSize * miniZoneScale;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
					}
				}
				else if (i == 3)
				{
					startPos.y -= Singleton<MyGameInfo>.Instance.moveSize * miniZoneScale;
					if (cBlock.myBg != null)
					{
						cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
					}
				}
				else if (i == 0 && cBlock.myBg != null)
				{
					cBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
				}
				cBlock.SetChageLayerToAction();
				SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Add(cBlock);
			}
			cBlock.StartPos = startPos;
		}
		SingletonNotCreate<CGameManager>.Instance.splight.SetPos();
		SingletonNotCreate<CGameManager>.Instance.S_allBlockCount--;
	}

	/// <summary>
	/// Returns CreatedBlockColor1 for position compA, CreatedBlockColor2 for compB and -1
	/// otherwise. If compA equals compB, colour 2 wins.
	/// </summary>
	private int PickColorinCreateBlock(int i, int compA, int compB)
	{
		int result = -1;
		if (i == compA || i == compB)
		{
			if (i == compA)
			{
				result = CreatedBlockColor1;
			}
			if (i == compB)
			{
				result = CreatedBlockColor2;
			}
		}
		return result;
	}

	/// <summary>
	/// The first call only sets the landscape overlays and layers when already in landscape. Later
	/// calls during a run move the ring again for the new orientation and swap overlays when a hole
	/// is active. The overlay quad goes to the action layer in landscape and the tutorial layer in
	/// portrait.
	/// </summary>
	public void ShowLandscapeMode()
	{
		if (!isFirstShowLandscapeModeCall)
		{
			isFirstShowLandscapeModeCall = true;
			if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
			{
				blackBg_L.SetActive(true);
				blackTopBg_L.SetActive(true);
				blackBg_P.SetActive(false);
				blackBottomBg_P.SetActive(false);
				if (SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width != null)
				{
					SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
				}
				blackO.QuadScale.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			}
			return;
		}
		if (isEnd)
		{
			return;
		}
		if (traO.gameObject.activeSelf)
		{
			StartCoroutine(CorOPos());
		}
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			if (blackOPos != -1)
			{
				blackBg_L.SetActive(true);
				blackTopBg_L.SetActive(true);
				blackBg_P.SetActive(false);
				blackBottomBg_P.SetActive(false);
			}
			SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			blackO.QuadScale.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
		}
		else
		{
			if (blackOPos != -1)
			{
				blackBg_L.SetActive(false);
				blackTopBg_L.SetActive(false);
				blackBg_P.SetActive(true);
				blackBottomBg_P.SetActive(true);
			}
			SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
			blackO.QuadScale.gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerTutorial);
		}
	}

	/// <summary>
	/// Only an object named "Button_Skip" ends the tutorial, and only on its first press, because
	/// _bPushSkipButton latches.
	/// </summary>
	public IEnumerator Click_SkipButton(GameObject mObj)
	{
		if (mObj.name.Equals("Button_Skip") && !_bPushSkipButton)
		{
			_bPushSkipButton = true;
			TutorialEnd();
		}
		yield return null;
	}
}
