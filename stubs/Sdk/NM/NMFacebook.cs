// Stand-in for the publisher SDK (NM*): NMFacebook, the Facebook channel calls, called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers for the local account once its Facebook channel is connected (NMSession): its own
/// profile, no friends, and posts and invitations accepted (logged, sent nowhere). Without a
/// connected Facebook channel the calls fail as the SDK does with no access token.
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
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMResult result = Answer("RequestFriends");
		List<NMFacebookProfile> listFriend = result.IsSuccess() ? new List<NMFacebookProfile>() : null;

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

	static NMResult Answer(string strWhat)
	{
		return NMSession.TakeChannelResult(NMChannel.Facebook, strWhat, NMResult.NMRESULT_CODE_FAIL_FACEBOOK_NULL_ACCESSTOKEN);
	}
}
