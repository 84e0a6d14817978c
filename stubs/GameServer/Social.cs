// Stand-in for the game's server (see Server.cs): friends, invitations and messages. A player's friends
// are the other players this server keeps (a second player from another save folder makes one). Keys
// kept: `cid` (the social channel id, from the login's cid), `invited` (channel ids invited, with the
// time), `friendState` (uid -> {state, time}: 1 = a heart or a message sent, not again for a day; a
// friend is else 2, a heart can be sent).
// 10004 lists the friends, 10006 sends an invitation, 10042 sends a message or a gift to friends as mail.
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
			return string.IsNullOrEmpty(strCid) || strCid == "-1" ? "u" + (string)player["uid"] : strCid;
		}

		// The other players, best stage first.
		public static List<JsonObject> FriendsOf(JsonObject player)
		{
			List<JsonObject> list = new List<JsonObject>();
			foreach (JsonObject other in PlayerStore.All())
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

		// [state, seconds left]: 1 (sent) while the day after player's last heart or message to friend is
		// not over, else 2 (a heart can be sent).
		public static long[] FriendState(JsonObject player, JsonObject friend)
		{
			JsonObject states = player["friendState"] as JsonObject;
			JsonObject state = states != null ? states[(string)friend["uid"]] as JsonObject : null;
			if (state == null)
				return new long[] { 2, 0 };
			long nLeft = Num(state, "time") + FRIEND_PAUSE_SECONDS - PlayerStore.Now();
			return nLeft > 0 ? new long[] { Num(state, "state"), nLeft } : new long[] { 2, 0 };
		}

		public static void SetFriendState(JsonObject player, JsonObject friend, int nState)
		{
			if (!(player["friendState"] is JsonObject))
				player["friendState"] = new JsonObject();
			player["friendState"][(string)friend["uid"]] = new JsonObject { ["state"] = nState, ["time"] = PlayerStore.Now() };
		}

		// A friend row as 10004 and 10042 send it: [uid, pid, channel id, nickname, photo url, message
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

		public static JsonArray FriendRows(JsonObject player)
		{
			JsonArray arr = new JsonArray();
			foreach (JsonObject friend in FriendsOf(player))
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

		// 10006: an invitation to inviteCid (channel ids, comma separated); a player who is one gets a
		// message mail. Each tenth invitation earns rubies, as a gift mail.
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
			if (nCount > 0 && nCount % 10 == 0 && Num(player, "inviteRewarded") < nCount)
			{
				player["inviteRewarded"] = nCount;
				AddMail(player, "gift", "0", "Invite", 501, 5);
			}
			return new JsonObject { ["mailCount"] = MailCount(player), ["friendInviteCount"] = nCount };
		}

		// 10042: to each friend of targetCid, a message (513 asking a heart, 515 asking a key) or a
		// gift (503 a heart ...) as mail; the sender's state for that friend is then "sent" for a day.
		public static JsonObject T10042(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			int nItem = FieldInt(form, "itemNo");
			HashSet<string> setTarget = new HashSet<string>(Field(form, "targetCid").Split(','));
			int nSent = 0;
			foreach (JsonObject friend in FriendsOf(player))
			{
				if (!setTarget.Contains(ChannelId(friend)))
					continue;
				bool bAsk = nItem == 513 || nItem == 515;
				AddMail(friend, bAsk ? "message" : "gift", (string)player["uid"], (string)player["nick"], nItem, 1);
				PlayerStore.Save(friend);
				SetFriendState(player, friend, 1);
				nSent++;
				Server.Log("message " + nItem + " from " + (string)player["uid"] + " to " + (string)friend["uid"]);
			}
			if (nItem == 503)
				player["heartSendPeople"] = Num(player, "heartSendPeople") + nSent;
			return new JsonObject
			{
				["friend"] = FriendRows(player), ["mailCount"] = MailCount(player),
				["heartSendPeople"] = Num(player, "heartSendPeople"), ["heartTotalPeople"] = Num(player, "heartTotalPeople", 30),
			};
		}
	}
}
