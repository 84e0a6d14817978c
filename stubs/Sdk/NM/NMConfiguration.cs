// Stand-in for the publisher SDK (NM*): NMConfiguration, the SDK's settings, called members only.
using System;

public static class NMConfiguration
{
	/// <summary>
	/// Names this stand-in rather than a version of the real SDK.
	/// </summary>
	public static string GetSDKVersion()
	{
		return "stand-in";
	}
}
