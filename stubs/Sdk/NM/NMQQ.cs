// Stand-in for the publisher SDK (NM*): NMQQ, the QQ channel calls (MSDK), called members only.
using System;
using System.Collections.Generic;

/// <summary>
/// Answers for the local account once its QQ channel is connected (NMSession): its own profile
/// and no friends. Without a connected QQ channel the calls fail with the general error.
/// </summary>
public static class NMQQ
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMQQProfile profile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMQQProfile> appFriendList, List<NMQQProfile> nonAppFriendList);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.QQ, "RequestMyProfile", (int)NMResult.NMResultCode.GENERAL_ERROR);
		NMQQProfile profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = new NMQQProfile(session.GetPlayerID(), session.GetChannelID(NMChannel.QQ), NMSession.ACCOUNT_NAME, session.GetCountryCode());
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.QQ, "RequestFriends", (int)NMResult.NMResultCode.GENERAL_ERROR);
		List<NMQQProfile> listApp = null;
		List<NMQQProfile> listNonApp = null;
		if (result.IsSuccess())
		{
			listApp = new List<NMQQProfile>();
			listNonApp = new List<NMQQProfile>();
		}

		if (onRequestFriends != null)
			SdkCallbackRunner.Post(delegate { onRequestFriends(result, listApp, listNonApp); });
	}
}
