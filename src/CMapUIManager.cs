using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 맵씬 UI 매니져. 하트/루비/골드 표시, 하트 시간, 메일 개수, 구글 플레이 버튼, 무한모드 버튼과 맵 카메라를 맡는다.
/// </summary>
public class CMapUIManager : SingletonNotCreate<CMapUIManager>
{
	public GameObject	m_ObjMapUI;						// 맵 UI 전체 (ClearMapUI / ShowMapUI)

	public UILabel		Text_HeartCount;
	public UILabel		Text_HeartTime;
	public UILabel		Text_Ruby;
	public UILabel		Text_Gold;
	public UILabel		Text_MailCount;
	public GameObject	m_ObjMailCount;
	public GameObject	m_ObjHeartInfinity;

	public GameObject	Obj_RubyBonusBoard;
	public GameObject	Obj_GoldBonusBoard;
	public GameObject	Obj_HeartBonusBoard;

	public UIButton		Button_Infinity;
	public UIButton		Button_Ranking;
	public UIButton		Button_Quest;

	public GameObject	m_ObjGoogleButton;
	public UILabel		Text_GoogleButton;

	public GameObject	m_ObjStageTouchBlock;			// 스테이지 버튼 터치 막기 판

	public Camera		m_MapCamera;
	public float		m_fMapCameraSize = 1f;			// 보통 줌 상태의 카메라 크기

	// 구글 버튼이 열렸을 때와 닫혔을 때의 위치 (the -150 offset is a guess; the layout is not in the repository)
	public Vector3		m_vecGoogleOpen = new Vector3(0f, 0f, 0f);
	public Vector3		m_vecGoogleClose = new Vector3(-150f, 0f, 0f);

	private bool		_bGoogleOpen = false;
	private string		_strHeartTime = string.Empty;

	void Start()
	{
		OnChangeLanguage();
		Set_UIInfo();
		Init_Button();
	}

