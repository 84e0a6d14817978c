/*
 * A block generator slot that counts down turns. When the count reaches zero, it pushes every
 * block in its row or column one cell toward its output direction, slides the block it holds out
 * of its own cell, and spawns a new one. Start sets the sprites, decides whether colors are
 * random, computes the grid cell and spawns the first block without counting a turn.
 * CorActionOnTurn is the per-turn step. It reads CSlotManager's slot grid and scrInBlock, which
 * CreateBlock sets and also registers in the slot and in the slot manager's list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CBlockMake : CSlotBase
{

	/// <summary>
	/// Turns left before the next output, and the value the count is reset to after each output;
	/// both start at -1.
	/// </summary>
	int currentTurn = -1;
	int MaxTurn = -1;

	public emBlockColors        m_emMakeBlockColor;
	public emSearchVec          m_emMakeVec= emSearchVec.emSearchVec_None;                // 만들 블럭 넣을 방향..
	
	public UnityEngine.SpriteRenderer            srSprBlockMake;              // 각자 들어올 방향 애니 가짐.
	/// <summary>
	/// One direction sprite per emSearchVec value; Start enables only the one indexed by
	/// m_emMakeVec.
	/// </summary>
	public UnityEngine.SpriteRenderer[]          srSprBlockMakeIn;

	/// <summary>
	/// True when the configured color is past GOLD; each spawn then picks its color by weighted
	/// random.
	/// </summary>
	bool bRandom;
	
	public UnityEngine.SpriteRenderer           srSprLabelTurn;              // 두자리 set;
	public UnityEngine.SpriteRenderer           srSprLabelTurn_10;

	/// <summary>
	/// The block last spawned by this maker, sitting on the maker's cell; the next output slides it
	/// out.
	/// </summary>
	CBlock scrInBlock;

	public  int S_currentTurn
	{
		get
		{
			return currentTurn;
		}
		set
		{
			currentTurn = value; 
		}
	}

	public  int S_MaxTurn
	{
		get
		{
			return MaxTurn;
		}
		set
		{
			MaxTurn = value; 
		}
	}

	/// <summary>
	/// Stops this component's coroutines, including a running CorActionOnTurn, before the base
	/// class stops its own.
	/// </summary>
	public override void StopAllCoroutinesThis ()
    {
        StopAllCoroutines ();
        base.StopAllCoroutinesThis ();
    }

    /// <summary>
    /// Converts the world position to grid cells relative to the stage's block-maker origin,
    /// negating y because rows count downward. For example, an x offset of 1.44 with a move size of
    /// 0.72 rounds to column 2. The previous cell is kept before the slot manager is told of the
    /// change.
    /// </summary>
    public override void SetXY ()
    {
        if (myTrans == null) {
            myTrans = transform;
        }
        m_fBeforeX = myTrans.position.x;
        m_fBeforeY = myTrans.position.y;
        
        int tmpX1 = (int)(Mathf.Round ((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize));
        int tmpX2 = (int)(Mathf.Round ((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1));
        m_beforeX = m_nX;
        m_beforeY = m_nY;
        m_nX = tmpX1;
        m_nY = tmpX2;

        SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase (this);
    }
	
	/// <summary>
	/// 나가는 속도에 대한 부분.
	/// </summary>
	public static float fMoveSpeed = 4f;	
		
	// Use this for initialization
	void Start () 
	{
		myTrans = transform;
		m_emSlotType = emSlotType.emSlotTypeCBlockMake;
		
		
		srSprBlockMake.sprite = SingletonNotCreate<CImgManager>.Instance.sprBlockMaker;
		for(int i = 0 ; i < srSprBlockMakeIn.Length ; ++i)
		{
			srSprBlockMakeIn[i].sprite = SingletonNotCreate<CImgManager>.Instance.sprBlockMaker_in;
		
		}
		
		// Colors up to GOLD are always spawned as that fixed color; any later value makes the
		// maker pick colors randomly.
		if(m_emMakeBlockColor <= emBlockColors.emBlockColors_GOLD)
		{
			bRandom = false;
		}
		else
		{
			bRandom = true;
		}
		
		SetLabelImg();
		
		SetXY();
		
		srSprBlockMakeIn[(int)(m_emMakeVec)].gameObject.SetActive(true);
		
		// The first call only spawns a block and does not count down a turn.
		StartCoroutine(CorActionOnTurn(true));
	}
	
	
	/// <summary>
	/// 블럭 만들고 턴이 지나는 부분들..
	/// </summary>
	public void SetLabelImg()
	{
		
		// Shows one digit at x 0.66 below 10; otherwise it shows tens and ones, with the ones
		// digit moved to x 0.76. For example, 12 uses sprNum[1] and sprNum[2].
		if(S_currentTurn < 10)
		{
			srSprLabelTurn_10.gameObject.SetActive(false);
			srSprLabelTurn.transform.localPosition = new Vector3(0.66f,-0.28f,0f);
			
			srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn];	
		}
		else
		{
			srSprLabelTurn_10.gameObject.SetActive(true);
			
			srSprLabelTurn_10.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn / 10];	
			srSprLabelTurn.transform.localPosition = new Vector3(0.76f,-0.28f,0f);
			srSprLabelTurn.sprite = SingletonNotCreate<CUIManager>.Instance.sprNum[S_currentTurn %10];	

		}
		
	}

	public IEnumerator CorActionOnTurn(bool bFirst = false)
	{
		
		if(bFirst)
		{
			ActionCreateBlock();
			yield return 0;
			yield break;
		}

		// A maker outside the slot grid does nothing on its turn.
		if(SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(m_nX,m_nY))
		{
			yield break;
		}
		
		// At zero or below the maker outputs; otherwise only the label is refreshed.
		S_currentTurn--;
		
		if(S_currentTurn <= 0)
		{
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_BlockMaker);
			
			Vector3 vecTo = Vector3.zero;
			
			CSlot slot = null; 
			
			// Each case starts a slide, without waiting, for every occupied cell between the maker
			// and the board edge, moving it one move size outward. It then sets vecTo to the
			// maker's neighbouring cell for the held block.
			switch(m_emMakeVec)
			{
				// 블럭 몽땅 오른쪽으로 출력
				case emSearchVec.emSearchVec_Right:
					// Scans from the right edge inward. With a base width of 8 and the maker at x
					// 3, loopX is 5, and x from 1 to 4 visits columns 7, 6, 5 and 4; the maker's
					// own column is not visited.
					int loopX = MyGameInfo.mcd_playInfo.m_nBaseX - m_nX;
					for(int x = 1 ; x < loopX ; ++x)
					{
						 slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[MyGameInfo.mcd_playInfo.m_nBaseX - x, m_nY];
						
						if(slot.m_scrBlock != null)
						{
							vecTo = new Vector3((slot.m_scrBlock.myTrans.position.x + Singleton<MyGameInfo>.Instance.moveSize),
							                     slot.m_scrBlock.myTrans.position.y, 0f);

							
							StartCoroutine(slot.m_scrBlock.CorMove(vecTo,fMoveSpeed,true,false,true,false));
						}
					}
					
					vecTo = new Vector3((myTrans.position.x + Singleton<MyGameInfo>.Instance.moveSize),
					                     myTrans.position.y, 0f);
					
					break;
				// 블럭 몽땅 아래로 출력.
				case emSearchVec.emSearchVec_Down:
									
					// Same pattern as Right, from the bottom row up to the row below the maker. Y
					// is subtracted because world y falls as rows grow.
					int loopY = MyGameInfo.mcd_playInfo.m_nBaseY - m_nY;
					for(int y = 1 ; y < loopY ; ++y)
					{
						 slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX,MyGameInfo.mcd_playInfo.m_nBaseY - y];
						
						if(slot.m_scrBlock != null)
						{
							vecTo = new Vector3(slot.m_scrBlock.myTrans.position.x,
							                    (slot.m_scrBlock.myTrans.position.y - Singleton<MyGameInfo>.Instance.moveSize),0f);
							
							StartCoroutine(slot.m_scrBlock.CorMove(vecTo,fMoveSpeed,true,false,true,false));
						}
					}					
					vecTo = new Vector3(myTrans.position.x,
					                    (myTrans.position.y - Singleton<MyGameInfo>.Instance.moveSize),0f);
					
					break;
				// 블럭 몽땅 왼쪽으로 출력
				case emSearchVec.emSearchVec_Left:
					
					// Visits columns 0 to m_nX - 1, which are all the cells left of the maker.
					for(int x = 0 ; x < m_nX ; ++x)
					{
						 slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[x,m_nY];
						
						if(slot.m_scrBlock != null)
						{
							vecTo = new Vector3((slot.m_scrBlock.myTrans.position.x - Singleton<MyGameInfo>.Instance.moveSize),
							                    slot.m_scrBlock.myTrans.position.y, 0f);

							StartCoroutine(slot.m_scrBlock.CorMove(vecTo,fMoveSpeed,true,false,true,false));						
						}
					}
					
					vecTo = new Vector3((myTrans.position.x - Singleton<MyGameInfo>.Instance.moveSize),
					                    myTrans.position.y, 0f);												
					break;
				// 블럭 몽땅 위로 출력.
				case emSearchVec.emSearchVec_Up:
					
					// Visits rows 0 to m_nY - 1 above the maker, moving each block up by adding to
					// y.
					for(int y = 0 ; y < m_nY ; ++y)
					{
						 slot = SingletonNotCreate<CSlotManager>.Instance.m_slots[m_nX,y];
						
						if(slot.m_scrBlock != null)
						{
							vecTo = new Vector3(slot.m_scrBlock.myTrans.position.x,
							                    (slot.m_scrBlock.myTrans.position.y + Singleton<MyGameInfo>.Instance.moveSize),0f);
							
							StartCoroutine(slot.m_scrBlock.CorMove(vecTo,fMoveSpeed,true,false,true,false));
							
						}
					}

					vecTo = new Vector3(myTrans.position.x,
					                    (myTrans.position.y + Singleton<MyGameInfo>.Instance.moveSize),0f);
					break;
			}
		
			// The held block gets its collider back, and this coroutine waits for its slide.
			// Without a held block it waits for the time one slide takes, so the new block is
			// created at the same point in either case.
			if(scrInBlock != null)
			{
				scrInBlock.myBox2d.enabled = true;
				yield return StartCoroutine(scrInBlock.CorMove(vecTo,fMoveSpeed,true,false,true,false));
			}
			else
			{
				yield return new WaitForSeconds( SetTime() );
			}
			// The new block becomes scrInBlock, and the count restarts from S_MaxTurn.
			ActionCreateBlock();
			
			S_currentTurn = S_MaxTurn;
		}
		SetLabelImg();
		yield return 0;
	}
	
	void ActionCreateBlock()
	{
		if(bRandom)
		{
			// Index 6 of the next-block rates is set to the maker's own rate before the weighted
			// pick. The chosen index plus one becomes the color, so index 0 gives color value 1.
			int[] t_nBlockRate = MyGameInfo.mcd_playInfo.npNextBlockRate;
			t_nBlockRate[6] = MyGameInfo.mcd_playInfo.m_nBlockMakePreBlink;
						
			int result = Singleton<MyProbSelector>.Instance.SelectorRelative(t_nBlockRate);

            m_emMakeBlockColor = (emBlockColors)(result+1);
            
		    // In replay mode the recorded color replaces the random pick; otherwise the pick is
		    // logged for replay.
		    if(SingletonNotCreate<CTBotManager>.Instance.m_bIsTBotReplayMode)
		    {
		    	m_emMakeBlockColor = SingletonNotCreate<CTBotManager>.Instance.GetRandomBM();
		    }
		    else
		    {
		    	SingletonNotCreate<CTBotManager>.Instance.AddLogRandomBM( (int)m_emMakeBlockColor);
		    }
		}
		// A picked color past GOLD spawns nothing this time.
		if (m_emMakeBlockColor <= emBlockColors.emBlockColors_GOLD)
		{
			CreateBlock(m_emMakeBlockColor);
		} 
		else 
		{

		}
	}

	/// <summary>
	/// Spawns an idle block on the play layer at the maker's position, with its collider off until
	/// it is pushed out. It links the block and this maker's slot to each other, computes the
	/// block's grid cell, and adds it to the slot manager's list.
	/// </summary>
	void CreateBlock (emBlockColors emBlockcolor)
	{
	    GameObject goNew = (GameObject)GameObject.Instantiate (SingletonNotCreate<CPreFabManager>.Instance.preBlock);
		goNew.tag = Singleton<MyGameInfo>.Instance.tagBlock;
		goNew.transform.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
		CBlock newBlockScript = goNew.GetComponent<CBlock> ();
		newBlockScript.SpeedDown = SingletonNotCreate<CGameManager>.Instance.SpeedDown;
		// 혹시나 상속 받은거 가라상태라도 이렇게 해야줘.
		newBlockScript.State = emBlockState.emBlockState_stayIdle;
		newBlockScript.BlockColor = emBlockcolor;
		goNew.transform.position = new Vector3 (myTrans.position.x, myTrans.position.y, 0);
		newBlockScript.StartPos = new Vector3 (myTrans.position.x, myTrans.position.y, 0);                           
		newBlockScript.isStartStay = false;

		// 생성된 애는 처음엔 물리 영향을 받치 말아요.
		newBlockScript.myBox2d.enabled = false;
		newBlockScript.m_emSlotType = emSlotType.emSlotTypeCBlock;
		
		scrInBlock = newBlockScript;
		scrInBlock.m_scrSlot = m_scrSlot;
		scrInBlock.m_scrSlot.m_scrBlock = scrInBlock;
		newBlockScript.SetXY ();
		
		SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase.Add (newBlockScript);
	}
	
	/// <summary>
	/// Duration of one slide, move size divided by fMoveSpeed; for example, 0.72 / 4 = 0.18 s.
	/// </summary>
	public static float SetTime()
	{
		return Singleton<MyGameInfo>.Instance.moveSize / fMoveSpeed;
	}
}
