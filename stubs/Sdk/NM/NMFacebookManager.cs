// Stand-in for the publisher SDK (NM*): NMFacebookManager, which takes a Facebook login made outside the SDK (web player), called members only.
using System;

public class NMFacebookManager
{
	static NMFacebookManager s_instance = new NMFacebookManager();

	public static NMFacebookManager Instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// The Facebook account logged in by the page becomes the session's Facebook channel.
	/// </summary>
	public void SetFacebookInfo(string strUserID, string strAccessToken)
	{
		NMSession.CreateSession();
		NMSession.GetInstance().SetChannelAccount(NMChannel.Facebook, strUserID);
	}
}
