/*
 * Flying beam-shot effect that starts at fromVec, shows blue or red child parts by type, and moves
 * toward toVec each frame. On arrival the coroutine destroys a block directly under it, spawns a
 * boom of weighted-random kind and waits for it, then removes itself. The coroutine relies on
 * Start having run, signalled through isCreated.
 */
using UnityEngine;
using System.Collections;

public class CfxSet : MonoBehaviour {
	
	#region Variables
	[HideInInspector]
	public int type = 0;
	
	private Transform MyTrans;
	public ParticleEmitter strE = null;
	public ParticleAnimator star = null;
	public Transform [] tranRed = null;
	public Transform [] tranBule = null;
	public GameObject objFx = null;
	private bool isCreated = false;
	
	private float moveSize = 0.0f;
	private float speed = 18.0f;
	
	public Vector3 fromVec = Vector3.zero;
	public Vector3 toVec = Vector3.zero;
	
	
	#region Probability_Weight
	/// <summary>
	/// Relative weights for the boom kind, indexed by emFxBoom value; the table used depends on the
	/// stage's recreate count.
	/// </summary>
	private int[] prebFx1 = {0, 100, 100, 100};
	private int[] prebFx2 = {0, 100, 100, 100};
	private int[] prebFx3 = {0, 100, 100, 100};
  	#endregion
	
	#endregion 

	
	#region Function

	void Start ()
	{
		
		MyTrans = transform;
		MyTrans.position = fromVec;
		
		// Type zero shows the blue parts; any other value shows the red ones.
		if (type == 0)
		{
			foreach (Transform t in tranBule) 
			{
				t.gameObject.SetActive(true);
			}
			
		}
		else
		{
			foreach (Transform t in tranRed) 
			{
				t.gameObject.SetActive(true);
			}
		}
		
		isCreated = true;
		
	}
	
	
			
	/// <summary>
	/// 광선총 불 날라 가는 처리
	/// </summary>
	/// <returns>The move fly boom.</returns>
	/// <param name="transFxBoom">Transform fx boom.</param>
	public IEnumerator CorMoveFlyBoom (Transform transFxBoom)
	{
		CGameSoundManager.instance.PlayOneShot (CGameSoundManager.EFFECT_SOUND.fx_bim);
		
		//Change Effect 
		int[] tmpPreb  = null;
		moveSize = MyGameInfo.Instance.moveSize;
		
		// Start caches the transform and sets the start position, so movement waits until it has
		// run.
		while(!isCreated)
		{
			yield return 0;
		}
		
		if (SingletonNotCreate<CStageManger>.Instance.reCreatCount < 3) {
			tmpPreb = prebFx1;
		} else if (SingletonNotCreate<CStageManger>.Instance.reCreatCount < 6) {
			tmpPreb = prebFx2;
		} else {
			tmpPreb = prebFx3;
		}
		
		emFxBoom typeFxBoom = (emFxBoom)MyProbSelector.Instance.SelectorRelative(tmpPreb);
		
		MyTrans.position = fromVec;
		MyTrans = transform;
		Vector3 dir = Vector3.zero;
		Vector3 beforDir = Vector3.zero;
		float distance = 0.0f;
		
		bool isFirst = true;
		
		while(true)
		{
			if (MyTrans == null) {
				break;
			}
			
			dir = toVec - MyTrans.position;
			distance = dir.magnitude;
			dir = dir.normalized;
			
			if (isFirst)
			{
				isFirst = false;
				beforDir = dir;
			}

			// At 18 units per second a frame step can pass the 0.2 radius; overshooting reverses
			// the direction, which also ends the flight.
			if (distance <= 0.2f || beforDir != dir)
			{
				// A very short downward ray at the current point finds a block on the play layer
				// to destroy.
				RaycastHit2D hit = Physics2D.Raycast (new Vector2(MyTrans.position.x, MyTrans.position.y), -Vector2.up, 0.01f, MyGameInfo.Instance.layerPlayMask);

				if (hit)
				{
					if(hit.transform.CompareTag(MyGameInfo.Instance.tagBlock))
					{
						hit.transform.GetComponent<CBlock> ().StartDestory (emBlockDestoryType.emBlockDestoryType_meLastBoom, false);
					}
				}
				

				Transform traFx6Boom = null;
				CFx6BoomController scriptFx6Boom = null;

				traFx6Boom = (Transform)Instantiate (transFxBoom);

				traFx6Boom.parent = MyTrans;
				scriptFx6Boom = traFx6Boom.GetComponent <CFx6BoomController>();
				scriptFx6Boom.gameObject.SetActive(true);
				
				scriptFx6Boom.typeFxBoom = typeFxBoom;
				scriptFx6Boom.isInBlock = false;
				
				// The flying visual is hidden while the boom, parented here, plays; the loop waits
				// for its action to finish.
				objFx.SetActive(false);
				
				yield return StartCoroutine (scriptFx6Boom.ActionBoom (new Vector2 (MyTrans.position.x, MyTrans.position.y)));
				break;
			}
			
			if (MyTrans == null) {
				break;
			}
		
			MyTrans.position = MyTrans.position + (dir * speed * Time.deltaTime);

			beforDir = dir;
			yield return new WaitForEndOfFrame ();
		}

		// Short delay before the whole object, parented boom included, is destroyed.
		yield return new WaitForSeconds (0.7f);
		
		Destroy (gameObject);
		
	}
	#endregion
	
	
	
}
