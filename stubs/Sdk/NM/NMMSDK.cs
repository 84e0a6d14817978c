// Stand-in for the publisher SDK (NM*): NMMSDK, the pay values of the QQ/WeChat MSDK login, called members only.
using System;
using UnityEngine;

/// <summary>
/// The pay token and platform keys come from a QQ or WeChat login on the device; the local account
/// has none, so they are empty (each call logs its answer).
/// </summary>
public static class NMMSDK
{
	public static string GetPayToken()
	{
		Debug.Log("[NMMSDK] GetPayToken : \"\"");
		return string.Empty;
	}

	public static string GetPfKey()
	{
		Debug.Log("[NMMSDK] GetPfKey : \"\"");
		return string.Empty;
	}

	public static string GetPf(string strExtra)
	{
		Debug.Log("[NMMSDK] GetPf : \"\"");
		return string.Empty;
	}
}
