/*
 * Shows a mail popup for receiving, sending or requesting items between friends. Init_Popup stores
 * the mail type, mail and friend data, turns on the board that matches the type, and fills in its
 * icon and localized text. It then slides the inherited _objMainBoard in with
 * Move_LargeBoard(false). Each button calls Move_LargeBoard(true), which slides the board out and,
 * when that tween finishes, calls Destroy_Popup by name so CMainSceneManager receives the stored
 * type, mail, friend and _bSendHeart choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReceiveItem : CBasePopup
{
	public PackerSpriteChanger m_SpriteItem;

	public PackerSpriteChanger m_SpriteSendItem;

	public GameObject m_ObjReceiveBoard;

	public GameObject m_ObjReceiveAllBoard;

	public GameObject m_ObjSendBoard;

	public GameObject m_ObjWakeupBoard;

	public GameObject m_ObjInviteBoard;

	public GameObject m_ObjRequestKeyBoard;

	public GameObject m_ObjButtonOK;

	public GameObject m_ObjButtonCancel;

	public UGUI_CustomText m_UITextOk;

	public UGUI_CustomText m_UITextCancel;

	public UGUI_CustomText m_UITextAmount;

	public UGUI_CustomText m_UITextReceiveAllText;

	public UGUI_CustomText m_UITextReceiveText;

	public UGUI_CustomText m_UITextSendText;

	public UGUI_CustomText m_UITextWakeupText;

	public UGUI_CustomText m_UITextInviteText;

	public UGUI_CustomText m_UITextRequestKeyText;

	/// <summary>
	/// Chosen in Init_Popup and passed back unchanged to CMainSceneManager on close.
	/// </summary>
	private emMailType _EmMailType;

	private CFileManger.mcd_Mail _MailInfo;

	private CFileManger.mcd_FacebookUserInfo _FriendInfo;

	private bool bNoFriend;

	/// <summary>
	/// OK sets this to true and Cancel to false; the close button leaves it as it was, which is
	/// false unless set earlier.
	/// </summary>
	private bool _bSendHeart;

	/// <summary>
	/// Clears the inspector references to boards, buttons and texts when the popup object is
	/// destroyed.
	/// </summary>
	private void OnDestroy()
	{
		m_SpriteItem = null;

		m_ObjReceiveBoard = null;
		m_ObjReceiveAllBoard = null;
		m_ObjSendBoard = null;
		m_ObjWakeupBoard = null;
		m_ObjInviteBoard = null;
		m_ObjRequestKeyBoard = null;

		m_ObjButtonOK = null;
		m_ObjButtonCancel = null;

		m_UITextOk = null;
		m_UITextCancel = null;
		m_UITextAmount = null;
		m_UITextReceiveAllText = null;
		m_UITextReceiveText = null;
		m_UITextSendText = null;
		m_UITextRequestKeyText = null;
	}

	private void Start()
	{

	}

	private void Update()
	{

	}

	/// <summary>
	/// These CBasePopup hooks are empty; all setup happens in Init_Popup.
	/// </summary>
	public override void OnInit()
	{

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

	private void Destroy_Popup()
	{
		// The close tween's finish handler calls this method by its name as a string, so renaming
		// it stops the popup from being handed back.
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupShowMail(_EmMailType, _MailInfo, _FriendInfo, _bSendHeart);
	}

	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			// Resets this popup's own position; only the main board is animated.
			this.transform.localPosition = Vector3.zero;

			TweenPosition tPosition = null;

			// An existing tween is reused, so repeated opens or closes do not stack TweenPosition
			// components.
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tPosition = _objMainBoard.GetComponent<TweenPosition>();
			}

			// The reset comes before from/to are changed, so the new run starts at factor 0.
			tPosition.ResetToBeginning();
			tPosition.from = new Vector3(0f, 2000f, 0f);
			tPosition.to = new Vector3(0f, 0f, 0f);
			tPosition.duration = 0.5f;
			// The slide follows Time.timeScale, so a time scale of 0 freezes it.
			tPosition.ignoreTimeScale = false;
			// NGUI lerps from→to by the curve value without clamping. At 70% of the run the factor
			// 1.05 puts y at 2000 - 1.05*2000 = -100, a small overshoot below centre before it
			// settles at 0.
			tPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0, 0), new Keyframe(0.7f, 1.05f, 0, 0), new Keyframe(1f, 1f, 0, 0));

			tPosition.Play();
		}
		else
		{
			TweenPosition tPosition = null;

			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tPosition = _objMainBoard.GetComponent<TweenPosition>();
			}

			tPosition.ResetToBeginning();
			// With `from` below the screen and a curve running from 1 to 0, the board starts at
			// centre (factor 1 gives `to`) and ends at y = -2000.
			tPosition.from = new Vector3(0f, -2000f, 0f);
			tPosition.to = new Vector3(0f, 0f, 0f);
			tPosition.duration = 0.5f;
			tPosition.ignoreTimeScale = false;
			// At 30% of the run the factor 1.05 gives y = -2000 + 1.05*2000 = 100, a short rise
			// before the board drops away.
			tPosition.animationCurve = new AnimationCurve(new Keyframe(0, 1f, 0, 0), new Keyframe(0.3f, 1.05f, 0, 0), new Keyframe(1f, 0f, 0, 0));

			EventDelegate onFinish = new EventDelegate();
			// Destroy_Popup is found by name. SetOnFinished replaces any earlier finish handler on
			// the reused tween.
			onFinish.Set(base.gameObject.GetComponent<ReceiveItem>(), "Destroy_Popup");
			tPosition.SetOnFinished(onFinish);

			tPosition.Play();

			// The close sound plays as the slide starts, on top of any button sound the caller
			// played.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Click_ButtonClose()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

		Move_LargeBoard(true);
	}

	public void Click_ButtonOK()
	{
		// The choice reaches CMainSceneManager only when the close tween ends.
		_bSendHeart = true;

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		Move_LargeBoard(true);
	}

	public void Click_ButtonCancel()
	{
		_bSendHeart = false;

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		Move_LargeBoard(true);
	}

	public void Init_Popup(emMailType mType, int nRewardType, CFileManger.mcd_Mail mMailInfo, CFileManger.mcd_FacebookUserInfo mFriendInfo)
	{
		// Parks the board off screen before its content is filled in, so it stays out of view
		// until the slide-in tween runs.
		_objMainBoard.transform.localPosition = new Vector3(0, 2000, 0); //안드로이드에서 가끔씩 이상하게 뜨는 문제 방지용

		_EmMailType = mType;
		_MailInfo   = mMailInfo;
		_FriendInfo = mFriendInfo;

		//Local
		CLocalizeManager.LocalizeLabel(m_UITextOk,		"ID_PopupShowMail_Confirm");
		CLocalizeManager.LocalizeLabel(m_UITextCancel,	"ID_PopupCheckLanguage_Cancel");

		// A single centred OK button is used here: OK moves to x = 0 and Cancel is hidden, and
		// RECEIVEALL does the same.
		if (_EmMailType == emMailType.RECEIVE) // ★받기★
		{
			m_ObjButtonOK.transform.localPosition = new Vector3(0, m_ObjButtonOK.transform.localPosition.y);
			m_ObjButtonCancel.SetActive(false);

			m_ObjReceiveBoard.SetActive(true);

			string strRewardType = string.Empty;

			// Maps the reward source code to a label; any code not listed stays empty except
			// 11–99, which all read as an event reward.
			switch (nRewardType)
			{ 
				case 0:
					m_UITextReceiveText.mText = string.Empty;
					break;
				case 1:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardFacebookConnect");
					break;
				case 2:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardFriendAdd");
					break;
				case 3:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardGoodReview");
					break;
				case 100:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardGoogleQuest");
					break;
				case 101:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardGoogleGift");
					break;
				case 103:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardGetBadge");
					break;
				case 102:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardGet09Badge");
					break;
				case 104:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardFriendFeed");
					break;
				case 105:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardFailed");
					break;
				case 106:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardDaily");
					break;
				case 131:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_LongTime");
					break;
				case 109:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardFacebookShare");
					break;
				case 110:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardCoupon");
					break;
				case 111:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardCostume");
					break;
				case 112:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardEventAlarm");
					break;
				case 51001:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Achievement");
					break;
				case 51002:
					strRewardType = CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Achievement");
					break;
				default:
					// Both bounds are exclusive, so 42 gets the event text while 10 or 107 leave
					// strRewardType empty.
					if (nRewardType > 10 && nRewardType < 100)
					{
						strRewardType = CLocalizeManager.GetLocalizeText("ID_PopupShowMail_RewardEvent");
					}
					break;
			}

			// With code 0, strRewardType is still empty, so the message placeholder is filled with
			// nothing.
			if (nRewardType == 0)
			{
				string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Receive"), strRewardType);

				CLocalizeManager.LocalizeLabel(m_UITextReceiveText, "ID_ReceiveItem_Receive", strMessage);
			}
			else
			{				
				string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Receive"), strRewardType);

				CLocalizeManager.LocalizeLabel(m_UITextReceiveText, "ID_ReceiveItem_Receive", strMessage);
			}
				
			// Codes 501, 503, 523 and 505 get a 2x scale, and codes 101 and 151–154 get 1x in x
			// and y. Any other code keeps whatever sprite and scale the object already has.
			switch(_MailInfo.iItem_Type)
			{
				case 501: //보석
					m_SpriteItem.SetSprite("i_shop_ruby_1");
					m_SpriteItem.transform.localScale = new Vector3(2f, 2f, 2f);
					break;
				case 503: //하트
				case 523:
					m_SpriteItem.SetSprite("i_life_message");
					m_SpriteItem.transform.localScale = new Vector3(2f, 2f, 2f);
					break;
				case 505: //열쇠
					m_SpriteItem.SetSprite("i_key_message");
					m_SpriteItem.transform.localScale = new Vector3(2f, 2f, 2f);
					break;
				case 101: //가로폭탄
					m_SpriteItem.SetSprite("i_game_item_3");
					m_SpriteItem.transform.localScale = new Vector3(1f, 1f, 2f);
					break;
				case 151: //주먹 아이템
					m_SpriteItem.SetSprite("i_game_item_2");
					m_SpriteItem.transform.localScale = new Vector3(1f, 1f, 2f);
					break;
				case 152: //색 바꾸기
					m_SpriteItem.SetSprite("i_game_item_1");
					m_SpriteItem.transform.localScale = new Vector3(1f, 1f, 2f);
					break;
				case 153: //망치
					m_SpriteItem.SetSprite("i_game_item_0");
					m_SpriteItem.transform.localScale = new Vector3(1f, 1f, 2f);
					break;
				case 154: //블로커 부수기
					m_SpriteItem.SetSprite("i_game_item_6");
					m_SpriteItem.transform.localScale = new Vector3(1f, 1f, 2f);
					break;
			}

			// Sizes the Image to the chosen sprite's own pixel size; the scale set above then
			// multiplies that size.
			m_SpriteItem.GetComponent<Image>().SetNativeSize();

			// The count comes straight from the mail data as a string, and this path needs
			// _MailInfo to be non-null.
			CLocalizeManager.LocalizeLabel(m_UITextAmount, "ID_PopupShowMail_Count", _MailInfo.strItem_Count);
		}
		else if (_EmMailType == emMailType.RECEIVEALL) //모두 받기
		{
			m_ObjReceiveAllBoard.SetActive(true);

			CLocalizeManager.LocalizeLabel(m_UITextReceiveAllText, "ID_ReceiveItem_ReceiveAll");

			m_ObjButtonOK.transform.localPosition = new Vector3(0, m_ObjButtonOK.transform.localPosition.y);
			m_ObjButtonCancel.SetActive(false);
		}
		else if (_EmMailType == emMailType.SEND) //하트 보내기
		{
			m_ObjSendBoard.SetActive(true);

			// This branch needs _FriendInfo, whose nickname fills the send message.
			m_SpriteSendItem.SetSprite("i_life_message"); //클리어 하트 하드 코딩

			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Send"), _FriendInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextSendText, "ID_ReceiveItem_Send", strMessage);
		}
		else if (_EmMailType == emMailType.BOASTSCORE)  //점수 자랑하기
		{
			m_ObjSendBoard.SetActive(true);

			m_SpriteSendItem.SetSprite("i_shop_ruby_1");
			m_SpriteSendItem.GetComponent<Image>().SetNativeSize();

			// The score and level boasts take the friend's name from CMainSceneManager, not from
			// the mFriendInfo argument.
			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupReceiveItem_BoastScore"), SingletonNotCreate<CMainSceneManager>.Instance.m_FriendStageInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextSendText, "ID_PopupReceiveItem_BoastScore", strMessage);
		}
		else if (_EmMailType == emMailType.BOASTLEVEL)  //레벨 자랑하기
		{
			m_ObjSendBoard.SetActive(true);

			m_SpriteSendItem.SetSprite("i_shop_ruby_1");
			m_SpriteSendItem.GetComponent<Image>().SetNativeSize();

			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupReceiveItem_BoastLevel"), SingletonNotCreate<CMainSceneManager>.Instance.m_FriendKakaoInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextSendText, "ID_PopupReceiveItem_BoastLevel", strMessage);
		}
		else if (_EmMailType == emMailType.BOASTEPISODE)  //에피소드 자랑하기
		{
			m_ObjSendBoard.SetActive(true);

			// From here on, the icon is set on m_SpriteItem, not m_SpriteSendItem, and each branch
			// needs _FriendInfo to be non-null.
			m_SpriteItem.SetSprite("i_life_message");

			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupReceiveItem_BoastEpisode"), _FriendInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextSendText, "ID_PopupReceiveItem_BoastEpisode", strMessage);
		}
		else if (_EmMailType == emMailType.WAKEUP) //하트 보내기(깨우기)
		{
			m_ObjWakeupBoard.SetActive(true);

			m_SpriteItem.SetSprite("i_life_message");

			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Wakeup"), _FriendInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextWakeupText, "ID_ReceiveItem_Wakeup", strMessage);
		}
		else if (_EmMailType == emMailType.INVITE) //하트 보내기(초대)
		{
			m_ObjInviteBoard.SetActive(true);

			m_SpriteItem.SetSprite("i_life_message");

			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Invite"), _FriendInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextInviteText, "ID_ReceiveItem_Invite", strMessage);
		}
		else if (_EmMailType == emMailType.REQUESTKEY) //스페셜 키 요청보내기(초대)
		{
			m_ObjRequestKeyBoard.SetActive(true);

			m_SpriteItem.SetSprite("i_key_message");

			// The request-key board reuses the invite text key, filled with the friend's nickname.
			string strMessage = string.Format(CLocalizeManager.GetLocalizeText("ID_ReceiveItem_Invite"), _FriendInfo.strNick_Name);
			CLocalizeManager.LocalizeLabel(m_UITextRequestKeyText, "ID_ReceiveItem_Invite", strMessage);
		}

		// This runs for every type; if no branch matched, only the buttons are localized and the
		// board still slides in.
		Move_LargeBoard(false);
	}

	/// <summary>
	/// The body is empty, so calling this changes nothing.
	/// </summary>
	private void SetDressTeuxre(Texture2D texture)
	{

	}
}
