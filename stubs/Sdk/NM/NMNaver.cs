// Stand-in for the publisher SDK (NM*): NMNaver, the Naver channel calls, called members only.
using System;

/// <summary>
/// Answers for the local account once its Naver channel is connected (NMSession). Without a
/// connected Naver channel the call fails with the general error.
/// </summary>
public static class NMNaver
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMNaverProfile naverProfile);

	public static void RequestMyProfile(RequestMyProfileDelegate onRequestMyProfile)
	{
		NMResult result = NMSession.TakeChannelResult(NMChannel.Naver, "RequestMyProfile", (int)NMResult.NMResultCode.GENERAL_ERROR);
		NMNaverProfile profile = null;
		if (result.IsSuccess())
		{
			NMSession session = NMSession.GetInstance();
			profile = new NMNaverProfile(session.GetPlayerID(), session.GetChannelID(NMChannel.Naver), NMSession.ACCOUNT_NAME);
		}

		if (onRequestMyProfile != null)
			SdkCallbackRunner.Post(delegate { onRequestMyProfile(result, profile); });
	}
}
