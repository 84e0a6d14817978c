/*
 * A bomb effect object. SetBoomIdle plays a sound, activates the object at a position and plays
 * the spawn animation; it has to come first, because SetBoomExplode starts a coroutine, which an
 * inactive object cannot run. The explode coroutine switches the animator integer to 1, plays the
 * destroy sound and shakes the camera after 0.31 seconds, then deactivates the object 3.5 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class CInBlockBoom : MonoBehaviour 
{
	[SerializeField]
	public		GameObject			m_objBoom;
	Animator 	m_aniBoom;
	
	Coroutine m_CurrentCoroutine = null;

	void Awake() 
	{
		m_aniBoom = m_objBoom.GetComponent<Animator>();
		m_aniBoom.enabled = true;

		transform.position = Vector3.zero;
	}
	
	public void SetBoomIdle(Vector3 pos)
	{
		if (CInfinitySoundManager.Instance != null)
			CInfinitySoundManager.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_SetComboBoom);

		gameObject.SetActive(true);		
		transform.position = pos;
		
		// Integer 0 keeps the animator in its idle branch; CorRunActionExplode sets it to 1.
		m_aniBoom.SetInteger(MyGameInfo.Instance.aniState, 0);
		m_aniBoom.Play("CrystalBombSpawn");			// 출현 Idle 모션으로 보정.
	}

	// Explosion 사운드.
	public void SetBoomExplode()
	{
		m_CurrentCoroutine = StartCoroutine(CorRunActionExplode());
	}

	// Explosion_Test. 액션.
	IEnumerator CorRunActionExplode()
	{
		m_aniBoom.SetInteger(MyGameInfo.Instance.aniState, 1);

		yield return new WaitForSeconds(0.31f);
		
		if (CInfinitySoundManager.Instance != null)
			CInfinitySoundManager.Instance.PlayOneShot(CInfinitySoundManager.EFFECT_SOUND.SE_ComboBoom_Destroy);

		if (CCamEffect.Instance != null)
		{
			float shakeTime = 0.25f;
			float shakeSense = 0.1f;

			CCamEffect.Instance.ShakeCam(shakeTime, shakeSense);
		}
		
		yield return new WaitForSeconds(3.5f);
		
		gameObject.SetActive(false);
	}
}
