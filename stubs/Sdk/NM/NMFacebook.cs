// Stand-in for the publisher SDK (NM*): NMFacebook, the Facebook channel calls, called members only.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Answers for the local account once its Facebook channel is connected (NMSession): its own
/// profile, and posts and invitations accepted (logged, sent nowhere). Its friends who play are the
/// other local accounts connected to Facebook beside it: the save folders next to this one
/// (Application.persistentDataPath's parent) share a list of them (facebook-accounts.txt, one
/// "player id, Facebook id" a line), which stands in for Facebook's friend graph; its friends who
/// do not play are listed beside it (facebook-people.txt, FriendsNotPlayingJson); an account is held
/// by one player, whose line a channel connection's Update rewrites (MoveAccount) and the player's
/// withdrawal drops (DropAccount). Without a connected Facebook channel the calls fail as the SDK
/// does with no access token.
/// </summary>
public static class NMFacebook
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMFacebookProfile facebookProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMFacebookProfile> facebookProfileList);
	public delegate void InviteFriendsDelegate(NMResult result, List<string> inviteeFacebookIDList);
	public delegate void PostStatusUpdateDelegate(NMResult result);
	public delegate void PostPhotoDelegate(NMResult result);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMResult result = Answer("RequestMyProfile");
		NMFacebookProfile profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = new NMFacebookProfile(session.GetPlayerID(), session.GetChannelID(NMChannel.Facebook), NMSession.ACCOUNT_NAME);
			Dictionary<string, string> dicAccount = ReadAccounts();
			if (!dicAccount.ContainsKey(profile.PlayerID))
				File.AppendAllText(AccountsFile(), profile.PlayerID + "," + profile.FacebookID + "\n");
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMResult result = Answer("RequestFriends");
		List<NMFacebookProfile> listFriend = result.IsSuccess() ? new List<NMFacebookProfile>() : null;
		if (listFriend != null)
		{
			foreach (KeyValuePair<string, string> pair in ReadAccounts())
			{
				if (pair.Key != NMSession.GetInstance().GetPlayerID())
					listFriend.Add(new NMFacebookProfile(pair.Key, pair.Value, NMSession.ACCOUNT_NAME));
			}
			Debug.Log("[NMFacebook] friends who play : " + listFriend.Count);
		}

		if (onRequestFriends != null)
			SdkCallbackRunner.Post(delegate { onRequestFriends(result, listFriend); });
	}

	/// <summary>
	/// The invitation dialog closes with nobody chosen: the account has no friends.
	/// </summary>
	public static void InviteFriends(string strTitle, string strMessage, InviteFriendsDelegate onInviteFriends)
	{
		NMResult result = Answer("InviteFriends \"" + strTitle + "\"");
		List<string> listInvitee = result.IsSuccess() ? new List<string>() : null;

		if (onInviteFriends != null)
			SdkCallbackRunner.Post(delegate { onInviteFriends(result, listInvitee); });
	}

	public static void PostStatusUpdate(string strMessage, string strName, string strPicture, string strLink, string strCaption, string strDescription, PostStatusUpdateDelegate onPostStatusUpdate)
	{
		NMResult result = Answer("PostStatusUpdate \"" + strMessage + "\" " + strLink);

		if (onPostStatusUpdate != null)
			SdkCallbackRunner.Post(delegate { onPostStatusUpdate(result); });
	}

	public static void PostPhoto(string strMessage, Texture2D texture, PostPhotoDelegate onPostPhoto)
	{
		NMResult result = Answer("PostPhoto \"" + strMessage + "\"");

		if (onPostPhoto != null)
			SdkCallbackRunner.Post(delegate { onPostPhoto(result); });
	}

	// The friends who do not play, as the Graph API lists them (for the activity's JNICall_U_GetBuddyForFacebook):
	// the people of facebook-people.txt beside the accounts ("Facebook id,name" a line) that no local account is;
	// no picture (the URL "-1", as the game reads it).
	internal static string FriendsNotPlayingJson(out int nCount)
	{
		List<string> listPlaying = new List<string>(ReadAccounts().Values);
		List<string> listFriend = new List<string>();
		foreach (KeyValuePair<string, string> pair in ReadPairs(Path.Combine(Path.GetDirectoryName(AccountsFile()), "facebook-people.txt")))
		{
			if (!listPlaying.Contains(pair.Key))
				listFriend.Add("{\"id\":\"" + pair.Key + "\",\"name\":\"" + pair.Value + "\",\"picture\":{\"data\":{\"url\":\"-1\"}}}");
		}
		nCount = listFriend.Count;
		return "{\"data\":[" + string.Join(",", listFriend.ToArray()) + "]}";
	}

	// The player who holds a Facebook account (facebook-accounts.txt), or empty.
	internal static string HolderOf(string strFacebookID)
	{
		foreach (KeyValuePair<string, string> pair in ReadAccounts())
		{
			if (pair.Value == strFacebookID)
				return pair.Key;
		}
		return string.Empty;
	}

	// The channel connection's Update: the Facebook account is this player's now, no other's.
	internal static void MoveAccount(string strPlayerID, string strFacebookID)
	{
		List<string> listLine = LinesOfOthers(strPlayerID, strFacebookID);
		listLine.Add(strPlayerID + "," + strFacebookID);
		File.WriteAllLines(AccountsFile(), listLine.ToArray());
		Debug.Log("[NMFacebook] account " + strFacebookID + " moved to player " + strPlayerID);
	}

	// The withdrawal: the player's line goes, so its Facebook account's next sign-in, on any device, is a new player.
	internal static void DropAccount(string strPlayerID)
	{
		File.WriteAllLines(AccountsFile(), LinesOfOthers(strPlayerID, null).ToArray());
	}

	// The lines of facebook-accounts.txt but the player's and the account's.
	static List<string> LinesOfOthers(string strPlayerID, string strFacebookID)
	{
		List<string> listLine = new List<string>();
		foreach (KeyValuePair<string, string> pair in ReadAccounts())
		{
			if (pair.Key != strPlayerID && pair.Value != strFacebookID)
				listLine.Add(pair.Key + "," + pair.Value);
		}
		return listLine;
	}

	internal static string AccountsFile()
	{
		return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Application.persistentDataPath).TrimEnd('/', '\\')), "facebook-accounts.txt");
	}

	// Player id -> Facebook id of the local accounts connected to Facebook.
	static Dictionary<string, string> ReadAccounts()
	{
		return ReadPairs(AccountsFile());
	}

	// The "key,value" lines of a file, in its order.
	static Dictionary<string, string> ReadPairs(string strFile)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		if (File.Exists(strFile))
		{
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				string[] arr = strLine.Split(',');
				if (arr.Length == 2)
					dic[arr[0]] = arr[1];
			}
		}
		return dic;
	}

	static NMResult Answer(string strWhat)
	{
		return NMSession.TakeChannelResult(NMChannel.Facebook, strWhat, NMResult.NMRESULT_CODE_FAIL_FACEBOOK_NULL_ACCESSTOKEN);
	}
}
