/*
 * Moves the object in a straight line at speed units per second, in a direction chosen by its
 * name's prefix, and destroys it after 0.7 seconds. A name matching no prefix keeps tmpVec at
 * zero, so the object stays still.
 */
using UnityEngine;
using System.Collections;

public class CFx6Boom : MonoBehaviour {
	
	public float speed = 17;
	Transform myTrans;
	Vector3 tmpVec = Vector3.zero;
	
	string strLeft = "left";
	string strRight = "right";
	string strUp = "up";
	string strDown= "down";
	
	IEnumerator Start () {
		
		float tmp = 0;
		myTrans = transform;
		
		StartCoroutine(CorDestroy());
		
		while(true)
		{
			// Multiplying by deltaTime makes the step frame-rate independent; for example, 17 ×
			// 0.016 ≈ 0.27 units per frame.
			tmp = speed*Time.deltaTime;
			
			if(gameObject.name.StartsWith(strUp))
			{
				tmpVec = new Vector3(0, tmp,0);
			}
			else if(gameObject.name.StartsWith(strDown))
			{
				tmpVec = new Vector3(0, -tmp,0);
			}			
			else if(gameObject.name.StartsWith(strLeft))
			{
				tmpVec = new Vector3(-tmp, 0,0);
			}	
			else if(gameObject.name.StartsWith(strRight))
			{
				tmpVec = new Vector3(tmp, 0,0);
			}
			
			myTrans.position += tmpVec;
			
			yield return 0;
		}
	}
	
	IEnumerator CorDestroy()
	{
		yield return new WaitForSeconds(0.7f);
		Destroy(gameObject);
	}
}
