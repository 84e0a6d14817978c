/*
 * Flies a combo-boom object from a UI-camera point toward the tranToVec transform, re-aiming every
 * frame and speeding up as it goes. On arrival it plays the stick sound and has the game manager
 * create the block highlight. It then parks the object off screen and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class CFlyComboBoom : MonoBehaviour 
{
	public Transform tranToVec;
	public bool isCreated = false;
	private Transform myTran;
	private SpriteRenderer sprR;
	public GameObject objFx;
	
	public Vector3 fromVec = Vector3.zero;
	
	private float flyStarSpeed = 15.0f;
	
	void Awake() 
	{
		myTran = transform;
		sprR = myTran.GetComponentInChildren<SpriteRenderer> ();	
	}

	void Start ()
	{
		isCreated = true;
	}
	
	/// <summary>
	/// 날라가는 부스터 연출...
	/// </summary>
	/// <returns>The move fly boom.</returns>
	public IEnumerator CorMoveFlyBoom()
	{
		transform.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(fromVec);
	
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomFly);
        
		Vector3 dir = Vector3.zero;
		Vector3 beforDir = Vector3.zero;
		float distance = 0.0f;
		bool isFirst = true;
		
		
		float tmpSpeed = flyStarSpeed;
		
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			tmpSpeed += 10.0f;	
		}
		
		while (true) {
			if (myTran == null)							break;
			
			dir = tranToVec.position - myTran.position;
			distance = dir.magnitude;
			dir.Normalize ();
			
			if (isFirst) {
				isFirst = false;
				beforDir = dir;
			} 
			
			// The flight also ends when this frame's direction differs from the last one, as when
			// a step overshoots the target and the normalized direction flips.
			if (distance <= 0.7f || beforDir != dir) {
                CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomStick);
                SingletonNotCreate<CGameManager>.Instance.CreateBlockHighlight ();
				break;
			}
			
			if (myTran == null)							break;
			
			// Speed grows by the frame time before each use, so from 15 it reaches about 16 after
			// one second of flight.
			myTran.position += dir * (tmpSpeed += Time.deltaTime) * Time.deltaTime;
			beforDir = dir;
			yield return new WaitForEndOfFrame ();
		}
	 
		myTran.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(new Vector3(-100.0f, -100.0f, 0.0f));
		this.gameObject.SetActive(false);
		
		yield return 0;
	}	
}
