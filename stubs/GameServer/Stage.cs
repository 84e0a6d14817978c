// Stand-in for the game's server (see Server.cs): stage calls. 10011 stage info (the stage's data and
// the other players' best scores on it), 10013 results (best score, stars, clears, the map advancing).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		public static JsonObject T10011(Dictionary<string, string> form, JsonObject player)
		{
			int nStage = FieldInt(form, "idx", 1);
			JsonObject reply = new JsonObject();
			JsonObject result = StageResult(player, nStage, false);
			reply["episodeNo"] = (nStage - 1) / 15 + 1;
			reply["episodeOpen"] = 1;
			reply["stage"] = nStage;
			reply["startTime"] = 0;
			reply["star"] = result == null ? 0 : Num(result, "star");
			reply["score"] = result == null ? 0 : Num(result, "score");
			// [db, score, nick, photoUrl, channelId (as the friend rows name it)], best first
			List<JsonObject> listRank = new List<JsonObject>();
			foreach (JsonObject other in PlayerStore.Listed())
			{
				JsonObject otherResult = StageResult(other, nStage, false);
				if (otherResult != null && Num(otherResult, "score") > 0)
					listRank.Add(other);
			}
			listRank.Sort((a, b) => Num(StageResult(b, nStage, false), "score").CompareTo(Num(StageResult(a, nStage, false), "score")));
			JsonArray rank = new JsonArray();
			foreach (JsonObject other in listRank)
				rank.Add(new JsonArray((string)other["uid"], Num(StageResult(other, nStage, false), "score"), (string)other["nick"] ?? "", "", ChannelId(other)));
			reply["rank"] = rank;
			JsonObject stage = FindStage(nStage);
			reply["clientStageStatus"] = stage == null ? 0 : 1;
			if (stage != null)
			{
				foreach (KeyValuePair<string, JsonNode> pair in stage)
					reply[pair.Key] = pair.Value.DeepClone();
			}
			reply["fenretoEventCount"] = 0;
			return reply;
		}

		// Results: body {"play":[[stage, subNo, playKey, endStatus, start, end, score, playTime, star,
		// gold, ...]], "itemBuy":[...], "episode":[...]}; the logs are "/"-separated, the last entry
		// counts (end status 1 = cleared).
		public static JsonObject T10013(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			if (player == null)
				return reply;
			JsonObject body = null;
			try
			{
				body = JsonNode.Parse(Field(form, "body", "{}")) as JsonObject;
			}
			catch (Exception)
			{
			}
			int nOpened = KeepEpisodeRows(form, body, player);
			KeepItemBuyRows(form, body, player);
			JsonArray plays = body != null && body["play"] is JsonArray ? (JsonArray)body["play"] : new JsonArray();
			KeepPlayBuys(plays, player);
			JsonNode stages = ServerData.Read("stages");
			JsonArray map = stages["map"].AsArray();
			int nStageCount = map.Count;
			long nGetGold = 0, nGetStar = 0, nGetScore = 0;
			JsonArray mapRow = null;
			foreach (JsonNode node in plays)
			{
				JsonArray play = node as JsonArray;
				if (play == null || play.Count < 10)
					continue;
				int nStage = (int)LastLog(play[0]);
				if (nStage < 1 || nStage > nStageCount)
					continue;
				long nScore = LastLog(play[6]), nStar = LastLog(play[8]), nGold = LastLog(play[9]);
				nGetGold += nGold;
				player["gold"] = Num(player, "gold") + nGold;
				if (LastLog(play[3]) != 1)
					continue;
				JsonObject result = StageResult(player, nStage, true);
				result["clearCount"] = Num(result, "clearCount") + 1;
				result["score"] = Math.Max(Num(result, "score"), nScore);
				result["star"] = Math.Max(Num(result, "star"), nStar);
				nGetStar = nStar;
				nGetScore = nScore;
				// the next stage opens, but not into an episode not yet open (the ticket's, Map.cs)
				if (nStage >= Num(player, "mapCurrent", 1) && nStage < nStageCount && EpisodeOpen(player, (int)map[nStage][2]))
				{
					player["mapMax"] = Math.Max(Num(player, "mapMax", 1), nStage + 1);
					player["mapCurrent"] = nStage + 1;
				}
				mapRow = map[nStage - 1].AsArray();
				// an episode's last stage cleared with the next episode closed (the episode it tells of, as StageMap
				// reads it): the ticket's wait ends at now + that episode's wait seconds (stages.json episodes; the
				// map's end has none), kept as the first clear set it until it opens (Map.cs)
				int nNext = (int)mapRow[2] + (int)mapRow[3];
				if ((int)mapRow[3] == 1 && !EpisodeOpen(player, nNext) && player["openTime"] == null)
				{
					foreach (JsonNode episode in stages["episodes"].AsArray())
					{
						if ((int)episode[0] == nNext)
							player["openTime"] = PlayerStore.Now() + (long)episode[1];
					}
				}
			}
			// After the rows: the items bought in them, then used, and their gold are in the client's purse; the stage-ready
			// boosters (Map.cs) after it: a login's reply, before the login's 10013 that carries them, set the device's count without them.
			ApplyClientSync(form, player);
			KeepBoosterRows(body, plays, player);
			long nTotalScore = 0, nTotalStar = 0;
			foreach (KeyValuePair<string, JsonNode> pair in player["stages"].AsObject())
			{
				nTotalScore += Num(pair.Value.AsObject(), "score");
				nTotalStar += Num(pair.Value.AsObject(), "star");
			}
			reply["success"] = 1;
			reply["storeSuccess"] = 1;
			reply["episodeSuccess"] = 1;
			reply["stageMax"] = nOpened > 0 ? FieldInt(form, "clientMapMax") : Num(player, "mapMax", 1);
			reply["totalScore"] = nTotalScore;
			reply["totalStar"] = nTotalStar;
			reply["mailCount"] = MailCount(player);
			// The sync after the login reads the main event shown again (CDataManager.KakaoGameData.cs).
			reply["eventPrtView"] = ServerData.Read("events")["eventPrtView"].DeepClone();
			reply["friend"] = FriendRows(player);
			reply["getGold"] = nGetGold.ToString();
			reply["getStar"] = nGetStar;
			reply["getPlayScore"] = nGetScore;
			reply["getBonusScore"] = 0;
			AddTicketKeys(reply, player);
			reply["openTime"] = OpenTime(player);
			reply["achieveName"] = "";
			AchieveResultReply(player, reply);
			if (mapRow != null)
			{
				reply["star1Base"] = (int)mapRow[16];
				reply["star2Base"] = (int)mapRow[17];
				reply["star3Base"] = (int)mapRow[18];
			}
			AddUserData(reply, player);
			return reply;
		}

		// What the client reports of its purse (clientHeart, clientItem*, clientGold...; -1 = nothing to
		// report): hearts and their clock run on the client, items and gold it can only have spent (a boss
		// difficulty's gold is told by nothing else). A sign-up (bSignUp) takes them as they are, with the rubies and
		// the map.
		public static void ApplyClientSync(Dictionary<string, string> form, JsonObject player, bool bSignUp = false)
		{
			long nValue;
			if (long.TryParse(Field(form, "clientHeart"), out nValue) && nValue >= 0)
				player["heart"] = nValue;
			if (long.TryParse(Field(form, "clientHeartTime"), out nValue) && nValue >= 0)
				player["heartTime"] = nValue;
			if (long.TryParse(Field(form, "clientGold"), out nValue) && nValue >= 0)
				player["gold"] = bSignUp ? nValue : Math.Min(Num(player, "gold"), nValue);
			string[,] arrItems = { { "clientItemBrush", "2" }, { "clientItemWand", "3" }, { "clientItemHammer", "1" }, { "clientItemMove3", "0" } };
			JsonObject items = player["items"].AsObject();
			for (int i = 0; i < arrItems.GetLength(0); i++)
			{
				if (long.TryParse(Field(form, arrItems[i, 0]), out nValue) && nValue >= 0)
					items[arrItems[i, 1]] = bSignUp ? nValue : Math.Min(Num(items, arrItems[i, 1]), nValue);
			}
			string[,] arrSignUp = { { "clientRuby", "ruby" }, { "clientMapCurrent", "mapCurrent" }, { "clientMapMax", "mapMax" } };
			for (int i = 0; bSignUp && i < arrSignUp.GetLength(0); i++)
			{
				if (long.TryParse(Field(form, arrSignUp[i, 0]), out nValue) && nValue > 0)
					player[arrSignUp[i, 1]] = nValue;
			}
		}

		// [messages, gifts] not yet opened (mail entries with "read" true are opened).
		public static JsonArray MailCount(JsonObject player)
		{
			int nCount = 0;
			if (player["mail"] is JsonArray)
			{
				foreach (JsonNode mail in player["mail"].AsArray())
				{
					if (!(mail is JsonObject) || mail["read"] == null || !(bool)mail["read"])
						nCount++;
				}
			}
			return new JsonArray(0, nCount);
		}

		public static JsonObject StageResult(JsonObject player, int nStage, bool bCreate)
		{
			if (player == null || !(player["stages"] is JsonObject))
				return null;
			JsonObject stages = player["stages"].AsObject();
			if (stages[nStage.ToString()] == null && bCreate)
				stages[nStage.ToString()] = new JsonObject { ["score"] = 0, ["star"] = 0, ["clearCount"] = 0 };
			return stages[nStage.ToString()] as JsonObject;
		}

		public static JsonObject FindStage(int nStage)
		{
			return FindStage(ServerData.Read("stages").AsObject(), nStage);
		}

		// A stage's entry of stages.json (a copy of its own); a stage of the map with no entry of its own plays as a
		// copy of stage 45's (a boss: bossType in its map row) or 31's, with its own number.
		public static JsonObject FindStage(JsonObject stages, int nStage)
		{
			foreach (JsonNode stage in stages["stages"].AsArray())
			{
				if ((int)stage["stageInfo"][0] == nStage)
					return stage.DeepClone().AsObject();
			}
			if (nStage < 1 || nStage > stages["map"].AsArray().Count)
				return null;
			int nCopy = (int)stages["map"][nStage - 1][4] > 0 ? 45 : 31;
			JsonObject copy = FindStage(stages, nCopy);
			copy["stageInfo"][0] = nStage;
			copy["mission"] = JsonNode.Parse(copy["mission"].ToJsonString().Replace("Stage " + nCopy + ":", "Stage " + nStage + ":"));
			return copy;
		}

		// The last entry of a "/"-separated log ("/0/1" -> 1), or the number itself.
		private static long LastLog(JsonNode node)
		{
			if (node == null)
				return 0;
			string strLog = node.ToString();
			int nSlash = strLog.LastIndexOf('/');
			long nValue;
			return long.TryParse(nSlash >= 0 ? strLog.Substring(nSlash + 1) : strLog, out nValue) ? nValue : 0;
		}
	}
}
