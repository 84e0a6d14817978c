// Stand-in for the publisher SDK (NM*): NMPush, push settings, push messages and local notifications, called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's push consent on the device (in PlayerPrefs, as NMSession keeps the player id;
/// on until set otherwise) and the settings per notification id for this run, accepts push messages
/// (logged, sent nowhere) and numbers local notifications, which are logged and never shown: there
/// is no notification tray here.
/// </summary>
public static class NMPush
{
	public delegate void GetUsePushNotificationDelegate(NMResult result, bool use);
	public delegate void GetUsePushNotificationListDelegate(NMResult result, List<NMUsePush> usePushList);
	public delegate void SetUsePushNotificationDelegate(NMResult result);
	public delegate void SendPushNotificationDelegate(NMResult result);

	const string KEY_USE = "NMPush.Use";
	static Dictionary<int, bool> s_dicUseByID = new Dictionary<int, bool>();
	static int s_nLastLocalID = 0;
	static HashSet<int> s_setLocalID = new HashSet<int>();

	public static void GetUsePushNotification(GetUsePushNotificationDelegate onGet)
	{
		NMResult result = Answer("GetUsePushNotification");
		bool bUse = PlayerPrefs.GetInt(KEY_USE, 1) == 1;
		if (onGet != null)
			SdkCallbackRunner.Post(delegate { onGet(result, bUse); });
	}

	public static void GetUsePushNotificationList(GetUsePushNotificationListDelegate onGet)
	{
		NMResult result = Answer("GetUsePushNotificationList");
		List<NMUsePush> listUse = null;
		if (result.IsSuccess())
		{
			listUse = new List<NMUsePush>();
			foreach (KeyValuePair<int, bool> pair in s_dicUseByID)
				listUse.Add(new NMUsePush(pair.Key, pair.Value));
		}
		if (onGet != null)
			SdkCallbackRunner.Post(delegate { onGet(result, listUse); });
	}

	public static void SetUsePushNotification(bool bUse, SetUsePushNotificationDelegate onSet)
	{
		NMResult result = Answer("SetUsePushNotification " + bUse);
		if (result.IsSuccess())
		{
			PlayerPrefs.SetInt(KEY_USE, bUse ? 1 : 0);
			PlayerPrefs.Save();
		}
		if (onSet != null)
			SdkCallbackRunner.Post(delegate { onSet(result); });
	}

	public static void SetUsePushNotification(bool bUse, int nNotificationID, SetUsePushNotificationDelegate onSet)
	{
		NMResult result = Answer("SetUsePushNotification " + bUse + " for " + nNotificationID);
		if (result.IsSuccess())
			s_dicUseByID[nNotificationID] = bUse;
		if (onSet != null)
			SdkCallbackRunner.Post(delegate { onSet(result); });
	}

	public static void SendPushNotification(string strMessage, List<string> listPlayerID, SendPushNotificationDelegate onSend)
	{
		Send(strMessage, 0, listPlayerID, onSend);
	}

	public static void SendPushNotification(string strMessage, int nNotificationID, List<string> listPlayerID, SendPushNotificationDelegate onSend)
	{
		Send(strMessage, nNotificationID, listPlayerID, onSend);
	}

	/// <summary>
	/// Returns the id of the new local notification, for CancelLocalNotification.
	/// </summary>
	public static int SetLocalNotification(int nAfterSecond, string strMessage, int nBadge, string strSound, Dictionary<string, object> dicExtras)
	{
		s_nLastLocalID++;
		s_setLocalID.Add(s_nLastLocalID);
		Debug.Log("[NMPush] SetLocalNotification " + s_nLastLocalID + " in " + nAfterSecond + "s : \"" + strMessage + "\"");
		return s_nLastLocalID;
	}

	public static void CancelLocalNotification(int nLocalNotificationID)
	{
		bool bFound = s_setLocalID.Remove(nLocalNotificationID);
		Debug.Log("[NMPush] CancelLocalNotification " + nLocalNotificationID + (bFound ? string.Empty : " (none)"));
	}

	static void Send(string strMessage, int nNotificationID, List<string> listPlayerID, SendPushNotificationDelegate onSend)
	{
		string strTo = listPlayerID != null ? string.Join(",", listPlayerID.ToArray()) : string.Empty;
		NMResult result = Answer("SendPushNotification " + nNotificationID + " to [" + strTo + "] : \"" + strMessage + "\"");
		if (onSend != null)
			SdkCallbackRunner.Post(delegate { onSend(result); });
	}

	static NMResult Answer(string strWhat)
	{
		NMResult result = NMSession.TakeResult();
		Debug.Log("[NMPush] " + strWhat + " : " + result);
		return result;
	}
}
