// Stand-in for the publisher SDK (NM*): NMSession, sign-in and channel connections, called members only.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the SDK's session for a plain local account on this device: sign-in makes (or reloads)
/// one player id, and connecting a channel (Facebook, Kakao ...) gives that account a channel id.
/// Nothing is sent anywhere. The ids are kept in PlayerPrefs as the SDK keeps its own, so the
/// same device signs in as the same player next time. With no network, sign-in and channel
/// connections fail (TakeNetworkResult). Every answer goes through the callback on a later frame
/// (SdkCallbackRunner).
/// </summary>
public class NMSession
{
	public delegate void SignInDelegate(NMResult result, List<NMChannelConnectOption> channelConnectOptionList);
	public delegate void ConnectToChannelDelegate(NMResult result, List<NMChannelConnectOption> channelConnectOptionList);
	public delegate void SelectChannelConnectOptionDelegate(NMResult result);
	public delegate void DisconnectFromChannelDelegate(NMResult result);

	/// <summary>
	/// Test hook, set only by tests: when not 0, the next NM* call that reports an NMResult answers
	/// with this code instead of success (e.g. NMResult.NMRESULT_CODE_USER_CANCEL), then it goes
	/// back to 0. Sign-in and channel connections that fail this way offer the usual connect
	/// options.
	/// </summary>
	public static int NextResultCode = 0;

	internal const string ACCOUNT_NAME = "Player";

	const string KEY_PLAYER_ID = "NMSession.PlayerID";
	const string KEY_CHANNEL_ID = "NMSession.ChannelID.";

	static NMSession s_instance;

	string m_strPlayerID = string.Empty;
	string m_strGameToken = string.Empty;
	bool m_bSignedIn = false;
	Dictionary<NMChannel, string> m_dicChannelID = new Dictionary<NMChannel, string>();

	NMSession()
	{
	}

	public static void CreateSession()
	{
		if (s_instance == null)
			s_instance = new NMSession();
	}

	public static NMSession GetInstance()
	{
		return s_instance;
	}

	public string GetPlayerID()
	{
		return m_bSignedIn ? m_strPlayerID : string.Empty;
	}

	public string GetGameToken()
	{
		return m_bSignedIn ? m_strGameToken : string.Empty;
	}

	public string GetChannelID(NMChannel channel)
	{
		string strID;
		if (m_bSignedIn && m_dicChannelID.TryGetValue(channel, out strID))
			return strID;
		return string.Empty;
	}

	/// <summary>
	/// The device's region (two letters), or empty when the system sets none.
	/// </summary>
	public string GetCountryCode()
	{
		string strName = CultureInfo.CurrentCulture.Name;
		if (string.IsNullOrEmpty(strName))
			return string.Empty;
		try
		{
			return new RegionInfo(strName).TwoLetterISORegionName;
		}
		catch (ArgumentException)
		{
			return string.Empty;
		}
	}

	public void SignIn(SignInDelegate onSignIn)
	{
		NMResult result = TakeNetworkResult();
		List<NMChannelConnectOption> listOption;
		if (result.IsSuccess())
		{
			SignInLocal();
			listOption = new List<NMChannelConnectOption>();
		}
		else
		{
			listOption = MakeOptions(NMChannel.EveryFenreto);
		}

		Debug.Log("[NMSession] SignIn : " + result + ", player " + m_strPlayerID);
		if (onSignIn != null)
			SdkCallbackRunner.Post(delegate { onSignIn(result, listOption); });
	}

	public void ConnectToChannel(NMChannel channel, ConnectToChannelDelegate onConnect)
	{
		NMResult result = TakeNetworkResult();
		List<NMChannelConnectOption> listOption;
		if (result.IsSuccess())
		{
			SignInLocal();
			SetChannelID(channel, GetOrMakeChannelID(channel));
			listOption = new List<NMChannelConnectOption>();
		}
		else
		{
			listOption = MakeOptions(channel);
		}

		Debug.Log("[NMSession] ConnectToChannel " + channel + " : " + result);
		if (onConnect != null)
			SdkCallbackRunner.Post(delegate { onConnect(result, listOption); });
	}

	/// <summary>
	/// Cancel keeps the account as it is; the other choices connect the option's channel account
	/// to the player, Load switching to the option's player.
	/// </summary>
	public void SelectChannelConnectOption(NMChannelConnectOption option, SelectChannelConnectOptionDelegate onSelect)
	{
		NMResult result = TakeResult();
		if (result.IsSuccess())
		{
			SignInLocal();
			if (option != null && option.Type != NMChannelConnectOptionType.Cancel)
			{
				if (option.Type == NMChannelConnectOptionType.LoadChannelConnection && !string.IsNullOrEmpty(option.PlayerID))
				{
					m_strPlayerID = option.PlayerID;
					PlayerPrefs.SetString(KEY_PLAYER_ID, m_strPlayerID);
					PlayerPrefs.Save();
				}
				if (option.Channel != NMChannel.EveryFenreto && !string.IsNullOrEmpty(option.ChannelID))
					SetChannelID(option.Channel, option.ChannelID);
			}
		}

		Debug.Log("[NMSession] SelectChannelConnectOption " + (option != null ? option.Type.ToString() : "null") + " : " + result);
		if (onSelect != null)
			SdkCallbackRunner.Post(delegate { onSelect(result); });
	}

