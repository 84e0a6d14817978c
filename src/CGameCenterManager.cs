using UnityEngine;

public class CGameCenterManager : Singleton<CGameCenterManager>
{
	#region variable
	//----------------------------[		Field	]------------------------------
	#region General
	//안드로이드 플러그인 가져오기 - jar 
	private AndroidJavaObject curActivity;
	
	public bool m_bFirstGameCenter;
	
	//----------------------------[		Method	]------------------------------
	//-----	GoolgleGameServices를 이용하기 위한 [	System 함수 모음	]	-----
	private string JNICall_U_GAMECENTERLOGIN = "JNICall_U_GameCenterLogin";  //로그인처리를 한다
	private string JNICall_U_GAMECENTERLOGOUT = "JNICall_U_GameCenterLogout";  
	
	private string JNICall_U_SHOWLEADERBOARD = "JNICall_U_ShowLeaderboard";  //리더보드를 보여준다
	private string JNICall_U_SHOWACHIEVEMENTS = "JNICall_U_ShowAchievements";  //업적을 보여준다
	
	private string JNICall_U_UNLOCKACHIEVEMENTS = "JNICall_U_UnlockAchievements";  //특정업적에 대해 업적달성을 호출한다.
	private string JNICall_U_LEADERBOARDSCORE = "JNICall_U_LeaderBoardScore"; //특정 리더보드에 스코어를 전송한다
	
	private string JNICall_U_APPFINISH = "JNICall_U_AppFinish"; // 앱 종료함

	private string JNICall_U_SHOWQUESTS = "JNICall_U_ShowQuests"; //퀘스트 보여줌
	private string JNICall_U_SHOWINBOX = "JNICall_U_ShowInbox";  //인박스 보여줌
	private string JNICall_U_SHOWGIFT = "JNICall_U_ShowGift";  //기프트 보냄
	private string JNICall_U_SHOWWISH = "JNICall_U_ShowWish"; //위시 보냄

	private string JNICall_U_SETQUEST = "JNICall_U_SetQuest";  //퀘스트 하나를 클리어했을시

	private string JNICall_U_LOADQUEST = "JNICall_U_LoadQuest"; // 퀘스트 가능한것을 가져옴

	private string	JNICall_U_GETLOGIN = "JNICall_U_GetLogin"; // 로그인 부르짖는 중
	#endregion
	
	#endregion

	//---------------------------------------------------------------------------
	#region getter / setter


	#endregion
	//---------------------------------------------------------------------------
	#region custom function
	
