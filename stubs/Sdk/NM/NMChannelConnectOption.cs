// Stand-in for the publisher SDK (NM*): NMChannelConnectOption, one choice offered when a sign-in or channel connection needs the player to decide, called members only.
using System;

/// <summary>
/// Type says what choosing the option does (NMChannelConnectOptionType in GameCommonDefine.cs);
/// PlayerID is the account the option leads to and ChannelID the channel account it concerns.
/// </summary>
public class NMChannelConnectOption
{
	NMChannelConnectOptionType m_Type;
	string m_strPlayerID;
	string m_strChannelID;
	NMChannel m_Channel;

	internal NMChannelConnectOption(NMChannelConnectOptionType type, NMChannel channel, string strPlayerID, string strChannelID)
	{
		m_Type = type;
		m_Channel = channel;
		m_strPlayerID = strPlayerID;
		m_strChannelID = strChannelID;
	}

	public NMChannelConnectOptionType Type
	{
		get { return m_Type; }
	}

	public string PlayerID
	{
		get { return m_strPlayerID; }
	}

	public string ChannelID
	{
		get { return m_strChannelID; }
	}

	internal NMChannel Channel
	{
		get { return m_Channel; }
	}
}
