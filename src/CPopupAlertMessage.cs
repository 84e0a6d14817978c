/*
 * A Unity popup that shows one of several alert kinds and reports which button closed it.
 * Init_Popup stores the popup type, fills the title, description, button labels and sprite for
 * that type, sets the starting scales and runs the opening tween. The button handlers turn the
 * stored type into a button string in m_strButton, and two failure types also invoke the callback
 * right away; they then start the closing tween. When that tween finishes, Destroy_Popup hands the
 * type, the button string and whether a callback exists to CMainSceneManager. Init_Popup must run
 * before any click, because every handler branches on m_PopupType.
 */
using System;
using System.Net.Sockets;
using LitJson;
using UnityEngine;

public class CPopupAlertMessage : MonoBehaviour
{
	/// <summary>
	/// Receives the popup type and an integer result; in this class it is only invoked with result
	/// 1, from Click_ButtonUp for DataSyncFailed and ServerConnectFailed.
	/// </summary>
	public delegate void FuncCallBack1 ( Map_Define.emAlertPopupType mType , int result ) ;

	/// <summary>
	/// The board that the open and close tweens scale: Init_Popup sets it to 0.6, opening grows it
	/// to 1.0, and closing shrinks it back to 0.6.
	/// </summary>
	public  GameObject m_MainBoard;
	/// <summary>
	/// Scaled separately from m_MainBoard to suit the orientation: 0.8 in landscape and 1.0 in
	/// portrait, set both in Init_Popup and in Update.
	/// </summary>
	public GameObject m_ScaleBoard;
	public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDescription;
	public UGUI_CustomText m_UITextButtonDownText;
	public UGUI_CustomText m_UITextButtonUpText;
	public GameObject m_ButtonDown;
	/// <summary>
	/// Hidden, with m_ButtonDown moved to the centre, for the single-button types
	/// FailConnectFaceBook and DataError.
	/// </summary>
	public GameObject m_ButtonUp;
	public GameObject m_ButtonClose;
	public PackerSpriteChanger m_SpriteCat;

	/// <summary>
	/// The last screen orientation seen, so that Update rescales only when the orientation changes
	/// rather than every frame.
	/// </summary>
	ScreenOrientation PreOrientation;
	private Map_Define.emAlertPopupType m_PopupType;
	/// <summary>
	/// Button result passed to Destroy_Popup. It starts empty, and a click on a type that no branch
	/// handles leaves it unchanged.
	/// </summary>
	string m_strButton = string.Empty;
	/// <summary>
	/// Set through the CallBack property or the two-argument Init_Popup. The one-argument
	/// Init_Popup leaves it untouched, so a callback assigned earlier stays in effect.
	/// </summary>
	FuncCallBack1 callBack;
	public FuncCallBack1 CallBack { set { callBack = value; } }

	private void Awake ()
	{
		// Recording the orientation here means the first Update rescales only if the orientation
		// differs from the one at creation.
		PreOrientation = Screen.orientation;
	}

	void Start ()
	{}

	private void OnDestroy()
	{
		m_MainBoard = null;
		m_ScaleBoard = null;
		m_UITextTitle = null;
		m_UITextDescription = null;
		m_UITextButtonDownText = null;
		m_UITextButtonUpText = null;
		m_ButtonDown = null;
		m_ButtonUp = null;
		m_ButtonClose = null;
		m_SpriteCat = null;
	}

