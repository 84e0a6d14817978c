/*
 * Shows a popup whose second line reports an item count from MyInfo's m_HellOfFrameInfo and whose
 * icon is chosen from that info's item code. Init_Popup fills the labels, sets the icon and starts
 * the slide-in. The OK button starts the slide-out, whose finish callback calls Destroy_Popup by
 * name, so CMainSceneManager removes the popup only after the animation ends.
 */
using UnityEngine;

public class CPopupHellOfFrame : CBasePopup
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
	/// Drops the inspector references when the object is destroyed.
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

	/// <summary>
	/// Invoked by name through the closing tween's EventDelegate; renaming it stops the popup from
	/// being removed, with no compiler error.
	/// </summary>
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupHellOfFrame();
	}

	/// <summary>
	/// Slides in from y 2000 with an overshoot to about -100, and slides out to y -2000 after a
	/// small rise to about 100, each over 0.5 s.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenPosition tweenPosition = null;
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
			// With ignoreTimeScale false the tween follows Time.timeScale, so a timeScale of 0
			// freezes the slide.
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
			TweenPosition tweenPosition2 = null;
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
			EventDelegate eventDelegate = new EventDelegate();
			eventDelegate.Set(base.gameObject.GetComponent<CPopupHellOfFrame>(), "Destroy_Popup");
			tweenPosition2.SetOnFinished(eventDelegate);
			tweenPosition2.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Init_Popup()
	{
		// Starts the board at the tween's from height so it is not shown at rest before the
		// slide-in.
		this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
		CLocalizeManager.LocalizeLabel(this.m_UITextDesc1, "ID_PopupHellOfFrame_Desc1");
		// strItemCount is already a string and fills the first placeholder of the Desc2 text.
		string msg = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupHellOfFrame_Desc2"), Singleton<MyInfo>.Instance.m_HellOfFrameInfo.strItemCount);
		CLocalizeManager.LocalizeLabel(msg, this.m_UITextDesc2);
		CLocalizeManager.LocalizeLabel(this.m_UITextButtonText, "ID_PopupHellOfFrame_Button");
		this.Set_ItemImage();
		this.Move_LargeBoard(false);
	}

	/// <summary>
	/// Only swaps the sprite and leaves scale and size alone. Codes 503 and 523 share one icon, and
	/// any unlisted code shows i_shop_ruby_1, the same as 501.
	/// </summary>
	private void Set_ItemImage()
	{
		int iItemCode = Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iItemCode;
		if (iItemCode == 501)
		{
			this.m_PSCItem.SetSprite("i_shop_ruby_1");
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
		else if (iItemCode == 505)
		{
			this.m_PSCItem.SetSprite("i_key_message");
		}
		else
		{
			this.m_PSCItem.SetSprite("i_shop_ruby_1");
		}
	}
}
