// Stand-in for the publisher SDK (NM*): NMKakao, the Kakao channel calls, called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers for the local account once its Kakao channel is connected (NMSession): its own profile,
/// no friends, messages accepted (logged, sent nowhere). Without a connected Kakao channel the
/// calls fail with the general error.
/// </summary>
public static class NMKakao
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMKakaoProfile kakaoProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMKakaoProfile> playedKakaoProfileList, List<NMKakaoProfile> unplayedKakaoProfileList);
	public delegate void SendMessageDelegate(NMResult result);
	public delegate void UnregisterDelegate(NMResult result);

	const int RESULT_GENERAL_ERROR = (int)NMResult.NMResultCode.GENERAL_ERROR;

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.Kakao, "RequestMyProfile", RESULT_GENERAL_ERROR);
		NMKakaoProfile profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = new NMKakaoProfile(session.GetPlayerID(), session.GetChannelID(NMChannel.Kakao), NMSession.ACCOUNT_NAME);
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}

	public static void RequestFriends(RequestFriendsDelegate onRequestFriends)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.Kakao, "RequestFriends", RESULT_GENERAL_ERROR);
		List<NMKakaoProfile> listPlayed = null;
		List<NMKakaoProfile> listUnplayed = null;
		if (result.IsSuccess())
		{
			listPlayed = new List<NMKakaoProfile>();
			listUnplayed = new List<NMKakaoProfile>();
		}

		if (onRequestFriends != null)
			SdkCallbackRunner.Post(delegate { onRequestFriends(result, listPlayed, listUnplayed); });
	}

	public static void SendMessage(NMKakaoProfile receiver, string strTemplateID, Texture2D image, string strExecuteParam, Dictionary<string, string> dicTag, SendMessageDelegate onSendMessage)
	{
		Send(receiver, strTemplateID, image != null, dicTag, onSendMessage);
	}

	public static void SendMessage(NMKakaoProfile receiver, string strTemplateID, string strExecuteParam, Dictionary<string, string> dicTag, SendMessageDelegate onSendMessage)
	{
		Send(receiver, strTemplateID, false, dicTag, onSendMessage);
	}

	/// <summary>
	/// Withdraws the signed-in account from the game (whatever channel it signed in with): the SDK
	/// forgets it, so the next sign-in is a new player. Fails when no account is signed in.
	/// </summary>
	public static void Unregister(UnregisterDelegate onUnregister)
	{
		NMResult result = NMSession.TakeResult();
		if (result.IsSuccess() && (NMSession.GetInstance() == null || NMSession.GetInstance().GetPlayerID() == string.Empty))
			result = new NMResult(RESULT_GENERAL_ERROR, "Not signed in");
		Debug.Log("[NMKakao] Unregister : " + result);
		if (result.IsSuccess())
			NMSession.GetInstance().ForgetAccount();

		if (onUnregister != null)
			SdkCallbackRunner.Post(delegate { onUnregister(result); });
	}

	static void Send(NMKakaoProfile receiver, string strTemplateID, bool bImage, Dictionary<string, string> dicTag, SendMessageDelegate onSendMessage)
	{
		string strTags = string.Empty;
		if (dicTag != null)
		{
			foreach (KeyValuePair<string, string> pair in dicTag)
				strTags += " " + pair.Key + "=" + pair.Value;
		}
		string strTo = receiver != null ? receiver.KakaoID : "(nobody)";
		NMResult result = NMSession.TakeChannelResult(NMChannel.Kakao, "SendMessage template " + strTemplateID + " to " + strTo + (bImage ? " with image" : string.Empty) + strTags, RESULT_GENERAL_ERROR);

		if (onSendMessage != null)
			SdkCallbackRunner.Post(delegate { onSendMessage(result); });
	}
}
