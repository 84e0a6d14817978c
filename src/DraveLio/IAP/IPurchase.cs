/*
 * Internal purchase record: only the long transaction id can be set, every other field is read
 * back as a String, and toJSONString returns a String.
 */
using System;

namespace DraveLio.IAP
{
	internal interface IPurchase
	{
		long getTransactionId();
		void setTransactionId(long transactionId);

		String getItemId();
		String getProductId();
		String getTransactionIdOnMarket();
		String getCurrencyCodeOnMarket();
		String getAmountMicrosOnMarket();
		String getIpaddr();
		String getPurchaseData();
		String getSignature();
		String getReceipt();
		String getPromoFlag();

		String toJSONString();
	}
}
