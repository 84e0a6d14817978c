using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A boss stage starts (CGameManager.CorStart starts the boss) and its blocks hurt the boss; its
	// difficulty's gold stays spent after the clear.
	public class BossTests
	{
		[Fact]
		public void BossStageStartsItsBossFromTheStageDataAndBlocksHurtIt()
		{
			// the pieces' colours are drawn at random: a fixed seed, as the README's boss jobs run, so the swipes hit the boss
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				TestHost.Returning(p =>
				{
					p["mapMax"] = 15;
					p["mapCurrent"] = 15;
					p["heart"] = 5;
					p["gold"] = 1000;
				});
				TestHost.SeedRandom(17);
				Program.Run(60, new List<string> { "wait MapScene", "wait 60",
					"tap Map_StageButton_15 CMapStageButtonManager.OnPress true", "tap Map_StageButton_15 CMapStageButtonManager.OnPress false",
					"wait 60", "tap CPopupReadyStage.Click_BossDifficult 1", "wait GameScene", "wait 200" });
				// Stage 15's boss (40000: the shown boss) with its HP from the stage data; its opening talk holds play.
				CBossController boss = SingletonNotCreate<CBossController>.Instance;
				Assert.True(boss.isCreated);
				Assert.Equal(800, boss.S_maxHp);
				Assert.Equal(720, boss.S_hp);	// the bought difficulty (1) starts it weakened
				Assert.False(Singleton<CTalkManager>.Instance.m_bTalkEnd);
				Assert.False(SingletonNotCreate<CGameManager>.Instance.canTouch);
				Commands.Run("tap CTalkManager.Click_SkipButton");
				Commands.Run("wait 60");
				Assert.True(SingletonNotCreate<CGameManager>.Instance.canTouch);
				TestHost.PlayToTheClear(boss);
				Assert.True(boss.S_hp < 720);

				// Played to the clear: the harder difficulty's 300 gold stays spent (1000 - 300 + the clear's 100) on the
				// server and the HUD, and the map's current stage follows the clear.
				Assert.NotNull(Object.FindObjectOfType<CPopupResultClear>());
				JsonObject player = GameServer.PlayerStore.All()[0];
				Assert.Equal(800L, (long)player["gold"]);
				Assert.Equal(800L, CFileManger.mcd_userInfo.lUser_gold);
				Assert.Equal(16L, (long)player["mapCurrent"]);
			});
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}

		// The episode bought with rubies (jobs/episode2.txt): a player who opened episode 2 plays its boss, stage 30,
		// to the clear; on the map the episode's complete popup, its OK the ticket popup, opened now with rubies:
		// 10013's episode row, kept by the server with the rubies taken, and the new episode's popup.
		[Fact]
		public void EpisodeThreeIsBoughtWithRubiesAfterTheSecondBoss()
		{
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				TestHost.Returning(p =>
				{
					TestHost.OnStage(p, 30);
					p["ruby"] = 30;
				});
				TestHost.PlayBossToTheMap(30);
				TestHost.Run("tap CPopupTicket.Click_ButtonBuyOpen", "wait 100", "tap CPopupBuyEpisode.Click_BuyEpisodeButton", "wait 300");
				JsonObject player = GameServer.PlayerStore.All()[0];
				Assert.NotNull(player["episodes"]["3"]);
				Assert.Equal(20, (long)player["ruby"]);
				Assert.NotNull(Object.FindObjectOfType<CNewEpisodeManager>());
				// The buy reads the map's row after its new last stage: the last episode that a boss's clear offers, 6, is
				// whole on the map.
				Assert.Equal(15, SingletonNotCreate<CFileManger>.Instance.listStageMapInfo.FindAll(info => info.iEpisode_Number == 6).Count);
			});
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}

		// The ticket's timer (jobs/ticket-wait.txt, ticket-timer.txt): the clear of stage 30 meets episode 3 closed,
		// so the server keeps the end of its wait, a day on; with the popup closed, the map built again (log out and in) gets
		// the end back and opens nothing. The end in the player's file passed stands for the day gone by: the map built again
		// gets it, the next one opens the ticket run out, whose next opens the episode by the timer (method 3) on stage 31,
		// which the server opens too (the player file's mapMax).
		[Fact]
		public void TheTicketsWaitKeptByTheServerRunsOutAndItsNextOpensTheEpisode()
		{
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				TestHost.Returning(p => TestHost.OnStage(p, 30));
				TestHost.PlayBossToTheMap(30);
				JsonObject player = GameServer.PlayerStore.All()[0];
				Assert.InRange((long)player["openTime"] - GameServer.PlayerStore.Now(), 86000, 86400);
				string[] arrLogOutAndIn = { "tap CTitleTouchManager.OnPressTouch", "wait 30", "tap CMainSceneManager.Create_PopupSetting", "wait 30",
					"tap Popup_KakaoSetting.Click_LogOutButton", "wait TitleScene", "wait 120", "wait MapScene", "wait 300" };
				TestHost.Run("tap CPopupTicket.Click_ButtonClose", "wait 60");
				TestHost.Run(arrLogOutAndIn);
				Assert.Null(Object.FindObjectOfType<CPopupTicket>());
				Assert.Equal((long)player["openTime"], CFileManger.mcd_userInfo.lTicketTime);
				// read again: the log-ins stored the player since
				player = GameServer.PlayerStore.All()[0];
				player["openTime"] = GameServer.PlayerStore.Now() - 60;
				GameServer.PlayerStore.Save(player);
				TestHost.Run(arrLogOutAndIn);
				TestHost.Run(arrLogOutAndIn);
				Assert.Equal("00 : 00 : 00", Object.FindObjectOfType<CPopupTicket>().Get_LabelTime().text);
				TestHost.Run("tap CPopupTicket.Click_ButtonNext", "wait 120", "tap CNewEpisodeManager.Click_ButtonOk", "wait 300", "tap CPopupAchievementFinish.Click_CloseButton", "wait 120");
				player = GameServer.PlayerStore.All()[0];
				Assert.Equal("3", (string)player["episodes"]["3"]["method"]);
				Assert.Null(player["openTime"]);
				Assert.Equal(31L, (long)player["mapMax"]);
				Assert.EndsWith("  31", Object.FindObjectOfType<CPopupReadyStage>().m_UITextLevelText.text);
			});
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}
	}
}
