/*
 * Shows a modal message popup whose layout and button actions depend on a popup type. Init_Popup
 * stores the type and callback, sets the localized texts, turns buttons on or off, and slides the
 * board in. Each Click_Button* method records the pressed button in m_StrName and calls
 * Move_LargeBoard(true). The closing tween then runs Destroy_Popup, or for three types
 * Destroy_Popup runs at once. Destroy_Popup branches on the recorded button and the type: it calls
 * the callback with 0 or 1, removes the popup or opens an exit popup through CMainSceneManager, or
 * quits the app, and then clears m_StrName.
 */
using UnityEngine;
using static Map_Define;
using System;

/// <summary>
/// The board that slides in and out is _objMainBoard. Button visibility and text are set per popup
/// type in Init_Popup, and the scene or prefab must assign every public reference before Init_Popup
/// is called.
/// </summary>
public class KaKaoMessage : CBasePopup
{
	#region 변수
	/// <summary>
	/// Holds the button pressed since the popup opened: "Button_Close", "Button_Retry",
	/// "Button_Ok", "Button_Yes" or "Button_No". An empty string means no press is pending. A
	/// non-empty value makes every Click_Button* method ignore further clicks until Destroy_Popup
	/// or Init_Popup clears it.
	/// </summary>
	private string m_StrName = string.Empty;

	/// <summary>
	/// Init_Popup turns these five buttons on or off per popup type. A button that a case does not
	/// touch keeps whatever active state it already had.
	/// </summary>
	public GameObject m_ButtonClose;
	public GameObject m_ButtonOk;
	public GameObject m_ButtonRetry;
	public GameObject m_ButtonYes;
	public GameObject m_ButtonNo;

	/* 상단 텍스트 */
	public UGUI_CustomText m_UITextTitle;
	/* 하단 설명 텍스트 */
	public UGUI_CustomText m_UITextDescription;
	/* OK 텍스트 */
	public UGUI_CustomText m_UITextButtonOk;
	/* RETRY 텍스트 */
	public UGUI_CustomText m_UITextButtonRetry;
	/* YES 텍스트 */
	public UGUI_CustomText m_UITextButtonYes;
	/* NO 텍스트 */
	public UGUI_CustomText m_UITextButtonNo;
	/// <summary>
	/// Moved only by the two Kakao account-disconnect layouts, which place it at (0, 120).
	/// </summary>
	public PackerSpriteChanger m_PSCCat;
	/// <summary>
	/// Set by Init_Popup. It chooses the layout there, the action in Destroy_Popup, and whether
	/// Move_LargeBoard skips the closing tween.
	/// </summary>
	private emMessagePopupType m_emMessagePopupType;

    /// <summary>
    /// Callback may be null, and every call site checks for that. Its int argument is 1 for Retry,
    /// Yes and most Ok actions, and 0 for Close, No and the NotContinueFB Ok.
    /// </summary>
    FuncCallBack1 callBack;
	#endregion

	#region 프로퍼티
    /// <summary>
    /// Write-only. Init_Popup overwrites callBack with its own argument, so a value set here before
    /// Init_Popup is replaced.
    /// </summary>
    public FuncCallBack1 CallBack
    {
        set { callBack = value; }
    }
    #endregion

    #region 공개 함수
    /// <summary>
    /// These four base hooks do nothing for this popup; all setup happens in Init_Popup.
    /// </summary>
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
	#endregion

	#region UnityFunction
	/// <summary>
	/// Stops any pending Invoke calls and drops the references to the buttons and text labels when
	/// the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		CancelInvoke(); // 인보크 취소
        m_ButtonClose = null;
        m_ButtonOk = null;
        m_ButtonRetry = null;
        m_ButtonYes = null;
        m_ButtonNo = null;
        m_UITextTitle = null;
        m_UITextDescription = null;

