/*
 * Shows a modal text popup whose title, description, button label, cat sprite and button
 * visibility all depend on one popup-type value. Init_Popup stores that type, sizes the boards for
 * the current orientation, fills the labels and then tweens the main board open. The click
 * handlers and Close_Popup use the stored type to pick an exit path. Currency-shortage types
 * shrink the board and then go through DestroyPopupAndGoShop. The event-success type starts the
 * next popup through CPopupManager.StartPopup. Every other type shrinks the board and then asks
 * the main scene manager to destroy the popup.
 */
using UnityEngine;

public class CPopupTextMessage : MonoBehaviour {
	
	public GameObject 	m_MainBoard;
	public GameObject    m_ScaleBoard;
	
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDescription;
	public UGUI_CustomText m_UITextButtonText;
	
	public GameObject	m_ButtonOK;
	public GameObject	m_ButtonClose;

	public PackerSpriteChanger m_SpriteCat;

	/// <summary>
	/// Last orientation seen; Update compares against it so the scale board is resized only when
	/// the orientation actually changes, not every frame.
	/// </summary>
	ScreenOrientation	PreOrientation;

	/// <summary>
	/// Set only by Init_Popup and read by every close path and by Destroy_PopupTextMessage, so
	/// Init_Popup must run before any button can be clicked.
	/// </summary>
	Map_Define.emTextPopupType m_PopupType;

	void OnDestroy()
	{
		m_MainBoard			= null;
		m_ScaleBoard = null;
		m_UITextTitle		= null;
		m_UITextDescription	= null;
		m_UITextButtonText	= null;
		
		m_ButtonOK			= null;
		m_ButtonClose		= null;
		m_SpriteCat			= null;
	}
			
