// Stand-in for the publisher SDK (NM*): NMSession, sign-in and channel connections, called members only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the SDK's session for a plain local account on this device: sign-in makes (or reloads)
/// one player id, and connecting a channel (Facebook, Kakao ...) gives that account a channel id.
/// Nothing is sent anywhere. The ids are kept apart from the game's PlayerPrefs, in a file of the
/// SDK's own under Application.persistentDataPath (NMSession.txt), so the same device signs in as
/// the same player next time, even after the game clears its prefs. With no network, sign-in and
/// channel connections fail (TakeNetworkResult). Every answer goes through the callback on a later
/// frame (SdkCallbackRunner).
/// The Facebook account this device connects is a new number, or the Facebook id that
/// GAME_FACEBOOK_ACCOUNT names (an account that a save beside this one holds, as
/// facebook-accounts.txt lists them, NMFacebook). Connecting an account that another player holds
/// answers NMRESULT_CODE_NEED_UPDATE_CHANNEL_CONNECTION with Load (that player), Update, Create and
/// Cancel; a Facebook account that another player has taken since is no longer this player's.
/// A withdrawn player is no account on any device: the withdrawal is kept beside
/// facebook-accounts.txt (withdrawn-players.txt, one player id a line), and a device whose kept
/// player id is listed there drops its kept ids and signs in as a new player.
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
	const string FILE_NAME = "NMSession.txt";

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
		string strHolder = string.Empty;
		if (result.IsSuccess())
		{
			SignInLocal();
			string strID = GetOrMakeChannelID(channel);
			if (channel == NMChannel.Facebook)
				strHolder = NMFacebook.HolderOf(strID);
			if (strHolder.Length > 0 && strHolder != m_strPlayerID)
			{
				result = new NMResult(NMResult.NMRESULT_CODE_NEED_UPDATE_CHANNEL_CONNECTION, "Channel account connected to another player");
				listOption = MakeOptions(channel, strHolder);
			}
			else
			{
				SetChannelID(channel, strID);
				listOption = new List<NMChannelConnectOption>();
			}
		}
		else
		{
			listOption = MakeOptions(channel);
		}

		Debug.Log("[NMSession] ConnectToChannel " + channel + " : " + result + (strHolder.Length > 0 ? ", held by player " + strHolder : string.Empty));
		if (onConnect != null)
			SdkCallbackRunner.Post(delegate { onConnect(result, listOption); });
	}

	/// <summary>
	/// Cancel keeps the account as it is; the other choices connect the option's channel account
	/// to the player, Load switching to the option's player; Update moves a Facebook account to
	/// this player (facebook-accounts.txt follows).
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
					Keep(KEY_PLAYER_ID, m_strPlayerID);
				}
				if (option.Channel != NMChannel.EveryFenreto && !string.IsNullOrEmpty(option.ChannelID))
					SetChannelID(option.Channel, option.ChannelID);
				if (option.Type == NMChannelConnectOptionType.UpdateChannelConnection && option.Channel == NMChannel.Facebook)
					NMFacebook.MoveAccount(m_strPlayerID, option.ChannelID);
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
			Keep(KEY_CHANNEL_ID + (int)channel, null);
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
	/// Withdrawal: the account and its channel connections are forgotten on this device, its Facebook
	/// account is no player's (facebook-accounts.txt), and the player id is listed as withdrawn for the
	/// devices beside this one (withdrawn-players.txt); the next sign-in, on any device that kept it,
	/// makes a new player.
	/// </summary>
	internal void ForgetAccount()
	{
		File.Delete(KeptFile());
		NMFacebook.DropAccount(m_strPlayerID);
		File.AppendAllText(WithdrawnFile(), m_strPlayerID + "\n");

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

		m_strPlayerID = Kept(KEY_PLAYER_ID);
		// A player withdrawn on another device is no account here either: its kept ids go.
		if (File.Exists(WithdrawnFile()) && Array.IndexOf(File.ReadAllLines(WithdrawnFile()), m_strPlayerID) >= 0)
		{
			Debug.Log("[NMSession] player " + m_strPlayerID + " withdrawn : a new player signs in");
			File.Delete(KeptFile());
			m_strPlayerID = string.Empty;
		}
		if (string.IsNullOrEmpty(m_strPlayerID))
		{
			m_strPlayerID = Guid.NewGuid().ToString("N").ToUpperInvariant();
			Keep(KEY_PLAYER_ID, m_strPlayerID);
		}

		m_dicChannelID.Clear();
		foreach (NMChannel channel in Enum.GetValues(typeof(NMChannel)))
		{
			string strID = Kept(KEY_CHANNEL_ID + (int)channel);
			if (!string.IsNullOrEmpty(strID))
				m_dicChannelID[channel] = strID;
		}

		// A Facebook account that another player has taken since (its Update) is not this player's any more.
		string strFacebookID;
		string strHolder = m_dicChannelID.TryGetValue(NMChannel.Facebook, out strFacebookID) ? NMFacebook.HolderOf(strFacebookID) : string.Empty;
		if (strHolder.Length > 0 && strHolder != m_strPlayerID)
		{
			m_dicChannelID.Remove(NMChannel.Facebook);
			Keep(KEY_CHANNEL_ID + (int)NMChannel.Facebook, null);
		}

		m_strGameToken = Guid.NewGuid().ToString("N");
		m_bSignedIn = true;
	}

	void SetChannelID(NMChannel channel, string strID)
	{
		m_dicChannelID[channel] = strID;
		Keep(KEY_CHANNEL_ID + (int)channel, strID);
	}

	static string KeptFile()
	{
		return Path.Combine(Application.persistentDataPath, FILE_NAME);
	}

	// The withdrawn player ids, one a line, beside facebook-accounts.txt: the SDK's server, which every device sees.
	static string WithdrawnFile()
	{
		return Path.Combine(Path.GetDirectoryName(NMFacebook.AccountsFile()), "withdrawn-players.txt");
	}

	// A value of the SDK's file ("key=value" a line), or empty.
	static string Kept(string strKey)
	{
		string strFile = KeptFile();
		if (File.Exists(strFile))
		{
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				if (strLine.StartsWith(strKey + "="))
					return strLine.Substring(strKey.Length + 1);
			}
		}
		return string.Empty;
	}

	// Sets a value of the SDK's file; null removes it.
	static void Keep(string strKey, string strValue)
	{
		string strFile = KeptFile();
		List<string> listLine = new List<string>();
		if (File.Exists(strFile))
		{
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				if (!strLine.StartsWith(strKey + "="))
					listLine.Add(strLine);
			}
		}
		if (strValue != null)
			listLine.Add(strKey + "=" + strValue);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(strFile, listLine.ToArray());
	}

	/// <summary>
	/// The channel account id of this player: the one already connected, the Facebook account that
	/// GAME_FACEBOOK_ACCOUNT names, or a new number.
	/// </summary>
	string GetOrMakeChannelID(NMChannel channel)
	{
		string strID;
		if (m_dicChannelID.TryGetValue(channel, out strID))
			return strID;
		strID = Environment.GetEnvironmentVariable("GAME_FACEBOOK_ACCOUNT");
		if (channel == NMChannel.Facebook && !string.IsNullOrEmpty(strID))
			return strID;

		byte[] bytes = Guid.NewGuid().ToByteArray();
		ulong uValue = BitConverter.ToUInt64(bytes, 0) % 9000000000000000UL + 1000000000000000UL;
		return uValue.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The choices the SDK offers when a sign-in or connection needs a decision: one of each type,
	/// all about this device's account but Load, about strLoadPlayerID's when given (the player who
	/// holds the channel account).
	/// </summary>
	List<NMChannelConnectOption> MakeOptions(NMChannel channel, string strLoadPlayerID = null)
	{
		string strPlayerID = Kept(KEY_PLAYER_ID);
		if (m_bSignedIn)
			strPlayerID = m_strPlayerID;
		string strChannelID = channel == NMChannel.EveryFenreto ? strPlayerID : GetOrMakeChannelID(channel);

		List<NMChannelConnectOption> listOption = new List<NMChannelConnectOption>();
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.Cancel, channel, strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.UpdateChannelConnection, channel, strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.LoadChannelConnection, channel, strLoadPlayerID ?? strPlayerID, strChannelID));
		listOption.Add(new NMChannelConnectOption(NMChannelConnectOptionType.CreateChannelConnection, channel, strPlayerID, strChannelID));
		return listOption;
	}
}
