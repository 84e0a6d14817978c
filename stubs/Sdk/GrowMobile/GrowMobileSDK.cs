// Stand-in for the GrowMobile SDK (install/open tracking): GrowMobileSDK, called members only.
using System;
using UnityEngine;

/// <summary>
/// The app-open report is logged, sent nowhere.
/// </summary>
public static class GrowMobileSDK
{
	public static void reportOpen()
	{
		Debug.Log("[GrowMobile] reportOpen");
	}
}
