// Stand-in for the game's server (see Server.cs): friends and invitations. A player's friends are the
// other players this server keeps but the withdrawn (a second player from another save folder makes one). Keys read:
// `cid` (the social channel id), `heartSent` (channel id -> when a heart was given, Hearts.cs) and
// `heartStatus` (0: refuses hearts); kept: `invited` (channel ids invited, with the time).
// 10004 lists the friends, 10006 sends an invitation (messages and hearts, 10042, are in Hearts.cs).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		public const long FRIEND_PAUSE_SECONDS = 86400;

		public static string ChannelId(JsonObject player)
		{
			string strCid = (string)player["cid"];
			return string.IsNullOrEmpty(strCid) || strCid == "-1" ? (string)player["uid"] : strCid;
		}

		// The other players, best stage first.
		public static List<JsonObject> FriendsOf(JsonObject player)
		{
			List<JsonObject> list = new List<JsonObject>();
			foreach (JsonObject other in PlayerStore.Listed())
			{
				if ((string)other["uid"] != (string)player["uid"])
					list.Add(other);
			}
			list.Sort((a, b) => Num(b, "mapMax").CompareTo(Num(a, "mapMax")));
			return list;
		}

		public static long StageSum(JsonObject player, string strKey)
		{
			long nSum = 0;
			JsonObject stages = player["stages"] as JsonObject;
			if (stages != null)
			{
				foreach (KeyValuePair<string, JsonNode> pair in stages)
					nSum += Num(pair.Value.AsObject(), strKey);
			}
			return nSum;
		}

		// [state, seconds left]: 3 when the friend refuses hearts, 1 (sent) for a day after a heart given
		// to that friend, else 2 (a heart can be sent); as Hearts.cs keeps them.
		public static long[] FriendState(JsonObject player, JsonObject friend)
		{
			if (friend["heartStatus"] != null && Num(friend, "heartStatus") == 0)
				return new long[] { 3, 0 };
			JsonObject sent = player["heartSent"] as JsonObject;
			long nLeft = sent != null && sent[ChannelId(friend)] != null ? Num(sent, ChannelId(friend)) + FRIEND_PAUSE_SECONDS - PlayerStore.Now() : 0;
			return nLeft > 0 ? new long[] { 1, nLeft } : new long[] { 2, 0 };
		}

		// A friend row as 10004, 10013 and 10042 send it: [uid, pid, channel id, nickname, photo url, message
		// blocked, best stage, score sum, best stage's score, stars, state, state time, endless level,
		// endless score, all-ranking rank, all-ranking score, league].
		public static JsonArray FriendRow(JsonObject player, JsonObject friend)
		{
			long[] arrState = FriendState(player, friend);
			long nMax = Num(friend, "mapMax");
			JsonObject stages = friend["stages"] as JsonObject;
			JsonObject best = stages != null ? stages[nMax.ToString()] as JsonObject : null;
			return new JsonArray((string)friend["uid"], (string)friend["pid"], ChannelId(friend), (string)friend["nick"], string.Empty,
				"0", nMax, StageSum(friend, "score"), best != null ? Num(best, "score") : 0, StageSum(friend, "star"),
				arrState[0], arrState[1].ToString(), Num(friend, "indunLevel"), Num(friend, "indunScore"),
				GameRank(friend).ToString(), StageSum(friend, "score").ToString(), 0);
		}

		// The rows carry the player's own too, as the client reads them: the map's friend boards count it once
		// (CMapManager.Create_Map) and a result's level boast compares it with the next row (CDataManager.KakaoGameData.cs).
		public static JsonArray FriendRows(JsonObject player)
		{
			JsonArray arr = new JsonArray();
			List<JsonObject> list = FriendsOf(player);
			list.Add(player);
			list.Sort((a, b) => Num(b, "mapMax").CompareTo(Num(a, "mapMax")));
			foreach (JsonObject friend in list)
				arr.Add(FriendRow(player, friend));
			return arr;
		}

		// 10004: the friends, and the channel ids this player invited.
		public static JsonObject T10004(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			JsonArray arrInvited = new JsonArray();
			JsonObject invited = player["invited"] as JsonObject;
			if (invited != null)
			{
				foreach (KeyValuePair<string, JsonNode> pair in invited)
					arrInvited.Add(pair.Key);
			}
			return new JsonObject { ["friend"] = FriendRows(player), ["invitedList"] = arrInvited };
		}

		// 10006: an invitation to inviteCid (channel ids, comma separated), kept.
		public static JsonObject T10006(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			if (!(player["invited"] is JsonObject))
				player["invited"] = new JsonObject();
			foreach (string strCid in Field(form, "inviteCid").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				player["invited"][strCid] = PlayerStore.Now();
				Server.Log("invite from " + (string)player["uid"] + " to " + strCid);
			}
			long nCount = player["invited"].AsObject().Count;
			return new JsonObject { ["mailCount"] = MailCount(player), ["friendInviteCount"] = nCount };
		}
	}
}
