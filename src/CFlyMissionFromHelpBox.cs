/*
 * Flies a mission icon from fromVec to its mission slot, taken from the slot list for the current
 * orientation. It then updates the mission UI and destroys itself along with its labels. Start
 * launches CorFly as soon as the object starts, and Fly starts another run of the same coroutine.
 */
using UnityEngine;
using System.Collections;

public class CFlyMissionFromHelpBox : MonoBehaviour 
{
	public SpriteRenderer m_srMission;
	[HideInInspector] public int m_nIndex;
	[HideInInspector] public UILabelShadow m_labelNum;
	[HideInInspector] public GameObject m_labelObj;
	
	
	private TweenPosition tpMissionFly;
	[HideInInspector] private TweenRotation trMissionFly;
	
	private bool  isCreated;
	
	[HideInInspector] public Vector3 fromVec = Vector3.zero;
	
	void Start ()
	{
		isCreated = true;
		transform.position = fromVec;
		tpMissionFly = GetComponent<TweenPosition>();
		trMissionFly = GetComponent<TweenRotation>();
		
		StartCoroutine(CorFly());
	}
	
	public void Fly()
	{
		StartCoroutine(CorFly());
	}
	
	public IEnumerator CorFly()
	{
		while (!isCreated) {
			yield return 0;
		}
		
		yield return new WaitForEndOfFrame();

		
		
		transform.position = fromVec;
		
		tpMissionFly.enabled = true;
		Vector3 toVec = Vector3.zero;
		
		// The tween runs in main-camera space: both ends are converted with GetPosUICamToMainCam,
		// and m_nIndex picks the slot.
		tpMissionFly.from = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(fromVec);
		
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
		{
			toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_L[m_nIndex].transform.position);
		}
		else
		{
			toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_P[m_nIndex].transform.position);
		}
		
		tpMissionFly.to = toVec;
		tpMissionFly.duration = 0.75f;
		tpMissionFly.ignoreTimeScale = false;
		tpMissionFly.method = UITweener.Method.EaseOut;
		tpMissionFly.PlayForward ();
		
		// Only in landscape mode, and only for objects whose name contains "RelayMissionFly", is
		// the end point lowered by one unit and the rotation tween played as well.
		if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode && this.gameObject.name.Contains("RelayMissionFly"))
		{
			tpMissionFly.to = new Vector3(tpMissionFly.to.x, tpMissionFly.to.y - 1.00f, tpMissionFly.to.z);
			
			// 회전 연출도 추가
			trMissionFly.enabled = true;
			trMissionFly.duration = trMissionFly.duration;
			tpMissionFly.ignoreTimeScale = false;
			trMissionFly.method = UITweener.Method.EaseOut;
			trMissionFly.PlayForward ();
			
		}
		
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomFly);
		yield return new WaitForSeconds(0.7f);
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.ComboBoomStick);

		// A boss mission in the first slot leaves the mission UI untouched; otherwise a
		// relay-destroy slot is hidden in both layouts, and any other mission type is shown in
		// both.
		if (SingletonNotCreate<CGameManager>.Instance.missonTypes[0] != emMissonType.emMissonType_Boss)
		{
			if (SingletonNotCreate<CGameManager>.Instance.missonTypes[m_nIndex] == emMissonType.emMissonType_Relay_Destroy)
			{
				SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_P[m_nIndex].gameObject.SetActive(false);
				SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_L[m_nIndex].gameObject.SetActive(false);
			}
			else
			{
				SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_P[m_nIndex].gameObject.SetActive(true);
				SingletonNotCreate<CUIManager>.Instance.m_traUIMissons_L[m_nIndex].gameObject.SetActive(true);				
			}
		}
		
		
		
		// The labels and this object are destroyed 0.75 s after the flight starts, counting the
		// 0.7 s and 0.05 s waits.
		yield return new WaitForSeconds (0.05f);
		
		if (m_labelObj != null)
		{
			Destroy(m_labelObj);
		}
		
		if (m_labelNum.gameObject != null)
		{
			Destroy(m_labelNum.gameObject);
		}
		
		Destroy(this.gameObject);
	}
}
