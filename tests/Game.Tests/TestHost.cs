using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Game.Tests.TestHost.RemoveSaveFolder]

namespace Game.Tests
{
	// Puts the save folder in a temporary folder of its own and starts each test from an empty engine.
	static class TestHost
	{
		// The game's save folder (/data/data/game-tests-<id>) and the temporary folder (game-tests-<id>, the prefs'
		// and the SDK's) go when each test ends (WithServer removes the server's); the prefs' folder is made again
		// before each, as the engine makes it only once.
		public sealed class RemoveSaveFolder : Xunit.Sdk.BeforeAfterTestAttribute
		{
			public override void Before(System.Reflection.MethodInfo methodUnderTest)
			{
				Directory.CreateDirectory(s_strDataPath);
			}

			public override void After(System.Reflection.MethodInfo methodUnderTest)
			{
				Directory.Delete(CPathManger.getBasePath(), true);
				Directory.Delete(s_strTempFolder, true);
			}
		}

		static readonly string s_strTempFolder, s_strDataPath;

		static TestHost()
		{
			// The game keeps its save files in /data/data/<the part after "data/"> (CPathManger).
			string strName = "game-tests-" + Guid.NewGuid().ToString("N");
			s_strTempFolder = Path.Combine(Path.GetTempPath(), strName);
			s_strDataPath = Path.Combine(s_strTempFolder, "data", strName);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", s_strDataPath);
			Environment.SetEnvironmentVariable("GAME_WEB_BASE", null);
		}

		// Runs the body against the server stand-in, started in-process on a free port with a data folder
		// of its own (a fresh server), the web layer pointed at it.
		public static void WithServer(Action body)
		{
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int nPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string strServerData = Path.Combine(Path.GetTempPath(), "game-tests-server-" + Guid.NewGuid().ToString("N"));
			GameServer.Server server = GameServer.Server.Start(nPort, strServerData);
			Environment.SetEnvironmentVariable("GAME_WEB_BASE", "http://127.0.0.1:" + nPort);
			try
			{
				body();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_WEB_BASE", null);
				EngineHost.Reset();
				server.Stop();
				Directory.Delete(strServerData, true);
			}
		}

		// The SDK's session and the ids the game read from it live in statics, a process's: a new device's for a
		// test that signs in with a social account, and again after it for the tests after.
		public static void NewSdkSession()
		{
			typeof(StatusManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			typeof(NMSession).GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		// The SDK stand-in's list of the Facebook accounts that the saves beside this one hold (NMFacebook).
		public static string FacebookAccountsFile()
		{
			return Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), "facebook-accounts.txt");
		}

		public static void Fresh()
		{
			EngineHost.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			// the SDK stand-in keeps its ids apart from the prefs
			File.Delete(Path.Combine(Application.persistentDataPath, "NMSession.txt"));
			Directory.Delete(CPathManger.getBasePath(), true);
		}

		// A returning player as the jobs' map-player.py makes one: a first start signs up, the server's player
		// file takes the keys that seed sets, and a short start saves the stage map they give.
		public static void Returning(Action<JsonObject> seed)
		{
			Program.Run(60, new List<string> { "wait MapScene" });
			JsonObject player = GameServer.PlayerStore.All()[0];
			seed(player);
			Seed(player);
			EngineHost.Reset();
			Program.Run(60, new List<string> { "wait MapScene" });
			EngineHost.Reset();
		}

		// The player's file kept as the seed changed it, and the game's saved purse removed as map-player.py does: the
		// next login sends none (-1) and takes the server's.
		public static void Seed(JsonObject player)
		{
			GameServer.PlayerStore.Save(player);
			File.Delete(Path.Combine(CPathManger.getBasePath(), "fUserInfoGlobal.dat"));
		}

		// A player on stage nStage of the map (mapMax and mapCurrent) who has opened the episodes up to its own with
		// rubies, as the README's boss jobs seed one (episodes={"2":$E,...}).
		public static void OnStage(JsonObject player, int nStage)
		{
			player["mapMax"] = nStage;
			player["mapCurrent"] = nStage;
			JsonObject episodes = new JsonObject();
			for (int nEpisode = 2; nEpisode <= nStage / 15; nEpisode++)
				episodes[nEpisode.ToString()] = new JsonObject { ["status"] = "1", ["method"] = "1", ["ruby"] = 10, ["openTime"] = "2026-12-01 00:00:00" };
			player["episodes"] = episodes;
		}

