// Stand-in for the game's server (see Server.cs): the start-up calls. 10001 asset versions and stage
// data, 10002 login (sign-up of a new player), 10010 the stage map.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// Bundle versions: each list row [index, version] is a bundle the client downloads once.
		public static JsonObject T10001(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject stages = ServerData.Read("stages").AsObject();
			JsonObject reply = new JsonObject();
			reply["xlsx"] = 0;
			reply["themeAsset"] = new JsonArray(Row(1, 1), Row(2, 1), Row(3, 1), Row(4, 1), Row(5, 1), Row(6, 1));
			// One blank bundle a story book (the six books of the text bundle's textdata_StoryBook).
			reply["storytelling"] = new JsonArray(Row(1, 1), Row(2, 1), Row(3, 1), Row(4, 1), Row(5, 1), Row(6, 1));
			reply["chatBossFace"] = new JsonArray(Row(1, 1));
			reply["characterAsset"] = new JsonArray(Row(1001, 1));
			reply["textAssetVer"] = 1;
			reply["soundAssetVer"] = 1;
			reply["kakaoAssetVer"] = 1;
			reply["spineAssetVer"] = 1;
			reply["fontAssetVer"] = 1;
			reply["stageOffVersion"] = 0;
			reply["prologueAsset"] = 1;
			reply["rewardItem"] = new JsonArray();
			reply["fbImageUrl"] = "";
			reply["fbImageScoreFile"] = "";
			reply["fbImageLevelFile"] = "";
			reply["fbImageEpisodeFile"] = "";
			reply["fbPageUrl"] = "";
			reply["showoffStage"] = 0;
			reply["achieveStage"] = 0;
			reply["lang"] = new JsonArray();
			// Stage data (each stage of the map, Stage.cs FindStage) goes to a client whose stored stage version is
			// older than the server's.
			int nVersion = (int)Num(stages, "stageVersion");
			reply["stageVersion"] = nVersion;
			JsonArray listInfo = new JsonArray();
			if (FieldInt(form, "stageVersion", 0) < nVersion)
			{
				foreach (JsonNode row in stages["map"].AsArray())
					listInfo.Add(FindStage(stages, (int)row[0]));
			}
			reply["stageCount"] = listInfo.Count;
			reply["stageInfo"] = listInfo;
			return reply;
		}

		// Login: the player the pid names, a new one at the first login. userType 1 = ok.
		public static JsonObject T10002(Dictionary<string, string> form, JsonObject player)
		{
			string strPid = Field(form, "pid");
			// A sign-up of the device's own player that 10102 checked against the account (beforePid: the
			// welcome-back's Device, or Close) keeps the map and purse its login sends (-1 on a first login);
			// a deleted account's next start names no such player.
			if (player == null)
			{
				player = PlayerStore.Create(strPid);
				if (Field(form, "beforePid") == strPid)
					ApplyClientSync(form, player, true);
			}
			// The channel id (the SNS account signed in with; -1 for none) names the player to friends (10042 targetCid).
			KeepAccount(form, player);
			if (Field(form, "cid", "-1") != "-1")
				player["cid"] = Field(form, "cid");
			JsonObject shop = ServerData.Read("shop").AsObject();
			JsonObject reply = new JsonObject();
			reply["uid"] = (string)player["uid"];
			reply["connectAuth"] = (string)player["connectAuth"];
			reply["userType"] = 1;
			reply["sign"] = Num(player, "logins") == 0 ? 0 : 1;
			player["logins"] = Num(player, "logins") + 1;
			PlayerStore.Save(player);
			AddUserData(reply, player);
			reply["refreshTime"] = ServerData.Read("hearts")["refreshTime"].ToString();
			Hearts.AddLoginKeys(reply, player);
			reply["mapCurrent"] = Num(player, "mapCurrent", 1).ToString();
			reply["mapMax"] = Num(player, "mapMax", 1).ToString();
			reply["episodeBoss"] = 0;
			reply["serverTime"] = PlayerStore.Now().ToString();
			reply["serverVersion"] = "1";
			// [episodeNo, wait seconds, ruby price] a row, as the ticket popup and its timer read them
			reply["episodeList"] = ServerData.Read("stages")["episodes"].DeepClone();
			reply["openTime"] = OpenTime(player);
			reply["episodeNew"] = 0;
			// a friend-ticket slot with no ticket holds "-1", as the client resets it (CPopupBuyEpisode.Init_Popup counts the others)
			AddTicketKeys(reply, player);
			reply["mailCount"] = new JsonArray(0, 0);
			AddIndunLoginKeys(reply, player);
			reply["joinReward"] = new JsonArray(0, 0);
			reply["stageRewardGold"] = "100";
			reply["bossBonusScore"] = new JsonArray();
			foreach (string strKey in new[] { "itemList", "shopRuby", "shopHeart", "shopEvent", "itemContinue", "dailyItem" })
				reply[strKey] = shop[strKey].DeepClone();
			AddSettings(reply, player);
			return StartUpReply(form, player, reply);
		}

		// The stage map: one row per stage of stages.json, with the player's results and what is open.
		public static JsonObject T10010(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			reply["stageMap"] = StageMap(player);
			reply["openTime"] = OpenTime(player);
			return reply;
		}

		// Row: [stageNo, lineNo, episodeNo, episodeEnd, bossType, stageType, btnX, btnY, clearCount,
		// score, star, stageOpen, episodeOpen, helperStart, itemDiscount, turnAdd, star1, star2, star3]
		public static JsonArray StageMap(JsonObject player)
		{
			long nMax = player == null ? 1 : Num(player, "mapMax", 1);
			JsonObject results = player == null ? null : player["stages"] as JsonObject;
			JsonArray map = new JsonArray();
			foreach (JsonNode node in ServerData.Read("stages")["map"].AsArray())
			{
				JsonArray row = node.DeepClone().AsArray();
				int nStage = (int)row[0];
				JsonObject result = results == null ? null : results[nStage.ToString()] as JsonObject;
				if (result != null)
				{
					row[8] = (int)Num(result, "clearCount");
					row[9] = (int)Num(result, "score");
					row[10] = (int)Num(result, "star");
				}
				row[11] = nStage <= nMax ? 1 : 0;
				// episodeOpen as the client reads it: 0 for an open episode (Map.cs), else closed; an episode's last
				// stage (its boss) tells of the next episode, which its clear opens, or meets with the ticket
				row[12] = EpisodeOpen(player, (int)row[2] + (int)row[3]) ? 0 : 1;
				map.Add(row);
			}
			return map;
		}

		// The player's purse and items, as the client's SetUserDataSyc and login read them.
		public static void AddUserData(JsonObject reply, JsonObject player)
		{
			reply["heartTime"] = Num(player, "heartTime").ToString();
			reply["unlimited"] = "0";
			SyncReply(player, reply);
		}

		private static JsonArray Row(int nIndex, int nVersion)
		{
			return new JsonArray(nIndex, nVersion);
		}
	}
}
