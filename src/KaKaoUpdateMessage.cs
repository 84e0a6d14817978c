/*
 * Shows an update or notice popup and carries out the player's choice. Init_Popup stores the popup
 * type, localizes the texts, hides the buttons that type does not use and slides the board in.
 * Each click handler stores the pressed button's name in m_StrName, then calls
 * Move_LargeBoard(true). That either calls Destroy_Popup at once or plays a slide-out tween whose
 * finish event calls it. Destroy_Popup dispatches on m_StrName and the popup type: it opens the
 * store URL and quits, dismisses the popup so patching may continue, switches the game to offline
 * mode, or opens the app-exit popup.
 */
using UnityEngine;

/*
 * CDN Check 시 Update가 필요할때 나옴
 */
public class KaKaoUpdateMessage : CBasePopup
{
	/// <summary>
	/// Delegate type for the callback passed to Init_Popup; it receives the popup type and an int
	/// result.
	/// </summary>
	public delegate void FuncCallBack1(Map_Define.emMessagePopupType mPopupType, int result);
	
	//===================================================================
	// Public Var
	//===================================================================
	public GameObject		m_ButtonClose;
	/// <summary>
	/// Ok and Close stay visible for the compulsory-update, offline and notice types; Init_Popup
	/// hides Yes and No for those types.
	/// </summary>
	public GameObject		m_ButtonOk;
	
	/// <summary>
	/// Yes and No are used only by the normal-update type, which hides Ok and Close instead.
	/// </summary>
	public GameObject		m_ButtonYes;
	public GameObject		m_ButtonNo;
	
	public UGUI_CustomText	m_UITextTitle;
	public UGUI_CustomText	m_UITextDescription;
	
	public UGUI_CustomText	m_UITextButtonYesText;
	public UGUI_CustomText	m_UITextButtonNoText;
	public UGUI_CustomText	m_UITextButtonOkText;
	
	public UnityEngine.UI.Scrollbar m_ScrollBar;
	//===================================================================
	// Private Var
	//===================================================================
	private FuncCallBack1	callBack;

	/// <summary>
	/// Set by Init_Popup; Move_LargeBoard(true) and Destroy_Popup both branch on it, so Init_Popup
	/// must run before any button is clicked.
	/// </summary>
	private Map_Define.emMessagePopupType m_emMessagePopupType = Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate;	// 팝업 형태
	
	/// <summary>
	/// Name of the last button pressed; Destroy_Popup compares it with the literal button names,
	/// and an empty or unmatched value makes it do nothing.
	/// </summary>
	private string			m_StrName		= string.Empty;
	
	public override void OnInit(){}
	public override void OnRenewal(){}
	public override void Callback_ClosePopup(){}
	public override void OnScreenChange(emOrientation type){}

	// 제거 할때 호출
	void OnDestroy()
	{
		m_ButtonClose 		= null;
		m_ButtonOk 			= null;
		
		m_ButtonYes 		= null;
		m_ButtonNo 			= null;
		
		m_UITextTitle 		= null;
		m_UITextDescription	= null;
		
		m_UITextButtonYesText	= null;
		m_UITextButtonNoText 	= null;
		m_UITextButtonOkText 	= null;
	}

	//===============================================================================
	// 닫기 버튼 클릭
	//===============================================================================
	public void Click_CloseButton()
	{
		// Must be set before Move_LargeBoard(true), which reads it to choose between an immediate
		// exit and the slide-out tween.
		m_StrName = "Button_Close";
		
		// 사운드재생
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		
		Move_LargeBoard (true);
	}

	public void Click_RetryButton()
	{
		// Leaves m_StrName unchanged, so the close that follows dispatches on the last stored
		// button name, or on nothing if it is empty.
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		Move_LargeBoard (true);
	}

	//===============================================================================
	// OK버튼 시
	//===============================================================================
	public void Click_OkButton ()
	{
		m_StrName = "Button_Ok";
		
		// 사운드재생
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		Move_LargeBoard (true);
	}

	public void Click_YesButton()
	{
		m_StrName = "Button_Yes";
		
		// 사운드재생
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		Move_LargeBoard (true);
	}

	public void Click_NoButton()
	{
		m_StrName = "Button_No";
		
		// 사운드재생
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

		Move_LargeBoard (true);
	}

