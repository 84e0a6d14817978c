// Stand-in for the game's server: the shop (types 10021, 10022, 10026 and the ruby spends that
// 10013 carries in its "itemBuy" rows and in its play rows' continue and bought columns). Prices and counts come from the server's own shop lists,
// never from the client. A store purchase is granted only when it matches an order this server
// opened (10021) and that the store reported paid (10022 is sent by the client only for a paid
// purchase); each order is granted once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Handlers
	{
		// 10021: a store purchase begins; the server opens an order for the product.
		static JsonObject T10021(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			int nNo = FieldInt(form, "idx");
			JsonArray row = Shop.FindRow("shopRuby", nNo);
			// An event offer (Popup_KaKaoDetailEvent) sends its item no, a row of shop.json's eventGoods.
			JsonArray rowEvent = row == null ? Shop.FindRow("eventGoods", nNo) : null;
			if (player == null || (row == null && rowEvent == null))
			{
				reply["resultCode"] = 1;
				return reply;
			}
			JsonArray orders = Shop.Array(player, "orders");
			long lTid = 1000 + orders.Count + 1;
			string strProductId = row != null ? "ruby_" + (Shop.Index("shopRuby", nNo) + 1).ToString("000") : "event_" + nNo;
			JsonObject order = new JsonObject();
			order["tid"] = lTid;
			order["no"] = nNo;
			order["productId"] = strProductId;
			order["granted"] = false;
			if (rowEvent != null)
				order["event"] = true;
			orders.Add(order);

			JsonObject request = new JsonObject();
			request["productId"] = strProductId;
			request["orderId"] = lTid.ToString();
			reply["resultCode"] = 0;
			reply["transactionId"] = lTid.ToString();
			reply["productId"] = strProductId;
			reply["applicationId"] = "local";
			reply["responseBody"] = Uri.EscapeDataString(request.ToJsonString());
			return reply;
		}

		// 10022: the client reports purchases the store paid; each is granted once, if it matches an
		// open order.
		static JsonObject T10022(Dictionary<string, string> form, JsonObject player)
		{
			JsonObject reply = new JsonObject();
			JsonArray tran = new JsonArray();
			if (player == null)
			{
				reply["Verify"] = 1;
				return reply;
			}
			string strBody;
			form.TryGetValue("body", out strBody);
			JsonArray purchases = null;
			try
			{
				purchases = JsonNode.Parse("[" + (strBody ?? string.Empty) + "]") as JsonArray;
			}
			catch (JsonException)
			{
			}
			int nGranted = 0;
			foreach (JsonNode purchase in purchases ?? new JsonArray())
			{
				JsonObject order = Shop.FindOrder(player, purchase);
				if (order == null)
					continue;
				order["granted"] = true;
				nGranted++;
				if (order["event"] != null)
				{
					JsonArray rowEvent = Shop.FindRow("eventGoods", (int)order["no"]);
					GiveItem(player, (int)rowEvent[1], (int)rowEvent[2]);
					continue;
				}
				JsonArray row = Shop.FindRow("shopRuby", (int)order["no"]);
				int nCount = (int)row[1];
				player["ruby"] = Num(player, "ruby") + nCount;
				tran.Add(new JsonArray(nCount, ((double)row[2]).ToString("0.00"), order["no"].ToString(), order["tid"].ToString(), (string)purchase["transactionIdOnMarket"] ?? string.Empty));
			}
			Server.Log("shop: 10022, " + nGranted + " of " + (purchases == null ? 0 : purchases.Count) + " purchases granted");
			reply["Verify"] = nGranted > 0 ? 0 : 1;
			reply["tran"] = tran;
			reply["responseBody"] = Uri.EscapeDataString(strBody ?? string.Empty);
			reply["pkgType"] = 0;
			Shop.AddBalances(reply, player);
			return reply;
		}

		// Called by 10013 with its parsed body: the ruby spends, "itemBuy" rows [time, stage, price, no,
		// count, ruby, gold, heart]. A heart product of the server's list is paid with rubies at the
		// list's price and adds its hearts. Answers how many rows were kept (all, or those before the
		// first the player cannot pay).
		public static int KeepItemBuyRows(Dictionary<string, string> form, JsonNode body, JsonObject player)
		{
			JsonArray rows = body == null ? null : body["itemBuy"] as JsonArray;
			if (rows == null || player == null)
				return 0;
			int nKept = 0;
			foreach (JsonNode buy in rows)
			{
				JsonArray row = Shop.FindRow("shopHeart", int.Parse(buy[3].ToString()));
				if (row == null || Num(player, "ruby") < (long)(double)row[2])
					continue;
				player["ruby"] = Num(player, "ruby") - (long)(double)row[2];
				// Hearts refill on the device (its timer): the count it reports, less this purchase,
				// is the count before it.
				long nBefore = form.ContainsKey("clientHeart") ? FieldInt(form, "clientHeart") - (int)row[1] : Num(player, "heart");
				player["heart"] = Math.Max(0, nBefore) + (int)row[1];
				nKept++;
				Server.Log("shop: heart product " + row[0] + ", -" + row[2] + " ruby, +" + row[1] + " heart");
			}
			return nKept;
		}

		// Called by 10013 with its "play" rows: what a stage bought with rubies in play. The continue
		// column (16: a run's codes "201,202,", runs "/"-separated; 20n, 21n, 22(n+2) the n-th continue)
		// at the server's price of that continue (itemContinue: 3 prices, 3 discount prices), the bought
		// column (17: item codes 151 magic, 152 hammer, 153 brush) at the item list's price, one item each.
		public static void KeepPlayBuys(JsonArray plays, JsonObject player)
		{
			JsonArray prices = ServerData.Read("shop")["itemContinue"].AsArray();
			foreach (JsonNode node in plays)
			{
				JsonArray play = node as JsonArray;
				if (play == null || play.Count < 18)
					continue;
				int nCode;
				foreach (string strCode in play[16].ToString().Split('/', ','))
				{
					if (!int.TryParse(strCode, out nCode) || nCode <= 200)
						continue;
					int nTier = nCode >= 222 ? nCode - 222 : nCode % 10;
					long nPrice = (long)prices[nTier + 2] > 0 ? (long)prices[nTier + 2] : (long)prices[nTier - 1];
					player["ruby"] = Num(player, "ruby") - nPrice;
					Server.Log("stage " + LastLog(play[0]) + ": continue " + nCode + ", -" + nPrice + " ruby");
				}
				foreach (string strCode in play[17].ToString().Split('/', ','))
				{
					if (!int.TryParse(strCode, out nCode) || nCode < 151 || nCode > 153)
						continue;
					JsonArray row = Shop.FindRow("itemList", nCode);
					long nPrice = (long)row[2] > 0 ? (long)row[2] : (long)row[1];
					string strItem = new[] { "3", "1", "2" }[nCode - 151];
					player["ruby"] = Num(player, "ruby") - nPrice;
					player["items"][strItem] = Num(player["items"].AsObject(), strItem) + 1;
					Server.Log("stage " + LastLog(play[0]) + ": item " + nCode + " bought, -" + nPrice + " ruby");
				}
			}
		}

		// 10026: sent after an SDK web view (the coupon view among them) closes; nothing to answer.
		static JsonObject T10026(Dictionary<string, string> form, JsonObject player)
		{
			return new JsonObject();
		}
	}

	public static class Shop
	{
		public static void AddBalances(JsonObject reply, JsonObject player)
		{
			reply["ruby"] = Handlers.Num(player, "ruby").ToString();
			reply["gold"] = Handlers.Num(player, "gold").ToString();
			reply["heart"] = Handlers.Num(player, "heart").ToString();
		}

		/// <summary>
		/// The order a paid purchase answers: its request text carries the order id.
		/// </summary>
		internal static JsonObject FindOrder(JsonObject player, JsonNode purchase)
		{
			string strOrder = null;
			try
			{
				JsonNode request = JsonNode.Parse((string)purchase["purchaseData"]);
				strOrder = (string)request["orderId"];
			}
			catch (Exception)
			{
				return null;
			}
			foreach (JsonNode order in Array(player, "orders"))
			{
				if (order["tid"].ToString() == strOrder && !(bool)order["granted"])
					return (JsonObject)order;
			}
			return null;
		}

		/// <summary>
		/// A row [no, count, price, type, bonus, allCount] of a shop list of the login reply.
		/// </summary>
		internal static JsonArray FindRow(string strList, int nNo)
		{
			int nIndex = Index(strList, nNo);
			return nIndex < 0 ? null : (JsonArray)Rows(strList)[nIndex];
		}

		internal static int Index(string strList, int nNo)
		{
			JsonArray rows = Rows(strList);
			for (int i = 0; i < rows.Count; i++)
			{
				if ((int)rows[i][0] == nNo)
					return i;
			}
			return -1;
		}

		static JsonArray Rows(string strList)
		{
			JsonNode shop = ServerData.Read("shop");
			return (shop == null ? null : shop[strList] as JsonArray) ?? new JsonArray();
		}

		internal static JsonArray Array(JsonObject player, string strKey)
		{
			JsonArray array = player[strKey] as JsonArray;
			if (array == null)
			{
				array = new JsonArray();
				player[strKey] = array;
			}
			return array;
		}
	}
}
