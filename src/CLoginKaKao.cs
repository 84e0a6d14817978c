/*
 * Runs the title-screen login: it downloads asset bundles, signs into the session SDK, connects
 * the Kakao channel, loads the player's Kakao profile and friends, then syncs with the game server
 * and moves to the map scene. Control passes back and forth between coroutines and SDK callbacks,
 * which coordinate through two fields on CLoginWrapper. IsBreak is set while a step is in flight
 * or an error popup is open, and CheckBreak waits on it. listCheckLogin gets an entry before
 * certain async jobs start, completion handlers remove entries, and CorWaitCheckListZero waits
 * until it is empty. UpdateLoginInfo refreshes the session IDs in StatusManager after each SDK
 * callback. The class also sends Kakao messages and pushes, opens SDK notice and coupon views, and
 * handles unregister and sign-out, which reset login state and return to the title scene.
 */
using System; 
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Persistent component: Awake calls DontDestroyOnLoad, so the same instance and its coroutines
/// outlive the switch to the map scene and back to the title scene.
/// </summary>
public class CLoginKaKao : SingletonNotCreate<CLoginKaKao>
{
	/// <summary>
	/// Named result codes that the callbacks compare with NMResult.Code by exact equality. A code
	/// that matches none of them falls into the generic failure branch of that callback.
	/// </summary>
	const int RESULT_CHANNEL_ACCOUNT_CONNECTION_IS_REQUIRED = 327681;
	const int RESULT_ACCOUNT_ALREADY_EXISTS = 327682;
	const int RESULT_USER_ACCOUNT_CONNECTION_IS_REQUIRED = 327683;
	const int RESULT_CHANNEL_CANCELED = 131073;
	const int RESULT_GENERAL_ERROR = 65538;
	const int RESULT_USER_MARBLE_PERMANENTLY_DEACTIVATED = 65540;
	const int RESULT_USER_MARBLE_DEACTIVATED = 65541;

	//SNS
	public List<NMKakaoProfile> m_PlayedKakaoProfileList;
	/// <summary>
	/// Together with m_PlayedKakaoProfileList, this list is rebuilt by OnRequestFriends and
	/// searched by KakaoID in SendMessageForKakao to pick the recipient. Both lists are created in
	/// Start, so they are null before Start runs.
	/// </summary>
	public List<NMKakaoProfile> m_UnplayedKakaoProfileList;
	/// <summary>
	/// Options returned by the most recent sign-in or connect callback. Select_Option reuses them
	/// when the user retries after a failed selection.
	/// </summary>
	List<NMChannelConnectOption> m_ChannelConnectOptionList;
	/// <summary>
	/// Type of the option last selected. OnSelectChannelConnectOption branches on it, and a retry
	/// re-selects the same type. It keeps its previous value when a search finds no matching
	/// option.
	/// </summary>
	NMChannelConnectOptionType 	m_ChannelConnectOptionType;

	/// <summary>
	/// Written by OnRequestFriends as a UTC Unix timestamp in milliseconds at the moment the friend
	/// list response arrives.
	/// </summary>
	double _dCheckLoginTime;
	bool isComplatedSendMessageForKakao = false;
	/// <summary>
	/// Recipient chosen by SendMessageForKakao. It keeps its value between calls, so a search that
	/// finds no matching KakaoID leaves the previous recipient in place.
	/// </summary>
	NMKakaoProfile m_SendNMKakaoProfile;

	/// <summary>
	/// True only when the last SendLives request carried the wake-up text and was turned into the
	/// WakeUp template. Every call to SendMessageForKakao resets it first.
	/// </summary>
	public bool m_bSendWakeup;
	int m_nEpisodeIndex;
	GameObject m_ParentObj;
	/// <summary>
	/// Set back to "2" by both the unregister path and the disconnect path.
	/// </summary>
	string m_strSignOutNum = "2";

	/// <summary>
	/// Clears the Kakao-login flag before any login step runs, so later checks of isFBLogin start
	/// from false.
	/// </summary>
	void Awake()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The session has to exist before UpdateLoginInfo runs. Otherwise every ID it copies would
	/// fall back to an empty string.
	/// </summary>
	void Start()
	{
		m_PlayedKakaoProfileList = new List<NMKakaoProfile>();
		m_UnplayedKakaoProfileList = new List<NMKakaoProfile>();

		NMSession.CreateSession();
		UpdateLoginInfo();
	}

