using System.Collections;
using UnityEngine;

/// <summary>
/// 씬 전환 관리. Remembers which kind of scene change is in progress (emType) and loads the scene
/// that kind leads to.
/// </summary>
public class CSceneChageManager : SingletonNotCreate<CSceneChageManager>
{
	public enum emSceneType
	{
		TitleScene = 0,
		MapScene,
		MapToGameScene,
		GameToGameScene,
		InfinityScene,
		GameTutorial,
	}

	// 맵 씬에 더해지는 게임 오브젝트의 씬 이름
	private const string strSceneNameGameScene = "GameScene";

	public emSceneType emType = emSceneType.TitleScene;

	// 맵 씬이 한 번 시작되었는지 (CMapManager sets it, going back to the title clears it)
	public bool m_bMapSceneFirstStartOk = false;

	// 게임 씬 초기화 스크립트
	public CGameSceneInit m_scrGameSceneInit;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// 씬 종류를 기록하고 해당 씬을 불러온다.
	/// </summary>
	public void ChageInitScene(emSceneType type)
	{
		emType = type;

		switch (type)
		{
		case emSceneType.TitleScene:
			SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
			break;
		case emSceneType.MapScene:
			SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);
			break;
		case emSceneType.InfinityScene:
			SceneManager.SwitchScene(SceneManager.strSceneNameInfinityScene);
			break;
		case emSceneType.MapToGameScene:
		case emSceneType.GameToGameScene:
		case emSceneType.GameTutorial:
			// 게임은 맵 씬 안에서 진행된다 (loadedLevelName "MapScene", emType 이 게임)
			m_scrGameSceneInit.Go_GameScene(strSceneNameGameScene);
			return;
		}
		m_scrGameSceneInit.StopAllCoroutines();
	}
}
