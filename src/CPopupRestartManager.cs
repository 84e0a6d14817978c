/*
 * Confirmation popup with yes and no buttons that opens with a bounce and closes with a quick
 * shrink. Init_Popup starts the board at 0.6 scale and swaps the title and minus sprites to the
 * language atlas when an asset bundle with a positive image version is present. It then localizes
 * the button labels and opens. Opening moves the top game UI away through CGameUITopManager, and
 * closing moves it back; the shrink tween calls Destroy_Popup by name when it finishes.
 */
using UnityEngine;

public partial class CPopupRestartManager : MonoBehaviour {

	/// <summary>
	/// Board scaled by the open and close tweens.
	/// </summary>
	public GameObject 			m_MainBoard;			// 메인 보드

	public UILabel				m_LabelText;		// 표시될 텍스트
	public UILabel				m_LabelNo;			// 버튼안에 있는 텍스트
	public UILabel				m_LabelYes;			// 버튼안에 있는 텍스트
	public UISprite				m_SpriteTitle;
	public UISprite				m_SpriteMinus;
	// -- Variable Display Popup -- //
	bool						m_bButtonYes;		// Button 눌림 확인용

	void OnDestroy() {
		m_MainBoard		= null;
		m_LabelText		= null;
		m_LabelNo		= null;
		m_LabelYes		= null;
		m_SpriteTitle	= null;
		m_SpriteMinus	= null;
		
		// SpriteTexture Memory Clear
		Resources.UnloadUnusedAssets();
	}


	// Button List
	void Click_Button( GameObject mObj ) {
		// Buttons are told apart by GameObject name, so a renamed scene button no longer matches.
		// Yes records the choice and plays a click without closing the popup; No closes it.
		if( mObj.name.Equals( "Button_Yes" ) ) {
			// 버튼음
			m_bButtonYes							= true;
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_No" ) ) {
			m_bButtonYes							= false;
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
			Move_LargeBoard(		true		);
		}
	}

	// Destroy Popup
	void Destroy_Popup() {

	}
	
	public void Move_LargeBoard( bool isClose ) {
		if( !isClose ) {
			// The top UI manager is not guaranteed to exist, so it is only moved when an instance
			// is present.
			if( SingletonNotCreate< CGameUITopManager >.Instance != null ) {
				SingletonNotCreate< CGameUITopManager >.Instance.Move_UI( false );
			}
			
			transform.localPosition			= Vector3.zero;
			
			// Grows the board from the 0.6 set in Init_Popup to full size over 0.5 seconds.
			TweenScale		tween			= TweenScale.Begin( m_MainBoard, 0.5f, new Vector3( 1f, 1f, 1f ) );
			tween.method					= UITweener.Method.BounceIn;
		}
		else {
			// 큰판으로 이동
			TweenScale		tween			= TweenScale.Begin( m_MainBoard, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
			tween.method					= UITweener.Method.Linear;
			EventDelegate	events			= new EventDelegate();
			// The finish callback is bound by a method name string, so renaming Destroy_Popup
			// breaks the link without a compile error.
			events.Set( gameObject.GetComponent< CPopupRestartManager >(), "Destroy_Popup" );
			// Reads the TweenScale component that TweenScale.Begin placed on the board, so this
			// has to follow the Begin call.
			m_MainBoard.GetComponent< TweenScale >().SetOnFinished( events );

			if( SingletonNotCreate< CGameUITopManager >.Instance != null ) {
				SingletonNotCreate< CGameUITopManager >.Instance.Move_UI( true );
			}

			// SoundManager
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
		}
	}

	// Use this for initialization
	public void Init_Popup() {
		m_MainBoard.transform.localScale	= new Vector3( 0.6f, 0.6f, 0.6f );

		// AssetBundle 체크
		if( SingletonNotCreate< CMainSceneManager >.Instance.m_bAssetBundle ) {
			CFileManger.mcd_AssetBundle		stBundle		= SingletonNotCreate< CFileManger >.Instance.GetAssetBungle();
			if( stBundle != null ) {
				// Only a bundle with an image version above 0 swaps the atlas; otherwise both
				// sprites keep the atlas set in the scene.
				if( stBundle.iImageVer > 0 ) {
					// Title
					m_SpriteTitle.atlas							= Singleton< CLocalizeManager >.Instance.AtlasLanguage;
					// Resizes to the atlas sprite's own width and height, so the sprite shows at
					// its native pixel size in the new atlas.
					m_SpriteTitle.SetDimensions( m_SpriteTitle.GetAtlasSprite().width, m_SpriteTitle.GetAtlasSprite().height );
					
					// Minus
					m_SpriteMinus.atlas							= Singleton< CLocalizeManager >.Instance.AtlasLanguage;
					m_SpriteMinus.SetDimensions( m_SpriteMinus.GetAtlasSprite().width, m_SpriteMinus.GetAtlasSprite().height );
				}
			}
		}

		// Yes, No
		m_LabelNo.text				= CLocalizeManager.GetLocalizeText( "ID_PopupRestart_Cancel" );
		m_LabelYes.text				= CLocalizeManager.GetLocalizeText( "ID_PopupRestart_Confiem" );

		// 초기화
		Move_LargeBoard( false );
	}
}
