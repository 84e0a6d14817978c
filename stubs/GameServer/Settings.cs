// Stand-in for the game's server (see Server.cs): the player's settings (10090: push, notice and
// night-notice alarms, the messenger flag and the photo visibility, kept in the player's `settings`),
// the withdrawal flag (10091) and the photo-mode share log (56, with the share reward once).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// The five keys the client sends and reads back; a new player has every alarm on, the messenger
		// not blocked and the photo shown to all.
		static readonly string[] s_arrSettingKeys = { "messageBlocked", "allowGamePush", "allowNoticePush", "allowNightNoticePush", "pictureStatus" };

		static JsonObject Settings(JsonObject player)
		{
			JsonObject settings = player["settings"] as JsonObject;
			if (settings == null)
			{
				settings = new JsonObject();
				player["settings"] = settings;
			}
			foreach (string strKey in s_arrSettingKeys)
			{
				if (settings[strKey] == null)
					settings[strKey] = strKey == "messageBlocked" ? 0 : 1;
			}
			return settings;
		}

		// The settings as the login reply carries them (the same five keys, numbers).
		public static void AddSettings(JsonObject reply, JsonObject player)
		{
			if (player == null)
				return;
			JsonObject settings = Settings(player);
			foreach (string strKey in s_arrSettingKeys)
				reply[strKey] = (int)Num(settings, strKey);
		}

		public static JsonObject T10090(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			if (player == null)
				return reply;
			JsonObject settings = Settings(player);
			foreach (string strKey in s_arrSettingKeys)
				settings[strKey] = FieldInt(form, strKey, (int)Num(settings, strKey)) == 1 ? 1 : 0;
			AddSettings(reply, player);
			return reply;
		}

		public static JsonObject T10091(Dictionary<string, string> form, JsonObject player)
		{
			if (player != null)
				player["withdrawal"] = FieldInt(form, "withdrawalStatus") == 1 ? 1 : 0;
			return new JsonObject();
		}

		// The SNS log: rows [feedType, time]; a photo share (5) or save (6) earns the share reward
		// the first time (rewardType 1 with rewardItem [type, count]; 501 ruby, kept on the player).
		public static JsonObject T56(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject { ["feedSuccess"] = 1, ["rewardType"] = 0, ["rewardItem"] = new JsonArray(0, 0) };
			JsonArray arrFeed = JsonNode.Parse(Field(form, "feed", "[]")) as JsonArray;
			if (player == null || arrFeed == null)
				return reply;
			foreach (JsonNode row in arrFeed)
			{
				string strType = row is JsonArray ? row[0].ToString() : "";
				if ((strType == "5" || strType == "6") && Num(player, "snapshotReward") == 0)
				{
					player["snapshotReward"] = 1;
					player["ruby"] = Num(player, "ruby") + 5;
					reply["rewardType"] = 1;
					reply["rewardItem"] = new JsonArray(501, 5);
				}
			}
			return reply;
		}
	}
}
