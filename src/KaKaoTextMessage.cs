/*
 * Shows a notice popup whose texts, character sprite and button visibility are chosen by a text
 * popup type. Init_Popup stores the type, fills the labels and slides the board in from above. The
 * click handlers and Close_Popup then read that stored type to decide whether to slide the board
 * out, to start the next popup check first, or to slide out and open the shop. Each slide-out
 * tween calls back, by method name, into Destroy_Popup or DestroyPopupAndGoShop, which hand the
 * type to the main scene manager for removal. Init_Popup therefore has to run before any button is
 * pressed.
 */
using UnityEngine;
using System;
using static Map_Define;

/// <summary>
/// 간단한 팝업.
/// </summary>
public class KaKaoTextMessage : CBasePopup
{
	/// *** Inspector's members * * * * * * * * * * * * * * * * * * * * * * * * ///
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDescription;
	public UGUI_CustomText m_UITextButtonText;
	public PackerSpriteChanger m_PSCKevin;
	public GameObject m_ButtonOK;
	public GameObject m_ButtonClose;

	/// *** Variables * * * * * * * * * * * * * * * * * * * * * * * * * * * * * ///
	private emTextPopupType m_PopupType;

	/// <summary>
	/// The lifecycle overrides are left empty. All setup happens in Init_Popup, which the opener
	/// calls with a type.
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


	/// <summary>
	/// Drops the Inspector references when the object is destroyed; m_PSCKevin is not cleared here.
	/// </summary>
	void OnDestroy()
	{
		m_UITextTitle = null;
		m_UITextDescription = null;
		m_UITextButtonText = null;

		m_ButtonOK = null;
		m_ButtonClose = null;
	}


	/// <summary>
	/// In the title scene the board just slides out, skipping the button sound and the next-popup
	/// check. Elsewhere an EventSuccess popup starts the next popup check before the slide-out
	/// begins.
	/// </summary>
	public void Click_CloseButton()
	{
		if(UnityEngine.Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			Move_LargeBoard(true);
			return;
		}
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		if(m_PopupType == emTextPopupType.emTextPopupType_EventSuccess)
		{
			CPopupManager.StartPopup();
		}
		Move_LargeBoard(true);
	}


	/// <summary>
	/// Uses the same title-scene shortcut as the close button, so in that scene a NoRuby or NoHeart
	/// popup does not open the shop.
	/// </summary>
	public void Click_OkButton()
	{
		if(UnityEngine.Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			Move_LargeBoard(true);
			return;
		}
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		// Only NoRuby and NoHeart lead to the shop. Every other type, NoGold included, just slides
		// out; EventSuccess first starts the next queued popup check, as the close button does.
		if(m_PopupType == emTextPopupType.emTextPopupType_NoRuby)
		{
			ClosePopup_GoShop();
		}
		else if(m_PopupType == emTextPopupType.emTextPopupType_NoHeart)
		{
			ClosePopup_GoShop();
		}
		else if(m_PopupType == emTextPopupType.emTextPopupType_NoGold)
		{
			Move_LargeBoard(true);
		}
		else if(m_PopupType == emTextPopupType.emTextPopupType_EventSuccess)
		{
			CPopupManager.StartPopup();
			Move_LargeBoard(true);
		}
		else
		{
			Move_LargeBoard(true);
		}
	}


	/// <summary>
	/// Closes without the title-scene check or a button sound of its own; the slide-out still plays
	/// its close sound.
	/// </summary>
	public void Close_Popup()
	{
		if(m_PopupType == emTextPopupType.emTextPopupType_EventSuccess)
		{
			// 다음 팝업 체크.
			CPopupManager.StartPopup();
		}
		Move_LargeBoard(true);
	}


