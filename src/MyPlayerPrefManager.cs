/*
 * Persists player settings and small pieces of play state in Unity PlayerPrefs, with one get/set
 * pair per key. A getter that finds no key writes a default, saves, and returns that default, so
 * the first read of a setting also creates it. Setters write and save at once. The costume-unlock
 * flag is stored under a key prefixed per account, built from the logged-in user number. The
 * fail-roulette getter advances a stored counter on every call, and the quit handler compares the
 * stored day with today to reset the invite-popup and Valentine daily flags once a new day starts.
 */
using UnityEngine;

/// <summary>
/// 플레이어의 마지막 설정을 유지. 
/// </summary>

[System.Serializable]
public class MyItem
{
	/// <summary>
	/// Marked serializable so Unity can serialize it as a field. The constructor sizes the array to
	/// nNum slots, and each slot stays null until it is assigned.
	/// </summary>
	public Sprite[] items;
	public MyItem(int nNum) { items = new Sprite[nNum]; }
}

/// <summary>
/// Holds no state of its own beyond a key constant; every value lives in PlayerPrefs, so values
/// survive app restarts.
/// </summary>
public class MyPlayerPrefManager : Singleton<MyPlayerPrefManager>
{
	public const string COSTUME_UNLOCK_KEY = "costume_unlock";

	/// <summary>
	/// Rebuilt from the current user number on every call, so after the user changes, the costume
	/// flag is read and written under a different key.
	/// </summary>
	public string Costume_Unlock_Account_Key()
	{
		return ConvertAccountKey(COSTUME_UNLOCK_KEY);
	}

	/// <summary>
	/// Keeps per-account values apart. With a user number, the key is the encrypted user number
	/// followed by key. With a null or empty user number, the bare key is used, so every logged-out
	/// session shares one entry.
	/// </summary>
	public string ConvertAccountKey(string key)
	{
		if (string.IsNullOrEmpty(CFileManger.mcd_userInfo.strUser_no))
		{
			return key;
		}

		return CEnc.Encrypt(CFileManger.mcd_userInfo.strUser_no, false) + key;
    }

    //해당 시스템을 사용하기 위한 플레이어 셋팅 값 

    // 초기화 체크
    public bool Check_PlayerPref()
    {
        // Only the presence of IsPlayGame matters, and InitPlayerPref is what writes it, so this
        // tells callers whether the first-run defaults have been stored.
        bool chk = false;
        if (PlayerPrefs.HasKey("IsPlayGame"))
        {
            chk = true;
        }

        return chk;
    }

    //플레이어 셋팅 값
    public void InitPlayerPref()
    {
        // Writes first-run defaults, then saves once: most switches 1, control 0.5, language and
        // block 0. The language value goes to SetupLanguage, while Get_SetupLanguage and
        // Set_SetupLanguage use SetupLanguageN, so those accessors do not read this value.
        PlayerPrefs.SetInt("IsPlayGame", 1);
        PlayerPrefs.SetInt("SetupBGM", 1);
        PlayerPrefs.SetInt("SetupEffect", 1);
        PlayerPrefs.SetInt("SetupAlram", 1);
        PlayerPrefs.SetInt("SetupInvite", 1);
        PlayerPrefs.SetInt("SetupHeart", 1);
		PlayerPrefs.SetFloat("SetupControl", 0.5f);
		PlayerPrefs.SetInt("SetupLanguage", 0);
		PlayerPrefs.SetInt("SetupBlock", 0);
        PlayerPrefs.SetInt("FirstStageDownload", 1);
        PlayerPrefs.Save();
    }

	//실패 롤렛 카운트
	public int Get_FailRouletteCount()
	{
		// Returns the stored count and advances it for the next call, wrapping back to 1 once it
		// reaches the main scene's open count. With an open count of 3, the first call finds no
		// key, stores 2 and returns 1. The next returns 2 and stores 3, then 3 and stores 1, so
		// the returns cycle 1, 2, 3.
		if (PlayerPrefs.HasKey("FailRouletteCount"))
		{
			int Count = PlayerPrefs.GetInt("FailRouletteCount");
			// The wrap limit is read from CMainSceneManager on each call, so a change there takes
			// effect on the next read.
			if (Count >= SingletonNotCreate<CMainSceneManager>.Instance.m_nFailRouletteOpenCount)
			{
				PlayerPrefs.SetInt("FailRouletteCount", 1);
			}
			else
			{
				PlayerPrefs.SetInt("FailRouletteCount", Count + 1);
			}

			PlayerPrefs.Save();
			return Count;
		}
		else
		{
			PlayerPrefs.SetInt("FailRouletteCount", 2);
			PlayerPrefs.Save();
			return 1;
		}
	}

