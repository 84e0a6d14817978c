/*
 * Runs the achievement popup. Init_Popup fills the header and the bonus reward, styles the claim
 * button from the bonus status, builds the current tab's rows and slides the board in. Status,
 * countdown seconds and both achievement lists live on the CFileManger singleton, so the rows, the
 * bonus area and the timer all read and write shared data. While the bonus is in progress, Update
 * counts the shared timer down each frame. Claims go to CDataManager as coroutines whose success
 * callbacks refresh the rows and the bonus area. Closing slides the board out, and the tween's
 * finish event tears the popup down.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CPopupAchievement : CBasePopup 
{
    private GameObject _go;

	public	Button m_ButtonReward;
	public	Transform m_TrButtonRewardText;
	private FontProperty _FpButtonRewardText;
	public	PackerSpriteChanger m_PSCButtonReward;
	public 	GameObject m_ObjTimeBar;
	public	UGUI_CustomText m_UITextDailyTime;

	public	PackerSpriteChanger m_PSCDailyIcon;
	public	UGUI_CustomText m_UITextTitle;
	public	UGUI_CustomText m_UITextDescription;
	public	UGUI_CustomText m_UITextRewardCount;

	private	emKakaoAchiType 	_currentTabType;
	public 	RectTransform		m_RtDailyPanel;
	public 	RectTransform		m_RtMainPanel;
	public 	PackerSpriteChanger[] m_ImageTab;
	public 	Transform[]			m_TrTabText;
	private FontProperty[]		_FpTabText;
	/// <summary>
	/// Rows built per tab. They are created in Init_Popup, filled at most once by GenerateListItems
	/// and set to null in Destroy_Popup.
	/// </summary>
	private	List<CListAchievementItem>	_DailyTabListElements = null;
	private	List<CListAchievementItem>	_MainTabListElements = null;
	
	public 	Transform			m_TrDailyTabScrollContents;
	public 	Transform			m_TrMainTabScrollContents;
	public	ScrollRect			m_ScrollRectDailyTab;
	public	ScrollRect			m_ScrollRectMainTab;

    /// <summary>
    /// Row prefab passed to Init_Popup; GenerateListItems clones it once per record.
    /// </summary>
    private GameObject		_ItemPrefab = null;
    /// <summary>
    /// Gates the per-frame countdown in Update. RefreshRewardState sets it (true only for
    /// Progress), and GetEventTime clears it when the time runs out.
    /// </summary>
    private	bool _bTimer = false;

    /** ポップアップ終了後準備ポップアップを起動するか確認 */
    bool m_bShowReadyPopup;

	/// <summary>
	/// Whole seconds from getNowTime taken at pause and at resume; their difference is taken off
	/// the shared countdown.
	/// </summary>
	float _fPauseTime;
	float _fNowTime;
	
	/** 初期化 */
	public override void OnInit()
	{

	}

	/** 画面回転時に呼び出し */
	public override void OnScreenChange(emOrientation type)
	{

	}

	/** クローズイベント */
    public override void Callback_ClosePopup()
	{

	}

    /** 再表示処理 */
    public override void OnRenewal()
	{

	}

	/** Awake */
	private void Awake() {
		// Keeps Update idle until RefreshRewardState has read the bonus status.
		_bTimer = false;
	}

    /** LargeBoard移動処理 */
	public void Move_LargeBoard(bool isClose)
	{
		// On opening, the popup root is centred and the board slides from x -1500 to 0. The curve
		// reaches 1.05 at 70 percent of the half second, so the board overshoots to x 75 (-1500 +
		// 1.05 × 1500) before settling at 0.
		if(isClose == false)
		{
			transform.localPosition = Vector3.zero;
			TweenPosition TweenPosComponent = null;
			// Reuses a TweenPosition left on the board by an earlier call, so an open followed by
			// a close drives one component instead of stacking several.
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				TweenPosComponent = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				TweenPosComponent = _objMainBoard.GetComponent<TweenPosition>();
			}
	
			// Rewinds the tween so Play runs the full half second again, even if an earlier slide
			// already finished.
			TweenPosComponent.ResetToBeginning();
			TweenPosComponent.from = new Vector3(-1500, 0, 0);
			TweenPosComponent.to = new Vector3(0, 0, 0);
			TweenPosComponent.duration = 0.5f;
			TweenPosComponent.ignoreTimeScale = false;
			TweenPosComponent.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

			TweenPosComponent.Play();
		}
		else
		{
			TweenPosition TweenPosComponent = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				TweenPosComponent = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				TweenPosComponent = _objMainBoard.GetComponent<TweenPosition>();
			}
			
	
			// Closing keeps the same from and to but runs the curve from 1 down to 0. The board
			// starts at x 0, nudges out to x 75 at 30 percent and ends off screen at -1500.
			TweenPosComponent.ResetToBeginning();
			TweenPosComponent.from = new Vector3(-1500, 0, 0);
			TweenPosComponent.to = new Vector3(0, 0, 0);
			TweenPosComponent.duration = 0.5f;
			TweenPosComponent.ignoreTimeScale = false;
			TweenPosComponent.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
			// The finish event finds Destroy_Popup by its name string, so renaming that method
			// stops the teardown from running after the slide-out.
			EventDelegate ed = new EventDelegate();
			ed.Set(gameObject.GetComponent<CPopupAchievement>(), "Destroy_Popup");
			TweenPosComponent.SetOnFinished(ed);
			TweenPosComponent.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	/** ポップアップ表示時に行う初期化 */
    public void Init_Popup(GameObject mItemPrefab, bool bShowReadyPopup)
	{
        // Kept for the CMainSceneManager call made when the popup is removed.
        m_bShowReadyPopup = bShowReadyPopup;

        // Parks the board off to the left so it is not seen centred before Move_LargeBoard starts
        // the slide-in.
        _objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
        // Must be set before RefreshRewardState runs, because UpdateRewardTime reads
        // _go.activeInHierarchy.
        _go = gameObject;
        _ItemPrefab = mItemPrefab;
		// Both lists must exist before SwitchingTab, because GenerateListItems checks their counts
		// to decide whether to build rows.
		_DailyTabListElements = new List<CListAchievementItem>();
		_MainTabListElements = new List<CListAchievementItem>();

		var tr = transform;

		_FpTabText = new FontProperty[2];
		_FpTabText[0] = new FontProperty(m_TrTabText[0]);
		_FpTabText[1] = new FontProperty(m_TrTabText[1]);

		CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupSetting_Achievement" );
		CLocalizeManager.LocalizeLabel( _FpTabText[0].CustomText, "ID_PopupAchievement_DailyText" );
		CLocalizeManager.LocalizeLabel( _FpTabText[1].CustomText, "ID_PopupAchievement_MainText" );

		// Created before RefreshRewardState, which writes the claim button's label through it.
		_FpButtonRewardText = new FontProperty(m_TrButtonRewardText);
		CLocalizeManager.LocalizeLabel( m_UITextDescription, "ID_PopupAchievement_Desc" );
		// The bonus count and icon are read once here from the shared CFileManger record; later
		// calls only restyle the button.
		CLocalizeManager.LocalizeLabel( "" + SingletonNotCreate<CFileManger>.Instance.m_KakaoBonusAchievement.nBonus_Count, m_UITextRewardCount );
		Set_ItemIcon(SingletonNotCreate<CFileManger>.Instance.m_KakaoBonusAchievement.nBonus_Item);
		RefreshRewardState();
		// _currentTabType has not been set yet, so the first tab shown is the enum's default
		// value. ApplyTabActive and PopPane do nothing for a value that is neither DAILY nor MAIN.
		SwitchingTab();

        // ポップアップの開くアニメーション 
        Move_LargeBoard(false);
	}

	/** 報酬の画像を切り替え */
	private void Set_ItemIcon(int nIndex)
	{
		// Same idea as the row's Set_ItemIcon but for the header icon, with its own scales. Gold
		// and the Infinity codes fall to the default here: the ruby sprite at 0.8.
		switch((emItemCode)nIndex)
		{
			case emItemCode.Goods_Heart:
				m_PSCDailyIcon.SetSprite("i_life_message");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			break;
			
			case emItemCode.Goods_Key:
				m_PSCDailyIcon.SetSprite("i_key_message");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			break;
			
			case emItemCode.Goods_Ruby:
				m_PSCDailyIcon.SetSprite("i_shop_ruby_1");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			break;
			
			case emItemCode.InGame_ButterFly:
				m_PSCDailyIcon.SetSprite("i_game_item_2");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			break;
			
			case emItemCode.Ingame_Hammer:
				m_PSCDailyIcon.SetSprite("i_game_item_1");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			break;
			
			case emItemCode.InGame_MagicBrush:
				m_PSCDailyIcon.SetSprite("i_game_item_0");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			break;
			
			case emItemCode.InGame_UnequipMagic:
				m_PSCDailyIcon.SetSprite("i_game_item_6");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			break;
			
			case emItemCode.Equip_AdditionalMove:
				m_PSCDailyIcon.SetSprite("i_game_item_3");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			break;
				
			default:
				m_PSCDailyIcon.SetSprite("i_shop_ruby_1");
				m_PSCDailyIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			break;
		}
		// Applied after the sprite swap so the rect matches the new sprite before the scale set
		// above takes effect.
		m_PSCDailyIcon.GetComponent<Image>().SetNativeSize();
	}
	
	public	void RefreshRewardState()
	{
		// Reads the bonus status fresh on every call. Callers change the shared record first, then
		// call this to restyle the button and start or stop the countdown.
		var state = (emKakaoAchiRewardState)SingletonNotCreate<CFileManger>.Instance.m_KakaoBonusAchievement.nBonus_Status;

		// The remaining-time label is reset to zero on every call; while the timer runs, Update
		// overwrites it on the next frame.
		CLocalizeManager.LocalizeLabel(m_UITextDailyTime, "ID_PopupFriendFeed_RemainingTime", "00:00:00");
		// A status outside these three cases leaves the button and _bTimer as they were.
		switch( state )
		{
			case emKakaoAchiRewardState.Progress:
			{
				CLocalizeManager.LocalizeLabel(_FpButtonRewardText.CustomText, "ID_PopupAchievement_Progress");
				_FpButtonRewardText.SetColor(Map_Define.COLOR_BTN_LABEL_DISABLE, Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_DISABLE_SHADOW);
				m_PSCButtonReward.SetSprite("b_gray");
				m_ButtonReward.enabled = false;
				// Only Progress starts the countdown; Update then calls CheckFeedTime every frame.
				_bTimer = true;
				break;
			}
			case emKakaoAchiRewardState.Done:
			{
				CLocalizeManager.LocalizeLabel(_FpButtonRewardText.CustomText, "ID_PopupAchievement_Done");
				_FpButtonRewardText.SetColor(Map_Define.COLOR_BTN_LABEL_ENABLE, Map_Define.COLOR_BTN_LABEL_ENABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_ENABLE_SHADOW);
				m_PSCButtonReward.SetSprite("b_yellow");
				m_ButtonReward.enabled = true;
				_bTimer = false;
				break;
			}
			case emKakaoAchiRewardState.Rewarded:
			{
				CLocalizeManager.LocalizeLabel(_FpButtonRewardText.CustomText, "ID_PopupAchievement_Rewarded");
				_FpButtonRewardText.SetColor(Map_Define.COLOR_BTN_LABEL_DISABLE, Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_DISABLE_SHADOW);
				m_PSCButtonReward.SetSprite("b_gray");
				m_ButtonReward.enabled = false;
				_bTimer = false;
				break;
			}
		}

		UpdateRewardTime();
	}

	private void Update() {
		if ( _bTimer ) {
			CheckFeedTime();
		}
	}
	
	private void CheckFeedTime()
	{
		// Frame time is taken off the shared seconds on CFileManger, so a later opening continues
		// from the same value. This decrement only happens while this popup is active and the
		// timer flag is set.
		SingletonNotCreate<CFileManger>.Instance.m_fAchievementTime -= Time.deltaTime;

		CLocalizeManager.LocalizeLabel(m_UITextDailyTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(SingletonNotCreate<CFileManger>.Instance.m_fAchievementTime));
	}

	/// <summary>
	/// Formats seconds as hh:mm:ss but also has side effects. At zero or below it stops the
	/// countdown, and within two seconds past zero it marks the bonus as Rewarded. Example: 3725.4
	/// gives hour 1, min (3725.4 - 3600) / 60 = 2 and sec 3725.4 % 60 = 5, so "01:02:05".
	/// </summary>
	public string GetEventTime(float nEndTime)
	{
		string result = string.Empty;

		float d = nEndTime;
		if( d <= 0)
		{
			result = "00:00:00";

			_bTimer = false;
			// A value below -2, as after a long pause, stops the timer without touching the
			// status.
			if( d >= -2 )
			{
				// time up
				SingletonNotCreate<CFileManger>.Instance.m_KakaoBonusAchievement.nBonus_Status = (int)emKakaoAchiRewardState.Rewarded;
			}
		}
		else
		{
			int hour = ( int ) ( d / 3600 );
			int min = ( int ) ( (d - hour * 3600) / 60 );
			int sec = ( int ) ( d % 60 );
			// {0:0#} pads each part to at least two digits; hours above 99 print in full.
			result = string.Format("{0:0#}", hour) + ":" + string.Format("{0:0#}", min) + ":" + string.Format("{0:0#}", sec);
		}
		return result;
	}

	private	void UpdateRewardTime()
	{
		if( _go.activeInHierarchy == false )
		{
			return;
		}
	}
	
	private void SetRewardTime( string str )
	{
		CLocalizeManager.LocalizeLabel(str, m_UITextDailyTime );
	}
	
	IEnumerator FlowRewardTime()
	{
		float lastTime = Time.deltaTime;
		bool	tick = false;
		while( true )
		{
			float currentTime = Time.deltaTime;
			float time = SingletonNotCreate<CFileManger>.Instance.m_fAchievementTime;
			time -= currentTime - lastTime;
			lastTime = currentTime;
			
			if( time < 0 )
				break;
			
			SingletonNotCreate<CFileManger>.Instance.m_fAchievementTime = (long)time;
			tick = !tick;
			SetRewardTime( MyUtil.GetTimeHourMinSec(time, tick) );
			yield return new WaitForSeconds(0.5f);
		}
	}

	/** チャレンジ報酬 受け取り */
	public	void OnClickReward()
	{
		// SE
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// The bonus claim sends no item record (null) and the BONUS type. On success the toast is
		// shown only when the top UI manager exists, then the bonus area is restyled from the
		// status held in CFileManger.
		CFileManger.mcd_KakaoAchievement	itemData = null;
		StartCoroutine( Singleton<CDataManager>.Instance.SendAchievementRewardToServer(itemData, emKakaoAchiType.BONUS, delegate(emWWWResult result){
			if(result == emWWWResult.emWWWResult_OK)
			{
				if( SingletonNotCreate<CGameUITopManager>.Instance != null )
				{
					SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(CLocalizeManager.GetLocalizeText("ID_Toast_Achievement"));
				}
				
				ApplyReceiveReward();
			}
		}) );
	}
	
	/** タブ切り替え */
	public void OnClickTab(int type)
	{
		// Takes the tab as an int from the UI event and casts it. Unlike OnClickTabDaily and
		// OnClickTabMain, it plays no sound. Choosing the tab already shown does nothing.
		var requestTabType = (emKakaoAchiType)type;

		if( _currentTabType != requestTabType )
		{
			_currentTabType = (emKakaoAchiType)type;
			SwitchingTab();
		}
	}
	
	public 	void OnClickTabDaily()
	{
		// SE
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		var requestTabType = emKakaoAchiType.DAILY;

		// Selecting the current tab is ignored, so the panels are not toggled again.
		if( _currentTabType != requestTabType )
		{
			_currentTabType = requestTabType;
			SwitchingTab();
		}
	}
	
	public 	void OnClickTabMain()
	{
		// SE
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		var requestTabType = emKakaoAchiType.MAIN;

		if( _currentTabType != requestTabType )
		{
			_currentTabType = requestTabType;
			SwitchingTab();
		}
	}
	
	private	void ReceiveItem(CFileManger.mcd_KakaoAchievement itemData, CListAchievementItem item)
	{
		// The request uses the tab that is current when the click arrives. On success the record
		// is marked Rewarded locally and the row is redrawn from it. The bonus area is then
		// re-read from CFileManger.
		StartCoroutine( Singleton<CDataManager>.Instance.SendAchievementRewardToServer(itemData, _currentTabType, delegate(emWWWResult result){
			if(result == emWWWResult.emWWWResult_OK)
			{
				if( SingletonNotCreate<CGameUITopManager>.Instance != null )
				{
					SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(CLocalizeManager.GetLocalizeText("ID_Toast_Achievement"));
				}
				itemData.nAchi_Status = (int)emKakaoAchiRewardState.Rewarded;
				item.Refresh();

				ApplyReceiveReward();
			}
		}) );
	}
	
	/** 閉じる */
	public 	void OnClickClose()
	{
		// SE
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        // Only starts the slide-out. Rows are destroyed and the popup removed when that tween
        // finishes and calls Destroy_Popup.
        Move_LargeBoard(true);
	}
	
	private void SwitchingTab()
	{
		// ApplyTabActive swaps the tab sprites first, then PopPane shows the matching panel and
		// builds its rows if needed.
		ApplyTabActive();
		PopPane();
	}
	
	private void ApplyTabActive()
	{
		switch( _currentTabType )
		{
			case emKakaoAchiType.DAILY:
				// Index 0 is the daily tab and 1 the main tab, the same order as the labels set in
				// Init_Popup.
				m_ImageTab[0].SetSprite("b_rank_me_on");
				m_ImageTab[1].SetSprite("b_rank_me_off");
				break;
			
			case emKakaoAchiType.MAIN:
				m_ImageTab[0].SetSprite("b_rank_me_off");
				m_ImageTab[1].SetSprite("b_rank_me_on");
				break;
		}
	}
	
	/// <summary>
	/// 포페인세팅.
	/// </summary>
	private	void	PopPane()
	{
		switch( _currentTabType )
		{
			case emKakaoAchiType.DAILY:
			{
				m_RtDailyPanel.gameObject.SetActive(true);
				// The other panel is only hidden and its rows stay alive, so switching back shows
				// them without rebuilding.
				m_RtMainPanel.gameObject.SetActive(false);
				
				GenerateListItems(emKakaoAchiType.DAILY);
				break;
			}
			
			case emKakaoAchiType.MAIN:
			{
				m_RtDailyPanel.gameObject.SetActive(false);
				m_RtMainPanel.gameObject.SetActive(true);
				
				GenerateListItems(emKakaoAchiType.MAIN);
				break;
			}
		}
	}

	private	void ApplyReceiveReward()
	{
		RefreshRewardState();
	}
	
	/// <summary>
	/// Sizes the scroll content from the record count, assuming 140 per row plus a 10 gap. Daily
	/// with 4 records: (140 + 10) × 4 = 600 &gt; 440, so the content gets height 600, centre
	/// alignment and y = (600 - 440 - 10) × -0.5 = -75. With 2 records, 300 ≤ 440, so the rows
	/// align to the top, y is 0 and the height stays 440.
	/// </summary>
	private	void 		UpdateListAlignment()
	{
		List<CFileManger.mcd_KakaoAchievement>	useList;
		Transform		useContents;
		RectTransform		useContentsRt;
		float				listSize;
		
		switch( _currentTabType )
		{
			case emKakaoAchiType.DAILY:
			{
				useList = SingletonNotCreate<CFileManger>.Instance.m_ListKakaoAchievementDaily;
				useContents = m_TrDailyTabScrollContents;
				listSize = 440;
				break;
			}
			
			case emKakaoAchiType.MAIN:
			{
				useList = SingletonNotCreate<CFileManger>.Instance.m_ListKakaoAchievementMain;
				useContents = m_TrMainTabScrollContents;
				listSize = 750;
				break;
			}
			
			default:
			{
				return;
			}
		}
	
		useContentsRt = useContents.GetComponent<RectTransform>();
		
		float gap = 10;
		float elementHeight = 140;
		// Counts the records in CFileManger, not the built rows; the two counts match right after
		// GenerateListItems.
		float listHeight = (elementHeight + gap) * useList.Count;
		
		if( listHeight > listSize )
		{
			useContents.GetComponent<VerticalLayoutGroup>().childAlignment = TextAnchor.MiddleCenter;
			float newPosition = (listHeight - listSize - gap) * -0.5f;
			useContentsRt.localPosition = new Vector3( useContentsRt.localPosition.x, newPosition, useContentsRt.localPosition.z );
			useContentsRt.sizeDelta = new Vector2( useContentsRt.sizeDelta.x, listHeight );
		}
		else
		{
			useContents.GetComponent<VerticalLayoutGroup>().childAlignment = TextAnchor.UpperCenter;
			useContentsRt.localPosition = new Vector3( useContentsRt.localPosition.x, 0, useContentsRt.localPosition.z );
			useContentsRt.sizeDelta = new Vector2( useContentsRt.sizeDelta.x, listSize );
		}
	}
	
	private	void	GenerateListItems( emKakaoAchiType tabType )
	{
		List<CFileManger.mcd_KakaoAchievement>  useList;
		List<CListAchievementItem>	useTable;
		Transform		useContents;
		switch( tabType )
		{
			case emKakaoAchiType.DAILY:
			{
				useList = SingletonNotCreate<CFileManger>.Instance.m_ListKakaoAchievementDaily;
				useTable = _DailyTabListElements;
				useContents = m_TrDailyTabScrollContents;
				break;
			}
			
			case emKakaoAchiType.MAIN:
			{
				useList = SingletonNotCreate<CFileManger>.Instance.m_ListKakaoAchievementMain;
				useTable = _MainTabListElements;
				useContents = m_TrMainTabScrollContents;
				break;
			}
			
			default:
			{
				return;
			}
		}
		
		// Rows are built once per tab per popup. Later switches reuse them, and a record change
		// reaches a row only through that row's Refresh.
		if(useTable.Count > 0 )
		{
			return;
		}
		// With no records the list stays empty and the content size is not adjusted.
		if(useList == null || useList.Count == 0)
		{
			return;
		}
		for( int n = 0 ; n < useList.Count ; n++ )
		{
			// Each clone gets its record and a callback that routes its receive click to
			// ReceiveItem on this popup.
			GameObject go = Instantiate( _ItemPrefab );
			CListAchievementItem item = go.GetComponent<CListAchievementItem>();
			item.Init(tabType, useList[n], delegate (CFileManger.mcd_KakaoAchievement itemData, CListAchievementItem listItem) 
			{
				ReceiveItem( itemData, listItem );
			} );
			// SetParent keeps the world transform by default, so the local scale is reset to 1
			// afterwards to undo the parent's scaling.
			item.rt.SetParent(useContents);
			item.rt.localScale = Vector3.one;
			
			useTable.Add( item );
		}
		UpdateListAlignment();
	}
	
	/// <summary>
	/// Whole seconds since the Unix epoch in UTC; used only for pause timing.
	/// </summary>
	private int getNowTime()
	{
		// UTC.
		return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	/** 中断処理 */
	private	void OnApplicationPause(bool pause)
	{
		// ポーズ化
		if(pause)
		{
			// 定時者が作動中である場合にのみ適用
			if( _bTimer )
			{
				// The pause time is recorded only while the countdown runs, and resume acts only
				// in the same case.
				_fPauseTime = getNowTime();
			}
		}
		// ポーズ解除
		else
		{
			// 定時者が作動中である場合にのみ適用
			if( _bTimer )
			{
				_fNowTime = getNowTime();

				// 経過時間を計算する。
				var elapsedTime = _fNowTime - _fPauseTime;
				
				// Wall-clock seconds spent paused come off the shared countdown, since Update did
				// not run during the pause. The popup is then removed through CMainSceneManager,
				// with no slide-out and no Destroy_Popup row cleanup.
				SingletonNotCreate<CFileManger>.Instance.m_fAchievementTime -= elapsedTime;

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAchievement(m_bShowReadyPopup);
			}
		}
	}

    /// <summary>
    /// Called by name from the close tween's finish event. It stops coroutines started on this
    /// component, including the claim requests begun by OnClickReward and ReceiveItem. It then
    /// destroys each row and clears both lists before CMainSceneManager removes the popup.
    /// </summary>
    void Destroy_Popup()
	{
		StopAllCoroutines();
		if(_DailyTabListElements != null)
		{
			for( int n = 0 ; n < _DailyTabListElements.Count ; n++ )
			{
				// A row may already be destroyed; Unity's null check skips it.
				if(_DailyTabListElements[n] == null)
					continue;
					
				_DailyTabListElements[n].Close();
				_DailyTabListElements[n] = null;
			}
			_DailyTabListElements = null;
		}
		
		if(_MainTabListElements != null)
		{
			for( int n = 0 ; n < _MainTabListElements.Count ; n++ )
			{
				if(_MainTabListElements[n] == null)
					continue;
					
				_MainTabListElements[n].Close();
				_MainTabListElements[n] = null;
			}
			_MainTabListElements = null;
		}
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAchievement(m_bShowReadyPopup);
	}
}
