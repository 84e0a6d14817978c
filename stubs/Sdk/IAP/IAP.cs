// Stand-in for the DraveLio IAP store plug-in: IAP, the store calls InappManager makes, called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraveLio.IAP
{
	/// <summary>
	/// A store on a device where nothing gets paid: createIAP initialises it, every purchase
	/// answers unpaid (a failure result and no Purchase), nothing is left to consume, and consuming
	/// succeeds. Answers come through the listener on a later frame. Only a test can make it answer
	/// paid, by setting TestAnswerPaid; such purchases stay pending (getRemainTransactions) until
	/// consumed. No key, setting or start of the program sets it.
	/// </summary>
	public static class IAP
	{
		/// <summary>
		/// Test hook, set only by tests: purchases answer paid while it is true.
		/// </summary>
		public static bool TestAnswerPaid = false;

		static bool s_bCreated = false;
		static List<Purchase> s_listPending = new List<Purchase>();
		static long s_lLastTransactionId = 0;

		public static void createIAP(StoreType storeType, bool debuggable, OnCreateIAPDelegate listener)
		{
			s_bCreated = true;
			IAPResult result = new IAPResult(IAPResult.RESPONSE_OK, "IAP created (" + storeType + ")");
			Answer("createIAP", result);
			if (listener != null)
				SdkCallbackRunner.Post(delegate { listener(result); });
		}

		public static void purchase(PurchaseData data, OnPurchaseDelegate listener)
		{
			IAPResult result;
			Purchase purchase = null;
			if (!s_bCreated)
			{
				result = new IAPResult(IAPResult.RESPONSE_NOT_INITIALIZED, "IAP is not created");
			}
			else if (data == null)
			{
				result = new IAPResult(IAPResult.RESPONSE_ERROR, "No purchase data");
			}
			else if (TestAnswerPaid)
			{
				s_lLastTransactionId++;
				purchase = new Purchase(s_lLastTransactionId, data);
				s_listPending.Add(purchase);
				result = new IAPResult(IAPResult.RESPONSE_OK, "Paid (test)");
			}
			else
			{
				result = new IAPResult(IAPResult.RESPONSE_ERROR, "Payment not made");
			}

			Answer("purchase", result);
			if (listener != null)
				SdkCallbackRunner.Post(delegate { listener(result, purchase); });
		}

		public static void getRemainTransactions(OnGetRemainTransactionsDeleate listener)
		{
			IAPResult result;
			List<Purchase> listRemain = null;
			if (!s_bCreated)
			{
				result = new IAPResult(IAPResult.RESPONSE_NOT_INITIALIZED, "IAP is not created");
			}
			else
			{
				listRemain = new List<Purchase>(s_listPending);
				result = new IAPResult(IAPResult.RESPONSE_OK, listRemain.Count + " remain");
			}

			Answer("getRemainTransactions", result);
			if (listener != null)
				SdkCallbackRunner.Post(delegate { listener(result, listRemain); });
		}

		/// <summary>
		/// The verified purchases are delivered: nothing stays pending.
		/// </summary>
		public static void consumeItems(ConsumeData data, OnConsumeItemsDelegate listener)
		{
			IAPResult result;
			if (!s_bCreated)
			{
				result = new IAPResult(IAPResult.RESPONSE_NOT_INITIALIZED, "IAP is not created");
			}
			else
			{
				result = new IAPResult(IAPResult.RESPONSE_OK, s_listPending.Count + " consumed");
				s_listPending.Clear();
			}

			Answer("consumeItems", result);
			if (listener != null)
				SdkCallbackRunner.Post(delegate { listener(result); });
		}

		static void Answer(string strWhat, IAPResult result)
		{
			Debug.Log("[IAP] " + strWhat + " : " + result.toJSONString());
		}
	}
}
