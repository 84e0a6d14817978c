using UnityEngine;
using System.Collections;

/// <summary>
/// Returns the hit effect to the pool 0.25 s after it starts.
/// </summary>
public class CBossDamgeBlockEffect : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.25f);
		CPoolManager.Instance.Destroy(PoolType.CBossDamageBlockEffect, gameObject);
	}
}
