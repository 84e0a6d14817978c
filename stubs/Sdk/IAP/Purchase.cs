// Stand-in for the DraveLio IAP store plug-in: Purchase, one paid purchase as the store reports it, called members only.
using System;
using LitJson;

namespace DraveLio.IAP
{
	/// <summary>
	/// Made only for a purchase a test let answer paid. The product id is the "productId" of the
	/// purchase request when it is JSON carrying one, else the request text itself; the market
	/// values say it was not paid on any market.
	/// </summary>
	public class Purchase : IPurchase
	{
		long m_lTransactionId;
		string m_strItemId = string.Empty;
		string m_strProductId = string.Empty;
		string m_strPurchaseData = string.Empty;

		internal Purchase(long lTransactionId, PurchaseData data)
		{
			m_lTransactionId = lTransactionId;
			m_strPurchaseData = data.Response ?? string.Empty;
			m_strProductId = m_strPurchaseData;
			try
			{
				JsonData json = JsonMapper.ToObject(m_strPurchaseData);
				if (json.IsObject && json.ContainsKey("productId"))
					m_strProductId = json["productId"].ToString();
				if (json.IsObject && json.ContainsKey("itemId"))
					m_strItemId = json["itemId"].ToString();
			}
			catch (JsonException)
			{
			}
		}

		public long getTransactionId()
		{
			return m_lTransactionId;
		}

		public void setTransactionId(long transactionId)
		{
			m_lTransactionId = transactionId;
		}

		public String getItemId()
		{
			return m_strItemId;
		}

		public String getProductId()
		{
			return m_strProductId;
		}

		public String getTransactionIdOnMarket()
		{
			return "TEST." + m_lTransactionId;
		}

		public String getCurrencyCodeOnMarket()
		{
			return string.Empty;
		}

		public String getAmountMicrosOnMarket()
		{
			return "0";
		}

		public String getIpaddr()
		{
			return string.Empty;
		}

		public String getPurchaseData()
		{
			return m_strPurchaseData;
		}

		public String getSignature()
		{
			return string.Empty;
		}

		public String getReceipt()
		{
			return string.Empty;
		}

		public String getPromoFlag()
		{
			return "N";
		}

		public String toJSONString()
		{
			JsonWriter json = new JsonWriter();
			toJSONWriter(ref json);
			return json.ToString();
		}

		/// <summary>
		/// Writes this purchase as one JSON object into the caller's writer (an array element in
		/// InappManager).
		/// </summary>
		public void toJSONWriter(ref JsonWriter json)
		{
			json.WriteObjectStart();
			json.WritePropertyName("transactionId");
			json.Write(m_lTransactionId);
			json.WritePropertyName("itemId");
			json.Write(getItemId());
			json.WritePropertyName("productId");
			json.Write(getProductId());
			json.WritePropertyName("transactionIdOnMarket");
			json.Write(getTransactionIdOnMarket());
			json.WritePropertyName("currencyCodeOnMarket");
			json.Write(getCurrencyCodeOnMarket());
			json.WritePropertyName("amountMicrosOnMarket");
			json.Write(getAmountMicrosOnMarket());
			json.WritePropertyName("ipaddr");
			json.Write(getIpaddr());
			json.WritePropertyName("purchaseData");
			json.Write(getPurchaseData());
			json.WritePropertyName("signature");
			json.Write(getSignature());
			json.WritePropertyName("receipt");
			json.Write(getReceipt());
			json.WritePropertyName("promoFlag");
			json.Write(getPromoFlag());
			json.WriteObjectEnd();
		}
	}
}
