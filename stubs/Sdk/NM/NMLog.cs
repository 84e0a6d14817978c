// Stand-in for the publisher SDK (NM*): NMLog, the game-log sender, called members only.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Game logs are accepted and written to the console, sent nowhere.
/// </summary>
public static class NMLog
{
	public static void SendGameLog(int nLogID, int nLogDetailID, string strUserNo, Dictionary<string, object> dicLogData)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("[NMLog] SendGameLog ").Append(nLogID).Append('/').Append(nLogDetailID).Append(" user ").Append(strUserNo);
		if (dicLogData != null)
		{
			foreach (KeyValuePair<string, object> pair in dicLogData)
				builder.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
		}
		Debug.Log(builder.ToString());
	}
}