	void Update ()
	{
		// Reacts only on a change of Screen.orientation, but the scale is chosen from CUtil's
		// orientation type. If that is neither LandscapView nor Portrait, the scale keeps its old
		// value while the new orientation is still recorded.
		if(PreOrientation != Screen.orientation)
		{
			PreOrientation = Screen.orientation;
			if ( CUtil.GetOrientationType ().Equals( emOrientation.LandscapView ) )
			{
				// Example: turning the device from portrait to landscape sets the board to 0.8;
				// turning it back restores 1.0.
				m_ScaleBoard.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f);
			}
			else if( CUtil.GetOrientationType() == emOrientation.Portrait )
			{
				m_ScaleBoard.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// Maps the current type to the Up button's result string: DataSync gives "Up", the two failure
	/// types give "Retry", ServerPossible gives "Online", and PrevData and the six delete types
	/// give "No". It then closes the popup.
	/// </summary>
	public void Click_ButtonUp()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		if(  m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSync )
		{
			m_strButton = "Up";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed )
		{
			m_strButton = "Retry";
			// The callback runs at once, while the popup is still on screen and before the closing
			// tween starts. Destroy_Popup later reports bCallback as true as well.
			if ( callBack != null )
			{
				callBack ( m_PopupType , 1 ) ;
			}
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed )
		{
			m_strButton = "Retry";
			if ( callBack != null )
			{
				callBack ( m_PopupType , 1 ) ;
			}
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible )
		{
			m_strButton = "Online";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer )
		{
			m_strButton = "No";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice )
		{
			m_strButton = "No";
		}
		// Runs for every type, even one with no branch above. For such a type the closing tween
		// still fires Destroy_Popup, with whatever m_strButton already held.
		Move_LargeBoard( true );
	}

	/// <summary>
	/// Maps the current type to the Down button's result string: DataSync gives "Down", the failure
	/// types and ServerPossible give "Offline", FailConnectFaceBook gives "Play", and PrevData, the
	/// delete types and DataError give "Ok". Unlike the Up button, no branch invokes the callback
	/// directly.
	/// </summary>
	public void Click_ButtonDown()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.CommonButton_Click );
		if(  m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSync )
		{
			m_strButton = "Down";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed )
		{
			m_strButton = "Offline";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed )
		{
			m_strButton = "Offline";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible )
		{
			m_strButton = "Offline";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_PrevData )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook )
		{
			m_strButton = "Play";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice )
		{
			m_strButton = "Ok";
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DataError )
		{
			m_strButton = "Ok";
		}
		Move_LargeBoard( true );
	}

	/// <summary>
	/// Sets "Close" before Game_Exit, so the six delete types close with that result. For every
	/// other type Game_Exit opens the app-exit popup, and this method does not itself close the
	/// alert.
	/// </summary>
	public void Click_ButtonClose()
	{
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
		m_strButton = "Close";
		Game_Exit ();
	}

	/// <summary>
	/// The six delete types close this popup with result "Close". Every other type, including
	/// DataSync and the failure types, asks CMainSceneManager for an exit popup in app-exit mode
	/// and leaves this popup's state unchanged.
	/// </summary>
	public void Game_Exit()
	{
		if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else if( m_PopupType == Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice )
		{
			m_strButton = "Close";
			Move_LargeBoard( true );
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupExit( Map_Define.emExitMode.emExitMode_AppExit );
		}
	}

	/// <summary>
	/// Not called directly here: Move_LargeBoard(true) registers it by name as the closing tween's
	/// finish handler, so renaming it breaks closing. It does not read the callback's result; it
	/// only reports whether one was set, along with the type and button string.
	/// </summary>
	public void Destroy_Popup()
	{
		bool bCallback = false;
		if ( callBack != null )
		{
			bCallback = true;
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupMessage( m_PopupType , m_strButton , bCallback );
	}

	/// <summary>
	/// With isClose false, it moves the popup to its parent's origin and bounces m_MainBoard from
	/// its current scale, 0.6 after Init_Popup, up to 1.0 over 0.5 seconds. With isClose true, it
	/// shrinks the board to 0.6 over 0.1 seconds and arranges for Destroy_Popup to run when that
	/// finishes.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if( !isClose )
		{
			this.transform.localPosition = Vector3.zero;
			TweenScale.Begin (m_MainBoard, 0.5f, new Vector3 (1.0f, 1.0f, 1.0f)).method = UITweener.Method.BounceIn;
		}
		else
		{
			TweenScale.Begin(m_MainBoard, 0.1f, new Vector3 (0.6f, 0.6f, 0.6f)).method = UITweener.Method.Linear;
			EventDelegate eventDelegateClose = new EventDelegate();
			// EventDelegate looks up the method by its string name on this component, so the
			// string must match Destroy_Popup exactly.
			eventDelegateClose.Set(this.gameObject.GetComponent<CPopupAlertMessage>(), "Destroy_Popup");
			// TweenScale.Begin has just started a TweenScale on m_MainBoard, so GetComponent finds
			// that tween, and the handler attaches to the shrink started on the line above.
			m_MainBoard.GetComponent <TweenScale>().SetOnFinished(eventDelegateClose);
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
		}
	}

	/// <summary>
	/// Stores the callback and type, resets both scales, and sets the labels for the type before it
	/// opens the popup. DataError has no case here and falls to default, so its labels stay as they
	/// are while the popup still opens.
	/// </summary>
	public void Init_Popup( Map_Define.emAlertPopupType mType , FuncCallBack1 callBack )
	{
		this.callBack = callBack;
		m_PopupType = mType;
		// Setting 0.6 first gives the opening tween a fixed start point, so the bounce always runs
		// from 0.6 to 1.0, whatever scale the prefab was saved with.
		m_MainBoard.transform.localScale = new Vector3( 0.6f, 0.6f, 0.6f);
		if ( CUtil.GetOrientationType ().Equals( emOrientation.LandscapView ) )
		{
			m_ScaleBoard.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f);
		}
		else if( CUtil.GetOrientationType() == emOrientation.Portrait )
		{
			m_ScaleBoard.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
		}
		switch( m_PopupType )
		{
		case Map_Define.emAlertPopupType.emAlertPopupType_DataSync:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				// Passes both the key and a composed text: the localized DataSync message followed
				// by three lines with the max stage, gold and ruby strings read from
				// CFileManger.mcd_userInfo at this moment.
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DataSync" , CLocalizeManager.GetLocalizeText ( "ID_PopupAlert_DataSync" ) + "\nMAXSTAGE : " + CFileManger.mcd_userInfo.strStage_max  + "\nGOLD : " + CFileManger.mcd_userInfo.strUser_gold + "\nRUBY : " + CFileManger.mcd_userInfo.strUser_ruby);
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Down" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Up" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_Reconnect" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Retry" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_ServerConnectFailed" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Retry" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_ServerPossible" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Online" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_PrevData:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_PrevData" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook:
			{
				// Only this type (and DataError in the other overload) turns off the scene
				// manager's indicator before showing the alert.
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator ( false , false);
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_FailConnectFacebook" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Play" );
				// A single-button layout: Down moves to x 0, y -180 and Up is hidden. No other
				// case re-enables m_ButtonUp or restores that position, so an instance reused for
				// another type keeps this layout.
				m_ButtonDown.transform.localPosition = new Vector3 ( 0.0f , -180.0f , 0.0f );
				m_ButtonUp.gameObject.SetActive( false );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				// The Prev and MultiDevice server variants reuse the DeleteServer description, and
				// the device variants reuse DeleteDevice, so the text cannot tell them apart; only
				// m_PopupType differs.
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		default :
			break;
		}
		// Opens only after the labels are filled, so the bounce starts with the final text in
		// place.
		Move_LargeBoard( false );
	}

	/// <summary>
	/// The same as the two-argument overload, but without touching the callback, and with one extra
	/// case, DataError. A callback assigned earlier through CallBack therefore still fires on Retry
	/// and is still reported by Destroy_Popup.
	/// </summary>
	public void Init_Popup( Map_Define.emAlertPopupType mType )
	{
		m_PopupType = mType;
		m_MainBoard.transform.localScale = new Vector3( 0.6f, 0.6f, 0.6f);
		if ( CUtil.GetOrientationType ().Equals( emOrientation.LandscapView ) )
		{
			m_ScaleBoard.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f);
		}
		else if( CUtil.GetOrientationType() == emOrientation.Portrait )
		{
			m_ScaleBoard.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
		}
		switch( m_PopupType )
		{
		case Map_Define.emAlertPopupType.emAlertPopupType_DataSync:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				// Example: with the stage, gold and ruby strings "12", "500" and "30", the
				// description ends "MAXSTAGE : 12", "GOLD : 500" and "RUBY : 30" on three lines
				// after the localized message.
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DataSync" , CLocalizeManager.GetLocalizeText ( "ID_PopupAlert_DataSync" ) + "\nMAXSTAGE : " + CFileManger.mcd_userInfo.strStage_max  + "\nGOLD : " + CFileManger.mcd_userInfo.strUser_gold + "\nRUBY : " + CFileManger.mcd_userInfo.strUser_ruby);
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Down" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Up" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_Reconnect" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Retry" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_ServerConnectFailed:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_ServerConnectFailed" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Retry" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_ServerPossible:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_ServerPossible" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Offline" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Online" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_PrevData:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_PrevData" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_FailConnectFaceBook:
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator ( false , false);
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_FailConnectFacebook" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Play" );
				m_ButtonDown.transform.localPosition = new Vector3 ( 0.0f , -180.0f , 0.0f );
				m_ButtonUp.gameObject.SetActive( false );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeletePrevDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceServer:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteServer" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DeleteMultiDeviceDevice:
			{
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DeleteDevice" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_PopupAlert_Confirm" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonUpText , "ID_PopupAlert_Cancel" );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		case Map_Define.emAlertPopupType.emAlertPopupType_DataError:
			{
				// Like FailConnectFaceBook, it hides the indicator and uses the one-button layout.
				// Its single Down button is labelled with a key outside the ID_PopupAlert_ set,
				// and Click_ButtonDown maps its press to "Ok".
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator ( false , false);
				m_SpriteCat.SetSprite("c_cat_2");
				CLocalizeManager.LocalizeLabel ( m_UITextTitle , "ID_PopupAlert_Notice" );
				CLocalizeManager.LocalizeLabel ( m_UITextDescription , "ID_PopupAlert_DataSyncFailed" );
				CLocalizeManager.LocalizeLabel ( m_UITextButtonDownText , "ID_NewEpisode_Confirm" );
				m_ButtonDown.transform.localPosition = new Vector3 ( 0.0f , -180.0f , 0.0f );
				m_ButtonUp.gameObject.SetActive( false );
				m_ButtonClose.gameObject.SetActive ( true );
			}
			break;
		default :
			break;
		}
		Move_LargeBoard( false );
	}
}
