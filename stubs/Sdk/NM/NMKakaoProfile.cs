// Stand-in for the publisher SDK (NM*): NMKakaoProfile, a Kakao account as the SDK reports it, called members only.
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The local account: no picture, messages not blocked, on a supported device. HashedUserKey is
/// the SHA-256 of the Kakao id, in lower-case hex.
/// </summary>
public class NMKakaoProfile
{
	string m_strPlayerID;
	string m_strKakaoID;
	string m_strNickname;
	string m_strHashedUserKey;

	internal NMKakaoProfile(string strPlayerID, string strKakaoID, string strNickname)
	{
		m_strPlayerID = strPlayerID;
		m_strKakaoID = strKakaoID;
		m_strNickname = strNickname;

		using (SHA256 sha = SHA256.Create())
		{
			byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(strKakaoID ?? string.Empty));
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				builder.Append(hash[i].ToString("x2"));
			m_strHashedUserKey = builder.ToString();
		}
	}

	public string PlayerID
	{
		get { return m_strPlayerID; }
	}

	public string KakaoID
	{
		get { return m_strKakaoID; }
	}

	public string Nickname
	{
		get { return m_strNickname; }
	}

	public string ProfileImageURL
	{
		get { return string.Empty; }
	}

	public string HashedUserKey
	{
		get { return m_strHashedUserKey; }
	}

	public bool MessageBlocked
	{
		get { return false; }
	}

	public bool SupportedDevice
	{
		get { return true; }
	}
}