	public string[] Achievement = new string[]
	{
		"CgkImZ_UgP0WEAIQAg",   //스테이지 기록 1 스테이지 10
				"CgkImZ_UgP0WEAIQAw",
				"CgkImZ_UgP0WEAIQBA",   //스테이지 10 마무리
				"CgkImZ_UgP0WEAIQBQ",   //스테이지 30 마무리                                              
				"CgkImZ_UgP0WEAIQBg",   //스테이지 60 마무리                             
				"CgkImZ_UgP0WEAIQCg",   //스테이지 90 마무리이 
				"CgkImZ_UgP0WEAIQCw",   //스테이지 5번 실패                                              
				"CgkImZ_UgP0WEAIQDA",   //스테이지 10 번 실패                      
				"CgkImZ_UgP0WEAIQDQ",   //스테이지 20 번 실패
			"CgkImZ_UgP0WEAIQDg",   //40스테이지 달성
			"CgkImZ_UgP0WEAIQDw",   //50스테이지 달성
			"CgkImZ_UgP0WEAIQEA",   //60스테이지 달성
			"CgkImZ_UgP0WEAIQEQ",   //70스테이지 달성
			"CgkImZ_UgP0WEAIQEg",   //80스테이지 달성
			"CgkImZ_UgP0WEAIQEw",   //90스테이지 달성
			"CgkImZ_UgP0WEAIQFA",   //100스테이지 달성
			"CgkImZ_UgP0WEAIQFQ",   //120스테이지 달성
			"CgkImZ_UgP0WEAIQFg",   //130스테이지 달성
			 "CgkImZ_UgP0WEAIQFw", //연속30번 홈런
   			 "CgkImZ_UgP0WEAIQGA", //연속60번 홈런
				"CgkImZ_UgP0WEAIQGQ",//연속90번 홈런                                               
				"CgkImZ_UgP0WEAIQGg", //연속120번 홈런                                          
				"CgkImZ_UgP0WEAIQGw",   //5000개 콤비네이션 블록 터트리기 		
				"CgkImZ_UgP0WEAIQHA",   //10000개 콤비네이션 블록 터트리기                         
				"CgkImZ_UgP0WEAIQHQ",   //20000개 콤비네이션 블록 터트리기                    
				"CgkImZ_UgP0WEAIQHg",   //50000개 콤비네이션 블록 터트리기
			 "CgkImZ_UgP0WEAIQHw",    //15개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQIA",    //30개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQIQ",    //45개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQIg",    //60개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQIw",    //75개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQJA",    //90개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQJQ",    //105개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQJg",    //120개를 모은상태로 단계 클리어
			"CgkImZ_UgP0WEAIQJw",    //135개를 모은상태로 단계 클리어
			 "CgkImZ_UgP0WEAIQKA",    //10개의 매직을 사용하여 클리어
			"CgkImZ_UgP0WEAIQKQ",    //50개의 매직을 사용하여 클리어
			"CgkImZ_UgP0WEAIQKg",    //100개의 매직을 사용하여 클리어
			"CgkImZ_UgP0WEAIQKw",    //200개의 매직을 사용하여 클리어
			"CgkImZ_UgP0WEAIQLA",    //512개의 매직을 사용하여 클리어
			 "CgkImZ_UgP0WEAIQLQ",    //1스테이지 클리어중 5개 이상의 매직 사용
			 "CgkImZ_UgP0WEAIQLg",    //하트 선물하기
			 "CgkImZ_UgP0WEAIQLw",    //100+ 기부하기
			 "CgkImZ_UgP0WEAIQMA",    //500+ 기부하기
			 "CgkImZ_UgP0WEAIQMQ",    //하트 10+ 전송받기
			 "CgkImZ_UgP0WEAIQMg",    //100+ 전송받기
			 "CgkImZ_UgP0WEAIQMw",    //500 + 전송 받기
			 "CgkImZ_UgP0WEAIQNA",    //아이템 1회 사용하기
			 "CgkImZ_UgP0WEAIQNQ",    //아이템 50회 사용하기
			 "CgkImZ_UgP0WEAIQNg",    //아이템 100회 사용하기
	        "CgkImZ_UgP0WEAIQNw",    //1스테이지 클리어중 아이템사용 5개 사용
	        "CgkImZ_UgP0WEAIQOA",    //1스테이지 클리어중 망치 사용 5개 사용
	        "CgkImZ_UgP0WEAIQOQ",    //1스테이지 클리어중 스프레이 사용 5개 사용
	        "CgkImZ_UgP0WEAIQOg",    //1스테이지 클리어중 에너지 보충 사용 5개 사용
	        "CgkImZ_UgP0WEAIQOw",    //매직 취소 10회 사용
			"CgkImZ_UgP0WEAIQPA",    // 블록 사용 10회
			 "CgkImZ_UgP0WEAIQPQ",    //프레이 사용 1시간 사용
			 "CgkImZ_UgP0WEAIQPg",    //20시간 사용
			 "CgkImZ_UgP0WEAIQPw",    //50시간 사용
			 "CgkImZ_UgP0WEAIQQA",    //100시간 사용
			 "CgkImZ_UgP0WEAIQQQ",    //최대 홈런 시간 도달 실패
			 "CgkImZ_UgP0WEAIQQg",    //1저니 클리어
			 "CgkImZ_UgP0WEAIQQw",    //10저니 클리어
			 "CgkImZ_UgP0WEAIQRA",    //10초이내 클리어
			 "CgkImZ_UgP0WEAIQRQ",    //5분 이상 걸려 클리어
			 "CgkImZ_UgP0WEAIQRg",    //블록 100회 회전시키기
			 "CgkImZ_UgP0WEAIQRw",    //동물 1개 이상 터치하기
			 "CgkImZ_UgP0WEAIQSA",    //블록 10회 떨어뜨리기
			 "CgkImZ_UgP0WEAIQSQ",    //보스 체력이 100% 실패
			 "CgkImZ_UgP0WEAIQSg",    //기본 보스 클리어
			 "CgkImZ_UgP0WEAIQSw",    //시그너스 보스 클리어
			 "CgkImZ_UgP0WEAIQTA",    //프로즌 보스 클리어
			 "CgkImZ_UgP0WEAIQTQ",    //매직 러폐 1회 획득
			 "CgkImZ_UgP0WEAIQTg",    //매직 레폐 2회 이상 획득
			 "CgkImZ_UgP0WEAIQTw",
			 "CgkImZ_UgP0WEAIQUA",    //파워 쌓인 시점에 매직 러폐 획득
			 "CgkImZ_UgP0WEAIQUQ",
			 "CgkImZ_UgP0WEAIQUg",
			 "CgkImZ_UgP0WEAIQUw",    //파워 쌓인 시점에 보석 10회 이상 획득
			 "CgkImZ_UgP0WEAIQVA",    //용사 워프 홀 사용
			 "CgkImZ_UgP0WEAIQVQ",    //골드 왕관 1회 획득
			 "CgkImZ_UgP0WEAIQVg",    //은 왕관 1회 획득
			 "CgkImZ_UgP0WEAIQVw",    //동 왕관 1회 획득
			 "CgkImZ_UgP0WEAIQWA",    //골드 왕관 10회 획득
			 "CgkImZ_UgP0WEAIQWQ",    //은 왕관 10회 획득
			 "CgkImZ_UgP0WEAIQWg",    //동 왕관 10회 획득
			 "CgkImZ_UgP0WEAIQWw",    //1스테이지 3별
			 "CgkImZ_UgP0WEAIQXA",    //2스테이지 3별
			 "CgkImZ_UgP0WEAIQXQ",    //3스테이지 3별
			 "CgkImZ_UgP0WEAIQXg",    //보스 스테이지 1별
			 "CgkImZ_UgP0WEAIQXw",    //보스 스테이지 2별
			 "CgkImZ_UgP0WEAIQYA"//구글에서 흭득할 업적의 ID들
	};

	public string a1Success10 = "CgkImZ_UgP0WEAIQAg";
	public string a2Fail1 = "CgkImZ_UgP0WEAIQAw";
	public string a3Fail10 = "CgkImZ_UgP0WEAIQBA";
    public string a4Fail30= "CgkImZ_UgP0WEAIQBQ";
	public string a5Fail60 = "CgkImZ_UgP0WEAIQBg";

	public string l1Score = "CgkImZ_UgP0WEAIQYQ"; //STAR
	public string l2Level = "CgkImZ_UgP0WEAIQYg";
	public string l3Star = "CgkImZ_UgP0WEAIQYw";

	//퀘스트에 추가할 하나짜리 업적 ID목록
	public string EventGetGold					= "CgkImZ_UgP0WEAIQZA";
	public string EventSendHeart				= "CgkImZ_UgP0WEAIQbw";
	public string EventStageClear				= "CgkImZ_UgP0WEAIQcA";
	public string EventGetStar					= "CgkImZ_UgP0WEAIQcQ";
	public string EventBossStageClear			= "CgkImZ_UgP0WEAIQcg";
	public string EventShortcutStageClear1_1	= "CgkImZ_UgP0WEAIQcw";
	public string EventShortcutStageClear1_2	= "CgkImZ_UgP0WEAIQdA";
	public string EventShortcutStageClear2_1	= "CgkImZ_UgP0WEAIQdQ";
	public string EventShortcutStageClear2_2	= "CgkImZ_UgP0WEAIQdg";
	public string EventShortcutStageClear4_1	= "CgkImZ_UgP0WEAIQdw";
	public string EventShortcutStageClear4_2	= "CgkImZ_UgP0WEAIQeA";
	public string EventShortcutStageClear6_1	= "CgkImZ_UgP0WEAIQeQ";
	public string EventShortcutStageClear6_2	= "CgkImZ_UgP0WEAIQeg";
	public string EventShortcutStageClear8_1	= "CgkImZ_UgP0WEAIQew";
	public string EventShortcutStageClear8_2	= "CgkImZ_UgP0WEAIQfA";

