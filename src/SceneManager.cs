using UnityEngine;

/// <summary>
/// 씬 이름과 씬 전환.
/// In the global namespace, so it is the one the game's scripts name even where they import
/// UnityEngine.SceneManagement. Scenes are loaded by name through Application.LoadLevel.
/// </summary>
public static class SceneManager
{
	// 런처(시작) 씬
	public const string strSceneNameMainScene = "Main";
	// 타이틀 씬, and the second title scene used to reload the title from itself
	public const string strSceneNameTitleScene = "TitleScene";
	public const string strSceneNameTitleScene2 = "TitleScene2";
	public const string strSceneNameMapScene = "MapScene";
	public const string strSceneNameInfinityScene = "InfinityScene";
	public const string strSceneNameInfinityScene2 = "InfinityScene2";
	public const string strSceneNameSnapShotScene = "SnapShotScene";

	// 타이틀 씬의 루트 오브젝트 이름 (GameObject.Find)
	public static string m_strFindTitleObj = "Title";

	/// <summary>
	/// 이름의 씬을 불러온다.
	/// </summary>
	public static void SwitchScene(string strSceneName)
	{
		Debug.Log("SceneManager.SwitchScene : " + strSceneName);
		// 타이틀 루트는 맵으로 넘어가도 남는다 (로딩 바, 터치 화면); RemoveTitleSceneAndGoTitleScene 이 지운다.
		GameObject title = strSceneName == strSceneNameMapScene ? GameObject.Find(m_strFindTitleObj) : null;
		if (title != null)
			Object.DontDestroyOnLoad(title);
		Application.LoadLevel(strSceneName);
	}

	/// <summary>
	/// 런처가 끝나면 첫 씬(타이틀)으로 간다.
	/// </summary>
	public static void Start_Scene()
	{
		SwitchScene(strSceneNameTitleScene);
	}

	public static string GetCurrentSceneName()
	{
		return Application.loadedLevelName;
	}
}
