using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
public class CLoginManager : SingletonNotCreate<CLoginManager> 
{
	const string _DLINE = "_DLINE_";
	const string DLINE = "_DLINE_";
	AndroidJavaObject curActivity;
	
	string JNICall_U_InitDraveLio 									= "JNICall_U_InitDraveLio";
	string JNICall_U_persistedSignIn 									= "JNICall_U_persistedSignIn";
	
	string JNICall_U_GetUserToken 										= "JNICall_U_GetUserToken";
	string JNICall_U_ShowExitPopup 										= "JNICall_U_ShowExitPopup";
	string JNICall_U_APKToken 											= "JNICall_U_APKToken";
	string JNICall_U_DetectAppFalsification 							= "JNICall_U_DetectAppFalsification";
	string JNICall_U_ShowReviewPopup 									= "JNICall_U_ShowReviewPopup";
	string JNICall_U_SetLocalPush 										= "JNICall_U_SetLocalPush";
	string JNICall_U_UnSetLocalPush 									= "JNICall_U_UnSetLocalPush";

	string JNICall_U_ShowNoticePopup 									= "JNICall_U_ShowNoticePopup";
	string JNICall_U_ShowEventPopup1 									= "JNICall_U_ShowEventPopup1";
	string JNICall_U_ShowEventPopup2 									= "JNICall_U_ShowEventPopup2";
	string JNICall_U_ShowEventPopup3 									= "JNICall_U_ShowEventPopup3";
	string JNICall_U_ShowEventPopup 									= "JNICall_U_ShowEventPopup";
	string JNICall_U_GetBH264Check 										= "JNICall_U_GetBH264Check";
	string JNICall_U_GetTotalRam 										= "JNICall_U_GetTotalRam";
	
    string JNICall_U_OpenGraphEpisodeClear 								= "JNICall_U_OpenGraphEpisodeClear";
    string JNICall_U_OpenGraphNewEpisode 								= "JNICall_U_OpenGraphNewEpisode";
    string JNICall_U_OpenGraphStageClear 								= "JNICall_U_OpenGraphStageClear";
    string JNICall_U_OpenGraphStageMaxNumber 							= "JNICall_U_OpenGraphStageMaxNumber";
    string JNICall_U_OpenGraph 											= "JNICall_U_OpenGraph";
    string JNICall_U_SetPush 											= "JNICall_U_SetPush";
    string JNICall_U_Show1VS1 											= "JNICall_U_Show1VS1";

	
	string JNICall_U_ShowCustomerSupport 								= "JNICall_U_ShowCustomerSupport";
	
	string JNICall_U_GetPinID 											= "JNICall_U_GetPinID";
	string JNICall_U_SendPush 											= "JNICall_U_SendPush";
	
	string JNICall_U_SendMessageForFacebook 							= "JNICall_U_SendMessageForFacebook";
	string JNICall_U_GetBuddyForFacebook								= "JNICall_U_GetBuddyForFacebook";
	string JNICall_U_GetTagBuddyForFacebook								= "JNICall_U_GetTagBuddyForFacebook";
	
	string JNICall_U_RefreshPhoto 										= "JNICall_U_RefreshPhoto";
	
	string JNICall_U_GetRegistrationID									= "JNICall_U_GetRegistrationID";
	string JNICall_U_GetInvitersForFacebook 							= "JNICall_U_GetInvitersForFacebook";
	
	string m_strSignOutNum												= "2";
	
	string strBaseUrl		    										= "http://www.game-host.example:8080/fb/";
	
	int m_nOpenGraphType												= -1;
	string m_strId														= string.Empty;
	string m_strFBId													= string.Empty;
	string m_strMessageUserKey											= string.Empty;
	string m_strUserFacebookKey											= string.Empty;
	string m_strMessageUserNickName										= string.Empty;
	Map_Define.emPopupFriendType m_FriendType							= Map_Define.emPopupFriendType.emPopupFriendType_AskFriend;
	//H264 체크
	public bool m_bH264Check											= true;
	bool m_showDialog;
	List<NMChannelConnectOption> m_ChannelConnectOptionList;
	NMChannelConnectOptionType m_ChannelConnectOptionType;
	int m_nChannelConnectOptionIndex;
	bool m_bPrevChannelID;
	
	List<string> inviterPlayerIDList;
	
	public int m_nFeedRetryCount;
	
	private string	   	 		_strFriendFeedName;
	private CFileManger.mcd_FacebookUserInfo	 		_cFriendFeedInfo;
	private Action<bool>                                _onCompletePost;
	
	bool isFbLoginLock												    = false;
	
	bool isInGameLoginOk												= false;
	bool isUserCancel													= false;
	
	bool m_bReciveFriendFeed											= false;
	bool m_bSuccessFriendFeed											= false;
	
	[HideInInspector]
	public bool isNoTouch;
	
	bool isComplatedGetInviters											= false;
	
	public int m_nFailCount;
	int m_nEpisodeIndex;
	GameObject m_ParentObj;
	
	bool m_bfbloginstart;
	
	void Awake()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin			= false;
		
