// Stand-in for the game's server (see Server.cs): a Facebook account that a player already holds, signed in
// on another device. 10102 answers the player of `pid` (the SDK's player who holds the account) as the
// client shows and compares it (uid "-1" when there is none); 10103 says whether a player (not withdrawn)
// holds the channel id `cid` (result 1) or none (0). A login (10002) with a channel id takes it from any other player
// who held it (after the SDK's Update the account is this player's). Keys kept: `cid` (StartUp.cs), `locale`
// (the login's).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		public static JsonObject T10102(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject holder = PlayerStore.FindByPid(Field(form, "pid"));
			JsonObject reply = new JsonObject();
			reply["uid"] = holder == null ? "-1" : (string)holder["uid"];
			if (holder != null)
			{
				reply["heart"] = Num(holder, "heart").ToString();
				reply["gold"] = Num(holder, "gold").ToString();
				reply["ruby"] = Num(holder, "ruby").ToString();
				reply["mapMax"] = Num(holder, "mapMax", 1).ToString();
				reply["locale"] = (string)holder["locale"] ?? "";
			}
			return reply;
		}

		public static JsonObject T10103(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			reply["result"] = ChannelHeld(Field(form, "cid", "-1")) ? 1 : 0;
			return reply;
		}

		// The login's locale and channel id: the channel id is this player's, no other's.
		public static void KeepAccount(Dictionary<string, string> form, JsonObject player)
		{
			player["locale"] = Field(form, "locale");
			string strCid = Field(form, "cid", "-1");
			foreach (JsonObject other in PlayerStore.All())
			{
				if (strCid == "-1" || (string)other["cid"] != strCid || (string)other["uid"] == (string)player["uid"])
					continue;
				other.Remove("cid");
				PlayerStore.Save(other);
				Server.Log("channel " + strCid + " moved from " + (string)other["uid"] + " to " + (string)player["uid"]);
			}
		}

		private static bool ChannelHeld(string strCid)
		{
			foreach (JsonObject other in PlayerStore.Listed())
			{
				if ((string)other["cid"] == strCid)
					return true;
			}
			return false;
		}
	}
}
