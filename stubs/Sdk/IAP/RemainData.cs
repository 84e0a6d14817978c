// Stand-in for the DraveLio IAP store plug-in: RemainData, the purchases left unconsumed, called members only.
using System;
using System.Collections.Generic;

namespace DraveLio.IAP
{
	public class RemainData
	{
		List<Purchase> m_listPurchase;

		public RemainData(List<Purchase> listPurchase)
		{
			m_listPurchase = listPurchase != null ? new List<Purchase>(listPurchase) : new List<Purchase>();
		}

		public List<Purchase> getRemainData()
		{
			return m_listPurchase;
		}
	}
}
