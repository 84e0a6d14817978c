/*
 * Runs the falling-block play loop of the game manager. It polls input and tracks orientation each
 * frame, sets up the spawn point and control sensitivity, then rotates, shifts and drops the group
 * of new blocks. It also handles continuing after game over and re-triggers idle behavior on board
 * slots. The group lives in ListNewBlock, and rotating, moving or dropping only acts while its
 * first block is in stayWait. The first of those calls only sets isGameStart. ContinueGame stops
 * every coroutine on this component, adds moves, time or count-boom turns, and then restarts the
 * next-block flow.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

//-------------------------------------------
/// <summary>
/// 게임매니져 (CGameManager.cs)
/// </summary>
//-------------------------------------------
public partial class CGameManager : SingletonNotCreate<CGameManager>
{

    #region private 변수
    /// <summary>
    /// Runs every frame. It polls input, then derives landscape mode from the screen size; a square
    /// screen counts as landscape because the test is &gt;=.
    /// </summary>
    void Update()
    {
        this.inputControllerT();

		if(UnityEngine.Screen.width >= UnityEngine.Screen.height)
		{
			SingletonNotCreate<CUIManager>.Instance.isLandscapeMode = true;
		}
		else
		{
			SingletonNotCreate<CUIManager>.Instance.isLandscapeMode = false;
		}

        // ShowUI runs only when the mode differs from beforIsLandscapeMode, which is then updated.
        // The UI is rebuilt once per orientation change instead of every frame.
        if(SingletonNotCreate<CUIManager>.Instance.isLandscapeMode != beforIsLandscapeMode)
        {
			SingletonNotCreate<CUIManager>.Instance.ShowUI();
            beforIsLandscapeMode = SingletonNotCreate<CUIManager>.Instance.isLandscapeMode;
        }
    }

    ///////////////////////////////////

    private void initGameManager()
    {
        // Sets the shared scale and replaces the new-block, next-block and destroy-group lists
        // with fresh empty ones. This has to run before anything adds to those lists, and any
        // earlier contents are dropped.
        double curRate = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);
        Singleton<MyGameInfo>.Instance.scaleSize = 0.01f;


		// 블록 리스트를 초기화 한다.
		//-------------------------
		this.ListNewBlock = new List<CBlock>();
		this.ListNextBlock = new List<CBlock>();

		// 블리 삭제 리스트
		this._listDestoryBlocks = new List<List<CBlock>>();
		//------------------

    }


    /// <summary>
    /// Counts down for time mode. Once isGameStart is true it waits 2 seconds, then adds up frame
    /// time and takes one off fCloseTime every full second. The accumulator is reset to 0 instead
    /// of reduced by 1, so the leftover fraction of each second is lost.
    /// </summary>
    private IEnumerator CorTimeDownFun()
    {
		float downTime = 1.0f;
		float currentTime = 0.0f;
		bool isFirst = true;
		while(true)
		{
			// NOTE : 게임이 시작 되었다면.
			if(this.isGameStart)
			{
				// The 2-second grace happens once per coroutine run. The fresh run started by
				// ContinueGame waits again once the game is started.
				if(isFirst == true)
				{
					isFirst = false;
					yield return new WaitForSeconds(2.0f);
				}

				currentTime += Time.deltaTime;
				if(currentTime >= downTime)
				{
					currentTime = 0.0f;

					MyGameInfo.mcd_playInfo.fCloseTime -= 1;

					// Game over fires only below zero, so the label shows 0 for a full second
					// first. For example, 1 becomes 0 and is shown, and the next tick reaches -1
					// and ends the game. StopAllCoroutines runs before the game-over coroutine
					// starts, so that coroutine is not stopped.
					if(MyGameInfo.mcd_playInfo.fCloseTime < 0)
					{
						StopAllCoroutines();
						StartCoroutine(CorSendGameOver(true, false));
						break;
					}

					// If the stage is cleared or the game-over lock is set, the countdown ends
					// quietly without a game over. The label updates only while both flags are
					// false.
					if(this.isClear == false && this.isGameOverClearLock == false)
					{
						SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(Convert.ToString(MyGameInfo.mcd_playInfo.fCloseTime));
					}
					else
					{
						break;
					}
				}
			}
			// Yields one frame per pass so Time.deltaTime adds up per frame. Before the game
			// starts, the loop just idles here.
			yield return 0;
		}
    }
  	//---------------------

    public IEnumerator CorContinueClose()
    {
        // Closes a game that is not continued. For the three listed boss types it first waits for
        // the boss end event; other boss types skip that step. It then waits for the count-boom
        // end action if one is set, and finally starts the game-over animation and the post-game
        // popup check. Each yield return waits for the inner coroutine to finish, which keeps
        // these steps in order.
        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)bossType.eatBlock)
        {
            yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));
        }
        else if (MyGameInfo.mcd_playInfo.numBossStageType == (int)bossType.Demon)
        {
            yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));
           
        }
        else if (MyGameInfo.mcd_playInfo.numBossStageType == (int)bossType.Cat)
        {
            yield return StartCoroutine(Singleton<CBossManager>.Instance.CorEndBossEvent(false));

        }
        // ContinueGame clears EndCountBoom, so this step runs only when it is still set.
        if(EndCountBoom != null)
        {
            yield return StartCoroutine(EndCountBoom.CorEndAction());
        }

		SingletonNotCreate<SAniManager>.Instance.StartGameOver();

        StartCoroutine(SingletonNotCreate<CEndGamePopup>.Instance.Check_AfterGame(false));

    }

    /// <summary>
    /// 4X Item 사용시 처리
    /// </summary>
    public void ContinueGame()
    {

        // Stops every coroutine on this component, including the countdown, rotations and the
        // next-block flow. It then clears the clear and game-over flags so the countdown and label
        // updates can run again.
        this.StopAllCoroutines();
        isClear = false;
        this.isGameOverClearLock = false;

        
        // The continue tier is capped at 3, so a fourth or later continue reuses the third tier:
        // the switch default and base plus 3. For example, in block mode the third and every later
        // continue append "203,".
        nContinueGameCount  ++;
        if (nContinueGameCount >= 3)
        {
            nContinueGameCount   = 3;
        }

		SingletonNotCreate<CMainSceneManager>.Instance.m_strContinueTime	= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();


        // When a count boom ended the game, the continue sets every count boom's current turn back
        // to its max turn and clears EndCountBoom instead of adding moves or time. The appended
        // code is 210 plus the tier.
        if (EndCountBoom != null) //카운트 차면 터지는 거면.
        {
            EndCountBoom = null;
            strContinueItem += (210 + nContinueGameCount) + ",";

            foreach (CCountBoom scrTmp in SingletonNotCreate<CStageManger>.Instance.listCountBoom) //리미트 없음.
            {
                scrTmp.S_currentTurn = scrTmp.S_MaxTurn; //턴수만. 데미지는 리미트가.
            }
        }
        else
        {
            // In block mode the remaining block count is replaced by the tier's move amount, while
            // the start block count and the AI added-turn count are increased by it. For example,
            // with a tier amount of 5 and 0 moves left, S_allBlockCount becomes 5 and
            // m_nStartBlockCount grows by 5.
            if (gameType == emGameType.emGameType_Block)
            {
                strContinueItem += (200 + nContinueGameCount) + ",";

                switch (nContinueGameCount)
                {
                    case 1:

						S_allBlockCount                                  = SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_num;
						m_nStartBlockCount                              += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_num;
						SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_num;

                        break;
                    case 2:
						S_allBlockCount                                  = SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_num;
						m_nStartBlockCount                              += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_num;
						SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove2_num;

                        break;
                    default:
						S_allBlockCount                                  = SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_num;
						m_nStartBlockCount                              += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_num;
						SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount += SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove3_num;


                        break;
                }

				// Shows the new count, hides both empty markers and starts the AI helper's
				// continue routine.
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + S_allBlockCount);

				this.traEmpty_P.gameObject.SetActive(false);
				this.traEmpty_L.gameObject.SetActive(false);
				StartCoroutine(SingletonNotCreate<CAIManager>.Instance.CorStartAIHelperContinue());


            }
            else
            {
                // In time mode the continue appends 222 plus the tier, adds 30 seconds and resets
                // the block time scale to 1. It then drops the current group as a non-key drop and
                // restarts the countdown that was stopped above. For example, a timeout at -1
                // resumes at 29.
                strContinueItem += (222 + nContinueGameCount) + ",";

				MyGameInfo.mcd_playInfo.fCloseTime += 30;
                SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime(string.Empty + MyGameInfo.mcd_playInfo.fCloseTime);
				privateBlockTimeScale               = 1;
				DropBlock(false);
				StartCoroutine(this.CorTimeDownFun());

            }
        }

        // Runs for every continue path, whichever branch was taken above.
        DataResultBaseSetting(false);

        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)bossType.eatBlock)
        {
            SingletonNotCreate<CBossController>.Instance.SetAni(SingletonNotCreate<CBossController>.Instance.backIdle, false);
        }
        // For new stage type 2, the hold flag is set only when exactly one turn is left.
        if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            if(m_scrNewTypeStageHelper.m_nLeftTurn == 1)
            {
                isHoldDropInRailMove = true;
            }


        }

        // Restarts the next-block flow, since StopAllCoroutines above ended any running one.
        StartCoroutine(CorNextBlock2(true));

    }
    //////////////////////
    //Map Create. 이동 포인트 시작 포인트 정의.
    ////////////////////////
    public void CreateMap()
    {
        // Sets the cell size to 0.72 and starts the controller setup. It then places the spawn
        // point 1.5 cells left of and 7.5 cells above this object. With the object at the origin
        // the spawn is (-1.08, 5.4) and a half cell is 0.36.
        Singleton<MyGameInfo>.Instance.moveSize = this.BlockMoveSize = 0.72f;

        this.SetControl();

        this.BlockHalfMoveSize = BlockMoveSize / 2;

        this._createBlockXY.x = this.gameObject.transform.position.x - BlockMoveSize * 1.5f;
        this._createBlockXY.y = BlockMoveSize * 7.5f + this.gameObject.transform.position.y;
        // The real spawn point adds _fCreatedBlockYoffset to y only.
        this._createBlockXYReal = new Vector3(this._createBlockXY.x, this._createBlockXY.y + this._fCreatedBlockYoffset, 0);

        // The start row is two cells below the spawn, and the end row is m_nBaseY cells lower
        // still. For example, 5.4 - 1.44 = 3.96, and with m_nBaseY of 10, 3.96 - 7.2 = -3.24.
        m_startYPos =_createBlockXY.y - Singleton<MyGameInfo>.Instance.moveSize * 2;
        m_endYPos = m_startYPos - Singleton<MyGameInfo>.Instance.moveSize * MyGameInfo.mcd_playInfo.m_nBaseY;

                
	          // Skin_Theme 때문에 추가
		SingletonNotCreate<CSkinChangeManager>.Instance.SetChangeThemeSkin();

    }

    //----
    public void SetControl()
    {
        StartCoroutine(CorSetController());
    }

    /// <summary>
    /// Moves the marker under the UI camera and converts its x from the UI camera to the main
    /// camera, then from world to screen space. That screen x is scaled by the in-game control
    /// setting 1 to 5 into the horizontal and vertical thresholds plus a speed, and higher settings
    /// give smaller values. Both thresholds come from x alone. For example, screen x 100 with
    /// setting 2 gives standardX 120, standardY 70 and addSpeed 1.1. Any other setting leaves the
    /// previous values in place.
    /// </summary>
    IEnumerator CorSetController()
    {
        objStandardPos.parent = UICamera.mainCamera.transform; 
        Vector3 tmpVec = new Vector3(this.objStandardPos.position.x, 0 , 0);

        // NOTE : UI카메라 포지션을 좌표 계산
        tmpVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(tmpVec);
        // 게임 화면에 월드 좌표를 계산한다.
        tmpVec = Singleton<MyUtil>.Instance.GetPosMainCamWoldPointToScreenPoint(tmpVec);

		switch (SingletonNotCreate<CMainSceneManager>.Instance.Get_SetupControlInGame())
        {
            case 1:
                this.standardX = tmpVec.x * 1.5f;
                this.standardY = tmpVec.x * 1f;

                this.addSpeed = 1.2f;
                break;

            case 2:
                this.standardX = tmpVec.x * 1.2f;
                this.standardY = tmpVec.x * 0.7f;

                this.addSpeed = 1.1f;
                break;

            case 3:
                this.standardX = tmpVec.x * 1f;
                this.standardY = tmpVec.x * 0.6f;

                this.addSpeed = 1f;
                break;

            case 4:
                this.standardX = tmpVec.x * 0.7f;
                this.standardY = tmpVec.x * 0.4f;
                this.addSpeed = 0.8f;
                break;

            case 5:
                this.standardX = tmpVec.x * 0.4f;
                this.standardY = tmpVec.x * 0.4f;
                this.addSpeed = 0.6f;
                break;
        }

        // The marker stays under the UI camera until the end of the frame, then goes back under
        // tranActorLeftDown.
        yield return new WaitForEndOfFrame();

        objStandardPos.parent = tranActorLeftDown;
    }

    /// <summary>
    /// 난수를 뽑는데, beforBlockColor 색과, 비슷한 색에 대한 확률을 낮출 수 있다.
    /// 연속 3개 겹치는 것을 방지할 수 있다.
    /// </summary>
    /// <param name="i"></param>
    /// <param name="compA"></param>
    /// <param name="compB"></param>
    /// <param name="beforBlockColor"></param>
    /// <returns></returns>
    public int PickColorinCreateBlock(int i, int compA, int compB, int beforBlockColor)
    {
        // Returns -1 unless i equals compA or compB. Otherwise it picks an index with
        // SelectorRelative from the dataProbSelectro weights, giving the previous color weight 0
        // for this pick only and restoring it afterwards. For example, weights {3,3,3} with
        // previous color 1 are drawn as {3,0,3}, and the table returns to {3,3,3}. A previous
        // color of -1 means nothing is excluded.
        int myBlockPick = -1;
        if(i == compA || i == compB)
        {
            int beforProbTable = -1;
            // 아래 조건, 전에 나온 것에 대해서, 확률을 낮춘다. 연속 3개 겹치는 것을 방지한다.
            if(beforBlockColor != -1)
            {
                beforProbTable = dataProbSelectro[beforBlockColor];
                dataProbSelectro[beforBlockColor] = 0;
            }

            myBlockPick = Singleton<MyProbSelector>.Instance.SelectorRelative(dataProbSelectro);

            if(beforBlockColor != -1 && beforProbTable != -1)
            {
                dataProbSelectro[beforBlockColor] = beforProbTable;
            }
        }

        return myBlockPick;
    }


    /// <summary>
    /// 블록 이동 하기. true면 시계 방향, false면 반시계 방향.
    /// </summary>
    /// <param name="isDown"></param>
    public void RotateNewBlocks(bool isDown)
    {

        // Ignores the call while a rotation runs or the group is empty. Otherwise it resets the
        // per-rotate tip counter, records the direction read by m_bRotateDown and starts the
        // rotation coroutine.
        if (this.isRotating || ListNewBlock.Count == 0)
            return;

        this._nTipDropPerRotate = 0;

        this._bRotateDown = isDown;
        this.StartCoroutine(CorRotateNewBlocks(isDown));
    }


    /// <summary>
    /// 회전 하였을 때, 회전 이동 타입.
    /// </summary>
    public bool m_bRotateDown
    {
        // NOTE : 가져오는 부분만.
        get
        {
            return _bRotateDown;
        }
    }

    /// <summary>
    /// Rotates the block group one step. The first pass records up to two indices of blocks still
    /// in Downing or stayWait. If some block has left those states and two movable ones remain,
    /// only those two are swapped. The second pass gives each movable block a direction and
    /// animates it, waiting only on the last one. ListNewBlock is then reordered to match the new
    /// positions. When isDown is true the traversal runs upward from index 0, otherwise downward
    /// from the last index.
    /// </summary>
    public IEnumerator CorRotateNewBlocks(bool isDown)
    {
        // NOTE : 멈추는 상태라면.
        if (this.ListNewBlock[0].State != emBlockState.emBlockState_stayWait)
        {
            // NOTE : 스킵.
            yield break;
        }

        // Every exit below this point clears isRotating, so RotateNewBlocks can accept the next
        // call.
        this.isRotating = true;
        
        // NOTE : 입력에 사용한 글로벌
        this.inputCurrentTime = 0;

        // The first rotate input only starts the game and does not rotate.
        if (this.isGameStart == false)
        {
            this.isGameStart = true;
            this.isRotating = false;
            yield break;
        }

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockChange);

        bool isLastTwo  = false;

        // 1. 새로 생기는 블럭 각각에 대해서 끝에 것과 회전타입을 지정.
        int twoCount = 0;
        // count is the index in traversal order, so LastTwoCount holds the first two movable
        // indices met. For example, with isDown false and four blocks where index 3 has stopped,
        // count runs 3,2,1,0, isLastTwo is true and LastTwoCount is {2,1}.
        int count = 0;

        if(isDown == false)
        {
            count = ListNewBlock.Count - 1;
        }

        //중간에 블럭이 이동 중이라면 정상적으로 이동하지 않도록
        LastTwoCount[0] = -1;
        LastTwoCount[1] = -1;



        CBlock scriptBlock   = null;
        CBlock lastObj = null;
        foreach (CBlock tmpObj in ListNewBlock)
        {
            scriptBlock = null;

			scriptBlock = (CBlock) tmpObj;
            scriptBlock.m_bDoilLock = false;


            bool b = scriptBlock == null;
            if (b == true || (scriptBlock.State != emBlockState.emBlockState_Downing && scriptBlock.State != emBlockState.emBlockState_stayWait))
            {
				isLastTwo = true;

				if(isDown == true)
				{
					++ count;
				}
				else
				{
					-- count;
				}
            }
            else
            {
                if (twoCount < 2)
                {
                    LastTwoCount[twoCount] = count;
                    ++twoCount;
                }

				if(isDown == true)
				{
					++ count;
				}
				else
				{
					-- count;
				}
            }

        }

        count = 0;
		if(isDown == false)
        {
            count = ListNewBlock.Count - 1;
        }

        // With fewer than two movable blocks recorded, swap mode is off and the normal path
        // rotates whatever can still move.
        if (LastTwoCount[0] == -1 || LastTwoCount[1] == -1)
        {
            isLastTwo   = false;
        }

        foreach (CBlock tmpObj in ListNewBlock)
        {
            scriptBlock = null;

			scriptBlock = (CBlock) tmpObj;

            bool bNULLorNGUITools = scriptBlock == null || (scriptBlock.State != emBlockState.emBlockState_Downing && scriptBlock.State != emBlockState.emBlockState_stayWait);
            if (bNULLorNGUITools)
            {
                if (isLastTwo == true)
                {
                    // The second loop yields while it waits on animations, so states can change in
                    // between. In swap mode, a recorded index that has stopped aborts the rotation
                    // without reordering the list.
                    if (count == LastTwoCount[0] || count == LastTwoCount[1])
                    {
                        this.isRotating = false;
                        yield break;
                    }
                }

                if (isDown == true)
                {
                    ++ count;
                }
                else
                {
                    -- count;
                }
                continue;
            }


            // In normal mode the direction is the index cast to emRotateBlock when isDown is true.
            // Otherwise it is index+1, with the last index wrapping to Right. For example, with
            // four blocks and isDown false, index 3 goes Right and index 0 uses value 1.
            emRotateBlock emVec;
            if (isDown == true)
            {
                emVec = (emRotateBlock)count;

            }
            else
            {
                emVec =
                        count == ListNewBlock.Count - 1 ? emRotateBlock.emRotateBlock_Right : (emRotateBlock)(count + 1);
            }

            // Swap mode overrides the direction by index: 0 and 1 move Down, and 2 and 3 move Top.
            // Indices outside 0 to 3 keep the earlier value.
            if (isLastTwo == true)
            {

                switch (count)
                {
                    case 0:
                        emVec = emRotateBlock.emRotateBlock_Down;
                        break;
                    case 1:
                        emVec = emRotateBlock.emRotateBlock_Down;
                        break;
                    case 2:
                        emVec = emRotateBlock.emRotateBlock_Top;
                        break;
                    case 3:
                        emVec = emRotateBlock.emRotateBlock_Top;
                        break;
                }

            }

            // Only the last block in traversal order is awaited, index 3 going up or index 0 going
            // down. The other blocks animate at the same time, and the list is reordered after
            // that final animation ends.
            if (isDown == true)
            {
                if (count == 3)
                {
                    yield return this.StartCoroutine(moveRotate(this.ListNewBlock[count], emVec, isDown, isLastTwo));
                }
                else
                {
                    this.StartCoroutine(moveRotate(this.ListNewBlock[count], emVec, isDown, isLastTwo));
                }

                ++ count;

                if (this.ListNewBlock.Count == count)
                {
                    break;
                }
            }
            else
            {
                if (count == 0)
                {
                    yield return this.StartCoroutine(moveRotate(this.ListNewBlock[count], emVec, isDown, isLastTwo));
                }
                else
                {
                    this.StartCoroutine(moveRotate(this.ListNewBlock[count], emVec, isDown, isLastTwo));
                }
                count--;
                if (count == -1)
                {
                    break;
                }
            }
        }
		// In normal mode a group of fewer than four is left unordered. Otherwise, going up the
		// last element moves to the front, so [A,B,C,D] becomes [D,A,B,C]. Going down the first
		// moves to the end, giving [B,C,D,A]. After the ascending loop count equals the list size,
		// so count-1 is the last index.
		if(isLastTwo == false)
		{
            if(ListNewBlock.Count < 4)
            {
                this.isRotating = false;
                yield break;
            }
			// 2. 입력 하기.
			if(isDown == true)
			{
                lastObj = ListNewBlock[count-1];
				ListNewBlock.RemoveAt(count-1);
				ListNewBlock.Insert (0,lastObj);
			}
			else
			{
				lastObj = ListNewBlock [0];
				ListNewBlock.RemoveAt(0);
				ListNewBlock.Add (lastObj);
			}
		}
		else
		{
			// Swap mode just exchanges the two recorded entries.
			CBlock tmpObj1 =  null;
			CBlock tmpObj2 =  null;
			tmpObj1 = (CBlock)ListNewBlock[LastTwoCount[0]];
			tmpObj2 = (CBlock)ListNewBlock [LastTwoCount [1]];
			ListNewBlock [LastTwoCount [0]] = tmpObj2;
			ListNewBlock [LastTwoCount [1]] = tmpObj1;
		}

        this.isRotating = false;





        // Stage types 1 and 3 refresh the block preview after every completed rotation.
        if(MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            StartCoroutine(m_scrNewTypeStageHelper.CorAIShowBlockPreview());
		}

    }


	/// <summary>
	/// Moves one block one cell. Each step the target is recomputed as the current position plus
	/// the distance still left (BlockMoveSize minus distance moved), and the block advances
	/// speedRotation times the step. It snaps to the target when within 0.2, when the direction
	/// flips after an overshoot, or when the block leaves Downing or stayWait. In swap mode it
	/// snaps at once.
	/// </summary>
	private IEnumerator moveRotate(CBlock scripteBlock, emRotateBlock Vector, bool isDown, bool isLastTwo)
	{
		float beforMoveSize = 0;
		float tmpMoveSize = 0;

        Transform MyTran = scripteBlock.transform;

        if (CHelpBox.Instance.m_bPlying == true)
        {
            CHelpBox.Instance.DownCatHelpBox();
        }

		// 블록 2개를 진행하였을 때에는 바로 이동 시킬 수 있도록 해준다.
		// 각각의 루틴을 위해서 만들어 준다.

		scripteBlock.ISRotating = true;

		switch(Vector)
		{
		case emRotateBlock.emRotateBlock_Right:
			{
				break;
			}
		case emRotateBlock.emRotateBlock_Down:
			{
				break;
			}
		case emRotateBlock.emRotateBlock_Left:
			{
				break;
			}
		case emRotateBlock.emRotateBlock_Top:
			{
				break;
			}
		}

		Vector3 toVec = Vector3.zero;
		Vector3 beforDir = Vector3.zero;
		Vector3 dir = Vector3.zero;
		float distance = 0;
        bool isFirst = true;
		float addTime = 0f;
        bool isFixed = false;


		// 조건부로 풀어 버린다.
		while(true)
		{


			// Unity reports a destroyed transform as null, which ends the animation.
			if(MyTran == null)
				break;

			switch(Vector)
			{
			case emRotateBlock.emRotateBlock_Right:
				{
					toVec = new Vector3(MyTran.position.x + (BlockMoveSize - beforMoveSize),MyTran.position.y,0);
					break;
				}
			case emRotateBlock.emRotateBlock_Down:
				{
					toVec = new Vector3(MyTran.position.x,MyTran.position.y - (BlockMoveSize - beforMoveSize),0);
					break;
				}
			case emRotateBlock.emRotateBlock_Left:
				{
					toVec = new Vector3(MyTran.position.x - (BlockMoveSize - beforMoveSize),MyTran.position.y,0);
					break;
				}
			case emRotateBlock.emRotateBlock_Top:
				{
					toVec = new Vector3(MyTran.position.x,MyTran.position.y + (BlockMoveSize - beforMoveSize),0);
					break;
				}
			}

			// 범위를 넘어갔을 때 : 아래 로직으로 들어가서 빠른 회전을 수행한다.
			// 리턴되자 마자 부숴진다.

			if(isLastTwo)
			{
				MyTran.position = toVec;
				yield break;
			}


			dir = toVec - MyTran.position;
			distance = dir.magnitude;

			dir.Normalize ();

            if(isFirst == true)
            {
                isFirst = false;
                beforDir = dir;
            }


            bool b = scripteBlock.State == emBlockState.emBlockState_Downing || scripteBlock.State == emBlockState.emBlockState_stayWait;
            if (b == false)
            {
                MyTran.position = toVec;
                scripteBlock.ISRotating = false;
                break;
            }


			// Uses the smaller of deltaTime and fixedDeltaTime. For example, at 0.016 against 0.02
			// it steps 0.016 and yields a frame. At 0.033 it steps 0.02 and waits for the fixed
			// update.
			if(Time.fixedDeltaTime >Time.deltaTime)
			{
				addTime = Time.deltaTime;
				isFixed = false;
			}
			else
			{
				addTime = Time.fixedDeltaTime;
				isFixed = true;

			}

			// For example, with a cell of 0.72 and a step of 0.2, the distance checked before each
			// move runs 0.72, 0.52 and 0.32. The fourth check sees 0.12, which is 0.2 or less, so
			// the block snaps.
			if(distance <= 0.2f || beforDir != dir)
			{
				MyTran.position = toVec;
				scripteBlock.ISRotating = false;
				break;
			}
			tmpMoveSize = speedRotation*addTime;
			MyTran.position += dir * (tmpMoveSize);
			beforMoveSize += tmpMoveSize;
			beforDir = dir;

			if(isFixed == true)
			{
				yield return new WaitForFixedUpdate();
			}
			else
			{
				yield return 0;
			}
		}
    }



    /// <summary>
    /// The first call only starts the game. After that it returns unless the group is non-empty and
    /// its first block is waiting. A first pass computes each block's target one cell left or
    /// right, and if any block fails the limit test the whole method returns with nothing moved.
    /// Blocks not in Downing or stayWait get the (-1,-1,-1) marker and stay where they are. A
    /// second pass applies the targets.
    /// </summary>
    public void MoveLeftRight(bool isLeft)
    {

        if (this.isGameStart == false)
        {
            this.isGameStart = true;
            return;
        }
        // 무언가 회전 중이라면.
        if (this.ListNewBlock.Count == 0 || this.ListNewBlock[0].State !=emBlockState.emBlockState_stayWait )
            return;

        this._nTipDropPerMove = 0;
        this.inputCurrentTime = 0.0f;


        Vector3 IgnoreVec3 = new Vector3(-1, -1, -1);
        
        Vector3[] tmpListMoveObj = new Vector3[this._numNewBlock];
        Vector3 compVec = Vector3.zero;

        int count = 0;
        foreach (CBlock tmpObj in ListNewBlock)
        {
            CBlock scriptCBlock = (CBlock) tmpObj;

            if (scriptCBlock == null)
            {
                ++ count;
                continue;
            }
            scriptCBlock.m_bDoilLock = false;


            bool NULLorNGUITools = scriptCBlock.State == emBlockState.emBlockState_Downing
                                     || scriptCBlock.State == emBlockState.emBlockState_stayWait;
            if (!NULLorNGUITools)
            {
                tmpListMoveObj[count] = IgnoreVec3;
                ++ count;
                continue;
            }

            if (isLeft)
            {
                {
                    compVec = scriptCBlock.geussToVec(emRotateBlock.emRotateBlock_Left);
                    // The left move is rejected when the new x plus half a cell is at or left of
                    // the guessed left x. For example, a target of 0 with a half cell of 0.36 is
                    // rejected when compVec.x is 0.36.
                    tmpListMoveObj[count] = scriptCBlock.transform.position - new Vector3(BlockMoveSize, 0, 0);
                    // 이동 거리가 넘는다면.
                    if ((tmpListMoveObj[count].x + BlockHalfMoveSize <= compVec.x))
                    {
                        return;
                    }
                }
            }
            else
            {
                compVec = scriptCBlock.geussToVec(emRotateBlock.emRotateBlock_Right);

                {
                    tmpListMoveObj[count] = scriptCBlock.transform.position + new Vector3(BlockMoveSize, 0, 0);
                    // The right move is rejected when the new x plus half a cell reaches the
                    // guessed right x plus one full cell.
                    if (tmpListMoveObj[count].x + BlockHalfMoveSize >= compVec.x + BlockMoveSize)
                    {
                        return;
                    }
                }
            }

            ++ count;

            // The sound plays once per block that passes the check, so a four-block move can play
            // it up to four times.
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockLeftRight);
        }

        count = 0;
        foreach (CBlock scriptCBlock in ListNewBlock)
        {
            if (scriptCBlock == null)
            {
                ++ count;
                continue;
            }

            // NOTE : 무시하는 값이라면.
            if (tmpListMoveObj[count] == IgnoreVec3)
            {
                ++ count;
                continue;
            }

            scriptCBlock.transform.position = tmpListMoveObj[count];

            ++ count;
        }

        // Keeps the spotlight aligned with the moved group and refreshes the preview for stage
        // types 1 and 3.
        if (splight.isShow)
        {
            splight.SetPos();
        }

        if(MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            StartCoroutine(m_scrNewTypeStageHelper.CorAIShowBlockPreview());
		}

    }

    private void onFinishedTweenMoveLeftRight()
    {
		// Counts one finished move and clamps the counter so it never goes below zero.
		_countIsNewBlockMoving-=1;
    	if(this._countIsNewBlockMoving <= 0)
    	{
    		this._countIsNewBlockMoving = 0;
    	}
    }


    //------------
    // 블럭 떨어 뜨리기.
    // isKey는 스스로 판단에 보내는지.
    public void DropBlock(bool isKey)
    {

        // Does nothing unless isUsingItem is true. For stage 16 with the tutorial lock set, the
        // third drop removes the highlight, since the test is an exact match on 3.
        if (isUsingItem == false)
        {
            return;
        }

        if(isStage1TutorialLock == true && SingletonNotCreate<CStageManger>.Instance.stageNum == 16)
        {
            ++ ixvetroDropCount;
            if(ixvetroDropCount == 3)
            {
				if(obj_BlockHighlight.gameObject != null)
				{
	                is_HighLightMove = false;
	                ixvetroFake = 0;
	                Destroy(obj_BlockHighlight.gameObject);
				}
            }
        }


        this.inputCurrentTime = 0.0f;


        if(CHelpBox.Instance.m_bPlying == true)
        {
            CHelpBox.Instance.DownCatHelpBox();
        }
        // The first drop input only starts the game.
        if (this.isGameStart == false)
        {
            this.isGameStart = true;
            return;
        }

        // Reads index 3, so a non-empty group must hold at least four entries when this runs.
        if (this.ListNewBlock.Count != 0)
        {
            bool b = (this.ListNewBlock[3] != null && this.ListNewBlock[3].typeFxBoom != emFxBoom.emFxBoom_none);
            if (b == true)
            {
                this.ListNewBlock[3].SetFxBoom();
            }
        }
        

        splight.DropBlockHide();


        

        // 블록 떨어 뜨리기.
        if (this.ListNewBlock.Count > 0 && ListNewBlock[0].State == emBlockState.emBlockState_stayWait)
        {
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BlockDrag);
        }

        CBlock scripteBlock;

        // Walks from the last index down. Outside key drops in time mode, the first block not in
        // stayWait ends the whole method. That also skips the preview hide, the action log and the
        // next block. For example, if index 3 is already falling, nothing drops. On key drops in
        // time mode, only Downing blocks get the user speed.
        for (int i = ListNewBlock.Count - 1; i >= 0; i--)
        {

            scripteBlock = ListNewBlock[i];
            
            if(scripteBlock.myBg != null)
            {
                Destroy(scripteBlock.myBg.gameObject);
            }

            if (this.gameType == emGameType.emGameType_Time)
            {
                // 타임 업 그래프에서만동...
                if (isKey == true)
                {
                    if (scripteBlock.State != emBlockState.emBlockState_Downing)
                        continue;

                    scripteBlock.SpeedDownUser = speedDownUser;
                }
                else
                {
                    if (scripteBlock == null || scripteBlock.State != emBlockState.emBlockState_stayWait)
                        return;

                    scripteBlock.SpeedDownUser = speedDownUser;
                    scripteBlock.DownStart();
                }
            }
            else
            {
                if (scripteBlock == null || scripteBlock.State != emBlockState.emBlockState_stayWait)
                    return;

                scripteBlock.SpeedDownUser = speedDownUser;
                scripteBlock.DownStart();
            }

                this.StartCoroutine(scripteBlock.CorSetChageLayerToPlayWait());
        }

        if(MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            m_scrNewTypeStageHelper.HidenPriveiwBlocks();
        }

        if(this.ListNewBlock.Count > 0)
        {

            // The logged index is the first block's offset from the make start in cells, rounded.
            // For example, x 0.36 from a start at -1.08 with a 0.72 cell gives 2.
            int log_nIndex = (int)Mathf.Round((this.ListNewBlock[0].transform.position.x - CStageManger.Instance.startBlockMakeXY.x) / CGameManager.Instance.BlockMoveSize);
            int log_nDirection  = CTBotManager.Instance.GetPlayerRotate(this.ListNewBlock);

            CTBotManager.Instance.AddLogAction(log_nIndex, log_nDirection);
        }


        // Starts the next-block flow after a completed drop.
        StartCoroutine(this.CorNextBlock());

    }

    public void CreateManaRegenEffect(Vector3 _fromVec,int _blockCnt)
    {
    }

    public int GetScore()
    {
		// Returns the stored start score as it stands.
		return Singleton<MyGameInfo>.Instance.m_nScoreInfoStart;
    }


    public int GetScoreToCheck(CBlock _scrBlock,bool isComboCheck = true)
    {
		// A null or already-checked block scores 0. Marking the block checked here makes any later
		// call for it return 0.
		if(_scrBlock == null || _scrBlock.bScoreChecked == true)
			return 0;

		_scrBlock.bScoreChecked = true;

        int iCombo = 0;

        if (isComboCheck)
            iCombo =SingletonNotCreate<CGameManager>.Instance.S_numCurrectCombo ++;

        int score = this.GetScore();

        return score;
    }
    public void CallDownCheckBlocks(bool bUp = true)
    {
        this.StartCoroutine(CorCallDownCheckBlocks(bUp));
    }

    private IEnumerator CorCallDownCheckBlocksMatch(bool bUp = true)
    {
        // Starts the check and yields one frame without waiting for it to finish.
        this.StartCoroutine(this.CorCallDownCheckBlocks(bUp));
        yield return 0;
    }

    public IEnumerator CorCallDownCheckBlocks(bool bUp = true)
    {
        // The lock stays set for 0.1 seconds after the pass, so calls arriving in that window are
        // dropped, not queued.
        if (this.bLockCallDownCheckBlocks == true)
            yield break;

        this.bLockCallDownCheckBlocks = true;

        CBlock scrBlockTmp = null;
        CSlotBase scrSlotBaseTmp = null;
        // The slot count is read once, so slots added during the loop are not visited.
        int nCount = CSlotManager.Instance.m_listCSlotBase.Count;
        CDOil ScrDoil = null;
        CStatue scrStatue = null;
        // For each slot, an idle block gets StayLoop, a statue gets StayLoop and an oil slot
        // updates its last row.
        for (int i = 0; i < nCount; i++)
        {
            // NOTE : 블럭대기 중인 것을 연계.
            StartBlocksStayLoop(i, scrBlockTmp, scrSlotBaseTmp);

            // NOTE : 동상은 무조건 돌아 가서 명령이 수행되게 한다. - 연결 고리를 잡을 때 유무를 확인해 주어야 함.
            StartStatuesStayLoop(i, scrStatue, scrSlotBaseTmp);

            // NOTE : 기름처럼 번지는 부분 (DOil인지 확인) 등등.
            if (CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCDOil)
            {
                ScrDoil = (CDOil)CSlotManager.Instance.m_listCSlotBase[i];
                ScrDoil.SetLastY();
            }
        }
        
        yield return new WaitForSeconds(0.1f);

        this.bLockCallDownCheckBlocks = false;
    }

    private void StartBlocksStayLoop(int i, CBlock scrBlockTmp, CSlotBase scrSlotBaseTmp)
    {
        // The parameters are local copies, and overwriting them does not affect the caller's
        // variables. Only active CBlock slots in stayIdle run StayLoop.
        scrBlockTmp = null;
        scrSlotBaseTmp = null;
        scrSlotBaseTmp = CSlotManager.Instance.m_listCSlotBase[i];
        bool isNotNull = scrSlotBaseTmp != null && scrSlotBaseTmp.gameObject.activeSelf == true;
        if (isNotNull && scrSlotBaseTmp.m_emSlotType == emSlotType.emSlotTypeCBlock)
        {
            scrBlockTmp = (CBlock)scrSlotBaseTmp;
            if (scrBlockTmp.State == emBlockState.emBlockState_stayIdle)
            {
                scrBlockTmp.StayLoop();
            }
        }
    }

    private void StartStatuesStayLoop(int i, CStatue scrStatueTmp, CSlotBase scrSlotBaseTmp)
    {
        scrStatueTmp = null;
        scrSlotBaseTmp = null;
        scrSlotBaseTmp = CSlotManager.Instance.m_listCSlotBase[i];
        bool isNotNull = scrSlotBaseTmp != null && scrSlotBaseTmp.gameObject.activeSelf == true;
        if (isNotNull && scrSlotBaseTmp.m_emSlotType == emSlotType.emSlotTypeCStatue)
        {
            scrStatueTmp = (CStatue)scrSlotBaseTmp;
            // Every active statue runs StayLoop, whatever its state.
            scrStatueTmp.StayLoop();
        }
    }

    #endregion

}
