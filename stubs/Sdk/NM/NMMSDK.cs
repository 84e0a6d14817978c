// Stand-in for the publisher SDK (NM*): NMMSDK, the pay values of the QQ/WeChat MSDK login, called members only.
using System;

/// <summary>
/// The pay token and platform keys come from a QQ or WeChat login on the device; the local account
/// has none, so they are empty.
/// </summary>
public static class NMMSDK
{
	public static string GetPayToken()
	{
		return string.Empty;
	}

	public static string GetPfKey()
	{
		return string.Empty;
	}

	public static string GetPf(string strExtra)
	{
		return string.Empty;
	}
}
