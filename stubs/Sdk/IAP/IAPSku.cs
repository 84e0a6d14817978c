// Stand-in for the DraveLio IAP store plug-in: IAPSku and its nested Reward, named by ISku and OnSkuDelegate; nothing in the game reads a SKU.
using System;

namespace DraveLio.IAP
{
	public class IAPSku
	{
		public class Reward
		{
		}
	}
}
