/*
 * At start, sets the render queue of every active mesh renderer here and in children to
 * RenderQueueCount.
 */
using UnityEngine;

public class CRenderQManager : MonoBehaviour 
{
	public int RenderQueueCount = 0;
	
	void Start () 
	{
		Transform[] childs = transform.GetComponentsInChildren<Transform>();
		foreach(Transform ch in childs)
		{
			MeshRenderer obj = ch.gameObject.GetComponent<MeshRenderer>();
			if(obj != null)
			{
				obj.material.renderQueue = RenderQueueCount;
			}
		}
	}
}
