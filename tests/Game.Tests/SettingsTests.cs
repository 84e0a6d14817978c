// Settings, photo, prologue and story (issue 20): the rules the jobs rest on.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Xunit;

public class SettingsTests
{
	// 10090 keeps the five flags in the player's settings and answers them back (the client takes the
	// answer); the login reply carries them after a restart.
	[Fact]
	public void SettingsAreKeptByTheServerAndComeBackAtLogin()
	{
		JsonObject player = new JsonObject { ["uid"] = "1001" };
		Dictionary<string, string> form = new Dictionary<string, string> { { "messageBlocked", "0" }, { "allowGamePush", "1" }, { "allowNoticePush", "1" }, { "allowNightNoticePush", "0" }, { "pictureStatus", "0" } };
		JsonObject reply = GameServer.Handlers.T10090(form, player);
		Assert.Equal(0, (int)reply["allowNightNoticePush"]);
		Assert.Equal(0, (int)player["settings"]["pictureStatus"]);
		JsonObject login = new JsonObject();
		GameServer.Handlers.AddSettings(login, player);
		Assert.Equal(1, (int)login["allowNoticePush"]);
		Assert.Equal(0, (int)login["pictureStatus"]);
	}

	// A photo share earns the reward once (rewardType 1, then 0).
	[Fact]
	public void ShareRewardIsGivenOnce()
	{
		JsonObject player = new JsonObject { ["uid"] = "1001", ["ruby"] = 0 };
		Dictionary<string, string> form = new Dictionary<string, string> { { "feed", "[[\"5\",\"2026-01-01 00:00:00\"]]" } };
		Assert.Equal(1, (int)GameServer.Handlers.T56(form, player)["rewardType"]);
		Assert.Equal(0, (int)GameServer.Handlers.T56(form, player)["rewardType"]);
		Assert.Equal(5L, GameServer.Handlers.Num(player, "ruby"));
	}
}
