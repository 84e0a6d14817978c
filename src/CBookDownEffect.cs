/*
 * A pooled falling effect that tweens its ChaosTrailBase child down a whole number of 0.72-unit
 * steps, starting at a random sideways offset and lasting a random 1 to 2 s. It shows its tail
 * after 0.5 s, then resets and returns itself to the BookEffect pool.
 */
using UnityEngine;
using System.Collections;

public class CBookDownEffect : MonoBehaviour {
	
	public Animator aniEffect;
	public int nBlockCnt;
	public Transform traTail;
	
	private TweenPosition tp;

	void Start () {
		// Steps are counted from -5.3 in local y. At y -1.7 the gap is 3.6, which gives 5 steps
		// and a tween target of -3.6.
		nBlockCnt = Mathf.RoundToInt( Mathf.Abs( -5.3f - transform.localPosition.y) / 0.72f); 
		tp = transform.FindChild("ChaosTrailBase").GetComponent<TweenPosition>();
		tp.from = new Vector3(Random.Range(-0.25f, 0.25f), tp.from.y, tp.from.z);
		tp.to = new Vector3(0, -0.72f*nBlockCnt, tp.from.z);
		tp.duration = Random.Range(1f, 2f);
		// The animator speed follows the duration; for example, 1.5 s gives a speed of 0.75.
		aniEffect.speed = tp.duration / 2f;
		tp.enabled = true;
		tp.PlayForward();
		aniEffect.Play(0);
		
		StartCoroutine(DoTheDestroy(tp.duration));
	}
	
	public IEnumerator DoTheDestroy(float _fTime)
	{
		yield return new WaitForSeconds(0.5f);
		traTail.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(_fTime + 0.5f);
		tp.ResetToBeginning();
		tp.enabled = false;
		aniEffect.enabled = true;
		
		traTail.gameObject.SetActive(false);
		CPoolManager.Instance.Destroy(PoolType.BookEffect, gameObject );
	}
}
