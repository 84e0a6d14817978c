/*
 * Turns keyboard key releases into game commands for the block game: showing a boss speech
 * balloon, pressing item buttons, skipping ahead to the boss stage, rotating the falling group,
 * speeding its drop, and shifting it one column sideways. Process polls every key on each call, so
 * it only acts when something calls it. It reads and changes shared state on CInBlockGame.Instance
 * and the falling blocks that CInBlockMake tracks. Sideways moves check every falling block first
 * and move them only if all pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




public class CInBlockKeyManager : MonoBehaviour {

	/// <summary>
	/// Set to the most recent instance in Awake, so it stays null until some CInBlockKeyManager has
	/// woken.
	/// </summary>
	public static CInBlockKeyManager m_Instance = null;
	public static CInBlockKeyManager Instance
	{
		get
		{
            return m_Instance;
		}
	}

    void Awake()
    {
        m_Instance = this;
    }


    /// <summary>
    /// Hides the boss balloon 2.5 seconds after it is shown. Each Keypad8 or Keypad9 press starts
    /// its own timer, so an earlier timer can hide a balloon that a later press just showed.
    /// </summary>
    IEnumerator CorBallonText()
    {
        yield return new WaitForSeconds(2.5f);

        CInBlockGame.Instance.m_objGameBossBallonText.SetActive(false);
    }


    /// <summary>
    /// Each key is tested on its own with GetKeyUp, so several keys released in the same frame all
    /// take effect, in the order written here.
    /// </summary>
    public void Process()
    {
        if (Input.GetKeyUp(KeyCode.Keypad8))
        {
            CInBlockGame.Instance.m_objGameBossBallonText.SetActive(true);
            // Keypad8 and Keypad9 differ only in the text and flag passed to the balloon.
            CInBlockGame.Instance.m_objGameBossBallonText.GetComponent<CInBossBallon>().SetText("45", false);

            StartCoroutine(CorBallonText());
        }
        if (Input.GetKeyUp(KeyCode.Keypad9))
        {
            CInBlockGame.Instance.m_objGameBossBallonText.SetActive(true);
            CInBlockGame.Instance.m_objGameBossBallonText.GetComponent<CInBossBallon>().SetText("COMMING\nSOON",true);

            StartCoroutine(CorBallonText());
        }



        if (Input.GetKeyUp(KeyCode.Keypad1))
        {
            // Keypad1 to Keypad4 fire the same handlers as the four item buttons in the GUI.
            CInBlockGuiManager.Instance.Click_Item1Button();
        }

        if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            CInBlockGuiManager.Instance.Click_Item2Button();
        }

        if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            CInBlockGuiManager.Instance.Click_Item3Button();
        }

        if (Input.GetKeyUp(KeyCode.Keypad4))
        {
            CInBlockGuiManager.Instance.Click_Item4Button();
        }



        //보스타임 진입
        if (Input.GetKeyUp(KeyCode.Home))
        {
            // Home drops entries from the front of the game flow until "BossTime" is at the head,
            // then enters the boss state at level 6 with no blocks left to clear. If no entry is
            // "BossTime", the loop removes every entry. A press does nothing when the boss stage
            // is already at the head.
            if (CInBlockGame.Instance.m_listGameFlow[0] == "BossTime")
                return;


            int nLevelCount = CInBlockGame.Instance.m_listGameFlow.Count;
            for (int i = 0; i < nLevelCount; i++)
            {
                if (CInBlockGame.Instance.m_listGameFlow[0] == "BossTime")
                {
                    CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBossEnter;
                    CInBlockGame.Instance.m_nRemainBlockCount = 0;
                    CInBlockGame.Instance.m_nLevel = 6;
                    CInBlockGame.Instance.m_nLevelUI = 6;
                    break;
                }
                CInBlockGame.Instance.m_listGameFlow.RemoveAt(0);
            }
        }


        //회전
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
           // Up arrow rotates the colours of the falling group.
           CInBlockGame.Instance.m_CInBlockMake.RotationBlock();
        }


        //하강IF
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            // Down arrow sets speed 28 on each falling block that still accepts commands and is in
            // the CorDOWN state. IsExistDownCommandBlock tests for exactly this value, and SpeedUp
            // caps the level drop speed at it.
            for (int i = 0; i < 4; i++)
            {
                CInBlock cCInBlock = CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i);
                if (cCInBlock == null)
                    continue;

                if (cCInBlock.IsEnableMoveCommand() == false)
                    continue;

                if (CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i).State == CInBlock.emSTATE.CorDOWN)
                {
                    CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i).Speed = 28f;
                }
            }
        }



        //우측IF
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            // Right arrow works in two passes. The first pass checks every movable falling block
            // and clears bCanMove if any one would leave the board or collide. The second pass
            // moves them only if none failed, so the group never splits.
            float widthX = 0f;

            bool bCanMove = true;
            for (int i = 0; i < 4; i++)
            {
                CInBlock cCInBlock = CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i);
                if (cCInBlock == null)
                    continue;

                if (cCInBlock.IsEnableMoveCommand() == false)
                    continue;



                CInBlockGame.Instance.m_vecBlockPlayOrig[i] = cCInBlock.transform.position;
                // Columns are 0.72 apart. widthX is the x of the next column, which LeftRightMove
                // receives.
                widthX = CInBlockGame.Instance.m_vecBlockPlayOrig[i].x + 0.72f;

                // The test point is half a column past the target. For a block at x 4.32, widthX
                // is 5.04 and the test point is 5.40, which is over the 5.04 limit, so the move is
                // refused. From x 3.60 the test point is 4.68, which passes.
                CInBlockGame.Instance.m_vecNewPos.Set(widthX + 0.36f, cCInBlock.transform.position.y);


                if (CInBlockGame.Instance.m_vecNewPos.x > 5.04f)
                {
                    bCanMove = false;
                    break;
                }

                // The collision test runs against the point built in the shared m_vecNewPos,
                // together with the falling-block list.
                if (CInBlockManager.Instance.IsCollision(CInBlockGame.Instance.m_vecNewPos,CInBlockGame.Instance.m_CInBlockMake.m_listBlockDown) == true)
                {
                    bCanMove = false;
                    break;
                }
            }


            if (bCanMove == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    CInBlock cCInBlock = CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i);
                    if (cCInBlock == null)
                        continue;

                    if (cCInBlock.IsEnableMoveCommand() == false)
                        continue;

                    CInBlockGame.Instance.m_vecBlockPlayOrig[i] = cCInBlock.transform.position;                    
                    widthX = CInBlockGame.Instance.m_vecBlockPlayOrig[i].x + 0.72f;

                    cCInBlock.LeftRightMove(widthX);
                }
            }
        }


        //좌측IF
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            // Left arrow mirrors the right arrow: the target column is 0.72 lower and the same
            // check-then-move passes apply.
            float widthX = 0f;

            bool bCanMove = true;
            for (int i = 0; i < 4; i++)
            {
                CInBlock cCInBlock = CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i);
                if (cCInBlock == null)
                    continue;

                if (cCInBlock.IsEnableMoveCommand() == false)
                    continue;


                CInBlockGame.Instance.m_vecBlockPlayOrig[i] = cCInBlock.transform.position;
                widthX = CInBlockGame.Instance.m_vecBlockPlayOrig[i].x - 0.72f;

                CInBlockGame.Instance.m_vecNewPos.Set(widthX + 0.36f, cCInBlock.transform.position.y);

                // For a block at x 0, widthX is -0.72 and the test point is -0.36, so the move is
                // refused. From x 0.72 the test point is 0.36, which passes.
                if (CInBlockGame.Instance.m_vecNewPos.x < 0f)
                {
                    bCanMove = false;
                    break;
                }

                if (CInBlockManager.Instance.IsCollision(CInBlockGame.Instance.m_vecNewPos,CInBlockGame.Instance.m_CInBlockMake.m_listBlockDown) == true)
                {
                    bCanMove = false;
                    break;
                }
            }


            if (bCanMove == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    CInBlock cCInBlock = CInBlockGame.Instance.m_CInBlockMake.GetDownBlockScript(i);
                    if (cCInBlock == null)
                        continue;

                    if (cCInBlock.IsEnableMoveCommand() == false)
                        continue;

                    CInBlockGame.Instance.m_vecBlockPlayOrig[i] = cCInBlock.transform.position;                    
                    widthX = CInBlockGame.Instance.m_vecBlockPlayOrig[i].x - 0.72f;

                    cCInBlock.LeftRightMove(widthX);
                }
            }
        }
    }    
}