		AndroidJavaClass C_UnityPlayer 									= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity 													= C_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		DontDestroyOnLoad(this);
	}
	
	void Start()
	{
		NMSession.CreateSession();
		
		UpdateLoginInfo();
		
		curActivity.Call(JNICall_U_GetBH264Check);
		curActivity.Call(JNICall_U_GetTotalRam);
	}
	
	void UpdateLoginInfo()
	{
		StatusManager.Instance.SDKVersion 								= NMConfiguration.GetSDKVersion();
		StatusManager.Instance.PlayerID 								= NMSession.GetInstance() != null ? NMSession.GetInstance().GetPlayerID() 								:string.Empty;
		StatusManager.Instance.GameToken 								= NMSession.GetInstance() != null ? NMSession.GetInstance().GetGameToken() 								:string.Empty;
		StatusManager.Instance.FacebookID 								= NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.Facebook)			:string.Empty;
		StatusManager.Instance.GooglePlusID 							= NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.GooglePlus) 			:string.Empty;
		StatusManager.Instance.EMAID 									= NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.EveryFenreto) 		:string.Empty;
		StatusManager.Instance.AppleGameCenterID 						= NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.AppleGameCenter)		:string.Empty;
        StatusManager.Instance.KakaoID									= NMSession.GetInstance() != null ? NMSession.GetInstance().GetChannelID(NMChannel.Kakao) 				:string.Empty;
        StatusManager.Instance.CountryCode 								= NMSession.GetInstance() != null ? NMSession.GetInstance().GetCountryCode() 							:string.Empty;
	}
	
	// -------------------------------------------------- GameStart Play
	public void PlayStart_AD()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin				= false;
		if(Singleton<MyInfo>.Instance.isOnline) StartCoroutine(CorSycData());
		else
		{
			OffLineLogin();
			return;
		}
		
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
	}
	
	public void FbLoginStart_AD()
	{
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin				= true;
		SingletonNotCreate<CLoginManager>.Instance.FacebookLogin();

	}
	
	public void clickRetry()
	{
		StopAllCoroutines();
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak				= false;
		Singleton<MyInfo>.Instance.isOnline 						    = true;
		
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		
		StartLogin();
	}
	
	IEnumerator CorPlayStart()
	{
		if (SingletonNotCreate<CLoginWrapper>.Instance == null) yield break ;
		if (Singleton<CDataManager>.Instance == null) yield break ;
		
		if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.setUserInitToGameSever());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if (PlayerPrefs.GetInt("FirstStageDownload") < SingletonNotCreate<CFileManger>.Instance._ReceiveVersion)
		{
			yield return StartCoroutine(Singleton<CDataManager>.Instance.SetStageDownload());
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.5f);
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.SendStoreDataToSever(true));
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.SendGameDataToSever(true));
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.7f);
		StartCoroutine(CorNSPopup());
		yield return StartCoroutine(Singleton<CDataManager>.Instance.setStageMapToGameSever());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(SingletonNotCreate<CTitleManager>.Instance != null) 
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.9f);
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
			yield return new WaitForSeconds(0.1f);
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
		}
	}
	
	public void StartLogin()
	{
		StartCoroutine(CorStartLoginNew());
	}
	
	public IEnumerator CorStartLogin()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue	= false;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
		Singleton<MyInfo>.Instance.isOnline 						        = true;
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNData());
		
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		int nLanguage														= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle) 
		{
			CFileManger.mcd_AssetBundle bundle								= SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
			
			if( bundle != null &&
				(bundle.iFontVer > 0 ||
				bundle.iStringVer > 0 ||
				bundle.iImageVer > 0 ||
				bundle.iTitleVer > 0) )
			{
				int nPrevLanIndex												= SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex = nLanguage;
				
				if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
				
				yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));
				
				SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
				SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);
				yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
				
				if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
			}
			
			SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();
			if (SingletonNotCreate<CFileManger>.Instance.xlsBundle != null)
			{
				if(SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer > 0)
				{
					yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSBundle((int result)=>
							{
								if (result == 1)
								{
									AccessXLS.Create();
								}
							}));
				} else
				{
					yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
							{
								if (result == 1)
								{
									AccessXLS.Create();
								}
							}));
				}
			}
		}
		else
		{
			yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
					{
						if (result == 1)
						{
							AccessXLS.Create();
						}
					}));
		}
		
		if(!Singleton<MyInfo>.Instance.isOnline)
		{
			ShowOfflinePop(emFailedConnectPopup.CDN);
			yield break ;
		}
		
		#if UNITY_ANDROID
		SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
		yield return StartCoroutine(InitDraveLio());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		yield return StartCoroutine(LoginFacebook());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP == true)
		{ 
			yield return StartCoroutine(CorInit_IAP());
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
		#endif
		
		yield return 0;
	}
	
	public void OffLineLogin()
	{
		Singleton<MyInfo>.Instance.isOnline									= false;
		
		Singleton<CWWWManager>.Instance.StopAllCoroutines();
		SingletonNotCreate<BundleData>.Instance.StopAllCoroutines();
		Singleton<CDataManager>.Instance.StopAllCoroutines();
		
		StopAllCoroutines();
		StartCoroutine(CorOffLineLogin());
	}
	
	public void CDN_Offline()
	{
		Singleton<CWWWManager>.Instance.StopAllCoroutines();
		StopAllCoroutines();
		
		Singleton<MyInfo>.Instance.isOnline									= false;
		CWWWManager.m_bWaitPatch											= false;
		
		if (SingletonNotCreate<CFileManger>.Instance.isExistCdnFile())
		{
			SingletonNotCreate<CFileManger>.Instance.LoadCdnInfoFile();
			
			Singleton<CDataManager>.Instance.UrlGameSever					= SingletonNotCreate<CFileManger>.Instance.LoadCdnInfoFromFileToArrayList();
		} else 
		{
			Singleton<CDataManager>.Instance.UrlGameSever					= SingletonNotCreate<CFileManger>.Instance.LoadCdnInfoFromFileToArrayList();
		}
		
		CWWWManager.fMaxTimeOut 											= SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.m_fTimeOut;
		
		SingletonNotCreate<CFileManger>.Instance.LoadItemMoveInfoFile();
		SingletonNotCreate<CFileManger>.Instance.LoadItemInfoFile();
		SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
		StartCoroutine(CorOffLineLogin());
	}
	
	IEnumerator CorOffLineLogin()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin 			= false;
		
		if (!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin && (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene)))
		{
			SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		}
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");
		SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk		= false;

		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin				= false;
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
		
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= true;
		
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
		
		SingletonNotCreate<CFileManger>.Instance.LoadAssetBundleFile();
		SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();
		SingletonNotCreate<CFileManger>.Instance.LoadCostumeDataFile();
		
		SingletonNotCreate<CFileManger>.Instance.LoadItemInfoFile();
		SingletonNotCreate<CFileManger>.Instance.LoadItemMoveInfoFile();
		
		yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
				{
					if (result == 1)
					{
						AccessXLS.Create();
					}
				}));
		
		yield return StartCoroutine(CorStartAssetCheck());
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			#if UNITY_ANDROID
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
			#endif
		}
		
		Singleton<CDataManager>.Instance.MakeBasePostData();
		SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishTextData = true;
		
		SingletonNotCreate<CFileManger>.Instance.LoadEpisodeInfoFile();
		
		SingletonNotCreate<CFileManger>.Instance.LoadShopInfoFile();
		
		SingletonNotCreate<CFileManger>.Instance.LoadCDataGameInfo();
		
		SingletonNotCreate<CFileManger>.Instance.LoadStageMapInfoFile();
		
		if(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
			Singleton<CTicketTimeManager>.Instance.Start_CheckTime();
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				#if UNITY_ANDROID
				SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
				#endif
			}
			yield return new WaitForSeconds(0.1f);
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				#if UNITY_ANDROID
				SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
				#endif
			}
		}
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			#if UNITY_ANDROID
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			#endif
		}
		
		Singleton<MyInfo>.Instance.isOnline 	= false;
	}
	
	#region Fenreto SDK
	public IEnumerator GetFacebookID()
	{
		yield return 0;
	}
	
	void OnGetFacebookID(string fbdata) {
		string str;
		if(fbdata == null) {
			str = "Success OnGetFacebookID Response  :\nResult Error";
		} else {
			str = "Success OnGetFacebookID Response  :\n"+ fbdata;
			JSONNode Node = JSONNode.Parse(fbdata);
			
			string iFacebookID 												= Node["id"];
			Singleton<CDataManager>.Instance.m_strWebplayerFBID 			= iFacebookID;
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 				= false;
		}
	}
	
	public IEnumerator SignInFacebook()
	{
		yield return 0;
	}
	
	void OnSignInFB(string fbdata) {
		string str;
		if(fbdata == null) {
			str = "Success OnSignInFB Response  :\nResult Error";
			ShowOfflinePop(emFailedConnectPopup.SignInFacebook);
		} else {
			str = "Success OnSignInFB Response  :\n"+ fbdata;
			JSONNode Node 													= JSONNode.Parse(fbdata);
			
			string iStatus 													= Node["status"];
			
			if (iStatus.Equals("connected"))
			{
				string iUserId 												= Node ["authResponse"] ["userID"];
				string iAccessToken 										= Node ["authResponse"] ["accessToken"];
				
				NMFacebookManager.Instance.SetFacebookInfo(iUserId, iAccessToken);
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 			= false;
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin		= true;
				
			} else
			{
				ShowOfflinePop(emFailedConnectPopup.SignInFacebook);
			}
		}
	}
	
	public IEnumerator InitDraveLio()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak					= true;
		NMSession.GetInstance().SignIn(OnSignIn);
		yield return 0;
	}
	
	public IEnumerator CorInit_IAP()
	{
		if(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP) yield break ;
		
		SingletonNotCreate<InappManager>.Instance.Create_IAP();
		
		float timeOut 														= CWWWManager.fMaxTimeOut;
		float currectTime													= 0.0f;
		while(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP == false)
		{
			yield return 0;
			
			currectTime 													+= Time.deltaTime;
			if (currectTime > timeOut)
			{
				break;
			}
		}
	}
	
	public IEnumerator Get_RemainTransactions()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isGetRemainTransactions	= false;
		SingletonNotCreate<InappManager>.Instance.GetRemainTransactions();
		
		while(SingletonNotCreate<CLoginWrapper>.Instance.isGetRemainTransactions == false)
		{
			yield return 0;
		}
	}
	
	IEnumerator LoginFacebook()
	{
		
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak					= true;
		if(String.IsNullOrEmpty(StatusManager.Instance.FacebookID))
		{	
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				if(SingletonNotCreate<CTitleManager>.Instance != null)
				{
					SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);

				}

			}
			else if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
			{
				
				FacebookLogin();
			}
			else
			{
				
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak			= false;
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin		= false;
				isInGameLoginOk = true;
			}
			
			
		} else 
		{
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 			= false;
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin		= true;
				
				StartCoroutine(loginOk());
			}
			else if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
			{
				
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 			= false;
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin		= true;
				isInGameLoginOk = true;
				
			}
			else
			{
				
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 			= false;
				
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin 		= false;
				isInGameLoginOk = true;
				
			}
			
		};
		
		yield return 0;
	}
	
	public void LoginOk()
	{
		StopAllCoroutines();
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 	= false;
		StartCoroutine(CorSycData());
	}
	
	public void LoginOkRetry()
	{
		StopAllCoroutines();
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 	= false;
		StartCoroutine(loginOk());
	}
	
	
	IEnumerator GetUserInfoFacebook()
	{

		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak					= true;
		NMFacebook.RequestMyProfile(OnRequestMyProfile);
		yield return 0;
	}
	
	
	void OnGetUserInfoFacebook(string fbdata) 
	{
		if(fbdata == null)
		{
			ShowOfflinePop(emFailedConnectPopup.GetFacebookUser);
		}
		else 
		{
			JSONNode Node 												= JSONNode.Parse(fbdata);
			
			string iFacebookID 											= Node["id"];
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, iFacebookID);
			
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strUser_Key					= StatusManager.Instance.PlayerID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strFBUser_Key				= Node["id"];
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name				= Node["name"];
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL				= Node["picture"]["data"]["url"];
			
			CEncPlayerPreData.SetEncString("FacebookGift", "1");
			
			

			if (Node["locale"] != null)
			{
				string strCountryCode									= Node["locale"];
				string[] strArray										= strCountryCode.Split('_');
				SingletonNotCreate<CLocaleManager>.Instance.Call_J_O_CheckCountryCode(strArray[1]);
			}
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
		}
	}
	
	
	IEnumerator getBuddyForFacebook()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak						= true;
		NMFacebook.RequestFriends(OnRequestFriends);
		yield return 0;
	}

	void OnGetBuddyForFacebook(string fbdata) 
	{
		string str;
		if(fbdata == null) {
			str = "Success OnGetBuddyForFacebook Response  :\nResult Error";
			ShowOfflinePop(emFailedConnectPopup.GetFacebookBuddy);
		} else {
			str 															= "Success OnGetBuddyForFacebook Response  :\n"+ fbdata;
			JSONNode Node 													= JSONNode.Parse(fbdata);
			
			JSONNode FriendListNode 										= null;
			
			if (Node["data"] != null)
			{
				FriendListNode 												= Node["data"];
			}
            
			if (FriendListNode != null && FriendListNode.Count > 0)
			{
				SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
				
				for (int iFacebookFriendCount=0; iFacebookFriendCount < FriendListNode.Count; iFacebookFriendCount++)
				{
					CFileManger.mcd_FacebookUserInfo cFacebookInfo			= new CFileManger.mcd_FacebookUserInfo();
					cFacebookInfo.strNick_Name								= FriendListNode [iFacebookFriendCount] ["name" ];
					cFacebookInfo.strUser_Key								= FriendListNode [iFacebookFriendCount] ["id" ];
					cFacebookInfo.strFBUser_Key								= FriendListNode [iFacebookFriendCount] ["id" ];
					cFacebookInfo.strProfile_URL							= FriendListNode [iFacebookFriendCount] ["picture"] ["data"] ["url"];
					cFacebookInfo.iPossible_RequestInvite					= 0;
					
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(cFacebookInfo);
				}
				
				SingletonNotCreate<CFileManger>.Instance.SavePlayedFreindInfoFile();
			}
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 				= false;
		}
	}

	#endregion
	
	public void FacebookLogin()
	{
		NMSession.GetInstance().ConnectToChannel(NMChannel.Facebook, OnConnectToFACEBOOK);
	}
	
	public void Show_InviteFriends()
	{
		NMFacebook.InviteFriends("Invite", "Play with me.", OnInviteFriends);
	}
	
	public IEnumerator SignOut(string strIndex)
	{
		SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk			= false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin				= false;
		yield return StartCoroutine(GoSignOut(strIndex));
	}
	
	IEnumerator GoSignOut(string strIndex)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
		
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.Facebook, OnDisconnectToFACEBOOK);
		
		yield return 0;
	}	
	
	
	#region Facebook Feed
	
	public void Send_OpenGraphTest()
	{
		string strPic												= SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeClear[0].strURL;
		string strMessage											= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
		
		string strDescription01 									= "1You should really try this recipe" + 
																		" @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[0].strFBUser_Key + "]" + 
																		" and @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[1].strFBUser_Key + "]" + "&" ;
		
		string strDescription02 									= "2You should really try this recipe" + 
																		" @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[0].strFBUser_Key + "]" + 
																		" and @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[1].strFBUser_Key + "]" + "&" ;
		
		string strDescription03 									= "3You should really try this recipe" + 
																		" @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[0].strFBUser_Key + "]" + 
																		" and @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[1].strFBUser_Key + "]" + "&" ;
		
		string strDescription04 									= "4You should really try this recipe" + 
																		" @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[0].strFBUser_Key + "]" + 
																		" and @[" + SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo[1].strFBUser_Key + "]" + "&" ;
		
		NMFacebook.PostStatusUpdate(strDescription01, "Magic Cat Story", strPic, strMessage, strDescription04, strDescription02, OnPostStatusUpdate);
	}
	
	// 4
	public IEnumerator Send_OpenGraphEpisodeClear(string strStage)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) yield break ;
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode != null)
		{
			StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
		}
		
		m_nOpenGraphType														= 4;
		#region "Prepare for OpenGraph - EpisodeClear"
        int nCurrentStage = CFileManger.mcd_userInfo.iStage_current;
        int nEpisodelastStage = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrentStage-1].iLine_Number;
		
		if(nEpisodelastStage == 15) yield break ;

        
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 		= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 	= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 		= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 	= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph	= true;
		
		int nEpiCount 															= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nCurrentStage-1].iEpisode_Number;
		
		string strPic 															= string.Empty;
		string strMessage														= string.Empty;
		try
		{
			strMessage 															= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_RescuedFriend"), nEpiCount);
		} catch(Exception ex)
		{
			UnityEngine.Debug.Log("FormatException : " + ex+" - "+"ID_OpenGraph_RescuedFriend" );
		}
		
		string strFriendName													= string.Empty;
		strPic 																	= SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeClear[nEpiCount-2].strURL;
		strFriendName															= Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[nEpiCount].Text;
		string strEpisodelastStage												= nEpisodelastStage+string.Empty;
		
        string strDesc 															= string.Empty;
		string strLink															= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
        if (nEpiCount % 2 == 0)
        {
			try
			{
				strDesc 														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_DefeatedLevel"), strFriendName, strEpisodelastStage);
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_DefeatedLevel 1'" );
			}
        }
        else
        {
			try
			{
				strDesc 														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_DefeatedConst"), strFriendName, strEpisodelastStage);		
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_DefeatedConst 2'" );
			}
        }
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
		{
			string strDesc2														= string.Empty;
			try
			{
				strDesc2														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_CanUse'" );
			}
			if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
			{
				strDesc 														= strDesc +"\n [ "+SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber+" ] \n"+strDesc2;
			}
		}
        NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
		#endregion
		
		yield return 0;
	}
	
	// 1
	public void Send_OpenGraphFriendFeed(string strName, Action<bool> OnCompletePost, CFileManger.mcd_FacebookUserInfo cFriendInfo = null)
	{
		m_bReciveFriendFeed 										= false;
		m_bSuccessFriendFeed										= false;
			
		_onCompletePost												= OnCompletePost;
		StartCoroutine(Cor_OpenGraphFriendFeed(strName, OnCompletePost, cFriendInfo));
	}
	// 1
	public IEnumerator Cor_OpenGraphFriendFeed(string strName, Action<bool> OnCompletePost, CFileManger.mcd_FacebookUserInfo cFriendInfo = null)
	{
			_strFriendFeedName											= strName;
			if (cFriendInfo != null) _cFriendFeedInfo					= cFriendInfo;
			
			#region "Prepare for OpenGraph - FriendFeed"
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon) yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
			
			m_nOpenGraphType 												= 1;
			string strMessage;
			if(cFriendInfo == null)	strMessage 									= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_FriendFeed"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
			else strMessage 														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_FriendFeed"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
			int nRandom 													= UnityEngine.Random.Range(0, SingletonNotCreate<CFileManger>.Instance.listOpenGraphFriendFeed.Count);
			string strPic 													= SingletonNotCreate<CFileManger>.Instance.listOpenGraphFriendFeed[nRandom].strURL;
			string strLink 													= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
			
			NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", string.Empty, OnPostFriendFeedUpdate);
			#endregion
			
		yield return 0;
	}
	
	// 2
	public void Send_OpenGraphStageCleared(string strStage, int nScore)
	{
		StartCoroutine(Cor_OpenGraphStageCleared(strStage, nScore));		
	}
	// 2
	public IEnumerator Cor_OpenGraphStageCleared(string strStage, int nScore)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) yield break ;
		
		#region "Prepare for OpenGraph - StageClear"
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 			= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 		= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 			= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 		= true;//open graph 
		
		SingletonNotCreate<CLoginWrapper>.Instance.m_strStage 						= strStage;//open graph 
        SingletonNotCreate<CLoginWrapper>.Instance.m_nScore 						= nScore;//open graph 
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		m_nOpenGraphType															= 2;
		int nStageNum																= int.Parse(strStage);
		string strScore 															= nScore+string.Empty;
		string strStar																= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].strStage_star;
		string strStageNum															= string.Empty;
		if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].iLine_Type > 0) 
		{
			strStageNum																= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].iEpisode_Number+"-"+SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].iLine_Turn;
		} else 
		{
			strStageNum																= SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[nStageNum-1].strLine_Number+string.Empty;
		}
		
		string strURL 																= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelCleared.strURL;
		string strPic 																= string.Empty;
		string strMessage															= string.Empty;
		string strDesc 																= string.Empty;
		string strLink																= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
		
		try
		{
			strPic																	= string.Format(strURL, strStage);
			strMessage																= string.Empty;
			strDesc 																= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_LevelClearedText"), strStageNum, strScore, strStar);
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
			{
				string strDesc2														= string.Empty;
				try
				{
					strDesc2														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
				} catch(Exception ex)
				{
					UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_CanUse'" );
				}
				if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
				{
					strDesc 														= strDesc +"\n [ "+SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber+" ] \n"+strDesc2;
				}
			}
			NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
		} catch(ArgumentNullException e) {
			throw new ArgumentNullException("Argument Null Exception.", e);
		}
		
		#endregion
		
		yield return 0;
	}
	
	public void Send_OpenGraphStageClear(string strStage, int nScore)
	{
		StartCoroutine(Cor_OpenGraphStageClear(strStage, nScore));		
	}
	
	public IEnumerator Cor_OpenGraphStageClear(string strStage, int nScore)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) yield break ;
		// StageClear
		#region "Prepare for OpenGraph - StageClear"
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 						= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 					= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 						= true;//open graph 
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 					= true;//open graph
		
		SingletonNotCreate<CLoginWrapper>.Instance.m_strStage 									= strStage;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_nScore 									= nScore;//open graph pre

		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		m_nOpenGraphType																		= 2;
		string strScore 																		= nScore+string.Empty;
		string strPic 																			= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLevelClear.strURL;
		string strMessage																		= CLocalizeManager.GetLocalizeText("ID_OpenGraph_LevelClear");
		string strDesc 																			= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_ClearScore"), strStage, strScore);
		string strLink																			= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
		{
			string strDesc2																		= string.Empty;
			try
			{
				strDesc2																		= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_CanUse'" );
			}
			if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
			{
				strDesc 																		= strDesc +"\n [ "+SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber+" ] \n"+strDesc2;
			}
		}
		NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);		
		#endregion
		
		yield return 0;		
	}
	

	// 3
	public void Send_OpenGraphNewEpisode(string strStage)
	{
		StartCoroutine(Cor_OpenGraphNewEpisode(strStage));		
	}
	// 3
	public IEnumerator Cor_OpenGraphNewEpisode(string strStage)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) yield break ;
		
		// NewEpisode
		#region "Prepare for OpenGraph - NewEpisode"
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 					= true;//open graph
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 				= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 					= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 				= true;//open graph
		
		SingletonNotCreate<CLoginWrapper>.Instance.m_strStage 								= strStage;//open graph
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode != null)
		{
			StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
		}
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		m_nOpenGraphType													= 3;
		int nEpisodeNum														= int.Parse(strStage);
		if(CRule.OutOfRange(nEpisodeNum-2, SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeOpen)) yield break ;
		
		string strPic 														= SingletonNotCreate<CFileManger>.Instance.listOpenGraphEpisodeOpen[nEpisodeNum-2].strURL;
		string strMessage													= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), nEpisodeNum);
		string strDesc 														= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_UnlockEpisode"), nEpisodeNum);
		string strLink														= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
		{
			string strDesc2													= string.Empty;
			try
			{
				strDesc2													= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_CanUse'" );
			}
			if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
			{
				strDesc 													= strDesc +"\n [ "+SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber+" ] \n"+strDesc2;
			}
		}
		
		NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
		#endregion
		
		yield return 0;
	}

	// 0
	public void Send_OpenGraphStageMaxNumber(string strStage, string strNumber)
	{
		StartCoroutine(Cor_OpenGraphStageMaxNumber(strStage, strNumber));		
	}
	// 0
	public IEnumerator Cor_OpenGraphStageMaxNumber(string strStage, string strNumber)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) yield break ;
		
		
		#region "Prepare for OpenGraph - StageMaxNumber"
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 					= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 				= true;//open graph
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 					= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 				= true;//open graph
		
		SingletonNotCreate<CLoginWrapper>.Instance.m_strStage 								= strStage;//open graph
        SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber 								= strNumber;//open graph
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		m_nOpenGraphType																	= 0;
		string strPic 																		= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphMaxScore.strURL;
		string strMessage																	= CLocalizeManager.GetLocalizeText("ID_OpenGraph_EarnedGoldenCrown");
		string strDesc 																		= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_PassedGoldenCrown"), strStage, strNumber);
		string strLink																		= SingletonNotCreate<CFileManger>.Instance.mcd_openGraphLink.strURL;
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)
		{
			string strDesc2																	= string.Empty;
			try
			{
				strDesc2																	= string.Format(CLocalizeManager.GetLocalizeText("ID_OpenGraph_CanUse"), "5");
			} catch(Exception ex)
			{
				UnityEngine.Debug.LogError("FormatException : " + ex+"'ID_OpenGraph_CanUse'" );
			}
			if (!string.IsNullOrEmpty(SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber))
			{
				strDesc 																	= strDesc +"\n [ "+SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber+" ] \n"+strDesc2;
			}
		}
		NMFacebook.PostStatusUpdate(strMessage, "Magic Cat Story", strPic, strLink, "Magic Cat Story", strDesc, OnPostStatusUpdate);
		#endregion
		
		yield return 0;		
	}
	
	public bool Send_OpenGraphSnapShot(string strMsg, Texture2D texture2D)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) return false ;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		StartCoroutine(Cor_OpenGraphSnapShot(strMsg, texture2D));
		return true ;
	}
	
	public IEnumerator Cor_OpenGraphSnapShot(string strMsg, Texture2D texture2D)
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowCoupon)	yield return StartCoroutine(Singleton<CDataManager>.Instance.ReciveCouponToSever());
		
		m_nOpenGraphType														= 5;
		NMFacebook.PostPhoto(strMsg, texture2D, OnPostPhoto);
		yield return 0;
	}	

	
	public bool Send_OpenGraphSnapShot(string strMsg, Texture2D texture2D, NMFacebook.PostPhotoDelegate onPostPhotoEnd )
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) return false ;
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		StartCoroutine(Cor_OpenGraphSnapShot(strMsg, texture2D, onPostPhotoEnd));
		return true ;
	}
	
	public IEnumerator Cor_OpenGraphSnapShot(string strMsg, Texture2D texture2D, NMFacebook.PostPhotoDelegate onPostPhotoEnd )
	{
		m_nOpenGraphType														= 5;
		NMFacebook.PostPhoto(strMsg, texture2D, onPostPhotoEnd);
		yield return 0;
	}	
	
	#endregion
	
	#region Network Common Popup
	
	IEnumerator CorNSPopup()
	{
		NMUiView.ShowNoticeView(1, OnShowNoticeView);
		yield return new WaitForSeconds(0.1f);
		NMUiView.ShowPromotionView(3, false, OnShowPromotionView);
		yield return new WaitForSeconds(0.1f);
	    NMUiView.ShowPromotionView(2, false, OnShowPromotionView);
		yield return new WaitForSeconds(0.1f);
	    NMUiView.ShowPromotionView(1, false, OnShowPromotionView);
		yield return 0;
	}
	
	public void Call_J_O_PopResult(string result)
	{
		if(result.Equals("1")) isNoTouch = true;
		else isNoTouch = false;
	}
	
	#endregion
	
	#region Fist Facebook login random gift
	
	public IEnumerator corSend_FirstFacebookLoginPush()
	{
		string MyUserkey = CEncPlayerPreData.GetEncString( Singleton<MyGameInfo>.Instance.keyPlayerId, null );
		if (String.IsNullOrEmpty(MyUserkey)) yield break;
		List<string> playerIDList	= new List<string>();
		
		for (int iCount = 0 ; iCount < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count ; iCount ++)
		{
			string[] strTemp = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[iCount].strUser_Key.Split('@');
			if (strTemp[0].Equals(MyUserkey)) continue;
			playerIDList.Add(strTemp[0]);
		}
		
		if (!String.IsNullOrEmpty(MyUserkey))
			Send_FirstFacebookLoginPush(playerIDList);
		yield return 0;
	}
	
	public void Send_FirstFacebookLoginPush(List<string> strFriendID)
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) return ;
		
		string strMessage															= string.Empty;
		strMessage																	= string.Format(CLocalizeManager.GetLocalizeText("ID_Login_FirstFacebookLoginPush"), SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name);
		
		// Facebook Friends
		NMPush.SendPushNotification(strMessage, strFriendID, OnSendPushNotification);
	}
	#endregion
	
	#region Senior Support
	
	public void Show_ReviewPopup()
	{
		NMUiView.ShowGameReviewView(OnShowGameReviewView);
		
		if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup = true;
		}
	}
	
	public void Show_AppCheatPopup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		curActivity.Call(JNICall_U_DetectAppFalsification);
	}
	
	public void Gallery_ReFresh()
	{		
		curActivity.Call(JNICall_U_RefreshPhoto, SingletonNotCreate<CMainSceneManager>.Instance.m_strSnapShotName);
	}
	
	public IEnumerator GetInviters()
	{
		isComplatedGetInviters 			= false;
		curActivity.Call(JNICall_U_GetInvitersForFacebook);
		
		float timeOut 					= CWWWManager.fMaxTimeOut;
		float currectTime				= 0.0f;
		while(isComplatedGetInviters == false)
		{
			currectTime					+= Time.deltaTime;
			if (currectTime > timeOut){
				isComplatedGetInviters	= true;
				break;
			}
			yield return 0;
		}		
	}
	
	bool isComplatedGetAPKToken = false;
	bool isFirstCall_J_O_ComplatedGetAPKToken = false;
	IEnumerator GetAPKToken()
	{
		isComplatedGetAPKToken 			= false;
		
		string TempKey 					= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyapkToken, "0");
		
		curActivity.Call(JNICall_U_APKToken, TempKey);
		
		float timeOut 					= CWWWManager.fMaxTimeOut;
		float currectTime				= 0.0f;
		while(isComplatedGetAPKToken == false)
		{
			currectTime					+= Time.deltaTime;
			if (currectTime > timeOut){
				Call_J_O_ComplatedGetAPKToken(String.Empty);
				break;
			}
			yield return 0;
		}
	}
	
	public void Call_J_O_ComplatedGetAPKToken(string strToken)
	{
		if (isFirstCall_J_O_ComplatedGetAPKToken) return ;
		
		isFirstCall_J_O_ComplatedGetAPKToken = true;
		if (!String.IsNullOrEmpty(strToken))
		{
			isComplatedGetAPKToken = true;
			// 받은 토큰 정보 스토리지에 저장하기.
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyapkToken, strToken);
		} else
		{
			isComplatedGetAPKToken = false;
			isFirstCall_J_O_ComplatedGetAPKToken = false;
		
			showBox();
		}		
	}
	
	public void Show_CustomerSupport(string strCS)
	{
		if (strCS.Equals("FAQ")){
			NMUiView.ShowCustomerSupportView(NMCustomerSupportPage.FAQ, OnShowCustomerSupportView);	
		} else if(strCS.Equals("CONSULT")){
			NMUiView.ShowCustomerSupportView(NMCustomerSupportPage.Inquiry, OnShowCustomerSupportView);	
		}else if(strCS.Equals("GUIDE")){
			NMUiView.ShowCustomerSupportView(NMCustomerSupportPage.Guide, OnShowCustomerSupportView);	
		}
		
	}
	
	#endregion
	
	public void showBox(){
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, null);
	}
	
	public void LoginFB()
	{
		StopAllCoroutines();
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 	= false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin 	= true;
		FacebookLogin();
	}

	void Init_Value() 
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
		SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = false;
		SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = false;

		if (Singleton<MyInfo>.Instance.Friendphoto != null)
		{
			Singleton<MyInfo>.Instance.Friendphoto.Clear();
		}
		if (Singleton<MyInfo>.Instance.UnPlayedFriendphoto != null)
		{
			Singleton<MyInfo>.Instance.UnPlayedFriendphoto.Clear();
		}
		if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
		}
		if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo != null)
		{
			SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
		}
	}
	
	#region ---------------------------------------------------- OnCallBack

	#region Fenreto SDK
	void OnSignIn(NMResult result,List<NMChannelConnectOption> ChannelConnectOptionList) 
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess()){
			
		#region Success
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
			
			if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin && Singleton<MyInfo>.Instance.isOnline == false)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			} else
			{
				SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = true;
				SingletonNotCreate<CLoginWrapper>.Instance.isFenretoLogin = true;
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
			{
				StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendAppStartAllInfo());
			}
		#endregion
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_UNCONNECTED_CHANNEL){
			
			m_showDialog 																= true;
			m_ChannelConnectOptionList 													= ChannelConnectOptionList;
			
			int index 																	= 0;
			for(int i=0;i<m_ChannelConnectOptionList.Count;i++){
				if((int)m_ChannelConnectOptionList[i].Type == 0){
					index 																= i;
					break;
				}
			}
			NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[index],OnSelectChannelConnectOption);
			
		} else if(!SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
		{
			ShowOfflinePop(emFailedConnectPopup.InitDraveLio);
		} else if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
		{
			ShowOfflinePop(emFailedConnectPopup.InitDraveLio);
		} else 
		{
			Singleton<MyInfo>.Instance.isOnline 										= false;
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 							= false;
		}
	}
	
	void OnSelectChannelConnectOption(NMResult result)
	{
		SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = false;
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess()){
			#region Success
			if(!String.IsNullOrEmpty(StatusManager.Instance.FacebookID))
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin		= true;
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, StatusManager.Instance.FacebookID);
			}
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
			
			if(m_ChannelConnectOptionType == NMChannelConnectOptionType.CreateChannelConnection){
				//pass
			} else if(m_ChannelConnectOptionType == NMChannelConnectOptionType.LoadChannelConnection){
				
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1");	
				
				if(m_bPrevChannelID == true) SingletonNotCreate<CLoginWrapper>.Instance.m_bPrevSendResultData = true;
			} else if(m_ChannelConnectOptionType == NMChannelConnectOptionType.UpdateChannelConnection)
			{
				// pass
			} else if(m_ChannelConnectOptionType == NMChannelConnectOptionType.ChangeChannelConnection)
			{
				// pass
			}
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 				= false;
			
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				StartCoroutine(loginOk());
			} else 
			{
				isInGameLoginOk = true;
			}
			#endregion
		}else{
			
			ShowOfflinePop(emFailedConnectPopup.SelectChannelConnectOption);
		}
	}
	
	public void Select_Option(NMChannelConnectOptionType mType)
	{
		int index 					= 0;
		for(int i=0;i<m_ChannelConnectOptionList.Count;i++){
			if(m_ChannelConnectOptionList[i].Type == mType){
				index 				= i;
				m_ChannelConnectOptionType = mType;
				break;
			}
		}
		
		NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[index],OnSelectChannelConnectOption);
	}
	
	void OnConnectToFACEBOOK(NMResult result,List<NMChannelConnectOption> ChannelConnectOptionList) {
		m_bfbloginstart = false;
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			#region Success
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, StatusManager.Instance.GameToken);
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID);
			
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, StatusManager.Instance.FacebookID);
			
			if (!SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue) 
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = true;
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				StartCoroutine(loginOk());
			} else 
			{
				isInGameLoginOk = true;
				if (SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
					StartCoroutine(CorFbFirstLoginCheck(result, ChannelConnectOptionList));
			}
			
			#endregion
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_CREATE_CHANNEL_CONNECTION){
			
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
			m_showDialog 													= true;
			m_ChannelConnectOptionList 										= ChannelConnectOptionList;
			
			int index 														= 0;
			for(int i=0;i<m_ChannelConnectOptionList.Count;i++){
				if(m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.CreateChannelConnection){
					index 													= i;
					m_ChannelConnectOptionType 								= NMChannelConnectOptionType.CreateChannelConnection;
					break;
				}
			}
			NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[index],OnSelectChannelConnectOption);
			
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION) {
			
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
			m_showDialog = true;
			m_ChannelConnectOptionList = ChannelConnectOptionList;
			
			int index = 0;
			for(int i=0;i<m_ChannelConnectOptionList.Count;i++){
				if(m_ChannelConnectOptionList[i].Type == NMChannelConnectOptionType.LoadChannelConnection){
					index = i;
					m_strId = m_ChannelConnectOptionList[i].PlayerID;
					m_strFBId = m_ChannelConnectOptionList[i].ChannelID;
					
					
					
					m_ChannelConnectOptionType 	= NMChannelConnectOptionType.LoadChannelConnection;
					m_nChannelConnectOptionIndex = index;
					break;
				}
			}
			
			if (!m_strFBId.Equals(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, m_strFBId))) m_bPrevChannelID = true;
			else m_bPrevChannelID = false;
			
			if(m_bPrevChannelID == false)
			{
				if(SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue)
				{
					StartCoroutine(CorFbFirstLoginCheck(result, ChannelConnectOptionList));
				}
				else
				{
					StartCoroutine(Singleton<CDataManager>.Instance.GetUserInfoToGameSever(StatusManager.Instance.PlayerID, m_strId, m_strFBId));
				}
				
			} else
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData = true;
				NMSession.GetInstance().SelectChannelConnectOption(m_ChannelConnectOptionList[index],OnSelectChannelConnectOption);
			}
			
		} else if(result.Code == (int)NMResult.NMResultCode.LOGIN_CANCEL)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
			{
				if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
				{
					SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
					isUserCancel = true;
					isInGameLoginOk = true;
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				} else
				{
					SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
					isUserCancel = false;
					isInGameLoginOk = true;
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
				}
			} else
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin 				= false;
				#if UNITY_ANDROID
				SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
				SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
				#endif
			}
		} else if(result.Code == (int)NMResult.NMResultCode.INVALID_TOKEN)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin)
			{
				if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
				{
					SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
					isUserCancel = true;
					isInGameLoginOk = true;
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				} else
				{
					SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
					isUserCancel = false;
					isInGameLoginOk = true;
					SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
				}
			} else
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin 				= false;
				#if UNITY_ANDROID
				SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
				SingletonNotCreate<CTitleManager>.Instance.ShowButton(1);
				#endif
			}
		} else 
		{
			ShowOfflinePop(emFailedConnectPopup.SignIn);
		}
	}
	
	void OnDisconnectToFACEBOOK(NMResult result) 
	{
		if(result.IsSuccess())
		{
			m_strSignOutNum													= "2";
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting != null)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Click_CloseButton();
			}
			
			SingletonNotCreate<CNewLogDataManager>.Instance.Set_LogoutLog(false);
			
			Init_Value();
			CPoolManager.Instance.Object_Clear();
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
			SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (Map_Define.emMessagePopupType mPopupType, int nResult)=>
				{
					if(nResult == 1)
					{
						StartCoroutine(GoSignOut("1"));
					}
				});
		}
	}

	void OnConnectToCGOOGLEPLUS(NMResult result,List<NMChannelConnectOption> ChannelConnectOptionList) {
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			#region Success
			#endregion
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION ||
					result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_CREATE_CHANNEL_CONNECTION) {
			m_showDialog = true;
			m_ChannelConnectOptionList = ChannelConnectOptionList;
			
		} 
		else { 
		}
	}
	
	void OnConnectToEVERYFENRETO(NMResult result,List<NMChannelConnectOption> ChannelConnectOptionList) {
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			#region Success
			#endregion
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION ||
					result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_CREATE_CHANNEL_CONNECTION) {
			m_showDialog = true;
			m_ChannelConnectOptionList = ChannelConnectOptionList;
			
		} 
		else {
		}
	}
	
	void OnConnectToAPPLEGAMECENTER(NMResult result,List<NMChannelConnectOption> ChannelConnectOptionList) {
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			#region Success
			#endregion
			
		} else if(result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_LOAD_CHANNEL_CONNECTION ||
					result.Code == (int)NMResult.NMResultCode.CUSTOM_SELECT_CREATE_CHANNEL_CONNECTION) {
			m_showDialog = true;
			m_ChannelConnectOptionList = ChannelConnectOptionList;
			
		} 
		else {
		}
	}
	
	void OnDisconnectToCGOOGLEPLUS(NMResult result) 
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			
		}
	}
	
	void OnDisconnectToEVERYFENRETO(NMResult result) 
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			
		}
	}
	
	void OnDisconnectToAPPLEGAMECENTER(NMResult result) 
	{
		UpdateLoginInfo();
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess())
		{
			
		}
	}
	
	void OnRequestMyProfile(NMResult result,NMFacebookProfile facebookProfile) 
	{
		if(result.IsSuccess())
		{
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFBUserKeyBefore, facebookProfile.FacebookID);
			
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strUser_Key					= facebookProfile.PlayerID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strFBUser_Key				= facebookProfile.FacebookID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name				= facebookProfile.Name;
			string strCheckID = facebookProfile.FacebookID;
			SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL				= "http://graph.facebook.com/" + strCheckID + "/picture?width=128&height=128";
			
			CEncPlayerPreData.SetEncString("FacebookGift", "1");
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			
			if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			
			
		} else if(result.Code == (int)NMResult.NMResultCode.SERVICE_NO_PUBLISH_ACTION_PERMISSION ||
					result.Code == (int)NMResult.NMResultCode.SERVICE_NO_PUBLISH_PERMISSION ||
					result.Code == (int)NMResult.NMResultCode.INVALID_TOKEN) 
		{
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
			LoginFB();
		}
		else 
		{
			ShowOfflinePop(emFailedConnectPopup.GetFacebookUser);
		}
	}



	void OnRequestFriends(NMResult result,List<NMFacebookProfile> facebookProfileList)
	{
		_dCheckLoginTime 			= Singleton<MyUtil>.Instance.ConvertToUnixTimestampMilliseconds(System.DateTime.UtcNow);
		StatusManager.Instance.LastResult 			= result;
		
		if (result.IsSuccess()) {
			if(facebookProfileList.Count>0){
				SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Clear();
				foreach(NMFacebookProfile facebookProfile in facebookProfileList){


					CFileManger.mcd_FacebookUserInfo cFacebookInfo			= new CFileManger.mcd_FacebookUserInfo();
					cFacebookInfo.strNick_Name								= facebookProfile.Name;
					cFacebookInfo.strUser_Key								= facebookProfile.PlayerID;
					cFacebookInfo.strFBUser_Key								= facebookProfile.FacebookID;
					string strCheckID = cFacebookInfo.strFBUser_Key;
					cFacebookInfo.strProfile_URL							= "http://graph.facebook.com/" + strCheckID + "/picture?width=128&height=128";
					cFacebookInfo.iPossible_RequestInvite					= 0;
					
					SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Add(cFacebookInfo);
				}
				
				SingletonNotCreate<CFileManger>.Instance.SavePlayedFreindInfoFile();
			}
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			
		}
		else 
		{
			ShowOfflinePop(emFailedConnectPopup.GetFacebookBuddy);
		}
	}
	
	void OnInviteFriends(NMResult result,List<string> inviteeFacebookIDList) 
	{
		StatusManager.Instance.LastResult = result;
		if(result.IsSuccess()){
			foreach(string strFacebookID in inviteeFacebookIDList){
			}
		}
		else {
		}
		if(SingletonNotCreate<CMapUIManager>.Instance != null) SingletonNotCreate<CMapUIManager>.Instance.Init_MapCamera();
	}
	
	void OnRequestInviters(NMResult result,List<NMFacebookProfile> inviterFacebookProfileList) 
	{
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess()){
			
			inviterPlayerIDList = new List<string>();
			foreach(NMFacebookProfile facebookProfile in inviterFacebookProfileList){
				inviterPlayerIDList.Add(facebookProfile.PlayerID);
			}
		}else{
			
		}
	}
	
	void OnDeleteInviters(NMResult result) {
		StatusManager.Instance.LastResult = result;
		if(result.IsSuccess()){
		}else{
			
		}
	}
	
	public IEnumerator getTagBuddyForFacebook()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak						= true;
		curActivity.Call(JNICall_U_GetTagBuddyForFacebook, SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage);
		yield return 0;
	}
	
	//  return GetTagFriendsResponse
	public void Call_J_O_ComplatedGetTagBuddyForFacebook(string strIndexAndUserKey) 
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		}
		
		try
		{
			string[] strTemp														= null;
			JSONNode FriendListNode													= null;
			JSONNode FriendListNextPage												= null;
			bool bUse																= true;
			bool bUseNextPage														= true;
			strTemp																	= strIndexAndUserKey.Split('\n');

			if (strTemp[1].Length < 10)
			{
				bUse 																= false;
			} else 
			{
				bUse 																= true;
				FriendListNode														= JSON.Parse(strTemp[1]);
			}

			if (String.IsNullOrEmpty(strTemp[2]))
			{
				bUseNextPage 														= false;
			} else 
			{
				bUseNextPage 														= true;
				FriendListNextPage													= JSON.Parse(strTemp[2]);
			}
            
			
			int nResult																= int.Parse(strTemp[0]);
			if (nResult == 1)
			{
				if (!bUse)
				{
					// 첫 배열 시
					SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Clear();
					SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage			= string.Empty;
				} else if (FriendListNode != null)
				{
					if (FriendListNode.Count > 0)
					{
						// 첫 배열 이후
						if (SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Count == 0)
						{
							SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Clear();
						} else if (FriendListNode.Count < 49)
						{
							if (SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage.Equals(string.Empty))
							{
								SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Clear();
							}
						} else
						{
							SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Clear();
						}
						
						for (int iFacebookFriendCount=0; iFacebookFriendCount < FriendListNode.Count; iFacebookFriendCount++)
						{
							CFileManger.mcd_FacebookUserInfo cFacebookInfo		= new CFileManger.mcd_FacebookUserInfo();
							cFacebookInfo.strNick_Name							= FriendListNode [iFacebookFriendCount] ["name" ];
							cFacebookInfo.strFBUser_Key							= FriendListNode [iFacebookFriendCount] ["id" ];
							cFacebookInfo.strProfile_URL						= FriendListNode [iFacebookFriendCount] ["picture"] ["data"] ["url"];
							cFacebookInfo.iPossible_RequestInvite				= 0;
							
							SingletonNotCreate<CFileManger>.Instance.ListFacebookTagFriendInfo.Add(cFacebookInfo);
						}
						
						SingletonNotCreate<CFileManger>.Instance.SaveTagFreindInfoFile();
					}
					
					
					if (!bUseNextPage)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage = string.Empty;
					} else if (FriendListNextPage != null)
					{
						if (FriendListNextPage["next"] != null)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage = FriendListNextPage ["cursors"] ["after"];
						} else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage = string.Empty;
						}
					} else
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage = string.Empty;
					}
				}
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 						= false;
			} else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage		= string.Empty;
				ShowOfflinePop(emFailedConnectPopup.GetFacebookTagBuddy);
			}
		} catch(System.Exception e)
		{
			Debug.Log("Exception e = "+e.ToString());
			SingletonNotCreate<CMainSceneManager>.Instance.m_strTagFriendNextPage			= string.Empty;
			ShowOfflinePop(emFailedConnectPopup.GetFacebookTagBuddy);
		}
	}
	
	public IEnumerator getBuddyForFacebookNotGame()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak						= true;
		curActivity.Call(JNICall_U_GetBuddyForFacebook, SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage);
		yield return 0;
	}
	
	void OnGetBuddyForFacebookNotGame(string fbdata)
	{
		string str;
		
		if(!SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		}
		
		if(fbdata == null) {
			str = "Success OnGetBuddyForFacebookNotGame Response  :\nResult Error";
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck 		= false;
			} else {
				ShowOfflinePop(emFailedConnectPopup.GetFacebookBuddyNotGame);
			}
		} else {
			str 														= "Success OnGetBuddyForFacebookNotGame Response  :\n"+ fbdata;
			JSONNode Node 												= JSONNode.Parse(fbdata);
			
			JSONNode FriendListNode 									= null;
			JSONNode FriendListNextPage 								= null;
			bool bUse 													= true;
			bool bUseNextPage 											= true;
			if (Node ["data"] != null)
			{
				FriendListNode		 									= Node ["data"];
				if (FriendListNode.ToString().Length < 10) 	bUse 		= false;
				else bUse 												= true;
			} else bUse 												= false;
			
			if (Node["paging"] != null)
			{
				bUseNextPage 											= true;
				FriendListNextPage 										= Node ["paging"];				
			}
			else{				bUseNextPage 											= false;				}
			
			if (!bUse)
			{
				SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
				SingletonNotCreate<CLoginGlobal>.Instance.m_UnplayedFacebookProfileList.Clear();
				SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
			} else if (FriendListNode != null) 
			{	
				if (FriendListNode.Count > 0)
				{
					// 첫 배열 이후
					if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count == 0)
					{
						SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
						SingletonNotCreate<CLoginGlobal>.Instance.m_UnplayedFacebookProfileList.Clear();
					} else if (FriendListNode.Count < 49)
					{
						if (SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage.Equals(string.Empty))
						{
							SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
							SingletonNotCreate<CLoginGlobal>.Instance.m_UnplayedFacebookProfileList.Clear();
						}
					} else
					{
						SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
						SingletonNotCreate<CLoginGlobal>.Instance.m_UnplayedFacebookProfileList.Clear();
					}
					
					for (int iFacebookFriendCount=0; iFacebookFriendCount < FriendListNode.Count; iFacebookFriendCount++)
					{
						CFileManger.mcd_FacebookUserInfo cFacebookInfo		= new CFileManger.mcd_FacebookUserInfo();
						cFacebookInfo.strNick_Name							= FriendListNode [iFacebookFriendCount] ["name" ];
						cFacebookInfo.strFBUser_Key							= FriendListNode [iFacebookFriendCount] ["id" ];
						cFacebookInfo.strChannel_ID							= FriendListNode [iFacebookFriendCount] ["id" ];
						
						cFacebookInfo.strProfile_URL						= FriendListNode [iFacebookFriendCount] ["picture"] ["data"] ["url"];
						cFacebookInfo.iPossible_RequestInvite				= 0;
						
						SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Add(cFacebookInfo);
					}
					
					SingletonNotCreate<CFileManger>.Instance.SaveUnPlayedFreindInfoFile();
				}
				
				
				if (!bUseNextPage)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
				} else if (FriendListNextPage != null)
				{
					if (FriendListNextPage["next"] != null)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = FriendListNextPage ["cursors"] ["after"];
					} else
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
					}
				} else
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
				}
			}
			
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 				= false;
			if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
			
		}
	}
	
	public void Call_J_O_ComplatedGetBuddyForFacebook(string strIndexAndUserKey) 
	{
		if(!SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick) 
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		}
		
		try
		{
			string[] strTemp														= null;
			JSONNode FriendListNode													= null;
			JSONNode FriendListNextPage												= null;
			bool bUse																= true;
			bool bUseNextPage														= true;
			strTemp																	= strIndexAndUserKey.Split('\n');
			
			if (strTemp[1].Length < 10)
			{
				bUse 																= false;
			} else 
			{
				bUse 																= true;
				FriendListNode														= JSON.Parse(strTemp[1]);
			}
			
			if (String.IsNullOrEmpty(strTemp[2]))
			{
				bUseNextPage 														= false;
			} else 
			{
				bUseNextPage 														= true;
				FriendListNextPage													= JSON.Parse(strTemp[2]);
			}
			
			
			int nResult																= int.Parse(strTemp[0]);
			if (nResult == 1)
			{
				if (!bUse)
				{
					// 첫 배열 시
					SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
					SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage 		= string.Empty;
				} else if (FriendListNode != null)
				{
					if (FriendListNode.Count > 0)
					{
						// 첫 배열 이후
						if (SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Count == 0)
						{
							SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
						} else if (FriendListNode.Count < 49)
						{
							if (SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage.Equals(string.Empty))
							{
								SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
							}
						} else
						{
							SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Clear();
						}
						
						for (int iFacebookFriendCount=0; iFacebookFriendCount < FriendListNode.Count; iFacebookFriendCount++)
						{
							CFileManger.mcd_FacebookUserInfo cFacebookInfo		= new CFileManger.mcd_FacebookUserInfo();
							cFacebookInfo.strNick_Name							= FriendListNode [iFacebookFriendCount] ["name" ];
							cFacebookInfo.strFBUser_Key							= FriendListNode [iFacebookFriendCount] ["id" ];
							cFacebookInfo.strChannel_ID							= FriendListNode [iFacebookFriendCount] ["id" ];
							string strCheckID = cFacebookInfo.strFBUser_Key;
							
							cFacebookInfo.strProfile_URL						= FriendListNode [iFacebookFriendCount] ["picture"] ["data"] ["url"];
							cFacebookInfo.iPossible_RequestInvite				= 0;
							
							SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo.Add(cFacebookInfo);

						}
						
						SingletonNotCreate<CFileManger>.Instance.SaveUnPlayedFreindInfoFile();
					}
					
					
					if (!bUseNextPage)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
					} else if (FriendListNextPage != null)
					{
						if (FriendListNextPage["next"] != null)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = FriendListNextPage ["cursors"] ["after"];
						} else
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
						}
					} else
					{
						SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage = string.Empty;
					}
				}
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 						= false;
			} else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage		= string.Empty;
				
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck 		= false;
				}
			}
			
		} catch(System.Exception e)
		{
			Debug.Log("Exception e = "+e.ToString());
			SingletonNotCreate<CMainSceneManager>.Instance.m_strFriendNextPage			= string.Empty;
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bButtonNetworkCheck 		= false;
			}
		}
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count > 0)
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.RemoveAt(0);
		
	}
	
	#region push
	
	void OnGetUsePushNotification(NMResult result,bool use) 
	{
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess()) 
		{
		} 
		else 
		{
			
		}
	}
	
	void OnSetUsePushNotification(NMResult result) {
		Debug.Log("[Callback] OnSetUsePushNotification : " + result);
		StatusManager.Instance.LastResult = result;
		
		if(result.IsSuccess()){
			Debug.Log("SetUsePushNotification OK.");
		} else {
			Debug.Log("SetUsePushNotification Failed.");
		}
	}
	#endregion
	
	#endregion
	#region Facebook Feed
	void OnPostPhoto(NMResult result) {
		StatusManager.Instance.LastResult = result;
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		if(result.IsSuccess()) 
		{
			Singleton<CSnapShotNotice>.Instance.OpenNoticeShare();
			
			#region  "Log - OpengraphSendInfo"
			
			CLogFileManager.mcd_OpengraphSendInfo cSendInfo 	= new CLogFileManager.mcd_OpengraphSendInfo();
			cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			cSendInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			cSendInfo.iLogin_OS					= Singleton<MyInfo>.Instance.myOS;
			cSendInfo.iShareType				= m_nOpenGraphType;
			cSendInfo.iCharacterIdx				= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
			
			int iCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
			cSendInfo.iShareCount				= iCount;
			SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cSendInfo);
			SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
			{
				StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
			}
			#endregion
		}
	}

	
	void OnPostFriendFeedUpdate(NMResult result) 
	{
		StatusManager.Instance.LastResult = result;
		#region Prepare for OpenGraph EpisodeClear
		if(result.IsSuccess()) {
			#region "Log - OpengraphSendInfo"
			
			CLogFileManager.mcd_OpengraphSendInfo cSendInfo 	= new CLogFileManager.mcd_OpengraphSendInfo();
			cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			cSendInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			cSendInfo.iLogin_OS					= Singleton<MyInfo>.Instance.myOS;
			cSendInfo.iShareType				= m_nOpenGraphType;
			int iCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
			cSendInfo.iGetRuby					= 0;//	RubyNum 변동값
			cSendInfo.iGetGold					= 0;//	BrushNum 변동값
			cSendInfo.iGetHeart					= 0;//	HeartNum 변동값
			cSendInfo.iGetCanvasHeart			= 0;
			cSendInfo.iShareCount				= iCount;
			cSendInfo.iCharacterIdx				= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
			SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cSendInfo);
			
			SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();
			
			if (Singleton<MyInfo>.Instance.isOnline)
			{
				if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
				{
					StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
				}
				SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.friendFeed);
				StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
			}

			#endregion
			if (_onCompletePost != null)
			{
				_onCompletePost(true);
				_onCompletePost = null;
			}
		}
		else if(result.Code == 131073)
		{
			if (_onCompletePost != null)
			{
				_onCompletePost(false);
				_onCompletePost = null;
			}
		}
		else 
		{
			m_nFeedRetryCount++;
			if (m_nFeedRetryCount < 5)
			{
				if (_cFriendFeedInfo != null) Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost, _cFriendFeedInfo);
				else Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost);
			}
			else {
				if (_onCompletePost != null)
				{
					_onCompletePost(false);
					_onCompletePost = null;
				}
			}
		}
		#endregion 
	}
	
	
	void OnJSPostFriendFeedUpdate(string fbdata) 
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		m_bReciveFriendFeed = true;
		if(!m_bSuccessFriendFeed)
		{
			m_bSuccessFriendFeed = true;
			
		}
		
		if(fbdata == null) {
			m_nFeedRetryCount++;
			if (m_nFeedRetryCount < 5)
			{
				if (_cFriendFeedInfo != null) Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost, _cFriendFeedInfo);
				else Send_OpenGraphFriendFeed(_strFriendFeedName, _onCompletePost);
			}
			else 
			{
				if (_onCompletePost != null)
				{
					_onCompletePost(false);
					_onCompletePost = null;
				}
			}
		} else {
			m_nFailCount 															= 0;

			#region "Log - OpengraphSendInfo"
			
			CLogFileManager.mcd_OpengraphSendInfo cSendInfo 	= new CLogFileManager.mcd_OpengraphSendInfo();
			cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			cSendInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			cSendInfo.iLogin_OS					= Singleton<MyInfo>.Instance.myOS;
			cSendInfo.iShareType				= m_nOpenGraphType;
			int iCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
			cSendInfo.iGetRuby					= 0;//	RubyNum 변동값
			cSendInfo.iGetGold					= 0;//	BrushNum 변동값
			cSendInfo.iGetHeart					= 0;//	HeartNum 변동값
			cSendInfo.iGetCanvasHeart			= 0;
			cSendInfo.iShareCount				= iCount;
			cSendInfo.iCharacterIdx				= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
			SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cSendInfo);
			
			SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
			{
				StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
			}
			SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.friendFeed);
			StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
			#endregion
			
			if (_onCompletePost != null)
			{
				_onCompletePost(true);
				_onCompletePost = null;
			}
		}
		
		#region Prepare for OpenGraph EpisodeClear
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 		= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 	= false;
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 		= false;//open graph
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 	= false;//open graph		
		
		#endregion 
	}
	
	
	void OnJSPostStatusUpdate(string fbdata) 
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		if(fbdata == null) {
			if(m_nFailCount < 2)
			{
				#region Prepare for OpenGraph EpisodeClear
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;//open graph pre
					Send_OpenGraphNewEpisode(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;//open graph pre
					Send_OpenGraphStageMaxNumber(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;//open graph pre
					Send_OpenGraphStageClear(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;//open graph pre
					Send_OpenGraphStageCleared(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
				}
				#endregion 
			}
			m_nFailCount++;
		} else {
			m_nFailCount = 0;
			JSONNode Node 											= JSONNode.Parse(fbdata);

			if (Node != null)
			{
				if(Node["id"] != null)
				{
					CEncPlayerPreData.SetEncInt("LogOpenGraphSendCount", 1);
					SingletonNotCreate<CLogFileManager>.Instance.LoadOpengraphSendInfoFile();
					
					
					#region "Log - OpengraphSendInfo"
					
					CLogFileManager.mcd_OpengraphSendInfo cSendInfo 	= new CLogFileManager.mcd_OpengraphSendInfo();
					cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					cSendInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					cSendInfo.iLogin_OS					= Singleton<MyInfo>.Instance.myOS;
					cSendInfo.iShareType				= m_nOpenGraphType;
					int iCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
					cSendInfo.iGetRuby					= 0;//	RubyNum 변동값
					cSendInfo.iGetGold					= 0;//	BrushNum 변동값
					cSendInfo.iGetHeart					= 0;//	HeartNum 변동값
					cSendInfo.iGetCanvasHeart			= 0;
					cSendInfo.iShareCount				= iCount;
					cSendInfo.iCharacterIdx				= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
					SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cSendInfo);
					
					SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();
					
					if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
					{
						StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
					}
					#endregion
					
					if(SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
					{
						SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.episodeOpen);
						StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
					}
					
					if(SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
					{
						SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.levelComplete);
						StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
					}
					
					if(SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph)
					{
						SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.episodeComplate);
						StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
					}
				} else 
				{
					if(m_nFailCount < 2)
				{
					#region Prepare for OpenGraph EpisodeClear
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;//open graph pre
						Send_OpenGraphNewEpisode(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;//open graph pre
						Send_OpenGraphStageMaxNumber(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;//open graph pre
						Send_OpenGraphStageClear(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;//open graph pre
						Send_OpenGraphStageCleared(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
					}
					#endregion 
				}
				m_nFailCount++;
				}
			} else 
			{
				if(m_nFailCount < 2)
				{
					#region Prepare for OpenGraph EpisodeClear
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;//open graph pre
						Send_OpenGraphNewEpisode(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;//open graph pre
						Send_OpenGraphStageMaxNumber(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;//open graph pre
						Send_OpenGraphStageClear(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
					}
					
					if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;//open graph pre
						Send_OpenGraphStageCleared(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
					}
					#endregion 
				}
				m_nFailCount++;
			}
		}
		
		#region Prepare for OpenGraph EpisodeClear
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 			= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 		= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 			= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 		= false;//open graph pre
		
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph		= false;//open graph pre
		#endregion 
	}
	
	void OnPostStatusUpdate(NMResult result) 
	{
		StatusManager.Instance.LastResult = result;
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		if(result.IsSuccess()) 
		{
			
			#region Prepare for OpenGraph EpisodeClear
			m_nFailCount = 0;
			
			#region "Log - OpengraphSendInfo"
			
			CEncPlayerPreData.SetEncInt("LogOpenGraphSendCount", 1);
			SingletonNotCreate<CLogFileManager>.Instance.LoadOpengraphSendInfoFile();
			
			CLogFileManager.mcd_OpengraphSendInfo cSendInfo 	= new CLogFileManager.mcd_OpengraphSendInfo();
			cSendInfo.strNow_Time				= SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
			cSendInfo.strLanguage_Code			= CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD,Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
			cSendInfo.iLogin_OS					= Singleton<MyInfo>.Instance.myOS;
			cSendInfo.iShareType				= m_nOpenGraphType;
			int iCount = CEncPlayerPreData.GetEncInt("LogOpenGraphSendCount", 1);
			cSendInfo.iGetRuby					= 0;//	RubyNum 변동값
			cSendInfo.iGetGold					= 0;//	BrushNum 변동값
			cSendInfo.iGetHeart					= 0;//	HeartNum 변동값
			cSendInfo.iGetCanvasHeart			= 0;
			cSendInfo.iShareCount				= iCount;
			cSendInfo.iCharacterIdx				= SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
			
			SingletonNotCreate<CLogFileManager>.Instance.listOpengraphSendInfo.Add(cSendInfo);
			
			SingletonNotCreate<CLogFileManager>.Instance.SaveOpengraphSendInfoFile();
			
			if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
			{
				StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenGraphAllInfo());
			}
			#endregion
			
			if(SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
			{
				SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.episodeOpen);
				StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
			}
			
			if(SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
			{
				SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.levelComplete);
				StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
			}
			
			if(SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph)
			{
				SingletonNotCreate<CFileManger>.Instance.AddListSNS(emSNSLogType.episodeComplate);
				StartCoroutine(Singleton<CDataManager>.Instance.SendSNSInfoToSever(false));
			}
			
			
			#endregion 
		}
		else 
		{
			#region Prepare for OpenGraph EpisodeClear
			if(m_nFailCount < 2)
			{
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph = false;//open graph pre
					Send_OpenGraphNewEpisode(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph = false;//open graph pre
					Send_OpenGraphStageMaxNumber(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_strNumber);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph = false;//open graph pre
					Send_OpenGraphStageClear(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
				}
				
				if ( SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph = false;//open graph pre
					Send_OpenGraphStageCleared(SingletonNotCreate<CLoginWrapper>.Instance.m_strStage, SingletonNotCreate<CLoginWrapper>.Instance.m_nScore);
				}
			}
			m_nFailCount++;
			#endregion 
		}
		
		#region Prepare for OpenGraph EpisodeClear
        SingletonNotCreate<CLoginWrapper>.Instance.m_bNewEpisodeOpenGraph 			= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageMaxNumberOpenGraph 		= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearOpenGraph 			= false;//open graph pre
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageClearedOpenGraph 		= false;//open graph pre
		
        SingletonNotCreate<CLoginWrapper>.Instance.m_bStageEpisodesClearGraph		= false;//open graph pre
		#endregion 
	}

	void OnShowGameReviewView(NMUiViewState viewState) {
		switch (viewState)
		{
			case NMUiViewState.PREPARED:
		        break;
		    case NMUiViewState.OPENED:
				break;
			case NMUiViewState.FAILED:
			    break;
			case NMUiViewState.CLOSED:
			    break;
			case NMUiViewState.REWARDED:
				SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress 						+= UnityEngine.Random.Range(1,3);
				SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
				break;
		}
		
		SingletonNotCreate<CMainSceneManager>.Instance.m_bDontTouchEpisodePopup 	= false;
	}
	
	void OnShowCustomerSupportView(NMUiViewState viewState)
	{
		switch (viewState)
		{
			case NMUiViewState.PREPARED:
		        return;
		    case NMUiViewState.OPENED:
				return;
			case NMUiViewState.FAILED:
			    break;
			case NMUiViewState.CLOSED:
			    break;
			case NMUiViewState.REWARDED:
				break;
		}	
	}

	
	void OnShowNoticeView(NMUiViewState viewState)
	{
		switch (viewState)
		{
			case NMUiViewState.PREPARED:
		        return;
		    case NMUiViewState.OPENED:
				return;
			case NMUiViewState.FAILED:
			    break;
			case NMUiViewState.CLOSED:
			    break;
			case NMUiViewState.REWARDED:
				break;
		}
	}
	void OnShowPromotionView(NMUiViewState viewState)
	{
		switch (viewState)
		{
			case NMUiViewState.PREPARED:
		        return;
		    case NMUiViewState.OPENED:
				return;
			case NMUiViewState.FAILED:
			    break;
			case NMUiViewState.CLOSED:
			    break;
			case NMUiViewState.REWARDED:
				break;
		}
	}
	
	void OnSendPushNotification(NMResult result) 
	{
		StatusManager.Instance.LastResult = result;
		if(result.IsSuccess()){
		}else {
		}
	}
	#endregion
	
	#endregion
	
	public void ShowOfflinePop(emFailedConnectPopup mType)
	{
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 		= true;
		Singleton<CDataManager>.Instance.OffLineLogin();
	}
	
	void UnSet_AllLocalPush()
	{
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(4, CLocalizeManager.GetLocalizeText("ID_LocalPush_LifeFull"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(0, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicBrush"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(1, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicHammerInBox"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(2, CLocalizeManager.GetLocalizeText("ID_LocalPush_HoldItem"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(6, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(7, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(8, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
		
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
		
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
		
		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(12, CLocalizeManager.GetLocalizeText("ID_LocalPush_CollectSave"));

		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(13, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicHammerInBox"));

		SingletonNotCreate<CLoginManager>.Instance.UnSet_LocalPush(5, CLocalizeManager.GetLocalizeText("ID_LocalPush_CraftedKey"));
    }
	
	void All_UnSetLocalPush()
	{
		#region  Rescue
		UnSet_LocalPush(6, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
		UnSet_LocalPush(7, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
		UnSet_LocalPush(8, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
		#endregion
		
		#region  Edu Map
		UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
		#endregion
		
		#region  Craft&Edit
		UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
		UnSet_LocalPush(11, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
		#endregion
	}
	
	public void Set_PushOnOff(bool bOn)
	{
		if(bOn)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
			SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();
		} else
		{
			UnSet_AllLocalPush();
		}
		
		if(Singleton<MyInfo>.Instance.isOnline)
		{
			NMPush.SetUsePushNotification(bOn, OnSetUsePushNotification);
		}
	}

	#region app setup
	public void Show_ExitPopup()
	{
		#if UNITY_ANDROID
		curActivity.Call(JNICall_U_ShowExitPopup);
		#endif
	}
	
	public void Set_LocalPush(int nPushID, long lTime, string strMSG)
	{
		curActivity.Call(JNICall_U_SetLocalPush, nPushID.ToString(), lTime.ToString(), strMSG);
	}
	
	public void UnSet_LocalPush(int nPushID, string strMSG)
	{
		curActivity.Call(JNICall_U_UnSetLocalPush, nPushID.ToString(), strMSG);
	}

	
	
	public void Show_NetWorkMessageBox(Map_Define.emMessagePopupType mType, string sMsg)
	{
		if (mType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_Noitce ||
			mType == Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline
			)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUpdate(mType, sMsg, null);
		}else{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(mType, sMsg, null);
		}
	}
	#endregion
	
	public void Get_RegistrationID()
	{
		curActivity.Call(JNICall_U_GetRegistrationID);	
	}
	
	public void Call_J_O_ComplatedGetRegistrationID(string strID)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.m_strRegistrationID			= strID;
	}
	
	
	public void Get_PinID()
	{
		
	}
	
	void OnSendMessage(string fbdata)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Control_PopupNone(false);
		if(fbdata == null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		}
		else
		{
			JSONNode Node	= JSONNode.Parse(fbdata);
			if(Node["error_code"] == null)
			{
				string ReturnValue	= Node["request"];
				
				if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendTicketToSever(m_strUserFacebookKey, m_nEpisodeIndex, m_strMessageUserKey));
				} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, false));
				} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, false));
				} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_RequestLives)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, true));
				}else 
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendInviteToSever(m_strMessageUserNickName));
				}
			} else 
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
		}
		isComplatedSendMessageForFacebook = true;
	}
	
	void OnRequestSendMessage(FBResult fbResult)
	{
		if (fbResult.Error == null)
		{
			if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendTicketToSever(m_strUserFacebookKey, m_nEpisodeIndex, m_strMessageUserKey));
			} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, false));
			} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, false));
			} else if(m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_RequestLives)
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendHeartToSever(m_strUserFacebookKey, m_strMessageUserKey, true));
			}else 
			{
				StartCoroutine(Singleton<CDataManager>.Instance.SendInviteToSever(m_strMessageUserNickName));
			}
		}
		isComplatedSendMessageForFacebook = true;
	}

	bool isComplatedSendMessageForFacebook = false;
	bool isFirstCall_J_O_ComplatedSendMessageForFacebook = false;
	
	public IEnumerator SendMessageForFacebook(string strID, string strMSG,bool bInvite)
	{
		isComplatedSendMessageForFacebook = false;
		isFirstCall_J_O_ComplatedSendMessageForFacebook = false;
		
		int nReceiveCount = 0;
		string strInvite = "NO"; 
		if(bInvite) {
			string[] Reciver = strID.Split(new char[] {','});
			if(Reciver != null ){
				nReceiveCount = Reciver.Length;
			}
			strInvite = "YES";
		}
		curActivity.Call(JNICall_U_SendMessageForFacebook, strID, strMSG,"NO",nReceiveCount.ToString(),strInvite );
		
		while (isComplatedSendMessageForFacebook == false)
		{
			yield return 0;
		}
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
	}

	public IEnumerator SendMessageForFacebook(string strID,string strDBKey, string strNickName, int nEpiIndex, string strMSG, Map_Define.emPopupFriendType mFriendType, GameObject mParentObj, bool sendAll)
	{
		string strSendAll 	= string.Empty;
		if(sendAll) strSendAll = "ALL";
		else strSendAll = "NO";
		m_FriendType = mFriendType;
		m_ParentObj  = mParentObj;
		
		isComplatedSendMessageForFacebook = false;
		isFirstCall_J_O_ComplatedSendMessageForFacebook = false;
		curActivity.Call(JNICall_U_SendMessageForFacebook, strID, strMSG,strSendAll);
		
		m_strUserFacebookKey = strID;
		m_strMessageUserKey = strDBKey;
		m_strMessageUserNickName = strNickName;
		m_nEpisodeIndex = nEpiIndex;
		
		while (isComplatedSendMessageForFacebook == false)
		{
			yield return 0;
		}
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
		
	}
	
	public void Call_J_O_ComplatedSendMessageForFacebook(string strIndexAndUserKey) 
	{
		string[] strTemp													= strIndexAndUserKey.Split('/');
		int nResult															= int.Parse(strTemp [0]);
		string strUserKey													= strTemp [1];
		
		try 
		{
			if (nResult == 1)
			{
				if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_AskFriend)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_ListSendNMFacebookProfile, emItemCode.Request_Ticket));
				} else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_ListSendNMFacebookProfile, emItemCode.Goods_Heart));
				} else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_SendLives)
				{
					if(SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo != null) SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupUserInfo.GetComponent<CPopupUserInfoManager>().Click_CloseButton();
					
					StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_ListSendNMFacebookProfile, emItemCode.Goods_Heart));
				} else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_RequestLives)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendMessageToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_ListSendNMFacebookProfile, emItemCode.Request_Heart));
				} else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastScore)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_SendNMFacebookProfile, emRewardType.BoastScore));
				}  else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_SendNMFacebookProfile, emRewardType.BoastLevel));
				} else if(SingletonNotCreate<CLoginGlobal>.Instance.m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_BoastEpisode)
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendRewardRequestToServer(SingletonNotCreate<CLoginGlobal>.Instance.m_SendNMFacebookProfile, emRewardType.BoastEpisode));
				} else 
				{
					StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoInviteToServer(strUserKey));
				}
			} else if(nResult == 2)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			} else if(nResult == -1) {
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FacebookNetworkTimeOut);
			}else {
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
			
		} catch (Exception e)
		{
			Debug.Log("Exception e = "+e.ToString());
		}
		
		isComplatedSendMessageForFacebook = true;
	}
	
	#region "Save Screen Shot"
	
	CLoginWrapper.OnClickSaveScreenShot OnClickSaveScreenShotListener	= null;
	public void SaveImgFileIOS(string path, CLoginWrapper.OnClickSaveScreenShot callback)
	{
		//pass
		OnClickSaveScreenShotListener									= callback;
	}
	
	public void Call_J_O_ComplatedSaveScreenShot(string strResult)
	{
		if (strResult.Equals("1"))
		{
			if (OnClickSaveScreenShotListener != null) OnClickSaveScreenShotListener(true);
		} else 
		{
			if (OnClickSaveScreenShotListener != null) OnClickSaveScreenShotListener(false);
		}
	}
	
	public void DelDocImgFileIOS()
	{
		//pass
	}
	#endregion

	public void Call_J_O_ShowErrorBoxInGameCenter()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_DontLoginGameCenter);
	}
	
	public void Call_J_O_GetBH264Check(string strResult)
	{
		if (strResult.Equals("1"))
		{
			m_bH264Check 										= true;
		} else
		{
			m_bH264Check 										= false;
		}
	}
	
	public void Call_J_O_GetTotalRam(string strResult)
	{
		if (String.IsNullOrEmpty(strResult))
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_nTotalRam	= 0;
		} else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_nTotalRam	= int.Parse(strResult);
		}
	}
	
	bool _bFirstFBLogin													= false;
	double _dCheckLoginTime												= 0.0f;
	
	// For InGame
	public IEnumerator LoginInGameCoutinue()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		
		SingletonNotCreate<CGameManager>.Instance.isResultFacebook			= false;
		
		SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin				= false;
		_bFirstFBLogin														= false;
		
		SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick 			= true;
		SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin 			= true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
			
		SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue 	= true;
		SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
		
		isUserCancel = false;
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNData());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		yield return StartCoroutine(InitDraveLio());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(!Singleton<MyInfo>.Instance.isOnline)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			yield break ;
		}
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP == true)
		{ 
			yield return StartCoroutine(CorInit_IAP());
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		
		m_bfbloginstart = true;
		yield return StartCoroutine(LoginFacebook());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		while(isInGameLoginOk == false)
		{
			if(!Singleton<MyInfo>.Instance.isOnline)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				yield break ;
			}
			yield return 0;
		}
		
		if (isUserCancel)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
			yield break ;
		}
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
		
		yield return new WaitForSeconds(1.0f);
		
		if (_bFirstFBLogin)
		{
			if(Application.loadedLevelName.Equals("MapScene"))
			{
				if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
                    {
						if (SingletonNotCreate<CGameUITopManager>.Instance != null) SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
                    }
				} else
				{
					if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady == null)
					{
						if (SingletonNotCreate<CGameUITopManager>.Instance != null) SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
					}
				}
			}
			
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyItem();
		
			SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = true;
			SingletonNotCreate<CGameManager>.Instance.ContinueGame();
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
		} else
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
			SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue = false;
			StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SignOut("0", false));
			SingletonNotCreate<CLoginWrapper>.Instance.m_bDraveLioInitOk = true;
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_NotContinueFB, string.Empty, (Map_Define.emMessagePopupType mPopupType, int nResult)=>
					{
						return ;
					}
				);
		}
		
		
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
	}
	
	IEnumerator CorFbFirstLoginCheck(NMResult resultNM, List<NMChannelConnectOption> ChannelConnectOptionList)
	{
		string strSDK													= "3";

		string postData													= "type=1003&fb=" + StatusManager.Instance.FacebookID + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&sdk=" + strSDK + "&os=" + Singleton<MyInfo>.Instance.myOS;
		
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(Singleton<CDataManager>.Instance.SelecedUrlGameSever(), postData, (SimpleJSON.JSONNode jsonData, emWWWResult result) =>
			{
				if(result == emWWWResult.emWWWResult_OK)
				{
					if(jsonData["result"].AsInt == 0)
					{
						_bFirstFBLogin														= true;
						SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
						if (!isInGameLoginOk) StartCoroutine(Singleton<CDataManager>.Instance.GetUserInfoToGameSever(StatusManager.Instance.PlayerID, m_strId, m_strFBId));
					} else
					{
						isInGameLoginOk 													= true;
						_bFirstFBLogin														= false;
					}
				} else
				{
					isInGameLoginOk															= true;
					_bFirstFBLogin															= false;
					
					StopAllCoroutines();
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, (Map_Define.emMessagePopupType mPopupType, int nResult)=>
						{
							if(nResult == 1)
							{
								StartCoroutine(CorFbFirstLoginCheck(resultNM, ChannelConnectOptionList));
							}
						});
				}
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 							= false;
			}));
	}
	
	public IEnumerator CorStartLoginNew()
	{
		SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue	= false;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
		Singleton<MyInfo>.Instance.isOnline 						        = true;
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNData());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(!Singleton<MyInfo>.Instance.isOnline)
		{
			ShowOfflinePop(emFailedConnectPopup.CDN);
			yield break ;
		}
		
		yield return StartCoroutine(CorAccessXLSCheck());
		
		StartCoroutine(CorStartAssetCheck());
		
		#if UNITY_ANDROID
		//푸쉬끄기
		SingletonNotCreate<CMainSceneManager>.Instance.UnSet_LocalPush(true);
		//네트마블연결
		yield return StartCoroutine(InitDraveLio());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());

		StartCoroutine(CorStartInitInapp());
		
		
		while(SingletonNotCreate<CTitleManager>.Instance == null || 
			SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
		{
			yield return 0;	
		}
		yield return StartCoroutine(LoginFacebook());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
		#endif
	}
	
	IEnumerator CorStartInitInapp()
	{
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP)
		{
			CMethod.FunctionBool callback = null;
			callback =
				(bool bRseult) =>
			{
				if(bRseult == true) 
				{
					
				} else
				{
					Singleton<CDataManager>.Instance.OffLineLogin();
				}
			}
			;
			yield return StartCoroutine(CorInit_IAP(callback));
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		yield return 0;	
	}
	
	IEnumerator CorAccessXLSCheck()
	{
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			SingletonNotCreate<CFileManger>.Instance.LoadXLSBundleFile();
			if (SingletonNotCreate<CFileManger>.Instance.xlsBundle == null) yield break ;
			if(SingletonNotCreate<CFileManger>.Instance.xlsBundle.iXLSBundleVer > 0)
			{
				bool bResult = false;
				yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSBundle((int result)=>
						{
							if (result == 1)
							{
							AccessXLS.Create();
							bResult = true;
							}
						}));
				
				if (bResult == false)
				{
					yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
						{
							if (result == 1)
							{
							AccessXLS.Create();
							}
						}));
				}
			} else
			{
				yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
						{
							if (result == 1)
							{
							AccessXLS.Create();
							}
						}));
			}
		}
		else
		{
			yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.CheckXLSResourceBundle((int result)=>
					{
						if (result == 1)
						{
						AccessXLS.Create();
						}
					}));
		}
	}
	
	public bool m_bWaitAsset = false;
	
	public void Set_AssetFaiied()
	{
		m_bWaitAsset = false;
		SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage						= 0;
	}
	
	IEnumerator CorStartAssetCheck()
	{
		int nLanguage														= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAssetBundle)
		{
			
			if(CEncPlayerPreData.GetEncString("FirstGameStart", "0").Equals("0"))
				{
					CEncPlayerPreData.SetEncString("FirstGameStart", "1");
					if(Singleton<MyInfo>.Instance.isOnline)
					{
						
						// Locale 대비
						SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage						= CUtil.GetLocalIndex(SingletonNotCreate<CLocaleManager>.Instance.m_strLanguageCode);
						 
						#region "Find AssetBundleInfoFile"
						CFileManger.mcd_AssetBundle languageBundle										= SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage);
														
						if(languageBundle != null && languageBundle.iActive == 0)
						{
							SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage = 0;
						}
						#endregion
						
						nLanguage														= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
						// Locale 대비
						
						while(SingletonNotCreate<CTitleManager>.Instance == null || 
							SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
						{
							yield return 0;	
						}
						
						CFileManger.mcd_AssetBundle language = SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
						
						if (language == null)
						{
							CEncPlayerPreData.SetEncString("FirstGameStart", "1");
						}
						else if (language.iDownLoad == 0 || language.iFontVer > 0)
						{
							//선다운체크
							m_bWaitAsset = true;
							// 처음이거나 폰트가 있으면 다시 다운받게 처리
							yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.FirstCheckLanguagePack(nLanguage));
							while(m_bWaitAsset)
							{
								yield return 0;
							}
							//	만약 파일 다운을 중단했다면
							m_bWaitAsset = false;
							nLanguage														= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
							
							SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
							SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);
							yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
							Singleton<MyInfo>.Instance.DelEventImage();
							
							if(!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene)
								&& Application.loadedLevelName.Equals("MapScene")
								&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							{
								SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopupLanguage();
								SingletonNotCreate<CMapUIManager>.Instance.OnChangeLanguage();
								
								if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0 && SingletonNotCreate<CMapUIManager>.Instance != null)
								{
									SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
								}
								SingletonNotCreate<CMainSceneManager>.Instance.m_bSelectLanguage = true;
								
                                // 만약 업뎃이 되었을 경우.....
								SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
							}
						}
						else
						{
							
							//선다운체크
							m_bWaitAsset = true;
							yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.FirstCheckLanguagePack(nLanguage));
							while(m_bWaitAsset)
							{
								yield return 0;
							}
							//	만약 파일 다운을 중단했다면
							m_bWaitAsset = false;
							nLanguage														= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;
							
							SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
							SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);
							yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
							Singleton<MyInfo>.Instance.DelEventImage();
							
							if(!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene)
								&& Application.loadedLevelName.Equals("MapScene")
								&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
							{
								#if UNITY_ANDROID
								SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopupLanguage();
								SingletonNotCreate<CMapUIManager>.Instance.OnChangeLanguage();
								
								if (SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount > 0 && SingletonNotCreate<CMapUIManager>.Instance != null)
								{
									SingletonNotCreate<CMapUIManager>.Instance.Check_MailCount();
								}
								SingletonNotCreate<CMainSceneManager>.Instance.m_bSelectLanguage = true;
								#endif
								
								// 만약 업뎃이 되었을 경우.....
								SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
							}
						}
					} else 
					{
						CEncPlayerPreData.SetEncString("FirstGameStart", "1");
					}
				}
				else
				{
					#region "Find AssetBundleInfoFile"
					CFileManger.mcd_AssetBundle bundle								= SingletonNotCreate<CFileManger>.Instance.FindAssetBundle(nLanguage);
					if (bundle == null) yield break ;
					
					if( bundle.iFontVer > 0 ||
						bundle.iStringVer > 0 ||
						bundle.iImageVer > 0 ||
						bundle.iTitleVer > 0 )
					{
						int nPrevLanIndex											= SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex;
						SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevLanguageIndex = nLanguage;
						
						yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.scrLoadBundlesScene.CheckResourcePatch(nLanguage));
						
						SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
						SingletonNotCreate<CLocaleManager>.Instance.Set_Locale(nLanguage);
						yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
						
						while(SingletonNotCreate<CTitleManager>.Instance == null || 
							SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
						{
							yield return 0;	
						}
						if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
						
						if(Application.loadedLevelName.Equals("MapScene")
								&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
						{
							SingletonNotCreate<CMapUIManager>.Instance.OnChangeLanguage();
						}
						#endregion
					}
					else
					{
						yield return StartCoroutine(SingletonNotCreate<BundleData>.Instance.gameObject.GetComponent<LoadBundlesScene>().CheckResourcePatch(nLanguage));
						
						SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupLanguage(nLanguage);
						yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize());
						
						if(Application.loadedLevelName.Equals("MapScene")
								&& SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
						{
							SingletonNotCreate<CMapUIManager>.Instance.OnChangeLanguage();
						}
						
						if(SingletonNotCreate<CTitleManager>.Instance != null) SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(false);
					}
				}
			
		}
	}

	public IEnumerator CorInit_IAP(CMethod.FunctionBool callback)
	{
		if(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP) yield break ;
		
		SingletonNotCreate<InappManager>.Instance.Create_IAP(callback);
		
		float timeOut 														= CWWWManager.fMaxTimeOut;
		float currectTime													= 0.0f;
		while(SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP == false)
		{
			yield return 0;
			
			currectTime 													+= Time.deltaTime;
			if (currectTime > timeOut)
			{
				if (callback!= null) callback(false);
				break;
			}
		}
	}
	
	IEnumerator loginOk()
	{
		while(SingletonNotCreate<CTitleManager>.Instance == null || 
			SingletonNotCreate<CTitleManager>.Instance.m_bCreated == false)
		{
			yield return 0;	
		}
		
		SingletonNotCreate<CTitleManager>.Instance.ShowButton(0);
		SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);

		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(GetUserInfoFacebook());
			
			if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
				StartCoroutine(getBuddyForFacebook());
				
				SingletonNotCreate<CMainSceneManager>.Instance.m_bInviteRandom = true;
				SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
				StartCoroutine(getBuddyForFacebookNotGame());

			}
		}
		
		yield return StartCoroutine(CorSycData());
	}
	
	IEnumerator CorWaitCheckListZero()
	{
		while(true)
		{
			if (SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Count <= 0) break ;
			yield return new WaitForSeconds(0.1f);
		}
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
	}
	
	IEnumerator CorSycData()
	{
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
			SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin	= false;
		}
		SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie	= false;
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
		StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.setUserInitToGameSever());
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.5f);
		}
		
		yield return StartCoroutine(CorWaitCheckListZero());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.isType54DataChocie)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.setUserInitToGameSever());
		}
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.7f);
		}
		yield return StartCoroutine(CorWaitCheckListZero());
		
		
		if (!SingletonNotCreate<CLoginWrapper>.Instance.isSkipSycDataWhenDownData)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(Singleton<CDataManager>.Instance.SendStoreDataToSever(true));
			
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(Singleton<CDataManager>.Instance.SendGameDataToSever(true));
			
			if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
			{
				SingletonNotCreate<CTitleManager>.Instance.Set_Loading(0.8f);
			}
			
			yield return StartCoroutine(CorWaitCheckListZero());
		}
		
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_nStoryIndex >= 1)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(Singleton<CDataManager>.Instance.setStoryDownload(true));
		}
		
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(true);
		}
		
		if (PlayerPrefs.GetInt("FirstStageDownload") < SingletonNotCreate<CFileManger>.Instance._ReceiveVersion)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(Singleton<CDataManager>.Instance.SetStageDownload());
		}
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
			StartCoroutine(Singleton<CDataManager>.Instance.setFacebookFriendToGameSever());
		}
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false && 
			Singleton<MyGameInfo>.Instance.m_bWebViewShow)
		{
			StartCoroutine(CorNSPopup());
		} 
		
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Add(false);
		StartCoroutine(Singleton<CDataManager>.Instance.setStageMapToGameSever());
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
		} else {
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}
		yield return StartCoroutine(CorWaitCheckListZero());
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == false)
		{
			SingletonNotCreate<CTitleManager>.Instance.Set_Loading(1.0f);
			yield return new WaitForSeconds(0.1f);
			SingletonNotCreate<CTitleManager>.Instance.Show_Loading(false);
			SingletonNotCreate<CTitleManager>.Instance.Show_ScreenTouch();
		}
	}
	
	public void LoginInGame(bool isFbButtonClick)
	{
		StartCoroutine(CorLoginInGame(isFbButtonClick));
	}
	
	public IEnumerator CorLoginInGame(bool isFbButtonClick)
	{
		if (isFbButtonClick == true) 
		{
			yield return new WaitForSeconds(0.1f);
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		}
		
		isInGameLoginOk 													= false;
		SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick 			= isFbButtonClick;
		SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin 			= true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak 					= false;
		isUserCancel 														= false;
		
		yield return StartCoroutine(Singleton<CDataManager>.Instance.GetCDNData());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		yield return StartCoroutine(InitDraveLio());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		if(!Singleton<MyInfo>.Instance.isOnline)
		{
			if (isFbButtonClick == true) SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			yield break ;
		}
		
		if (isFbButtonClick == false) 
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
		}
		
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bOnINAPP == true)
		{ 
			yield return StartCoroutine(CorInit_IAP());
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		}

		if (isFbButtonClick == true) m_bfbloginstart = true;
		
		yield return StartCoroutine(LoginFacebook());
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		while(isInGameLoginOk == false)
		{
			if(!Singleton<MyInfo>.Instance.isOnline)
			{
				if (isFbButtonClick == true) 
				{
					SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin = false;
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
				}
				yield break ;
			}
			yield return 0;
		}
		
		if (isUserCancel)
		{
			if(SingletonNotCreate<CLoginWrapper>.Instance.IsFbButtonClick)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
			}
			yield break ;
		}
		
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforLoginChFB, StatusManager.Instance.FacebookID);
		
		yield return new WaitForSeconds(1.0f);
		
		yield return StartCoroutine(loginOkInGame());
		yield return 0;
	}
	
	public IEnumerator loginOkInGame()
	{
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk) 
		{
			SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin 				= true;
			SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinueOk = false;
			
		}
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			yield return StartCoroutine(GetUserInfoFacebook());
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
			
			if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
			{
				yield return StartCoroutine(getBuddyForFacebook());
				yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
				
				SingletonNotCreate<CMainSceneManager>.Instance.m_bInviteRandom = true;
				yield return StartCoroutine(getBuddyForFacebookNotGame());
			}
		}
		
		yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CheckBreak());
		
		yield return StartCoroutine(CorSycData());
		
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			if(Application.loadedLevelName.Equals("MapScene"))
			{
				if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
				{
					yield return StartCoroutine(Singleton<CDataManager>.Instance.setStageInfoToGameSever(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current-1].iStage_Number));
				} else
				{
					SingletonNotCreate<CHeartManager>.Instance.StartCheckTimes();
				}
			}
			
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bAlreadyFacebookPopup = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_AlreadyFacebookPaid);
			}
		}
		
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);
	}
}
