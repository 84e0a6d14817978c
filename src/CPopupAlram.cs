/*
 * Lets the player switch game, notice, night-notice and messenger alerts on and off. Init_Popup
 * labels the rows, and Init_Check copies four flags from the main scene manager's stored setup
 * into fields and draws each row's on or off sprite. The toggle methods change only those fields
 * and sprites, so nothing is stored while the popup is open. When the closing slide ends,
 * Destroy_Popup hands the four flags to the manager, along with the unchanged photo setting. The
 * messenger flag is shown inverted on screen, and it changes only while CLoginWrapper reports
 * isFBLogin.
 */
using UnityEngine;

public class CPopupAlram : CBasePopup
{
	public UGUI_CustomText m_UITextAll;
	public UGUI_CustomText m_UITextKakao;
	public UGUI_CustomText m_UITextGame;
	public UGUI_CustomText m_UITextNotice;
	public UGUI_CustomText m_UITextNightNotice;
	public PackerSpriteChanger m_SprAll;
	public PackerSpriteChanger m_SprKaKao;
	public PackerSpriteChanger m_SprGame;
	public PackerSpriteChanger m_SprNotice;
	public PackerSpriteChanger m_SprNightNotice;
	public GameObject m_ObjKakao;
	
	/// <summary>
	/// Derived state only: Init_Check recomputes it and the all-on/all-off path sets it, but
	/// Destroy_Popup never passes it to the manager.
	/// </summary>
	private bool	m_AllOn;
	private bool	m_KaKaoOn;
	private bool	m_GameOn;
	private	bool	m_NoticeOn;
	private bool	m_NightNoticeOn;
	
	public override void OnInit() {}
	public override void OnRenewal() {}
	public override void Callback_ClosePopup() {}
	
	public override void OnScreenChange( emOrientation type )
	{
		
	}

	void OnDestroy()
	{
		m_UITextAll = null;
		m_UITextKakao = null;
		m_UITextGame = null;
		m_UITextNotice = null;
		m_UITextNightNotice = null;
	}

	
	private void Destroy_Popup()
	{
		// bPhotoAll is never edited in this popup, so it goes back exactly as it was loaded.
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupAlramSetting( m_GameOn, m_KaKaoOn, m_NoticeOn, m_NightNoticeOn, SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bPhotoAll );
	}
	
