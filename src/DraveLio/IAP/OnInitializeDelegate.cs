/*
 * Public callback type whose only argument is an IAPResult.
 */
namespace DraveLio.IAP
{
    public delegate void OnInitializeDelegate(IAPResult result);
}
