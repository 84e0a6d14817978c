/*
 * Returns a fallen fragment piece to the pool once it drops to y = -10 or below.
 */
using UnityEngine;

public class CFragmentChild : MonoBehaviour {

	void Start () {
	
	}
	
	 void Update () {
		if(transform.position.y <= -10)	
		{
			transform.parent = ObjectPoolsInitializers.Instance.traLayerPool;
			
			CPoolManager.Instance.Destroy(PoolType.FragmentChild, gameObject);
		}
	}
}
