using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 9: the start, as a new user with no server, plays through the title to the map; a second
	// run starts from the save that the first wrote.
	public class StartTests
	{
		static void RunStart()
		{
			MethodInfo main = Assembly.Load("Player").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			main.Invoke(null, new object[] { new[] { "1500" } });
		}

		[Fact]
		public void NewUserReachesTheMapOfflineAndTheSecondRunStartsFromTheSave()
		{
			TestHost.Fresh();
			RunStart();
			Assert.Equal("MapScene", Application.loadedLevelName);
			Assert.True(SingletonNotCreate<CSceneChageManager>.Instance.m_bMapSceneFirstStartOk);
			Assert.False(Singleton<MyInfo>.Instance.isOnline);
			Assert.True(File.Exists(Path.Combine(CPathManger.getBasePath(), CFileManger.mcd_fileNameInfo.fileUserInfo + ".dat")));
			Assert.Equal(1, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_ShowMovie, 0));

			// The second run: the title skips the prologue movie the first run showed.
			EngineHost.Reset();
			RunStart();
			Assert.Equal("MapScene", Application.loadedLevelName);
			Assert.True(SingletonNotCreate<CMainSceneManager>.Instance.m_bTitleFinish);
			Assert.Equal(1, CFileManger.mcd_userInfo.iStage_max);
			EngineHost.Reset();
		}
	}
}
