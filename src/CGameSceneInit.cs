using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 씬 초기화 오브젝트 (CSceneChageManager 아래, 씬이 바뀌어도 남는다). 게임은 맵 씬 안에서 진행된다:
/// Go_GameScene 은 맵 씬에 게임 오브젝트를 더하고 (다시 시작이면 이전 게임의 것을 치우고) CGameManager.CorStart 를
/// 이 오브젝트에서 돌린다 (CorStart 의 Init_SecureVar 가 CGameManager 의 코루틴을 모두 멈추기 때문).
/// Holds the intro layer that covers the game scene while it starts; DestroyInTraLayer removes it
/// once the scene is shown (튜토리얼 로딩 후).
/// </summary>
public class CGameSceneInit : MonoBehaviour
{
	public GameObject m_objInTraLayer;

	public void Go_GameScene(string strSceneName)
	{
		StopAllCoroutines();
		StartCoroutine(CorGo_GameScene(strSceneName));
	}

	// 맵 씬의 오브젝트 (게임 중에도 남는다: 사운드, 대화창 ...)
	private List<GameObject> m_listMapSceneRoots;

	IEnumerator CorGo_GameScene(string strSceneName)
	{
		// 맵에서 들어올 때: 지금 씬의 오브젝트가 맵의 것. 게임 중에 다시 시작할 때: 맵의 것이 아닌 (이전 게임의) 오브젝트를 치운다
		GameObject[] arrRoots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
		if (m_listMapSceneRoots == null || m_listMapSceneRoots.Exists(go => go == null))
		{
			m_listMapSceneRoots = new List<GameObject>(arrRoots);
			// 맵 화면과 그 UI 는 게임 중에 꺼 둔다 (맵의 터치 판이 게임의 터치를 가리지 않게)
			if (SingletonNotCreate<CMapManager>.Instance != null)
				SingletonNotCreate<CMapManager>.Instance.gameObject.SetActive(false);
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
				SingletonNotCreate<CMapUIManager>.Instance.gameObject.SetActive(false);
		}
		bool bDestroyed = false;
		foreach (GameObject go in arrRoots)
		{
			if (!m_listMapSceneRoots.Contains(go))
			{
				Destroy(go);
				bDestroyed = true;
			}
		}
		// 이전 게임이 치워진 뒤 (그 OnDestroy 가 플레이 정보를 지운다) 게임 오브젝트보다 먼저 플레이 정보를 만든다
		if (bDestroyed)
			yield return null;
		MyGameInfo.StartGamePlay();
		Application.LoadLevelAdditive(strSceneName);
		yield return null;
		while (SingletonNotCreate<CGameManager>.Instance == null)
			yield return null;
		// 스테이지 시작: 준비 팝업을 닫는다
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AfterStartPopupStageReady();
		yield return StartCoroutine(SingletonNotCreate<CGameManager>.Instance.CorStart());
	}

	public void DestroyInTraLayer()
	{
		if (m_objInTraLayer != null)
		{
			Destroy(m_objInTraLayer);
			m_objInTraLayer = null;
		}
	}
}