        m_UITextButtonOk = null;
        m_UITextButtonRetry = null;
        m_UITextButtonYes = null;
        m_UITextButtonNo = null;
	}
	#endregion

	#region 시스템 함수
	public void Click_ButtonClose()
	{
		// A non-empty m_StrName means a press is already being handled, so this click is ignored.
		// For example, tapping twice during the 0.5 s closing tween still runs Destroy_Popup only
		// once.
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		// The recorded name decides which branch Destroy_Popup runs after the board has slid out.
		m_StrName = "Button_Close";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}

	/// <summary>
	/// Retry press; Destroy_Popup passes 1 to the callback, or starts a login retry when there is
	/// no callback.
	/// </summary>
	public void Click_ButtonRetry()
	{
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		m_StrName = "Button_Retry";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

	public void Click_ButtonOk()
	{
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		m_StrName = "Button_Ok";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

	/// <summary>
	/// Records the same "Button_Ok" as Click_ButtonOk, so Destroy_Popup cannot tell the two Ok
	/// buttons apart.
	/// </summary>
	public void Click_ButtonOk2()
	{
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		m_StrName = "Button_Ok";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

	/// <summary>
	/// Yes press; for types without a specific Yes handler, Destroy_Popup opens the update URL and
	/// quits.
	/// </summary>
	public void Click_ButtonYes()
	{
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		m_StrName = "Button_Yes";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

	/// <summary>
	/// No press; Destroy_Popup passes 0 to the callback for CostumeNewGoods and otherwise dismisses
	/// and clears the patch-wait flag.
	/// </summary>
	public void Click_ButtonNo()
	{
		if (!string.IsNullOrEmpty(m_StrName))
			return;

		m_StrName = "Button_No";
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        Move_LargeBoard(true);
    }

	/// <summary>
	/// Runs once the closing tween ends (wired by method name in Move_LargeBoard), or directly for
	/// the DifferentDevice, CDNError and CDNErrorOffline types. Renaming this method breaks the
	/// "Destroy_Popup" string lookup. It dispatches first on m_StrName, then on
	/// m_emMessagePopupType.
	/// </summary>
	void Destroy_Popup()
	{
		// Close 버튼
		if (m_StrName.Equals("Button_Close"))
		{
            // Close branch: most types just dismiss the popup, fatal types open the app-exit
            // popup, and any type not listed quits the app.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
            // Closing the optional update prompt dismisses it and clears CWWWManager.m_bWaitPatch
            // so patching no longer waits.
            if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GameNormalUpdate)
			{
				// 게임 일반 업데이트
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				CWWWManager.m_bWaitPatch = false;
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
			{
				// 게임 강제 업데이트
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}	
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_DontBuyItem)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_DifferentDevice)
			{
				// 다른기기에서 접속
				// 게임 종료
				m_StrName = string.Empty;
				// For exit-bound types, m_StrName is cleared before the exit popup opens, so this
				// object accepts input again.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}
            else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_KakaoBackAccountDisConnect)
            {
                if (callBack != null)
                {
                    // Close reports 0 to the callback before the popup is removed.
                    callBack(m_emMessagePopupType, 0);
                }
                
			    SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
            }
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNError)
			{
				// CDN 에러
				// 게임 종료
				m_StrName = string.Empty;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNErrorPass)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNErrorOffline)
			{
				m_StrName = string.Empty;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_TimeOver)
			{
				m_StrName = string.Empty;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_SecurityError || m_emMessagePopupType == emMessagePopupType.emMessagePopupType_SecurityErrorNull)
			{
				m_StrName = string.Empty;
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_ConnectFail)
			{
				// The callback runs only when the loaded level is named "MapScene" and the
				// scene-change manager also reports MapScene; in every other case the app quits.
				// Destroy_PopupMessage runs on every path afterwards.
				if (Application.loadedLevelName.Equals("MapScene"))
                {
                    if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                    {
                        if (callBack != null)
                        {
                            callBack(m_emMessagePopupType, 0);
                        }
                    }
                    else
                    {
                        Application.Quit();
                    }
                    
				}
				else
				{
					Application.Quit();
				}
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_ConnectFailCostume)
			{
				// Same scene check as ConnectFail, but here the popup is removed before the
				// callback runs or the app quits.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				if (Application.loadedLevelName.Equals("MapScene"))
				{
                    if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
                    {
                        if (callBack != null)
                        {
                            callBack(m_emMessagePopupType, 0);
                        }
                    }
                    else
                    {
                        Application.Quit();
                    }
                }
				else
				{
					Application.Quit();
				}
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_ConnectFailUseItem)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CostumeFullSlot)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_ShopConnectFail)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_NotContinueFB)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_UpdateStage)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_LogOut)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_KakaoAccountDisConnect)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GuestMode)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				// Types with no Close case above are dismissed and then quit the app. For example,
				// closing an InviteFriend or CostumeDontSell popup with Close reaches this branch.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
		}
		// Retry 버튼
		else if (m_StrName.Equals("Button_Retry"))
		{
            // Retry branch: with a callback, it reports 1 and dismisses. Without one, on a scene
            // whose name starts with the title scene name, it asks CLoginWrapper to retry, then
            // dismisses.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            if (callBack != null)
			{
				callBack(m_emMessagePopupType, 1);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				if (Application.loadedLevelName.StartsWith(SceneManager.strSceneNameTitleScene))
				{
					SingletonNotCreate<CLoginWrapper>.Instance.clickRetry();
				}
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
		}
		// Ok 버튼
		else if (m_StrName.Equals("Button_Ok"))
		{
            // Ok branch: update types go to the store, error types exit or recover, and every
            // other type just dismisses.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GameNormalUpdate
                    || m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
            {
				// Opens the update URL from the CDN info, removes the popup, then quits the app.
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
            else if( m_emMessagePopupType == emMessagePopupType.emMessagePopupType_InviteFriend)
            {
                // For InviteFriend the popup is removed before the callback reports 1.
                SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
                if (callBack != null)
                {
                    callBack(m_emMessagePopupType, 1);
                }
            }
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_DifferentDevice)
			{
				// 다른기기에서 접속
				// 게임 종료
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
				m_StrName = string.Empty;
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNError)
			{
				// CDN 에러
				// 게임 종료
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(emExitMode.emExitMode_AppExit);
				m_StrName = string.Empty;
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNErrorPass)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNErrorOffline)
			{
				// Offline choice: marks the main scene as CDN-offline and lets the login wrapper
				// continue in offline mode.
				SingletonNotCreate<CMainSceneManager>.Instance.m_bCDNOffline = true;
				SingletonNotCreate<CLoginWrapper>.Instance.CDN_Offline();
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_TimeOver)
			{
				// Time-over recovery: removes every popup, unblocks stage touches and returns to
				// the title scene.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
				SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
				SingletonNotCreate<CMainSceneManager>.Instance.RemoveTitleSceneAndGoTitleScene();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_SecurityError || m_emMessagePopupType == emMessagePopupType.emMessagePopupType_SecurityErrorNull)
			{
				// Security-error recovery also releases the file save/load lock before returning
				// to the title scene.
				CFileManger.m_bFileSaveLoadLock = false;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
				SingletonNotCreate<CMainSceneManager>.Instance.RemoveTitleSceneAndGoTitleScene();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_NotContinueFB)
			{
				if (callBack != null)
				{
					// Unlike most Ok actions, NotContinueFB reports 0 to the callback.
					callBack(m_emMessagePopupType, 0);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
            else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_KakaoBackAccountDisConnect)
            {
                if (callBack != null)
                {
                    // Ok on the account-withdrawal prompt reports 1; closing the same prompt
                    // reports 0.
                    callBack(m_emMessagePopupType, 1);
                }

                SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
            }
            else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
		}
		// Yes 버튼
		else if (m_StrName.Equals("Button_Yes"))
		{
            // Yes branch: the listed types report 1 to the callback and dismiss.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_UpdateStage)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_LogOut)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_KakaoAccountDisConnect)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_GuestMode)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
            else
			{
				// Any other type opens the update URL and quits. GameNormalUpdate, whose layout
				// hides Ok, Close and Retry, reaches this branch through Yes.
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
		}
		// No 버튼
		else if (m_StrName.Equals("Button_No"))
		{
            // No branch: CostumeNewGoods reports 0; every other type dismisses and clears the
            // patch-wait flag.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				if (callBack != null)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				// Lets patching proceed without waiting; this is the No path of the
				// GameNormalUpdate prompt.
				CWWWManager.m_bWaitPatch = false;
			}
		}
		// Reset after every branch so the recorded press is not handled again.
		m_StrName = string.Empty;
	}

	/// <summary>
	/// Closes from code without the double-click guard or a click sound, and overwrites any pending
	/// press with Close. Destroy_Popup then runs the Close branch for the current type.
	/// </summary>
	public void Close_Popup()
	{
		m_StrName = "Button_Close";
		Move_LargeBoard(true);
	}

	/// <summary>
	/// false slides the board in; true slides it out and runs Destroy_Popup when the tween
	/// finishes. Both directions reuse a single TweenPosition on _objMainBoard.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (!isClose)
		{
			// On 할 시에 위치 셋팅
			transform.localPosition = Vector3.zero;

			TweenPosition tp = null;
			// Reuses an existing TweenPosition so repeated calls do not stack extra tween
			// components.
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}

			tp.ResetToBeginning();
			// Opening tween: 0.5 s with keyframes (0,0), (0.7,1.05), (1,1). TweenPosition blends
			// from*(1-f)+to*f without clamping, so at 0.35 s f=1.05 gives y = 2000*(-0.05) = -100.
			// The board overshoots slightly below centre, then settles at y=0.
			tp.from = new Vector3(0.0f, 2000.0f, 0.0f);
			tp.to = new Vector3(0.0f, 0.0f, 0.0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), 
			                                       new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), 
			                                       new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));
			tp.Play();
		}
		else
		{
			// These three exit-bound types skip the slide-out and run Destroy_Popup immediately.
			if (m_emMessagePopupType == emMessagePopupType.emMessagePopupType_DifferentDevice 
				|| m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNError
				|| m_emMessagePopupType == emMessagePopupType.emMessagePopupType_CDNErrorOffline)
			{
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
				Destroy_Popup();
				return;
			}

			TweenPosition tp = null;
			if (_objMainBoard.GetComponent<TweenPosition>() == null)
			{
				tp = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tp = _objMainBoard.GetComponent<TweenPosition>();
			}

			tp.ResetToBeginning();
			// Closing tween: keyframes (0,1), (0.3,1.05), (1,0) with from y=-2000 and to y=0. It
			// starts at y=0, rises to y=-2000*(1-1.05)=+100 at 0.15 s, then drops to y=-2000 at
			// 0.5 s.
			tp.from = new Vector3(0.0f, -2000.0f, 0.0f);
			tp.to = new Vector3(0.0f, 0.0f, 0.0f);
			tp.duration = 0.5f;
			tp.ignoreTimeScale = false;
			tp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), 
			                                       new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), 
			                                       new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));
			EventDelegate Message_Destroy = new EventDelegate();
			// The method is bound by name, so Destroy_Popup is found by its string name when the
			// tween finishes.
			Message_Destroy.Set(gameObject.GetComponent<KaKaoMessage>(), "Destroy_Popup");
			tp.SetOnFinished(Message_Destroy);
			tp.Play();

            // Played after the tween starts; the three immediate types play the same sound before
            // Destroy_Popup instead.
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
	}

    /// <summary>
    /// Signature of the result callback: the popup type and a result value of 0 or 1.
    /// </summary>
    public delegate void FuncCallBack1(emMessagePopupType mPopupType, int result);

	/// <summary>
	/// Sets up the popup for one type and opens it. Callers pass a callback (or null) and an extra
	/// text that only some types insert into the description.
	/// </summary>
	public void Init_Popup(emMessagePopupType mPopupType, string mText, FuncCallBack1 callBack)
	{
		// Places the board off-screen at y=2000, the same start point as the opening tween, so it
		// does not flash at the centre first.
		_objMainBoard.transform.localPosition = new Vector3(0.0f, 2000.0f, 0.0f);
		m_StrName = string.Empty;

		// On the title scene the Close button is hidden by default. Later cases such as
		// ConnectFailUseItem and KakaoBackAccountDisConnect turn it back on.
		if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			m_ButtonClose.gameObject.SetActive(false);
		}

        this.callBack = callBack;
		m_emMessagePopupType = mPopupType;

		// Default button labels; the CDNErrorOffline and KakaoBackAccountDisConnect cases replace
		// the Ok label.
		CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_PopupMessage_OK");
		CLocalizeManager.LocalizeLabel(m_UITextButtonRetry, "ID_PopupMessage_Retry");
		CLocalizeManager.LocalizeLabel(m_UITextButtonYes, "ID_PopupMessage_Confiem");
		CLocalizeManager.LocalizeLabel(m_UITextButtonNo, "ID_PopupMessage_Cancel");

		// Each case toggles only some buttons; the rest keep their current state. For example,
		// ConnectFail leaves Retry and Close untouched. A type with no case gets only the default
		// labels, and its description text is not set.
		switch (m_emMessagePopupType)
		{
			// 접속 실패
			case emMessagePopupType.emMessagePopupType_ConnectFail:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
				// The connection-failure layouts use a 60-point title font.
				m_UITextTitle.mFontSize = 60.0f;
			}
				break;

			case emMessagePopupType.emMessagePopupType_ConnectFailCostume:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
				m_UITextTitle.mFontSize = 60.0f;
			}
				break;

			case emMessagePopupType.emMessagePopupType_ConnectFailUseItem:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(true);
				
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
				m_UITextTitle.mFontSize = 60.0f;
			}
				break;

			case emMessagePopupType.emMessagePopupType_ShopConnectFail:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
				m_UITextTitle.mFontSize = 60.0f;
			}
				break;

			case emMessagePopupType.emMessagePopupType_CDNError:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
				// The CDN layouts pass the caller's text into the localized description as an
				// argument.
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
			}
				break;

			case emMessagePopupType.emMessagePopupType_CDNErrorPass:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
			}
				break;

			case emMessagePopupType.emMessagePopupType_CDNErrorOffline:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
				CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_PopupMessage_Offline");
			}
				break;

			case emMessagePopupType.emMessagePopupType_GameNormalUpdate:
			{
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Update");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewUpdate");
			}
				break;

			case emMessagePopupType.emMessagePopupType_GameCompulsionUpdate:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Update");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewUpdate");
			}
				break;

				// 이미 구매한 아이템입니다.
			case emMessagePopupType.emMessagePopupType_DontBuyItem:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_MessageTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_ItemAlready");
			}
				break;

			case emMessagePopupType.emMessagePopupType_InviteFriend:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Add");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Text", mText);
			}
				break;

				// 다른 디바이스에서 로그인
			case emMessagePopupType.emMessagePopupType_DifferentDevice:
			{
				// Also closes any stage-ready popup and hides the loading indicator. This type can
				// only end by exiting the app, so Close is hidden and Ok is centred horizontally.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupStageReady();
				m_StrName = string.Empty;
				m_ButtonOk.gameObject.SetActive(true);
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);

				m_ButtonClose.gameObject.SetActive(false);
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice");

				m_ButtonOk.gameObject.SetActive(true);
				m_StrName = string.Empty;
			}
				break;

				// 인게임 시간 체크 오버
			case emMessagePopupType.emMessagePopupType_TimeOver:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				// Centres Ok horizontally by zeroing its x while keeping its current y.
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_TimeOverTextDataTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_TimeOverTextDataText");
			}
				break;

				// 보안 오류
			case emMessagePopupType.emMessagePopupType_SecurityError:
			case emMessagePopupType.emMessagePopupType_SecurityErrorNull:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_SecurityErrorTextDataText");
				// Appends the caller's text, such as error details, after the localized security
				// message.
				m_UITextDescription.mText += mText;
			}
				break;

				//코스튬 신상품 입고
			case emMessagePopupType.emMessagePopupType_CostumeNewGoods:
			{
				m_ButtonYes.gameObject.SetActive(true);
				m_ButtonNo.gameObject.SetActive(true);
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_NewProductCostumeTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewProductCostumeDesc");
			}
				break;

			case emMessagePopupType.emMessagePopupType_CostumeFullSlot:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(true);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_CostumeFullSlotTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_CostumeFullSlotDesc");
			}
				break;

			case emMessagePopupType.emMessagePopupType_CostumeDontSell:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(true);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);

				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_CostumeDontSellTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_CostumeDontSellDesc");
			}
				break;


			case emMessagePopupType.emMessagePopupType_NotContinueFB:
			{
				m_ButtonYes.gameObject.SetActive(false);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(true);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);
				
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_MessageTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupBuyItem_NotContinueFB");
			}
				break;

				// 스테이지 에셋 업데이트
			case emMessagePopupType.emMessagePopupType_UpdateStage:
			{
				m_ButtonYes.gameObject.SetActive(true);
				m_ButtonNo.gameObject.SetActive(false);
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);
				// Only Yes is shown, centred; Yes reports 1 to the callback.
				m_ButtonYes.transform.localPosition = new Vector3(0.0f, m_ButtonYes.transform.localPosition.y, 0.0f);
				
				CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_UpdateStageTitle");
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_UpdateStageText");
			}
				break;

                // 로그아웃 하시겠습니까?
            case emMessagePopupType.emMessagePopupType_LogOut:
            {
                m_ButtonYes.gameObject.SetActive(true);
                m_ButtonNo.gameObject.SetActive(true);
                m_ButtonOk.gameObject.SetActive(false);
                m_ButtonRetry.gameObject.SetActive(false);
                m_ButtonClose.gameObject.SetActive(false);
                
                CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoMessage_KakaoLogout");
            }
                break;

                //카카오 연결 끊기
            case emMessagePopupType.emMessagePopupType_KakaoAccountDisConnect:
           {
               m_ButtonYes.gameObject.SetActive(true);
               m_ButtonNo.gameObject.SetActive(true);
               m_ButtonOk.gameObject.SetActive(false);
               m_ButtonRetry.gameObject.SetActive(false);
               m_ButtonClose.gameObject.SetActive(false);
               // Moves the decorative sprite to (0, 120) for the disconnect layouts.
               m_PSCCat.transform.localPosition = new Vector3(0.0f, 120.0f, 0.0f);
               
               CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoMessage_KakaoAccountDisconnect");
           }
                break;

                // 계정에서 회원탈퇴하시겠습니까?
            case emMessagePopupType.emMessagePopupType_KakaoBackAccountDisConnect:
            {
                m_ButtonYes.gameObject.SetActive(false);
                m_ButtonNo.gameObject.SetActive(false);
                m_ButtonOk.gameObject.SetActive(true);
                m_ButtonRetry.gameObject.SetActive(false);
                m_ButtonClose.gameObject.SetActive(true);
                m_ButtonOk.transform.localPosition = new Vector3(0.0f, m_ButtonOk.transform.localPosition.y, 0.0f);
                // Widens Ok to 200x90 to fit the longer withdrawal label set below.
                m_ButtonOk.GetComponent<RectTransform>().sizeDelta = new Vector2(200.0f, 90.0f);
                m_PSCCat.transform.localPosition = new Vector3(0.0f, 120.0f, 0.0f);

                CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoMessage_KakaoBackAccountDisconnectDesc");
                CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_KakaoMessage_KakaoBackAccountDisconnectButton");
            }
                break;

				// 게스트 모드
			case emMessagePopupType.emMessagePopupType_GuestMode:
			{
				m_ButtonYes.gameObject.SetActive(true);
				m_ButtonNo.gameObject.SetActive(true);
				m_ButtonOk.gameObject.SetActive(false);
				m_ButtonRetry.gameObject.SetActive(false);
				m_ButtonClose.gameObject.SetActive(false);
				
				CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_KakaoMessage_GuestMode");
			}
				break;

		}

		// Clears any pending press so the new popup accepts the first click.
		m_StrName = string.Empty;
		m_UITextTitle.mText = string.Empty;

		// Slides the board in from y=2000.
		Move_LargeBoard(false);
	}
	#endregion
}
