// Stand-in for the publisher SDK (NM*): NMNaverProfile, a Naver account as the SDK reports it, called members only.
using System;

/// <summary>
/// The local account: a player id, a Naver id and a nickname; no e-mail or picture given.
/// EncryptID stands for the id as the service hands it to games, here the same id.
/// </summary>
public class NMNaverProfile
{
	string m_strPlayerID;
	string m_strNaverID;
	string m_strNickname;

	internal NMNaverProfile(string strPlayerID, string strNaverID, string strNickname)
	{
		m_strPlayerID = strPlayerID;
		m_strNaverID = strNaverID;
		m_strNickname = strNickname;
	}

	public string PlayerID { get { return m_strPlayerID; } }
	public string NaverID { get { return m_strNaverID; } }
	public string EncryptID { get { return m_strNaverID; } }
	public string Email { get { return string.Empty; } }
	public string Nickname { get { return m_strNickname; } }
	public string ProfileImageURL { get { return string.Empty; } }
	public NMGender Gender { get { return NMGender.OTHER; } }
}
