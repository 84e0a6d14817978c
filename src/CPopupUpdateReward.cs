/*
 * Shows the update reward popup, built from ListUpdateRewardItemInfo in CFileManger. Init_Popup
 * counts the entries with a positive item count and lays out that many item slots. It then fills
 * those slots in list order with a sprite, a count and a name label picked by the entry's list
 * position. The board drops in from above. Click_OkButton slides it out downward, and the tween's
 * finish callback calls Destroy_Popup by name, which has the scene manager remove the popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CPopupUpdateReward : CBasePopup
{
	public UGUI_CustomText m_UITextTitle;

	public UGUI_CustomText m_UITextDesc;

	public UGUI_CustomText m_UITextButton;

	/// <summary>
	/// Parallel arrays: slot i uses m_ObjItem[i], m_UITextItemCount[i], m_UITextItemName[i] and
	/// m_PSCItem[i], so each needs at least as many elements as there are shown items.
	/// </summary>
	public GameObject[] m_ObjItem;

	public UGUI_CustomText[] m_UITextItemCount;

	public UGUI_CustomText[] m_UITextItemName;

	public PackerSpriteChanger[] m_PSCItem;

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

	/// <summary>
	/// Hides every slot, then shows the first nShowItemCount slots centered on one row at y -20 and
	/// scale 1.2. One slot sits at x 0, two at -105 and 105, three at -165, 0 and 165. Any other
	/// count leaves all slots hidden.
	/// </summary>
	private void Set_ShowItem(int nShowItemCount)
	{
		for (int i = 0; i < this.m_ObjItem.Length; i++)
		{
			this.m_ObjItem[i].SetActive(false);
		}
		switch (nShowItemCount)
		{
		case 1:
			this.m_ObjItem[0].SetActive(true);
			this.m_ObjItem[0].transform.localPosition = new Vector3(0f, -20f, 0f);
			this.m_ObjItem[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			break;
		case 2:
			this.m_ObjItem[0].SetActive(true);
			this.m_ObjItem[0].transform.localPosition = new Vector3(-105f, -20f, 0f);
			this.m_ObjItem[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			this.m_ObjItem[1].SetActive(true);
			this.m_ObjItem[1].transform.localPosition = new Vector3(105f, -20f, 0f);
			this.m_ObjItem[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			break;
		case 3:
			this.m_ObjItem[0].SetActive(true);
			this.m_ObjItem[0].transform.localPosition = new Vector3(-165f, -20f, 0f);
			this.m_ObjItem[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			this.m_ObjItem[1].SetActive(true);
			this.m_ObjItem[1].transform.localPosition = new Vector3(0f, -20f, 0f);
			this.m_ObjItem[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			this.m_ObjItem[2].SetActive(true);
			this.m_ObjItem[2].transform.localPosition = new Vector3(165f, -20f, 0f);
			this.m_ObjItem[2].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			break;
		}
	}

	/// <summary>
	/// Sets the sprite, sizes it to native and applies a scale chosen per code. Codes 503 and 523
	/// share a sprite, and an unlisted code leaves the slot's sprite and scale as they were.
	/// </summary>
	private void Set_ItemImage(int nItemIndex, PackerSpriteChanger PSCItem)
	{
		if (nItemIndex == 501)
		{
			PSCItem.SetSprite("i_shop_ruby_1");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if (nItemIndex == 502)
		{
			PSCItem.SetSprite("i_bar_gold");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}
		else if (nItemIndex == 503 || nItemIndex == 523)
		{
			PSCItem.SetSprite("i_life_message");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 151)
		{
			PSCItem.SetSprite("i_game_item_2");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
		else if (nItemIndex == 152)
		{
			PSCItem.SetSprite("i_game_item_1");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
		else if (nItemIndex == 153)
		{
			PSCItem.SetSprite("i_game_item_0");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}
		else if (nItemIndex == 101)
		{
			PSCItem.SetSprite("i_game_item_3");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		else if (nItemIndex == 161)
		{
			PSCItem.SetSprite("in_item_1t");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		}
		else if (nItemIndex == 162)
		{
			PSCItem.SetSprite("in_item_small_nabi");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (nItemIndex == 505)
		{
			PSCItem.SetSprite("i_key_message");
			PSCItem.GetComponent<Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}

	public void Init_Popup()
	{
		this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
		CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_Reward_OK");
		CLocalizeManager.LocalizeLabel(this.m_UITextTitle, "ID_UpdateReward_Title");
		CLocalizeManager.LocalizeLabel(this.m_UITextDesc, "ID_UpdateReward_Desc");
		// The first pass only counts the entries with a positive count, and that count decides the
		// layout.
		int num = 0;
		for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo.Count; i++)
		{
			if (SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo[i].iItem_Count > 0)
			{
				num++;
			}
		}
		this.Set_ShowItem(num);
		// num2 is the slot index and goes up only for shown entries, while j keeps the entry's
		// position in the list.
		int num2 = 0;
		for (int j = 0; j < SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo.Count; j++)
		{
			if (SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo[j].iItem_Count > 0)
			{
				this.Set_ItemImage(SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo[j].iItem_No, this.m_PSCItem[num2]);
				CLocalizeManager.LocalizeLabel(this.m_UITextItemCount[num2], "ID_UpdateReward_ItemCount", new object[]
				{
					SingletonNotCreate<CFileManger>.Instance.ListUpdateRewardItemInfo[j].strItem_Count
				});
				// The name label follows list position j, not the slot. Example: counts {0, 5, 2}
				// show two slots at -105 and 105; slot 0 gets the Item label from j 1 and slot 1
				// the Message label from j 2. Entries at position 3 or later get no name set.
				if (j == 0)
				{
					CLocalizeManager.LocalizeLabel(this.m_UITextItemName[num2], "ID_UpdateReward_Costume");
				}
				else if (j == 1)
				{
					CLocalizeManager.LocalizeLabel(this.m_UITextItemName[num2], "ID_UpdateReward_Item");
				}
				else if (j == 2)
				{
					CLocalizeManager.LocalizeLabel(this.m_UITextItemName[num2], "ID_UpdateReward_Message");
				}
				num2++;
			}
		}
		// The opening path of Move_LargeBoard has no yield before its end, so the tween is set up
		// and started during this call.
		base.StartCoroutine(this.Move_LargeBoard(false));
	}

	public void Click_OkButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		base.StartCoroutine(this.Move_LargeBoard(true));
	}

	/// <summary>
	/// Called by name from the close tween's finished callback.
	/// </summary>
	public void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdateReward();
	}

	/// <summary>
	/// Both paths reuse or add one TweenPosition and run for 0.5 s. Opening goes from y 2000 with a
	/// curve of 0, 1.05, 1, ending at the origin; closing goes from y -2000 with a curve of 1,
	/// 1.05, 0, ending 2000 below.
	/// </summary>
	public IEnumerator Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			base.transform.localPosition = Vector3.zero;
			TweenPosition tweenMove;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0f, 2000f, 0f);
			tweenMove.to = new Vector3(0f, 0f, 0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(0.7f, 1.05f, 0f, 0f),
				new Keyframe(1f, 1f, 0f, 0f)
			});
			tweenMove.Play();
		}
		else
		{
			TweenPosition tweenMove;
			if (this._objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove = this._objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove = this._objMainBoard.GetComponent<TweenPosition>();
			}
			tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0f, -2000f, 0f);
			tweenMove.to = new Vector3(0f, 0f, 0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f, 0f, 0f),
				new Keyframe(0.3f, 1.05f, 0f, 0f),
				new Keyframe(1f, 0f, 0f, 0f)
			});
			// The callback is bound by the method name string, so Destroy_Popup must keep that
			// name; removal waits until the tween ends.
			EventDelegate mLaegePopup = new EventDelegate();
			mLaegePopup.Set(base.gameObject.GetComponent<CPopupUpdateReward>(), "Destroy_Popup");
			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			yield return 0;
		}
		yield break;
	}
}
