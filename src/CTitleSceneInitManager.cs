using UnityEngine;

/// <summary>
/// 타이틀 씬 초기화. Starts the title characters' idle animations once the title is shown and
/// releases the title's resources when the title is left.
/// </summary>
public class CTitleSceneInitManager : SingletonNotCreate<CTitleSceneInitManager>
{
	// 타이틀 스파인 캐릭터들
	public SkeletonAnimation[] m_arrSkeleton;
	public string m_strIdleAnimation = "idle";

	// 타이틀에서만 쓰는 오브젝트
	public GameObject[] m_arrResourceObject;

	public void SetSpineAnimationData()
	{
		if (m_arrSkeleton == null)
			return;

		for (int i = 0; i < m_arrSkeleton.Length; i++)
		{
			if (m_arrSkeleton[i] != null && m_arrSkeleton[i].state != null)
			{
				m_arrSkeleton[i].state.SetAnimation(0, m_strIdleAnimation, true);
			}
		}
	}

	public void DestroyResourceData()
	{
		if (m_arrResourceObject != null)
		{
			for (int i = 0; i < m_arrResourceObject.Length; i++)
			{
				if (m_arrResourceObject[i] != null)
					Destroy(m_arrResourceObject[i]);
			}
			m_arrResourceObject = null;
		}
		m_arrSkeleton = null;
		Resources.UnloadUnusedAssets();
	}
}
