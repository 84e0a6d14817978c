/*
 * Shows a popup that compares the player with one friend, either by score (stage info) or by level
 * (Kakao info), and lets the player send a boast message to that friend. Init_Popup fills the
 * labels and photos, parks the main board at x=-1500 and calls Move_LargeBoard(false), which
 * slides the board in and runs Start_Effect when the slide ends. A missing photo is downloaded by
 * a coroutine through CWWWManager, and its RawImage stays hidden unless a non-null texture
 * arrives. Closing plays the slide in reverse and then calls Destroy_Popup, which hands the boast
 * type and ready flag back to CMainSceneManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CPopupBoast : CBasePopup
{
	public UGUI_CustomText 		m_UITextTitle;
	public UGUI_CustomText 		m_UITextDesc1;
	public UGUI_CustomText 		m_UITextDesc2;
	public UGUI_CustomText 		m_UITextButton;
	
	public UGUI_CustomText		m_UITextMyRank;
	public Text 				m_TextMyName;
	public UGUI_CustomText 		m_UITextMyScore;
	public UGUI_CustomText 		m_UITextFriendRank;
	public Text 				m_TextFriendName;
	public UGUI_CustomText 		m_UITextFriendScore;
	
	public RawImage 			m_RawImageMyPhoto;
	public RawImage 			m_RawImageFriendPhoto;
	
	public GameObject 			m_ObjButton;
	public GameObject 			m_ObjMyBoard;
	public GameObject			m_ObjFriendBoard;
	public GameObject			m_ObjMyArrow;
	public GameObject			m_ObjFriendArrow;
	public SkeletonAnimation[]	m_SkeEffect;
	public GameObject			m_ObjFriendKakao;
	public UGUI_CustomText 		m_UITextFriendKakao;
	
	public PackerSpriteChanger 	m_PSCMyFrame;
	public PackerSpriteChanger 	m_PSCMyFrame2;
	public PackerSpriteChanger 	m_PSCFriendFrame;
	public PackerSpriteChanger 	m_PSCFriendFrame2;
	
	public PackerSpriteChanger 	m_PSCRewardItem;
	public UGUI_CustomText		m_UIText_RewardCount;
	public GameObject 			m_ObjReward;
	
	/// <summary>
	/// Kept only so Destroy_Popup can pass it back to CMainSceneManager.Destroy_PopupBoast.
	/// </summary>
	private bool 				_bShowReady;
	/// <summary>
	/// Chooses which data Init_Popup reads and which message Click_ButtonBoast sends; it is
	/// BoastScore until Init_Popup sets it.
	/// </summary>
	private emRewardType		_EmBoastType = emRewardType.BoastScore;

	/// <summary>
	/// Method names passed to the string form of StartCoroutine in Show_Photo1 and Show_Photo2 for
	/// the stage-info overloads.
	/// </summary>
	private string				m_strCorMyPicture = "CorMyPicture";
	private string				m_strCorFriendPicture = "CorFriendPicture";

	#region Inherit Function
	public override void OnInit ()
	{

	}

	public override void OnRenewal ()
	{

	}

	public override void Callback_ClosePopup ()
	{

	}

	public override void OnScreenChange( emOrientation type )
	{

	}
	#endregion

	private void OnDestroy()
	{
		// The Cor* coroutines and the download enumerators they start all run on this component,
		// so stopping them here keeps a late download callback from writing into this popup's
		// images.
		StopAllCoroutines();

		_objMainBoard = null;
	}

	public void Init_Popup( emRewardType mType, bool isShowReady = false )
	{
		_bShowReady = isShowReady;
		_EmBoastType = mType;
		// Matches the open tween's from value, so the board sits off-screen before Move_LargeBoard
		// starts sliding it in.
		_objMainBoard.transform.localPosition = new Vector3(-1500f, 0f, 0f);
		m_ObjFriendKakao.SetActive( false );
		
		// Score mode reads m_MyStageInfo and m_FriendStageInfo; any type other than BoastScore or
		// BoastLevel skips both branches and only gets the shared labels below.
		if( _EmBoastType == emRewardType.BoastScore )
		{
			CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupBoast_Title1" );
			CLocalizeManager.LocalizeLabel( m_UITextDesc2, "ID_PopupBoast_Desc1_1" );

			CLocalizeManager.LocalizeLabel( m_UITextMyRank, "ID_PopupBoast_MyRank", CMainSceneManager.Instance.m_MyStageInfo.strRanking );
			CLocalizeManager.LocalizeLabelNickName( m_TextMyName, "ID_PopupBoast_MyName", CMainSceneManager.Instance.m_MyStageInfo.strNick_Name );
			// The "###,##0" format groups thousands and keeps at least one digit, e.g. 1234567
			// becomes "1,234,567" and 0 becomes "0", using the current culture's separator.
			string sMyScore = CMainSceneManager.Instance.m_MyStageInfo.fScore.ToString( "###,##0" );
			CLocalizeManager.LocalizeLabel( m_UITextMyScore, "ID_PopupBoast_MyScore", sMyScore );

			m_PSCMyFrame.SetSprite("frame_none");
			m_PSCMyFrame2.SetSprite("frame_none");
			m_PSCFriendFrame.SetSprite("frame_none");
			m_PSCFriendFrame2.SetSprite("frame_none");
			
			m_ObjMyArrow.SetActive( false );
			m_ObjFriendArrow.SetActive( false );
			
			CLocalizeManager.LocalizeLabel( m_UITextFriendRank, "ID_PopupBoast_FriendRank", CMainSceneManager.Instance.m_FriendStageInfo.strRanking );
			CLocalizeManager.LocalizeLabelNickName( m_TextFriendName, "ID_PopupBoast_FriendName", CMainSceneManager.Instance.m_FriendStageInfo.strNick_Name );
			string sFriendScore = CMainSceneManager.Instance.m_FriendStageInfo.fScore.ToString( "###,##0" );
			CLocalizeManager.LocalizeLabel( m_UITextFriendScore, "ID_PopupBoast_FriendScore", sFriendScore );
			
			// With no cached texture the photo is hidden and downloaded; the coroutine shows it
			// again only on a successful download, otherwise the cached texture is reused at once.
			if( CMainSceneManager.Instance.m_MyStageInfo.Texture == null )
			{
				m_RawImageMyPhoto.gameObject.SetActive( false );
				Show_Photo1( CMainSceneManager.Instance.m_MyStageInfo );
			}
			else{
				m_RawImageMyPhoto.texture = CMainSceneManager.Instance.m_MyStageInfo.Texture;
			}
			
			if( CMainSceneManager.Instance.m_FriendStageInfo.Texture == null )
			{
				m_RawImageFriendPhoto.gameObject.SetActive( false );			
				Show_Photo2( CMainSceneManager.Instance.m_FriendStageInfo );
			}
			else{
				m_RawImageFriendPhoto.texture = CMainSceneManager.Instance.m_FriendStageInfo.Texture;
			}
			
			m_ObjReward.SetActive(false);
		}
		else if( _EmBoastType == emRewardType.BoastLevel )
		{
			// Level mode reads the Kakao info instead, shows both arrows and blanks the rank
			// labels.
			m_PSCMyFrame.SetSprite("frame_none");
			m_PSCMyFrame2.SetSprite("frame_none");
			m_PSCFriendFrame.SetSprite("frame_none");
			m_PSCFriendFrame2.SetSprite("frame_none");
			
			m_ObjMyArrow.SetActive( true );
			m_ObjFriendArrow.SetActive( true );
			
			m_UITextMyRank.mText = string.Empty;
			m_UITextFriendRank.mText = string.Empty;
			
			CLocalizeManager.LocalizeLabel( m_UITextTitle, "ID_PopupBoast_Title2" );
			CLocalizeManager.LocalizeLabel( m_UITextDesc2, "ID_PopupBoast_Desc2_1" );

			m_UITextMyRank.mText = string.Empty;
			CLocalizeManager.LocalizeLabelNickName( m_TextMyName, "ID_PopupBoast_MyName", CMainSceneManager.Instance.m_MyKakaoInfo.strNick_Name );
			// The localized level text is first filled with strStage_MaxNum here, and that result
			// is then passed as the argument for the same key in LocalizeLabel.
			string sMyScore = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBoast_MyLevel"), CMainSceneManager.Instance.m_MyKakaoInfo.strStage_MaxNum);
			CLocalizeManager.LocalizeLabel( m_UITextMyScore, "ID_PopupBoast_MyLevel", sMyScore );
			
			m_UITextFriendRank.mText = string.Empty;
			CLocalizeManager.LocalizeLabelNickName( m_TextFriendName, "ID_PopupBoast_FriendName", CMainSceneManager.Instance.m_FriendKakaoInfo.strNick_Name );
			string sFriendScore = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupBoast_FriendLevel"), CMainSceneManager.Instance.m_FriendKakaoInfo.strStage_MaxNum);
			CLocalizeManager.LocalizeLabel( m_UITextFriendScore, "ID_PopupBoast_FriendLevel", sFriendScore );
			
			if( CMainSceneManager.Instance.m_MyKakaoInfo.TextureFriend == null )
			{
				m_RawImageMyPhoto.gameObject.SetActive( false );
				Show_Photo1( CMainSceneManager.Instance.m_MyKakaoInfo );
			}
			else{
				m_RawImageMyPhoto.texture = CMainSceneManager.Instance.m_MyKakaoInfo.TextureFriend;
			}
			
			if( CMainSceneManager.Instance.m_FriendKakaoInfo.TextureFriend == null )
			{
				m_RawImageFriendPhoto.gameObject.SetActive( false );			
				Show_Photo2( CMainSceneManager.Instance.m_FriendKakaoInfo );
			}
			else{
				m_RawImageFriendPhoto.texture = CMainSceneManager.Instance.m_FriendKakaoInfo.TextureFriend;
			}
			
			m_ObjReward.SetActive(false);
		}
		
		// These two labels and the slide-in run for every boast type, after the branch-specific
		// setup.
		CLocalizeManager.LocalizeLabel( m_UITextButton, "ID_PopupBoast_Button" );
		CLocalizeManager.LocalizeLabel( m_UITextDesc1, "ID_PopupBoast_Desc" );

		Move_LargeBoard( false );
	}

	//m_StageInfo 내용에서 이미지 URL 다운로드 받아서 처리합니다.
	public void Show_Photo1( CFileManger.mcd_StageInfoFriend Userinfo )
	{
		// The string form of StartCoroutine calls the method by name, with Userinfo as its single
		// argument.
		StartCoroutine( m_strCorMyPicture, Userinfo );
	}

	/// <summary>
	/// Waits for the download to finish. The photo is shown with the new texture only when the
	/// result is OK, the image is non-null and the RawImage still exists; every other outcome
	/// leaves it hidden.
	/// </summary>
	private IEnumerator CorMyPicture( CFileManger.mcd_StageInfoFriend Userinfo )
	{
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.GetIMGNoSaveFile( Userinfo.strProfile_URL, (img,emResult) => {
			
			switch( emResult )
			{
			case emWWWResult.emWWWResult_OK:
				if( (img != null) )
				{
					if( m_RawImageMyPhoto != null && m_RawImageMyPhoto.gameObject != null )
					{
						m_RawImageMyPhoto.gameObject.SetActive( true );
						m_RawImageMyPhoto.texture = img;
					}
					else{
						m_RawImageMyPhoto.gameObject.SetActive( false );
					}
				}
				else{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			case emWWWResult.emWWWResult_FailLoadTexture:
				{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			default:
				{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			}
			
		}));
	}

	public void Show_Photo2( CFileManger.mcd_StageInfoFriend Userinfo )
	{
		// Friend-side counterpart of Show_Photo1; it writes only to m_RawImageFriendPhoto.
		StartCoroutine( m_strCorFriendPicture, Userinfo );
	}

	private IEnumerator CorFriendPicture( CFileManger.mcd_StageInfoFriend Userinfo )
	{
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.GetIMGNoSaveFile( Userinfo.strProfile_URL, (img,emResult) => {
			
			switch( emResult )
			{
			case emWWWResult.emWWWResult_OK:
				if( (img != null) )
				{
					if( m_RawImageFriendPhoto != null && m_RawImageFriendPhoto.gameObject != null )
					{
						m_RawImageFriendPhoto.gameObject.SetActive( true );
						m_RawImageFriendPhoto.texture = img;
					}
					else{
						m_RawImageFriendPhoto.gameObject.SetActive( false );	
					}
				}
				else{
					m_RawImageFriendPhoto.gameObject.SetActive( false );	
				}
				break;
			case emWWWResult.emWWWResult_FailLoadTexture:
				{
					m_RawImageFriendPhoto.gameObject.SetActive( false );	
				}
				break;
			default:
				{
					m_RawImageFriendPhoto.gameObject.SetActive( false );
				}
				break;
			}
			
		}));
	}

	public void Show_Photo1( CFileManger.mcd_FacebookUserInfo Userinfo )
	{
		// This overload starts the enumerator directly rather than by name; its handling of the
		// download matches the stage-info version.
		StartCoroutine( CorMyPicture( Userinfo ) );
	}

	private IEnumerator CorMyPicture( CFileManger.mcd_FacebookUserInfo Userinfo )
	{
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.GetIMGNoSaveFile( Userinfo.strProfile_URL, (img,emResult) => {
			
			switch( emResult )
			{
			case emWWWResult.emWWWResult_OK:
				if( (img != null) )
				{
					if( m_RawImageMyPhoto != null && m_RawImageMyPhoto.gameObject != null )
					{
						m_RawImageMyPhoto.gameObject.SetActive( true );
						m_RawImageMyPhoto.texture = img;
					}
					else{
						m_RawImageMyPhoto.gameObject.SetActive( false );
					}
				}
				else{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			case emWWWResult.emWWWResult_FailLoadTexture:
				{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			default:
				{
					m_RawImageMyPhoto.gameObject.SetActive( false );
				}
				break;
			}
			
		}));
	}

	public void Show_Photo2( CFileManger.mcd_FacebookUserInfo Userinfo )
	{
		// Friend-side counterpart for this info type; on any failed result the friend photo stays
		// hidden.
		StartCoroutine( CorFriendPicture( Userinfo ) );
	}

	private IEnumerator CorFriendPicture( CFileManger.mcd_FacebookUserInfo Userinfo )
	{
		yield return StartCoroutine( Singleton<CWWWManager>.Instance.GetIMGNoSaveFile( Userinfo.strProfile_URL, (img,emResult) => {
			
			switch( emResult )
			{
			case emWWWResult.emWWWResult_OK:
				if( (img != null) )
				{
					if( m_RawImageFriendPhoto != null && m_RawImageFriendPhoto.gameObject != null )
					{
						m_RawImageFriendPhoto.gameObject.SetActive( true );
						m_RawImageFriendPhoto.texture = img;
					}
					else{
						m_RawImageFriendPhoto.gameObject.SetActive( false );	
					}
				}
				else{
					m_RawImageFriendPhoto.gameObject.SetActive( false );	
				}
				break;
			case emWWWResult.emWWWResult_FailLoadTexture:
				{
					m_RawImageFriendPhoto.gameObject.SetActive( false );	
				}
				break;
			default:
				{
					m_RawImageFriendPhoto.gameObject.SetActive( false );
				}
				break;
			}
		}));
	}


	#region Handler
	/// <summary>
	/// Plays the close sound and starts the slide-out; the popup is destroyed only when that tween
	/// finishes.
	/// </summary>
	public void Click_ButtonClose()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
		Move_LargeBoard(true);
	}
	
	/// <summary>
	/// Both modes show the indicator, fill the message template and send a Kakao message to
	/// m_FriendKakaoInfo; they differ in the stage value, the score argument and the popup type
	/// passed.
	/// </summary>
	public void Click_ButtonBoast()
	{
		if( _EmBoastType == emRewardType.BoastScore )
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			CMainSceneManager.Instance.Show_Indicator( true, false );
			int MyNextStage = CFileManger.mcd_userInfo.iStage_current - 1; //Myprofile에서 Boast 들어오게 된다면서 Next Stage가 나옴 1빼고 넣어줌.
			// Example: an iStage_current of 5 sends "4", while 1 or 0 gives 0 or less and is
			// raised to 1.
			if( MyNextStage < 1 )
			{
				MyNextStage = 1;	
			}
			CLoginGlobal.Instance.Set_Template( MyNextStage.ToString(), CMainSceneManager.Instance.m_MyStageInfo.fScore.ToString("###,##0"), "0" );
			StartCoroutine( CLoginWrapper.Instance.SendMessageForKakao( CMainSceneManager.Instance.m_FriendKakaoInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastScore, false, false ) );
		}
		else if( _EmBoastType == emRewardType.BoastLevel )
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
			CMainSceneManager.Instance.Show_Indicator( true, false );
			// Example: an iStage_MaxNum of 10 sends "9"; level mode passes "0" for the score
			// field.
			int MyNextStage = CMainSceneManager.Instance.m_MyKakaoInfo.iStage_MaxNum-1;
			CLoginGlobal.Instance.Set_Template( MyNextStage.ToString()+string.Empty, "0", "0" );
			StartCoroutine( CLoginWrapper.Instance.SendMessageForKakao( CMainSceneManager.Instance.m_FriendKakaoInfo, "친구를 초대합니다.", Map_Define.emPopupFriendType.emPopupFriendType_BoastLevel, false, false ) );
		}
	}
	#endregion

	#region Animation
	/// <summary>
	/// Called by name from the close tween's EventDelegate, so renaming it breaks the close without
	/// any compile error.
	/// </summary>
	private void Destroy_Popup()
	{
		CMainSceneManager.Instance.Destroy_PopupBoast( _EmBoastType, _bShowReady );
	}

	/// <summary>
	/// Target of the open tween's finish delegate; it only starts the effect coroutine.
	/// </summary>
	private void Start_Effect()
	{
		StartCoroutine( CorStart_Effect() );
	}
	
	/// <summary>
	/// Plays "effect" once on skeletons 0 to 2 with the Gift sound, then after 0.5 s of scaled time
	/// on skeletons 3 and 4, so m_SkeEffect needs at least five entries.
	/// </summary>
	private IEnumerator CorStart_Effect()
	{
		m_SkeEffect[0].state.SetAnimation(0, "effect", false );
		m_SkeEffect[1].state.SetAnimation(0, "effect", false );
		m_SkeEffect[2].state.SetAnimation(0, "effect", false );
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Gift);		

		yield return new WaitForSeconds( 0.5f );
		m_SkeEffect[3].state.SetAnimation(0, "effect", false );
		m_SkeEffect[4].state.SetAnimation(0, "effect", false );
	}
	
	/// <summary>
	/// Moves my board up from y=-100 to 100 and the friend board down from 100 to -100, each over
	/// one second; only my board's finish triggers Start_Effect.
	/// </summary>
	private void Start_Ani()
	{
		TweenPosition Myani = null;
		// An existing TweenPosition is reused, so repeated calls do not add extra components to
		// the board.
		if( m_ObjMyBoard.GetComponent<TweenPosition>() == null )
		{
			Myani = m_ObjMyBoard.AddComponent<TweenPosition>();
		}
		else{
			Myani = m_ObjMyBoard.GetComponent<TweenPosition>();
		}

		// Resets the tween before its values are set, so each call restarts from the beginning of
		// the curve.
		Myani.ResetToBeginning();
		Myani.from = new Vector3(15f, -100f, 0f);
		Myani.to = new Vector3(15f, 100f, 0f);
		Myani.duration = 1f;
		Myani.ignoreTimeScale = false;
		// The curve factor rises to 1.05 at 70% of the duration, just past the target, then
		// settles back to 1 at the end.
		Myani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0,0), new Keyframe(0.7f, 1.05f, 0,0), new Keyframe(1f, 1f, 0,0)} );
		
		EventDelegate ed = new EventDelegate();
		// The delegate finds Start_Effect by its method-name string on this component.
		ed.Set(this.gameObject.GetComponent<CPopupBoast>(), "Start_Effect");
		Myani.SetOnFinished(ed);
		
		Myani.Play();
		
		TweenPosition Frinedani= null;
		if( m_ObjFriendBoard.GetComponent<TweenPosition>() == null )
		{
			Frinedani = m_ObjFriendBoard.AddComponent<TweenPosition>();
		}
		else{
			Frinedani = m_ObjFriendBoard.GetComponent<TweenPosition>();
		}
		Frinedani.ResetToBeginning();
		Frinedani.from = new Vector3(15f, 100f, 0f);
		Frinedani.to = new Vector3(15f, -100f, 0f);
		Frinedani.duration = 1f;
		Frinedani.ignoreTimeScale = false;
		Frinedani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0,0), new Keyframe(0.7f, 1.05f, 0,0), new Keyframe(1f, 1f, 0,0)} );
		Frinedani.Play();
	}

	public void Move_LargeBoard( bool isClose )
	{
		if( isClose == false )
		{
			// Centers the popup root; from here on only the main board moves.
			transform.localPosition = Vector3.zero;

			TweenPosition ani = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				ani = _objMainBoard.AddComponent<TweenPosition>();
			}
			else{
				ani = _objMainBoard.GetComponent<TweenPosition>();
			}
			ani.ResetToBeginning();
			// Factor 0 puts the board at x=-1500 and factor 1 puts it at x=0.
			ani.from = new Vector3(-1500f, 0f, 0f);
			ani.to = new Vector3(0, 0, 0);
			ani.duration = 0.5f;
			ani.ignoreTimeScale = false;
			ani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0,0), new Keyframe(0.7f, 1.05f, 0,0), new Keyframe(1f, 1f, 0,0)} );
			
			EventDelegate ed = new EventDelegate();
			ed.Set(this.gameObject.GetComponent<CPopupBoast>(), "Start_Effect");
			ani.SetOnFinished(ed);
			
			ani.Play();
		}
		else
		{
			TweenPosition ani = null;
			if( _objMainBoard.GetComponent<TweenPosition>() == null )
			{
				ani = _objMainBoard.AddComponent<TweenPosition>();
			}
			else{
				ani = _objMainBoard.GetComponent<TweenPosition>();
			}
			ani.ResetToBeginning();
			ani.from = new Vector3(-1500f, 0f, 0f);
			ani.to = new Vector3(0, 0, 0);
			ani.duration = 0.5f;
			ani.ignoreTimeScale = false;
			// The close curve starts at 1 (board centered), overshoots to 1.05 at 30% of the time,
			// then drops to 0, ending with the board back at x=-1500.
			ani.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f, 0,0), new Keyframe(0.3f, 1.05f, 0,0), new Keyframe(1f, 0f, 0,0) });
			EventDelegate ed = new EventDelegate();
			ed.Set(this.gameObject.GetComponent<CPopupBoast>(), "Destroy_Popup");
			ani.SetOnFinished(ed);
			ani.Play();
			// The close sound plays as the slide-out starts, not when it ends.
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
		}
	}
	#endregion
}
