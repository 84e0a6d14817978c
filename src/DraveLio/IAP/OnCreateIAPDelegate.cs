/*
 * Public callback type whose one parameter is an IAPResult.
 */
namespace DraveLio.IAP
{
	public delegate void OnCreateIAPDelegate(IAPResult result);
}