	void Awake()
	{
		// Seeding with the current orientation keeps the first Update from treating it as a
		// change; the starting scale comes from Init_Popup instead.
		PreOrientation = Screen.orientation;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (PreOrientation != Screen.orientation)
		{
			PreOrientation = Screen.orientation;
			// Landscape shrinks the scale board to 0.8 and portrait restores 1; any other
			// orientation type leaves the scale untouched. Init_Popup repeats this rule, so both
			// places must be changed together.
			if( CUtil.GetOrientationType() == emOrientation.LandscapView )
			{
				m_ScaleBoard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
			{
				m_ScaleBoard.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}
	
	public void Click_ButtonClose()
	{
		// In the title scene the popup closes at once, without the button sound and without the
		// event or shop handling below.
		if( Application.loadedLevelName.Equals( SceneManager.strSceneNameTitleScene ) )
		{
			this.Move_LargeBoard(true);	
			return;
		}
	
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		
		//만약 이벤트 보상이 나오는 거라면.하하하...
		if (m_PopupType == Map_Define.emTextPopupType.emTextPopupType_EventSuccess) {
			// The next popup starts right away, while this board is still shrinking; the popup
			// still closes afterwards.
			CPopupManager.StartPopup ();
		}
		this.Move_LargeBoard( true );	
	}
	
	public void Click_ButtonOk()
	{
		if( Application.loadedLevelName.Equals( SceneManager.strSceneNameTitleScene ) )
		{
			this.Move_LargeBoard(true);	
			return;
		}
		
		
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		// 재화부족으로 상점창을 열어주는 경우
		if( m_PopupType == Map_Define.emTextPopupType.emTextPopupType_NoGold
			|| m_PopupType == Map_Define.emTextPopupType.emTextPopupType_NoRuby
			|| m_PopupType == Map_Define.emTextPopupType.emTextPopupType_NoHeart )
		{
			// ClosePopup_GoShop is used instead of Move_LargeBoard here, so the close sound in
			// Move_LargeBoard does not play on this path and destruction goes through
			// DestroyPopupAndGoShop.
			ClosePopup_GoShop();
		}
		else if (m_PopupType == Map_Define.emTextPopupType.emTextPopupType_EventSuccess)
		{	
			CPopupManager.StartPopup ();
			this.Move_LargeBoard (true);
		}
		else
		{
			this.Move_LargeBoard( true );
		}
	}
	
	/// <summary>
	/// Closing path with no button sound and no title-scene check, unlike the two click handlers;
	/// the event-success type still starts the next popup.
	/// </summary>
	public void Close_Popup()
	{
		//만약 이벤트 보상이 나오는 거라면.하하하...
		if (m_PopupType == Map_Define.emTextPopupType.emTextPopupType_EventSuccess) {
			CPopupManager.StartPopup ();
		}
		
		this.Move_LargeBoard( true );
	}

	/// <summary>
	/// Called by name from the closing tween's finish delegate in Move_LargeBoard, so renaming it
	/// stops the popup from being destroyed without any compile error.
	/// </summary>
	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTextMessage(m_PopupType);
	}

	/// <summary>
	/// Runs when the shrink from ClosePopup_GoShop ends. Ruby and Heart open the matching shop tab
	/// first, NoGold opens no shop, and all three then destroy this popup.
	/// </summary>
	void DestroyPopupAndGoShop()
	{	
		// 재화부족으로 상점창을 열어주는 경우
		if( m_PopupType == Map_Define.emTextPopupType.emTextPopupType_NoRuby )
		{
			//상점:보석
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Ruby);
		}
		else if( m_PopupType == Map_Define.emTextPopupType.emTextPopupType_NoHeart )
		{
			//상점:하트
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShop(Map_Define.emShopItem.emShopItem_Heart);
		}

		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTextMessage(m_PopupType);
	}
	
	void ClosePopup_GoShop()
	{
		// Uses the same 0.1 s linear shrink to 0.6 as Move_LargeBoard(true), but with a different
		// finish callback and no close sound.
		TweenScale ts = TweenScale.Begin(m_MainBoard, 0.1f, new Vector3(0.6f, 0.6f, 0.6f));
		ts.method = UITweener.Method.Linear;
		
		EventDelegate ed = new EventDelegate();
		// The method is looked up on this component by its string name when the tween finishes.
		ed.Set(gameObject.GetComponent<CPopupTextMessage>(), "DestroyPopupAndGoShop");	
		m_MainBoard.GetComponent<TweenScale>().SetOnFinished( ed );
	}

	/// <summary>
	/// With false, the popup is centred and the board bounces from its current scale (0.6 after
	/// Init_Popup) up to 1 over 0.5 s. With true, the board shrinks linearly to 0.6 in 0.1 s and
	/// Destroy_Popup runs when the shrink ends.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if( isClose == false )	// 화면 열기.
		{
			transform.localPosition = Vector3.zero;
						
			TweenScale ts = TweenScale.Begin(m_MainBoard, 0.5f, new Vector3(1f, 1f, 1f));
			ts.method = UITweener.Method.BounceIn;
		}
		else
		{
			TweenScale ts = TweenScale.Begin(m_MainBoard, 0.1f, new Vector3(0.6f, 0.6f, 0.6f));
			ts.method = UITweener.Method.Linear;
			
			EventDelegate ed = new EventDelegate();
			ed.Set(gameObject.GetComponent<CPopupTextMessage>(), "Destroy_Popup");
			m_MainBoard.GetComponent<TweenScale>().SetOnFinished( ed );

			
			// The sound plays as the shrink starts, not when the popup is destroyed.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
	
	public void Init_Popup(Map_Define.emTextPopupType mType)
	{
		m_PopupType = mType;
		// The board starts at 0.6 so that the opening tween in Move_LargeBoard grows it from 0.6
		// to 1.
		m_MainBoard.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		if( CUtil.GetOrientationType() == emOrientation.LandscapView )
		{
			m_ScaleBoard.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView )
		{
			m_ScaleBoard.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		// Only some cases set the cat sprite. The timeout and Game Center cases never set the
		// button text, so that label keeps its earlier text. Types not listed keep their labels
		// and button visibility but still open.
		switch(m_PopupType)
		{
		case Map_Define.emTextPopupType.emTextPopupType_BuyFinish:	//상점에서 구매를 완료한 경우.
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_BuyItem" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_Purchase" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			// With the close button hidden, OK is the only way to dismiss this popup.
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_DontBuyItem:	//캐릭터 보유중일땐,
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_ItemAlready" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_NoGold:					//재화부족으로 상점 보여줄때,
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnoughGold" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_Shop" );
			// Shortage types show both buttons: OK heads for the shop, while the close button only
			// dismisses the popup.
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_NoRuby:					//재화부족으로 상점 보여줄때,
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnoughRubies" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_Shop" );
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_NoHeart:				//재화부족으로 상점 보여줄때,
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnoughHeart" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_Shop" );
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_FullHeart:
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_FullHeartTitle" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_FullHeart" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_GetRuby:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Ruby" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_ReceiveRuby" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_CancelBuyRuby:			//루비 구매 취소.
			m_SpriteCat.SetSprite("c_cat_1");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Ruby" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_CancelBuyRuby" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_DontGoStage:			// 스테이지에 진행하지 못했을때,
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnjoyUpdate" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_NotAvailableItem:
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_InvalidItem" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_FinishSendMessage:		// Friend Message Send Success
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_FinishSendMessage" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_FacebookNetworkTimeOut:
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Failed" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_NetworkConnection" );
			// No button label is localized here, so the OK button shows whatever text the label
			// already holds.
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_DontLoginGameCenter:
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_DontLoginGameCenter" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_AlreadyFacebookPaid: // Facebook Reward - Check the Reward
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_FirstFacebook" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_RewardAlready" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_NoGiftHeart:
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_NoGiftHeart" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_CostumeUnlock:	//코스튬 해금 알림.
			m_SpriteCat.SetSprite("c_cat_2");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice" );
			// The localized string is run through string.Format with 5, so a {0} placeholder in it
			// becomes "5"; a string without a placeholder is unchanged.
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_CostumeUnlock", string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTextMessage_CostumeUnlock"), 5));
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		// Both buttons are shown, and either one, as well as Close_Popup, calls StartPopup before
		// closing.
		case Map_Define.emTextPopupType.emTextPopupType_EventSuccess: //이벤트보상
			m_SpriteCat.SetSprite("c_cat_1");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupTextMessage_EventSuccessTitle" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_EventSuccessDesc" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_EventRewardToMail:
			m_SpriteCat.SetSprite("c_cat_1");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupTextMessage_EventRewardToMailTitle" );
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_EventRewardToMailDesc" );
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case Map_Define.emTextPopupType.emTextPopupType_UpdateStage:	//덜마무리된스테이지
		      // This case writes fixed text straight into the labels instead of using localization
		      // keys, and leaves the cat sprite and both buttons as they were.
		      m_UITextTitle.mText = "Update Change Stage";
              m_UITextDescription.mText = "Change Stage Ready";
              CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK" );
              break;
		}
		
		// The open tween is started last, after all text and buttons are set, so the board appears
		// already filled in.
		Move_LargeBoard( false );
	}
}
