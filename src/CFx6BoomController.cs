/*
 * Runs a line-bomb effect on the play grid. ActionBoom waits for Start to place the object, shakes
 * the camera, then moves probes outward one cell at a time: left and right, up and down, or both,
 * from the given position. Each probe passes what it touches to OnHitAction, which destroys
 * blocks, layers, oil, flies or honey, or damages statues, and returns the blocks that can still
 * score. HitSpideWeb breaks spider webs found by grid coordinate. The collected blocks are summed
 * into one score popup at the centre of their bounds, the game manager is asked to drop blocks,
 * and a free-standing bomb then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 옆, 위 두방향으로 Ray를 쏘면서 블럭 찾아서 터트린다.
/// </summary>
public class CFx6BoomController : MonoBehaviour
{
	/// <summary>
	/// Chooses which sweep ActionBoom runs. Only leftRight, upDown and cross have branches; any
	/// other value goes straight to scoring.
	/// </summary>
	public emFxBoom typeFxBoom;					// 폭탄 아이템인지 체크해서 한쪽은 풀어두기 위한...

	// 방향 객체들을 받아서 Ray를 쏜다.
	Transform myTrans = null;
	Transform tranLeft = null;
	Transform tranRight = null;
	Transform tranUp = null;
	Transform tranDown = null;
	
	/// <summary>
	/// Blocks gathered by both sweeps for scoring. It is created in ActionBoom before either sweep
	/// runs and cleared after the popup, so the sweeps depend on ActionBoom having set it up.
	/// </summary>
	List<CBlock> listBlockScript;

	/// <summary>
	/// Cell step used by the sweeps. It is copied from MyGameInfo in ActionBoom before any sweep
	/// starts.
	/// </summary>
	float moveSize;
	string strLeft = "left";
	string strRight = "right";
	string strUp = "up";
	string strDown = "down";
	string strTail = "tail";
	string strleftRight = "leftRight";
	string strupdown = "upDown";
	
	string strSortingLayer = "boom";

	/// <summary>
	/// True when the effect sits inside a block's transform: Start offsets it by half a cell, and
	/// ActionBoom neither moves nor destroys it. False means a free-standing bomb, which is moved
	/// to the target position and destroyed 0.4 s after finishing.
	/// </summary>
	public bool isInBlock = true;
	bool isCreated = false;
	
	/// <summary>
	/// Caps sweep iterations: a sweep stops once count exceeds this value, so with 20 it probes at
	/// most 21 steps per direction even when no wall is met.
	/// </summary>
	int errorCount = 20;			// Ray 쏘는 횟수 제한	
	
	/// <summary>
	/// Read only in the statue branch of OnHitAction, where it turns off the extra rail-stage row
	/// offset.
	/// </summary>
	public bool m_bItemHammerFx;

	void Start()
	{
		myTrans = this.transform;
		
		if(isInBlock)
		{
			// Example: with moveSize 0.8 the effect sits at (0.4, -0.4) relative to its parent.
			myTrans.localPosition = new Vector3 (Singleton<MyGameInfo>.Instance.moveSize / 2, -Singleton<MyGameInfo>.Instance.moveSize / 2);
		}
		else
		{
			myTrans.localPosition = Vector3.zero;
		}
		
		myTrans.localScale = Vector3.one;
		isCreated = true;
	}

	public IEnumerator ActionBoom(Vector3 tmpPos)
	{
		// Start sets isCreated, and this loop waits for it, so ActionBoom can be started before
		// Start has run.
		while(!isCreated)
			yield return 0;
		if(!isInBlock)		// 부모 Trans가 없을때 발동된것이다.
			myTrans.position = tmpPos;
		yield return new WaitForSeconds(0.1f);
		moveSize = Singleton<MyGameInfo>.Instance.moveSize;
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.FXBoomDestroy);
		myTrans = this.transform;
		
		if(myTrans == null)
			yield break;
		
		tranLeft = myTrans.FindChild(strLeft);
		tranRight = myTrans.FindChild(strRight);
		tranUp = myTrans.FindChild(strUp);
		tranDown = myTrans.FindChild(strDown);
		listBlockScript = new List<CBlock>();

		float shakeTime = 0.25f;
		float shakeSense = 0.1f;
		
		SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense);

		// Rays start at the passed position, not at this transform, even when isInBlock left the
		// object where Start put it.
		Vector2 startRay = new Vector2(tmpPos.x, tmpPos.y);

		switch(typeFxBoom)
		{
		case emFxBoom.emFxBoom_leftRight:
			// 좌우 Ray 

			if(tranLeft.gameObject != null) 
				tranLeft.gameObject.SetActive(true);
			if(tranRight.gameObject != null)
				tranRight.gameObject.SetActive(true);

			yield return StartCoroutine(ActionLeftRight(startRay));
			break;
		case emFxBoom.emFxBoom_upDown:
			// 위아래 Ray 
			
			if(tranUp.gameObject != null)
				tranUp.gameObject.SetActive(true);		
			if(tranDown.gameObject != null)
				tranDown.gameObject.SetActive(true);
			
			yield return StartCoroutine(ActionUpDown(startRay));
			break;
		case emFxBoom.emFxBoom_cross:
			// 상하좌우
			
			if(tranLeft.gameObject != null) 
				tranLeft.gameObject.SetActive(true);
			if(tranRight.gameObject != null)
				tranRight.gameObject.SetActive(true);

			if(tranUp.gameObject != null)
				tranUp.gameObject.SetActive(true);		
			if(tranDown.gameObject != null)
				tranDown.gameObject.SetActive(true);
						
			// In cross mode the left-right scan runs at the same time as the up-down scan, and
			// scoring starts only after both have finished.
			Coroutine coLeftRight = StartCoroutine(ActionLeftRight(startRay));
			yield return StartCoroutine(ActionUpDown(startRay));
			yield return coLeftRight;
			break;
		}
		if(listBlockScript.Count > 0)	// 블럭을 터트렸으면 부서진 블럭을 감지한다.
		{
			// Sentinel bounds that any real block position replaces on the first pass. Only
			// non-null blocks count, and blockColor ends up as the colour of the last block in the
			// list.
			float fMinX = 9999f;
			float fMaxX = -9999f;
			float fMinY = 9999f;
			float fMaxY = -9999f;
			emBlockColors blockColor = emBlockColors.emBlockColors_Empty;
			
			int iScore = 0;
			foreach(CBlock objTmp in listBlockScript)
			{
				if(objTmp != null)
				{
					iScore += SingletonNotCreate<CGameManager>.Instance.GetScoreToCheck(objTmp, true);
					
					blockColor = objTmp.BlockColor;
					
					if (objTmp.gameObject.transform.position.x > fMaxX)
						fMaxX = objTmp.gameObject.transform.position.x;
					if (objTmp.gameObject.transform.position.x < fMinX)
						fMinX = objTmp.gameObject.transform.position.x;
					if (objTmp.gameObject.transform.position.y > fMaxY)
						fMaxY = objTmp.gameObject.transform.position.y;
					if (objTmp.gameObject.transform.position.y < fMinY)
						fMinY = objTmp.gameObject.transform.position.y;	
				}
			}
			
			if(iScore > 0)
			{
				// Only the top edge is raised before the centre is taken. Example: blocks at x 1
				// and 3 and y 2 and 4 give a popup at (2, 3.38) before conversion to UI camera
				// space.
				fMaxY += 0.76f;
				Vector3 posVec = new Vector3((fMinX + fMaxX)/2,(fMinY + fMaxY)/2, 0);
				
				posVec = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(posVec);
				GameObject objScore = CPoolManager.Instance.Spawn(PoolType.BlockScore, posVec);
				if(objScore != null)
				{
					objScore.GetComponent<CBlockScore>().Play(objScore.transform.position,iScore.ToString(),blockColor);
				}
			}
			
			listBlockScript.Clear();
		}
		// Runs whether or not anything was destroyed, so the board drop check always follows a
		// blast.
		SingletonNotCreate<CGameManager>.Instance.CallDownCheckBlocks(false);
		
		if(!isInBlock)			// 부모 Trans가 없을때 발동된것이다.
		{
			yield return new WaitForSeconds(0.4f);
			Destroy(gameObject);
		}
		yield return 0;
	}

	/// <summary>
	/// 상하 Ray 쏨.
	/// </summary>
	/// <returns>The up down.</returns>
	IEnumerator ActionUpDown(Vector2 StartRay)
	{
		// Both probes start on the bomb cell, so the first step tests that cell twice. Each later
		// step moves them one cell further apart, with a 0.03 s pause per step.
		int count = 0;
		Transform transHit = null;
		Vector2 tmpPosUp = StartRay;
		Vector2 tmpPosDown = StartRay;

		// 폭탄지뢰위치 부터 처리 하고 루프에 들어간다.
		CBlock scrBlock = null;
		// Breaks the web on the start cell before the loop; the result is ignored here.
		HitSpideWeb(StartRay);
	
		// 딱 막혀 있으면 Ray를 쏘지 말아라
		bool isLockUp = false;
		bool isLockDown = false;
		
		while(true)
		{
			count ++;
			
			// 간격을 띄우자
			RaycastHit2D[] hit = Physics2D.RaycastAll (tmpPosUp, - Vector2.up, 0.01f);
			tmpPosUp.y += moveSize;
			
			// When a web is found, continue skips this step's upward hits and the whole downward
			// probe. count has already grown, so webs use up steps from errorCount.
			if(HitSpideWeb(tmpPosUp))				// 거미줄이 있으면 그 위치를 포함해 블럭을 찾으러 다시 간다.
				continue;
			
			for(int i = 0 ; i < hit.Length ; i++)
			{
				if(hit[i])
				{
					transHit = null;
					transHit = hit[i].transform;

					// Walls and water walls are never passed to OnHitAction, and only those
					// outside the chocolate layer lock this direction. A locked direction keeps
					// being probed until both directions are locked.
					if(!transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWall) && !transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
					{
						scrBlock = OnHitAction(transHit, emFxBoom.emFxBoom_upDown);
						if(scrBlock != null)
						{
							listBlockScript.Add(scrBlock);
						}
					}
					else
					{
						// 초코벽은 호환되지 않고 첫시작 벽에 불났으면 종료하자
						if(!transHit.gameObject.layer.Equals(LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayChoco)))
						{
							isLockUp = true;
						}						
					}
				}
			}
			
			hit = Physics2D.RaycastAll (tmpPosDown, - Vector2.up, 0.01f);
			tmpPosDown.y -= moveSize;
						
			if(HitSpideWeb(tmpPosDown))				// 거미줄이 있으면 그 위치를 포함해 블럭을 찾으러 다시 간다.
				continue;
			
			for(int i = 0 ; i < hit.Length ; i++)
			{
				if(hit[i])
				{
					transHit = null;
					transHit = hit[i].transform;

					if(!transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWall) && !transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
					{
						scrBlock = OnHitAction(transHit, emFxBoom.emFxBoom_upDown);
						if(scrBlock != null)
						{
							listBlockScript.Add(scrBlock);
						}
					}
					else
					{
						// 초코벽은 호환되지 않고 첫시작 벽에 불났으면 종료하자
						if(!transHit.gameObject.layer.Equals(LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayChoco)))
						{
							isLockDown = true;
						}
					}
				}
			}
			if(isLockUp && isLockDown)
				break;
			
			if(count > errorCount)
				break;
			
			
			yield return new WaitForSeconds (0.03f);
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// 좌우 Ray 쏨
	/// </summary>
	/// <returns>The left right.</returns>
	IEnumerator ActionLeftRight(Vector2 StartRay)
	{
		int count = 0;
		Transform transHit = null;
		Vector2 tmpPosLeft = StartRay;
		Vector2 tmpPosRightPool = StartRay;
		// The right probe starts one cell right of the bomb, so only the left probe casts on the
		// start cell. tmpPosRightPool trails it by one cell, so its web check lands on the cell
		// just cast.
		Vector2 tmpPosRight = StartRay + new Vector2( Singleton<MyGameInfo>.Instance.moveSize , 0);

		// 폭탄지뢰위치 부터 처리 하고 루프에 들어간다.
		CBlock scrBlock = null;
		bool isLockLeft = false;
		bool isLockRight = false;
		
		HitSpideWeb(StartRay);
		while(true)
		{
			count ++;
			
			RaycastHit2D[] hit = Physics2D.RaycastAll (tmpPosLeft, - Vector2.up, 0.01f);

			tmpPosLeft.x -= moveSize;
						
			// Unlike in the up-down sweep, the web result is ignored, so a web never cuts a step
			// short. The left check looks one cell past the cell just cast.
			HitSpideWeb(tmpPosLeft);
			
			for(int i = 0 ; i < hit.Length ; i++)
			{
				if(hit[i])
				{
					transHit = null;
					transHit = hit[i].transform;

					if(!transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWall) && !transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
					{
						scrBlock = OnHitAction(transHit, emFxBoom.emFxBoom_leftRight);
						if(scrBlock != null)
						{
							listBlockScript.Add(scrBlock);
						}
					}
					else
					{
						// 초코벽은 호환되지 않고 첫시작 벽에 불났으면 종료하자
						if(!transHit.gameObject.layer.Equals(LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayChoco)))
						{
							isLockLeft = true;
						}
					}
				}
			}
			
			hit = Physics2D.RaycastAll (tmpPosRight, - Vector2.up, 0.01f);
			tmpPosRight.x += moveSize;
			tmpPosRightPool.x += moveSize;
			
			HitSpideWeb(tmpPosRightPool);
			
			for(int i = 0 ; i < hit.Length ; i++)
			{
				if(hit[i])
				{
					transHit = null;
					transHit = hit[i].transform;
					if(!transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWall) && !transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
					{
						scrBlock = OnHitAction(transHit, emFxBoom.emFxBoom_leftRight);
						if(scrBlock != null)
						{
							listBlockScript.Add(scrBlock);
						}
					}
					else
					{
						
						// 초코벽은 호환되지 않고 첫시작 벽에 불났으면 종료하자
						if(!transHit.gameObject.layer.Equals(LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlayChoco)))
						{
							isLockRight = true;
						}						
					}
				}
			}
			if(isLockLeft && isLockRight)
				break;
			
			if(count > errorCount)
				break;
			
			yield return new WaitForSeconds (0.03f);
		}
		

		
		yield return 0;
	}
	
	
	
	/// <summary>
	/// Ray 쏴서 거미줄을 찾아 터트림(폭탄지뢰에서는 강제로 거미줄 터트림, 스네이크에서는 강제 안함...), 폭탄지뢰 거미줄 포함 여부 True false
	/// </summary>
	/// <param name="vecPos"></param> 
	/// <returns></returns>
	bool HitSpideWeb(Vector2 vecPos)
	{
		bool isSpnider = false;
		
		// Shifts the probe point by a fixed offset before it is turned into slot indices.
		vecPos += new Vector2 (-0.36f, 0.36f);
		
		// Column and row come from the distance to the board origin divided by the cell size. Rows
		// count downward, hence the negation, and rail stages (type 2) add the rail offset first.
		// Example: origin (-2, 3), cell size 1 and point (0.1, 1.2) give column round(2.1) = 2 and
		// row round(1.8) = 2.
		int posX = (int)Mathf.Round((vecPos.x  - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.x) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize);
		int posY = 0; 
		if(MyGameInfo.mcd_playInfo.m_nNewStageType != 2)
			posY = (int)Mathf.Round((vecPos.y  - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);
		else
			posY =(int)Mathf.Round((vecPos.y  - SingletonNotCreate<CStageManger>.Instance.startBlockMakeXY.y + CRailController.OFFSET_Y_RAIL) / SingletonNotCreate<CGameManager>.Instance.BlockMoveSize * -1);
		
		// Points outside the board report no web.
		if(SingletonNotCreate<CSlotManager>.Instance.OutOfRangeSlots(posX, posY))
			return false;		

		CSlot slotTmp = SingletonNotCreate<CSlotManager>.Instance.m_slots[posX, posY];
		
		if(slotTmp.m_scrLayer1 != null && slotTmp.m_scrLayer1.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
		{
			// && binds tighter than ||, so the web breaks when the slot is empty or when its block
			// is registered at this exact slot.
			if(slotTmp.m_scrBlock == null || slotTmp.m_scrBlock.m_nX == posX && slotTmp.m_scrBlock.m_nY == posY)
			{
				slotTmp.m_scrLayer1.StartDestorySpideWeb(emBlockDestoryType.emBlockDestoryType_Fx6Boom);
				isSpnider = true;
			}				
		}
		return isSpnider;
	}
	
	/// <summary>
	/// OnHit 했을때 들어오느 피격 구현 함수
	/// </summary>
	/// <returns>The hit action.</returns>
	/// <param name="transHit">Trans hit.</param>
	CBlock OnHitAction(Transform transHit, emFxBoom type)
	{

		// Stays null except for a destroyed coloured block that has not been scored yet; every
		// other hit is handled only for its side effects.
		CBlock backData = null;
		
		// 블럭의 거미줄 찾기
		if(transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1) || transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer2))
		{
			if(transHit != null)
			{
				CLayer tmpLayer = transHit.GetComponent<CLayer>();
				// A first-floor layer is spared when a second probe, slightly right of and below
				// its position on the chocolate/ice mask, finds a spider web, a second-floor layer
				// or oil there.
				if(tmpLayer.LayerIndex == 1)
				{
					Vector3 tmpv3 = transHit.position;
					RaycastHit2D hitObj = Physics2D.Raycast(new Vector2(tmpv3.x + 0.1f , tmpv3.y - 0.1f), - Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerChocoAndICEMask);
					// 1층 레이어라면 2층을 확인해서 2층도 같은 종류의 레이어가 있으면 소멸시키지 않는다. 또한 해당 2층 위치에 거미줄이 잇던간에 그냥 댓구 하나로 맥는다.
					if (hitObj)
					{
						CLayer scrLayer = hitObj.transform.GetComponent<CLayer>();
						if (scrLayer != null && scrLayer.emLayer1Kind == emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb || (scrLayer != null && scrLayer.LayerIndex == 2) || hitObj.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagOil))
						{
							return null;
						}
					}
				}
				tmpLayer.StartDestory(emBlockDestoryType.emBlockDestoryType_Fx6Boom);
			}
		}
		else if(transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) || transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock))
		{
			// 해당 블럭이 이미 터지는 중이 아니면 터트려라
			CBlock scrBlock = transHit.GetComponent<CBlock>();
			
			// Blocks that are already releasing, marked isLastBoom, matching blocks, or blocks
			// whose slot has a first-floor layer are left untouched.
			if(scrBlock != null && 
			   scrBlock.State != emBlockState.emBlockState_Release && 
			   scrBlock.isLastBoom == false && 
			   scrBlock.BlockColor != emBlockColors.emBlockColors_MatchingBlock && 
			   scrBlock.m_scrSlot.m_scrLayer1 == null)
			{
				
				Vector3 tmpv3 = transHit.position;
				// 거미줄 있는 블럭이면 건드리지 말아라. 마스크를 추가한다..
				RaycastHit2D hitObj = Physics2D.Raycast(new Vector2(tmpv3.x + 0.1f , tmpv3.y - 0.1f), - Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayChocoMask);
				if (hitObj)
				{
					if (hitObj.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagLayer1))
					{
						CLayer scrLayer = hitObj.transform.GetComponent<CLayer>();
						if (scrLayer.emLayer1Kind != emBlockLayer1Kind.emBlockLayer1Kind_SpiderWeb)
						{
							return null;
						}
					}
					else if (hitObj.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagDoil) || hitObj.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagWaterWall))
					{
						// 이런것들은 호환된다.
					}
					else
					{
						return null;
					}
				}
				
				// 블럭 장애물 처리
				if(scrBlock.IsBrick){	
				}
				else if(scrBlock.hp > 1)
				{
					// Non-brick blocks with more than one hp are clamped to 2; bricks keep their
					// hp.
					scrBlock.hp = 2;
				}
				

				// 점수 체크용
				if(scrBlock.BlockColor <= emBlockColors.emBlockColors_6 && scrBlock.bScoreChecked == false)
				{
					backData = scrBlock;
				}

				scrBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fx6Boom, false);
			}
			
			
			// 스태츄 처리
			if(scrBlock == null)
			{
				CStatue scrStatue = transHit.GetComponent<CStatue>();
				float tmpPosY = base.transform.position.y;
				float tmpPosX = base.transform.position.x;
				
				tmpPosY += Singleton<MyGameInfo>.Instance.moveHalfSize;
				tmpPosX -= Singleton<MyGameInfo>.Instance.moveHalfSize;

				if(!m_bItemHammerFx && MyGameInfo.mcd_playInfo.m_nNewStageType == 2 )
				{
					//레일타입에서 폭탄아이템에서 스테츄깍일때 이놈이 역방향으로 깍이는 문제 고쳐서 추가해줬다.
					tmpPosY += Singleton<MyGameInfo>.Instance.moveSize;
				}

				// Only leftRight and upDown reach here, since both sweeps pass one of them. The
				// statue gets the row for a horizontal sweep and the column for a vertical one.
				switch(type)
				{
				case emFxBoom.emFxBoom_leftRight:
					scrStatue.DownHpFxLeftRight(tmpPosY); 
					break;
				case emFxBoom.emFxBoom_upDown:
					scrStatue.DownHpFxUpDown(tmpPosX); 
					break;
				}
			}
		}
		else if(transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagOil))
		{
			COil scrOil = transHit.GetComponent<COil>();
			scrOil.OilDestory();
		}
		else if(transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagFlyItem))
		{
			CFly scrFly = transHit.GetComponent<CFly>(); 
			// Flies are destroyed with the matched destroy type rather than the bomb type.
			scrFly.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
		}
		else if(transHit.CompareTag(Singleton<MyGameInfo>.Instance.tagHoney))
		{
			CHoneyBlock honeyBlock = transHit.GetComponent<CHoneyBlock>();
			honeyBlock.StartDestory(emBlockDestoryType.emBlockDestoryType_Fx6Boom);
		}

		return backData;
	}
	
}
