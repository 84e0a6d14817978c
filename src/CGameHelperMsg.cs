/*
 * Shows a help message for the bonus item: on enable it picks the moves or time sprite by game
 * type and hides itself after one second. UpAni grants the item's bonus and counts the on-screen
 * label up to the new value.
 */
using UnityEngine;
using System.Collections;

public class CGameHelperMsg : MonoBehaviour{

	public Sprite sprGameMoveItem = null;
	public Sprite sprGameTimeItem = null;
	
	
	public void OnEnable()
	{
		StartCoroutine(CorStart());
	}
	
	public IEnumerator CorStart()
	{
		
		if(SingletonNotCreate<CGameManager>.Instance.gameType == emGameType.emGameType_Move)
		{
			GetComponentInChildren<SpriteRenderer>().sprite = sprGameMoveItem;
		}
		else
		{
			GetComponentInChildren<SpriteRenderer>().sprite = sprGameTimeItem;
		}
	
		yield return new WaitForSeconds(1.0f);
	
		gameObject.SetActive(false);
		yield return 0;
	}
	
	public void UpAni()
	{
		StartCoroutine(CorUpAni());	
	}
	
	IEnumerator CorUpAni()
	{			
		int tmp = 0;
		
		if(SingletonNotCreate<CGameManager>.Instance.gameType == emGameType.emGameType_Move)
		{
			int addMove = SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iItemMove_Count;
			
			// The total is raised at once, and tmp is set back to the old value for the count-up.
			// Example: 10 moves plus 5 shows 10, then 11 to 15 every 0.2 s, and finally
			// S_allBlockCount + 1 = 16.
			tmp = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount += addMove;
			
			tmp -= addMove;
			
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + tmp);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Help_effect);
			for(int i = 0 ; i < addMove ; i++)
			{
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + ++tmp);
				yield return new WaitForSeconds(0.2f);
			}
			
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime((SingletonNotCreate<CGameManager>.Instance.S_allBlockCount + 1) + "");
		}
		else
		{
			float addTime = 30.0f;
			
			// Same pattern for time: 30 seconds are added at once, and the label counts up from
			// the old value in 30 steps of 0.02 s.
			tmp = (int)((MyGameInfo.mcd_playInfo.fCloseTime += addTime) - addTime);
			
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + tmp);
			
			for(int i = 0 ; i < addTime ; i++)
			{
				SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + ++tmp);
				yield return new WaitForSeconds(0.02f);
			}
			
			SingletonNotCreate<CUIManager>.Instance.UpdateLabelBlockCountAndTime("" + MyGameInfo.mcd_playInfo.fCloseTime);
		}
		yield return 0;
	}
}
