/*
 * Shows a reward popup listing one, two or three items read from CFileManger's package item list,
 * then slides its main board in; on OK it slides the board out and asks CMainSceneManager to
 * destroy it. Init_Popup fills the texts and item icons, picking one of three prebuilt boards by
 * item count, and then starts the opening tween through Move_LargeBoard. Check_ItemImage turns an
 * item number into a sprite name and a scale. Click_OKButton starts the closing tween, whose
 * finish callback calls Destroy_Popup by name, so the popup is removed only after the slide-out
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPopupEventItemReward : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;

	public UGUI_CustomText m_UITextDesc;

	public UGUI_CustomText m_UITextButton;

	/// <summary>
	/// Count label for the single-item board; the array fields below hold the labels and icons for
	/// the two- and three-item boards, indexed in the same order as the package item list.
	/// </summary>
	public UGUI_CustomText m_UITextItemCount1;

	public UGUI_CustomText[] m_UITextItemCount2;

	public UGUI_CustomText[] m_UITextItemCount3;

	public PackerSpriteChanger m_PSCItem1;

	public PackerSpriteChanger[] m_PSCItem2;

	public PackerSpriteChanger[] m_PSCItem3;

	public GameObject m_ObjItemBoard1;

	public GameObject m_ObjItemBoard2;

	public GameObject m_ObjItemBoard3;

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

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init_Popup()
	{
		// Parks the board at the tween's start height so it is not seen at its resting spot before
		// Move_LargeBoard(false) runs at the end of this method.
		this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
		this.m_UITextDesc.mText = string.Empty;
		CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupDetailEvent_Button");
		// One board is activated, chosen by m_nItemAllCount; any other count activates none and
		// leaves every icon and count label untouched. Entries 0 to count-1 of
		// ListKakaoPackageItemInfo are read, so the list must hold at least that many items.
		if (SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount == 1)
		{
			this.m_ObjItemBoard1.SetActive(true);
			this.Check_ItemImage(this.m_PSCItem1, SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_No);
			// Concatenating with string.Empty turns the integer count into its text form, e.g. 10
			// becomes "10".
			this.m_UITextItemCount1.mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_Count;
		}
		else if (SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount == 2)
		{
			this.m_ObjItemBoard2.SetActive(true);
			this.Check_ItemImage(this.m_PSCItem2[0], SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_No);
			this.Check_ItemImage(this.m_PSCItem2[1], SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[1].iItem_No);
			this.m_UITextItemCount2[0].mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_Count;
			this.m_UITextItemCount2[1].mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[1].iItem_Count;
		}
		else if (SingletonNotCreate<CFileManger>.Instance.m_nItemAllCount == 3)
		{
			this.m_ObjItemBoard3.SetActive(true);
			this.Check_ItemImage(this.m_PSCItem3[0], SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_No);
			this.Check_ItemImage(this.m_PSCItem3[1], SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[1].iItem_No);
			this.Check_ItemImage(this.m_PSCItem3[2], SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[2].iItem_No);
			this.m_UITextItemCount3[0].mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[0].iItem_Count;
			this.m_UITextItemCount3[1].mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[1].iItem_Count;
			this.m_UITextItemCount3[2].mText = string.Empty + SingletonNotCreate<CFileManger>.Instance.ListKakaoPackageItemInfo[2].iItem_Count;
		}
		// Type 1 fills the monthly title with m_nPackageDay, type 2 uses the fixed package title,
		// and any other type keeps whatever the title label already shows.
		if (SingletonNotCreate<CFileManger>.Instance.m_nItemRewardType == 1)
		{
			string localizeText = CLocalizeManager.GetLocalizeText("ID_EventItemReward_Monthly");
			// The localized monthly text is formatted with the day count, and the result is then
			// passed as the format argument for the same key.
			string text = string.Format(localizeText, SingletonNotCreate<CFileManger>.Instance.m_nPackageDay);
			CLocalizeManager.LocalizeLabel(this.m_UITextTitle, "ID_EventItemReward_Monthly", new object[]
			{
				text
			});
		}
		else if (SingletonNotCreate<CFileManger>.Instance.m_nItemRewardType == 2)
		{
			CLocalizeManager.LocalizeLabel(this.m_UITextTitle, "ID_EventItemReward_Package");
		}
		this.Move_LargeBoard(false);
	}

	/// <summary>
	/// Item numbers 501, 503 and 505 get double scale, and the listed 1xx numbers get normal scale.
	/// An unlisted number falls back to the i_shop_ruby_1 sprite and keeps the icon's current
	/// scale. Returns the chosen sprite name.
	/// </summary>
	private string Check_ItemImage(PackerSpriteChanger PSCImage, int nItemIndex)
	{
		string text = "i_shop_ruby_1";
		if (nItemIndex == 503)
		{
			text = "i_life_message";
			PSCImage.transform.localScale = new Vector3(2f, 2f, 2f);
		}
		else if (nItemIndex == 505)
		{
			text = "i_key_message";
			PSCImage.transform.localScale = new Vector3(2f, 2f, 2f);
		}
		else if (nItemIndex == 501)
		{
			text = "i_shop_ruby_1";
			PSCImage.transform.localScale = new Vector3(2f, 2f, 2f);
		}
		else if (nItemIndex == 151)
		{
			text = "i_game_item_2";
			PSCImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 152)
		{
			text = "i_game_item_1";
			PSCImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 153)
		{
			text = "i_game_item_0";
			PSCImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 154)
		{
			text = "i_game_item_6";
			PSCImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 101)
		{
			text = "i_game_item_3";
			PSCImage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		PSCImage.SetSprite(text);
		// Resizes the Image to the new sprite's pixel size, so the scale set above multiplies that
		// native size.
		PSCImage.GetComponent<Image>().SetNativeSize();
		return text;
	}

	public void Click_OKButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		// Only starts the slide-out; the popup is destroyed later by the tween's finish callback.
		this.Move_LargeBoard(true);
	}

	private void Destroy_Popup()
	{
		// Called by name from the closing tween's EventDelegate, so renaming this method stops the
		// popup from being removed, with no compiler error.
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupEventItemReward();
	}

	/// <summary>
	/// Opening (false) slides the main board from y 2000 to 0; closing (true) slides it from 0 down
	/// to y -2000 and then calls Destroy_Popup. One TweenPosition on the board is reused, so
	/// repeated calls reconfigure it instead of stacking components.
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
			// Resetting before the new from, to and curve are set restarts the reused tween from
			// time zero.
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3(0f, 2000f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			// The board sits at from + (to - from) × curve value, so it starts at 2000, overshoots
			// to about -100 at 70% of the half second (2000 - 1.05 × 2000), then settles at 0.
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
			// This curve runs from 1 to 0, so the move plays backwards: the board starts at 0,
			// rises to about 100 at 30% (-2000 + 1.05 × 2000), then drops to -2000.
			tweenPosition2.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f)
			});
			EventDelegate eventDelegate = new EventDelegate();
			// Binds the callback by method name on this component; Destroy_Popup must stay a
			// method of this class under that exact name.
			eventDelegate.Set(base.gameObject.GetComponent<CPopupEventItemReward>(), "Destroy_Popup");
			tweenPosition2.SetOnFinished(eventDelegate);
			tweenPosition2.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
}
