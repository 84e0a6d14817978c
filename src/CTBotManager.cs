/*
 * Drives an automatic player for the block-stacking game and records or replays its moves. Update
 * starts CorAIMachineController once OnGetReplayInfo has raised the start flag. The controller
 * sets m_bIsStopAIMachine so that no second turn starts until WorkAIMachine clears it, then runs
 * the brain, move and rotate coroutines before dropping the block. The brain scores two-column
 * placements for each rotation and keeps the best one in _curBlockInfo, which supplies the column
 * and rotation that the move and rotate steps use. While saving is enabled, the AddLog methods
 * append each event to '_'-separated strings that CombineLogActionAndFish joins with '^'; the
 * SetListReplayData methods parse that format back into queues, and the Get methods pop from the
 * front of those queues during replay.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CTBotManager : SingletonNotCreate<CTBotManager>
{
    private const int _NEW_BLOCK_FIRST_X = 3;

    /// <summary>
    /// Set true when a controller turn starts and back to false by WorkAIMachine or
    /// CorAIMachineInit; while it is true, Update starts no new turn.
    /// </summary>
    public bool m_bIsStopAIMachine = false;
    /// <summary>
    /// Set by CorAIMachineMove when a replay runs out of recorded moves; the controller then takes
    /// the game-over path instead of rotating and dropping.
    /// </summary>
    private bool _bIsEnd = false;

    //
    //  TBot Replay 
    //
    public bool m_bIsTBotReplayMode = false;
    /// <summary>
    /// '_'-separated list of color values built by AddLogAllColor; when saving is on,
    /// CombineLogActionAndFish leaves it as it is, even if it is empty.
    /// </summary>
    public string m_strSaveLog1AllColor = string.Empty;
    /// <summary>
    /// Combined action record with five '^'-separated fields: moves, rotations, first colors,
    /// second colors and types, each an '_' list.
    /// </summary>
    public string m_strSaveLog2Action = string.Empty;
    /// <summary>
    /// Per-field accumulators for m_strSaveLog2Action; AddLogAction and AddLogCreateBlock extend
    /// them and CombineLogActionAndFish joins them.
    /// </summary>
    string _strSaveLogAction_Move;
    string _strSaveLogAction_Rotate;
    string _strSaveLogCreateBlock_Color1;
    string _strSaveLogCreateBlock_Color2;
    string _strSaveLogCreateBlock_Type;

    /// <summary>
    /// Combined fish record: x, y, x velocity and y velocity lists joined with '^', or "-1" when no
    /// fish x was logged.
    /// </summary>
    public string m_strSaveLog3Fish = string.Empty;
    string _strSaveLogFish_X;
    string _strSaveLogFish_Y;
    string _strSaveLogFish_VecX;
    string _strSaveLogFish_VecY;
    /// <summary>
    /// Combined item record with seven '^' fields in this order: turn, type, vector x, y and z,
    /// block x and block y.
    /// </summary>
    public string m_strSaveLog4Item = string.Empty;
    string _strSaveLogItem_Turn;
    string _strSaveLogItem_Type;
    string _strSaveLogItem_X;
    string _strSaveLogItem_Y;
    string _strSaveLogItem_Z;
    string _strSaveLogItem_BX;
    string _strSaveLogItem_BY;
    /// <summary>
    /// '_' list of colors from AddLogRandomBM; it becomes "-1" after combining if nothing was
    /// logged.
    /// </summary>
    public string m_strSaveLog5RandomBM = string.Empty;

    public int m_nPlayTurnCnt = 0;      //현재 플레이 턴 수    
    /// <summary>
    /// Set true by CorAIMachineUseItem just before it triggers the item through CUIButtonExit;
    /// reset by CorAIMachineInit.
    /// </summary>
    public bool m_bIsUseItem = false;

    /// <summary>
    /// Replay queues filled by the SetListReplayData methods and drained front-first by the Get
    /// methods. Each list is one field of a recorded log, and the AddLog methods append to sibling
    /// fields together, so entries at the same position in sibling lists come from the same logged
    /// event.
    /// </summary>
    List<emBlockColors> _listAllColor;
    List<emBlockColors> _listCreateBlockColor1;
    List<emBlockColors> _listCreateBlockColor2;
    List<int>           _listCreateBlockColorType;
    List<int>           _listBlockMove;
    List<emRotateType>  _listBlockRotate;

    List<int> _listFishFlyPosX;
    List<int> _listFishFlyPosY;
    List<float> _listFishVecX;
    List<float> _listFishVecY;

    /// <summary>
    /// _listItemTurn is only peeked by GetItemTurn; CorAIMachineUseItem removes its head once that
    /// turn is reached, while the other item lists are popped by their own getters.
    /// </summary>
    List<int> _listItemTurn;
    List<int> _listItemType;
    List<float> _listItemVecX;
    List<float> _listItemVecY;
    List<float> _listItemVecZ;
    List<int> _listItemBlockX;
    List<int> _listItemBlockY;

    List<emBlockColors> _listRandomBM;

    /// <summary>
    /// Run identifiers filled from the JSON passed to OnGetReplayInfo, where empty values other
    /// than the server address are replaced with "-1"; m_strBotId is set in Awake instead.
    /// </summary>
    public string m_strBotId = string.Empty;
    public string m_strRunId = string.Empty;
    public string m_strResultId = string.Empty;
    public string m_strReplayUrl = string.Empty;
    public string m_strUserNo = string.Empty;
    public string m_strPlayKey = string.Empty;

    public int m_nTBotAILevel = 0;
    public int m_nStartTBotUseAIHelper;
    public bool m_bTBotIsQuit = false;
    /// <summary>
    /// Set by OnGetReplayInfo; Update starts turns only after it is true, and CorStartReplay stops
    /// polling once it is true.
    /// </summary>
    public bool m_bIsTBOTReplayStart = false;
    /// <summary>
    /// Gate checked first by every AddLog method and set only through SetReplaySave. When it is
    /// false, CombineLogActionAndFish writes "-1" into all five log strings.
    /// </summary>
    bool m_bIsTBOTReplaySave = false;

    /// <summary>
    /// Lines of the stage config file, loaded by GetFileStageInfo, which also resets the index to
    /// 0.
    /// </summary>
    public List<string> m_listStageInfo;
    public int          m_nStageInfoIndex;

    string _strFileName = string.Empty;
    int _nStartFailCount;
    int _nResultFailCount;
    DownBlockInfo       _curBlockInfo;          //현재 조건에 따른 블럭 정보
    public CBlock       m_curAIMachineTargetBlock = null;     //현재 화면에서 블럭을 쌓기에 가장 좋은 블럭
    emRotateType        _emRotateType  = emRotateType.emNone;   //회전
    /// <summary>
    /// Target column for the turn: taken from _curBlockInfo.nX by the brain, or from the move queue
    /// in replay mode. CorAIMachineMove counts the movement steps from column 3.
    /// </summary>
    int                 _moveX = 0;

    /// <summary>
    /// Starts every log string empty and allocates all queues, so the Add and Get methods work even
    /// before CorAIMachineInit or InitReplayApplyData has run.
    /// </summary>
    public CTBotManager()
    {
        m_strSaveLog1AllColor = string.Empty;
        m_strSaveLog2Action = string.Empty;
        _strSaveLogAction_Move = string.Empty;
        _strSaveLogAction_Rotate = string.Empty;
        _strSaveLogCreateBlock_Color1 = string.Empty;
        _strSaveLogCreateBlock_Color2 = string.Empty;
        _strSaveLogCreateBlock_Type = string.Empty;

        m_strSaveLog3Fish = string.Empty;
        _strSaveLogFish_X = string.Empty;
        _strSaveLogFish_Y = string.Empty;
        _strSaveLogFish_VecX = string.Empty;
        _strSaveLogFish_VecY = string.Empty;

        m_strSaveLog4Item = string.Empty;
        _strSaveLogItem_Turn = string.Empty;
        _strSaveLogItem_Type = string.Empty;
        _strSaveLogItem_X = string.Empty;
        _strSaveLogItem_Y = string.Empty;
        _strSaveLogItem_Z = string.Empty;
        _strSaveLogItem_BX = string.Empty;
        _strSaveLogItem_BY = string.Empty;

        m_strSaveLog5RandomBM = string.Empty;

        _listAllColor = new List<emBlockColors>();
        _listCreateBlockColor1 = new List<emBlockColors>();
        _listCreateBlockColor2 = new List<emBlockColors>();
        _listCreateBlockColorType = new List<int>();

        _listBlockMove = new List<int>();
        _listBlockRotate = new List<emRotateType>();

        _listFishFlyPosX = new List<int>();
        _listFishFlyPosY = new List<int>();
        _listFishVecX = new List<float>();
        _listFishVecY = new List<float>();

        _listItemTurn = new List<int>();
        _listItemType = new List<int>(); 
        _listItemVecX = new List<float>();
        _listItemVecY = new List<float>(); 
        _listItemVecZ = new List<float>(); 
        _listItemBlockX = new List<int>(); 
        _listItemBlockY = new List<int>(); 

        _listRandomBM = new List<emBlockColors>();

        m_strBotId = string.Empty;
        m_strRunId = string.Empty;
        m_strResultId = string.Empty;
        m_strReplayUrl = string.Empty;
        m_strUserNo = string.Empty;
        m_strPlayKey = string.Empty;

        _strFileName = string.Empty;

        _curBlockInfo = new DownBlockInfo();
    }

    /// <summary>
    /// Lets Update start the next controller turn by clearing the stop flag that the controller
    /// set.
    /// </summary>
    public void WorkAIMachine()
    {
        m_bIsStopAIMachine = false;
    }

    /// <summary>
    /// Resets per-game bot state and clears the save-log strings through InitReplayData. The parsed
    /// replay queues are left alone, so replay data loaded beforehand survives this reset.
    /// </summary>
    public IEnumerator CorAIMachineInit()
    {
        _emRotateType = emRotateType.emNone;
        m_curAIMachineTargetBlock = null;
        m_bIsStopAIMachine = false;
        m_bIsUseItem = false;
        m_nPlayTurnCnt = 0;
        _bIsEnd = false;

        InitReplayData();

        yield return 0;
    }

    /// <summary>
    /// Runs one bot turn. It leaves at once, without setting the stop flag, if the game is locked
    /// for game over or clear, touches are disabled, the exit dialog is open or the block time
    /// scale is not 1; Update then tries again on a later frame.
    /// </summary>
    public IEnumerator CorAIMachineController()
    {
        if (SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock)
            yield break;

        if (!SingletonNotCreate<CGameManager>.Instance.canTouch)
            yield break;

        if (SingletonNotCreate<CUIButtonExit>.Instance.isOpen)
            yield break;

        if (SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale != 1)
            yield break;

        _emRotateType = emRotateType.emNone;
        m_curAIMachineTargetBlock = null;

        // Init sets bFirstValue and zero priority, so the brain's scan starts with no accepted
        // choice.
        _curBlockInfo.Init();
        // Set before the first yield so that Update, which runs every frame, cannot start a second
        // overlapping turn while this one waits on its coroutines.
        m_bIsStopAIMachine = true;

        // Only the first turn after this flag is raised waits two seconds; clearing the flag lets
        // later turns skip the wait.
        if (SingletonNotCreate<CAIManager>.Instance.m_bIsFirstDelay)
        {
            yield return new WaitForSeconds(2.0f);
            SingletonNotCreate<CAIManager>.Instance.m_bIsFirstDelay = false;
        }

        //brain - 방향 회전 계산
        yield return StartCoroutine(CorAIMachineBrain());

        //Move
        yield return StartCoroutine(CorAIMachineMove());

        //게임 종료
        if (_bIsEnd)
        {
            // The game-over path runs in order: the game-over animation plays, the replay is
            // uploaded to the game server, then the game scene is reloaded. m_bIsStopAIMachine is
            // not cleared here, so Update starts no further turn.
            yield return StartCoroutine(SingletonNotCreate<SAniManager>.Instance.CorGameOver());
            yield return StartCoroutine(Singleton<CDataManager>.Instance.setTBotReplayToGameServer());
            SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.GameToGameScene);
        }
        else
        {
            //rotate
            yield return StartCoroutine(CorAIMachineRotate());

            // A short pause after rotating, before DropBlock(true) releases the piece.
            yield return new WaitForSeconds(0.2f);
            SingletonNotCreate<CGameManager>.Instance.DropBlock(true);
        }
    }

    /// <summary>
    /// Asks CAIManager for a helper target and then scores placements around
    /// m_curAIMachineTargetBlock, if one is set by then. If no placement was accepted it falls back
    /// to a full scan, and finally copies the winning column and rotation into _moveX and
    /// _emRotateType.
    /// </summary>
    IEnumerator CorAIMachineBrain()
    {
        yield return StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperTarget(true));

        // Must run before the fallback check, which relies on bFirstValue still being true only
        // when no candidate here was accepted.
        CheckEmptySpaceAndSetPositionData();
        CheckFirstValueResetPositionData();

        _moveX = _curBlockInfo.nX;

        _emRotateType = _curBlockInfo.emRotate;
        yield return 0;
    }

    /// <summary>
    /// With no target block, every column pair is scored. With a target, pairs starting at target-2
    /// through target+1 are tried, widened to target-3 and target+2 outside water stages. For
    /// example, a target at column 5 on a normal stage scores pairs starting at 2 through 7, and
    /// SetPositionData_3Direct drops any pair that is out of range.
    /// </summary>
    void CheckEmptySpaceAndSetPositionData()
    {
        if (m_curAIMachineTargetBlock == null)
        {
            for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; ++i)
                SetPositionData_3Direct(i);
        }
        else
        {
            if (!SingletonNotCreate<CAIManager>.Instance.m_bIsWaterStage)
                SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX - 3);

            SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX - 2);
            SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX - 1);
            SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX - 0);
            SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX + 1);

            if (!SingletonNotCreate<CAIManager>.Instance.m_bIsWaterStage)
                SetPositionData_3Direct(m_curAIMachineTargetBlock.m_nX + 2);
        }
    }

    /// <summary>
    /// If the earlier scan accepted nothing, a priority of -999 lets any candidate with a higher
    /// priority win, and every column pair is scored again.
    /// </summary>
    void CheckFirstValueResetPositionData()
    {
        if (_curBlockInfo.bFirstValue)
        {
            _curBlockInfo.nPriority = -999;
            for (int i = 0; i < MyGameInfo.mcd_playInfo.m_nBaseX; ++i)
                SetPositionData_3Direct(i);
        }
    }

    /// <summary>
    /// Scores placing the four-cell piece on columns x and x+1. Cells 0 and 2 lie in column x and
    /// cells 1 and 3 in column x+1. Cells 2 and 3 take their height from GetFirstPositionY, and
    /// cells 0 and 1 take theirs from GetSecondPositionY, searching from one less toward 0. Each
    /// color arrangement is then passed to SetCurBlockInfo.
    /// </summary>
    void SetPositionData_3Direct(int x)
    {
        // Both x and x+1 must pass CSlotManager's range check; otherwise nothing is scored for
        // this pair.
        if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeX(x) || SingletonNotCreate<CSlotManager>.Instance.OutOfRangeX(x + 1))
            return;

        // A fresh list is built for each call; SetCurBlockInfo only copies plain values out of it
        // into _curBlockInfo.
        List<DownBlockInfo> listDownBlockInfo = new List<DownBlockInfo>();

        //4개의 칸에 대한 정보가 필요
        for (int i = 0; i < 4; ++i)
        {
            DownBlockInfo downBlockInfo = new DownBlockInfo();
            downBlockInfo.Init();

            listDownBlockInfo.Add(downBlockInfo);
        }

        // i selects the column: 0 for x and 1 for x+1, filling cells i and 2+i.
        for (int i = 0; i < 2; ++i)
        {
            bool bClear = false;

            //첫 번째 블럭을 놓을 수 있는 높이와 첫 번째 블럭 위치에서 빈공간 여부를 얻어옴
            if (SingletonNotCreate<CAIManager>.Instance.m_bIsWaterStage)
            {
                //물 스테이지라면 물위 첫 번째 칸이다
                listDownBlockInfo[0 + i].nX = x + i;
                // In water stages the height comes from m_nWaterStartY rather than the board:
                // cells 0 and 1 get m_nWaterStartY - 1 and cells 2 and 3 get one more, and none is
                // marked as empty space.
                listDownBlockInfo[0 + i].nY = MyGameInfo.mcd_playInfo.m_nWaterStartY - 1;
                listDownBlockInfo[0 + i].bEmptySpace = false;

                //첫 번째 칸의 위에 있는 두 번째 칸을 얻는다.
                listDownBlockInfo[2 + i].nX = x + i;
                listDownBlockInfo[2 + i].nY = listDownBlockInfo[0 + i].nY + 1;
                listDownBlockInfo[2 + i].bEmptySpace = false;
            }
            else
            {
                //첫 번째 블럭을 놓을 수 있는 높이와 첫 번째 블럭 위치에서 빈공간 여부를 얻어옴
                int nFirstPositionY = GetFirstPositionY(x + i, out bClear);

                //첫 번째 칸에 대한 정보를 저장
                listDownBlockInfo[2 + i].nX = x + i;
                listDownBlockInfo[2 + i].nY = nFirstPositionY;
                // bClear is true when the column scan found no usable height, in which case the y
                // value is 0.
                listDownBlockInfo[2 + i].bEmptySpace = bClear;

                //첫 번째 블럭의 높이에서 얻은 높이로 두 번째 블럭의 높이를 얻어옴
                //첫 번째 블럭의 높이에서 1칸 아래는 빈공간이 아닌 이상 항상 블럭이 있다.
                listDownBlockInfo[0 + i].nX = x + i;
                // The search starts one below the first cell's y value. If that height is 0 the
                // start is -1, so GetSecondPositionY finds nothing and reports empty space with y
                // 0.
                listDownBlockInfo[0 + i].nY = GetSecondPositionY(x + i, nFirstPositionY - 1, out bClear);
                listDownBlockInfo[0 + i].bEmptySpace = bClear;
            }
        }

        emBlockColors tmpColor;
        emBlockColors nextColor;

        //현재 블럭 모두 같은 색상인지 체크
        bool bOneColor = IsOneColor(out tmpColor, out nextColor);

        //모두 같은 색상
        if (bOneColor)
        {
            // When all new blocks share one color, rotation cannot change the layout, so a single
            // evaluation with emNone is enough.
            for (int i = 0; i < 4; ++i)
            {
                listDownBlockInfo[i].emColor = tmpColor;
            }

            SetCurBlockInfo(listDownBlockInfo, emRotateType.emNone);
        }
        //두 가지 색상
        else
        {
            // Two colors: each rotation from emNone to emThree gets its own color layout over the
            // same four cells, and each layout is scored. Shape type 0 places one nextColor cell
            // among three tmpColor cells; other shape types use two of each.
            for (emRotateType emRotate = emRotateType.emNone; emRotate < emRotateType.emMax; ++emRotate)
            {
                if (SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Now == 0)
                {
                    switch (emRotate)
                    {
                        case emRotateType.emNone:
                            listDownBlockInfo[0].emColor = tmpColor;
                            listDownBlockInfo[1].emColor = tmpColor;
                            listDownBlockInfo[2].emColor = nextColor;
                            listDownBlockInfo[3].emColor = tmpColor;
                            break;
                        case emRotateType.emOne:
                            listDownBlockInfo[0].emColor = nextColor;
                            listDownBlockInfo[1].emColor = tmpColor;
                            listDownBlockInfo[2].emColor = tmpColor;
                            listDownBlockInfo[3].emColor = tmpColor;
                            break;
                        case emRotateType.emTwo:
                            listDownBlockInfo[0].emColor = tmpColor;
                            listDownBlockInfo[1].emColor = nextColor;
                            listDownBlockInfo[2].emColor = tmpColor;
                            listDownBlockInfo[3].emColor = tmpColor;
                            break;
                        case emRotateType.emThree:
                            listDownBlockInfo[0].emColor = tmpColor;
                            listDownBlockInfo[1].emColor = tmpColor;
                            listDownBlockInfo[2].emColor = tmpColor;
                            listDownBlockInfo[3].emColor = nextColor;
                            break;
                    }
                }
                else
                {
                    switch (emRotate)
                    {
                        case emRotateType.emNone:
                            listDownBlockInfo[0].emColor = tmpColor;
                            listDownBlockInfo[1].emColor = tmpColor;
                            listDownBlockInfo[2].emColor = nextColor;
                            listDownBlockInfo[3].emColor = nextColor;
                            break;
                        case emRotateType.emOne:
                            listDownBlockInfo[0].emColor = nextColor;
                            listDownBlockInfo[1].emColor = tmpColor;
                            listDownBlockInfo[2].emColor = nextColor;
                            listDownBlockInfo[3].emColor = tmpColor;
                            break;
                        case emRotateType.emTwo:
                            listDownBlockInfo[0].emColor = nextColor;
                            listDownBlockInfo[1].emColor = nextColor;
                            listDownBlockInfo[2].emColor = tmpColor;
                            listDownBlockInfo[3].emColor = tmpColor;
                            break;
                        case emRotateType.emThree:
                            listDownBlockInfo[0].emColor = tmpColor;
                            listDownBlockInfo[1].emColor = nextColor;
                            listDownBlockInfo[2].emColor = tmpColor;
                            listDownBlockInfo[3].emColor = nextColor;
                            break;
                    }
                }

                SetCurBlockInfo(listDownBlockInfo, emRotate);
            }
        }
    }

    /// <summary>
    /// Scores one arrangement and replaces _curBlockInfo if it is better. Priority is compared
    /// first; on equal priority a higher connect count wins, and on equal connect count the larger
    /// min(leftY, rightY) wins. Exact ties keep the earlier candidate, so scan order (lower x
    /// first, emNone first) decides them. Example: with priority 2, connect 3 and y 5 stored, a
    /// candidate with priority 2, connect 3 and y 7 replaces it, while one with connect 2 does not.
    /// </summary>
    void SetCurBlockInfo(List<DownBlockInfo> listDownBlockInfo, emRotateType rotate)
    {
        int nConnect = 0;

        //블럭 모두 연결되었는지 체크
        for (int i = 0; i < listDownBlockInfo.Count; ++i)
        {
            // The same list objects are reused across rotations, so connect count, rotation and
            // priority are reset before each scoring.
            listDownBlockInfo[i].nConnect = 0;
            listDownBlockInfo[i].emRotate = rotate;
            listDownBlockInfo[i].nPriority = 0;
        }

        // nCount below is read from cell 0's nPriority after this call; it was zeroed just above.
        nConnect = SingletonNotCreate<CAIManager>.Instance.GetConnectBlockResetInfo(listDownBlockInfo);

        int nLeftY = GetBlockLeftY(listDownBlockInfo);
        int nRightY = GetBlockRightY(listDownBlockInfo);
        int nCount = listDownBlockInfo[0].nPriority;

        // Water stages ignore board height: both sides count as 1, so candidates there differ only
        // by priority and connect count.
        if (SingletonNotCreate<CAIManager>.Instance.m_bIsWaterStage)
        {
            nLeftY = 1;
            nRightY = 1;
        }

        if (_curBlockInfo.nPriority < nCount)
        {
            // The stored x is cell 0's column, which is the pair's left column x.
            _curBlockInfo.SetData(listDownBlockInfo[0].nX, nLeftY <= nRightY ? nLeftY : nRightY, nConnect, rotate, nCount);
        }
        else if (_curBlockInfo.nPriority == nCount)
        {
            if (_curBlockInfo.nConnect == nConnect)
            {
                if (_curBlockInfo.nY < (nLeftY <= nRightY ? nLeftY : nRightY))
                {
                    _curBlockInfo.SetData(listDownBlockInfo[0].nX, nLeftY <= nRightY ? nLeftY : nRightY, nConnect, rotate, nCount);
                }
            }
            else if (_curBlockInfo.nConnect < nConnect)
            {
                _curBlockInfo.SetData(listDownBlockInfo[0].nX, nLeftY <= nRightY ? nLeftY : nRightY, nConnect, rotate, nCount);
            }
        }
    }

    /// <summary>
    /// 회전했을때 왼쪽이 최대 몇칸인가?
    /// </summary>
    /// <param name="listDownBlockInfo"></param>
    /// <returns></returns>
    int GetBlockLeftY(List<DownBlockInfo> listDownBlockInfo)
    {
        int nFirstLeftY = 12;
        if (listDownBlockInfo[0].nConnect < 4)
            nFirstLeftY = listDownBlockInfo[0].nY == 0 && listDownBlockInfo[0].bEmptySpace == true ? 12 : listDownBlockInfo[0].nY;

        int nSecondLeftY = 12;
        if (listDownBlockInfo[2].nConnect < 4)
            nSecondLeftY = listDownBlockInfo[2].nY == 0 && listDownBlockInfo[2].bEmptySpace == true ? 12 : listDownBlockInfo[2].nY;

        return nFirstLeftY < nSecondLeftY ? nFirstLeftY : nSecondLeftY;
    }

    /// <summary>
    /// 회전했을때 오른쪽이 최대 몇칸인가?
    /// </summary>
    /// <param name="listDownBlockInfo"></param>
    /// <returns></returns>
    int GetBlockRightY(List<DownBlockInfo> listDownBlockInfo)
    {
        int nFirstRightY = 12;
        if (listDownBlockInfo[1].nConnect < 4)
            nFirstRightY = listDownBlockInfo[1].nY == 0 && listDownBlockInfo[1].bEmptySpace == true ? 12 : listDownBlockInfo[1].nY;

        int nSecondRightY = 12;
        if (listDownBlockInfo[3].nConnect < 4)
            nSecondRightY = listDownBlockInfo[3].nY == 0 && listDownBlockInfo[3].bEmptySpace == true ? 12 : listDownBlockInfo[3].nY;

        return nFirstRightY < nSecondRightY ? nFirstRightY : nSecondRightY;
    }

    /// <summary>
    /// 첫 번째 블럭을 놓을 수 있는 높이와 첫 번째 블럭 위치에서 빈공간 여부를 얻어옴
    /// </summary>
    /// <param name="x"></param>
    /// <param name="bclear"></param>
    /// <returns></returns>
    int GetFirstPositionY(int x, out bool bclear)
    {
        bclear = false;

        int nStartY = GetFirstBlockY(x);

        while (nStartY >= 0)
        {
            if (SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_bCantPileUpBlock)
                --nStartY;
            else
                return nStartY;
        }

        bclear = true;
        return 0;
    }

    /// <summary>
    /// Scans the column in increasing index from 0. A cell whose color is not Empty and is below
    /// IceNormal, a matching block, or a honey bear stops the scan, and the index before it is
    /// returned. An m_bOnlyIce cell returns its own index so the block can rest on it. Example: a
    /// first stopping cell at y 5 gives 4, and one at y 0 gives -1. With no stop, the last row
    /// index is returned.
    /// </summary>
    int GetFirstBlockY(int x)
    {
        //블럭 높이가 전체 맥스보다 낮은경우
        for (int nStartY = 0; nStartY < SingletonNotCreate<CAIManager>.Instance.m_nTypeMaxY; ++nStartY)
        {
            if (SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_emColor != emBlockColors.emBlockColors_Empty && SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_emColor < emBlockColors.emBlockColors_IceNormal
                || (SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_emColor == emBlockColors.emBlockColors_MatchingBlock || SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_bIsHoneyBear))
            {
                return nStartY - 1;
            }
            //빙룽판이 현재 내가 둘 곳의 첫 번째 블럭이면 빙하판 위에 둘 수 있게
            else if (SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, nStartY].m_bOnlyIce)
            {
                return nStartY;
            }
        }

        return SingletonNotCreate<CAIManager>.Instance.m_nTypeMaxY - 1;
    }

    /// <summary>
    /// 두 번째 블럭을 놓을 수 있는 높이와 두 번째 블럭 위치에서 빈공간 여부를 얻어옴
    /// </summary>
    /// <param name="x"></param>
    /// <param name="startY"></param>
    /// <param name="bclear"></param>
    /// <returns></returns>
    int GetSecondPositionY(int x, int startY, out bool bclear)
    {
        bclear = false;

        for (int y = startY; y >= 0; --y)
        {
            if (SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, y].m_emColor == emBlockColors.emBlockColors_Empty && !SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, y].m_bCantPileUpBlock && !SingletonNotCreate<CAIManager>.Instance.m_CBlocks[x, y].m_bIsHoneyBear)
                return y;
        }

        bclear = true;
        return 0;
    }

    /// <summary>
    /// 현재 블럭 모두 같은 블럭인지 체크
    /// </summary>
    bool IsOneColor(out emBlockColors tmpColor, out emBlockColors nextColor)
    {
        tmpColor = emBlockColors.emBlockColors_Empty;
        nextColor = emBlockColors.emBlockColors_Empty;

        //현재 블럭 모두 같은 색상인지 체크
        for (int i = 0; i < SingletonNotCreate<CGameManager>.Instance.ListNewBlock.Count; ++i)
        {
            if (tmpColor == emBlockColors.emBlockColors_Empty)
                tmpColor = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor;
            else if (tmpColor != SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor)
            {
                nextColor = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[i].BlockColor;
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Moves the piece from column 3 to _moveX, one MoveLeftRight step every 0.1 seconds, passing
    /// false when _moveX is above 3 and true otherwise. Example: _moveX 5 gives two false steps, 1
    /// gives two true steps, and 3 gives none. In replay mode the column comes from the move queue
    /// instead.
    /// </summary>
    IEnumerator CorAIMachineMove()
    {
        //T봇 리플레이 모드
        if (m_bIsTBotReplayMode)
        {
            _moveX = GetBlockMove();
            // An empty move queue returns -1, which ends the replay; the movement loop is then
            // skipped.
            if (_moveX == -1)
            {
                _bIsEnd = true;
            }
        }

        int maxCount = Mathf.Abs(_moveX - 3);
        int loopCount = 0;

        if (!_bIsEnd)
        {
            while (loopCount != maxCount)
            {
                if (_moveX > 3)
                    SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(false);
                else
                    SingletonNotCreate<CGameManager>.Instance.MoveLeftRight(true);

                ++loopCount;
                yield return new WaitForSeconds(0.1f);
            }
        }

        yield return 0;
    }

    /// <summary>
    /// Turns the piece _emRotateType times with RotateNewBlocks(true), one step every 0.1 seconds,
    /// counting the enum down to emNone. Example: emTwo gives two calls.
    /// </summary>
    IEnumerator CorAIMachineRotate()
    {
        //T봇 리플레이 모드
        if (m_bIsTBotReplayMode)
        {
            // An empty rotation queue returns emMax, which the loop counts as four steps.
            _emRotateType = GetBlockRotate();
        }
        else
        {
            // Logged before the loop because the loop counts _emRotateType down to emNone. The
            // brain's column and rotation are recorded only outside replay mode.
            AddLogAction(_moveX, (int)_emRotateType);
        }

        while (_emRotateType > emRotateType.emNone)
        {
            SingletonNotCreate<CGameManager>.Instance.RotateNewBlocks(true);
            yield return new WaitForSeconds(0.1f);

            --_emRotateType;
        }

        yield return 0;
    }

    //아이템
    IEnumerator CorAIMachineUseItem()
    {
        int useturn = GetItemTurn();
        if (useturn == -1)
           yield break;

        if (m_nPlayTurnCnt == useturn)
        {
            // Removing the head makes the next recorded item turn the one compared from then on.
            if (_listItemTurn.Count > 0)
                _listItemTurn.Remove(_listItemTurn[0]);

            m_bIsUseItem = true;
            SingletonNotCreate<CUIButtonExit>.Instance.OnClickUseOk();
        }

        yield return 0;
    }

    /// <summary>
    /// Clears only the save-log strings; the parsed replay queues are cleared separately by
    /// InitReplayApplyData.
    /// </summary>
    void InitReplayData()
    {
        m_strSaveLog1AllColor = string.Empty;
        m_strSaveLog2Action = string.Empty;
        _strSaveLogAction_Move = string.Empty;
        _strSaveLogAction_Rotate = string.Empty;
        _strSaveLogCreateBlock_Color1 = string.Empty;
        _strSaveLogCreateBlock_Color2 = string.Empty;
        _strSaveLogCreateBlock_Type = string.Empty;

        m_strSaveLog3Fish = string.Empty;
        _strSaveLogFish_X = string.Empty;
        _strSaveLogFish_Y = string.Empty;
        _strSaveLogFish_VecX = string.Empty;
        _strSaveLogFish_VecY = string.Empty;

        m_strSaveLog4Item = string.Empty;
        _strSaveLogItem_Turn = string.Empty;
        _strSaveLogItem_Type = string.Empty;
        _strSaveLogItem_X = string.Empty;
        _strSaveLogItem_Y = string.Empty;
        _strSaveLogItem_Z = string.Empty;
        _strSaveLogItem_BX = string.Empty;
        _strSaveLogItem_BY = string.Empty;

        m_strSaveLog5RandomBM = string.Empty;
    }

    /// <summary>
    /// Recreates any null queue and empties all of them, so the SetListReplayData methods, which
    /// only append, start from nothing.
    /// </summary>
    public void InitReplayApplyData()
    {
        if (_listAllColor == null)
            _listAllColor = new List<emBlockColors>();
        if (_listCreateBlockColor1 == null)
            _listCreateBlockColor1 = new List<emBlockColors>();
        if (_listCreateBlockColor2 == null)
            _listCreateBlockColor2 = new List<emBlockColors>();
        if (_listCreateBlockColorType == null)
            _listCreateBlockColorType = new List<int>();

        if (_listBlockMove == null)
            _listBlockMove = new List<int>();
        if (_listBlockRotate == null)
            _listBlockRotate = new List<emRotateType>();

        if (_listFishFlyPosX == null)
            _listFishFlyPosX = new List<int>();
        if (_listFishFlyPosY == null)
            _listFishFlyPosY = new List<int>();
        if (_listFishVecX == null)
            _listFishVecX = new List<float>();
        if (_listFishVecY == null)
            _listFishVecY = new List<float>();

        if (_listItemTurn == null)
            _listItemTurn = new List<int>();
        if (_listItemType == null)
            _listItemType = new List<int>();
        if (_listItemVecX == null)
            _listItemVecX = new List<float>();
        if (_listItemVecY == null)
            _listItemVecY = new List<float>();
        if (_listItemVecZ == null)
            _listItemVecZ = new List<float>();
        if (_listItemBlockX == null)
            _listItemBlockX = new List<int>();
        if (_listItemBlockY == null)
            _listItemBlockY = new List<int>();

        if (_listRandomBM == null)
            _listRandomBM = new List<emBlockColors>();


        _listAllColor.Clear();
        _listCreateBlockColor1.Clear();
        _listCreateBlockColor2.Clear();
        _listCreateBlockColorType.Clear();

        _listBlockMove.Clear();
        _listBlockRotate.Clear();

        _listFishFlyPosX.Clear();
        _listFishFlyPosY.Clear();
        _listFishVecX.Clear();
        _listFishVecY.Clear();

        _listItemTurn.Clear();
        _listItemType.Clear();
        _listItemVecX.Clear();
        _listItemVecY.Clear();
        _listItemVecZ.Clear();
        _listItemBlockX.Clear();
        _listItemBlockY.Clear();

        _listRandomBM.Clear();
    }

    /// <summary>
    /// Appends one value, adding '_' only after the first, so colors 3 then 5 give "3_5". Does
    /// nothing while saving is off.
    /// </summary>
    public void AddLogAllColor(int color)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (m_strSaveLog1AllColor.Length > 0)
            m_strSaveLog1AllColor += "_";
        m_strSaveLog1AllColor += color.ToString();
    }

    /// <summary>
    /// Moves and rotations are appended together, so the n-th entries of both lists describe the
    /// same turn.
    /// </summary>
    public void AddLogAction(int move, int type)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (_strSaveLogAction_Move.Length > 0)
            _strSaveLogAction_Move += "_";
        if (_strSaveLogAction_Rotate.Length > 0)
            _strSaveLogAction_Rotate += "_";

        _strSaveLogAction_Move += (move.ToString());
        _strSaveLogAction_Rotate += (type.ToString());
    }

    /// <summary>
    /// Three parallel lists per created block, kept aligned by appending to all three on every
    /// call.
    /// </summary>
    public void AddLogCreateBlock(int color1, int color2, int type)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (_strSaveLogCreateBlock_Color1.Length > 0)
            _strSaveLogCreateBlock_Color1 += "_";
        if (_strSaveLogCreateBlock_Color2.Length > 0)
            _strSaveLogCreateBlock_Color2 += "_";
        if (_strSaveLogCreateBlock_Type.Length > 0)
            _strSaveLogCreateBlock_Type += "_";

        _strSaveLogCreateBlock_Color1 += (color1.ToString());
        _strSaveLogCreateBlock_Color2 += (color2.ToString());
        _strSaveLogCreateBlock_Type += (type.ToString());
    }


    /// <summary>
    /// Floats are written with ToString, so SetListReplayData_Fish reads them back with
    /// Convert.ToSingle, which expects the same culture's number format.
    /// </summary>
    public void AddLogFish(int x, int y, float vx, float vy)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (_strSaveLogFish_X.Length > 0)
            _strSaveLogFish_X += "_";
        if (_strSaveLogFish_Y.Length > 0)
            _strSaveLogFish_Y += "_";
        if (_strSaveLogFish_VecX.Length > 0)
            _strSaveLogFish_VecX += "_";
        if (_strSaveLogFish_VecY.Length > 0)
            _strSaveLogFish_VecY += "_";

        _strSaveLogFish_X += (x.ToString());
        _strSaveLogFish_Y += (y.ToString());
        _strSaveLogFish_VecX += (vx.ToString());
        _strSaveLogFish_VecY += (vy.ToString());
    }

    /// <summary>
    /// Seven parallel lists per item use. The turn recorded is m_nPlayTurnCnt at the time of the
    /// call, which replay later compares in CorAIMachineUseItem.
    /// </summary>
    public void AddLogItem(int type, Vector3 vector, int x, int y)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (_strSaveLogItem_Turn.Length > 0)
            _strSaveLogItem_Turn += "_";
        if (_strSaveLogItem_Type.Length > 0)
            _strSaveLogItem_Type += "_";
        if (_strSaveLogItem_X.Length > 0)
            _strSaveLogItem_X += "_";
        if (_strSaveLogItem_Y.Length > 0)
            _strSaveLogItem_Y += "_";
        if (_strSaveLogItem_Z.Length > 0)
            _strSaveLogItem_Z += "_";
        if (_strSaveLogItem_BX.Length > 0)
            _strSaveLogItem_BX += "_";
        if (_strSaveLogItem_BY.Length > 0)
            _strSaveLogItem_BY += "_";

        _strSaveLogItem_Turn += (m_nPlayTurnCnt.ToString());
        _strSaveLogItem_Type += (type.ToString());
        _strSaveLogItem_X += (vector.x.ToString());
        _strSaveLogItem_Y += (vector.y.ToString());
        _strSaveLogItem_Z += (vector.z.ToString());
        _strSaveLogItem_BX += (x.ToString());
        _strSaveLogItem_BY += (y.ToString());
    }

    /// <summary>
    /// Uses the same '_' format as AddLogAllColor.
    /// </summary>
    public void AddLogRandomBM(int color)
    {
        if (!m_bIsTBOTReplaySave)
            return;

        if (m_strSaveLog5RandomBM.Length > 0)
            m_strSaveLog5RandomBM += "_";

        m_strSaveLog5RandomBM += (color.ToString());
    }

    /// <summary>
    /// Builds the final strings. With saving off, all five become "-1". Otherwise the action record
    /// is move^rotate^color1^color2^type; if no move was logged, move and rotate become "-1" while
    /// the other three fields keep what they hold. Fish, item and random records become "-1" when
    /// empty, and the all-color string is left unchanged. Example: moves "4_2", rotations "1_0",
    /// colors "3_5" and "2_2", and types "0_1" give "4_2^1_0^3_5^2_2^0_1".
    /// </summary>
    public void CombineLogActionAndFish()
    {
        if (!m_bIsTBOTReplaySave)
        {
            m_strSaveLog1AllColor = "-1";
            m_strSaveLog2Action = "-1";
            m_strSaveLog3Fish = "-1";
            m_strSaveLog4Item = "-1";
            m_strSaveLog5RandomBM = "-1";
            return;
        }

        m_strSaveLog2Action = string.Empty;
        if (_strSaveLogAction_Move.Length < 1)
        {
            _strSaveLogAction_Move = "-1";
            _strSaveLogAction_Rotate = "-1";
        }

        m_strSaveLog2Action = _strSaveLogAction_Move + "^" + _strSaveLogAction_Rotate + "^" + _strSaveLogCreateBlock_Color1 + "^" + _strSaveLogCreateBlock_Color2
            + "^" + _strSaveLogCreateBlock_Type;
        
        m_strSaveLog3Fish = string.Empty;
        if(_strSaveLogFish_X.Length > 0)
        {
            m_strSaveLog3Fish = _strSaveLogFish_X + "^" + _strSaveLogFish_Y + "^" + _strSaveLogFish_VecX + "^" + _strSaveLogFish_VecY;
        }
        if (m_strSaveLog3Fish == string.Empty)
        {
            m_strSaveLog3Fish = "-1";
        }

        m_strSaveLog4Item = string.Empty;
        if (_strSaveLogItem_Turn.Length > 0)
        {
            m_strSaveLog4Item = _strSaveLogItem_Turn + "^" + _strSaveLogItem_Type + "^" + _strSaveLogItem_X + "^" + _strSaveLogItem_Y
                + "^" + _strSaveLogItem_Z + "^" + _strSaveLogItem_BX + "^" + _strSaveLogItem_BY;
        }
        if (m_strSaveLog4Item == string.Empty)
        {
            m_strSaveLog4Item = "-1";
        }

        if (m_strSaveLog5RandomBM == string.Empty)
            m_strSaveLog5RandomBM = "-1";
    }

    /// <summary>
    /// "-1" empties the queue. Any other text is split on '_', and each token must be integer text
    /// for Convert.ToInt32; it is cast to a color and appended after whatever is already queued.
    /// </summary>
    public void SetListReplayData_AllColor(string str)
    {
        if (str == "-1")
        {
            _listAllColor.Clear();
            return;
        }

        string[] strSplitAll = str.Split('_');

        for (int i = 0; i < strSplitAll.Length; ++i)
        {
            emBlockColors color = (emBlockColors)System.Convert.ToInt32(strSplitAll[i]);
            _listAllColor.Add(color);
        }
    }

    /// <summary>
    /// Expects at least five '^' parts in the order written by CombineLogActionAndFish; each part
    /// is split on '_' and appended to its queue. With fewer parts, indexing strSplit throws.
    /// </summary>
    public void SetListReplayData_Action(string str)
    {
        if (str == "-1")
        {
            _listBlockMove.Clear();
            _listBlockRotate.Clear();
            _listCreateBlockColor1.Clear();
            _listCreateBlockColor2.Clear();
            _listCreateBlockColorType.Clear();
            return;
        }

        string[] strSplit = str.Split('^');

        string[] strSplitMove = strSplit[0].Split('_');
        for (int i = 0; i < strSplitMove.Length; ++i)
        {
            int move = System.Convert.ToInt32(strSplitMove[i]);
            _listBlockMove.Add(move);
        }

        string[] strSplitRotate = strSplit[1].Split('_');
        for (int i = 0; i < strSplitRotate.Length; ++i)
        {
            emRotateType rotate = (emRotateType)System.Convert.ToInt32(strSplitRotate[i]);
            _listBlockRotate.Add(rotate);
        }

        string[] strSplitColor1 = strSplit[2].Split('_');
        for (int i = 0; i < strSplitColor1.Length; ++i)
        {
            emBlockColors color1 = (emBlockColors)System.Convert.ToInt32(strSplitColor1[i]);
            _listCreateBlockColor1.Add(color1);
        }

        string[] strSplitColor2 = strSplit[3].Split('_');
        for (int i = 0; i < strSplitColor2.Length; ++i)
        {
            emBlockColors color2 = (emBlockColors)System.Convert.ToInt32(strSplitColor2[i]);
            _listCreateBlockColor2.Add(color2);
        }

        string[] strSplitType = strSplit[4].Split('_');
        for (int i = 0; i < strSplitType.Length; ++i)
        {
            int type = System.Convert.ToInt32(strSplitType[i]);
            _listCreateBlockColorType.Add(type);
        }
    }

    /// <summary>
    /// Four '^' parts: x, y, x velocity and y velocity, with the velocities parsed by
    /// Convert.ToSingle.
    /// </summary>
    public void SetListReplayData_Fish(string str)
    {
        if (str == "-1")
        {
            _listFishFlyPosX.Clear();
            _listFishFlyPosY.Clear();
            _listFishVecX.Clear();
            _listFishVecY.Clear();
            return;
        }

        string[] strSplit = str.Split('^');

        string[] strSplitX = strSplit[0].Split('_');
        for (int i = 0; i < strSplitX.Length; ++i)
        {
            int x = System.Convert.ToInt32(strSplitX[i]);
            _listFishFlyPosX.Add(x);
        }

        string[] strSplitY = strSplit[1].Split('_');
        for (int i = 0; i < strSplitY.Length; ++i)
        {
            int y = System.Convert.ToInt32(strSplitY[i]);
            _listFishFlyPosY.Add(y);
        }

        string[] strSplitVX = strSplit[2].Split('_');
        for (int i = 0; i < strSplitVX.Length; ++i)
        {
            float vx = System.Convert.ToSingle(strSplitVX[i]);
            _listFishVecX.Add(vx);
        }

        string[] strSplitVY = strSplit[3].Split('_');
        for (int i = 0; i < strSplitVY.Length; ++i)
        {
            float vy = System.Convert.ToSingle(strSplitVY[i]);
            _listFishVecY.Add(vy);
        }
    }

    /// <summary>
    /// Seven '^' parts in the AddLogItem order; block coordinates and turn and type are integers,
    /// while the vector parts are floats.
    /// </summary>
    public void SetListReplayData_Item(string str)
    {
        if (str == "-1")
        {
            _listItemTurn.Clear();
            _listItemType.Clear();
            _listItemVecX.Clear();
            _listItemVecY.Clear();
            _listItemVecZ.Clear();
            _listItemBlockX.Clear();
            _listItemBlockY.Clear();
            return;
        }

        string[] strSplit = str.Split('^');

        string[] strSplitTurn = strSplit[0].Split('_');
        for (int i = 0; i < strSplitTurn.Length; ++i)
        {
            int n = System.Convert.ToInt32(strSplitTurn[i]);
            _listItemTurn.Add(n);
        }

        string[] strSplitType = strSplit[1].Split('_');
        for (int i = 0; i < strSplitType.Length; ++i)
        {
            int n = System.Convert.ToInt32(strSplitType[i]);
            _listItemType.Add(n);
        }

        string[] strSplitX = strSplit[2].Split('_');
        for (int i = 0; i < strSplitX.Length; ++i)
        {
            float vx = System.Convert.ToSingle(strSplitX[i]);
            _listItemVecX.Add(vx);
        }

        string[] strSplitY = strSplit[3].Split('_');
        for (int i = 0; i < strSplitY.Length; ++i)
        {
            float vy = System.Convert.ToSingle(strSplitY[i]);
            _listItemVecY.Add(vy);
        }

        string[] strSplitZ = strSplit[4].Split('_');
        for (int i = 0; i < strSplitZ.Length; ++i)
        {
            float vz = System.Convert.ToSingle(strSplitZ[i]);
            _listItemVecZ.Add(vz);
        }

        string[] strSplitBX = strSplit[5].Split('_');
        for (int i = 0; i < strSplitBX.Length; ++i)
        {
            int x = System.Convert.ToInt32(strSplitBX[i]);
            _listItemBlockX.Add(x);
        }

        string[] strSplitBY = strSplit[6].Split('_');
        for (int i = 0; i < strSplitBY.Length; ++i)
        {
            int y = System.Convert.ToInt32(strSplitBY[i]);
            _listItemBlockY.Add(y);
        }
    }

    /// <summary>
    /// Uses the same format and handling as SetListReplayData_AllColor, filling the random queue.
    /// </summary>
    public void SetListReplayData_RandomBM(string str)
    {
        if (str == "-1")
        {
            _listRandomBM.Clear();
            return;
        }

        string[] strSplitAll = str.Split('_');

        for (int i = 0; i < strSplitAll.Length; ++i)
        {
            emBlockColors color = (emBlockColors)System.Convert.ToInt32(strSplitAll[i]);
            _listRandomBM.Add(color);
        }
    }

    /// <summary>
    /// Pops the front entry: Remove(list[0]) drops the first equal element, which is index 0
    /// itself. An empty queue gives Empty.
    /// </summary>
    public emBlockColors GetAllColor()
    {
        if (_listAllColor.Count < 1)
            return emBlockColors.emBlockColors_Empty;

        emBlockColors t = _listAllColor[0];
        _listAllColor.Remove(_listAllColor[0]);
        return t;
    }

    /// <summary>
    /// Returning -1 on empty is the end-of-replay signal that CorAIMachineMove reads.
    /// </summary>
    public int GetBlockMove()
    {
        if (_listBlockMove.Count < 1)
            return -1;

        int t = _listBlockMove[0];
        _listBlockMove.Remove(_listBlockMove[0]);
        return t;
    }

    /// <summary>
    /// Returns emMax on empty, which CorAIMachineRotate turns into four rotation steps.
    /// </summary>
    public emRotateType GetBlockRotate()
    {
        if (_listBlockRotate.Count < 1)
            return emRotateType.emMax;

        emRotateType t = _listBlockRotate[0];
        _listBlockRotate.Remove(_listBlockRotate[0]);
        return t;
    }

    /// <summary>
    /// Maps the four current block colors to a rotation index from 0 to 3 by matching fixed layouts
    /// of m_nBlockColorType_0 and m_nBlockColorType_1. For shape type 0, the single type-1 block at
    /// index 3, 0, 1 or 2 gives 0, 1, 2 or 3. For other shapes, the type-1 pair at indices 2-3,
    /// 0-3, 0-1 or 1-2 gives 0 to 3. No match returns 0, the same value as the first layout.
    /// listBlock needs at least four entries.
    /// </summary>
    public int GetPlayerRotate(List<CBlock> listBlock)
    {
        if(SingletonNotCreate<CAIManager>.Instance.m_nBlockShapeType_Now == 0)
        {
            //0 1 숫자 조합
            if (listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 0;
            else if (listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 1;
            else if (listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 2;
            else if (listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 3;
        }
        else
        {
            if (listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 0;
            else if (listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 1;
            else if (listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 2;
            else if (listBlock[0].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[3].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_0
                && listBlock[1].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1
                && listBlock[2].BlockColor == SingletonNotCreate<CAIManager>.Instance.m_nBlockColorType_1)
                return 3;
        }

       
        return 0; 
    }

    /// <summary>
    /// Pops the first color of the next created block; returns Empty when the queue is empty.
    /// </summary>
    public emBlockColors GetCreateBlockColor1()
    {
        if (_listCreateBlockColor1.Count < 1)
            return emBlockColors.emBlockColors_Empty;

        emBlockColors t = _listCreateBlockColor1[0];
        _listCreateBlockColor1.Remove(_listCreateBlockColor1[0]);
        return t;
    }

    public emBlockColors GetCreateBlockColor2()
    {
        if (_listCreateBlockColor2.Count < 1)
            return emBlockColors.emBlockColors_Empty;

        emBlockColors t = _listCreateBlockColor2[0];
        _listCreateBlockColor2.Remove(_listCreateBlockColor2[0]);
        return t;
    }

    /// <summary>
    /// Returns 0 on empty, which cannot be told apart from a recorded 0.
    /// </summary>
    public int GetCreateBlockColorType()
    {
        if (_listCreateBlockColorType.Count < 1)
            return 0;

        int t = _listCreateBlockColorType[0];
        _listCreateBlockColorType.Remove(_listCreateBlockColorType[0]);
        return t;
    }

    /// <summary>
    /// Fish getters each pop one value and return -1 on empty. The position and velocity lists are
    /// popped separately, so reading all four per fish keeps them aligned.
    /// </summary>
    public int GetFishX()
    {
        if (_listFishFlyPosX.Count < 1)
            return -1;

        int n = _listFishFlyPosX[0];
        _listFishFlyPosX.Remove(_listFishFlyPosX[0]);
        return n;
    }

    public int GetFishY()
    {
        if (_listFishFlyPosY.Count < 1)
            return -1;

        int n = _listFishFlyPosY[0];
        _listFishFlyPosY.Remove(_listFishFlyPosY[0]);
        return n;
    }

    /// <summary>
    /// Returns -1f on empty, the same value a recorded velocity of -1 would give.
    /// </summary>
    public float GetFishVecX()
    {
        if (_listFishVecX.Count < 1)
            return -1f;

        float f = _listFishVecX[0];
        _listFishVecX.Remove(_listFishVecX[0]);
        return f;
    }

    public float GetFishVecY()
    {
        if (_listFishVecY.Count < 1)
            return -1f;

        float f = _listFishVecY[0];
        _listFishVecY.Remove(_listFishVecY[0]);
        return f;
    }

    /// <summary>
    /// Peeks without removing; CorAIMachineUseItem removes the head once that turn is used.
    /// </summary>
    public int GetItemTurn()
    {
        if (_listItemTurn.Count < 1)
            return -1;
        return _listItemTurn[0];
    }

    public int GetItemType()
    {
        if (_listItemType.Count < 1)
            return -1;

        int n = _listItemType[0];
        _listItemType.Remove(_listItemType[0]);
        return n;
    }

    /// <summary>
    /// Pops x, y and z together. If any of the three is empty, nothing is removed and (-1, -1, 0)
    /// is returned.
    /// </summary>
    public Vector3 GetItemVector()
    {
        if (_listItemVecX.Count < 1 || _listItemVecY.Count < 1 || _listItemVecZ.Count < 1)
            return new Vector3(-1, -1, 0);

        Vector3 v = new Vector3(_listItemVecX[0], _listItemVecY[0], _listItemVecZ[0]);
        _listItemVecX.Remove(_listItemVecX[0]);
        _listItemVecY.Remove(_listItemVecY[0]);
        _listItemVecZ.Remove(_listItemVecZ[0]);
        return v;
    }

    public int GetItemBlockX()
    {
        if (_listItemBlockX.Count < 1)
            return -1;

        int n = _listItemBlockX[0];
        _listItemBlockX.Remove(_listItemBlockX[0]);
        return n;
    }

    public int GetItemBlockY()
    {
        if (_listItemBlockY.Count < 1)
            return -1;

        int n = _listItemBlockY[0];
        _listItemBlockY.Remove(_listItemBlockY[0]);
        return n;
    }

    public emBlockColors GetRandomBM()
    {
        if (_listRandomBM.Count < 1)
            return emBlockColors.emBlockColors_Empty;

        emBlockColors t = _listRandomBM[0];
        _listRandomBM.Remove(_listRandomBM[0]);
        return t;
    }

    /// <summary>
    /// Turns logging on or off for all AddLog methods and decides whether CombineLogActionAndFish
    /// writes real data or "-1".
    /// </summary>
    public void SetReplaySave(bool bSave)
    {
        m_bIsTBOTReplaySave = bSave;
    }

    void Awake()
    {
        // The bot id is "BOT_" plus the local time as hours, minutes and seconds, for example
        // "BOT_143005" at 14:30:05.
        m_strBotId = "BOT_" + System.DateTime.Now.ToString("HHmmss");

        _nStartFailCount = 0;
        _nResultFailCount = 0;

        // Both replay flags start false, so Update does nothing until OnGetReplayInfo has run.
        m_bIsTBotReplayMode = false;
        m_bIsTBOTReplayStart = false;
    }

    // 테스트 봇: 테스트 빌드를 띄운 웹 페이지가 리플레이를 시작하면 (OnGetReplayInfo) 턴마다 한 수씩 둔다
    // (WorkAIMachine 이 턴이 끝날 때 다음 수를 허락한다)
    void Update()
    {
        // canTouch is checked here and again inside the controller, which can still leave without
        // acting if its other guards fail.
        if (m_bIsTBOTReplayStart && !m_bIsStopAIMachine && SingletonNotCreate<CGameManager>.Instance.canTouch)
        {
            StartCoroutine(CorAIMachineController());
        }
    }

    /// <summary>
    /// Reads run id, result id, game server address, user number and play key from a JSON string.
    /// Null data is ignored and leaves the start flag false, so CorStartReplay keeps polling.
    /// </summary>
    void OnGetReplayInfo(string data)
    {
        if (data != null)
        {
            JSONNode N = JSONNode.Parse(data);

            m_strRunId = (string)N["runId"];
            m_strResultId = (string)N["resultId"];
            m_strReplayUrl = (string)N["gameServer"];
            m_strUserNo = (string)N["userNo"];
            m_strPlayKey = (string)N["playKey"];

            // Empty ids become "-1"; the server address is stored as given.
            if (m_strRunId == string.Empty)
                m_strRunId = "-1";
            if (m_strResultId == string.Empty)
                m_strResultId = "-1";
            if (m_strUserNo == string.Empty)
                m_strUserNo = "-1";

            if (m_strPlayKey == string.Empty)
                m_strPlayKey = "-1";

            // Either branch sets Time.timeScale to 2, doubling game speed.
            if (m_strUserNo == "-1")
            {
                Time.timeScale = 2.0f;
            }
            else
            {
                Time.timeScale = 2.0f;
            }

            // Raising the flag lets Update start turns and ends the CorStartReplay polling loop.
            m_bIsTBOTReplayStart = true;
        }
    }

    /// <summary>
    /// Asks the hosting page for replay info through Application.ExternalCall every two seconds
    /// until the start flag is set.
    /// </summary>
    IEnumerator CorStartReplay()
    {
        while (!m_bIsTBOTReplayStart)
        {
            Application.ExternalCall("GetReplayInfo");
            yield return new WaitForSeconds(2.0f);
        }

        if (m_bIsTBOTReplayStart)
            yield return 0;
    }

    /// <summary>
    /// Loads Config_Stage.txt from the Resources folder under Application.dataPath, one list entry
    /// per line, and resets the stage index to 0. If the file is missing, an empty file is created
    /// and the application quits.
    /// </summary>
    void GetFileStageInfo()
    {
        string txtName = "Config_Stage.txt";
        m_listStageInfo = new List<string>();
        m_listStageInfo.Clear();

        m_nStageInfoIndex = 0;

        string path = Application.dataPath + @"/Resources/" + txtName;
        if (File.Exists(path))
        {
            StreamReader file = File.OpenText(path);
            string line = null;

            while ((line = file.ReadLine()) != null)
            {
                m_listStageInfo.Add(line);
            }
        }
        else
        {
            File.CreateText(path);
            Application.Quit();
        }
    }

    //=======================================================
    //	enum / class
    //=======================================================
    public enum emRotateType : int
    {
        /// <summary>
        /// emNull is an alias of emNone (both 0); emMax (4) bounds the brain's rotation loop and is
        /// the empty-queue value of GetBlockRotate.
        /// </summary>
        emNone = 0,
        emNull = emNone,
        emOne,
        emTwo,
        emThree,
        emMax
    }

    enum emDirectType : int
    {
        emLeft = 0,
        emRight,
        emDown,
    }

    /// <summary>
    /// Holds one candidate cell or the chosen placement: column, height, color, connect count,
    /// rotation, empty-space flag, priority, and bFirstValue, which stays true until SetData
    /// records a choice.
    /// </summary>
    public class DownBlockInfo
    {
        public int nX;
        public int nY;
        public emBlockColors emColor;
        public int nConnect;
        public emRotateType emRotate;
        public bool bEmptySpace;
        public bool bFirstValue;
        public int nPriority;

        /// <summary>
        /// Leaves every field at its default, so bFirstValue starts false here; only Init sets it
        /// true.
        /// </summary>
        public DownBlockInfo()
        {

        }

        public void Init()
        {
            this.nX = 0;
            this.nY = 0;
            this.emColor = emBlockColors.emBlockColors_Empty;
            this.nConnect = 0;
            this.emRotate = emRotateType.emNone;
            this.bEmptySpace = false;
            this.bFirstValue = true;
            this.nPriority = 0;
        }

        /// <summary>
        /// Records a chosen placement and clears bFirstValue, which
        /// CheckFirstValueResetPositionData reads to tell whether any candidate was accepted. Color
        /// and the empty-space flag are left untouched.
        /// </summary>
        public void SetData(int x, int y, int connect, emRotateType rotate, int count)
        {
            this.nX = x;
            this.nY = y;
            this.nConnect = connect;
            this.emRotate = rotate;
            this.nPriority = count;
            this.bFirstValue = false;
        }
    }
}
