/*
 * Shows a modal message popup whose buttons, title, description and sprite are chosen by a popup
 * type, then turns the button the user pressed into an action for that type. Init_Popup stores the
 * type and callback, sets up the board and starts the open tween through Move_LargeBoard(false).
 * Each Click_* handler records the button name in m_StrName and calls Move_LargeBoard(true). That
 * call either shrinks the board and runs Destroy_Popup when the tween ends, or runs Destroy_Popup
 * at once. Destroy_Popup branches first on the recorded button and then on the type: it dismisses
 * the popup, opens the app-exit popup, quits, opens the update URL, or reports 0 or 1 to the
 * callback. Update rescales the board when the screen orientation changes.
 */
using UnityEngine;
using System;

public partial class CPopupMessageManager : Singleton<CPopupMessageManager> 
{
	/// <summary>
	/// Callback signature. Destroy_Popup passes 1 for Retry, for Yes, and for Ok on InviteFriend.
	/// It passes 0 for Close, for No, and for Ok on NotContinueFB.
	/// </summary>
	public delegate void	FuncCallBack1(Map_Define.emMessagePopupType mPopupType, int result);

	/// <summary>
	/// Board that is tweened between scale 0.6 (closed) and 1.0 (open). The TweenScale left on it
	/// by the close tween is what triggers Destroy_Popup.
	/// </summary>
	public GameObject		m_MainBoard;

	/// <summary>
	/// Extra orientation scale: 0.8 in landscape and 1.0 in portrait, set both in Init_Popup and in
	/// Update.
	/// </summary>
	public GameObject		m_ScaleBoard;

	/// <summary>
	/// Init_Popup switches these buttons on or off per type. Buttons a case does not mention keep
	/// whatever active state they already had.
	/// </summary>
	public GameObject		m_ButtonClose;

	public GameObject		m_ButtonOk;

	public GameObject		m_ButtonRetry;

	public GameObject		m_ButtonYes;

	public GameObject		m_ButtonNo;

	/// <summary>
	/// Title and description labels, filled from localization keys in Init_Popup.
	/// </summary>
	public UGUI_CustomText	m_UITextTitle;

	public UGUI_CustomText	m_UITextDescription;

	/// <summary>
	/// Button captions. They are localized on each Init_Popup, and the Ok caption is replaced for
	/// CDNErrorOffline.
	/// </summary>
	public UGUI_CustomText	m_UITextButtonOk;

	public UGUI_CustomText	m_UITextButtonRetry;

	public UGUI_CustomText	m_UITextButtonYes;

	public UGUI_CustomText	m_UITextButtonNo;

	public PackerSpriteChanger m_SpriteCat;

	/// <summary>
	/// Last seen orientation, so Update rescales only on an actual change.
	/// </summary>
	ScreenOrientation		PreOrientation;

	/// <summary>
	/// Type given to Init_Popup. Move_LargeBoard and Destroy_Popup read it to choose their
	/// behaviour.
	/// </summary>
	Map_Define.emMessagePopupType		m_emMessagePopupType;
	// Name
	string					m_StrName = string.Empty;

	/// <summary>
	/// May be null; every call site checks it before invoking.
	/// </summary>
	FuncCallBack1			callBack;

	/// <summary>
	/// Record the starting orientation so Update does not rescale on its first frame. Init_Popup
	/// sets the initial scale itself.
	/// </summary>
	void Awake()
	{
		PreOrientation	= Screen.orientation;
	}

	protected override void OnDestroy()
	{
		nullInstance ();

		// Drop the scene references held by this component.
		m_MainBoard			= null;
		m_ScaleBoard		= null;
		m_ButtonClose		= null;
		m_ButtonOk			= null;
		m_ButtonRetry		= null;
		m_ButtonYes			= null;
		m_ButtonNo			= null;
		m_UITextTitle		= null;
		m_UITextDescription	= null;
		m_UITextButtonOk	= null;
		m_UITextButtonRetry	= null;
		m_UITextButtonYes	= null;
		m_UITextButtonNo	= null;
		m_SpriteCat			= null;
	}