	/// <summary>
	/// Runs as the finish callback of the slide-out tween. It is found through the name string in
	/// Move_LargeBoard, so renaming it means changing that string too.
	/// </summary>
	void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTextMessage(m_PopupType);
	}


	/// <summary>
	/// Finish callback of ClosePopup_GoShop, also bound by name. For the ruby and heart types it
	/// opens the shop on that item, then destroys this popup; for any other type it only destroys.
	/// </summary>
	void DestroyPopupAndGoShop()
	{
		if(m_PopupType == emTextPopupType.emTextPopupType_NoRuby)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShop(emShopItem.emShopItem_Ruby);
		}
		else if(m_PopupType == emTextPopupType.emTextPopupType_NoHeart)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShop(emShopItem.emShopItem_Heart);
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTextMessage(m_PopupType);
	}


	/// <summary>
	/// Repeats the slide-out of Move_LargeBoard(true), differing only in the finish callback (shop,
	/// then destroy) and the sound played.
	/// </summary>
	void ClosePopup_GoShop()
	{
		TweenPosition tp = null;
		// Reuses an existing TweenPosition instead of adding another, so repeated opens and closes
		// drive a single tween component.
		if(_objMainBoard.GetComponent<TweenPosition>() == null)
		{
			tp = _objMainBoard.AddComponent<TweenPosition>();
		}
		else
		{
			tp = _objMainBoard.GetComponent<TweenPosition>();
		}
		// Rewinds the tween before the new endpoints are set, so Play starts from the beginning of
		// the curve.
		tp.ResetToBeginning();
		tp.from = new Vector3(0, -2000, 0);
		tp.to = new Vector3(0, 0, 0);
		tp.duration = 0.5f;
		tp.ignoreTimeScale = false;
		// The curve gives the lerp factor from "from" to "to". Factor 1 puts the board at y 0,
		// factor 1.05 at -2000 + 2000 × 1.05 = 100, and factor 0 back at -2000. So the board lifts
		// about 100 units in the first 0.15 s, then drops below the screen by 0.5 s.
		tp.animationCurve = new AnimationCurve(new Keyframe(0, 1, 0, 0),
		                                     	 new Keyframe(0.3f, 1.05f, 0, 0),
		                                     	 new Keyframe(1, 0, 0, 0)
		                                     );
		// The finish delegate is looked up on this component by method name, so the string here
		// must match the method declared above.
		EventDelegate eD = new EventDelegate();
		eD.Set(base.gameObject.GetComponent<KaKaoTextMessage>(), "DestroyPopupAndGoShop");
		tp.SetOnFinished(eD);
		tp.Play();

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
	}


	/// <summary>
	/// Slides the board in when isClose is false and out when it is true. Both use a 0.5 s tween
	/// that follows Time.timeScale because ignoreTimeScale is off, so a time scale of 0 would hold
	/// the board still.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if(!isClose)
		{
			// Recenters the popup root itself; only the board child is tweened.
			this.transform.localPosition = Vector3.zero;

			TweenPosition tp = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}
			tp.ResetToBeginning();
			tp.from = new Vector3(0, 2000, 0);
			tp.to = new Vector3(0, 0, 0);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			// In numbers, the opening curve works like this. Factor 0 leaves the board at its
			// start y of 2000, and factor 1.05 at 0.35 s puts it at 2000 - 2000 × 1.05 = -100.
			// Factor 1 then settles it at 0, giving a small overshoot below center before it
			// rests.
			tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0),
			                                     	 new Keyframe(0.7f, 1.05f, 0, 0),
			                                     	 new Keyframe(1, 1, 0, 0)
			                                     );
			tp.Play();
		}
		else
		{
			TweenPosition tp = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}
			tp.ResetToBeginning();
			tp.from = new Vector3(0, -2000, 0);
			tp.to = new Vector3(0, 0, 0);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = new AnimationCurve(new Keyframe(0, 1, 0, 0),
			                                     	 new Keyframe(0.3f, 1.05f, 0, 0),
			                                     	 new Keyframe(1, 0, 0, 0)
			                                     );
			// When the tween finishes, Destroy_Popup asks the main scene manager to remove this
			// popup by its type.
			EventDelegate eD = new EventDelegate();
			eD.Set(base.gameObject.GetComponent<KaKaoTextMessage>(), "Destroy_Popup");
			tp.SetOnFinished(eD);
			tp.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}


	public void Init_Popup(emTextPopupType mType)
	{
		// Parks the board 2000 units above center, the same point the opening tween starts from,
		// so it does not show at center before the slide begins.
		_objMainBoard.transform.localPosition = new Vector3(0, 2000, 0);
		m_PopupType = mType;
		// Each case picks localization keys for title, description and button label, and sets
		// which buttons show. Buttons a case does not touch keep their previous active state.
		// m_ButtonOK is only ever switched on here, so for the cases that leave it alone it
		// depends on how the prefab starts.
		switch(m_PopupType)
		{
		case emTextPopupType.emTextPopupType_BuyFinish:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_BuyItem");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_Purchase");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_DontBuyItem:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_ItemAlready");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_NoGold:
			// The three shortage types swap the character sprite; other types keep whatever sprite
			// is already set.
			m_PSCKevin.SetSprite("Kevin_6");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoTextMessage_EnoughGold");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_NoRuby:
			m_PSCKevin.SetSprite("Kevin_6");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnoughRubies");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_Shop");

			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_NoHeart:
			m_PSCKevin.SetSprite("Kevin_6");
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnoughHeart");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_Shop");

			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_FullHeart:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_FullHeartTitle");
			// The description shows the title text, a line break, then the body text, and this
			// string is passed to LocalizeLabel along with the key.
			string szFullHeart = CLocalizeManager.GetLocalizeText("ID_PopupText_FullHeartTitle") + "\n" + CLocalizeManager.GetLocalizeText("ID_PopupText_FullHeart");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_FullHeart", szFullHeart);
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_GetRuby:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Ruby");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_ReceiveRuby");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_CancelBuyRuby:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Ruby");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_CancelBuyRuby");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_DontGoStage:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_EnjoyUpdate");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_NotAvailableItem:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_InvalidItem");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_ServerCheck:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_TextMessage_ServerCheck");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_PaymentError:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_TextMessage_PaymentError");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_FinishSendMessage:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_FinishSendMessage");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_FacebookNetworkTimeOut:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Failed");
			// This case and the next three set no button label, so the button keeps its existing
			// text.
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_NetworkConnection");

			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_MessageBlock:
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KAKAOTEXTMESSAGE_MESSAGEBLOCK");
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_AlreadyInviteFriend:
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KAKAOTEXTMESSAGE_ALREADYINVITEFRIEND");
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_DontLoginGameCenter:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_DontLoginGameCenter");
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_AlreadyFacebookPaid:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_FirstFacebook");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupText_RewardAlready");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");
			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_NoGiftHeart:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_NoGiftHeart");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_CostumeUnlock:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupText_Notice");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_CostumeUnlock", 
				                             string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTextMessage_CostumeUnlock"), 5));
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_EventSuccess:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupTextMessage_EventSuccessTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_EventSuccessDesc");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(true);
			break;
		case emTextPopupType.emTextPopupType_EventRewardToMail:
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupTextMessage_EventRewardToMailTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTextMessage_EventRewardToMailDesc");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonOK.gameObject.SetActive(true);
			m_ButtonClose.gameObject.SetActive(false);
			break;
		case emTextPopupType.emTextPopupType_DontBuyNow:
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoTextMessage_DontBuyNow");
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");

			m_ButtonClose.gameObject.SetActive(false);
			break;

		case emTextPopupType.emTextPopupType_UpdateStage:
			// Fixed English strings are used here instead of localization keys, and neither button
			// is touched for this type.
			m_UITextTitle.mText = "Update Change Stage";
			m_UITextDescription.mText = "Change Stage Ready";
			CLocalizeManager.LocalizeLabel(m_UITextButtonText, "ID_PopupText_OK");
			break;
		}
		
		m_UITextTitle.mText = string.Empty;
		// Starts the slide-in, which plays no sound, unlike the slide-out.
		Move_LargeBoard(false);
	}
}
