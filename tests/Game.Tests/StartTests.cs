using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The start as a new user against the server stand-in (started in-process): CDN, 10001,
	// bundles, sign-in, guest start, 10002 login, 10010, map; a second run continues as the same player.
	public class StartTests
	{
		[Fact]
		public void NewUserReachesTheMapOnlineAndTheSecondRunIsTheSamePlayer()
		{
			TestHost.Fresh();
			string strUid = null;
			int nHeart = 0;
			TestHost.WithServer(() =>
			{
				// The new user's first stage opens by itself once the map is up, so the run may end in the game.
				Program.Run(2000, new List<string>());
				Assert.True(SingletonNotCreate<CSceneChageManager>.Instance.m_bMapSceneFirstStartOk);
				Assert.True(Singleton<MyInfo>.Instance.isOnline);
				Assert.Single(GameServer.PlayerStore.All());
				strUid = (string)GameServer.PlayerStore.All()[0]["uid"];
				Assert.Equal(strUid, CFileManger.mcd_userInfo.strUser_no);
				// The SDK's sign-in through the login code (CLoginGlobal.corSignIn_DraveLio): its ids kept in the prefs.
				Assert.True(SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk);
				Assert.True(SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin);
				Assert.False(string.IsNullOrEmpty(StatusManager.Instance.PlayerID));
				Assert.Equal(StatusManager.Instance.PlayerID, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, ""));
				Assert.Equal(StatusManager.Instance.GameToken, CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, ""));
				Assert.Equal(90, CFileManger.Instance.listStageMapInfo.Count);
				Assert.True(File.Exists(Path.Combine(CPathManger.getBasePath(), "fStagePlay1K15.dat")));

				EngineHost.Reset();
				Program.Run(1500, new List<string>());
				Assert.Equal("MapScene", Application.loadedLevelName);
				Assert.Single(GameServer.PlayerStore.All());
				Assert.Equal(strUid, CFileManger.mcd_userInfo.strUser_no);
				nHeart = CFileManger.mcd_userInfo.iHeart;
			});

			// With no connection (no GAME_WEB_BASE) the SDK's sign-in fails as well: the player goes offline by
			// the code's own path and plays from the save on the map, where a stage opens.
			Program.Run(600, new List<string>());
			Assert.Equal("MapScene", Application.loadedLevelName);
			Assert.False(Singleton<MyInfo>.Instance.isOnline);
			Assert.Equal(strUid, CFileManger.mcd_userInfo.strUser_no);
			Assert.Equal(nHeart, CFileManger.mcd_userInfo.iHeart);
			Commands.Run("tap Map_StageButton_1 CMapStageButtonManager.OnPress true");
			Commands.Run("tap Map_StageButton_1 CMapStageButtonManager.OnPress false");
			Commands.Run("wait 60");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<CPopupReadyStage>());
			// offline, the shop's ruby pack opens the offline notice
			TestHost.Run("tap CGameUITopManager.Click_Menu_RubyBar", "wait 60", "tap m_ObjListItem0 CashShopItemController.Click_ButtonBuy", "wait 60");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<CPopupOffline>());

			// A new user with no connection stays at the connection alert, which shows Retry alone (the new
			// user's taps press no hidden button); Retry fails again, close opens the exit popup.
			TestHost.Fresh();
			Program.Run(600, new List<string>());
			KaKaoAlertMessage alert = UnityEngine.Object.FindObjectOfType<KaKaoAlertMessage>();
			Assert.False(alert.m_ButtonDown.activeSelf);
			Commands.Run("tap KaKaoAlertMessage.Click_UpButton");
			Commands.Run("wait 120");
			Assert.False(UnityEngine.Object.FindObjectOfType<KaKaoAlertMessage>().m_ButtonDown.activeSelf);
			Commands.Run("tap KaKaoAlertMessage.Click_CloseButton");
			Commands.Run("wait 30");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<CExitManager>());
		}

		// The title's touch screen is hidden until the login shows it; a tap before then finds nothing to
		// answer it, throws nothing and does not move to the map.
		[Fact]
		public void TheTitlesTouchBeforeTheLoginAnswersNothing()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				Program.Run(60, new List<string> { "wait 68", "tap CNewPrologManager.Click_SkipButton Button_Skip", "wait TitleScene" });
				List<string> listLogs = TestHost.LogsDuring("", () => TestHost.Run("tap CTitleTouchManager.OnPressTouch", "wait 30"));
				Assert.Null(UnityEngine.Object.FindObjectOfType<CTitleTouchManager>());
				Assert.DoesNotContain(listLogs, strLog => strLog.Contains("Exception"));
				Assert.False(Singleton<MyInfo>.Instance.m_bTitleTouch);
			});
		}
	}
}