	public string[] QuestList = new string[]
	{
		"CgkImZ_UgP0WEAIQZA",	//골드를 1회 획득
		"CgkImZ_UgP0WEAIQZg",	//스테이지 보그 클리어
		"CgkImZ_UgP0WEAIQZw",	//별을 3개 획득
		"CgkImZ_UgP0WEAIQaA",	//100 스테이지 클리어
		"CgkImZ_UgP0WEAIQaQ",	//1^10^!! 스테이지 클리어
		"CgkImZ_UgP0WEAIQag",	//4^2^!! 스테이지 클리어
		"CgkImZ_UgP0WEAIQaw",	//6^13^!! 스테이지 클리어
		"CgkImZ_UgP0WEAIQbA",	//8^6^!! 스테이지 클리어
		"CgkImZ_UgP0WEAIQbQ",	//하트 1회 기부
		"CgkImZ_UgP0WEAIQbg",	//하트 1회 수신
	};

	#region Get Value (단순 값 반환)

	private void Start()
	{
		// When the game-center feature is off, curActivity is never set and this object is not
		// kept across scenes. Every other method checks the same flag first, so none of them
		// touches the null activity.
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		//getting current activity
		AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");

		// Keeps this object alive across scene loads so that Java callbacks sent to it by name
		// still find a receiver after the scene changes.
		DontDestroyOnLoad(gameObject);
	}

    public void SignOut()
    {
        // Unlike the other entry points, this has no m_bGameCenter check, so calling it while the
        // feature is off dereferences a null curActivity.
        curActivity.Call(JNICall_U_GAMECENTERLOGOUT);
        SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin = false;
		// The button is moved only in MapScene. Init_Button below runs whenever the map UI
		// instance exists, whatever the scene.
		if(Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
			SingletonNotCreate<CMapUIManager>.Instance.Move_GoogleButton(false);
		}

		if(SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Init_Button();
		}
    }

