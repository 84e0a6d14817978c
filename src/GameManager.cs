using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 메일/진행 정보 창구: the mailbox (gift and request mail the file manager keeps, and the server
/// request that reloads it) and the player's cleared-stage count.
/// </summary>
public class GameManager
{
	/// <summary>
	/// 우편함.
	/// </summary>
	public class MailBox
	{
		public List<CFileManger.mcd_Mail> Mail_List
		{
			get
			{
				List<CFileManger.mcd_Mail> list = new List<CFileManger.mcd_Mail>();
				CFileManger file = SingletonNotCreate<CFileManger>.Instance;
				if (file != null)
				{
					if (file.listGiftMail != null)
						list.AddRange(file.listGiftMail);
					if (file.listRequestMail != null)
						list.AddRange(file.listRequestMail);
				}
				return list;
			}
		}

		// 서버에서 우편함을 다시 받는다.
		public void MailBoxInfoGet()
		{
			CDataManager data = Singleton<CDataManager>.Instance;
			data.StartCoroutine(data.SendMailBoxToSever());
		}
	}

	private static GameManager _instance;
	public static GameManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameManager();
			return _instance;
		}
	}

	public MailBox Mail = new MailBox();

	/// <summary>
	/// 깬 스테이지 수: the highest open stage less the one not yet cleared; before the login has filled
	/// the player's info (the title's welcome-back popup), the saved file's.
	/// </summary>
	public int GetTotalSuccessStage()
	{
		CFileManger.mcd_UserInfoNew info = CFileManger.mcd_userInfo;
		if (info == null || string.IsNullOrEmpty(info.strStage_max))
			info = CFileManger.Instance.LoadUserInfoFileGetData();
		if (info == null || string.IsNullOrEmpty(info.strStage_max))
			return 0;
		return Mathf.Max(0, info.iStage_max - 1);
	}
}
