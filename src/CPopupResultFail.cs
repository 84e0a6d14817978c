/*
 * Shows the stage-failed result popup: a main board slides in from the left, the level text, a
 * guest or social notice and a friend ranking list are filled in, and the board slides out when
 * the player restarts or closes. Init_Popup starts the slide-in, and the end of that tween calls
 * Move_GameUITop, which starts the coroutine chain that loads the friend list into the scroller.
 * Restart and close clicks share the m_bButtonInit and m_bPushButton guards, set
 * MyInfo.iResult_Index, and run Ani_CloseBoard. When that tween ends it opens the stage-ready
 * popup for a restart, or changes to the map scene otherwise. Tween callbacks and Init_Touch are
 * bound by method name, so renaming those methods breaks them without a compile error.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CPopupResultFail : CBasePopup
{
	public EnhancedUI.EnhancedScroller verticalScrollerFriend;

	public UGUI_CustomText		m_UITextLevelText;		
	public UGUI_CustomText		m_UITextReTry;			
	public UGUI_CustomText		m_UITextMissionFail;	
	public UGUI_CustomText		m_UITextMyRank;			
	public UGUI_CustomText		m_UITextAllRank;		

	public PackerSpriteChanger	m_PSCMyButton;
	public PackerSpriteChanger	m_PSCAllButton;

	public GameObject			m_ObjGuestBoard;
	public UGUI_CustomText		m_UITextGuestMessage;

	CFileManger.mcd_newGameResult	m_SendResult;

	Map_Define.emResultPopupType	m_emResultPopupType;
	Map_Define.emResultFailType		m_emResultFailType;

	bool 	m_bTouch;

	/// <summary>
	/// 0 while the my-rank button is highlighted and 1 while the all-rank button is; it starts at
	/// 0.
	/// </summary>
	int 	_nRankIndex;
	/// <summary>
	/// Picks the branch in AfterGame_AniClosePopup: 0 closes, 2 retries, any other value goes to
	/// the next stage.
	/// </summary>
	int		m_nCloseIndex;			
	/// <summary>
	/// Stays false until Init_Touch runs 0.6 s after Init_Popup, so restart and close clicks during
	/// the 0.5 s slide-in are ignored.
	/// </summary>
	bool	m_bButtonInit;
	/// <summary>
	/// Latches on the first accepted restart or close click, and nothing here clears it, so every
	/// later click on either button is ignored.
	/// </summary>
	bool	m_bPushButton;

	/// <summary>
	/// Stops LoadDataFriend from rebuilding the scroller twice; UpdateRankingInfo clears it to
	/// force a reload.
	/// </summary>
	bool	already_Friend = false;
	/// <summary>
	/// Row of the player's own entry in the friend list, used by JumpToIndexFriendInMe. If the
	/// player's channel ID is not found it keeps its previous value, 0 at first.
	/// </summary>
	float	_fMyIndex;

	public GameObject			ObjFacebookReward;
	public UGUI_CustomText		UIText_FacebookRewardCount;
	public UGUI_CustomText		UIText_FacebookConnect;
	public GameObject			ObjInviteBoard;
	public UGUI_CustomText		UIText_ASKFriends;


	public override void OnInit(){
	}
	public override void OnRenewal()
	{
	}
	public override void Callback_ClosePopup()
	{
	}
	public override void OnScreenChange(emOrientation type)
	{
	}
	void Awake()
	{
		m_bButtonInit = false;
		m_bTouch = true;
	}
	void Start()
	{
		verticalScrollerFriend.itemSelected = this.VerticalItemFriendSelected;
	}

	//    传递当前点击的列表项    //
	private FriendInfo  _SelectFriend = new FriendInfo();
	void VerticalItemFriendSelected(EnhancedUI.ListItemBase listItemBase)
	{
		// The as cast yields null when the item is not a FriendInfo, so _SelectFriend can become
		// null.
		var item = listItemBase as FriendInfo;
		_SelectFriend = item;
	}


	void OnDestroy()
	{
		// Stops a pending Ani_CloseBoard or list-loading coroutine, so it cannot touch this popup
		// after destruction.
		this.StopAllCoroutines();

		m_UITextLevelText	= null;	
		m_UITextReTry		= null;	
		m_UITextMissionFail	= null;	
		m_UITextMyRank		= null;	
		m_UITextAllRank		= null;	

		m_PSCMyButton		= null;
		m_PSCAllButton		= null;
	}


	void Init_Touch()
	{
		m_bButtonInit = true;
	}

	public void Init_Popup()
	{
		// The board starts at the tween's from position, so it does not flash at the centre before
		// the slide-in.
		this._objMainBoard.transform.localPosition = new Vector3(-1500.0f , 0 , 0);

		SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext = false;

		SingletonNotCreate<CHelpBox>.Instance.traOne = null;
		SingletonNotCreate<CHelpBox>.Instance.traTwo = null;
		SingletonNotCreate<CHelpBox>.Instance.traTwo2 = null;

		CLocalizeManager.LocalizeLabel (m_UITextMyRank		,"ID_PopupStageBase_MyRank");
		CLocalizeManager.LocalizeLabel (m_UITextAllRank		,"ID_PopupStageBase_AllRank");
		CLocalizeManager.LocalizeLabel (m_UITextMissionFail	, "ID_PopupResultFail_MissionFail");
		CLocalizeManager.LocalizeLabel (m_UITextReTry		, "ID_PopupResult_Retry");

		m_SendResult = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew;

		int nLevelIndex = 0;
		// nLevelIndex is used as 1-based, because the list lookup below subtracts 1.
		if(!CRule.OutOfRange(CFileManger.mcd_userInfo.iStage_current , SingletonNotCreate<CFileManger>.Instance.listStageMapInfo))
		{
			nLevelIndex = CFileManger.mcd_userInfo.iStage_current;
		}
		else
		{
			//차후 인덱스가 다시 1부터 시작할수도 있으므로 예외처리 추가,0도 1로 변환
			nLevelIndex = CRule.OutOfRangeGetInt(CFileManger.mcd_userInfo.iStage_current , SingletonNotCreate<CFileManger>.Instance.listStageMapInfo) +1;
			// Raises a result of 0 to 1, so the lookup reads entry 0 instead of index -1.
			if(nLevelIndex == 0){
				nLevelIndex ++;
			}
		}
		// int.Parse throws if strLine_Number is not an integer string.
		int pos = int.Parse (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [nLevelIndex - 1].strLine_Number);
		CLocalizeManager.LocalizeLabel (m_UITextLevelText, "ID_PopupResult_Level", CLocalizeManager.GetLocalizeText ("ID_PopupResult_Level") + "  " + pos);
		m_emResultPopupType = (Map_Define.emResultPopupType)m_SendResult.iStage_clean;

		CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.GameOver);

		if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin){
			m_ObjGuestBoard.SetActive(true);
			CLocalizeManager.LocalizeLabel (UIText_FacebookConnect, "ID_PopupSetting_Connect");

			// A missing key reads as "0", so a guest who has never connected sees the connect
			// reward.
			if(CEncPlayerPreData.GetEncString("FirstFacebook" , "0").Equals("0")){
				CLocalizeManager.LocalizeLabel(m_UITextGuestMessage , "ID_PopupShowMail_RewardFacebookConnect");
				UIText_FacebookConnect.transform.localPosition = new Vector3(55.0f , 3.0f , 0.0f);
				ObjFacebookReward.SetActive(true);

				if(UIText_FacebookRewardCount != null){
					CLocalizeManager.LocalizeLabel (UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount" , "20");
				}
			}
			else{
				ObjFacebookReward.SetActive(false);
				CLocalizeManager.LocalizeLabel(m_UITextGuestMessage , "ID_KakaoGuest_PopupGuestMessage");
			}
		}
		Move_LargeBoard ();

		m_bTouch = false;

		// The 0.6 s delay is just past the 0.5 s slide-in; until then m_bButtonInit keeps the
		// buttons inert.
		this.Invoke("Init_Touch" , 0.6f);
	}
	public void Move_LargeBoard()
	{
		//my obj position change
		transform.localPosition = Vector3.zero;

		TweenPosition getTweenPosition = null;
		// Reuses an existing TweenPosition, so repeated calls do not stack components on the
		// board.
		if (_objMainBoard.GetComponent<TweenPosition> () == null) {
			getTweenPosition = _objMainBoard.AddComponent<TweenPosition>();
		} else {
			getTweenPosition = _objMainBoard.GetComponent<TweenPosition>();
		}

		getTweenPosition.ResetToBeginning();
		getTweenPosition.from = new Vector3(-1500.0f, 0f, 0f);
		getTweenPosition.to = new Vector3(0f, 0f, 0f);
		getTweenPosition.duration = 0.5f;
		getTweenPosition.ignoreTimeScale = false;
		// The curve overshoots: at 0.7 of 0.5 s the value is 1.05, putting x at -1500 + 1500 ×
		// 1.05 = 75 before it settles at 0.
		getTweenPosition.animationCurve = new AnimationCurve(new Keyframe[]{
			new Keyframe(0.000f , 0.000f , 0.000f , 0.000f) ,
			new Keyframe(0.7f , 1.05f , 0.000f , 0.000f) ,
			new Keyframe(1.000f , 1.000f , 0.000f , 0.000f)}
		);

		EventDelegate meventDelegate = new EventDelegate ();
		// The callback is found by method name on this component when the slide-in finishes.
		meventDelegate.Set(base.gameObject.GetComponent<CPopupResultFail> (), "Move_GameUITop");
		getTweenPosition.SetOnFinished(meventDelegate);

		getTweenPosition.Play();
	}

	// 맨위로 게임UI 가는지 체크
	void Move_GameUITop()
	{
		// Loading the ranking list is deferred until the board has arrived.
		Init_MoveBottomBoard ();

		// Top UI 보이게 하기
		if (CGameUITopManager.Instance != null) {
			CGameUITopManager.Instance.Move_UI(false);
			CGameUITopManager.Instance.Check_ItemEvent(false);
		}
	}

	void Init_MoveBottomBoard()
	{
		this.StartCoroutine (Start_MoveBottomBoard ());
	}

	IEnumerator Start_MoveBottomBoard()
	{
		yield return StartCoroutine (Create_Item ());
	}

	public void UpdateRankingInfo()
	{
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
			m_ObjGuestBoard.SetActive (false);
		}

		// With no friend list yet nothing loads; UpdateRankingInfo can load it later.
		if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null){
			already_Friend = false;
			LoadDataFriend();
		}
	}

	/////////////////////  scroll  ///////////////////
	private void LoadDataFriend()
	{
		if(!already_Friend)
		{
			string getMyChannel_ID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
			int newIndex = 0;

			// With a list of only the player (Count 1) or an empty list, a logged-in player gets
			// the invite board.
			if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin && SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count < 2) {
				ObjInviteBoard.SetActive(true);
				CLocalizeManager.LocalizeLabel (UIText_ASKFriends, "ID_PopupKakaoSocial_NoReward");
			}

			List<System.Object> _data = new List<System.Object>();
			for(int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++)
			{
				// If the channel ID matches more than one entry, the last match sets _fMyIndex.
				if(getMyChannel_ID.Equals(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].strChannel_ID)) {
					_fMyIndex = i;
					newIndex = i;
				}
				_data.Add(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i]);
			}

			verticalScrollerFriend.Reload(_data, 146.0f, _fMyIndex);
			already_Friend = true;
		}
	}

	IEnumerator Create_Item()
	{
		// A null list skips the load, and already_Friend stays false.
		if(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null){
			LoadDataFriend();
		}

		yield return 0;
	}

	//  board close ani	//
	IEnumerator Ani_CloseBoard()
	{
		// Top UI 보이게 하기
		if (CGameUITopManager.Instance != null) {
			CGameUITopManager.Instance.Move_UI(true);
			CGameUITopManager.Instance.Check_ItemEvent(true);
		}

		// Waits 0.1 s after the top UI calls before the board starts to slide out.
		yield return new WaitForSeconds(0.1f);

		TweenPosition tweenMove = null;
		if (_objMainBoard.GetComponent<TweenPosition> () == null) {
			tweenMove = _objMainBoard.AddComponent<TweenPosition>();
		} else {
			tweenMove = _objMainBoard.GetComponent<TweenPosition>();
		}

		tweenMove.ResetToBeginning();
		tweenMove.from = new Vector3(-1500.0f, 0f, 0f);
		tweenMove.to = new Vector3(0f, 0f, 0f);
		tweenMove.duration = 0.5f;
		tweenMove.ignoreTimeScale = false;
		// This curve runs from 1 to 0, so the board starts at to (centre) and ends at from (x
		// -1500). At 0.3 it peaks at 1.05, or x = 75.
		tweenMove.animationCurve = new AnimationCurve(new Keyframe[]{
			new Keyframe(0.0f , 1.0f , 0.000f , 0.000f) ,
			new Keyframe(0.3f , 1.05f , 0.000f , 0.000f) ,
			new Keyframe(1.0f , 0.0f , 0.000f , 0.000f)}
		);


		// Only OnReStartClick sets 2, so a restart opens the stage-ready popup and any other value
		// changes scene.
		if(Singleton<MyInfo>.Instance.iResult_Index == 2){
			EventDelegate mLaegePopup = new EventDelegate ();
			mLaegePopup.Set(base.gameObject.GetComponent<CPopupResultFail> (), "Show_StageReadyPopup");
			tweenMove.SetOnFinished (mLaegePopup);
			tweenMove.Play();
		}
		else{
			EventDelegate mLaegePopup = new EventDelegate ();
			mLaegePopup.Set(base.gameObject.GetComponent<CPopupResultFail> (), "Go_MoveMapScene");
			tweenMove.SetOnFinished (mLaegePopup);
			tweenMove.Play();
		}
		
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		yield return 0;
	}

	void Go_MoveMapScene()
	{
		StartCoroutine (Show_AniClose ());
	}

	IEnumerator Show_AniClose()
	{
		// Both branches load the map scene; an unlock index above -1 also resets iResult_Index and
		// turns the map effect on.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_nShowUnlockItemIndex > -1){
			Singleton<MyInfo>.Instance.iResult_Index = 0;
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = true;
			
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene (CSceneChageManager.emSceneType.MapScene);
		}
		else{
			SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene (CSceneChageManager.emSceneType.MapScene);
		}
		
		yield return 0;
	}

	public void AfterGame_AniClosePopup()
	{
		// All three helpers below currently make the same Destroy_PopupResult call.
		if(m_nCloseIndex == 0)
			Destroy_Popup ();
		else if(m_nCloseIndex == 2)
			Destroy_PopupAndRetry ();
		else
			Destroy_PopupAndNextStage ();
	}
	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult(); 
	}

	void Destroy_PopupAndRetry()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
	}

	void Destroy_PopupAndNextStage()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
	}
	void Show_StageReadyPopup()
	{
		int nStage_current = CFileManger.mcd_userInfo.iStage_current;
		SingletonNotCreate<CMainSceneManager>.Instance.ShowPopupStageReady_Cor (nStage_current , true , false);
	}

	void SpriteChangeOn (int _index)
	{
		// 0 highlights the my-rank button, and any other value highlights the all-rank button.
		if (_index == 0) {
			m_PSCMyButton.SetSprite ("b_rank_me_on");
			m_PSCAllButton.SetSprite ("b_rank_me_off");
		} else {
			m_PSCAllButton.SetSprite ("b_rank_me_on");
			m_PSCMyButton.SetSprite ("b_rank_me_off");
		}
	}
	/************************************************************************/
	/* button hander                                                                */
	/************************************************************************/
	public void OnReStartClick()
	{
		// Both checks must pass before anything plays or animates.
		if (m_bButtonInit == false)
			return;

		if (m_bPushButton == false) {
			m_bPushButton = true;
		} else {
			return;
		}

		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// Makes Ani_CloseBoard route to Show_StageReadyPopup.
		Singleton<MyInfo>.Instance.iResult_Index = 2;
		this.StartCoroutine (Ani_CloseBoard());
	}
	public void Click_Request()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// Guests hear the click, but no social popup opens.
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin){
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSocial(true);
		}
	}
	public void Click_FacebookButton()
	{
		StartCoroutine (SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true , false));
	}

	public void OnCloseClick()
	{
		if (m_bButtonInit == false)
			return;

		if (m_bPushButton == false) {
			m_bPushButton = true;
		} else {
			return;
		}

		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close);

		// Index 0 sends the close down the map-scene path; the current stage is stored before the
		// board leaves.
		Singleton<MyInfo>.Instance.iResult_Index = 0;
		SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
		SingletonNotCreate<CMainSceneManager>.Instance.m_nPrevStageCurrent = CFileManger.mcd_userInfo.iStage_current;	

		this.StartCoroutine( Ani_CloseBoard() );
	}

	// 전체 랭킹 클릭시
	public void OnAllRankClick()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// Jumps to the top on every click, but swaps sprites only when the tab actually changes.
		JumpToIndexFriendInFirst ();

		if (_nRankIndex == 0) {
			_nRankIndex = 1;
			SpriteChangeOn (_nRankIndex);
		}
	}

	// 내 랭킹 클릭시
	public void OnMyRankClick()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// Jumps to _fMyIndex on every click, and swaps sprites only when coming from the all-rank
		// tab.
		JumpToIndexFriendInMe ();
		
		if (_nRankIndex == 1) {
			_nRankIndex = 0;
			SpriteChangeOn (_nRankIndex);
		}
	}

	/***********  scroll  ***********/
	public void JumpToIndexFriendInMe()
	{
		float mindex = _fMyIndex;
		verticalScrollerFriend.JumpToIndex(mindex);
	}
	public void JumpToIndexFriendInFirst()
	{
		float mindex = 0;
		verticalScrollerFriend.JumpToIndex(mindex);
	}
}
