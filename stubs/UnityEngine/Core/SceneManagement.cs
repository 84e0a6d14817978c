// Stand-in for Unity 5 (engine): namespace UnityEngine.SceneManagement. Seven scripts import it but
// call nothing in it (their "SceneManager" is the project's own class, found first); Scene and
// SceneManager.GetActiveScene give the active scene's root objects.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_strName;

		public string name
		{
			get { return m_strName; }
		}

		public GameObject[] GetRootGameObjects()
		{
			return EngineHost.SceneRoots();
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene scene = new Scene();
			scene.m_strName = Application.loadedLevelName;
			return scene;
		}
	}
}
