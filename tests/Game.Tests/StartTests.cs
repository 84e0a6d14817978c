using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 13: the start as a new user against the server stand-in (started in-process): CDN, 10001,
	// bundles, sign-in, guest start, 10002 login, 10010, map; a second run continues as the same player.
	public class StartTests
	{
		static void RunStart(int nFrames)
		{
			MethodInfo main = Assembly.Load("Player").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			main.Invoke(null, new object[] { new[] { nFrames.ToString() } });
		}

		[Fact]
		public void NewUserReachesTheMapOnlineAndTheSecondRunIsTheSamePlayer()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				// The new user's first stage opens by itself once the map is up, so the run may end in the game.
				RunStart(2000);
				Assert.True(SingletonNotCreate<CSceneChageManager>.Instance.m_bMapSceneFirstStartOk);
				Assert.True(Singleton<MyInfo>.Instance.isOnline);
				Assert.Single(GameServer.PlayerStore.All());
				string strUid = (string)GameServer.PlayerStore.All()[0]["uid"];
				Assert.Equal(strUid, CFileManger.mcd_userInfo.strUser_no);
				Assert.Equal(77, CFileManger.Instance.listStageMapInfo.Count);
				Assert.True(File.Exists(Path.Combine(CPathManger.getBasePath(), "fStagePlay1K15.dat")));

				EngineHost.Reset();
				RunStart(1500);
				Assert.Equal("MapScene", Application.loadedLevelName);
				Assert.Single(GameServer.PlayerStore.All());
				Assert.Equal(strUid, CFileManger.mcd_userInfo.strUser_no);
			});
		}
	}
}
