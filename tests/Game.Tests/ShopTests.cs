using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The shop and lives.
	public class ShopTests
	{
		// The heart timer on the map from the start: a player short of hearts (a guest, then a social player)
		// sees a heart come back once the login's refresh time (hearts.json, 120 s) has passed, and the HUD counts down. Unlimited
		// hearts count down and run out.
		[Fact]
		public void ASpentHeartComesBackAfterTheRefreshTime()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				SignUpThen(p => { p["heart"] = 3; p["heartTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120; });
				Program.Run(60, new List<string> { "wait MapScene" });
				Assert.Equal(3, CFileManger.mcd_userInfo.iHeart);
				Assert.Equal(120, CFileManger.mcd_userInfo.iHeart_refreshTime);
				Commands.Run("wait 1800");
				Assert.Equal(3, CFileManger.mcd_userInfo.iHeart);
				Assert.Matches("^0[01]:[0-5][0-9]$", CMapUIManager.Instance.Text_HeartTime.text);
				Commands.Run("wait 1900");
				Assert.Equal(4, CFileManger.mcd_userInfo.iHeart);

				// A social player's too (the title's Facebook button): the title's login restarts the timer.
				TestHost.Fresh();
				TestHost.NewSdkSession();
				try
				{
					Program.Run(30, new List<string> { "wait TitleScene", "wait 900", "tap CFBLoginButton.OnClick", "wait MapScene", "wait 300" });
					JsonObject social = PlayerStore.Find(CFileManger.mcd_userInfo.strUser_no);
					social["heart"] = 2;
					social["heartTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120;
					TestHost.Seed(social);
					EngineHost.Reset();
					Program.Run(60, new List<string> { "wait MapScene" });
					Assert.True(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin);
					Assert.Equal(2, CFileManger.mcd_userInfo.iHeart);
					Commands.Run("wait 3700");
					Assert.Equal(3, CFileManger.mcd_userInfo.iHeart);
				}
				finally
				{
					TestHost.NewSdkSession();
				}

				CFileManger.mcd_userInfo.strHeart_unlimited = "20";
				CHeartManager.Instance.StartCheckTimes();
				Commands.Run("wait 630");
				Assert.Equal(0, CFileManger.mcd_userInfo.iHeart_unlimited);
			});
		}

		// The first start signs the player up on the server; the player's state is then changed as the
		// job's README line does, and the game starts again.
		static JsonObject SignUpThen(Action<JsonObject> change)
		{
			Program.Run(60, new List<string> { "wait MapScene" });
			JsonObject player = PlayerStore.All()[0];
			change(player);
			TestHost.Seed(player);
			EngineHost.Reset();
			return player;
		}

		// A heart bought with rubies from the shop's heart panel: the ruby spend goes out with 10013,
		// the server takes the list's price and adds the hearts, the HUD shows both.
		[Fact]
		public void AHeartIsBoughtWithRubies()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				JsonObject player = SignUpThen(p => { p["ruby"] = 5; p["heart"] = 0; p["heartTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120; });
				Program.Run(60, new List<string> { "wait MapScene", "wait 60", "tap CGameUITopManager.Click_Menu_HeartBar", "wait 60",
					"tap KaKaoHeartManager.Click_Buy", "wait 40", "tap KaKaoCheckBuyItem.Click_Buy", "wait 120" });
				player = PlayerStore.Find((string)player["uid"]);
				Assert.Equal(4, (long)player["ruby"]);
				Assert.Equal(1, (long)player["heart"]);
				Assert.Equal(4, CFileManger.mcd_userInfo.lUser_ruby);
				Assert.Equal("1", CMapUIManager.Instance.Text_HeartCount.text);
			});
		}

		// The server's file behind the phone's clock (4 hearts, the next due a minute ago, while the phone has refilled
		// it and shows 5): the mailbox keeps the phone's heart, as 10040 carries its purse, kept before the answer.
		[Fact]
		public void TheMailboxKeepsTheHeartThePhoneRefilled()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				JsonObject player = SignUpThen(p => { });
				Program.Run(60, new List<string> { "wait MapScene", "wait 60" });
				Assert.Equal(5, CFileManger.mcd_userInfo.iHeart);
				player = PlayerStore.Find((string)player["uid"]);
				player["heart"] = 4;
				player["heartTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60;
				PlayerStore.Save(player);
				TestHost.Run("tap CMapUIManager.Click_MailButton", "wait 60");
				Assert.Equal(5, CFileManger.mcd_userInfo.iHeart);
				Assert.Equal(5, (long)PlayerStore.Find((string)player["uid"])["heart"]);
			});
		}

		// A ruby pack: the store stand-in answers unpaid, the game shows its failure message and the
		// server's order stays ungranted, no rubies added. The shop opened on its ruby tab shows the
		// description button.
		[Fact]
		public void ARefusedStorePurchaseGrantsNothing()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				JsonObject player = BuyUnpaid("tap m_ObjListItem0 CashShopItemController.Click_ButtonBuy", "wait 40", "tap KaKaoCheckBuyItem.Click_Buy", "wait 90");
				Assert.Equal((long)player["ruby"], CFileManger.mcd_userInfo.lUser_ruby);
				Assert.True(CMainSceneManager.Instance.ObjectPopupShop.GetComponent<Popup_KaKaoShop>().m_ObjShopDesc.activeSelf);
			});
		}

		// A purchase from the ruby bar's shop through the store stand-in, unpaid: the game shows its failure
		// message and the server's order stays ungranted, its rubies unchanged. Returns the server's player.
		static JsonObject BuyUnpaid(params string[] arrCommands)
		{
			JsonObject player = SignUpThen(p => { });
			long nRuby = (long)player["ruby"];
			List<string> listCommands = new List<string> { "wait MapScene", "wait 60", "tap CGameUITopManager.Click_Menu_RubyBar", "wait 60" };
			listCommands.AddRange(arrCommands);
			Program.Run(60, listCommands);
			player = PlayerStore.Find((string)player["uid"]);
			Assert.NotNull(CMainSceneManager.Instance.ObjectPopupTextMessage);
			Assert.False((bool)player["orders"][0]["granted"]);
			Assert.Equal(nRuby, (long)player["ruby"]);
			return player;
		}

		// A heart from the ranking's game tab to a friend's row (the server's other players) is kept as
		// that friend's gift mail; with a daily limit of one friend, the next friend's heart opens the
		// limit popup and sends nothing.
		[Fact]
		public void AHeartFromARankingRowThenTheDailyLimit()
		{
			TestHost.Fresh();
			Environment.SetEnvironmentVariable("GAME_HEART_SEND_PER_DAY", "1");
			try
			{
				TestHost.WithServer(() =>
				{
					SignUpThen(p => { });
					JsonObject b = PlayerStore.Create("second-player");
					JsonObject c = PlayerStore.Create("third-player");
					Program.Run(60, new List<string> { "wait MapScene", "wait 60", "tap CMapUIManager.Click_RankingButton", "wait 90",
						"tap itemPrefab(Clone)#1 CRankingListItem.Select", "tap itemPrefab(Clone)#1 CRankingListItem.Click_SendHeartButton", "wait 60",
						"tap itemPrefab(Clone)#2 CRankingListItem.Select", "tap itemPrefab(Clone)#2 CRankingListItem.Click_SendHeartButton", "wait 60" });
					JsonArray mail = PlayerStore.Find((string)b["uid"])["mail"].AsArray();
					Assert.Single(mail);
					Assert.Equal(503, (int)mail[0]["item"]);
					Assert.DoesNotContain(PlayerStore.Find((string)c["uid"])["mail"]?.AsArray() ?? new JsonArray(), m => (int)m["item"] == 503);
					Assert.NotNull(CMainSceneManager.Instance.ObjectPopupDontSendHeart);
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_HEART_SEND_PER_DAY", null);
			}
		}

		// An event offer of the login's list bought through the store: unpaid, so the game shows its
		// failure message and the server's event order stays ungranted.
		[Fact]
		public void AnUnpaidEventOfferGrantsNothing()
		{
			TestHost.Fresh();
			TestHost.WithServer(() =>
			{
				JsonObject player = BuyUnpaid("tap Popup_KaKaoShop.Click_TabEvent", "wait 10", "tap itemPrefab(Clone)#0 CEventGoodListItem.Select", "wait 60",
					"tap CPopupDetailEvent.Click_BuyItemButton", "wait 90");
				Assert.True((bool)player["orders"][0]["event"]);
			});
		}
	}
}
