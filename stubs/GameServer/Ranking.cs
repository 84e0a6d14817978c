// Stand-in for the game's server (see Server.cs): the rankings. A player's score is the sum of the best
// scores of its stages; the friend ranking is the player and its friends, the game ranking every player but the withdrawn;
// the grade (data/grades.json: percent bands of the game ranking) is 100 while the player has no score.
// Key kept: `rankLast` {friend, game}, the ranks the last reply showed (for the change arrows).
// 10017 friend ranking, 10018 one player's ranking profile, 10019 game ranking with the grades.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// Everyone by score, best first (uid breaks ties).
		private static List<JsonObject> RankOrder(List<JsonObject> list)
		{
			list.Sort((a, b) =>
			{
				int n = StageSum(b, "score").CompareTo(StageSum(a, "score"));
				return n != 0 ? n : long.Parse((string)a["uid"]).CompareTo(long.Parse((string)b["uid"]));
			});
			return list;
		}

		// 1-based rank of player among every player but the withdrawn.
		public static int GameRank(JsonObject player)
		{
			List<JsonObject> list = RankOrder(PlayerStore.Listed());
			return list.FindIndex(p => (string)p["uid"] == (string)player["uid"]) + 1;
		}

		public static int GradeId(JsonObject player)
		{
			if (StageSum(player, "score") <= 0)
				return 100;
			int nAll = PlayerStore.Listed().Count;
			double fPercent = Math.Ceiling(GameRank(player) * 100.0 / Math.Max(1, nAll));
			foreach (JsonNode grade in ServerData.Read("grades").AsArray())
			{
				if (fPercent <= Num(grade.AsObject(), "toPercent"))
					return (int)Num(grade.AsObject(), "grade");
			}
			return 100;
		}

		// The rank change since the last reply of that kind (positive: gone up).
		private static long RankChange(JsonObject player, string strKind, int nRank)
		{
			if (!(player["rankLast"] is JsonObject))
				player["rankLast"] = new JsonObject();
			long nLast = Num(player["rankLast"].AsObject(), strKind, nRank);
			player["rankLast"][strKind] = nRank;
			return nLast - nRank;
		}

		// 10017: the friend ranking.
		public static JsonObject T10017(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			List<JsonObject> list = FriendsOf(player);
			list.Add(player);
			RankOrder(list);
			JsonArray arrRank = new JsonArray();
			int nMine = 0;
			for (int i = 0; i < list.Count; i++)
			{
				JsonObject one = list[i];
				if ((string)one["uid"] == (string)player["uid"])
					nMine = i + 1;
				long[] arrState = FriendState(player, one);
				// [rank, uid, channel id, nickname, photo, message blocked, best stage, score, state,
				// state time, endless level, endless score, all rank, all score, league]
				arrRank.Add(new JsonArray(i + 1, Num(one, "uid"), ChannelId(one), (string)one["nick"], string.Empty,
					Num(one, "mapMax"), StageSum(one, "score"), "0", arrState[0].ToString(), arrState[1].ToString(),
					Num(one, "indunLevel"), Num(one, "indunScore"), GameRank(one).ToString(), StageSum(one, "score").ToString(), 0));
			}
			return new JsonObject
			{
				["mapMax"] = Num(player, "mapMax"), ["accrueScore"] = StageSum(player, "score"),
				["friendChangeRank"] = RankChange(player, "friend", nMine), ["friendCurrentRank"] = nMine, ["friendRank"] = arrRank,
			};
		}

		// 10018: one player's ranking profile, by channel id (rankCid).
		public static JsonObject T10018(Dictionary<string, string> form, JsonObject player)
		{
			string strCid = Field(form, "rankCid");
			foreach (JsonObject one in PlayerStore.All())
			{
				if (ChannelId(one) != strCid && (string)one["uid"] != strCid)
					continue;
				int nRank = GameRank(one);
				return new JsonObject
				{
					["rankInfo"] = new JsonArray(nRank, Num(one, "uid"), ChannelId(one), (string)one["nick"], Num(one, "mapMax"),
						StageSum(one, "score"), Num(one, "indunLevel"), Num(one, "indunScore"), nRank.ToString(),
						StageSum(one, "score").ToString(), 0, StageSum(one, "star"), string.Empty),
				};
			}
			return new JsonObject();
		}

		// 10019: the game ranking (first page of 50, or the page before/after startRank), the grades.
		public static JsonObject T10019(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			List<JsonObject> list = RankOrder(PlayerStore.Listed());
			int nStart = FieldInt(form, "startRank", -1);
			int nListType = FieldInt(form, "listType", -1);
			int nFrom = 0;
			if (nStart > 0)
				nFrom = nListType == 0 ? Math.Max(0, nStart - 1 - 50) : nStart;
			int nTo = nStart > 0 && nListType == 0 ? nStart - 1 : Math.Min(list.Count, nFrom + 50);
			JsonArray arrRank = new JsonArray();
			for (int i = nFrom; i < nTo && i < list.Count; i++)
			{
				JsonObject one = list[i];
				long[] arrState = FriendState(player, one);
				// [rank, uid, channel id, nickname, photo, best stage, score, league, state, state time, stars]
				arrRank.Add(new JsonArray(i + 1, Num(one, "uid"), ChannelId(one), (string)one["nick"], string.Empty,
					Num(one, "mapMax"), StageSum(one, "score"), 0, arrState[0].ToString(), arrState[1].ToString(), StageSum(one, "star")));
			}
			JsonArray arrGrade = new JsonArray();
			foreach (JsonNode node in ServerData.Read("grades").AsArray())
			{
				JsonObject grade = node.AsObject();
				arrGrade.Add(new JsonArray(Num(grade, "grade"), Num(grade, "fromPercent"), Num(grade, "toPercent"), (string)grade["name"],
					Num(grade, "minScore"), grade["rewards"].DeepClone()));
			}
			int nMine = GameRank(player);
			int nGrade = GradeId(player);
			long nGradeLast = Num(player, "gradeLast", nGrade);
			player["gradeLast"] = nGrade;
			return new JsonObject
			{
				["mapMax"] = Num(player, "mapMax"), ["accrueScore"] = StageSum(player, "score"),
				["gameChangeRank"] = RankChange(player, "game", nMine), ["gameCurrentRank"] = nMine,
				["gradeChange"] = (nGradeLast - nGrade).ToString(), ["gradeId"] = nGrade, ["gameRank"] = arrRank, ["gradeUpReward"] = arrGrade,
				["heartSendPeople"] = Num(player, "heartSendPeople"), ["heartTotalPeople"] = Hearts.SendPerDay(),
			};
		}
	}
}
