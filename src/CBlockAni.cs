/*
 * Runs looping sprite animations for one block through coroutines on this component: a flicker for
 * ball blocks and a frame cycle for a separate bottom-effect renderer. Init must be called with
 * the owning block before SetBallSunder, because the flicker reads that block's grid position,
 * color and renderer. Each loop ends only when its renderer becomes null or the component's
 * coroutines are stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CBlockAni : MonoBehaviour 
{
	public CBlock m_scrBlock;
	public bool bLockCorStartAniBlock;
	
	public void Init(CBlock scrBlock)
	{
		m_scrBlock = scrBlock;
	}
	
	public void StartAniBlock()
	{
		StartCoroutine(CorStartAniBlock());
	}
	
	IEnumerator CorStartAniBlock()
	{
		yield break;
	}
	
	/// <summary>
	/// 볼 블럭이 한칸 이상 걸린 상태에서 못 움직이는 상태이면 깜빡깜빡
	/// </summary>
	public void SetBallSunder()
	{
		StartCoroutine(CorSetBallSunder());
	}
	
	IEnumerator CorSetBallSunder()
	{
		if(!m_scrBlock.IsBall)
		{
			yield break;
		}
		
		// Each ball waits a random 0 to 2 seconds before its first flicker, so several balls do
		// not flicker together.
		float tmp = Random.Range (0f, 2f);
		yield return new WaitForSeconds(tmp);
		
		while(true)
		{	
			// A block whose grid position is at or past the board width or height does not
			// flicker, and the check repeats every 2 seconds.
			if (m_scrBlock.m_nX >= MyGameInfo.mcd_playInfo.m_nBaseX || m_scrBlock.m_nY >= MyGameInfo.mcd_playInfo.m_nBaseY)
			{	
			    yield return new WaitForSeconds(2f);
			    continue;
			}	
			
			for(int i = 0; i < 4 ; ++i)
			{
				
				if(m_scrBlock.mySprR == null)
				{
					yield break;
				}	
				// The sprite row is BlockColor minus one, so color value 1 uses row 0. Four frames
				// at 0.1 s make a 0.4 s flicker, after which the normal ball sprite is restored.
				m_scrBlock.mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBallSunders[(int)m_scrBlock.BlockColor-1].items[i];
				
			    yield return new WaitForSeconds(0.1f);
			}
			m_scrBlock.mySprR.sprite = SingletonNotCreate<CImgManager>.Instance.SprBall[(int)m_scrBlock.BlockColor-1];
				
			yield return new WaitForSeconds(2f);
		}
	}	
	/// <summary>
	/// 사선 블럭하단효과
	/// </summary>
	public void SetBookBottomEffect(SpriteRenderer sprBooklBottomEffect)
	{
		StartCoroutine(CorSetBookBottomEffect(sprBooklBottomEffect));
	}
	
	IEnumerator CorSetBookBottomEffect(SpriteRenderer sprBooklBottomEffect)
	{
		// With no frames the effect never starts. Otherwise the frames cycle every 0.08 s without
		// end, so 5 frames take 0.4 s per loop, until the renderer is gone.
		if(SingletonNotCreate<CImgManager>.Instance.sprBookBottomEffect.Length < 1)
		{
			yield break;
		}
		while(true)
		{	
			for(int i = 0; i < SingletonNotCreate<CImgManager>.Instance.sprBookBottomEffect.Length ; ++i)
			{
				if(sprBooklBottomEffect == null)
				{
					yield break;
				}
				
				sprBooklBottomEffect.sprite = SingletonNotCreate<CImgManager>.Instance.sprBookBottomEffect[i];
				
				yield return new WaitForSeconds(0.08f);
			}
		}
	}	
}