	//====================================================================
	// 팝업 종료
	//====================================================================
	private void Destroy_Popup()
	{
		// Reached after the click handler has already played its sound, so every branch here plays
		// a second one.
		if(m_StrName.Equals("Button_Close") == true)
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
			
			if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate)
			{
				// 나중에 버튼 누름
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();
				
				// 경고창 때문에 Patch 중지됨
				CWWWManager.m_bWaitPatch = false;
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
			{
				// 강제로 종료
				m_StrName = string.Empty;
				// The popup itself is not removed here. Because m_StrName is cleared, a later
				// close request takes the tween path, and its Destroy_Popup call then matches no
				// branch.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline)
			{
				// 강제로 종료
				m_StrName = string.Empty;
				// The offline type closed with Close is handled like a compulsory update: the
				// app-exit popup opens on top of this one.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_Noitce)
			{
				// 닫기기능밖에 없으므로 Close 없음
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();
			}
		}
		else if(m_StrName.Equals("Button_Ok") == true)
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			
			// Normal and compulsory updates treat Ok the same way: open CFileManger's UPDATE_URL,
			// remove this popup, then call Application.Quit.
			if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate)
			{
				// 마켓으로 이동
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);												
				// Update 팝업 종료
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();   				
				// 어플 종료
				Application.Quit();
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
			{
				// 마켓으로 이동
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);												
				// Update 팝업 종료
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();    				
				// 어플 종료
				Application.Quit();
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline)
			{
				// 나중에 버튼 누름
				SingletonNotCreate<CMainSceneManager>.Instance.m_bCDNOffline = true;

				// 경고창 때문에 Patch 중지됨
				if(Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene) == true)
				{
					// On the title scene the offline switch is passed to
					// CLoginWrapper.CDN_Offline. On any scene other than the title or map scene,
					// only the offline flag is set and the popup is removed.
					SingletonNotCreate<CLoginWrapper>.Instance.CDN_Offline();
				}
				else if(Application.loadedLevelName.Equals("MapScene") == true)
				{
					// On the map scene, all coroutines on CWWWManager and CLoginWrapper are
					// stopped. MyInfo is marked offline only when the login was not an in-game
					// login, and the patch-wait flag is then cleared.
					Singleton<CWWWManager>.Instance.StopAllCoroutines();
					if(SingletonNotCreate<CLoginWrapper>.Instance.isInGameLogin == true)
					{
						SingletonNotCreate<CLoginWrapper>.Instance.StopAllCoroutines();
					}
					else
					{
						SingletonNotCreate<CLoginWrapper>.Instance.StopAllCoroutines();
						Singleton<MyInfo>.Instance.isOnline = false;
					}
					CWWWManager.m_bWaitPatch 		= false;
				}

