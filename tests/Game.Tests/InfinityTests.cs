using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Endless mode from the map against the server stand-in (in-process): the button (10111), an item
	// bought with rubies (10023), two runs to their results (10113).
	public class InfinityTests
	{
		static JsonObject Player()
		{
			return GameServer.PlayerStore.All()[0];
		}

		static void Do(params string[] arrCommands)
		{
			foreach (string strCommand in arrCommands)
				Assert.True(Commands.Run(strCommand), strCommand);
		}

		[Fact]
		public void TheEndlessButtonPlaysTwoRunsToTheirResultsAndTheServerKeepsTheBest()
		{
			TestHost.Fresh();
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			TestHost.WithServer(() =>
			{
				// A returning player whose state holds what clearing stages 1-5 left.
				TestHost.Returning(player =>
				{
					player["mapMax"] = 6;
					player["heart"] = 5;
					player["gold"] = 1000;
					player["ruby"] = 10;
				});
				Program.Run(0, new List<string> { "wait MapScene", "wait 60" });
				CMainSceneManager main = SingletonNotCreate<CMainSceneManager>.Instance;

				// Back on the map after stage 5's first clear, the opening popup shows instead of stage ready.
				SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity = true;
				main.Show_PopupStageReady(5, true, false);
				EngineHost.Run(180);
				Assert.NotNull(main.ObjectPopupOpenInfinity);
				Assert.True(SingletonNotCreate<CMapUIManager>.Instance.Button_Infinity.gameObject.activeSelf);
				Do("tap CPopupOpenInfinity.Click_OkButton", "wait 60");
				Assert.Null(main.ObjectPopupOpenInfinity);

				Do("tap CMapUIManager.Click_InfinityButton", "wait 60");
				Assert.NotNull(main.ObjectPopupInfinityReady);
				// A one-ton with rubies (10023): the server takes 5 and keeps it as the player's own.
				Do("tap CPopupInfinityReady.Click_BuyRubyItem 161", "wait 30", "tap CPopupBuyInfinityItem.Click_BuyButton", "wait 90");
				Assert.Equal(5L, (long)Player()["ruby"]);
				Assert.Equal(1L, (long)Player()["items"]["5"]);

				Do("tap CPopupInfinityReady.Click_BuySlot2", "tap CPopupInfinityReady.Click_StartButton", "wait InfinityScene");
				// The start (10112) answers the hearts the phone sent; the phone takes the run's heart itself.
				Assert.Equal(4, CFileManger.mcd_userInfo.iHeart);
				Assert.True(EngineHost.RunUntil(() => main.ObjectPopupInfinityResult != null, 20000));
				long lFirst = CInBlockGame.Instance.m_Record.m_Point;
				Assert.True(lFirst > 0);
				Assert.Equal(lFirst, (long)Player()["indunScore"]);

				Do("tap CPopupInfinityResult.Click_ReStartButton", "wait 60", "tap CPopupInfinityReady.Click_StartButton", "wait InfinityScene2",
					"wait 300", "tap CInBlockGuiManager.Click_PauseButton", "wait 30", "tap CInfinityPause.Click_ExitButton", "wait 900");
				Assert.Equal("InfinityScene2", Application.loadedLevelName);
				Assert.NotNull(main.ObjectPopupInfinityResult);
				long lSecond = CInBlockGame.Instance.m_Record.m_Point;
				Assert.True(lSecond < lFirst);
				Assert.Equal(lFirst, (long)Player()["indunScore"]);
				Assert.Equal(lFirst + lSecond, (long)Player()["indunTotalScore"]);
				Assert.Equal(2L, (long)Player()["indunPlayCount"]);

				Do("tap CPopupInfinityResult.Click_CloseButton", "wait MapScene");
				Assert.Equal("MapScene", Application.loadedLevelName);
			});
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}
	}
}
