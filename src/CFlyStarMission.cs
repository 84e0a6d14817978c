/*
 * Flies a pooled mission star from fromVec to a mission slot at a fixed speed, then spawns a short
 * effect there and returns both objects to their pools. Fly passes the empty color, so the default
 * mission sprite shows; CorFly can be started directly with a block color.
 */
using UnityEngine;
using System.Collections;

public class CFlyStarMission : MonoBehaviour
{
	public Transform m_offset;
	public SpriteRenderer m_srS;
	
	[HideInInspector] public float m_fDelayTime;
	
	private TweenPosition _tpMissionStar;
	
	private bool  isCreated;
	private Animator _aniThis;
	
	[HideInInspector] public Vector3 fromVec = Vector3.zero;
	[HideInInspector] public Vector3 toVec = Vector3.zero;
	
	void Start () 
	{	
		_tpMissionStar = GetComponent<TweenPosition>();
		_aniThis = GetComponent<Animator>();
		isCreated = true;
	}
	
	private void SetColor(emBlockColors emblockColor)
	{
		m_srS.enabled = true;

		switch (emblockColor)
		{
			case emBlockColors.emBlockColors_BLUE:
			case emBlockColors.emBlockColors_PURPLE:
			case emBlockColors.emBlockColors_YELLOW:
			case emBlockColors.emBlockColors_RED:
			case emBlockColors.emBlockColors_GREEN:
			case emBlockColors.emBlockColors_PINK:
				// The six block colors use the block sprite at their enum value minus one; any
				// other value, including Empty, uses the default mission sprite.
				m_srS.sprite = SingletonNotCreate<CImgManager>.Instance.SprBlock[(int)emblockColor - 1];
				break;
			default:
				m_srS.sprite = SingletonNotCreate<CImgManager>.Instance.m_sprDefaltMissionFly;
				break;
		}
	}
	
	public void Fly(int missonIndex)
	{	
		StartCoroutine(CorFly(missonIndex, emBlockColors.emBlockColors_Empty));
	}
	
	public IEnumerator CorFly (int missonIndex, emBlockColors emBlockColor)
	{
		transform.position = fromVec;
		m_offset.rotation = new Quaternion();
		SetColor(emBlockColor);
		
		while (!isCreated) 
		{
			yield return 0;
		}
		
		_aniThis.enabled = true;
			
			
		
		_tpMissionStar.from = fromVec;
		_tpMissionStar.ResetToBeginning();
		
		// A zero toVec means no target was given, so the slot for missonIndex in the current
		// layout is used; toVec is cleared again after each flight.
		if (toVec == Vector3.zero)
		{
			if (SingletonNotCreate<CUIManager>.Instance.isLandscapeMode)
			{
				toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_L[missonIndex].transform.position);
			}
			else
			{
				toVec = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(SingletonNotCreate<CUIManager>.Instance.m_scrMissonInfo_P[missonIndex].transform.position);
			}
		}
		
		// Duration is the x-y distance divided by 8, ignoring z, so the star moves 8 units per
		// second: 4 units take 0.5 s.
		float fLen = Mathf.Sqrt(Mathf.Pow(Mathf.Abs(toVec.x - transform.position.x), 2) + Mathf.Pow(Mathf.Abs(toVec.y - transform.position.y),2 ));
		float fTime = fLen / 8.0f;
	
		_tpMissionStar.to = toVec;
		_tpMissionStar.duration = fTime;
		_tpMissionStar.ignoreTimeScale = false;
		_tpMissionStar.method = UITweener.Method.EaseIn;
		_tpMissionStar.PlayForward();
			
		yield return new WaitForSeconds (fTime);
		
		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.Star_Mission);
		
		m_srS.enabled = false;
		_aniThis.enabled = false;
		
		// The effect is spawned at the target and started only if the pool returned an object.
		GameObject tmpEffect = CPoolManager.Instance.Spawn(PoolType.MissionStarEffect,
			toVec);
		
		if (tmpEffect != null)
		{
			CFlyStarMissionEffect scrTmp = tmpEffect.GetComponent<CFlyStarMissionEffect>();
			scrTmp.toVec = toVec;
			scrTmp.StartEffect();
		}
		
		toVec = Vector3.zero;
		
		yield return new WaitForSeconds (0.35f);
		
		CPoolManager.Instance.Destroy(PoolType.MissionStarEffect, tmpEffect);
		
		CPoolManager.Instance.Destroy(PoolType.MissionStar, gameObject);
	}
}