				// Runs on every scene, after m_bCDNOffline has already been set on
				// CMainSceneManager.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();
			}
			else if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_Noitce)
			{
				// 확인하기능밖에 없으므로 Close 없음
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();
			}
		}
		else if(m_StrName.Equals("Button_Yes") == true)
		{
			// Yes is the normal-update path to the store and runs the same sequence as Ok on a
			// compulsory update.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			
			// 마켓으로 이동
			Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);												
			// Update 팝업 종료
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();      				
			// 어플 종료
			Application.Quit();
		}
		else if(m_StrName.Equals("Button_No") == true)
		{
			// No dismisses a normal update without quitting and clears the patch-wait flag.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			
			// 나중에 버튼 누름
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUpdate();    
			
			// 경고창 때문에 Patch 중지됨
			CWWWManager.m_bWaitPatch = false;
		}
	}
	
	//====================================================================
	// 팝업을 이동 시킨다
	// bClose	: false  ->  오픈
	// bClose	: true   ->  클로즈
	//====================================================================
	public void Move_LargeBoard(bool isClose)
	{
		// Opening: the board tweens from x = -1500 to 0 over 0.5 s. Init_Popup has already placed
		// it at -1500, so it does not show at the centre before the tween starts.
		if(isClose == false)
		{
			transform.localPosition = Vector3.zero;
			// TweenPosition
			TweenPosition tweenP = null;
			// An existing TweenPosition is reused, so opens and closes share one tween and
			// ResetToBeginning restarts it.
			if(_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tweenP = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenP = _objMainBoard.GetComponent<TweenPosition>();
			}

			tweenP.ResetToBeginning();
			tweenP.from = new Vector3(-1500, 0, 0);
			tweenP.to 	= new Vector3(0, 0, 0);
			tweenP.duration = 0.5f;
			tweenP.ignoreTimeScale = false;
			// The curve value blends from and to. At 70% of the time it reaches 1.05, giving x =
			// -1500 + 1500 × 1.05 = 75, a small overshoot before settling at 0.
			tweenP.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(0.7f, 1.05f, 0, 0), new Keyframe(1, 1, 0, 0));
			tweenP.Play ();
		}
		else
		{
			// For compulsory and offline popups, a Close press skips the slide-out and calls
			// Destroy_Popup at once, which opens the exit popup.
			if(m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate ||
			   m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline)
			{
				if(m_StrName.Equals("Button_Close") == true)
				{
					// 강제로 종료
					Destroy_Popup();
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
					tweenP.from = new Vector3(-1500, 0, 0);
					tweenP.to 	= new Vector3(0, 0, 0);
					tweenP.duration = 0.5f;
					tweenP.ignoreTimeScale = false;
					// Reversed curve: it starts at 1 (x = 0), overshoots to x = 75 at 30% of the
					// time, then falls to 0 (x = -1500), so the board leaves to the left.
					tweenP.animationCurve = new AnimationCurve(new Keyframe(0, 1, 0, 0), new Keyframe(0.3f, 1.05f, 0, 0), new Keyframe(1, 0, 0, 0));

					EventDelegate eD = new EventDelegate ();
					// Destroy_Popup is bound to the finish event by its name string, so renaming
					// that method breaks the close without a compile error.
					eD.Set (this.gameObject.GetComponent<KaKaoUpdateMessage>(), "Destroy_Popup");
					
					tweenP.SetOnFinished (eD);
					tweenP.Play ();
					
					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
				}
			}
			else
			{
				// TweenPosition
				TweenPosition tweenP = null;
				// Normal-update and notice popups always slide out before Destroy_Popup runs,
				// whichever button was pressed.
				if(_objMainBoard.GetComponent<TweenPosition>() == null)
				{
					tweenP = _objMainBoard.AddComponent<TweenPosition>();
				}
				else
				{
					tweenP = _objMainBoard.GetComponent<TweenPosition>();
				}
				
				tweenP.ResetToBeginning();
				tweenP.from = new Vector3(-1500, 0, 0);
				tweenP.to 	= new Vector3(0, 0, 0);
				tweenP.duration = 0.5f;
				tweenP.ignoreTimeScale = false;
				tweenP.animationCurve = new AnimationCurve(new Keyframe(0, 1, 0, 0), new Keyframe(0.3f, 1.05f, 0, 0), new Keyframe(1, 0, 0, 0));
				
				EventDelegate eD = new EventDelegate ();
				eD.Set (this.gameObject.GetComponent<KaKaoUpdateMessage>(), "Destroy_Popup");
				
				tweenP.SetOnFinished (eD);
				tweenP.Play ();
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			}
		}
	}

	//====================================================================
	// 외부에서 닫기
	//====================================================================
	public void Close_Popup()
	{
		// Lets other code close the popup as if Close had been clicked, including the immediate
		// exit for compulsory and offline types.
		m_StrName = "Button_Close";

		Move_LargeBoard (true);
	}

	//========================================================================
	// Get / Set
	//========================================================================
	public FuncCallBack1 CallBack
	{
		// Write-only; replaces any callback stored earlier by Init_Popup.
		set
		{
			callBack = value;
		}
	}
	
	//========================================================================
	// Init Function
	//========================================================================
	// mPopupType : 메세지 팝업 타입
	// mText	  : 설명
	// callBack	  :
	//========================================================================
	public void Init_Popup(Map_Define.emMessagePopupType mPopupType, string mText, FuncCallBack1 callBack)
	{
		// Placed off-screen before the tween starts, so the first frame does not show the board
		// centred.
		_objMainBoard.transform.localPosition	= new Vector3(-1500, 0, 0);
		
		this.callBack							= callBack;
		m_emMessagePopupType 					= mPopupType;
		
		// 텍스트 셋팅
		CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupUpdate_TextLabel" , mText);

		// Buttons are only deactivated here, never re-activated. Calling Init_Popup on one
		// instance with normal update and then compulsory update leaves Ok, Close, Yes and No all
		// hidden.
		switch(m_emMessagePopupType)
		{
		// 게임 업데이트 팝업 / 안내메세지
		case Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate:
			{
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);
				
				// 텍스트 셋팅
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupUpdate_Update");
				CLocalizeManager.LocalizeLabel(m_UITextButtonYesText, "ID_PopupUpdate_Confiem");
				CLocalizeManager.LocalizeLabel(m_UITextButtonNoText, "ID_PopupUpdate_Cancel");
			}
			break;
			
		case Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				
				// 텍스트 셋팅
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupUpdate_Update");
				CLocalizeManager.LocalizeLabel(m_UITextButtonOkText, "ID_PopupUpdate_UpdateButton");				
			}
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_GameUpdateOffline:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				
				// 텍스트 셋팅
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupUpdate_Update");
				CLocalizeManager.LocalizeLabel(m_UITextButtonOkText, "ID_PopupUpdate_Offline");
			}
			break;
			
		case Map_Define.emMessagePopupType.emMessagePopupType_Noitce:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				
				// 텍스트 셋팅
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupUpdate_Notice");
				CLocalizeManager.LocalizeLabel(m_UITextButtonOkText, "ID_PopupUpdate_Confiem");				
			}
			break;
		}
		
		// The slide-in starts last, after all texts and buttons are set.
		Move_LargeBoard (false);
	}
}
