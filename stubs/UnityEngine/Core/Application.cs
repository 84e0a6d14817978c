// Stand-in for Unity 5 (engine): UnityEngine.Application, called members only. The device is an
// Android phone; its storage is a folder on this machine (env var GAME_DATA_PATH, else ./SaveData).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		// Every Debug.Log* line is handed to these listeners (LogManager keeps them).
		public static event LogCallback logMessageReceived;

		internal static void RaiseLogMessage(string strCondition, string strStackTrace, LogType eType)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null)
				return;
			try
			{
				handler(strCondition, strStackTrace, eType);
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("Exception in a log listener: " + e);
			}
		}

		private static string s_strPersistentDataPath;
		internal static string s_strLoadedLevelName = "";
		internal static int s_nTargetFrameRate = -1;

		public static string persistentDataPath
		{
			get
			{
				if (s_strPersistentDataPath == null)
				{
					string strPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					if (string.IsNullOrEmpty(strPath))
						strPath = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
					strPath = Path.GetFullPath(strPath);
					Directory.CreateDirectory(strPath);
					s_strPersistentDataPath = strPath;
				}
				return s_strPersistentDataPath;
			}
		}

		// The folder that holds the Resources folder (the project's "Assets").
		public static string dataPath
		{
			get { return Path.GetDirectoryName(Resources.RootPath.TrimEnd('/', '\\')); }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		// The phone's language: env var GAME_LANGUAGE (a SystemLanguage name), else Korean.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string strLang = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
				SystemLanguage eLang;
				if (!string.IsNullOrEmpty(strLang) && Enum.TryParse(strLang, true, out eLang))
					return eLang;
				return SystemLanguage.Korean;
			}
		}

		// Only the local web base named by GAME_WEB_BASE is reachable; without it there is no network.
		public static NetworkReachability internetReachability
		{
			get
			{
				return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_WEB_BASE"))
					? NetworkReachability.NotReachable
					: NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static int targetFrameRate
		{
			get { return s_nTargetFrameRate; }
			set { s_nTargetFrameRate = value; }
		}

		public static string loadedLevelName
		{
			get { return s_strLoadedLevelName; }
		}

		// The scene changes at the end of the current frame (see EngineHost).
		public static void LoadLevel(string name)
		{
			EngineHost.RequestSceneLoad(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			EngineHost.RequestSceneLoad(name, true);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("[Application] OpenURL: " + url);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			Debug.Log("[Application] ExternalCall (no web page host): " + functionName);
		}

		public static void Quit()
		{
			EngineHost.RequestQuit();
		}
	}
}
