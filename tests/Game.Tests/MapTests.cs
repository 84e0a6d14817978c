using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The world map with its stage states, and stage ready up to the start, against the server.
	public class MapTests
	{
		// A first start signs the player up (a new user's first stage starts by itself); the server then
		// records stage 1 cleared with 2 stars, stage 2 open, 30 rubies, and a friend with a better score.
		static void SignUpWithStageOneCleared()
		{
			TestHost.Returning(player =>
			{
				player["stages"] = new JsonObject { ["1"] = new JsonObject { ["score"] = 1200, ["star"] = 2, ["clearCount"] = 1 } };
				player["mapMax"] = 2;
				player["mapCurrent"] = 2;
				player["ruby"] = 30;
				JsonObject friend = (JsonObject)player.DeepClone();
				friend["uid"] = "9001";
				friend["pid"] = "friend";
				friend["nick"] = "Friend";
				friend["stages"] = new JsonObject { ["1"] = new JsonObject { ["score"] = 3400, ["star"] = 3, ["clearCount"] = 1 } };
				GameServer.PlayerStore.Save(friend);
			});
		}

		static CMapStageButtonManager Button(int nStage)
		{
			return GameObject.Find("Map_StageButton_" + nStage).GetComponent<CMapStageButtonManager>();
		}

		static string Star(CMapStageButtonManager button, int i)
		{
			return button.m_ObjMapStar[i].GetComponent<UISprite>().spriteName;
		}

		// The HUD's Google Play button: the map's first build signed in; a press signs out, the next signs in by hand
		// and opens the Google button panel (Call_J_O_GameCenterLogin reads the press's flag).
		[Fact]
		public void GooglePlayButtonSignsOutThenInByHandAndOpensItsPanel()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				TestHost.Returning(player => { });
				Program.Run(60, new List<string> { "wait MapScene", "wait 60" });
				CMapUIManager ui = SingletonNotCreate<CMapUIManager>.Instance;
				Assert.Equal("Sign out", ui.Text_GoogleButton.text);
				TestHost.Run("tap CMapUIManager.Click_GooglePlayButton", "wait 10");
				Assert.False(CMainSceneManager.Instance.m_bGameCenterLogin);
				Assert.Equal("Sign in", ui.Text_GoogleButton.text);
				TestHost.Run("tap CMapUIManager.Click_GooglePlayButton", "wait 60");
				Assert.True(CMainSceneManager.Instance.m_bGameCenterLogin);
				Assert.Equal("Sign out", ui.Text_GoogleButton.text);
				Assert.Equal(ui.m_vecGoogleOpen, ui.m_ObjGoogleButton.transform.localPosition);
			});
		}

		// A stage of the map with no data of its own (89, the boss at 90) opens its ready popup with the data the
		// server serves for its kind: a plain stage's, a boss's with the difficulties' gold. The map there is past
		// slice 17, where it puts up its sky effect.
		[Fact]
		public void StagesWithNoDataOfTheirOwnOpenTheirReadyPopupAsTheirKind()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				TestHost.Returning(player => TestHost.OnStage(player, 90));
				Program.Run(60, new List<string> { "wait MapScene", "wait 60", "tap Map_StageButton_89 CMapStageButtonManager.OnPress true",
					"tap Map_StageButton_89 CMapStageButtonManager.OnPress false", "wait 60" });
				Assert.NotNull(GameObject.Find("MapSkyEffect(Clone)"));
				// Stage 31's data under 89's own number: its mission count (22 blocks).
				Assert.Equal("22", Object.FindObjectOfType<CPopupReadyStage>().m_UITextMissionCount.text);
				TestHost.Run("tap CPopupReadyStage.OnCloseClick", "wait 60", "tap Map_StageButton_90 CMapStageButtonManager.OnPress true",
					"tap Map_StageButton_90 CMapStageButtonManager.OnPress false", "wait 60");
				Assert.NotNull(Object.FindObjectOfType<CPopupReadyStage>());
				Assert.Equal(300, SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem1);
			});
		}

		[Fact]
		public void MapShowsOpenStagesWithTheirStarsAndLockedOnesRefuseATap()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				SignUpWithStageOneCleared();
				Program.Run(60, new List<string> { "wait MapScene" });
				Assert.True(SingletonNotCreate<CMapManager>.Instance.ISCreateMap);
				// The marker stands on the current stage's button.
				Assert.Equal(2, CFileManger.mcd_userInfo.iStage_current);
				Assert.Equal(Button(2).transform.localPosition, Object.FindObjectOfType<CMapSelectCharacterManager>().transform.localPosition);
				Assert.Equal(new[] { "i_star", "i_star", "i_star_off" }, new[] { Star(Button(1), 0), Star(Button(1), 1), Star(Button(1), 2) });
				Assert.Equal("i_star_off", Star(Button(2), 0));
				Assert.NotEqual("b_stage_off", Button(2).m_ObjMapStageButton.GetComponent<UISprite>().spriteName);
				Assert.Equal("b_stage_off", Button(3).m_ObjMapStageButton.GetComponent<UISprite>().spriteName);
				Assert.False(Button(3).m_ObjMapStar[0].GetComponent<UISprite>().enabled);

				// A locked stage refuses a press and release; an open one opens stage ready.
				Commands.Run("tap Map_StageButton_3 CMapStageButtonManager.OnPress true");
				Commands.Run("tap Map_StageButton_3 CMapStageButtonManager.OnPress false");
				Commands.Run("wait 30");
				Assert.True(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null);
				Commands.Run("tap Map_StageButton_2 CMapStageButtonManager.OnPress true");
				Commands.Run("tap Map_StageButton_2 CMapStageButtonManager.OnPress false");
				Commands.Run("wait 30");
				Assert.True(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady != null);
				Assert.Equal(2, CFileManger.mcd_userInfo.iStage_current);
			});
		}

		// Stage 1's ready popup from the map, its booster bought.
		static readonly string[] s_arrBuyBooster = { "wait MapScene", "tap Map_StageButton_1 CMapStageButtonManager.OnPress true",
			"tap Map_StageButton_1 CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupReadyStage.OnBuyItemClick", "wait 30",
			"tap CPopupItemBuy.Click_BuyButton", "wait 60" };

		// Stage ready: stage 1's popup lists the friend's better score from 10011, the booster is bought
		// with rubies (the item list's price), start spends a heart and goes to the game; the next
		// login's 10013 carries the purchase and the server keeps the rubies spent, no booster left (the start used it).
		[Fact]
		public void StageReadyBuysTheBoosterAndStartSpendsAHeart()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				SignUpWithStageOneCleared();
				Program.Run(60, new List<string>(s_arrBuyBooster));
				List<CFileManger.mcd_StageInfoFriend> listFriend = SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend;
				Assert.Equal(new object[] { "Friend", 3400f, 1 }, new object[] { listFriend[0].strNick_Name, listFriend[0].fScore, listFriend[0].iRanking });
				Assert.Equal(24, CFileManger.mcd_userInfo.lUser_ruby);
				Assert.Equal(1, CFileManger.mcd_userInfo.iItem_block);
				int nHeart = CFileManger.mcd_userInfo.iHeart;
				Commands.Run("tap CPopupReadyStage.OnStartClick");
				Commands.Run("wait GameScene");
				Assert.NotNull(SingletonNotCreate<CGameManager>.Instance);
				Assert.Equal(nHeart - 1, CFileManger.mcd_userInfo.iHeart);
				EngineHost.Reset();

				Program.Run(60, new List<string> { "wait MapScene" });
				JsonObject player = GameServer.PlayerStore.Find(CFileManger.mcd_userInfo.strUser_no);
				Assert.Equal(new long[] { 24, 0 }, new[] { (long)player["ruby"], (long)player["items"]["0"] });
			});
		}

		// A booster bought and not played (stage ready closed) is the player's after the next start, whose login's
		// reply sets the device's count before 10013 carries the purchase: the server's item and the device's count 1.
		[Fact]
		public void StageReadyBoosterBoughtAndNotPlayedIsKeptAfterTheNextStart()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				SignUpWithStageOneCleared();
				Program.Run(60, new List<string>(s_arrBuyBooster) { "tap CPopupReadyStage.OnCloseClick", "wait 60" });
				EngineHost.Reset();

				Program.Run(60, new List<string> { "wait MapScene" });
				JsonObject player = GameServer.PlayerStore.Find(CFileManger.mcd_userInfo.strUser_no);
				Assert.Equal(new long[] { 24, 1, 1 }, new[] { (long)player["ruby"], (long)player["items"]["0"], CFileManger.mcd_userInfo.iItem_block });
			});
		}

		// No heart left (the next one due in 10 minutes, as jobs/nolives.txt's player): start opens the no-more-lives
		// popup and loads no game.
		[Fact]
		public void StartWithNoHeartOpensNoMoreLivesAndLoadsNoGame()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				TestHost.Returning(player => { player["heart"] = 0; player["heartTime"] = GameServer.PlayerStore.Now() + 600; });
				Program.Run(60, new List<string> { "wait MapScene", "wait 60", "tap Map_StageButton_1 CMapStageButtonManager.OnPress true",
					"tap Map_StageButton_1 CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupReadyStage.OnStartClick", "wait 300" });
				Assert.NotNull(Object.FindObjectOfType<CPopupNoMoreHeart>());
				Assert.Null(Object.FindObjectOfType<CGameManager>());
			});
		}
	}
}