	/// <summary>
	/// Polls every frame. The scale is picked by CUtil.GetOrientationType(), not by the raw Screen
	/// value, so an orientation it reports as neither landscape nor portrait leaves the scale
	/// unchanged.
	/// </summary>
	void Update()
	{
		if (PreOrientation != Screen.orientation)
		{
			PreOrientation	= Screen.orientation;

			if (CUtil.GetOrientationType() == emOrientation.LandscapView)
			{
				m_ScaleBoard.transform.localScale	= new Vector3(0.8f, 0.8f, 0.8f);
			}
			else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
			{
				m_ScaleBoard.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// Ignored while another press is pending. Otherwise it records the press and starts the close
	/// sequence, which later runs Destroy_Popup.
	/// </summary>
	public void Click_ButtonClose()
	{
		if (string.IsNullOrEmpty(m_StrName) == false)
			return;
		// These strings must match exactly the names Destroy_Popup compares against.
		m_StrName	= "Button_Close";
		Move_LargeBoard(true);
	}

	/// <summary>
	/// Same guard-and-close pattern as Click_ButtonClose, recording Retry.
	/// </summary>
	public void Click_ButtonRetry()
	{
		if (string.IsNullOrEmpty(m_StrName) == false)
			return;
		m_StrName	= "Button_Retry";
		Move_LargeBoard(true);
	}

	public void Click_ButtonOk()
	{
		if (string.IsNullOrEmpty(m_StrName) == false)
			return;

		m_StrName	= "Button_Ok";
		Move_LargeBoard(true);
	}

	public void Click_ButtonYes()
	{
		if (string.IsNullOrEmpty(m_StrName) == false)
			return;

		m_StrName	= "Button_Yes";
		Move_LargeBoard(true);
	}

	public void Click_ButtonNo()
	{
		if (string.IsNullOrEmpty(m_StrName) == false)
			return;

		m_StrName	= "Button_No";
		Move_LargeBoard(true);
	}

	/// <summary>
	/// Invoked by name from the NGUI EventDelegate set up in Move_LargeBoard, so renaming this
	/// method breaks the link between the close tween and this handler. It is also called directly
	/// for the three types that skip the tween.
	/// </summary>
	void Destroy_Popup()
	{
		// Close plays the close sound, then each type chooses between dismissing this popup,
		// opening the app-exit popup, or quitting.
		if (m_StrName.Equals("Button_Close"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

			// Closing the normal-update prompt dismisses it and clears CWWWManager.m_bWaitPatch;
			// the No button does the same.
			if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();

				CWWWManager.m_bWaitPatch	= false;
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
			{
				// Closing a compulsory update does not dismiss anything; it opens the app-exit
				// popup instead.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_DontBuyItem)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_DifferentDevice)
			{
				// This popup is not destroyed in this branch, so clearing the pending name lets
				// its buttons respond again.
				m_StrName		= string.Empty;

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNError)
			{
				m_StrName		= string.Empty;

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorPass)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorOffline)
			{
				m_StrName = string.Empty;

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_TimeOver)
			{
				m_StrName = string.Empty;

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityError || m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityErrorNull)
			{
				m_StrName = string.Empty;

				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail)
			{
				// Dismisses first. It reports 0 to the callback only when the loaded scene is
				// named "MapScene" and the scene-change manager also reports MapScene; any other
				// case quits the application. With a null callback in MapScene, nothing further
				// happens.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();

				if (Application.loadedLevelName.Equals("MapScene"))
				{
					if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{
						if (null != callBack)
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
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailCostume)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();

				if (Application.loadedLevelName.Equals("MapScene"))
				{
					if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
					{
						if (null != callBack)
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
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CostumeFullSlot)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_ShopConnectFail)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				// Here the callback runs before the popup is dismissed, the reverse of the
				// ConnectFail order.
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_NotContinueFB)
			{
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_UpdateStage)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				// Any type without its own branch dismisses and then quits, including InviteFriend
				// and CostumeDontSell when closed with Close.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();

				Application.Quit();
			}
		}
		else if (m_StrName.Equals("Button_Retry"))
		{
			// With a callback, Retry reports 1 and dismisses. Without one, it asks the login
			// wrapper to retry only when the scene name starts with the title scene name, then
			// dismisses.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			if (null != callBack)
			{
				callBack(m_emMessagePopupType, 1);
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				if (Application.loadedLevelName.StartsWith(SceneManager.strSceneNameTitleScene) == true)
				{
					SingletonNotCreate<CLoginWrapper>.Instance.clickRetry();
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
		}
		else if (m_StrName.Equals("Button_Ok"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			// Both update types open the CDN info's UPDATE_URL, dismiss, and quit.
			if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate)
			{
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate)
			{
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_InviteFriend)
			{
				// InviteFriend dismisses first, then reports 1.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();

				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 1);
				}
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_DifferentDevice)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
				m_StrName = string.Empty;
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNError)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_AppExit);
				m_StrName = string.Empty;
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorPass)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorOffline)
			{
				// Switches to offline mode by setting the main scene manager's flag and notifying
				// the login wrapper, then dismisses.
				SingletonNotCreate<CMainSceneManager>.Instance.m_bCDNOffline		= true;
				SingletonNotCreate<CLoginWrapper>.Instance.CDN_Offline();
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_TimeOver)
			{
				// Removes every popup, unblocks map stage touches, and returns to the title scene.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
				SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
				SingletonNotCreate<CMainSceneManager>.Instance.RemoveTitleSceneAndGoTitleScene();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityError || m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_SecurityErrorNull)
			{
				// Same as TimeOver, but it also releases CFileManger's save/load lock first.
				CFileManger.m_bFileSaveLoadLock						= false;
				SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch	= false;
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
				SingletonNotCreate<CMainSceneManager>.Instance.RemoveTitleSceneAndGoTitleScene();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_NotContinueFB)
			{
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 0);
				}
				
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				// Ok on any other type just dismisses.
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
		}
		else if (m_StrName.Equals("Button_Yes"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			// CostumeNewGoods and UpdateStage report 1. Any other type treats Yes as accepting an
			// update: it opens the URL and quits.
			if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_UpdateStage)
			{
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 1);
				}

				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			}
			else
			{
				Application.OpenURL(SingletonNotCreate<CFileManger>.Instance.mcd_cdnInfo.UPDATE_URL);
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				Application.Quit();
			}
		}
		else if (m_StrName.Equals("Button_No"))
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

			// CostumeNewGoods reports 0 and returns early, so m_bWaitPatch is left alone. Every
			// other type dismisses and clears m_bWaitPatch.
			if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CostumeNewGoods)
			{
				if (null != callBack)
				{
					callBack(m_emMessagePopupType, 0);
				}
				SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
				return;
			}

			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage();
			CWWWManager.m_bWaitPatch	= false;
		}
	}

	/// <summary>
	/// Closes from code. Unlike Click_ButtonClose it does not check m_StrName, so it overwrites any
	/// pending press with Close.
	/// </summary>
	public void Close_Popup()
	{
		m_StrName	= "Button_Close";
		Move_LargeBoard(true);
	}

	/// <summary>
	/// With false it opens: it resets this object's local position and bounces the main board from
	/// its current scale, which Init_Popup set to 0.6, up to 1.0 over 0.5 s. With true it closes.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if (isClose == false)
		{
			transform.localPosition		= Vector3.zero;
			TweenScale.Begin(m_MainBoard, 0.5f, new Vector3(1.0f, 1.0f, 1.0f)).method	= UITweener.Method.BounceIn;
		}
		else
		{
			if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_UpdateStage)
			{
				// Shrinks back to 0.6 over 0.1 s. TweenScale.Begin leaves a TweenScale on
				// m_MainBoard, which is why GetComponent finds it and Destroy_Popup can be hooked
				// to its finish.
				TweenScale.Begin(m_MainBoard, 0.1f, new Vector3(0.6f, 0.6f, 0.6f)).method	= UITweener.Method.Linear;
				EventDelegate t_ed = new EventDelegate();
				t_ed.Set(gameObject.GetComponent<CPopupMessageManager>(), "Destroy_Popup");
				m_MainBoard.GetComponent<TweenScale>().SetOnFinished(t_ed);

				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			}
			else
			{
				// These three types skip the shrink animation: the close sound plays and
				// Destroy_Popup runs immediately.
				if (m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_DifferentDevice ||
					m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNError ||
					m_emMessagePopupType == Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorOffline)
				{
					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
					Destroy_Popup();
				}
				else
				{
					// Same shrink-then-Destroy_Popup sequence, used for every remaining type.
					TweenScale.Begin(m_MainBoard, 0.1f, new Vector3(0.6f, 0.6f, 0.6f)).method	= UITweener.Method.Linear;
					EventDelegate t_ed = new EventDelegate();
					t_ed.Set(gameObject.GetComponent<CPopupMessageManager>(), "Destroy_Popup");
					m_MainBoard.GetComponent<TweenScale>().SetOnFinished(t_ed);

					CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
				}
			}
		}
	}

	/// <summary>
	/// Write-only, so the callback can be replaced after Init_Popup.
	/// </summary>
	public FuncCallBack1 CallBack
	{
		set
		{
			callBack = value;
		}
	}

	/// <summary>
	/// Must run before any button is used. mText is passed into the localized description for the
	/// CDNError types and InviteFriend, appended to it for the Security types, and ignored for the
	/// rest.
	/// </summary>
	public void Init_Popup(Map_Define.emMessagePopupType mPopupType, string mText, FuncCallBack1 callBack)
	{
		// Exact name match here, while the Retry path in Destroy_Popup uses StartsWith. On the
		// title scene Close is hidden for every type, though ConnectFailUseItem switches it back
		// on below.
		if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
		{
			m_ButtonClose.gameObject.SetActive(false);
		}
		// The open tween grows from this 0.6 scale to 1.0, and the close tween shrinks back to
		// 0.6.
		m_MainBoard.transform.localScale		= new Vector3(0.6f, 0.6f, 0.6f);
		if (CUtil.GetOrientationType() == emOrientation.LandscapView)
		{
			m_ScaleBoard.transform.localScale	= new Vector3(0.8f, 0.8f, 0.8f);
		}
		else if (CUtil.GetOrientationType() == emOrientation.PortraitView)
		{
			m_ScaleBoard.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
		}

		// Stored before the switch. A null callback is allowed.
		this.callBack	= callBack;
		
		m_emMessagePopupType		= mPopupType;

		// Default captions are set first so the CDNErrorOffline case can overwrite the Ok caption
		// afterwards.
		CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_PopupMessage_OK");
		CLocalizeManager.LocalizeLabel(m_UITextButtonRetry, "ID_PopupMessage_Retry");
		CLocalizeManager.LocalizeLabel(m_UITextButtonYes, "ID_PopupMessage_Confiem");
		CLocalizeManager.LocalizeLabel(m_UITextButtonNo, "ID_PopupMessage_Cancel");
		
		// A type with no case here keeps the default captions and its existing buttons, and its
		// title and description are not set.
		switch (m_emMessagePopupType)
		{
		// Leaves only Retry and Close, and Close is already hidden on the title scene.
		case Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
			break;

		// Close is also hidden, so Retry is the only way out.
		case Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailCostume:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(false);
			m_ButtonClose.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_ConnectFailUseItem:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(false);
			m_ButtonClose.gameObject.SetActive(true);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_ShopConnectFail:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Failed");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Reconnect");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CDNError:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			// mText is passed to the localization call as an argument for this key.
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorPass:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CDNErrorOffline:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice", mText);
			CLocalizeManager.LocalizeLabel(m_UITextButtonOk, "ID_PopupMessage_Offline");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_GameNormalUpdate:
			m_ButtonOk.gameObject.SetActive(false);
			m_ButtonClose.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Update");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewUpdate");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_GameCompulsionUpdate:
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Update");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewUpdate");
			break;
			
		case Map_Define.emMessagePopupType.emMessagePopupType_DontBuyItem:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_MessageTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_ItemAlready");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_InviteFriend:
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Add");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_Text", mText);
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_DifferentDevice:
			// Closes the stage-ready popup and hides the indicator before showing. Unlike the
			// CDNError cases, mText is not used.
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupStageReady();
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_AnotherDevice");
			break;
			
		case Map_Define.emMessagePopupType.emMessagePopupType_TimeOver:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_TimeOverTextDataTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_TimeOverTextDataText");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_SecurityError:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			m_ButtonClose.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_SecurityErrorTextDataText");
			// Appended after localization: if the localized text were "Error " and mText "E12",
			// the description would read "Error E12".
			m_UITextDescription.mText += mText;
			break;
		case Map_Define.emMessagePopupType.emMessagePopupType_SecurityErrorNull:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			m_ButtonClose.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_Notifications");
			
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_SecurityErrorTextDataText");
			m_UITextDescription.mText += mText;
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CostumeNewGoods:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(true);
			m_ButtonNo.gameObject.SetActive(true);
			m_ButtonOk.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_NewProductCostumeTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_NewProductCostumeDesc");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CostumeFullSlot:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(true);
			m_ButtonRetry.gameObject.SetActive(false);
			// Centers the lone Ok button horizontally, keeping its y and setting z to 0.
			m_ButtonOk.transform.localPosition = new Vector3(0, m_ButtonOk.transform.localPosition.y, 0);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_CostumeFullSlotTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_CostumeFullSlotDesc");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_CostumeDontSell:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(true);
			m_ButtonRetry.gameObject.SetActive(false);
			m_ButtonOk.transform.localPosition = new Vector3(0, m_ButtonOk.transform.localPosition.y, 0);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_CostumeDontSellTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_CostumeDontSellDesc");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_NotContinueFB:
			m_SpriteCat.SetSprite("c_cat_2");
			m_ButtonYes.gameObject.SetActive(false);
			m_ButtonNo.gameObject.SetActive(false);
			m_ButtonOk.gameObject.SetActive(true);
			m_ButtonRetry.gameObject.SetActive(false);
			m_ButtonOk.transform.localPosition = new Vector3(0, m_ButtonOk.transform.localPosition.y, 0);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_MessageTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupBuyItem_NotContinueFB");
			break;

		case Map_Define.emMessagePopupType.emMessagePopupType_UpdateStage:
			m_SpriteCat.SetSprite("c_cat_2");
			// Yes and No are both shown. In Destroy_Popup, Yes reports 1 and No dismisses and
			// clears m_bWaitPatch.
			m_ButtonYes.gameObject.SetActive(true);
			m_ButtonNo.gameObject.SetActive(true);
			m_ButtonOk.gameObject.SetActive(false);
			m_ButtonRetry.gameObject.SetActive(false);
			CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupMessage_UpdateStageTitle");
			CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupMessage_UpdateStageText");
			break;
		}

		// The open animation starts only after all buttons and labels are configured.
		Move_LargeBoard(false);
	}
}
