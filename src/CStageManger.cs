/*
 * Builds and tears down the play board for one stage. InitStageManger reads the current stage's
 * JSON arrays from CFileManger into MyGameInfo.mcd_playInfo and into per-stage fields here, and it
 * must run before CorCreateStage. CorCreateStage then lays out slots row by row and starts
 * CorCreateBlockAndLayer, CorCreateTile and background-layer coroutines for each cell; these route
 * through createBlock and the layer helpers, which register every object with CSlotManager, link
 * it to its CSlot and mark it through SetDimension. At the end of play, CorLastFX and
 * CorLastFXFillBlock refill empty cells with random blocks, and setFxDownCountMoveTimeInfo spends
 * the remaining count on line effects, calling back into CorLastFX while any count remains. Shared
 * state includes the object registries, the secret-box numbering and isLastFXStart, which also
 * turns SetDimension off; Init_SecureVar resets most of it at the start of each load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Other code reaches the board state through SingletonNotCreate&lt;CStageManger&gt;.Instance, and
/// several methods here use that same accessor rather than this.
/// </summary>
public class CStageManger : SingletonNotCreate<CStageManger> {
	[HideInInspector]
	private int[] m_nBallCountEachColor;
	
	[HideInInspector]
	public int m_nOilMoveLockCount;
	
	[HideInInspector]
	public bool isCreated;
	
	/// <summary>
	/// Cell pitch in world units, copied from MyGameInfo in CorCreateStage. It is 0 until then, so
	/// every fill or tutorial position computed before CorCreateStage would land on the same point.
	/// </summary>
	private float moveSize;

	/// <summary>
	/// Block prefab captured at the end of InitStageManger; createBlock instantiates it for every
	/// ordinary block, so createBlock needs InitStageManger to have run first.
	/// </summary>
	private GameObject preBlock;
	/// <summary>
	/// Fall-speed value copied from CGameManager in InitStageManger and handed to each new CBlock;
	/// ice-type balls override it with 0.
	/// </summary>
	private float speedDown;
	/// <summary>
	/// Parent transform for factories and blocks made by createBlock; set in CorCreateStage, so
	/// createBlock depends on that call for correct parenting.
	/// </summary>
	private Transform playLayer;
	/// <summary>
	/// Number of secret-box entries found while parsing: each zone 2 or zone 3 entry (main, Line3
	/// or slide data) whose object value is 6 adds one. CorCreateStage sizes SecretBoxSPNumProb
	/// from it, and Init_SecureVar clears it before parsing starts.
	/// </summary>
	private int secretBoxNum;
	[HideInInspector]
	public int reCreatCount;
	[HideInInspector]
	public int [] prbOilFactory;
	[HideInInspector]
	public int  m_NowEpNum = 0;

	/// <summary>
	/// Latched to true by the first LastMoveAni call and cleared by Init_SecureVar, so later calls
	/// in the same stage do nothing.
	/// </summary>
	private bool isFirstCorLastMoveAni;

	/// <summary>
	/// Weight table for what a secret box holds when it is not one of the chosen special boxes.
	/// InitStageManger builds it so the entries sum to 100; Selector picks an index that the switch
	/// in CorCreateBlockAndLayer maps to a block type.
	/// </summary>
	private int [] prbLeftSecret;
	/// <summary>
	/// Running number of secret boxes built so far in this stage. Each secret-box layer compares it
	/// with SecretBoxSPNum and then increments it, so boxes are numbered in the order their cells
	/// reach that branch.
	/// </summary>
	private int nowSecretBlockNum;
	/// <summary>
	/// The nQueryCount secret-box numbers chosen in CorCreateStage to hold the query-type content;
	/// unchosen entries start at -1, a value no box number takes.
	/// </summary>
	private int[] SecretBoxSPNum;
	/// <summary>
	/// Equal weights of 100, one per counted secret box, used to draw the numbers stored in
	/// SecretBoxSPNum.
	/// </summary>
	private int[] SecretBoxSPNumProb;

	/// <summary>
	/// True only when the stage has background-layer data; CorCreateStage then starts an extra
	/// BgLayer pass for each cell.
	/// </summary>
	private bool _bLayerBgDraw;

	/// <summary>
	/// Set from the first entry of the stage JSON array; -1 means InitStageManger has not yet read
	/// a stage since the last reset.
	/// </summary>
	public int stageNum = -1;
	
	[HideInInspector]
	public Vector2 startBlockMakeXY = Vector2.zero;
	
	[HideInInspector]
	public int UseGold;
	
	[HideInInspector]
	public int AddScore;

	/// <summary>
	/// Holds only layers created with hp of 2 or more; single-hit layers are registered with
	/// CSlotManager but never added here.
	/// </summary>
	public List<CLayer> listCLayer = new List<CLayer>();
	/// <summary>
	/// Blocks that received a lock overlay in setLockImg, meaning blocks created with hp other than
	/// 1.
	/// </summary>
	public List<CBlock> listLockBlock = new List<CBlock>();
	[HideInInspector]
	public List<CCellBlock> lCellBlock = new List<CCellBlock>();
	[HideInInspector]
	public List<CIceBlock> lIceBlock = new List<CIceBlock>();
	[HideInInspector]
	public List<CBlock> listRainbowBlocks = new List<CBlock>();
	[HideInInspector]
	public List<CFactory> listBubbleFactory = new List<CFactory>();
	[HideInInspector]
	public List<CFactory> listRainbowFactory = new List<CFactory>();
	[HideInInspector]
	public List<CFactory> listGhostFactory = new List<CFactory>();
	[HideInInspector]
	public List<CCountBoom> listCountBoom = new List<CCountBoom>();
	[HideInInspector]
	public List<COilFactory> listOilFactory = new List<COilFactory>();
	[HideInInspector]
	public List<CFactory> listBrickFactory = new List<CFactory>();
	[HideInInspector]
	public List<COil> listOilList = new List<COil>();
	[HideInInspector]
	public List<CFly> listBrick = new List<CFly>();
	[HideInInspector]
	public string strMove_on = "in_up_bar_move_on";
	[HideInInspector]
	public string strMove_off = "in_up_bar_move";
	[HideInInspector]
	public string missionText = "-";
	[HideInInspector]
	public bool isLastFXStart;
	
	/// <summary>
	/// Both arrays and their Animator fields are indexed at 0 and 1 in Init_SecureVar and
	/// CorLastMoveAni, so each needs at least two entries assigned in the Inspector.
	/// </summary>
	public GameObject[] objMove_L;
	public GameObject[] objMove_P;
	public Animator objMove_L_ani;
	public Animator objMove_P_ani;
	public GameObject sprHelperGamItem;
	/// <summary>
	/// Ghost flies spawn at index 0 or 1 of this array, converted from UI-camera to main-camera
	/// space.
	/// </summary>
	public Transform[] transStartGhostPos;
	public Transform P_transLableMoveTimeInfo;
	public Transform L_transLableMoveTimeInfo;

	[HideInInspector]
	public string strItemInx = string.Empty;
	
	/// <summary>
	/// Six equal weights used when isLastSet is true, so end-of-stage fill colors are drawn from
	/// the first six color values without the stage's own npBlockRandom weights.
	/// </summary>
	int[] lastRandomPreb = new int[] { 100, 100, 100, 100, 100, 100 };

	/// <summary>
	/// Bottom-left cell of the board for end-of-stage fills. Zero means not yet computed; CorLastFX
	/// and CorLastFXFillBlock compute it once from startBlockMakeXY, and Init_SecureVar returns it
	/// to zero.
	/// </summary>
	private Vector3 EndBlockMakeXY = Vector3.zero;
	/// <summary>
	/// Phase flag for CorLastMoveAni; true shows the second indicator object on the next toggle.
	/// </summary>
	private bool isOn = true;
	
	/// <summary>
	/// Clears the registries when Unity destroys the component, so list references do not outlive
	/// the scene object.
	/// </summary>
	protected override void OnDestroy()
	{
        EndDestroy();
    }
    
    /// <summary>
    /// Coroutine form of teardown for callers that sequence shutdown with yield; it clears state,
    /// then calls the empty DestoryStageManager hook, and yields once.
    /// </summary>
    public IEnumerator CorDestroy()
    {
        EndDestroy();
        DestoryStageManager();
        yield return 0;
    }

    /// <summary>
    /// Empties every object registry and drops the two probability arrays; the game objects
    /// themselves are not destroyed here, only the references to them.
    /// </summary>
    private void EndDestroy()
    {
        isLastFXStart = false;
        
        listCLayer.Clear();
		listLockBlock.Clear();
		listRainbowBlocks.Clear();
		listBubbleFactory.Clear();
		listRainbowFactory.Clear();
		listGhostFactory.Clear();
		listCountBoom.Clear();
		listOilFactory.Clear();
		
        prbOilFactory = null;
		
		listBrickFactory.Clear();
        listOilList.Clear();
        listBrick.Clear();
        lCellBlock.Clear();
        
        prbLeftSecret = null;
    }

    private void Init_SecureVar()
    {	
		// Stops refill, effect and animation coroutines that may still be running on this
		// component from an earlier stage before any field is reset.
		StopAllCoroutines();
		isOn = true;
		
		// Hides both frames of the portrait and landscape indicators, then shows frame 0 only, so
		// a new stage starts on the resting frame with animators off.
		for(int i=0; i<2; i++)
		{
			objMove_P[i].SetActive(false);
			objMove_L[i].SetActive(false);
		}
		
		objMove_P[0].SetActive(true);
		objMove_L[0].SetActive(true);
		objMove_L_ani.enabled = false;
		objMove_P_ani.enabled = false;
		
		isFirstCorLastMoveAni = false;
		
		// Returning these counters and arrays to zero or null matters because InitStageManger adds
		// to secretBoxNum and CorCreateStage builds new arrays from it.
		reCreatCount = 0;
		nowSecretBlockNum = 0;
		SecretBoxSPNum = null;
		SecretBoxSPNumProb = null;
		
		strItemInx = string.Empty;
		UseGold = 0;
		AddScore = 0;
		
		isLastFXStart = false;
		
		EndBlockMakeXY = Vector3.zero;
		
		m_nOilMoveLockCount = 0;
		
		isCreated = false;
		

		startBlockMakeXY = Vector2.zero;
		moveSize = 0f;
        preBlock = null;
        speedDown = 0f;
        playLayer = null;
        missionText = "-";
        secretBoxNum = 0;
        stageNum = -1;
    }

    public int S_BallCountEachColorCount()
	{
		// Number of fruit colors tracked; equals numFruit at the time InitStageManger ran.
		return m_nBallCountEachColor.Length;
	}
	
	/// <summary>
	/// Counts colors whose tally is above zero. Example: tallies {3, 0, 1, 0} give 2.
	/// </summary>
	public int S_BallCountEachColorCountUpZero()
	{
		int nTmp = 0;
		for (int i = 0; i < m_nBallCountEachColor.Length; i++)
		{
			if (S_GetBallCountEachColor(i) > 0)
			{
				nTmp++;
			}
		}
		return nTmp;
	}
	
	/// <summary>
	/// No bounds or null checks: nIndex must lie in 0..numFruit-1 and InitStageManger must have
	/// allocated the array.
	/// </summary>
	public void S_SetBallCountEachColor(int nIndex, int nValue)
	{
		m_nBallCountEachColor[nIndex] = nValue;
	}
	
	public int S_GetBallCountEachColor(int nIndex)
	{
		return m_nBallCountEachColor[nIndex];
	}
	
	public void DestoryStageManager()
	{
	}
	
	/// <summary>
	/// Parses the current stage. The main JSON array is read strictly in sequence through the
	/// shared cursor i, so every read, and every bare i++ that skips an entry, fixes the position
	/// of everything after it; adding or removing a read shifts all later fields. Separate arrays
	/// hold the zone grids, Line3 blocks, slide blocks and background layers. Ends by setting
	/// isCreated.
	/// </summary>
	public IEnumerator InitStageManger()
	{
		// Allocated before Init_SecureVar runs and sized from numFruit, so the color tallies
		// filled near the end of this method have room.
		m_nBallCountEachColor = new int[MyGameInfo.mcd_playInfo.numFruit];

        Init_SecureVar();
		int i = 0;

		JSONArray jsonArray = null;
		// Entry 0 is the stage number, entry 1 the mission text, entry 2 is skipped, entry 3 the
		// item count, followed by one entry per item.
		jsonArray = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayNowData();

		stageNum = jsonArray[i++].AsInt;
		if(Singleton<ComboBomManager>.Instance != null) {
			Singleton<ComboBomManager>.Instance.ShowLockImg();
        }
		
		// iStage_current is 1-based; stage 1 reads element 0 of listStageMapInfo. The same lookup
		// supplies the star thresholds later.
		var stageMapInfo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1];
        m_NowEpNum = stageMapInfo.iEpisode_Number;
		if(SingletonNotCreate<CUIManager>.Instance != null) {
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelStage(stageMapInfo.strLine_Number);

        }

        // The cast takes the mission text as a string, and the following bare increment skips the
        // next entry without reading it.
        missionText = (string)jsonArray[i++];
		i++;
		
		// The item count sizes npUseItem and is also stored on the user info; each following entry
		// marks one item, shown in the exit UI when 1 or more and hidden otherwise.
		int nMaxItem = jsonArray[i++].AsInt;
		Singleton<MyInfo>.Instance.m_stUserInfo.nMaxItem = nMaxItem;
		MyGameInfo.mcd_playInfo.npUseItem = new int[nMaxItem];

        for (int nItem = 0; nItem < nMaxItem; nItem++)
        {
			MyGameInfo.mcd_playInfo.npUseItem[nItem] = jsonArray[i++].AsInt;
			if (MyGameInfo.mcd_playInfo.npUseItem[nItem] >= 1)
            {
				if (SingletonNotCreate<CUIButtonExit>.Instance != null) {
					SingletonNotCreate<CUIButtonExit>.Instance.SetShowItems(nItem, true);
				}
			} 
            else 
            {
				if (SingletonNotCreate<CUIButtonExit>.Instance != null) {
					SingletonNotCreate<CUIButtonExit>.Instance.SetShowItems(nItem, false);
				}
			}
		}
		
		// Read after the last item entry, so its position depends on nMaxItem.
		MyGameInfo.mcd_playInfo.nContinueTypeState = jsonArray[i++].AsInt;

		int i_Line = 0;
		// Stride between the three interleaved layers in the main zone array. Each cell takes
		// three ints (object, option, count); zone 1 of cell n starts at 3n, zone 2 at 3n+324 and
		// zone 3 at 3n+648.
		const int BASE_INDEX = 324;
		
		int i_Line2 = 0;
		int i_Line3 = 0;

		JSONArray jsonArrayNewStagePlayNowData = SingletonNotCreate<CFileManger> .Instance.GetJsonArrayNewStagePlayNowData();
		JSONArray jsonArrayStagePlayBgLayer1NowData = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer1NowData();
		JSONArray jsonArrayStagePlayBgLayer2NowData = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer2NowData();
		JSONArray jsonArrayStagePlayBgLayer3NowData = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer3NowData();
		
		MyGameInfo.mcd_playInfo.jaNewBlockType = SingletonNotCreate<CFileManger> .Instance.GetJsonArrayStageDropBlockType();
		MyGameInfo.mcd_playInfo.jaNewBlockColor = SingletonNotCreate<CFileManger> .Instance.GetJsonArrayStageDropBlockColor();


		// Skipped entirely when the zone data is empty, leaving stZone1..3 as they were; numShells
		// cells are read when data is present.
		if (jsonArrayNewStagePlayNowData != null && jsonArrayNewStagePlayNowData.Count != 0) {
		for (int nShell = 0; nShell < MyGameInfo.mcd_playInfo.numShells; nShell++) {
			MyGameInfo.mcd_playInfo.stZone1[nShell].nObject 	= jsonArrayNewStagePlayNowData[i_Line++].AsInt;
			MyGameInfo.mcd_playInfo.stZone1[nShell].nOpt 	= jsonArrayNewStagePlayNowData[i_Line++].AsInt;
			MyGameInfo.mcd_playInfo.stZone1[nShell].nCount 	= jsonArrayNewStagePlayNowData[i_Line++].AsInt;
			
			// After three zone-1 reads i_Line is 3n+3, so subtracting 3 returns to the cell's
			// start before the stride is added. Example: n = 2 gives i_Line2 = 6+324 = 330.
			i_Line2 	= i_Line - 3 + BASE_INDEX;
			MyGameInfo.mcd_playInfo.stZone2[nShell].nObject 	= jsonArrayNewStagePlayNowData[i_Line2++].AsInt;

			// Each zone 2 or zone 3 entry with object value 6 is counted here so CorCreateStage
			// can size the secret-box draw.
			if (MyGameInfo.mcd_playInfo.stZone2[nShell].nObject == 6) {
				secretBoxNum += 1;
			}

			MyGameInfo.mcd_playInfo.stZone2[nShell].nOpt 	= jsonArrayNewStagePlayNowData[i_Line2++].AsInt;
			MyGameInfo.mcd_playInfo.stZone2[nShell].nCount 	= jsonArrayNewStagePlayNowData[i_Line2++].AsInt;
			
			// i_Line2 has advanced three past the zone-2 start, so the same subtract-then-add step
			// lands on 3n+648.
			i_Line3 = i_Line2 - 3 + BASE_INDEX;
			MyGameInfo.mcd_playInfo.stZone3[nShell].nObject 	= jsonArrayNewStagePlayNowData[i_Line3++].AsInt;
			if (MyGameInfo.mcd_playInfo.stZone3[nShell].nObject == 6) {
				secretBoxNum += 1;
			}

			MyGameInfo.mcd_playInfo.stZone3[nShell].nOpt 	= jsonArrayNewStagePlayNowData[i_Line3++].AsInt;
			MyGameInfo.mcd_playInfo.stZone3[nShell].nCount 	= jsonArrayNewStagePlayNowData[i_Line3++].AsInt;
		}
		}
		
		// Cursors are reused by the Line3 and background sections, which index their own arrays
		// from 0.
		i_Line 	= 0;
		i_Line2 = 0;
		i_Line3 = 0;

		
		JSONArray jsonArrayStageLine3Setting 	= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageLine3Setting();
		if(jsonArrayStageLine3Setting != null && jsonArrayStageLine3Setting.Count != 0) {
			// Line3 settings take the first three entries of their array and are applied through
			// InitLine3Data, which supplies m_nLine3ShellCount, width and height used below.
			MyGameInfo.mcd_playInfo.InitLine3Data(jsonArrayStageLine3Setting[0].AsInt, jsonArrayStageLine3Setting[1].AsInt, jsonArrayStageLine3Setting[2].AsInt);
		}
		
		// Stage types 1, 3 and 4 carry an extra Line3 block region; type 2 carries slide blocks
		// instead. Other types read neither.
		if(MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3 || MyGameInfo.mcd_playInfo.m_nNewStageType == 4)
		{
			JSONArray jsonArrayStagePlayLine3Block 		= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayLine3Block();
			if(jsonArrayStagePlayLine3Block != null && jsonArrayStagePlayLine3Block.Count != 0) {
				for(int nLine3Shell = 0; nLine3Shell < MyGameInfo.mcd_playInfo.m_nLine3ShellCount; nLine3Shell++) {
					MyGameInfo.mcd_playInfo.stLine3Zone1[nLine3Shell].nObject = jsonArrayStagePlayLine3Block[i_Line++].AsInt;
					MyGameInfo.mcd_playInfo.stLine3Zone1[nLine3Shell].nOpt 	= jsonArrayStagePlayLine3Block[i_Line++].AsInt;
					MyGameInfo.mcd_playInfo.stLine3Zone1[nLine3Shell].nCount 	= jsonArrayStagePlayLine3Block[i_Line++].AsInt;
					
					// Line3 layers use a stride of m_nLine3ShellCount*3 in place of the fixed
					// main-zone stride. Example: 27 Line3 cells put zone 2 of cell 0 at entry 81
					// and zone 3 at entry 162.
					i_Line2 		= i_Line - 3 + MyGameInfo.mcd_playInfo.m_nLine3ShellCount * 3;
					MyGameInfo.mcd_playInfo.stLine3Zone2[nLine3Shell].nObject = jsonArrayStagePlayLine3Block[i_Line2++].AsInt;

					if (MyGameInfo.mcd_playInfo.stLine3Zone2[nLine3Shell].nObject == 6) {
						secretBoxNum += 1;
					}

					MyGameInfo.mcd_playInfo.stLine3Zone2[nLine3Shell].nOpt 	= jsonArrayStagePlayLine3Block[i_Line2++].AsInt;
					MyGameInfo.mcd_playInfo.stLine3Zone2[nLine3Shell].nCount 	= jsonArrayStagePlayLine3Block[i_Line2++].AsInt;
					
					i_Line3 		= i_Line2 - 3 + MyGameInfo.mcd_playInfo.m_nLine3ShellCount * 3;
					MyGameInfo.mcd_playInfo.stLine3Zone3[nLine3Shell].nObject = jsonArrayStagePlayLine3Block[i_Line3++].AsInt;

					if (MyGameInfo.mcd_playInfo.stLine3Zone3[nLine3Shell].nObject == 6) {
						secretBoxNum += 1;
					}

					MyGameInfo.mcd_playInfo.stLine3Zone3[nLine3Shell].nOpt 	= jsonArrayStagePlayLine3Block[i_Line3++].AsInt;
					MyGameInfo.mcd_playInfo.stLine3Zone3[nLine3Shell].nCount 	= jsonArrayStagePlayLine3Block[i_Line3++].AsInt;

				}
			}

			if(MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
			{
				JSONArray jsonArrayStagemultiModeSetting 			= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagemultiModeSetting();
                // Type 3 stores one clear count per entry of its settings array and resets the
                // helper's board number to 0, so the multi-board sequence starts from the first
                // board.
                MyGameInfo.mcd_playInfo.m_nMultModeClearCount = new int[jsonArrayStagemultiModeSetting.Count];
                for (int nMultMode = 0; nMultMode < MyGameInfo.mcd_playInfo.m_nMultModeClearCount.Length; nMultMode++) {
					MyGameInfo.mcd_playInfo.m_nMultModeClearCount[nMultMode] = jsonArrayStagemultiModeSetting[nMultMode].AsInt;
				}

                SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nMultModeBoradNum = 0;
            }
		}
		else if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
		{
			// Slide data is read through its own cursors, so the Line3 cursors above are not
			// touched in this branch.
			i_Line = 0;

            JSONArray jsonArrayStageBlockSlideTypeInfoNowData 	= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageBlockSlideTypeInfoNowData();
            JSONArray jsonArrayStagePlayBlockSlideNowData 		= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBlockSlideNowData();
			JSONArray jsonArrayStagePlayBlockBgSlideNowData 		= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBlockBgSlideNowData();
			if(jsonArrayStagePlayBlockSlideNowData != null && jsonArrayStagePlayBlockSlideNowData.Count != 0)
			{
				// Count / 3 is integer division before RoundToInt, so a type-info array of 7
				// entries gives 2 groups, one trailing entry unread.
				int nCount = Mathf.RoundToInt(jsonArrayStageBlockSlideTypeInfoNowData.Count / 3);
                // Each type-info group covers nine cells. Example: 2 groups give 18 cells, so zone
                // 2 starts at entry 54 and zone 3 at entry 108 of the slide array.
                int nSizeWithShell = nCount * 9;
                MyGameInfo.mcd_playInfo.InitSlideBlock(nCount, 9);
				int j = 0;
				int z = 0;
				int nSlideLine		= 0;
				int nSlideShellLine	= 0;

				int nSlideLineBg	= 0;
				int nSlideShellLineBg = 0;
				
				for(int nSlide = 0; nSlide < nSizeWithShell; nSlide++)
				{
					// On every ninth cell one three-entry type group (turn, form-keep, position)
					// is read into the next stSlideZoneType slot, so group j describes cells 9j to
					// 9j+8.
					if(nSlide % 9 == 0)
					{
						mst_BlockZoneType[] stSlideTypeTmp	= MyGameInfo.mcd_playInfo.stSlideZoneType;
						//Type speed
						stSlideTypeTmp[j].nTurn				= jsonArrayStageBlockSlideTypeInfoNowData[z++].AsInt;
						stSlideTypeTmp[j].nFormKeep			= jsonArrayStageBlockSlideTypeInfoNowData[z++].AsInt;
						stSlideTypeTmp[j].nPos				= jsonArrayStageBlockSlideTypeInfoNowData[z++].AsInt;
						j++;
					}

					//Block on nSlideShellLine
					MyGameInfo.mcd_playInfo.stSlideZone1[nSlide].nObject 	= jsonArrayStagePlayBlockSlideNowData[nSlideLine++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZone1[nSlide].nOpt 		= jsonArrayStagePlayBlockSlideNowData[nSlideLine++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZone1[nSlide].nCount		= jsonArrayStagePlayBlockSlideNowData[nSlideLine++].AsInt;

					// Same subtract-three-then-add-stride step as the main zones, with stride
					// nSizeWithShell*3 in place of 324.
					nSlideShellLine 									= nSlideLine - 3 + nSizeWithShell * 3;

					MyGameInfo.mcd_playInfo.stSlideZone2[nSlide].nObject 	= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;

					if (MyGameInfo.mcd_playInfo.stSlideZone2[nSlide].nObject == 6) {
						secretBoxNum += 1;
					}

					MyGameInfo.mcd_playInfo.stSlideZone2[nSlide].nOpt 		= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZone2[nSlide].nCount		= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;

					// Applied a second time from the zone-2 position, giving zone 3 at cell start
					// plus two strides.
					nSlideShellLine 									= nSlideShellLine - 3 + nSizeWithShell * 3;

					MyGameInfo.mcd_playInfo.stSlideZone3[nSlide].nObject 	= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;

					if (MyGameInfo.mcd_playInfo.stSlideZone3[nSlide].nObject == 6) {
						secretBoxNum += 1;
					}

					MyGameInfo.mcd_playInfo.stSlideZone3[nSlide].nOpt 		= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZone3[nSlide].nCount		= jsonArrayStagePlayBlockSlideNowData[nSlideShellLine++].AsInt;

					// Slide background layers follow the same three-layer layout in their own
					// array with the same stride, read through separate cursors.
					MyGameInfo.mcd_playInfo.stSlideZoneBg1[nSlide].nObject 	= jsonArrayStagePlayBlockBgSlideNowData[nSlideLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg1[nSlide].nOpt 		= jsonArrayStagePlayBlockBgSlideNowData[nSlideLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg1[nSlide].nCount	= jsonArrayStagePlayBlockBgSlideNowData[nSlideLineBg++].AsInt;

					nSlideShellLineBg 									= nSlideLineBg - 3 + nSizeWithShell * 3;

					MyGameInfo.mcd_playInfo.stSlideZoneBg2[nSlide].nObject 	= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg2[nSlide].nOpt 		= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg2[nSlide].nCount	= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;

					nSlideShellLineBg 									= nSlideShellLineBg - 3 + nSizeWithShell * 3;

					MyGameInfo.mcd_playInfo.stSlideZoneBg3[nSlide].nObject 	= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg3[nSlide].nOpt 		= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;
					MyGameInfo.mcd_playInfo.stSlideZoneBg3[nSlide].nCount	= jsonArrayStagePlayBlockBgSlideNowData[nSlideShellLineBg++].AsInt;
				}
			}

		}
		
		_bLayerBgDraw = false;
        // The layer-1 background array decides whether any background data exists; layers 2 and 3
        // are read at the same positions and are assumed to be at least as long.
        if (jsonArrayStagePlayBgLayer1NowData != null && jsonArrayStagePlayBgLayer1NowData.Count != 0) {
            _bLayerBgDraw = true;
			i_Line 	= 0;
			i_Line2 = 0;
			i_Line3	= 0;

			// The background grid spans the wider of the base and Line3 widths and both heights
			// combined. Example: base 8 wide by 10 high with Line3 6 wide by 2 high gives 8*12 =
			// 96 cells.
			int nMaxW = Mathf.Max(MyGameInfo.mcd_playInfo.m_nBaseX, MyGameInfo.mcd_playInfo.m_nLine3Width);
			int nMaxH = (MyGameInfo.mcd_playInfo.m_nBaseY+MyGameInfo.mcd_playInfo.m_nLine3Height);
			int nMax = nMaxW * nMaxH;

			MyGameInfo.mcd_playInfo.InitBgLayerData(nMax);
			
			for (int nBg = 0; nBg < nMax; nBg++) {
				MyGameInfo.mcd_playInfo.stZoneBg1[nBg].nObject 	= jsonArrayStagePlayBgLayer1NowData[i_Line++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg1[nBg].nOpt 		= jsonArrayStagePlayBgLayer1NowData[i_Line++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg1[nBg].nCount 	= jsonArrayStagePlayBgLayer1NowData[i_Line++].AsInt;
				
				// Each background layer sits in its own array, so layers 2 and 3 reuse layer 1's
				// offset 3n instead of adding a stride.
				i_Line2 										= i_Line - 3;
				MyGameInfo.mcd_playInfo.stZoneBg2[nBg].nObject 	= jsonArrayStagePlayBgLayer2NowData[i_Line2++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg2[nBg].nOpt 		= jsonArrayStagePlayBgLayer2NowData[i_Line2++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg2[nBg].nCount 	= jsonArrayStagePlayBgLayer2NowData[i_Line2++].AsInt;
				
				i_Line3 = i_Line2 - 3;
				
				MyGameInfo.mcd_playInfo.stZoneBg3[nBg].nObject 	= jsonArrayStagePlayBgLayer3NowData[i_Line3++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg3[nBg].nOpt 		= jsonArrayStagePlayBgLayer3NowData[i_Line3++].AsInt;
				MyGameInfo.mcd_playInfo.stZoneBg3[nBg].nCount 	= jsonArrayStagePlayBgLayer3NowData[i_Line3++].AsInt;
			}
		}
		
		// Reading returns to the main array at the cursor left after the item and continue
		// entries; the zone arrays above did not move it.
		MyGameInfo.mcd_playInfo.nQueryType = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nQueryCount = jsonArray[i++].AsInt;

		MyGameInfo.mcd_playInfo.nMaxNextLine = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.fLifeTime = (float)jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.fCloseTime = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nCloseCombo = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.lCloseScore = jsonArray[i++].AsInt;
		
		bool isMissionTypeSaveOk = false;
		// The total is read first, then one delete target per mission slot, each stored as both
		// the maximum and the current remaining value.
		MyGameInfo.mcd_playInfo.S_nCloseTotalDelete = jsonArray[i++].AsInt;

		// MAX_MISSION decides how many entries this loop consumes, so changing it shifts every
		// later field.
		for (int j = 0; j < Singleton<MyGameInfo>.Instance.MAX_MISSION; j++) {
			int nDeleteBlock = jsonArray[i++].AsInt;
			MyGameInfo.mcd_playInfo.S_SetDeleteBlockMax(j, nDeleteBlock);
			MyGameInfo.mcd_playInfo.S_SetDeleteBlock(j, nDeleteBlock);

            if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(j) != 0) {
				isMissionTypeSaveOk = true;
			}
		}

		MyGameInfo.mcd_playInfo.nMaxGhostCount = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nDropBlockCount = jsonArray[i++].AsInt;

		// bNewLineRand ends up true only when this entry equals 1; the value left by the loop
		// above is replaced here.
		if (jsonArray[i++].AsInt == 1)
			isMissionTypeSaveOk = true;
		else
			isMissionTypeSaveOk = false;

		MyGameInfo.mcd_playInfo.bNewLineRand = isMissionTypeSaveOk;
		MyGameInfo.mcd_playInfo.fNewLineTime = jsonArray[i++].AsFloat;
		MyGameInfo.mcd_playInfo.nNewLineDelete = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nNewLineBlockCount = jsonArray[i++].AsInt;

		// Star thresholds come from the stage map instead of the JSON array, but each i++ still
		// skips the matching JSON entry to keep the cursor aligned.
		MyGameInfo.mcd_playInfo.lStar1 = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1].iStar1Base;
		i++;
		MyGameInfo.mcd_playInfo.lStar2 = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1].iStar2Base;
		i++;
		MyGameInfo.mcd_playInfo.lStar3 = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1].iStar3Base;
		i++;
		
		MyGameInfo.mcd_playInfo.nStar1GiftType = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nStar2GiftType = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nStar3GiftType = jsonArray[i++].AsInt;

		MyGameInfo.mcd_playInfo.nStar1GiftCount = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nStar2GiftCount = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nStar3GiftCount = jsonArray[i++].AsInt;
		
		// bStartPos is true only when this entry equals 1.
		if (jsonArray[i++].AsInt == 1)
			isMissionTypeSaveOk = true;
		else
			isMissionTypeSaveOk = false;
		MyGameInfo.mcd_playInfo.bStartPos = isMissionTypeSaveOk;
		MyGameInfo.mcd_playInfo.fDropSpeed = jsonArray[i++].AsFloat;
		MyGameInfo.mcd_playInfo.fSpeedupTime = jsonArray[i++].AsFloat;
		MyGameInfo.mcd_playInfo.nSpeedupDelete = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.fSpeedupUnit = jsonArray[i++].AsFloat;
		// Both rate tables take numDownUpBlock entries; npNextBlockRate later weights the colors
		// placed inside secret boxes.
		for (int j = 0; j < MyGameInfo.mcd_playInfo.numDownUpBlock; j++)
			MyGameInfo.mcd_playInfo.npLineupBlockRate[j] = jsonArray[i++].AsInt;
        for (int j = 0; j < MyGameInfo.mcd_playInfo.numDownUpBlock; j++) {
            MyGameInfo.mcd_playInfo.npNextBlockRate[j] = jsonArray[i++].AsInt;
        }
        // One fewer entry than numDropBlocks is read; these weights choose the color of random
        // blocks in createBlock.
        for (int j = 0; j < MyGameInfo.mcd_playInfo.numDropBlocks-1; j++) {
            MyGameInfo.mcd_playInfo.npBlockRandom[j] = jsonArray[i++].AsInt;
        }
        // Maps the boss index to a talk index 3n-2 and a stage type. Example: n = 4 is even,
        // giving talk index 10 and type 4; n = 3 gives 7, which is odd, so type 1. Zero means no
        // boss and 40000 is kept unchanged with type 2.
        int nBossIndex = MyGameInfo.mcd_playInfo.numBossIndex = jsonArray[i++].AsInt;
		if(nBossIndex == 0) {
			MyGameInfo.mcd_playInfo.numBossStageType = 0;
		} else if(nBossIndex == 40000) {
			MyGameInfo.mcd_playInfo.numBossStartTalkIndex = nBossIndex;
			MyGameInfo.mcd_playInfo.numBossStageType = 2;
		} else if(nBossIndex % 2 == 0) {
			MyGameInfo.mcd_playInfo.numBossStartTalkIndex = (nBossIndex*2) + (nBossIndex-2);
			MyGameInfo.mcd_playInfo.numBossStageType = 4;
		} else {
			MyGameInfo.mcd_playInfo.numBossStartTalkIndex = (nBossIndex*2) + (nBossIndex-2);
            MyGameInfo.mcd_playInfo.numBossStageType = MyGameInfo.mcd_playInfo.numBossStartTalkIndex %2 == 0 ? 2 : 1;
		}
		MyGameInfo.mcd_playInfo.numSkinType = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.S_numBossHp = jsonArray[i++].AsInt;
		
		int tmpCount =0;
        // The stored count is one less than the table length; the extra last slot takes whatever
        // brings the sum to 100. Example: count 2 with entries 30 and 50 gives {30, 50, 20}.
        prbLeftSecret = new int[jsonArray[i++].AsInt + 1];
        for (int j = 0; j < prbLeftSecret.Length; j++) {
			if(j<prbLeftSecret.Length-1) {
				prbLeftSecret[j] = jsonArray[i++].AsInt;
				tmpCount+=prbLeftSecret[j];
			} else {
				prbLeftSecret[j] = 100 - tmpCount;
            }
		}
		
		// Empty or "0" selects no tutorial, "1" the BONUS tutorial, and any other string the KKOMI
		// tutorial.
		Singleton<CTutorialManager>.Instance.strTutorialIndex = (string)jsonArray[i++];
		
		if(string.IsNullOrEmpty(Singleton<CTutorialManager>.Instance.strTutorialIndex) || Singleton<CTutorialManager>.Instance.strTutorialIndex.Equals("0")) {
			Singleton<CTutorialManager>.Instance.index = (int)CTutorialManager.emTutorialIndex.NONE;
		} else if(!string.IsNullOrEmpty(Singleton<CTutorialManager>.Instance.strTutorialIndex) && Singleton<CTutorialManager>.Instance.strTutorialIndex.Equals("1")) {
			Singleton<CTutorialManager>.Instance.index = (int)CTutorialManager.emTutorialIndex.BONUS;
		} else {
			Singleton<CTutorialManager>.Instance.index = (int)CTutorialManager.emTutorialIndex.KKOMI;
		}
		
		// A positive value for any color switches on m_bEachFruitNew, which stops createBlock from
		// adding ball counts to these tallies.
		for(int nFruit = 0; nFruit < MyGameInfo.mcd_playInfo.numFruit; nFruit++ )
		{
			int tmpCheckColor = jsonArray[i++].AsInt;
			if(tmpCheckColor > 0)
			{
				MyGameInfo.mcd_playInfo.m_bEachFruitNew = true;
			}
			
			SingletonNotCreate<CStageManger>.Instance.S_SetBallCountEachColor(nFruit, tmpCheckColor);
		}
		
		MyGameInfo.mcd_playInfo.m_nFish = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nFishOne = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nFishThree = jsonArray[i++].AsInt;
		
		MyGameInfo.mcd_playInfo.m_nBearCount = jsonArray[i++].AsInt;
		
		MyGameInfo.mcd_playInfo.m_nFishAll = jsonArray[i++].AsInt;
		
		MyGameInfo.mcd_playInfo.m_nRailTurn = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nRailLine = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nRailMission = jsonArray[i++].AsInt;
		
		MyGameInfo.mcd_playInfo.m_nMissionHoneyGom = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nMissionMatchBlock = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nBlockMakePreBlink = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum = jsonArray[i++].AsInt;
		

		// Zero means the stage has no water; a positive value is the first row that gets water
		// tiles and in-water blocks.
		MyGameInfo.mcd_playInfo.m_nWaterStartY = jsonArray[i++].AsInt;
		MyGameInfo.mcd_playInfo.nContinue = 0;

        // Captured last, after parsing, so createBlock has the prefab and fall speed available
        // before CorCreateStage begins.
        preBlock = SingletonNotCreate<CPreFabManager>.Instance.preBlock;
		speedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
		
		isCreated = true;
		yield return 0;
    }


	/// <summary>
	/// Lays out the board. Requires InitStageManger to have finished, since it relies on
	/// secretBoxNum, nQueryCount and the zone arrays. It chooses which secret boxes get query
	/// content, creates the ghost factory, then walks every row and column creating slots, blocks,
	/// layers and tiles, and finally waits on the oil, ice and tile setup coroutines.
	/// </summary>
	public IEnumerator CorCreateStage()
	{
        // Difficulty 1 and 2 both add iBossItem1; any other difficulty adds nothing.
        if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 1) {
            UseGold += SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem1;
		} else if(SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult == 2) {
            UseGold += SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem1;
        }

        playLayer = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

        moveSize = Singleton<MyGameInfo>.Instance.moveSize;
		// Offsets of 4.5 and 5.5 cells place the top-left cell relative to this object. Example:
		// moveSize 1 at origin gives (-4.5, 5.5); cell (x, y) then sits at (-4.5 + x, 5.5 - y).
		startBlockMakeXY.x = gameObject.transform.position.x - moveSize * 4.5f;
		startBlockMakeXY.y = moveSize * 5.5f + gameObject.transform.position.y;

        int count = MyGameInfo.mcd_playInfo.nQueryCount;
        // Every entry starts at -1 so the duplicate check below cannot match an unused slot.
        SecretBoxSPNum = new int[count];
     
		for(int i = 0; i < count; i++)
			SecretBoxSPNum[i] = -1;
		
		SecretBoxSPNumProb = new int[secretBoxNum];
		for(int i = 0; i < secretBoxNum; i++)
			SecretBoxSPNumProb[i] = 100;
		
		bool isPass = false;
		int nTmp = 0;

		// Draws nQueryCount distinct box numbers from 0..secretBoxNum-1. A draw already present
		// sets isPass and steps i back, so the same slot is drawn again until a new number
		// appears.
		for(int i = 0; i < count; i++)
		{
			nTmp 	= Singleton<MyProbSelector>.Instance.SelectorRelative(SecretBoxSPNumProb);

            isPass 	= false;
			for(int j = 0; j < count; j++)
			{
				if(SecretBoxSPNum[j] == nTmp)
				{
					--i;
					isPass = true;
					break;
				}
			}
			
			if(!isPass)
			{
				SecretBoxSPNum[i] = nTmp;
            }
		}

        // A stage with a ghost limit gets one off-board ghost factory at (10, 0); CorMakeFlyItems
        // sends ghost flies to listGhostFactory[0], which only this creates.
        if (MyGameInfo.mcd_playInfo.nMaxGhostCount > 0)
        {
            Transform transFactory 							= Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFactory);
            transFactory.parent 							= playLayer;
            transFactory.position 							= new Vector3(10f, 0f, 0f);
            CFactory scripteFactory 						= transFactory.GetComponent<CFactory>();
            scripteFactory.S_MaxTurn 						= 1;
            scripteFactory.S_currentTurn 					= 1;
            scripteFactory.maxGhostNum 						= MyGameInfo.mcd_playInfo.nMaxGhostCount;
            scripteFactory.emType 							= emBlockColors.emBlockColors_GhostFactory;
            listGhostFactory.Add(scripteFactory);
        }
        
		int nCountBaseY = MyGameInfo.mcd_playInfo.m_nBaseY;
		int nCountY = nCountBaseY;
		
		int nCountBaseX = MyGameInfo.mcd_playInfo.m_nBaseX;
		int nCountX = nCountBaseX;

        // Stage types 1, 3 and 4 add the Line3 rows below the base rows; types 1 and 3 also show
        // the sheave UI and later position it at the last row.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 ||  MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            nCountY += MyGameInfo.mcd_playInfo.m_nLine3Height;
            SingletonNotCreate<CUIManager>.Instance.ShowSheave();
        }
        else if(MyGameInfo.mcd_playInfo.m_nNewStageType == 4)
        {
            nCountY += MyGameInfo.mcd_playInfo.m_nLine3Height;
        }
        
		emBlockAndLayerMakeType tmpType = emBlockAndLayerMakeType.None;

        // Slot storage is prepared before any AddSlotData call in the loop.
        yield return StartCoroutine(SingletonNotCreate<CSlotManager>.Instance.CorStart());

		float offsetY = 0.0f;
		// The offset is read only for stage type 2 and is not applied to cell positions within the
		// code shown here.
		if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            offsetY = SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_OffsetY;
        }

		float lastY = 0.0f;
		float lastX = 0.0f;

		for(int y = 0; y < nCountY; y++)
		{
            for(int x = 0; x < nCountX; x++)
			{
				// Positions are rounded to two decimals so repeated multiples of moveSize give
				// exact grid coordinates for later raycast and slot lookups.
				lastY = (float)System.Math.Round(startBlockMakeXY.y - (y * moveSize), 2);
				lastX = (float)System.Math.Round(startBlockMakeXY.x + (x * moveSize), 2);
				
				
				CSlot scriptSlot = null;

                // CSlot objects exist only for base rows; in Line3 rows scriptSlot stays null, so
                // the create helpers skip their slot links for those cells.
                if (tmpType != emBlockAndLayerMakeType.Line3)
				{
					scriptSlot = new CSlot();
					//CSlot
					scriptSlot.m_nX = x;
					scriptSlot.m_nY = y;
					scriptSlot.m_vecPos = new Vector3(lastX, lastY, 0f);
					
					SingletonNotCreate<CSlotManager>.Instance.AddSlotData(scriptSlot);
                }

                // Row-major index into the current zone arrays; for Line3 rows nCountX is already
                // the Line3 width.
                int nIndex = y * nCountX + x;

                // The background pass gets the unadjusted index, so it reads the combined
                // background grid and not the Line3 arrays.
                if(_bLayerBgDraw)
                    StartCoroutine(CorCreateBlockAndLayer(scriptSlot, lastX, lastY, nIndex, x, y, true, emBlockAndLayerMakeType.BgLayer));
                
                // Line3 arrays start at 0, so rows are counted from the first Line3 row at the
                // Line3 width. On a 9x9 board, the first cell of row 9 becomes Line3 cell 0.
                if(tmpType == emBlockAndLayerMakeType.Line3)
					nIndex = (y - nCountBaseY) * nCountX + x;

                StartCoroutine(CorCreateBlockAndLayer(scriptSlot, lastX, lastY, nIndex, x, y, true, tmpType));
                
                StartCoroutine(CorCreateTile(lastX, lastY, x, y, tmpType));
            }

            // After the last base row, the width and make-type switch to Line3 for the rows that
            // follow.
            if(y == nCountBaseY - 1)
            {
                nCountX = MyGameInfo.mcd_playInfo.m_nLine3Width;
                tmpType = emBlockAndLayerMakeType.Line3;
            }
        }
     

        // lastY holds the Y of the last cell created, used as the sheave position.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 ||  MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.SetPosition(lastY);
        }
		
		// These three waits run after every cell coroutine has started, so they see all objects
		// registered during the loop.
		yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrDOilController.CorSetDOilAnimation(true));
		
		yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorNewIceTogetherInit(true));
		yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorTileTogetherInit(true));
	}

    /// <summary>
    /// Creates the floor tile for one cell, plus water when the row is at or below m_nWaterStartY.
    /// Cells whose background layer 1 is UNION_DIL get no tile. Returns immediately when there is
    /// no background data, and for stage type 2 skips rows 0 to 2.
    /// </summary>
    public IEnumerator CorCreateTile(float fx, float fy, int x, int y, emBlockAndLayerMakeType emDirection)
    {
        if((MyGameInfo.mcd_playInfo.stZoneBg1 == null) || (MyGameInfo.mcd_playInfo.stZoneBg1.Length == 0))
        {
            yield break;   
        }

        if(y <= 2 && MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
            yield break;
            


        
        int nCountBaseY = MyGameInfo.mcd_playInfo.m_nBaseY;
        int nCountBaseX = MyGameInfo.mcd_playInfo.m_nBaseX;
        
        int nObject = -1;
        
        // Computed with the base width even for Line3 rows; the Line3 branch subtracts and then
        // adds back baseX*baseY, so it reads the same combined-grid entry.
        int nIndex = y * MyGameInfo.mcd_playInfo.m_nBaseX + x;
        if(emDirection == emBlockAndLayerMakeType.Line3)
        {
            nIndex -= (nCountBaseX * nCountBaseY);
            nObject = MyGameInfo.mcd_playInfo.stZoneBg1[nIndex + (nCountBaseX * nCountBaseY)].nObject;
        }
        else if(emDirection == emBlockAndLayerMakeType.SHIFT)
        {
            nObject = MyGameInfo.mcd_playInfo.stSlideZoneBg1[nIndex].nObject;
        }
        else
        {
            nObject = MyGameInfo.mcd_playInfo.stZoneBg1[nIndex].nObject;
        }

        // Tile variant follows a checkerboard, equal to (x + y) % 2. Example: (2, 3) gives 1 and
        // (3, 3) gives 0.
        if(nObject != (int)emBgLayer.UNION_DIL)
        {
            Transform tileObject = (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.m_traTile);
            tileObject.position = new Vector3(fx, fy, 0f);
            tileObject.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
            CTile scriptTile = tileObject.GetComponent<CTile>();
            scriptTile.m_emSlotType = emSlotType.emSlotTypeCTile;
            
            int index = 0;
            
            if(y % 2 == 0)
            {
                if(x % 2 == 0)
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
            }
            else
            {
                if(x % 2 == 0)
                {
                    index = 1;
                }
                else
                {
                    index = 0;
                }
                
            }
            
            scriptTile.nIndex = index;
            scriptTile.SetXY();

            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptTile);

            // A zero start row disables water entirely, since otherwise every row would satisfy
            // the comparison.
            if(MyGameInfo.mcd_playInfo.m_nWaterStartY <= y && MyGameInfo.mcd_playInfo.m_nWaterStartY != 0)
            {
                CreateWater(fx, fy, x, y, emDirection);
            }
        }

        yield return 0;
    }

    /// <summary>
    /// The first water row gets the top prefab and every deeper row the plain one; both are
    /// registered with CSlotManager as in-water slot objects.
    /// </summary>
    private void CreateWater(float fx, float fy, int x, int y, emBlockAndLayerMakeType emDirection)
    {
        Transform traWater = null;

        if(MyGameInfo.mcd_playInfo.m_nWaterStartY == y)
        { 
            traWater = (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preTraWaterTop);
        }
        else
        {
            traWater = (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preTraWater);
        }

        traWater.position = new Vector3(fx, fy, 0f);
        traWater.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

        CWater scriptWater = traWater.GetComponent<CWater>();
        scriptWater.m_emSlotType = emSlotType.emSlotTypeCWater;
        scriptWater.bInWater = true;
        scriptWater.SetXY();

        SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptWater);
    }
    
	/// <summary>
	/// Builds what one cell holds: the block from zone 1, then the layer from zone 2 and the layer
	/// from zone 3, and finally the background layers. emDirection picks the source arrays: None
	/// for the main zones, Line3 and SHIFT for their own arrays. With BgLayer none of the three
	/// branches match, so all values stay -1 and only CreateBgLayer runs.
	/// </summary>
	public IEnumerator CorCreateBlockAndLayer(CSlot slot, float X, float Y, int nIndex, int nIndexX, int nIndexY, bool bPossibleMatch, emBlockAndLayerMakeType emDirection)
	{
		int nColor = -1;
		
		int nOpt = -1;
		int nCount = -1;
		
		int nLayer1 = -1;
		int nOpt1 = -1;
		int nCount1 = -1;
		
		int nLayer2 = -1;
		int nOpt2 = -1;
		int nCount2 = -1;
		
		///Block set
		if(emDirection == emBlockAndLayerMakeType.SHIFT)
        {
            nColor 		= MyGameInfo.mcd_playInfo.stSlideZone1[nIndex].nObject;
			nOpt 		= MyGameInfo.mcd_playInfo.stSlideZone1[nIndex].nOpt;
			nCount 		= MyGameInfo.mcd_playInfo.stSlideZone1[nIndex].nCount;
			
			nLayer1 	= MyGameInfo.mcd_playInfo.stSlideZone2[nIndex].nObject;
			nLayer2 	= MyGameInfo.mcd_playInfo.stSlideZone3[nIndex].nObject;
        }
        else if(emDirection == emBlockAndLayerMakeType.None)
		{
			nColor 		= MyGameInfo.mcd_playInfo.stZone1[nIndex].nObject;
			nOpt 		= MyGameInfo.mcd_playInfo.stZone1[nIndex].nOpt;
			nCount 		= MyGameInfo.mcd_playInfo.stZone1[nIndex].nCount;
			
			nLayer1 	= MyGameInfo.mcd_playInfo.stZone2[nIndex].nObject;
			nLayer2 	= MyGameInfo.mcd_playInfo.stZone3[nIndex].nObject;
		}
		else if(emDirection == emBlockAndLayerMakeType.Line3)
		{
			nColor 		= MyGameInfo.mcd_playInfo.stLine3Zone1[nIndex].nObject;
			nOpt 		= MyGameInfo.mcd_playInfo.stLine3Zone1[nIndex].nOpt;
			nCount 		= MyGameInfo.mcd_playInfo.stLine3Zone1[nIndex].nCount;
			
			nLayer1 	= MyGameInfo.mcd_playInfo.stLine3Zone2[nIndex].nObject;
			nLayer2 	= MyGameInfo.mcd_playInfo.stLine3Zone3[nIndex].nObject;
		}
		
		GameObject block = null;
		
		// Factory types return null from createBlock, so block can be null here even when nColor
		// is positive.
		if (nColor > 0) {
			block = createBlock(slot, nColor, X, Y, nOpt, nCount, false, bPossibleMatch, nIndex, emDirection);
		}
		
		//layer 1
		if(nLayer1 > 0)
		{
			if(emDirection == emBlockAndLayerMakeType.SHIFT)
            {   
                nOpt1 		= MyGameInfo.mcd_playInfo.stSlideZone2[nIndex].nOpt;
				nCount1 	= MyGameInfo.mcd_playInfo.stSlideZone2[nIndex].nCount;
            }
            else if(emDirection == emBlockAndLayerMakeType.None)
			{
				nOpt1 		= MyGameInfo.mcd_playInfo.stZone2[nIndex].nOpt;
				nCount1 	= MyGameInfo.mcd_playInfo.stZone2[nIndex].nCount;
			}
			else if(emDirection == emBlockAndLayerMakeType.Line3)
			{
				nOpt1 		= MyGameInfo.mcd_playInfo.stLine3Zone2[nIndex].nOpt;
				nCount1 	= MyGameInfo.mcd_playInfo.stLine3Zone2[nIndex].nCount;
			}
			
			// Layer-1 kinds that build their own objects (fly, honey, block maker, statue) take
			// this path; any other kind becomes a generic CLayer below.
			if (nLayer1 == (int)Flyto.makeFly)
			{	
				if (block != null) 
				{
					yield return StartCoroutine(CorMakeFlyItems(true, X, Y, nOpt1, nCount1, block.GetComponent<CBlock>()));
				}
			}
			else if (nLayer1 == (int)Flyto.makeHoneyDewBlock) 
            {	
				CBlock scripteBlock = null;
				if (block != null) 
                {
					scripteBlock = block.GetComponent<CBlock>();
				}
				// Honey is created even without a block; CorMakeHoneyBlock then marks it as a bear
				// honey.
				yield return StartCoroutine(CorMakeHoneyBlock(slot, X, Y, nOpt1, nCount1, scripteBlock));
			}
			else if (nLayer1 == (int)Flyto.makeBlockMake)
            {
                yield return StartCoroutine(CorMakeBlockMake(slot, X, Y, nOpt1, nCount1));
			}
			else if (nLayer1 == (int)Flyto.makeStatue)
			{
				yield return StartCoroutine(CorMakeStatue(slot, X, Y, nOpt1, nCount1));
			}
			else
			{
				// The generic layer is positioned before reparenting so its world position is the
				// cell center.
				GameObject objLayer_1 = (GameObject)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preLayer1);
				if (objLayer_1 == null) {
					yield break;
				}
				
				objLayer_1.transform.position 			= new Vector3(X, Y, 0f);
                
				// With removeCandy the block is moved under the layer and hidden, so it comes with
				// the layer instead of sitting on the board by itself.
				if (block == null) {
					objLayer_1.transform.parent 		= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                
				} else if (nLayer1 == (int)Flyto.removeCandy) {
					block.transform.parent 				= objLayer_1.transform;
					block.gameObject.SetActive (false);
				}
				// Runs in every case, making traLayerPlay the final parent whether or not the
				// block branch ran.
				objLayer_1.transform.parent 			= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
				
				CLayer scripteLayer1 					= objLayer_1.GetComponent<CLayer>();
				if (scripteLayer1 == null) {
						yield break;
				}
				
				scripteLayer1.LayerIndex 				= 1;
				scripteLayer1.emLayer1Kind 				=(emBlockLayer1Kind) nLayer1;
				scripteLayer1.hp 						= nCount1;
				
                if (slot != null)
			    {
			        slot.m_scrLayer1 = scripteLayer1;
			    }
			    
				scripteLayer1.SetXY();
				SetDimension(nIndex, scripteLayer1,emDirection);
				
				SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteLayer1);
				// Only layers needing two or more hits go into listCLayer.
				if(scripteLayer1.hp >= 2 && listCLayer != null)
				{
					listCLayer.Add (scripteLayer1);
				}
                
			
				// The layer becomes a secret box: a hidden block is made under it. Chosen box
				// numbers get query content; all others draw from prbLeftSecret.
				if (nLayer1 == (int)Flyto.secretBox)
				{
					GameObject objTmp 					= null;
					bool isInSecrtBoxCreate 			= false;
					
					// Query type 1 places a ball whose color comes from npNextBlockRate; the
					// selector's index is raised by one to turn it into a color value.
					if(MyGameInfo.mcd_playInfo.nQueryType == 1) 
                    {   
                        for(int i = 0; i < SecretBoxSPNum.Length; i++)
                        {	
							if(SecretBoxSPNum[i] == nowSecretBlockNum)
							{
								int prb = Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npNextBlockRate);
				       			prb++;
								objTmp = createBlock(slot, prb, X, Y, (int)OptionMeaning.ball, 1, false, bPossibleMatch, nIndex, emDirection);
					
								if(objTmp != null) {
									objTmp.transform.parent = scripteLayer1.transform;
								}
								
								isInSecrtBoxCreate 			= true;
								break;
							}
                        }
					}
					else if(MyGameInfo.mcd_playInfo.nQueryType == 2)
                    {
						for(int i = 0; i < SecretBoxSPNum.Length; i++)
                        {
							if(SecretBoxSPNum[i] == nowSecretBlockNum)
							{
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_AiRandom, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								if(objTmp != null) 
                                {
									objTmp.transform.parent = scripteLayer1.transform;
								}
								
								isInSecrtBoxCreate 			= true;
								break;
							}
						}
					}
					// Selector returns an index into prbLeftSecret; indices 0 to 4 map to count
					// fish, brick, GabJsc, rainbow or a colored block, and any other index leaves
					// objTmp null.
					if(!isInSecrtBoxCreate)
					{
						int tmpProb = Singleton<MyProbSelector>.Instance.Selector(prbLeftSecret);
						switch(tmpProb)
						{
							case 0:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_CountTimeShutFish, X, Y, 8, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 1:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_Brick, X, Y, (int)OptionMeaning.normal, 3, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 2:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_GabJsc, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 3:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_Rainbow, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 4:
								int prb = Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npNextBlockRate);
				        		prb++;
								objTmp = createBlock(slot, prb, X, Y, 1, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
						}
						
						if(objTmp != null) {
							objTmp.transform.parent = scripteLayer1.transform;
						}
					}
					
					// The content stays inactive under the secret-box layer until other code
					// reveals it.
					if(objTmp != null)
                        objTmp.SetActive(false);
					
					// Increments for every secret box, filled or not, so numbering stays in step
					// with the draw made in CorCreateStage.
					nowSecretBlockNum++;
				}
			}
		}
        
        //layer 2
		if(nLayer2 > 0)
		{
			if(emDirection == emBlockAndLayerMakeType.SHIFT)
            {
                nOpt2 		= MyGameInfo.mcd_playInfo.stSlideZone3[nIndex].nOpt;
				nCount2 	= MyGameInfo.mcd_playInfo.stSlideZone3[nIndex].nCount;
            }
            else if(emDirection == emBlockAndLayerMakeType.None)
			{
				nOpt2 		= MyGameInfo.mcd_playInfo.stZone3[nIndex].nOpt;
				nCount2 	= MyGameInfo.mcd_playInfo.stZone3[nIndex].nCount;
			}
			else if(emDirection == emBlockAndLayerMakeType.Line3)
			{
				nOpt2 		= MyGameInfo.mcd_playInfo.stLine3Zone3[nIndex].nOpt;
				nCount2 	= MyGameInfo.mcd_playInfo.stLine3Zone3[nIndex].nCount;
			}
			
			// Root flies take the ghost path from CorMakeFlyItems; other flies take the bubble
			// path and oil is built directly here.
			if (nLayer2 == (int)Flyto.makeFly || nLayer2 == (int)Flyto.makeRootFly || nLayer2 == (int)Flyto.makeOil)
			{
				if(nLayer2 == (int)Flyto.makeRootFly)
				{
                    yield return StartCoroutine(CorMakeFlyItems(false, X, Y, nOpt, nCount, block.GetComponent<CBlock>()));
				}
				else if (nLayer2 == (int)Flyto.makeOil) 
				{
					// Oil starts and ends at the cell, is tracked in listOilList and linked to the
					// slot before registration.
					Transform transOil = null;
					transOil 		= (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preOil);
					COil scripteOil = null;
					if (transOil != null) 
					{
						scripteOil 				= transOil.GetComponent<COil>();
						if (scripteOil != null) 
						{
							scripteOil.fromVec 	= new Vector3(X, Y, 0f);
							scripteOil.toVec 	= new Vector3(X, Y, 0f);
							transOil.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
							transOil.transform.position = new Vector3(X, Y, 0f);
							
							if (SingletonNotCreate<CStageManger>.Instance.listOilList != null) {
								SingletonNotCreate<CStageManger>.Instance.listOilList.Add(scripteOil);
							}
							scripteOil.Fly();
							scripteOil.SetXY();
							
				            if (slot != null)
				            {
				                slot.m_scrOil = scripteOil;
				            }
				            SetDimension(nIndex, scripteOil,emDirection);
				            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteOil);
						}
					}
				} 
                else
                {
					yield return StartCoroutine(CorMakeFlyItems(true, X, Y, nOpt, nCount, block.GetComponent<CBlock>()));
				}
			}
			else if(nLayer2 == (int)Flyto.cell)
			{
				// The cell graphic is loaded from Resources each time; nCount2 selects the sprite,
				// so a count of 1 uses sprite 0.
				GameObject transCellBlock = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/GameScene/Cell"));
                    
				if (transCellBlock != null) 
                {
					transCellBlock.GetComponent<SpriteRenderer>().sprite 	= SingletonNotCreate<CImgManager>.Instance.srpCellBlock[nCount2-1];
					transCellBlock.transform.parent 	= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                    transCellBlock.layer 				= LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayIce);
					transCellBlock.transform.position 	= new Vector3(X, Y, 0f);
					transCellBlock.AddComponent<CCellBlock>();

					CCellBlock cellblock				= transCellBlock.GetComponent<CCellBlock>();
					if (cellblock != null) 
                    {
                        cellblock.Init(nIndexX, nIndexY, nCount2, new Vector2(X, Y));
					}
                        
					if(SingletonNotCreate<CStageManger>.Instance.lCellBlock != null) 
                    {
						SingletonNotCreate<CStageManger>.Instance.lCellBlock.Add(cellblock);
					}
				}
            }
			else
			{
				// Generic layer-2 handling mirrors layer 1 with LayerIndex 2 and emLayer2Kind.
				GameObject objLayer_2 = (GameObject)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preLayer2);
				if (objLayer_2 == null) {
					yield break;
				}
				
				objLayer_2.transform.position 				= new Vector3(X, Y, 0f);
				
				if (block == null) {
					objLayer_2.transform.parent 			= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
					
				} else if (nLayer2 == (int)Flyto.removeCandy) {
					block.transform.parent 					= objLayer_2.transform;
					block.gameObject.SetActive (false);
				}
				
				objLayer_2.transform.parent 				= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
				
				CLayer scripteLayer2 						= objLayer_2.GetComponent<CLayer>();
				if (scripteLayer2 == null) {
						yield break;
				}
				
				scripteLayer2.LayerIndex 					= 2;
				scripteLayer2.emLayer2Kind 					=(emBlockLayer2Kind) nLayer2;
				scripteLayer2.hp 							= nCount2;
				scripteLayer2.SetXY();
				
                if (slot != null)
			    {
			        slot.m_scrLayer2 = scripteLayer2;
			    }
			    
				SetDimension(nIndex, scripteLayer2,emDirection);
				
				SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteLayer2);
				if(scripteLayer2.hp >= 2 && listCLayer != null)
				{
					listCLayer.Add (scripteLayer2);
				}
				
				
				// Secret boxes in layer 2 draw content the same way as in layer 1 and share the
				// same nowSecretBlockNum counter.
				if (nLayer2 == (int)Flyto.secretBox)
				{
					GameObject objTmp = null;
					bool isInSecrtBoxCreate 				= false;
					if(MyGameInfo.mcd_playInfo.nQueryType == 1) 
                    {   
                        for(int i = 0; i < SecretBoxSPNum.Length; i++)
                        {	
							if(SecretBoxSPNum[i] == nowSecretBlockNum)
							{
								int prb = Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npNextBlockRate);
				                prb++;
								objTmp = createBlock(slot, prb, X, Y, (int)OptionMeaning.ball, 1, false, bPossibleMatch, nIndex, emDirection);
					
								if(objTmp != null) {
									objTmp.transform.parent = scripteLayer2.transform;
								}
								
								isInSecrtBoxCreate 			= true;
							}
                        }
					}
					else if(MyGameInfo.mcd_playInfo.nQueryType == 2)
                    {
						for(int i = 0; i < SecretBoxSPNum.Length; i++)
                        {
							if(SecretBoxSPNum[i] == nowSecretBlockNum)
							{
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_AiRandom, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								if(objTmp != null) {
									objTmp.transform.parent = scripteLayer2.transform;
								}
								
								isInSecrtBoxCreate 			= true;
							}
						}
					}
					if(!isInSecrtBoxCreate)
					{
						int tmpProb = Singleton<MyProbSelector>.Instance.Selector(prbLeftSecret);
						switch(tmpProb)
						{
							case 0:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_CountTimeShutFish, X, Y, 8, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 1:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_Brick, X, Y, (int)OptionMeaning.normal, 3, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 2:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_GabJsc, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 3:
								objTmp = createBlock(slot, (int)emBlockColors.emBlockColors_Rainbow, X, Y, (int)OptionMeaning.normal, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
							case 4:
								int prb = Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npNextBlockRate);
				        		prb++;
								objTmp = createBlock(slot, prb, X, Y, 1, 1, false, bPossibleMatch, nIndex, emDirection);
								break;
						}
						
						if(objTmp != null) {
							objTmp.transform.parent = scripteLayer2.transform;
						}
					}
				
				    if(objTmp != null)
                    objTmp.SetActive(false);
							
					nowSecretBlockNum++;
				}
				
				
			}
			
		}
        
        // Slide cells are switched to SHIFTBg so CreateBgLayer reads the slide background arrays;
        // all other non-background directions make CreateBgLayer return at once.
        if(emDirection == emBlockAndLayerMakeType.SHIFT)
        {
            emDirection = emBlockAndLayerMakeType.SHIFTBg;
        }
        CreateBgLayer(slot, nIndex, X, Y, emDirection);
        
		if(SingletonNotCreate<CStageManger>.Instance.listOilFactory != null && SingletonNotCreate<CStageManger>.Instance.listOilFactory.Count > 0)
			prbOilFactory = new int[listOilFactory.Count];
		
		yield return 0;
	}
    
    /// <summary>
    /// Builds background objects for one cell: UNION_DIL on layer 1 draws DOil, BEAR on layer 2
    /// draws a bear, and ENERGY on layer 3 becomes a CLayer with LayerIndex 3. Only BgLayer and
    /// SHIFTBg calls do anything.
    /// </summary>
    private void CreateBgLayer(CSlot slot, int nIndex, float X, float Y, emBlockAndLayerMakeType emDirection)
    {
        if((emDirection != emBlockAndLayerMakeType.BgLayer) && emDirection != emBlockAndLayerMakeType.SHIFTBg)
        {
            return;
        }
        
        int nLayerBg1				= -1;
        int nLayerBg2 				= -1;
        int nLayerBg3 				= -1;
        
        int nOptBg1 				= -1;
        int nCountBg1 				= -1;
        
        int nOptBg2					= -1;
        int nCountBg2 				= -1;
        
        int nOptBg3 				= -1;
        int nCountBg3 				= -1;
        
        // SHIFTBg reads the slide background arrays; every other direction reaching here (BgLayer)
        // reads the combined background grid.
        switch(emDirection)
        {
            case emBlockAndLayerMakeType.SHIFTBg:
                nLayerBg1 			= MyGameInfo.mcd_playInfo.stSlideZoneBg1[nIndex].nObject;
                nLayerBg2 			= MyGameInfo.mcd_playInfo.stSlideZoneBg2[nIndex].nObject;
                nLayerBg3 			= MyGameInfo.mcd_playInfo.stSlideZoneBg3[nIndex].nObject;
                
                nOptBg1				= MyGameInfo.mcd_playInfo.stSlideZoneBg1[nIndex].nOpt;
                nCountBg1			= MyGameInfo.mcd_playInfo.stSlideZoneBg1[nIndex].nCount;
                
                nOptBg2				= MyGameInfo.mcd_playInfo.stSlideZoneBg2[nIndex].nOpt;
                nCountBg2			= MyGameInfo.mcd_playInfo.stSlideZoneBg2[nIndex].nCount;
            
                nOptBg3 			= MyGameInfo.mcd_playInfo.stSlideZoneBg3[nIndex].nOpt;
                nCountBg3 			= MyGameInfo.mcd_playInfo.stSlideZoneBg3[nIndex].nCount;
                break;
            
            default:
                nLayerBg1 			= MyGameInfo.mcd_playInfo.stZoneBg1[nIndex].nObject;
                nLayerBg2 			= MyGameInfo.mcd_playInfo.stZoneBg2[nIndex].nObject;
                nLayerBg3 			= MyGameInfo.mcd_playInfo.stZoneBg3[nIndex].nObject;
                
                nOptBg1				= MyGameInfo.mcd_playInfo.stZoneBg1[nIndex].nOpt;
                nCountBg1			= MyGameInfo.mcd_playInfo.stZoneBg1[nIndex].nCount;
                
                nOptBg2				= MyGameInfo.mcd_playInfo.stZoneBg2[nIndex].nOpt;
                nCountBg2			= MyGameInfo.mcd_playInfo.stZoneBg2[nIndex].nCount;
            
                nOptBg3 			= MyGameInfo.mcd_playInfo.stZoneBg3[nIndex].nOpt;
                nCountBg3 			= MyGameInfo.mcd_playInfo.stZoneBg3[nIndex].nCount;
                break;
                
        }
        
        //Dol layerbg
        if(nLayerBg1 == (int)emBgLayer.UNION_DIL)
        {
            DrawDOil(slot, X, Y);
        }
        
        //Bear layerbg
        if(nLayerBg2 == (int)emBgLayer.BEAR)
        {
            // DrawBear can return null when instantiation fails; SetDimension then writes
            // bInDimension through that null only if the cell is UNION_DIL.
            SetDimension(nIndex, DrawBear(slot, X, Y, nOptBg2), emDirection);
        }
        
        //energy layerbg
        if(nLayerBg3 == (int)emBgLayer.ENERGY)
        {
            // The energy layer reuses the layer-1 prefab and is told apart by LayerIndex 3 and its
            // m_emBgLayer value.
            GameObject objLayer = (GameObject)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preLayer1);
            if(objLayer == null)
            {
                return;
            }

            objLayer.transform.position = new Vector3(X, Y, 0f);
            objLayer.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;

            CLayer scriptLayer = objLayer.GetComponent<CLayer>();
            if(scriptLayer == null)
            {
                return;
            }

            scriptLayer.m_emSlotType = emSlotType.emSlotTypeCLayer;
            scriptLayer.LayerIndex = 3;
            scriptLayer.m_emBgLayer = (emBgLayer)nLayerBg3;
            scriptLayer.hp = nCountBg3;
            scriptLayer.SetXY();
            
            if (slot != null)
            {
                slot.m_scrBgLayer3 = scriptLayer;
            }
            
            SetDimension(nIndex, scriptLayer, emDirection);
			SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptLayer);
            if(scriptLayer.hp >= 2 && listCLayer != null)
			{
				listCLayer.Add (scriptLayer);
			}
        }
    }

	
	/// <summary>
	/// Places a block maker whose turn counter starts full at nCount. nOpt packs two digits: the
	/// ones digit minus one is the direction, the tens digit the block color. Example: nOpt 23
	/// gives direction value 2 and color value 2.
	/// </summary>
	IEnumerator CorMakeBlockMake(CSlot slot, float X, float Y, int nOpt, int nCount)
	{
		Transform traBlockMake 							= (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBlockMaker);
		traBlockMake.position 							= new Vector3(X, Y, 0f);
		traBlockMake.parent 							= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		CBlockMake scriptBlockMake 						= traBlockMake.GetComponent<CBlockMake>();
		scriptBlockMake.S_currentTurn 					= nCount;
		scriptBlockMake.S_MaxTurn 						= nCount;
		scriptBlockMake.m_emSlotType 					= emSlotType.emSlotTypeCBlockMake;
		
		scriptBlockMake.SetXY();
		
        if (slot != null)
        {
            slot.m_scrBlockMake = scriptBlockMake;
        }
        
		scriptBlockMake.bInDimension = false;
		SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptBlockMake);
		
		int one = nOpt % 10;
		int two = nOpt / 10 % 10;
		
		scriptBlockMake.m_emMakeVec						= (emSearchVec)(one - 1);
		scriptBlockMake.m_emMakeBlockColor 				= (emBlockColors)two;
		
		yield return 0;
	}
	
	/// <summary>
	/// Places honey with nCount hits. nOpt 1 with a block wraps that block and disables its
	/// collider; nOpt 2, or a missing block, marks it as bear honey; other options with a block
	/// leave m_bBear at its default.
	/// </summary>
	IEnumerator CorMakeHoneyBlock(CSlot slot, float X, float Y, int nOpt, int nCount, CBlock block)
	{
		Transform traHoneyBlock 						= (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preHoneyBlock);
		traHoneyBlock.position 							= new Vector3(X, Y, 0f);
		traHoneyBlock.parent 							= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		CHoneyBlock scriptHoneyBlock 					= traHoneyBlock.GetComponent<CHoneyBlock>();
		scriptHoneyBlock.hp 							= nCount;
		scriptHoneyBlock.m_emSlotType 					= emSlotType.emSlotTypeCHoneyBlock;
		
		scriptHoneyBlock.SetXY();
		
        if (slot != null)
        {
            slot.m_scrHoneyBlock = scriptHoneyBlock;
        }
        
		scriptHoneyBlock.bInDimension = false;
		SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptHoneyBlock);
		
		if(nOpt == 1 && block != null)
		{
			scriptHoneyBlock.m_bBear = false;
			scriptHoneyBlock.m_scrInBlock = block;
			block.myBox2d.enabled = false;
		}
		else if(nOpt == 2 || block == null)
		{
			scriptHoneyBlock.m_bBear = true;
		}

		yield return 0;
	}
	
	
	
	
	
	
	/// <summary>
	/// Bubble flies start at the cell; ghost flies start at one of two spawn points and fly to the
	/// block with listGhostFactory[0], which must exist because CorCreateStage creates it only when
	/// nMaxGhostCount is above 0.
	/// </summary>
	IEnumerator CorMakeFlyItems(bool isBubble, float X, float Y, int nOpt, int nCount, CBlock block)
	{
		if (isBubble) {
			Transform transFly 						= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFlyItme);
			transFly.position 						= new Vector3(X, Y, 0f);
			transFly.parent 						= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			
			CFly scripteFly 						= transFly.GetComponent<CFly>();
			scripteFly.emType 						= emFlyType.emFlyTypeBubble;
			scripteFly.Fly(block, null);
		} else {
			Transform transFly 						= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFlyItme);
			// Random.Range with int bounds excludes the upper bound, so this picks index 0 or 1.
			transFly.position  						= Singleton<MyUtil>.Instance.GetPosUICamToMainCam( SingletonNotCreate<CStageManger>.Instance.transStartGhostPos[UnityEngine.Random.Range(0, 2)].position);
			transFly.parent 						= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			
			CFly scripteFly 						= transFly.GetComponent<CFly>();
			scripteFly.emType 						= emFlyType.emFlyTypeGhost;
			scripteFly.MaxGhostTurn 				= 2;
			scripteFly.currentGhostTurn 			= 2;
			scripteFly.Fly (block, listGhostFactory[0]);
			
			listGhostFactory[0].listGhost.Add(scripteFly);
		}
	
		yield return 0;
	}
	
	
	
	/// <summary>
	/// Instantiates one board object from a color value. Bubble, rainbow, oil and brick factories
	/// are built, registered and return null. Count-boom types attach a counter and become a random
	/// color; other blocks take hp, options and locks from nOpt and nCount. isLastSet marks
	/// end-of-stage fill blocks, which use the fixed random table and skip bot color logging.
	/// </summary>
	private  GameObject createBlock(CSlot slot, int nColor, float X, float Y, int nOpt, int nCount, bool isLastSet, bool bPossibleMatch, int nIndex = -1, emBlockAndLayerMakeType emDirection = emBlockAndLayerMakeType.None)
	{
        // On boss stage type 1 each factory kind starts hidden.
        if (nColor == (int)emBlockColors.emBlockColors_BubbleFactory)
		{
			Transform transFactory 							= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFactory);
			transFactory.parent 							= playLayer;
			transFactory.position							= new Vector3(X, Y, 0f);
			
			CFactory scripteFactory 						= transFactory.GetComponent<CFactory>();
			scripteFactory.S_MaxTurn 						= nCount;
			scripteFactory.S_currentTurn 					= nCount;
			scripteFactory.emType 							= (emBlockColors)nColor;
			
			if(MyGameInfo.mcd_playInfo.numBossStageType == 1)
            {
                scripteFactory.isHideStart 					= true;
            }
			
			listBubbleFactory.Add(scripteFactory);
            scripteFactory.SetXY();
            
            if (slot != null)
            {
                slot.m_scrFactory = scripteFactory;
            }
            
            SetDimension(nIndex, scripteFactory, emDirection);
            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteFactory);
            
			return null;
			
		} 
		else if (nColor == (int)emBlockColors.emBlockColors_RainbowFactory)
		{
			Transform transFactory 							= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFactory);
			transFactory.parent 							= playLayer;
			transFactory.position 							= new Vector3(X, Y, 0f);
			
			CFactory scripteFactory 						= transFactory.GetComponent<CFactory>();
			scripteFactory.S_MaxTurn 						= nCount;
			scripteFactory.S_currentTurn 					= nCount;
			scripteFactory.emType 							= (emBlockColors)nColor;
			
			if(MyGameInfo.mcd_playInfo.numBossStageType == 1)
            {
                scripteFactory.isHideStart 					= true;
            }
			
			listRainbowFactory.Add(scripteFactory);
			scripteFactory.SetXY();
            
            if (slot != null)
            {
                slot.m_scrFactory = scripteFactory;
            }
            
            SetDimension(nIndex, scripteFactory, emDirection);
            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteFactory);
            
			return null;
			
		} 
		else if (nColor == (int)emBlockColors.emBlockColors_OilFactory) 
		{
			Transform transOilFactory 						= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preOilFactory);
			transOilFactory.parent 							= playLayer;
			transOilFactory.position 						= new Vector3(X, Y, 0f);
			
			COilFactory scripteOilFactory 					= transOilFactory.GetComponent<COilFactory>();
			scripteOilFactory.MaxTurn 						= 1;
			scripteOilFactory.currentTurn 					= 1;
			
			if(MyGameInfo.mcd_playInfo.numBossStageType == 1)
            {
                scripteOilFactory.isHideStart 				= true;
            }
			
			listOilFactory.Add(scripteOilFactory);
			scripteOilFactory.SetXY();
            
            if (slot != null)
            {
                slot.m_scrOilFactory = scripteOilFactory;
            }
            
            SetDimension(nIndex, scripteOilFactory, emDirection);
            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteOilFactory);
            
            return null;
		} 
		else if (nColor == (int)emBlockColors.emBlockColors_BrickFactory) 
		{
			Transform transFactory 							= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFactory);
			transFactory.parent 							= playLayer;
			transFactory.position 							= new Vector3(X, Y, 0f);
			
			CFactory scriptFactory 							= transFactory.GetComponent<CFactory>();
			scriptFactory.S_MaxTurn 						= nCount;
			scriptFactory.S_currentTurn 					= nCount;
			scriptFactory.emType 							= (emBlockColors)nColor;
			
			if(MyGameInfo.mcd_playInfo.numBossStageType == 1)
            {
                scriptFactory.isHideStart 					= true;
            }
            
			listBrickFactory.Add(scriptFactory);
            scriptFactory.SetXY();
            
            if (slot != null)
            {
                slot.m_scrFactory = scriptFactory;
            }
            
            SetDimension(nIndex, scriptFactory, emDirection);
            SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scriptFactory);
            
			return null;
		}
		
		Transform transCountBoom 	= null;
		// Both count kinds share the CountBoom prefab; only CountBoom is activated here, and both
		// are converted to a random color block.
		if (nColor == (int)emBlockColors.emBlockColors_CountBoom || nColor == (int)emBlockColors.emBlockColors_CountTimeShutFish) 
		{  
			transCountBoom 							= (Transform)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preCountBoom);
			transCountBoom.transform.parent 		= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			
			if (nColor == (int)emBlockColors.emBlockColors_CountBoom) {
				transCountBoom.gameObject.SetActive (true);
			}
			
			nColor 									= (int)emBlockColors.emBlockColors_Rondom;
		}
		
		GameObject instance 						= (GameObject)GameObject.Instantiate(preBlock);
        instance.tag 								= Singleton<MyGameInfo>.Instance.tagBlock;
		instance.transform.parent 					= playLayer;
		
		CBlock scripteBlock 						= instance.GetComponent<CBlock>();
		scripteBlock.SpeedDown 						= speedDown;
		scripteBlock.State 							= emBlockState.emBlockState_stayIdle;
		scripteBlock.m_bPossibleMatch 				= bPossibleMatch;
		
		// Captured before random color selection, since a random color never counts as a brick.
		bool isBrick 								= nColor == (int)emBlockColors.emBlockColors_Brick ? true : false;
		
		if(nColor == (int)emBlockColors.emBlockColors_IceTyeBall) 
		{
			scripteBlock.SpeedDown 					= 0f;
		}
		else if (nColor == (int)emBlockColors.emBlockColors_Rondom) {
			// The selector returns a zero-based index, raised by one to become a color value.
			// Example: index 0 yields color value 1.
			if (isLastSet) {
				nColor 								= Singleton<MyProbSelector>.Instance.SelectorRelative(lastRandomPreb) + 1;
			}
			else {
				nColor 								= Singleton<MyProbSelector>.Instance.SelectorRelative(MyGameInfo.mcd_playInfo.npBlockRandom) + 1;
			}
		}
		
		scripteBlock.BlockColor 					= (emBlockColors)nColor;
		scripteBlock.IsBrick 						= isBrick;
		
		instance.transform.position 				= new Vector3(X, Y, 0f);
		scripteBlock.StartPos 						= new Vector3(X, Y, 0f);
		scripteBlock.isStartStay 					= false;
		//---Rainbow
		if(nColor == (int)emBlockColors.emBlockColors_Rainbow)
        {
			// Rainbow blocks keep nOpt as their turn counter and nCount as hp; the rainbow object
			// ends up parented to the block.
			scripteBlock.tmpMaxTurn 				= nOpt;
			scripteBlock.tmpCurrentTurn 			= nOpt;
			scripteBlock.hp 						= nCount;
			
			Transform tranRainbow 		= (Transform)Instantiate (SingletonNotCreate<CPreFabManager>.Instance.preRainBow);
			
			tranRainbow.transform.parent			= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			tranRainbow.parent 						= scripteBlock.transform;
			
			listRainbowBlocks.Add (scripteBlock);
			setLockImg(scripteBlock, nCount, isBrick);

		}
        else if(transCountBoom != null)
        {	//----Count & OilBoom
            
            // The counter is attached under the block's "AniBlock" child and copies the block's
            // final color.
            transCountBoom.parent 						= scripteBlock.transform.FindChild("AniBlock");
            CCountBoom scripteCountBoom 				= transCountBoom.GetComponent<CCountBoom>();
            scripteCountBoom.color 						= scripteBlock.BlockColor;
            scripteCountBoom.tmpCurrentTurn 			= nOpt;
            scripteCountBoom.tmpMaxTurn 				= nOpt;
            
            scripteBlock.hp 							= nCount;
            scripteBlock.isCountBoom 					= true;
            scripteBlock.scripteCountBoom 				= scripteCountBoom;
            setLockImg (scripteBlock, nCount, false);
            listCountBoom.Add (scripteCountBoom);
        }
        else 
        {
            // Option normal only sets hp; ball also tallies one ball for its color, index
            // nColor-1, unless per-color targets were loaded or the stage is type 2.
            switch (nOpt) 
            {
                case (int)OptionMeaning.normal:
                    scripteBlock.hp 				= nCount;
                    setLockImg(scripteBlock, nCount, isBrick);
                    break;
                    
                case (int)OptionMeaning.ball:
                    //----Ball
                    scripteBlock.IsBall 			= true;
                    scripteBlock.hp 				= nCount;
                    
                    if(!MyGameInfo.mcd_playInfo.m_bEachFruitNew && MyGameInfo.mcd_playInfo.m_nNewStageType != 2)
                    {
                        S_SetBallCountEachColor(nColor - 1, S_GetBallCountEachColor(nColor - 1) + 1);
                    }
                    setLockImg(scripteBlock, nCount, isBrick);
                    break;
                    
                case (int)OptionMeaning.emAiBlock_InSidePang:
                    //---Fx
                    scripteBlock.isFxCrated = true;
                    scripteBlock.hp = 1;
                    // For the InSidePang option nCount is reused as the effect type rather than a
                    // hit count.
                    scripteBlock.typeFxBoom = (emFxBoom)nCount;
                    break;
                    
                case (int)OptionMeaning.emAiBlock_InSidePangFish:
                    scripteBlock.isFishCreated = true;
                    scripteBlock.hp = 1;
                    
                    // Fish counts other than 1 or 2 leave typeFxBoom at its default.
                    if(nCount == 1)
                    {
                        scripteBlock.typeFxBoom = emFxBoom.emFxBoom_AIFish;
                    }
                    else if(nCount == 2)
                    {
                        scripteBlock.typeFxBoom = emFxBoom.emFxBoom_AIFishFxOne;
                    }

                break;
            }
        }
        
        if (isLastSet) {
            scripteBlock.isLastBlock 						= true;
        }
        
        				
		// Bricks needing more than one hit get an effect offset by (0.34, -0.38) from the block.
		if(isBrick && scripteBlock.hp > 1)
        {
            GameObject objBrickEff = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GameScene/BrickEffect"));
            objBrickEff.name = "BrickEffect";
            objBrickEff.transform.position  = instance.transform.position + new Vector3(0.34f, -0.38f, 0f);
            objBrickEff.transform.parent    = instance.transform;
        }
            
		scripteBlock.SetXY();
		
        if (slot != null)
        {
            slot.m_scrBlock = scripteBlock;
        }
        if(MyGameInfo.mcd_playInfo.m_nWaterStartY <= scripteBlock.m_nY && scripteBlock != null && MyGameInfo.mcd_playInfo.m_nWaterStartY != 0)
        {
            scripteBlock.bInWater = true;
        }
        
		SetDimension(nIndex, scripteBlock, emDirection);

        // Colors 1 to 6 of non-fill blocks go through the bot: in replay mode the logged color
        // replaces it, otherwise it is appended to the log, so replays rebuild the same board only
        // if creation order matches.
        if(!isLastSet && (int)scripteBlock.BlockColor > 0 && (int)scripteBlock.BlockColor < 7)
        {
            if(SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode)
            {
                scripteBlock.BlockColor = SingletonNotCreate<CTBotManager>.Instance.GetAllColor();
            }
            else
            {
                SingletonNotCreate<CTBotManager>.Instance.AddLogAllColor((int)scripteBlock.BlockColor);
            }
        }

        SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteBlock);

        
        
		return instance;
	}
	
	/// <summary>
	/// Blocks with hp 1 get no lock. Otherwise a lock child is added whose startHp is raised by hp,
	/// and the block is listed in listLockBlock.
	/// </summary>
	private void setLockImg(CBlock scripteBlock, int hp, bool isBrick) 
    {
		if (hp == 1) {
			return;
		}
		
		GameObject instanceLock 					= (GameObject)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preLock);
		instanceLock.transform.parent 				= scripteBlock.transform;

		CLock scriptLock 							= instanceLock.GetComponent<CLock>();
		scriptLock.isBrick 							= isBrick;
		scriptLock.startHp 							+= hp;
		
		listLockBlock.Add(scripteBlock);
	}
	
	
	/// <summary>
	/// End-of-stage routine: marks last-FX mode, clears falling blocks, then fills every empty base
	/// cell row by row from the bottom with random blocks. With isFx it also runs
	/// setFxDownCountMoveTimeInfo, which can call this again, so the two form a loop until the
	/// count or time is used up.
	/// </summary>
	public IEnumerator CorLastFX(bool isFx) {
		isLastFXStart = true;
		
		if (isFx) {
			if ((int)SingletonNotCreate<CGameManager> .Instance.gameType == (int)ContentsType.NORMAL) {
				// In normal mode with no count left there is nothing to spend, so the routine
				// stops before any UI change or fill.
				if (SingletonNotCreate<CGameManager> .Instance.S_allBlockCount <= 0) {
					yield break;
				}
            
				LastMoveAni();
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + SingletonNotCreate<CGameManager>.Instance.S_allBlockCount);
			} else {
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + MyGameInfo.mcd_playInfo.fCloseTime);
			}
		}
		
		SingletonNotCreate<CUIManager>.Instance.ShowUILastAction();
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);
        
		// Blocks still dropping are destroyed and the list cleared before filling, so the raycasts
		// below do not hit moving blocks.
		if(SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count > 0)
        {
			foreach(CBlock block in SingletonNotCreate<CGameManager>.Instance.ListNewBlock)
            {
				Destroy(block.gameObject);
            }
            
			SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Clear();
			SingletonNotCreate<CGameManager>.Instance.splight.DropBlockHide();
		}
        
		// Computed once, 11 cells below the top-left cell. Example: start (-4.5, 5.5) with
		// moveSize 1 gives (-4.5, -5.5); rows are then filled upward from there.
		if(EndBlockMakeXY == Vector3.zero) 
        {
			EndBlockMakeXY 								= new Vector3(startBlockMakeXY.x, startBlockMakeXY.y - moveSize * 11f, 0f);
		}
		
		Vector2 startRayPos 							= Vector2.zero;
		Vector2 tmpPos 									= Vector2.zero;
        
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.block_fill);
		for (int y = 0; y < MyGameInfo.mcd_playInfo.m_nBaseY; y++) {
			for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++) {
				
				// Row y of this loop counts up from the bottom, the reverse of the creation loop's
				// numbering.
				tmpPos 									= new Vector2(EndBlockMakeXY.x + x * moveSize, EndBlockMakeXY.y + y * moveSize);
				startRayPos 							= new Vector2(tmpPos.x + 0.1f, tmpPos.y - 0.1f);
				
				// A 0.01-long upward ray from just inside the cell (+0.1, -0.1) tests occupancy; a
				// miss means the cell is empty and gets a random fill block.
				RaycastHit2D hit 						= Physics2D.Raycast(startRayPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
				
				if(!hit) 
				{
					CSlot slot 							= SingletonNotCreate<CSlotManager>.Instance.SelectSlotData(x, y);
					createBlock(slot, (int)emBlockColors.emBlockColors_Rondom, tmpPos.x, tmpPos.y, 1, 1, true, false);
				}
			}
			
			yield return new WaitForSeconds(0.01f);
		}
		
		// Without isFx only a one-second pause follows the fill.
		if (isFx) {
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine(setFxDownCountMoveTimeInfo());
		}
		else {
			yield return new WaitForSeconds(1f);
			
		}
	}
	
	/// <summary>
	/// Variant fill without effects. It raycasts all hits and treats water walls and layer-1
	/// objects as empty, and limits the rows for sheave, slide and water stages. Fill blocks here
	/// keep bPossibleMatch true.
	/// </summary>
	public IEnumerator CorLastFXFillBlock()
	{	
		isLastFXStart 									= true;
        
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);    
        
		if(SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count > 0) {
			foreach(CBlock block in SingletonNotCreate<CGameManager>.Instance.ListNewBlock) {
            
				Destroy(block.gameObject);
            
			}
         
			SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Clear();
			SingletonNotCreate<CGameManager>.Instance.splight.DropBlockHide();
		}
		
		if(EndBlockMakeXY == Vector3.zero) {
			EndBlockMakeXY 								= new Vector3(startBlockMakeXY.x, startBlockMakeXY.y - moveSize * 11f, 0f);
		}
		
		int MaxY 										= MyGameInfo.mcd_playInfo.m_nBaseY;
		
		// Sheave stages move to their end line before filling so the raycasts see the final board.
		if(MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
		{
			yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.CorMoveEndLine(true));
			yield return new WaitForSeconds(0.1f);
		}
        else if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            // Slide stages start 0.45 higher and fill three fewer rows.
            EndBlockMakeXY 								= new Vector3(startBlockMakeXY.x, startBlockMakeXY.y + 0.45f - moveSize * 11f, 0f);
            MaxY 										= MyGameInfo.mcd_playInfo.m_nBaseY - 3;
        }
        else if(MyGameInfo.mcd_playInfo.m_nWaterStartY > 0)
        {
            // Water stages stop below the water line. Example: 9 base rows with water from row 6
            // fill 9 - 5 = 4 rows.
            MaxY 										= MyGameInfo.mcd_playInfo.m_nBaseY - (MyGameInfo.mcd_playInfo.m_nWaterStartY - 1);
        }
            
		Vector2 startRayPos 							= Vector2.zero;
		Vector2 tmpPos 									= Vector2.zero;
        
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.block_fill);
        
		bool bMake 										= true;
        
		for (int y = 0; y < MaxY; y++) 
		{
			for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++) 
			{
				tmpPos									= new Vector2(EndBlockMakeXY.x + x * moveSize , EndBlockMakeXY.y + y * moveSize);
				startRayPos 							= new Vector2(tmpPos.x + 0.1f, tmpPos.y - 0.1f);
				RaycastHit2D[] hit 						= Physics2D.RaycastAll(startRayPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
				
				bMake 									= true;
				for(int i = 0, max = hit.Length; i < max; i++)
				{
					if(hit[i])
					{
						// Hits on water walls or layer-1 objects are skipped; any other hit marks
						// the cell occupied.
						if(hit[i].transform.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall) || hit[i].transform.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1))
						{
							continue;
						}
						bMake = false;
					}
				}
				
				if(bMake)
				{
					CSlot			slot 				= SingletonNotCreate<CSlotManager>.Instance.SelectSlotData(x, y);
					createBlock(slot, (int)emBlockColors.emBlockColors_Rondom, tmpPos.x, tmpPos.y, 1, 1, true, true);
				}
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	

	/// <summary>
	/// Triggers every block that holds an effect, except those inside honey or a block maker, waits
	/// a second if any fired, then waits for fish to finish.
	/// </summary>
	public IEnumerator CorLastFX2() {
		bool bDelay = false;
		GameObject [] blocksInCorNextBlock = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
		CBlock scripteTmp = null;
		for(int i=0; i<blocksInCorNextBlock.Length; i++) {
			scripteTmp = blocksInCorNextBlock[i].GetComponent<CBlock>();
			
			if(scripteTmp != null) {
				if(scripteTmp.typeFxBoom != emFxBoom.emFxBoom_none && scripteTmp.m_scrSlot.m_scrHoneyBlock == null && scripteTmp.m_scrSlot.m_scrBlockMake == null) 
                {
					scripteTmp.StartDestory (emBlockDestoryType.emBlockDestoryType_meFx6Boom);
					bDelay = true;
				}
			}
		}
		
		if(bDelay){
			yield return new WaitForSeconds(1f);
		}
		
		yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorWaitFish());
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Only latches isFirstCorLastMoveAni on the first call in a stage; no animation starts from
	/// here.
	/// </summary>
	public void LastMoveAni()
    {
        if(isFirstCorLastMoveAni)
            return;

        isFirstCorLastMoveAni = true;
    }
	
	/// <summary>
	/// Swaps indicator frames 0 and 1 every 0.2 seconds until stopped, for example by
	/// StopAllCoroutines in Init_SecureVar.
	/// </summary>
	IEnumerator CorLastMoveAni()
	{
		while(true)
		{
			
			if(isOn)
			{
				objMove_P[0].SetActive(false);
				objMove_L[0].SetActive(false);
				objMove_P[1].SetActive(true);
				objMove_L[1].SetActive(true);
			}
			else
			{
				objMove_P[0].SetActive(true);
				objMove_L[0].SetActive(true);
				objMove_P[1].SetActive(false);
				objMove_L[1].SetActive(false);
			}
			
			isOn = !isOn;
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Spends the remaining count (normal mode) or close time (other modes) by firing line effects
	/// from the count label toward random eligible blocks. Each round stops at 10 shots, when no
	/// target remains, or when nothing is left; after the trigger pass, leftover count starts
	/// another CorLastFX round.
	/// </summary>
	IEnumerator setFxDownCountMoveTimeInfo()
	{
		Vector3 startPos 								= Vector3.zero;
		if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			startPos 									= Singleton<MyUtil>.Instance.GetPosUICamToMainCam(L_transLableMoveTimeInfo.position);
		}
		else
		{
			startPos 									= Singleton<MyUtil>.Instance.GetPosUICamToMainCam(P_transLableMoveTimeInfo.position);
		}
		
		int lastLoopCount 								= 0;
		if((int)SingletonNotCreate<CGameManager>.Instance.gameType == (int)ContentsType.NORMAL)
		{
			lastLoopCount 								= 5;
			if(lastLoopCount > SingletonNotCreate<CGameManager>.Instance.S_allBlockCount)
				lastLoopCount 							= SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
			else
			{
				if(SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 8)
				{	
					lastLoopCount 						= SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
				}
			}
		}
		else
		{
			lastLoopCount 								= 6;
			int nTmp 									= (int)MyGameInfo.mcd_playInfo.fCloseTime * 2;
			if(lastLoopCount > nTmp)
				lastLoopCount 							= nTmp;
			else
			{
				if(nTmp <= 8)
				{	
					lastLoopCount 						= nTmp;
				}
			}
		}
		
		// Type 1 is chosen once per call when more than 10 remain and spends two per shot.
		// Example: 25 spends 2 per shot; after 10 shots 5 remain, and the next round, with 5, uses
		// type 0.
		int type										= 0;
		
		if(SingletonNotCreate<CGameManager>.Instance.S_allBlockCount > 10)
			type 										= 1;
		
		CBlock tmpBlock 								= null;
		int loopCount 									= 0;
		
		while(true)
		{
            if ((int)SingletonNotCreate<CGameManager>.Instance.gameType == (int)ContentsType.NORMAL)
			{
				if(type == 0) {
					SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + (--SingletonNotCreate<CGameManager>.Instance.S_allBlockCount));
					AddScore 								= 0;
				}
				else
				{
					// When fewer than two remain in type 1 the count is lowered by one and shown
					// as "0". Example: 1 remaining becomes 0.
					int tmp 								= SingletonNotCreate<CGameManager>.Instance.S_allBlockCount - 2;
					
					if(tmp < 0)
					{
						SingletonNotCreate<CGameManager>.Instance.S_allBlockCount--;
						SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("0");
						AddScore 							= 100;
					}
					else
					{
						SingletonNotCreate<CGameManager>.Instance.S_allBlockCount -= 2;
						SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + SingletonNotCreate<CGameManager>.Instance.S_allBlockCount);
						AddScore						= 100;
					}
				}
			} 
			else if(loopCount % 2 == 1)
			{
				// In timed modes one second of close time is spent every second shot, on odd loop
				// counts.
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + (--MyGameInfo.mcd_playInfo.fCloseTime));
			}
			
			Transform tranFx 							= (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preFxLine);
			tranFx.transform.parent 					= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
			CfxSet scripteFxSet 						= tranFx.GetComponent<CfxSet>();
			scripteFxSet.type 							= type;
			scripteFxSet.fromVec 						= startPos;
			// A null target ends the round; the effect object made above for this shot is left
			// inactive.
			tmpBlock 									= guess_toVec();
			
			if(tmpBlock == null) {
				break;
			}
			
			scripteFxSet.toVec 							= tmpBlock.getCenterPos();
			
			tranFx.gameObject.SetActive(true);
			StartCoroutine(scripteFxSet.CorMoveFlyBoom(SingletonNotCreate<CPreFabManager>.Instance.preFXBoom));
			
			loopCount++;
			
			// Caps a round at ten shots, checked before the wait so the tenth shot ends it at
			// once.
			if(loopCount % 10 == 0)
				break;
			
			yield return new WaitForSeconds(0.15f);
			if((int)SingletonNotCreate<CGameManager>.Instance.gameType == (int)ContentsType.NORMAL)
			{
				if (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0) {
					break;
				}
			}
			else
			{
				if(MyGameInfo.mcd_playInfo.fCloseTime <= 0f)
					break;
			}
		}
		
		// Effects in the board are triggered before deciding whether another round is needed.
		yield return StartCoroutine(CorLastFX2());
		yield return new WaitForSeconds(1f);
		if((int)SingletonNotCreate<CGameManager>.Instance.gameType == (int)ContentsType.NORMAL) {
			if (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= 0) {
				yield break;
			}
		} else {
				if(MyGameInfo.mcd_playInfo.fCloseTime <= 0f)
					yield break;
		}
		
		// Each extra round is counted before calling CorLastFX, which refills the board and calls
		// this routine again.
		reCreatCount++;
		yield return StartCoroutine(CorLastFX(true));
	}
	
	/// <summary>
	/// Picks a target for a line effect. Blocks with no effect, a color up to Gom and hp 1 get
	/// weight 100, others 0. Blocks tagged as new count toward the minimum but are never chosen.
	/// Under 20 candidates it returns null, ending the round.
	/// </summary>
	CBlock guess_toVec()
	{
		//-- ground block
		GameObject [] blocksInCorNextBlock 				= GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);
		//-- moveing body but not fx block
		GameObject [] ExceptionblocksInCorNextBlock 	= GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagNewBlock);
		CBlock scripteTmp 								= null;
		
		int[] blockOcc 									= new int[blocksInCorNextBlock.Length];
		int loopCount 									= 0;
		int ableCount 									= 0;
		
		foreach(var one in blocksInCorNextBlock) 
		{
			scripteTmp 									= one.GetComponent<CBlock>();
			if(scripteTmp != null && scripteTmp.typeFxBoom == emFxBoom.emFxBoom_none && scripteTmp.BlockColor <= emBlockColors.emBlockColors_Gom && scripteTmp.hp == 1) {
				blockOcc[loopCount] 					= 100;
				ableCount++;
			} else {
				blockOcc[loopCount] 					= 0;
			}
			
			loopCount++;
		}
		
		ableCount += ExceptionblocksInCorNextBlock.Length;
		
		if(ableCount < 20) {
			return null;
		}
		
		// SelectorRelative_ex returns an index into blockOcc, which lines up with
		// blocksInCorNextBlock, so the chosen element is the weighted block.
		return blocksInCorNextBlock[Singleton<MyProbSelector>.Instance.SelectorRelative_ex(blockOcc)].GetComponent<CBlock> ();
	}
	
	/// <summary>
	/// Probes along the block's column and row for blocks that already carry an effect, returning
	/// false on the first found. The step grows by checkCount each pass, so offsets accumulate as
	/// 1, 3, 6, 10 cells; the loop ends after 15 passes.
	/// </summary>
	bool isLineFX(CBlock scripteBlock) {
		bool isPass 									= true;
		
		Vector2 tmpYVec 								= new Vector2(scripteBlock.getCenterPos().x, startBlockMakeXY.y);
		Vector2 tmpXVec 								= new Vector2(startBlockMakeXY.x, scripteBlock.getCenterPos().y);
		
		RaycastHit2D hit;
		Transform block 								= null;
		CBlock tmpScripteBlock 							= null;
		
		int checkCount 									= 0;
		for (;;) {
			checkCount++;
			tmpYVec.y 									-= checkCount*moveSize;
			hit											= Physics2D.Raycast(tmpYVec, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
			if(hit) {
				block 									= null;
				block 									= hit.transform;
				if(block.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
					tmpScripteBlock 					= null;
					tmpScripteBlock 					= block.GetComponent<CBlock>();
					if(tmpScripteBlock.typeFxBoom != emFxBoom.emFxBoom_none) {
						isPass 							= false;
						break;
					}
				}
			}
			tmpXVec.x 									+= checkCount*moveSize;
			hit											= Physics2D.Raycast(tmpXVec, -Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
			if(hit) {
				block 									= null;
				block 									= hit.transform;
				if(block.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock)) {
					tmpScripteBlock 					= null;
					tmpScripteBlock 					= block.GetComponent<CBlock>();
					if(tmpScripteBlock.typeFxBoom != emFxBoom.emFxBoom_none) {
						isPass 							= false;
						break;
					}
				}
			}
			
			if(checkCount > 14) {
				break;
			}
		}
		
		return isPass;
	}
	
	// Tutorial, nStage:33
	public IEnumerator CorTutorialSetting(emBlockColors tmpColor) {
		// Fills a 2-by-4 area starting ten cells below the top-left cell with the given color, one
		// row per short wait, only where the occupancy ray finds nothing.
		Vector3 tmpBlockMakeXY 							= new Vector3(startBlockMakeXY.x, startBlockMakeXY.y - moveSize * 10f, 0f);
		
		Vector2 startRayPos 							= Vector2.zero;
		Vector2 tmpPos 									= Vector2.zero;
		
		for (int y = 0; y < 2; y++) {
			for (int x = 0; x < 4; x++) {
				
				tmpPos 									= new Vector2(tmpBlockMakeXY.x + x * moveSize , tmpBlockMakeXY.y + y * moveSize);
				startRayPos 							= new Vector2(tmpPos.x + 0.1f, tmpPos.y - 0.1f);
				RaycastHit2D hit 						= Physics2D.Raycast(startRayPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
				if(!hit) {
					createBlock(SingletonNotCreate<CSlotManager>.Instance.SelectSlotData(x, y), (int)tmpColor, tmpPos.x, tmpPos.y, 1, 1, true, false);
				}
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	/// <summary>
	/// Places a bear of type nType at the cell, links it as the slot's background layer 2 and
	/// returns it so the caller can mark its dimension.
	/// </summary>
	CSlotBase DrawBear(CSlot slot, float x, float y, int nType)
	{
		Transform tranBearObject = (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBear);
		if (tranBearObject == null) {
			return null;
		}
		
		tranBearObject.position = new Vector3(x, y, 0f);
		tranBearObject.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		CBear scripteBear		= tranBearObject.GetComponent<CBear>();
		scripteBear.m_emBearType = (emBearType)nType;
		scripteBear.SetXY();
		scripteBear.m_emSlotType = emSlotType.emSlotTypeCBear;
		if (slot != null)
	    {
	        slot.m_scrBgLayer2 = scripteBear;
	    }
	    
	    SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteBear);
	    
	    return scripteBear;
	}
	
	/// <summary>
	/// Places a DOil object already marked as in-dimension and links it as the slot's background
	/// layer 1.
	/// </summary>
	void DrawDOil(CSlot slot, float x, float y)
	{
		Transform tranDOilObject = (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preDOil);
		if (tranDOilObject == null) 
        {
			return;
		}
		
		tranDOilObject.position 								= new Vector3(x, y, 0f);
		tranDOilObject.parent 									= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		CDOil scripteDOil										= tranDOilObject.GetComponent<CDOil>();
		scripteDOil.SetXY();
		scripteDOil.bInDimension								= true;
		
		scripteDOil.m_emSlotType								= emSlotType.emSlotTypeCDOil;
		if (slot != null)
	    {
	        slot.m_scrBgLayer1 = scripteDOil;
	    }
	    
	    SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scripteDOil);
	}
	
	/// <summary>
	/// Marks an object as in-dimension when its cell's background layer 1 is UNION_DIL. Does
	/// nothing without background data or once last-FX has started, so fill blocks are never
	/// marked.
	/// </summary>
	void SetDimension(int nIndex, CSlotBase slotBase, emBlockAndLayerMakeType emDirection)
	{
        if((MyGameInfo.mcd_playInfo.stZoneBg1 == null) || (MyGameInfo.mcd_playInfo.stZoneBg1.Length == 0) || isLastFXStart)
        {
            return;   
        }
                
        int nCountBaseY = MyGameInfo.mcd_playInfo.m_nBaseY;
        int nCountBaseX = MyGameInfo.mcd_playInfo.m_nBaseX;
        
        int nObject = -1;

        // Line3 indexes are relative to the Line3 block, so baseX*baseY is added back to reach the
        // combined background grid. Type 2 cells not built as SHIFT keep nObject at -1 and are
        // never marked.
        if(emDirection == emBlockAndLayerMakeType.Line3)
        {
            nObject = MyGameInfo.mcd_playInfo.stZoneBg1[nIndex + (nCountBaseX * nCountBaseY)].nObject;
        }
        else if(emDirection == emBlockAndLayerMakeType.SHIFT)
        {
            nObject = MyGameInfo.mcd_playInfo.stSlideZoneBg1[nIndex].nObject;
        }
        else if(MyGameInfo.mcd_playInfo.m_nNewStageType != 2)
        {
            nObject = MyGameInfo.mcd_playInfo.stZoneBg1[nIndex].nObject;
        }
     
        if(nObject == (int)emBgLayer.UNION_DIL)
        {
            slotBase.bInDimension = true;
        }
	}

    /// <summary>
    /// Places a statue with starting hp nCount and statue type from nOpt, links it to the slot and
    /// registers it outside the dimension.
    /// </summary>
    IEnumerator CorMakeStatue(CSlot slot, float X, float Y, int nOpt, int nCount)
	{
		Transform traHoneyBlock 						= (Transform)GameObject.Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preTraStatue);
		traHoneyBlock.position 							= new Vector3(X, Y, 0f);
		traHoneyBlock.parent 							= SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		
		CStatue scrStatue 					            = traHoneyBlock.GetComponent<CStatue>();

        scrStatue.m_StartHp 					        = nCount;
        scrStatue.m_emType                              = (CStatue.emStatueType)nOpt;

        scrStatue.m_emSlotType 					        = emSlotType.emSlotTypeCStatue;
		
		scrStatue.SetXY();
		
        if (slot != null)
        {
            slot.m_scrStatue = scrStatue;
        }
        
		scrStatue.bInDimension = false;
		SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(scrStatue);

		yield return 0;
	}
}
