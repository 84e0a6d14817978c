using UnityEngine;

/// <summary>
/// 게임 씬 초기화 오브젝트. Holds the intro layer that covers the game scene while it starts;
/// DestroyInTraLayer removes it once the scene is shown (튜토리얼 로딩 후).
/// </summary>
public class CGameSceneInit : MonoBehaviour
{
	public GameObject m_objInTraLayer;

	public void DestroyInTraLayer()
	{
		if (m_objInTraLayer != null)
		{
			Destroy(m_objInTraLayer);
			m_objInTraLayer = null;
		}
	}
}
