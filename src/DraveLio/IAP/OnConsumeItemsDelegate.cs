/*
 * Public callback type that receives a single IAPResult argument.
 */
namespace DraveLio.IAP
{
	public delegate void OnConsumeItemsDelegate(IAPResult result);
}