	public void Init_Popup()
	{
		CLocalizeManager.LocalizeLabel("전체알림",m_UITextAll);
		CLocalizeManager.LocalizeLabel("카톡알림",m_UITextKakao);
		CLocalizeManager.LocalizeLabel("게임알림",m_UITextGame);
		CLocalizeManager.LocalizeLabel("공지알림",m_UITextNotice);
		CLocalizeManager.LocalizeLabel("공지야간알림",m_UITextNightNotice);
		
		Init_Check();
		
		// Without that login the messenger row is hidden and its flag is kept as stored, never
		// changed here.
		if( !SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
			m_ObjKakao.SetActive( false );

		Move_LargeBoard(false);
	}
	
	private void Init_Check()
	{
			// Both branches load the same four flags; they differ in the rule for m_AllOn and in
			// whether the messenger sprite is drawn.
			if( !SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
			{
				m_GameOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bGamePush;
				m_KaKaoOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bKaKaoMessage;
				m_NoticeOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bNoticePush;
				m_NightNoticeOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bNightNoticePush;
				
				// Without the login the messenger flag is left out, so only three flags count:
				// game, notice, night = true, true, false gives false.
				if( m_GameOn && m_NoticeOn && m_NightNoticeOn )
					m_AllOn = true;
				else
					m_AllOn = false;
				
				SetButton( m_SprGame, m_GameOn );
				SetButton( m_SprNotice, m_NoticeOn );
				SetButton( m_SprNightNotice, m_NightNoticeOn );
			}
			else
			{
				m_GameOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bGamePush;
				m_KaKaoOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bKaKaoMessage;
				m_NoticeOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bNoticePush;
				m_NightNoticeOn = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bNightNoticePush;
				
				// With the login, 'all on' also needs the messenger flag to be false, because
				// OnCheck_AllPush always gives the messenger row the opposite of bOn.
				if( m_GameOn && !m_KaKaoOn && m_NoticeOn && m_NightNoticeOn )
					m_AllOn = true;
				else
					m_AllOn = false;
				
				SetButton( m_SprGame, m_GameOn );
				// Uses the inverted painter, so a true messenger flag shows the off sprite.
				SetKakaoMessageButton( m_SprKaKao, m_KaKaoOn );
				SetButton( m_SprNotice, m_NoticeOn );
				SetButton( m_SprNightNotice, m_NightNoticeOn );
			}
	}
	
	/// <summary>
	/// Sets game, notice and night notice to bOn and the messenger flag to !bOn. Notice is applied
	/// before night notice, so turning everything off reaches night notice twice, once through the
	/// notice cascade.
	/// </summary>
	public void OnCheck_AllPush( bool bOn )
	{
		if( !bOn )	//해제저장
		{
			m_AllOn = false;
			OnCheck_GamePush( m_AllOn );
			OnCheck_KaKaoMessage( true );
			OnCheck_NoticePush( m_AllOn );
			OnCheck_NightNoticePush( m_AllOn );
		}
		else	//활성화
		{
			m_AllOn = true;
			OnCheck_GamePush( m_AllOn );
			OnCheck_KaKaoMessage( false );
			OnCheck_NoticePush( m_AllOn );
			OnCheck_NightNoticePush( m_AllOn );
		}
	}
	
	public void OnCheck_GamePush( bool bOn )
	{
		if( !bOn )	//해제저장
		{
			m_GameOn = false;
			SetButton( m_SprGame, m_GameOn );
		}
		else	//활성화
		{
			m_GameOn = true;
			SetButton( m_SprGame, m_GameOn );
		}
	}
	
	public void OnCheck_KaKaoMessage( bool bOn )
	{
		// Without the login this returns before touching the flag or the sprite, so switching
		// everything on or off leaves the messenger setting as loaded.
		if( !SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
			return;
		
		if( !bOn )	//해제저장
		{
			m_KaKaoOn = false;
			// The sprite is the opposite of the flag: a false flag draws the on sprite and a true
			// flag draws the off sprite.
			SetButton( m_SprKaKao, true );
		}
		else	//활성화
		{
			m_KaKaoOn = true;
			SetButton( m_SprKaKao, false );
		}
	}
	
	public void OnCheck_NoticePush( bool bOn )
	{
		if( !bOn )	//해제저장
		{
			m_NoticeOn = false;
			SetButton( m_SprNotice, m_NoticeOn );

			// Turning notices off also turns night notices off; turning notices on leaves night
			// notices as they were.
			OnCheck_NightNoticePush(m_NoticeOn);
		}
		else	//활성화
		{
			m_NoticeOn = true;
			SetButton( m_SprNotice, m_NoticeOn );
		}
	}
	
	public void OnCheck_NightNoticePush( bool bOn )
	{
		if( !bOn )	//해제저장
		{
			m_NightNoticeOn = false;
			SetButton( m_SprNightNotice, m_NightNoticeOn );	
		}
		else	//활성화
		{
			m_NightNoticeOn = true;
			SetButton( m_SprNightNotice, m_NightNoticeOn );
		}
	}
	
	private void SetButton( PackerSpriteChanger _sprite, bool bOn )
	{
		if( bOn )
		{
			_sprite.SetSprite("i_setting_on");
		}
		else
		{
			_sprite.SetSprite("i_setting_off");	
		}		
	}
	
	/// <summary>
	/// The inverse of SetButton, used for the messenger row, where a true flag is shown as off.
	/// </summary>
	private void SetKakaoMessageButton( PackerSpriteChanger _sprite, bool bOn )
	{
		if( bOn )
		{
			_sprite.SetSprite("i_setting_off");
		}
		else
		{
			_sprite.SetSprite("i_setting_on");	
		}		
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
			tweenMove.from = new Vector3(0.0f, 2000.0f, 0.0f);
			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 0.7f, 1.05f, 0, 0 ), new Keyframe( 1, 1, 0, 0 ) );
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
			tweenMove.from = new Vector3(0.0f, -2000.0f, 0.0f);
			tweenMove.to = new Vector3(0.0f, 0.0f, 0.0f);
			tweenMove.duration = 0.5f;
			tweenMove.ignoreTimeScale = false;
			tweenMove.animationCurve = new AnimationCurve( new Keyframe( 0, 1, 0, 0 ), new Keyframe( 0.3f, 1.05f, 0, 0 ), new Keyframe( 1, 0, 0, 0 ) );
			// Bound to Destroy_Popup by name, so the edited flags reach the manager only after
			// this slide finishes.
			EventDelegate MoveHighAding = new EventDelegate(this.gameObject.GetComponent<CPopupAlram>(), "Destroy_Popup");
			tweenMove.SetOnFinished(MoveHighAding);
			tweenMove.Play();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}

	public void Click_CloseButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);	
	}
	
	public void Click_AllButtonOn()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		m_AllOn = true;
		// m_AllOn is set here and set again inside OnCheck_AllPush, which does the work on every
		// row.
		OnCheck_AllPush( m_AllOn );
	}
	
	public void Click_AllButtonOff()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		m_AllOn = false;
		OnCheck_AllPush( m_AllOn );
	}
	
	public void Click_GameButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		// Each row button flips only its own field and sprite.
		OnCheck_GamePush( !m_GameOn );
	}
	
	public void Click_KakaoButton()
	{
		// This check repeats the one in OnCheck_KaKaoMessage, so without the login the click does
		// not even play a sound.
		if( !SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin )
			return;
		
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		OnCheck_KaKaoMessage( !m_KaKaoOn );
	}
	
	public void Click_NoticeButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		OnCheck_NoticePush( !m_NoticeOn );
	}
	
	public void Click_NightNoticeButton()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		OnCheck_NightNoticePush( !m_NightNoticeOn );
	}
}
