using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A stage played to its end inside the map scene, through the Player's finger and the
	// server stand-in; the rules the play rests on.
	public class PlayTests
	{
		const string DROP = "swipe 360 900 360 300";

		// Drops pieces (confirming the tips of stages 2-5) until done, at most nMax times.
		static bool DropUntil(Func<bool> done, int nMax)
		{
			for (int i = 0; i < nMax && !done(); i++)
				TestHost.Run(DROP, "wait 240", "tap CToastManager.OnClickOk");
			return done();
		}

		// A new user's stage 1 runs its guided tutorial (stage 1's data names tutorial 1), step by step to its
		// end, which clears the stage.
		[Fact]
		public void StageOneRunsItsGuidedTutorialToItsClearAndTheServerKeepsItsResult()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				// A new user: the map starts stage 1 by itself, inside the map scene; the tutorial's first step shows its
				// talk line and waits for its next button, the game's own touch off; the tips' OK button hidden, no tip shown.
				List<string> listEndLogs = TestHost.LogsDuring("[NMLog] SendGameLog 300/2", delegate
				{
					Program.Run(30, new List<string> { "wait GameScene", "wait 200" });
					Assert.Equal("MapScene", Application.loadedLevelName);
					Assert.Equal(CSceneChageManager.emSceneType.MapToGameScene, SingletonNotCreate<CSceneChageManager>.Instance.emType);
					CNewTutorialManager tutorial = SingletonNotCreate<CNewTutorialManager>.Instance;
					Assert.Equal("Tutorial 1, line 0 (placeholder).", tutorial.LabelTutorialEx.text);
					Assert.False(SingletonNotCreate<CGameManager>.Instance.canTouch);
					Assert.False(SingletonNotCreate<CToastManager>.Instance.m_labelNButton.transform.parent.gameObject.activeSelf);

					TestHost.PlayStageOneTutorial();
					Assert.Equal("Tutorial 1, line 15 (placeholder).", tutorial.LabelTutorialEx.text);
					Assert.True(tutorial.isEnd);
					// the talk line and the next button's caption go with the tutorial's UI, off the reward and result popups
					Assert.False(tutorial.LabelTutorialEx.gameObject.activeInHierarchy);
					Assert.False(tutorial.LabelTutorialNextButton.gameObject.activeInHierarchy);
					Assert.Equal(0, CEncPlayerPreData.GetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 1));
					Assert.NotNull(UnityEngine.Object.FindObjectOfType<CPopupTutorialReward>());
					TestHost.Run("tap CPopupTutorialReward.Click_OkButton", "wait 200");
				});
				Assert.NotNull(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultClear>());

				// 10013 carried the clear: the server keeps the score and stars and opens stage 2.
				JsonObject player = GameServer.PlayerStore.All()[0];
				JsonObject stage1 = player["stages"]["1"].AsObject();
				long nScore = (long)stage1["score"];
				Assert.True(nScore > 0);
				// the stars its score earns: one for each of stage 1's thresholds it reaches (the map row's star1-star3)
				JsonArray row = GameServer.ServerData.Read("stages")["map"][0].AsArray();
				Assert.Equal(new[] { 16, 17, 18 }.Count(i => nScore >= (long)row[i]), (long)stage1["star"]);
				Assert.Equal(2, (long)player["mapMax"]);
				// the game-end log carries the score the server keeps (play and bonus added)
				Assert.Contains(" PlayScore=" + nScore + " ", Assert.Single(listEndLogs));

				// The result closed to the map: none left. The map's build after a game closes it (CMapManager.SetMapCharacterPos),
				// and after a first clear the marker's move to stage 2 opens its ready popup, which closes it too: the fail
				// test below is the one that needs the map's close.
				TestHost.Run("tap CPopupResultClear.OnCloseClick", "wait MapScene", "wait 120");
				Assert.Null(UnityEngine.Object.FindObjectOfType<CPopupResultClear>());
			});
		}

		// A stage whose data names a tutorial popup (stage 16's "5,6") opens it at its start: its button steps
		// the pages, its close returns to play and keeps the pref, so the stage's next start (the retry) opens none.
		[Fact]
		public void StageTutorialPopupStepsItsPagesAndOpensOnlyUntilClosed()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				TestHost.Returning(p => TestHost.OnStage(p, 16));
				List<string> listStartLogs = TestHost.LogsDuring("[NMLog] SendGameLog 300/3", delegate
				{
					Program.Run(30, new List<string> { "wait MapScene", "wait 60", "tap Map_StageButton_16 CMapStageButtonManager.OnPress true",
						"tap Map_StageButton_16 CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupReadyStage.OnStartClick", "wait GameScene", "wait 200" });
				});
				// the popup's tutorial log record (CPopupTutorial.Init_Popup), sent
				Assert.Contains(" PlayStageNo=16", Assert.Single(listStartLogs));
				CPopupTutorial popup = UnityEngine.Object.FindObjectOfType<CPopupTutorial>();
				Assert.StartsWith("Connect 6~7 blocks!", popup.m_UITextDesc.text);
				TestHost.Run("tap CPopupTutorial.Click_Ok", "wait 90");
				Assert.StartsWith("Connect 8 or more blocks!", popup.m_UITextDesc.text);
				Assert.Equal("Play (placeholder)", popup.m_UITextButton.text);

				CGameManager game = SingletonNotCreate<CGameManager>.Instance;
				int nMoves = game.S_allBlockCount;
				TestHost.Run("tap CPopupTutorial.Click_CloseButton", "wait 200", DROP, "wait 300");
				Assert.Null(SingletonNotCreate<CMainSceneManager>.Instance.m_ObjPopupTutorial);
				Assert.Equal(nMoves - 1, game.S_allBlockCount);
				Assert.Equal(1, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyNewTutorial + "5_" + NMSession.GetInstance().GetPlayerID(), 0));

				// Left from the menu, the fail popup's retry starts it again: no popup.
				TestHost.Run("tap CUIButtonExit.OnClickMenu", "wait 60", "tap CUIButtonExit.OnClickExit", "wait 60", "tap CExitManager.OnYesClick", "wait 120",
					"tap CPopupResultFail.OnReStartClick", "wait 120", "tap CPopupAchievementFinish.Click_CloseButton", "wait 120", "tap CPopupReadyStage.OnStartClick", "wait 400");
				Assert.Equal(CSceneChageManager.emSceneType.GameToGameScene, SingletonNotCreate<CSceneChageManager>.Instance.emType);
				Assert.Null(UnityEngine.Object.FindObjectOfType<CPopupTutorial>());
			});
		}

		[Fact]
		public void MovesOutOffersAContinueWhoseCloseFailsAndRetryPlaysOnWithBoughtMoves()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				// Stage 1 as an ordinary stage, its moves nearly used; the pieces dropped where they start.
				PlayRulesTests.StartStageOne().S_allBlockCount = 0;
				Assert.True(DropUntil(() => UnityEngine.Object.FindObjectOfType<Popup_KaKaoRelay>() != null, 4));
				Assert.False(SingletonNotCreate<CGameManager>.Instance.canTouch);

				// Closing the offer ends the stage: the fail popup, no clear kept by the server.
				// (The player's rubies set on the server: its 10013 reply gives the client 30.)
				JsonObject player = GameServer.PlayerStore.All()[0];
				player["ruby"] = 30;
				GameServer.PlayerStore.Save(player);
				TestHost.Run("tap Popup_KaKaoRelay.Click_CloseButton", "wait 300");
				Assert.NotNull(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupResult.GetComponent<CPopupResultFail>());
				Assert.Null(GameServer.PlayerStore.All()[0]["stages"]["1"]);

				// Retry: stage ready in the game, a new game of the stage; out of moves again, the
				// continue bought with rubies gives the continue item's moves and play goes on.
				// The achievement done on the way (the server's achieveName) opens its finish popup first.
				TestHost.Run("tap CPopupResultFail.OnReStartClick", "wait 120", "tap CPopupAchievementFinish.Click_CloseButton", "wait 120", "tap CPopupReadyStage.OnStartClick", "wait 400", "touch 200 640", "wait 60");
				CGameManager game = SingletonNotCreate<CGameManager>.Instance;
				Assert.Equal(CSceneChageManager.emSceneType.GameToGameScene, SingletonNotCreate<CSceneChageManager>.Instance.emType);
				game.S_allBlockCount = 0;
				Assert.True(DropUntil(() => UnityEngine.Object.FindObjectOfType<Popup_KaKaoRelay>() != null, 4));
				CFileManger.mcd_userInfo.lUser_ruby = 30;
				TestHost.Run("tap Popup_KaKaoRelay.Click_RelayButton", "wait 30");
				Assert.Equal(1, game.nContinueGameCount);
				Assert.InRange(game.S_allBlockCount, 1, SingletonNotCreate<CFileManger>.Instance.mcd_itemmoveInfo.iContinueMove1_num);
				Assert.True(CFileManger.mcd_userInfo.lUser_ruby < 30);
				Assert.False(game.isGameOverClearLock);

				// A brush bought in play (none owned: its button's buy popup), then the game left from its menu (a fail):
				// the fail's 10013 keeps the continue (the server's first price, 6) and the brush (6), the HUD too.
				TestHost.Run("tap CUIButtonExit.OnClickItemColorChage", "wait 60", "tap CPopupItemBuy.Click_BuyButton", "wait 60",
					"tap CUIButtonExit.OnClickMenu", "wait 60", "tap CUIButtonExit.OnClickExit", "wait 60", "tap CExitManager.OnYesClick", "wait 120");
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<CPopupResultFail>());
				player = GameServer.PlayerStore.All()[0];
				Assert.Equal(18L, (long)player["ruby"]);
				Assert.Equal(1L, (long)player["items"]["2"]);
				Assert.Equal(18L, CFileManger.mcd_userInfo.lUser_ruby);

				// The fail closed to the map: the map's build after a game closes it (CMapManager.SetMapCharacterPos).
				TestHost.Run("tap CPopupResultFail.OnCloseClick", "wait MapScene", "wait 120");
				Assert.Null(UnityEngine.Object.FindObjectOfType<CPopupResultFail>());
			});
		}

		// The test bot job: the test build's web page starts a replay (the Player's tap stands in for its call);
		// the bot plays stage 3 by itself, with no finger, moving the pieces to where they match, to its clear.
		[Fact]
		public void TestBotPlaysStageThreeByItselfToItsClear()
		{
			TestHost.Fresh();
			TestHost.WithServer(delegate
			{
				TestHost.Returning(p => { p["mapMax"] = 3; p["mapCurrent"] = 3; });
				Program.Run(30, new List<string> { "wait MapScene", "wait 60", "tap Map_StageButton_3 CMapStageButtonManager.OnPress true",
					"tap Map_StageButton_3 CMapStageButtonManager.OnPress false", "wait 90", "tap CPopupReadyStage.OnStartClick", "wait GameScene", "wait 200",
					"tap CTBotManager.OnGetReplayInfo {\"runId\":\"1\",\"resultId\":\"1\",\"gameServer\":\"\",\"userNo\":\"1001\",\"playKey\":\"1\"}" });
				for (int i = 0; i < 10 && UnityEngine.Object.FindObjectOfType<CPopupResultClear>() == null; i++)
					TestHost.Run("wait 300", "tap CToastManager.OnClickOk");
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<CPopupResultClear>());
				Assert.True(SingletonNotCreate<CTBotManager>.Instance.m_bIsTBOTReplayStart);
			});
		}

		// A stage's layout from the game server (type 112) is the one the stage plays: kept as the current layout and
		// saved for the next start.
		[Fact]
		public void StageLayoutFromTheServerIsKeptAndSaved()
		{
			TestHost.Fresh();
			using (OwnClassesTests.LocalWeb web = new OwnClassesTests.LocalWeb())
			{
				web.m_strGetAnswer = "{\"stageInfo\":[1,20,3],\"mission\":[[6,7]]}";
				TestHost.GameServerCallManagers();
				TestHost.RunToEnd(Singleton<CDataManager>.Instance.setStagePlayToGameSever(1));
			}
			string strLayout = SimpleJSON.JSONNode.Parse("[1,20,3]").ToString();
			Assert.Equal(strLayout, CFileManger.Instance.mcd_stagePlay.strSyncstageinfo);
			CFileManger.Instance.mcd_stagePlay = null;
			Assert.True(CFileManger.Instance.LoadStagePlayFile(1));
			Assert.Equal(strLayout, CFileManger.Instance.mcd_stagePlay.strSyncstageinfo);
		}
	}
}
