/*
 * Animates the prologue character with Spine and switches which prologue form is shown.
 * Show_AnimalAni maps a type to a clip on the current skeletonAnimation. Event, win and lose play
 * once and then fall back to looping Map_Idle, while episode and every other type loop. The
 * Change_ methods take one of five form objects from CPrologCharacterManager.instance, hide the
 * other four and show the chosen one. They then retarget skeletonAnimation to that form's
 * skeleton, so later Show_AnimalAni calls animate the new form.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 프롤로그 캐릭터 스파인. Show_AnimalAni 는 지금 모습에 애니메이션을 걸고, Change_ 함수들은
/// CPrologCharacterManager 의 프롤로그 모습(케빈, 낙타, 토끼, 얼룩말, 유니콘) 중 하나만 켜서 모습을 바꾼다.
/// </summary>
public class CSpinePrologAniManager : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	void Awake()
	{
		if (skeletonAnimation == null)
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
	}

	public void Show_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		if (!gameObject.activeInHierarchy)
			return;
		// A new request cancels any pending return to Map_Idle left by an earlier one-shot clip.
		StopAllCoroutines();
		StartCoroutine(CorShow_AnimalAni(mType));
	}

	IEnumerator CorShow_AnimalAni(Map_Define.emSpineMapAnimalAniType mType)
	{
		if (skeletonAnimation == null || skeletonAnimation.state == null)
			yield break;

		string strAni;
		bool bLoop = false;
		switch (mType)
		{
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EVENT:		strAni = "Map_Event";	break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_EPISODE:	strAni = "episode";		bLoop = true;	break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_WIN:		strAni = "win";			break;
		case Map_Define.emSpineMapAnimalAniType.emSpineMapAnimalAniType_LOSE:		strAni = "lose";		break;
		// Types not listed here, IDLE among them, land in this case and loop Map_Idle.
		default:																	strAni = "Map_Idle";	bLoop = true;	break;
		}

		skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.state.SetAnimation(0, strAni, bLoop);
		if (bLoop)
			yield break;

		Spine.TrackEntry entry = skeletonAnimation.state.GetCurrent(0);
		yield return new WaitForSeconds(entry != null ? entry.EndTime : 1f);
		skeletonAnimation.state.ClearTrack(0);
		skeletonAnimation.state.SetAnimation(0, "Map_Idle", true);
	}

	public void Change_Kebin()
	{
		// A missing manager gives null, which Change_Character ignores.
		Change_Character(CPrologCharacterManager.instance == null ? null : CPrologCharacterManager.instance.m_ObjPrologKebin);
	}

	public void Change_Camel()
	{
		Change_Character(CPrologCharacterManager.instance == null ? null : CPrologCharacterManager.instance.m_ObjPrologCamel);
	}

	public void Change_Rabbit()
	{
		Change_Character(CPrologCharacterManager.instance == null ? null : CPrologCharacterManager.instance.m_ObjPrologRabbit);
	}

	public void Change_Zebra()
	{
		Change_Character(CPrologCharacterManager.instance == null ? null : CPrologCharacterManager.instance.m_ObjPrologZebra);
	}

	public void Change_Unicorn()
	{
		Change_Character(CPrologCharacterManager.instance == null ? null : CPrologCharacterManager.instance.m_ObjPrologUnicorn);
	}

	/// <summary>
	/// 프롤로그 모습을 모두 끄고 objShow 만 켠 뒤 그 스켈레톤으로 바꿔 기본 동작을 건다.
	/// </summary>
	private void Change_Character(GameObject objShow)
	{
		CPrologCharacterManager mgr = CPrologCharacterManager.instance;
		// If the manager or the form is missing, nothing changes and the current form stays
		// visible.
		if (mgr == null || objShow == null)
			return;

		GameObject[] arr = new GameObject[] { mgr.m_ObjPrologKebin, mgr.m_ObjPrologCamel, mgr.m_ObjPrologRabbit, mgr.m_ObjPrologZebra, mgr.m_ObjPrologUnicorn };
		for (int i = 0; i < arr.Length; i++)
		{
			// The chosen form is skipped in this loop and switched on afterwards, so it is never
			// turned off and back on.
			if (arr[i] != null && arr[i] != objShow)
				arr[i].SetActive(false);
		}
		objShow.SetActive(true);

		// The search runs after SetActive(true) because GetComponentInChildren skips inactive
		// objects.
		SkeletonAnimation ska = objShow.GetComponentInChildren<SkeletonAnimation>();
		// A form without a skeleton keeps the previous skeletonAnimation.
		if (ska != null)
		{
			skeletonAnimation = ska;
			skeletonAnimation.state.ClearTrack(0);
			skeletonAnimation.state.SetAnimation(0, "Map_Idle", true);
		}
	}
}
