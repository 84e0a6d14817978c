// Stand-in for the publisher SDK (NM*): NMWeChat, the WeChat channel calls (MSDK), called members only.
using System;
using System.Collections.Generic;

/// <summary>
/// Answers for the local account once its WeChat channel is connected (NMSession): its own profile
/// and no friends. Without a connected WeChat channel the calls fail with the general error.
/// </summary>
public static class NMWeChat
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMWeChatProfile profile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMWeChatProfile> appFriendList, List<NMWeChatProfile> nonAppFriendList);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.WeChat, "RequestMyProfile", (int)NMResult.NMResultCode.GENERAL_ERROR);
		NMWeChatProfile profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = new NMWeChatProfile(session.GetPlayerID(), session.GetChannelID(NMChannel.WeChat), NMSession.ACCOUNT_NAME, session.GetCountryCode());
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.WeChat, "RequestFriends", (int)NMResult.NMResultCode.GENERAL_ERROR);
		List<NMWeChatProfile> listApp = null;
		List<NMWeChatProfile> listNonApp = null;
		if (result.IsSuccess())
		{
			listApp = new List<NMWeChatProfile>();
			listNonApp = new List<NMWeChatProfile>();
		}

		if (onRequestFriends != null)
			SdkCallbackRunner.Post(delegate { onRequestFriends(result, listApp, listNonApp); });
	}
}
