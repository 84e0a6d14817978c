using System.Collections;
using UnityEngine;

/// <summary>
/// 애니메이션 없는 로딩 화면. CorShowLoading shows the cover and records the kind of scene change
/// that follows (the caller then switches scene, or rebuilds the stage in place); CorHiddenLoading
/// hides it once the new scene is up.
/// </summary>
public class CLodingNotAniManager : SingletonNotCreate<CLodingNotAniManager>
{
	public GameObject m_objLoading;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public IEnumerator CorShowLoading(CSceneChageManager.emSceneType type)
	{
		if (m_objLoading != null)
			m_objLoading.SetActive(true);

		SingletonNotCreate<CSceneChageManager>.Instance.emType = type;

		// 로딩 화면이 한 프레임 그려진 뒤 돌아간다.
		yield return null;
	}

	public IEnumerator CorHiddenLoading()
	{
		yield return null;

		if (m_objLoading != null)
			m_objLoading.SetActive(false);
	}
}
