using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로그인 래퍼.
/// One place for the login state the whole game shares (the flags below) and one entry for the
/// login actions. The sign-in steps (guest and Facebook start, offline login, retry, sign-out, IAP
/// start, local pushes: AndroidLogin) go to CLoginManager, the Android login that talks to the Java
/// side, only in the Android build (UNITY_ANDROID), and otherwise to CLoginGlobal, the SDK login. The
/// others (login ok, CDN offline, the connection box, remaining purchases, push on/off, customer
/// support, review, network message: LoginManager) go to CLoginManager whenever a scene holds one
/// (the Main scene does), and are handled here otherwise. Kakao messages go to CLoginKaKao.
/// </summary>
public class CLoginWrapper : SingletonNotCreate<CLoginWrapper>
{
	// 스크린샷 저장 결과 콜백
	public delegate void OnClickSaveScreenShot(bool bSuccess);

	#region 로그인 상태

	// 통신이 끝날 때까지 로그인 흐름을 멈춰 두는 플래그 (CheckBreak 가 기다린다)
	public bool IsBreak = false;
	// 남은 로그인 작업 수 (작업마다 Add, 끝날 때 RemoveAt)
	public List<bool> listCheckLogin = new List<bool>();

	public bool IsFbButtonClick = false;
	public bool isFBLogin = false;
	public bool isFenretoLogin = false;
	public bool isInGameLogin = false;
	public bool isFirstFBLoginContinue = false;
	public bool isFirstFBLoginContinueOk = false;
	public bool isSkipSycDataWhenDownData = false;
	public bool isType54DataChocie = false;
	public bool m_bDraveLioInitOk = false;
	public bool m_bPrevSendResultData = false;

	// 인앱 결제
	public bool isComplatedInitIAP = false;
	public bool isGetRemainTransactions = false;

	// 오픈그래프 전송 상태
	public bool m_bNewEpisodeOpenGraph = false;
	public bool m_bStageClearOpenGraph = false;
	public bool m_bStageClearedOpenGraph = false;
	public bool m_bStageEpisodesClearGraph = false;
	public bool m_bStageMaxNumberOpenGraph = false;
	public string m_strStage = string.Empty;
	public string m_strNumber = string.Empty;
	public int m_nScore = 0;
	public int m_nFailCount = 0;

	#endregion

	#region 로그인 선택

	// 안드로이드 로그인: the Android build's (UNITY_ANDROID) login, null in the other builds
	private CLoginManager AndroidLogin
	{
#if UNITY_ANDROID
		get { return SingletonNotCreate<CLoginManager>.Instance; }
#else
		get { return null; }
#endif
	}

	private CLoginManager LoginManager
	{
		get { return SingletonNotCreate<CLoginManager>.Instance; }
	}

	private CLoginGlobal GlobalLogin
	{
		get { return SingletonNotCreate<CLoginGlobal>.Instance; }
	}

	#endregion

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// IsBreak 가 풀릴 때까지 기다린다.
	/// </summary>
	public IEnumerator CheckBreak()
	{
		while (IsBreak)
		{
			yield return null;
		}
	}

	#region 로그인

	public void PlayStart()
	{
		if (AndroidLogin != null)
			AndroidLogin.PlayStart_AD();
		else
			GlobalLogin.Play_Guest();
	}

	public void FbLoginStart_AD()
	{
		if (AndroidLogin != null)
			AndroidLogin.FbLoginStart_AD();
		else
			GlobalLogin.Play_Facebook();
	}

	public void LoginOk()
	{
		if (LoginManager != null)
			LoginManager.LoginOk();
		else
			IsBreak = false;
	}

	public void OffLineLogin()
	{
		if (AndroidLogin != null)
			AndroidLogin.OffLineLogin();
		else
			GlobalLogin.OffLineLogin();
	}

	public void CDN_Offline()
	{
		if (LoginManager != null)
		{
			LoginManager.CDN_Offline();
		}
		else
		{
			// CDN 이 없으면 저장된 CDN 정보로 오프라인 진행
			CWWWManager.m_bWaitPatch = false;
			GlobalLogin.OffLineLogin();
		}
	}

