// Stand-in for the DraveLio IAP store plug-in: ConsumeData, the request to deliver verified purchases, called members only.
using System;

namespace DraveLio.IAP
{
	/// <summary>
	/// isPurchase: true after a new purchase, false for purchases left from before; response is
	/// the game server's consume request.
	/// </summary>
	public class ConsumeData
	{
		public ConsumeData(bool isPurchase, string strResponse)
		{
		}
	}
}
