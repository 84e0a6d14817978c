/*
 * A bomb that, in ActionBoom, waits and then probes a square of cells around centerPos with tiny
 * upward raycasts. It starts destroying each non-ball block it hits, then shakes the camera. A
 * normal bomb covers 5 by 5 cells without the four corners, after a combo delay; a last bomb
 * covers 3 by 3 after a fixed 0.5 s. Awake sets the animator state and looks up the BoomPang,
 * BoomSR and BoomBg children, so those child names must exist.
 */
using UnityEngine;
using System.Collections;

public class CBoom : MonoBehaviour 
{
    private enum emBoomAni
    {
        emBoomAni_Idle= 0,
        emBoomAni_LastBoom = 1,
        
        emBoomAni_SIZE
    }
    
    private Animator myAnimator;
	private Transform myTrans;
    private int areaBoom;
    private float moveSize;

    public bool isLastBoom;
    
    private GameObject ObjBoomPang;
    private SpriteRenderer SRBoomSR;
    private SpriteRenderer SRBoomBg;
    private bool isFirst;

    public Vector3 centerPos = Vector3.zero;
    private float timeStartBoom = 0.5f;

    public float delayTimeComboBoom = 0.3f;
    
    private string strObjBoomPang = "BoomPang";
    private string strBoomSR = "BoomSR";
    private string strBoomBg = "BoomBg";
    
	void Awake () 
	{
		myAnimator = GetComponent<Animator>();
		myTrans = transform;
		
		if (!isLastBoom)
		{
		    myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emBoomAni.emBoomAni_Idle);
		} else {
			myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emBoomAni.emBoomAni_LastBoom);
		}
		
		moveSize = Singleton<MyGameInfo>.Instance.moveSize;

        areaBoom = (isLastBoom) ? 1 : 2;
        ObjBoomPang = myTrans.FindChild(strObjBoomPang).gameObject;
        SRBoomSR = myTrans.FindChild(strBoomSR).GetComponent<SpriteRenderer> ();
        SRBoomBg = myTrans.FindChild(strBoomBg).GetComponent<SpriteRenderer>();
	}
	
	/// <summary>
	/// A matched call resets the combo delay to 0. Each unmatched call adds fTimeComboBoomDelay to
	/// the delay kept from earlier calls, so repeated combos on the same bomb wait longer.
	/// </summary>
	public IEnumerator ActionBoom(bool isMathed)
	{
		if(isLastBoom)
		{
			myAnimator.SetInteger(Singleton<MyGameInfo>.Instance.aniState, (int)emBoomAni.emBoomAni_LastBoom);
			
			yield return new WaitForSeconds(timeStartBoom);
		} else {
		    if(isMathed)
		    {
		    	delayTimeComboBoom = 0f;	
		    }
		    else 
		    {
		    	delayTimeComboBoom += Singleton<MyGameInfo>.Instance.fTimeComboBoomDelay;	
		    }
            yield return new WaitForSeconds(delayTimeComboBoom);
        }
        
        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomDestroy);
        SRBoomBg.gameObject.SetActive(false);
		ObjBoomPang.SetActive(true);
		SRBoomSR.enabled = false;
        // The start point is the top-left cell, areaBoom cells left of and above centerPos; for
        // example, two cells of 0.72 put it 1.44 left and 1.44 up.
        Vector2 startPos = new Vector2(centerPos.x - moveSize * areaBoom ,centerPos.y + moveSize * areaBoom);
        Vector2 movePos = startPos;
		// Cell count minus one: 1 × 8 = 8 gives 9 cells (3 by 3) for a last bomb, and 2 × 8 + 8 =
		// 24 gives 25 cells (5 by 5) otherwise.
		areaBoom *= 8;
		if(!isLastBoom)
		{
			areaBoom += 8;
		}
        
        for(int i = 0 ; i < areaBoom + 1 ; ++i)
        {
            // The ray is cast before movePos advances, so each step tests the current cell. Every
            // row of 3 or 5 cells wraps back to startPos x, one cell lower.
            RaycastHit2D hit1 = Physics2D.Raycast(movePos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayAndChocoMask);
				
			if(isLastBoom)
			{
				if((i+1)%3==0)
				{
					movePos = new Vector2(startPos.x, movePos.y - moveSize);
				} else {
					movePos = new Vector2(movePos.x + moveSize, movePos.y);
				}
			} else{
	            if((i+1)%5==0)
	            {
	                movePos = new Vector2(startPos.x, movePos.y - moveSize);
	            } else {
	                movePos = new Vector2(movePos.x + moveSize, movePos.y);
	            }
	        }
		                
			if(hit1)
			{
				// Cells 0, 4, 20 and 24 are the corners of the 5 by 5 square.
				if(!isLastBoom && ( i ==0 || i == 4 || i == 20 || i == 24 ))
				{
					continue;
				}
				
				Transform tmpTrans = hit1.transform;
				// 블럭일 경우.
				if(tmpTrans.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock) || tmpTrans.CompareTag(Singleton<MyGameInfo>.Instance.tagNewBlock) )
				{
				    // A hit block is skipped if it is a last bomb, is this bomb's parent, or is a
				    // ball. Every other hit block is destroyed as ComboBoom, or as toLastBoom when
				    // this is the last bomb.
				    CBlock scriptBlock = tmpTrans.GetComponent<CBlock>();
				    
				    // 스크립트가 있다면 가라상태로 바꿔주자.
				    if(scriptBlock != null)
				    {                           
				        // 물론 있으면.. 나는 빼야죵 (이걸 안하면 죽음)             
				        if(!scriptBlock.isLastBoom && scriptBlock.transform != myTrans.parent)
				        {
				        	if ( !scriptBlock.IsBall )
				            {
					        	emBlockDestoryType Dtype = emBlockDestoryType.emBlockDestoryType_ComboBoom;
					        
					        	if (isLastBoom)
					        	{
					        		Dtype = emBlockDestoryType.emBlockDestoryType_toLastBoom;
					        	}
					        
					        	scriptBlock.StartDestory(Dtype, false);
				        	}
						}                
					}
				}  
			}
        }
        
		float shakeTime = 0.25f;
		float shakeSense = 0.1f;
		
	    SingletonNotCreate<CCamEffect>.Instance.ShakeCam(shakeTime, shakeSense);
        yield return 0;
	}	

	public void StartBoomIdle() 
	{
        if(!isFirst)
        {
	        isFirst = true;
	        // Integer Random.Range excludes its maximum, so the one-time offset is -0.03 to 0.02
	        // in x and -0.01 to 0.04 in y.
	        int tX = Random.Range(-3,3);
	        int tY = Random.Range(-1,5);
	        myTrans.position += new Vector3(tX*0.01f, tY*0.01f, 0);
        }
	}
	
	public void PlayBoomTickSound()
	{
		// The tick sound is silent once the game over/clear lock is set.
		if( !SingletonNotCreate<CGameManager>.Instance.isGameOverClearLock )
		{
			CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.BoomTick);
		}
	}
}