	public void ConnectToGameCenter()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		// Skips the Java login call when already logged in, so a repeated tap does not start a
		// second sign-in.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin) return;
		curActivity.Call(JNICall_U_GAMECENTERLOGIN);		
	}

	//자바에서 호출하는 함수 - 로그인을 완료한 후
	public void Call_J_O_GameCenterLogin(string isOK)
	{
		// Only the exact string "Success" counts as a login. Any other value, including null-safe
		// but different text, takes the failure branch.
		if(isOK.Equals("Success"))	//로그인이 성공한다
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin = true;

			// ver3.1.1 -- 버전 3.1.1부로 '플레이' 때문에 본게임 시작전에 항상 실행하도록 변경 합니다.
			Load_Quests();

			if(Application.loadedLevelName.Equals("MapScene"))
			{
				// A manual login moves the Google button as well as updating it. An automatic
				// login only updates its label.
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_nPushGoogleLogin)	//만약 horn이 수동으로 클릭해서 로그인했다면 다시 불러줌
				{
					if(SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
						SingletonNotCreate<CMapUIManager>.Instance.Move_GoogleButton(true);	//움직인다.
					}
				}
				else	//자동 로그인이라면 → =- 그냥 이름만 바꿔준다
				{
					if(SingletonNotCreate<CMapUIManager>.Instance != null)
					{
						SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
					}
				}
			}
		}
		else	//로그인 실패하면 → true → false → 지워준다.
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin = false;
			if(SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
			}
		}
		// Cleared on both success and failure, so a manual-login flag from one attempt never
		// carries over to the next callback.
		SingletonNotCreate<CMainSceneManager>.Instance.m_nPushGoogleLogin = false;
		if(SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Init_Button();
		}
		// Set after the first callback of either kind, so it marks that a login attempt has
		// completed, not that it succeeded.
		m_bFirstGameCenter = true;
	}

	// 퀘스트들을 받아옴.
	public void Load_Quests()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		curActivity.Call(JNICall_U_LOADQUEST);	//퀘스트들을 끌고온다 - 매번 상황에 따라 불러줄 수도 있음.
	}


	
	public void SendScoreToGameCenter(string id , string score) // ID, 1000  - gpgs의 리더보드의 id를 가져와서 넣어주면 됨, 점수도 그냥 넣어주면 됨
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		// The score goes to Java as a string. Any numeric parsing happens on the Java side.
		curActivity.Call (JNICall_U_LEADERBOARDSCORE, id, score);
	}
	
	public void SendAchievementToGameCenter(string id)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		curActivity.Call(JNICall_U_UNLOCKACHIEVEMENTS, id);
	}

	public void Set_QuestEvent(string strID, int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) 
			return;
		// Quest events are dropped, not queued, while offline. An event missed offline is never
		// sent later.
		if(!Singleton<MyInfo>.Instance.isOnline) 
			return;
		// strID and nCount are passed to Java as they are. No range or duplicate check is done
		// here.
		curActivity.Call(JNICall_U_SETQUEST, strID, nCount);
	}

	public void Set_FinishQuest(string strQuestID)
	{
	}

	public void Set_FinishSendAchievement(string strId)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// Called back after an unlock is sent. Writing 1 under the achievement id is what every
		// "GetEncInt(id, 0) == 0" check tests, so each achievement is sent at most once after this
		// is confirmed.
		CEncPlayerPreData.SetEncInt(strId, 1);	//보낸 철회를 처리해줌
	}
	
	public void ShowLeaderboardToGameCenter(string id)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		// The id parameter is not passed to Java, so the same leaderboard view opens whatever id
		// is given.
		curActivity.Call (JNICall_U_SHOWLEADERBOARD);		
	}
	
	public void ShowAchievementsToGameCenter()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		curActivity.Call (JNICall_U_SHOWACHIEVEMENTS);
	}
	
	public void SendResetToGameCenter()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
	}

	public void ShowInbox()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		curActivity.Call (JNICall_U_SHOWINBOX);
	}

	public void ShowGift()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		//하트를 기부해 주세요 하고 대화상자나 메시지박스가 나옴.
		string str = CLocalizeManager.GetLocalizeText("ID_PopupSendLives_SendLives");
		// The localized prompt is looked up on each call, so it follows the current language.
		curActivity.Call(JNICall_U_SHOWGIFT,str);
	}

	public void ShowWish()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		curActivity.Call (JNICall_U_SHOWWISH);
	}

	public void ShowQuests()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		curActivity.Call (JNICall_U_SHOWQUESTS);
	}

	public void Init_AchievementFailOrSuccess()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// Init uses mcd_stageInfo.iStage but Check_AchievementFailOrSuccess uses
		// mcd_gameResultnew.strStage_no. The reset hits the same counter only when both give the
		// same stage text.
		CEncPlayerPreData.SetEncInt("AchievementFailCount" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage, 0);
	}

	public void Check_AchievementFailOrSuccess(bool bSuccess)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		string curStageNo = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.strStage_no;
		
		if(bSuccess) //성공
		{
			int nFailCount = CEncPlayerPreData.GetEncInt("AchievementFailCount" + curStageNo, 0);
			// Fail-count achievements are checked only when a stage is finally cleared, using the
			// failures saved for that stage. Example: 12 failures then a clear sends the 5-fail
			// and 10-fail ones but not the 20-fail one.
			if(nFailCount >= 5 && Singleton<MyInfo>.Instance.isOnline)
			{
				// Indices 6, 7 and 8 of Achievement must keep matching the ids checked here.
				// Reordering the array sends a different achievement than the one this guard
				// tests.
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQCw", 0) == 0) 
				{
					SendAchievementToGameCenter(Achievement[6]);
				}
				if(nFailCount >= 10)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQDA", 0) == 0)
					{
						SendAchievementToGameCenter(Achievement[7]);
					}
					if(nFailCount >= 20)
					{
						if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQDQ", 0) == 0)
						{
							SendAchievementToGameCenter(Achievement[8]);
						}
					}
				}
			}
			// The counter is reset on every clear, even offline, so failures gathered before an
			// offline clear never count toward these achievements.
			CEncPlayerPreData.SetEncInt("AchievementFailCount" + curStageNo, 0);
			PlayerPrefs.Save();
		}
		else	//실패
		{
			int nFailCount = CEncPlayerPreData.GetEncInt("AchievementFailCount" + curStageNo, 0);
			nFailCount++;
			CEncPlayerPreData.SetEncInt("AchievementFailCount" + curStageNo, nFailCount);
			PlayerPrefs.Save();
		}
	}

	// 처음 1개 이상 실패.
	public void Check_AchFirst1Fail()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQAw", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
		{
			//	처음 1개 이상 실패.
			SendAchievementToGameCenter(Achievement[1]);
		}
	}

	// 레벨 10 클리어
	public void Check_AchLevel10Clear()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQAg", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
		{
			// 레벨 10 클리어
			int stage = CFileManger.mcd_userInfo.iStage_current;
			// iStage_current is 1-based. A value of 0 or one past the list length throws here.
			if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 10)
			{
				SendAchievementToGameCenter(Achievement[0]);
			}
		}
	}

	// 에피소드 클리어
	public void Check_AchEpisodeClear()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			int stage = CFileManger.mcd_userInfo.iStage_current;
			// 레벨 15 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQHw", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 15)
			{
				SendAchievementToGameCenter(Achievement[26]);
			}
			// 레벨 30 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQIA", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 30)
			{
				SendAchievementToGameCenter(Achievement[27]);
			}
			// 레벨 45 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQIQ", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 45)
			{
				SendAchievementToGameCenter(Achievement[28]);
			}
			// 레벨 60 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQIg", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 60)
			{
				SendAchievementToGameCenter(Achievement[29]);
			}
			// 레벨 75 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQIw", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 75)
			{
				SendAchievementToGameCenter(Achievement[30]);
			}
			// 레벨 90 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQJA", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 90)
			{
				SendAchievementToGameCenter(Achievement[31]);
			}
			// 레벨 105 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQJQ", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 105)
			{
				SendAchievementToGameCenter(Achievement[32]);
			}
			// 레벨 120 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQJg", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 120)
			{
				SendAchievementToGameCenter(Achievement[33]);
			}
			// 레벨 135 최초 클리어
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQJw", 0) == 0 && SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[stage - 1].iLine_Number >= 135)
			{
				SendAchievementToGameCenter(Achievement[34]);
			}
		}
	}

	// 한스테이지 진행 중 콤보 수 달성
	public void Check_AchComboCount(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// The tiers are nested, so a count of 75 sends the 30 and 60 tiers. Below 30, nothing is
		// checked.
		if(Singleton<MyInfo>.Instance.isOnline && nCount >= 30)
		{
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQFw", 0) == 0)
			{
				//  연속 30번 홈런
				SendAchievementToGameCenter(Achievement[18]);
			}
			if(nCount >= 60)
			{
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQGA", 0) == 0)
				{
					//  연속 60번 홈런
					SendAchievementToGameCenter(Achievement[19]);
				}
				if(nCount >= 90)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQGQ", 0) == 0)
					{
						//  연속 90번 홈런
						SendAchievementToGameCenter(Achievement[20]);
					}
					if(nCount >= 120)
					{
						if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQGg", 0) == 0)
						{
							//  연속 120번 홈런
							SendAchievementToGameCenter(Achievement[21]);
						}
					}
				}
			}
		}
	}


	//매직 초기화 
	public void Init_AchiUseMagicCountStage()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		CEncPlayerPreData.SetEncInt("AchievementSumUseMagicCountStage" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
	}

	// 1스테이지 중 매직 계산.
	public void Check_AchiSumUseMagic()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// Keeps two counters: one per stage, reset by Init_AchiUseMagicCountStage, and one
		// lifetime total that is never reset here.
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementSumUseMagicCountStage" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		int nSum = CEncPlayerPreData.GetEncInt("AchievementSumUseMagicCount" , 0);
		nSum++;
		// Both counters go up even while offline. The achievements are checked only when online,
		// so a total passed offline is sent on the next online use.
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementSumUseMagicCount" , nSum);
		CEncPlayerPreData.SetEncInt("AchievementSumUseMagicCountStage" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(ntemp >= 5)
			{
				//	"CgkImZ_UgP0WEAIQLQ",    //1스테이지 클리어중 5개 이상의 매직 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQLQ", 0) == 0)
				{
					//1스테이지 클리어중 5개 이상의 매직 사용
					SendAchievementToGameCenter(Achievement[40]);
				}
			}
			if(nSum >= 10)
			{
				//	"CgkImZ_UgP0WEAIQKA",    //10개의 매직을 사용하여 클리어
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQKA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[35]);
				}
				if(nSum >= 50)
				{
					//	"CgkImZ_UgP0WEAIQKQ",    //50개의 매직을 사용하여 클리어
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQKQ", 0) == 0)
					{
						SendAchievementToGameCenter(Achievement[36]);
					}

					if(nSum >= 100)
					{
						//	"CgkImZ_UgP0WEAIQKg",    //100개의 매직을 사용하여 클리어
						if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQKg", 0) == 0)
						{
							SendAchievementToGameCenter(Achievement[37]);
						}
						
						if(nSum >= 200)
						{
							//	"CgkImZ_UgP0WEAIQKw",    //200개의 매직을 사용하여 클리어
							if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQKw", 0) == 0)
							{
								SendAchievementToGameCenter(Achievement[38]);
							}

							// The top tier is reached at 500 uses.
							if(nSum >= 500)
							{
								//	"CgkImZ_UgP0WEAIQLA",    //512개의 매직을 사용하여 클리어
								if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQLA", 0) == 0)
								{
									SendAchievementToGameCenter(Achievement[39]);
								}
							}
						}
					}
				}
			}
		}
	}

	public void Init_AchiOneStageItemUse()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		CEncPlayerPreData.SetEncInt("AchievementOneStage5ItemUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		CEncPlayerPreData.SetEncInt("AchievementOneStage5HammerUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		CEncPlayerPreData.SetEncInt("AchievementOneStage5SprayUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		CEncPlayerPreData.SetEncInt("AchievementOneStage5HoldUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
	}

	public void Check_AchiOneStage5ItemUse()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// The item, hammer, spray and hold counters all use the same pattern: a per-stage counter
		// that Init_AchiOneStageItemUse zeroes, with the achievement sent once the counter reaches
		// 5.
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementOneStage5ItemUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementOneStage5ItemUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(ntemp >= 5)
			{
				// "CgkImZ_UgP0WEAIQNw",    //1스테이지 클리어중 아이템사용 5개 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQNw", 0) == 0)
				{
					//1스테이지 클리어중 아이템사용 5개 사용
					SendAchievementToGameCenter(Achievement[50]);
				}
			}
		}
	}

	public void Check_AchiOneStage5HammerUse()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementOneStage5HammerUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementOneStage5HammerUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(ntemp >= 5)
			{
				//  "CgkImZ_UgP0WEAIQOA",    //1스테이지 클리어중 망치 사용 5개 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQOA", 0) == 0)
				{
					// 1스테이지 클리어중 망치 사용 5개 사용
					SendAchievementToGameCenter(Achievement[51]);
				}
			}
		}
	}

	public void Check_AchiOneStage5SprayUse()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementOneStage5SprayUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementOneStage5SprayUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(ntemp >= 5)
			{
				//   "CgkImZ_UgP0WEAIQOQ",    //1스테이지 클리어중 스프레이 사용 5개 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQOQ", 0) == 0)
				{
					//1스테이지 클리어중 스프레이 사용 5개 사용
					SendAchievementToGameCenter(Achievement[52]);
				}
			}
		}
	}

	public void Check_AchiOneStage5HoldUse()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementOneStage5HoldUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementOneStage5HoldUse" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(ntemp >= 5)
			{
				//  "CgkImZ_UgP0WEAIQOg",    //1스테이지 클리어중 에너지 보충 사용 5개 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQOg" , 0) == 0)
				{
					// 1스테이지 클리어중 에너지 보충 사용 5개 사용
					SendAchievementToGameCenter(Achievement[53]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQQQ",    //최대 홈런 시간 도달 실패
	public void Check_AchDeadLineFail()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQQQ", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
		{
			// 	최대 홈런 시간 도달 실패
			SendAchievementToGameCenter(Achievement[60]);
		}
	}

	//	"CgkImZ_UgP0WEAIQRA",    //10초이내 클리어
	//	"CgkImZ_UgP0WEAIQRQ",    //5분 이상 걸려 클리어
	public void Check_AchSecClear(bool bStart , bool bSuccess)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(bStart)
		{
			// Saves the start time under one shared key with no stage suffix, so a new start
			// overwrites any earlier run that never finished.
			CEncPlayerPreData.SetEncInt("TimeSecClear" , getNowTime());
		}
		else
		{	
			int nStartTime = CEncPlayerPreData.GetEncInt("TimeSecClear" , 0);
			int nStartNow = getNowTime();
			// Both times are whole seconds since 1970 in UTC. Example: a start of 1000 and an end
			// of 1009 give 9, which counts as under 10 seconds.
			int nCalc = nStartNow - nStartTime;
			// The elapsed time is worked out before this check but used only on a successful
			// clear. A failed clear leaves "TimeSecClear" as it was.
			if(!bSuccess) return;

			if(Singleton<MyInfo>.Instance.isOnline)
			{
				//  "CgkImZ_UgP0WEAIQRA",    //10초이내 클리어
				if(nCalc < 10)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQRA", 0) == 0)
					{
						// 10초이내 클리어
						SendAchievementToGameCenter(Achievement[63]);
					}
				}
				if(nCalc >= 300)
				{
					//  "CgkImZ_UgP0WEAIQRQ",    //5분 이상 걸려 클리어
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQRQ" , 0) == 0)
					{
						//5분 이상 걸려 클리어
						SendAchievementToGameCenter(Achievement[64]);
					}
				}
			}
		}
	}

	//CgkImZ_UgP0WEAIQRg",    //블록 100회 회전시키기
	// bSpin는 ture 시작지점
	// bSpin는 false 종료지점
	public void Check_AchBlockSpin(bool bSpin)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;

		if(bSpin)
		{
			// 시작지점에서는 개수 증가
			int ntemp = CEncPlayerPreData.GetEncInt("AchiBlockSpinCount" , 0);
			ntemp++;
			CEncPlayerPreData.SetEncInt("AchiBlockSpinCount" , ntemp);
			if(Singleton<MyInfo>.Instance.isOnline)
			{
				// 블록 100회 회전시키기
				if(ntemp >= 100)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQRg" , 0) == 0)
					{
						SendAchievementToGameCenter(Achievement[65]);
					}
				}
			}
		}
		else
		{	// 종료지점에서는 초기화
			// Spins build up across calls until a call with false resets the counter, so the 100
			// must all be reached before that reset.
			CEncPlayerPreData.SetEncInt("AchiBlockSpinCount" , 0);
		}
	}

	//CgkImZ_UgP0WEAIQRw",    //동물 1개 이상 터치하기
	public void Check_AchTouchAnimal()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQRw" , 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
		{
			//동물 1개 이상 터치하기
			SendAchievementToGameCenter(Achievement[66]);
		}
	}

	public void Check_AchMove10BlockBroken0(bool bDrop)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(bDrop)
		{
			int ntemp = CEncPlayerPreData.GetEncInt("AchiBlockDropCount" , 0);
			ntemp++;
			CEncPlayerPreData.SetEncInt("AchiBlockDropCount" , ntemp);
			if(Singleton<MyInfo>.Instance.isOnline)
			{
				//  "CgkImZ_UgP0WEAIQSA",    //블록 10회 떨어뜨리기
				if(ntemp > 10)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQSA", 0) == 0)
					{
						//블록 10회 떨어뜨리기
						SendAchievementToGameCenter(Achievement[67]);
					}
				}
			}
		}
		else
		{
			// A call with false clears the drop count, so the drops must all happen between two
			// resets.
			CEncPlayerPreData.SetEncInt("AchiBlockDropCount" , 0);
		}
	}

	//CgkImZ_UgP0WEAIQSQ",    //보스 체력이 100% 실패
	public void Check_AchBossHp100GameOver()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQSQ", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
		{
			//보스 체력이 100% 실패
			SendAchievementToGameCenter(Achievement[68]);
		}
	}

	public void Check_AchExtraDamageBossClear(int nIndex)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if (nIndex == 0)
		{
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQSg", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
			{
				//기본 보스 클리어
				SendAchievementToGameCenter(Achievement[69]);
			}
		}
		else if (nIndex == 1)
		{
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQSw", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
			{
				//시그너스 보스 클리어
				SendAchievementToGameCenter(Achievement[70]);
			}
		}
		else if (nIndex == 2)
		{
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQTA", 0) == 0 && Singleton<MyInfo>.Instance.isOnline)
			{
				//프로즌 보스 클리어
				SendAchievementToGameCenter(Achievement[71]);
			}
		}
	}
	
	public void Init_AchGetMagicBlock()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		CEncPlayerPreData.SetEncInt("AchievementGetMagicBlock" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
	}
	//CgkImZ_UgP0WEAIQTQ",    //매직 러폐 1회 획득
	//CgkImZ_UgP0WEAIQTg",    //매직 레폐 2회 이상 획득
	public void Check_AchGetMagicBlock()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementGetMagicBlock" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , 0);
		ntemp++;

		CEncPlayerPreData.SetEncInt("AchievementGetMagicBlock" + SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iStage , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			// The per-stage counter is at least 1 after the increment, so the first pickup online
			// always checks the first tier.
			if(ntemp >= 1)
			{
				//  "CgkImZ_UgP0WEAIQTQ",    //매직 러폐 1회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQTQ", 0) == 0)
				{
					//매직 러폐 1회 획득
					SendAchievementToGameCenter(Achievement[72]);
				}
				if(ntemp >= 2)
				{
					//  "CgkImZ_UgP0WEAIQTg",    //매직 레폐 2회 이상 획득
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQTg", 0) == 0)
					{
						//매직 레폐 2회 이상 획득
						SendAchievementToGameCenter(Achievement[73]);
					}
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQUA",    //파워 쌓인 시점에 매직 러폐 획득
	//	"CgkImZ_UgP0WEAIQUw",    //파워 쌓인 시점에 보석 10회 이상 획득
	public void Check_AchManaFullGet1SeroMagicBlock()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// This counter has no per-stage key and nothing in this class resets it, so it builds up
		// over the whole install.
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementSeroMagicBlock" , 0);
		ntemp++;
		CEncPlayerPreData.SetEncInt("AchievementSeroMagicBlock" , ntemp);

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			// The first-tier achievement has no count condition, so any online call checks it.
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQUA", 0) == 0)
			{
				//파워 쌓인 시점에 매직 러폐 획득
				SendAchievementToGameCenter(Achievement[75]);
			}
			if(ntemp >= 10)
			{
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQUw", 0) == 0)
				{
					//파워 쌓인 시점에 보석 10회 이상 획득
					SendAchievementToGameCenter(Achievement[78]);
				}
			}
		}

	}

	// 비용수량체크
	public void Check_AchGetGoldCrown(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			// nCount is a total worked out by the caller. The 1 and 10 tiers are separate checks,
			// so one call can send both.
			if (nCount >= 1)
			{
				//골드 왕관1회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQVQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[80]);
				}
			}
			if (nCount >= 10)
			{
				//골드 왕관10회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQWA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[83]);
				}
			}
		}
	}

	// 비용수량체크
	public void Check_AchGetSilverCrown(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if (nCount >= 1)
			{
				//은 왕관 1회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQVg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[81]);
				}
			}
			if (nCount >= 10)
			{
				//은 왕관 10회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQWQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[84]);
				}
			}
		}
	}

	// 비용수량체크
	public void Check_AchGetBronzeCrown(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if (nCount >= 1)
			{
				//동 왕관 1회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQVw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[82]);
				}
			}
			if (nCount >= 10)
			{
				// 동 왕관 10회 획득
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQWg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[85]);
				}
			}
		}
	}

	public void Check_AchStageGetStar(bool bBoss, int nStarCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(bBoss)
			{
				// 보스 스테이지
				if(nStarCount == 1)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQXg", 0) == 0)
					{
						//보스 스테이지 1별
						SendAchievementToGameCenter(Achievement[89]);
					}
				}
				else if(nStarCount == 2)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQXw", 0) == 0)
					{
						//보스 스테이지 2별
						SendAchievementToGameCenter(Achievement[90]);
					}
				}
				else if(nStarCount == 3)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQYA", 0) == 0)
					{
						//보스 스테이지 3별
						SendAchievementToGameCenter(Achievement[91]);
					}
				}
			}
			else
			{
				// 그외 스테이지
				if(nStarCount == 1)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQWw", 0) == 0)
					{
						//1스테이지 3별
						SendAchievementToGameCenter(Achievement[86]);
					}
				}
				else if(nStarCount == 2)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQXA", 0) == 0)
					{
						//2스테이지 2별
						SendAchievementToGameCenter(Achievement[87]);
					}
				}
				else if(nStarCount == 3)
				{
					if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQXQ", 0) == 0)
					{
						//3스테이지 3별
						SendAchievementToGameCenter(Achievement[88]);
					}
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQBA",   //스테이지 10 마무리
	//	"CgkImZ_UgP0WEAIQBQ",   //스테이지 30 마무리    
	//	"CgkImZ_UgP0WEAIQBg",   //스테이지 60 마무리    
	//	"CgkImZ_UgP0WEAIQCg",  //스테이지 90 마무리이    
	public void Check_AchSumFailCount(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 10)
			{
				//스테이지 10 마무리
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQBA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[2]);
				}
			}
			if(nCount >= 30)
			{
				//스테이지 30 마무리
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQBQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[3]);
				}
			}

			if(nCount >= 60)
			{
				//스테이지 60 마무리
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQBg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[4]);
				}
			}
			// The top tier here needs 100 and sends Achievement[5].
			if(nCount >= 100)
			{
				//스테이지 100 마무리
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQCg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[5]);
				}
			}

		}


	}

	// 에피소드별 3별 저장, 불러온다.
	//	"CgkImZ_UgP0WEAIQDg",   //40스테이지 달성
	//	"CgkImZ_UgP0WEAIQDw",   //50스테이지 달성
	//	"CgkImZ_UgP0WEAIQEA",    //60스테이지 달성
	//	"CgkImZ_UgP0WEAIQEQ",    //70스테이지 달성
	//	"CgkImZ_UgP0WEAIQEg",    //80스테이지 달성
	//	"CgkImZ_UgP0WEAIQEw",    //90스테이지 달성
	//	"CgkImZ_UgP0WEAIQFA",    //100스테이지 달성
	//	"CgkImZ_UgP0WEAIQFQ",    //120스테이지 달성
	//	"CgkImZ_UgP0WEAIQFg",    //130스테이지 달성
	private const int achievement_EpisodeCount = 45;
	public void Save_AchEpisodeStar(int nEpisode , int nStarCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		// Whatever value is given overwrites the episode's stored star total. Check_AchEpisodeStar
		// compares it for equality with 45.
		CEncPlayerPreData.SetEncInt("AchievementEpisodeStar" + nEpisode , nStarCount);
	}
	/// <summary>
	/// Unlike the other checks, this has no isOnline guard, so it sends even while offline whenever
	/// a total equals 45.
	/// </summary>
	public void Check_AchEpisodeStar()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		int nEpisode = 1;
		int ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		// Fires only when the saved episode star total is exactly 45; a total above 45 never sends
		// the achievement.
		if(ntemp == achievement_EpisodeCount)
		{
			//40스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQDg", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[9]);
			}
		}
		nEpisode = 2;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 50스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQDw", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[10]);
			}
		}

		nEpisode = 3;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 60스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQEA", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[11]);
			}
		}
		
		nEpisode = 4;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 70스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQEQ", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[12]);
			}
		}
		
		nEpisode = 5;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 80스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQEg", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[13]);
			}
		}
		
		nEpisode = 6;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 90 스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQEw", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[14]);
			}
		}
		
		nEpisode = 7;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 100스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQFA", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[15]);
			}
		}
		
		nEpisode = 8;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 120스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQFQ", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[16]);
			}
		}
		
		nEpisode = 9;
		ntemp = CEncPlayerPreData.GetEncInt("AchievementEpisodeStar" + nEpisode, 0);
		if(ntemp == achievement_EpisodeCount)
		{
			// 130스테이지 달성
			if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQFg", 0) == 0)
			{
				SendAchievementToGameCenter(Achievement[17]);
			}
		}
	}


	//	"CgkImZ_UgP0WEAIQGw",   //5000개 콤비네이션 블록 터트리기 	
	//	"CgkImZ_UgP0WEAIQHA",   //10000개 콤비네이션 블록 터트리기   
	//	"CgkImZ_UgP0WEAIQHQ",   //20000개 콤비네이션 블록 터트리기 
	//	"CgkImZ_UgP0WEAIQHg",   //50000개 콤비네이션 블록 터트리기
	public void Check_AchSumGold(int nCount)
	{
		// nCount is a running total from the caller. Each threshold is tested on its own, so a
		// jump past several thresholds sends all of them at once.
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 5000)
			{
				// 5000개 콤비네이션 블록 터트리기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQGw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[22]);
				}
			}
			if(nCount >= 10000)
			{
				// 10000개 콤비네이션 블록 터트리기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQHA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[23]);
				}
			}
			if(nCount >= 20000)
			{
				//20000개 콤비네이션 블록 터트리기 
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQHQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[24]);
				}
			}
			if(nCount >= 50000)
			{
				//50000개 콤비네이션 블록 터트리기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQHg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[25]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQNA",    //아이템 1회 사용하기
	//	"CgkImZ_UgP0WEAIQNQ",    //아이템 50회 사용하기
	//	"CgkImZ_UgP0WEAIQNg",    //아이템 100회 사용하기
	public void Check_AchSumItemUse(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 1)
			{
				//아이템 1회 사용하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQNA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[47]);
				}
			}
			if(nCount >= 50)
			{
				//아이템 50회 사용하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQNQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[48]);
				}
			}
			if(nCount >= 100)
			{
				//아이템 100회 사용하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQNg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[49]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQOw",    //매직 취소 10회 사용
	public void Check_AchSum10MagicCancelUse(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 10)
			{
				//매직 취소 10회 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQOw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[54]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQPA",    // 블록 사용 10회
	public void Check_AchSum10BlockItemUse(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 10)
			{
				// 블록 사용 10회
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQPA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[55]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQPQ",    //프레이 사용 1시간 사용
	//	"CgkImZ_UgP0WEAIQPg",    //20시간 사용
	//	"CgkImZ_UgP0WEAIQPw",    //50시간 사용
	//	"CgkImZ_UgP0WEAIQQA",    //100시간 사용
	public void Check_AchSumHourPlayTime(int nCount)
	{
		//프레이 사용 1시간 사용
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			// nCount is in seconds. Example: 1 hour is 3600 and 100 hours is 360000, which still
			// fits in an int.
			if(nCount >= 1 * 3600)
			{
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQPQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[56]);
				}
			}
			if(nCount >= 20 * 3600)
			{
				//20시간 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQPg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[57]);
				}
			}
			if(nCount >= 50 * 3600)
			{
				//50시간 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQPw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[58]);
				}
			}
			if(nCount >= 100 * 3600)
			{
				//100시간 사용
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQQA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[59]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQQg",    //1저니 클리어
	//	"CgkImZ_UgP0WEAIQQw",    //10저니 클리어
	public void Check_AchMove0StageClear(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 1)
			{
				//1저니 클리어
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQQg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[61]);
				}
			}
			if(nCount >= 10)
			{
				//10저니 클리어
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQQw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[62]);
				}
			}
		}
	}

	//	"CgkImZ_UgP0WEAIQLg",    //하트 선물하기
	//	"CgkImZ_UgP0WEAIQLw",    //100+ 기부하기
	//	"CgkImZ_UgP0WEAIQMA",    //500+ 기부하기
	public void Check_AchSendHeart(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 1)
			{
				//하트 선물하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQLg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[41]);
				}
			}
			if(nCount >= 100)
			{
				//100+ 기부하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQLw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[42]);
				}
			}
			if(nCount >= 500)
			{
				//500+ 기부하기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQMA", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[43]);
				}
			}
		}
	}
	//	"CgkImZ_UgP0WEAIQMQ",    //하트 10+ 전송받기
	//	"CgkImZ_UgP0WEAIQMg",    //100+ 전송받기
	//	"CgkImZ_UgP0WEAIQMw",    //500 + 전송 받기

	public void Check_AchReceiveHeart(int nCount)
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			if(nCount >= 10)
			{
				//하트 10+ 전송받기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQMQ", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[44]);
				}
			}
			if(nCount >= 100)
			{
				//100+ 전송받기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQMg", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[45]);
				}
			}
			if(nCount >= 500)
			{
				//500+ 전송받기
				if(CEncPlayerPreData.GetEncInt("CgkImZ_UgP0WEAIQMw", 0) == 0)
				{
					SendAchievementToGameCenter(Achievement[46]);
				}
			}
		}
	}


	private int getNowTime()
	{
		//세계표준시
		System.TimeSpan veces = System.DateTime.UtcNow - new System.DateTime( 1970 , 1 , 1 , 0 , 0 , 0 );
		// The cast to int truncates the fractional seconds.
		int iSec = (int)veces.TotalSeconds;

		return iSec;
	}

	void OnApplicationQuit()
	{
		// curActivity stays null when Start returned early, so the app-finish call is skipped in
		// that case.
		if(curActivity != null)
		{
			curActivity.Call(JNICall_U_APPFINISH);
		}
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		} 
		else 
		{
			// On every resume, checks again that the online session is still valid, because the
			// player may have signed out outside the app while it was paused.
			Get_Login();
		}
	}

	/// <summary>
	/// Asks Java to confirm the login only when the flag says logged in and the activity exists.
	/// The answer comes back through Call_J_O_GetLogin.
	/// </summary>
	private void Get_Login()
	{
		if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter) return;
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin && curActivity != null) curActivity.Call(JNICall_U_GETLOGIN);
	}
	
	// 로그인부르짖는데 멈추면 → false면 → 그냥 로그인이 되어 있는 상태를 멈춰준다.
	public void Call_J_O_GetLogin(string strIndexAndUserKey)
	{
		// This is called from Java through UnitySendMessage, so a null argument would throw here
		// and be logged rather than passed on.
		try
		{
			// Only the exact string "false" logs the player out locally. Any other value,
			// including other casings, leaves the login flag as it is.
			if(strIndexAndUserKey.Equals("false"))
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin = false;
				if(Application.loadedLevelName.Equals("MapScene") && SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Set_GooglePlayButton();
					SingletonNotCreate<CMapUIManager>.Instance.Move_GoogleButton(false);
				}
	
				if(SingletonNotCreate<CMapUIManager>.Instance != null)
				{
					SingletonNotCreate<CMapUIManager>.Instance.Init_Button();
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.LogError("Exception e = " + e.ToString());
		}
	}

	//	퀘스트 진행 및 Gift받은후.
	public void Call_J_O_FinishQuest(string strIndexAndUserKey)
	{
		try
		{
			string[] split = null;
			// Expects the payload from Java as two parts split by a newline: an index and then a
			// user key. With no newline, split[1] throws, and the catch below only logs it, so no
			// message is shown and nothing is sent to the server.
			split=strIndexAndUserKey.Split('\n');
			//퀘스트 완료!!!!!AAABBBB이런식으로 들어옴.
			string strIndex = split[0];
			// Read before the message is shown, so a payload with only one part skips both the
			// message and the server call.
			string strUserKey = split[1];

			if(CGameCenterMessageManager.instance != null)
			{
				CGameCenterMessageManager.instance.Set_Message(strIndex);	//메시지를 뿌려준다.
			}
	
			// Starts the server call on this object's coroutine runner. The true flag marks that
			// this comes from a finished quest, while Call_J_O_GiftToServer passes false.
			StartCoroutine(Singleton<CDataManager>.Instance.SendQuestGiftToServer(strUserKey,true));
		}
		catch(System.Exception e)
		{
			Debug.Log("Exception e = " + e.ToString());
		}
	}

	public void Call_J_O_GiftToServer(string strIndexAndUserKey)
	{
		try
		{
			// The whole payload is used as the user key, with no splitting, unlike
			// Call_J_O_FinishQuest.
			string strUserKey = strIndexAndUserKey;
			
			
			StartCoroutine(Singleton<CDataManager>.Instance.SendQuestGiftToServer(strUserKey,false));
		}
		catch(System.Exception e)
		{
			Debug.Log("Exception e = " + e.ToString());
		}
	}
	#endregion

	#endregion
}
