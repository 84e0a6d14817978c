/*
 * Settings popup with two button sets, chosen by the mode passed to Init_Popup. The default mode
 * shows six option buttons and OK; any other mode shows Close, CC and HowToPlay instead. OK and
 * Close both shrink the board, and when that tween finishes Destroy_Popup asks the main scene
 * manager to remove the popup. CC and HowToPlay open an external web page.
 */
using UnityEngine;

public class CPopupSettinginMenu : MonoBehaviour {

	public UIButton		m_ButtonUS;
	public UIButton		m_ButtonHJ;
	public UIButton		m_ButtonBZ;
	public UIButton		m_ButtonCA;
	public UIButton		m_ButtonKR;
	public UIButton		m_ButtonTK;
	public UIButton		m_ButtonOK;

	public UIButton		m_ButtonClose;
	public UIButton		m_ButtonCC;
	public UIButton		m_ButtonHowToPlay;

	public GameObject 	m_MainBoard;		// 메인 보드

	/// <summary>
	/// Mode stored by Init_Popup; it only decides which buttons are active.
	/// </summary>
	Map_Define.emSettingInMenu m_emSettingInMenu;

	// Use this for initialization
	void Start () {
	}
	

	// Button List
	void Click_Button( GameObject mObj ) {
		// Buttons are matched by GameObject name, so scene object names must equal these strings
		// exactly.
		if( mObj.name.Equals( "Button_Close" ) ) {
			// 버튼음
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
			Move_LargeBoard(		true			);
		}
		else if( mObj.name.Equals( "Button_US" ) )
		{
			// The six option buttons only play the click sound; pressing one changes no other
			// state.
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_HJ" ) )
		{
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_BZ" ) )
		{
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_CA" ) )
		{
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_KR" ) )
		{
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_TK" ) )
		{
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		}
		else if( mObj.name.Equals( "Button_OK" ) )
		{
			// 버튼음
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
			// OK closes the popup just as Close does, but plays the common click sound instead of
			// the close sound.
			Move_LargeBoard(		true			);
		}
		else if( mObj.name.Equals( "Button_CC" ) )
		{
			// 버튼음
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
			// Opens the page in the platform's browser, outside the game.
			Application.OpenURL("http://helpdesk.example/");
		}
		else if( mObj.name.Equals( "Button_HowToPlay" ) )
		{
			// 버튼음
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
			// Opens the same page as the CC button.
			Application.OpenURL("http://helpdesk.example/");
		}
	}

	// Destroy Popup
	void Destroy_Popup() {
		// Called by name from the close tween's finish event, so it runs only after the 0.1-second
		// shrink.
		SingletonNotCreate< CMainSceneManager >.Instance.Destroy_PopupSettingInMenu();
	}
	
	public void Move_LargeBoard( bool isClose ) {
		if( !isClose ) {
			transform.localPosition			= Vector3.zero;
			
			TweenScale		tween			= TweenScale.Begin( m_MainBoard, 0.5f, new Vector3( 1f, 1f, 1f ) );
			tween.method					= UITweener.Method.BounceIn;
		}
		else {
			// 큰판으로 이동
			TweenScale		tween			= TweenScale.Begin( m_MainBoard, 0.1f, new Vector3( 0.6f, 0.6f, 0.6f ) );
			tween.method					= UITweener.Method.Linear;
			EventDelegate	events			= new EventDelegate();
			// The string must match Destroy_Popup's name; the link is not checked at compile time.
			events.Set( gameObject.GetComponent< CPopupSettinginMenu >(), "Destroy_Popup" );
			m_MainBoard.GetComponent< TweenScale >().SetOnFinished( events );

			// SoundManager
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );

		}
	}
	// Use this for initialization
	public void Init_Popup( Map_Define.emSettingInMenu mMenu ) {
		// 변수 초기화
		m_emSettingInMenu		= mMenu;

		// Set before Move_LargeBoard so the bounce grows the board from 0.6 to 1.
		m_MainBoard.transform.localScale	= new Vector3( 0.6f, 0.6f, 0.6f );

		// m_emSettingInMenu		Default		: Init Setting,		1	: Setting
		if( m_emSettingInMenu == Map_Define.emSettingInMenu.emSettingInMenu_Default )
		{
			m_ButtonUS.gameObject.SetActive(true);
			m_ButtonHJ.gameObject.SetActive(true);
			m_ButtonBZ.gameObject.SetActive(true);
			m_ButtonCA.gameObject.SetActive(true);
			m_ButtonKR.gameObject.SetActive(true);
			m_ButtonTK.gameObject.SetActive(true);

			m_ButtonOK.gameObject.SetActive(true);
			
			m_ButtonClose.gameObject.SetActive(false);
			m_ButtonCC.gameObject.SetActive(false);
			m_ButtonHowToPlay.gameObject.SetActive(false);
		}
		else
		{
			// Each button the default mode shows is hidden here and each one it hides is shown, so
			// only one set is usable at a time.
			m_ButtonUS.gameObject.SetActive(false);
			m_ButtonHJ.gameObject.SetActive(false);
			m_ButtonBZ.gameObject.SetActive(false);
			m_ButtonCA.gameObject.SetActive(false);
			m_ButtonKR.gameObject.SetActive(false);
			m_ButtonTK.gameObject.SetActive(false);
			
			m_ButtonOK.gameObject.SetActive(false);

			m_ButtonClose.gameObject.SetActive(true);
			m_ButtonCC.gameObject.SetActive(true);
			m_ButtonHowToPlay.gameObject.SetActive(true);
		}

		// 초기화
		Move_LargeBoard( false );
	}
}
