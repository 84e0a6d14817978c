/*
 * Setup popup that mirrors five on/off settings into toggles and writes changes back to the main
 * scene manager. Init_Popup places the large board and shows the landscape or portrait small
 * board. Init_CheckBox then loads the stored values into the toggles and runs each handler once so
 * the on/off sprites match. Each handler stores 1 or 0 for its setting and swaps its sprite, and
 * Update repeats the board placement when the orientation changes. The 1VS1 button shows a
 * touch-blocking layer and a back button that Start hides.
 */
using UnityEngine;

public class CPopupSetupManager : MonoBehaviour {

	/// <summary>
	/// Index order is fixed at 0 BGM, 1 effect sound, 2 game push, 3 invite and 4 heart; this array
	/// and m_CheckBox_Text both need at least five entries.
	/// </summary>
	public UIToggle			[] m_CheckBox_Button;		// Check Box에 들어가는 버튼
	public UISprite			[] m_CheckBox_Text;			// Check Box에 온오프 표시
	
	public GameObject		m_PopupLarge;				// Setup 배경
	/// <summary>
	/// Active only in landscape; m_PopupSmallSero is its portrait counterpart, and exactly one of
	/// the two is active after each layout.
	/// </summary>
	public GameObject		m_PopupSmallGaro;			// Setup 가로버전
	public GameObject		m_PopupSmallSero;			// Setup 세로버전
	public UILabel			m_Text_MemberNumber;		// 자신의 멤버번호
	public UILabel			m_Text_Version;				// 버전 Text
	
	// 1vs1 webview
	public GameObject		m_WebviewTouchBlock;
	/// <summary>
	/// Hidden in Start together with m_WebviewTouchBlock; both are shown together by the 1VS1
	/// button.
	/// </summary>
	public UIButton			m_Button_WebviewBack;

	GameObject				m_ParentObj;				// Popup을 부른 Object

	// Screen
	ScreenOrientation PreOrientation;

	// Use this for initialization
	void Start () {
		// Update compares against this value, so only rotations after Start trigger a relayout.
		PreOrientation		= Screen.orientation;

		m_WebviewTouchBlock.SetActive(false);
		m_Button_WebviewBack.gameObject.SetActive(false);
	}

	public void RequestPayment() {
	}

	void Click_WebviewBackButton() {
	}

	// Button List 
	void Click_Button( GameObject mObj ) {
		// Close and Copy only play the click sound here; nothing else happens for them.
		if( mObj.name.Equals( "Button_Close" ) ) {
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_Copy" ) ) {
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_1VS1" ) ) {
			// The touch block and back button are shown right after RequestPayment returns.
			RequestPayment();
			m_WebviewTouchBlock.SetActive(true);
			m_Button_WebviewBack.gameObject.SetActive(true);
		}
		else if( mObj.name.Equals( "Button_Facebook" ) ) {
		}
		else if( mObj.name.Equals( "Button_FAQ" ) ) {
			// FAQ, Guide and Manage all open the same external page in the platform's browser.
			Application.OpenURL( "http://www.naver.com" );
		}
		else if( mObj.name.Equals( "Button_Font" ) ) {
		}
		else if( mObj.name.Equals( "Button_GameOut" ) ) {
		}
		else if( mObj.name.Equals( "Button_Guide" ) ) {
			Application.OpenURL( "http://www.naver.com" );
		}
		else if( mObj.name.Equals( "Button_Level" ) ) {											// 게임원리
		}
		else if( mObj.name.Equals( "Button_Manage" ) ) {
			Application.OpenURL( "http://www.naver.com" );
		}
	}

