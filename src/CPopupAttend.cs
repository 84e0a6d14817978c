/*
 * Shows the daily attendance board, one slot per day, each with a reward image, name, count and
 * day label taken from the file manager's attendance list. Init_Popup marks the days before the
 * current attendance count as taken, then slides the board in from the left. When the slide ends
 * it calls Play_Ani, which waits 0.2 seconds and then stamps a check on the slot at index
 * m_nAttendCount. When the stamp ends, End_Ani greys that slot's button and shows its block. The
 * OK button slides the board back out, and once that ends Destroy_Popup tells the main scene
 * manager to remove the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopupAttend : CBasePopup
{
	public GameObject[] m_ItemList;
	public GameObject[] m_ItemBlock;
	public PackerSpriteChanger[] m_PSCButton;
	public GameObject[] m_ItemCheck;
	public UGUI_CustomText[] m_UITextCount;
	public UGUI_CustomText[] m_UITextDay;
	public UGUI_CustomText[] m_UITextName;
	public PackerSpriteChanger[] m_PSCItem;
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDesc;
	public UGUI_CustomText m_UITextButton;
	
	public override void OnInit() {}
	public override void OnRenewal() {}
	public override void Callback_ClosePopup() {}
	
	public override void OnScreenChange( emOrientation type )
	{
		
	}
	
	void OnDestroy()
	{
		m_ItemList = null;
		m_ItemBlock = null;
		m_PSCButton = null;
		m_ItemCheck = null;
		m_UITextCount = null;
		m_UITextName = null;
		m_PSCItem = null;
		m_UITextTitle = null;
		m_UITextDesc = null;
		m_UITextButton = null;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Marks today's slot as taken once the check stamp finishes; m_nAttendCount must be a valid
	/// index into both arrays, or the array access throws.
	/// </summary>
	private void End_Ani()
	{
		int nIndex = SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount;
		m_PSCButton[nIndex].SetSprite( "b_gray" );
		m_ItemBlock[nIndex].SetActive(true);
	}
	
	private void Play_Ani()
	{
		StartCoroutine( Cor_PlayAni() );
	}
	
	/// <summary>
	/// Reads m_nAttendCount after the delay. With a count of 2, Init_Popup has already checked
	/// slots 0 and 1, and slot 2 is the one stamped here.
	/// </summary>
	private IEnumerator Cor_PlayAni()
	{
		yield return new WaitForSeconds(0.2f);
		
		int nIndex = SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount;

		m_ItemCheck[nIndex].SetActive(true);

		TweenScale tweenMove = null;
		if (m_ItemCheck[nIndex].GetComponent<TweenScale>() == null)
		{
			tweenMove = m_ItemCheck[nIndex].AddComponent<TweenScale>();
		}
		else
		{
			tweenMove = m_ItemCheck[nIndex].GetComponent<TweenScale>();
		}

		tweenMove.ResetToBeginning();
		// The check shrinks from three times its size to 0.85. At the curve's 1.05 peak, scale = 3
		// + (0.85 − 3) × 1.05 ≈ 0.74, a slight undershoot before it settles.
		tweenMove.from = new Vector3(3.0f, 3.0f, 3.0f);
		tweenMove.to = new Vector3(0.85f, 0.85f, 0.85f);
		tweenMove.duration = 0.4f;
		tweenMove.ignoreTimeScale = false;
		tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 0.7f, 1.05f, 0, 0 ), new Keyframe( 1, 1, 0, 0 ) );
		EventDelegate mLaegePopup = new EventDelegate(this.gameObject.GetComponent<CPopupAttend>(), "End_Ani");
		tweenMove.SetOnFinished(mLaegePopup);
		tweenMove.Play();	
	}
	
	// @brief : 팝업열리는 모션
	public void Move_LargeBoard(bool isClose)
	{
		// @brief : 버튼 보여지기
		if (!isClose)
		{
			this.transform.localPosition = Vector3.zero;

			TweenPosition tweenMove = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}

			tweenMove.ResetToBeginning();
			// At the curve's 1.05 peak the board sits at x = −1500 × (1 − 1.05) = 75, just right
			// of centre, before it settles at 0.
			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 0.7f, 1.05f, 0, 0 ), new Keyframe( 1, 1, 0, 0 ) );
			// Bound by name to the end of the opening slide, so the check stamp starts only once
			// the board is in place.
			EventDelegate mLaegePopup = new EventDelegate(this.gameObject.GetComponent<CPopupAttend>(), "Play_Ani");
			tweenMove.SetOnFinished(mLaegePopup);
			tweenMove.Play();
		}
		else
		{
			TweenPosition tweenMove = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenMove = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenMove = _objMainBoard.GetComponent<TweenPosition>();
			}

			tweenMove.ResetToBeginning();
			tweenMove.from = new Vector3(-1500.0f, 0.0f, 0.0f);
			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			// The endpoints are the same as the opening slide but the curve is reversed, so after
			// a small bump to the right the board leaves towards x = −1500.
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 1, 0, 0 ), new Keyframe( 0.3f, 1.05f, 0, 0 ), new Keyframe( 1, 0, 0, 0 ) );
			// This is set on the same reused tween component as the opening slide, so for the
			// closing run this callback replaces Play_Ani.
			EventDelegate MoveHighAding = new EventDelegate(this.gameObject.GetComponent<CPopupAttend>(), "Destroy_Popup");
			tweenMove.SetOnFinished(MoveHighAding);
			tweenMove.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
	
	public void OnClickOkButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);	
	}
	
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAttend();
	}
	
	/// <summary>
	/// Item codes not listed keep the default ruby image. Ruby picks one of six images in steps of
	/// 10: a count of 9 gives ruby_1, 25 gives ruby_3, and 50 or more gives ruby_6.
	/// </summary>
	private string GetItemImgName( int _itemIndex, int _ItemCount )
	{
		string strImg = "i_shop_ruby_1";
		
		switch( (emItemCode)_itemIndex )
		{
		case emItemCode.Goods_Ruby:
			{
				if( _ItemCount < 10 )
					strImg = "i_shop_ruby_1";
				else if( _ItemCount < 20 )
					strImg = "i_shop_ruby_2";
				else if( _ItemCount < 30 )
					strImg = "i_shop_ruby_3";
				else if( _ItemCount < 40 )
					strImg = "i_shop_ruby_4";
				else if( _ItemCount < 50 )
					strImg = "i_shop_ruby_5";
				else
					strImg = "i_shop_ruby_6";
			}
		break;
		case emItemCode.Goods_Heart :					strImg = "i_life_message"; break;
		case emItemCode.InGame_ButterFly:				strImg = "i_game_item_2"; break;
		case emItemCode.Ingame_Hammer :					strImg = "i_game_item_1"; break;
		case emItemCode.InGame_MagicBrush :				strImg = "i_game_item_0"; break;
		case emItemCode.InGame_UnequipMagic :			strImg = "i_game_item_6"; break;
		case emItemCode.Equip_AdditionalMove :			strImg = "i_game_item_3"; break;
		case emItemCode.Infinity_1Ton :					strImg = "in_item_1t"; break;
		case emItemCode.Infinity_ButterFly :			strImg = "in_item_small_nabi"; break;	
		}
		
		return strImg;
	}
	
	/// <summary>
	/// Maps an item code to its localised name; codes not listed leave the name blank.
	/// </summary>
	private string GetItemName( int _itemIndex )
	{
		string strName = string.Empty;
		
		switch( (emItemCode)_itemIndex )
		{
		case emItemCode.Goods_Ruby :					strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_Ruby");	break;
		case emItemCode.Goods_Gold :					strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_Gold"); break;
		case emItemCode.Goods_Heart :					strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_Life"); break;
		case emItemCode.InGame_ButterFly:				strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_Hold"); break;
		case emItemCode.Ingame_Hammer :					strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_MagicHammer"); break;
		case emItemCode.InGame_MagicBrush :				strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_MagicBrush"); break;
		case emItemCode.InGame_UnequipMagic :			strName = CLocalizeManager.GetLocalizeText("ID_PopupCheckAttend_DispelPotion"); break;
		case emItemCode.Equip_AdditionalMove :			strName = CLocalizeManager.GetLocalizeText("ID_PopupAttend_move3"); break;
		case emItemCode.Infinity_1Ton :					strName = CLocalizeManager.GetLocalizeText("ID_Infinity_1TonName"); break;
		case emItemCode.Infinity_ButterFly :			strName = CLocalizeManager.GetLocalizeText("ID_Infinity_ButterFlyName"); break;
		}
		
		return strName;
	}
	
	public void Init_Popup()
	{	
		// @brief : 보드 숨김
		_objMainBoard.transform.localPosition = new Vector3(-1500.0f, 0.0f, 0.0f);
				
		CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupAttend_DailyBonus" );
		CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupAttend_Desc" );
		CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupCheckAttend_OK" );
		
		// The loop runs to m_ItemList.Length, so the other slot arrays and the attendance list
		// need at least that many entries.
		for( int i = 0 ; i < m_ItemList.Length ; i++ )
		{
			// Slots below the count are shown as taken: a count of 3 marks slots 0, 1 and 2, and
			// leaves slot 3 for the check animation.
			if( i <= SingletonNotCreate<CMainSceneManager>.Instance.m_nAttendCount-1 )
			{
				m_ItemCheck[i].SetActive(true);
				m_PSCButton[i].SetSprite( "b_gray" );
				m_ItemBlock[i].SetActive(true);
			}
			
			string strCount = string.Format( CLocalizeManager.GetLocalizeText("ID_PopupAttend_Count"), SingletonNotCreate<CFileManger>.Instance.listAttendItem[i].strItem_count );
			CLocalizeManager.LocalizeLabel(strCount,m_UITextCount[i] );
			
			// Day labels start at 1, so slot 0 is labelled day 1.
			string strDay = string.Format( CLocalizeManager.GetLocalizeText("ID_PopupAttend_Day"), (i+1)+string.Empty );
			CLocalizeManager.LocalizeLabel(strDay,m_UITextDay[i] );						
			
			// The image is chosen from the numeric count, while the count label above shows the
			// item's count string.
			m_PSCItem[i].SetSprite( GetItemImgName( SingletonNotCreate<CFileManger>.Instance.listAttendItem[i].iItem_index , SingletonNotCreate<CFileManger>.Instance.listAttendItem[i].iItem_count ) );	
			m_UITextName[i].mText = GetItemName( SingletonNotCreate<CFileManger>.Instance.listAttendItem[i].iItem_index );	
		}
		
		// @brief : 팝업모션
		Move_LargeBoard(false);
	}
}
