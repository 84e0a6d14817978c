using UnityEngine;
using System.Collections;

/// <summary>
/// 프롤로그에 나오는 보스 스파인. 요청한 애니메이션을 한 번 보여주고 기본 동작으로 돌아간다.
/// </summary>
public class CSpinePrologBossManager : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	private Map_Define.emSpineMapAnimalAniType m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;

	void Awake()
	{
		if (skeletonAnimation == null)
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
	}

	public void Show_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		if (!gameObject.activeInHierarchy)
			return;
		StopAllCoroutines();
		StartCoroutine(CorShow_AnimalAni(mType));
	}

	IEnumerator CorShow_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		m_AniType = mType;
		if (skeletonAnimation == null || skeletonAnimation.state == null)
			yield break;

		string strAni = "idle";
		bool bLoop = false;
		switch (mType)
		{
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE:	strAni = "idle";	bLoop = true;	break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_WIN:	strAni = "lose";	break;		// 플레이어가 이기면 보스는 진다
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_LOSE:	strAni = "win";		break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP1:	strAni = "Map1";	bLoop = true;	break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_MAP2:	strAni = "Map2";	bLoop = true;	break;
		default:																strAni = "idle";	bLoop = true;	break;
		}

		skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.state.SetAnimation(0, strAni, bLoop);
		if (bLoop)
			yield break;

		Spine.TrackEntry entry = skeletonAnimation.state.GetCurrent(0);
		yield return new WaitForSeconds(entry != null ? entry.EndTime : 1f);
		skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.state.SetAnimation(0, "idle", true);
		m_AniType = Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_IDLE;
	}
}