	// CheckBox BGM
	public void OnCheckBox_BGM() {
		// Boolen 값에 따른 처리
		if( m_CheckBox_Button[0].value ) {
			// Writes 1 when checked and 0 when cleared. Each handler reads its toggle by fixed
			// index, so a toggle's callback must point at the handler for the same index.
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		1, emSetupCheckIndex.emSetupCheckIndex_BGM	);
			m_CheckBox_Text[0].spriteName				= "b_setting_text_on";
		}
		else {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		0, emSetupCheckIndex.emSetupCheckIndex_BGM	);
			m_CheckBox_Text[0].spriteName				= "b_setting_text_off";
		}
	}
	// CheckBox Effect
	public void OnCheckBox_Effect() {
		// Boolen 값에 따른 처리
		if( m_CheckBox_Button[1].value ) {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		1, emSetupCheckIndex.emSetupCheckIndex_Effect	);
			m_CheckBox_Text[1].spriteName				= "b_setting_text_on";
		}
		else {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		0, emSetupCheckIndex.emSetupCheckIndex_Effect	);
			m_CheckBox_Text[1].spriteName				= "b_setting_text_off";
		}
	}

	// CheckBox Alram
	public void OnCheckBox_Alram() {
		// Boolen 값에 따른 처리
		if( m_CheckBox_Button[2].value ) {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		1, emSetupCheckIndex.emSetupCheckIndex_GamePush	);
			m_CheckBox_Text[2].spriteName				= "b_setting_text_on";
		}
		else {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		0, emSetupCheckIndex.emSetupCheckIndex_GamePush	);
			m_CheckBox_Text[2].spriteName				= "b_setting_text_off";
		}
	}
	// CheckBox Invite
	public void OnCheckBox_Invite() {
		// Boolen 값에 따른 처리
		if( m_CheckBox_Button[3].value ) {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		1, emSetupCheckIndex.emSetupCheckIndex_Invite	);
			m_CheckBox_Text[3].spriteName				= "b_setting_text_on";
		}
		else {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		0, emSetupCheckIndex.emSetupCheckIndex_Invite	);
			m_CheckBox_Text[3].spriteName				= "b_setting_text_off";
		}
	}
	// CheckBox Heart
	public void OnCheckBox_Heart() {
		// Boolen 값에 따른 처리
		if( m_CheckBox_Button[4].value ) {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		1, emSetupCheckIndex.emSetupCheckIndex_Heart	);
			m_CheckBox_Text[4].spriteName				= "b_setting_text_on";
		}
		else {
			SingletonNotCreate< CMainSceneManager >.Instance.Set_SetupValue(		0, emSetupCheckIndex.emSetupCheckIndex_Heart	);
			m_CheckBox_Text[4].spriteName				= "b_setting_text_off";
		}
	}

	// Update is called once per frame
	void Update () {
		// 해상도 변경 처리
		if( PreOrientation != Screen.orientation ) {
			PreOrientation		= Screen.orientation;
			
			if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
				// Landscape moves the large board 150 to the left; portrait moves it 150 up
				// instead. The z position is kept in both cases.
				m_PopupLarge.transform.localPosition			= new Vector3( -150f, 0f, m_PopupLarge.transform.localPosition.z );
				
				m_PopupSmallSero.SetActive(false);
				m_PopupSmallGaro.SetActive(true);
			}
			else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
				m_PopupLarge.transform.localPosition			= new Vector3( 0f, 150f, m_PopupLarge.transform.localPosition.z );
				
				m_PopupSmallGaro.SetActive(false);
				m_PopupSmallSero.SetActive(true);
			}
		}
	}
	// Init CheckBox
	void Init_CheckBox() {
		// Music Setup Management... //
		m_CheckBox_Button[0].value				= SingletonNotCreate< CMainSceneManager >.Instance.m_stSetup.bMusic;
		m_CheckBox_Button[1].value				= SingletonNotCreate< CMainSceneManager >.Instance.m_stSetup.bSound;
		
		m_CheckBox_Button[2].value				= SingletonNotCreate< CMainSceneManager >.Instance.m_stSetup.bGamePush;
		m_CheckBox_Button[3].value				= SingletonNotCreate< CMainSceneManager >.Instance.m_stSetup.bInvite;
		m_CheckBox_Button[4].value				= SingletonNotCreate< CMainSceneManager >.Instance.m_stSetup.bHeart;

		// 첫 키 셋팅
		OnCheckBox_BGM();
		OnCheckBox_Effect();
		OnCheckBox_Alram();
		OnCheckBox_Invite();
		OnCheckBox_Heart();
	}

	// Use this for initialization
	public void Init_Popup( GameObject mParentObj ) {
		// Parent Object 변수 저장
		m_ParentObj			= mParentObj;

		// CheckBox 초기화
		if( CUtil.GetOrientationType() == emOrientation.LandscapView ) {
			// Same placement as the orientation branches in Update; the two must be changed
			// together.
			m_PopupLarge.transform.localPosition			= new Vector3( -150f, 0f, m_PopupLarge.transform.localPosition.z );
			
			m_PopupSmallSero.SetActive(false);
			m_PopupSmallGaro.SetActive(true);
		}
		else if( CUtil.GetOrientationType() == emOrientation.PortraitView ) {
			m_PopupLarge.transform.localPosition			= new Vector3( 0f, 150f, m_PopupLarge.transform.localPosition.z );
			
			m_PopupSmallGaro.SetActive(false);
			m_PopupSmallSero.SetActive(true);
		}
		Init_CheckBox();
	}
}
