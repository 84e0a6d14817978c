// Stand-in for Google Play game services as the app's Java activity offers them to CGameCenterManager
// (the JNICall_U_* calls on UnityPlayer.currentActivity): a plain local account that signs in at once,
// keeps the achievements unlocked and the leaderboard scores sent in this run, and logs what the
// achievements and leaderboard screens would show. Nothing is sent anywhere. Answers reach the game on
// a later frame (the activity's UnitySendMessage to the CGameCenterManager object).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class AndroidJavaSide
	{
		static readonly List<string> s_listAchievement = new List<string>();
		static readonly Dictionary<string, string> s_dicScore = new Dictionary<string, string>();

		static partial void OnCall(string strClass, string strMethod, object[] args)
		{
			if (!strClass.EndsWith("currentActivity"))
				return;
			switch (strMethod)
			{
				case "JNICall_U_GameCenterLogin":
					Debug.Log("[GooglePlay] sign-in : Success");
					SendToGame("Call_J_O_GameCenterLogin", "Success");
					break;
				case "JNICall_U_GameCenterLogout":
					Debug.Log("[GooglePlay] sign-out");
					break;
				case "JNICall_U_UnlockAchievements":
					if (!s_listAchievement.Contains((string)args[0]))
						s_listAchievement.Add((string)args[0]);
					Debug.Log("[GooglePlay] achievement unlocked : " + args[0]);
					break;
				case "JNICall_U_LeaderBoardScore":
					s_dicScore[(string)args[0]] = (string)args[1];
					Debug.Log("[GooglePlay] leaderboard score : " + args[0] + " = " + args[1]);
					break;
				case "JNICall_U_ShowAchievements":
					Debug.Log("[GooglePlay] achievements screen : " + s_listAchievement.Count + " unlocked" + (s_listAchievement.Count > 0 ? " (" + string.Join(", ", s_listAchievement.ToArray()) + ")" : string.Empty));
					break;
				case "JNICall_U_ShowLeaderboard":
					List<string> listScore = new List<string>();
					foreach (KeyValuePair<string, string> pair in s_dicScore)
						listScore.Add(pair.Key + " = " + pair.Value);
					Debug.Log("[GooglePlay] leaderboard screen : " + (listScore.Count > 0 ? string.Join(", ", listScore.ToArray()) : "no score sent"));
					break;
			}
		}

		// UnityPlayer.UnitySendMessage: to the object that carries CGameCenterManager.
		static void SendToGame(string strMethod, string strValue)
		{
			SdkCallbackRunner.Post(delegate
			{
				CGameCenterManager target = Object.FindObjectOfType<CGameCenterManager>();
				if (target != null)
					target.SendMessage(strMethod, strValue);
			});
		}
	}
}
