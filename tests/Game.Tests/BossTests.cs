using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Issue 15: a boss stage starts (CGameManager.CorStart starts the boss) and its blocks hurt the boss.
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
				Program.Run(1500, new List<string>());
				JsonObject player = GameServer.PlayerStore.All()[0];
				player["mapMax"] = 15;
				player["mapCurrent"] = 15;
				player["heart"] = 5;
				GameServer.PlayerStore.Save(player);
				EngineHost.Reset();
				Program.Run(60, new List<string> { "wait MapScene" });
				EngineHost.Reset();
				Program.Run(60, new List<string> { "wait MapScene", "wait 60",
					"tap Map_StageButton_15 CMapStageButtonManager.OnPress true", "tap Map_StageButton_15 CMapStageButtonManager.OnPress false",
					"wait 60", "tap CPopupReadyStage.Click_BossDifficult 0", "wait GameScene", "wait 200" });
				// Stage 15's boss (40000: the shown boss) with its HP from the stage data; its opening talk holds play.
				CBossController boss = SingletonNotCreate<CBossController>.Instance;
				Assert.True(boss.isCreated);
				Assert.Equal(800, boss.S_maxHp);
				Assert.Equal(800, boss.S_hp);
				Assert.False(Singleton<CTalkManager>.Instance.m_bTalkEnd);
				Assert.False(SingletonNotCreate<CGameManager>.Instance.canTouch);
				Commands.Run("tap CTalkManager.Click_SkipButton");
				Commands.Run("wait 60");
				Assert.True(SingletonNotCreate<CGameManager>.Instance.canTouch);
				// pieces moved to the left wall (five), then to the right wall, and dropped there until one hurts the boss
				for (int i = 0; i < 10 && boss.S_hp == 800; i++)
					foreach (string strCommand in new[] { i < 5 ? "swipe 500 640 200 640" : "swipe 30 640 690 640", "wait 20", "swipe 360 900 360 300", "wait 300" })
						Commands.Run(strCommand);
				Assert.True(boss.S_hp < 800);
			});
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}
	}
}
