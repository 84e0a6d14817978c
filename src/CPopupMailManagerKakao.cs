/*
 * Drives a two-tab mail popup, one tab for request mails and one for gift mails, whose counts come
 * from the shared CFileManger lists listRequestMail and listGiftMail. Init_Popup stores the
 * starting tab, fills localized labels and slides the board in through Move_LargeBoard. The tab
 * handlers then swap the panels, tab sprites, count label and empty-list placeholders, and most of
 * them record the chosen tab in m_MessageTab. Reset_CreateItem and the Init_CreateItem methods
 * read m_MessageTab to rebuild the matching list through that panel's CMessageListManagerKakao
 * coroutine. Closing plays a reverse tween whose finish callback, bound by method name, asks
 * CMainSceneManager to destroy the popup.
 */
using UnityEngine;

public class CPopupMailManagerKakao : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextMessageCount;

	public UGUI_CustomText m_UITextMessageText;
	public GameObject m_ObjButtonReceiveAll;
	public UGUI_CustomText m_UITextReceiveAll;

	public PackerSpriteChanger m_PSCTabMessage;
	public PackerSpriteChanger m_PSCTabGift;

	public GameObject m_ObjKebinMessage;
	public UGUI_CustomText m_UITextNoMessage;

	public GameObject m_ObjKebinGift;
	public UGUI_CustomText m_UITextNoGift;
	public GameObject m_ObjPanelMessage;
	public GameObject m_ObjPanelGift;

	public GameObject m_ObjTabMessage;
	public GameObject m_ObjTabGift;
	public GameObject m_ObjFriendKakao;
    public UGUI_CustomText m_UITextFriendKakao;

	private bool m_bisRequestTabFirst = false;
	private bool m_bisGiftTabFirst = false;

	/// <summary>
	/// Shown as the capacity in every count label, e.g. 3 gift mails give "3 / 100", and passed
	/// with _strMaxDays as arguments {1} and {2} of the message text format. Both are display
	/// strings only; no count is compared against them here.
	/// </summary>
	private string _strMaxCount = "100";
	private string _strMaxDays = "15";


    /// <summary>
    /// Current tab, read by Reset_CreateItem and the Init_CreateItem methods to pick which list to
    /// rebuild. Init_Popup and the Click_/Check_ tab methods set it, but OnMessageClick and
    /// OnGiftClick do not.
    /// </summary>
    private Map_Define.emMessageTab      m_MessageTab = Map_Define.emMessageTab.emMessageTab_Gift;

    /// <summary>
    /// Clears most inspector references when the object is destroyed; m_UITextTitle,
    /// m_ObjFriendKakao and m_UITextFriendKakao are left as they are.
    /// </summary>
    private void OnDestroy()
    {
        m_UITextMessageCount = null;
        m_UITextMessageText = null;
        m_ObjButtonReceiveAll = null;
        m_UITextReceiveAll = null;
        m_PSCTabMessage = null;
        m_PSCTabGift = null;
        m_ObjKebinMessage = null;
        m_UITextNoMessage = null;
        m_ObjKebinGift = null;
        m_UITextNoGift = null;
        m_ObjPanelMessage = null;
        m_ObjPanelGift = null;
        m_ObjTabMessage = null;
        m_ObjTabGift = null;
    }

    /// <summary>
    /// Rebuilds the list of whichever tab is current by starting Create_Inititem as a coroutine on
    /// that panel's CMessageListManagerKakao, then refreshes the count label and the empty
    /// placeholder. The coroutine runs over later frames, while the labels use the list counts at
    /// call time.
    /// </summary>
    public void Reset_CreateItem()
    {
        switch (m_MessageTab)
        {
            case Map_Define.emMessageTab.emMessageTab_Request:
                {
                    StartCoroutine(m_ObjPanelMessage.GetComponent<CMessageListManagerKakao>().Create_Inititem());
                    CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount);
                    // The request tab never offers receive-all.
                    m_ObjButtonReceiveAll.SetActive(false);
                    if (SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count == 0)
                    {
                        m_ObjKebinMessage.SetActive(true);
                        CLocalizeManager.LocalizeLabel(m_UITextNoMessage, "ID_PopupMailManagerKakao_NoMessage");
                    }
                    else
                    {
                        m_ObjKebinMessage.SetActive(false);
                    }

                    break;
                }

            case Map_Define.emMessageTab.emMessageTab_Gift:
                {
                    StartCoroutine(m_ObjPanelGift.GetComponent<CMessageListManagerKakao>().Create_Inititem());
                    // Same label key as the request tab; only the list the count is read from
                    // differs.
                    CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount);
                    if (SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count == 0)
                    {
                        m_ObjKebinGift.SetActive(true);
                        CLocalizeManager.LocalizeLabel(m_UITextNoGift, "ID_PopupMailManagerKakao_NoGift");
                        m_ObjButtonReceiveAll.SetActive(false);
                    }
                    else
                    {
                        m_ObjKebinGift.SetActive(false);
                        m_ObjButtonReceiveAll.SetActive(true);
                    }

                    break;
                }
        }

        // Runs after either branch, so the receive-all button ends hidden whatever the gift count
        // was.
        m_ObjButtonReceiveAll.SetActive(false);
    }

    /// <summary>
    /// Request-only form of Reset_CreateItem: it does nothing unless m_MessageTab is the request
    /// tab, so calling it while the gift tab is open leaves both lists untouched.
    /// </summary>
    public void Init_CreateItemRequest()
    {
        switch (m_MessageTab)
        {
            case Map_Define.emMessageTab.emMessageTab_Request:
                {
                    StartCoroutine(m_ObjPanelMessage.GetComponent<CMessageListManagerKakao>().Create_Inititem());
                    CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount);
                    m_ObjButtonReceiveAll.SetActive(false);
                    if (SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count == 0)
                    {
                        m_ObjKebinMessage.SetActive(true);
                        CLocalizeManager.LocalizeLabel(m_UITextNoMessage, "ID_PopupMailManagerKakao_NoMessage");
                    }
                    else
                    {
                        m_ObjKebinMessage.SetActive(false);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Gift-only form of Reset_CreateItem; it does nothing unless the gift tab is current.
    /// </summary>
    public void Init_CreateItemGift()
    {
        switch (m_MessageTab)
        {
            case Map_Define.emMessageTab.emMessageTab_Gift:
                {
                    StartCoroutine(m_ObjPanelGift.GetComponent<CMessageListManagerKakao>().Create_Inititem());
                    CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount);
                    if (SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count == 0)
                    {
                        m_ObjKebinGift.SetActive(true);
                        CLocalizeManager.LocalizeLabel(m_UITextNoGift, "ID_PopupMailManagerKakao_NoGift");
                        m_ObjButtonReceiveAll.SetActive(false);
                    }
                    else
                    {
                        m_ObjKebinGift.SetActive(false);
                        m_ObjButtonReceiveAll.SetActive(true);
                    }

                    // Runs after the branch above, leaving the receive-all button hidden in both
                    // cases.
                    m_ObjButtonReceiveAll.SetActive(false);
                    break;
                }
        }
    }

	// UI 초기화
	public void			Init_Popup( Map_Define.emMessageTab mTab )
	{
		// Parks the board at x = -1500, the start point of the opening tween that
		// Move_LargeBoard(false) plays at the end of this method.
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);

		// Stored before the branch below, which reads it to decide whether to call
		// Show_FriendKakao.
		m_MessageTab = mTab;

		// Text Setting
		CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupMail_Title" );

        // Without the isFBLogin flag both tab buttons are hidden and Check_GiftTab forces the gift
        // tab, whatever mTab asked for.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == false)
        {
            m_ObjTabMessage.SetActive(false);
            m_ObjTabGift.SetActive(false);
            Check_GiftTab();
        }
        else
        {
			CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount );
			// The localized format receives the localized "message" word, the capacity "100" and
			// the day count "15" as arguments {0}, {1} and {2}; the gift tab methods pass the
			// "present" word instead.
			string stText = string.Format( CLocalizeManager.GetLocalizeText( "ID_PopupMailManagerKakao_MessageText" ), CLocalizeManager.GetLocalizeText( "ID_MainManager_Message" ), _strMaxCount, _strMaxDays );
			CLocalizeManager.LocalizeLabel( m_UITextMessageText, "ID_PopupMailManagerKakao_MessageText", stText );		
			CLocalizeManager.LocalizeLabel( m_UITextReceiveAll, "ID_PopupMailManagerKakao_ReceiveAll" );	

			if( SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count == 0 )
			{
				m_ObjKebinMessage.SetActive( true );
				CLocalizeManager.LocalizeLabel( m_UITextNoMessage, "ID_PopupMailManagerKakao_NoMessage" );
			}
			else
			{
				m_ObjKebinMessage.SetActive( false );
			}
			
			// Only the request tab sprite is set here; the gift sprite and the panel visibility
			// stay as they were.
			m_PSCTabMessage.SetSprite( "b_rank_me_on" );
			m_ObjButtonReceiveAll.SetActive( false );

			if( m_MessageTab == Map_Define.emMessageTab.emMessageTab_Request )
			{
				Show_FriendKakao( true );
			}
		}
      
		// Both branches end by sliding the board in from the left.
		Move_LargeBoard( false );
	}

	void	Start()
	{
        // Refreshes the count label with the same login split as Init_Popup: the gift count when
        // the isFBLogin flag is false, the request count otherwise. Start runs once before the
        // first frame update, so it can overwrite a label that a tab method set earlier in the
        // same frame.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == false)
        {
            CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount);
        
        }

        else
        {
            CLocalizeManager.LocalizeLabel(m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount);
        
        }
	}


	//-- CBasePopup에서 상속받은 함수
	public override void OnInit()
	{
	}

	public override void OnRenewal()
	{
	}

	public override void Callback_ClosePopup()
	{
	}

	public override void OnScreenChange( emOrientation type )
	{
	}

	/// <summary>
	/// Slides the board out; the tween's finish callback then destroys the popup.
	/// </summary>
	void	OnClosePopup()
	{
		Move_LargeBoard( true );
	}

	void	Destroy_Popup()
	{
		// Invoked by name from the close tween's finish callback in Move_LargeBoard, so renaming
		// it breaks that string binding.
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMailBox();
	}

	/// <summary>
	/// Plays the same slide-out tween and sound as Move_LargeBoard(true), but the finish callback
	/// is DestroyAndShowTicket, so CMainSceneManager is asked to destroy the popup and show the
	/// ticket instead.
	/// </summary>
	public void	Destroy_AndShowTicket()
	{
		TweenPosition tweenPosition = null;
		// Reuses the board's TweenPosition when one exists, so repeated calls do not stack tween
		// components; ResetToBeginning then restarts it from time zero.
		if( _objMainBoard.GetComponent<TweenPosition>() == null )
		{
			tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
		}
		tweenPosition.ResetToBeginning();
		tweenPosition.from = new Vector3( -1500.0f, 0.0f, 0.0f );
		tweenPosition.to = new Vector3( 0.0f, 0.0f, 0.0f );
		tweenPosition.duration = 0.5f;
		tweenPosition.ignoreTimeScale = false;
		// Same reverse curve as the close branch of Move_LargeBoard: x goes from 0, bumps to 75,
		// then ends at -1500.
		tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));
		EventDelegate deligate = new EventDelegate();
		// Bound by method name, so the string must match DestroyAndShowTicket exactly.
		deligate.Set( gameObject.GetComponent<CPopupMailManagerKakao>(), "DestroyAndShowTicket" );
		tweenPosition.SetOnFinished( deligate );
		tweenPosition.Play();

		// SoundManager;
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );

	}

	/// <summary>
	/// Reached only as the tween finish callback named in Destroy_AndShowTicket.
	/// </summary>
	void	DestroyAndShowTicket()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMailBoxAndShowTicket();
	}

    public void Check_GiftMailCount() { }


    public void Check_RequestMailCount() { }

	/// <summary>
	/// Hides m_ObjFriendKakao on every call; isShow is not read, so the request tab does not show
	/// it either.
	/// </summary>
	void	Show_FriendKakao( bool isShow )
	{
		m_ObjFriendKakao.SetActive( false );
	}

	/// <summary>
	/// Button handler for the request tab: plays the click sound, then does the same work as
	/// Check_RequestTab.
	/// </summary>
	public void	Click_RequestTab()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );

		m_MessageTab = Map_Define.emMessageTab.emMessageTab_Request;
		m_ObjButtonReceiveAll.SetActive( false );

		m_PSCTabMessage.SetSprite( "b_rank_me_on" );
		m_PSCTabGift.SetSprite( "b_rank_me_off" );
		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount );
        m_ObjPanelMessage.SetActive(true);
		m_ObjPanelGift.SetActive( false );

		Show_FriendKakao( true );

		string stText = string.Format( CLocalizeManager.GetLocalizeText( "ID_PopupMailManagerKakao_MessageText" ), CLocalizeManager.GetLocalizeText( "ID_MainManager_Message" ), _strMaxCount, _strMaxDays );
		CLocalizeManager.LocalizeLabel( m_UITextMessageText, "ID_PopupMailManagerKakao_MessageText", stText );
		if( SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count == 0 )
		{
			m_ObjKebinMessage.SetActive( true );
			CLocalizeManager.LocalizeLabel( m_UITextNoMessage, "ID_PopupMailManagerKakao_NoMessage" );
		}
		else
		{
			m_ObjKebinMessage.SetActive( false );
		}
	}

	/// <summary>
	/// Switches to the request tab without a sound. It marks the tab current, swaps the tab
	/// sprites, shows the message panel, refreshes the count and message text, and shows the
	/// placeholder when the request list is empty.
	/// </summary>
	public void	Check_RequestTab()
	{
		m_MessageTab = Map_Define.emMessageTab.emMessageTab_Request;
		m_ObjButtonReceiveAll.SetActive( false );



		m_PSCTabMessage.SetSprite( "b_rank_me_on" );
		m_PSCTabGift.SetSprite( "b_rank_me_off" );
		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount );
		m_ObjPanelMessage.SetActive( true );
		m_ObjPanelGift.SetActive( false );
		Show_FriendKakao( true );

		string stText = string.Format( CLocalizeManager.GetLocalizeText( "ID_PopupMailManagerKakao_MessageText" ), CLocalizeManager.GetLocalizeText( "ID_MainManager_Message" ), _strMaxCount, _strMaxDays );
		CLocalizeManager.LocalizeLabel( m_UITextMessageText, "ID_PopupMailManagerKakao_MessageText", stText );
		if( SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count == 0 )
		{
			m_ObjKebinMessage.SetActive( true );
			CLocalizeManager.LocalizeLabel( m_UITextNoMessage, "ID_PopupMailManagerKakao_NoMessage" );
		}
		else
		{
			m_ObjKebinMessage.SetActive( false );
		}
	}

	/// <summary>
	/// Click-sound version of Check_GiftTab; the rest of the body is the same.
	/// </summary>
	public void	Click_GiftTab()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );

		m_MessageTab = Map_Define.emMessageTab.emMessageTab_Gift;
		m_ObjButtonReceiveAll.SetActive( true );



		m_PSCTabMessage.SetSprite( "b_rank_me_off" );
		m_PSCTabGift.SetSprite( "b_rank_me_on" );
		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount );
		m_ObjPanelMessage.SetActive( false );
		m_ObjPanelGift.SetActive( true );
		Show_FriendKakao( false );

		string stText = string.Format( CLocalizeManager.GetLocalizeText( "ID_PopupMailManagerKakao_MessageText" ), CLocalizeManager.GetLocalizeText( "ID_MainManager_Present" ), _strMaxCount, _strMaxDays );
		CLocalizeManager.LocalizeLabel( m_UITextMessageText, "ID_PopupMailManagerKakao_MessageText", stText );
		// On an empty gift list the placeholder is shown and the button hidden; otherwise the
		// button is shown, but the SetActive(false) after this branch hides it again in both
		// cases.
		if( SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count == 0 )
		{
			m_ObjKebinGift.SetActive( true );
			CLocalizeManager.LocalizeLabel( m_UITextNoGift, "ID_PopupMailManagerKakao_NoGift" );
			m_ObjButtonReceiveAll.SetActive( false );
		}
		else
		{
			m_ObjKebinGift.SetActive( false );
			m_ObjButtonReceiveAll.SetActive( true );
		}

		m_ObjButtonReceiveAll.SetActive( false );
	}

	/// <summary>
	/// Also the landing tab for players without the isFBLogin flag, called from Init_Popup.
	/// </summary>
	public void	Check_GiftTab()
	{		
		m_MessageTab = Map_Define.emMessageTab.emMessageTab_Gift;
		m_ObjButtonReceiveAll.SetActive( true );

		m_PSCTabMessage.SetSprite( "b_rank_me_off" );
		m_PSCTabGift.SetSprite( "b_rank_me_on" );

		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount );
		m_ObjPanelMessage.SetActive( false );
		m_ObjPanelGift.SetActive( true );
		Show_FriendKakao( false );

		string stText = string.Format( CLocalizeManager.GetLocalizeText( "ID_PopupMailManagerKakao_MessageText" ), CLocalizeManager.GetLocalizeText( "ID_MainManager_Present" ), _strMaxCount, _strMaxDays );
		CLocalizeManager.LocalizeLabel( m_UITextMessageText, "ID_PopupMailManagerKakao_MessageText", stText );
		if( SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count == 0 )
		{
			m_ObjKebinGift.SetActive( true );
			CLocalizeManager.LocalizeLabel( m_UITextNoGift, "ID_PopupMailManagerKakao_NoGift" );
			m_ObjButtonReceiveAll.SetActive( false );
		}
		else
		{
			m_ObjKebinGift.SetActive( false );
			m_ObjButtonReceiveAll.SetActive( true );
		}

		m_ObjButtonReceiveAll.SetActive( false );
	}

	/// <summary>
	/// Opens (isClose false) or closes (isClose true) the popup by tweening the board's local x
	/// between -1500 and 0 over 0.5 s. With ignoreTimeScale false the tween follows scaled time, so
	/// a zero time scale holds the board in place.
	/// </summary>
	public void	Move_LargeBoard( bool isClose )
	{
		if( !isClose )
		{
			// Puts the popup root itself at the origin; only the board child moves in the tween.
			transform.localPosition = Vector3.zero;

			TweenPosition tweenPosition = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3( -1500.0f, 0.0f, 0.0f );
			tweenPosition.to = new Vector3( 0.0f, 0.0f, 0.0f );
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			// The curve factor rises from 0 to 1.05 at 70% and settles at 1, so x goes from -1500,
			// overshoots to 75 (-1500 + 1.05 × 1500), then rests at 0.
			tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
			tweenPosition.Play();
		}
		else
		{
			TweenPosition tweenPosition = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3( -1500.0f, 0.0f, 0.0f );
			tweenPosition.to = new Vector3( 0.0f, 0.0f, 0.0f );
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			// Reverse curve: the factor starts at 1 (x = 0), bumps to 1.05 (x = 75) at 30%, then
			// falls to 0, so the board ends at x = -1500 before the finish callback fires.
			tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));
			EventDelegate deligate = new EventDelegate();
			// Calls Destroy_Popup by name when the tween finishes, which passes destruction to
			// CMainSceneManager.
			deligate.Set( gameObject.GetComponent<CPopupMailManagerKakao>(), "Destroy_Popup" );
			tweenPosition.SetOnFinished( deligate );
			tweenPosition.Play();

			// SoundManager;
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );	
		}
	}

	// BUTTON_EVENT
	public void	OnCloseClick()
	{
		// Plays Button_Close here, and Move_LargeBoard(true) then plays PopupUp_Close, so a close
		// click fires both sounds.
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
		Move_LargeBoard( true );
	}

	public void	OnCollectAllClick()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );

		// Sends only when the gift list is non-empty. The request carries a new mail with
		// iMail_Num 0, a null friend record and three true flags. It runs as a coroutine on this
		// popup, so it stops if the popup is destroyed first.
		if( SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count > 0 )
		{
			CFileManger.mcd_FacebookUserInfo friendData = null;
			CFileManger.mcd_Mail data = new CFileManger.mcd_Mail();
			data.iMail_Num = 0;
			StartCoroutine( SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer( data, friendData, true, true, true ) );
		}
	}

	// TAP_EVENT
	public void	OnMessageClick()
	{
		// Lighter tab switch: it swaps sprites, panels and the count label but leaves
		// m_MessageTab, the message text and the empty placeholders as they were, so a later
		// Reset_CreateItem still follows the previously stored tab.
		m_ObjButtonReceiveAll.SetActive( false );

		m_PSCTabMessage.SetSprite( "b_rank_me_on" );
		m_PSCTabGift.SetSprite( "b_rank_me_off" );
		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count + " / " + _strMaxCount );
		m_ObjPanelMessage.SetActive( true );
		m_ObjPanelGift.SetActive( false );
	}

	public void	OnGiftClick()
	{
		m_ObjButtonReceiveAll.SetActive( true );

		m_PSCTabMessage.SetSprite( "b_rank_me_off" );
		m_PSCTabGift.SetSprite( "b_rank_me_on" );
		CLocalizeManager.LocalizeLabel( m_UITextMessageCount, "ID_PopupMail_RequestCount", string.Empty + SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count + " / " + _strMaxCount );
		m_ObjPanelMessage.SetActive( false );
		m_ObjPanelGift.SetActive( true );

		// Undoes the SetActive(true) above, so this path leaves the receive-all button hidden.
		m_ObjButtonReceiveAll.SetActive( false );
	}
}
