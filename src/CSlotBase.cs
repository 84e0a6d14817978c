/*
 * Tracks where a board piece sits on the stage grid and moves it there frame by frame, as the base
 * class for bears, layers, blocks, factories, oil and oil factories. SetXY turns the world
 * position into a column and row, keeping the previous cell, and both move coroutines call it when
 * they arrive. CorMove and CorMoveWater step the transform toward a target until it is close
 * enough, has passed it, or has gone below the camera. DownDestroy unregisters the piece from
 * CSlotManager, drops it off screen, then destroys it. SetSortingLayerOfSameSlot casts this to the
 * subclass named by m_emSlotType, so that field must match the real type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSlotBase : MonoBehaviour {
	[HideInInspector]
	public  BoxCollider2D myBox2d = null;

	public bool m_bSelectBtTaget = false;
	public bool bInWater;
	public bool bInDimension;
	public emSlotType m_emSlotType;
	
	public CSlot m_scrSlot = null;
	
	/// <summary>
	/// World position recorded by the last SetXY; -999 until SetXY first runs.
	/// </summary>
	public float m_fBeforeX = -999;
	public float m_fBeforeY = -999;
	
	/// <summary>
	/// Grid cell held before the last SetXY, so callers can compare old and new cells.
	/// </summary>
	public int m_beforeX = -999;
	public int m_beforeY = -999;
	
	public Transform myTrans = null;
	public TweenPosition tweenP;
	
	/// <summary>
	/// Current grid column and row from SetXY; -999 means not yet placed.
	/// </summary>
	public int m_nX = -999;
	public int m_nY = -999;
	
	[SerializeField]
	protected float _speedDownUser = 0;
	
	#region
	
	public float SpeedDownUser{
		get{
			return _speedDownUser;
		}
		set{
			_speedDownUser = value;
		}
	}
	#endregion
	public virtual void StopAllCoroutinesThis(){
		StopAllCoroutines();
	}
	/// <summary>
	/// Column is the x distance from the grid origin divided by the cell size, rounded; row uses
	/// the y distance negated, so rows count downward. Example: origin (0.5, 0), size 1, position
	/// (2.5, -3.0) gives column 2, row 3. The Round absorbs small float drift after a move. The
	/// grid is only updated when CStageManger exists.
	/// </summary>
	public virtual void SetXY(){
		if(myTrans == null){
			myTrans = transform;
		}
		if(myTrans !=null){
			m_fBeforeX = myTrans.position.x;
			m_fBeforeY = myTrans.position.y;
			if(SingletonNotCreate<CStageManger>.Instance != null){
				int nX = (int)Mathf.Round((myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
				int nY = (int)Mathf.Round((myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize *(-1));
				m_beforeX = m_nX;
				m_beforeY = m_nY;
				
				m_nX = nX;
				m_nY =nY;
			}
		}
	}
	
	/// <summary>
	/// A cell is outside when its column or row is negative or reaches the board size. When
	/// m_nNewStageType is 2, one fewer row counts. Example: m_nBaseY 9 with type 2 keeps rows 0 to
	/// 7.
	/// </summary>
	public bool IsOutBlock(){
		int baseY = MyGameInfo.mcd_playInfo.m_nBaseY;
		if(MyGameInfo.mcd_playInfo.m_nNewStageType == 2){
			baseY = MyGameInfo.mcd_playInfo.m_nBaseY -1;
		}
		if(m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX ||
		   m_nY >= baseY ||
		   m_nY < 0 ||
		   m_nX < 0){
		return true;
		}
		return false;
	}

	/// <summary>
	/// Only runs for pieces in a dimension. It puts their renderers on the first background layer
	/// with fixed orders: bear 1, layer index 3 at 2, block, factory, oil and oil factory sprites
	/// at 3, the block's second sprite at 4 with its sprite cleared, layer index 1 at 5 and index 2
	/// at 7. The three CLayer checks together set one order per index.
	/// </summary>
	public void SetSortingLayerOfSameSlot(){
		
		if(bInDimension == false){
			return;
		}
		if(m_emSlotType == emSlotType.emSlotTypeCBear){
			CBear script = (CBear)this;
			script.m_skBear_L.GetComponent<MeshRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.m_skBear_P.GetComponent<MeshRenderer>().sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.m_skBear_L.GetComponent<MeshRenderer>().sortingOrder = 1;
			script.m_skBear_P.GetComponent<MeshRenderer>().sortingOrder = 1;
		}
		if(m_emSlotType == emSlotType.emSlotTypeCLayer){
			CLayer script = (CLayer)this;
			if(script.LayerIndex == 3){
				script.mySR.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
				script.mySR.sortingOrder = 2;
			}
		}
		if(m_emSlotType ==  emSlotType.emSlotTypeCBlock){
			CBlock script = (CBlock)this;
			script.mySprR.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.mySprR.sortingOrder = 3;
			
			script.mySprRC.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.mySprRC.sortingOrder = 4;
			script.mySprRC.sprite  = null;
		}
		if(m_emSlotType ==  emSlotType.emSlotTypeCFactory){
			CFactory script = (CFactory)this;
			script.srSprLabelTurn.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.srSprLabelTurn.sortingOrder = 3;
			
			script.srSprLabelTurn_10.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.srSprLabelTurn_10.sortingOrder = 3;
			

			script.srBg.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.srBg.sortingOrder = 3;
			
			script.srInBg.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.srInBg.sortingOrder = 3;
		}
		if(m_emSlotType == emSlotType.emSlotTypeCOil){
			COil script = (COil)this;
			script.srFly.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.srFly.sortingOrder = 3;
		}
		if(m_emSlotType == emSlotType.emSlotTypeCOilFactory){
			COilFactory script = (COilFactory)this;
			script.sr.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
			script.sr.sortingOrder = 3;
		}
		if(m_emSlotType == emSlotType.emSlotTypeCLayer){
			CLayer script = (CLayer)this;
			if(script.LayerIndex == 1){
				script.mySR.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
				script.mySR.sortingOrder = 5;
			}
		}
		if(m_emSlotType == emSlotType.emSlotTypeCLayer){
			CLayer script = (CLayer)this;
			if(script.LayerIndex == 2){
				script.mySR.sortingLayerName = Singleton<MyGameInfo>.Instance.mcd_sortingLayrerInfo.strSL_bgLayer1;
				script.mySR.sortingOrder = 7;
			}
		}
	}
	
	/// <summary>
	/// Returns at once if the transform was never cached. Stopping coroutines first keeps an
	/// earlier move from fighting the fall.
	/// </summary>
	public void DownDestroy(){
		if(myTrans == null){
			return;
		}
		StopAllCoroutinesThis();
		StartCoroutine (CorDownDestroy());
	}
	/// <summary>
	/// The piece is unregistered before it falls, so the manager no longer sees it during the
	/// animation. It drops 15 cells at speed 11 with bDestroy set, so SetXY is not called on a
	/// piece that is about to go.
	/// </summary>
	IEnumerator CorDownDestroy(){
		m_scrSlot = null;
		SingletonNotCreate<CSlotManager>.Instance.RemoveDataSlotBase (this);
		yield return StartCoroutine(CorMove(new Vector3(myTrans.position.x,myTrans.position.y-(15*Singleton<MyGameInfo>.Instance.moveSize)),11,false,true,false,true));
		StopAllCorFuncAndDestroy();
	}
	/// <summary>
	/// Oil pieces use their own removal path instead of a plain Destroy.
	/// </summary>
	void StopAllCorFuncAndDestroy(){
		StopAllCoroutinesThis();
		if(m_emSlotType == emSlotType.emSlotTypeCOil){
			((COil)this).OilDestory();
		}else{
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// bUpDown picks which axis is tested for passing the target: vertical when true, horizontal
	/// when false. With bCallBlockMake, this component's coroutines are stopped and one end of
	/// frame passes before the move starts. After the move, a piece whose column is outside the
	/// board is sent to DownDestroy.
	/// </summary>
	public IEnumerator CorMove(Vector3 vecTo,float fMoveSpeed = 4,bool bTweenMove = false,bool bUpDown = true,bool bCallBlockMake = false,bool bDestroy = false){
		if(bCallBlockMake){
			StopAllCoroutinesThis();
			yield return new WaitForEndOfFrame();
		}
		// The block time scale multiplies the speed. A tween move ignores it and runs at scale 1.
		int timeScale = SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale;
		if(bTweenMove){
			timeScale = 1;
		}
		Vector3 dir =Vector3.zero;
		float offset =0;
		
		bool bUp = false;
		bool bLeft = false;
		// The starting direction is recorded once. A later sign flip on the tested axis means the
		// piece has passed the target. A zero x counts as leftward.
		dir = vecTo - myTrans.position;
		float s = dir.magnitude;
		dir.Normalize();
		if(dir.y <= 0){
			bUp = false;
		}else if (dir.y > 0){
			bUp = true;
		}
		
		if(dir.x <= 0){
			bLeft = true;
		}else if (dir.x > 0){
			bLeft = false;
		}
		
		// The arrival distance is larger for fast moves because each frame's step is longer.
		// Example: speed 11 at 0.016 s per frame and scale 1 moves 0.176 per frame, more than 0.1.
		offset = fMoveSpeed <= 5 ? 0.1f : 0.4f;
		
		// If the target itself tests true for IsCheckOutOverCamBottom, the move also ends as soon
		// as the current position does. Layers skip the per-frame test, so they stop only by
		// distance or by passing the target.
		bool bAniPassCheckOne = SingletonNotCreate<CGameManager>.Instance.IsCheckOutOverCamBottom(vecTo);
		bool bCheckOutOverCamBottom =false;
		while(true){
			if(myTrans == null){
				break;
			}
			dir = vecTo - myTrans.position;
			s = dir.magnitude;
			dir.Normalize();

			if(m_emSlotType != emSlotType.emSlotTypeCLayer){
				bCheckOutOverCamBottom = SingletonNotCreate<CGameManager>.Instance.IsCheckOutOverCamBottom(myTrans.position);
			}
			if(s <= offset || 
			   (bUpDown == true && bUp == false && dir.y >0) ||
			   (bUpDown == true && bUp == true && dir.y <0) ||
			   (bAniPassCheckOne && bCheckOutOverCamBottom) || 
			   (bUpDown == false && bLeft== false && dir.x < 0) ||
			   (bUpDown == false && bLeft== true && dir.x > 0) ){
				// Snapping to the exact target removes overshoot before the grid cell is computed.
				myTrans.position = vecTo;
				if(bDestroy == false){
					SetXY();
				}
				break;
			}
			myTrans.position +=  dir * fMoveSpeed*(Time.deltaTime*timeScale);
			yield return new WaitForEndOfFrame();
		}
		if(bCallBlockMake){
			if(m_nX < 0 || m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX){
				DownDestroy();
			}
		}
	}
	
	/// <summary>
	/// Same stepping as CorMove, but the pass test is always vertical, the camera-bottom test runs
	/// for every type, the time scale is never overridden, and SetXY always runs on arrival.
	/// </summary>
	public IEnumerator CorMoveWater(Vector3 vecTo,float fMoveSpeed = 4){
		int timeScale = SingletonNotCreate<CGameManager>.Instance.privateBlockTimeScale;
		Vector3 dir =Vector3.zero;
		float offset =0;
		
		bool bUp = false;
		dir = vecTo - myTrans.position;
		float s = dir.magnitude;
		dir.Normalize();
		if(dir.y <= 0){
			bUp = false;
		}else if (dir.y > 0){
			bUp = true;
		}
		
		offset = fMoveSpeed <= 5 ? 0.1f : 0.4f;
		
		bool bAniPassCheckOne = SingletonNotCreate<CGameManager>.Instance.IsCheckOutOverCamBottom(vecTo);
		bool bCheckOutOverCamBottom =false;
		while(true){
			
			if(myTrans == null){
				break;
			}
			
			dir = vecTo - myTrans.position;
			s = dir.magnitude;
			dir.Normalize();
			bCheckOutOverCamBottom = SingletonNotCreate<CGameManager>.Instance.IsCheckOutOverCamBottom(myTrans.position);
			
			
			if(s <= offset || 
			   (bUp == false && dir.y >0) ||
			   (bUp == true && dir.y <0) || 
			   (bAniPassCheckOne && bCheckOutOverCamBottom)){
				myTrans.position = vecTo;
				SetXY();
				break;
			}
			
			myTrans.position +=  dir * fMoveSpeed *( Time.deltaTime*timeScale);
			yield return new WaitForEndOfFrame();

		}
	}
	
	/// <summary>
	/// The centre is the position moved half a cell right and half a cell down.
	/// </summary>
	public virtual Vector3 getCenterPos(){
		 return myTrans.position + new Vector3(Singleton<MyGameInfo>.Instance.moveHalfSize,-Singleton<MyGameInfo>.Instance.moveHalfSize,0);
	}
}
