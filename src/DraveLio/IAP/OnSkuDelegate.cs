/*
 * Public callback type taking an IAPResult and a List of IAPSku.
 */
using System.Collections.Generic;

namespace DraveLio.IAP
{
	public delegate void OnSkuDelegate(IAPResult result, List<IAPSku> skuList);
}
