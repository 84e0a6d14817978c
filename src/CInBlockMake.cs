/*
 * Creates and arranges the game's blocks: the group of four that falls from the top, the rows that
 * rise from the bottom, and boss blocks. Each block comes from the CInBlockManager pool when one
 * is available, and every created block is appended to m_listBlockDown. MakeGoDownBlock is also
 * where level and speed progress happens: it walks the shared game-flow list and changes the
 * CInBlockGame state and counters. Rising rows are queued as comma-separated strings of seven
 * column entries, by ReservedRiseLayer or InsertReservedRiseLayer, and MakeGoUpBlock consumes them
 * one at a time.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;


public class CInBlockMake : MonoBehaviour {

	//
	// 내려오는 블럭 시작 위치
	//
	public List<Vector3> m_listBlockPos;
	/// <summary>
	/// Blocks created since the last MakeGoDownBlock, which clears it. Indexes 0 to 3 are read as
	/// the falling group, although rising and boss blocks created later are appended here too.
	/// </summary>
	public List<CInBlock> m_listBlockDown;

	public GameObject m_preBlock;

    private int[] m_BlockIndexs;
    private int[] m_BlockColors;

    private Vector3 m_vecTemp;


    /// <summary>
    /// Scratch buffer with one entry per column, 0 to 6. A value of -1 means no block in that
    /// column, and any other value is the colour index. GetRiseLayerInfo returns this same array,
    /// so a later call overwrites what an earlier caller holds.
    /// </summary>
    private int[] m_BlockRiseLines;
    /// <summary>
    /// Per-column starting height, in cells, for the next rising row. It is set to 4 for columns 0
    /// to 3 when a boss is present.
    /// </summary>
    private int[] m_BlockRiseHeight;




    /// <summary>
    /// Queue of rising rows, each holding seven comma-separated integers. The head is consumed
    /// first.
    /// </summary>
    private List<string> m_listRiseLine;

    void Awake()
	{
		m_vecTemp = new Vector3();


		m_listBlockPos = new List<Vector3>();
		m_listBlockDown = new List<CInBlock>();
		m_preBlock = new GameObject();



        // Spawn points in list order: bottom-right, bottom-left, top-left, top-right, spaced one
        // 0.72 cell apart. RotationBlock depends on this order.
        m_listBlockPos.Add(new Vector3(2.88f, 12.740001f, 0f));
        m_listBlockPos.Add(new Vector3(2.16f, 12.740001f, 0f));
        m_listBlockPos.Add(new Vector3(2.16f, 13.460001f, 0f));
        m_listBlockPos.Add(new Vector3(2.88f, 13.460001f, 0f));

        m_BlockRiseLines = new int[7];
        m_BlockRiseHeight = new int[7];
        m_listRiseLine = new List<string>();



		m_BlockColors = new int[4];
        m_BlockIndexs = new int[4];

		m_preBlock = Resources.Load("Prefabs/InfinityScene/BlockEx") as GameObject;
	}

	/// <summary>
	/// Uses a pooled object when the manager has one and otherwise instantiates the prefab and
	/// registers it with the manager. A reused object has both sprite renderers turned back on and
	/// the kernel's parent reset to the local origin before its colour is set. Either way the block
	/// is parented to this object, placed at pos and appended to m_listBlockDown.
	/// </summary>
	public CInBlock CreateBlock(Vector3 pos,int idxColor)
	{
		GameObject new_blockObject = null;
		CInBlock cBlock = null;

		new_blockObject = CInBlockManager.Instance.GetObjectBlockPool();
		if (new_blockObject == null)
		{
			new_blockObject = Instantiate(m_preBlock) as GameObject;
			cBlock = new_blockObject.GetComponent<CInBlock>();

			new_blockObject.transform.SetParent(gameObject.transform);		
			new_blockObject.transform.position = pos;

			CInBlockManager.Instance.Insert(new_blockObject); 
		}
		else
		{
			new_blockObject.SetActive(true);
			cBlock = new_blockObject.GetComponent<CInBlock>();

			cBlock.m_SrCapsule.enabled = true;
            cBlock.m_SrKernel.enabled = true;

			new_blockObject.transform.SetParent(gameObject.transform);		
			new_blockObject.transform.position = pos;
            cBlock.m_ObjKernel.transform.parent.localPosition = Vector3.zero;
		}


		cBlock.SetIndex(idxColor);
		m_listBlockDown.Add(cBlock);



		return cBlock;
	}


    //하강중인 블럭이 존재하는가
    public bool IsExistDownBlock()
    {
        // Returns true if any active block in the list is still moving, meaning its speed is above
        // zero. Inactive entries are skipped.
        for (int i = 0; i < m_listBlockDown.Count; i++)
        {
            if (m_listBlockDown[i].gameObject.activeSelf == false)
                continue;

            if(m_listBlockDown[i].Speed > 0f)
                return true;
        }

        return false;
    }

    //조작하강중인 블럭이 존재하는가
    public bool IsExistDownCommandBlock()
    {
        // Detects a group dropped by the player's down command, found by an exact speed of 28.
        for (int i = 0; i < m_listBlockDown.Count; i++)
        {
            if (m_listBlockDown[i].gameObject.activeSelf == false)
                continue;

            if (m_listBlockDown[i].Speed == 28f)
                return true;
        }

        return false;
    }


    IEnumerator CorGameLevelUp()
    {
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null)
        {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_LevelUp);
        }

        

        Animator animLevelup = CInBlockGame.Instance.m_objGameLevelUp.GetComponent<Animator>();        
        CInBlockGame.Instance.m_objGameLevelUp.SetActive(true);
        
        animLevelup.Play("aniLevelup");       
        
        yield return new WaitForSeconds(0.9f);

		CInBlockGame.Instance.m_objGameLevelUp.SetActive(false);
    }

    IEnumerator CorGameSpeedUp()
    {
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null)
        {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_voice_speedUp);
        }


        Animator animSpeedup = CInBlockGame.Instance.m_objGameSpeedUp.GetComponent<Animator>();        
        CInBlockGame.Instance.m_objGameSpeedUp.SetActive(true);
        
        animSpeedup.Play("aniSpeedup");
        
        yield return new WaitForSeconds(0.42f);

		CInBlockGame.Instance.m_objGameSpeedUp.SetActive(false);
    }

	/// <summary>
	/// Returns true only when the game flow runs out, which means the game is cleared. Every other
	/// path returns false, including the normal one that spawns four blocks. The list is cleared
	/// before the early exits, so a refused drop leaves no falling group. The combo index is also
	/// reset on each call.
	/// </summary>
	public bool MakeGoDownBlock(List<string> listGameFlow)
	{
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null)
        {
            SingletonNotCreate<CInfinitySoundManager>.Instance.indexCombos = 0;
        }

        //흐트러지기 전에 단지 숫자오류에대한 예외처리 혹시모르니 둠
		m_listBlockDown.Clear();

		CInBlockDownTable.Element element = CInBlockDownTable.Instance.GetElement(CInBlockGame.Instance.m_nLevel);
        if (element == null)
            return false;

        //보상게임시 블록을 떨어트리면 안됨.
        if (listGameFlow[0] == "BonusTime")
            return false;

        //쌓임이 맥스라면 떨구지 않음...
        if (CInBlockManager.Instance.IsMaxBlockRise() == true)
            return false;


        // Level and speed progress is skipped during the boss stage.
        if (listGameFlow[0] != "BossTime")
        {
            //
            //	스피드 업.
            //
            if (CInBlockGame.Instance.m_nRemainSpeedUpBlockCount <= 0)
            {
                SpeedUp();
            }


            //
            //	레벨 업!!
            //

            if (CInBlockGame.Instance.m_nRemainBlockCount <= 0)
            {                
                // A level that has run out of blocks pops the head of the flow. Boss prospect and
                // bonus stages switch state and spawn nothing. BossTime switches state but still
                // drops this group. Any other entry levels up.
                listGameFlow.RemoveAt(0);
                if (listGameFlow.Count == 0)
                {
                    //게임 클리어 처리..
                    CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameClear;
                    return true;
                }
                else
                {
                    if (listGameFlow[0] == "BossTime")
                    {
                        CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBossEnter;
                    }
                    else if (listGameFlow[0] == "BossProspectTime")
                    {
                        CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBossProspect;
                        return false;
                    }
                    else if (listGameFlow[0] == "BonusTime")
                    {
                        CInBlockGame.Instance.State = CInBlockGame.emSTATE.CorGameBonusTime;
                        return false;
                    }
                    else
                    {
                        LevelUp();
                    }
                }
            }
        }

        


		//
		//	하강할 4개의 블럭 체크..
		//
        if (CInBlockDownTable.Instance.GetReservedBlock(CInBlockGame.Instance.m_nLevel, this.m_BlockColors) == false)
		{
            for (int i = 0; i < 4; ++i)
                this.m_BlockColors[i] = 0;
		}



		for (int i = 0; i < 4; ++i)
		{            
            CInBlock cscript = CreateBlock(m_listBlockPos[i], m_BlockColors[i]);
            // New blocks start in CorREADY and are flagged as falling, with their pang sound flag
            // cleared.
            cscript.SetDefault(CInBlock.emSTATE.CorREADY, true);
            cscript.m_IsDownBlock = true;
            cscript.m_IsPangSound = false;
		}

        return false;
	}


	/// <summary>
	/// The UI level always increments, while m_nLevel is clamped to the table's element count. The
	/// elapsed time is stored in whole seconds: Convert.ToInt32 rounds half to even, so 12.5 gives
	/// 12. The speed-up countdown is half the level's block count by integer division, so 25 gives
	/// 12.
	/// </summary>
	public void LevelUp()
	{
        CInBlockGame.Instance.m_nLevelUI++;
        CInBlockGame.Instance.m_nLevel++;

        if (CInBlockGame.Instance.m_nLevel > CInBlockDownTable.Instance.GetElemetCount())
		{
            CInBlockGame.Instance.m_nLevel = CInBlockDownTable.Instance.GetElemetCount();
		}

        CInBlockGame.Instance.m_Record.m_listLevSecond.Add(System.Convert.ToInt32(CInBlockGame.Instance.m_fAccumulateTimeGameLevel));
        CInBlockGame.Instance.m_fAccumulateTimeGameLevel = 0f;
        

        CInBlockGame.Instance.m_Record.m_ArrivalLev = CInBlockGame.Instance.m_nLevel;
        StartCoroutine(CorGameLevelUp());

        CInBlockDownTable.Element element = CInBlockDownTable.Instance.GetElement(CInBlockGame.Instance.m_nLevel);
		if (element != null)
		{
            CInBlockGame.Instance.m_nRemainBlockCount = element.m_NextLevelBlockCount;
            CInBlockGame.Instance.m_nRemainBlockTotal = element.m_NextLevelBlockCount;
            CInBlockGame.Instance.m_nRemainSpeedUpBlockCount = element.m_NextLevelBlockCount / 2;
		}
	}


    /// <summary>
    /// Resets the speed-up countdown to the current level's full block count and takes the next
    /// level's speed, capped at 28. When there is no next-level element, the speed stays unchanged
    /// and no animation plays.
    /// </summary>
    public void SpeedUp()
    {
        CInBlockDownTable.Element element = CInBlockDownTable.Instance.GetElement(CInBlockGame.Instance.m_nLevel);
        CInBlockGame.Instance.m_nRemainSpeedUpBlockCount = element.m_NextLevelBlockCount;


        element = CInBlockDownTable.Instance.GetElement(CInBlockGame.Instance.m_nLevel+1);
        if (element != null)
        {
            CInBlockGame.Instance.m_fLevelBlockDownSpeed = element.m_SpeedUpPercent;

            if (CInBlockGame.Instance.m_fLevelBlockDownSpeed > 28f)
                CInBlockGame.Instance.m_fLevelBlockDownSpeed = 28f;

            StartCoroutine(CorGameSpeedUp());
        }
    }

	/// <summary>
	/// Needs at least four blocks and uses only the first four. When all four can move, the colours
	/// cycle one step through the spawn order: block 0 takes the colour of 3, 3 takes 2, 2 takes 1
	/// and 1 takes 0. When exactly two have stopped and they form a column, the colours of the
	/// other column are swapped. For example, if 0 and 3 have stopped, 1 and 2 exchange colours.
	/// </summary>
	public void RotationBlock()
	{       
		if (m_listBlockDown.Count < 4)
			return;

		int nStopCount = 0;
		for (int i = 0; i < 4; i++)
		{
            m_BlockIndexs[i] = m_listBlockDown[i].GetIndex();

			if (m_listBlockDown[i].IsEnableMoveCommand() == false)
			{
				nStopCount++;
			}
		}


		if (nStopCount == 0)
		{
			m_listBlockDown[0].SetIndexAndMove(m_BlockIndexs[3],CInBlockDefines.emROTATION.BOTTOM);
			m_listBlockDown[3].SetIndexAndMove(m_BlockIndexs[2],CInBlockDefines.emROTATION.RIGHT);
			m_listBlockDown[2].SetIndexAndMove(m_BlockIndexs[1],CInBlockDefines.emROTATION.TOP);
			m_listBlockDown[1].SetIndexAndMove(m_BlockIndexs[0],CInBlockDefines.emROTATION.LEFT);
		}


		if (nStopCount == 2)
		{
			if (m_listBlockDown[0].Speed == 0f && m_listBlockDown[3].Speed == 0f)
			{
				m_listBlockDown[1].SetIndexAndMove(m_BlockIndexs[2],CInBlockDefines.emROTATION.BOTTOM);
				m_listBlockDown[2].SetIndexAndMove(m_BlockIndexs[1],CInBlockDefines.emROTATION.TOP);
			}

			if (m_listBlockDown[1].Speed == 0f && m_listBlockDown[2].Speed == 0f)
			{
				m_listBlockDown[0].SetIndexAndMove(m_BlockIndexs[3],CInBlockDefines.emROTATION.BOTTOM);
				m_listBlockDown[3].SetIndexAndMove(m_BlockIndexs[0],CInBlockDefines.emROTATION.TOP);
			}
		}
	}




    public int GetRiseLayerCount()
    {
        return m_listRiseLine.Count;
    }

    public int[] GetRiseLayerInfo(int layer)
    {
        // Parses the layer string into the shared m_BlockRiseLines buffer and returns that buffer.
        string[] temp = m_listRiseLine[layer].Split(',');
        for (int i = 0; i < temp.Length; i++)
        {
            m_BlockRiseLines[i] = System.Convert.ToInt32(temp[i]);
        }

        return m_BlockRiseLines;
    }


	/// <summary>
	/// Rebuilds the rise queue for level lev and returns the table's cycle time. The second row is
	/// queued only when both counts are above zero, and it is queued ahead of the first. Each row
	/// fills consecutive columns from a random start, wrapping at 7. For example, start 5 with a
	/// count of 3 fills columns 5, 6 and 0.
	/// </summary>
	public float ReservedRiseLayer(int lev,bool isBossExist = false)
	{
        for (int i = 0; i < m_BlockRiseHeight.Length; ++i)
            m_BlockRiseHeight[i] = 0;


        if (isBossExist == true)
        {
            m_BlockRiseHeight[0] = 4;
            m_BlockRiseHeight[1] = 4;
            m_BlockRiseHeight[2] = 4;
            m_BlockRiseHeight[3] = 4;
        }        

        m_listRiseLine.Clear();

        CInBlockUpTable.Element element = CInBlockUpTable.Instance.GetElement(lev);


        if (element.m_UpCntLayer1 > 0 && element.m_UpCntLayer2 > 0)
        {           
            for (int i = 0; i < 7; i++)
            {
                m_BlockRiseLines[i] = -1;
            }

            int startIdx = UnityEngine.Random.Range(0, 7);

            for (int i = 0; i < element.m_UpCntLayer2; i++)
            {
                int idx = CInBlockUpTable.Instance.GetBlockIndex(lev);
                m_BlockRiseLines[(i + startIdx) % 7] = idx;
            }
            string str = string.Format("{0},{1},{2},{3},{4},{5},{6}", m_BlockRiseLines[0], m_BlockRiseLines[1], m_BlockRiseLines[2], m_BlockRiseLines[3], m_BlockRiseLines[4], m_BlockRiseLines[5], m_BlockRiseLines[6]);
            m_listRiseLine.Add(str);
        }


        if (element.m_UpCntLayer1 > 0)
        {
            for (int i = 0; i < 7; i++)
            {
                m_BlockRiseLines[i] = -1;
            }

            int startIdx = UnityEngine.Random.Range(0, 7);

            for (int i = 0; i < element.m_UpCntLayer1; i++)
            {
                int idx = CInBlockUpTable.Instance.GetBlockIndex(lev);
                m_BlockRiseLines[(i + startIdx) % 7] = idx;
            }
            string str = string.Format("{0},{1},{2},{3},{4},{5},{6}", m_BlockRiseLines[0], m_BlockRiseLines[1], m_BlockRiseLines[2], m_BlockRiseLines[3], m_BlockRiseLines[4], m_BlockRiseLines[5], m_BlockRiseLines[6]);
            m_listRiseLine.Add(str);
        }

        return element.m_CycleTime;
	}






    /// <summary>
    /// Appends one row without clearing the queue. Colours are drawn with Random.Range(0,
    /// m_UseColorCnt), which excludes the upper bound. A riseCount of 0 leaves both the queue and
    /// the heights untouched.
    /// </summary>
    public void InsertReservedRiseLayer(int lev, int riseCount,bool isBossExist = false)
    {
        if (riseCount == 0)
            return;

        CInBlockUpTable.Element element = CInBlockUpTable.Instance.GetElement(lev);


        for (int i = 0; i < m_BlockRiseHeight.Length; ++i)
            m_BlockRiseHeight[i] = 0;


        if (isBossExist == true)
        {
            m_BlockRiseHeight[0] = 4;
            m_BlockRiseHeight[1] = 4;
            m_BlockRiseHeight[2] = 4;
            m_BlockRiseHeight[3] = 4;
        }
        
        


        for (int i = 0; i < 7; i++)
        {
            m_BlockRiseLines[i] = -1;
        }

        int startIdx = UnityEngine.Random.Range(0, 7);

        for (int i = 0; i < riseCount; i++)
        {
            int idx = UnityEngine.Random.Range(0, element.m_UseColorCnt);
            m_BlockRiseLines[(i + startIdx) % 7] = idx;
        }
        string str = string.Format("{0},{1},{2},{3},{4},{5},{6}", m_BlockRiseLines[0], m_BlockRiseLines[1], m_BlockRiseLines[2], m_BlockRiseLines[3], m_BlockRiseLines[4], m_BlockRiseLines[5], m_BlockRiseLines[6]);
        m_listRiseLine.Add(str);
    }


    public void ClearGoUpBlock()
    {
        m_listRiseLine.Clear();
    }


	/// <summary>
	/// Pops the head row. Every active settled block whose index is not 6 is lifted with
	/// ForceRise(1f), and those in columns where the row is -1 are set to shake. New stopped blocks
	/// are then created in the filled columns at x = 0.72 × column and y = 0.72 × that column's
	/// height. With a boss present, columns 0 to 3 therefore start at y 2.88.
	/// </summary>
	public void MakeGoUpBlock()
	{
        if (m_listRiseLine.Count == 0)
            return;
        
       
        if (SingletonNotCreate<CInfinitySoundManager>.Instance != null)
        {
            SingletonNotCreate<CInfinitySoundManager>.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_floorblock);
        }
        



        string[] temp = m_listRiseLine[0].Split(',');
        for (int i = 0; i < temp.Length; i++)
        {
            m_BlockRiseLines[i] = System.Convert.ToInt32(temp[i]);
        }


        m_listRiseLine.RemoveAt(0);


        


        List<CInBlock> blockInput = CInBlockManager.Instance.m_listCInBlock;



        for(int i=0; i< blockInput.Count; i++)
        {
            CInBlock script = blockInput[i];
            if (script.gameObject.activeSelf == false)
                continue;

            if (script.GetIndex() == 6)
                continue;

            if (script.IsEnableMoveCommand() == true)
                continue;


            script.ForceRise(1f);

            // GetTileX is used directly as an index, so it must stay in the range 0 to 6.
            if (m_BlockRiseLines[script.GetTileX()] == -1)
            {
                script.ForceNextState(CInBlock.emSTATE.CorPrevSHAKE, true);
            }
        }


        for (int i=0; i<7; i++)
        {
            if (m_BlockRiseLines[i] == -1)
                continue;

		    m_vecTemp.Set(0.72f * (float)i, 0.72f * m_BlockRiseHeight[i], 0f);
		    int idxColor = m_BlockRiseLines[i];

		    CInBlock cscript = CreateBlock(m_vecTemp, idxColor);
		    cscript.SetDefault(CInBlock.emSTATE.CorSTOP, false);
        }
	}




    /// <summary>
    /// Boss blocks use index 6, which MakeGoUpBlock never lifts and ClearBossBlock deactivates. A
    /// null array creates nothing.
    /// </summary>
    public void MakeBossBlock(Vector3[] poses)
    {
        if (poses == null)
            return;

        for (int i = 0; i < poses.Length; i++)
        {
            CInBlock cscript = CreateBlock(poses[i], 6);
            cscript.SetDefault(CInBlock.emSTATE.CorSTOP, false);            
        }
    }

    public void ClearBossBlock()
    {
        CInBlockManager.Instance.InActiveBlock(6);
    }






    /// <summary>
    /// Returns null rather than throwing when idx is at or beyond the end of the list. Callers loop
    /// 0 to 3 and skip nulls.
    /// </summary>
    public CInBlock GetDownBlockScript(int idx)
	{
		if (idx >= m_listBlockDown.Count)
		{
			return null;
		}

		return m_listBlockDown[idx];
	}
}
