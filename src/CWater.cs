/*
 * Water slot that maps its world position to grid cells, keeps the previous cell, enables its
 * collider only on non-negative rows and reports the change to the slot manager.
 */
using UnityEngine;

public class CWater : CSlotBase
{
	public bool isLastWater = false;
	public BoxCollider2D m_box2DThis;

	public override void StopAllCoroutinesThis ()
	{
		StopAllCoroutines ();
	}
	
	public override void SetXY() 
	{
		if (myTrans == null) {
			myTrans = transform;
		}
		
		this.m_fBeforeX = this.myTrans.position.x;
		this.m_fBeforeY = this.myTrans.position.y;
		
		// Offset from the stage start is divided by block size and rounded; Y is negated so rows
		// grow downward, e.g. offset (2, -3) at size 1 gives cell (2, 3).
		int nX = (int)Mathf.Round(((this.myTrans.position.x - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize));
		int nY = (int)Mathf.Round(((this.myTrans.position.y - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize) * -1);
		
		this.m_beforeX = this.m_nX;
		this.m_beforeY = this.m_nY;
		
		this.m_nX = (nX);
		this.m_nY = (nY);

		// The last water piece records its row as the row where water starts.
		if (isLastWater) {
			MyGameInfo.mcd_playInfo.m_nWaterStartY = m_nY;
		}
		
		if (m_box2DThis == null) {
			m_box2DThis = GetComponent <BoxCollider2D>();
		}
		
		if (m_nY < 0) {
			if (m_box2DThis != null) {
				m_box2DThis.enabled = false;
			}
		} else {
			
			if (m_box2DThis != null) {
				m_box2DThis.enabled = true;
			}
		}
		
		SingletonNotCreate<CSlotManager>.Instance.ChageDataSlotBase (this);
		
	}
	
	// Use this for initialization
	void Start ()
	{
		m_emSlotType = emSlotType.emSlotTypeCWater;
		myTrans = transform;
		m_box2DThis = GetComponent <BoxCollider2D>();
		SetXY();
	}
}
