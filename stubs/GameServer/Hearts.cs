// Stand-in for the game's server: hearts between players (types 10042 and 10092). The friends are
// the other players this server keeps. A heart sent to a friend is kept as that friend's mail (a
// gift, item 503), an ask for hearts as a message (item 513), in the "mail" array of the
// receiver's state: {id, type ("gift"/"message"), from (the sender's uid), name, item, count, time}.
// A friend is given one heart a day, a player gives hearts to at most "sendPerDay" friends a day
// (data/hearts.json, or the setting GAME_HEART_SEND_PER_DAY), and a player who refuses hearts
// (10092 heartStatus 0) receives none. The friend rows, states, channel ids and the mail are Social.cs's
// and Mail.cs's.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// 10042: a heart, an ask for hearts (or keys) to friends; targetCid lists their channel ids.
		static JsonObject T10042(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			if (player == null)
				return reply;
			int nItem = FieldInt(form, "itemNo");
			string strTargets;
			form.TryGetValue("targetCid", out strTargets);
			Hearts.NewDay(player);
			foreach (string strCid in (strTargets ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				JsonObject friend = Hearts.FindByChannel(strCid);
				if (friend == null || (string)friend["uid"] == (string)player["uid"])
					continue;
				if (nItem == Hearts.GOODS_HEART)
				{
					long nState = FriendState(player, friend)[0];
					if (nState != Hearts.HEARTPOSSIBLE || Num(player, "heartSendPeople") >= Hearts.SendPerDay())
					{
						Server.Log("hearts: heart to " + strCid + " refused (state " + nState + ")");
						continue;
					}
					Hearts.Sent(player)[ChannelId(friend)] = PlayerStore.Now();
					player["heartSendPeople"] = Num(player, "heartSendPeople") + 1;
					AddMail(friend, "gift", (string)player["uid"], (string)player["nick"] ?? string.Empty, nItem, 1);
				}
				else
				{
					AddMail(friend, "message", (string)player["uid"], (string)player["nick"] ?? string.Empty, nItem, 1);
				}
				PlayerStore.Save(friend);
				Server.Log("hearts: item " + nItem + " from " + (string)player["uid"] + " kept as mail of " + (string)friend["uid"]);
			}
			reply["friend"] = FriendRows(player);
			reply["heartSendPeople"] = Num(player, "heartSendPeople");
			reply["heartTotalPeople"] = Hearts.SendPerDay();
			return reply;
		}

		// 10092: the player allows (1) or refuses (0) hearts from friends.
		static JsonObject T10092(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			if (player != null)
			{
				player["heartStatus"] = FieldInt(form, "heartStatus") == 0 ? 0 : 1;
				Server.Log("hearts: " + (string)player["uid"] + (FieldInt(form, "heartStatus") == 0 ? " refuses" : " allows") + " hearts from friends");
			}
			reply["heartStatus"] = player == null ? 1 : (int)player["heartStatus"];
			return reply;
		}
	}

	public static class Hearts
	{
		public const int GOODS_HEART = 503;
		public const int HEARTPOSSIBLE = 2;

		/// <summary>
		/// The login reply's heart keys (10002): receiving allowed (1) or refused (0), and the friends
		/// given a heart today out of the daily limit.
		/// </summary>
		public static void AddLoginKeys(JsonObject reply, JsonObject player)
		{
			NewDay(player);
			reply["heartStatus"] = player["heartStatus"] == null ? 1 : (int)player["heartStatus"];
			reply["heartSendPeople"] = Handlers.Num(player, "heartSendPeople");
			reply["heartTotalPeople"] = SendPerDay();
		}

		public static JsonObject FindByChannel(string strCid)
		{
			foreach (JsonObject other in PlayerStore.All())
			{
				if (Handlers.ChannelId(other) == strCid)
					return other;
			}
			return null;
		}

		internal static JsonObject Sent(JsonObject player)
		{
			JsonObject sent = player["heartSent"] as JsonObject;
			if (sent == null)
			{
				sent = new JsonObject();
				player["heartSent"] = sent;
			}
			return sent;
		}

		/// <summary>
		/// The daily count of friends given a heart starts again each day (UTC).
		/// </summary>
		internal static void NewDay(JsonObject player)
		{
			string strToday = DateTime.UtcNow.ToString("yyyy-MM-dd");
			if ((string)player["heartSendDay"] != strToday)
			{
				player["heartSendDay"] = strToday;
				player["heartSendPeople"] = 0;
			}
		}

		internal static int SendPerDay()
		{
			int nSetting;
			if (int.TryParse(Environment.GetEnvironmentVariable("GAME_HEART_SEND_PER_DAY"), out nSetting))
				return nSetting;
			JsonNode data = ServerData.Read("hearts");
			return data == null ? 0 : (int)data["sendPerDay"];
		}
	}
}
