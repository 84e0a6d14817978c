/*
 * Popup that shows one collected reward item with a title and an OK button. Init_Popup sets the
 * board scales for the current orientation, localizes the title and button text, picks the item
 * sprite from the reward type and then opens with a bounce. Update rescales the letterbox board
 * whenever the orientation changes. OK shrinks the board, and the finished tween calls
 * Destroy_Popup by name.
 */
using UnityEngine;

public partial class CPopupRouletteItem : MonoBehaviour {

	public GameObject 			m_objMainBoard;			// 메인 보드
	/// <summary>
	/// Scaled to 0.8 in landscape and 1 in portrait; it is kept apart from m_objMainBoard, whose
	/// scale belongs to the open and close tweens.
	/// </summary>
	public GameObject 			m_objScaleBoard;		// 레터 박스 대응 보드
	public GameObject			m_objItemBox;

	public UISprite				m_sprNItem;

	public UILabel				m_labNButton;			// 버튼안에 있는 텍스트
	public UILabel				m_labTitle;				// 타이틀 표시
	public UILabel				m_labNMsg;				// 메시지 표시

	// Screen
	ScreenOrientation			PreOrientation;

	// Gameobject 함수
	void Awake () {
		// Recording the orientation at Awake means Update reacts only to later rotations; the
		// initial scale comes from InitScreen.
		PreOrientation			= Screen.orientation;
	}

	
	// Update is called once per frame
	void Update () {
		// 해상도 변경 처리
		if( PreOrientation != Screen.orientation ) {
			PreOrientation		= Screen.orientation;
			
			if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
				m_objScaleBoard.transform.localScale	= new Vector3( 0.8f, 0.8f, 0.8f );
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
				m_objScaleBoard.transform.localScale	= new Vector3( 1f, 1f, 1f);
			}
		}
	}
	
	void OnDestroy() {
		m_objMainBoard		= null;
		m_objScaleBoard		= null;
		m_objItemBox		= null;
		m_sprNItem			= null;

		m_labNButton		= null;
		m_labTitle			= null;
		m_labNMsg			= null;
			
		// SpriteTexture Memory Clear
		Resources.UnloadUnusedAssets();
	}
	
	// Button List
	void Click_Button( GameObject mObj ) {
		// Matched by GameObject name, so the scene button must be named exactly "Button_Ok".
		if( mObj.name.Equals( "Button_Ok" ) ) {
			// 버튼음
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
			Move_LargeBoard(		true			);
		}
		
	}

	public void Move_LargeBoard( bool isClose ) {
		if( !isClose ) {
			transform.localPosition				= Vector3.zero;
			
			TweenScale		tween				= TweenScale.Begin( m_objMainBoard, 0.5f, new Vector3( 1f, 1f, 1f ) );
			tween.method						= UITweener.Method.BounceIn;
		}
		else {
			// 큰판으로 이동
			TweenScale		tween				= TweenScale.Begin( m_objMainBoard, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
			tween.method						= UITweener.Method.Linear;
			EventDelegate	events				= new EventDelegate();
			// Bound by a name string, so renaming Destroy_Popup breaks the finish callback without
			// a compile error.
			events.Set( gameObject.GetComponent< CPopupRouletteItem >(), "Destroy_Popup" );
			m_objMainBoard.GetComponent< TweenScale >().SetOnFinished( events );

			// SoundManager
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
		}
	}

	void Destroy_Popup() {
	}


	void InitScreen() {
		// Starts the board small so the BounceIn tween in Move_LargeBoard grows it from 0.6 to 1.
		m_objMainBoard.transform.localScale		= new Vector3( 0.6f, 0.6f, 0.6f );

		if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
			m_objScaleBoard.transform.localScale	= new Vector3( 0.8f, 0.8f, 0.8f );
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
			m_objScaleBoard.transform.localScale	= new Vector3( 1f, 1f, 1f );
		}
	}

	// Use this for initialization
	public void Init_Popup( CFileManger.mcd_AttendItem cItem ) {
		InitScreen();

		CLocalizeManager.LocalizeLabel( m_labTitle, "ID_PopupRouletteItem_Collect" );
		CLocalizeManager.LocalizeLabel( m_labNButton, "ID_PopupRouletteItemText_OK" );

		m_objItemBox.SetActive( true );
		// Types 1 to 3 have fixed sprites. Any other type builds the name from the item index, so
		// type 4 with index "12" shows "i_game_item_12", and that sprite has to exist in the
		// atlas.
		if( cItem.iItem_type == 1 ) {
			m_sprNItem.spriteName			= "i_ruby_1";
		}
		else if( cItem.iItem_type == 2 ) {
			m_sprNItem.spriteName			= "i_gold_3";
		}
		else if( cItem.iItem_type == 3 ) {
			m_sprNItem.spriteName			= "i_heart";
		}
		else {
			m_sprNItem.spriteName			= "i_game_item_" + cItem.strItem_index;
		}

		// 초기화
		Move_LargeBoard( false );
	}
}
