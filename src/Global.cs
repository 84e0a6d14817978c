using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 전역 설정: sound switches, the Facebook link state and the player's nation column.
/// </summary>
public class Global
{
	// MyInfo.myOS 와 비교하는 OS 번호
	public static class OSTYPE
	{
		public const int ANDROID = 1;
		public const int IOS = 2;
		public const int WP8 = 3;
	}

	public static Global _instance = new Global();

	// 텍스트 표의 언어 열
	public int NationKind = 0;

	// 게임을 하는 페이스북 친구
	public List<string> syncFacebookFriends = new List<string>();

	/// <summary>
	/// 0 음악, 1 효과음, 2 알림. Read from the setup the game keeps (mst_Setup).
	/// </summary>
	public bool GetSoundOn(int nType)
	{
		CMainSceneManager main = SingletonNotCreate<CMainSceneManager>.Instance;
		if (main == null)
			return true;

		switch (nType)
		{
		case 0: return main.m_stSetup.bMusic;
		case 1: return main.m_stSetup.bSound;
		default: return main.m_stSetup.bGamePush;
		}
	}

	public bool IsConnectFaceBook()
	{
		CLoginWrapper login = SingletonNotCreate<CLoginWrapper>.Instance;
		return login != null && login.isFBLogin && !string.IsNullOrEmpty(StatusManager.Instance.FacebookID);
	}

	/// <summary>
	/// 페이스북으로 처음 들어와 친구 선물 푸시를 받을 수 있는 상태.
	/// </summary>
	public bool IsComingFirstFaceBookPushValid()
	{
		return IsConnectFaceBook() && syncFacebookFriends.Count > 0;
	}
}
