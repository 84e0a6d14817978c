// Stand-in for the publisher SDK (NM*): NMFacebookProfile, a Facebook account as the SDK reports it, called members only.
using System;

/// <summary>
/// The local account has no picture, so both image addresses are empty.
/// </summary>
public class NMFacebookProfile
{
	string m_strPlayerID;
	string m_strFacebookID;
	string m_strName;
	string m_strProfileImageURL = string.Empty;
	string m_strProfileThumbnailImageURL = string.Empty;

	internal NMFacebookProfile(string strPlayerID, string strFacebookID, string strName)
	{
		m_strPlayerID = strPlayerID;
		m_strFacebookID = strFacebookID;
		m_strName = strName;
	}

	public string PlayerID
	{
		get { return m_strPlayerID; }
	}

	public string FacebookID
	{
		get { return m_strFacebookID; }
	}

	public string Name
	{
		get { return m_strName; }
	}

	public string ProfileImageURL
	{
		get { return m_strProfileImageURL; }
	}

	public string ProfileThumbnailImageURL
	{
		get { return m_strProfileThumbnailImageURL; }
	}

	/// <summary>
	/// true: the full-size picture, false: the thumbnail.
	/// </summary>
	public string GetProfileImageURL(bool bLarge)
	{
		return bLarge ? m_strProfileImageURL : m_strProfileThumbnailImageURL;
	}
}
