// Stand-in for the app's Java activity (UnityPlayer.currentActivity) where the game's scripts call it
// (JNICall_U_*): Google Play game services for CGameCenterManager, a plain local account that signs in
// at once, keeps the achievements unlocked and the leaderboard scores sent in this run and logs what the
// achievements and leaderboard screens would show; and for CLoginManager the Facebook friends who do
// not play yet (NMFacebook.FriendsNotPlayingJson) and the app requests to friends (sent at once, logged). Nothing is sent anywhere. Answers reach the game on a
// later frame (the activity's UnitySendMessage to the object that carries the receiver).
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
					SendToGame<CGameCenterManager>("Call_J_O_GameCenterLogin", "Success");
					break;
				case "JNICall_U_GetBuddyForFacebook":
					int nCount;
					string strFriends = NMFacebook.FriendsNotPlayingJson(out nCount);
					Debug.Log("[Facebook] friends not playing : " + nCount);
					SendToGame<CLoginManager>("OnGetBuddyForFacebookNotGame", strFriends);
					break;
				case "JNICall_U_SendMessageForFacebook":
					Debug.Log("[Facebook] request to " + args[0] + " : \"" + args[1] + "\" sent");
					SendToGame<CLoginManager>("Call_J_O_ComplatedSendMessageForFacebook", "1/" + args[0]);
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

		// UnityPlayer.UnitySendMessage: to the object that carries T.
		static void SendToGame<T>(string strMethod, string strValue) where T : MonoBehaviour
		{
			SdkCallbackRunner.Post(delegate
			{
				T target = Object.FindObjectOfType<T>();
				if (target != null)
					target.SendMessage(strMethod, strValue);
			});
		}
	}
}
