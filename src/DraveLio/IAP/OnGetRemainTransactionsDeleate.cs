/*
 * Public callback type taking an IAPResult and a List of Purchase.
 */
using System.Collections.Generic;

namespace DraveLio.IAP
{
	public delegate void OnGetRemainTransactionsDeleate(IAPResult result, List<Purchase> purchases);
}
