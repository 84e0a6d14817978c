using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The mailbox, achievements, rankings and friends, online against the server stand-in.
	public class SocialTests
	{
		// A start with no commands: the new user's taps for nFrames frames.
		static void RunStart(int nFrames)
		{
			Program.Run(nFrames, new System.Collections.Generic.List<string>());
		}

		// A player signed up by a first start (a new user's first run goes on to stage 1 by itself), whose server
		// file seed then changes; the body goes on from there.
		static void AfterSignUp(System.Action<JsonObject> seed, System.Action<JsonObject> body)
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				RunStart(2000);
				EngineHost.Reset();
				JsonObject player = GameServer.PlayerStore.All()[0];
				seed(player);
				TestHost.Seed(player);
				body(player);
			});
		}

		// A returning player on the map (AfterSignUp's player's next start); the body goes on with its uid.
		static void OnTheMap(System.Action<JsonObject> seed, System.Action<string> body)
		{
			AfterSignUp(seed, player =>
			{
				RunStart(1500);
				Assert.Equal("MapScene", Application.loadedLevelName);
				body((string)player["uid"]);
			});
		}

		// A start on the next day (the server's day moved on).
		static void RunNextDay()
		{
			System.Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", "1");
			try
			{
				RunStart(1500);
			}
			finally
			{
				System.Environment.SetEnvironmentVariable("GAME_SERVER_DAYS", null);
			}
		}

		// A social player (jobs/social-newuser.txt: the title's Facebook button) with a friend kept by the server;
		// the body goes on from the player's next start. The sign-in stays in StatusManager and the session
		// stand-in (statics): fresh ones for the tests after.
		static void WithSocialPlayer(string strFriend, System.Action body)
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				GameServer.PlayerStore.Save(JsonNode.Parse(strFriend).AsObject());
				Program.Run(30, new System.Collections.Generic.List<string> { "wait TitleScene", "wait 900", "tap CFBLoginButton.OnClick", "wait MapScene", "wait 300" });
				EngineHost.Reset();
				try
				{
					body();
				}
				finally
				{
					TestHost.NewSdkSession();
				}
			});
		}

		// The map's way to stage 1's ready popup (the first press may open the last results' finish popup).
		static readonly string[] s_arrToStageReady = { "wait MapScene", "wait 60", "tap Map_StageButton_1 CMapStageButtonManager.OnPress true", "tap Map_StageButton_1 CMapStageButtonManager.OnPress false", "wait 60", "tap CPopupAchievementFinish.Click_CloseButton", "wait 60", "tap Map_StageButton_1 CMapStageButtonManager.OnPress true", "tap Map_StageButton_1 CMapStageButtonManager.OnPress false", "wait 60" };

		// The next day's login (the server's day moved on): the map is built after the login's reply, so the
		// start-up queue opens with the attendance popup, then the main event; the mail badge is the login's.
		[Fact]
		public void NextDaysLoginOpensTheStartUpQueueAndTheMailBadge()
		{
			AfterSignUp(p => { }, player =>
			{
				RunNextDay();
				player = GameServer.PlayerStore.All()[0];
				Assert.Equal(2, GameServer.Handlers.Num(player, "attendCount"));
				Assert.Equal(player["mail"].AsArray().Count.ToString(), SingletonNotCreate<CMapUIManager>.Instance.Text_MailCount.text);
				CPopupAttend attend = Object.FindObjectOfType<CPopupAttend>();
				Assert.NotNull(attend);
				attend.SendMessage("OnClickOkButton");
				EngineHost.Run(60);
				Assert.Null(Object.FindObjectOfType<CPopupAttend>());
				Assert.NotNull(Object.FindObjectOfType<CPopupMainEvent>());
			});
		}

		// A monthly package (seeded: the store stand-in never pays) gives the next day's items at its first
		// login; the start-up queue opens the monthly item reward after the day's popups.
		[Fact]
		public void MonthlyPackageOpensItsRewardInTheStartUpQueue()
		{
			AfterSignUp(p => p["monthlyPackage"] = JsonNode.Parse("{\"day\":1,\"days\":30,\"items\":[[501,3],[503,2]]}"), player =>
			{
				long nRuby = GameServer.Handlers.Num(player, "ruby");
				RunNextDay();
				player = GameServer.PlayerStore.All()[0];
				Assert.Equal(nRuby + 3, GameServer.Handlers.Num(player, "ruby"));
				Object.FindObjectOfType<CPopupAttend>().SendMessage("OnClickOkButton");
				EngineHost.Run(60);
				Object.FindObjectOfType<CPopupMainEvent>().SendMessage("Click_CloseButton");
				EngineHost.Run(120);
				Object.FindObjectOfType<CPopupKakaoRanking>().SendMessage("Click_CloseButton");
				EngineHost.Run(60);
				Assert.NotNull(Object.FindObjectOfType<CPopupEventItemReward>());
				Assert.Equal(2, CFileManger.Instance.m_nPackageDay);
			});
		}

		// A social player's first clear of stage 1 ranks it above a friend's score there (10011's rows): the
		// result's next opens the score boast before stage 2's ready popup; and the clear puts the player one
		// stage above that friend (10013's friend rows, the player's own among them): the level boast follows.
		[Fact]
		public void ClearAboveAFriendsScoreOpensTheBoastAfterTheResult()
		{
			WithSocialPlayer("{\"uid\":\"9001\",\"nick\":\"Friend\",\"mapMax\":1,\"stages\":{\"1\":{\"score\":100,\"star\":1,\"clearCount\":1}}}", () =>
			{
				// jobs/boast.txt's way to stage 1 from the map (its 10011 brings the rows), its guided tutorial to the clear
				System.Collections.Generic.List<string> listCommand = new System.Collections.Generic.List<string>(s_arrToStageReady);
				listCommand.AddRange(new[] { "tap CPopupReadyStage.OnStartClick", "wait GameScene", "wait 200" });
				Program.Run(30, listCommand);
				TestHost.PlayStageOneTutorial();
				TestHost.Run("tap CPopupResultClear.OnNextStartClick", "wait MapScene", "wait 120");
				Assert.NotNull(Object.FindObjectOfType<CPopupBoast>());
				Commands.Run("tap CPopupBoast.Click_ButtonClose");
				Commands.Run("wait 60");
				Assert.NotNull(Object.FindObjectOfType<CPopupBoast>());
				Assert.Equal("9001", SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo.strDB_Num);
			});
		}

		// A social player's friends: stage 1's ready popup opens the social popup on its invite tab, the account's
		// friends who don't play (the Facebook stand-in's people); the first one invited (10006, kept by the
		// server); the friend tab lists the server's friend rows, the friend and the player's own (rows: the
		// list's clones of its row template); back on the ready popup, the friend's score row opens their profile.
		[Fact]
		public void TheSocialPopupInvitesAFriendWhoDoesNotPlayAndListsTheFriends()
		{
			WithSocialPlayer("{\"uid\":\"9001\",\"nick\":\"Friend\",\"stages\":{\"1\":{\"score\":100,\"star\":1,\"clearCount\":1}}}", () =>
			{
				string strPeople = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.persistentDataPath), "facebook-people.txt");
				System.IO.File.WriteAllText(strPeople, "7000000001,Ann\n7000000002,Ben\n");
				System.Collections.Generic.List<string> listCommand = new System.Collections.Generic.List<string>(s_arrToStageReady);
				listCommand.AddRange(new[] { "tap CPopupReadyStage.Click_Request", "wait 60" });
				Program.Run(30, listCommand);
				System.IO.File.Delete(strPeople);
				Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<KaKaoSocialItem>(), i => i.name.EndsWith("(Clone)")).Length);
				TestHost.Run("tap m_PrefabSocialItem(Clone)#0 KaKaoSocialItem.Click_SendButton", "wait 60", "tap ReceiveItem.Click_ButtonOK", "wait 90");
				Assert.NotNull(GameServer.PlayerStore.All().Find(p => (string)p["uid"] != "9001")["invited"]["7000000001"]);
				Commands.Run("tap Popup_KaKaoSocial.Click_TabList");
				Commands.Run("wait 30");
				Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<KaKaoSocialItem>(), i => i.name.EndsWith("(Clone)")).Length);
				// the ready popup's row of the friend's score (10011) opens their profile
				TestHost.Run("tap Popup_KaKaoSocial.Click_CloseButton", "wait 60", "tap verticalScrollerFriend/itemPrefab(Clone) FriendInfo.Click_UserInfo", "wait 60");
				Assert.Equal("Friend", Object.FindObjectOfType<CPopupUserInfoManager>().m_TextName.text);
			});
		}

		// A social player's return: the map is built again when the title's login is done, its stage friend boards
		// from the server's rows (10004); a friend ahead has a board of their own, whose photo opens their profile
		// with its send-heart button.
		[Fact]
		public void AFriendsPhotoOnTheMapOpensTheirProfile()
		{
			WithSocialPlayer("{\"uid\":\"9001\",\"nick\":\"Friend\",\"mapMax\":3}", () =>
			{
				string strPhoto = "tap FriendBoards0/m_Offset0/Button_UserBoard(Clone) CMapFriendPhotoManager.OnPress ";
				Program.Run(30, new System.Collections.Generic.List<string> { "wait MapScene", "wait 200", "tap CTitleTouchManager.OnPress false", "wait 60", strPhoto + "true", strPhoto + "false", "wait 30" });
				CPopupUserInfoManager popup = Object.FindObjectOfType<CPopupUserInfoManager>();
				Assert.Equal("Friend", popup.m_TextName.text);
				Assert.True(popup.m_ObjHeartSendButton.activeSelf);
			});
		}

		// A return after 4 days (the last visit's time as the reminders stored it, moved back): the login asks
		// for the push reward, the server gives it and the title opens its popup.
		[Fact]
		public void AReturnAfterDaysAwayGivesThePushReward()
		{
			AfterSignUp(p => { }, player =>
			{
				long nNow = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
				CEncPlayerPreData.SetEncString("LocalPushTime", (nNow - 4 * 86400).ToString());
				long nHeart = GameServer.Handlers.Num(GameServer.PlayerStore.All()[0], "heart");
				RunStart(1500);
				Assert.NotNull(Object.FindObjectOfType<CPopupPushReward>());
				Assert.Equal(nHeart + 3, GameServer.Handlers.Num(GameServer.PlayerStore.All()[0], "heart"));
			});
		}

		// The hall of fame stage's clear (data/events.json): the next login gives its reward once and the start-up
		// queue opens the hall of fame popup.
		[Fact]
		public void TheHallOfFameStagesClearGivesItsRewardAndPopupAtTheNextLogin()
		{
			AfterSignUp(p => p["stages"]["33"] = JsonNode.Parse("{\"score\":5000,\"star\":3,\"clearCount\":1}"), player =>
			{
				long nRuby = GameServer.Handlers.Num(player, "ruby");
				RunStart(1500);
				Assert.NotNull(Object.FindObjectOfType<CPopupHellOfFrame>());
				Assert.Equal(nRuby + 30, GameServer.Handlers.Num(GameServer.PlayerStore.All()[0], "ruby"));
			});
		}

		// The ranking from the HUD (10019): the game tab lists the players; once the player's grade has changed
		// since (their score now above the other's), the ranking's next opening shows the my-grade popup first.
		[Fact]
		public void RankingListsThePlayersAndAChangedGradeOpensTheMyGradePopup()
		{
			OnTheMap(p => GameServer.PlayerStore.Save(JsonNode.Parse("{\"uid\":\"9001\",\"nick\":\"Friend\",\"stages\":{\"1\":{\"score\":100,\"star\":1,\"clearCount\":1}}}").AsObject()), strUid =>
			{
				SingletonNotCreate<CMapUIManager>.Instance.SendMessage("Click_RankingButton");
				EngineHost.Run(90);
				Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<CRankingListItem>(), i => i.name.EndsWith("(Clone)")).Length);
				Assert.Null(Object.FindObjectOfType<CPopupMyGrade>());
				// the friend tab lists its own rows: the game tab's panel, with its rows, hidden
				Object.FindObjectOfType<CPopupKakaoRanking>().SendMessage("Click_TabFriendButton");
				EngineHost.Run(90);
				Assert.All(Object.FindObjectsOfType<CRankingListItem>(), i => Assert.Equal(emListRankingType.FRIEND, i.m_EmListRankingType));
				Object.FindObjectOfType<CPopupKakaoRanking>().SendMessage("Click_CloseButton");
				EngineHost.Run(60);
				JsonObject player = GameServer.PlayerStore.Find(strUid);
				player["stages"] = JsonNode.Parse("{\"1\":{\"score\":90000,\"star\":1,\"clearCount\":1}}");
				GameServer.PlayerStore.Save(player);
				SingletonNotCreate<CMapUIManager>.Instance.SendMessage("Click_RankingButton");
				EngineHost.Run(90);
				Assert.NotNull(Object.FindObjectOfType<CPopupMyGrade>());
			});
		}

		// The local reminders through the push stand-in (Set_LocalPush, UnSet_LocalPush): a returning player's map
		// sets the return reminders again; a quit from the map (jobs/backkey-map.txt's Yes) with hearts missing
		// leaves the lives-full one, due once the two missing hearts are back (the login's refresh time, seconds).
		[Fact]
		public void TheMapSetsTheReturnRemindersAndAQuitWithHeartsMissingTheLivesFullOne()
		{
			AfterSignUp(p => p["heart"] = 3, player =>
			{
				System.Collections.Generic.List<string> listSet = TestHost.LogsDuring("[NMPush] SetLocalNotification", () =>
					Program.Run(30, new System.Collections.Generic.List<string> { "wait MapScene", "wait 300", "key Escape", "wait 60", "tap CExitManager.OnYesClick" }));
				Assert.Contains(listSet, s => s.Contains("ID_LocalPush_SaveFriend"));
				Assert.Contains(listSet, s => s.Contains("ID_LocalPush_LifeFull"));
				string strLifeFull = listSet.FindLast(s => s.Contains("ID_LocalPush_LifeFull"));
				long nDelay = long.Parse(System.Text.RegularExpressions.Regex.Match(strLifeFull, " in (\\d+)s").Groups[1].Value);
				Assert.InRange(nDelay, 1, 2 * CFileManger.mcd_userInfo.iHeart_refreshTime);
			});
		}

		// jobs/mail.txt, as a social player: the mailbox opens on its message tab (no messages: no rows), the gift tab
		// lists the welcome gifts.
		[Fact]
		public void MailboxListsTheWelcomeGiftsAndATakenGiftGoesToThePlayer()
		{
			WithSocialPlayer("{\"uid\":\"9001\",\"nick\":\"Friend\"}", () =>
			{
				string strUid = (string)GameServer.PlayerStore.All().Find(p => (string)p["uid"] != "9001")["uid"];
				Program.Run(30, new System.Collections.Generic.List<string> { "wait MapScene", "wait 60", "tap CMapUIManager.Click_MailButton", "wait 60" });
				Assert.Empty(Object.FindObjectsOfType<CMessageListItemManagerKakao>());
				TestHost.Run("tap CPopupMailManagerKakao.Click_GiftTab", "wait 30");
				CMessageListItemManagerKakao[] arrRow = Object.FindObjectsOfType<CMessageListItemManagerKakao>();
				Assert.Equal(2, arrRow.Length);
				Assert.Equal(2, SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count);
				long nRuby = CFileManger.mcd_userInfo.lUser_ruby;

				// The rubies' row (rows in the list's order): taken (10041), the server and the client both
				// count them, one row is left.
				int nRubyRow = SingletonNotCreate<CFileManger>.Instance.listGiftMail.FindIndex(m => m.iItem_Type == 501);
				arrRow[nRubyRow].SendMessage("Click_Button");
				EngineHost.Run(60);
				Assert.Equal(nRuby + 10, CFileManger.mcd_userInfo.lUser_ruby);
				Assert.Equal(nRuby + 10, GameServer.Handlers.Num(GameServer.PlayerStore.Find(strUid), "ruby"));
				Assert.Single(SingletonNotCreate<CFileManger>.Instance.listGiftMail);
				Assert.Single(Object.FindObjectsOfType<CMessageListItemManagerKakao>());
			});
		}

		[Fact]
		public void AnAchievementDoneGivesItsRewardOnceAsMail()
		{
			OnTheMap(p => { }, strUid =>
			{
				SingletonNotCreate<CMapUIManager>.Instance.SendMessage("Click_AchievementButton");
				EngineHost.Run(60);
				CListAchievementItem[] arrRow = Object.FindObjectsOfType<CListAchievementItem>();
				Assert.Equal(3, arrRow.Length);
				int nMail = GameServer.PlayerStore.Find(strUid)["mail"].AsArray().Count;

				// The daily visit is done: its reward goes to the mailbox, and the row is rewarded.
				CFileManger.mcd_KakaoAchievement visit = SingletonNotCreate<CFileManger>.Instance.m_ListKakaoAchievementDaily[0];
				Assert.Equal((int)emKakaoAchiRewardState.Done, visit.nAchi_Status);
				arrRow[0].SendMessage("OnClickReceive");
				EngineHost.Run(60);
				Assert.Equal((int)emKakaoAchiRewardState.Rewarded, visit.nAchi_Status);
				Assert.Equal(nMail + 1, GameServer.PlayerStore.Find(strUid)["mail"].AsArray().Count);

				// Taken again (a second tap the server refuses): nothing more.
				arrRow[0].SendMessage("OnClickReceive");
				EngineHost.Run(60);
				Assert.Equal(nMail + 1, GameServer.PlayerStore.Find(strUid)["mail"].AsArray().Count);

				// The main tab lists its own rows: the daily panel, with its rows, hidden.
				Object.FindObjectOfType<CPopupAchievement>().SendMessage("OnClickTabMain");
				EngineHost.Run(30);
				Assert.Equal(3, Object.FindObjectsOfType<CListAchievementItem>().Length);
			});
		}

		// A Facebook player with three friends who play (the Facebook stand-in's accounts beside it, players of the
		// server) asks them for a key at episode 3's ticket after the second boss's clear (10042: an ask in each one's
		// mailbox); each friend's answer on their own device (10041) sends a key back, and the asker's next start finds
		// the three in the ticket's places (the first friend, asked again and answering again, holds one place): the map
		// opens the ticket popup with its key, whose next opens the episode at its first stage.
		[Fact]
		public void FriendsAnswersToAnAskForAKeyFillTheTicket()
		{
			WithSocialPlayer("{\"uid\":\"9001\",\"nick\":\"Friend\",\"cid\":\"7000000001\"}", () =>
			{
				JsonObject me = GameServer.PlayerStore.All().Find(p => (string)p["uid"] != "9001");
				string strAccounts = TestHost.FacebookAccountsFile();
				string[] arrFriend = { "9001", "8002", "8003" };
				for (int i = 0; i < 3; i++)
				{
					GameServer.PlayerStore.Save(JsonNode.Parse("{\"uid\":\"" + arrFriend[i] + "\",\"nick\":\"Friend\",\"cid\":\"700000000" + (i + 1) + "\"}").AsObject());
					System.IO.File.AppendAllText(strAccounts, "friend-" + i + ",700000000" + (i + 1) + "\n");
				}
				TestHost.OnStage(me, 30);
				me["heart"] = 5;
				GameServer.PlayerStore.Save(me);
				Program.Run(60, new System.Collections.Generic.List<string> { "wait MapScene", "wait 300" });
				System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "17");
				EngineHost.Reset();
				TestHost.PlayBossToTheMap(30);
				System.Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", null);
				TestHost.Run("tap CPopupTicket.Click_ButtonRequest", "wait 90", "tap CPopupRequestKey.Click_FriendAllSend", "wait 90");
				JsonObject first = GameServer.PlayerStore.Find("9001");
				GameServer.Handlers.AddMail(first, "message", (string)me["uid"], (string)me["nick"], 515, 1);
				GameServer.PlayerStore.Save(first);
				foreach (string strFriend in new[] { "9001", "9001", "8002", "8003" })
				{
					JsonObject friend = GameServer.PlayerStore.Find(strFriend);
					JsonNode ask = System.Linq.Enumerable.First(friend["mail"].AsArray(), m => (int)m["item"] == 515);
					GameServer.Handlers.T10041(new System.Collections.Generic.Dictionary<string, string> { { "ids", ask["id"].ToString() } }, friend);
					GameServer.PlayerStore.Save(friend);
				}
				EngineHost.Reset();
				Program.Run(60, new System.Collections.Generic.List<string> { "wait MapScene", "wait 300" });
				CFileManger.mcd_EpisodeInfo ticket = CFileManger.Instance.mcd_episodeInfo;
				Assert.Equal(new[] { "7000000001", "7000000002", "7000000003" }, new[] { ticket.strTicketFriend1, ticket.strTicketFriend2, ticket.strTicketFriend3 });
				Assert.True(Object.FindObjectOfType<CPopupTicket>().m_ObjLargeKey.activeSelf);
				TestHost.Run("tap CPopupTicket.Click_ButtonNext", "wait 120", "tap CNewEpisodeManager.Click_ButtonOk", "wait 300", "tap CPopupAchievementFinish.Click_CloseButton", "wait 120");
				Assert.EndsWith("  31", Object.FindObjectOfType<CPopupReadyStage>().m_UITextLevelText.text);
			});
		}

		// The friend feed's claim (type 45) sends the number that the feed's status call was given, and its reward
		// (here with a dress index) joins the lottery log that an earlier start saved (kept while the log's upload,
		// the scene's m_bSendLog, is off).
		[Fact]
		public void FeedClaimSendsItsIssuedNumberAndKeepsTheLotteryLog()
		{
			TestHost.Fresh();
			using (OwnClassesTests.LocalWeb web = new OwnClassesTests.LocalWeb())
			{
				web.m_strGetAnswer = "{\"friendFeed\":1,\"friendFeedTime\":0,\"feedNo\":\"77\",\"reward\":[501,1]}";
				TestHost.GameServerCallManagers();
				SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog = false;
				TestHost.RunToEnd(Singleton<CDataManager>.Instance.SendFriendFeedToServer(true, 1));
				EngineHost.Reset();
				web.m_strGetAnswer = "{\"friendFeed\":1,\"friendFeedTime\":0,\"feedNo\":\"77\",\"reward\":[501,1,3]}";
				TestHost.GameServerCallManagers();
				SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog = false;
				TestHost.RunToEnd(Singleton<CDataManager>.Instance.SendFriendFeedToServer(false, 1));
				TestHost.RunToEnd(Singleton<CDataManager>.Instance.SendFriendFeedToServer(true, 1));
				Assert.Contains("&feed=0&feedNo=77&", System.Linq.Enumerable.Last(web.m_queuePosts));
			}
			SingletonNotCreate<CLogFileManager>.Instance.LoadItemLotteryInfoFile();
			Assert.Equal(2, SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Count);
		}
	}
}
