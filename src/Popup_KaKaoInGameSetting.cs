/*
 * Holds shared toggle text colours and an in-game settings popup with music and sound toggles and
 * a control slider. Init_Popup localizes the labels, drops the board in from above, then loads the
 * saved values from CMainSceneManager.m_stSetup into the local flags, button sprites and slider.
 * Each toggle flips its flag, saves 0 or 1 through Set_SetupValue and swaps its sprite. For music
 * it also stops or resumes BGM on the sound managers present. The slider saves through
 * Set_SetupfValue. Closing slides the board down and calls Destroy_Popup when the tween ends.
 */
using UnityEngine;

public class PopupCommonColor : MonoBehaviour
{
	// VertexGradient의 Color는 그라데이션을 표현하는 네모난 사각형의 네 꼭짓점을 의미한다.
	public static readonly TMPro.VertexGradient	COLOR_TOGGLE_ON						= new TMPro.VertexGradient(new Color32(255, 255,	0, 255), new Color32(255, 255,	0, 255), new Color32(255, 177,  25, 255), new Color32(255, 177,  25, 255));
	/// <summary>
	/// VertexGradient takes its corners as top-left, top-right, bottom-left, bottom-right. Both
	/// gradients give the top pair one colour and the bottom pair another, so they shade
	/// vertically.
	/// </summary>
	public static readonly TMPro.VertexGradient	COLOR_TOGGLE_OFF					= new TMPro.VertexGradient(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), new Color32(238, 238, 238, 255), new Color32(238, 238, 238, 255));
	
	/// <summary>
	/// Outline and shadow colours that pair with the ON and OFF gradients.
	/// </summary>
	public static readonly Color32				COLOR_TOGGLE_ON_OUTLINE				= new Color32(149,  63,  13, 255);
	public static readonly Color32				COLOR_TOGGLE_ON_SHADOW				= new Color32(199,  27,  29, 255);
	public static readonly Color32				COLOR_TOGGLE_OFF_OUTLINE			= new Color32(169,  79,  30, 255);
	public static readonly Color32				COLOR_TOGGLE_OFF_SHADOW				= new Color32(201, 148,  73, 255);
}

/*
 * 게임내 설정 팝업
 */
public class Popup_KaKaoInGameSetting : CBasePopup 
{
	//===================================================================
	// Public Var
	//===================================================================
	public UGUI_CustomText	m_UITextTitle;
	public UGUI_CustomText	m_UITextMusicTitle;
	public UGUI_CustomText	m_UITextSoundTitle;
	public UGUI_CustomText	m_UITextSensiTitle;

	public PackerSpriteChanger m_SprMusic;
	public PackerSpriteChanger m_SprSound;	

	/// <summary>
	/// Control slider; Init_Check loads its value from m_stSetup.fControl and OnCheck_Control saves
	/// it.
	/// </summary>
	public UnityEngine.UI.Slider _slider;
	//===================================================================
	// Private Var
	//===================================================================
	private bool				m_MusicOn 			= false;
	/// <summary>
	/// m_MusicOn and m_SoundOn mirror the saved setup; the toggles compare requests only against
	/// these flags.
	/// </summary>
	private bool				m_SoundOn 			= false;
	private bool				m_NotificationOn 	= false;				// 사용하지 않음 (삭제 X)
	private bool				m_KakaoNotificationOn 	= false;				// 사용하지 않음 (삭제 X)
	
	/// <summary>
	/// Advanced by OnCheck_BGM on each music press and wrapped back to 0 after 3; it starts at 0
	/// for each popup instance.
	/// </summary>
	private int					m_nBGMIndex			= 0;
	
	public override void OnInit ()
	{
	}
	public override void OnRenewal ()
	{
	}
	public override void Callback_ClosePopup ()
	{
	}
	public override void OnScreenChange (emOrientation type)
	{
	}

	// 제거 할때 호출
	void OnDestroy()
	{
		m_UITextTitle 	= null;
		m_UITextMusicTitle = null;
		m_UITextSoundTitle = null;
		m_UITextSensiTitle = null;
		m_SprMusic		= null;
		m_SprSound 		= null;
		_slider = null;
	}

