// Stand-in for the game's server (not the real product): the endless mode's types. 10111 serves the run's
// tables (data/infinity.json) with the player's best score and time left; 10112 starts a run (refused with no
// heart; the items bought with gold); 10023 buys an item with rubies on the ready popup; 10024 uses an item; 10027 buys
// items with rubies inside a run; 10113 keeps the result (best score, total score, play count). Player keys of
// its own: indunScore, indunTotalScore, indunPlayCount, indunStart (unix seconds of the first look; the season
// lasts data's indunSeconds, or GAME_INDUN_SECONDS), indunPlay {playKey, bought {itemNo: count}}.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// Item numbers of the run's two items and the player's item types that keep them (src/Item_Define.cs).
		const string strIndunOneTon = "161";
		const string strIndunButterfly = "162";

		// The endless-mode keys of the login reply (10002).
		public static void AddIndunLoginKeys(JsonObject reply, JsonObject player)
		{
			JsonNode data = ServerData.Read("infinity");
			reply["indunPlayCount"] = Num(player, "indunPlayCount");
			reply["indunOpenStage"] = (int)Num(ServerData.Read("stages").AsObject(), "indunOpenStage", 5);
			reply["indunSecond"] = (player["indunStart"] == null ? IndunPeriod() : IndunSecondsLeft(player)).ToString();
			reply["indunUnlimited"] = (int)data["indunUnlimited"];
		}

		// Endless-mode info: the tables, the best score, the time left.
		static JsonObject T10111(Dictionary<string, string> form, JsonObject player)
		{
			JsonNode data = ServerData.Read("infinity");
			JsonObject reply = new JsonObject();
			reply["indunScore"] = Num(player, "indunScore").ToString();
			reply["indunSecond"] = IndunSecondsLeft(player).ToString();
			reply["indunUnlimited"] = (int)data["indunUnlimited"];
			reply["indunComboTime"] = (double)data["indunComboTime"];
			foreach (string strKey in new[] { "indunDrop", "indunAdd", "itemList", "bossList" })
				reply[strKey] = data[strKey].DeepClone();
			SyncReply(player, reply);
			return reply;
		}

		// A run starts: refused with no heart (unless the hearts are unlimited); the client takes the run's heart
		// itself and sends it with its next purse. Gold for each item bought (itemBuy "161,162,"), kept for the
		// run under its play key.
		static JsonObject T10112(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject play = new JsonObject();
			play["playKey"] = Field(form, "PlayKey");
			JsonObject bought = new JsonObject();
			play["bought"] = bought;
			long lGold = Num(player, "gold");
			foreach (string strItem in Field(form, "itemBuy").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				JsonNode row = IndunItemRow(strItem);
				if (row == null)
					continue;
				long lPrice = (int)row[5] > 0 ? (int)row[5] : (int)row[4];
				if (lGold < lPrice)
					return IndunError(player, "not enough gold");
				lGold -= lPrice;
				bought[strItem] = Num(bought, strItem) + 1;
			}
			long lHeart = Num(player, "heart");
			if (lHeart <= 0 && Num(player, "heartUnlimited") == 0)
				return IndunError(player, "no heart");
			player["gold"] = lGold;
			player["indunPlay"] = play;
			JsonObject reply = new JsonObject();
			SyncReply(player, reply);
			return reply;
		}

		// An item is used in a run (itemNo 161/162): one bought for the run, else one of the player's own.
		static JsonObject T10024(Dictionary<string, string> form, JsonObject player)
		{
			string strItem = Field(form, "itemNo");
			JsonObject bought = player["indunPlay"] != null ? player["indunPlay"]["bought"] as JsonObject : null;
			if (bought != null && Num(bought, strItem) > 0)
				bought[strItem] = Num(bought, strItem) - 1;
			else if (strItem == strIndunOneTon || strItem == strIndunButterfly)
			{
				JsonObject items = player["items"] as JsonObject;
				string strType = IndunItemType(strItem);
				if (items != null && Num(items, strType) > 0)
					items[strType] = Num(items, strType) - 1;
			}
			return new JsonObject();
		}

		// Items bought with rubies inside a run (itemNo "162,0": the two slots, 0 = empty).
		static JsonObject T10027(Dictionary<string, string> form, JsonObject player)
		{
			long lRuby = Num(player, "ruby");
			List<string> listItems = new List<string>();
			foreach (string strItem in Field(form, "itemNo").Split(','))
			{
				JsonNode row = IndunItemRow(strItem.Trim());
				if (row == null)
					continue;
				long lPrice = (int)row[2] > 0 ? (int)row[2] : (int)row[1];
				if (lRuby < lPrice)
					return IndunError(player, "not enough rubies");
				lRuby -= lPrice;
				listItems.Add(strItem.Trim());
			}
			player["ruby"] = lRuby;
			if (player["indunPlay"] == null)
				player["indunPlay"] = new JsonObject { ["playKey"] = Field(form, "PlayKey"), ["bought"] = new JsonObject() };
			JsonObject bought = (JsonObject)player["indunPlay"]["bought"];
			foreach (string strItem in listItems)
				bought[strItem] = Num(bought, strItem) + 1;
			JsonObject reply = new JsonObject();
			SyncReply(player, reply);
			return reply;
		}

		// An endless item bought with rubies on the ready popup (item type 160: itemNo 161/162): one more
		// of the player's own (items 5 and 4).
		static JsonObject T10023(Dictionary<string, string> form, JsonObject player)
		{
			string strItem = Field(form, "itemNo");
			JsonNode row = IndunItemRow(strItem);
			if (row == null || (strItem != strIndunOneTon && strItem != strIndunButterfly))
				return IndunError(player, "no endless item " + strItem);
			long lPrice = (int)row[2] > 0 ? (int)row[2] : (int)row[1];
			long lRuby = Num(player, "ruby");
			if (lRuby < lPrice)
				return IndunError(player, "not enough rubies");
			player["ruby"] = lRuby - lPrice;
			JsonObject items = (JsonObject)player["items"];
			string strType = IndunItemType(strItem);
			items[strType] = Num(items, strType) + 1;
			Console.WriteLine("[server] endless item " + strItem + " bought for " + lPrice + " rubies");
			JsonObject reply = new JsonObject();
			SyncReply(player, reply);
			return reply;
		}

		// A run's result: body {"play":[[arrivalLev, playKey, endStatus, point, playSecond, pangBlockSum,
		// levelSeconds, bestCombo, useItem]]}. The best score is kept; the reply carries it.
		static JsonObject T10113(Dictionary<string, string> form, JsonObject player)
		{
			JsonNode body = JsonNode.Parse(Field(form, "body"));
			JsonArray row = body["play"][0].AsArray();
			long lPoint = long.Parse(row[3].ToString());
			long lBest = Math.Max(Num(player, "indunScore"), lPoint);
			player["indunScore"] = lBest;
			player["indunTotalScore"] = Num(player, "indunTotalScore") + lPoint;
			player["indunPlayCount"] = Num(player, "indunPlayCount") + 1;
			player["indunPlay"] = null;
			Console.WriteLine("[server] endless result: level " + row[0] + ", score " + lPoint + ", best " + lBest);

			JsonNode data = ServerData.Read("infinity");
			JsonObject reply = new JsonObject();
			reply["play"] = row.DeepClone();
			reply["indunScore"] = lBest.ToString();
			reply["indunSecond"] = IndunSecondsLeft(player).ToString();
			reply["indunUnlimited"] = (int)data["indunUnlimited"];
			reply["rankScore"] = Num(player, "indunTotalScore").ToString();
			AddTicketKeys(reply, player);
			reply["achieveBadge"] = 0;
			reply["itemList"] = data["itemList"].DeepClone();
			SyncReply(player, reply);
			return reply;
		}

		// The mode is open for a season of IndunPeriod() seconds from the player's first look at it (10111).
		static long IndunSecondsLeft(JsonObject player)
		{
			long lNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (player["indunStart"] == null)
				player["indunStart"] = lNow;
			return Math.Max(0, Num(player, "indunStart") + IndunPeriod() - lNow);
		}

		// The season's length: data's indunSeconds, or the setting GAME_INDUN_SECONDS (0: the season is over).
		static long IndunPeriod()
		{
			long lSeconds;
			if (long.TryParse(Environment.GetEnvironmentVariable("GAME_INDUN_SECONDS"), out lSeconds))
				return lSeconds;
			return (long)ServerData.Read("infinity")["indunSeconds"];
		}

		static JsonNode IndunItemRow(string strItem)
		{
			foreach (JsonNode row in ServerData.Read("infinity")["itemList"].AsArray())
				if (row[0].ToString() == strItem)
					return row;
			return null;
		}

		static string IndunItemType(string strItem)
		{
			return strItem == strIndunOneTon ? "5" : "4";
		}

		static JsonObject IndunError(JsonObject player, string strWhy)
		{
			Console.WriteLine("[server] endless: " + strWhy);
			return new JsonObject { ["result"] = 1 };
		}
	}
}
