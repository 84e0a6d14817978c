// Stand-in for the publisher SDK (NM*): NMQQProfile and NMWeChatProfile, a QQ or WeChat account as the SDK
// reports it, called members only.
using System;

/// <summary>
/// The local account: a player id, the channel's id and a nickname; no picture, no location given, not a
/// friend of itself. Counrty is the SDK's own spelling.
/// </summary>
public abstract class NMMsdkProfile
{
	string m_strPlayerID;
	protected string m_strChannelID;
	string m_strNickname;
	string m_strCountry;

	protected NMMsdkProfile(string strPlayerID, string strChannelID, string strNickname, string strCountry)
	{
		m_strPlayerID = strPlayerID;
		m_strChannelID = strChannelID;
		m_strNickname = strNickname;
		m_strCountry = strCountry;
	}

	public string PlayerID { get { return m_strPlayerID; } }
	public string Nickname { get { return m_strNickname; } }
	public string ProfileImageURL { get { return string.Empty; } }
	public string ProfileThumbnailImageURL { get { return string.Empty; } }
	public NMGender Gender { get { return NMGender.OTHER; } }
	public string Province { get { return string.Empty; } }
	public string City { get { return string.Empty; } }
	public string GpsCity { get { return string.Empty; } }
	public double Distance { get { return 0.0; } }
	public bool IsFriend { get { return false; } }
	public long Timestamp { get { return 0L; } }
	public string Lang { get { return string.Empty; } }
	public string Counrty { get { return m_strCountry; } }
}

public class NMQQProfile : NMMsdkProfile
{
	internal NMQQProfile(string strPlayerID, string strQQID, string strNickname, string strCountry) : base(strPlayerID, strQQID, strNickname, strCountry)
	{
	}

	public string QQID { get { return m_strChannelID; } }
}

public class NMWeChatProfile : NMMsdkProfile
{
	internal NMWeChatProfile(string strPlayerID, string strWeChatID, string strNickname, string strCountry) : base(strPlayerID, strWeChatID, strNickname, strCountry)
	{
	}

	public string WeChatID { get { return m_strChannelID; } }
}
