// Stand-in for the game's server (see Server.cs): achievements (data/achievements.json: daily and main
// rows, each counting one thing of the player's state, and the bonus for taking every daily one). Key
// kept: `achieveTaken` (code -> the day it was taken; a daily one counts only on its day). A reward
// taken goes to the player's mailbox as a gift.
// 10050 the lists, 10051 takes a reward (achieveType daily/main with achieveCode, or bonus).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		private static long Today()
		{
			return PlayerStore.Now() / 86400;
		}

		private static long AchieveCount(JsonObject player, string strCounter)
		{
			switch (strCounter)
			{
				case "login": return 1;
				case "stars": return StageSum(player, "star");
				case "clears": return StageSum(player, "clearCount");
				default: return Num(player, strCounter);
			}
		}

		private static bool AchieveTaken(JsonObject player, string strCode, bool bDaily)
		{
			JsonObject taken = player["achieveTaken"] as JsonObject;
			if (taken == null || taken[strCode] == null)
				return false;
			return !bDaily || Num(taken, strCode) == Today();
		}

		private static void SetAchieveTaken(JsonObject player, string strCode)
		{
			if (!(player["achieveTaken"] is JsonObject))
				player["achieveTaken"] = new JsonObject();
			player["achieveTaken"][strCode] = Today();
		}

		// 0 progress, 1 done (reward to take), 2 rewarded.
		private static int AchieveStatus(JsonObject player, JsonObject row, bool bDaily)
		{
			if (AchieveTaken(player, (string)row["code"], bDaily))
				return 2;
			return AchieveCount(player, (string)row["counter"]) >= Num(row, "max") ? 1 : 0;
		}

		// [code, title, description, now, max, status, item, count] per row.
		private static JsonArray AchieveRows(JsonObject player, string strKind, ref int nBadge)
		{
			JsonArray arr = new JsonArray();
			foreach (JsonNode node in ServerData.Read("achievements")[strKind].AsArray())
			{
				JsonObject row = node.AsObject();
				int nStatus = AchieveStatus(player, row, strKind == "daily");
				if (nStatus == 1)
					nBadge++;
				arr.Add(new JsonArray((string)row["code"], (string)row["title"], (string)row["desc"],
					Math.Min(AchieveCount(player, (string)row["counter"]), Num(row, "max")), Num(row, "max"), nStatus, Num(row, "item"), Num(row, "count")));
			}
			return arr;
		}

		// The achievement part of a reply: lists, bonus [status, item, count], seconds to the day's end, badge.
		private static JsonObject AchieveReply(JsonObject player, JsonObject reply, bool bLists)
		{
			int nBadge = 0;
			JsonArray arrDaily = AchieveRows(player, "daily", ref nBadge);
			JsonArray arrMain = AchieveRows(player, "main", ref nBadge);
			if (bLists)
			{
				reply["achieveDaily"] = arrDaily;
				reply["achieveMain"] = arrMain;
			}
			bool bAllDaily = true;
			foreach (JsonNode row in arrDaily)
				bAllDaily &= (int)row[5] == 2;
			JsonObject bonus = ServerData.Read("achievements")["bonus"].AsObject();
			int nBonus = AchieveTaken(player, "bonus", true) ? 2 : bAllDaily ? 1 : 0;
			reply["achieveBonus"] = new JsonArray(nBonus, Num(bonus, "item"), Num(bonus, "count"));
			reply["achieveTime"] = ((Today() + 1) * 86400 - PlayerStore.Now()).ToString();
			reply["achieveBadge"] = nBadge + (nBonus == 1 ? 1 : 0);
			reply["mailCount"] = MailCount(player);
			return SyncReply(player, reply);
		}

		// For a result reply (10013): the title of an achievement done since the last result
		// (achieveName, for the finish popup; key kept: `achieveAnnounced`) and the badge.
		public static JsonObject AchieveResultReply(JsonObject player, JsonObject reply)
		{
			if (!(player["achieveAnnounced"] is JsonObject))
				player["achieveAnnounced"] = new JsonObject();
			JsonObject announced = player["achieveAnnounced"].AsObject();
			int nBadge = 0;
			foreach (string strKind in new string[] { "daily", "main" })
			{
				foreach (JsonNode node in ServerData.Read("achievements")[strKind].AsArray())
				{
					JsonObject row = node.AsObject();
					string strKey = (string)row["code"] + (strKind == "daily" ? "@" + Today() : string.Empty);
					if (AchieveStatus(player, row, strKind == "daily") != 1)
						continue;
					nBadge++;
					if (announced[strKey] == null && string.IsNullOrEmpty((string)reply["achieveName"]))
					{
						announced[strKey] = true;
						reply["achieveName"] = (string)row["title"];
					}
				}
			}
			reply["achieveBadge"] = nBadge;
			return reply;
		}

		// 10050: the achievements.
		public static JsonObject T10050(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			return AchieveReply(player, new JsonObject(), true);
		}

		// 10051: takes a reward that is done and not yet taken; it goes to the mailbox.
		public static JsonObject T10051(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			string strType = Field(form, "achieveType");
			JsonNode data = ServerData.Read("achievements");
			if (strType == "bonus")
			{
				JsonObject reply = AchieveReply(player, new JsonObject(), false);
				if ((int)reply["achieveBonus"][0] == 1)
				{
					SetAchieveTaken(player, "bonus");
					AddMail(player, "gift", "0", "Achievement", (int)Num(data["bonus"].AsObject(), "item"), (int)Num(data["bonus"].AsObject(), "count"));
					Server.Log("achievement bonus taken by " + (string)player["uid"]);
				}
			}
			else if (strType == "daily" || strType == "main")
			{
				foreach (JsonNode node in data[strType].AsArray())
				{
					JsonObject row = node.AsObject();
					if ((string)row["code"] != Field(form, "achieveCode") || AchieveStatus(player, row, strType == "daily") != 1)
						continue;
					SetAchieveTaken(player, (string)row["code"]);
					AddMail(player, "gift", "0", "Achievement", (int)Num(row, "item"), (int)Num(row, "count"));
					Server.Log("achievement " + (string)row["code"] + " taken by " + (string)player["uid"]);
				}
			}
			return AchieveReply(player, new JsonObject(), false);
		}
	}
}
