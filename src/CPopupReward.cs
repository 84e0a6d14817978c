/*
 * Shows a reward popup whose board drops in from above and, when OK is pressed, slides down off
 * the screen, after which Destroy_Popup is called by name. Init_Popup parks the board off screen
 * and starts Move_LargeBoard(false), and Click_OkButton starts Move_LargeBoard(true). Set_ShowItem
 * positions and scales up to five reward slots, and Set_ItemImage chooses a sprite and scale for
 * one slot from an item code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopupReward : CBasePopup {

	public UGUI_CustomText		m_UITextTitle;
	public UGUI_CustomText		m_UITextDesc;
	public UGUI_CustomText		m_UITextButton;

	/// <summary>
	/// Set_ShowItem needs at least as many entries as the count it is given, up to five, or the
	/// indexing throws.
	/// </summary>
	public GameObject[]	m_ObjItem;
	public UGUI_CustomText[]	m_UITextItemCount;
	public PackerSpriteChanger[]	m_PSCItem;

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
	void Start () {
		
	}

	void Update () {
		
	}

	void Set_ShowItem(int nShowItemCount)
	{
		// Hides every slot first, so slots left from an earlier, larger count do not stay visible.
		for(int i = 0 ; i < m_ObjItem.Length ; i ++)
		{
			m_ObjItem [i].SetActive (false);
		}
		// Slots are centred on x 0; for example 3 items go to -165, 0 and 165 at scale 1.2. A
		// count of 0, a negative count or a count above 5 leaves all slots hidden.
		switch (nShowItemCount)
		{
		case 1:
			m_ObjItem [0].SetActive (true);
			m_ObjItem [0].transform.localPosition = new Vector3 (0.0f, 0.0f, 0f);
			m_ObjItem[0].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			break;
		case 2:
			m_ObjItem [0].SetActive (true);
			m_ObjItem [0].transform.localPosition = new Vector3 (-105.0f, 0.0f, 0f);
			m_ObjItem[0].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [1].SetActive (true);
			m_ObjItem [1].transform.localPosition = new Vector3 (105.0f, 0.0f, 0f);
			m_ObjItem[1].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			break;
		case 3:
			m_ObjItem [0].SetActive (true);
			m_ObjItem [0].transform.localPosition = new Vector3 (-165.0f, 0.0f, 0f);
			m_ObjItem[0].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [1].SetActive (true);
			m_ObjItem [1].transform.localPosition = new Vector3 (0.0f, 0.0f, 0f);
			m_ObjItem[1].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [2].SetActive (true);
			m_ObjItem [2].transform.localPosition = new Vector3 (165.0f, 0.0f, 0f);
			m_ObjItem[2].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			break;
		case 4:
			m_ObjItem [0].SetActive (true);
			m_ObjItem [0].transform.localPosition = new Vector3 (-195.0f, 0.0f, 0f);
			m_ObjItem[0].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [1].SetActive (true);
			m_ObjItem [1].transform.localPosition = new Vector3 (-65.0f, 0.0f, 0f);
			m_ObjItem[1].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [2].SetActive (true);
			m_ObjItem [2].transform.localPosition = new Vector3 (65.0f, 0.0f, 0f);
			m_ObjItem[2].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			m_ObjItem [3].SetActive (true);
			m_ObjItem [3].transform.localPosition = new Vector3 (195.0f, 0.0f, 0f);
			m_ObjItem[3].transform.localScale = new Vector3(1.200f , 1.200f , 1.200f);
			break;
		// Five slots use scale 1.0 and a 105 spacing, so they span -210 to 210 instead of widening
		// further.
		case 5:
			m_ObjItem [0].SetActive (true);
			m_ObjItem [0].transform.localPosition = new Vector3 (-210.0f, 0.0f, 0f);
			m_ObjItem[0].transform.localScale = new Vector3(1.000f , 1.000f , 1.000f);
			m_ObjItem [1].SetActive (true);
			m_ObjItem [1].transform.localPosition = new Vector3 (-105.0f, 0.0f, 0f);
			m_ObjItem[1].transform.localScale = new Vector3(1.000f , 1.000f , 1.000f);
			m_ObjItem [2].SetActive (true);
			m_ObjItem [2].transform.localPosition = new Vector3 (0.0f, 0.0f, 0f);
			m_ObjItem[2].transform.localScale = new Vector3(1.000f , 1.000f , 1.000f);
			m_ObjItem [3].SetActive (true);
			m_ObjItem [3].transform.localPosition = new Vector3 (105.0f, 0.0f, 0f);
			m_ObjItem[3].transform.localScale = new Vector3(1.000f , 1.000f , 1.000f);
			m_ObjItem [4].SetActive (true);
			m_ObjItem [4].transform.localPosition = new Vector3 (210.0f, 0.0f, 0f);
			m_ObjItem[4].transform.localScale = new Vector3(1.000f , 1.000f , 1.000f);
			break;

		default :
			break;
		}
	}

	/// <summary>
	/// A code that matches no branch leaves the slot's sprite and scale unchanged.
	/// </summary>
	void Set_ItemImage(int nItemIndex , PackerSpriteChanger PSCItem)
	{
		//루비
		if (nItemIndex == 501){
			PSCItem.SetSprite ("i_shop_ruby_1");
			// SetNativeSize resizes the image to the sprite's own pixel size, so each scale below
			// applies to that size. The object needs an Image component, or this line throws.
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f);
		}
		//골드
		else if (nItemIndex == 502){
			PSCItem.SetSprite ("i_bar_gold");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1.2f , 1.2f , 1.2f);
		}
		// 생명 503 , 523
		else if (nItemIndex == 503 || nItemIndex == 523){ 
			PSCItem.SetSprite ("i_life_message");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		}
		// 곰 151
		else if (nItemIndex == 151){
			PSCItem.SetSprite ("i_game_item_2");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f , 0.4f , 0.4f);
		}
		// 거북이 152
		else if (nItemIndex == 152){
			PSCItem.SetSprite ("i_game_item_1");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f , 0.4f , 0.4f);
		}
		// 밤비 153
		else if (nItemIndex == 153){
			PSCItem.SetSprite ("i_game_item_0");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.4f , 0.4f , 0.4f);
		}
		// 라벤더통 101
		else if (nItemIndex == 101){
			PSCItem.SetSprite ("i_game_item_3");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.7f , 0.7f , 0.7f);
		}
		// 회전터렛 161
		else if (nItemIndex == 161){
			PSCItem.SetSprite ("in_item_1t");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.6f , 0.6f , 0.6f);
		}
		// 보조터렛 162
		else if (nItemIndex == 162){
			PSCItem.SetSprite ("in_item_small_nabi");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		}
		// 메일 열쇠 505
		else if (nItemIndex == 505){
			PSCItem.SetSprite ("i_key_message");
			PSCItem.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
			PSCItem.transform.localScale = new Vector3(0.8f , 0.8f , 0.8f);
		}
	}

	public void Init_Popup()
	{
		// Places the board at y 2000, which is the open tween's from position, so it starts off
		// screen.
		this._objMainBoard.transform.localPosition = new Vector3(0 , 2000 , 0);
		CLocalizeManager.LocalizeLabel (m_UITextButton, "ID_Reward_OK");
		// The open branch has no yield, so the whole branch runs inside this StartCoroutine call.
		StartCoroutine (Move_LargeBoard (false));
	}

	public void Click_OkButton()
	{
		CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);
		// The close sound inside Move_LargeBoard plays as the slide starts, right after this click
		// sound.
		StartCoroutine (Move_LargeBoard (true));
	}

	public IEnumerator Move_LargeBoard(bool isClose)
	{
		if (!isClose) {
			transform.localPosition = Vector3.zero;

			TweenPosition tweenMove= null;
			// Reuses an existing TweenPosition, so opening and closing share one component.
			if (_objMainBoard.GetComponent<TweenPosition> () == null) {
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			} else {
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(0f, 2000f, 0f);
			tweenMove.to = new Vector3(0f, 0f, 0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			// At 0.7 of 0.5 s the value is 1.05, putting y at 2000 − 2000 × 1.05 = −100 before the
			// board settles back at 0.
			tweenMove.animationCurve = new AnimationCurve(new Keyframe[]{
				new Keyframe(0.000f , 0.000f , 0.000f , 0.000f) ,
				new Keyframe(0.7f , 1.05f , 0.000f , 0.000f) ,
				new Keyframe(1.000f , 1.000f , 0.000f , 0.000f)}
			);
			tweenMove.Play();
		} else {
			TweenPosition tweenMove= null;
			if (_objMainBoard.GetComponent<TweenPosition> () == null) {
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			} else {
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenMove.ResetToBeginning();
			// With the curve going from 1 to 0, the board starts at to (y 0) and ends at from (y
			// −2000). At 0.3 it reaches 1.05, or y = 100, before it drops.
			tweenMove.from = new Vector3(0f, -2000f, 0f);
			tweenMove.to = new Vector3(0f, 0f, 0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve(new Keyframe[]{
				new Keyframe(0.000f , 1.000f , 0.000f , 0.000f) ,
				new Keyframe(0.3f , 1.05f , 0.000f , 0.000f) ,
				new Keyframe(1.000f , 0.000f , 0.000f , 0.000f)}
			);


			EventDelegate meventDelegate = new EventDelegate ();
			// Destroy_Popup is found by name on this component and runs only when the slide-out
			// finishes.
			meventDelegate.Set(base.gameObject.GetComponent<CPopupReward> (), "Destroy_Popup");
			tweenMove.SetOnFinished(meventDelegate);
			tweenMove.Play();

			CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);

			
			// Only the close branch yields.
			yield return 0;
		}
	}
}
