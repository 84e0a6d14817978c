using System.Collections;
using UnityEngine;

/// <summary>
/// 게임 씬 초기화 오브젝트 (CSceneChageManager 아래, 씬이 바뀌어도 남는다). 게임은 맵 씬 안에서 진행된다:
/// Go_GameScene 은 지금 씬의 오브젝트(맵 또는 이전 게임)를 치우고 게임 오브젝트를 더한 뒤 CGameManager.CorStart 를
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

	IEnumerator CorGo_GameScene(string strSceneName)
	{
		foreach (GameObject go in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
			Destroy(go);
		// 맵 위에 남은 타이틀 루트(SceneManager.SwitchScene)도 맵과 함께 치운다: 게임 중 백 키는 게임 종료 팝업이다 (AppQuitManager).
		GameObject title = GameObject.Find(SceneManager.m_strFindTitleObj);
		if (title != null)
			Destroy(title);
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
