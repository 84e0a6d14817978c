// Stand-in for the game's server (see Server.cs): the mailbox. A player's `mail` is an array of
// {id, type, from, name, item, count, time}: type "gift" (rubies 501, gold 502, hearts 503/523, keys 505,
// items 101/151-154/161/162) or "message" (a friend asking for a heart 513 or a key 515); from is the
// sender's uid ("0" for the game itself), name the sender's nickname, time the unix second it came.
// 10040 lists it, 10041 takes one mail (ids) or every gift (allView 1) and gives what it holds.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// Mail item code -> the player's `items` key (Item_Define.emItemType), for the item gifts.
		private static readonly Dictionary<int, string> s_dicMailItem = new Dictionary<int, string>
		{
			{ 101, "0" }, { 152, "1" }, { 153, "2" }, { 151, "3" }, { 154, "3" }, { 162, "4" }, { 161, "5" },
		};

		// Puts a mail into a player's box (the caller saves the player).
		public static void AddMail(JsonObject player, string strType, string strFrom, string strName, int nItem, int nCount)
		{
			JsonArray arrMail = MailOf(player);
			long nId = Num(player, "mailNext", 1);
			foreach (JsonNode mail in arrMail)
				nId = Math.Max(nId, Num(mail.AsObject(), "id") + 1);
			player["mailNext"] = nId + 1;
			arrMail.Add(new JsonObject
			{
				["id"] = nId, ["type"] = strType, ["from"] = strFrom, ["name"] = strName,
				["item"] = nItem, ["count"] = nCount, ["time"] = PlayerStore.Now(),
			});
		}

		// A new player's welcome: rubies and a hammer, each a gift from the game.
		public static void AddWelcomeMail(JsonObject player)
		{
			if (player["welcomeMail"] != null)
				return;
			player["welcomeMail"] = true;
			AddMail(player, "gift", "0", "Welcome", 501, 10);
			AddMail(player, "gift", "0", "Welcome", 152, 1);
		}

		// 10040: the mailbox.
		public static JsonObject T10040(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			AddWelcomeMail(player);
			return MailReply(player, new JsonObject());
		}

		// 10041: takes mail `ids`, or every gift when allView is 1.
		public static JsonObject T10041(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			JsonArray arrMail = MailOf(player);
			bool bAll = FieldInt(form, "allView") == 1;
			long nId = FieldInt(form, "ids", -1);
			long nHeartBefore = Num(player, "heart");
			int nMailType = 0;
			for (int i = arrMail.Count - 1; i >= 0; i--)
			{
				JsonObject mail = arrMail[i].AsObject();
				if (bAll ? (string)mail["type"] != "gift" : Num(mail, "id") != nId)
					continue;
				arrMail.RemoveAt(i);
				TakeMail(player, mail);
				nMailType = (string)mail["from"] == "0" ? 1 : 0;
				Server.Log("mail " + Num(mail, "id") + " taken by " + (string)player["uid"] + ": item " + Num(mail, "item") + " x" + Num(mail, "count"));
			}
			JsonObject reply = MailReply(player, new JsonObject());
			reply["mailType"] = nMailType;
			// The client reads a claim-all's hearts from mailHeart (and its rubies from ruby).
			reply["mailHeart"] = Num(player, "heart") - nHeartBefore;
			return reply;
		}

		// What a taken mail gives: a gift to its owner; a message answered sends the asker a heart or a key (a key
		// also fills a place on the asker's ticket, Map.cs).
		private static void TakeMail(JsonObject player, JsonObject mail)
		{
			int nItem = (int)Num(mail, "item");
			long nCount = Num(mail, "count");
			string strItem;
			if (nItem == 501)
				player["ruby"] = Num(player, "ruby") + nCount;
			else if (nItem == 502)
				player["gold"] = Num(player, "gold") + nCount;
			else if (nItem == 503 || nItem == 523)
				player["heart"] = Num(player, "heart") + nCount;
			else if (nItem == 505)
				player["key"] = Num(player, "key") + nCount;
			else if (s_dicMailItem.TryGetValue(nItem, out strItem))
				player["items"][strItem] = Num(player["items"].AsObject(), strItem) + nCount;
			else if (nItem == 513 || nItem == 515)
			{
				JsonObject asker = PlayerStore.Find((string)mail["from"]);
				if (asker != null)
				{
					AddMail(asker, "gift", (string)player["uid"], (string)player["nick"], nItem == 513 ? 503 : 505, 1);
					if (nItem == 515)
						AddTicket(asker, ChannelId(player));
					PlayerStore.Save(asker);
				}
			}
		}

		private static JsonObject MailReply(JsonObject player, JsonObject reply)
		{
			JsonArray arrMessage = new JsonArray();
			JsonArray arrGift = new JsonArray();
			long nNow = PlayerStore.Now();
			foreach (JsonNode node in MailOf(player))
			{
				JsonObject mail = node.AsObject();
				JsonObject sender = (string)mail["from"] == "0" ? null : PlayerStore.Find((string)mail["from"]);
				// [number, item, count, item time, sender uid, sender name, sender channel id, message, age in hours]
				JsonArray row = new JsonArray(Num(mail, "id"), Num(mail, "item"), Num(mail, "count"), "0",
					Num(mail, "from"), (string)mail["name"] ?? (sender != null ? (string)sender["nick"] : string.Empty), sender != null ? ChannelId(sender) : "0", string.Empty,
					((nNow - Num(mail, "time")) / 3600).ToString());
				if ((string)mail["type"] == "message")
					arrMessage.Add(row);
				else
					arrGift.Add(row);
			}
			reply["mailMessage"] = arrMessage;
			reply["mailGift"] = arrGift;
			reply["mailCount"] = MailCount(player);
			return SyncReply(player, reply);
		}

		// The keys SetUserDataSyc reads: rubies, gold, hearts as strings and myItem [[type, count]].
		public static JsonObject SyncReply(JsonObject player, JsonObject reply)
		{
			reply["ruby"] = Num(player, "ruby").ToString();
			reply["gold"] = Num(player, "gold").ToString();
			reply["heart"] = Num(player, "heart").ToString();
			JsonArray arrItem = new JsonArray();
			JsonObject items = player["items"] as JsonObject;
			if (items != null)
			{
				foreach (KeyValuePair<string, JsonNode> pair in items)
					arrItem.Add(new JsonArray(int.Parse(pair.Key), pair.Value.ToString()));
			}
			reply["myItem"] = arrItem;
			return reply;
		}

		private static JsonArray MailOf(JsonObject player)
		{
			if (!(player["mail"] is JsonArray))
				player["mail"] = new JsonArray();
			return player["mail"].AsArray();
		}
	}
}
