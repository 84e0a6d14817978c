// Stand-in for the DraveLio IAP store plug-in: PurchaseData, the request of one purchase, called members only.
using System;

namespace DraveLio.IAP
{
	/// <summary>
	/// The account, the platform and the game server's purchase request, plus the access token.
	/// </summary>
	public class PurchaseData
	{
		string m_strResponse;

		public PurchaseData(string strAccountSeq, string strPlatformCode, string strResponse)
		{
			m_strResponse = strResponse;
		}

		public void setAccessToken(string strAccessToken)
		{
		}

		internal string Response
		{
			get { return m_strResponse; }
		}
	}
}
