/*
 * Returns a pooled hit effect to its pool 0.25 s after each appearance; OnEnable restarts the
 * timer because Start runs only once.
 */
using UnityEngine;
using System.Collections;

public class CBossDamgeBlockEffect : MonoBehaviour {

	bool started;

	// Use this for initialization
	IEnumerator Start () {
		started = true;
		yield return new WaitForSeconds(0.25f);
		CPoolManager.Instance.Destroy(PoolType.CBossDamageBlockEffect, gameObject);
	}

	void OnEnable () {
		if (started) StartCoroutine(Start());
	}
}
