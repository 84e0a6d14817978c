/*
 * Public callback type taking an IAPResult and a single Purchase.
 */
namespace DraveLio.IAP
{
	public delegate void OnPurchaseDelegate(IAPResult result, Purchase purchase);
}
