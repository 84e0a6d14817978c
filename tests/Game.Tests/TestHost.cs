using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Puts the save folder in a temporary folder of its own and starts each test from an empty engine.
	static class TestHost
	{
		static TestHost()
		{
			// The game keeps its save files in /data/data/<the part after "data/"> (CPathManger).
			string strName = "game-tests-" + Guid.NewGuid().ToString("N");
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), strName, "data", strName));
			Environment.SetEnvironmentVariable("GAME_WEB_BASE", null);
		}

		public static void Fresh()
		{
			EngineHost.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			Directory.Delete(CPathManger.getBasePath(), true);
		}
	}
}
