using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The items in play from their buttons, and the rules play rests on (moves, mission count,
	// matches and chains, the combo bomb's mana), as a new user's stage 1 plays them.
	public class PlayRulesTests
	{
		// Stage 1 as an ordinary stage (its tutorial marked done), play started by a touch (a turn).
		internal static CGameManager StartStageOne()
		{
			CEncPlayerPreData.SetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 0);
			Program.Run(30, new List<string> { "wait GameScene", "wait 200", "touch 200 640", "wait 60" });
			return SingletonNotCreate<CGameManager>.Instance;
		}

		// Runs the body with the server's stage data changed: stage 1's pieces in two colours (the third's rate, stageInfo[59],
		// 0) and a mission of 100 blocks (stageInfo[12]), so that play goes on; stages.json's data again after.
		static void WithTwoColourStageOne(Action body)
		{
			Dictionary<string, JsonNode> dicCache = (Dictionary<string, JsonNode>)typeof(GameServer.ServerData).GetField("s_dicCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			JsonNode stages = GameServer.ServerData.Read("stages");
			JsonNode saved = dicCache["stages"];
			stages["stages"][0]["stageInfo"][12] = 100;
			stages["stages"][0]["stageInfo"][59] = 0;
			dicCache["stages"] = stages;
			try
			{
				body();
			}
			finally
			{
				dicCache["stages"] = saved;
			}
		}

		[Fact]
		public void DropsCountMovesDownAndTheHammerFromItsButtonPopsBlocksTowardTheMission()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				CGameManager game = StartStageOne();
				CUIButtonExit buttons = SingletonNotCreate<CUIButtonExit>.Instance;
				Assert.Equal(new[] { emMissonType.emMissonType_allBlockDestory }, Array.FindAll(game.missonTypes, t => t != emMissonType.emMissonType_Empty));

				// Each drop spends one move; the pieces pop nothing. The first, turned, dropped where it starts; the next,
				// unturned, moved one column right: it lands there, its right column on the board's bottom row (y -3.24), and
				// the next piece comes within a few dozen frames, the next-piece box (CGameManager.traMiniZone) being out of
				// the board's columns.
				int nMoves = game.S_allBlockCount;
				TestHost.Run("swipe 360 900 360 300", "wait 240");
				List<CBlock> listMoved = new List<CBlock>(game.ListNewBlock);
				float fX = listMoved[0].transform.position.x;
				TestHost.Run("swipe 200 640 300 640", "wait 20", "swipe 360 900 360 300", "wait 60");
				Assert.Equal(fX + 0.72f, listMoved[0].transform.position.x, 2);
				Assert.Equal(-3.24f, listMoved[2].transform.position.y, 2);
				Assert.All(listMoved, b => Assert.Equal("block", b.tag));
				Assert.Equal(4, game.ListNewBlock.Count);
				Assert.All(listMoved, b => Assert.DoesNotContain(b, game.ListNewBlock));
				Assert.Equal(nMoves - 2, game.S_allBlockCount);
				Assert.Equal(0, game.numExplosionTotalBlocks);

				// The clear item's button with none does nothing (it has no buy popup).
				CFileManger.mcd_userInfo.iItem_Disjoint = 0;
				TestHost.Run("tap CUIButtonExit.OnClickItemClear", "wait 30");
				Assert.Equal(emUseItem.emUseItemNone, buttons.currentItem);

				// The hammer's button aims it and its OK uses it: one spent, its blocks pop in chains, each
				// counted toward the mission; enough of them clear the stage.
				CFileManger.mcd_userInfo.iItem_Hammer = 3;
				TestHost.Run("tap CUIButtonExit.OnClickHammer", "wait 30");
				Assert.Equal(emUseItem.emUseItemHammer, buttons.currentItem);
				TestHost.Run("tap CUIButtonExit.OnClickUseOk", "wait 300");
				Assert.Equal("152,", buttons.m_strUsingItem);
				Assert.True(game.S_numCurrectCombo > 1);
				Assert.True(game.numExplosionTotalBlocks >= MyGameInfo.mcd_playInfo.S_nCloseTotalDelete);
				Assert.True(game.isClear);
			});
		}

		// A stage whose pieces take two colours: the helper's colour choice (CAIManager, on from the first piece) pairs
		// them with no third colour to turn to, and each drop still brings a new piece of four, nothing thrown.
		[Fact]
		public void PiecesOfTwoColoursKeepComingDropAfterDrop()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				WithTwoColourStageOne(delegate
				{
					TestHost.SeedRandom(17);
					CGameManager game = StartStageOne();
					Assert.Equal(new[] { 30, 30, 0 }, new[] { MyGameInfo.mcd_playInfo.npNextBlockRate[0], MyGameInfo.mcd_playInfo.npNextBlockRate[1], MyGameInfo.mcd_playInfo.npNextBlockRate[2] });
					List<string> listLogs = TestHost.LogsDuring("", delegate
					{
						for (int i = 0; i < 6; i++)
						{
							List<CBlock> listDropped = new List<CBlock>(game.ListNewBlock);
							TestHost.Run("swipe 360 900 360 300", "wait 240");
							Assert.Equal(4, game.ListNewBlock.Count);
							Assert.Equal(4, game.ListNextBlock.Count);
							Assert.All(listDropped, b => Assert.DoesNotContain(b, game.ListNewBlock));
						}
					});
					Assert.False(game.isClear);
					Assert.DoesNotContain(listLogs, strLog => strLog.Contains("Exception"));
				});
			});
			Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}

		[Fact]
		public void ComboBombManaGathersFromTheSecondEpisodeAndAFullMeterStoresOneBomb()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				StartStageOne();
				ComboBomManager bomb = Singleton<ComboBomManager>.Instance;
				CStageManger stage = SingletonNotCreate<CStageManger>.Instance;

				// Episode 1 gathers none.
				bomb.setComboBomCount(emBlockColors.emBlockColors_RED);
				Assert.Equal(0f, bomb.S_fCurrectComboBomEnager);

				// From episode 2: a colour block gives 1, one past Back 3; at 50 a bomb is stored and the
				// overflow kept (49 + 3 = 52: one bomb, 2 left), its button shown.
				stage.m_NowEpNum = 2;
				bomb.setComboBomCount(emBlockColors.emBlockColors_RED);
				Assert.Equal(1f, bomb.S_fCurrectComboBomEnager);
				bomb.S_fCurrectComboBomEnager = 49f;
				bomb.setComboBomCount(emBlockColors.emBlockColors_Brick);
				Assert.Equal(1, bomb.m_nComboBomCount);
				Assert.Equal(2f, bomb.S_fCurrectComboBomEnager);
				Assert.True(bomb.m_objButton_P.activeSelf);

				// A stored bomb stops the meter.
				bomb.setComboBomCount(emBlockColors.emBlockColors_Brick);
				Assert.Equal(2f, bomb.S_fCurrectComboBomEnager);
			});
		}
	}
}