	/// <summary>
	/// 하트 개수, 하트 시간, 루비, 골드 표시를 사용자 데이터로 갱신한다.
	/// </summary>
	public void Set_UIInfo()
	{
		try
		{
			int iHeartCount = CFileManger.mcd_userInfo.iHeart;
			bool bUnlimited = CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999;

			if (iHeartCount >= 5 && !bUnlimited)
			{
				CLocalizeManager.LocalizeLabel(Text_HeartTime, "ID_GameUITop_HeartFull");
			}
			else if (bUnlimited)
			{
				if (CFileManger.mcd_userInfo.iHeart_unlimited == -999)
					CLocalizeManager.LocalizeLabel(Text_HeartTime, "ID_GameUITop_HeartTime", "∞");
				else
					CLocalizeManager.LocalizeLabel(Text_HeartTime, "ID_GameUITop_HeartTime", CHeartManager.Instance.m_strUnlimitedTime);
			}
			else if (!string.IsNullOrEmpty(_strHeartTime))
			{
				CLocalizeManager.LocalizeLabel(Text_HeartTime, "ID_GameUITop_HeartTime", _strHeartTime);
			}

			//무제한 하트면 개수는 표시하지 않는다.
			if (m_ObjHeartInfinity != null)
				m_ObjHeartInfinity.SetActive(bUnlimited);
			if (bUnlimited)
				Text_HeartCount.text = string.Empty;
			else
				CLocalizeManager.LocalizeLabel(Text_HeartCount, "ID_GameUITop_HeartCount", iHeartCount.ToString());

			Int64 UserRuby = CFileManger.mcd_userInfo.lUser_ruby;
			CLocalizeManager.LocalizeLabel(Text_Ruby, "ID_GameUITop_RubyCount", UserRuby.ToString("###,##0").ToMoneyUnit());

			Int64 UserGold = CFileManger.mcd_userInfo.lUser_gold;
			CLocalizeManager.LocalizeLabel(Text_Gold, "ID_GameUITop_GoldCount", UserGold.ToString("###,##0").ToMoneyUnit());
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// 하트 시간 표시를 처음 상태로 돌린다.
	/// </summary>
	public void Init_HeartTime()
	{
		_strHeartTime = "00:00";
		Set_UIInfo();
	}

	/// <summary>
	/// CHeartManager 가 매 초 남은 충전 시간을 넘겨준다.
	/// </summary>
	public void Set_strTextHeartTime(string strTime)
	{
		_strHeartTime = strTime;
		if (CFileManger.mcd_userInfo.iHeart >= 5 || CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
			return;
		CLocalizeManager.LocalizeLabel(Text_HeartTime, "ID_GameUITop_HeartTime", strTime);
	}

	/// <summary>
	/// 받은 메일이 있으면 개수를 보여준다.
	/// </summary>
	public void Check_MailCount()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance == null)
			return;
		int nCount = SingletonNotCreate<CMainSceneManager>.Instance.m_nAllMailCount;
		if (m_ObjMailCount != null)
			m_ObjMailCount.SetActive(nCount > 0);
		if (Text_MailCount != null)
			Text_MailCount.text = nCount > 99 ? "99+" : nCount.ToString();
	}

	/// <summary>
	/// 상점 이벤트 보너스가 있는 보드만 켠다. listShopEventInfo 의 0, 1, 2 가 루비, 골드, 하트다.
	/// </summary>
	public void Check_ItemEvent()
	{
		if (CFileManger.Instance.listShopEventInfo == null || CFileManger.Instance.listShopEventInfo.Count < 3)
			return;
		if (Obj_RubyBonusBoard != null)
			Obj_RubyBonusBoard.SetActive(CFileManger.Instance.listShopEventInfo[0].iEvent_Bonus > 0);
		if (Obj_GoldBonusBoard != null)
			Obj_GoldBonusBoard.SetActive(CFileManger.Instance.listShopEventInfo[1].iEvent_Bonus > 0);
		if (Obj_HeartBonusBoard != null)
			Obj_HeartBonusBoard.SetActive(CFileManger.Instance.listShopEventInfo[2].iEvent_Bonus > 0);
	}

	/// <summary>
	/// 언어가 바뀌면 표시 문구를 다시 넣는다.
	/// </summary>
	public void OnChangeLanguage()
	{
		Set_UIInfo();
		Set_GooglePlayButton();
		Check_MailCount();
	}

	public void ClearMapUI()
	{
		if (m_ObjMapUI != null)
			m_ObjMapUI.SetActive(false);
	}

	public void ShowMapUI()
	{
		if (m_ObjMapUI != null)
			m_ObjMapUI.SetActive(true);
		Set_UIInfo();
	}

	/// <summary>
	/// 카메라 줌을 보통 상태로 돌린다.
	/// </summary>
	public void Init_MapCamera()
	{
		if (m_MapCamera == null)
			return;
		if (m_MapCamera.orthographic)
			m_MapCamera.orthographicSize = m_fMapCameraSize;
	}

	/// <summary>
	/// 팝업이 떠 있는 동안 스테이지 버튼이 눌리지 않게 막는다.
	/// </summary>
	public void SetStageButtonTouchBlock(bool bBlock)
	{
		if (m_ObjStageTouchBlock != null)
			m_ObjStageTouchBlock.SetActive(bBlock);
	}

	/// <summary>
	/// 구글 플레이 버튼 문구를 로그인 상태에 맞춘다.
	/// </summary>
	public void Set_GooglePlayButton()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance == null)
			return;
		if (m_ObjGoogleButton != null)
			m_ObjGoogleButton.SetActive(SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter);
		if (Text_GoogleButton == null)
			return;
		// The texts are a guess: the text table's row for this button is not known.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin)
			CLocalizeManager.LocalizeLabel("Sign out", Text_GoogleButton);
		else
			CLocalizeManager.LocalizeLabel("Sign in", Text_GoogleButton);
	}

	/// <summary>
	/// 구글 버튼 판을 열거나(true) 닫는다(false).
	/// </summary>
	public void Move_GoogleButton(bool bOpen)
	{
		_bGoogleOpen = bOpen;
		if (m_ObjGoogleButton == null)
			return;
		Vector3 to = bOpen ? m_vecGoogleOpen : m_vecGoogleClose;
		TweenPosition TP = m_ObjGoogleButton.GetComponent<TweenPosition>();
		if (TP == null)
		{
			m_ObjGoogleButton.transform.localPosition = to;
			return;
		}
		TP.ResetToBeginning();
		TP.from = m_ObjGoogleButton.transform.localPosition;
		TP.to = to;
		TP.duration = 0.3f;
		TP.Play();
	}

	/// <summary>
	/// 맵을 터치하면 열려 있던 구글 버튼 판을 닫는다.
	/// </summary>
	public void Close_GoogleButton()
	{
		if (_bGoogleOpen)
			Move_GoogleButton(false);
	}

	/// <summary>
	/// 로그인 상태에 따라 맵 버튼들을 켜고 끈다.
	/// </summary>
	public void Init_Button()
	{
		Set_GooglePlayButton();
		Init_ButtonQ();
	}

	/// <summary>
	/// 퀘스트 버튼은 게임센터에 로그인한 동안만 누를 수 있다.
	/// </summary>
	public void Init_ButtonQ()
	{
		if (Button_Quest == null || SingletonNotCreate<CMainSceneManager>.Instance == null)
			return;
		Button_Quest.gameObject.SetActive(SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenter);
		Button_Quest.isEnabled = SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin;
	}

	/// <summary>
	/// 랭킹 버튼을 한 번 튕겨 보여준다.
	/// </summary>
	public void Start_RankingButtonAni()
	{
		if (SingletonNotCreate<CMainSceneManager>.Instance != null)
			SingletonNotCreate<CMainSceneManager>.Instance.m_bAfterClosePopupHellOfFrame = false;
		if (Button_Ranking == null)
			return;
		StartCoroutine(CorRankingButtonAni());
	}

	IEnumerator CorRankingButtonAni()
	{
		Transform tra = Button_Ranking.transform;
		Vector3 vecBase = tra.localScale;
		float fTime = 0f;
		// 0.4 초 동안 1.3 배까지 커졌다 돌아온다.
		while (fTime < 0.4f)
		{
			fTime += Time.deltaTime;
			float f = 1f + 0.3f * Mathf.Sin(Mathf.PI * Mathf.Clamp01(fTime / 0.4f));
			tra.localScale = vecBase * f;
			yield return null;
		}
		tra.localScale = vecBase;
	}

	#region 맵 HUD 버튼 (인스펙터에 연결된다)

	public void Click_SettingButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSetting();
	}

	// 우편함은 서버 목록(10040)을 받은 뒤에 열린다.
	public void Click_MailButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoMailBoxToServer());
	}

	public void Click_AchievementButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievement(false);
	}

	public void Click_RankingButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRanking(emListRankingType.GAME);
	}

	// 무한모드는 서버 정보(10111)를 받은 뒤에 준비 창이나 닫힘 창이 열린다.
	public void Click_InfinityButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		StartCoroutine(Singleton<CDataManager>.Instance.setKakaoIndunInfoToGameServer());
	}

	// 구글 플레이 로그인 / 로그아웃. 수동 로그인이 끝나면 버튼 판이 열린다.
	public void Click_GooglePlayButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bGameCenterLogin)
		{
			Singleton<CGameCenterManager>.Instance.SignOut();
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_nPushGoogleLogin = true;
			Singleton<CGameCenterManager>.Instance.ConnectToGameCenter();
		}
	}

	// 구글 버튼 판의 업적, 리더보드 버튼
	public void Click_GoogleAchievementsButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Singleton<CGameCenterManager>.Instance.ShowAchievementsToGameCenter();
	}

	public void Click_GoogleLeaderboardButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		Singleton<CGameCenterManager>.Instance.ShowLeaderboardToGameCenter(string.Empty);
	}

	#endregion
}
