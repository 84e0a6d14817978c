// Stand-in for the game's server (see Server.cs): the game-server calls, one static method per `type`,
// T<type>(form, player), found by reflection. Each area keeps its handlers in a file of its own
// (Login.cs, Stage.cs, Shop.cs, Mail.cs ...), all parts of this class. Shared helpers are here.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// A form field, or the default when it is missing or empty.
		public static string Field(Dictionary<string, string> form, string strKey, string strDefault = "")
		{
			string strValue;
			return form.TryGetValue(strKey, out strValue) && strValue != "" ? strValue : strDefault;
		}

		public static int FieldInt(Dictionary<string, string> form, string strKey, int nDefault = 0)
		{
			int nValue;
			return int.TryParse(Field(form, strKey), out nValue) ? nValue : nDefault;
		}

		public static long Num(JsonObject obj, string strKey, long nDefault = 0)
		{
			JsonNode node = obj[strKey];
			if (node == null)
				return nDefault;
			long nValue;
			return long.TryParse(node.ToString(), out nValue) ? nValue : nDefault;
		}
	}
}
