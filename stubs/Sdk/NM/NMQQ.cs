// Stand-in for the publisher SDK (NM*): NMQQ and NMWeChat, the QQ and WeChat channel calls (MSDK), called members only.
using System;
using System.Collections.Generic;

/// <summary>
/// Answers for the local account once its QQ or WeChat channel is connected (NMSession): its own profile
/// and no friends. Without that channel connected the calls fail with the general error.
/// </summary>
static class NMMsdkChannel
{
	internal static void RequestMyProfile<T>(NMChannel channel, Func<string, string, string, string, T> makeProfile, Action<NMResult, T> onDone) where T : class
	{
		NMResult result = NMSession.TakeChannelResult(channel, "RequestMyProfile", (int)NMResult.NMResultCode.GENERAL_ERROR);
		T profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = makeProfile(session.GetPlayerID(), session.GetChannelID(channel), NMSession.ACCOUNT_NAME, session.GetCountryCode());
		}
		SdkCallbackRunner.Post(delegate { onDone(result, profile); });
	}

	internal static void RequestFriends<T>(NMChannel channel, Action<NMResult, List<T>, List<T>> onDone)
	{
		NMResult result = NMSession.TakeChannelResult(channel, "RequestFriends", (int)NMResult.NMResultCode.GENERAL_ERROR);
		List<T> listApp = result.IsSuccess() ? new List<T>() : null;
		List<T> listNonApp = result.IsSuccess() ? new List<T>() : null;
		SdkCallbackRunner.Post(delegate { onDone(result, listApp, listNonApp); });
	}
}

public static class NMQQ
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMQQProfile profile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMQQProfile> appFriendList, List<NMQQProfile> nonAppFriendList);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMMsdkChannel.RequestMyProfile(NMChannel.QQ, (a, b, c, d) => new NMQQProfile(a, b, c, d), (r, p) => { if (onRequestMyProfile != null) onRequestMyProfile(r, p); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMMsdkChannel.RequestFriends<NMQQProfile>(NMChannel.QQ, (r, a, n) => { if (onRequestFriends != null) onRequestFriends(r, a, n); });
	}
}

public static class NMWeChat
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMWeChatProfile profile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMWeChatProfile> appFriendList, List<NMWeChatProfile> nonAppFriendList);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMMsdkChannel.RequestMyProfile(NMChannel.WeChat, (a, b, c, d) => new NMWeChatProfile(a, b, c, d), (r, p) => { if (onRequestMyProfile != null) onRequestMyProfile(r, p); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMMsdkChannel.RequestFriends<NMWeChatProfile>(NMChannel.WeChat, (r, a, n) => { if (onRequestFriends != null) onRequestFriends(r, a, n); });
	}
}