	/// <summary>
	/// Copies the player ID, game token, each channel ID and the country code from the session into
	/// StatusManager. Each read is null-checked, so with no session every field becomes
	/// string.Empty. corLogin_Kakao then reads an empty KakaoID as "not connected to Kakao".
	/// </summary>
	void UpdateLoginInfo()
	{
		StatusManager.Instance.SDKVersion = NMConfiguration.GetSDKVersion();
		StatusManager.Instance.PlayerID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetPlayerID() : string.Empty;
		StatusManager.Instance.GameToken = NMSession.GetInstance() != null ? NMSession.GetInstance().GetGameToken() : string.Empty;
		StatusManager.Instance.FacebookID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.Facebook) : string.Empty;
		StatusManager.Instance.GooglePlusID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.GooglePlus) : string.Empty;
		StatusManager.Instance.EMAID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.EveryFenreto) : string.Empty;
		StatusManager.Instance.AppleGameCenterID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.AppleGameCenter) : string.Empty;
		StatusManager.Instance.KakaoID = NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.Kakao) : string.Empty;
		StatusManager.Instance.CountryCode = NMSession.GetInstance() != null ? NMSession.GetInstance().GetCountryCode() : string.Empty;
	}

	/// <summary>
	/// Guest path: hides the title buttons, marks the login as non-Kakao, and goes straight to
	/// CorSycData. Because isFBLogin is false, the profile and friend requests and the friend
	/// uploads inside CorSycData are skipped.
	/// </summary>
	public void Play_Guest()
	{
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
		StartCoroutine(CorSycData());
	}

	//kakao에서 로그인.
	public void Play_Kakao()
	{
		// isFBLogin is set before the connect call. OnConnectToKakao sets it back to false on its
		// non-success branches.
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
		Login_Kakao();
	}

	public void StartLogin()
	{
		StartCoroutine(CorStartLogin());
	}

	/// <summary>
	/// Runs after session sign-in and branches on the stored KakaoID. If it is empty, IsBreak stays
	/// true and the title buttons are shown, so the CheckBreak that follows in CorStartLogin keeps
	/// waiting. If it is present, IsBreak is cleared and loginOk starts using the existing Kakao
	/// connection, without a new connect call.
	/// </summary>
	IEnumerator corLogin_Kakao()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

		if(string.IsNullOrEmpty(StatusManager.Instance.KakaoID))
		{
			// Acts only on the title scene. On any other scene the coroutine only sets IsBreak.
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				if(SingletonNotCreate<CTitleManager>.Instance != null)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
					
					// A stored ShowTerms of 0 opens the terms popup. 0 is also the value returned
					// when the key is absent, and Finish_Unregister writes 0 back.
					if(CEncPlayerPreData.GetEncInt("ShowTerms", 0) == 0)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTerms();
					}

					SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
				}
			}
		}
		else
		{
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
				StartCoroutine(loginOk());
			}
		}

		yield return 0;
	}

	/// <summary>
	/// IsBreak is set before SignIn so that a CheckBreak started after this coroutine keeps waiting
	/// until OnSignIn clears it on success. On failure, ShowOfflinePop keeps it set. The
	/// push-setting query runs alongside, and its result only reaches an empty success branch.
	/// </summary>
	public IEnumerator corSignIn_DraveLio()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

		NMPush.GetUsePushNotification(OnGetUsePushNotification);
		NMSession.GetInstance().SignIn(OnSignIn);

		yield return 0;
	}

	void OnGetUsePushNotification(NMResult result, bool use)
	{
		if(result.IsSuccess())
		{

		}
	}

	/// <summary>
	/// Handles the session sign-in result. On success it stores the token and player ID, raises the
	/// init and login flags, and clears IsBreak. When a channel account connection is required, it
	/// selects an option from the list passed in. Any other failure opens the retry popup for
	/// InitDraveLio, whose retry runs corSignIn_DraveLio again.
	/// </summary>
	void OnSignIn(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
	{
		// Called first for every result, success or failure.
		SingletonNotCreate<CLoginWrapper>.Instance.GetRegistrationID();

		// The refresh has to come before the success branch, because that branch stores GameToken
		// and PlayerID from StatusManager.
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;

		if (result.IsSuccess())
		{
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

			SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = true;
			SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = true;
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
			{
				// The start log is sent only when both m_bSendLog and isOnline are true. It is
				// started as a coroutine and not waited on.
				if(Singleton<MyInfo>.Instance.isOnline)
					StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendAppStartAllInfo());
			}
		}
		else if (result.Code == RESULT_CHANNEL_ACCOUNT_CONNECTION_IS_REQUIRED)
		{
			m_ChannelConnectOptionList = ChannelConnectOptionList;
			int iCount = 0;

			// Picks the first option whose Type is the enum's default value. If none matches,
			// iCount stays 0 and the first option is used. m_ChannelConnectOptionType is not
			// changed here.
			for (int i = 0; i < m_ChannelConnectOptionList.Count; ++i)
			{
				if (m_ChannelConnectOptionList[i].Type == default(NMChannelConnectOptionType))
				{
					iCount = i;
					break;
				}
			}

			NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[iCount], OnSelectChannelConnectOption);
		}
		else
		{
			ShowOfflinePop(emFailedConnectPopup.InitDraveLio);
		}
	}

	//kakao에 로그인창.
	public void Login_Kakao()
	{
		// Opens the Kakao channel connection. The outcome arrives in OnConnectToKakao, which all
		// Kakao logins pass through, including ReLoginKakao.
		NMSession.GetInstance().ConnectToChannel(NMChannel.Kakao, OnConnectToKakao);
	}

	/// <summary>
	/// Branches on the connect result. Success stores the token, player ID and KakaoID, then starts
	/// loginOk. "User account connection required" selects a CreateChannelConnection option, and
	/// "account already exists" selects a LoadChannelConnection option. Cancel and general error
	/// return to the title buttons. Anything else opens the SignIn retry popup, whose retry runs
	/// corLogin_Kakao.
	/// </summary>
	void OnConnectToKakao(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList)
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;

		if (result.IsSuccess())
		{
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyKakaoId, StatusManager.Instance.KakaoID);

			StartCoroutine(loginOk());
		}
		else if (result.Code == RESULT_USER_ACCOUNT_CONNECTION_IS_REQUIRED)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

			m_ChannelConnectOptionList = ChannelConnectOptionList;
			int iCount = 0;

			// Trace: options [Load, Create] give iCount 1 and the type Create. If no Create option
			// exists, iCount stays 0, so the first option is sent, and m_ChannelConnectOptionType
			// keeps whatever it held before.
			for (int i = 0; i < m_ChannelConnectOptionList.Count; ++i)
			{
				if (m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.CreateChannelConnection)
				{
					iCount = i;
					m_ChannelConnectOptionType = NMChannelConnectOptionType.CreateChannelConnection;
					break;
				}
			}

			NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[iCount], OnSelectChannelConnectOption);
		}
		else if (result.Code == RESULT_ACCOUNT_ALREADY_EXISTS)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

			m_ChannelConnectOptionList = ChannelConnectOptionList;
			int iCount = 0;

			for (int i = 0; i < m_ChannelConnectOptionList.Count; ++i)
			{
				if (m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.LoadChannelConnection)
				{
					iCount = i;
					m_ChannelConnectOptionType = NMChannelConnectOptionType.LoadChannelConnection;
					break;
				}
			}

			// Set only on the load-existing-account path, before the selection request, so it is
			// already in place when OnSelectChannelConnectOption continues into loginOk.
			SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData = true;

			NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[iCount], OnSelectChannelConnectOption);
		}
		else if (result.Code == RESULT_CHANNEL_CANCELED)
		{
			// Cancel resets the Kakao flag, hides both loaders and shows the title buttons again.
			// The terms check works the same way as in corLogin_Kakao. The general-error branch
			// below does the same steps.
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);

			if(CEncPlayerPreData.GetEncInt("ShowTerms", 0) == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTerms();
			}

			SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
		}
		else if (result.Code == RESULT_GENERAL_ERROR)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);

			if(CEncPlayerPreData.GetEncInt("ShowTerms", 0) == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTerms();
			}

			SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
		}
		else
		{
			ShowOfflinePop(emFailedConnectPopup.SignIn);
		}
	}

	/// <summary>
	/// Finishes a channel option selection. On success, isFBLogin becomes true only if the session
	/// now reports a KakaoID, and the IDs are stored. The load path also writes "-1" to
	/// keyUserHashKey, the same value the sign-out paths write. Then IsBreak is cleared and loginOk
	/// runs. On failure, the retry popup calls Select_Option with the last type.
	/// </summary>
	void OnSelectChannelConnectOption(NMResult result)
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;

		if (result.IsSuccess())
		{
			if(!string.IsNullOrEmpty(StatusManager.Instance.KakaoID))
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyKakaoId, StatusManager.Instance.KakaoID);
			}

			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);

			if (m_ChannelConnectOptionType == NMChannelConnectOptionType.CreateChannelConnection)
			{
				// 현재 로그인된 계정에 대한 채널회원 연동 시도가 성공시 호출된다.
				// 연동 확인 후 게임의 유저연동, 채널연동 팝업을 닫는다.
				// 이 API로 로그인되지는 않으므로 로그인을 다시 시도해야 한다.
			}
			else if (m_ChannelConnectOptionType == NMChannelConnectOptionType.LoadChannelConnection)
			{
				// 기존에 연동된 계정에 대한 채널회원 연동 불러오기 시도가 성공시 호출된다.
				// 연동 확인 후 게임의 유저연동, 채널연동 팝업을 닫는다.
				// 불러오기가 성공하면 기존 계정으로 로그인된다. 
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
			}
			else if (m_ChannelConnectOptionType == NMChannelConnectOptionType.UpdateChannelConnection)
			{
			}

			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

			StartCoroutine(loginOk());
		}
		else
		{
			ShowOfflinePop(emFailedConnectPopup.SelectChannelConnectOption);
		}
	}

	IEnumerator loginOk()
	{
		// Polls once per frame until the title manager exists and reports m_bCreated, because the
		// steps below call it directly.
		while(SingletonNotCreate<CTitleManager>.Instance == null || SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
		{
			yield return 0;
		}

		SingletonNotCreate<CTitleManager>.Instance.Show_SmallLoading(false);
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);

		SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);

		// For a Kakao login, one pending entry is added before each request starts. The list then
		// holds 2 when the wait begins, and it falls to 0 only after both OnRequestMyProfile and
		// OnRequestFriends succeed. A guest login adds nothing, so the wait returns at once.
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(GetUserInfoKakao());
			
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(corGetBuddyForKakao());
		}

		// A failed profile or friend request does not remove its entry. This wait therefore holds
		// until a retry succeeds or ReLoginKakao stops this coroutine.
		yield return StartCoroutine(CorWaitCheckListZero());
		yield return StartCoroutine(CorSycData());

		yield break;
	}

	IEnumerator GetUserInfoKakao()
	{
		// IsBreak stays set until OnRequestMyProfile succeeds. The error branch and the retry
		// popup both leave it set.
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		NMKakao.RequestMyProfile(OnRequestMyProfile);
		yield return 0;
	}

	void OnRequestMyProfile(NMResult result, NMKakaoProfile kakaoProfile)
	{
		if (result.IsSuccess())
		{
			string strTemp = kakaoProfile.Nickname;
			string strNickName = string.Empty;

			//이모티콘 제거 
			strNickName = Regex.Replace(strTemp, @"\uD83C[\u0000-\uFFFF]|\uD83D[\u0000-\uFFFF]", "");

			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyKakaoId, kakaoProfile.KakaoID);

			// strUser_Key and strPlayer_ID both receive the PlayerID. The booleans are stored as
			// the strings "1" and "0".
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strUser_Key = kakaoProfile.PlayerID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strPlayer_ID = kakaoProfile.PlayerID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strChannel_ID = kakaoProfile.KakaoID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name = strNickName;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strProfile_URL = kakaoProfile.ProfileImageURL;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strHashedUser_Key = kakaoProfile.HashedUserKey;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strMessage_Blocked = kakaoProfile.MessageBlocked == true ? "1" : "0";
			SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strSupported_Device = kakaoProfile.SupportedDevice == true ? "1" : "0";

			// MessageBlocked false becomes "0", which sets the setup value 0. MessageBlocked true
			// becomes "1", which sets 1. The setting therefore follows the profile flag directly.
			if(SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strMessage_Blocked.Equals("0"))
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_KaKaoMessage);//친구 요청 받기 OFF.
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_KaKaoMessage);//친구 요청 받기 ON.
			}

			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

			// Removes one pending entry from loginOk. The count check matters because ReLoginKakao
			// or CorWaitCheckListZero may already have emptied the list.
			if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			}
		}
		else if(result.Code == RESULT_USER_MARBLE_DEACTIVATED ||
				result.Code == RESULT_USER_MARBLE_PERMANENTLY_DEACTIVATED ||
				result.Code == RESULT_GENERAL_ERROR)
		{
			// Deactivated-account codes and the general error restart the whole Kakao connect
			// through ReLoginKakao instead of showing the retry popup.
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;

			ReLoginKakao();
		}
		else
		{
			ShowOfflinePop(emFailedConnectPopup.GetFacebookUser);
		}
	}

	IEnumerator corGetBuddyForKakao()
	{
		// IsBreak stays set until OnRequestFriends succeeds.
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		NMKakao.RequestFriends(OnRequestFriends);
		yield return 0;
	}
	
	/// <summary>
	/// On success, it clears the cached profile lists and the matching CFileManger info lists, then
	/// refills them in the same order. The nth info entry then comes from the nth profile in each
	/// pair. On failure, none of the lists are touched, and the retry popup calls
	/// corGetBuddyForKakao again.
	/// </summary>
	void OnRequestFriends(NMResult result, List<NMKakaoProfile> playedKakaoProfileList, List<NMKakaoProfile> unplayedKakaoProfileList)
	{
		_dCheckLoginTime = Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(System.DateTime.UtcNow);

		StatusManager.Instance.LastResult = result;

		if (result.IsSuccess())
		{
			//kakao app을 이용해서 플레이한 친구.
			SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo.Clear();
			m_PlayedKakaoProfileList.Clear();
			
			// An empty played list leaves both played lists cleared. The count check only skips
			// the loop.
			if(playedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in playedKakaoProfileList)
				{
					string strTemp = kakaoProfile.Nickname;
					string strNickName = string.Empty;
					
					//이모티콘 제거 
					strNickName = Regex.Replace(strTemp, @"\uD83C[\u0000-\uFFFF]|\uD83D[\u0000-\uFFFF]", "");
					
					CFileManger.mcd_KakaoUserInfo mcdKakaoUserInfo = new CFileManger.mcd_KakaoUserInfo();
					mcdKakaoUserInfo.strPlayer_ID = kakaoProfile.PlayerID;
					mcdKakaoUserInfo.strNick_Name = strNickName;
					mcdKakaoUserInfo.strUser_Key = kakaoProfile.PlayerID;
					mcdKakaoUserInfo.strChannel_ID = kakaoProfile.KakaoID;
					mcdKakaoUserInfo.strProfile_URL = kakaoProfile.ProfileImageURL;
					mcdKakaoUserInfo.strMessage_Blocked = kakaoProfile.MessageBlocked == true ? "1" : "0";
					mcdKakaoUserInfo.strSupported_Device = kakaoProfile.SupportedDevice == true ? "1" : "0";
					
					SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo.Add(mcdKakaoUserInfo);
					m_PlayedKakaoProfileList.Add(kakaoProfile);
				}
			}
			
			//kakao 친구.
			SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo.Clear();
			m_UnplayedKakaoProfileList.Clear();
			
			if(unplayedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in unplayedKakaoProfileList)
				{
					string strTemp = kakaoProfile.Nickname;
					string strNickName = string.Empty;
					
					//이모티콘 제거 
					strNickName = Regex.Replace(strTemp, @"\uD83C[\u0000-\uFFFF]|\uD83D[\u0000-\uFFFF]", "");
					
					CFileManger.mcd_KakaoUserInfo mcdKakaoUserInfo = new CFileManger.mcd_KakaoUserInfo();
					mcdKakaoUserInfo.strPlayer_ID = kakaoProfile.PlayerID;
					mcdKakaoUserInfo.strNick_Name = strNickName;
					mcdKakaoUserInfo.strUser_Key = kakaoProfile.PlayerID;
					mcdKakaoUserInfo.strChannel_ID = kakaoProfile.KakaoID;
					mcdKakaoUserInfo.strProfile_URL = kakaoProfile.ProfileImageURL;
					mcdKakaoUserInfo.strMessage_Blocked = kakaoProfile.MessageBlocked == true ? "1" : "0";
					mcdKakaoUserInfo.strSupported_Device = kakaoProfile.SupportedDevice == true ? "1" : "0";					
					// Only friends who have not played get iPossible_RequestInvite, and it always
					// starts at 0.
					mcdKakaoUserInfo.iPossible_RequestInvite = 0;
					
					SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo.Add(mcdKakaoUserInfo);
					m_UnplayedKakaoProfileList.Add(kakaoProfile);
				}
			}

			// Same release steps as in OnRequestMyProfile: clear IsBreak, then remove one pending
			// entry if any remain.
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;

			if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			}
		}
		else
		{
			ShowOfflinePop(emFailedConnectPopup.GetFacebookBuddy);
		}
	}





	/// <summary>
	/// StopAllCoroutines stops every coroutine on this component, including loginOk, CorSycData and
	/// CorStartLogin if they are running. The pending list is cleared so that the next login's wait
	/// starts from zero. The connect callback then starts the chain again.
	/// </summary>
	public void ReLoginKakao()
	{
		StopAllCoroutines();
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();

		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
		Login_Kakao();//kakao에 로그인창.
	}

	public IEnumerator CorStartCDN()
	{
		// isOnline is set true before the CDN fetch starts. OnSignIn later checks this flag before
		// sending the start log.
		SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue = false;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		Singleton<MyInfo>.Instance.isOnline = true;

		yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());
	}

	/// <summary>
	/// Startup sequence. It waits for IsBreak to clear, then downloads each bundle group in a fixed
	/// order. After that it loads spreadsheet data, signs into the session, starts IAP, and runs
	/// the Kakao login. Each download step shows the update loader only when that group's flag is
	/// set and m_nAllUpdateCount &gt; 0. The prologue, stage-asset and stage steps run only when
	/// their own flags or counts allow.
	/// </summary>
	public IEnumerator CorStartLogin()
	{
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
	
		yield return StartCoroutine(Singleton<CDataManager>.Instance.SendResoureInfoToServer());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}

		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartSoundsDownload());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}

		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartTemplateDownload());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}

		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartSpineDownload());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset > 0)
		{
			yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartPrologDownload());
		}

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}

		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartCharacterDownload());
		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartStoryDownload());
		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartThemeDownload());
		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartBossFaceDownload());


		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}

		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartFontsDownload());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}
		}
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartTextsDownload());

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}

			yield return StartCoroutine(Singleton<CDataManager>.Instance.Cor_StartStageAssetDownload());
		}

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageDownLoad)
		{
			if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
			{
				SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
			}

			yield return StartCoroutine(Singleton<CDataManager>.Instance.CorSave_StagePlayInfo());
		}

		// The stage JSON array is dropped before the end-of-frame wait and GC.Collect, so the
		// collector can reclaim it.
		Singleton<CDataManager>.Instance.m_JSonArrayStageInfo = null;

		yield return new WaitForEndOfFrame();
		System.GC.Collect();

		if(SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
		{
			SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
		}

		yield return StartCoroutine(CorAccessXLSCheck());
		// The asset check is started but not awaited, so it runs alongside the sign-in steps
		// below.
		StartCoroutine(CorStartAssetCheck());

		//DraveLio 세션 재 생성 이슈 수정.
		SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);

		// corSignIn_DraveLio only starts the sign-in and returns. The CheckBreak after it waits
		// for OnSignIn to clear IsBreak.
		yield return StartCoroutine(corSignIn_DraveLio());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

		// IAP init is started but not awaited. CorInit_IAP stops waiting on its own once its
		// timeout passes.
		StartCoroutine(CorStartInitInapp());

		while(SingletonNotCreate<CTitleManager>.Instance == null || SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
		{
			yield return 0;
		}

		// The CheckBreak after this call only returns once the Kakao branch or a guest choice
		// clears IsBreak. The KakaoID stored next therefore reflects the finished login.
		yield return StartCoroutine(corLogin_Kakao());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.KakaoID);//페이스북 로그인 성공값 저장.
	}

	/// <summary>
	/// Re-selects the first stored option of the given type and records that type. If no option
	/// matches, the first option is sent and the recorded type is left unchanged.
	/// </summary>
	public void Select_Option(NMChannelConnectOptionType mType)
	{
		int iCount = 0;
		
		for (int i = 0; i < m_ChannelConnectOptionList.Count; ++i)
		{
			if (m_ChannelConnectOptionList[i].Type == mType)
			{
				iCount = i;
				m_ChannelConnectOptionType = mType;
				break;
			}
		}
		
		NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[iCount], OnSelectChannelConnectOption);
	}

	/// <summary>
	/// Sets IsBreak so that any waiting CheckBreak holds, then opens the server-failure popup.
	/// nResult 1 closes it and reruns the step named by mType: CDN fetch, session sign-in,
	/// corLogin_Kakao, option selection, profile request or friend request. Any other nResult does
	/// nothing, so IsBreak stays set.
	/// </summary>
	public void ShowOfflinePop(emFailedConnectPopup mType)
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, (mPopupType, nResult)=>
		                                                                        {
			if(nResult == 1)
			{
				if(mType == emFailedConnectPopup.connectDataCDN)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					StartCoroutine(Singleton<CDataManager>.Instance.GetCDNDataforGame());
				}
				else if(mType == emFailedConnectPopup.InitDraveLio)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					StartCoroutine(corSignIn_DraveLio());
				}
				else if(mType == emFailedConnectPopup.SignIn)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					StartCoroutine(corLogin_Kakao());
				}
				else if(mType == emFailedConnectPopup.SelectChannelConnectOption)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					Select_Option(m_ChannelConnectOptionType);
				}
				else if(mType == emFailedConnectPopup.GetFacebookUser)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					StartCoroutine(GetUserInfoKakao());
				}
				else if(mType == emFailedConnectPopup.GetFacebookBuddy)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage(Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed, "Retry", true);
					StartCoroutine(corGetBuddyForKakao());
				}
			}
		} );
	}

	/// <summary>
	/// Picks how the spreadsheet data is loaded. With bundles on and an xlsBundle version above 0,
	/// it tries CheckXLSBundle first and falls back to CheckXLSResourceBundle. Version 0 or bundles
	/// off use only the resource check, and a null xlsBundle skips both. AccessXLS.Create runs when
	/// a check reports 1.
	/// </summary>
	IEnumerator CorAccessXLSCheck()
	{
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();

			if(SingletonNotCreate<CFileManger>.Instance.xlsBundle == null)
			{
				
			}
			else
			{
				if(SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer > 0)
				{
					bool bResult = false;
					
					// bResult is set inside the callback and read only after the CheckXLSBundle
					// coroutine finishes. Example: version 3 and a reported result of 0 leave
					// bResult false, so the resource check runs.
					yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSBundle((result)=>{if(result == 1)
						                                                                               {
							                                                                               AccessXLS.Create();
							                                                                               bResult = true;
						                                                                               }}));
					
					if(bResult == false)
					{
						yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((result)=>{if(result == 1)
							                                                                                               {
								                                                                                               AccessXLS.Create();
							                                                                                               }}));
					}
				}
				else
				{
					yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((result)=>{if(result == 1)
						                                                                                               {
							                                                                                               AccessXLS.Create();
						                                                                                               }}));
				}
			}
		}
		else
		{
			yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((result)=>{if(result == 1)
				                                                                                               {
					                                                                                               AccessXLS.Create();
				                                                                                               }}));
		}
	}
	
	/// <summary>
	/// With asset bundles on, it finds the bundle entry for the current language and stops if there
	/// is none. Otherwise it patches resources, reapplies localization, waits for the title
	/// manager, and hides the update loader. Either outcome of the version test runs this same
	/// sequence. With bundles off it does nothing.
	/// </summary>
	IEnumerator CorStartAssetCheck()
	{
		int nLanguage = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			CFileManger.mcd_AssetBundle mcdTempBundle = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
			
			if(mcdTempBundle == null)
			{
				yield break;
			}
			
			if(mcdTempBundle.iFontVer > 0 ||
			   mcdTempBundle.iStringVer > 0 ||
			   mcdTempBundle.iImageVer > 0 ||
			   mcdTempBundle.iTitleVer > 0)
			{
				yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));
				
				yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
				
				while(SingletonNotCreate<CTitleManager>.Instance == null || SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
				{
					yield return 0;
				}
				
				if(SingletonNotCreate<CTitleManager>.Instance != null)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
				}
			}
			else
			{
				yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));
				
				yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());

				while(SingletonNotCreate<CTitleManager>.Instance == null || SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
				{
					yield return 0;
				}
				
				if(SingletonNotCreate<CTitleManager>.Instance != null)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
				}
			}
		}
	}

	public IEnumerator CorStartInitInapp()
	{
		// Runs only when m_bOnINAPP is set. The callback passed in has an empty success branch, so
		// neither a true nor a false result changes anything here.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)
		{
			CMethod.FunctionBool callback = null;

			callback = ((bool bRseult) =>
			            {
				if(bRseult)
				{

				}
			});

			yield return StartCoroutine(CorInit_IAP(callback));
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}

		yield return 0;
	}

	/// <summary>
	/// Returns at once if IAP init already completed. Otherwise it starts IAP creation and polls
	/// once per frame, adding Time.deltaTime after each yield. Example: with a timeout of 10, the
	/// first frame whose running total passes 10 seconds calls callback(false) and ends the wait.
	/// </summary>
	public IEnumerator CorInit_IAP(CMethod.FunctionBool callback)
	{
		if(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP)
		{
			yield break;
		}

		SingletonNotCreate<InappManager>.Instance.Create_IAP(callback);

		float fTimeout = CWWWManager.fMaxTimeOut;
		float fTime = 0.0f;
		
		while(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP == false)
		{
			yield return 0;

			fTime += Time.deltaTime;
			
			if(fTime > fTimeout)
			{
				if(callback != null)
				{
					callback(false);
				}

				break;
			}
		}
	}

	/// <summary>
	/// Server sync after login. It moves from the title to the map scene and initializes the user
	/// on the game server. When isFBLogin is set it uploads Kakao friends and downloads their
	/// images, then uploads stage map data. The title loader advances 0.5, 0.7, 1.0 along the way.
	/// Each phase waits for the pending list to empty, and the final steps run only for a
	/// title-screen login.
	/// </summary>
	IEnumerator CorSycData()
	{
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);

			// 타이틀에서 로그인.
			SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin = false;
			// isInGameLogin is set false only on the title scene. Elsewhere it keeps its previous
			// value, which decides the progress-bar and CheckBreak branches below.
			SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);
		}

		SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie = false;

		// The entry is added before the server init coroutine starts. The wait below then cannot
		// find the list empty before that job has been counted.
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
		StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.setUserInitToGameSever());

		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.5f);
		}

		yield return StartCoroutine(CorWaitCheckListZero());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAccountDisConnectUser)
		{

			// The flag is cleared before the withdrawal request, so a later run of CorSycData does
			// not send it again.
			SingletonNotCreate<CMainSceneManager>.Instance.m_bAccountDisConnectUser = false;
			yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoWithdrawalToServer(false));
		}



		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.7f);
		}

		yield return StartCoroutine(CorWaitCheckListZero());

		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
		}

		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			// 게임 서버에 친구 리스너 보내줍니다.
			yield return StartCoroutine(Singleton<CDataManager>.Instance.setKakaoFriendToGameServer());

			// This entry keeps the next CorWaitCheckListZero waiting until it is removed.
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			yield return StartCoroutine(Singleton<CDataManager>.Instance.CorDownLoadFreindImage());
		}

		// The notice and promotion views open only for a title-screen login with m_bWebViewShow
		// set. They are started without waiting.
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false && Singleton<MyGameInfo>.Instance.m_bWebViewShow)
		{
			StartCoroutine(CorNSPopup());
		}

		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
		StartCoroutine(Singleton<CDataManager>.Instance.setKakaoStageMapToGameServer());
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
		}
		else
		{
			// An in-game login waits on CheckBreak here instead of updating the title progress
			// bar.
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		
		yield return StartCoroutine(CorWaitCheckListZero());
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			// Set only on the title path, after every pending entry has cleared. The 0.1 s pause
			// comes before the loader is hidden and the touch prompt is shown.
			Singleton<MyInfo>.Instance.m_bTitleHttpOk = true;

			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
			yield return new WaitForSeconds(0.1f);
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			
			SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
		}
	}

	/// <summary>
	/// Checks every 0.1 s and exits on the first check where the list is empty. Example: if one
	/// entry clears at 0.25 s and another at 0.45 s, the loop ends at the 0.5 s check.
	/// </summary>
	IEnumerator CorWaitCheckListZero()
	{
		while(true)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count <= 0)
			{
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}
		
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
	}

	/// <summary>
	/// Opens the notice view, then promotion views 3, 2 and 1, with a 0.1 s pause between calls.
	/// Each call returns at once, and the view states arrive in the callbacks.
	/// </summary>
	IEnumerator CorNSPopup()
	{
		NMUiView.ShowNoticeView (1, OnShowNoticeView);

		yield return new WaitForSeconds(0.1f);
		
		NMUiView.ShowPromotionView (3, false, OnShowPromotionView);
		
		yield return new WaitForSeconds(0.1f);
		
		NMUiView.ShowPromotionView (2, false, OnShowPromotionView);
		
		yield return new WaitForSeconds(0.1f);
		
		NMUiView.ShowPromotionView (1, false, OnShowPromotionView);

		yield return 0;
	}

	//코드로 호출하는 경우.
	public void Show_Coupon()
	{
		// The only outcome acted on is REWARDED, reported to OnShowCouponView, which then starts
		// SendRavenSearchToServer.
		NMUiView.ShowCouponView(OnShowCouponView);
	}

	//코드로 호출하는 경우.
	public void Show_Event()
	{
		// Opens the same notice view that CorNSPopup opens after a title-screen login.
		NMUiView.ShowNoticeView (1, OnShowNoticeView);
	}

	void OnShowCouponView(NMUiViewState viewState)
	{
		switch(viewState)
		{
		case NMUiViewState.OPENED:
			break;
		case NMUiViewState.FAILED:
			break;
		case NMUiViewState.CLOSED:
			break;
		case NMUiViewState.REWARDED:
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendRavenSearchToServer());
			}
			break;
		}
	}

	/// <summary>
	/// REWARDED adds UnityEngine.Random.Range(1, 3) to m_nUserStress. The integer overload excludes
	/// the upper bound, so this adds 1 or 2, and the result is saved. m_bDontTouchEpisodePopup is
	/// cleared for every state, not only REWARDED.
	/// </summary>
	void OnShowGameReviewView(NMUiViewState viewState)
	{
		switch (viewState)
		{
		case NMUiViewState.OPENED:
			break;
		case NMUiViewState.FAILED:
			break;
		case NMUiViewState.CLOSED:
			break;
		case NMUiViewState.REWARDED:
			{
				SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, 3);
				SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			}
			break;
		}

		SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup = false;
	}

	void OnShowCustomerSupportView(NMUiViewState viewState)
	{
		switch (viewState)
		{
		case NMUiViewState.OPENED:
			break;
		case NMUiViewState.FAILED:
			break;
		case NMUiViewState.CLOSED:
			break;
		case NMUiViewState.REWARDED:
			{

			}
			break;
		}
	}

	/// <summary>
	/// Callback for the notice views opened by CorNSPopup and Show_Event. It does not act on any
	/// state.
	/// </summary>
	void OnShowNoticeView(NMUiViewState viewState)
	{
		switch (viewState)
		{
		case NMUiViewState.OPENED:
			break;
		case NMUiViewState.FAILED:
			break;
		case NMUiViewState.CLOSED:
			break;
		case NMUiViewState.REWARDED:
			{

			}
			break;
		}
	}

	/// <summary>
	/// Callback for the three promotion views opened in CorNSPopup. It does not act on any state.
	/// </summary>
	void OnShowPromotionView(NMUiViewState viewState)
	{
		switch (viewState)
		{
		case NMUiViewState.OPENED:
			break;
		case NMUiViewState.FAILED:
			break;
		case NMUiViewState.CLOSED:
			break;
		case NMUiViewState.REWARDED:
			{
				
			}
			break;
		}
	}

	//최초 로그인 시에 플레이한 친구들에게 FirstKakaoLoginPush 발송.
	public IEnumerator corSend_FirstKakaoLoginPush()
	{
		// With no stored player ID, nothing is sent.
		string MyUserkey = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, null);
		if(string.IsNullOrEmpty(MyUserkey))
		{
			yield break;
		}

		List<string> playerIDList = new List<string>();
		int iCount = 0;
		
		// Collects every played friend's player ID except the player's own, so the push does not
		// reach the sender.
		for(iCount = 0 ; iCount < SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo.Count ; iCount++)
		{
			string strTemp = SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo[iCount].strPlayer_ID;
			
			if(strTemp.Equals(MyUserkey))
			{
				continue;
			}

			playerIDList.Add(strTemp);
		}
		
		if(!string.IsNullOrEmpty(MyUserkey))
		{
			Send_FirstKakaoLoginPush(playerIDList);
		}

		yield return 0;
	}

	/// <summary>
	/// Sends nothing unless the current login is a Kakao login. The localized text gets the
	/// player's stored nickname as its first format argument.
	/// </summary>
	public void Send_FirstKakaoLoginPush(List<string> strFriendID)
	{
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == false)
		{
			return;
		}

		string strMessage = string.Empty;

		strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_Login_FirstFacebookLoginPush"), SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);

		NMPush.SendPushNotification(strMessage, strFriendID, OnSendPushNotification);
	}

	/// <summary>
	/// Wraps a single player ID in a one-item list for the push call.
	/// </summary>
	public void Send_FenretoPush(string message, string strPid)
	{
		List<string> idList = new List<string>();
		idList.Add(strPid);
		NMPush.SendPushNotification(message, idList, OnSendPushNotification);
	}

	/// <summary>
	/// Values filled by Set_Template. SendMessageForKakao reads them for the level_number,
	/// level_score and episode_number tags, and they default to "1" until set.
	/// </summary>
	public string m_StrLevelNumber = "1";
	public string m_StrLevelScore = "1";
	public string m_StrEpisodeNumber = "1";
	Map_Define.emPopupFriendType m_FriendType = Map_Define.emPopupFriendType.emPopupFriendType_AskFriend;

	public void Set_Template(string StrLevelNumber, string StrLevelScore, string StrEpisodeNumber)
	{
		m_StrLevelNumber = StrLevelNumber;
		m_StrLevelScore = StrLevelScore;
		m_StrEpisodeNumber = StrEpisodeNumber;
	}

	/// <summary>
	/// Picks a message template from the friend type, finds the recipient by KakaoID, builds the
	/// tags and sends the message. Invite searches the unplayed list by mUserInfo. BoastScore and
	/// BoastLevel take the friend's ID from CMainSceneManager, and every other type uses mUserInfo.
	/// All of those search the played list. Any type not named keeps the SendLives default.
	/// </summary>
	public IEnumerator SendMessageForKakao(CFileManger.mcd_KakaoUserInfo mUserInfo, string strMSG, Map_Define.emPopupFriendType mFriendType, bool bUseImage)
	{
		m_bSendWakeup = false;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		
		isComplatedSendMessageForKakao = false;
		
		Texture2D Message_Image = null;
		m_FriendType = mFriendType;
		emTemplateType mTemplateType = emTemplateType.SendLives;
		
		if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_InviteFriend)
		{
			mTemplateType = emTemplateType.InviteFriend;
			
			string strFriendId = mUserInfo.strChannel_ID;
			
			if(m_UnplayedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in m_UnplayedKakaoProfileList)
				{
					if(kakaoProfile.KakaoID.Equals(strFriendId))
					{
						m_SendNMKakaoProfile = kakaoProfile;
						break;
					}				
				}
			}
		}
		else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastScore)
		{
			mTemplateType = emTemplateType.BoastScore;

			string strFriendId = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendStageInfo.strChannel_ID;
			
			if(m_PlayedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in m_PlayedKakaoProfileList)
				{
					if(kakaoProfile.KakaoID.Equals(strFriendId))
					{
						m_SendNMKakaoProfile = kakaoProfile;
						break;
					}				
				}
			}
		}
		else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel)
		{
			mTemplateType = emTemplateType.BoastLevel;

			string strFriendId = SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo.strChannel_ID;			
			
			if(m_PlayedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in m_PlayedKakaoProfileList)
				{
					if(kakaoProfile.KakaoID.Equals(strFriendId))
					{
						m_SendNMKakaoProfile = kakaoProfile;
						break;
					}				
				}
			}
		}
		else
		{
			if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
			{
				mTemplateType = emTemplateType.RequestKey;
			}
			else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode)
			{
				mTemplateType = emTemplateType.BoastEpisode;
			}
			else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
			{
				// Only an exact match with this literal switches SendLives to the WakeUp template
				// and sets m_bSendWakeup.
				if(strMSG.Equals("친구를 깨웁니다."))//친구 깨우기.
				{
					m_bSendWakeup = true;
					mTemplateType = emTemplateType.WakeUp;
				}
				else
				{
					mTemplateType = emTemplateType.SendLives;
				}
			}

			string strFriendId = mUserInfo.strChannel_ID;
			
			if(m_PlayedKakaoProfileList.Count > 0)
			{
				foreach(NMKakaoProfile kakaoProfile in m_PlayedKakaoProfileList)
				{
					if(kakaoProfile.KakaoID.Equals(strFriendId))
					{
						m_SendNMKakaoProfile = kakaoProfile;
						break;
					}				
				}
			}
		}

		// Tag keys are filled per template and must match the names the template expects.
		// InviteFriend and RequestKey send an empty dictionary.
		Dictionary<string, string> tagDic = new Dictionary<string, string>();
		
		switch(mTemplateType)
		{
		case emTemplateType.BoastScore:
			tagDic.Add("channel_name", SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);
			tagDic.Add("level_number", m_StrLevelNumber);
			tagDic.Add("level_score", m_StrLevelScore);
			
			// BoastScore is the only case that attaches an image, taken from the template bundle
			// by the template's index. The other cases use the overload without an image.
			Message_Image = Singleton<MyInfo>.Instance.GetTemplateBundleTexture(BundleDefine.GetTemplateName((int)mTemplateType));
			
			// The string passed second is the message template identifier, and each case passes a
			// different one.
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3258", Message_Image, string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.BoastLevel:
			tagDic.Add("channel_name", SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);
			tagDic.Add("level_number", m_StrLevelNumber);
			
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3259", string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.BoastEpisode:
			tagDic.Add("channel_name", SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);
			tagDic.Add("episode_number", m_StrEpisodeNumber);
			
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3260", string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.InviteFriend:
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3261", string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.SendLives:
			tagDic.Add("channel_name", SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);
			
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3264", string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.WakeUp:
			tagDic.Add("channel_name", SingletonNotCreate<CFileManger>.Instance.mcd_MyKakaoInfo.strNick_Name);
			
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3262", string.Empty, tagDic, OnSendMessage);
			break;
		case emTemplateType.RequestKey:
			NMKakao.SendMessage(m_SendNMKakaoProfile, "3263", string.Empty, tagDic, OnSendMessage);
			break;
		}

		yield return 0;
	}

	void OnSendMessage(NMResult result)
	{
	}
	
	void OnSendPushNotification(NMResult result)
	{
		// The push result is only stored in StatusManager. The success branch takes no action.
		StatusManager.Instance.LastResult = result;
		
		if (result.IsSuccess())
		{
		}
	}

	/// <summary>
	/// Starts account unregistration. OnUnregister either sends the withdrawal to the game server
	/// or offers a retry.
	/// </summary>
	public void KakaoUnregister()
	{
		NMKakao.Unregister(OnUnregister);
	}

	/// <summary>
	/// Resets the client after unregistration. It clears login flags, friend lists, pooled objects
	/// and pending entries, and writes "-1" as the user hash key. Setting ShowTerms to 0 makes the
	/// terms popup appear again at the next title login. The scene switch comes last.
	/// </summary>
	public void Finish_Unregister()
	{
		m_strSignOutNum = "2";
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupSetting();
		SingletonNotCreate<CNewLogDataManager>.Instance.Set_LogoutLog(false);
		
		Init_Value();
		
		CPoolManager.Instance.Object_Clear();
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
		CEncPlayerPreData.SetEncInt("ShowTerms", 0);
		
		SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
	}

	void OnUnregister(NMResult result)
	{
		// On success the withdrawal request gets true. CorSycData sends it with false for the
		// account-disconnected case.
		if (result.IsSuccess()) 
		{
			StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoWithdrawalToServer(true));
		}
		else 
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false, false);
			// A confirmed retry (nResult 1) calls KakaoUnregister again. Any other choice leaves
			// the account registered.
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (mPopupType, nResult)=>
			                                                               {
				if(nResult == 1)
				{
					KakaoUnregister();
				}
			} );
		}
	}

	/// <summary>
	/// The session flags are cleared before the disconnect starts, so they read false even if the
	/// disconnect fails.
	/// </summary>
	public IEnumerator SignOut(string strIndex)
	{
		SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;

		yield return StartCoroutine(GoSignOut(strIndex));
	}	
	
	/// <summary>
	/// Shows the indicator and starts the Kakao disconnect. OnDisconnectToKAKAO hides the indicator
	/// on both outcomes.
	/// </summary>
	IEnumerator GoSignOut(string strIndex)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.Kakao, OnDisconnectToKAKAO);
	
		yield return 0;
	}

	/// <summary>
	/// Returns a guest to the title without an SDK call. Unlike the Kakao sign-out, it leaves the
	/// user hash key unchanged and writes no logout log.
	/// </summary>
	public void Guest_GoTitle()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupSetting();
		
		Init_Value();
		
		CPoolManager.Instance.Object_Clear();
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
		
		SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);

		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false, false);
	}

	void OnDisconnectToKAKAO(NMResult result)
	{
		// Success follows the same steps as Finish_Unregister, except that ShowTerms is kept, so
		// the terms popup is not forced again. Failure offers a retry that runs GoSignOut again.
		if(result.IsSuccess())
		{
			m_strSignOutNum = "2";

			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupSetting();
			SingletonNotCreate<CNewLogDataManager>.Instance.Set_LogoutLog(false);
			
			Init_Value();
			
			CPoolManager.Instance.Object_Clear();
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
			
			SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
			
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false, false);
			
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator (false, false);
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (mPopupType, nResult)=>
			                                                               {
				if(nResult == 1)
				{
					StartCoroutine(GoSignOut("1"));
				}
			} );
		}
	}

	/// <summary>
	/// Clears the login flags and every friend photo and friend info list, checking each for null.
	/// The profile lists held on this class are not touched; OnRequestFriends replaces them on the
	/// next successful friend request.
	/// </summary>
	void Init_Value()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;
		SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = false;
		
		if(Singleton<MyInfo>.Instance.Friendphoto != null)
		{
			(Singleton<MyInfo>.Instance.Friendphoto).Clear();
		}
		
		if(Singleton<MyInfo>.Instance.UnPlayedFriendphoto != null)
		{
			(Singleton<MyInfo>.Instance.UnPlayedFriendphoto).Clear();
		}
		
		if(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
		}
		
		if(SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
		}
		
		if(SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListKakaoPlayedFriendInfo.Clear();
		}
		
		if(SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListKakaoUnPlayedFriendInfo.Clear();
		}
	}
}
