// Stand-in for the game's server (see Server.cs): what the world map's episodes need. An episode that
// the client opens (with rubies, friends' keys or its timer) arrives as a row of 10013's body
// "episode": [no, status, method, ruby, openTime, ticket1, ticket2, ticket3]. The player's state keeps
// each row under "episodes" (episode no -> row), takes the rubies, and opens the episode's first stage
// (mapMax), so later replies show the opened episode; the opening's own reply answers the client's mapMax
// (Stage.cs), as the client raises it itself after it sends the friends' or the timer's opening. The
// stage-ready booster bought with rubies arrives as an "itemBuy" row of the same body.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// The first two episodes are open (the first boss's clear opens the second with no ticket), a later one
		// once the player opens it (kept above).
		public static bool EpisodeOpen(JsonObject player, int nEpisode)
		{
			return nEpisode <= 2 || (player != null && player["episodes"] is JsonObject episodes && episodes[nEpisode.ToString()] != null);
		}

		// Called by 10013 with its parsed body; answers how many episode rows were kept.
		public static int KeepEpisodeRows(Dictionary<string, string> form, JsonNode body, JsonObject player)
		{
			JsonArray rows = body == null ? null : body["episode"] as JsonArray;
			if (rows == null || player == null)
				return 0;
			JsonObject episodes = player["episodes"] as JsonObject;
			if (episodes == null)
				player["episodes"] = episodes = new JsonObject();
			int nKept = 0;
			foreach (JsonNode row in rows)
			{
				JsonArray arr = row as JsonArray;
				if (arr == null || arr.Count < 5)
					continue;
				string strNo = arr[0].ToString();
				if (episodes[strNo] != null)
					continue;
				long nRuby = long.Parse(arr[3].ToString());
				episodes[strNo] = new JsonObject { ["status"] = arr[1].ToString(), ["method"] = arr[2].ToString(), ["ruby"] = nRuby, ["openTime"] = arr[4].ToString() };
				player["ruby"] = Num(player, "ruby") - nRuby;
				player.Remove("tickets");
				player.Remove("openTime");
				// its first stage opens (the friends' opening sends the client's mapMax before it raises it)
				foreach (JsonNode stage in ServerData.Read("stages")["map"].AsArray())
				{
					if (stage[2].ToString() == strNo)
					{
						player["mapMax"] = Math.Max(Num(player, "mapMax"), (int)stage[0]);
						break;
					}
				}
				Server.Log("episode " + strNo + " opened (method " + arr[2] + ") for " + nRuby + " rubies");
				nKept++;
			}
			player["mapMax"] = Math.Max(Num(player, "mapMax"), FieldInt(form, "clientMapMax"));
			return nKept;
		}

		// The end of the ticket's wait for the closed episode (Unix seconds, as the client reads 10002's, 10010's and
		// 10013's openTime; "0" for none): kept by 10013 at the clear that meets the episode closed, dropped above.
		public static string OpenTime(JsonObject player)
		{
			return player == null || player["openTime"] == null ? "0" : player["openTime"].ToString();
		}

		// The friends' places on the ticket of the episode not yet open ("tickets": three channel ids, "-1" a free
		// place), as the replies carry them (episodeTicket1-3): a key sent back for an ask (Mail.cs) fills the next
		// free place with the friend's channel id (none if the friend holds a place); an episode opened (above)
		// empties them.
		public static void AddTicketKeys(JsonObject reply, JsonObject player)
		{
			JsonArray arrTicket = player["tickets"] as JsonArray;
			for (int i = 0; i < 3; i++)
				reply["episodeTicket" + (i + 1)] = arrTicket == null ? "-1" : arrTicket[i].ToString();
		}

		public static void AddTicket(JsonObject player, string strCid)
		{
			if (!(player["tickets"] is JsonArray))
				player["tickets"] = new JsonArray("-1", "-1", "-1");
			JsonArray arrTicket = player["tickets"].AsArray();
			for (int i = 0; i < 3; i++)
			{
				if (arrTicket[i].ToString() == strCid)
					return;
				if (arrTicket[i].ToString() == "-1")
				{
					arrTicket[i] = strCid;
					Server.Log("ticket of " + (string)player["uid"] + ": place " + (i + 1) + " filled by " + strCid);
					return;
				}
			}
		}

		// "itemBuy" rows [time, stage, price, no, count, ruby, gold, heart] of the stage-ready booster
		// (no 1, no hearts): the item list's ruby price (its discount price when set), one move booster
		// (item 0) each, less those the "play" rows started with (start item 101 in the "/"-separated log): 10013
		// calls it after the device's count (the sync, Stage.cs), which a login's reply may have set without them.
		// Answers how many rows were kept.
		public static int KeepBoosterRows(JsonNode body, JsonArray plays, JsonObject player)
		{
			JsonArray rows = body == null ? null : body["itemBuy"] as JsonArray;
			if (rows == null || player == null)
				return 0;
			JsonArray item = ServerData.Read("shop")["itemList"][0].AsArray();
			long nPrice = (long)item[2] > 0 ? (long)item[2] : (long)item[1];
			int nKept = 0;
			foreach (JsonNode row in rows)
			{
				if (!(row is JsonArray) || row.AsArray().Count < 5 || row[3].ToString() != "1" || row[4].ToString() != "0" || Num(player, "ruby") < nPrice)
					continue;
				player["ruby"] = Num(player, "ruby") - nPrice;
				nKept++;
				Server.Log("stage ready: move booster, -" + nPrice + " ruby");
			}
			int nStarted = 0;
			foreach (JsonNode play in plays)
				nStarted += play is JsonArray && play.AsArray().Count > 14 ? Array.FindAll(play[14].ToString().Split('/'), s => s == "101").Length : 0;
			player["items"]["0"] = Num(player["items"].AsObject(), "0") + Math.Max(0, nKept - nStarted);
			return nKept;
		}
	}
}
