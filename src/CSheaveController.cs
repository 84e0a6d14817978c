/*
 * Moves a sheave object and every board slot up or down by the same number of grid rows. It keeps
 * grid cells, wheel sprites and filler tiles in step with that move. CorSetPositionAIMove picks
 * the row offset from the sorted slot list and stores it in _nMoveDistance. The CorMoveSlotBase,
 * CorSheaveMove and CorSetTile coroutines it starts read that field, so it is held until they
 * finish and only then reset to -999. SetXY turns the world position into a grid cell and saves
 * the position it started from. SetAllBlockBeforPosition and its tutorial form send slots and
 * sheave back to saved positions, and CorMoveEndLine shifts everything by the gap between m_y and
 * the base row count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSheaveController : MonoBehaviour {
	
	/// <summary>
	/// Grid cell before the last cell change, and the current cell, both written by SetXY; -1 until
	/// the first change.
	/// </summary>
	public int m_beforeX 				= -1;
	public int m_beforeY 				= -1;
	public int m_x 						= -1;
	public int m_y 						= -1;
	
	public SpriteRenderer m_srWheelLandLeft;
	public SpriteRenderer m_srWheelLandRight;
	public SpriteRenderer m_srWheelLandLeftShadow;
	public SpriteRenderer m_srWheelLandRightShadow;
	
	public SpriteRenderer[] m_srWheelLand;
	public SpriteRenderer[] m_srWheelLeft;
	public SpriteRenderer[] m_srWheelRight;
	
	private TweenPosition tweenMove;
	
	/// <summary>
	/// Duration and strength passed to ShakeCam after a finished move.
	/// </summary>
	float 							shakeTime 			= 0.15f;
	float 							shakeSense 			= 0.03f;
	
	public float 					m_fAniTime 			= 0.1f;
	float 							fOffsetY 			= 0.2f;
    
    /// <summary>
    /// World position saved at the start of each SetXY call and reset to 0 in OnEnable;
    /// CorSheaveMove returns here on a before-move, and SetSpeedOfDistance measures from its y.
    /// </summary>
    [SerializeField]
    private float _fBeforX;
    [SerializeField]
    private float _fBeforY;

	private Transform				_traSheave;
	
	/// <summary>
	/// World units per second shared by slot and sheave moves; put back to 4 after each move
	/// routine.
	/// </summary>
	[SerializeField]
    private float					_fMoveSpeed 	= 4;
	
	/// <summary>
	/// True when _nMoveDistance is negative at the start of CorSheaveMove; selects which overshoot
	/// test ends its loop, even on a before-move.
	/// </summary>
	private bool 					_bUp;
	
	/// <summary>
	/// -999 means no row offset is chosen; CorSetPositionAIMove sets it and puts -999 back at its
	/// end.
	/// </summary>
	public int _nMoveDistance	= -999;
    /// <summary>
    /// Whether row 0 of the last CorSetTile batch got index 0 in its even columns; set to true on
    /// enable and on disable.
    /// </summary>
    private bool bBefore01 = true;

	private bool bWheelAni;
	/// <summary>
	/// CorSheaveMove starts the wheel spin by this string, so it has to equal the CorSheaveWheelAni
	/// method name.
	/// </summary>
	string strWheelAniName = "CorSheaveWheelAni";
	/// <summary>
	/// Wheel spin in degrees per second.
	/// </summary>
	float fSpeed = 50;
    /// <summary>
    /// Seconds a long move should take; SetSpeedOfDistance sets it to 1.5, 3 or 4.
    /// </summary>
    float m_fAniMoveTime = 1.5f;
	/// <summary>
	/// Converts the world position into a grid cell relative to startBlockMakeXY, one cell per
	/// BlockMoveSize, with y negated so rows count downward. Example: start (0,0), size 1, position
	/// (2.1,-3.9) gives cell (2,4). The world position is saved on every call, but m_beforeX/Y
	/// shift only when the cell changes, so repeated calls on one cell keep the older cell.
	/// </summary>
	public void SetXY(){

		if (_traSheave == null) {
			_traSheave = transform;
		}

		_fBeforX = _traSheave.position.x;
		_fBeforY = _traSheave.position.y;
		
		int nTmpX = (int)Mathf.Round ((_traSheave.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
		int nTmpY = (int)Mathf.Round ((_traSheave.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);
		
		
		if (m_x == (int)nTmpX && m_y == (int)nTmpY) {
			return;	
		}	
		
		m_beforeX 	= m_x;
		m_beforeY 	= m_y;	
		
		m_x 		= nTmpX;
		m_y 		= nTmpY;
    }
    
    private void Awake()
    {
        _traSheave = transform;
    }
	
	/// <summary>
	/// Loads the current skin's sprites into every renderer; m_srWheelRight is indexed over
	/// m_srWheelLeft's length, so it needs at least as many entries.
	/// </summary>
	private void OnEnable(){

		for(int i = 0 ; i < m_srWheelLand.Length ; i++){
				m_srWheelLand[i].sprite =  SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_land_center;
		}
		
		m_srWheelLandLeftShadow.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_Shadow;	
		m_srWheelLandRightShadow.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_Shadow;	
		
		m_srWheelLandLeft.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_land_left;	
			
		m_srWheelLandRight.sprite = SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_land_right;
		
			
		for(int i = 0 ; i < m_srWheelLeft.Length ; i++){
				m_srWheelLeft[i].sprite =  SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_wheel;
				m_srWheelRight[i].sprite =  SingletonNotCreate<CSkinChangeManager>.Instance.m_sprSheave_wheel;
		}
		
		// Clears the saved position and animation state so values from an earlier enable do not
		// carry over.
		_fBeforX = 0;
		_fBeforY = 0;		
		m_fAniTime = 0.1f;
        bBefore01 = true;
	}
	
	/// <summary>
	/// Drops sprite references, checking each renderer for null first.
	/// </summary>
	void OnDisable(){

		if(m_srWheelLand != null){
			for(int i = 0 ; i < m_srWheelLand.Length ; i++){
				if(m_srWheelLand[i] != null){
					m_srWheelLand[i].sprite = null;
				}
			}
		}

		if(m_srWheelLandRightShadow != null){
			m_srWheelLandRightShadow.sprite = null;
		}
		if(m_srWheelLandLeftShadow != null){
			m_srWheelLandLeftShadow.sprite = null;
		}
		if(m_srWheelLandLeft != null){
			m_srWheelLandLeft.sprite = null;
		}
		if(m_srWheelLandRight != null){
			m_srWheelLandRight.sprite = null;
		}
		if(m_srWheelLeft != null){
			for(int i = 0 ; i < m_srWheelLeft.Length ; i++){
				if(m_srWheelLeft[i] != null){
					m_srWheelLeft[i].sprite = null;
				}

				if(m_srWheelRight[i] != null){
					m_srWheelRight[i].sprite = null;
				}
			}
		}
		
        bBefore01 = true;
	}
	
	public void SetPosition(float Y){

		if (_traSheave == null) {
			_traSheave = transform;
		}

		// The sheave sits one block below the given y, keeping x and forcing z to 0.
		_traSheave.position = new Vector3(_traSheave.position.x, Y - SingletonNotCreate<CGameManager>.Instance.BlockMoveSize, 0);
		
		SetXY();
	}
	
	/// <summary>
	/// bFisrtSetting skips tile init, camera shake, tile top and the block down-check; bUpSort
	/// picks ascending row order and also allows SetXY during a first setting; bAni animates the
	/// moves and adds a 0.2 second wait first.
	/// </summary>
	public IEnumerator CorSetPositionAIMove(bool bFisrtSetting, bool bUpSort, bool bAni)
    {
		// Block events are halted while blocks are queued for making, before any row moves.
		if(SingletonNotCreate<CSlotManager>.Instance.m_listBlockMake.Count > 0)
		{
			SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.AllBlockEventStop();
		}
		
		if(bAni)
		{
			yield return new WaitForSeconds(0.2f);
		}
		
		List<CSlotBase> list = null;
        _nMoveDistance = -999;
		
		// The manager's own list is sorted in place, so its order changes for every other reader
		// too.
		list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase; 
			
		if(!bUpSort){
			//Descending sort
			list.Sort (
				delegate (CSlotBase one, CSlotBase two) { 
					return two.m_nY.CompareTo (one.m_nY);
				}
			);	
		}
		else{
			//asscending sort
			list.Sort (
				delegate (CSlotBase one, CSlotBase two) { 
					return one.m_nY.CompareTo(two.m_nY);
				}
			);	
		}
        
        
        _nMoveDistance = -999;
		
		CLayer tmpLayer = null;
        // Every test includes _nMoveDistance == -999, so the first qualifying slot in sorted order
        // sets the distance: not a Bear, DOil or Tile slot, not a particle-layer CLayer, and with
        // m_nY above -1. Example: first such slot at row 12 with m_nLineDistance 9 gives 3. The
        // break only ends the scan early, since later slots cannot change a value once set.
        for (int i = 0; i < list.Count; i++)
        {
			if ((	_nMoveDistance == -999 && list[i].m_emSlotType != emSlotType.emSlotTypeCBear) && 
				(	_nMoveDistance == -999 && list[i].m_emSlotType != emSlotType.emSlotTypeCDOil) && 
				(	_nMoveDistance == -999 && list[i].m_emSlotType != emSlotType.emSlotTypeCTile))
            {

				if (_nMoveDistance == -999 && list[i].m_emSlotType == emSlotType.emSlotTypeCLayer) 
				{
					tmpLayer = (CLayer)list[i];
					if(tmpLayer.LayerIndex == (int)emLayerIndex.emParticleLayer)
					{
				       	continue;
					}
				}
				
                if(list[i].m_nY > -1){
           	    	_nMoveDistance = list[i].m_nY - MyGameInfo.Instance.m_nLineDistance;
					
	                if (_nMoveDistance != -999 && _nMoveDistance < 0) {
	                    break;
	                }		
				}
            }
        }
		
		// In multi mode after a clear, the start row of the current board replaces the found
		// distance.
		if (SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode == true) {
			_nMoveDistance = SingletonNotCreate<CSlotManager>.Instance.m_listMultiModeBoardStartSlot[SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nMultModeBoradNum].m_nY;
		}
		
        // No qualifying slot means no move.
        if (_nMoveDistance == -999)
        {
           _nMoveDistance = 0;
        }

		// Filler tile rows are added when a negative move would take the row above the sheave
		// (m_y-1) past nMaxBottomY. Example: m_y 10, distance -3, nMaxBottomY 11: 9+3 = 12 > 11,
		// nMove = 11-9-3 = -1, so one row. m_y here is read through CGameManager's sheave
		// reference.
		if(_nMoveDistance < 0 && ( SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y-1 - _nMoveDistance)  > SingletonNotCreate<CSlotManager>.Instance.nMaxBottomY && !bFisrtSetting){
			int nMove = (SingletonNotCreate<CSlotManager>.Instance.nMaxBottomY) - (SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.m_y-1) + _nMoveDistance;
			StartCoroutine(CorSetTile(Mathf.Abs(nMove)));
		}
		
		
		// Long moves (more than 10 rows) get a speed that covers the distance in m_fAniMoveTime
		// seconds; shorter ones use the fixed speed 4. That speed is the size of the y gap per second.
		if (Mathf.Abs(_nMoveDistance) > 10)
		{
			Vector3 toNextVec = new Vector3(_traSheave.position.x, (float)System.Math.Round((float)_traSheave.position.y + (_nMoveDistance * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize), 2), 0);
                    
            _fMoveSpeed = Mathf.Abs(toNextVec.y - _traSheave.position.y) / m_fAniMoveTime;
		}
		else
		{
			_fMoveSpeed = 4;
		}
		
		
		// A first setting without sort or animation shifts by line distance plus one more row;
		// example -2 with line distance 9 gives 8.
		if(bFisrtSetting && !bUpSort && !bAni){
			_nMoveDistance += MyGameInfo.Instance.m_nLineDistance + 1;
		}

		
        // Negative distances start slots from the end of the sorted list, positive ones from the
        // front. These coroutines run side by side and are not awaited; only the sheave move is.
        if (_nMoveDistance != -999 && _nMoveDistance < 0)
        {
			int nCount = list.Count - 1;

			for(int i = nCount ; i >= 0 ; i--){
				StartCoroutine(CorMoveSlotBase(list[i], bFisrtSetting, bAni, false, bUpSort));
			}
			
			
        }
        else if (_nMoveDistance > 0)
        {
			for(int i = 0 ; i < list.Count ; i++){
				StartCoroutine(CorMoveSlotBase(list[i], bFisrtSetting, bAni, false, bUpSort));
			}
		}
        
        // Tile init must finish before the sheave moves; the shake follows the finished move.
        if (_nMoveDistance != 0)
        {
			
            if(!bFisrtSetting){
				yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileInit());
			}
			
			yield return StartCoroutine(CorSheaveMove(bAni, false));
			
            if (!bFisrtSetting)
            {
                SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense, true);
            }
        }
		
        // Same condition CorMoveSlotBase uses before refreshing each slot's grid cell.
        if (!bFisrtSetting || bUpSort)
        {
            SetXY();
        }
		
		if(_nMoveDistance != 0)
        {
			if(!bFisrtSetting){
				yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileTop());
			}
		}
		
		
		yield return new WaitForSeconds(0.1f);
        
        // Slot manager bottom-row bookkeeping is updated only after the move and tile top are
        // done.
        SingletonNotCreate<CSlotManager>.Instance.SetBeforBottomYtoNewBottomY();
        SingletonNotCreate<CSlotManager>.Instance.SetBeforToMaxBottomY();
		
		if(!bFisrtSetting)
		{
			if (SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode == false ) {
				if (_nMoveDistance != 0) {
				
					
					// Falling blocks are checked only for a real move outside the multi mode
					// clear.
					yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorCallDownCheckBlocks(false));			
					yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorWaitFish());
				}
			}
			
			
		}

		if (bFisrtSetting) {
			_nMoveDistance = 0;
		}
		
		// The sentinel goes back only here, after every started coroutine has read the distance.
		_nMoveDistance = -999;
		// Moves on to the next multi mode board and clears the flag so the next call uses the
		// normal scan.
		if (SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode == true) {
			SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_nMultModeBoradNum ++;
			SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode = false;
		}
    }
    
    #region CorSetTile
    /// <summary>
    /// Builds n rows of m_nBaseX tiles from the tile prefab, parented to traLayerPlay and
    /// registered with CSlotManager. Row y sits at startBlockMakeXY.y + moveSize*(|_nMoveDistance|
    /// - y), so row 0 is highest. All tiles are created before the first yield, so the distance is
    /// read while still set.
    /// </summary>
    IEnumerator CorSetTile(int n)
    {
        float nTraX = 0;
        float nTraY = 0;
        
        bool bTmpBefore01 = bBefore01;
        
		int moveOffset = Mathf.Abs(_nMoveDistance);

        for (int y = 0; y < n; y++)
        {
            for (int x = 0; x < MyGameInfo.mcd_playInfo.m_nBaseX; x++)
            {
                nTraY = ((SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y + MyGameInfo.Instance.moveSize * moveOffset) - y * MyGameInfo.Instance.moveSize);
                nTraX = SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x + x * MyGameInfo.Instance.moveSize;

				Transform traTile = Instantiate (SingletonNotCreate<CPreFabManager>.Instance.m_traTile);
                
                traTile.position = new Vector3(nTraX, nTraY, 0);
                traTile.parent = SingletonNotCreate<CGameManager>.Instance.traLayerPlay;
    
                CTile tile = traTile.GetComponent<CTile>();
                tile.m_emSlotType = emSlotType.emSlotTypeCTile;
                
                // Checkerboard: the index flips with each step in x and y. With bBefore01 true,
                // row n-1 gets 1 in even columns; with false, 0. Row 0 sets the new bBefore01
                // (true when its even columns got 0), so the next batch's lowest row starts
                // opposite. Example: bBefore01 true, n 3: even columns get 1, 0, 1 by row, and
                // bBefore01 becomes false.
                int index = 0;
                if (!bBefore01)
                {
                    //n even number
                    if(n%2 == 0)
                    {
                        //y even number
                        if(y%2 == 0)
                        {
                            if(x%2 == 0)
                            {
                                index = 1;
                            }
                            else
                            {
                                index = 0;
                            }
                            
                            if(y==0)
                            {
                                bTmpBefore01 = false;
                            }
                        }
                        else//y odd numbers
                        {
                            if(x%2 == 0)
                            {
                                index = 0;
                            }
                            else
                            {
                                index = 1;
                            }
                        }
                    }
                    else//n odd numbers
                    {
                        //y even number
                        if(y%2 == 0)
                        {
                            if(x%2 == 0)
                            {
                                index = 0;
                            }
                            else
                            {
                                index = 1;
                            }
                            
                            if(y==0)
                            {
                                bTmpBefore01 = true;
                            }
                        }
                        else//y odd numbers
                        {
                            if(x%2 == 0)
                            {
                                index = 1;
                            }
                            else
                            {
                                index = 0;
                            }
                        }
                    }
                }
                else
                {
                    //n even number
                    if(n%2 == 0)
                    {
                        //y even number
                        if(y%2 == 0)
                        {
                            if(x%2 == 0)
                            {
                                index = 0;
                            }
                            else
                            {
                                index = 1;
                            }
                            
                            if(y==0)
                            {
                                bTmpBefore01 = true;
                            }
                        }
                        else//y odd numbers
                        {
                            if(x%2 == 0)
                            {
                                index = 1;
                            }
                            else
                            {
                                index = 0;
                            }
                        }
                    }
                    else//n odd numbers
                    {
                        //y even number
                        if(y%2 == 0)
                        {
                            if(x%2 == 0)
                            {
                                index = 1;
                            }
                            else
                            {
                                index = 0;
                            }
                            
                            if(y==0)
                            {
                                bTmpBefore01 = false;
                            }
                        }
                        else//y odd numbers
                        {
                            if(x%2 == 0)
                            {
                                index = 0;
                            }
                            else
                            {
                                index = 1;
                            }
                        }
                    }
                }
                
                tile.nIndex = index;
                
               
                tile.SetXY();
                
                SingletonNotCreate<CSlotManager>.Instance.AddSlotBaseData(tile);
            }
        }
        
        bBefore01 = bTmpBefore01;
        
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorTileTogetherInit(false, n));
    }
    #endregion
    
    /// <summary>
    /// Recomputes the grid cell of every slot, then yields one frame.
    /// </summary>
    IEnumerator CorReflashXYOfSlotBase()
    {
        List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase;
        
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetXY();
        }
        yield return 0;
    }
    
    #region CorMoveSlotBase
	/// <summary>
	/// bBeforeMove sends the slot to its stored m_fBeforeX/Y; otherwise y shifts by _nMoveDistance
	/// blocks rounded to two decimals, e.g. y 1.5, distance -3, size 0.7 gives -0.6. The distance
	/// is read after the end-of-frame wait, so it must still be set then.
	/// </summary>
	IEnumerator CorMoveSlotBase(CSlotBase slotBase, bool bFisrtSetting, bool bAni, bool bBeforeMove, bool bUpSort)
    {
		if(_nMoveDistance == 0 && !bBeforeMove)
		{
			yield break;
		}
        
		slotBase.StopAllCoroutinesThis();
		yield return new WaitForEndOfFrame();


		Vector3 toVec = Vector3.zero;
		if(bBeforeMove)
		{
			toVec = new Vector3(slotBase.m_fBeforeX, slotBase.m_fBeforeY, 0);
		}
		else
		{
			#region EXCEPTON
			if(slotBase == null)
			{
				yield break;
			}
			
			if(slotBase.myTrans == null)
			{
				yield break;
			}
			#endregion


			toVec = new Vector3(slotBase.myTrans.position.x, (float)System.Math.Round((float)slotBase.myTrans.position.y + (_nMoveDistance * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize), 2), 0);
			
		}
		
		
		// Animated moves wait for the slot's own CorMove at the shared speed; otherwise the slot
		// jumps to the target.
		if(bAni)
		{
				yield return StartCoroutine(slotBase.CorMove(toVec, _fMoveSpeed, bBeforeMove));
			
		}
		else
		{
            slotBase.myTrans.position = toVec;
			
            if(!bFisrtSetting || bUpSort)
            {
                slotBase.SetXY();
            }
		}

		yield return 0;
    }
    #endregion
    
	IEnumerator CorSheaveMove(bool bAni, bool bBeforeMove, bool bClearMultMode = false)
    {
		yield return new WaitForEndOfFrame();
		
		float tmpTime = m_fAniTime;
		_bUp = false;
        if (_nMoveDistance < 0)
		{
			_bUp = true;
			tmpTime = m_fAniTime;
		}
		else
		{
			tmpTime = m_fAniTime;
		}
		
		// A zero distance means nothing to move, except on a before-move.
		if(_nMoveDistance == 0 && !bBeforeMove)
		{
			yield break;
		}
		
		
		Vector3 toVec = Vector3.zero;
		if(bBeforeMove)
		{
			toVec = new Vector3(_fBeforX, _fBeforY, 0);
		}
		else
		{
			toVec = new Vector3(_traSheave.position.x, (float)System.Math.Round((float)_traSheave.position.y + (_nMoveDistance * SingletonNotCreate<CGameManager>.Instance.BlockMoveSize), 2), 0);
		}
		
		
		if(bAni)
		{
            CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_SheaveMove);

			// Before-moves run at normal time scale; other moves use the game's block time scale.
			int tmpTimeScale = 1;
			if(!bBeforeMove)
			{
				tmpTimeScale = SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale;
			}
			
    		Vector3 tmpMypos = Vector3.zero;
    		
    		Vector3 tmpStartVec = _traSheave.position;
	        
			Vector3 dir = new Vector3(0,0,0);
			float offset = 0;

            bWheelAni = true;
			StartCoroutine(strWheelAniName);
			
			// Arrival tolerance grows for fast moves, as one frame's step can exceed 0.1.
			offset = _fMoveSpeed <= 5 ? 0.1f : 0.4f;
			
			float fTmpEvent = 0.0f;

            while (true)
            {
                tmpMypos = _traSheave.position;

     	        dir = toVec - tmpMypos;
    			float s = dir.magnitude;
    			dir.Normalize();
    			
    			// Besides the tolerance, the loop ends once the normalized direction stops
    			// pointing straight toward the expected side. dir.y is exactly -1 only while the
    			// target is directly below, so a downward move ends when it passes the target, and
    			// an upward one likewise.
    			if (s <= offset || 
					(_bUp && dir.y > -1f) || 
					(!_bUp && dir.y < 1f)){

					CGameSoundManager.instance.StopEffectSoundLoop();
					break;
				}

                _traSheave.position += dir * _fMoveSpeed * (Time.deltaTime * tmpTimeScale);

				yield return new WaitForEndOfFrame();
            }
		}
	    // Ends the wheel spin loop and snaps exactly to the target, covering the tolerance gap and
	    // the non-animated case.
	    bWheelAni = false;
        _traSheave.position = toVec;
        yield return 0;
    }
    
    /// <summary>
    /// Returns every slot and the sheave to their saved positions with animation, at a speed taken
    /// from the gap to the saved y, then restores speed 4, sets tile top and shakes the camera.
    /// </summary>
    public IEnumerator SetAllBlockBeforPosition()
    {
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileInit());
        
		List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase; 
			
		list.Sort (
			delegate (CSlotBase one, CSlotBase two) { 
				return one.m_nY.CompareTo(two.m_nY);
			}
		);	
        
        _fMoveSpeed = SetSpeedOfDistance(); 
        
		int nCount = list.Count - 1;
		
		for(int i = nCount ; i >= 0 ; i--)
		{
			StartCoroutine(CorMoveSlotBase(list[i], false, true, true, true));
		}
		
            
        yield return StartCoroutine(CorSheaveMove(true, true));
        
        _fMoveSpeed = 4;
        
	    yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileTop());
	    yield return new WaitForSeconds(0.1f);
	    
        SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense, true); 
    }
    
    /// <summary>
    /// Same return to saved positions without animation, speed change or shake.
    /// </summary>
    public IEnumerator SetAllBlockBeforPositionTutorial()
    {
        yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileInit());
        
		List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase; 
			
		list.Sort (
			delegate (CSlotBase one, CSlotBase two) { 
				return one.m_nY.CompareTo(two.m_nY);
			}
		);	
        
		int nCount = list.Count - 1;
		
		for(int i = nCount ; i >= 0 ; i--)
		{
			StartCoroutine(CorMoveSlotBase(list[i], false, false, true, true));
		}
		
            
        yield return StartCoroutine(CorSheaveMove(false, true));
        
        _fMoveSpeed = 4;
	    yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileTop());
    }
    
    /// <summary>
    /// Spins the first three left and right wheels in opposite directions, alternating with index,
    /// once per frame while bWheelAni holds; both arrays need at least three entries.
    /// </summary>
    IEnumerator CorSheaveWheelAni()
    {   
		while(bWheelAni){
	    	for(int i = 0 ; i < 3 ; i++){

				if(i % 2 == 0){
		    		m_srWheelLeft[i].transform.Rotate(Vector3.forward * Time.deltaTime * fSpeed);
					m_srWheelRight[i].transform.Rotate(Vector3.forward * Time.deltaTime * -fSpeed);
				}
				else{
					m_srWheelLeft[i].transform.Rotate(Vector3.forward * Time.deltaTime * -fSpeed);
		    		m_srWheelRight[i].transform.Rotate(Vector3.forward * Time.deltaTime * fSpeed);
				}
	    	}
			
	    	yield return new WaitForEndOfFrame();
		}
		yield return 0;
	}

	public void ChageDisplay(bool isLandscapeMode){
		if(isLandscapeMode){
			// Landscape enlarges the sheave by 6 percent; portrait restores unit scale.
			transform.localScale = new Vector3 (1.06f, 1.06f, 1.06f);
		}
		else{
			transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}

	//Set the speed according to the moving distance.
	public float SetSpeedOfDistance(){		//after moveing(ani True).

		// The result keeps the sign of the y gap since the last SetXY. The gap is converted to a
		// row count like SetXY: below m_nBaseY gives 1.5 seconds, above m_nBaseY+10 gives 4,
		// otherwise 3. Example: m_nBaseY 9: rows 5 to 1.5, 15 to 3, 20 to 4.
		float tmpDis = (_traSheave.position.y - _fBeforY);
		
		int y = (int)Mathf.Round ((tmpDis - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);

		if(y < MyGameInfo.mcd_playInfo.m_nBaseY){
			m_fAniMoveTime = 1.5f;
		}else if(y > MyGameInfo.mcd_playInfo.m_nBaseY + 10){
			m_fAniMoveTime = 4.0f;
		}else{
			m_fAniMoveTime = 3.0f;
		}

		return tmpDis / m_fAniMoveTime;
	}
	
	/// <summary>
	/// Shifts slots and sheave by m_y minus m_nBaseY rows at speed 4; tile top and camera shake run
	/// only when animated.
	/// </summary>
	public IEnumerator CorMoveEndLine(bool bAni = true)
    {
       	yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileInit());
        
		List<CSlotBase> list = SingletonNotCreate<CSlotManager>.Instance.m_listCSlotBase; 
			
		list.Sort (
			delegate (CSlotBase one, CSlotBase two) { 
				return one.m_nY.CompareTo(two.m_nY);
			}
		);	

        _nMoveDistance = m_y - MyGameInfo.mcd_playInfo.m_nBaseY;

        _fMoveSpeed = 4;
        
		int nCount = list.Count - 1;
		
		for(int i = nCount ; i >= 0 ; i--)
		{
			StartCoroutine(CorMoveSlotBase(list[i], false, bAni, false, true));
		}
		
        yield return StartCoroutine(CorSheaveMove(bAni, false));
        _fMoveSpeed = 4;
		
		if(bAni)
		{
	    	yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CorSetTileTop());
		    yield return new WaitForSeconds(0.1f);
	    
        	SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense, true); 
		}
    }
}
