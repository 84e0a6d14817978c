/*
 * Plays a one-second eased flight of a held block from fromVec to toVec, with its animator state
 * set from aniIndex, then hides every block sprite and its "fx" child.
 */
using UnityEngine;
using System.Collections;

public class CFlyHoldeBlock : MonoBehaviour 
{
    public SpriteRenderer[] srBlock;
    [HideInInspector] public int aniIndex;
    
    private TweenPosition tweenMove;
    private bool  isCreated;
	private Animator myAni;
	
	[HideInInspector] public Vector3 toVec = Vector3.zero;
	[HideInInspector] public Vector3 fromVec = Vector3.zero;
	
	private float flyTime = 1.0f;
	private string strFx = "fx";
	
	void Start () 
	{
		myAni = gameObject.GetComponent<Animator>();
		isCreated = true;
	}
	
	public IEnumerator CorFlyBlock ()
	{
		// Start sets isCreated and caches the animator, so a flight started earlier waits for it.
		while (!isCreated) {
			yield return 0;
		}
		transform.position = fromVec;
		myAni.SetInteger(Singleton<MyGameInfo>.Instance.aniState, aniIndex);
		
        // The TweenPosition is added once and reused on later flights.
        if (tweenMove == null)
        {
            tweenMove = gameObject.AddComponent<TweenPosition>();
        }
		tweenMove.ResetToBeginning ();
		tweenMove.from = fromVec;
		tweenMove.to = toVec;
		tweenMove.duration = flyTime;
		tweenMove.method = UITweener.Method.EaseInOut;
		tweenMove.ignoreTimeScale = false;
		tweenMove.Play ();
		
		yield return new WaitForSeconds (flyTime);
		
        foreach (SpriteRenderer tmp in srBlock)
        {
            tmp.enabled = false;
            tmp.transform.FindChild(strFx).gameObject.SetActive(false);
        }
	}
}
