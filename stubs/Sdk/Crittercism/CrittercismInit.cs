// Stand-in for the Crittercism crash-reporting SDK: CrittercismInit, called members only.
using System;
using UnityEngine;

/// <summary>
/// There is no crash-report service here: the user name is kept for the run and logged.
/// </summary>
public static class CrittercismInit
{
	static string s_strUserName = string.Empty;

	public static void SetUserName(string strUserName)
	{
		s_strUserName = strUserName ?? string.Empty;
		Debug.Log("[Crittercism] SetUserName " + s_strUserName);
	}
}
