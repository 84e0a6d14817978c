/*
 * At start, sets the render queue of every particle renderer on this object and its active
 * children to RenderQueueCount.
 */
using UnityEngine;

public class CParticleRenderQManager : MonoBehaviour 
{
	public int RenderQueueCount = 0;
	
	void Start () 
	{
		Transform[] childs = transform.GetComponentsInChildren<Transform>();
		foreach(Transform ch in childs)
		{
			ParticleSystem obj = ch.gameObject.GetComponent<ParticleSystem>();
			if(obj != null)
			{
				obj.GetComponent<Renderer>().material.renderQueue = RenderQueueCount;
			}
		}
	}
}
