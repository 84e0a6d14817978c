/*
 * Internal in-app purchase contract: setSkuZone and startupSkuService take no listener, while
 * createIAP (by StoreType or by string), initialize, getRemainTransactions, consumeItems, purchase
 * and skuList report back through OnCallback.onResponse, tagged with one of six CallbackType
 * values plus a string response.
 */
using System;

namespace DraveLio.IAP
{
	internal interface IIAP
	{
		void setSkuZone(String zone);
		
		void startupSkuService(StoreType storeType, String gameCode);
		
		void createIAP(StoreType storeType, bool debuggable, OnCallback listener);
		
		void createIAP(String storeType, bool debuggable, OnCallback listener);

		void initialize(String applicationId, OnCallback listener);

		void getRemainTransactions(OnCallback listener);

		void consumeItems(String purchases, OnCallback listener);

		void purchase(String itemInfo, long transactionId, OnCallback listener);

		void skuList(String skuInfo, OnCallback listener);
	}

	internal enum CallbackType
	{
		CREATE,
		INITIALIZE,
		GETREMAIN,
		CONSUME,
		PURCHASE,
		SKULIST
	}

	internal interface OnCallback
	{
		void onResponse(CallbackType type, String response);
	}
}
