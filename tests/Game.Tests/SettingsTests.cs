using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Settings, photo, prologue and story: the rules the jobs rest on.
	public class SettingsTests
	{
		// The game alarm switched off (the SDK's push consent, kept on the device) stays off at the next start;
		// delete account's Yes withdraws the account (10091), drops its Facebook account's line (facebook-accounts.txt: no
		// player holds it), goes to the title, and the next start is a new uid.
		// As a social player (the title's Facebook button): a local account has no delete button.
		[Fact]
		public void GameAlarmOffStaysOffAtTheNextStartAndDeleteAccountSignsUpANewPlayer()
		{
			TestHost.Fresh();
			TestHost.NewSdkSession();
			TestHost.WithServer(() =>
			{
				Program.Run(30, new List<string> { "wait TitleScene", "wait 900", "tap CFBLoginButton.OnClick", "wait MapScene", "wait 300",
					"wait 30", "tap CMainSceneManager.Create_PopupSetting", "wait 30", "tap Popup_KakaoSetting.Click_AlramButton", "wait 60" });
				string strUid = CFileManger.mcd_userInfo.strUser_no;
				string strFacebookID = StatusManager.Instance.FacebookID;
				string strAccounts = TestHost.FacebookAccountsFile();
				EngineHost.Reset();
				List<string> list = new List<string>(s_listReturning);
				list.AddRange(new[] { "tap CMainSceneManager.Create_PopupSetting", "wait 30",
					"tap Popup_KakaoSetting.Click_DeleteAccountButton", "wait 30", "tap KaKaoMessage.Click_ButtonYes", "wait 300" });
				Program.Run(30, list);
				Assert.False(CMainSceneManager.Instance.m_stSetup.bGamePush);
				Assert.Equal(1, (int)GameServer.PlayerStore.Find(strUid)["withdrawal"]);
				Assert.DoesNotContain(File.ReadAllLines(strAccounts), strLine => strLine.EndsWith("," + strFacebookID));
				Assert.Equal("TitleScene", Application.loadedLevelName);
				EngineHost.Reset();
				Program.Run(30, new List<string> { "wait MapScene", "wait 60", "tap CMapUIManager.Click_RankingButton", "wait 90" });
				Assert.Equal(2, GameServer.PlayerStore.All().Count);
				Assert.NotEqual(strUid, CFileManger.mcd_userInfo.strUser_no);
				// the withdrawn player is on neither tab of the new player's ranking (10019, 10017): its own row alone
				System.Func<string> row = () => Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<CRankingListItem>(), i => i.name.EndsWith("(Clone)"))).m_TextName.text;
				Assert.Equal("Player " + CFileManger.mcd_userInfo.strUser_no, row());
				TestHost.Run("tap CPopupKakaoRanking.Click_TabFriendButton", "wait 90");
				Assert.Equal("Player " + CFileManger.mcd_userInfo.strUser_no, row());
			});
		}

		static readonly List<string> s_listReturning = new List<string> { "wait MapScene", "wait 60", "tap CTitleTouchManager.OnPressTouch", "wait 30" };

		// A returning player (a first start signs up; a new user's map goes on to stage 1 by itself), then the commands.
		static void RunReturning(params string[] arrCommands)
		{
			Program.Run(60, new List<string> { "wait MapScene" });
			EngineHost.Reset();
			List<string> list = new List<string>(s_listReturning);
			list.AddRange(arrCommands);
			Program.Run(30, list);
		}

		// The settings job: Popup_Setting from the map's button; the alarm popup's close sends 10090, which the server
		// keeps, and the next start's login reads the kept value back over the prefs. A guest's popup hides the
		// messenger row: its close keeps the device's messenger flag (on by default).
		[Fact]
		public void AlarmSettingIsKeptByTheServerAndReadBackAtTheNextStart()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				RunReturning("tap CMapUIManager.Click_SettingButton", "wait 30", "tap Popup_KakaoSetting.Click_SetAlramButton", "wait 30",
					"tap CPopupAlram.Click_NightNoticeButton", "tap CPopupAlram.Click_CloseButton", "wait 60");
				Assert.NotNull(Object.FindObjectOfType<Popup_KakaoSetting>());
				Assert.Equal(0, (int)GameServer.PlayerStore.All()[0]["settings"]["allowNightNoticePush"]);
				Assert.True(CMainSceneManager.Instance.m_stSetup.bKaKaoMessage);
				PlayerPrefs.SetInt("SetupNightNoticePush", 1);
				PlayerPrefs.Save();
				EngineHost.Reset();
				Program.Run(30, new List<string>(s_listReturning));
				Assert.Equal(0, PlayerPrefs.GetInt("SetupNightNoticePush"));
				Assert.False(CMainSceneManager.Instance.m_stSetup.bNightNoticePush);
			});
		}

		// The prologue plays on the first start, before the title; the title touch after the login clears its
		// pref, so the second start goes straight to the title.
		[Fact]
		public void PrologueOnTheFirstStartOnly()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				List<string> listScenes = new List<string>();
				EngineHost.SceneLoading += listScenes.Add;
				Program.Run(30, new List<string>(s_listReturning));
				Assert.True(listScenes.IndexOf("PrologScene") >= 0 && listScenes.IndexOf("PrologScene") < listScenes.IndexOf("TitleScene"));
				EngineHost.Reset();
				listScenes.Clear();
				EngineHost.SceneLoading += listScenes.Add;
				Program.Run(30, new List<string> { "wait MapScene" });
				Assert.DoesNotContain("PrologScene", listScenes);
				Assert.Contains("TitleScene", listScenes);
			});
		}

		// Photo mode: the picture's save writes a PNG where the code saves it, and the first save earns the
		// reward popup (56).
		[Fact]
		public void PhotoSaveWritesAPngAndTheFirstSaveEarnsTheReward()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				RunReturning("tap CSnapShotButton.OnSnapShotClick", "wait SnapShotScene", "wait 10", "tap CSnapShotTutorialPage.PageComplete INITIATE",
					"tap CSnapShotSceneManager.OnCameraShutter", "wait 30", "tap CPopupSnapShot.Click_SaveButton", "wait 60");
				string strPng = CMainSceneManager.Instance.m_strSnapShotName;
				Assert.True(File.Exists(strPng));
				File.Delete(strPng);
				Assert.NotNull(Object.FindObjectOfType<CPopupSnapShotRewardManager>());
			});
		}

		// Photo mode's stickers: a placed sticker tapped again comes on top of the others; one taken away while edited (its
		// delete) and the shared picture's cancel (the rest) leave none on the screen.
		[Fact]
		public void PhotoStickerTappedComesOnTopAndRemovedOnesLeaveTheScreen()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				RunReturning("tap CSnapShotButton.OnSnapShotClick", "wait SnapShotScene", "wait 10", "tap CSnapShotTutorialPage.PageComplete INITIATE",
					"tap CSnapShotSceneManager.OnCameraShutter", "wait 30", "tap CPopupSnapShot.Click_DecorateButton", "wait 10",
					"tap CSnapShotSceneManager.OnStickerCategoryButton 1", "tap CSnapShotSceneManager.OnStickerButton 1 2", "tap CSnapShotSceneManager.OnEditConfirmButton",
					"tap CSnapShotSceneManager.OnStickerCategoryButton 1", "tap CSnapShotSceneManager.OnStickerButton 1 3", "tap CSnapShotSceneManager.OnEditConfirmButton",
					"tap CSnapShotSceneManager.OnSelectSticker StickerControl(Clone)_1_2", "tap CSnapShotSceneManager.OnEditConfirmButton", "wait 10");
				Assert.True(GameObject.Find("StickerControl(Clone)_1_2").GetComponent<CSnapShotStickerController>().Depth > GameObject.Find("StickerControl(Clone)_1_3").GetComponent<CSnapShotStickerController>().Depth);
				TestHost.Run("tap CSnapShotSceneManager.OnSelectSticker StickerControl(Clone)_1_3", "tap CSnapShotSceneManager.RemoveSticker StickerControl(Clone)_1_3",
					"tap CSnapShotSceneManager.OnShareButton", "wait 30", "tap CPopupSnapShot.Click_CancelButton", "wait 10");
				Assert.Empty(System.Array.FindAll(Object.FindObjectsOfType<CSnapShotStickerController>(), s => s.name.StartsWith("StickerControl(Clone)")));
			});
		}

		// Photo mode with no connection, the CDN having given Kevin, the default character, a bundle of his own: his
		// load fails once, with its notice, and is not tried again and again; the loading image goes.
		[Fact]
		public void PhotoModeOfflineTriesTheDefaultCharacterOnce()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				RunReturning();
				Singleton<MyInfo>.Instance.m_nCurrentSnapShotBundleVersion = new int[] { 0, 1, 1, 1 };
				System.Environment.SetEnvironmentVariable("GAME_WEB_BASE", null);
				List<string> listLogs = TestHost.LogsDuring("BundleData : bundle not on this device", () => TestHost.Run("tap CSnapShotButton.OnSnapShotClick", "wait SnapShotScene", "wait 60"));
				Assert.Single(listLogs);
				Assert.Null(GameObject.Find("_LoadingImage"));
			});
		}

		// The story book opens on the game's own way after a boss's clear (jobs/storybook.txt: the third boss opens
		// book 1), shows its first page's text, the button turns the pages to the end and closes it; a boss talk
		// shows its first line.
		[Fact]
		public void StoryBookPageAndTalkLineAreShown()
		{
			// a fixed seed, as the README's boss jobs run, so the swipes beat the boss
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				TestHost.Returning(player =>
				{
					TestHost.OnStage(player, 45);
					player["heart"] = 5;
				});
				TestHost.PlayBossToTheMap(45);
				Assert.Equal("Story book 1, page 1 (placeholder).", Object.FindObjectOfType<CPopupStoryBookManager>().m_UITextStoryBook.text);
				TestHost.Run("tap CPopupStoryBookManager.Click_Button", "wait 40", "tap CPopupStoryBookManager.Click_Button", "wait 5", "tap CPopupStoryBookManager.Click_Button", "wait 40");
				Assert.Null(Object.FindObjectOfType<CPopupStoryBookManager>());
				Commands.Run("tap CTalkManager.Start_Talk 40000");
				Commands.Run("wait 90");
				Assert.Equal("Boss talk 40000, line 1: the boss speaks (placeholder).", Object.FindObjectOfType<CTalkManager>().m_UITextBossTalk.text);
			});
			System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
		}

		// The in-game settings popup (from the game's menu, off during stage 1's guided tutorial: marked done here): a swipe
		// under the open menu moves nothing (its black box takes the finger); its control slider is kept in the prefs, and
		// its close sets the piece's control again, so the same short swipe down that rotated the piece (jobs/pause.txt's
		// 46 px) now drops it: a move spent.
		[Fact]
		public void InGameControlSliderChangesThePieceControl()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				CEncPlayerPreData.SetEncInt(CNewTutorialManager.KEY_IS_TUTORIAL_FIRST, 0);
				Program.Run(60, new List<string> { "wait MapScene", "wait 300", "tap CPopupAttend.OnClickOkButton", "wait 60", "tap CPopupMainEvent.Click_CloseButton",
					"wait 120", "tap CPopupKakaoRanking.Click_CloseButton", "wait 60", "tap Map_StageButton_1 CMapStageButtonManager.OnPress true",
					"tap Map_StageButton_1 CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupReadyStage.OnStartClick", "wait GameScene", "wait 200",
					"swipe 500 640 200 640", "wait 60" });
				float fBefore = SingletonNotCreate<CGameManager>.Instance.standardY;
				// a swipe under the open menu lands on its black box: the piece stays
				float fPieceX = SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].transform.position.x;
				TestHost.Run("tap CUIButtonExit.OnClickMenu", "wait 60", "swipe 250 640 350 640", "wait 60");
				Assert.Equal(fPieceX, SingletonNotCreate<CGameManager>.Instance.ListNewBlock[0].transform.position.x);
				TestHost.Run("tap CUIButtonExit.OnClickSetting", "wait 60",
					"tap _slider UnityEngine.UI.Slider.set_value 0.9", "tap Popup_KaKaoInGameSetting.OnCheck_Control", "tap Popup_KaKaoInGameSetting.Click_CloseButton", "wait 60");
				Assert.Equal(0.9f, PlayerPrefs.GetFloat("SetupControl"));
				Assert.True(SingletonNotCreate<CGameManager>.Instance.standardY < fBefore);
				int nMoves = SingletonNotCreate<CGameManager>.Instance.S_allBlockCount;
				TestHost.Run("tap CUIButtonExit.OnClickGameRetry", "wait 60", "swipe 360 900 360 854", "wait 300");
				Assert.Equal(nMoves - 1, SingletonNotCreate<CGameManager>.Instance.S_allBlockCount);
			});
		}
	}
}
