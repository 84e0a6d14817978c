/*
 * Runs the first-stage interactive tutorial on top of the live game board. A coroutine walks a
 * fixed list of JSON-encoded steps, and for each step sets the cat animation, the help text, a
 * scripted new block, the black backdrop and which player action is allowed. Per-frame touch input
 * turns swipes and taps into CGameManager calls and into IsGoNext checks; IsGoNext sets _bNext
 * once the step's required action has happened, which releases the step loop. Private flags such
 * as _bDropOk, _bLeftMoveOk, _bRightMoveOk, _bFreeTry and rotateCount are shared between the loop
 * and the input handlers, and most are reset at the start of every step. A free-play step can
 * fail, in which case CorCheckRightPos shows a warning, CorResetStage rebuilds the stage, and the
 * loop jumps back to an earlier step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;
using System.Linq;
using Spine.Unity; 

/// <summary>
/// Inspector fields hold the tutorial UI, masks, camera and Spine animations. The step logic runs
/// in coroutines started on this component, with CorTutorial as the entry point.
/// </summary>
public class CNewTutorialManager : SingletonNotCreate<CNewTutorialManager>
{
   
	/// <summary>
	/// Description of the next block, filled by MakeBlockAtCurIndex from
	/// strIsThisStageBlockCratedData. MakeBlock uses the kind to decide how the two colours are
	/// spread over the new blocks, and uses BlockPos as a column offset from the spawn line.
	/// </summary>
	[UnityEngine.HideInInspector]
	private int isCreatedBlock;
	[UnityEngine.HideInInspector]
	private int CreatedBlockKind;
	[UnityEngine.HideInInspector]
	private int CreatedBlockColor1;
	[UnityEngine.HideInInspector]
	private int CreatedBlockColor2;
	[UnityEngine.HideInInspector]
	private int BlockPos;

    private float _fBlackPosYTop;

	public UILabel LabelTutorialNextButton;
	public UnityEngine.GameObject objCTutorial;
	public UILabel LabelTutorialEx;
	public UnityEngine.GameObject objTutorialUI1;
	public UnityEngine.GameObject objTutorialUI2;
	public UnityEngine.GameObject objButtonNext;
	public UnityEngine.GameObject objTutorialBlackPos;
	public SkeletonAnimation TutorialAni;
	public SkeletonAnimation TutorialAniEffect;
	public UnityEngine.GameObject objTutorialMaskTopLeft;
	public UnityEngine.GameObject objTutorialMaskTopRight;
	public UnityEngine.GameObject objTutorialPlayMask;
	public UnityEngine.Camera camTutorial;
	public UnityEngine.Transform objTutorialQuad;
	public UnityEngine.MeshRenderer mrTutorialQuad;
	public UnityEngine.Animator aniCat;
    /// <summary>
    /// Anchors and pieces of the free-play mask. CorTutorialController positions both anchors and
    /// switches each piece on from the step's mask data: four inner flags and five top flags.
    /// </summary>
    public UnityEngine.Transform m_traMaskPos;
    public UnityEngine.Transform m_traMaskTopPos;
    public UnityEngine.GameObject[] m_objMasksIn;
    public UnityEngine.GameObject[] m_objMasksTop;


    /// <summary>
    /// Starts true, so the component counts as finished until Init clears it. CorTutorialController
    /// sets it again after the last step, which ends CorTutorial's input loop.
    /// </summary>
    [HideInInspector]
    public bool isEnd = true;

    //StageNum1-----------------
    string[] strIsThisStageBlockCratedData =
    {
        "[1,1,1,4,3]",
        "[1,1,4,1,3]",
        "[1,1,4,5,3]",
        "[1,1,5,4,3]",
        "[1,1,4,3,3]",
        "[1,1,3,4,3]",
        "[1,1,4,1,3]",
        "[1,1,5,4,3]",
    };
    /// <summary>
    /// Reference point for the column ray probes. The x is half a block right of the spawn x minus
    /// three columns; the y is one and a half blocks below the spawn y. For example, with
    /// BlockMoveSize 1, half size 0.5 and spawn (0,5), the point is (-2.5,3.5), so column n is
    /// probed at x = -2.5 + n.
    /// </summary>
    UnityEngine.Vector2 startPosRay = UnityEngine.Vector2.zero;
    /// <summary>
    /// Block data index used by the current step, or -1. MakeBlock puts blocks on the normal action
    /// layer only when this is 6.
    /// </summary>
    int _nCurrentBlockDataIndex = -1;
    /// <summary>
    /// Column that IsMosvePosBlock probes in a drag step, or -1 when the step has none.
    /// </summary>
    int _nMovePos = -1;
    /// <summary>
    /// Positions inside each step array of _strStageTutorialData. Steps may be shorter than SIZE:
    /// entries from emMaskPosData onward are read only by free-play, drag and rotate steps.
    /// </summary>
    private enum EmStageTutorialData
    {
        emAniIndex = 0,
        emTalkIndex,
        emBlockMakeData,
        emActiveIndex,
        emBlackPrintPosY,
        emMaskNum,
        emMaskPosData,
        emFreeModeDataIndex,
        emNewBlockMovePos,
        emNewBlockRotateNum,
        SIZE
    }
    /// <summary>
    /// Each step is [cat state, text index, block data index, action, backdrop y, ...]. For
    /// example, [2,4,2,1,-6.22,0,-1,-1,0] sets cat state 2, shows text 4, and spawns block data 2
    /// if no block is pending. It then requires a left drag (action 1) until the column-0 probe
    /// hits, and shows the backdrop at y -6.22.
    /// </summary>
    string _strStageTutorialData = "[[3,0,0,9,-6.22,0],[-1,1,0,0,-6.22,0],[2,3,-1,9,0,0],[2,4,2,1,-6.22,0,-1,-1,0],[-1,5,-1,0,-6.22,0],[2,7,4,9,-6.22,0,-1],[2,8,4,2,-6.22,0,-1,-1,7],[2,9,-1,0,-6.22,0],[3,11,6,9,-6.22,0],[3,12,6,6,0,1,[],-1,-1,1],[-1,13,-1,9,0,1,[]],[-1,14,6,6,0,1,[],-1,-1,3],[-1,15,-1,0,-6.22,0]";
    /// <summary>
    /// Each entry is [c1, r1, c2, r2, step to go back to, row base, check column 1, check column
    /// 2], read by SaveFreeModeDestroyBlocks.
    /// </summary>
    string _strFreePlayData = "[[3,5,4,5,1,9,3,4],[0,4,1,4,5,9,0,1],[7,3,8,3,10,8,7,8],[5,4,6,4,15,8,5,6]]";
    /// <summary>
    /// Action a step waits for. Each ordinal is the number stored in the step data (0 drag_down, 1
    /// drag_left, 2 drag_right, 6 Rotate, 9 ButtonClick, 10 FreePlayMode). It is also the index of
    /// the Spine animation that CorSetAni plays.
    /// </summary>
    enum emActive
    {
        emActivedrag_down = 0,
        emActivedrag_left,
        emActivedrag_right,
        emActivedirect_down,
        emActivedirect_up,
        emActiveTouch,
        emActiveRotate,
        emActiveItemUse,
        emActiveKeyboard,
        emActiveButtonClick,
        emActiveFreePlayMode,
        emActiveWarringCat,
        SIZE
    }
    /// <summary>
    /// SIZE matches none of the real actions, so no input completes a step before the first one is
    /// read.
    /// </summary>
    emActive _emActive = emActive.SIZE;
    /// <summary>
    /// Per-step permission flags read by the input handlers. A drop, left move or right move
    /// reaches CGameManager only while its flag is set, and the drop flag is cleared as soon as one
    /// drop is issued.
    /// </summary>
    bool _bDropOk = false;
    bool _bLeftMoveOk = false;
    bool _bRightMoveOk = false;
    bool isTouchedOK = false;
    /// <summary>
    /// Set by IsGoNext, CorDelayDown, CorCheckRightPos or CorResetStage; CorTutorialController
    /// waits on it to leave the current step.
    /// </summary>
    bool _bNext = false;
    /// <summary>
    /// True only while a free-play step runs. It switches drop handling in IsGoNext and lets taps
    /// rotate without a rotate count.
    /// </summary>
    bool _bFreeTry = false;
    /// <summary>
    /// Starts true at each step. CorCheckRightPos clears it when a block recorded by
    /// SaveFreeModeDestroyBlocks is still on the board.
    /// </summary>
    bool _bFreeModeOk = true;
    private List<LocalizeTutorialData> _textList;
    /// <summary>
    /// Result of IsMoveCheckFreeMode taken at the free-play drop. It is false at every other step,
    /// where it has no effect because nBackNum stays -1.
    /// </summary>
    private bool _bSaveRightPos = false;
    /// <summary>
    /// Index of the last localized text, which CorShowWarringCat shows as the warning.
    /// </summary>
    private int _nErrorCount = -1;
    /// <summary>
    /// Keeps CorDelayDown to one run per step; reset at every step.
    /// </summary>
    private bool isStartCorDelayDown = false;
    private SkeletonDataAsset TutorialAniAsset;
    private SkeletonDataAsset TutorialAniEffectAsset;
    private string[] strAniName;

    /// <summary>
    /// State for a free-play step: the block ids that must be cleared (-999 when the slot was
    /// empty), the active free-play entry, the two columns the dropped block must cover, and the
    /// row shift between the data rows and the board's current m_y.
    /// </summary>
    private int _nFreePlayModeDestroyBlockId1=-1;
    private int _nFreePlayModeDestroyBlockId2 = -1;
    private int _nCurFreeModeDataIndex = -1;
    private int _nCheckFreeModePos1 = -1;
    private int _nCheckFreeModePos2 = -1;
    private int _nFreeModeDataOffsetY = -1;
    private bool isTutorialTouchLock = false;
    emActive beforAnimation = emActive.emActiveTouch;
    /// <summary>
    /// Gesture state shared across frames by TutorialInputT1 and TutorialInputM1. startPointWorld
    /// keeps the press point until release, while tmpPointWorld moves to the finger after each
    /// sideways step, so a long drag gives one move each time it passes standardX again.
    /// </summary>
    UnityEngine.Vector2 startPoint = UnityEngine.Vector2.zero;
    UnityEngine.Vector2 movePoint = UnityEngine.Vector2.zero;
    UnityEngine.Vector3 startPointWorld = UnityEngine.Vector3.zero;  // 시작 터치 위치
    UnityEngine.Vector3 movePointWorld = UnityEngine.Vector3.zero;
    UnityEngine.Vector3 tmpPointWorld = UnityEngine.Vector3.zero;
    float moveXDistance = 0.0f; // 터치 된 이후 손가락이 얼마나 이동했는지 측정 
    float moveXDistanceABS = 0.0f; // 위 펀수를 절대값
    float moveYDistanceABS = 0.0f; // 위 펀수를 절대값
    /// <summary>
    /// Set once a drag has moved the block sideways, so the release is not also counted as a rotate
    /// tap.
    /// </summary>
    bool isBlockMove = false;
    /// <summary>
    /// Taps still needed in a rotate step. -1 means no rotate is pending, so taps count as Touch or
    /// ItemUse. It is set from step data and reset only in Init.
    /// </summary>
    int rotateCount = -1;
    /// <summary>
    /// True when the press did not hit a collider through uiCam; only then are the move and release
    /// phases handled.
    /// </summary>
    bool isPressUIButton = true;
    double timeStartTouch = 0.0;
    float speed = 0.0f;
    RaycastHit hitUI;
    float inputCurrentTime = 0f;
    float inputMaxTime = 30f;
    float addSpeed = 1f;
    int nRightMoveCount = 0;

	/// <summary>
	/// Preference key that CorCheckRightPos reads with a default of 1; the free-play check runs
	/// only while the stored value is 1.
	/// </summary>
	public static string KEY_IS_TUTORIAL_FIRST = "KEY_IS_TUTORIAL_FIRST";

	/// <summary>
	/// Detaches only the Spine data this component loaded itself, so an effect asset that was
	/// assigned elsewhere stays in place. Both assets are loaded again by CorTutorialController.
	/// </summary>
	void OnDisable() 
	{
		if (TutorialAniAsset) 
		{
			TutorialAni.skeletonDataAsset = null;
			TutorialAniAsset = null;
		}
		if (TutorialAniEffectAsset) 
		{
			TutorialAniEffect.skeletonDataAsset = null;
			TutorialAniEffectAsset = null;
		}
	}

    /// <summary>
    /// Returns every step and gesture field to its starting value, marks the game as being in
    /// tutorial, and shows the tutorial layers. Clearing isEnd keeps CorTutorial's loop running
    /// until the controller sets it again.
    /// </summary>
    void Init()
    {
        CLocalizeManager.LocalizeLabel(LabelTutorialNextButton, "ID_PopupResult_Next");

        objTutorialPlayMask.SetActive(false);
        objTutorialMaskTopLeft.SetActive(false);
        objTutorialMaskTopRight.SetActive(false);

        _bResetStageStart = false;
        _bSaveRightPos = false;
        strAniName = null;
        nSaveBlock = 0;
        nSaveMissionCount = 0; 
        nSaveScore = 0;
        _nCheckFreeModePos1 = -1;
        _nCheckFreeModePos2 = -1;
        _nFreePlayModeDestroyBlockId1 = -1;
        _nFreePlayModeDestroyBlockId2 = -1;
        _nCurFreeModeDataIndex = -1;
        _nFreeModeDataOffsetY = -1;
        _nMovePos = -1;
        isTouchedOK = false; ;
        startPosRay = UnityEngine.Vector2.zero;
        _bFreeTry = false;
        _bFreeModeOk = true;
        _bNext = false;
        _nCurrentBlockDataIndex = -1;
        _emActive = emActive.SIZE;
        isStartCorDelayDown = false;
        _bLeftMoveOk = false;
        _bRightMoveOk = false;
        rotateCount = -1;
        _bDropOk = false;
        CreatedBlockKind = 0;
        CreatedBlockColor1 = 0;
        CreatedBlockColor2 = 0;
        BlockPos = 0;
        isTutorialTouchLock = false;;
        startPoint = UnityEngine.Vector2.zero;
        movePoint = UnityEngine.Vector2.zero;
        startPointWorld = UnityEngine.Vector3.zero;
        movePointWorld = UnityEngine.Vector3.zero;
        tmpPointWorld = UnityEngine.Vector3.zero;
        moveXDistance = 0.0f;
        moveXDistanceABS = 0.0f;
        moveYDistanceABS = 0.0f;
        isBlockMove = false;
        isPressUIButton = true;
        timeStartTouch = 0.0;
        speed = 0.0f;
        inputCurrentTime = 0f;
        inputMaxTime = 30f;
        addSpeed = 1f;
        nRightMoveCount = 0;
        isEnd = false;

        SingletonNotCreate<CGameManager>.Instance.isTutorial = true;
        startPosRay = new UnityEngine.Vector2(SingletonNotCreate<CGameManager>.Instance._createBlockXY.x + (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize) - (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * 3.0f), SingletonNotCreate<CGameManager>.Instance._createBlockXY.y - (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize));
        
        objCTutorial.SetActive(true);
        objTutorialUI1.SetActive(true);
        objTutorialUI2.SetActive(true);
    }
    /// <summary>
    /// Hides the tutorial layers and gives touch control back to the game.
    /// </summary>
    void EndTutorial()
    {
        objCTutorial.SetActive(false);
        objTutorialUI1.SetActive(false);
        objTutorialUI2.SetActive(false);
        SingletonNotCreate<CGameManager>.Instance.canTouch = true;
    }

    /// <summary>
    /// Entry point. It marks an item as in use, resets state, loads the tutorial texts and starts
    /// the step loop. It then feeds touch input to TutorialInputT1 once per frame until the loop
    /// sets isEnd.
    /// </summary>
    public IEnumerator CorTutorial()
    {
        // isUsingItem is set here and again at the start of every step; CorDelayDown waits for
        // this flag to read true.
        SingletonNotCreate<CGameManager>.Instance.isUsingItem = true;
        Init();
        if (_textList != null)
        {
            _textList.Clear();
            _textList = null;
        }
		// Only texts whose Tutorialindex is "1" are kept. A step's text number indexes this
		// filtered list, and its last entry doubles as the warning text.
		_textList = Singleton<CLocalizeManager>.Instance.TUTORIALDATA.dataArray.Where(data => data.Tutorialindex.Equals("1")).ToList();
        
        // Starting the controller runs step 0 up to its first wait before this returns, so the
        // input loop below sees an armed step.
        StartCoroutine(CorTutorialController());
        while (!isEnd)
        {
            TutorialInputT1();
            yield return 0;
        }

        EndTutorial();
        yield return 0;
    }

    /// <summary>
    /// Runs the steps in order. Each pass resets per-step state, applies the step's fields, arms
    /// the input flags for its action, then waits on _bNext. A failed free-play step sends it back
    /// to the step index that SaveFreeModeDestroyBlocks returned.
    /// </summary>
    IEnumerator CorTutorialController()
    {
		TutorialAniAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_tutorial");
		TutorialAni.skeletonDataAsset = TutorialAniAsset;
		TutorialAni.Reset ();
		if (TutorialAniEffect != null && TutorialAniEffect.skeletonDataAsset == null) 
		{
			TutorialAniEffectAsset = Singleton<MyInfo>.Instance.GetSpineBundleSkeletonData("SkeletonData_tutorial_effect");
			TutorialAniEffect.skeletonDataAsset = TutorialAniEffectAsset;	
			TutorialAniEffect.Reset ();
		}

        // Names are copied in skeleton order so CorSetAni can pick an animation by emActive
        // ordinal.
        var tmpList = TutorialAni.skeleton.Data.Animations;
        strAniName = new string[tmpList.Count];
        for (int i = 0; i < strAniName.Length; ++i)
        {
            strAniName[i] = tmpList[i].Name;
        }
        JSONArray list = JSON.Parse(_strStageTutorialData).AsArray;
        JSONArray SubList = null;
        JSONArray subSubList = null;
        JSONArray subSubSubList = null;
        
        int loopCount = list.Count;

        _nErrorCount = _textList.Count - 1; 
        int nCount = 0;
        // i counts passes and nCount selects the data; they differ only after the jump-back below
        // rewrites both.
        for (int i = 0; i < loopCount; ++i)
        {
            _nCurrentBlockDataIndex = -1;
            SingletonNotCreate<CGameManager>.Instance.isUsingItem = true;
            objTutorialPlayMask.SetActive(false);
            objCTutorial.SetActive(true);
            objTutorialUI1.SetActive(true);
            objTutorialUI2.SetActive(true);
            objTutorialMaskTopLeft.SetActive(false);
            objTutorialMaskTopRight.SetActive(false);
            startPosRay = new UnityEngine.Vector2(SingletonNotCreate<CGameManager>.Instance._createBlockXY.x + (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize) - (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * 3.0f), SingletonNotCreate<CGameManager>.Instance._createBlockXY.y - (SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize));
            Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.SetActive(false);
            // Puts the move preview back at column 3: startPosRay.x minus half a block plus three
            // moves, which equals the spawn x.
            Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.transform.position = new UnityEngine.Vector3((startPosRay.x) - SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * 3.0f), Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.transform.position.y, 0.0f);
            aniCat.gameObject.SetActive(true);

            _bSaveRightPos = false;
            isStartCorDelayDown = false;
            _nFreeModeDataOffsetY = -1;
            _nCheckFreeModePos1 = -1;
            _nCheckFreeModePos2 = -1;
            
            nSaveBlock=0;
            nSaveMissionCount=0;
            nSaveScore=0;
            _nFreePlayModeDestroyBlockId1 = -1;
            _nFreePlayModeDestroyBlockId2 = -1;
            _nCurFreeModeDataIndex = -1;

            _bNext = false;
            _bDropOk = false;
            _bLeftMoveOk = false;
            _bRightMoveOk = false;
            _bFreeTry = false;
            _bFreeModeOk = true;
            _nMovePos = -1;

            int nBackNum=-1;

            SubList = list[nCount].AsArray;
            // Ani 체크
            int nAni = SubList[(int)EmStageTutorialData.emAniIndex].AsInt;
            // -1 keeps the cat's current animator state.
            if (nAni != -1)
            {
                aniCat.SetInteger(Singleton<MyGameInfo>.Instance.aniState, nAni);
            }

            // 상자 체크
            SetExBox(SubList[(int)EmStageTutorialData.emTalkIndex].AsInt);

            // 블럭생성옵션
            int nIsMakeBlock = SubList[(int)EmStageTutorialData.emBlockMakeData].AsInt;
            // A step's block is spawned only when no new blocks are pending. If the block from
            // step 0 is still waiting, step 1 skips its spawn.
            if (nIsMakeBlock != -1 && SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count==0)
            {
                _nCurrentBlockDataIndex = nIsMakeBlock;
                MakeBlockAtCurIndex(nIsMakeBlock);
            }
            // ActiveIndex
            objButtonNext.SetActive(false);
            // The hand animation is hidden and moved to its default spot before the short wait, so
            // only the action chosen below shows it again.
            TutorialAni.gameObject.SetActive(false);
            TutorialAni.transform.position = new UnityEngine.Vector3(0.94f, -7.37f, 0f);
            yield return new WaitForSeconds(0.1f);
            // The switch arms only what this action needs; every other permission stays false from
            // the reset above.
            _emActive = (emActive)SubList[(int)EmStageTutorialData.emActiveIndex].AsInt;
            _bResetStageStart = false;
            switch (_emActive)
            {
                // The Next button calls OnClickTutorialNextButton, which passes _emActive to
                // IsGoNext, so the click always completes this step.
                case emActive.emActiveButtonClick:
                    objButtonNext.SetActive(true);
                    break;
                // Only drops are allowed; after the drop, IsGoNext starts CorDelayDown to release
                // the step.
                case emActive.emActivedrag_down:
                    _bDropOk = true;
                    StartCoroutine(CorSetAni(_emActive));
                    break;
                case emActive.emActiveFreePlayMode:
                    // Block count, mission count and score are saved here so CorResetStage can
                    // write them back after a failed attempt.
                    nSaveBlock = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
                    nSaveMissionCount = SingletonNotCreate<CGameManager>.Instance.numExplosionTotalBlocks; 
                    nSaveScore = SingletonNotCreate<CGameManager>.Instance.S_numGameScore;
                    
                    aniCat.gameObject.SetActive(false);
                    objTutorialUI1.SetActive(false);
                    objTutorialUI2.SetActive(false);
                    _bDropOk = true;
                    _bLeftMoveOk = true;
                    _bRightMoveOk = true;
                    _bFreeTry = true;
                    // Records the blocks to clear and the columns to cover, and keeps the step
                    // index to return to on failure.
                    nBackNum = SaveFreeModeDestroyBlocks(SubList[(int)EmStageTutorialData.emFreeModeDataIndex].AsInt);
                    subSubList = SubList[(int)EmStageTutorialData.emMaskPosData].AsArray;
                    // Element 1 of the mask data is [inner x, inner y, four inner flags, top x,
                    // top y, five top flags]; a flag of 1 shows that piece.
                    subSubSubList = subSubList[1].AsArray;
                    for (int j = 0; j < m_objMasksIn.Length; ++j)
                        m_objMasksIn[j].SetActive(false);
                    for (int j = 0; j < m_objMasksTop.Length; ++j)
                        m_objMasksTop[j].SetActive(false);

                    // The tutorial camera clears to a solid colour while the play mask is shown.
                    camTutorial.clearFlags = UnityEngine.CameraClearFlags.SolidColor;
                    objTutorialPlayMask.SetActive(true);
                    // The inner mask y follows the board, lowered by offset × (moveSize − 0.09).
                    // For example, with offset 3 and moveSize 1 the anchor sits 2.73 below the
                    // data y.
                    m_traMaskPos.position = new UnityEngine.Vector3(subSubSubList[0].AsFloat, subSubSubList[1].AsFloat - (_nFreeModeDataOffsetY * (Singleton<MyGameInfo>.Instance.moveSize - 0.09f)), 0);
                    if (subSubSubList[2].AsInt == 1)
                        m_objMasksIn[0].SetActive(true);
                    if (subSubSubList[3].AsInt == 1)
                        m_objMasksIn[1].SetActive(true);
                    if (subSubSubList[4].AsInt == 1)
                        m_objMasksIn[2].SetActive(true);
                    if (subSubSubList[5].AsInt == 1)
                        m_objMasksIn[3].SetActive(true);
                    m_traMaskTopPos.position = new UnityEngine.Vector3(subSubSubList[6].AsFloat, subSubSubList[7].AsFloat, 0);
                    if (subSubSubList[8].AsInt == 1)
                        m_objMasksTop[0].SetActive(true);
                    if (subSubSubList[9].AsInt == 1)
                        m_objMasksTop[1].SetActive(true);
                    if (subSubSubList[10].AsInt == 1)
                        m_objMasksTop[2].SetActive(true);
                    if (subSubSubList[11].AsInt == 1)
                        m_objMasksTop[3].SetActive(true);
                    if (subSubSubList[12].AsInt == 1)
                        m_objMasksTop[4].SetActive(true);
                    break;
                // Both drags show the preview at the target and use IsMosvePosBlock on _nMovePos
                // as their finishing test. For a right drag the probe is one column past the
                // preview: data 7 shows the preview at 7 and probes column 8.
                case emActive.emActivedrag_left:
                case emActive.emActivedrag_right:
                    _nMovePos = SubList[(int)EmStageTutorialData.emNewBlockMovePos].AsInt;
                    if (_nMovePos != -1)
                    {
                        StartCoroutine(CorPreViewBlockMove(_nMovePos));
                    }
                    if (_emActive == emActive.emActivedrag_left)
                    {
                        _bLeftMoveOk = true;
                    }
                    if (_emActive == emActive.emActivedrag_right)
                    {
                        _nMovePos++;
                        _bRightMoveOk = true;
                    }
                    StartCoroutine(CorSetAni(_emActive));
                    break;
                // rotateCount comes from the step (1 or 3 in the data); the hand shows the Touch
                // animation for this action.
                case emActive.emActiveRotate:
                    rotateCount = SubList[(int)EmStageTutorialData.emNewBlockRotateNum].AsInt;
                    StartCoroutine(CorSetAni(emActive.emActiveTouch));
                    break;
            }
            // 검은색 깔판
            float nBlackPosY = SubList[(int)EmStageTutorialData.emBlackPrintPosY].AsFloat;
            objTutorialBlackPos.SetActive(false);
            // -1 hides the backdrop; any other value places it at that y.
            if (nBlackPosY != -1)
            {
                objTutorialBlackPos.SetActive(true);
                objTutorialBlackPos.transform.position = new UnityEngine.Vector3(0f, nBlackPosY, 0.0f);
            }

            // The third step (nCount 2) also plays the Rotate hand animation at a fixed spot.
            if (nCount == 2)
            {
                TutorialAni.transform.position = new UnityEngine.Vector3(0.31f, -1f, 0f);
                StartCoroutine(CorSetAni(emActive.emActiveRotate));
            }
            // Every armed input path ends in _bNext, either directly or through CorDelayDown,
            // CorCheckRightPos or CorResetStage.
            while (!_bNext)
            {
                yield return 0;
            }
            // Only a free-play step sets nBackNum, so only such a step can jump back. With
            // nBackNum 1, nCount becomes 1 and i becomes 0; the loop's ++i then makes i 1, and
            // step 1 runs again.
            if ( !_bFreeModeOk || !_bSaveRightPos )
            {
                if (nBackNum != -1)
                {
                    nCount = nBackNum;
                    i = nBackNum - 1;
                    continue;
                }
            }
            nCount++;
        }

        // Ends CorTutorial's loop, then asks the game manager to evaluate the clear.
        isEnd = true;
        SingletonNotCreate<CGameManager>.Instance.IsGameClear();
        yield return 0;
    }

    /// <summary>
    /// Shows the preview at column movePos and copies each pending block's colour onto it.
    /// BlockColor is 1-based, so colour 1 uses sprite 0. ListNewBlock must hold at least as many
    /// blocks as each preview array has entries.
    /// </summary>
    IEnumerator CorPreViewBlockMove(int movePos)
    {
        Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.SetActive(true);
        Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.transform.position = new UnityEngine.Vector3((startPosRay.x) - SingletonNotCreate<CGameManager>.Instance.BlockHalfMoveSize + (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * movePos), Singleton<CTutorialManager>.Instance.objMovePosBlockPreview.transform.position.y, 0.0f);
        for (int i = 0; i < Singleton<CTutorialManager>.Instance.movePosBlockPreview.Length; ++i)
        {
            Singleton<CTutorialManager>.Instance.movePosBlockPreview[i].sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor - 1];
        }
        for (int i = 0; i < Singleton<CTutorialManager>.Instance.movePosBlockCPreview.Length; ++i)
        {
            Singleton<CTutorialManager>.Instance.movePosBlockCPreview[i].sprite = SingletonNotCreate<CImgManager>.Instance.SprBlockC[(int)SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor - 1];
        }
        yield return 0;
    }

    /// <summary>
    /// Casts a 0.01-long ray downward from column _nMovePos at the startPosRay row against
    /// layerPlayMask. A hit ends a drag step.
    /// </summary>
    private bool IsMosvePosBlock()
    {
        UnityEngine.Vector3 tmpVector = new UnityEngine.Vector3(startPosRay.x + (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * _nMovePos), startPosRay.y, 0.0f);
        UnityEngine.RaycastHit2D rayHit = UnityEngine.Physics2D.Raycast(tmpVector, -UnityEngine.Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
        if (rayHit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false outside free play. Otherwise both check columns must hit; for example, entry
    /// [3,5,4,5,...] needs hits at columns 3 and 4.
    /// </summary>
    private bool IsMoveCheckFreeMode()
    {
        if (!_bFreeTry)
            return false;
        bool tmpBool = true;

        UnityEngine.Vector3 tmpVector = new UnityEngine.Vector3(startPosRay.x + (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * _nCheckFreeModePos1), startPosRay.y, 0.0f);
        UnityEngine.RaycastHit2D rayHit = UnityEngine.Physics2D.Raycast(tmpVector, -UnityEngine.Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
        if (!rayHit)
        {
            tmpBool = false;
        }
        tmpVector = new UnityEngine.Vector3(startPosRay.x + (SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * _nCheckFreeModePos2), startPosRay.y, 0.0f);
        rayHit = UnityEngine.Physics2D.Raycast(tmpVector, -UnityEngine.Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
        if (!rayHit)
        {
            tmpBool = false;
        }

        return tmpBool;
    }

    /// <summary>
    /// Loads a free-play entry. For entry 0, [3,5,4,5,1,9,3,4], with m_y 12: the offset is 12 − 9 =
    /// 3, ids are read from slots (3,8) and (4,8), columns 3 and 4 become the check columns, and 1
    /// is returned as the step to go back to.
    /// </summary>
    private int SaveFreeModeDestroyBlocks(int nDataIndex)
    {
        _nCurFreeModeDataIndex = nDataIndex;
        JSONArray subList2 = JSON.Parse(_strFreePlayData).AsArray;
        JSONArray subSubList = subList2[nDataIndex].AsArray;
        int c1, c2, r1, r2;
        c1 = subSubList[0].AsInt;
        r1 = subSubList[1].AsInt;
        c2 = subSubList[2].AsInt;
        r2 = subSubList[3].AsInt;
        _nFreeModeDataOffsetY = subSubList[5].AsInt;
        // Data rows are written for a board whose m_y equals the base; shifting by the difference
        // keeps the same blocks selected after the board has moved.
        _nFreeModeDataOffsetY = SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y - _nFreeModeDataOffsetY;

        CSlot script1 = SingletonNotCreate<CSlotManager>.Instance.m_slots[c1, r1+_nFreeModeDataOffsetY];
        CSlot script2 = SingletonNotCreate<CSlotManager>.Instance.m_slots[c2, r2+_nFreeModeDataOffsetY];
        if (script1.m_scrBlock != null)
            _nFreePlayModeDestroyBlockId1 = script1.m_scrBlock.m_nId;
        else
            _nFreePlayModeDestroyBlockId1 = -999;
        if (script2.m_scrBlock != null)
            _nFreePlayModeDestroyBlockId2 = script2.m_scrBlock.m_nId;
        else
            _nFreePlayModeDestroyBlockId2 = -999;
        _nCheckFreeModePos1 = subSubList[6].AsInt;
        _nCheckFreeModePos2 = subSubList[7].AsInt;

        return subSubList[4].AsInt;
    }

    /// <summary>
    /// Button handler; passing the current action makes the click count for whatever the step
    /// expects.
    /// </summary>
    public void OnClickTutorialNextButton()
    {
        IsGoNext(_emActive);
    }

    /// <summary>
    /// Plays the Nth animation of the tutorial skeleton on track 0 in a loop, where N is the
    /// emActive ordinal. Any exception, including an index past strAniName, is caught and logged,
    /// and the hand object is then not activated.
    /// </summary>
    IEnumerator CorSetAni(emActive index)
    {
        bool isLoop = true;
        TutorialAni.Reset();
        TutorialAni.state.ClearTrack(0);
        bool bError = false;
        try
        {
            TutorialAni.state.SetAnimation(0, strAniName[(int)index], isLoop);
        }
        catch(Exception e)
        {
            bError = true;
            Debug.Log("devlog CNewTutorialManager e : " + e.StackTrace);
        }
        if (!bError)
        {
            beforAnimation = index;
            TutorialAni.gameObject.SetActive(true);
            yield return new WaitForSeconds(TutorialAni.state.GetCurrent(0).EndTime);
        }
    }

    /// <summary>
    /// Shows the given text from _textList with a help sound. A null list or an index that
    /// CRule.OutOfRange rejects leaves the label unchanged.
    /// </summary>
    void SetExBox(int index)
    {
        if (_textList != null)
        {
            if (CRule.OutOfRange(index, _textList.Count))
                return;
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);
            LabelTutorialEx.text = _textList[index].Text;
        }
    }

    /// <summary>
    /// Reads an entry of strIsThisStageBlockCratedData as [create flag, kind, colour 1, colour 2,
    /// column]. For example, [1,1,1,4,3] creates kind 1 with colours 1 and 4 at column 3. A first
    /// element other than 1 creates nothing.
    /// </summary>
    void MakeBlockAtCurIndex(int index)
    {
        JSONArray subList2 = JSON.Parse(strIsThisStageBlockCratedData[index]).AsArray;
        int i = 0;
        // 1(다음블럭생성여부) 1,4,1 4,1,4
        if (subList2[i++].AsInt == 1)
        {
            isCreatedBlock = 1;
            CreatedBlockKind = subList2[i++].AsInt;
            CreatedBlockColor1 = subList2[i++].AsInt;
            CreatedBlockColor2 = subList2[i++].AsInt;
            BlockPos = subList2[i++].AsInt;
            MakeBlock(true);
        }
    }

    /// <summary>
    /// Decides whether an input completes the step. Drags pass only once the column probe hits, and
    /// rotate passes once rotateCount falls to 0. A drop always returns here: outside free play it
    /// hands off to CorDelayDown, and in free play it only stores the landing check for
    /// CorCheckRightPos. Other actions fall through, and _bNext is then set only when the input
    /// matches the step, except that the warning step starts CorResetStage instead.
    /// </summary>
    void IsGoNext(emActive index)
    {
        switch (index)
        {
            case emActive.emActivedrag_left:
            case emActive.emActivedrag_right:
                if (!IsMosvePosBlock())
                    return;
                break;
            case emActive.emActiveRotate:
                // With a count of 3, the first two taps leave 2 and 1 and return; the third leaves
                // 0 and passes.
                rotateCount--;
                if (rotateCount > 0)
                    return;
                break;
            case emActive.emActivedrag_down:
                if (!_bFreeTry)
                {
                    StartCoroutine(CorDelayDown());
                }
                else
                {
                    objCTutorial.SetActive(false);
                    objTutorialUI1.SetActive(false);
                    objTutorialUI2.SetActive(false);
                    _bSaveRightPos = IsMoveCheckFreeMode();
                }
                return;
        }
        if (_emActive == index)
        {
            if (_emActive != emActive.emActiveWarringCat)
                _bNext = true;
            else
                StartCoroutine(CorResetStage());
        }
        return;
    }

    /// <summary>
    /// It hides the overlays at once; after one frame it waits until CGameManager.isUsingItem reads
    /// true before releasing the step.
    /// </summary>
    IEnumerator CorDelayDown()
    {
        if (isStartCorDelayDown)
            yield break;
        isStartCorDelayDown = true;
        objCTutorial.SetActive(false);
        objTutorialUI1.SetActive(false);
        objTutorialUI2.SetActive(false);
        yield return 0;
        while (!SingletonNotCreate<CGameManager>.Instance.isUsingItem)
            yield return 0;
        _bNext = true;
    }

    /// <summary>
    /// Keyboard counterpart of the touch handler. Up counts toward a rotate step and rotates only
    /// in free play or while rotateCount is above -1. Down or Space drops when allowed, and
    /// otherwise counts as Touch and ItemUse. A blocked right move returns from the whole method,
    /// so Left is not read in that frame.
    /// </summary>
    void TutorialInput1()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            IsGoNext(emActive.emActiveRotate);
            if (!_bFreeTry && rotateCount<=-1) return;
            SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Space))
        {
            if (_bDropOk)
            {
                _bDropOk = false;
                IsGoNext(emActive.emActivedrag_down);
                // IsGoNext runs first so CorDelayDown has hidden the overlays before the drop
                // starts.
                SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
            }
            else
            {
                IsGoNext(emActive.emActiveTouch);
                IsGoNext(emActive.emActiveItemUse);
            }
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!_bRightMoveOk)
                return;
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockLeftRight);
            SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
            IsGoNext(emActive.emActivedrag_right);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!_bLeftMoveOk)
                return;
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockLeftRight);
			SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
            IsGoNext(emActive.emActivedrag_left);
        }
    }

    /// <summary>
    /// Reads a single-finger gesture. On press it stores the start point and ignores the gesture if
    /// a ray from uiCam hits a collider. Sideways drags move the block one column each time the
    /// finger passes standardX from the last reference point. On release, the start-minus-end
    /// vector decides between tap, rotate and drop.
    /// </summary>
    void TutorialInputT1()
    {
        if (Input.touchCount == 1)
        {
            inputCurrentTime = 0f;
            // 손가락으로 화면을 터치하면..
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isTouchedOK = true;
                timeStartTouch = MyUtil.Instance.ConvertToUnixTimestampMilliseconds(System.DateTime.Now);
                isPressUIButton = false;
                // 드래그를 새로하는 경우 moveDistance를 0으로 하고 시작점을 새로 잡음 
                moveXDistance = 0.0f;
                speed = 0.0f;
                startPoint = Input.GetTouch(0).position;
                movePoint = UnityEngine.Vector2.zero;
                tmpPointWorld = startPointWorld = new UnityEngine.Vector3(startPoint.x, startPoint.y, 0.0f);
                isBlockMove = false;

                // A 3D ray through the UI camera; any hit marks the press as a UI press, and the
                // later phases return early.
                if (Physics.Raycast(SingletonNotCreate<CGameManager>.Instance.uiCam.ScreenPointToRay(tmpPointWorld), out hitUI))
                {
                    isPressUIButton = false;
                    return;
                }
                else
                    isPressUIButton = true;
            }
            if (!isPressUIButton)
                return;
            // 터치 후 손가락 드래그 중이면...
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (!isTouchedOK)
                    return;
                // 손가락이 오른쪽에서 왼쪽으로 움직이면
                movePoint = Input.GetTouch(0).position;
                movePointWorld = new UnityEngine.Vector3(movePoint.x, movePoint.y, 0.0f);
                moveXDistance = tmpPointWorld.x - movePointWorld.x;
                moveXDistanceABS = System.Math.Abs(moveXDistance);
                moveYDistanceABS = System.Math.Abs(tmpPointWorld.y - movePointWorld.y);
                // A move that is more vertical than horizontal is ignored, so a downward swipe
                // does not shift the block sideways.
                if (moveXDistanceABS < moveYDistanceABS) return;
                if (moveXDistance < 0)
                {
                    //오른쪽으로 이동
                    if (moveXDistance < -SingletonNotCreate<CGameManager>.Instance.standardX)
                    {
                        //좌우선 한계치보다 이동한 거리가 較() 길다면....
                        if (!_bRightMoveOk)
                            return;
                        nRightMoveCount++;
                        // The move is issued before IsGoNext, so the column probe runs after it.
                        SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
                        IsGoNext(emActive.emActivedrag_right);
                        tmpPointWorld.x = movePointWorld.x;
                        tmpPointWorld.y = movePointWorld.y;
                        isBlockMove = true;
                    }
                }
                else if (moveXDistance > SingletonNotCreate<CGameManager>.Instance.standardX)
                {
                    //왼쪽으로 이동
                    //좌우선 한계치보다 이동한 거리가 較() 짧다면....
                    if (!_bLeftMoveOk)
                        return;
                    SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
                    IsGoNext(emActive.emActivedrag_left);
                    tmpPointWorld.x = movePointWorld.x;
                    tmpPointWorld.y = movePointWorld.y;
                    isBlockMove = true;
                }
            }
            // 손가락이 땔때.................
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (!isTouchedOK)
                    return;
                isTouchedOK = false;

                movePoint = Input.GetTouch(0).position;
                movePointWorld = new UnityEngine.Vector3(movePoint.x, movePoint.y, 0.0f);
                // startPointWorld now holds start minus end in screen pixels. Screen y grows
                // upward, so a positive y means the finger moved down.
                startPointWorld = startPointWorld - movePointWorld;
                // 위로 성공적으로 밀어올렸으면.........
                if (startPointWorld.y <= SingletonNotCreate<CGameManager>.Instance.standardY)
                {
                    if (!_bFreeTry)
                    {
                        if (rotateCount <= -1)
                        {
                            IsGoNext(emActive.emActiveTouch);
                            IsGoNext(emActive.emActiveItemUse);
                        }
                        else
                        {
                            if (!isBlockMove)
                            {
                                IsGoNext(emActive.emActiveRotate);
                                if (rotateCount > -1)
                                {
                                    SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
                                }
                            }
                        }
                    }
                    else
                        if (!isBlockMove)
                        SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);

                    return;
                }
                // 한계치(startPixelX)를 넘어섰는지 검사함 
                if ((System.Math.Abs(startPointWorld.x) < startPointWorld.y) && (startPointWorld.y > SingletonNotCreate<CGameManager>.Instance.standardY) &&
                    _bDropOk)
                {
                    _bDropOk = false;
                    IsGoNext(emActive.emActivedrag_down);
                    SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
                }
                return;
            }
        }
    }
    /// <summary>
    /// Mouse counterpart of TutorialInputT1 with the same thresholds. Any pointer change from the
    /// reference point while the button is held counts as a drag, and the release is read outside
    /// the held branch.
    /// </summary>
    void TutorialInputM1()
    {
        if (Input.GetMouseButton(0))
        {
            inputCurrentTime = 0f;
            // 마우스를 클릭하면...
            if (Input.GetMouseButtonDown(0))
            {
                isTouchedOK = true;
                timeStartTouch = MyUtil.Instance.ConvertToUnixTimestampMilliseconds(System.DateTime.Now);
                isPressUIButton = false;
                // 드래그를 새로하는 경우 moveDistance를 0으로 하고 시작점을 새로 잡음 
                moveXDistance = 0.0f;
                speed = 0.0f;
                startPoint = Input.mousePosition;
                movePoint = UnityEngine.Vector2.zero;
                tmpPointWorld = startPointWorld = new UnityEngine.Vector3(startPoint.x, startPoint.y, 0.0f);
                isBlockMove = false;

                if (Physics.Raycast(SingletonNotCreate<CGameManager>.Instance.uiCam.ScreenPointToRay(tmpPointWorld), out hitUI))
                {
                    isPressUIButton = false;
                    return;
                }
                else
                    isPressUIButton = true;
            }
            if (!isPressUIButton)
                return;
            // 마우스 클릭 후 마우스 드래그 중이면...
            if ((tmpPointWorld.x - Input.mousePosition.x != 0) ||
                (tmpPointWorld.y - Input.mousePosition.y != 0))
            {
                if (!isTouchedOK)
                    return;
                // 마우스멍 오른쪽에서 왼쪽으로 움직이면
                movePoint = Input.mousePosition;
                movePointWorld = new UnityEngine.Vector3(movePoint.x, movePoint.y, 0.0f);
                moveXDistance = tmpPointWorld.x - movePointWorld.x;
                moveXDistanceABS = System.Math.Abs(moveXDistance);
                moveYDistanceABS = System.Math.Abs(tmpPointWorld.y - movePointWorld.y);
                if (moveXDistanceABS < moveYDistanceABS) return;
                if (moveXDistance < 0)
                {
                    //오른쪽으로 이동
                    if (moveXDistance < -SingletonNotCreate<CGameManager>.Instance.standardX)
                    {
                        //좌우선 한계치보다 이동한 거리가 較() 길다면....
                        if (!_bRightMoveOk)
                            return;
                        nRightMoveCount++;
                        SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
                        IsGoNext(emActive.emActivedrag_right);
                        tmpPointWorld.x = movePointWorld.x;
                        tmpPointWorld.y = movePointWorld.y;
                        isBlockMove = true;
                    }
                }
                else if (moveXDistance > SingletonNotCreate<CGameManager>.Instance.standardX)
                {
                    //왼쪽으로 이동
                    //좌우선 한계치보다 이동한 거리가 較() 짧다면....
                    if (!_bLeftMoveOk)
                        return;
                    SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);
                    IsGoNext(emActive.emActivedrag_left);
                    tmpPointWorld.x = movePointWorld.x;
                    tmpPointWorld.y = movePointWorld.y;
                    isBlockMove = true;
                }
            }
        }
        // 마우스 클릭을 땔 때.................
        if (Input.GetMouseButtonUp(0))
        {
            if (!isTouchedOK)
                return;
            isTouchedOK = false;

            movePoint = Input.mousePosition;
            movePointWorld = new UnityEngine.Vector3(movePoint.x, movePoint.y, 0.0f);
            startPointWorld = startPointWorld - movePointWorld;
            // 위로 성공적으로 밀어올렸으면.........
            if (startPointWorld.y <= SingletonNotCreate<CGameManager>.Instance.standardY)
            {
                if (!_bFreeTry)
                {
                    if (rotateCount <= -1)
                    {
                        IsGoNext(emActive.emActiveTouch);
                        IsGoNext(emActive.emActiveItemUse);
                    }
                    else
                    {
                        if (!isBlockMove)
                        {
                            IsGoNext(emActive.emActiveRotate);
                            if (rotateCount > -1)
                            {
                                SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
                            }
                        }
                    }
                }
                else
                    if (!isBlockMove)
                    SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);

                return;
            }
            // 한계치(startPixelX)를 넘어섰는지 검사함 
            if ((System.Math.Abs(startPointWorld.x) < startPointWorld.y) && (startPointWorld.y > SingletonNotCreate<CGameManager>.Instance.standardY) &&
                _bDropOk)
            {
                _bDropOk = false;
                IsGoNext(emActive.emActivedrag_down);
                SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
            }
            return;
        }
    }
    /// <summary>
    /// Spawns the new blocks. In count mode with no blocks left, it sets S_allBlockCount to -1 and
    /// spawns nothing. With isFirst, the blocks go into ListNewBlock at the spawn line, offset by
    /// BlockPos columns, as a 2×2 shape: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left.
    /// Otherwise they are laid out at the mini zone, scaled by its x scale.
    /// </summary>
    private void MakeBlock(bool isFirst)
    {
        // 블럭생성옵션이 유한이든 무한이든....
        // 일단 블럭을 몇개 가지고 있는지 검사한다.
        if (SingletonNotCreate<CGameManager>.Instance.gameType == emGameType.emGameType_Count)	// 무한이 아니면
        {
            // The label shows 0 rather than a negative count.
            SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0 ? 0 : SingletonNotCreate<CGameManager>.Instance.S_allBlockCount));

            if (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0)
            {
                SingletonNotCreate<CGameManager>.Instance.S_allBlockCount = -1;
                return;
            }
        }
        UnityEngine.GameObject newObject = null;
        CBlock scrBlock = null;
        int blockColor = -1;
        int t_BlockColor = -1;

        int allColor = UnityEngine.Random.Range(0, 2);
        UnityEngine.Vector3 startPos = UnityEngine.Vector3.zero;

        float miniZoneScaleSize = SingletonNotCreate<CGameManager>.Instance.traMiniZone.localScale.x;

        for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance._numNewBlock; i++)
        {
            startPos = UnityEngine.Vector3.zero;
            newObject = GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBlock);
            if (isFirst)
                newObject.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
            else
                newObject.transform.parent = SingletonNotCreate<CGameManager>.Instance.traMiniZone;
            scrBlock = newObject.GetComponent<CBlock>();
            scrBlock.State = emBlockState.emBlockState_newIdle;
            scrBlock.SpeedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
            // Kind 0 sets colour 1 at block 0 and colour 2 at block 3, and the others keep the
            // previous pick, giving colours 1,1,1,2. Other kinds switch at block 2, giving
            // 1,1,2,2.
            if (CreatedBlockKind == 0)
            {
                t_BlockColor = PickColorinCreateBlock(i, 0, 3);
                if (t_BlockColor != -1)
                    blockColor = t_BlockColor;
            }
            else
            {
                t_BlockColor = PickColorinCreateBlock(i, 0, 2);
                if (t_BlockColor != -1)
                    blockColor = t_BlockColor;
            }

            scrBlock.BlockColor = (emBlockColors)blockColor;

            UnityEngine.Transform tmpBg = null;
            // 안개체크
            if (SingletonNotCreate<CGameManager>.Instance.isMyBgShell)
            {
                tmpBg = GameObject.Instantiate(SingletonNotCreate<CGameManager>.Instance.preShellBg);
                scrBlock.myBg = tmpBg.GetComponent<CMybg>();
                tmpBg.parent = scrBlock.transform;
            }
            if (isFirst)
            {
                SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Add(scrBlock);
                // With BlockPos 3, linePos.x = spawn x − 3 moves + 3 moves, which is the spawn x
                // itself.
                UnityEngine.Vector3 linePos = new UnityEngine.Vector3(SingletonNotCreate<CGameManager>.Instance._createBlockXY.x - (Singleton<MyGameInfo>.Instance.moveSize * 3), SingletonNotCreate<CGameManager>.Instance._createBlockXY.y, 0);
                linePos.x += Singleton<MyGameInfo>.Instance.moveSize * BlockPos;
                if (i == 0)
                {
                    startPos = linePos;
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                }
                else if (i == 1)
                {
                    startPos.x = linePos.x + Singleton<MyGameInfo>.Instance.moveSize;
                    startPos.y = (linePos.y);
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                }
                else if (i == 2)
                {
                    startPos.x = linePos.x + Singleton<MyGameInfo>.Instance.moveSize;
                    startPos.y = linePos.y - Singleton<MyGameInfo>.Instance.moveSize;
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                }
                else
                {
                    startPos.x = linePos.x;
                    startPos.y = linePos.y - Singleton<MyGameInfo>.Instance.moveSize;
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                }
                // Block data index 6 puts blocks on the normal action layer; every other tutorial
                // block uses the tutorial variant.
                if (_nCurrentBlockDataIndex == 6)
                    scrBlock.SetChageLayerToAction();
                else
                    scrBlock.SetChageLayerToActionTutorial();
            }
            else
            {
                startPos.x = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.x;
                startPos.y = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.y;
                if (i == 1)
                {
                    startPos.x = startPos.x + (Singleton<MyGameInfo>.Instance.moveSize * miniZoneScaleSize);
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                }
                else if (i == 2)
                {
                    startPos.x = startPos.x + (Singleton<MyGameInfo>.Instance.moveSize * miniZoneScaleSize);
                    startPos.y = startPos.y - (Singleton<MyGameInfo>.Instance.moveSize * miniZoneScaleSize);
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                }
                else if (i == 3)
                {
                    startPos.y = startPos.y - (Singleton<MyGameInfo>.Instance.moveSize * miniZoneScaleSize);
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                }
                else if (i == 0)
                {
                    if (scrBlock.myBg != null)
                        scrBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                }
                if (_nCurrentBlockDataIndex == 6)
                    scrBlock.SetChageLayerToAction();
                else
                    scrBlock.SetChageLayerToActionTutorial();
                SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Add(scrBlock);
            }
            scrBlock.StartPos = startPos;
        }
        StartCoroutine(CorShowSplight());
    }
    /// <summary>
    /// Uses up one block from the count at the end of the frame, after the spawn.
    /// </summary>
    private IEnumerator CorShowSplight()
    {
        yield return new WaitForEndOfFrame();
        SingletonNotCreate<CGameManager>.Instance.S_allBlockCount--;
        yield break;
    }
    /// <summary>
    /// Returns CreatedBlockColor1 when i equals compA, CreatedBlockColor2 when i equals compB, and
    /// -1 otherwise; the caller treats -1 as keeping the previous colour.
    /// </summary>
    private int PickColorinCreateBlock(int i, int compA, int compB)
    {
        int retColor = -1;
        int blockColor = 0;
        if (i == compA || i == compB)
        {
            if (i == compA)
                retColor = CreatedBlockColor1;

            if (i == compB)
                retColor = CreatedBlockColor2;

        }
        return retColor;
    }


    /// <summary>
    /// Public result check for a free-play step. It runs only during free play on stage 1, while
    /// KEY_IS_TUTORIAL_FIRST reads 1 and an entry is active. It fails the step if either recorded
    /// block id is still on the 9×12 slot grid or if the landing check was false. Failure shows the
    /// warning cat; success releases the step.
    /// </summary>
    public IEnumerator CorCheckRightPos()
    {
        if (_bFreeTry && !isEnd && SingletonNotCreate<CStageManger>.Instance.stageNum == 1 &&
            CEncPlayerPreData.GetEncInt(KEY_IS_TUTORIAL_FIRST, 1) == 1 && _nCurFreeModeDataIndex != -1)
        {
            CBlock scrTmp = null;
            for (int c = 0; c < 9; ++c)
            {
                for (int r = 0; r < 12; ++r)
                {
                    scrTmp = SingletonNotCreate<CSlotManager>.Instance.m_slots[c, r].m_scrBlock;
                    if (scrTmp != null)
                    {
                        if (scrTmp.m_nId == _nFreePlayModeDestroyBlockId1 ||
                            scrTmp.m_nId == _nFreePlayModeDestroyBlockId2)
                        {
                            _bFreeModeOk = false;
                            break;
                        }
                    }
                }
                // The inner break only leaves the row loop, so the column loop checks the flag to
                // stop as well.
                if (!_bFreeModeOk)
                    break;
            }
            if (!_bFreeModeOk || !_bSaveRightPos)
            {
                yield return StartCoroutine(CorShowWarringCat());
            }
            else
            {
                _bNext = true;
            }
        }
        yield return 0;
    }

    /// <summary>
    /// Switches to the warning step. It shows the last text with the Next button, locks all moves,
    /// centres the backdrop at y 0, sets cat state 1, and waits for _bNext. For this action,
    /// IsGoNext sets _bNext only through CorResetStage.
    /// </summary>
    IEnumerator CorShowWarringCat()
    {
        SetExBox(_nErrorCount);
        _emActive = emActive.emActiveWarringCat;
        aniCat.gameObject.SetActive(true);
        objTutorialPlayMask.SetActive(false);
        objTutorialMaskTopLeft.SetActive(false);
        objTutorialMaskTopRight.SetActive(false);
        objCTutorial.SetActive(true);
        objTutorialUI1.SetActive(true);
        objTutorialUI2.SetActive(true);
        objButtonNext.SetActive(true);
        _bDropOk = false;
        _bLeftMoveOk = false;
        _bRightMoveOk = false;
        _bFreeTry = false;
        objTutorialBlackPos.SetActive(true);
        objTutorialBlackPos.transform.position = new UnityEngine.Vector3(0.0f, 0f, 0.0f);
        aniCat.SetInteger(Singleton<MyGameInfo>.Instance.aniState, 1);
        while (!_bNext)
        {
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Guard and snapshot for CorResetStage; the snapshot is taken when a free-play step begins.
    /// </summary>
    bool _bResetStageStart = false;
    int nSaveBlock;
    int nSaveMissionCount;
    int nSaveScore;

    /// <summary>
    /// Rebuilds the stage behind a loading screen. It clears the board and the play layer,
    /// recreates the stage and restores the board position, then writes back the saved counters
    /// with fixed adjustments. Finally it releases the step loop, which then jumps back.
    /// </summary>
    IEnumerator CorResetStage()
    {
        if (_bResetStageStart)
            yield break;
        _bResetStageStart = true;
        yield return StartCoroutine(SingletonNotCreate<CLodingNotAniManager>.Instance.CorShowLoading(CSceneChageManager.emSceneType.GameTutorial));
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.CorMoveEndLine(false));
        yield return StartCoroutine(SingletonNotCreate<CSlotManager>.Instance.CorDestroy());
        SingletonNotCreate<CSceneChageManager>.Instance.m_scrGameSceneInit.DestroyInTraLayer();
        yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.InitStageManger());
        yield return StartCoroutine(SingletonNotCreate<CStageManger>.Instance.CorCreateStage());
        SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nMultModeBoradNum = 0;
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.CorSetPositionAIMove(true, true, false));
        yield return new WaitForEndOfFrame();
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.CorSetPositionAIMove(true, false, false));
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.SetAllBlockBeforPositionTutorial());
        SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_fAniTime = 0.5f;
        SingletonNotCreate<CGameManager>.Instance.m_scrDOilController.SetLastY();
        // For example, saved blocks 5, score 3000 and mission count 10 become 7, 1500 and 6.
        SingletonNotCreate<CGameManager>.Instance.S_allBlockCount = nSaveBlock +2;
        SingletonNotCreate<CGameManager>.Instance.S_numGameScore = nSaveScore - 1500;
        SingletonNotCreate<CGameManager>.Instance.numExplosionTotalBlocks = nSaveMissionCount - 4;
        // Remaining count = target − destroyed, shown as 0 when not positive. With a target of 20
        // and 6 destroyed, the label shows 14.
        int tmpNum = MyGameInfo.mcd_playInfo.S_nCloseTotalDelete - SingletonNotCreate<CGameManager>.Instance.numExplosionTotalBlocks;
        SingletonNotCreate<CUIManager>.Instance.UpdateLabelMissionInfo(SingletonNotCreate<CGameManager>.Instance.ThisMissonNum(emMissonType.emMissonType_allBlockDestory),
                                                                            "" + (tmpNum <= 0 ? 0 : tmpNum),
                                                                            Singleton<MyGameInfo>.Instance.m_vecNothing,
                                                                            emBlockColors.emBlockColors_Empty,
                                                                            emBearType.emBearType1x1,
                                                                            emBearAniType.emBearTypeIdle1);
        SingletonNotCreate<CUIManager>.Instance.m_uctScoreText.text = SingletonNotCreate<CGameManager>.Instance.S_numGameScore.ToString();
        aniCat.gameObject.SetActive(false);
        yield return StartCoroutine(SingletonNotCreate<CLodingNotAniManager>.Instance.CorHiddenLoading());
        // Lets CorTutorialController leave the warning step; since the free-play check failed, it
        // jumps back.
        _bNext = true;
    }
}
