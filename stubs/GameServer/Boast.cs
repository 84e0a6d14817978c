// Stand-in for the game's server (see Server.cs): 10043, a boast posted (rewardType: the emRewardType of the
// score, level or episode boast; friendCid: the friend it names, -1 for none), kept as the player's count.
// Key kept: `boasts` (object rewardType -> count). The client reads nothing of the reply.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		public static JsonObject T10043(Dictionary<string, string> form, JsonObject player)
		{
			if (player == null)
				return new JsonObject();
			if (!(player["boasts"] is JsonObject))
				player["boasts"] = new JsonObject();
			string strType = Field(form, "rewardType", "0");
			player["boasts"][strType] = Num(player["boasts"].AsObject(), strType) + 1;
			Server.Log("boast " + strType + " by " + (string)player["uid"] + " (friend " + Field(form, "friendCid", "-1") + ")");
			return new JsonObject();
		}
	}
}