	public void DisconnectFromChannel(NMChannel channel, DisconnectFromChannelDelegate onDisconnect)
	{
		NMResult result = TakeResult();
		if (result.IsSuccess())
		{
			m_dicChannelID.Remove(channel);
			PlayerPrefs.DeleteKey(KEY_CHANNEL_ID + (int)channel);
			PlayerPrefs.Save();
		}

		Debug.Log("[NMSession] DisconnectFromChannel " + channel + " : " + result);
		if (onDisconnect != null)
			SdkCallbackRunner.Post(delegate { onDisconnect(result); });
	}

	//-------------------------------------------------------------------- for the other NM* stand-ins

	internal bool IsConnected(NMChannel channel)
	{
		return m_bSignedIn && m_dicChannelID.ContainsKey(channel);
	}

	/// <summary>
	/// A channel account given from outside (the web player's Facebook login).
	/// </summary>
	internal void SetChannelAccount(NMChannel channel, string strChannelID)
	{
		SignInLocal();
		SetChannelID(channel, strChannelID);
	}

	/// <summary>
	/// Withdrawal: the account and its channel connections are forgotten on this device; the next
	/// sign-in makes a new player.
	/// </summary>
	internal void ForgetAccount()
	{
		foreach (NMChannel channel in Enum.GetValues(typeof(NMChannel)))
			PlayerPrefs.DeleteKey(KEY_CHANNEL_ID + (int)channel);
		PlayerPrefs.DeleteKey(KEY_PLAYER_ID);
		PlayerPrefs.Save();

		m_dicChannelID.Clear();
		m_strPlayerID = string.Empty;
		m_strGameToken = string.Empty;
		m_bSignedIn = false;
	}

	/// <summary>
	/// The answer for the next reporting call: success, or the code a test asked for once.
	/// </summary>
	internal static NMResult TakeResult()
	{
		int nCode = NextResultCode;
		if (nCode == 0)
			return NMResult.Success();

		NextResultCode = 0;
		return new NMResult(nCode, "Failed");
	}

	/// <summary>
	/// The answer of a call that goes to the SDK's server (sign-in, channel connections): with no
	/// network (no GAME_WEB_BASE, Application.internetReachability) a network failure, as on a device
	/// with no connection; else TakeResult's.
	/// </summary>
	static NMResult TakeNetworkResult()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
			return new NMResult((int)NMResult.NMResultCode.GENERAL_ERROR, "Network not reachable");
		return TakeResult();
	}

	/// <summary>
	/// The answer of a channel's own call (profile, friends, messages): needs that channel
	/// connected, else it fails with nNotConnectedCode. The call is logged.
	/// </summary>
	internal static NMResult TakeChannelResult(NMChannel channel, string strWhat, int nNotConnectedCode)
	{
		NMResult result = TakeResult();
		if (result.IsSuccess() && (s_instance == null || !s_instance.IsConnected(channel)))
			result = new NMResult(nNotConnectedCode, channel + " is not connected");
		Debug.Log("[NM" + channel + "] " + strWhat + " : " + result);
		return result;
	}

	//--------------------------------------------------------------------

	void SignInLocal()
	{
		if (m_bSignedIn)
			return;

		m_strPlayerID = PlayerPrefs.GetString(KEY_PLAYER_ID, string.Empty);
		if (string.IsNullOrEmpty(m_strPlayerID))
		{
			m_strPlayerID = Guid.NewGuid().ToString("N").ToUpperInvariant();
			PlayerPrefs.SetString(KEY_PLAYER_ID, m_strPlayerID);
			PlayerPrefs.Save();
		}

		m_dicChannelID.Clear();
		foreach (NMChannel channel in Enum.GetValues(typeof(NMChannel)))
		{
			string strID = PlayerPrefs.GetString(KEY_CHANNEL_ID + (int)channel, string.Empty);
			if (!string.IsNullOrEmpty(strID))
				m_dicChannelID[channel] = strID;
		}

		m_strGameToken = Guid.NewGuid().ToString("N");
		m_bSignedIn = true;
	}

	void SetChannelID(NMChannel channel, string strID)
	{
		m_dicChannelID[channel] = strID;
		PlayerPrefs.SetString(KEY_CHANNEL_ID + (int)channel, strID);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The channel account id of this player: the one already connected, or a new number.
	/// </summary>
	string GetOrMakeChannelID(NMChannel channel)
	{
		string strID;
		if (m_dicChannelID.TryGetValue(channel, out strID))
			return strID;

		byte[] bytes = Guid.NewGuid().ToByteArray();
		ulong uValue = BitConverter.ToUInt64(bytes, 0) % 9000000000000000UL + 1000000000000000UL;
		return uValue.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The choices the SDK offers when a sign-in or connection needs a decision: one of each type,
	/// all about this device's account.
	/// </summary>
	List<NMChannelConnectOption> MakeOptions(NMChannel channel)
	{
		string strPlayerID = PlayerPrefs.GetString(KEY_PLAYER_ID, string.Empty);
		if (m_bSignedIn)
			strPlayerID = m_strPlayerID;
		string strChannelID = channel == NMChannel.EveryFenreto ? strPlayerID : GetOrMakeChannelID(channel);

		List<NMChannelConnectOption> listOption = new List<NMChannelConnectOption>();
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.Cancel, channel, strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.UpdateChannelConnection, channel, strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.LoadChannelConnection, channel, strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.CreateChannelConnection, channel, strPlayerID, strChannelID));
		return listOption;
	}
}
