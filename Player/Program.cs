// The start: a console host that plays the engine's part. It boots the engine stand-in, gives each
// scene that the game loads the objects that the scene holds (the code finds them there and never
// creates them; one file a scene, Player/Scenes/<Scene>.txt), runs the frame loop and prints the log.
// Scenes themselves are not written. It also stands in for the player's finger: the commands on standard input (Commands.cs), or with none the
// taps a new user makes, the button that the screen offers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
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
		Console.WriteLine("[Player] stopped after " + Time.frameCount + " frames in scene " + Application.loadedLevelName + (EngineHost.QuitRequested ? " (Application.Quit)" : ""));
		return 0;
	}

	// The last scene loaded, an additive one too (the stage game is added to the map scene).
	public static string LastScene = "";

	// The scene's objects: Player/Scenes/<scene>.txt, in the object text format (ObjectText.cs).
	static void CreateSceneObjects(string strScene)
	{
		LastScene = strScene;
		string strFile = Path.Combine(ScenesPath(), strScene + ".txt");
		if (File.Exists(strFile))
			ObjectText.BuildScene(strFile);
		Console.WriteLine("[Player] scene loaded: " + strScene);
	}

	// Player/Scenes in the source tree: the folder holding Game.csproj, found from the program's folder.
	static string ScenesPath()
	{
		string strDir = AppContext.BaseDirectory;
		while (!string.IsNullOrEmpty(strDir) && !File.Exists(Path.Combine(strDir, "Game.csproj")))
			strDir = Path.GetDirectoryName(strDir.TrimEnd('/', '\\'));
		return Path.Combine(string.IsNullOrEmpty(strDir) ? Directory.GetCurrentDirectory() : strDir, "Player", "Scenes");
	}
}
