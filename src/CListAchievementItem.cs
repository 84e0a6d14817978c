/*
 * Shows one achievement as a list row. Init stores the record and a receive callback, then
 * ApplyItemData fills in the title, the description, the reward icon and count, a progress slider
 * with a "now / max" label, and a receive button styled by the record's status. A click on the
 * button plays a sound and hands the record and this row back through the callback. The owner can
 * then change the record and call Refresh to redraw the row from it. Close destroys the row's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CListAchievementItem : MonoBehaviour 
{
   	/// <summary>
   	/// Cached in Init and null until then, so go and rt return null on a row that was never
   	/// initialised.
   	/// </summary>
   	private GameObject 				_go;
   	private RectTransform 			_rt;

	public PackerSpriteChanger		m_PSCItemIcon;
	public UGUI_CustomText			m_UITextTitle;
	public UGUI_CustomText			m_UITextDesc;
	public UGUI_CustomText			m_UITextRewardCount;

	public Slider					m_SliderAchi;
	public UGUI_CustomText			m_UITextAchiCount;
	public Button 					m_ButtonReceive;
	public PackerSpriteChanger 		m_PSCButtonReceive;
	public Transform				m_TrButtonReceiveText;
	public GameObject 				m_ObjFinish;
	/// <summary>
	/// Built in Init from m_TrButtonReceiveText. ApplyItemData writes the button label's text and
	/// colours through it, so Init must run before any Refresh.
	/// </summary>
	private FontProperty 			_FpReceiveText;

	/// <summary>
	/// The record this row draws. It is held by reference, so a status change made by the
	/// callback's handler shows once Refresh is called.
	/// </summary>
	private	CFileManger.mcd_KakaoAchievement	_data;	
	private	Action<CFileManger.mcd_KakaoAchievement, CListAchievementItem> _onClickReceive;

	public GameObject 				go
	{
		get{ return _go; }	
	}
	public RectTransform 			rt
	{
		get{ return _rt; }	
	}

	/// <summary>
	/// Call once after instantiation. It caches components, builds the label wrapper and draws the
	/// row, which needs every serialized reference to be set.
	/// </summary>
	public void Init(emKakaoAchiType type, CFileManger.mcd_KakaoAchievement data, Action<CFileManger.mcd_KakaoAchievement, CListAchievementItem> onClickReceive)
	{
		var tr = transform;
		_go = gameObject;
		_data = data;
		_onClickReceive = onClickReceive;
		_rt = tr.GetComponent<RectTransform>();
		_FpReceiveText = new FontProperty(m_TrButtonReceiveText);
		ApplyItemData();
	}

	/** 獲得できるアイテムの画像切り替え */
	private void Set_ItemIcon(int nIndex)
	{
		// Casts the reward code to emItemCode and picks a sprite and scale. Any code without a
		// case falls back to the ruby sprite at scale 0.5. Unlike the popup's header icon, this
		// table also covers gold and the Infinity codes.
		switch((emItemCode)nIndex)
		{
			case emItemCode.Goods_Heart:
				m_PSCItemIcon.SetSprite("i_life_message");
				m_PSCItemIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			break;
			
			case emItemCode.Goods_Key:
				m_PSCItemIcon.SetSprite("i_key_message");
				m_PSCItemIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			break;
			
			case emItemCode.Goods_Gold:
				m_PSCItemIcon.SetSprite("i_bar_gold");
				m_PSCItemIcon.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			break;

			case emItemCode.Goods_Ruby:
				m_PSCItemIcon.SetSprite("i_shop_ruby_1");
				m_PSCItemIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			break;

			case emItemCode.InGame_ButterFly:
				m_PSCItemIcon.SetSprite("i_game_item_2");
				m_PSCItemIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			break;
			
			case emItemCode.Ingame_Hammer:
				m_PSCItemIcon.SetSprite("i_game_item_1");
				m_PSCItemIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			break;
			
			case emItemCode.InGame_MagicBrush:
				m_PSCItemIcon.SetSprite("i_game_item_0");
				m_PSCItemIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			break;
			
			case emItemCode.InGame_UnequipMagic:
				m_PSCItemIcon.SetSprite("i_game_item_6");
				m_PSCItemIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			break;
			
			case emItemCode.Infinity_1Ton:
				m_PSCItemIcon.SetSprite("in_item_1t");
				m_PSCItemIcon.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			break;
			
			case emItemCode.Infinity_ButterFly:
				m_PSCItemIcon.SetSprite("in_item_nabi");
				m_PSCItemIcon.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			break;
			
			case emItemCode.Equip_AdditionalMove:
				m_PSCItemIcon.SetSprite("i_game_item_3");
				m_PSCItemIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			break;
				
			default:
				m_PSCItemIcon.SetSprite("i_shop_ruby_1");
				m_PSCItemIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			break;
		}
		// Runs after SetSprite so the Image rect takes the new sprite's pixel size; the scale set
		// above then shrinks or enlarges that size.
		m_PSCItemIcon.GetComponent<Image>().SetNativeSize();
	}

	private	void ApplyItemData()
	{
		CLocalizeManager.LocalizeLabel( _data.strAchi_Title, m_UITextTitle );
		CLocalizeManager.LocalizeLabel( _data.strAchi_Desc, m_UITextDesc );

		// Counts go through float so the ratio is fractional: 3 now and 10 max give 0.3 on the
		// slider and "3 / 10" in the label. A max of zero is a float division by zero, which
		// yields Infinity or NaN rather than throwing.
		float nowCnt 	= _data.nAchi_NowCount;
		float maxCnt 	= _data.nAchi_MaxCount;
		float value 	= nowCnt / maxCnt;
		m_SliderAchi.value = value;
		Set_ItemIcon(_data.nAchi_ItemCode);
		CLocalizeManager.LocalizeLabel( _data.strAchi_ItemCount, m_UITextRewardCount );

		CLocalizeManager.LocalizeLabel( string.Format("{0} / {1}", nowCnt.ToString(), maxCnt.ToString() ), m_UITextAchiCount );
		
		// Progress and Done only restyle the button. Nothing in this method turns m_ObjFinish off
		// or shows the button again, so a row once drawn as Rewarded keeps that look on later
		// refreshes.
		var state = (emKakaoAchiRewardState)_data.nAchi_Status;
		switch( state )
		{
			case emKakaoAchiRewardState.Progress: // 達成実績中です
			{
				CLocalizeManager.LocalizeLabel( _FpReceiveText.CustomText, "ID_ListAchievementItem_Progress" );
				_FpReceiveText.SetColor(Map_Define.COLOR_BTN_LABEL_DISABLE, Map_Define.COLOR_BTN_LABEL_DISABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_DISABLE_SHADOW);
				m_PSCButtonReceive.SetSprite("b_gray");
				// Disabling the Button component stops clicks; the grey look comes from the sprite
				// and colours set just above.
				m_ButtonReceive.enabled = false;
				break;
			}
			case emKakaoAchiRewardState.Done: // 獲得できます
			{
				CLocalizeManager.LocalizeLabel( _FpReceiveText.CustomText, "ID_ListAchievementItem_Done" );
				_FpReceiveText.SetColor(Map_Define.COLOR_BTN_LABEL_ENABLE, Map_Define.COLOR_BTN_LABEL_ENABLE_OUTLINE, Map_Define.COLOR_BTN_LABEL_ENABLE_SHADOW);
				m_PSCButtonReceive.SetSprite("b_yellow");
				m_ButtonReceive.enabled = true;
				break;
			}
			case emKakaoAchiRewardState.Rewarded: // 獲得しました
			{
				m_ObjFinish.SetActive(true);
				m_PSCButtonReceive.gameObject.SetActive(false);
				break;
			}
			default:
			{
				// Any other status only blanks the button label, leaving the sprite, colours and
				// clickability as they were.
				CLocalizeManager.LocalizeLabel( string.Empty, _FpReceiveText.CustomText );
			}
			break;
		}
	}
	
	public	void Refresh()
	{
		ApplyItemData();
	}
	
	/// <summary>
	/// Wired to the receive button. It passes this row along with its record, so the handler can
	/// update the record and call Refresh on the same row.
	/// </summary>
	public	void OnClickReceive()
	{
		// SE
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		if(_onClickReceive != null)
		{
			_onClickReceive(_data, this);
		}
	}
	
	public 	void Close()
	{
		// Destroys the whole row. A list that still holds this component then sees it as null
		// through Unity's null check.
		Destroy(this.gameObject);
	}

}
