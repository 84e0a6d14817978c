// Stand-in for the game's server: hearts between players (types 10042 and 10092). The friends are
// the other players this server keeps. A heart sent to a friend is kept as that friend's mail (a
// gift, item 503), an ask for hearts as a message (item 513), in the "mail" array of the
// receiver's state: {id, type ("gift"/"message"), from (the sender's uid), name, item, count, time}.
// A friend is given one heart a day, a player gives hearts to at most "sendPerDay" friends a day
// (data/hearts.json), and a player who refuses hearts (10092 heartStatus 0) receives none.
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
			int nItem = Shop.Int(form, "itemNo");
			string strTargets;
			form.TryGetValue("targetCid", out strTargets);
			Hearts.NewDay(player);
			foreach (string strCid in (strTargets ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				JsonObject friend = Hearts.FindByChannel(strCid);
				if (friend == null || Hearts.Str(friend["uid"]) == Hearts.Str(player["uid"]))
					continue;
				if (nItem == Hearts.GOODS_HEART)
				{
					int nState = Hearts.FriendState(player, friend);
					if (nState != Hearts.HEARTPOSSIBLE || Shop.Long(player, "heartSendPeople") >= Hearts.SendPerDay())
					{
						Server.Log("hearts: heart to " + strCid + " refused (state " + nState + ")");
						continue;
					}
					Hearts.Sent(player)[Hearts.ChannelId(friend)] = Hearts.Now();
					player["heartSendPeople"] = Shop.Long(player, "heartSendPeople") + 1;
					Hearts.AddMail(friend, "gift", player, nItem);
				}
				else
				{
					Hearts.AddMail(friend, "message", player, nItem);
				}
				PlayerStore.Save(friend);
				Server.Log("hearts: item " + nItem + " from " + Hearts.Str(player["uid"]) + " kept as mail of " + Hearts.Str(friend["uid"]));
			}
			reply["friend"] = Hearts.FriendRows(player);
			reply["heartSendPeople"] = Shop.Long(player, "heartSendPeople");
			reply["heartTotalPeople"] = Hearts.SendPerDay();
			return reply;
		}

		// 10092: the player allows (1) or refuses (0) hearts from friends.
		static JsonObject T10092(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			if (player != null)
				player["heartStatus"] = Shop.Int(form, "heartStatus") == 0 ? 0 : 1;
			reply["heartStatus"] = player == null ? 1 : (int)player["heartStatus"];
			return reply;
		}
	}

	public static class Hearts
	{
		public const int GOODS_HEART = 503;
		public const int HEARTWAIT = 1;
		public const int HEARTPOSSIBLE = 2;
		public const int HEARTBLOCK = 3;
		const long DAY = 86400;

		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>
		/// The login reply's heart keys (10002): receiving allowed (1) or refused (0), and the friends
		/// given a heart today out of the daily limit.
		/// </summary>
		public static void AddLoginKeys(JsonObject reply, JsonObject player)
		{
			NewDay(player);
			reply["heartStatus"] = player["heartStatus"] == null ? 1 : (int)player["heartStatus"];
			reply["heartSendPeople"] = Shop.Long(player, "heartSendPeople");
			reply["heartTotalPeople"] = SendPerDay();
		}

		/// <summary>
		/// The friend rows of the replies (10004, 10042): every other player, 17 values each
		/// [uid, pid, channel id, nick, photo, messageBlocked, mapMax, score sum, best score, stars,
		/// friend state, state time, endless level, endless score, rank, rank score, league].
		/// </summary>
		public static JsonArray FriendRows(JsonObject player)
		{
			JsonArray rows = new JsonArray();
			foreach (JsonObject friend in PlayerStore.All())
			{
				if (Str(friend["uid"]) == Str(player["uid"]))
					continue;
				int nState = FriendState(player, friend);
				long lLeft = nState == HEARTWAIT ? DAY - (Now() - Sent(player)[ChannelId(friend)].GetValue<long>()) : 0;
				rows.Add(new JsonArray(Str(friend["uid"]), Str(friend["pid"]) ?? string.Empty, ChannelId(friend),
					Str(friend["nick"]) ?? ("Player " + Str(friend["uid"])), string.Empty, "0", Shop.Long(friend, "mapMax").ToString(),
					"0", "0", "0", nState, lLeft.ToString(), "0", "0", "0", "0", "0"));
			}
			return rows;
		}

		/// <summary>
		/// HEARTBLOCK when the friend refuses hearts, HEARTWAIT within a day of the last heart given
		/// to that friend, else HEARTPOSSIBLE.
		/// </summary>
		public static int FriendState(JsonObject player, JsonObject friend)
		{
			if (friend["heartStatus"] != null && (int)friend["heartStatus"] == 0)
				return HEARTBLOCK;
			JsonNode sent = Sent(player)[ChannelId(friend)];
			if (sent != null && Now() - sent.GetValue<long>() < DAY)
				return HEARTWAIT;
			return HEARTPOSSIBLE;
		}

		/// <summary>
		/// The player's channel id (the SNS account the client signed in with), else the uid.
		/// </summary>
		public static string ChannelId(JsonObject player)
		{
			string strCid = Str(player["cid"]);
			return string.IsNullOrEmpty(strCid) ? Str(player["uid"]) : strCid;
		}

		public static JsonObject FindByChannel(string strCid)
		{
			foreach (JsonObject other in PlayerStore.All())
			{
				if (ChannelId(other) == strCid)
					return other;
			}
			return null;
		}

		internal static string Str(JsonNode node)
		{
			return node == null ? null : node.ToString();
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
			JsonNode data = ServerData.Read("hearts");
			return data == null ? 0 : (int)data["sendPerDay"];
		}

		internal static void AddMail(JsonObject receiver, string strType, JsonObject sender, int nItem)
		{
			JsonArray mail = Shop.Array(receiver, "mail");
			long lId = 1;
			foreach (JsonNode one in mail)
				lId = Math.Max(lId, (long)one["id"] + 1);
			JsonObject letter = new JsonObject();
			letter["id"] = lId;
			letter["type"] = strType;
			letter["from"] = Str(sender["uid"]);
			letter["name"] = Str(sender["nick"]) ?? string.Empty;
			letter["item"] = nItem;
			letter["count"] = 1;
			letter["time"] = Now();
			mail.Add(letter);
		}
	}
}
