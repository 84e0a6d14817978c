/*
 * Turns one-finger touch or left-mouse gestures into block commands for the play field: horizontal
 * drags step the block sideways, a release after sideways steps can add extra steps based on drag
 * speed, and a release with no sideways step either rotates or drops. Both input methods share the
 * same gesture fields (anchor point, start time, flags), set when the press starts and read on
 * later frames until release. The file also tracks where the first block of each turn lands, tears
 * down or releases a session's blocks and counters, and runs turn-end coroutines in sequence.
 * These coroutines cover sheaves, bears, block makers and the AI turn budget derived from stage
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class CGameManager : SingletonNotCreate<CGameManager> {

    /// <summary>
    /// Touch-mode handler, meant to run once per frame; it counts idle time, then reads touch zero
    /// through its Began, Moved and Ended phases, keeping gesture state in fields between frames.
    /// </summary>
    private void inputControllerT() {

        // The idle timer runs even while input is locked below, so isIdle3 turns true once
        // inputMaxTime seconds pass without a single-finger touch.
        inputCurrentTime += Time.deltaTime;

        if (inputCurrentTime >= inputMaxTime) {
            isIdle3 = true;
        } else {
            isIdle3 = false;
        }


        // Any of these locks stops the gesture, but only after the idle timer has been updated.
        if (isStage1TutorialLock) {
            return;
        }
        if (canTouch == false) {
            return;
        }
        if (isTutorial) {
            return;
        }


        // Only a one-finger touch counts; with two or more fingers nothing here runs and the idle
        // timer is not reset.
        if (Input.touchCount == 1) {

            inputCurrentTime = 0.0f;


            Touch troch = Input.GetTouch(0);

            if (troch.phase == TouchPhase.Began) {

                isMoveFirstLeft = false;
                isMoveFirstRight = false;
                // Start time in Unix milliseconds; on release the current time is subtracted from
                // it to get the gesture's duration.
                timeStartTouch = MyUtil.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);

                isPressUIButton = false;
                moveXDistance = 0.0f;
                speed = 0.0f;
                startPoint = Input.GetTouch(0).position;
                movePoint = Vector2.zero;

                // Despite the World suffix, both points hold screen pixels with z set to 0;
                // tmpPointWorld is the moving anchor for sideways steps, startPointWorld stays at
                // the press point until release.
                tmpPointWorld = startPointWorld = new Vector3(startPoint.x, startPoint.y, 0);
                
                isBlockMove = false;

                isTopTouch = false;
                // A hit from the UI camera means the press landed on UI, so isPressUIButton ends
                // up true only when the press missed the UI and the gesture may control blocks.
                if (Physics.Raycast(uiCam.ScreenPointToRay(tmpPointWorld), out hitUI) == true) {
                    isPressUIButton = false;
                } else {
                    isPressUIButton = true;
                }

                //タップを　学習していないプレイヤー
                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20 && PlayerPrefs.GetInt(_strTopTouchKey, 0) <= 9 && Physics.Raycast(MyUtil.Instance.GetPosMainCamScreenPointToWorldPoint(tmpPointWorld), Vector3.forward, out hitUI, 2.0f, MyGameInfo.Instance.layerPlayMask) == true && hitUI.transform.CompareTag(MyGameInfo.Instance.tagWall) == true)
                {
                    // Marks a press that, before stage 20 and while the stored hint count is at
                    // most 9, starts within 2 units in front of a wall-tagged object on the play
                    // layer.
                    isTopTouch = true;
                }
            }

            // A press that began on UI leaves this false, so every later Moved and Ended phase of
            // that touch also returns here.
            if(isPressUIButton == false)

            {
                return;
            }

			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				movePoint = Input.GetTouch (0).position;

				movePointWorld = new Vector3 (movePoint.x, movePoint.y, 0);


				// Anchor minus current x: a negative value means the finger moved right, which
				// passes false to MoveLeftRight; a positive value means it moved left and passes
				// true.
				moveXDistance = tmpPointWorld.x - movePointWorld.x;
				moveXDistanceABS = Math.Abs (moveXDistance);
				moveYDistanceABS = Math.Abs(tmpPointWorld.y - movePointWorld.y);
				// A mostly vertical move gives no sideways step and leaves isBlockMove as it was,
				// so such a swipe can still end as a rotate or drop.
				if (moveXDistanceABS < moveYDistanceABS) {
					return;
				}
				if (moveXDistance < 0) {
					// The anchor moves to the finger after each step, so with standardX 40 a drag
					// from x 100 to x 190 gives two steps (at 140 and 180) and the last 10 pixels
					// count toward the next one.
					if (moveXDistance < -standardX) {


						MoveLeftRight (false);

						tmpPointWorld.x = movePointWorld.x;
						tmpPointWorld.y = movePointWorld.y;

						isBlockMove = true;
                        
                        // The hint counter rises at most once per gesture, because isTopTouch is
                        // cleared on the first sideways step.
                        if(isTopTouch)
                        {
                            isTopTouch = false;
                            var nTouchCount = PlayerPrefs.GetInt(_strTopTouchKey, 0);
                            nTouchCount += 1;
                            PlayerPrefs.SetInt(_strTopTouchKey, nTouchCount);
                            PlayerPrefs.Save();
                            
                            // The touch-help tip is shown only on the 3rd, 6th and 9th counted
                            // gestures; past 9, the press check above stops setting isTopTouch.
                            if(nTouchCount == 3 || nTouchCount == 6 || nTouchCount == 9)
                            {
                                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20) {
                                    SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeTouchHelp);
                                }
                            }
                            
                        }
					}
				} else {
					if (moveXDistance > standardX) {

						MoveLeftRight (true);

						tmpPointWorld.x = movePointWorld.x;
						tmpPointWorld.y = movePointWorld.y;

						isBlockMove = true;

                        if (isTopTouch) {
                            isTopTouch = false;
                            var nTouchCount = PlayerPrefs.GetInt(_strTopTouchKey, 0);
                            nTouchCount += 1;
                            PlayerPrefs.SetInt(_strTopTouchKey, nTouchCount);
                            PlayerPrefs.Save();

                            if (nTouchCount == 3 || nTouchCount == 6 || nTouchCount == 9) {
                                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20) {
                                    SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeTouchHelp);
                                }
                            }

                        }
					}
				}

			}


			// Ended is checked separately from Moved, using the same touch read again.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				movePoint = Input.GetTouch (0).position;

				movePointWorld = new Vector3 (movePoint.x, movePoint.y, 0);

				// startPointWorld becomes start minus end, so its y is positive when the finger
				// ended lower on screen than it began.
				startPointWorld -= movePointWorld;


				if (isBlockMove) {

					// Start minus now gives minus the elapsed milliseconds; dividing the last
					// horizontal distance by it and taking the absolute value gives pixels per
					// millisecond.
					timeStartTouch -= MyUtil.Instance.ConvertToUnixTimestampMilliseconds (DateTime.Now);
					speed = moveXDistance / (float)timeStartTouch;
					speed = Math.Abs (speed);

					// Extra steps follow speed: one above addSpeed, two above addSpeed + 0.3 and
					// four above addSpeed + 0.5, e.g. with addSpeed 1.0 a speed of 1.6 adds four
					// steps in the drag direction.
					if (speed > addSpeed) {
						if (moveXDistance < 0) {
							MoveLeftRight (false);

							if (speed > addSpeed + 0.3f) {
								MoveLeftRight (false);
							}

							if (speed > addSpeed + 0.5f) {
								MoveLeftRight (false);
								MoveLeftRight (false);
							}

						} else {
							MoveLeftRight (true);

							if (speed > addSpeed + 0.3f) {
								MoveLeftRight (true);
							}

							if (speed > addSpeed + 0.5f) {
								MoveLeftRight (true);
								MoveLeftRight (true);
							}
						}
					}
					return;
				}


				// With no sideways step, a tap, an upward swipe or a downward one of at most
				// standardY pixels rotates the new blocks.
				if (startPointWorld.y <= standardY) {

					RotateNewBlocks (true);
                    Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(true);

					return;
				} else {
					// A longer downward swipe drops only when it is more vertical than horizontal;
					// a diagonal one does nothing.
					if (Math.Abs (startPointWorld.x) < startPointWorld.y && startPointWorld.y > standardY) {

						DropBlock (true);

                        Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(false);
                        Singleton<CGameCenterManager>.Instance.Check_AchMove10BlockBroken0(true);
					}
				}
			}
		}
    }

    /// <summary>
    /// マウスモードで実行
    /// </summary>
    private void inputControllerM() {

        // Skipped entirely while the exit dialog is open, so the idle timer also stops counting
        // then.
        if (SingletonNotCreate<CUIButtonExit>.Instance == null) {
            return;
        }
        if (SingletonNotCreate<CUIButtonExit>.Instance.isOpen) {
            return;
        }

        inputCurrentTime += Time.deltaTime;

        if (inputCurrentTime >= inputMaxTime) {
            isIdle3 = true;
        } else {
            isIdle3 = false;
        }


        if (isStage1TutorialLock) {
            return;
        }
        if (canTouch == false) {
            return;
        }
        if (isTutorial) {
            return;
        }


        if (Input.GetMouseButton(0)) {


            inputCurrentTime = 0.0f;

            // The first held frame resets the gesture exactly like the touch Began phase.
            if (Input.GetMouseButtonDown(0)) {

                isMoveFirstLeft = false;
                isMoveFirstRight = false;
                timeStartTouch = MyUtil.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);

                isPressUIButton = false;
                moveXDistance = 0.0f;
                speed = 0.0f;
                startPoint = Input.mousePosition;
                movePoint = Vector2.zero;
                
                tmpPointWorld = startPointWorld = new Vector3(startPoint.x, startPoint.y, 0);
                isBlockMove = false;

                isTopTouch = false;

                // Same UI test as in touch mode; a press on UI blocks the rest of this mouse
                // gesture.
                if (Physics.Raycast(uiCam.ScreenPointToRay(tmpPointWorld), out hitUI) == true) {
                    isPressUIButton = false;
                } else {
                    isPressUIButton = true;
                }

                //タップを　学習していないプレイヤー
                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20 && PlayerPrefs.GetInt(_strTopTouchKey, 0) <= 9 && Physics.Raycast(MyUtil.Instance.GetPosMainCamScreenPointToWorldPoint(tmpPointWorld), Vector3.forward, out hitUI, 2.0f, MyGameInfo.Instance.layerPlayMask) == true && hitUI.transform.CompareTag(MyGameInfo.Instance.tagWall) == true) {
                    isTopTouch = true;
                }
            }

            if (isPressUIButton == false) {
                return;
            }

            // Unlike touch, movement is detected by comparing the anchor with the mouse each held
            // frame; on the press frame they are equal, so no step is taken then.
            if (tmpPointWorld.x - Input.mousePosition.x != 0 || tmpPointWorld.y - Input.mousePosition.y != 0) {
                movePoint = Input.mousePosition;

                movePointWorld = new Vector3(movePoint.x, movePoint.y, 0);


                moveXDistance = tmpPointWorld.x - movePointWorld.x;
                moveXDistanceABS = Math.Abs(moveXDistance);
                moveYDistanceABS = Math.Abs(tmpPointWorld.y - movePointWorld.y);
                if (moveXDistanceABS < moveYDistanceABS) {
                    return;
                }
                if (moveXDistance < 0) {
                    if (moveXDistance < -standardX) {


                        MoveLeftRight(false);

                        tmpPointWorld.x = movePointWorld.x;
                        tmpPointWorld.y = movePointWorld.y;

                        isBlockMove = true;

                        if (isTopTouch) {
                            isTopTouch = false;
                            var nTouchCount = PlayerPrefs.GetInt(_strTopTouchKey, 0);
                            nTouchCount += 1;
                            PlayerPrefs.SetInt(_strTopTouchKey, nTouchCount);
                            PlayerPrefs.Save();

                            if (nTouchCount == 3 || nTouchCount == 6 || nTouchCount == 9) {
                                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20) {
                                    SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeTouchHelp);
                                }
                            }

                        }
                    }
                } else {
                    if (moveXDistance > standardX) {

                        MoveLeftRight(true);

                        tmpPointWorld.x = movePointWorld.x;
                        tmpPointWorld.y = movePointWorld.y;

                        isBlockMove = true;

                        if (isTopTouch) {
                            isTopTouch = false;
                            var nTouchCount = PlayerPrefs.GetInt(_strTopTouchKey, 0);
                            nTouchCount += 1;
                            PlayerPrefs.SetInt(_strTopTouchKey, nTouchCount);
                            PlayerPrefs.Save();

                            if (nTouchCount == 3 || nTouchCount == 6 || nTouchCount == 9) {
                                if (SingletonNotCreate<CStageManger>.Instance.stageNum < 20) {
                                    SingletonNotCreate<CToastManager>.Instance.ShowTip(CToastManager.emToastType.emToastTypeTouchHelp);
                                }
                            }

                        }
                    }
                }
            }
        } else if (Input.GetMouseButtonUp(0)) {

            // Reached on the release frame, since the button is no longer held; speed steps,
            // rotate and drop follow the same rules as touch release.
            if (isPressUIButton == false) {
                return;
            }

            movePoint = Input.mousePosition;

            movePointWorld = new Vector3(movePoint.x, movePoint.y, 0);

            startPointWorld -= movePointWorld;


            if (isBlockMove) {

                timeStartTouch -= MyUtil.Instance.ConvertToUnixTimestampMilliseconds(DateTime.Now);
                speed = moveXDistance / (float)timeStartTouch;
                speed = Math.Abs(speed);

                if (speed > addSpeed) {
                    if (moveXDistance < 0) {
                        MoveLeftRight(false);

                        if (speed > addSpeed + 0.3f) {
                            MoveLeftRight(false);
                        }

                        if (speed > addSpeed + 0.5f) {
                            MoveLeftRight(false);
                            MoveLeftRight(false);
                        }

                    } else {
                        MoveLeftRight(true);

                        if (speed > addSpeed + 0.3f) {
                            MoveLeftRight(true);
                        }

                        if (speed > addSpeed + 0.5f) {
                            MoveLeftRight(true);
                            MoveLeftRight(true);
                        }
                    }
                }
                return;
            }


            // Mouse y also grows upward, so a positive y here means the mouse ended lower than
            // where it was pressed.
            if (startPointWorld.y <= standardY) {

                RotateNewBlocks(true);
                Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(true);

                return;
            } else {
                if (Math.Abs(startPointWorld.x) < startPointWorld.y && startPointWorld.y > standardY) {

                    DropBlock(true);
                    Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(false);
                    Singleton<CGameCenterManager>.Instance.Check_AchMove10BlockBroken0(true);
                }
            }
        }

        // Scrolling down drops the block without a press, but only on frames where no earlier
        // return in this method was taken.
        if (Input.GetAxis("Mouse ScrollWheel") < 0) {

            DropBlock(true);
            Singleton<CGameCenterManager>.Instance.Check_AchBlockSpin(false);
            Singleton<CGameCenterManager>.Instance.Check_AchMove10BlockBroken0(true);

        }
    }

    /// <summary>
    /// Runs the coroutine at once; as it never yields a value, its whole body finishes inside this
    /// call.
    /// </summary>
    public void FirstLandingResultSave(int x) {
        StartCoroutine(CorFirstLandingResultSave(x));
    }

    /// <summary>
    /// Records only the first landing per turn; isFirstLanding must be cleared elsewhere before the
    /// next turn can record again.
    /// </summary>
    IEnumerator CorFirstLandingResultSave(int x) {
        if (isFirstLanding) {
            yield break;
        }
        currentTurnFirstLandingX = x;


        isFirstLanding = true;

        // numLineDrop must be allocated and x a valid column index; CorDestroy and EndDestroy set
        // this array to null.
        numLineDrop[x]++;
    }

    /// <summary>
    /// Counts an OK landing in the column recorded by the first landing, so it relies on
    /// CorFirstLandingResultSave having set currentTurnFirstLandingX this turn.
    /// </summary>
    void isDropOk() {
        if (isFirstLandingOk) {
            numLineDropOK[currentTurnFirstLandingX]++;
        }
    }

    
    /// <summary>
    /// Tears down a play session: resets field positions, waits for the slot teardown, destroys the
    /// queued block objects, nulls per-session counters and disables input, then waits for the
    /// stage helper's teardown.
    /// </summary>
    public IEnumerator CorDestroy()
    {
        dataProbSelectro = null;

        SingletonNotCreate<CGameCatManager>.Instance.m_bView = true;

        // The bubble and image teardowns are started but not awaited; only the slot teardown below
        // is waited on.
        StartCoroutine(m_scrBubbleManagerInWater.CorDestroy());
        SingletonNotCreate<CGameManager>.Instance.transform.position = new Vector3(0.0f, -0.72f, 0.0f);
        // 基礎レイヤ位置
        SingletonNotCreate<CGameManager>.Instance.traLayerPlay.position = new Vector3(0.0f, 0.0f, 0.0f);

        StartCoroutine (SingletonNotCreate<CImgManager>.Instance.CorDestroy());
        yield return StartCoroutine(SingletonNotCreate<CSlotManager>.Instance.CorDestroy());

        numBeforeExplosionTotalBlocks = 0;
        isCreated = false;

        Singleton<CTutorialManager>.Instance.TutorialEnd();
        CGameSoundManager.instance.isKeyPlayLock = false;


        if (MyGameInfo.mcd_playInfo != null)
        {
            if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
            {
                m_scrNewTypeStageHelper.HidenPriveiwBlocks();
            }
        }

        // Each inner list is cleared before the outer list is emptied, so any other holder of an
        // inner list also sees it empty.
        if (_listDestoryBlocks != null)
        {
            for (int i = 0; i < _listDestoryBlocks.Count; i++)
            {
                _listDestoryBlocks[i].Clear();
            }
        }

        // リストを初期化します
        if (_listDestoryBlocks != null)
        {
            _listDestoryBlocks.Clear();
        }

        // ブロック一つ使って消えるフルーツ(ブロック)  「今ブロック」
        if (ListNextBlock != null)
        {
            if (ListNextBlock.Count > 0)
            {
                foreach (CBlock tmpBlock in ListNextBlock)
                {
                    // Unlike ListNewBlock below, entries here are not null-checked before their
                    // game objects are destroyed.
                    Destroy(tmpBlock.gameObject);
                }
            }
            // リストを初期化します
            ListNextBlock.Clear();
        }

        // ブロック一つ使って消えるフルーツ(ブロック)  「次ブロック」
        if (ListNewBlock != null)
        {
            if (ListNewBlock.Count > 0)
            {
                foreach (CBlock tmpBlock in ListNewBlock)
                {
                    if(tmpBlock != null)
                    {
                        Destroy(tmpBlock.gameObject);
                    }
                }
            }
            // リストを初期化します
            ListNewBlock.Clear();
        }
        
        if (fxBlockColorlist != null)
        {
            fxBlockColorlist.Clear();
        }
        
        // データを初期化します
        numExplosionBlock = null;
        // These arrays are nulled, not cleared, so they must be allocated again before the next
        // session writes to them.
        numLineDrop = null;
        numLineDropOK = null;
        missonTypes = null;
        missonTypesISClear = null;
        _emEncourageState = emEncourageState.emEncourageStateNone;

        if (SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows != null)
        {
            // [ S_turn 残数表示カウント]
            if (SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19] != null)
            {
                // Slot 19 of the shadow labels is the remaining-turn counter named in the comment
                // above; it is hidden only when both the array and that slot exist.
                SingletonNotCreate<CSkinChangeManager>.Instance.uilabelshadows[19].gameObject.SetActive(false);
            }
        }
        
        Release_SecureVar();

        MyGameInfo.EndGamePlay();
        // Turning canTouch off makes both input handlers return right after the idle timer.
        canTouch = false;
        
        // ギミック コーディネート・クリア
        yield return StartCoroutine(m_scrNewTypeStageHelper.CorDestroy());
        
        // Waits one more frame after the helper teardown before the caller continues.
        yield return 0;
    }
    
    /// <summary>
    /// Final cleanup when the object is destroyed: drops the singleton instance and references,
    /// clears the object pool, then nulls the lists through EndDestroy.
    /// </summary>
    protected override void OnDestroy()
    {
        nullInstance();
        
        prbBgShell = null;
        MyGameInfo.EndGamePlay();
        traLayerPlay = null;
        traMiniZone = null;

        CPoolManager.Instance.Object_Clear();

        EndDestroy();
    }


    /// <summary>
    /// Drops the list and array references without clearing or destroying their contents, unlike
    /// CorDestroy.
    /// </summary>
    void EndDestroy() {
        numExplosionBlock = null;
        numLineDrop = null;
        numLineDropOK = null;
        if (_listDestoryBlocks != null) {
            _listDestoryBlocks = null;
        }

        if (ListNewBlock != null) {
            ListNewBlock = null;
        }

        if (ListNextBlock != null) {
            ListNextBlock = null;
        }

        Release_SecureVar();

        missonTypes = null;
        missonTypesISClear = null;
    }


    /// <summary>
    /// シーブの位置をチェックして移動させる
    /// </summary>
    /// <returns>The check move sheave.</returns>
    public IEnumerator CorCheckMoveSheave()
    {
        // MyGameInfo.mcd_playInfo is read without a null check, so this needs an active play
        // session; sheaves move only for new stage types 1 and 3.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
        {
            yield return StartCoroutine(m_scrSheaveController.CorSetPositionAIMove(false, true, true));
        }

        yield return 0;
    }

    /// <summary>
    /// Turn-end sequence: waits for the fish coroutine, moves sheaves, then runs bear escape and
    /// clear checks by stage type, and always ends with the block match check.
    /// </summary>
    public IEnumerator CorCheckMissionAndWaitBlockEvent() {

		yield return StartCoroutine (CorWaitFish ());

        yield return StartCoroutine(CorCheckMoveSheave());

        // && binds tighter than ||, so type 1 always enters, while type 3 enters only when bears
        // remain or the honey mission count is above zero.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3
				&& (SingletonNotCreate<CSlotManager>.Instance.m_listCBear.Count > 0
				|| MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0))
        {

            yield return new WaitForSeconds(0.5f);

            m_scrBearController.m_bThisTurnEscapeCheck = true;
            yield return StartCoroutine(m_scrBearController.CorEscapeBearManager()); //クマが居ないならスルー

            yield return StartCoroutine(m_scrNewTypeStageHelper.CorCheckMutilModeClear());
            // When the multi-mode clear check moved blocks, the sheaves are checked and moved a
            // second time.
            if (m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode == true)
            {
                yield return StartCoroutine(CorCheckMoveSheave());
            }

        }
        else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {

            yield return new WaitForSeconds(0.5f);

            m_scrBearController.m_bThisTurnEscapeCheck = true;
            yield return StartCoroutine(m_scrBearController.CorEscapeBearManager()); //クマが居ないならスルー
        }

        // Runs for every stage type, after whichever branch above was taken.
        yield return StartCoroutine(m_scrNewTypeStageHelper.CorMatchBlockMatch());//２つ以下のブロックのマッチをチェックさせる

    }

    /// <summary>
    /// Returns false only inside the band endY &lt; y &lt;= startY; e.g. with start 5 and end -5, y
    /// 0 or 5 gives false, y -5 or 6 gives true.
    /// </summary>
    public bool IsCheckOutOverCam(Vector3 pos) {
        if (m_startYPos >= pos.y && m_endYPos < pos.y) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True at or below m_endYPos, false anywhere above it, with no upper bound.
    /// </summary>
    public bool IsCheckOutOverCamBottom(Vector3 pos) {

        if (m_endYPos < pos.y) {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Advances every block maker by one turn; when one reaches its spawn turn, waits for the spawn
    /// animation and drops blocks into place.
    /// </summary>
    private IEnumerator CorActionBlockMake() {
        
        if (SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count == 0) {
            yield break;
        }

        int nActiveBlockMake = 0;

        // Makers outside the slot range are not counted, so if every maker is off screen nothing
        // runs this turn, not even the bear escape.
        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count; i++) {
            if (SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake[i].m_nX, SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake[i].m_nY)) {
                // 画面外
            } else {
                nActiveBlockMake++;
            }
        }


        if (nActiveBlockMake == 0) {
            yield break;
        }


        bool bActionBlockMake = false;

        int tmpTurn = 0;

        if (SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count > 0) {

            // ブロックを登場させる前にクマが上がる
            yield return StartCoroutine(m_scrBearController.CorEscapeBearManager());

            // ブロックを登場させる前に　星が飛んでその上にBLOCKMAKEの要素が降ってくる
            yield return StartCoroutine (CorWaitFlyStarMission ());

            yield return new WaitForSeconds(0.1f);
            m_scrNewTypeStageHelper.AllBlockEventStop();
            yield return new WaitForEndOfFrame();
        }

        for (int i = 0; i < SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count; i++) {
            // A maker whose turn counter is 1 or less before this advance spawns this turn, which
            // sets the flag for the extra waits below.
            tmpTurn = SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake[i].S_currentTurn - 1;
            if (tmpTurn <= 0) {
                bActionBlockMake = true;
            }
            // All maker coroutines run at once and are not awaited; the timed wait below covers
            // their spawn.
            StartCoroutine(SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake[i].CorActionOnTurn());
        }


        // The waits cover the difference between a maker's displayed time and the moment its block
        // actually appears, plus 0.1 s and then another 0.1 s.
        if (SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count > 0 && bActionBlockMake) {

            // 表示時間　と　実際に　登場する時間　との差　
            yield return new WaitForSeconds(CBlockMake.SetTime() + 0.1f);

            yield return new WaitForSeconds(0.1f);

            // Called after the spawn so the falling check sees the new blocks.
            CallDownCheckBlocks(true);

            // 落下中に 星掲出　終了まで　Update 待たせ
            yield return StartCoroutine(CorWaitFish());
        }
    }

    #region-- ブロック構造をＵＰＤＡＴＥ加算式--

    /// <summary>
    /// Derives the AI turn budget from the stage map row; stageNum is 1-based, so stage 1 reads
    /// index 0.
    /// </summary>
    void SetAIData() {

        int t = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CStageManger>.Instance.stageNum - 1].iTurn_Add;

        if (t != 0) {
            // The product is divided as integers before Mathf.Round, so it truncates: iTurn_Add 15
            // with 30 drop blocks gives 450 / 100 = 4 extra turns.
            m_nAddTurnAI = (int)Mathf.Round((t * MyGameInfo.mcd_playInfo.nDropBlockCount) / 100);
            SingletonNotCreate<CGameManager>.Instance.S_allBlockCount = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount + m_nAddTurnAI;
        } else {
            m_nAddTurnAI = 0;
        }

        t = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[SingletonNotCreate<CStageManger>.Instance.stageNum - 1].iHelper_Start;

        if (t != 0) {
            // Turn at which the helper starts, counted as remaining turns: with 30 blocks, 4 added
            // and iHelper_Start 50, it is 30 + 4 - 15 = 19.
            SingletonNotCreate<CAIManager>.Instance.m_nStartRemainTurn = MyGameInfo.mcd_playInfo.nDropBlockCount + m_nAddTurnAI - (int)Mathf.Round((t * MyGameInfo.mcd_playInfo.nDropBlockCount) / 100);
        } else {
            SingletonNotCreate<CAIManager>.Instance.m_nStartRemainTurn = MyGameInfo.mcd_playInfo.nDropBlockCount + m_nAddTurnAI;
        }
        // Adds the full surplus of S_allBlockCount over the stage's drop count, including any
        // surplus it already held before this call.
        SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount = SingletonNotCreate<CAIManager>.Instance.m_nAddTurnCount + (SingletonNotCreate<CGameManager>.Instance.S_allBlockCount - MyGameInfo.mcd_playInfo.nDropBlockCount);

        //残思考時間　開始設定
        m_nStartBlockCount = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
    }

    #endregion
}
