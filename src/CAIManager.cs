/*
 * Chooses a target block on the match board each turn, picks the two colors of the next four-block
 * piece, and scores hypothetical piece drops for CTBotManager. SetBlockInfo copies the live
 * CSlotManager slots into the m_CBlocks snapshot and collects candidate blocks in _listCheckBlock.
 * The SetBlockInfo_* passes then set marker flags, SetConnectBlockInfo's flood fill stores group
 * size and group-wide flags on every member, and SetMissionBlockInfo walks a fixed ladder of rules
 * to fill _curBlock. The color coroutines read that target and a nearby block to pick colors and
 * pass them to CorCreatedSelectBlock, which instantiates the piece. GetConnectBlockResetInfo
 * writes a candidate piece into the same grid, scores it and removes it again. CorSetAIColorInit
 * and CorInitAIHelper must run before any pass, because they build the color table and allocate
 * the grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All passes share the one m_CBlocks grid and the scratch lists below, so a target pass and a drop
/// score must not interleave. InitData rewrites every CBlockInfo field, so SetBlockInfo rebuilds
/// each cell without carrying values from the previous turn.
/// </summary>
public class CAIManager : SingletonNotCreate<CAIManager>
{
    /// <summary>
    /// Decides between AIHelperColorProc and OriginalColorProc. Once CorStartAIHelperColor sets it
    /// to true it is never recomputed, because that check runs only while it is false, so the
    /// helper stays on until CorInitAIHelper clears it.
    /// </summary>
    public bool m_bUseAIHelper;
    public bool m_bIsFirstDelay;

    /// <summary>
    /// Block whose color becomes the second piece color. GetCurColorBlock and SetTmpColorBlock fill
    /// it, and null makes AIHelperColorProc draw a random second color. It must be null when a
    /// color pass starts, because SetTmpColorBlock only replaces it with a better block.
    /// </summary>
    public CBlock m_curColorBlock;
    /// <summary>
    /// Last turn's color block. RemoveBeforeBlock drops it from the candidates so the same block is
    /// not chosen twice in a row.
    /// </summary>
    public CBlock m_beforeColorBlock;
    /// <summary>
    /// History of chosen (first, second) color pairs, appended two entries at a time.
    /// CorAIHelperColorJoker compares the last two pairs and trims the list back to one pair.
    /// </summary>
    private List<emBlockColors> _listOrderColor;
    /// <summary>
    /// Set when the last two color pairs were identical. The next two calls of
    /// CorAIHelperColorJoker then replace the chosen colors with random ones.
    /// </summary>
    private bool _bJokerPlay;
    /// <summary>
    /// Counts how many times OriginalColorProc used OriginalSelectColor. After three, colors come
    /// from the not-yet-created pool in listCheckBlockColor. OriginalInitlistCheckBlockColor resets
    /// it to 0.
    /// </summary>
    private int _selectColorCount;

    /// <summary>
    /// Board snapshot indexed [x, y], sized m_nBaseX by m_nBaseY. Row 0 is the top: the "Upper"
    /// helpers step to y - 1 and the "Under" helpers step to y + 1.
    /// </summary>
    public CBlockInfo[,] m_CBlocks;
    /// <summary>
    /// Working result of the target ladder. Each rule feeds candidates through SetCurBlock, and a
    /// non-null value ends SetMissionBlockInfo early.
    /// </summary>
    private CBlock _curBlock;

    private const int _flyLineNum_Tbot = 8;
    private const int _flyNum_Tbot = 6;

    /// <summary>
    /// Value snapshot of one board cell. The m_bIs* fields and m_bEscapeBear, m_bMachingBear and
    /// m_bOnlyIce describe the cell itself. The m_bConnectIn* fields and the two counts describe
    /// the same-color group the cell belongs to, and SetConnectBlockInfo writes the same values
    /// into every member of the group.
    /// </summary>
    public class CBlockInfo
    {
        public int m_nX;
        public int m_nY;
        public emBlockColors m_emColor;
        public bool m_bIsBall;
        public bool m_bIsFish;
        public bool m_bIsHoneyBear;
        public bool m_bIsColumn;
        public bool m_bIsColumnUnder;
        public bool m_bIsBlockMake;
        public bool m_bIsSpiderWeb;
        public bool m_bIsSpiderWebUpper;
        public bool m_bIsSurround;
        public bool m_bIsSurroundMSide;
        public bool m_bIsCloseBlock;
        /// <summary>
        /// For a plain block this is the block's hp. For a honey cell it is the honey hp plus one,
        /// so a honey hp of 2 is stored as 3. The flood fill grows a group only from members whose
        /// m_nHp equals 1.
        /// </summary>
        public int m_nHp;

        /// <summary>
        /// Size of this cell's same-color group, counting members with hp above 1.
        /// SetConnectBlockInfo gives every member the same value.
        /// </summary>
        public int m_nConnectCount;
        /// <summary>
        /// Number of group members with m_nHp above 1. Many rules use the connect count minus this
        /// value as the effective group size.
        /// </summary>
        public int m_nHpblockCount;

        public bool m_bConnectInFruit;
        public bool m_bConnectInFish;
        public bool m_bConnectInEscapeBear;
        public bool m_bConnectInMachingBear;
        public bool m_bConnectInSpiderWeb;
        public bool m_bConnectInSpiderWebUpper;
        public bool m_bConnectInHoneyBear;
        public bool m_bConnectInColumn;
        public bool m_bConnectInColumnUnder;
        public bool m_bConnectInSurround;
        public bool m_bConnectInSurroundMSide;
        public bool m_bConnectInCloseBlock;
        public bool m_bConnectInHpBlock;

        /// <summary>
        /// InitData sets it to true for cells that cannot start or join a group (empty, matching,
        /// unusual colors, rows past m_nTypeMaxY) and to false for ordinary blocks and honey. The
        /// flood fill also sets it to true on every cell it visits, so a filled group is not
        /// counted again until ConnectBlockResetInit clears it.
        /// </summary>
        public bool m_bChecked;
        /// <summary>
        /// True for cells whose slot has an m_scrBgLayer1 and for every row at or below
        /// m_nTypeMaxY. The DOil helpers and many scans stop at or skip such cells.
        /// </summary>
        public bool m_bCantPileUpBlock;
        public bool m_bEscapeBear;
        public bool m_bMachingBear;
        /// <summary>
        /// Set by InitData for an empty slot whose layer1 is a spider web. Scoring adds +2 for it,
        /// and the escape-bear checks treat it as still uncleared.
        /// </summary>
        public bool m_bOnlyIce;
        /// <summary>
        /// True for rows at or below m_nTypeMaxY and for the bottom run of empty cells marked by
        /// SetGroundBlockInfo. Most scans treat it as off the board.
        /// </summary>
        public bool m_bOutView;

        /// <summary>
        /// Writes every field of the cell. Group results and the column, surround, spider-web,
        /// close and bear markers start false, and the later SetBlockInfo_* passes and
        /// SetConnectBlockInfo fill them in.
        /// </summary>
        public void InitData(int x, int y, emBlockColors color, bool ball, bool fish, bool honeybear, int hp, bool check, bool pileup, bool onlyice, bool outview, bool blockmake)
        {
            m_nX = x;
            m_nY = y;
            m_emColor = color;
            m_bIsBall = ball;
            m_bIsFish = fish;
            m_bIsHoneyBear = honeybear;
            m_bIsColumn = false;
            m_bIsColumnUnder = false;
            m_nHp = hp;

            m_nConnectCount = 0;
            m_nHpblockCount = 0;

            m_bConnectInFruit = false;
            m_bConnectInFish = false;
            m_bConnectInEscapeBear = false;
            m_bConnectInMachingBear = false;
            m_bConnectInSpiderWeb = false;
            m_bConnectInSpiderWebUpper = false;
            m_bConnectInHoneyBear = false;
            m_bConnectInColumn = false;
            m_bConnectInColumnUnder = false;
            m_bConnectInSurround = false;
            m_bConnectInSurroundMSide = false;
            m_bConnectInCloseBlock = false;
            m_bConnectInHpBlock = false;

            m_bChecked = check;
            m_bCantPileUpBlock = pileup;
            m_bOnlyIce = onlyice;
            m_bEscapeBear = false;
            m_bMachingBear = false;
            m_bOutView = outview;
            m_bIsBlockMake = blockmake;
            m_bIsSurround = false;
            m_bIsSurroundMSide = false;
            m_bIsSpiderWeb = false;
            m_bIsSpiderWebUpper = false;
            m_bIsCloseBlock = false;
        }

        /// <summary>
        /// Copies every field of another cell, the row included. ConnectBlockPush and
        /// ConnectBlockPull move a cell this way and then overwrite m_nY with the destination row.
        /// </summary>
        public void CopyData(CBlockInfo blockInfo)
        {
            m_nX = blockInfo.m_nX;
            m_nY = blockInfo.m_nY;
            m_emColor = blockInfo.m_emColor;
            m_bIsBall = blockInfo.m_bIsBall;
            m_bIsFish = blockInfo.m_bIsFish;
            m_bIsHoneyBear = blockInfo.m_bIsHoneyBear;
            m_bIsColumn = blockInfo.m_bIsColumn;
            m_bIsColumnUnder = blockInfo.m_bIsColumnUnder;
            m_nHp = blockInfo.m_nHp;

            m_nConnectCount = blockInfo.m_nConnectCount;
            m_nHpblockCount = blockInfo.m_nHpblockCount;

            m_bConnectInFruit = blockInfo.m_bConnectInFruit;
            m_bConnectInFish = blockInfo.m_bConnectInFish;
            m_bConnectInEscapeBear = blockInfo.m_bConnectInEscapeBear;
            m_bConnectInMachingBear = blockInfo.m_bConnectInMachingBear;
            m_bConnectInSpiderWeb = blockInfo.m_bConnectInSpiderWeb;
            m_bConnectInSpiderWebUpper = blockInfo.m_bConnectInSpiderWebUpper;
            m_bConnectInHoneyBear = blockInfo.m_bConnectInHoneyBear;
            m_bConnectInColumn = blockInfo.m_bConnectInColumn;
            m_bConnectInColumnUnder = blockInfo.m_bConnectInColumnUnder;
            m_bConnectInSurround = blockInfo.m_bConnectInSurround;
            m_bConnectInSurroundMSide = blockInfo.m_bConnectInSurroundMSide;
            m_bConnectInCloseBlock = blockInfo.m_bConnectInCloseBlock;
            m_bConnectInHpBlock = blockInfo.m_bConnectInHpBlock;

            m_bChecked = blockInfo.m_bChecked;
            m_bCantPileUpBlock = blockInfo.m_bCantPileUpBlock;
            m_bOnlyIce = blockInfo.m_bOnlyIce;
            m_bEscapeBear = blockInfo.m_bEscapeBear;
            m_bMachingBear = blockInfo.m_bMachingBear;
            m_bOutView = blockInfo.m_bOutView;
            m_bIsBlockMake = blockInfo.m_bIsBlockMake;
            m_bIsSurround = blockInfo.m_bIsSurround;
            m_bIsSurroundMSide = blockInfo.m_bIsSurroundMSide;
            m_bIsSpiderWeb = blockInfo.m_bIsSpiderWeb;
            m_bIsSpiderWebUpper = blockInfo.m_bIsSpiderWebUpper;
            m_bIsCloseBlock = blockInfo.m_bIsCloseBlock;
        }
    }

    /// <summary>
    /// Rows taken part in this turn. SetBlockInfo sets it from the stage type and stores every row
    /// at or past it as empty, checked, blocked and out of view. SetBlockInfo_CloseBlock and
    /// GetCheckColumnBlock compare it with m_nBaseY to tell whether the full height is in use.
    /// </summary>
    public int m_nTypeMaxY;

    /// <summary>
    /// Layout type and colors of the current and next piece, written at the end of
    /// CorCreatedSelectBlock. IsBlockLink and GetConnectBlockCount use m_nBlockShapeType_Now to
    /// pick their thresholds.
    /// </summary>
    public int m_nBlockShapeType_Next;
    public int m_nBlockShapeType_Now;
    public emBlockColors m_nBlockColorType_0;
    public emBlockColors m_nBlockColorType_1;

    /// <summary>
    /// Water-stage overflow buffer indexed [column slot, depth]. While ConnectBlockPush shifts a
    /// column down, it holds up to two cells pushed past m_nTypeMaxY. m_nX equal to -1 marks an
    /// empty slot, and ConnectBlockPull puts the held cells back.
    /// </summary>
    private CBlockInfo[,] _wBlockInfo;
    /// <summary>
    /// Cells in the two piece columns after a water push. They are flood-filled and then averaged
    /// by GetConnectBlockCountInWater.
    /// </summary>
    private List<CBlockInfo> _listWBlockInfo;

    /// <summary>
    /// Target chosen by the last non-TBot pass. AIHelperColorProc takes its color as the first
    /// piece color and draws a random color when it is null.
    /// </summary>
    public CBlock m_curAITargetBlock;
    public CBlock m_beforeAITargetBlock;

    /// <summary>
    /// True when m_nWaterStartY is positive. A water stage skips the structural passes, uses its
    /// own candidate list, and flips the row tie-breaks in SetCurBlock and SetTmpColorBlock.
    /// </summary>
    public bool m_bIsWaterStage;

    /// <summary>
    /// For stage type 2 this is the helper's m_nLeftTurn, and otherwise 10. Both scoring methods
    /// add their rail penalties only when a rail stage has this value at exactly 1.
    /// </summary>
    private int _nRailCount;
    private bool _bIsRailStage;

    /// <summary>
    /// Scratch for SetTempColorBlock_Direct8. _colorCount[c - 1] counts neighbors of color c for c
    /// from 1 to 6, and _listColorInfo keeps those neighbors in insertion order.
    /// </summary>
    private List<CBlockInfo> _listColorInfo = new List<CBlockInfo>();
    private int[] _colorCount = new int[6];

    /// <summary>
    /// Flood-fill accumulators. SetConnectBlockInfo resets them, CheckConnectBlock4Direct updates
    /// them one cell at a time, and at the end their values are copied into every member of the
    /// group.
    /// </summary>
    private int _calculateCount;
    /// <summary>
    /// Candidate target blocks. SetBlockInfo or SetCheckBlockListInWater build it, the ReMove*
    /// methods filter it, and the ladder ranks it.
    /// </summary>
    private List<CBlock> _listCheckBlock = new List<CBlock>();
    private List<CBlock> _listFruitBlock = new List<CBlock>();
    private List<CBlock> _listFishBlock = new List<CBlock>();
    /// <summary>
    /// _listMachingBlock holds matching-block cells found by SetBlockInfo. _listMachingCheckBlock
    /// holds the ordinary blocks in the same columns that SetMachingBearInfo marked, and
    /// SetBlockInfo_Surround and IsNearMaching read them.
    /// </summary>
    private List<CBlock> _listMachingBlock = new List<CBlock>();
    private List<CBlock> _listMachingCheckBlock = new List<CBlock>();
    private List<CHoneyBlock> _listHoneyBearBlock = new List<CHoneyBlock>();
    /// <summary>
    /// _callblock is the flood fill's work queue and _calculateblock collects every visited cell.
    /// IsAlreadyAddBlock keeps the queue free of duplicates.
    /// </summary>
    private List<CBlockInfo> _calculateblock = new List<CBlockInfo>();
    private List<CBlockInfo> _callblock = new List<CBlockInfo>();
    private bool _calculateFruit;
    private bool _calculateFish;
    private bool _calculateEscapeBear;
    private bool _calculateMachingBear;
    private bool _calculateSpiderWeb;
    private bool _calculateSpiderWebUpper;
    private bool _calculateHoneyBear;
    private bool _calculateColumn;
    private bool _calculateColumnUnder;
    private bool _calculateSurround;
    private bool _calculateSurroundMSide;
    private bool _calculateCloseBlock;
    private int _calculateHpBlockCount;

    /// <summary>
    /// Threshold for turning the helper on. CorStartAIHelperColor enables it once S_allBlockCount
    /// is at or below this value.
    /// </summary>
    public int m_nStartRemainTurn;

    /// <summary>
    /// Set to true when CorCreatedSelectBlock instantiates a piece. The color procedures clear it
    /// at their start, and CorStartAIHelperContinue clears it when it finishes.
    /// </summary>
    [HideInInspector]
    public bool m_bCreatedBlock;
    
    public int m_nAddTurnCount;

    /// <summary>
    /// One entry per color value 1 to 6, built by CorSetAIColorInit. m_bUse is true when the stage
    /// gives that color a positive rate. m_bCreated marks colors already handed out in the current
    /// round of OriginalColorProc and GetRandomColor.
    /// </summary>
    List<CBlockColor> listCheckBlockColor = new List<CBlockColor>();

    List<CBlockColor> listCheckBlockColorTmp = new List<CBlockColor>();

    /// <summary>
    /// Per-color record in listCheckBlockColor. m_nColorIndex holds the emBlockColors value as an
    /// int.
    /// </summary>
    public class CBlockColor
    {
        public bool m_bUse;
        public bool m_bCreated;
        public int m_nColorIndex;

        public CBlockColor(bool bUse, bool bCeated, int nColorIndex)
        {
            m_bUse = bUse;
            m_bCreated = bCeated;
            m_nColorIndex = nColorIndex;
        }
    }

    ////
    /// 초기화
    ///
    public IEnumerator CorInitAIHelper()
    {
        // Resets the helper state for a new game and allocates the grid through
        // AIHelperTargetInit. No target or color pass may run before this, because m_CBlocks is
        // created here.
        m_bUseAIHelper = false;
		m_nAddTurnCount = 0;
        m_bIsFirstDelay = false;
        AIHelperColorInit();
        AIHelperTargetInit();
        // In a Unity coroutine, yielding 0 waits one frame before the caller continues.
        yield return 0;
    }

    ////
    //// 타겟 찾기 프로세스 시작
    ////
    public IEnumerator CorStartAIHelperTarget(bool bIsTBot = false)
    {
        // Clears the candidate lists. For a non-TBot pass it also moves the current target and
        // color block into the "before" fields, so RemoveBeforeBlock can exclude them.
        AIHelperTargetInitData(bIsTBot);
        // With the helper off, a player pass waits one frame and then computes anyway. A TBot pass
        // computes in the same frame. The target is always recomputed, because the original color
        // path also reads _listCheckBlock.
        if (m_bUseAIHelper == false)
        {
            if (bIsTBot == false)
            {
                yield return 0;
            }
        }
        AIHelperTargetProc(bIsTBot);
        yield return 0;

    }

    ////
    //// 색상 선택 프로세스 시작
    ////
    public IEnumerator CorStartAIHelperColor(bool isFirst = false)
    {
        if (m_bUseAIHelper == false)
        {
            // Turns the helper on once the blocks left reach the threshold. For example, with 10
            // left and m_nStartRemainTurn 12 it switches on and stays on.
            m_bUseAIHelper = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount <= m_nStartRemainTurn ? true : false;
        }

        // The helper path bases colors on the chosen target. The original path draws from the
        // candidates and cycles through the stage colors.
        if (m_bUseAIHelper == true)
        {
            yield return StartCoroutine(AIHelperColorProc(isFirst));
        }
        else
        {
            yield return StartCoroutine(OriginalColorProc(isFirst));
        }
    }

    ////
    //// AI 켜진 상태에서 턴 종료시 프로세스
    ////
    public IEnumerator CorStartAIHelperContinue()
    {
        // Runs at turn end with the helper on. It fills the current piece first (isFirst true:
        // play layer, ListNewBlock) and then the next piece (mini zone, ListNextBlock).
        SingletonNotCreate<CAIManager>.Instance.m_bUseAIHelper = true;

        // Each target pass clears m_curColorBlock and moves the previous target into
        // m_beforeAITargetBlock. The second pass therefore cannot pick the block the first pass
        // just used.
        yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget());

        yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperColor(true));

        yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget());

        // Second color pass for the next piece, based on the target from the second target pass.
        yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperColor());

        // Input is enabled only after both pieces exist, and the match hints are then refreshed.
        SingletonNotCreate<CAIManager>.Instance.m_bCreatedBlock = false;
        SingletonNotCreate<CGameManager>.Instance.canTouch = true;
        SingletonNotCreate<CGameManager>.Instance.ListNewAndNextPossibleMatch(false);

        yield return 0;
    }

    //색상 선택 AI 버전 초기화
    void AIHelperColorInit()
    {
        // The list is created lazily and cleared on every init, so joker tracking starts fresh
        // each game.
        if (_listOrderColor == null)
        {
            _listOrderColor = new List<emBlockColors>();
        }
        _listOrderColor.Clear();
        _bJokerPlay = false;
    }

    //색상 선택 AI 버전 체크
    public IEnumerator AIHelperColorProc(bool isFirst = false)
    {
        // First color: the target's color, or a random stage color when no target exists. Second
        // color: the color of the neighbor chosen by GetCurColorBlock, or a random stage color
        // other than the first. CorAIHelperColorJoker may then replace either color before the
        // piece is built.
        m_bCreatedBlock = false;
        if (m_curAITargetBlock == null)
        {
            // With bAll true, GetRandomColor compares against emBlockColors_Empty instead of the
            // first color, so every in-use color stays eligible.
            _emSelectedBlockColor1 = GetRandomColor(true);
        }
        else
        {
            _emSelectedBlockColor1 = m_curAITargetBlock.BlockColor;
        }
        _emSelectedBlockColor2 = emBlockColors.emBlockColors_Empty;

        // GetCurColorBlock returns the value it builds in m_curColorBlock. It needs the null left
        // there by AIHelperTargetInitData.
        m_curColorBlock = GetCurColorBlock();
        if (m_curColorBlock == null)
        {
            // Reached when no neighbor qualifies. bAll false excludes _emSelectedBlockColor1, so
            // the two colors differ.
            _emSelectedBlockColor2 = GetRandomColor();
        }
        else
        {
            _emSelectedBlockColor2 = m_curColorBlock.BlockColor;
        }

        yield return StartCoroutine(CorAIHelperColorJoker());

        int nColorIn = -1;

        // Chooses the piece's color layout from the probability table for the current nBlockType,
        // falling back to layout 1. In CorCreatedSelectBlock, 0 puts color 1 on three cells and
        // color 2 on cell 3, 2 uses one color for all four cells, and any other value splits the
        // piece into two rows.
        if (MyGameInfo.mcd_playInfo.jaNewBlockColor.Count != 0 && MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray.Count != 0)
        {
            nColorIn = Singleton<MyProbSelector>.Instance.Selector(MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray);
        }
        else
        {
            nColorIn = 1;
        }

        // bPass true skips the availability checks on the type and layout. Because nColorIn is
        // non-negative it is used as given and not drawn again.
        yield return StartCoroutine(CorCreatedSelectBlock(isFirst, emNewBlockType.emNewBlockTypeFour, nColorIn, true));

    }

    //색상 선택시 페어 퍙션 체크
    IEnumerator CorAIHelperColorJoker()
    {

        // Joker tracking needs at least three colors, because joker mode removes one color and
        // must still find two distinct ones.
        if (nBlockColorKindInThisGame < 3)
        {
            yield break;
        }

        // Normal mode: append the new pair. Once four entries exist, compare the previous pair
        // (entries 0 and 1) with the new one (entries 2 and 3).
        if (_bJokerPlay == false)
        {
            _listOrderColor.Add(_emSelectedBlockColor1);
            _listOrderColor.Add(_emSelectedBlockColor2);

            if (_listOrderColor.Count < 4)
            {
                yield break;
            }

            // The same pair twice in a row turns joker mode on. The four entries stay, and they
            // make the list length of 4 that the joker branch expects on the next call.
            if (_listOrderColor[0] == _listOrderColor[2] && _listOrderColor[1] == _listOrderColor[3])
            {
                _bJokerPlay = true;
            }
            else
            {
                // List.Remove deletes the first equal value, which here drops the older pair. For
                // example, [A, B, A, C] loses B and then A, leaving [A, C].
                _listOrderColor.Remove(_listOrderColor[1]);
                _listOrderColor.Remove(_listOrderColor[0]);
            }
        }
        else
        {
            // Joker mode spans two calls. With four entries it picks a new pair, and with six it
            // picks a new second color and goes back to normal mode. The incoming pair is not
            // added to the history in this mode.
            if (_listOrderColor.Count < 4)
            {
                yield break;
            }

            List<emBlockColors> listTmp = new List<emBlockColors>();
            listTmp.Clear();

            if (_listOrderColor.Count < 6)
            {
                // Collects in-use colors except the repeated second color (entry 1). With at least
                // three colors, at least two remain.
                for (int i = 0; i < listCheckBlockColor.Count; i++)
                {
                    if (listCheckBlockColor[i].m_bUse == true)
                    {
                        if (listCheckBlockColor[i].m_nColorIndex == (int)_listOrderColor[1])
                        {
                            continue;
                        }
                        listTmp.Add((emBlockColors)listCheckBlockColor[i].m_nColorIndex);
                    }
                }
                // Draws two distinct colors: the first draw is removed from listTmp before the
                // second. Both replace the target-based colors, and the six-entry history moves
                // the next call into the branch below.
                int randnum1 = Random.Range(0, listTmp.Count);
                _emSelectedBlockColor1 = listTmp[randnum1];
                listTmp.Remove(listTmp[randnum1]);
                int randnum2 = Random.Range(0, listTmp.Count);
                _emSelectedBlockColor2 = listTmp[randnum2];
                _listOrderColor.Add(_emSelectedBlockColor1);
                _listOrderColor.Add(_emSelectedBlockColor2);
            }
            else
            {

                // Keeps the first color already chosen and picks a random second color among the
                // other in-use colors.
                for (int i = 0; i < listCheckBlockColor.Count; i++)
                {
                    if (listCheckBlockColor[i].m_bUse == true)
                    {
                        if (listCheckBlockColor[i].m_nColorIndex == (int)_emSelectedBlockColor1)
                        {
                            continue;
                        }
                        listTmp.Add((emBlockColors)listCheckBlockColor[i].m_nColorIndex);
                    }
                }
                int randnum = Random.Range(0, listTmp.Count);
                _emSelectedBlockColor2 = listTmp[randnum];

                // Resets the history to just this pair and leaves joker mode, so detection starts
                // again from one pair.
                _listOrderColor.Clear();
                _listOrderColor.Add(_emSelectedBlockColor1);
                _listOrderColor.Add(_emSelectedBlockColor2);

                _bJokerPlay = false;
            }
        }

        yield return 0;
    }

    //다음과 그 다음에 생성할 색상 체크
    emBlockColors GetRandomColor(bool bAll = false)
    {
        // Uniform draw in two passes: count the eligible in-use colors, draw an index in [0, max),
        // then walk the list again to find it. For example, with colors {1, 2, 4} in use and the
        // first color 2, eligible is {1, 4}, and a draw of 1 returns 4.
        emBlockColors fixColor;
        int max = 0;

        if (bAll == true)
        {
            fixColor = emBlockColors.emBlockColors_Empty;
        }
        else
        {
            fixColor = _emSelectedBlockColor1;
        }

        // Counts the in-use entries, skipping the excluded color.
        for (int i = 0; i < listCheckBlockColor.Count; i++)
        {
            CBlockColor _colorInfo = listCheckBlockColor[i];
            if (_colorInfo.m_nColorIndex == (int)fixColor)
            {
                continue;
            }
            if (_colorInfo.m_bUse == true)
            {
                max++;
            }
        }
        int random = Random.Range(0, max);
        int count = 0;
        for (int i = 0; i < listCheckBlockColor.Count; i++)
        {
            CBlockColor _colorInfo = listCheckBlockColor[i];
            if (_colorInfo.m_nColorIndex == (int)fixColor)
            {
                continue;
            }
            if (_colorInfo.m_bUse == true)
            {
                if (random == count)
                {
                    // The picked color is marked as created, which affects the round tracking in
                    // OriginalColorProc.
                    _colorInfo.m_bCreated = true;
                    return (emBlockColors)_colorInfo.m_nColorIndex;
                }
                count++;
            }
        }
        // Reached only when no color is eligible: max is 0, so no entry matches and BLUE is
        // returned.
        return emBlockColors.emBlockColors_BLUE;
    }

    //다음 생성할 색상 중 우선순위에 걸리는 색 찾기
    public CBlock GetCurColorBlock()
    {
        // Looks for a second color among candidates of a different color from the target, in
        // widening tiers. Outside water, the tiers are within one column and one row, then within
        // one column at any row. All stages then try the most common color among the eight
        // neighbors, then candidates exactly two columns away. The first tier that yields a block
        // wins.
        if (m_curAITargetBlock == null)
        {
            return null;
        }

        // Water stages skip the two near-candidate tiers and start at the eight-neighbor count.
        if (m_bIsWaterStage == false)
        {
            // Tier 1: candidates in the 3x3 square around the target. SetTmpColorBlock keeps the
            // one with the largest group.
            for (int i = 0; i < _listCheckBlock.Count; i++)
            {
                CBlock block = _listCheckBlock[i];
                if (block == m_curAITargetBlock)
                {
                    continue;
                }
                if (block.BlockColor == m_curAITargetBlock.BlockColor)
                {
                    continue;
                }
                if (Mathf.Abs(m_curAITargetBlock.m_nX - block.m_nX) > 1)
                {
                    continue;
                }
                if (Mathf.Abs(m_curAITargetBlock.m_nY - block.m_nY) > 1)
                {
                    continue;
                }
                SetTmpColorBlock(block);
            }

            if (m_curColorBlock != null)
            {
                return m_curColorBlock;
            }

            // Tier 2 drops the row limit: any candidate in the target's column or the columns next
            // to it.
            for (int i = 0; i < _listCheckBlock.Count; i++)
            {
                CBlock block = _listCheckBlock[i];
                if (block == m_curAITargetBlock)
                {
                    continue;
                }
                if (block.BlockColor == m_curAITargetBlock.BlockColor)
                {
                    continue;
                }
                if (Mathf.Abs(m_curAITargetBlock.m_nX - block.m_nX) > 1)
                {
                    continue;
                }
                SetTmpColorBlock(block);
            }

            if (m_curColorBlock != null)
            {
                return m_curColorBlock;
            }
        }

        // Tier 3 looks at the live neighbor colors instead of the candidate list. It may leave
        // m_curColorBlock null when no neighbor qualifies.
        SetTempColorBlock_Direct8(m_curAITargetBlock);
        if (m_curColorBlock != null)
        {
            return m_curColorBlock;
        }
        // Last tier: candidates exactly two columns to either side, at any row.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            if (block == m_curAITargetBlock)
            {
                continue;
            }
            if (block.BlockColor == m_curAITargetBlock.BlockColor)
            {
                continue;
            }
            if (Mathf.Abs(m_curAITargetBlock.m_nX - block.m_nX) != 2)
            {
                continue;
            }
            SetTmpColorBlock(block);
        }

        if (m_curColorBlock != null)
        {
            return m_curColorBlock;
        }

        return null;
    }

    /// <summary>
    /// Keeps the better of the stored block and the new one: the larger group wins. On a tie, a
    /// non-water stage keeps the smaller y (higher row) and a water stage keeps the larger y. For
    /// example, with groups 3 and 3 at rows 4 and 6, a non-water stage keeps row 4.
    /// </summary>
    public void SetTmpColorBlock(CBlock block)
    {
        if (m_curColorBlock == null)
        {
            m_curColorBlock = block;
        }
        else
        {
            // The tie test below runs even after this replacement. It then compares the new block
            // with itself, which leaves it in place.
            if (m_CBlocks[block.m_nX, block.m_nY].m_nConnectCount > m_CBlocks[m_curColorBlock.m_nX, m_curColorBlock.m_nY].m_nConnectCount)
            {
                m_curColorBlock = block;
            }
            if (m_CBlocks[block.m_nX, block.m_nY].m_nConnectCount == m_CBlocks[m_curColorBlock.m_nX, m_curColorBlock.m_nY].m_nConnectCount)
            {
                if (m_bIsWaterStage == false)
                {
                    m_curColorBlock = m_CBlocks[block.m_nX, block.m_nY].m_nY < m_CBlocks[m_curColorBlock.m_nX, m_curColorBlock.m_nY].m_nY ? block : m_curColorBlock;
                }
                else
                {
                    m_curColorBlock = m_CBlocks[block.m_nX, block.m_nY].m_nY > m_CBlocks[m_curColorBlock.m_nX, m_curColorBlock.m_nY].m_nY ? block : m_curColorBlock;
                }
            }
        }
    }

    /// <summary>
    /// Clears the tallies and counts the target's eight neighbors by color. The insertion order is
    /// up, up-right, up-left, right, left, down, down-right, down-left, and
    /// SelectCheckBlockInListColorInfo later takes the first neighbor of the chosen color in that
    /// order.
    /// </summary>
    public void SetTempColorBlock_Direct8(CBlock targetBlock)
    {
        _listColorInfo.Clear();
        for (int i = 0; i < _colorCount.Length; i++)
        {
            _colorCount[i] = 0;
        }

        InsertListColorInfo(targetBlock.m_nX, targetBlock.m_nY - 1);
        InsertListColorInfo(targetBlock.m_nX + 1, targetBlock.m_nY - 1);
        InsertListColorInfo(targetBlock.m_nX - 1, targetBlock.m_nY - 1);
        InsertListColorInfo(targetBlock.m_nX + 1, targetBlock.m_nY);
        InsertListColorInfo(targetBlock.m_nX - 1, targetBlock.m_nY);
        InsertListColorInfo(targetBlock.m_nX, targetBlock.m_nY + 1);
        InsertListColorInfo(targetBlock.m_nX + 1, targetBlock.m_nY + 1);
        InsertListColorInfo(targetBlock.m_nX - 1, targetBlock.m_nY + 1);
        SelectCheckBlockInListColorInfo();
    }

    /// <summary>
    /// Adds one neighbor to the tally. It skips cells off the board, empty cells, matching blocks,
    /// colors above 6, the target's own color, block-make cells and colors not used in this stage.
    /// </summary>
    private void InsertListColorInfo(int x, int y)
    {
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y) == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_Empty)
        {
            return;
        }
        if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
        {
            return;
        }
        if ((int)m_CBlocks[x, y].m_emColor > 6)
        {
            return;
        }
        if (m_CBlocks[x, y].m_emColor == m_curAITargetBlock.BlockColor)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsBlockMake == true)
        {
            return;
        }
        if (IsNoStageColor(m_CBlocks[x, y].m_emColor))
        {
            return;
        }
        _listColorInfo.Add(m_CBlocks[x, y]);
        // The tally index is the color value minus one, so color 3 is counted in _colorCount[2].
        _colorCount[(int)(m_CBlocks[x, y].m_emColor - 1)]++;
    }

    /// <summary>
    /// Finds the color with the most neighbors, credo, breaking ties toward the color whose highest
    /// neighbor sits higher. otherColorIndex holds the leader displaced most recently, or the first
    /// color found. A 50/50 draw then picks one of the two, and m_curColorBlock becomes the first
    /// neighbor of that color.
    /// </summary>
    private void SelectCheckBlockInListColorInfo()
    {
        int credoColorIndex = -1;
        int otherColorIndex = -1;
        for (int i = 0; i < _colorCount.Length; i++)
        {
            if (_colorCount[i] <= 0)
            {
                continue;
            }
            // The first color found starts as both leader and runner-up. If no later color takes
            // the lead, both stay the same, so the coin flip has no effect: counts of 2 for color
            // 1 and 1 for color 3 always give color 1.
            if (credoColorIndex == -1)
            {
                otherColorIndex = i;
                credoColorIndex = i;
                continue;
            }
            // A strictly larger count takes over, and the old leader becomes the runner-up.
            if (_colorCount[i] > _colorCount[credoColorIndex])
            {
                otherColorIndex = credoColorIndex;
                credoColorIndex = i;
                continue;
            }
            // On equal counts, FindUpperBlock favors the color whose topmost neighbor has the
            // smaller row. The argument is the color value, i + 1.
            if (_colorCount[i] == _colorCount[credoColorIndex])
            {
                if (FindUpperBlock(i + 1) < FindUpperBlock(credoColorIndex + 1))
                {
                    otherColorIndex = credoColorIndex;
                    credoColorIndex = i;
                    continue;
                }
            }
        }
        int resultColorIndex;
        // Random.Range with ints excludes the upper bound, so randnum is in 0 to 99 and each side
        // has exactly half the values.
        int randnum = Random.Range(0, 100);
        if (randnum < 50)
        {
            resultColorIndex = credoColorIndex;
        }
        else
        {
            resultColorIndex = otherColorIndex;

        }
        // With no tallied color the index is still -1, nothing matches, and m_curColorBlock stays
        // null. The block is read from the live slot, not from the snapshot.
        for (int i = 0; i < _listColorInfo.Count; i++)
        {
            CBlockInfo block = _listColorInfo[i];
            if ((int)(block.m_emColor) == (resultColorIndex + 1))
            {
                m_curColorBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[block.m_nX, block.m_nY].m_scrBlock;
                return;
            }
        }
    }

    /// <summary>
    /// Returns the smallest row among tallied neighbors of the given color value, or 999 when there
    /// is none.
    /// </summary>
    private int FindUpperBlock(int colorIndex)
    {
        int maxY = 999;
        for (int i = 0; i < _listColorInfo.Count; i++)
        {
            CBlockInfo block = _listColorInfo[i];
            if ((int)(block.m_emColor) == colorIndex)
            {
                if (block.m_nY < maxY)
                {
                    maxY = block.m_nY;
                }
            }
        }
        return maxY;
    }

    /// <summary>
    /// Color choice without the helper. The first three calls take a random candidate's color.
    /// After that, colors are drawn from those not yet created in the current round, and the round
    /// restarts when all in-use colors have been handed out.
    /// </summary>
    public IEnumerator OriginalColorProc(bool isFirst = false)
    {
        m_bCreatedBlock = false;
        _emSelectedBlockColor1 = emBlockColors.emBlockColors_Empty;
        _emSelectedBlockColor2 = emBlockColors.emBlockColors_Empty;

        int nColorIn = -1;

        if (MyGameInfo.mcd_playInfo.jaNewBlockColor.Count != 0 && MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray.Count != 0)
        {
            nColorIn = Singleton<MyProbSelector>.Instance.Selector(MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray);
        }
        else
        {
            nColorIn = 1;
        }

        // The first three calls use OriginalSelectColor and leave the second color for the fill-in
        // step below.
        if (_selectColorCount < 3)
        {
            _emSelectedBlockColor1 = OriginalSelectColor();
            _selectColorCount++;
        }
        else
        {
            // Gathers the in-use colors not yet created in this round.
            List<CBlockColor> tmplist = new List<CBlockColor>();
            for (int i = 0; i < listCheckBlockColor.Count; i++)
            {
                CBlockColor blockColor = listCheckBlockColor[i];
                if (blockColor.m_bUse == true && blockColor.m_bCreated == false)
                {
                    tmplist.Add(blockColor);
                }
            }

            // The round is exhausted: start a new one, which also sets _selectColorCount to 0.
            // This call then takes a candidate color, and the following three calls go back to
            // OriginalSelectColor.
            if (tmplist.Count == 0)
            {
                OriginalInitlistCheckBlockColor();
                _emSelectedBlockColor1 = OriginalSelectColor();
            }
            else if (tmplist.Count == 1)
            {
                // Only one color is left: reset the round and use that color. Marking it after the
                // reset makes it count as created in the new round.
                OriginalInitlistCheckBlockColor();
                _emSelectedBlockColor1 = (emBlockColors)tmplist[0].m_nColorIndex;
                tmplist[0].m_bCreated = true;
            }
            else
            {
                // Two or more left: take one at random and, unless the layout is single-color (2),
                // a second one. For example, with {1, 2, 3} all unused, picking 2 and 3 leaves
                // [1], which is used alone on the next call.
                int random = Random.Range(0, tmplist.Count);
                _emSelectedBlockColor1 = (emBlockColors)tmplist[random].m_nColorIndex;
                tmplist[random].m_bCreated = true;
                tmplist.Remove(tmplist[random]);

                if (nColorIn != 2)
                {
                    int rrandom = Random.Range(0, tmplist.Count);
                    _emSelectedBlockColor2 = (emBlockColors)tmplist[rrandom].m_nColorIndex;
                    tmplist[rrandom].m_bCreated = true;
                    tmplist.Remove(tmplist[rrandom]);
                }

                // Both draws emptied the pool, so the next call starts a fresh round.
                if (tmplist.Count == 0)
                {
                    OriginalInitlistCheckBlockColor();
                }
            }
        }

        // Layout 2 gives all four cells one color, so the second color copies the first.
        if (nColorIn == 2)
        {
            _emSelectedBlockColor2 = _emSelectedBlockColor1;
        }

        // Fills a missing second color with a uniform pick among in-use colors other than the
        // first. The loop has no break, but only one entry matches random == count.
        if (_emSelectedBlockColor2 == emBlockColors.emBlockColors_Empty)
        {
            int max = 0;
            for (int i = 0; i < listCheckBlockColor.Count; i++)
            {
                CBlockColor color = listCheckBlockColor[i];
                if (color.m_bUse == true && color.m_nColorIndex != (int)_emSelectedBlockColor1)
                {
                    max += 1;
                }
            }

            int random = Random.Range(0, max);
            int count = 0;
            for (int i = 0; i < listCheckBlockColor.Count; i++)
            {
                CBlockColor blockColor = listCheckBlockColor[i];
                if (blockColor.m_bUse == true && blockColor.m_nColorIndex != (int)_emSelectedBlockColor1)
                {
                    if (random == count)
                    {
                        _emSelectedBlockColor2 = (emBlockColors)blockColor.m_nColorIndex;
                        blockColor.m_bCreated = true;
                    }
                    count += 1;
                }
            }
        }

        yield return StartCoroutine(CorCreatedSelectBlock(isFirst, emNewBlockType.emNewBlockTypeFour, nColorIn, true));

    }

    /// <summary>
    /// Copies the color of a random candidate block and marks that color as created. With no
    /// candidates it falls back to a random stage color.
    /// </summary>
    emBlockColors OriginalSelectColor()
    {
        emBlockColors selectColor = emBlockColors.emBlockColors_BLUE;
        int random = 0;
        if (_listCheckBlock.Count > 0)
        {
            random = Random.Range(0, _listCheckBlock.Count);
            selectColor = _listCheckBlock[random].BlockColor;
            for (int i = 0; i < listCheckBlockColor.Count; i++)
            {
                CBlockColor blockColor = listCheckBlockColor[i];
                if (blockColor.m_nColorIndex == (int)selectColor)
                {
                    blockColor.m_bCreated = true;
                }
            }
        }
        else
        {
            selectColor = GetRandomColor(true);
        }
        return selectColor;
    }

    /// <summary>
    /// Starts a new round: every in-use color becomes available again, and the next three picks use
    /// OriginalSelectColor.
    /// </summary>
    void OriginalInitlistCheckBlockColor()
    {
        for (int i = 0; i < listCheckBlockColor.Count; i++)
        {
            CBlockColor blockColor = listCheckBlockColor[i];
            if (blockColor.m_bUse == true)
            {
                blockColor.m_bCreated = false;
            }
        }
        _selectColorCount = 0;
    }

    //타겟 선택 초기화
    void AIHelperTargetInitData(bool bIsTBot = false)
    {
        // Clears the per-pass lists and _curBlock for both kinds of pass.
        _listCheckBlock.Clear();
        _listFruitBlock.Clear();
        _listFishBlock.Clear();
        _listMachingBlock.Clear();
        _listMachingCheckBlock.Clear();
        _listHoneyBearBlock.Clear();
        _curBlock = null;
        // A TBot pass returns before touching the player's current and previous target and color
        // block.
        if (bIsTBot)
        {
            return;
        }
        // The previous selections are kept so that RemoveBeforeBlock can exclude them from the
        // next pass's candidates.
        m_beforeAITargetBlock = m_curAITargetBlock;
        m_beforeColorBlock = m_curColorBlock;
        m_curAITargetBlock = null;
        m_curColorBlock = null;
    }

    //타겟 선택 초기화
    private void AIHelperTargetInit()
    {
        // Allocates one CBlockInfo per cell for the stage's board size. SetBlockInfo later fills
        // them in place each turn.
        m_CBlocks = new CBlockInfo[MyGameInfo.mcd_playInfo.m_nBaseX, MyGameInfo.mcd_playInfo.m_nBaseY];
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            for (int j = 0; j < MyGameInfo.mcd_playInfo.m_nBaseY; j++)
            {
                m_CBlocks[i, j] = new CBlockInfo();
            }
        }

        // A positive m_nWaterStartY marks a water stage, which switches scans and scoring to their
        // water variants.
        if (MyGameInfo.mcd_playInfo.m_nWaterStartY > 0)
        {
            m_bIsWaterStage = true;
        }
        else
        {
            m_bIsWaterStage = false;
        }

        if (m_bIsWaterStage)
        {
            // Creates the 2x2 overflow buffer and the cell list that only the water scoring path
            // uses.
            _wBlockInfo = new CBlockInfo[2, 2];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    _wBlockInfo[i, j] = new CBlockInfo();
                }
            }
            if (_listWBlockInfo == null)
            {
                _listWBlockInfo = new List<CBlockInfo>();
            }
        }
    }

    //타일 Data로변환
    private void SetBlockInfo(bool bIsTBot = false)
    {
        // Stage type 2 takes its rail count from the helper's remaining turns, and the rail
        // penalties in scoring apply when it reaches 1.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            _bIsRailStage = true;
            _nRailCount = SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nLeftTurn;
        }
        else
        {
            _bIsRailStage = false;
            _nRailCount = 10;
        }

        // Types 1 and 3 limit the rows to the sheave controller's row, capped at the board height.
        // Type 2 drops the last row. Otherwise the full height is used. For example, with m_nBaseY
        // 12 and the sheave at row 9, rows 9 to 11 become blocked and out of view.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            m_nTypeMaxY = SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y < MyGameInfo.mcd_playInfo.m_nBaseY ? SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y : MyGameInfo.mcd_playInfo.m_nBaseY;
        }
        else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            m_nTypeMaxY = MyGameInfo.mcd_playInfo.m_nBaseY - 1;
        }
        else
        {
            m_nTypeMaxY = MyGameInfo.mcd_playInfo.m_nBaseY;
        }

        // Per column, bCheck becomes true once something has been met going down (honey, a
        // matching block, a block-make cell or an ordinary block). bPileUp, once true, stops any
        // further block in that column from becoming a candidate.
        bool bCheck;
        bool bPileUp;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            bCheck = false;
            bPileUp = false;
            for (int j = 0; j < MyGameInfo.mcd_playInfo.m_nBaseY; j++)
            {
                // Rows past the limit are stored as empty, checked, blocked and out of view, which
                // keeps every later scan off them.
                if (j >= m_nTypeMaxY)
                {
                    m_CBlocks[i, j].InitData(i, j, emBlockColors.emBlockColors_Empty, false, false, false, 0, true, true, false, true, false);
                    continue;
                }
                CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[i, j];
                // No block in the slot: store an empty cell or a honey cell. The blocked flag
                // comes from the slot's m_scrBgLayer1.
                if (slot.m_scrBlock == null)
                {
                    if (slot.m_scrHoneyBlock == null)
                    {
                        // An empty slot covered by a spider web is recorded as ice-only.
                        if (slot.m_scrLayer1 != null && slot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                        {
                            m_CBlocks[i, j].InitData(i, j, emBlockColors.emBlockColors_Empty, false, false, false, 0, true, slot.m_scrBgLayer1 != null ? true : false, true, false, slot.m_scrBlockMake != null ? true : false);
                        }
                        else
                        {
                            m_CBlocks[i, j].InitData(i, j, emBlockColors.emBlockColors_Empty, false, false, false, 0, true, slot.m_scrBgLayer1 != null ? true : false, false, false, slot.m_scrBlockMake != null ? true : false);
                        }
                    }
                    else
                    {
                        // Honey cells store the honey hp plus one and stay unchecked. A honey cell
                        // also counts as "met" for the column's bCheck.
                        m_CBlocks[i, j].InitData(i, j, emBlockColors.emBlockColors_Empty, false, false, slot.m_scrHoneyBlock.m_bBear, slot.m_scrHoneyBlock.hp + 1, false, slot.m_scrBgLayer1 != null ? true : false, false, false, slot.m_scrBlockMake != null ? true : false);
                        _listHoneyBearBlock.Add(slot.m_scrHoneyBlock);
                        if (bCheck == false)
                        {
                            bCheck = true;
                        }
                    }
                    continue;
                }
                // Block colors above 6, other than the matching block, are stored as empty but
                // checked, so they never join groups.
                if ((int)slot.m_scrBlock.BlockColor > 6 && slot.m_scrBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock)
                {
                    m_CBlocks[i, j].InitData(i, j, emBlockColors.emBlockColors_Empty, false, false, false, 0, true, slot.m_scrBgLayer1 != null ? true : false, false, false, slot.m_scrBlockMake != null ? true : false);
                    continue;
                }
                // Matching blocks keep their color but are checked, so they stay out of groups.
                // They are listed for SetMachingBearInfo.
                if (slot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    m_CBlocks[i, j].InitData(i, j, slot.m_scrBlock.BlockColor, false, false, false, 0, true, false, false, false, slot.m_scrBlockMake != null ? true : false);
                    _listMachingBlock.Add(slot.m_scrBlock);
                    if (bCheck == false)
                    {
                        bCheck = true;
                    }
                    continue;
                }
                // Ordinary colored block: stored unchecked and not blocked, with ball, fish and hp
                // taken from the live block and honey data from any honey on top.
                if (slot.m_scrHoneyBlock == null)
                {
                    m_CBlocks[i, j].InitData(i, j, slot.m_scrBlock.BlockColor, slot.m_scrBlock.IsBall, slot.m_scrBlock.isFishCreated, false, slot.m_scrBlock.hp, false, false, false, false, slot.m_scrBlockMake != null ? true : false);
                }
                else
                {
                    m_CBlocks[i, j].InitData(i, j, slot.m_scrBlock.BlockColor, slot.m_scrBlock.IsBall, slot.m_scrBlock.isFishCreated, slot.m_scrHoneyBlock.m_bBear, slot.m_scrHoneyBlock.hp + 1, false, false, false, false, slot.m_scrBlockMake != null ? true : false);
                }
                // Fruit and fish blocks are listed for SetBlockInfo_Surround and for the proximity
                // rules in the ladder.
                if (slot.m_scrBlock.IsBall)
                {
                    _listFruitBlock.Add(slot.m_scrBlock);
                }
                if (slot.m_scrBlock.isFishCreated)
                {
                    _listFishBlock.Add(slot.m_scrBlock);
                }
                // In water stages candidates come from SetCheckBlockListInWater, so the side tests
                // below are skipped.
                if (m_bIsWaterStage)
                {
                    continue;
                }
                // A block on a block-make cell is never a candidate, but it counts as the column's
                // first thing met.
                if (slot.m_scrBlockMake != null)
                {
                    if (bCheck == false)
                    {
                        bCheck = true;
                    }
                }
                else
                {
                    // A deeper block in a column where something was already met. It becomes a
                    // candidate only when an open space lies beside it.
                    if (bCheck == true)
                    {
                        if (bPileUp == false)
                        {
                            // Both sides are occupied or covered by m_scrBgLayer1. bPileUp becomes
                            // true, which ends candidates for the rest of the column, unless one
                            // side is covered only by m_scrBgLayer1 with nothing in or above it.
                            if ((IsRoofCheckBlockSide(i - 1, j) || SingletonNotCreate<CSlotManager>.Instance.m_slots[i - 1, j].m_scrBgLayer1 != null) &&
                                (IsRoofCheckBlockSide(i + 1, j) || SingletonNotCreate<CSlotManager>.Instance.m_slots[i + 1, j].m_scrBgLayer1 != null))
                            {
                                // A side covered only by m_scrBgLayer1 keeps bPileUp false, so
                                // blocks further down the column can still qualify.
                                if (((IsRoofCheckBlockSide(i - 1, j) == false && SingletonNotCreate<CSlotManager>.Instance.m_slots[i - 1, j].m_scrBgLayer1 != null) ||
                                    (IsRoofCheckBlockSide(i + 1, j) == false && SingletonNotCreate<CSlotManager>.Instance.m_slots[i + 1, j].m_scrBgLayer1 != null)))
                                {
                                    bPileUp = false;
                                }
                                else
                                {
                                    bPileUp = true;
                                }
                            }
                            else if (IsFloorCheckBlock(i - 1, j) || IsFloorCheckBlock(i + 1, j))
                            {
                                // For a TBot pass only blocks whose color occurs in the current
                                // piece are kept. RemoveBeforeBlock may take the block straight
                                // back out for a player pass.
                                if (IsCheckBlockHasColor(slot.m_scrBlock, bIsTBot))
                                {
                                    _listCheckBlock.Add(slot.m_scrBlock);
                                    if (bIsTBot == false)
                                    {
                                        RemoveBeforeBlock(slot.m_scrBlock);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is the first thing met going down the column, so it is the column's
                        // top candidate by default.
                        bCheck = true;
                        // This reads row j - 1 when there is one. In row 0 nothing lies above, so
                        // the block is treated as open from the top.
                        CSlot slotUpper = j > 0 ? SingletonNotCreate<CSlotManager>.Instance.m_slots[i, j - 1] : null;
                        // When the cell above is covered by m_scrBgLayer1, the top block must pass
                        // the same side tests as a deeper block.
                        if (slotUpper != null && slotUpper.m_scrBgLayer1 != null)
                        {
                            if ((IsRoofCheckBlockSide(i - 1, j) || SingletonNotCreate<CSlotManager>.Instance.m_slots[i - 1, j].m_scrBgLayer1 != null) &&
                                (IsRoofCheckBlockSide(i + 1, j) || SingletonNotCreate<CSlotManager>.Instance.m_slots[i + 1, j].m_scrBgLayer1 != null))
                            {
                                if (((IsRoofCheckBlockSide(i - 1, j) == false && SingletonNotCreate<CSlotManager>.Instance.m_slots[i - 1, j].m_scrBgLayer1 != null) ||
                                    (IsRoofCheckBlockSide(i + 1, j) == false && SingletonNotCreate<CSlotManager>.Instance.m_slots[i + 1, j].m_scrBgLayer1 != null)))
                                {
                                    bPileUp = false;
                                }
                                else
                                {
                                    bPileUp = true;
                                }
                            }
                            else if (IsFloorCheckBlock(i - 1, j) || IsFloorCheckBlock(i + 1, j))
                            {
                                if (IsCheckBlockHasColor(slot.m_scrBlock, bIsTBot))
                                {
                                    _listCheckBlock.Add(slot.m_scrBlock);
                                    if (bIsTBot == false)
                                    {
                                        RemoveBeforeBlock(slot.m_scrBlock);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Nothing covers it from above: the top block of the column is always
                            // a candidate.
                            if (IsCheckBlockHasColor(slot.m_scrBlock, bIsTBot))
                            {
                                _listCheckBlock.Add(slot.m_scrBlock);
                                if (bIsTBot == false)
                                {
                                    RemoveBeforeBlock(slot.m_scrBlock);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    ///서라운드 체크
    private void SetSurroundBlock(int nX, int nY, int mY)
    {
        // Marks ordinary, non-block-make cells from row nY down to mY - 1 in one column as
        // surround. Once a non-blocked cell has been passed, the next blocked cell ends the walk.
        // For example, a column of blocked, block, block, blocked from nY marks the two blocks and
        // stops at the second blocked cell.
        bool bIsRoofSide = false;
        for (int i = nY; i < mY; i++)
        {
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true && bIsRoofSide == true)
            {
                return;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == false)
            {
                bIsRoofSide = true;
            }
            if ((int)m_CBlocks[nX, i].m_emColor == 0)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                continue;
            }
            // Colors 1 to 6 are the ordinary block colors. Empty, matching and higher values are
            // skipped without being marked.
            if ((int)m_CBlocks[nX, i].m_emColor < 7)
            {
                if (m_CBlocks[nX, i].m_bIsBlockMake == false)
                {
                    if (m_CBlocks[nX, i].m_bIsSurround == false)
                    {
                        m_CBlocks[nX, i].m_bIsSurround = true;
                    }
                }
                continue;
            }
        }
    }

    /// <summary>
    /// In the neighboring column nX, returns the first visible blocked cell among rows dOilPosY +
    /// 1, dOilPosY and dOilPosY - 1, checked in that order, or -1 when there is none or the column
    /// is off the board.
    /// </summary>
    private int GetSideCantPileUpBlockPosY(int nX, int dOilPosY)
    {
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeX(nX))
        {
            return -1;
        }
        for (int i = dOilPosY + 1; i >= dOilPosY - 1; i--)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, i))
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bOutView == true)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                return i;
            }
        }
        return -1;
    }

    private void SetWideConnectSurroundBlock(int nX, int dOilPosY, int underY, int dir)
    {
        // Marks this column below the blocked cell, down to underY, and then spreads sideways
        // while the next column has a blocked cell within one row. dir 2 spreads both ways, 0 only
        // left and 1 only right. Each step moves one column further, so the recursion ends at a
        // board edge or at a column without such a cell.
        SetSurroundBlock(nX, dOilPosY + 1, underY + 1);
        int nSide = -1;
        switch (dir)
        {
            case 0:
                nSide = GetSideCantPileUpBlockPosY(nX - 1, dOilPosY);
                if (nSide != -1)
                {
                    SetWideConnectSurroundBlock(nX - 1, nSide, underY, 0);
                }
                break;
            case 1:
                nSide = GetSideCantPileUpBlockPosY(nX + 1, dOilPosY);
                if (nSide != -1)
                {
                    SetWideConnectSurroundBlock(nX + 1, nSide, underY, 1);
                }
                break;
            case 2:
                nSide = GetSideCantPileUpBlockPosY(nX - 1, dOilPosY);
                if (nSide != -1)
                {
                    SetWideConnectSurroundBlock(nX - 1, nSide, underY, 0);
                }
                nSide = GetSideCantPileUpBlockPosY(nX + 1, dOilPosY);
                if (nSide != -1)
                {
                    SetWideConnectSurroundBlock(nX + 1, nSide, underY, 1);
                }
                break;
        }
    }

    private void SetSurroundMSideBlock(int nX, int nY)
    {
        // Marks the left, right and upper ordinary neighbors of an object as surround-side, but
        // only when the object has no open empty cell around it. The cell below is never marked.
        if (IsNoEmpty4Direct(nX, nY) == false)
        {
            return;
        }
        int x;
        if (nX - 1 >= 0)
        {
            x = nX - 1;
            if (m_CBlocks[x, nY].m_bOutView == false)
            {
                if (!(m_CBlocks[x, nY].m_emColor == 0 || (int)m_CBlocks[x, nY].m_emColor >= 7))
                {
                    if (m_CBlocks[x, nY].m_bIsBlockMake == false)
                    {
                        m_CBlocks[x, nY].m_bIsSurroundMSide = true;
                    }
                }
            }
        }
        if (nX + 1 < MyGameInfo.mcd_playInfo.m_nBaseX)
        {
            x = nX + 1;
            if (m_CBlocks[x, nY].m_bOutView == false)
            {
                if (!(m_CBlocks[x, nY].m_emColor == 0 || (int)m_CBlocks[x, nY].m_emColor >= 7))
                {
                    if (m_CBlocks[x, nY].m_bIsBlockMake == false)
                    {
                        m_CBlocks[x, nY].m_bIsSurroundMSide = true;
                    }
                }
            }
        }
        int y;
        if (nY - 1 >= 0)
        {
            y = nY - 1;
            if (m_CBlocks[nX, y].m_bOutView == false)
            {
                if (!(m_CBlocks[nX, y].m_emColor == 0 || (int)m_CBlocks[nX, y].m_emColor >= 7))
                {
                    if (m_CBlocks[nX, y].m_bIsBlockMake == false)
                    {
                        m_CBlocks[nX, y].m_bIsSurroundMSide = true;
                    }
                }
            }
        }
    }

    ///칼럼체크
    private bool IsColumnBlock(CBlockInfo block)
    {
        // Needs at least four rows from the block down within the limit: with m_nTypeMaxY 10, a
        // block at row 6 fails because 6 + 3 >= 10.
        if (block.m_nY + 3 >= m_nTypeMaxY)
        {
            return false;
        }
        // Scans rows 0 to y + 3 in columns x - 1 to x + 1, leaving out the block's own column from
        // its row down. Every scanned cell must be blocked or empty non-honey, any out-of-view
        // cell fails, and honey above the block's row fails. For example, a block at row 2 checks
        // rows 0 to 5 beside it and rows 0 to 1 above it.
        for (int i = 0; i <= block.m_nY + 3; i++)
        {
            for (int j = block.m_nX - 1; j <= block.m_nX + 1; j++)
            {
                if (j == block.m_nX)
                {
                    if (i >= block.m_nY)
                    {
                        continue;
                    }
                }
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(j, i))
                {
                    continue;
                }
                if (m_CBlocks[j, i].m_bOutView == true)
                {
                    return false;
                }
                if (i < block.m_nY)
                {
                    if (m_CBlocks[j, i].m_bIsHoneyBear == true)
                    {
                        return false;
                    }
                }
                if (m_CBlocks[j, i].m_bCantPileUpBlock == true)
                {
                    continue;
                }
                // Any ordinary block, matching block or honey in the scanned area means the block
                // is not a lone column.
                if (m_CBlocks[j, i].m_emColor == emBlockColors.emBlockColors_Empty && m_CBlocks[j, i].m_bIsHoneyBear == false)
                {
                    continue;
                }
                return false;
            }
        }
        return true;
    }

    private void SetBlockInfo_ColumnBlock()
    {
        // For each column whose top block stands alone, flags that top block as a column, unless
        // it is on a block-make cell. The other candidates in the same column are flagged as
        // column-under.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            int topBlockY = GetTopBlock_Y(i);
            if (topBlockY < 0)
            {
                continue;
            }
            // GetTopBlock_Y only searches the upper half of the rows, so a column whose first
            // block is lower down is skipped.
            if (IsColumnBlock(m_CBlocks[i, topBlockY]))
            {
                if (m_CBlocks[i, topBlockY].m_bIsBlockMake == false)
                {
                    m_CBlocks[i, topBlockY].m_bIsColumn = true;
                }
                for (int j = 0; j < _listCheckBlock.Count; j++)
                {
                    if (_listCheckBlock[j].m_nX == i)
                    {
                        if (_listCheckBlock[j].m_nY != topBlockY)
                        {
                            m_CBlocks[_listCheckBlock[j].m_nX, _listCheckBlock[j].m_nY].m_bIsColumnUnder = true;
                        }
                    }
                }
            }
        }
    }

    ///클로즈 블록 체크
    private void SetBlockInfo_CloseBlock()
    {
        // Close-block marking only runs when the full board height is in use.
        if (m_nTypeMaxY < MyGameInfo.mcd_playInfo.m_nBaseY)
        {
            return;
        }
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            int topBlockY = GetTopBlock_Y(i);
            if (topBlockY < 0)
            {
                continue;
            }
            // Is4DirectHasDOil is true when no neighbor is both open and checked. Such a top block
            // is skipped, so only a top block with an empty or non-playable open neighbor is
            // tested.
            if (Is4DirectHasDOil(i, topBlockY))
            {
                continue;
            }
            // When both the line above and the line below the top block reach a blocked cell or an
            // edge before an open empty cell, every candidate in the column is flagged close.
            if (GetCloseLine_Upper(i, topBlockY - 1) && GetCloseLine_Under(i, topBlockY + 1))
            {
                for (int j = 0; j < _listCheckBlock.Count; j++)
                {
                    if (_listCheckBlock[j].m_nX == i)
                    {
                        m_CBlocks[_listCheckBlock[j].m_nX, _listCheckBlock[j].m_nY].m_bIsCloseBlock = true;
                    }
                }
            }
        }
    }

    private int GetTopBlock_Y(int x)
    {
        // Searches only rows 0 up to m_nTypeMaxY / 2 - 1, for example rows 0 to 4 for 11 rows. It
        // returns the first honey, matching or ordinary cell, or -1.
        for (int i = 0; i < m_nTypeMaxY / 2; i++)
        {
            if (m_CBlocks[x, i].m_bOutView == true)
            {
                continue;
            }
            if (m_CBlocks[x, i].m_bCantPileUpBlock == true)
            {
                continue;
            }
            if (m_CBlocks[x, i].m_bIsHoneyBear == true)
            {
                return i;
            }
            if ((int)m_CBlocks[x, i].m_emColor == 0)
            {
                continue;
            }
            if (m_CBlocks[x, i].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return i;
            }
            if ((int)m_CBlocks[x, i].m_emColor > 0 && (int)m_CBlocks[x, i].m_emColor < 7)
            {
                return i;
            }
        }
        return -1;
    }

    private bool GetCloseLine_Upper(int nX, int nY)
    {
        // Starting off the board counts as closed. Going up, ordinary and honey cells are passed.
        // A blocked or out-of-view cell, or the top edge, closes the line, and an empty cell with
        // color 0 opens it.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY))
        {
            return true;
        }
        for (int i = nY; i >= 0; i--)
        {
            if ((int)m_CBlocks[nX, i].m_emColor > 0 && (int)m_CBlocks[nX, i].m_emColor < 7)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bIsHoneyBear == true)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                return true;
            }
            if (m_CBlocks[nX, i].m_bOutView == true)
            {
                return true;
            }
            // Cells that are neither ordinary, honey, blocked, out of view nor color 0 are passed
            // without deciding.
            if ((int)m_CBlocks[nX, i].m_emColor == 0)
            {
                return false;
            }
        }
        return true;
    }

    private bool GetCloseLine_Under(int nX, int nY)
    {
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY))
        {
            return true;
        }
        // Same rule as GetCloseLine_Upper, walking down to m_nTypeMaxY, where running out of rows
        // counts as closed.
        for (int i = nY; i < m_nTypeMaxY; i++)
        {
            if ((int)m_CBlocks[nX, i].m_emColor > 0 && (int)m_CBlocks[nX, i].m_emColor < 7)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bIsHoneyBear == true)
            {
                continue;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                return true;
            }
            if (m_CBlocks[nX, i].m_bOutView == true)
            {
                return true;
            }
            if ((int)m_CBlocks[nX, i].m_emColor == 0)
            {
                return false;
            }
        }
        return true;
    }

    private void SetBlockInfo_SpiderWeb()
    {
        // Walks every column from the bottom row up to row 1 and flags visible ordinary blocks
        // whose slot has a spider-web layer1. Cells that are blocked, block-make, honey, ice-only,
        // checked or already flagged are skipped.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            for (int j = m_nTypeMaxY - 1; j >= 1; j--)
            {
                if (m_CBlocks[i, j].m_bOutView == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bCantPileUpBlock == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bIsBlockMake == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bIsHoneyBear == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bOnlyIce == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bChecked == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_emColor == emBlockColors.emBlockColors_MatchingBlock || (int)m_CBlocks[i, j].m_emColor == 0)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bIsSpiderWeb == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bIsSpiderWebUpper == true)
                {
                    continue;
                }
                if ((int)m_CBlocks[i, j].m_emColor > 0 && (int)m_CBlocks[i, j].m_emColor < 7)
                {
                    CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[i, j];
                    if (slot.m_scrBlock != null)
                    {
                        if (slot.m_scrLayer1 != null && slot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                        {
                            m_CBlocks[i, j].m_bIsSpiderWeb = true;
                            // Chains upward from a web, except for a web on the last row. Rows
                            // above a webbed block are flagged as web-upper.
                            if (j < m_nTypeMaxY - 1)
                            {
                                SetBlockInfo_SpiderWebUpper(i, j - 1);
                            }
                            continue;
                        }
                    }
                }
            }
        }
    }

    private void SetBlockInfo_SpiderWebUpper(int x, int y)
    {
        // Flags the cell as web-upper and recurses upward through honey and unwebbed ordinary
        // blocks. It stops at a webbed block, an invalid, blocked, block-make, ice-only, checked
        // or already flagged cell, or the top row, so the depth is at most the number of rows.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return;
        }
        if (m_CBlocks[x, y].m_bOutView == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bCantPileUpBlock == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsBlockMake == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bOnlyIce == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock || (int)m_CBlocks[x, y].m_emColor == 0)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bChecked == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsSpiderWeb == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsSpiderWebUpper == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsHoneyBear == true)
        {
            m_CBlocks[x, y].m_bIsSpiderWebUpper = true;
            SetBlockInfo_SpiderWebUpper(x, y - 1);
            return;
        }
        if ((int)m_CBlocks[x, y].m_emColor > 0 && (int)m_CBlocks[x, y].m_emColor < 7)
        {
            CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
            if (slot.m_scrBlock != null)
            {
                // A second web stops the chain. SetBlockInfo_SpiderWeb flags it and starts its own
                // chain from it.
                if (slot.m_scrLayer1 != null && slot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
                {
                    return;
                }
            }
            m_CBlocks[x, y].m_bIsSpiderWebUpper = true;
            SetBlockInfo_SpiderWebUpper(x, y - 1);
            return;
        }
    }

    private void SetBlockInfo_Surround()
    {
        // For each fruit, each matching-check block, each honey and each bear, marks the
        // surround-side neighbors. When a blocked cell lies above the object, it also marks the
        // column from that cell down to the next blocked cell and spreads sideways.
        if (_listFruitBlock.Count > 0)
        {
            for (int i = 0; i < _listFruitBlock.Count; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_listFruitBlock[i].m_nX, _listFruitBlock[i].m_nY))
                {
                    continue;
                }
                SetSurroundMSideBlock(_listFruitBlock[i].m_nX, _listFruitBlock[i].m_nY);
                // -1 means no visible blocked cell above the object, so only the side marking
                // applies.
                int upperY = GetUpperDoil_PosY(_listFruitBlock[i].m_nX, _listFruitBlock[i].m_nY);
                if (upperY == -1)
                {
                    continue;
                }
                // The lower end of the marked range is the first blocked cell below the object, or
                // the row above an out-of-view cell, or the last row.
                int underY = GetUnderDoil_PosY(_listFruitBlock[i].m_nX, _listFruitBlock[i].m_nY);
                SetWideConnectSurroundBlock(_listFruitBlock[i].m_nX, upperY, underY, 2);
            }
        }

        if (_listMachingCheckBlock.Count > 0)
        {
            for (int i = 0; i < _listMachingCheckBlock.Count; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_listMachingCheckBlock[i].m_nX, _listMachingCheckBlock[i].m_nY))
                {
                    continue;
                }
                SetSurroundMSideBlock(_listMachingCheckBlock[i].m_nX, _listMachingCheckBlock[i].m_nY);
                int upperY = GetUpperDoil_PosY(_listMachingCheckBlock[i].m_nX, _listMachingCheckBlock[i].m_nY);
                if (upperY == -1)
                {
                    continue;
                }
                int underY = GetUnderDoil_PosY(_listMachingCheckBlock[i].m_nX, _listMachingCheckBlock[i].m_nY);
                SetWideConnectSurroundBlock(_listMachingCheckBlock[i].m_nX, upperY, underY, 2);
            }
        }

        if (_listHoneyBearBlock.Count > 0)
        {
            for (int i = 0; i < _listHoneyBearBlock.Count; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(_listHoneyBearBlock[i].m_nX, _listHoneyBearBlock[i].m_nY))
                {
                    continue;
                }
                SetSurroundMSideBlock(_listHoneyBearBlock[i].m_nX, _listHoneyBearBlock[i].m_nY);
                int upperY = GetUpperDoil_PosY(_listHoneyBearBlock[i].m_nX, _listHoneyBearBlock[i].m_nY);
                if (upperY == -1)
                {
                    continue;
                }
                int underY = GetUnderDoil_PosY(_listHoneyBearBlock[i].m_nX, _listHoneyBearBlock[i].m_nY);
                SetWideConnectSurroundBlock(_listHoneyBearBlock[i].m_nX, upperY, underY, 2);
            }
        }

        // Bears come from CSlotManager's live list rather than from a list built here.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 0)
        {
            for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nY))
                {
                    continue;
                }
                SetSurroundMSideBlock(SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nY);
                int upperY = GetUpperDoil_PosY(SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nY);
                if (upperY == -1)
                {
                    continue;
                }
                int underY = GetUnderDoil_PosY(SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nY);
                SetWideConnectSurroundBlock(SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i].m_nX, upperY, underY, 2);
            }
        }
    }

    //물 스테이지용 체크블럭 따로 찾기
    private void SetCheckBlockListInWater()
    {
        // Water candidates are the top ordinary block of each column, found in the upper half of
        // the rows.
        if (m_bIsWaterStage == false)
        {
            return;
        }
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            int topBlockY = GetTopBlock_Y(i);
            if(topBlockY < 0)
            {
                continue;
            }

            if ((int)m_CBlocks[i, topBlockY].m_emColor > 0 && (int)m_CBlocks[i, topBlockY].m_emColor < 7)
            {
                CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[i, topBlockY];
                if (slot.m_scrBlock != null)
                {
                    _listCheckBlock.Add(slot.m_scrBlock);
                }
            }
        }
    }

    //빈공간처리
    private void SetBlockInfo_Ground()
    {
        // Dry stages only: marks the bottom of each column as out of view.
        if (m_bIsWaterStage)
        {
            return;
        }
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            SetGroundBlockInfo(i);
        }
    }

    private void SetGroundBlockInfo(int x)
    {
        // From the last row up, marks cells that are blocked, checked and color 0 as out of view,
        // and stops at the first cell that is not. For example, a column ending in two such cells
        // and then a block marks only those two.
        for (int i = m_nTypeMaxY - 1; i >= 0; i--)
        {
            if (m_CBlocks[x, i].m_bCantPileUpBlock == true && m_CBlocks[x, i].m_bChecked == true && (int)m_CBlocks[x, i].m_emColor == 0)
            {
                m_CBlocks[x, i].m_bOutView = true;
            }
            else
            {
                return;
            }
        }
    }

    //체크블록 추가
    private bool IsRoofCheckBlockSide(int x, int y)
    {
        // A side counts as covered when it is off the board, holds an ordinary or matching block
        // or a bear honey, or has any block, bear or web above it.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return true;
        }
        CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
        if (slot.m_scrBlock != null)
        {
            if (((int)slot.m_scrBlock.BlockColor < 7 && (int)slot.m_scrBlock.BlockColor != 0) || slot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return true;
            }
        }
        if (slot.m_scrHoneyBlock != null)
        {
            if (slot.m_scrHoneyBlock.m_bBear == true)
            {
                return true;
            }
        }
        // Anything above the side cell covers it, even when the cell itself is empty.
        if (IsUpperBlock(x, y))
        {
            return true;
        }
        return false;
    }

    private bool IsFloorCheckBlock(int x, int y)
    {
        // A side is open when it is on the board, holds no ordinary or matching block, has no
        // m_scrBgLayer1, holds no bear honey, and is not the top of a two-deep empty pit.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return false;
        }
        CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
        if (slot.m_scrBlock != null)
        {
            if (((int)slot.m_scrBlock.BlockColor < 7 && (int)slot.m_scrBlock.BlockColor != 0) || slot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return false;
            }
        }
        if (slot.m_scrBgLayer1 != null)
        {
            return false;
        }
        if (slot.m_scrHoneyBlock != null)
        {
            if (slot.m_scrHoneyBlock.m_bBear == true)
            {
                return false;
            }
        }
        // When the next two cells below the side are both empty with a gap under them, the side
        // does not count as open.
        if (IsEmptyUnderBlock(x, y + 1) && IsEmptyUnderBlock(x, y + 2))
        {
            return false;
        }
        return true;
    }

    private bool IsUpperBlock(int nX, int nY)
    {
        // True when any row above nY in the column holds an ordinary or matching block, a bear
        // honey or a spider web.
        for (int i = 0; i < nY; i++)
        {
            CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[nX, i];
            if (slot.m_scrBlock != null)
            {
                if (((int)slot.m_scrBlock.BlockColor < 7 && (int)slot.m_scrBlock.BlockColor != 0) || slot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    return true;
                }
            }
            if (slot.m_scrHoneyBlock != null)
            {
                if (slot.m_scrHoneyBlock.m_bBear == true)
                {
                    return true;
                }
            }
            if (slot.m_scrLayer1 != null && slot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsEmptyUnderBlock(int x, int y)
    {
        // A cell counts as empty-under when it is on the board and within the rows, holds no block
        // or bear, has no web directly above it, and is not sitting on a fully filled stack.
        // Callers pass y of at least 1, and the check reads row y - 1.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return false;
        }
        if (y >= m_nTypeMaxY)
        {
            return false;
        }
        CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y];
        if (slot.m_scrBlock != null)
        {
            if (((int)slot.m_scrBlock.BlockColor < 7 && (int)slot.m_scrBlock.BlockColor != 0) || slot.m_scrBlock.BlockColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return false;
            }
        }
        if (slot.m_scrHoneyBlock != null)
        {
            if (slot.m_scrHoneyBlock.m_bBear == true)
            {
                return false;
            }
        }
        CSlot upperSlot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, y - 1];
        if (upperSlot.m_scrLayer1 != null && upperSlot.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
        {
            return false;
        }

        // When every slot from y down is occupied, the cell is not counted as empty.
        if (IsNoEmptyUnder(x, y))
        {
            return false;
        }

        return true;
    }

    private bool IsNoEmptyUnder(int x, int y)
    {
        // True when every slot from y to the last row holds a bg layer, a block, a block-make or a
        // honey.
        for (int i = y; i < m_nTypeMaxY; i++)
        {
            CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x, i];
            if (slot.m_scrBgLayer1 != null || slot.m_scrBlock != null || slot.m_scrBlockMake != null || slot.m_scrHoneyBlock != null)
            {
                continue;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    private bool IsUnderDOil(int x, int y)
    {
        // True when (x, y) is a visible blocked cell within the rows and the cell below it, if
        // any, has hp of at most 1. Scoring uses it to penalize a weak group sitting on such a
        // cell.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return false;
        }

        if (y >= m_nTypeMaxY)
        {
            return false;
        }

        if (m_CBlocks[x, y].m_bOutView == true)
        {
            return false;
        }

        // A cell below with hp above 1 cancels the result, even when (x, y) itself is blocked.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y + 1) == false)
        {
            if (m_CBlocks[x, y + 1].m_nHp > 1)
            {
                return false;
            }
        }

        if (m_CBlocks[x, y].m_bCantPileUpBlock == true)
        {
            return true;
        }
        return false;
    }

    private bool IsUnderBlockMake(int x, int y)
    {
        // True when (x, y) is a visible block-make cell within the rows. Scoring subtracts 100 for
        // a piece cell sitting on one.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return false;
        }

        if (y >= m_nTypeMaxY)
        {
            return false;
        }

        if (m_CBlocks[x, y].m_bOutView == true)
        {
            return false;
        }

        if (m_CBlocks[x, y].m_bIsBlockMake == true)
        {
            return true;
        }
        return false;
    }

    private bool IsUnderColumnBlock(int x, int y)
    {
        // True when the cell, or the cell below it if the cell is blocked, belongs to a group
        // under 4 effective members that is a column or contains one.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
        {
            return false;
        }

        if (m_CBlocks[x, y].m_bOutView == true)
        {
            return false;
        }

        // A blocked cell is looked through to the cell below it.
        if (m_CBlocks[x, y].m_bCantPileUpBlock == true)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y + 1))
            {
                return false;
            }

            if ((m_CBlocks[x, y + 1].m_nConnectCount - m_CBlocks[x, y + 1].m_nHpblockCount) < 4)
            {
                if (m_CBlocks[x, y + 1].m_bConnectInColumn)
                {
                    return true;
                }
                if (m_CBlocks[x, y + 1].m_bIsColumn)
                {
                    return true;
                }
            }
        }

        if ((m_CBlocks[x, y].m_nConnectCount - m_CBlocks[x, y].m_nHpblockCount) < 4)
        {
            if (m_CBlocks[x, y].m_bConnectInColumn)
            {
                return true;
            }
            if (m_CBlocks[x, y].m_bIsColumn)
            {
                return true;
            }
        }
        return false;
    }

    private int GetUpperDoil_PosY(int nX, int nY)
    {
        // Walks up from the row above nY and returns the first blocked row. It returns -1 at the
        // top edge, at an out-of-view cell, or when none is found.
        for (int i = nY - 1; i >= 0; i--)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, i))
            {
                return -1;
            }
            if (m_CBlocks[nX, i].m_bOutView == true)
            {
                return -1;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                return i;
            }
        }
        return -1;
    }

    private int GetUnderDoil_PosY(int nX, int nY)
    {
        // Walks down from the row below nY and returns the first blocked row. An out-of-view cell
        // gives the row above it, and reaching the limit gives the last row.
        for (int i = nY + 1; i < m_nTypeMaxY; i++)
        {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, i))
            {
                return m_nTypeMaxY - 1;
            }
            if (m_CBlocks[nX, i].m_bOutView == true)
            {
                return i - 1;
            }
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                return i;
            }
        }
        return m_nTypeMaxY - 1;
    }

    private void RemoveBeforeBlock(CBlock block)
    {
        // Takes the block back out of the candidates if it was the previous target or color block.
        if (block == m_beforeAITargetBlock || block == m_beforeColorBlock)
        {
            _listCheckBlock.Remove(block);
        }
    }

    private bool IsCheckBlockHasColor(CBlock block, bool bIsTBot = false)
    {
        // Player passes keep every color. TBot passes keep only colors that occur in the current
        // piece, ListNewBlock.
        if (bIsTBot == false)
        {
            return true;
        }
        for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count; i++)
        {
            if (block.BlockColor == SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor)
            {
                return true;
            }
        }
        return false;
    }

    ////
    //// 스테이지에 없는 색의 체크블록 삭제
    ////
    private void ReMoveCheckBlockNoStageColor()
    {
        // Removes candidates whose color the stage does not use. A candidate with honey on top is
        // kept whatever its color.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            if (m_CBlocks[block.m_nX, block.m_nY].m_bIsHoneyBear == true)
            {
                continue;
            }
            if (IsNoStageColor(block.BlockColor))
            {
                _listCheckBlock.Remove(block);
                // Stepping back after the removal keeps the next candidate from being skipped.
                i--;
            }
        }
    }

    private bool IsNoStageColor(emBlockColors color)
    {
        // True when the color has no in-use entry in listCheckBlockColor. It is also true before
        // CorSetAIColorInit has filled the list.
        for (int i = 0; i < listCheckBlockColor.Count; i++)
        {
            if (listCheckBlockColor[i].m_bUse == true && listCheckBlockColor[i].m_nColorIndex == (int)color)
            {
                return false;
            }
        }
        return true;
    }

    ////
    //// 4방향 둘러싸인 체크블록 삭제
    ////
    private void ReMoveCheckBlock4DirectHasDOil()
    {
        // Drops candidates with no open neighbor. Water stages keep every candidate.
        if (m_bIsWaterStage)
        {
            return;
        }

        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            if (Is4DirectHasDOil(block))
            {
                _listCheckBlock.Remove(block);
                i--;
            }
        }
    }

    private bool Is4DirectHasDOil(CBlock checkBlock)
    {
        // Returns false as soon as one in-range neighbor is both not blocked and checked, which
        // means empty or non-playable. It returns true when every neighbor is a block, honey,
        // blocked or off the board.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(checkBlock.m_nX, checkBlock.m_nY - 1) == false)
        {
            if (m_CBlocks[checkBlock.m_nX, checkBlock.m_nY - 1].m_bCantPileUpBlock == false && m_CBlocks[checkBlock.m_nX, checkBlock.m_nY - 1].m_bChecked == true)
            {
                return false;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(checkBlock.m_nX, checkBlock.m_nY + 1) == false)
        {
            if (m_CBlocks[checkBlock.m_nX, checkBlock.m_nY + 1].m_bCantPileUpBlock == false && m_CBlocks[checkBlock.m_nX, checkBlock.m_nY + 1].m_bChecked == true)
            {
                return false;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(checkBlock.m_nX - 1, checkBlock.m_nY) == false)
        {
            if (m_CBlocks[checkBlock.m_nX - 1, checkBlock.m_nY].m_bCantPileUpBlock == false && m_CBlocks[checkBlock.m_nX - 1, checkBlock.m_nY].m_bChecked == true)
            {
                return false;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(checkBlock.m_nX + 1, checkBlock.m_nY) == false)
        {
            if (m_CBlocks[checkBlock.m_nX + 1, checkBlock.m_nY].m_bCantPileUpBlock == false && m_CBlocks[checkBlock.m_nX + 1, checkBlock.m_nY].m_bChecked == true)
            {
                return false;
            }
        }

        return true;
    }

    private bool Is4DirectHasDOil(int nX, int nY)
    {
        // Same test as the CBlock overload, for a position.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY - 1) == false)
        {
            if (m_CBlocks[nX, nY - 1].m_bCantPileUpBlock == false && m_CBlocks[nX, nY - 1].m_bChecked == true)
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + 1) == false)
        {
            if (m_CBlocks[nX, nY + 1].m_bCantPileUpBlock == false && m_CBlocks[nX, nY + 1].m_bChecked == true)
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX - 1, nY) == false)
        {
            if (m_CBlocks[nX - 1, nY].m_bCantPileUpBlock == false && m_CBlocks[nX - 1, nY].m_bChecked == true)
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX + 1, nY) == false)
        {
            if (m_CBlocks[nX + 1, nY].m_bCantPileUpBlock == false && m_CBlocks[nX + 1, nY].m_bChecked == true)
            {
                return false;
            }
        }
        return true;
    }

    //칼럼 등급 체크
    private bool GetCheckColumnBlock()
    {
        // Column tier of the ladder. A column top whose group passes IsBlockLink (here called with
        // bIsTBot false, so the bar is 2) is taken at once.
        int maxCount = 0;
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bIsColumn == true)
            {
                if (IsBlockLink(infoBlock, false, false, true))
                {
                    _curBlock = block;
                    return true;
                }
                // With the full height in use, a column cell also flagged column-under competes by
                // group size, and ties go to the lower row.
                if (m_nTypeMaxY == MyGameInfo.mcd_playInfo.m_nBaseY)
                {
                    if (infoBlock.m_bIsColumnUnder == true)
                    {
                        if (_curBlock == null)
                        {
                            _curBlock = block;
                            maxCount = infoBlock.m_nConnectCount;
                        }
                        else if (maxCount < infoBlock.m_nConnectCount)
                        {
                            _curBlock = block;
                            maxCount = infoBlock.m_nConnectCount;
                        }
                        else if (maxCount == infoBlock.m_nConnectCount && _curBlock.m_nY < infoBlock.m_nY)
                        {
                            _curBlock = block;
                        }
                    }
                }
            }
        }
        // _curBlock is null when this tier starts, because the ladder returns on any earlier
        // result, so a non-null value comes from this tier.
        if (_curBlock != null)
        {
            return true;
        }
        return false;
    }

    //배공개인지 체크
    private bool IsBlockLink(CBlockInfo infoBlock, bool bIsTBot, bool bIsFly, bool bIsColumn = false)
    {
        // Decides whether a group is big enough, using effective size (connect count minus hp
        // blocks). Player passes need 4 for "fly" and 2 otherwise. For example, a group of 5 with
        // 2 hp blocks has 3 effective members, so it passes the 2 bar but not the 4 bar.
        if (bIsTBot == false)
        {
            if (bIsFly == true)
            {
                return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 4 ? true : false;
            }
            else
            {
                return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 2 ? true : false;
            }
        }
        // TBot with layout 0: groups matching the piece's first color need 3 for fly, 2 for a
        // column and 1 otherwise. Other colors need 5 for fly and 3 otherwise.
        if (m_nBlockShapeType_Now == 0)
        {
            if (infoBlock.m_emColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0)
            {
                if (bIsFly == true)
                {
                    return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 3 ? true : false;
                }
                else
                {
                    if(bIsColumn == true)
                    {
                        return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 2 ? true : false;
                    }                    
                    return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 1 ? true : false;
                }
            }
            else
            {
                if (bIsFly == true)
                {
                    return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 5 ? true : false;
                }
                else
                {
                    return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 3 ? true : false;
                }
            }
        }
        else
        {
            // TBot with any other layout uses the player thresholds, 4 and 2.
            if (bIsFly == true)
            {
                return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 4 ? true : false;
            }
            else
            {
                return (infoBlock.m_nConnectCount - infoBlock.m_nHpblockCount) >= 2 ? true : false;
            }
        }
    }

    private bool IsAlreadyAddBlock(CBlockInfo addblock)
    {
        // Compares references, so two distinct cells with equal contents do not count as the same.
        for (int i = 0; i < _callblock.Count; i++)
        {
            CBlockInfo block = _callblock[i];
            if (block == addblock)
            {
                return true;
            }
        }
        return false;
    }

    ////
    //// 4방향 연결된 블록 체크
    ////
    private bool CheckConnectBlock4Direct()
    {
        // One step of the flood fill: takes the head of _callblock, counts it, marks it checked,
        // queues unchecked same-color non-block-make neighbors, and returns true only when the
        // queue is empty.
        if (_callblock.Count < 1)
        {
            return true;
        }
        // The queue holds no duplicates, so removing this block at the end takes out this head
        // entry.
        CBlockInfo block = _callblock[0];
        _calculateCount++;
        _calculateblock.Add(block);
        block.m_bChecked = true;

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(block.m_nX, block.m_nY - 1) == false)
        {
            // A neighbor is queued only when the current cell has hp 1. A cell with hp above 1 is
            // counted but does not grow the group.
            if (m_CBlocks[block.m_nX, block.m_nY - 1].m_bChecked == false && m_CBlocks[block.m_nX, block.m_nY - 1].m_emColor == block.m_emColor && m_CBlocks[block.m_nX, block.m_nY - 1].m_bIsBlockMake == false && IsAlreadyAddBlock(m_CBlocks[block.m_nX, block.m_nY - 1]) == false && block.m_nHp == 1)
            {
                _callblock.Add(m_CBlocks[block.m_nX, block.m_nY - 1]);
            }
            // A honey neighbor marks the whole group as touching honey, even though honey never
            // joins a group.
            if (m_CBlocks[block.m_nX, block.m_nY - 1].m_bIsHoneyBear == true)
            {
                _calculateHoneyBear = true;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(block.m_nX, block.m_nY + 1) == false)
        {
            if (m_CBlocks[block.m_nX, block.m_nY + 1].m_bChecked == false && m_CBlocks[block.m_nX, block.m_nY + 1].m_emColor == block.m_emColor && m_CBlocks[block.m_nX, block.m_nY + 1].m_bIsBlockMake == false && IsAlreadyAddBlock(m_CBlocks[block.m_nX, block.m_nY + 1]) == false && block.m_nHp == 1)
            {
                _callblock.Add(m_CBlocks[block.m_nX, block.m_nY + 1]);
            }
            if (m_CBlocks[block.m_nX, block.m_nY + 1].m_bIsHoneyBear == true)
            {
                _calculateHoneyBear = true;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(block.m_nX - 1, block.m_nY) == false)
        {
            if (m_CBlocks[block.m_nX - 1, block.m_nY].m_bChecked == false && m_CBlocks[block.m_nX - 1, block.m_nY].m_emColor == block.m_emColor && m_CBlocks[block.m_nX - 1, block.m_nY].m_bIsBlockMake == false && IsAlreadyAddBlock(m_CBlocks[block.m_nX - 1, block.m_nY]) == false && block.m_nHp == 1)
            {
                _callblock.Add(m_CBlocks[block.m_nX - 1, block.m_nY]);
            }
            if (m_CBlocks[block.m_nX - 1, block.m_nY].m_bIsHoneyBear == true)
            {
                _calculateHoneyBear = true;
            }
        }

        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(block.m_nX + 1, block.m_nY) == false)
        {
            if (m_CBlocks[block.m_nX + 1, block.m_nY].m_bChecked == false && m_CBlocks[block.m_nX + 1, block.m_nY].m_emColor == block.m_emColor && m_CBlocks[block.m_nX + 1, block.m_nY].m_bIsBlockMake == false && IsAlreadyAddBlock(m_CBlocks[block.m_nX + 1, block.m_nY]) == false && block.m_nHp == 1)
            {
                _callblock.Add(m_CBlocks[block.m_nX + 1, block.m_nY]);
            }
            if (m_CBlocks[block.m_nX + 1, block.m_nY].m_bIsHoneyBear == true)
            {
                _calculateHoneyBear = true;
            }
        }

        // Mission flags from the cell itself count only when its hp is under 3. The structural
        // flags below count at any hp.
        if (block.m_nHp < 3)
        {
            if (block.m_bIsBall)
            {
                _calculateFruit = true;
            }
            if (block.m_bIsFish)
            {
                _calculateFish = true;
            }
            if (block.m_bEscapeBear)
            {
                _calculateEscapeBear = true;
            }
            if (block.m_bMachingBear)
            {
                _calculateMachingBear = true;
            }
            if (block.m_bIsSurroundMSide)
            {
                _calculateSurroundMSide = true;
            }
        }

        if (block.m_bIsColumn)
        {
            _calculateColumn = true;
        }
        if (block.m_bIsColumnUnder)
        {
            _calculateColumnUnder = true;
        }
        if (block.m_bIsSurround)
        {
            _calculateSurround = true;
        }
        if (block.m_bIsSpiderWeb)
        {
            _calculateSpiderWeb = true;
        }
        if (block.m_bIsSpiderWebUpper)
        {
            _calculateSpiderWebUpper = true;
        }
        if (block.m_bIsCloseBlock)
        {
            _calculateCloseBlock = true;
        }
        // Members with hp above 1 are tallied, so rules can use the group size without them.
        if (block.m_nHp > 1)
        {
            _calculateHpBlockCount++;
        }
        _callblock.Remove(block);
        return false;
    }

    ////
    //// 4방향 연결된 블록 초기화
    ////
    public void SetConnectBlockInfo(int x, int y)
    {
        // Computes one group from (x, y) and writes the result into every member. Cells that are
        // checked, out of view, matching, color 0, honey or block-make are not used as start
        // points. Because members stay checked, later calls on the same group return here, until
        // ConnectBlockResetInit clears them.
        if (m_CBlocks[x, y].m_bChecked == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bOutView == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
        {
            return;
        }
        if ((int)m_CBlocks[x, y].m_emColor == 0)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsHoneyBear == true)
        {
            return;
        }
        if (m_CBlocks[x, y].m_bIsBlockMake == true)
        {
            return;
        }
        // Each group gets fresh accumulators, so results never mix between groups.
        _calculateCount = 0;
        _calculateFruit = false;
        _calculateFish = false;
        _calculateEscapeBear = false;
        _calculateMachingBear = false;
        _calculateSpiderWeb = false;
        _calculateSpiderWebUpper = false;
        _calculateHoneyBear = false;
        _calculateColumn = false;
        _calculateColumnUnder = false;
        _calculateSurround = false;
        _calculateSurroundMSide = false;
        _calculateCloseBlock = false;
        _calculateHpBlockCount = 0;
        _calculateblock.Clear();
        _callblock.Clear();
        _callblock.Add(m_CBlocks[x, y]);
        bool bIsEnd = false;
        // Runs the flood fill until the queue is empty.
        while (bIsEnd == false)
        {
            bIsEnd = CheckConnectBlock4Direct();
        }
        for (int i = 0; i < _calculateblock.Count; i++)
        {
            CBlockInfo block = _calculateblock[i];
            block.m_nConnectCount = _calculateCount;
            block.m_nHpblockCount = _calculateHpBlockCount;
            block.m_bConnectInFruit = _calculateFruit;
            block.m_bConnectInFish = _calculateFish;
            block.m_bConnectInEscapeBear = _calculateEscapeBear;
            block.m_bConnectInMachingBear = _calculateMachingBear;
            block.m_bConnectInSpiderWeb = _calculateSpiderWeb;
            block.m_bConnectInSpiderWebUpper = _calculateSpiderWebUpper;
            block.m_bConnectInHoneyBear = _calculateHoneyBear;
            block.m_bConnectInColumn = _calculateColumn;
            block.m_bConnectInColumnUnder = _calculateColumnUnder;
            block.m_bConnectInSurround = _calculateSurround;
            block.m_bConnectInSurroundMSide = _calculateSurroundMSide;
            block.m_bConnectInCloseBlock = _calculateCloseBlock;
            block.m_bConnectInHpBlock = false;
            // Flags a group that reaches 4 only thanks to its hp blocks. For example, 5 members
            // with 2 hp blocks gives 5 - 2 = 3, which is under 4, so the flag is set.
            if (_calculateCount >= 4 && _calculateHpBlockCount > 0 && (_calculateCount - _calculateHpBlockCount) < 4)
            {
                block.m_bConnectInHpBlock = true;
            }
        }
    }

    /// <summary>
    /// Computes the group of every candidate. A candidate whose group an earlier candidate already
    /// filled is skipped.
    /// </summary>
    private void CallConnectBlockInfo()
    {
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            SetConnectBlockInfo(block.m_nX, block.m_nY);
        }
    }

    public void SetCurBlock(CBlock block)
    {
        // Keeps the better of the stored and the new block: the larger group wins. On a tie a
        // non-water stage prefers the larger y (lower row) and a water stage the smaller y, the
        // reverse of SetTmpColorBlock.
        if (_curBlock == null)
        {
            _curBlock = block;
        }
        else if (m_CBlocks[block.m_nX, block.m_nY].m_nConnectCount > m_CBlocks[_curBlock.m_nX, _curBlock.m_nY].m_nConnectCount)
        {
            _curBlock = block;
        }
        else if (m_CBlocks[block.m_nX, block.m_nY].m_nConnectCount == m_CBlocks[_curBlock.m_nX, _curBlock.m_nY].m_nConnectCount)
        {
            if (m_bIsWaterStage == false)
            {
                _curBlock = m_CBlocks[block.m_nX, block.m_nY].m_nY > m_CBlocks[_curBlock.m_nX, _curBlock.m_nY].m_nY ? block : _curBlock;
            }
            else
            {
                _curBlock = m_CBlocks[block.m_nX, block.m_nY].m_nY < m_CBlocks[_curBlock.m_nX, _curBlock.m_nY].m_nY ? block : _curBlock;
            }
        }
    }

    private void SetLastBlockInfo()
    {
        // Player fallback when no rule picked a target: the best of all candidates by group size.
        if (_curBlock == null)
        {
            for (int i = 0; i < _listCheckBlock.Count; i++)
            {
                CBlock block = _listCheckBlock[i];
                SetCurBlock(block);
            }
        }
    }

    //도망블록 체크
    private void SetEscapeBearInfo()
    {
        // Flags cells inside each bear's footprint as escape-bear cells. Only unchecked,
        // unblocked, visible cells that are not matching are flagged, when they are ice-only,
        // honey or ordinary.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count < 1)
        {
            return;
        }
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count; i++)
        {
            CBear obj = SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i];
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(obj.m_nX, obj.m_nY))
            {
                continue;
            }
            // Footprint width and height come from the bear type, with 1x1 for other types.
            int bearWidth = 1;
            int bearHegiht = 1;
            switch (obj.m_emBearType)
            {
                case emBearType.emBearType1x2:
                    bearHegiht = 2;
                    break;
                case emBearType.emBearType2x1:
                    bearWidth = 2;
                    break;
                case emBearType.emBearType2x4:
                    bearWidth = 2;
                    bearHegiht = 4;
                    break;
                case emBearType.emBearType4x2:
                    bearWidth = 4;
                    bearHegiht = 2;
                    break;
                case emBearType.emBearType3x6:
                    bearWidth = 3;
                    bearHegiht = 6;
                    break;
                case emBearType.emBearType6x3:
                    bearWidth = 6;
                    bearHegiht = 3;
                    break;
            }

            // After taking 1 off and adding it back, mX and mY are the exclusive ends, clipped to
            // the board width and m_nTypeMaxY. For example, a 2x4 bear at (3, 5) with m_nTypeMaxY
            // 8 covers x 3 to 4 and y 5 to 7.
            bearWidth -= 1;
            bearHegiht -= 1;

            int mX = obj.m_nX + (bearWidth + 1) <= MyGameInfo.mcd_playInfo.m_nBaseX ? (obj.m_nX + (bearWidth + 1)) : MyGameInfo.mcd_playInfo.m_nBaseX;
            int mY = obj.m_nY + (bearHegiht + 1) <= m_nTypeMaxY ? (obj.m_nY + (bearHegiht + 1)) : m_nTypeMaxY;
            for (int x = obj.m_nX; x < mX; x++)
            {
                for (int y = obj.m_nY; y < mY; y++)
                {
                    if (m_CBlocks[x, y].m_bChecked == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[x, y].m_bCantPileUpBlock == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[x, y].m_bOutView == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_Empty && m_CBlocks[x, y].m_bIsHoneyBear == false)
                    {
                        continue;
                    }
                    if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                    {
                        continue;
                    }
                    if (m_CBlocks[x, y].m_bOnlyIce == true)
                    {
                        m_CBlocks[x, y].m_bEscapeBear = true;
                    }
                    if (m_CBlocks[x, y].m_bIsHoneyBear == true)
                    {
                        m_CBlocks[x, y].m_bEscapeBear = true;
                    }
                    if ((int)m_CBlocks[x, y].m_emColor != 0 && (int)m_CBlocks[x, y].m_emColor < 7)
                    {
                        m_CBlocks[x, y].m_bEscapeBear = true;
                    }
                }
            }
        }
    }

    private void SetMachingBearInfo()
    {
        // For each matching block, flags the ordinary cells in its column as maching-bear cells
        // and lists their live blocks. Water stages scan upward from the row above the matching
        // block, and dry stages scan downward from its row.
        if (_listMachingBlock.Count < 1)
        {
            return;
        }
        for (int i = 0; i < _listMachingBlock.Count; i++)
        {
            CBlock obj = _listMachingBlock[i];
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(obj.m_nX, obj.m_nY))
            {
                continue;
            }
            // The water scan skips honey cells. The dry scan below also skips empty non-honey
            // cells, and skips honey cells.
            if (m_bIsWaterStage)
            {
                for (int y = obj.m_nY - 1; y >= 0; y--)
                {
                    if (m_CBlocks[obj.m_nX, y].m_bChecked == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bCantPileUpBlock == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bOutView == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_emColor == emBlockColors.emBlockColors_Empty)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bIsHoneyBear == true)
                    {
                        continue;
                    }
                    if ((int)m_CBlocks[obj.m_nX, y].m_emColor != 0 && (int)m_CBlocks[obj.m_nX, y].m_emColor < 7)
                    {
                        m_CBlocks[obj.m_nX, y].m_bMachingBear = true;
                        CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[obj.m_nX, y];
                        if (slot.m_scrBlock != null)
                        {
                            _listMachingCheckBlock.Add(slot.m_scrBlock);
                        }
                    }
                }
            }
            else
            {
                for (int y = obj.m_nY; y < m_nTypeMaxY; y++)
                {
                    if (m_CBlocks[obj.m_nX, y].m_bChecked == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bCantPileUpBlock == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bOutView == true)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_emColor == emBlockColors.emBlockColors_Empty && m_CBlocks[obj.m_nX, y].m_bIsHoneyBear == false)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                    {
                        continue;
                    }
                    if (m_CBlocks[obj.m_nX, y].m_bIsHoneyBear == true)
                    {
                        continue;
                    }
                    if ((int)m_CBlocks[obj.m_nX, y].m_emColor != 0 && (int)m_CBlocks[obj.m_nX, y].m_emColor < 7)
                    {
                        m_CBlocks[obj.m_nX, y].m_bMachingBear = true;
                        CSlot slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[obj.m_nX, y];
                        if (slot.m_scrBlock != null)
                        {
                            _listMachingCheckBlock.Add(slot.m_scrBlock);
                        }
                    }
                }
            }
        }
    }

    //탑 후룻 체크
    private bool IsTopConnectFruit(CBlock block, bool bIsTBot)
    {
        // Player passes: true when the block is within one column of any fruit, at any row. TBot
        // passes also need the fruit at the block's row or up to two rows above it.
        if (_listFruitBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listFruitBlock.Count; i++)
        {
            CBlock obj = _listFruitBlock[i];
            if (bIsTBot == false)
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX)
                {
                    return true;
                }
            }
            else
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 2))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //인접한 후룻 체크
    private bool IsNearFruit(CBlock block)
    {
        // True when a fruit is within one column and at the block's row or the row above.
        if (_listFruitBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listFruitBlock.Count; i++)
        {
            CBlock obj = _listFruitBlock[i];
            if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 1))
            {
                return true;
            }
        }
        return false;
    }

    //탑 물고기 체크
    private bool IsTopConnectFish(CBlock block, bool bIsTBot)
    {
        // Same column-and-row rule as IsTopConnectFruit, applied to fish blocks.
        if (_listFishBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listFishBlock.Count; i++)
        {
            CBlock obj = _listFishBlock[i];
            if (bIsTBot == false)
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX)
                {
                    return true;
                }
            }
            else
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 2))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //인접한 물고기
    private bool IsNearFish(CBlock block)
    {
        // Same rule as IsNearFruit, applied to fish blocks.
        if (_listFishBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listFishBlock.Count; i++)
        {
            CBlock obj = _listFishBlock[i];
            if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 1))
            {
                return true;
            }
        }
        return false;
    }

    //인접한 매칭 블록 체크
    private bool IsNearMaching(CBlock block)
    {
        // Same rule as IsNearFruit, applied to the blocks SetMachingBearInfo listed.
        if (_listMachingCheckBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listMachingCheckBlock.Count; i++)
        {
            CBlock obj = _listMachingCheckBlock[i];
            if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 1))
            {
                return true;
            }
        }
        return false;
    }

    //탑 도망블록 체크
    private bool IsTopEscapeBear(CBlock block)
    {
        // True when the block's column lies between one column left of a bear and mX. For example,
        // a 2x1 bear at x 4 gives mX 6, which covers columns 3 to 6.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count; i++)
        {
            CBear obj = SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i];
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(obj.m_nX, obj.m_nY))
            {
                continue;
            }
            int bearWidth = 1;
            switch (obj.m_emBearType)
            {
                case emBearType.emBearType2x1:
                    bearWidth = 2;
                    break;
                case emBearType.emBearType2x4:
                    bearWidth = 2;
                    break;
                case emBearType.emBearType4x2:
                    bearWidth = 4;
                    break;
                case emBearType.emBearType3x6:
                    bearWidth = 3;
                    break;
                case emBearType.emBearType6x3:
                    bearWidth = 6;
                    break;
            }

            bearWidth -= 1;

            int mX = obj.m_nX + (bearWidth + 1) <= MyGameInfo.mcd_playInfo.m_nBaseX ? (obj.m_nX + (bearWidth + 1)) : MyGameInfo.mcd_playInfo.m_nBaseX;
            if (block.m_nX >= (obj.m_nX - 1) && block.m_nX <= mX)
            {
                return true;
            }
        }
        return false;
    }

    //탑 허니 체크
    private bool IsTopConnectHoneyBear(CBlock block, bool bIsTBot)
    {
        // Same column-and-row rule as IsTopConnectFruit, applied to honey cells.
        if (_listHoneyBearBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listHoneyBearBlock.Count; i++)
        {
            CHoneyBlock obj = _listHoneyBearBlock[i];
            if (bIsTBot == false)
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX)
                {
                    return true;
                }
            }
            else
            {
                if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 2))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //인접한 허니 체크
    private bool IsNearHoneyBear(CBlock block)
    {
        // Same rule as IsNearFruit, applied to honey cells.
        if (_listHoneyBearBlock.Count < 1)
        {
            return false;
        }
        for (int i = 0; i < _listHoneyBearBlock.Count; i++)
        {
            CHoneyBlock obj = _listHoneyBearBlock[i];
            if ((obj.m_nX - 1) <= block.m_nX && (obj.m_nX + 1) >= block.m_nX && obj.m_nY <= block.m_nY && obj.m_nY >= (block.m_nY - 1))
            {
                return true;
            }
        }
        return false;
    }

    //AI버전 프로세스
    public void AIHelperTargetProc(bool bIsTBot = false)
    {
        // Builds the snapshot and the candidates. In water, candidates come from the top blocks,
        // and the dry bottom is marked out of view.
        SetBlockInfo(bIsTBot);
        SetCheckBlockListInWater();
        SetBlockInfo_Ground();

        // Color filtering runs before the neighbor filter. Both must finish before the markers and
        // groups are computed.
        ReMoveCheckBlockNoStageColor();

        ReMoveCheckBlock4DirectHasDOil();

        // A TBot pass with no candidates returns with a null result and does not run the rest.
        if (bIsTBot == true)
        {
            if (_listCheckBlock.Count == 0)
            {
                _curBlock = null;
                return;
            }
        }

        // Bear and matching-bear flags must exist before SetBlockInfo_Surround, which reads
        // _listMachingCheckBlock.
        SetEscapeBearInfo();
        SetMachingBearInfo();
        if (m_bIsWaterStage == false)
        {
            SetBlockInfo_Surround();
            SetBlockInfo_SpiderWeb();
            SetBlockInfo_ColumnBlock();
            SetBlockInfo_CloseBlock();
        }

        // Groups are computed only after every marker is set, because the flood fill copies
        // markers into group flags.
        CallConnectBlockInfo();

        // Water stages also fill the groups of fruit and fish cells from the row above the water
        // start, and then use the water ladder.
        if (m_bIsWaterStage)
        {
            CallConnectBlockInfoInWater();
            SetMissionBlockInfoInWater();
        }
        else
        {
            SetMissionBlockInfo(bIsTBot);
        }

        // A TBot pass hands its result over without the fallback, so it may be null.
        if (bIsTBot)
        {
            SingletonNotCreate<CTBotManager>.Instance.m_curAIMachineTargetBlock = _curBlock;
            return;
        }
        // The player fallback fills in a target if the ladder found none.
        SetLastBlockInfo();
        m_curAITargetBlock = _curBlock;
    }

    private void CallConnectBlockInfoInWater()
    {
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            // Fills groups for every fruit and fish cell from the row above the water start down
            // to the limit.
            for (int j = MyGameInfo.mcd_playInfo.m_nWaterStartY - 1; j < m_nTypeMaxY; j++)
            {
                if (m_CBlocks[i, j].m_bIsBall || m_CBlocks[i, j].m_bIsFish)
                {
                    SetConnectBlockInfo(i, j);
                }
            }
        }
    }

    public void SetMissionBlockInfoInWater()
    {
        // Visits rows top-down and columns left to right. In each column with a mission cell it
        // ranks that column's candidates through SetCurBlock, and it does not stop early, so later
        // columns can replace earlier picks.
        for (int i = 0; i < m_nTypeMaxY; i++)
        {
            for (int j = 0; j < MyGameInfo.mcd_playInfo.m_nBaseX; j++)
            {
                if (m_CBlocks[j, i].m_bIsBall || m_CBlocks[j, i].m_bIsFish || m_CBlocks[j, i].m_bMachingBear || m_CBlocks[j, i].m_bEscapeBear || m_CBlocks[j, i].m_bConnectInFruit || m_CBlocks[j, i].m_bConnectInFruit || m_CBlocks[j, i].m_bConnectInMachingBear || m_CBlocks[j, i].m_bConnectInEscapeBear)
                {
                    // A maching-bear cell whose column has a matching block just above the water
                    // start takes the block at the water start row directly. SetCurBlock below may
                    // still replace it.
                    if (m_CBlocks[j, i].m_bMachingBear)
                    {
                        if (m_CBlocks[j, MyGameInfo.mcd_playInfo.m_nWaterStartY - 1].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                        {
                            _curBlock = SingletonNotCreate<CSlotManager>.Instance.m_slots[j, MyGameInfo.mcd_playInfo.m_nWaterStartY].m_scrBlock;
                        }
                    }
                    for (int k = 0; k < _listCheckBlock.Count; k++)
                    {
                        CBlock block = _listCheckBlock[k];
                        if (block.m_nX == j)
                        {
                            SetCurBlock(block);
                        }
                    }
                }
            }
        }
    }

    public void SetMissionBlockInfo(bool bIsTBot = false)
    {
        // Priority ladder. Each tier scans every candidate, keeps the best through SetCurBlock,
        // and returns at the first tier that yields one. This first tier takes groups that pass
        // IsBlockLink and contain a fruit.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInFruit)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        // Escape-bear groups come next, for player passes only.
        if (bIsTBot == false)
        {
            for (int i = 0; i < _listCheckBlock.Count; i++)
            {
                CBlock block = _listCheckBlock[i];
                CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
                if (IsBlockLink(infoBlock, bIsTBot, false, false))
                {
                    if (infoBlock.m_bConnectInEscapeBear)
                    {
                        SetCurBlock(block);
                    }
                }
            }
            if (_curBlock != null)
            {
                return;
            }
        }

        // Then groups containing a maching-bear cell, then fish, then honey, each needing
        // IsBlockLink.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInMachingBear)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInFish)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInHoneyBear)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        // Then any group big enough for the "fly" bar, 4 effective members for a player pass.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, true, false))
            {
                SetCurBlock(block);

            }
        }
        if (_curBlock != null)
        {
            return;
        }
        // TBot passes stop here. The tiers below always run with bIsTBot false.
        if (bIsTBot == true)
        {
            return;
        }


        if (GetCheckColumnBlock())
        {
            return;
        }

        // After the column tier, linked groups touching a surround side and then linked surround
        // groups.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInSurroundMSide)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (infoBlock.m_bConnectInSurround)
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        // From here the group-size bar is dropped: fruit, matching, fish, honey, surround side,
        // close, then spider-web groups of any size.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInFruit)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInMachingBear)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInFish)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInHoneyBear)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInSurroundMSide)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInCloseBlock)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (infoBlock.m_bConnectInSpiderWeb || infoBlock.m_bConnectInSpiderWebUpper)
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        // Then linked candidates near the tops of objects. bIsTBot is false here, so
        // IsTopConnectFruit and the others use the column-only test.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (IsTopConnectFruit(block, bIsTBot))
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (IsTopEscapeBear(block))
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (IsTopConnectFish(block, bIsTBot))
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            CBlockInfo infoBlock = m_CBlocks[block.m_nX, block.m_nY];
            if (IsBlockLink(infoBlock, bIsTBot, false, false))
            {
                if (IsTopConnectHoneyBear(block, bIsTBot))
                {
                    SetCurBlock(block);
                }
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        // Then any candidate right beside a fruit, fish, matching-check block or honey, without
        // the size bar.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            if (IsNearFruit(block) || IsNearFish(block) || IsNearMaching(block) || IsNearHoneyBear(block))
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }

        // Last tier: any candidate within one column of a fruit, fish or honey. If this fails too,
        // SetLastBlockInfo picks a target for a player pass.
        for (int i = 0; i < _listCheckBlock.Count; i++)
        {
            CBlock block = _listCheckBlock[i];
            if (IsTopConnectFruit(block, false) || IsTopConnectFish(block, false) || IsTopConnectHoneyBear(block, false))
            {
                SetCurBlock(block);
            }
        }
        if (_curBlock != null)
        {
            return;
        }
    }

    //커넥트 블록 카운트 구할때 초기화 문제로 인한 리셋
    private void ConnectBlockResetInit()
    {
        // Clears the checked flag and group results on every playable cell within the rows, so a
        // new drop simulation can flood-fill the board again. Marker flags from the last target
        // pass are kept. Non-playable cells stay checked, so the flood fill still stops at them.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; i++)
        {
            for (int j = 0; j < m_nTypeMaxY; j++)
            {
                if (m_CBlocks[i, j].m_bCantPileUpBlock == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bOutView == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_bIsBlockMake == true)
                {
                    continue;
                }
                if (m_CBlocks[i, j].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    continue;
                }
                if ((int)m_CBlocks[i, j].m_emColor > 6)
                {
                    continue;
                }
                // Empty cells with honey on top are reset too.
                if ((int)m_CBlocks[i, j].m_emColor == 0 && m_CBlocks[i, j].m_bIsHoneyBear == false)
                {
                    continue;
                }

                m_CBlocks[i, j].m_bChecked = false;
                m_CBlocks[i, j].m_bConnectInFish = false;
                m_CBlocks[i, j].m_bConnectInFruit = false;
                m_CBlocks[i, j].m_bConnectInEscapeBear = false;
                m_CBlocks[i, j].m_bConnectInMachingBear = false;
                m_CBlocks[i, j].m_bConnectInSpiderWeb = false;
                m_CBlocks[i, j].m_bConnectInSpiderWebUpper = false;
                m_CBlocks[i, j].m_bConnectInHoneyBear = false;
                m_CBlocks[i, j].m_bConnectInColumn = false;
                m_CBlocks[i, j].m_bConnectInColumnUnder = false;
                m_CBlocks[i, j].m_bConnectInSurround = false;
                m_CBlocks[i, j].m_bConnectInSurroundMSide = false;
                m_CBlocks[i, j].m_bConnectInCloseBlock = false;
                m_CBlocks[i, j].m_bConnectInHpBlock = false;
                m_CBlocks[i, j].m_nConnectCount = 0;
                m_CBlocks[i, j].m_nHpblockCount = 0;
            }
        }
    }

    private void ConnectBlockWaterInit()
    {
        // Marks both overflow slots of both columns as empty before a water push.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                _wBlockInfo[i, j].m_nX = -1;
            }
        }
        _listWBlockInfo.Clear();
    }

    private int GetWaterDownY(int nX, int nY)
    {
        // Returns the first unblocked row at or below nY, or m_nTypeMaxY when there is none.
        if (nY >= m_nTypeMaxY)
        {
            return m_nTypeMaxY;
        }
        for (int i = nY; i < m_nTypeMaxY; i++)
        {
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                continue;
            }
            return i;
        }
        return m_nTypeMaxY;
    }

    private int GetWaterUpY(int nX, int nY)
    {
        // Returns the first unblocked row from nY up to row 1, or 0 when none is found or nY is at
        // most 0.
        if (nY <= 0)
        {
            return 0;
        }
        for (int i = nY; i > 0; i--)
        {
            if (m_CBlocks[nX, i].m_bCantPileUpBlock == true)
            {
                continue;
            }
            return i;
        }
        return 0;
    }

    private void ConnectBlockPush(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Makes room for the piece in a water stage. Each pass moves every occupied cell of the
        // two piece columns down to the next unblocked row, working from the bottom up so each
        // destination has already been vacated. The outer loop runs the pass twice.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                // The two columns come from the first two entries of listDownBlockInfo.
                int nX = listDownBlockInfo[j].nX;
                for (int k = m_nTypeMaxY - 1; k >= 0; k--)
                {
                    if ((int)m_CBlocks[nX, k].m_emColor > 0)
                    {
                        // nY is m_nTypeMaxY when no unblocked row remains below, and the cell then
                        // goes into the overflow buffer.
                        int nY = GetWaterDownY(nX, k + 1);
                        if (nY == m_nTypeMaxY)
                        {
                            if (_wBlockInfo[j, 0].m_nX == -1)
                            {
                                _wBlockInfo[j, 0].CopyData(m_CBlocks[nX, k]);
                                _wBlockInfo[j, 0].m_nY = m_nTypeMaxY;
                            }
                            else
                            {
                                // A second overflow pushes the first one a row deeper into slot 1,
                                // so each column holds at most two overflow cells.
                                _wBlockInfo[j, 1].CopyData(_wBlockInfo[j, 0]);
                                _wBlockInfo[j, 1].m_nY = m_nTypeMaxY + 1;

                                _wBlockInfo[j, 0].CopyData(m_CBlocks[nX, k]);
                                _wBlockInfo[j, 0].m_nY = m_nTypeMaxY;
                            }
                        }
                        else
                        {
                            // Otherwise the cell moves down inside the grid, and the copy's row is
                            // corrected.
                            m_CBlocks[nX, nY].CopyData(m_CBlocks[nX, k]);
                            m_CBlocks[nX, nY].m_nY = nY;
                        }
                        // The source cell is cleared after every move.
                        ConnectBlockSetEmptySpace(nX, k);
                    }
                }
            }
        }
    }

    private void ConnectBlockSetList(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // After the piece is added, lists every occupied cell in the two columns. These are the
        // flood-fill start points and the cells that get averaged.
        for (int i = 0; i < 2; i++)
        {
            int nX = listDownBlockInfo[i].nX;
            for (int j = 0; j < m_nTypeMaxY; j++)
            {
                if ((int)m_CBlocks[nX, j].m_emColor > 0)
                {
                    _listWBlockInfo.Add(m_CBlocks[nX, j]);
                }
            }
        }
    }

    private void ConnectBlockPull(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Undoes ConnectBlockPush. Each pass moves occupied cells up to the next unblocked row
        // above, from the top down, and then returns one overflow cell to the bottom unblocked
        // row. Two passes return both rows.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                int nX = listDownBlockInfo[j].nX;
                for (int k = 0; k < m_nTypeMaxY; k++)
                {
                    if ((int)m_CBlocks[nX, k].m_emColor > 0)
                    {
                        // GetWaterUpY returns 0 for row 0, so a cell already at the top is copied
                        // onto itself.
                        int nY = GetWaterUpY(nX, k - 1);
                        m_CBlocks[nX, nY].CopyData(m_CBlocks[nX, k]);
                        m_CBlocks[nX, nY].m_nY = nY;
                        ConnectBlockSetEmptySpace(nX, k);
                    }
                }
                // Moves the held overflow cell back, and slot 1 moves into slot 0 if it holds a
                // cell.
                if (_wBlockInfo[j, 0].m_nX != -1)
                {
                    int tmyY = GetWaterUpY(nX, m_nTypeMaxY - 1);
                    m_CBlocks[nX, tmyY].CopyData(_wBlockInfo[j, 0]);
                    m_CBlocks[nX, tmyY].m_nY = tmyY;
                    if (_wBlockInfo[j, 1].m_nX != -1)
                    {
                        _wBlockInfo[j, 0].CopyData(_wBlockInfo[j, 1]);
                        _wBlockInfo[j, 0].m_nY = m_nTypeMaxY;

                        _wBlockInfo[j, 1].m_nX = -1;
                    }
                    else
                    {
                        _wBlockInfo[j, 0].m_nX = -1;
                    }
                }
            }
        }
    }

    private void ConnectBlockResetAdd(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Writes the hypothetical piece into the grid: hp 1, unchecked, cleared group results and
        // the piece color. Only these fields change, and the cell's m_bIs* markers keep their
        // values.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_nHp = 1;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bChecked = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInFish = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInFruit = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInEscapeBear = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInMachingBear = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInSpiderWeb = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInSpiderWebUpper = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInHoneyBear = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInColumn = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInColumnUnder = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInSurround = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInSurroundMSide = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInCloseBlock = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInHpBlock = false;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_nConnectCount = 0;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_nHpblockCount = 0;
            m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_emColor = listDownBlockInfo[i].emColor;
        }
    }

    private void ConnectBlockResetRemove(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Empties each cell the piece occupied once scoring is done.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            ConnectBlockSetEmptySpace(listDownBlockInfo[i].nX, listDownBlockInfo[i].nY);
        }
    }

    private void ConnectBlockSetEmptySpace(int nX, int nY)
    {
        // An emptied cell gets hp 0, checked true and color Empty, so the flood fill treats it as
        // a barrier.
        m_CBlocks[nX, nY].m_nHp = 0;
        m_CBlocks[nX, nY].m_bChecked = true;
        m_CBlocks[nX, nY].m_bConnectInFish = false;
        m_CBlocks[nX, nY].m_bConnectInFruit = false;
        m_CBlocks[nX, nY].m_bConnectInEscapeBear = false;
        m_CBlocks[nX, nY].m_bConnectInMachingBear = false;
        m_CBlocks[nX, nY].m_bConnectInSpiderWeb = false;
        m_CBlocks[nX, nY].m_bConnectInSpiderWebUpper = false;
        m_CBlocks[nX, nY].m_bConnectInHoneyBear = false;
        m_CBlocks[nX, nY].m_bConnectInColumn = false;
        m_CBlocks[nX, nY].m_bConnectInColumnUnder = false;
        m_CBlocks[nX, nY].m_bConnectInSurround = false;
        m_CBlocks[nX, nY].m_bConnectInSurroundMSide = false;
        m_CBlocks[nX, nY].m_bConnectInCloseBlock = false;
        m_CBlocks[nX, nY].m_bConnectInHpBlock = false;
        m_CBlocks[nX, nY].m_nConnectCount = 0;
        m_CBlocks[nX, nY].m_nHpblockCount = 0;
        m_CBlocks[nX, nY].m_emColor = emBlockColors.emBlockColors_Empty;
    }

    private bool bLineHasFruitButNotEnough(int nX, List<CBlockInfo> listWBlockInfo)
    {
        // True when a fruit is among the cells but no group of 4 or more lies on the fruit's side:
        // the column nX when the fruit is there, or the other column otherwise. It is false when
        // no fruit is present.
        bool bHas = false;
        bool bAnotherHas = false;
        for (int i = 0; i < listWBlockInfo.Count; i++)
        {
            if (listWBlockInfo[i].m_bIsBall == true)
            {
                if (listWBlockInfo[i].m_nX == nX)
                {
                    bHas = true;
                }
                else
                {
                    bAnotherHas = true;
                }
            }
        }
        if (bHas == false && bAnotherHas == false)
        {
            return false;
        }
        // One group of 4 or more on a side that holds a fruit is enough to return false.
        for (int i = 0; i < listWBlockInfo.Count; i++)
        {
            if (listWBlockInfo[i].m_nConnectCount >= 4)
            {
                if (listWBlockInfo[i].m_nX == nX && bHas == true)
                {
                    return false;
                }
                if (listWBlockInfo[i].m_nX != nX && bAnotherHas == true)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private bool IsCheckMachingBlock(int nX, int nY)
    {
        // True when any of the four neighbors is a matching block.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX - 1, nY) == false)
        {
            if (m_CBlocks[nX - 1, nY].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return true;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX + 1, nY) == false)
        {
            if (m_CBlocks[nX + 1, nY].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return true;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + 1) == false)
        {
            if (m_CBlocks[nX, nY + 1].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return true;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY - 1) == false)
        {
            if (m_CBlocks[nX, nY - 1].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsCheckNearMissionBlock(int nX, int nY)
    {
        // For the left, right and lower neighbors, fills the neighbor's group if it was not yet
        // filled and reports whether it touches a fruit, maching bear, honey or surround side. The
        // fill leaves those neighbors checked.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX - 1, nY) == false)
        {
            if (m_CBlocks[nX - 1, nY].m_bOutView == false)
            {
                SetConnectBlockInfo(nX - 1, nY);
                if (m_CBlocks[nX - 1, nY].m_bConnectInFruit)
                {
                    return true;
                }
                if (m_CBlocks[nX - 1, nY].m_bConnectInMachingBear)
                {
                    return true;
                }
                if (m_CBlocks[nX - 1, nY].m_bConnectInHoneyBear)
                {
                    return true;
                }
                if (m_CBlocks[nX - 1, nY].m_bConnectInSurroundMSide)
                {
                    return true;
                }
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX + 1, nY) == false)
        {
            if (m_CBlocks[nX + 1, nY].m_bOutView == false)
            {
                SetConnectBlockInfo(nX + 1, nY);
                if (m_CBlocks[nX + 1, nY].m_bConnectInFruit)
                {
                    return true;
                }
                if (m_CBlocks[nX + 1, nY].m_bConnectInMachingBear)
                {
                    return true;
                }
                if (m_CBlocks[nX + 1, nY].m_bConnectInHoneyBear)
                {
                    return true;
                }
                if (m_CBlocks[nX + 1, nY].m_bConnectInSurroundMSide)
                {
                    return true;
                }
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + 1) == false)
        {
            if (m_CBlocks[nX, nY + 1].m_bOutView == false)
            {
                SetConnectBlockInfo(nX, nY + 1);
                if (m_CBlocks[nX, nY + 1].m_bConnectInFruit)
                {
                    return true;
                }
                if (m_CBlocks[nX, nY + 1].m_bConnectInMachingBear)
                {
                    return true;
                }
                if (m_CBlocks[nX, nY + 1].m_bConnectInHoneyBear)
                {
                    return true;
                }
                if (m_CBlocks[nX, nY + 1].m_bConnectInSurroundMSide)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool GetEmptySpaceOnTop(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // True when an entry in row 0 is not an empty-space entry.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (listDownBlockInfo[i].nY == 0)
            {
                if (listDownBlockInfo[i].bEmptySpace == false)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool GetEmptySpaceAll(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // True when every entry is an empty-space entry, and also for an empty list.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (listDownBlockInfo[i].bEmptySpace == false)
            {
                return false;
            }
        }
        return true;
    }

    private bool IsNoEmpty4Direct(int nX, int nY)
    {
        // False when any in-range neighbor is visible, unblocked, color 0 and not honey. True when
        // the cell has no open empty neighbor.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY - 1) == false)
        {
            if (m_CBlocks[nX, nY - 1].m_bCantPileUpBlock == false && m_CBlocks[nX, nY - 1].m_bOutView == false && ((int)m_CBlocks[nX, nY - 1].m_emColor == 0 && m_CBlocks[nX, nY - 1].m_bIsHoneyBear == false))
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + 1) == false)
        {
            if (m_CBlocks[nX, nY + 1].m_bCantPileUpBlock == false && m_CBlocks[nX, nY + 1].m_bOutView == false && ((int)m_CBlocks[nX, nY + 1].m_emColor == 0 && m_CBlocks[nX, nY + 1].m_bIsHoneyBear == false))
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX - 1, nY) == false)
        {
            if (m_CBlocks[nX - 1, nY].m_bCantPileUpBlock == false && m_CBlocks[nX - 1, nY].m_bOutView == false && ((int)m_CBlocks[nX - 1, nY].m_emColor == 0 && m_CBlocks[nX - 1, nY].m_bIsHoneyBear == false))
            {
                return false;
            }
        }
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX + 1, nY) == false)
        {
            if (m_CBlocks[nX + 1, nY].m_bCantPileUpBlock == false && m_CBlocks[nX + 1, nY].m_bOutView == false && ((int)m_CBlocks[nX + 1, nY].m_emColor == 0 && m_CBlocks[nX + 1, nY].m_bIsHoneyBear == false))
            {
                return false;
            }
        }
        return true;
    }

    private bool bHasMissionBlock(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // True when any piece cell's group reaches a fruit, honey, maching bear or surround side.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInFruit)
            {
                return true;
            }
            if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInHoneyBear)
            {
                return true;
            }
            if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInMachingBear)
            {
                return true;
            }
            if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInSurroundMSide)
            {
                return true;
            }
        }
        return false;
    }

    private bool bHasEscapeBlock(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // True when any piece cell's group touches an escape-bear cell.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_bConnectInEscapeBear)
            {
                return true;
            }
        }
        return false;
    }

    private bool bSameLineButAnotherColorInEscapeBlock(int index, int nX, int nY)
    {
        CBlockInfo block = m_CBlocks[nX, nY];
        // Entries 0 and 1 look one and two rows below, and later entries only one row below. The
        // result is true when a visible ordinary escape-bear cell with hp 1 and another color lies
        // there while this cell's group is under 4.
        if (index < 2)
        {
            for (int i = 1; i < 3; i++)
            {
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + i) == false)
                {
                    CBlockInfo otherBlock = m_CBlocks[nX, nY + i];
                    if (otherBlock.m_bOutView == false)
                    {
                        if ((int)otherBlock.m_emColor > 0 && (int)otherBlock.m_emColor < 7)
                        {
                            if (otherBlock.m_nHp == 1)
                            {
                                if (otherBlock.m_bEscapeBear)
                                {
                                    if (block.m_emColor != otherBlock.m_emColor)
                                    {
                                        if (block.m_nConnectCount < 4)
                                        {
                                            return true;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY + 1) == false)
            {
                CBlockInfo otherBlock = m_CBlocks[nX, nY + 1];
                if (otherBlock.m_bOutView == false)
                {
                    if ((int)otherBlock.m_emColor > 0 && (int)otherBlock.m_emColor < 7)
                    {
                        if (otherBlock.m_nHp == 1)
                        {
                            if (otherBlock.m_bEscapeBear)
                            {
                                if (block.m_emColor != otherBlock.m_emColor)
                                {
                                    if (block.m_nConnectCount < 4)
                                    {
                                        return true;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    private int GetEscapeBearPoint(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // No bears gives 0.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count == 0)
        {
            return 0;
        }
        // A piece cell covering an escape cell of another color costs -2 when there are more than
        // two bears, and -4 otherwise.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (bSameLineButAnotherColorInEscapeBlock(i, listDownBlockInfo[i].nX, listDownBlockInfo[i].nY))
            {
                if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 2)
                {
                    return -2;
                }
                else
                {
                    return -4;
                }
            }
        }
        // Otherwise +4 when a piece group touches an escape cell, and 0 when none does.
        if (bHasEscapeBlock(listDownBlockInfo) == false)
        {
            return 0;
        }
        return 4;
    }

    private bool IsInSideEscapeBlock(int nX, int nY, int mX, int mY)
    {
        // True when any footprint cell is still ice-only, or is ordinary and not cleared by this
        // drop. A cell counts as not cleared when it is unchecked, in a group under 4, or has hp
        // above 1.
        for (int x = nX; x < mX; x++)
        {
            for (int y = nY; y < mY; y++)
            {
                if (m_CBlocks[x, y].m_bOnlyIce == true)
                {
                    return true;
                }
                // Unchecked ordinary cells were not reached by any group filled from the piece, so
                // they stay in place.
                if ((int)m_CBlocks[x, y].m_emColor > 0 && (int)m_CBlocks[x, y].m_emColor < 7)
                {
                    if (m_CBlocks[x, y].m_bChecked == false)
                    {
                        return true;
                    }
                    else if (m_CBlocks[x, y].m_nConnectCount < 4)
                    {
                        return true;
                    }
                    else if (m_CBlocks[x, y].m_nHp > 1)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool IsUpperEscapeBlock(int nX, int nY, int mX)
    {
        // Scans every footprint column upward from above the bear. A matching block returns true.
        // A web or an hp-above-1 block ends that column's scan (bIsBreak skips the rest). An
        // ordinary block not cleared by this drop returns true.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(nX, nY - 1))
        {
            return false;
        }
        // bIsBreak only skips the remaining rows of the current column, and it is reset for the
        // next column.
        bool bIsBreak = false;
        for (int x = nX; x < mX; x++)
        {
            bIsBreak = false;
            for (int y = nY - 1; y >= 0; y--)
            {
                if (bIsBreak == true)
                {
                    continue;
                }
                if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(x, y))
                {
                    return false;
                }
                if (m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    return true;
                }
                if ((int)m_CBlocks[x, y].m_emColor > 0 && (int)m_CBlocks[x, y].m_emColor < 7)
                {
                    if (m_CBlocks[x, y].m_bIsSpiderWeb == true)
                    {
                        bIsBreak = true;
                        continue;
                    }
                    else if (m_CBlocks[x, y].m_nHp > 1)
                    {
                        bIsBreak = true;
                        continue;
                    }
                    else if (m_CBlocks[x, y].m_nConnectCount < 4 || m_CBlocks[x, y].m_bChecked == false)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private int GetEscapeBearFinal()
    {
        // Returns 200 for the first bear that fits inside the board and rows, has every footprint
        // cell cleared and nothing above blocking it, and 0 otherwise.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count < 1)
        {
            return 0;
        }
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count; i++)
        {
            CBear obj = SingletonNotCreate<CSlotManager>.Instance.m_listCBear[i];
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(obj.m_nX, obj.m_nY))
            {
                continue;
            }
            int bearWidth = 1;
            int bearHegiht = 1;
            switch (obj.m_emBearType)
            {
                case emBearType.emBearType1x2:
                    bearHegiht = 2;
                    break;
                case emBearType.emBearType2x1:
                    bearWidth = 2;
                    break;
                case emBearType.emBearType2x4:
                    bearWidth = 2;
                    bearHegiht = 4;
                    break;
                case emBearType.emBearType4x2:
                    bearWidth = 4;
                    bearHegiht = 2;
                    break;
                case emBearType.emBearType3x6:
                    bearWidth = 3;
                    bearHegiht = 6;
                    break;
                case emBearType.emBearType6x3:
                    bearWidth = 6;
                    bearHegiht = 3;
                    break;
            }

            bearWidth -= 1;
            bearHegiht -= 1;

            // Bears reaching past the last column or the last row are skipped.
            if ((obj.m_nX + bearWidth) >= MyGameInfo.mcd_playInfo.m_nBaseX)
            {
                continue;
            }
            if ((obj.m_nY + bearHegiht) >= m_nTypeMaxY)
            {
                continue;
            }

            int mX = obj.m_nX + (bearWidth + 1) <= MyGameInfo.mcd_playInfo.m_nBaseX ? (obj.m_nX + (bearWidth + 1)) : MyGameInfo.mcd_playInfo.m_nBaseX;
            int mY = obj.m_nY + (bearHegiht + 1) <= m_nTypeMaxY ? (obj.m_nY + (bearHegiht + 1)) : m_nTypeMaxY;
            if (IsInSideEscapeBlock(obj.m_nX, obj.m_nY, mX, mY))
            {
                continue;
            }
            if (IsUpperEscapeBlock(obj.m_nX, obj.m_nY, mX))
            {
                continue;
            }
            return 200;
        }
        return 0;
    }
    ////
    //// 색 떨어뜨리는 프로세스
    ////
    public int GetConnectBlockResetInfo(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Scores one candidate drop for CTBotManager: clear the group state, write the piece in,
        // fill groups from it, score it, and remove it again. The return value is the count score,
        // and bonuses and penalties go into listDownBlockInfo[0].nPriority. The marker flags come
        // from the last AIHelperTargetProc, so that pass must have run on the current board.
        int retCount = 0;
        ConnectBlockResetInit();
        // Water stages first shift the two columns down to make room, fill groups from every cell
        // in them, and shift them back after scoring.
        if (m_bIsWaterStage)
        {
            ConnectBlockWaterInit();
            ConnectBlockPush(listDownBlockInfo);
            ConnectBlockResetAdd(listDownBlockInfo);
            ConnectBlockSetList(listDownBlockInfo);
            for (int i = 0; i < _listWBlockInfo.Count; i++)
            {
                SetConnectBlockInfo(_listWBlockInfo[i].m_nX, _listWBlockInfo[i].m_nY);
            }

            retCount = GetConnectBlockCountInWater(listDownBlockInfo);
            ConnectBlockResetRemove(listDownBlockInfo);
            ConnectBlockPull(listDownBlockInfo);
        }
        else
        {
            // Dry stages write the piece in place and fill groups only from the piece cells.
            ConnectBlockResetAdd(listDownBlockInfo);
            for (int i = 0; i < listDownBlockInfo.Count; i++)
            {
                SetConnectBlockInfo(listDownBlockInfo[i].nX, listDownBlockInfo[i].nY);
            }
            retCount = GetConnectBlockCount(listDownBlockInfo);
            // Removing the piece restores the cells it used, but the group results on other cells
            // stay until the next ConnectBlockResetInit.
            ConnectBlockResetRemove(listDownBlockInfo);
        }
        return retCount;
    }

    private int GetConnectBlockCount(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Counts the group sizes of the non-empty piece cells and adds bonuses and penalties to
        // nPriority on entry 0. Each cell's group size is counted once per piece cell, so two
        // piece cells in one group count it twice.
        int retCount = 0;
        // The size an escape-bear group must reach for the small +2 bonus: 4 for layout 0 and 3
        // for other layouts.
        int needEmptyspaceCount = m_nBlockShapeType_Now == 0 ? 4 : 3;
        bool bIsTopEmpty = GetEmptySpaceOnTop(listDownBlockInfo);
        bool bIsAllEmpty = GetEmptySpaceAll(listDownBlockInfo);
        emBlockColors _leftIndex = emBlockColors.emBlockColors_Empty;

        // A drop that leaves every piece cell as empty space gets -800 and a count of 0.
        if (bIsAllEmpty == true)
        {
            listDownBlockInfo[0].nPriority = -800;
            return 0;
        }
        // Layout 1 in rotations One and Three starts with 2 points.
        if (m_nBlockShapeType_Now == 1)
        {
            if (listDownBlockInfo[0].emRotate == CTBotManager.emRotateType.emOne || listDownBlockInfo[0].emRotate == CTBotManager.emRotateType.emThree)
            {
                retCount += 2;
            }

        }

        for (int j = 0; j < listDownBlockInfo.Count; j++)
        {
            if (listDownBlockInfo[j].bEmptySpace == true)
            {
                continue;
            }

            // The group size is stored on the entry for the caller.
            listDownBlockInfo[j].nConnect = m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount;

            // Groups above 4 count their extra members twice. For example, a group of 6 adds 6 + 2
            // = 8.
            retCount += m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount;
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount > 4)
            {
                retCount += m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount - 4;
            }

            // Big-group bonus: 40 plus 2 for each member past 8, and a further 20 at 6 or more. A
            // group of 10 gets 44 + 20 = 64.
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount >= 8)
            {
                listDownBlockInfo[0].nPriority += 40 + (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount - 8) * 2;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount >= 6)
            {
                listDownBlockInfo[0].nPriority += 20;
            }

            // Flat bonuses for any group size: +10 each for fruit, honey, maching bear and fish,
            // and small amounts for webs, hp blocks, column-under, close, ice-only and surround
            // flags.
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInFruit)
            {
                listDownBlockInfo[0].nPriority += 10;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInHoneyBear)
            {
                listDownBlockInfo[0].nPriority += 10;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInMachingBear)
            {
                listDownBlockInfo[0].nPriority += 10;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInFish)
            {
                listDownBlockInfo[0].nPriority += 10;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSpiderWeb)
            {
                listDownBlockInfo[0].nPriority += 1;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSpiderWebUpper)
            {
                listDownBlockInfo[0].nPriority += 1;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nHpblockCount > 0)
            {
                listDownBlockInfo[0].nPriority += 1;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInColumnUnder)
            {
                listDownBlockInfo[0].nPriority += 1;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInCloseBlock)
            {
                listDownBlockInfo[0].nPriority += 4;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bOnlyIce == true)
            {
                listDownBlockInfo[0].nPriority += 2;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSurround == true)
            {
                listDownBlockInfo[0].nPriority += 1;
            }

            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSurroundMSide == true)
            {
                listDownBlockInfo[0].nPriority += 2;
            }

            // The small escape bonus only applies with at most two bears, and only when the group
            // reaches the layout's size.
            if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count <= 2)
            {
                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInEscapeBear == true)
                {
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount >= needEmptyspaceCount)
                    {
                        listDownBlockInfo[0].nPriority += 2;
                    }
                }
            }

            // Larger bonuses for groups of 4 or more: 100 each for fruit, honey and maching bear,
            // 30 for fish, 15 for escape bear, 10 for close, and smaller amounts for webs and
            // column-under.
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount >= 4)
            {
                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInFruit)
                {
                    listDownBlockInfo[0].nPriority += 100;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInHoneyBear)
                {
                    listDownBlockInfo[0].nPriority += 100;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInMachingBear)
                {
                    listDownBlockInfo[0].nPriority += 100;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInFish)
                {
                    listDownBlockInfo[0].nPriority += 30;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInEscapeBear)
                {
                    listDownBlockInfo[0].nPriority += 15;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSpiderWeb)
                {
                    listDownBlockInfo[0].nPriority += 4;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSpiderWebUpper)
                {
                    listDownBlockInfo[0].nPriority += 1;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInColumnUnder)
                {
                    listDownBlockInfo[0].nPriority += 4;
                }

                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInCloseBlock)
                {
                    listDownBlockInfo[0].nPriority += 10;
                }

                // Surround bonuses at this size need the group to reach 4 without counting its hp
                // blocks.
                if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInHpBlock == false)
                {
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSurround == true)
                    {
                        listDownBlockInfo[0].nPriority += 6;
                    }

                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInSurroundMSide == true)
                    {
                        listDownBlockInfo[0].nPriority += 10;
                    }
                }
                // Entries from index 2 on compare with the entry two places before them for the
                // column bonus.
                if (j > 1)
                {
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInColumn)
                    {
                        listDownBlockInfo[0].nPriority += 12;
                        if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_emColor == m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j - 2].nY].m_emColor)
                        {
                            if ((listDownBlockInfo[j].nY - 1) == listDownBlockInfo[j - 2].nY)
                            {
                                listDownBlockInfo[0].nPriority += 8;
                            }
                        }
                    }
                }
            }


            // Column groups gain 4 when the color matches that earlier entry's color and lose 4
            // when it differs.
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInColumn)
            {
                if (j > 1)
                {
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_emColor == m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j - 2].nY].m_emColor)
                    {
                        listDownBlockInfo[0].nPriority += 4;
                    }
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_emColor != m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j - 2].nY].m_emColor)
                    {
                        listDownBlockInfo[0].nPriority -= 4;
                    }
                }
            }
            else
            {
                // A cell that is not a column, in a group under 4 effective members, sitting on a
                // column group loses 50.
                if ((m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount - m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nHpblockCount) < 4)
                {
                    if (IsUnderColumnBlock(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 1))
                    {
                        listDownBlockInfo[0].nPriority -= 50;
                    }
                }
            }

            // A group under 4 above an IsUnderDOil cell loses 4. It loses 500 when the cell is in
            // row 0 and there are at least 10 rows. Entries 0 and 1 look two rows down first and
            // then one row down.
            if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount < 4)
            {
                if (j > 1)
                {
                    if (IsUnderDOil(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 1))
                    {
                        if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nY == 0 && m_nTypeMaxY >= 10)
                        {
                            listDownBlockInfo[0].nPriority -= 500;
                        }
                        else
                        {
                            listDownBlockInfo[0].nPriority -= 4;
                        }
                    }
                }
                else
                {
                    if (IsUnderDOil(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 2))
                    {
                        if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nY == 0 && m_nTypeMaxY >= 10)
                        {
                            listDownBlockInfo[0].nPriority -= 500;
                        }
                        else
                        {
                            listDownBlockInfo[0].nPriority -= 4;
                        }
                    }
                    else if (IsUnderDOil(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 1))
                    {
                        if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nY == 0 && m_nTypeMaxY >= 10)
                        {
                            listDownBlockInfo[0].nPriority -= 500;
                        }
                        else
                        {
                            listDownBlockInfo[0].nPriority -= 4;
                        }
                    }
                }
            }
            // With exactly one bear, covering an escape cell of another color costs 20 for each
            // such cell.
            if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count == 1)
            {
                if (bHasEscapeBlock(listDownBlockInfo) == true && bSameLineButAnotherColorInEscapeBlock(j, listDownBlockInfo[j].nX, listDownBlockInfo[j].nY) == true)
                {
                    listDownBlockInfo[0].nPriority -= 20;
                }
            }

            // A piece cell sitting on a block-make cell costs 100. Entries 0 and 1 look two rows
            // down first and then one row down.
            if (j > 1)
            {
                if (IsUnderBlockMake(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 1))
                {
                    listDownBlockInfo[0].nPriority -= 100;
                }
            }
            else
            {
                if (IsUnderBlockMake(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 2))
                {
                    listDownBlockInfo[0].nPriority -= 100;
                }
                else if (IsUnderBlockMake(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY + 1))
                {
                    listDownBlockInfo[0].nPriority -= 100;
                }
            }
        }

        // Unless bIsTopEmpty is set, each empty-space entry whose color matches the first
        // empty-space entry adds 2 to the count.
        for (int i = 0; i < listDownBlockInfo.Count; i++)
        {
            if (bIsTopEmpty == false && listDownBlockInfo[i].bEmptySpace == true)
            {
                if (_leftIndex == emBlockColors.emBlockColors_Empty)
                {
                    _leftIndex = listDownBlockInfo[i].emColor;
                }
                else if (_leftIndex == listDownBlockInfo[i].emColor)
                {
                    retCount += 2;
                }
            }
        }
        // If no piece group reaches a mission object but a weak piece cell (group under 4, or one
        // that depends on hp blocks) sits beside a mission group, nPriority is overwritten with
        // -900. Only the escape and rail adjustments below still change it.
        bool bIsAllEconnectFlagShort = false;
        bool bIsAllMission = bHasMissionBlock(listDownBlockInfo);
        if (bIsAllMission == false)
        {
            for (int j = 0; j < listDownBlockInfo.Count; j++)
            {
                if (bIsAllEconnectFlagShort == false)
                {
                    if (m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_nConnectCount < 4 || m_CBlocks[listDownBlockInfo[j].nX, listDownBlockInfo[j].nY].m_bConnectInHpBlock == true)
                    {
                        if (IsCheckNearMissionBlock(listDownBlockInfo[j].nX, listDownBlockInfo[j].nY) == true)
                        {
                            bIsAllEconnectFlagShort = true;
                        }
                    }
                }
            }
        }
        if (bIsAllEconnectFlagShort == true)
        {
            listDownBlockInfo[0].nPriority = (int)-900;
        }

        // Layout 0 with no rotation: when entries 0 and 2 are both in groups under 4 and entry 2
        // has no open neighbor while its group touches a mission, column, close or surround-side
        // object, the priority is overwritten with -850.
        if (m_nBlockShapeType_Now == 0 && listDownBlockInfo[0].emRotate == CTBotManager.emRotateType.emNull)
        {
            if (m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_nConnectCount < 4 && m_CBlocks[listDownBlockInfo[0].nX, listDownBlockInfo[0].nY].m_nConnectCount < 4)
            {
                if (IsNoEmpty4Direct(listDownBlockInfo[2].nX, listDownBlockInfo[2].nY) == true)
                {
                    if (m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInFruit || m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInHoneyBear || m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInFish || m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInColumn || m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInCloseBlock || m_CBlocks[listDownBlockInfo[2].nX, listDownBlockInfo[2].nY].m_bConnectInSurroundMSide)
                    {
                        listDownBlockInfo[0].nPriority = -850;
                    }
                }
            }
        }

        // The same test for rotation Three, using entries 3 and 1.
        if (m_nBlockShapeType_Now == 0 && listDownBlockInfo[0].emRotate == CTBotManager.emRotateType.emThree)
        {
            if (m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_nConnectCount < 4 && m_CBlocks[listDownBlockInfo[1].nX, listDownBlockInfo[1].nY].m_nConnectCount < 4)
            {
                if (IsNoEmpty4Direct(listDownBlockInfo[3].nX, listDownBlockInfo[3].nY) == true)
                {
                    if (m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInFruit || m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInHoneyBear || m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInFish || m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInColumn || m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInCloseBlock || m_CBlocks[listDownBlockInfo[3].nX, listDownBlockInfo[3].nY].m_bConnectInSurroundMSide)
                    {
                        listDownBlockInfo[0].nPriority = -850;
                    }
                }
            }
        }

        // Escape-bear points are added after the overwrites, so a -900 or -850 result still shifts
        // by them.
        listDownBlockInfo[0].nPriority += GetEscapeBearPoint(listDownBlockInfo);

        // A drop that frees a whole bear gains 200.
        listDownBlockInfo[0].nPriority += GetEscapeBearFinal();

        // On the last rail turn, entries 0 and 1 in columns 0 to 2 each cost 4, and any entry
        // there in a group under 4 costs 4 more.
        if (_bIsRailStage && _nRailCount == 1)
        {
            if (listDownBlockInfo[0].nX < 3)
            {
                listDownBlockInfo[0].nPriority -= 4;
            }
            if (listDownBlockInfo[1].nX < 3)
            {
                listDownBlockInfo[0].nPriority -= 4;
            }

            for (int i = 0; i < listDownBlockInfo.Count; i++)
            {
                if (listDownBlockInfo[i].nX < 3 && m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_nConnectCount < 4)
                {
                    listDownBlockInfo[0].nPriority -= 4;
                }
            }
        }

        return retCount;
    }

    private int GetConnectBlockCountInWater(List<CTBotManager.DownBlockInfo> listDownBlockInfo)
    {
        // Water score: the average group size over every cell in the two columns plus an empty
        // score. The return value is -1 when the columns hold no cells.
        int retCount = 0;
        int emptyScore = 0;
        bool bIsCloseEscape = false;
        bool bIsCloseMaching = false;

        if (_listWBlockInfo.Count < 1)
        {
            return -1;
        }

        // For example, six cells whose group sizes add up to 18 average to 3.
        for (int j = 0; j < _listWBlockInfo.Count; j++)
        {
            retCount += _listWBlockInfo[j].m_nConnectCount;

            if (_listWBlockInfo[j].m_nConnectCount >= 8)
            {
                listDownBlockInfo[0].nPriority += 40;
            }

            if (_listWBlockInfo[j].m_nConnectCount >= 6)
            {
                listDownBlockInfo[0].nPriority += 20;
            }

            if (_listWBlockInfo[j].m_nConnectCount >= 4)
            {
                if (_listWBlockInfo[j].m_bConnectInFruit == true)
                {
                    listDownBlockInfo[0].nPriority += 100;
                }
                if (_listWBlockInfo[j].m_bConnectInFish == true)
                {
                    listDownBlockInfo[0].nPriority += 20;
                }
                if (_listWBlockInfo[j].m_bConnectInEscapeBear == true)
                {
                    listDownBlockInfo[0].nPriority += 10;
                    bIsCloseEscape = true;
                }
                if (_listWBlockInfo[j].m_bConnectInMachingBear == true)
                {
                    listDownBlockInfo[0].nPriority += 10;
                    bIsCloseMaching = true;
                }
            }

            // A matching block beside another matching block among the listed cells adds 500 and
            // counts as reaching the matching objective.
            if (_listMachingBlock.Count > 0)
            {
                if (_listWBlockInfo[j].m_emColor == emBlockColors.emBlockColors_MatchingBlock)
                {
                    if (IsCheckMachingBlock(_listWBlockInfo[j].m_nX, _listWBlockInfo[j].m_nY))
                    {
                        listDownBlockInfo[0].nPriority += 500;
                        bIsCloseMaching = true;
                    }
                }
            }
        }
        // With fruit on the board, a drop that has no bonus yet and leaves the fruit side without
        // a group of 4 loses 1.
        if (_listFruitBlock.Count > 0 && listDownBlockInfo[0].nPriority == 0 && bLineHasFruitButNotEnough(listDownBlockInfo[0].nX, _listWBlockInfo))
        {
            listDownBlockInfo[0].nPriority -= 1;
        }

        // Empty score: 1 when exactly four cells are listed, plus 1 for each of the two columns
        // holding at most two cells.
        if (_listWBlockInfo.Count == 4)
        {
            emptyScore += 1;
        }
        // The two columns are assumed to be the first listed cell's column and the one to its
        // right.
        emptyScore += GetLineWBlockEmpty(_listWBlockInfo[0].m_nX);
        emptyScore += GetLineWBlockEmpty(_listWBlockInfo[0].m_nX + 1);

        // On the last rail turn each entry in columns 0 to 2 loses 1 in a small group and gains 1
        // in a group of 4 or more, and entry 0 loses 1 more for its column.
        if (_bIsRailStage && _nRailCount == 1)
        {
            if (listDownBlockInfo[0].nX < 3)
            {
                listDownBlockInfo[0].nPriority -= 1;
            }

            for (int i = 0; i < listDownBlockInfo.Count; i++)
            {
                if (listDownBlockInfo[i].nX < 3)
                {
                    if (m_CBlocks[listDownBlockInfo[i].nX, listDownBlockInfo[i].nY].m_nConnectCount < 4)
                    {
                        listDownBlockInfo[0].nPriority -= 1;
                    }
                    else
                    {
                        listDownBlockInfo[0].nPriority++;
                    }
                }
            }
        }

        // With bears present and no escape group reached, a drop whose 2x2 area from the first
        // listed cell holds no group of 4 loses 10.
        bool bIsEscape = false;
        if (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 0)
        {
            if (bIsCloseEscape == false)
            {
                if (m_CBlocks[_listWBlockInfo[0].m_nX, _listWBlockInfo[0].m_nY].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX, _listWBlockInfo[0].m_nY + 1].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX + 1, _listWBlockInfo[0].m_nY].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX + 1, _listWBlockInfo[0].m_nY + 1].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (bIsEscape == false)
                {
                    listDownBlockInfo[0].nPriority -= 10;
                }
            }
        }

        // The same 2x2 test applies when matching-check blocks exist and no matching objective was
        // reached.
        bIsEscape = false;
        if (_listMachingCheckBlock.Count > 0)
        {
            if (bIsCloseMaching == false)
            {
                if (m_CBlocks[_listWBlockInfo[0].m_nX, _listWBlockInfo[0].m_nY].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX, _listWBlockInfo[0].m_nY + 1].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX + 1, _listWBlockInfo[0].m_nY].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (m_CBlocks[_listWBlockInfo[0].m_nX + 1, _listWBlockInfo[0].m_nY + 1].m_nConnectCount >= 4)
                {
                    bIsEscape = true;
                }
                if (bIsEscape == false)
                {
                    listDownBlockInfo[0].nPriority -= 10;
                }
            }
        }
        // Integer division truncates the average: 19 over 6 cells gives 3, plus the empty score.
        return retCount / _listWBlockInfo.Count + emptyScore;
    }

    private int GetLineWBlockEmpty(int nX)
    {
        // Returns 1 when the column holds at most two of the listed cells, and 0 otherwise.
        int count = 0;
        for (int i = 0; i < _listWBlockInfo.Count; i++)
        {
            if (_listWBlockInfo[i].m_nX == nX)
            {
                count += 1;
            }
        }

        if (count <= 2)
        {
            return 1;
        }
        return 0;
    }

    public IEnumerator CorSetAIColorInit()
    {
        // Rebuilds the color table from the stage's npNextBlockRate. Index i becomes color i + 1,
        // and only the first six entries are read.
        listCheckBlockColorTmp.Clear();
        listCheckBlockColor.Clear();

        // Counts the colors with a positive rate. CorAIHelperColorJoker needs at least three to
        // enter joker tracking.
        nBlockColorKindInThisGame = 0;
        for (int i = 0; i < MyGameInfo.mcd_playInfo.npNextBlockRate.Length; i++)
        {
            if (i >= 6)
            {
                continue;
            }
            if (MyGameInfo.mcd_playInfo.npNextBlockRate[i] > 0)
            {
                nBlockColorKindInThisGame += 1;
                listCheckBlockColor.Add(new CBlockColor(true, false, i + 1));
            }
            else
            {
                listCheckBlockColor.Add(new CBlockColor(false, false, i + 1));
            }
        }
        nBlockColorKindInThisGameMax = nBlockColorKindInThisGame;
        yield return 0;
    }

    //블럭 생성 코루틴
    int nBlockColorKindInThisGameMax = -1;
    /// <summary>
    /// -1 until CorSetAIColorInit runs, which keeps joker tracking off.
    /// </summary>
    int nBlockColorKindInThisGame = -1;
    /// <summary>
    /// Builds the four-block piece from _emSelectedBlockColor1 and _emSelectedBlockColor2. isFirst
    /// puts it in the play layer and ListNewBlock, otherwise it goes to the mini zone and
    /// ListNextBlock. It decrements the block count and records the layout and colors.
    /// </summary>
    IEnumerator CorCreatedSelectBlock(bool isFirst, emNewBlockType _emBlockType, int nBlockColorInType, bool bPass = true)
    {
        // In replay mode, colors and layout come from the TBot log. An Empty first color falls
        // back to blue, red and layout 1.
        if (SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode == true)
        {
            emBlockColors tempc = SingletonNotCreate<CTBotManager>.Instance.GetCreateBlockColor1();
            if (tempc == emBlockColors.emBlockColors_Empty)
            {
                _emSelectedBlockColor1 = emBlockColors.emBlockColors_BLUE;
                _emSelectedBlockColor2 = emBlockColors.emBlockColors_RED;
                nBlockColorInType = 1;
            }
            else
            {
                _emSelectedBlockColor1 = tempc;
                _emSelectedBlockColor2 = SingletonNotCreate<CTBotManager>.Instance.GetCreateBlockColor2();
                nBlockColorInType = SingletonNotCreate<CTBotManager>.Instance.GetCreateBlockColorType();
            }

        }

        // The label shows the count before this piece is subtracted below.
        SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + SingletonNotCreate<CGameManager>.Instance.S_allBlockCount);

        // emNewBlockTypeNone draws a type from the table. Any other type is used as given and,
        // with bPass false, aborts when the table disables it.
        if (_emBlockType == emNewBlockType.emNewBlockTypeNone)
        {
            SingletonNotCreate<CGameManager>.Instance.nBlockType = 0;
            if (MyGameInfo.mcd_playInfo.jaNewBlockType.Count != 0)
            {
                SingletonNotCreate<CGameManager>.Instance.nBlockType = Singleton<MyProbSelector>.Instance.Selector(MyGameInfo.mcd_playInfo.jaNewBlockType);
            }
        }
        else
        {
            SingletonNotCreate<CGameManager>.Instance.nBlockType = (int)_emBlockType;
            if (MyGameInfo.mcd_playInfo.jaNewBlockType.Count != 0 && bPass == false && MyGameInfo.mcd_playInfo.jaNewBlockType[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsInt == 0)
            {
                yield break;
            }
        }

        // A negative layout is drawn from the color table, or from 0 and 1 when there is no table.
        // A given layout with bPass false must be allowed by the table.
        if (MyGameInfo.mcd_playInfo.jaNewBlockColor.Count != 0 && MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray.Count != 0)
        {
            if (nBlockColorInType < 0)
            {
                nBlockColorInType = Singleton<MyProbSelector>.Instance.Selector(MyGameInfo.mcd_playInfo.jaNewBlockColor[SingletonNotCreate<CGameManager>.Instance.nBlockType].AsArray);
            }
            else
            {
                if (bPass == false)
                {
                    if (CanCreatedBlockTypeInBlockColor(nBlockColorInType) == false)
                    {
                        yield break;
                    }
                }
            }
        }
        else
        {
            if (nBlockColorInType < 0)
            {
                nBlockColorInType = Random.Range(0, 2);
            }
            else
            {
                if (bPass == false)
                {
                    if (CanCreatedBlockTypeInBlockColor(nBlockColorInType) == false)
                    {
                        yield break;
                    }
                }
            }
        }

        // No piece is created unless a first color is set.
        if (_emSelectedBlockColor1 != emBlockColors.emBlockColors_Empty)
        {
            GameObject obj = null;
            CBlock objCBlock = null;
            int numBlockColor = -1;
            int tmpColor = -1;
            // Mini-zone offsets are scaled by the zone's x scale, so the next piece is drawn
            // smaller.
            float miniScle = SingletonNotCreate<CGameManager>.Instance.traMiniZone.localScale.x;
            Vector3 tmpPos = Vector3.zero;
            // Cells form a 2x2 square: 0 at the origin, 1 to the right, 2 to the lower right, 3
            // below. Grid_index alternates between shell positions 4 and 3.
            for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance._numNewBlock; i++)
            {
                tmpPos = Vector3.zero;

                obj = (GameObject)Instantiate(SingletonNotCreate<CPreFabManager>.Instance.preBlock);
                if (isFirst)
                {
                    obj.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
                }
                else
                {
                    obj.transform.parent = SingletonNotCreate<CGameManager>.Instance.traMiniZone;
                }

                objCBlock = obj.GetComponent<CBlock>();
                objCBlock.State = emBlockState.emBlockState_newIdle;
                objCBlock.SpeedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;

                // Layout 0 sets the color at cells 0 and 3, and cells 1 and 2 keep the value left
                // from the previous iteration. With colors A and B this gives A, A, A, B.
                if (nBlockColorInType == 0)
                {
                    if (i == 0)
                    {
                        numBlockColor = (int)_emSelectedBlockColor1 - 1;
                    }
                    else if (i == 3)
                    {
                        if (_emSelectedBlockColor2 == emBlockColors.emBlockColors_Empty)
                        {
                            // With no second color, cell 3 takes the value from
                            // PickColorinCreateBlock, and a result of -1 keeps the previous color.
                            tmpColor = SingletonNotCreate<CGameManager>.Instance.PickColorinCreateBlock(i, 0, 3, numBlockColor);
                            if (tmpColor != -1)
                            {
                                numBlockColor = tmpColor;
                            }
                        }
                        else
                        {
                            numBlockColor = (int)_emSelectedBlockColor2 - 1;
                        }
                    }
                    objCBlock.BlockColor = (emBlockColors)numBlockColor + 1;
                }
                else if (nBlockColorInType == 2)
                {
                    // Layout 2 paints all four cells one color.
                    if (_emSelectedBlockColor1 == emBlockColors.emBlockColors_Empty)
                    {
                        tmpColor = SingletonNotCreate<CGameManager>.Instance.PickColorinCreateBlock(i, 0, -1, numBlockColor);
                        if (tmpColor != -1)
                        {
                            numBlockColor = tmpColor;
                        }
                    }
                    else
                    {
                        numBlockColor = (int)_emSelectedBlockColor1 - 1;
                    }
                    objCBlock.BlockColor = (emBlockColors)numBlockColor + 1;
                }
                else
                {
                    // Other layouts set color 1 at cell 0 and color 2 at cell 2, which gives A, A,
                    // B, B: the top row one color, the bottom row the other.
                    if (i == 0)
                    {
                        numBlockColor = (int)_emSelectedBlockColor1 - 1;
                    }
                    else if (i == 2)
                    {
                        if (_emSelectedBlockColor2 == emBlockColors.emBlockColors_Empty)
                        {
                            tmpColor = SingletonNotCreate<CGameManager>.Instance.PickColorinCreateBlock(i, 0, 2, numBlockColor);
                            if (tmpColor != -1)
                            {
                                numBlockColor = tmpColor;
                            }
                        }
                        else
                        {
                            numBlockColor = (int)_emSelectedBlockColor2 - 1;
                        }
                    }

                    objCBlock.BlockColor = (emBlockColors)numBlockColor + 1;
                }

                // The current piece is placed at the real spawn point, and SetSRsEnable(false) is
                // called on some cells depending on the block type.
                if (isFirst)
                {
                    SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Add(objCBlock);

                    if (i == 0)
                    {
                        tmpPos = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeLeftThree)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    else if (i == 1)
                    {
                        tmpPos.x = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.x + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
                        tmpPos.y = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.y;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeRightThree || _emBlockType == emNewBlockType.emNewBlockTypeTwo)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    else if (i == 2)
                    {
                        tmpPos.x = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.x + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
                        tmpPos.y = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeTwo)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    else
                    {
                        tmpPos.x = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.x;
                        tmpPos.y = SingletonNotCreate<CGameManager>.Instance._createBlockXYReal.y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                        }
                    }
                    objCBlock.SetChageLayerToAction();
                }
                else
                {
                    // The next piece is placed relative to the mini-zone origin.
                    tmpPos.x = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.x;
                    tmpPos.y = SingletonNotCreate<CGameManager>.Instance.traMiniZone.position.y;
                    if (i == 1)
                    {
                        tmpPos.x = tmpPos.x + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * miniScle;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeRightThree || _emBlockType == emNewBlockType.emNewBlockTypeTwo)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    else if (i == 2)
                    {
                        tmpPos.x = tmpPos.x + SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * miniScle;
                        tmpPos.y = tmpPos.y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * miniScle;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeTwo)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    else if (i == 3)
                    {
                        tmpPos.y = tmpPos.y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * miniScle;
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                        }
                    }
                    else if (i == 0)
                    {
                        if (objCBlock.myBg != null)
                        {
                            objCBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                        }
                        if (_emBlockType == emNewBlockType.emNewBlockTypeLeftThree)
                        {
                            objCBlock.SetSRsEnable(false);
                        }
                    }
                    objCBlock.SetChageLayerToAction();
                    SingletonNotCreate<CGameManager>.Instance.ListNextBlock.Add(objCBlock);
                }
                objCBlock.StartPos = tmpPos;
                objCBlock.m_bCanMakeFxFish = true;
            }
            // One piece counts as one block in the remaining count, whatever its cell count.
            SingletonNotCreate<CGameManager>.Instance.S_allBlockCount -= 1;

            m_bCreatedBlock = true;
        }

        // Outside replay, the layout and colors are stored for scoring and then read back from the
        // created cells 0 and 3 for the log. Those lists need at least four entries.
        if (SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode == false)
        {
            // Only the current piece updates the layout and colors that IsBlockLink and
            // GetConnectBlockCount read. The next piece only records its layout.
            if (isFirst)
            {
                SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Now = nBlockColorInType;
                SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0 = _emSelectedBlockColor1;
                SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1 = _emSelectedBlockColor2;
            }
            else
            {
                SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Next = nBlockColorInType;
            }

            if (isFirst)
            {
                _emSelectedBlockColor1 = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].BlockColor;
                _emSelectedBlockColor2 = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[3].BlockColor;
            }
            else
            {
                _emSelectedBlockColor1 = SingletonNotCreate<CGameManager>.Instance.ListNextBlock[0].BlockColor;
                _emSelectedBlockColor2 = SingletonNotCreate<CGameManager>.Instance.ListNextBlock[3].BlockColor;
            }
            SingletonNotCreate<CTBotManager>.Instance.AddLogCreateBlock((int)_emSelectedBlockColor1, (int)_emSelectedBlockColor2, nBlockColorInType);
        }

        yield return 0;
    }

    /// <summary>
    /// False when the rate entry at the color's value is 0.
    /// </summary>
    private bool CanCreatedBlockColor(emBlockColors emColor)
    {
        if (MyGameInfo.mcd_playInfo.npNextBlockRate[(int)emColor] == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// False when the type table entry for this type is 0.
    /// </summary>
    private bool CanCreatedBlockType(emNewBlockType emType)
    {
        if (MyGameInfo.mcd_playInfo.jaNewBlockType[(int)emType].AsInt == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// False when the color table entry at this layout index is 0. CorCreatedSelectBlock aborts on
    /// it only when bPass is false.
    /// </summary>
    private bool CanCreatedBlockTypeInBlockColor(int nType)
    {
        if (MyGameInfo.mcd_playInfo.jaNewBlockColor[(int)nType].AsInt == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The pair of colors shared by the color procedures, the joker step and CorCreatedSelectBlock.
    /// After creation they are replaced with the colors of the created cells 0 and 3.
    /// </summary>
    private emBlockColors _emSelectedBlockColor1;
    private emBlockColors _emSelectedBlockColor2;
}