		// A job's start with GAME_RANDOM_SEED set: UnityEngine.Random is seeded again by each EngineHost.Reset, the game's
		// Well512 only once a process, so earlier tests leave it elsewhere; put back as its static constructor seeds it.
		public static void SeedRandom(int nSeed)
		{
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", nSeed.ToString());
			typeof(Well512).GetMethod("Seed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { (uint)nSeed });
		}

		// The log lines starting with strStart that the body logs.
		public static List<string> LogsDuring(string strStart, Action body)
		{
			List<string> listLogs = new List<string>();
			Application.LogCallback onLog = (strLog, strTrace, eType) =>
			{
				if (strLog.StartsWith(strStart))
					listLogs.Add(strLog);
			};
			Application.logMessageReceived += onLog;
			try
			{
				body();
			}
			finally
			{
				Application.logMessageReceived -= onLog;
			}
			return listLogs;
		}

		// The managers that a game-server call needs, with no start; its address is the local web's (web.m_queuePosts
		// keeps what it sends).
		public static void GameServerCallManagers()
		{
			EngineHost.CreateSceneObject("CMainSceneManager", typeof(CMainSceneManager), typeof(CScreenManager));
			EngineHost.CreateSceneObject("CFileManger", typeof(CFileManger), typeof(CLogFileManager), typeof(CNewLogDataManager));
			OwnClassesTests.Pump(() => SingletonNotCreate<CFileManger>.Instance.m_bFinishStart);
			Singleton<CDataManager>.Instance.UrlGameSever = SimpleJSON.JSONNode.Parse("[\"http://game.example/gs\"]").AsArray;
		}

		// Runs the game's coroutine (on CDataManager) to its end.
		public static void RunToEnd(System.Collections.IEnumerator routine)
		{
			bool bDone = false;
			Singleton<CDataManager>.Instance.StartCoroutine(Then(routine, () => bDone = true));
			OwnClassesTests.Pump(() => bDone);
		}

		static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action done)
		{
			yield return routine;
			done();
		}

		public static void Run(params string[] arrCommands)
		{
			foreach (string strCommand in arrCommands)
				Commands.Run(strCommand);
		}

		// A boss stage from the map (the easy difficulty) played to its clear with the seed the README's boss jobs
		// run with, then back on the map past the episode's complete popup.
		public static void PlayBossToTheMap(int nStage)
		{
			SeedRandom(17);
			Program.Run(60, new List<string> { "wait MapScene", "wait 60", "tap Map_StageButton_" + nStage + " CMapStageButtonManager.OnPress true",
				"tap Map_StageButton_" + nStage + " CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupReadyStage.Click_BossDifficult 0", "wait GameScene",
				"wait 200", "tap CTalkManager.Click_SkipButton", "wait 60" });
			PlayToTheClear(SingletonNotCreate<CBossController>.Instance);
			Run("tap CPopupResultClear.OnCloseClick", "wait MapScene", "wait 300", "tap CNewEpisodeManager.Click_ButtonOk", "wait 300");
		}

		// Stage 1's guided tutorial from its first step to its end, as jobs/tutorial.txt plays it: its next button, a drop,
		// the piece to the left wall and dropped, next, to the right wall and dropped, next, a turn, next, three turns, the
		// last drop (stage 1 clears).
		public static void PlayStageOneTutorial()
		{
			const string NEXT = "tap CNewTutorialManager.OnClickTutorialNextButton", DROP = "swipe 360 900 360 300", TURN = "touch 200 640";
			Run(NEXT, "wait 30", DROP, "wait 300", NEXT, "wait 30", "swipe 500 640 30 640", "wait 30", DROP, "wait 300", NEXT, "wait 30",
				"swipe 30 640 690 640", "wait 30", DROP, "wait 300", NEXT, "wait 30", TURN, "wait 30", NEXT, "wait 30", TURN, "wait 30", TURN, "wait 30",
				TURN, "wait 30", DROP, "wait 600");
		}

		// As jobs/episode.txt plays a boss: pieces to the left wall (six), then to the right wall, each dropped there,
		// until the boss is beaten; its closing talk skipped, the clear.
		public static void PlayToTheClear(CBossController boss)
		{
			for (int i = 0; i < 20 && boss.S_hp > 0; i++)
				Run(i < 6 ? "swipe 500 640 200 640" : "swipe 30 640 690 640", "wait 20", "swipe 360 900 360 300", "wait 300");
			Run("tap CTalkManager.Click_SkipButton", "wait 600");
		}
	}
}
