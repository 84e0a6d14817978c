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
	public const string strSceneNamePrologScene = "PrologScene";

	// 타이틀 씬의 루트 오브젝트 이름 (GameObject.Find)
	public static string m_strFindTitleObj = "Title";

	/// <summary>
	/// 이름의 씬을 불러온다.
	/// </summary>
	public static void SwitchScene(string strSceneName)
	{
		// 프롤로그는 맵으로 간다. 원래는 타이틀이 맵 위에 떠 있었지만 이 빌드의 타이틀은 제 씬이라, 로그인 전의 맵은 타이틀이다.
		if (strSceneName == strSceneNameMapScene && Application.loadedLevelName == strSceneNamePrologScene)
			strSceneName = strSceneNameTitleScene;
		// 맵으로 가면 씬 종류도 맵이다 (타이틀에서의 전환은 ChageInitScene 을 거치지 않는다).
		if (strSceneName == strSceneNameMapScene && SingletonNotCreate<CSceneChageManager>.Instance != null)
			SingletonNotCreate<CSceneChageManager>.Instance.emType = CSceneChageManager.emSceneType.MapScene;
		Debug.Log("SceneManager.SwitchScene : " + strSceneName);
		// 타이틀 루트는 맵으로 넘어가도 남는다 (로딩 바, 터치 화면); 타이틀 터치(MyInfo.MoveMapScene)나 RemoveTitleSceneAndGoTitleScene 이 지운다.
		GameObject title = strSceneName == strSceneNameMapScene ? GameObject.Find(m_strFindTitleObj) : null;
		if (title != null)
			Object.DontDestroyOnLoad(title);
		Application.LoadLevel(strSceneName);
	}

	/// <summary>
	/// 런처가 끝나면 첫 씬으로 간다: 프롤로그를 볼 차례면(m_nPrologShow, 타이틀 터치 MyInfo.MoveMapScene이 지운다) 프롤로그, 아니면 타이틀.
	/// </summary>
	public static void Start_Scene()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_nPrologShow == 1)
			SwitchScene(strSceneNamePrologScene);
		else
			SwitchScene(strSceneNameTitleScene);
	}

	public static string GetCurrentSceneName()
	{
		return Application.loadedLevelName;
	}
}
