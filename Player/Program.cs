// The start: a console host that plays the engine's part. It boots the engine stand-in, gives each
// scene that the game loads the objects that the scene holds (the code finds them there and never
// creates them), runs the frame loop and prints the log. Scenes themselves are not written. It also
// stands in for the player's finger: the commands on standard input (Commands.cs), or with none the
// taps a new user makes, the button that the screen offers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// Scene name -> the entry objects of the scene: one GameObject each, with its real component
	// ("A+B": one object with both; CMainSceneManager, used in every scene, keeps no object of its
	// own across scene loads and lives on CScreenManager's, which does; "A/Child:C": A's child of
	// that name (a serialized reference's blank object is named after its field) with component C).
	static readonly Dictionary<string, string[]> s_dicScenes = new Dictionary<string, string[]>
	{
		{ "Main", new[] { "CMainSceneManager+CScreenManager", "CSceneChageManager", "CLoginWrapper", "CLoginGlobal", "CLoginManager",
			"CFileManger", "CLogFileManager", "CNewLogDataManager", "CLocaleManager", "CAccelerometerManager", "CAssetBundleManager",
			"BundleData", "CHeartManager", "CLodingNotAniManager", "uGUISpritePackerManager", "InappManager", "StaticCoroutine", "CInfinityTimer",
			"CMainSceneManager/m_objVideo:MeshRenderer", "CMainSceneManager/m_objVideo:MediaPlayerCtrl" } },
		{ "TitleScene", new[] { "CItroSoundManager+AudioSource", "CTitleManager", "CTitleSceneInitManager", "CreateSingleton",
			"CTitleManager/Label327:UnityEngine.UI.Text", "CTitleManager/Label328:UnityEngine.UI.Text", "CTitleManager/Label329:UnityEngine.UI.Text" } },
		{ "MapScene", new[] { "CMapManager", "CMapUIManager", "CGameUITopManager", "CMapManager/m_MapCamera:Camera",
			"CMapSoundManager+AudioSource", "CMapSoundManager/ObjBGM:AudioSource" } },
	};

	static int Main(string[] args)
	{
		int nFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
		// The commands come on standard input (not when a test calls Main: it has none to give).
		List<string> listCommands = new List<string>();
		if (Console.IsInputRedirected && Assembly.GetEntryAssembly() == typeof(Program).Assembly)
		{
			string strLine;
			while ((strLine = Console.In.ReadLine()) != null)
			{
				if (strLine.Trim().Length > 0 && !strLine.Trim().StartsWith("#"))
					listCommands.Add(strLine);
			}
		}
		return Run(nFrames, listCommands);
	}

	// Runs the commands, then frames until nothing is left to do or nFrames frames; with no commands
	// the new user's taps for nFrames frames.
	public static int Run(int nFrames, List<string> listCommands)
	{
		EngineHost.Trace = true;
		EngineHost.SceneLoading += CreateSceneObjects;
		EngineHost.LoadScene("Main");
		if (listCommands.Count == 0)
		{
			for (int i = 0; i < nFrames && !EngineHost.QuitRequested; i++)
			{
				EngineHost.Step();
				if (i % 30 == 29 && Application.loadedLevelName != "Main")
					Commands.NewUserTap();
			}
		}
		else
		{
			foreach (string strCommand in listCommands)
			{
				if (EngineHost.QuitRequested)
					break;
				Commands.Run(strCommand);
			}
			for (int i = 0; i < nFrames && !EngineHost.QuitRequested && !EngineHost.Idle; i++)
				EngineHost.Step();
		}
		Console.WriteLine("[Player] stopped after " + Time.frameCount + " frames in scene " + Application.loadedLevelName);
		return 0;
	}

	static void CreateSceneObjects(string strScene)
	{
		string[] arrNames;
		if (s_dicScenes.TryGetValue(strScene, out arrNames))
		{
			Dictionary<string, GameObject> dicMade = new Dictionary<string, GameObject>();
			foreach (string strObject in arrNames)
			{
				if (strObject.Contains("/"))
				{
					string[] arrPath = strObject.Split('/', ':');
					Transform parent = dicMade[arrPath[0]].transform;
					Transform found = parent.Find(arrPath[1]);
					if (found != null)
						found.gameObject.AddComponent(EngineHost.FindType(arrPath[2], typeof(Component)));
					else
						EngineHost.CreateSceneObject(arrPath[1], EngineHost.FindType(arrPath[2], typeof(Component))).transform.SetParent(parent, false);
					continue;
				}
				List<Type> listTypes = new List<Type>();
				foreach (string strType in strObject.Split('+'))
				{
					Type type = EngineHost.FindType(strType, typeof(Component));
					if (type == null)
						Console.WriteLine("[Player] not in the build: " + strType);
					else
						listTypes.Add(type);
				}
				string strName = strObject.Split('+')[0];
				GameObject go = EngineHost.CreateSceneObject(strName, listTypes.ToArray());
				dicMade[strName] = go;
				// The title's start button carries the play button's script.
				CTitleManager title = go.GetComponent<CTitleManager>();
				if (title != null)
					title.Offset_StartButton.gameObject.AddComponent<CPlayButton>();
			}
		}
		Console.WriteLine("[Player] scene loaded: " + strScene);
	}
}
