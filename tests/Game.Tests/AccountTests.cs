using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A Facebook account that another player holds, signed in with on this device (the title's
	// Facebook button, GAME_FACEBOOK_ACCOUNT): the SDK's NEED_UPDATE_CHANNEL_CONNECTION, 10102, the load or the
	// welcome-back popup.
	public class AccountTests
	{
		const string FACEBOOK_ID = "7000000037";
		const string HOLDER_PID = "HOLDER37";

		// The account's player on the server (stage 2 open, 100 gold) and in the SDK's list of accounts beside the
		// save; the body runs as a new device that signs in with that account. The list and the setting put back.
		static void WithAccountOfAnotherPlayer(Action body)
		{
			TestHost.Fresh();
			TestHost.NewSdkSession();
			string strAccounts = TestHost.FacebookAccountsFile();
			string strKept = File.Exists(strAccounts) ? File.ReadAllText(strAccounts) : null;
			TestHost.WithServer(() =>
			{
				GameServer.PlayerStore.Save(JsonNode.Parse("{\"uid\":\"1001\",\"pid\":\"" + HOLDER_PID + "\",\"cid\":\"" + FACEBOOK_ID + "\",\"nick\":\"Player 1001\",\"heart\":5,\"gold\":100,\"ruby\":3,\"mapMax\":2,\"mapCurrent\":2,\"items\":{\"0\":0,\"1\":0,\"2\":0,\"3\":0},\"stages\":{\"1\":{\"score\":3000,\"star\":2,\"clearCount\":1}},\"mail\":[],\"settings\":{}}").AsObject());
				File.AppendAllText(strAccounts, HOLDER_PID + "," + FACEBOOK_ID + "\n");
				Environment.SetEnvironmentVariable("GAME_FACEBOOK_ACCOUNT", FACEBOOK_ID);
				try
				{
					body();
				}
				finally
				{
					Environment.SetEnvironmentVariable("GAME_FACEBOOK_ACCOUNT", null);
					if (strKept == null)
						File.Delete(strAccounts);
					else
						File.WriteAllText(strAccounts, strKept);
					TestHost.NewSdkSession();
				}
			});
		}

		// A fresh device (jobs/facebook-load.txt): 10102 finds the account's player, the device has not played, so
		// the SDK's Load switches it to that player: its uid, no sign-up, its gold on the map.
		[Fact]
		public void FreshDeviceLoadsTheAccountsPlayer()
		{
			WithAccountOfAnotherPlayer(() =>
			{
				Program.Run(30, new List<string> { "wait TitleScene", "wait 800", "tap CFBLoginButton.OnClick", "wait MapScene", "wait 300" });
				Assert.Equal(HOLDER_PID, StatusManager.Instance.PlayerID);
				Assert.Equal(FACEBOOK_ID, StatusManager.Instance.FacebookID);
				Assert.Single(GameServer.PlayerStore.All());
				Assert.Equal("1001", CFileManger.mcd_userInfo.strUser_no);
				Assert.Equal("100", SingletonNotCreate<CMapUIManager>.Instance.Text_Gold.text);

				// The account's first device withdraws it (the SDK signed in as its player, as this one is since the Load), this
				// device keeps its SDK's ids: its next start signs up a new player.
				string strSession = Path.Combine(Application.persistentDataPath, "NMSession.txt");
				string strKept = File.ReadAllText(strSession);
				NMKakao.Unregister(null);
				File.WriteAllText(strSession, strKept);
				EngineHost.Reset();
				TestHost.NewSdkSession();
				Program.Run(30, new List<string> { "wait MapScene" });
				Assert.NotEqual("1001", CFileManger.mcd_userInfo.strUser_no);
			});
		}

		// A device with guest progress (the README's j37g: a first start stopped in stage 1, its result unsent): its last
		// channel is the guest's "", so the code loads the account at once, no 10102; the guest's result goes first, as
		// the guest's (its hearts on the server, not the holder's).
		[Fact]
		public void GuestWithProgressLoadsTheAccountAtOnceAndSendsItsResultAsTheGuests()
		{
			WithAccountOfAnotherPlayer(() =>
			{
				Program.Run(1500, new List<string>());
				string strGuest = CFileManger.mcd_userInfo.strUser_no;
				EngineHost.Reset();
				Program.Run(30, new List<string> { "wait TitleScene", "wait 800", "tap CFBLoginButton.OnClick", "wait MapScene", "wait 300" });
				Assert.Equal(HOLDER_PID, NMSession.GetInstance().GetPlayerID());
				Assert.Equal("1001", CFileManger.mcd_userInfo.strUser_no);
				Assert.Equal(4L, (long)GameServer.PlayerStore.Find(strGuest)["heart"]);
				Assert.Equal(5L, (long)GameServer.PlayerStore.Find("1001")["heart"]);
			});
		}

		// A device that last signed in with the account and has played (its prefs as such a start leaves them; its save
		// a player's at stage 3 with 250 gold, the SDK's sign-in then lost): the welcome-back popup shows the device's
		// numbers and the account's player's stage (10102's mapMax); Device, then the alert's OK, moves the account to
		// this device's player (the SDK's Update, then 10002: a sign-up that keeps the device's map and gold).
		[Fact]
		public void WelcomeBackDeviceChoiceMovesTheAccountToThisPlayer()
		{
			WithAccountOfAnotherPlayer(() =>
			{
				Program.Run(60, new List<string> { "wait MapScene" });
				JsonObject device = GameServer.PlayerStore.Find(CFileManger.mcd_userInfo.strUser_no);
				device["mapMax"] = 3;
				device["mapCurrent"] = 3;
				device["gold"] = 250;
				TestHost.Seed(device);
				EngineHost.Reset();
				Program.Run(60, new List<string> { "wait MapScene" });
				EngineHost.Reset();
				File.Delete(Path.Combine(Application.persistentDataPath, "NMSession.txt"));
				TestHost.NewSdkSession();
				CEncPlayerPreData.SetEncString("keyBeforLoginChFB", FACEBOOK_ID);
				CEncPlayerPreData.SetEncInt("ShowPrologNew", 0);
				CEncPlayerPreData.SetEncInt("PlayGameStartNew", 1);
				PlayerPrefs.Save();
				Program.Run(30, new List<string> { "wait TitleScene", "wait 800", "tap CFBLoginButton.OnClick", "wait 300" });
				CWelcomeManager welcome = UnityEngine.Object.FindObjectOfType<CWelcomeManager>();
				Assert.NotNull(welcome);
				Assert.Equal("2", welcome.m_UITextLevel2.text);
				// the device's column: its saved file's stage and gold and, from the popup's Start, the stages it has cleared
				Assert.Equal("3", welcome.m_UITextLevel1.text);
				Assert.Equal("250", welcome.m_UITextGold1.text);
				Assert.Equal("2", welcome.transform.Find("Label235").GetComponent<UnityEngine.UI.Text>().text);

				TestHost.Run("tap CWelcomeManager.Click_ButtonDevice", "wait 60", "tap KaKaoAlertMessage.Click_DownButton", "wait MapScene", "wait 300");
				Assert.NotEqual(HOLDER_PID, StatusManager.Instance.PlayerID);
				Assert.Equal(FACEBOOK_ID, StatusManager.Instance.FacebookID);
				Assert.Null(GameServer.PlayerStore.FindByPid(HOLDER_PID)["cid"]);
				JsonObject player = GameServer.PlayerStore.FindByPid(StatusManager.Instance.PlayerID);
				Assert.Equal(FACEBOOK_ID, (string)player["cid"]);
				Assert.Equal(3L, (long)player["mapMax"]);
				Assert.Equal("250", SingletonNotCreate<CMapUIManager>.Instance.Text_Gold.text);
			});
		}
	}
}
