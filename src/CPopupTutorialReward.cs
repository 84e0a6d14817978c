/*
 * Shows a popup for the tutorial reward stored in MyInfo. Init_Popup fills the two descriptions
 * and the button text, picks the item sprite from the item code, and drops the board in from
 * above. Click_OkButton slides the board out downward, and when that tween finishes it calls
 * Destroy_Popup by name, which asks the scene manager to remove the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPopupTutorialReward : CBasePopup
{
	public UGUI_CustomText m_UITextDesc1;

	public UGUI_CustomText m_UITextDesc2;

	public UGUI_CustomText m_UITextButtonText;

	public PackerSpriteChanger m_PSCItem;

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
	/// Drops the serialized references when the object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		this.m_UITextDesc1 = null;
		this.m_UITextDesc2 = null;
		this.m_UITextButtonText = null;
		this.m_PSCItem = null;
	}

	public void Click_OkButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		this.Move_LargeBoard(true);
	}

	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTutorialReward();
	}

	/// <summary>
	/// Both directions reuse or add one TweenPosition on the board and run for 0.5 s. Opening goes
	/// from y 2000 with a curve of 0, 1.05, 1, so the board drops to the origin with a slight
	/// overshoot. Closing goes from y -2000 with a curve of 1, 1.05, 0, so the board starts at the
	/// origin, rises slightly, then ends 2000 below.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenPosition tweenPosition;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3(0f, 2000f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			tweenPosition.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f)
			});
			tweenPosition.Play();
		}
		else
		{
			TweenPosition tweenPosition2;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenPosition2 = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition2 = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenPosition2.ResetToBeginning();
			tweenPosition2.from = new Vector3(0f, -2000f, 0f);
			tweenPosition2.to = new Vector3(0f, 0f, 0f);
			tweenPosition2.duration = 0.5f;
			tweenPosition2.ignoreTimeScale = false;
			tweenPosition2.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f)
			});
			// The finished callback is bound by method name, so Destroy_Popup must keep that name;
			// the popup is removed only after the tween completes.
			EventDelegate eventDelegate = new EventDelegate();
			eventDelegate.Set(base.gameObject.GetComponent<CPopupTutorialReward>(), "Destroy_Popup");
			tweenPosition2.SetOnFinished(eventDelegate);
			tweenPosition2.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Init_Popup()
	{
		// Starts the board 2000 above so it is off-screen where the opening tween begins.
		this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
		CLocalizeManager.LocalizeLabel(this.m_UITextDesc1, "ID_PopupTutorialReward_Desc1");
		// The Desc2 text is used as a format string, and the reward's item count string is its
		// only argument.
		string text = CLocalizeManager.GetLocalizeText("ID_PopupTutorialReward_Desc2");
		text = string.Format(text, Singleton<MyInfo>.Instance.m_TutorialRewardInfo.strItemCount);
		CLocalizeManager.LocalizeLabel(text, this.m_UITextDesc2);
		CLocalizeManager.LocalizeLabel(this.m_UITextButtonText, "ID_PopupText_OK");
		this.Set_ItemImage();
		this.Move_LargeBoard(false);
	}

	/// <summary>
	/// Scale is reset to 1 first, so only code 501 ends at 0.8. Codes 503 and 523 share a sprite,
	/// and any unlisted code falls back to the 501 sprite at scale 1. SetNativeSize then sizes the
	/// image to the chosen sprite.
	/// </summary>
	private void Set_ItemImage()
	{
		int iItemCode = Singleton<MyInfo>.Instance.m_TutorialRewardInfo.iItemCode;
		this.m_PSCItem.transform.localScale = new Vector3(1f, 1f, 1f);
		if (iItemCode == 501)
		{
			this.m_PSCItem.SetSprite("i_shop_ruby_1");
			this.m_PSCItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if (iItemCode == 502)
		{
			this.m_PSCItem.SetSprite("i_bar_gold");
		}
		else if (iItemCode == 503 || iItemCode == 523)
		{
			this.m_PSCItem.SetSprite("i_life_message");
		}
		else if (iItemCode == 151)
		{
			this.m_PSCItem.SetSprite("i_game_item_2");
		}
		else if (iItemCode == 152)
		{
			this.m_PSCItem.SetSprite("i_game_item_1");
		}
		else if (iItemCode == 153)
		{
			this.m_PSCItem.SetSprite("i_game_item_0");
		}
		else if (iItemCode == 154)
		{
			this.m_PSCItem.SetSprite("i_game_item_6");
		}
		else if (iItemCode == 101)
		{
			this.m_PSCItem.SetSprite("i_game_item_3");
		}
		else if (iItemCode == 161)
		{
			this.m_PSCItem.SetSprite("in_item_1t");
		}
		else if (iItemCode == 162)
		{
			this.m_PSCItem.SetSprite("in_item_nabi");
		}
		else if (iItemCode == 505)
		{
			this.m_PSCItem.SetSprite("i_key_message");
		}
		else
		{
			this.m_PSCItem.SetSprite("i_shop_ruby_1");
		}
		this.m_PSCItem.GetComponent<Image>().SetNativeSize();
	}
}