	public void clickRetry()
	{
		if (AndroidLogin != null)
		{
			AndroidLogin.clickRetry();
		}
		else
		{
			IsBreak = false;
			Singleton<MyInfo>.Instance.isOnline = true;
			GlobalLogin.StartLogin();
		}
	}

	/// <summary>
	/// 게임 중 로그인. bWait is accepted for the callers that wait on the login; the returned
	/// coroutine runs until the login has finished either way.
	/// </summary>
	public IEnumerator CorLoginInGame(bool isFbButtonClick, bool bWait)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.CorLoginInGame(isFbButtonClick));
		else
			yield return StartCoroutine(GlobalLogin.CorLoginInGame(isFbButtonClick));
	}

	public IEnumerator LoginInGameContinue(bool bContinue)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.LoginInGameCoutinue());
		else
			yield return StartCoroutine(GlobalLogin.LoginInGameCoutinue());
	}

	public void Select_Option(NMChannelConnectOptionType mType)
	{
		if (AndroidLogin != null)
			AndroidLogin.Select_Option(mType);
		else
			GlobalLogin.Select_Option(mType);
	}

	public void ShowOfflinePop(emFailedConnectPopup mType)
	{
		if (AndroidLogin != null)
			AndroidLogin.ShowOfflinePop(mType);
		else
			GlobalLogin.ShowOfflinePop(mType);
	}

	public void showBox()
	{
		if (LoginManager != null)
		{
			LoginManager.showBox();
		}
		else
		{
			IsBreak = true;
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, null);
		}
	}

	/// <summary>
	/// 로그아웃. bWait is accepted for the callers; the coroutine ends when the sign-out request is sent.
	/// </summary>
	public IEnumerator SignOut(string strIndex, bool bWait)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.SignOut(strIndex));
		else
			yield return StartCoroutine(GlobalLogin.SignOut(strIndex));
	}

	// 게임 서버 유저 초기화: 10002 로그인 (its reply sets the &uid&pid base and removes the login wait entry)
	public IEnumerator setUserInitToGameSever()
	{
		yield return StartCoroutine(Singleton<CDataManager>.Instance.setKakaoUserInfoToGameServer(false));
		// 로그인 결과가 하트 타이머를 멈춘다 (Init_Loop): 게스트도 소셜 로그인도 type 2 로그인처럼 여기서 다시 켠다.
		SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
	}

	public void GetRegistrationID()
	{
		// 푸시 등록 ID 는 안드로이드 자바 쪽에서만 받는다.
		if (AndroidLogin != null)
			AndroidLogin.Get_RegistrationID();
	}

	#endregion

	#region 인앱

	public IEnumerator Init_IAP(bool bWait)
	{
		if (AndroidLogin != null)
		{
			yield return StartCoroutine(AndroidLogin.CorInit_IAP());
		}
		else
		{
			yield return StartCoroutine(GlobalLogin.CorInit_IAP(delegate (bool bResult)
			{
				isComplatedInitIAP = bResult;
			}));
		}
	}

	public IEnumerator Get_RemainTransactions(bool bWait)
	{
		if (LoginManager != null)
		{
			yield return StartCoroutine(LoginManager.Get_RemainTransactions());
		}
		else
		{
			isGetRemainTransactions = false;
			SingletonNotCreate<InappManager>.Instance.GetRemainTransactions();
			while (bWait && isGetRemainTransactions == false)
			{
				yield return null;
			}
		}
	}

	#endregion

	#region 푸시

	public void Set_PushOnOff(bool bOn)
	{
		if (LoginManager != null)
		{
			LoginManager.Set_PushOnOff(bOn);
		}
		else if (bOn)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
			SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
		}
	}

	// 로컬 푸시 번호 -> SDK 가 준 알림 번호 (SDK 로 예약한 것만)
	private Dictionary<int, int> m_dicLocalPush = new Dictionary<int, int>();

	/// <summary>
	/// 로컬 푸시 예약 (lTime 은 밀리초). The Android build schedules it on the Java side; the other
	/// builds through the SDK's local notification (NMPush), replacing the one of the same id.
	/// </summary>
	public void Set_LocalPush(int nPushID, long lTime, string strMSG)
	{
		if (AndroidLogin != null)
		{
			AndroidLogin.Set_LocalPush(nPushID, lTime, strMSG);
			return;
		}
		UnSet_LocalPush(nPushID, strMSG);
		m_dicLocalPush[nPushID] = NMPush.SetLocalNotification((int)(lTime / 1000), strMSG, 1, string.Empty, null);
	}

	public void UnSet_LocalPush(int nPushID, string strMSG)
	{
		int nLocalID;
		if (AndroidLogin != null)
			AndroidLogin.UnSet_LocalPush(nPushID, strMSG);
		else if (m_dicLocalPush.TryGetValue(nPushID, out nLocalID))
		{
			NMPush.CancelLocalNotification(nLocalID);
			m_dicLocalPush.Remove(nPushID);
		}
	}

	public IEnumerator corSend_FirstFacebookLoginPush(bool bWait)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.corSend_FirstFacebookLoginPush());
		else
			yield return StartCoroutine(GlobalLogin.corSend_FirstFacebookLoginPush());
	}

	#endregion

	#region 화면

	public void Show_CustomerSupport(string strCS)
	{
		if (LoginManager != null)
			LoginManager.Show_CustomerSupport(strCS);
	}

	public void Show_ReviewPopup()
	{
		if (LoginManager != null)
			LoginManager.Show_ReviewPopup();
	}

	public void Show_NetWorkMessageBox(Map_Define.emMessagePopupType mType, string sMsg)
	{
		if (LoginManager != null)
		{
			LoginManager.Show_NetWorkMessageBox(mType, sMsg);
		}
		else if (mType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_Noitce ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUpdate(mType, sMsg, null);
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(mType, sMsg, null);
		}
	}

	#endregion

	#region 소셜

	public IEnumerator SendMailShowToServer(CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo, bool bNoFriend, bool bAll, bool bWait)
	{
		yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoMailShowToServer(mMailInfo, mFriendInfo, bNoFriend, bAll));
	}

	public IEnumerator SendMessageForFacebook(string strID, string strDBKey, string strNickName, int nEpiIndex, string strMSG, Map_Define.emPopupFriendType mFriendType, GameObject mParentObj, bool sendAll, bool bWait)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.SendMessageForFacebook(strID, strDBKey, strNickName, nEpiIndex, strMSG, mFriendType, mParentObj, sendAll));
	}

	/// <summary>
	/// 친구 한 명에게 메시지 (하트, 깨우기, 초대, 자랑).
	/// </summary>
	public IEnumerator SendMessageForKakao(CFileManger.mcd_FacebookUserInfo mUserInfo, string strMSG, Map_Define.emPopupFriendType mFriendType, bool bUseImage, bool bWait = false)
	{
		yield return StartCoroutine(GlobalLogin.SendMessageForFacebook(mUserInfo, strMSG, mFriendType, bUseImage));
	}

	/// <summary>
	/// 여러 친구에게 메시지.
	/// </summary>
	public IEnumerator SendMessageForKakao(List<CFileManger.mcd_FacebookUserInfo> listUserInfo, string strMSG, Map_Define.emPopupFriendType mFriendType, bool bUseImage = false)
	{
		yield return StartCoroutine(GlobalLogin.SendMessageForFacebook(listUserInfo, strMSG, mFriendType, bUseImage));
	}

	public IEnumerator Send_OpenGraphEpisodeClear(string strStage, bool bWait)
	{
		if (AndroidLogin != null)
			yield return StartCoroutine(AndroidLogin.Send_OpenGraphEpisodeClear(strStage));
		else
			yield return StartCoroutine(GlobalLogin.Send_OpenGraphEpisodeClear(strStage));
	}

	public void Send_OpenGraphNewEpisode(string strStage)
	{
		if (AndroidLogin != null)
			AndroidLogin.Send_OpenGraphNewEpisode(strStage);
		else
			GlobalLogin.Send_OpenGraphNewEpisode(strStage);
	}

	#endregion
}
