// The start: a console host that plays the engine's part. It boots the engine stand-in, gives each
// scene that the game loads the objects that the scene holds (the code finds them there and never
// creates them), runs the frame loop and prints the log. Scenes themselves are not written.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	// Scene name -> the entry objects of the scene: one GameObject each, with its real component.
	static readonly Dictionary<string, string[]> s_dicScenes = new Dictionary<string, string[]>
	{
		{ "Main", new[] { "CMainSceneManager", "CLoginGlobal", "CFileManger" } },
	};

	static int Main(string[] args)
	{
		int nFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
		EngineHost.SceneLoading += CreateSceneObjects;
		EngineHost.LoadScene("Main");
		for (int i = 0; i < nFrames && !EngineHost.QuitRequested; i++)
			EngineHost.Step();
		Console.WriteLine("[Player] stopped after " + Time.frameCount + " frames in scene " + Application.loadedLevelName);
		return 0;
	}

	static void CreateSceneObjects(string strScene)
	{
		string[] arrNames;
		if (s_dicScenes.TryGetValue(strScene, out arrNames))
		{
			foreach (string strType in arrNames)
			{
				Type type = typeof(SingletonNotCreate<>).Assembly.GetType(strType);
				if (type == null)
					Console.WriteLine("[Player] not in the build: " + strType);
				else
					EngineHost.CreateSceneObject(strType, type);
			}
		}
		Console.WriteLine("[Player] scene loaded: " + strScene);
	}
}
