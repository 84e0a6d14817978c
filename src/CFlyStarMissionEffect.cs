/*
 * Shows a sprite at toVec for 0.35 s and then returns itself to the MissionStarEffect pool.
 */
using UnityEngine;
using System.Collections;

public class CFlyStarMissionEffect : MonoBehaviour
{
	private bool  isCreated;
	[HideInInspector] public Vector3 toVec = Vector3.zero;
	
	private SpriteRenderer sr;
	
	void Start () 
	{
		transform.position = toVec;
	
		sr = GetComponentInChildren<SpriteRenderer>();
		
		isCreated = true;
	}
	
	public void StartEffect ()
	{
		StartCoroutine (CorStartEffect ());
	}
	
	private IEnumerator CorStartEffect ()
	{
		// StartEffect can be called right after spawning, before Start has found the sprite, so
		// the coroutine waits for it.
		while (!isCreated) {
			yield return 0;
		}
		
		transform.position = toVec;
		sr.enabled = true;
		
		yield return new WaitForSeconds (0.35f);
		
		sr.enabled = false;
		
		CPoolManager.Instance.Destroy(PoolType.MissionStarEffect, gameObject);
	}
}
