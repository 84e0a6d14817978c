using System.Collections.Generic;

/// <summary>
/// 소셜 상태 창구: friends who sent a heart gift, and whether the game is linked to a leaderboard
/// account (Game Center / Google).
/// </summary>
public class CGameData
{
	private static CGameData _instance;
	public static CGameData Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CGameData();
			return _instance;
		}
	}

	public bool LinkGameCenterOrGoogle
	{
		get
		{
			return !string.IsNullOrEmpty(StatusManager.Instance.GooglePlusID) || !string.IsNullOrEmpty(StatusManager.Instance.AppleGameCenterID);
		}
	}

	/// <summary>
	/// 하트 선물을 보낸 친구 이름을 names 에 넣는다 (한 명에 한 번).
	/// </summary>
	public void GetCharacterGiftReceivedFriends(List<string> names)
	{
		CFileManger file = SingletonNotCreate<CFileManger>.Instance;
		if (names == null || file == null || file.listGiftMail == null)
			return;

		for (int i = 0; i < file.listGiftMail.Count; i++)
		{
			string strName = file.listGiftMail[i].strSendUser_Name;
			if (file.listGiftMail[i].iItem_Type == (int)emMailItemType.emMailItemType_Heart && !string.IsNullOrEmpty(strName) && !names.Contains(strName))
				names.Add(strName);
		}
	}
}
