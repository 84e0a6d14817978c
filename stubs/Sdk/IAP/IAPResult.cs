// Stand-in for the DraveLio IAP store plug-in: IAPResult, the outcome of a store call, called members only.
using System;
using LitJson;

namespace DraveLio.IAP
{
	/// <summary>
	/// Response 0 is success. InappManager reads 5 as the player's cancel and 3 (on consume) as
	/// already delivered; this store answers with neither, an unpaid purchase being an error (6).
	/// </summary>
	public class IAPResult : IResult
	{
		internal const int RESPONSE_OK = 0;
		internal const int RESPONSE_NOT_INITIALIZED = 2;
		internal const int RESPONSE_ERROR = 6;

		int m_nResponse;
		string m_strMessage;

		internal IAPResult(int nResponse, string strMessage)
		{
			m_nResponse = nResponse;
			m_strMessage = strMessage;
		}

		public int getResponse()
		{
			return m_nResponse;
		}

		public String getMessage()
		{
			return m_strMessage;
		}

		public bool isSuccess()
		{
			return m_nResponse == RESPONSE_OK;
		}

		public String toJSONString()
		{
			JsonWriter json = new JsonWriter();
			json.WriteObjectStart();
			json.WritePropertyName("response");
			json.Write(m_nResponse);
			json.WritePropertyName("message");
			json.Write(m_strMessage);
			json.WriteObjectEnd();
			return json.ToString();
		}
	}
}
