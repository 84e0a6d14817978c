// Stand-in for the game's server (see Server.cs): each player's state, a JSON object in a file of its
// own (<dataFolder>/players/<uid>.json), and the plain data the server serves (data/<name>.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class PlayerStore
	{
		private static string s_strFolder;

		public static void Open(string strDataFolder)
		{
			s_strFolder = Path.Combine(Path.GetFullPath(strDataFolder), "players");
			Directory.CreateDirectory(s_strFolder);
		}

		public static List<JsonObject> All()
		{
			List<JsonObject> list = new List<JsonObject>();
			foreach (string strFile in Directory.GetFiles(s_strFolder, "*.json"))
				list.Add(JsonNode.Parse(File.ReadAllText(strFile)).AsObject());
			list.Sort((a, b) => long.Parse((string)a["uid"]).CompareTo(long.Parse((string)b["uid"])));
			return list;
		}

		// The players that others see (friends, rankings, stage rows, channels): a withdrawn one (10091) is left out.
		public static List<JsonObject> Listed()
		{
			return All().FindAll(p => (int?)p["withdrawal"] != 1);
		}

		public static JsonObject Find(string strUid)
		{
			long nUid;
			if (!long.TryParse(strUid, out nUid))
				return null;
			string strFile = Path.Combine(s_strFolder, nUid + ".json");
			return File.Exists(strFile) ? JsonNode.Parse(File.ReadAllText(strFile)).AsObject() : null;
		}

		public static JsonObject FindByPid(string strPid)
		{
			foreach (JsonObject player in All())
			{
				if ((string)player["pid"] == strPid)
					return player;
			}
			return null;
		}

		public static void Save(JsonObject player)
		{
			File.WriteAllText(Path.Combine(s_strFolder, (string)player["uid"] + ".json"), player.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		// A new player (sign-up): the shared keys, with what a new account starts with.
		public static JsonObject Create(string strPid)
		{
			long nUid = 1000;
			foreach (JsonObject other in All())
				nUid = Math.Max(nUid, long.Parse((string)other["uid"]));
			JsonObject player = new JsonObject();
			player["uid"] = (nUid + 1).ToString();
			player["pid"] = strPid;
			player["connectAuth"] = Guid.NewGuid().ToString("N");
			player["nick"] = "Player " + (nUid + 1);
			player["heart"] = 5;
			player["heartTime"] = 0;
			player["gold"] = 0;
			player["ruby"] = 0;
			player["items"] = new JsonObject { ["0"] = 0, ["1"] = 0, ["2"] = 0, ["3"] = 0, ["4"] = 0, ["5"] = 0 };
			player["mapCurrent"] = 1;
			player["mapMax"] = 1;
			player["stages"] = new JsonObject();
			player["mail"] = new JsonArray();
			player["settings"] = new JsonObject();
			Save(player);
			Server.Log("sign-up: uid " + (nUid + 1) + " pid " + strPid);
			return player;
		}

		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}

	public static class ServerData
	{
		private static readonly Dictionary<string, JsonNode> s_dicCache = new Dictionary<string, JsonNode>();

		// data/<name>.json next to the program (copied at build), else in the source folder.
		public static JsonNode Read(string strName)
		{
			JsonNode node;
			if (s_dicCache.TryGetValue(strName, out node))
				return node.DeepClone();
			string strFile = Path.Combine(AppContext.BaseDirectory, "data", strName + ".json");
			if (!File.Exists(strFile))
				strFile = Path.Combine(AppContext.BaseDirectory, "../../../data", strName + ".json");
			node = JsonNode.Parse(File.ReadAllText(strFile));
			s_dicCache[strName] = node;
			return node.DeepClone();
		}
	}
}