	// 팝업 닫기
	private void Destroy_Popup()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupInGameSetting();
	}
	public void OnCheck_Control(){
		 // Saves the slider's current value unchanged into the setup under the control index.
		 SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupfValue (_slider.value, emSetupCheckIndex.emSetupCheckIndex_Control);
	}

	//== 닫기버튼 
	public void Click_CloseButton()
	{
		// 사운드재생
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

		Move_LargeBoard (true);
	}

	//음악 on/off
	public void Click_MusicButton()
	{		
		// The BGM choice advances on every press, whether music is being turned on or off, and
		// before the on/off state flips.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		// 음악은 끄고 켤때 BGM이 변경된다.
		OnCheck_BGM ();
		
		// 체크버튼 누를 시 체크 변경
		OnCheck_Music (m_MusicOn == false);
	}
	
	// 소리 on / off
	public void Click_SoundButton()
	{				
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		// 체크버튼 누를 시 체크 변경
		OnCheck_Sound (m_SoundOn == false);
	}

	//===========================================================
	// Init Function
	//===========================================================
	public void Init_Popup()
	{
		// Starts 2000 units above centre, so the board stays off-screen until the slide-in moves
		// it down to 0.
		_objMainBoard.transform.localPosition = new Vector3(0, 2000, 0);
		// 텍스트 초기화
		if (m_UITextTitle != null) {
			// Each label is localized only if assigned, so unassigned labels are skipped.
			CLocalizeManager.LocalizeLabel (m_UITextTitle, "ID_PopupSetting_Settings");
		}

		if (m_UITextMusicTitle != null) {
			CLocalizeManager.LocalizeLabel (m_UITextMusicTitle, "ID_PopupSetting_Music");
		}
		if (m_UITextSoundTitle != null) {
			CLocalizeManager.LocalizeLabel (m_UITextSoundTitle, "ID_PopupSetting_Sound");
		}
		if (m_UITextSensiTitle != null) {
			CLocalizeManager.LocalizeLabel (m_UITextSensiTitle, "ID_PopupSetting_Sensitivity");
		}
				
		// The slide-in starts before Init_Check loads the saved state, so the sprites and slider
		// are set while the board moves.
		Move_LargeBoard (false);
		
		// 체크 초기화
		Init_Check();
	}
	
	/// 팝업이 처음 시작될때는 이펙트 없이 상태만 체크
	private void Init_Check()
	{		
		// 설정값 가져오기
		m_MusicOn 			= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bMusic;
		// Flags are read straight from the setup instead of going through OnCheck_Music or
		// OnCheck_Sound. Those would write the value back and, for music, stop or resume BGM.
		m_SoundOn 			= SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.bSound;
				_slider.value =SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.fControl;
		// 초기화
		if(m_MusicOn == true)
		{
			// Only the sprite changes; no sound plays or stops during initialisation.
			SetButtonOn(m_SprMusic, emButtonType.MUSIC);
		}
		else
		{
			SetButtonOff(m_SprMusic, emButtonType.MUSIC);
		}
		
		if(m_SoundOn == true)
		{
			SetButtonOn(m_SprSound, emButtonType.SOUND);
		}
		else
		{
			SetButtonOff(m_SprSound, emButtonType.SOUND);
		}
		
	}

	//==================================================================================
	// 애니메이션
	//==================================================================================
	// 팝업을 이동 시킨다
	public void Move_LargeBoard(bool isClose)
	{
		if(isClose == false)
		{
			transform.localPosition = Vector3.zero;
			// TweenPosition
			TweenPosition tweenP = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenP = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenP = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenP.ResetToBeginning();
			tweenP.from = new Vector3(0, 2000, 0);
			tweenP.to 	= new Vector3(0, 0, 0);
			tweenP.duration = 0.5f;
			tweenP.ignoreTimeScale = false;
			// At 70% of 0.5 s the curve reaches 1.05, putting the board at y = 2000 × (1 - 1.05) =
			// -100, just below centre, before it settles at 0.
			tweenP.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.7f, 1.05f, 0, 0), new Keyframe(1, 1, 0, 0));
			tweenP.Play ();
		}
		else
		{
			// TweenPosition
			TweenPosition tweenP = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenP = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenP = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenP.ResetToBeginning();
			// The close curve runs from 1 to 0, so the board starts at 0 and rises to y = -2000 ×
			// (1 - 1.05) = 100 at 30% of the time. It then drops to -2000.
			tweenP.from = new Vector3(0, -2000, 0);
			tweenP.to 	= new Vector3(0, 0, 0);
			tweenP.duration = 0.5f;
			tweenP.ignoreTimeScale = false;
			tweenP.animationCurve = new AnimationCurve(new Keyframe(0, 1, 0, 0), new Keyframe(0.3f, 1.05f, 0, 0), new Keyframe(1, 0, 0, 0));
			
			EventDelegate eD = new EventDelegate ();
			// Destroy_Popup is bound by its name string and runs when the tween ends.
			eD.Set (this.gameObject.GetComponent<Popup_KaKaoInGameSetting>(), "Destroy_Popup");
			
			tweenP.SetOnFinished (eD);
			tweenP.Play ();
			
			// The exit button's click flag is reset when closing starts, not when the tween ends,
			// and only if that singleton exists.
			if(SingletonNotCreate<CUIButtonExit>.Instance != null)
			{
				SingletonNotCreate<CUIButtonExit>.Instance.isExitClick = false;
			}
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
	
	// BGM이 없어서 최대한 다른 BGM을 사용하도록 함
	private void OnCheck_BGM()
	{
		// Trace from 0: press one gives 1 and calls no PlayBGM. Press two gives 2 and plays
		// GameTemp1, press three gives 3 and plays GameTemp2, and press four wraps to 0 and plays
		// Game1.
		m_nBGMIndex ++;
	
		// 그냥 체크버튼 누를시 꺼졌다 켜서 상태 반영 이후 안바꿈
		if(m_nBGMIndex >= 4)
		{
			m_nBGMIndex = 0;
		}
		
		// CGameSoundManager takes priority. CInfinitySoundManager is used only when the former is
		// absent, and it always gets Game1 whatever the index.
		if(CGameSoundManager.instance != null)
		{
			if(m_nBGMIndex == 0)
			{
				CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.Game1);
			}
			else if(m_nBGMIndex == 1)
			{

			}
			else if(m_nBGMIndex == 2)
			{			
				CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.GameTemp1);
			}
			else if(m_nBGMIndex == 3)
			{
				CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.GameTemp2);
			}
		}
		else if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
		{
			SingletonNotCreate<CInfinitySoundManager>.Instance.PlayBGM(CInfinitySoundManager.BGM.Game1);
		}
	}
	
	// 음악 on / off
	private void OnCheck_Music(bool bOn)
	{
		// true = On
		if(bOn == false)
		{
			// Returning when the state already matches keeps repeated calls from rewriting the
			// setup or calling StopBGM again.
			if(m_MusicOn == false)
			{
				return;
			}
			m_MusicOn = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_BGM);
			SetButtonOff(m_SprMusic, emButtonType.MUSIC);

			// Unlike OnCheck_BGM, both sound managers are checked independently, so each one
			// present is called.
			if(CGameSoundManager.instance != null)
			{
				CGameSoundManager.instance.StopBGM(true);
			}
			if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
			{
				SingletonNotCreate<CInfinitySoundManager>.Instance.StopBGM(true);
			}
		}
		else
		{
			if(m_MusicOn == true)
			{
				return;
			}

			m_MusicOn = true;
			SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_BGM);
			SetButtonOn(m_SprMusic, emButtonType.MUSIC);

			if(CGameSoundManager.instance != null)
			{
				CGameSoundManager.instance.StopBGM(false);
 			}
			if(SingletonNotCreate<CInfinitySoundManager>.Instance != null)
 			{
				SingletonNotCreate<CInfinitySoundManager>.Instance.StopBGM(false);
 			}
		}
	}
	
	// 소리 on / off
	private void OnCheck_Sound(bool bOn)
	{
		if(bOn == false)
		{
			if(m_SoundOn == false)
			{
				return;
			}
			
			m_SoundOn = false;			
			// For effects, only the saved value and the sprite change; no sound manager is called
			// here.
			SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_Effect);
			SetButtonOff(m_SprSound, emButtonType.SOUND);
		}
		else
		{
			if(m_SoundOn == true)
			{
				return;
			}
			
			m_SoundOn = true;		
			SingletonNotCreate<CMainSceneManager>.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_Effect);
			SetButtonOn(m_SprSound, emButtonType.SOUND);
		}
	}
	
	// 버튼 On 상태 Sprite로 셋팅
	private void SetButtonOn(PackerSpriteChanger _sprite, emButtonType mEmType)
	{
		// GAMEPUSH and KAKAOMESSAGE share one on sprite; any other button type leaves the sprite
		// unchanged.
		switch(mEmType)
		{
		case emButtonType.MUSIC:
			_sprite.SetSprite("i_bgm_on");
			break;
		case emButtonType.SOUND:
			_sprite.SetSprite("i_sound_on");
			break;
		// 게임 push on
		case emButtonType.GAMEPUSH:
			_sprite.SetSprite("i_setting_on");
			break;
		// 카카오 push on
		case emButtonType.KAKAOMESSAGE:
			_sprite.SetSprite("i_setting_on");
			break;
		}
	}
	
	// 버튼 Off 상태 Sprite로 셋팅
	private void SetButtonOff(PackerSpriteChanger _sprite, emButtonType mEmType)
	{
		// Works the same way as SetButtonOn, using the off sprites.
		switch(mEmType)
		{
		case emButtonType.MUSIC:
			_sprite.SetSprite("i_bgm_off");
			break;
		case emButtonType.SOUND:
			_sprite.SetSprite("i_sound_off");
			break;
		// 게임 push off
		case emButtonType.GAMEPUSH:
			_sprite.SetSprite("i_setting_off");
			break;
		// 카카오 push off
		case emButtonType.KAKAOMESSAGE:
			_sprite.SetSprite("i_setting_off");
			break;
		}
	}
}