	/// <summary>
	/// Restarts the cycle, so the next Get_FailRouletteCount returns 1 and stores 2.
	/// </summary>
	public void Init_FailRouletteCount()
	{
		PlayerPrefs.SetInt("FailRouletteCount", 1);
		PlayerPrefs.Save();
	}

	public void Set_FailRouletteStage(int nIndex)
	{
		PlayerPrefs.SetInt("FailRouletteStage", nIndex);
		PlayerPrefs.Save();
	}

	public int Get_FailRouletteStage()
	{
		if (PlayerPrefs.HasKey("FailRouletteStage"))
		{
			int nIndex = PlayerPrefs.GetInt("FailRouletteStage");
			return nIndex;
		}
		else
		{
			// -1 marks that no stage was ever stored; unlike most getters here, nothing is written
			// on a miss.
			return -1;
		}
	}

    //선택한 캐릭터 
    public void Set_DressIndex(int nIndex)
    {
        // Both branches write and save the same way, so the setter behaves the same whether or not
        // the key already exists; the same holds for the other setters below.
        if (PlayerPrefs.HasKey("DressIndex"))
        {
            PlayerPrefs.SetInt("DressIndex", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("DressIndex", nIndex);
            PlayerPrefs.Save();
        }
    }

    public int Get_DressIndex()
    {
        if (PlayerPrefs.HasKey("DressIndex"))
        {
            int nIndex = PlayerPrefs.GetInt("DressIndex");
            return nIndex;
        }
        else
        {
            // A missing dress index is stored as 1001 on first read, so later reads return it from
            // storage.
            PlayerPrefs.SetInt("DressIndex", 1001);
            PlayerPrefs.Save();
            return 1001;
        }
    }

	public void Set_IsCostumeUnlock(bool isUnlock)
	{
		if (PlayerPrefs.HasKey(Costume_Unlock_Account_Key()))
		{
			// Stored as 1 or 0 under the per-account key, never under the bare COSTUME_UNLOCK_KEY
			// unless no user number is set.
			PlayerPrefs.SetInt(Costume_Unlock_Account_Key(), (isUnlock) ? 1 : 0);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt(Costume_Unlock_Account_Key(), (isUnlock) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public bool Get_IsCostumeUnlock()
	{
		if (PlayerPrefs.HasKey(Costume_Unlock_Account_Key()))
		{
			// Any positive stored value counts as unlocked; a missing key is created as locked
			// (0).
			bool isUnlock = PlayerPrefs.GetInt(Costume_Unlock_Account_Key()) > 0;
			return isUnlock;
		}
		else
		{
			PlayerPrefs.SetInt(Costume_Unlock_Account_Key(), 0);
			PlayerPrefs.Save();
			return false;
		}
	}
	
    //발렌타인 오늘 3판 넘었음
    public void Set_IsValentineDaily(bool isDaily)
    {
        if (PlayerPrefs.HasKey("ValentineDaily"))
        {
            PlayerPrefs.SetInt("ValentineDaily", (isDaily) ? 1 : 0);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("ValentineDaily", (isDaily) ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool Get_IsValentineDaily()
    {
        if (PlayerPrefs.HasKey("ValentineDaily"))
        {
            // The fallback 1 only applies to an absent key, which the HasKey check has already
            // ruled out here.
            bool isValentineDaily = (PlayerPrefs.GetInt("ValentineDaily",1) > 0);
            return isValentineDaily;
        }
        else
        {
            // The first read stores and returns true; OnApplicationQuit sets it back to true
            // whenever a new day is detected.
            PlayerPrefs.SetInt("ValentineDaily", 1);
            PlayerPrefs.Save();
            return true;  //항상 처음엔 보이게 한다
        }
    }

    //콘솔 - 하트  
    public void Set_SetupHeart(int nIndex)
    {
        if (PlayerPrefs.HasKey("SetupHeart"))
        {
            PlayerPrefs.SetInt("SetupHeart", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("SetupHeart", nIndex);
            PlayerPrefs.Save();
        }
    }

    public int Get_SetupHeart()
    {
        if (PlayerPrefs.HasKey("SetupHeart"))
        {
            int nIndex = PlayerPrefs.GetInt("SetupHeart");
            return nIndex;
        }
        else
        {
            // A missing heart setting defaults to 1, matching the value InitPlayerPref writes.
            PlayerPrefs.SetInt("SetupHeart", 1);
            PlayerPrefs.Save();
            return 1;
        }
    }

    //콘솔 - 초대
    public void Set_SetupInvite(int nIndex)
    {
        if (PlayerPrefs.HasKey("SetupInvite"))
        {
            PlayerPrefs.SetInt("SetupInvite", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("SetupInvite", nIndex);
            PlayerPrefs.Save();
        }
    }

    public int Get_SetupInvite()
    {
        if (PlayerPrefs.HasKey("SetupInvite"))
        {
            int nIndex = PlayerPrefs.GetInt("SetupInvite");
            return nIndex;
        }
        else
        {
            PlayerPrefs.SetInt("SetupInvite", 1);
            PlayerPrefs.Save();
            return 1;
        }
    }

	/// <summary>
	/// SetupGamePush, SetupKaKaoMessage, SetupNoticePush and SetupNightNoticePush are not written
	/// by InitPlayerPref, so each is created as 1 on its first Get.
	/// </summary>
	public void Set_SetupGamePush(int nIndex)
	{
		if (PlayerPrefs.HasKey("SetupGamePush"))
		{
			PlayerPrefs.SetInt("SetupGamePush", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupGamePush", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int Get_SetupGamePush()
	{
		if (PlayerPrefs.HasKey("SetupGamePush"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupGamePush");
			return nIndex;
		}
		else
		{
			PlayerPrefs.SetInt("SetupGamePush", 1);
			PlayerPrefs.Save();
			return 1;
		}
	}

	public void Set_SetupKaKaoMessage(int nIndex)
	{
		if (PlayerPrefs.HasKey("SetupKaKaoMessage"))
		{
			PlayerPrefs.SetInt("SetupKaKaoMessage", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupKaKaoMessage", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int GetSetupKaKaoMessage()
	{
		if (PlayerPrefs.HasKey("SetupKaKaoMessage"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupKaKaoMessage");
			return nIndex;
		}
		else
		{
			PlayerPrefs.SetInt("SetupKaKaoMessage", 1);
			PlayerPrefs.Save();
			return 1;
		}
	}

	public void Set_SetupNoticePush(int nIndex)
	{
		if (PlayerPrefs.HasKey("SetupNoticePush"))
		{
			PlayerPrefs.SetInt("SetupNoticePush", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupNoticePush", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int GetSetupNoticePush()
	{
		if (PlayerPrefs.HasKey("SetupNoticePush"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupNoticePush");
			return nIndex;
		}
		else
		{
			PlayerPrefs.SetInt("SetupNoticePush", 1);
			PlayerPrefs.Save();
			return 1;
		}
	}

	public void Set_SetupNightNoticePush(int nIndex)
	{
		if (PlayerPrefs.HasKey("SetupNightNoticePush"))
		{
			PlayerPrefs.SetInt("SetupNightNoticePush", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupNightNoticePush", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int GetSetupNightNoticePush()
	{
		if (PlayerPrefs.HasKey("SetupNightNoticePush"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupNightNoticePush");
			return nIndex;
		}
		else
		{
			PlayerPrefs.SetInt("SetupNightNoticePush", 1);
			PlayerPrefs.Save();
			return 1;
		}
	}

    //콘솔 - 효과 
    public void Set_SetupEffect(int nIndex)
    {
        if (PlayerPrefs.HasKey("SetupEffect"))
        {
            PlayerPrefs.SetInt("SetupEffect", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("SetupEffect", nIndex);
            PlayerPrefs.Save();
        }
    }

    public int Get_SetupEffect()
    {
        if (PlayerPrefs.HasKey("SetupEffect"))
        {
            int nIndex = PlayerPrefs.GetInt("SetupEffect");
            return nIndex;
        }
        else
        {
            PlayerPrefs.SetInt("SetupEffect", 1);
            PlayerPrefs.Save();
            return 1;
        }
    }

    //콘솔 - 배경음
    public void Set_SetupBGM(int nIndex)
    {
        if (PlayerPrefs.HasKey("SetupBGM"))
        {
            PlayerPrefs.SetInt("SetupBGM", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("SetupBGM", nIndex);
            PlayerPrefs.Save();
        }
    }

    public int Get_SetupBGM()
    {
        if (PlayerPrefs.HasKey("SetupBGM"))
        {
            int nIndex = PlayerPrefs.GetInt("SetupBGM");
            return nIndex;
        }
        else
        {
            PlayerPrefs.SetInt("SetupBGM",1);
            PlayerPrefs.Save();
            return 1;
        }
    }

    //콘솔 - 조정
    public void Set_SetupControl(float nIndex)
    {
        if (PlayerPrefs.HasKey("SetupControl"))
        {
            // Stored as a float with SetFloat, unlike the int switches around it, and read back
            // with GetFloat.
            PlayerPrefs.SetFloat("SetupControl", nIndex);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetFloat("SetupControl", nIndex);
            PlayerPrefs.Save();
        }
    }

    public float Get_SetupControl()
    {
		if (PlayerPrefs.HasKey("SetupControl"))
		{
			float nIndex = PlayerPrefs.GetFloat("SetupControl");
			return nIndex;
		}
		else
		{
			// A missing control value defaults to 0.5, the same value InitPlayerPref writes.
			PlayerPrefs.SetFloat("SetupControl", 0.5f);
			PlayerPrefs.Save();
			return 0.5f;
		}
	}

	//언어 설정
	public void Set_SetupLanguage(int nIndex)
	{
		// Uses the key SetupLanguageN.
		if (PlayerPrefs.HasKey("SetupLanguageN"))
		{
			PlayerPrefs.SetInt("SetupLanguageN", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupLanguageN", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int Get_SetupLanguage()
	{
		if (PlayerPrefs.HasKey("SetupLanguageN"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupLanguageN");
			return nIndex;
		}
		else
		{
			// A missing language defaults to 0 and is stored at once.
			PlayerPrefs.SetInt("SetupLanguageN", 0);
			PlayerPrefs.Save();
			return 0;
		}
	}

	//콘솔 - 차단하기
	public void Set_SetupBlock(int nIndex)
	{
		if (PlayerPrefs.HasKey("SetupBlock"))
		{
			PlayerPrefs.SetInt("SetupBlock", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("SetupBlock", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int Get_SetupBlock()
	{
		if (PlayerPrefs.HasKey("SetupBlock"))
		{
			int nIndex = PlayerPrefs.GetInt("SetupBlock");
			return nIndex;
		}
		else
		{
			// A missing block setting defaults to 0, matching InitPlayerPref.
			PlayerPrefs.SetInt("SetupBlock", 0);
			PlayerPrefs.Save();
			return 0;
		}
	}
	//현재 날짜를 기억
	public void Set_Days(int nIndex)
	{
		// CheckDays holds the day of the month that OnApplicationQuit last wrote.
		if (PlayerPrefs.HasKey("CheckDays"))
		{
			PlayerPrefs.SetInt("CheckDays", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("CheckDays", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int Get_Days()
	{
		if (PlayerPrefs.HasKey("CheckDays"))
		{
			int nIndex = PlayerPrefs.GetInt("CheckDays");
			return nIndex;
		}
		else
		{
			// The first read stores -1 but returns 0. Since DateTime.Day runs from 1 to 31,
			// neither value matches a real day, so the first quit after install is always treated
			// as a new day.
			PlayerPrefs.SetInt("CheckDays", -1);
			PlayerPrefs.Save();
			return 0;
		}
	}
	//초대하기 팝업을 출력했는가
	public void Set_ShowInvitePopup(int nIndex)
	{
		if (PlayerPrefs.HasKey("ShowInvitePopup"))
		{
			PlayerPrefs.SetInt("ShowInvitePopup", nIndex);
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetInt("ShowInvitePopup", nIndex);
			PlayerPrefs.Save();
		}
	}

	public int Get_ShowInvitePopup()
	{
		if (PlayerPrefs.HasKey("ShowInvitePopup"))
		{
			int nIndex = PlayerPrefs.GetInt("ShowInvitePopup");
			return nIndex;
		}
		else
		{
			// A missing key defaults to 0, the same value written on each new day.
			PlayerPrefs.SetInt("ShowInvitePopup", 0);
			PlayerPrefs.Save();
			return 0;
		}
	}

	// 앱 종료시 날짜 확인, 날짜에 따라 초대하기 팝업 설정
    void OnApplicationQuit()
    {        
		// Runs on Unity's quit message and compares only the day of the month. With a stored 14
		// and today the 15th, it clears the invite-popup flag and re-enables the Valentine flag.
		// The stored day is then overwritten with today in either case.
		int day = System.DateTime.Today.Day;
		if (Get_Days() != day)
		{
			Set_ShowInvitePopup(0);
			Set_IsValentineDaily(true);  //발렌타인 3판제한 플레이 초기와
		}

		Set_Days( day );
	}
}
