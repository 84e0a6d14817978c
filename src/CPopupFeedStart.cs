/*
 * Runs the feed-friend popup. It fills the shared friend list with Facebook friends and game
 * friends up to four, plus one losing card, and shows them on the cards. The player can exclude
 * friends, then shuffles and picks one card, which reveals a random list entry. Cards report
 * checks through CheckRemoveFriend into _listCheckIndex, and the single button's GameObject name
 * decides which action Click_Button runs. Init_Popup has to run first because it binds each card
 * to this parent. The list lives in CMainSceneManager and is built only when empty, so a reopened
 * popup reuses the same friends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CPopupFeedStart : MonoBehaviour
{
	enum emButtonMode
	{
		Start,
		Remove,
		Select
	}

	public GameObject 	m_objMainBoard;
	public GameObject 	m_objScaleBoard;
	public UILabel		m_labMsg;
	
	public UILabel		m_labNButton;
	public UILabelShadow	m_labTitle;

	public UIButton		m_butNButton;
	public UISprite		m_sprNLargeBoard;

	public GameObject	m_objCharacter;
	public GameObject	m_objCardSet;
	public GameObject	m_objButtonClose;
	public GameObject	m_objButton;
	public GameObject	m_objResultPanel;
	public GameObject	m_objBlack;

	public UILabel		m_labNFriendName;

	public CPopupFeedItem[]	m_cItem;

	private List<CFileManger.mcd_FacebookUserInfo> _listRequestPossibleFBUser = new List<CFileManger.mcd_FacebookUserInfo> ();

	/// <summary>
	/// Indices of checked cards: before the shuffle these are friends to exclude, after it the
	/// single card to pick.
	/// </summary>
	private List<int>	_listCheckIndex = new List<int>();

	/// <summary>
	/// Counts the game friends made so far; each one takes the next iDB_Num and nickname.
	/// </summary>
	private int	_nGameFriendIndex = 0;

	private bool _bFeedResult = false;
	private bool _bPlayResultAni = false;

	public bool m_bPlayResultAni
	{
		get
		{
			return _bPlayResultAni;
		}
	}

	[HideInInspector]
	public float m_fAniPlayTime = 0.1f;

	public int m_nListCount
	{
		get
		{
			return _listCheckIndex.Count;
		}
	}

	#region default
	ScreenOrientation emPreOrientation;

	void Update( )
	{
		// Redoes the layout whenever the device orientation changes.
		if( emPreOrientation != Screen.orientation )
		{
			emPreOrientation = Screen.orientation;
			
			ScreenSet();
		}
	}

	private void ButtonSet(emButtonMode emMode)
	{
		if( emMode == emButtonMode.Start )
		{
			// The button's name encodes the mode, and Click_Button matches on it.
			m_butNButton.name = "Button_Start";
			CLocalizeManager.LocalizeLabel( m_labNButton , "ID_PopupFeedStart_Start") ;
		}
		else if( emMode == emButtonMode.Remove )
		{
			m_butNButton.name = "Button_Remove";
			CLocalizeManager.LocalizeLabel( m_labNButton , "ID_PopupFeedStart_Exlude") ;
		}
		else if( emMode == emButtonMode.Select )
		{
			m_butNButton.name = "Button_Select";
			CLocalizeManager.LocalizeLabel( m_labNButton , "ID_PopupFeedStart_Select") ;
		}
	}

	private void Click_Button(GameObject mObj)
	{
		if ( mObj.name.Equals("Button_Start") )
		{
			m_butNButton.isEnabled = false;
			StartCoroutine( PlayShuffleAnimation() );
		}
		else if ( mObj.name.Equals("Button_Remove") )
		{
			RemoveFriend();
		}
		else if ( mObj.name.Equals("Button_Select") )
		{
			m_butNButton.isEnabled = false;
			// Only the first checked card is used; in result mode CPopupFeedItem allows just one
			// check.
			SelectFeedFriend( _listCheckIndex[0] );
		}
		else if ( mObj.name.Equals("Button_Close") )
		{
			Move_LargeBoard( true );
		}
	}
	#endregion

	private void ScreenSet()
	{
		if ( CUtil.GetOrientationType() == emOrientation.LandscapView )
		{
			m_objCharacter.SetActive( true );
			
			m_objScaleBoard.transform.localScale = new Vector3( 0.8f , 0.8f , 0.8f );
			m_sprNLargeBoard.SetDimensions( 940 , 550 );
			m_objCardSet.transform.localPosition = new Vector3( -250 , 30 , 0 );
			m_labMsg.transform.localPosition = new Vector3( 250 , -170 , 0 );
			m_objButtonClose.transform.localPosition = new Vector3(502.0f, 340.0f, 0);
			m_objButton.transform.localPosition = new Vector3(-245.0f, -175.0f, 0);
			m_labTitle.transform.localPosition = new Vector3(0, 270 + 2, 0);
		}
		else if ( CUtil.GetOrientationType() == emOrientation.PortraitView )
		{
			m_objCharacter.SetActive( false );
			
			m_objScaleBoard.transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f );
			m_sprNLargeBoard.SetDimensions( 550 , 850 );
			m_objCardSet.transform.localPosition = new Vector3( 0 , 55 , 0 );
			m_labMsg.transform.localPosition = new Vector3( 0 , -210 , 0 );
			m_objButtonClose.transform.localPosition = new Vector3(200.0f, 415.0f, 0);
			m_objButton.transform.localPosition = new Vector3(0.0f, -250.0f, 0);
			m_labTitle.transform.localPosition = new Vector3(0, 350, 0);
		}
	}

	public void Init_Popup()
	{
		m_objMainBoard.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		ScreenSet();
		_bFeedResult = false;
		_bPlayResultAni = false;

		for( int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			m_cItem[i].InitParent( this , i );
		}
	
		// Builds the shared list only when it is empty, so friends chosen earlier stay for this
		// popup.
		if( CMainSceneManager.Instance.m_listSelectFeedFriend.Count < 1 )
		{
			// FB 친구 리스트 가져오기.
			if( CFileManger.Instance.ListFacebookUnPlayedFriendInfo.Count > 0 ) 
			{
				foreach( CFileManger.mcd_FacebookUserInfo _FB_info in CFileManger.Instance.ListFacebookUnPlayedFriendInfo)
				{	
					// Keeps only friends whose iPossible_RequestInvite is 0.
					if( _FB_info.iPossible_RequestInvite == 0 )
					{
						_listRequestPossibleFBUser.Add(_FB_info);
					}
				}
			}
			
			if( CMainSceneManager.Instance.m_listSelectFeedFriend.Count < 1 )
			{
				
				if( _listRequestPossibleFBUser.Count > 4 ) // 4명보다 많은 경우 랜덤4명 추출
				{
					// With more than four candidates, four indices in 0..Count-1 are drawn from
					// Generator.
					Generator gen = new Generator(0, _listRequestPossibleFBUser.Count - 1);
					
					for( int i = 0 ; i < 4 ; i ++ )
					{
						int iIndex = gen.Generate();
						CMainSceneManager.Instance.m_listSelectFeedFriend.Add( _listRequestPossibleFBUser[ iIndex] );
					}
				}
				else
				{
					// With four or fewer, this list object itself becomes the shared list, so the
					// adds below also grow _listRequestPossibleFBUser.
					CMainSceneManager.Instance.m_listSelectFeedFriend = _listRequestPossibleFBUser;
				}
			}
	
			// 4명이 안되면 게임 친구로 채우기
			if (CMainSceneManager.Instance.m_listSelectFeedFriend.Count < 4) 
			{
				// Tops the list up to four with game friends, e.g. two Facebook friends leave two
				// game friends with iDB_Num 0 and 1.
				for( int i = CMainSceneManager.Instance.m_listSelectFeedFriend.Count ; i < 4 ; i ++)
				{
					CMainSceneManager.Instance.m_listSelectFeedFriend.Add( MakeGameFriendData( false ));
				}
			}

			// 패배 카드
			CMainSceneManager.Instance.m_listSelectFeedFriend.Add( MakeGameFriendData( true ));
		}
		
		// Card i shows entry i, so m_cItem needs at least as many cards as the list has entries; a
		// list built here always has five.
		for( int i = 0 ; i < CMainSceneManager.Instance.m_listSelectFeedFriend.Count ; i ++ )
		{
			LoadImage( i , i );
		}

		CLocalizeManager.LocalizeLabel( m_labMsg , "ID_PopupFeedStart_RemoveFriend" );
		
		ButtonSet( emButtonMode.Start );

		Move_LargeBoard( false );
	}

	public void Move_LargeBoard(bool isClose)
	{
		if( isClose == false )
		{
			transform.localPosition = Vector3.zero;
			
			// Opens with a 0.6 s bounce from the 0.6 scale set in Init_Popup up to full size.
			TweenScale cTween = TweenScale.Begin( m_objMainBoard , 0.6f , new Vector3 ( 1 , 1 , 1 ) );
			cTween.method = UITweener.Method.BounceIn;
			
		}
		else
		{
			TweenScale cTween = TweenScale.Begin( m_objMainBoard , 0.1f , new Vector3 ( 0.6f , 0.6f , 0.6f ) );
			cTween.method = UITweener.Method.Linear;
			
			EventDelegate cEvent = new EventDelegate();
			cEvent.Set( this , "Destroy_Popup" );
			// TweenScale.Begin put the tween on m_objMainBoard, so GetComponent fetches it to run
			// Destroy_Popup when the shrink ends.
			m_objMainBoard.GetComponent<TweenScale>().SetOnFinished( cEvent );
			
			// 팝업창 나가는 사운드 재생
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.PopupUp_Close );
		}
	}

	void OnDestroy()
	{
		m_objMainBoard = null;
		m_objScaleBoard = null;
		m_labMsg = null;
		m_labNButton = null;
		m_labTitle = null;
		m_butNButton = null;
		m_sprNLargeBoard = null;
		m_objCharacter = null;
		m_objCardSet = null;
		m_objButtonClose = null;
		m_objButton = null;
		m_cItem = null; 

		_listCheckIndex = null;

		// Frees assets that are no longer referenced, such as friend photo textures.
		Resources.UnloadUnusedAssets ();
	}

	private void Destroy_Popup()
	{
	}

	

	private CFileManger.mcd_FacebookUserInfo MakeGameFriendData( bool bLose  )
	{
		CFileManger.mcd_FacebookUserInfo	cData = new CFileManger.mcd_FacebookUserInfo();
		// An empty key makes LoadImage treat the entry as a game friend or the losing card instead
		// of loading a Facebook photo.
		cData.strFBUser_Key = string.Empty;

		if( bLose )
		{
			cData.strNick_Name = CLocalizeManager.GetLocalizeText( "ID_PopupFeedStart_LosingTicket" );
			// -1 marks the losing card; LoadImage sends any negative iDB_Num to SetLose.
			cData.iDB_Num = -1;
		}
		else
		{
			switch( _nGameFriendIndex )
			{
			case 0:
				// Game friends 0 to 3 take their names from CHARACTERDATA entries 3, 5, 7 and 9;
				// any later one is named Friend.
				cData.strNick_Name = Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[3].Text;
				break;
			case 1:
				cData.strNick_Name = Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[5].Text;
				break;
			case 2:
				cData.strNick_Name = Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[7].Text;
				break;
			case 3:
				cData.strNick_Name = Singleton<CLocalizeManager>.Instance.CHARACTERDATA.dataArray[9].Text;
				break;
			default:
				cData.strNick_Name = "Friend";
				break;
					
			}

			// Post-increment: the first game friend gets 0, which also selects its sprite in
			// SetGameFriend.
			cData.iDB_Num = _nGameFriendIndex ++;

		}

		return cData;
	}

	private void LoadImage( int nCardIndex , int nListIndex)
	{
		// A Facebook key means a photo load; otherwise a non-negative iDB_Num is a game friend and
		// a negative one is the losing card.
		if ( CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].strFBUser_Key != string.Empty )
		{
			StartCoroutine( CorLoadImage( nCardIndex , nListIndex ) );
		}
		else if ( CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].iDB_Num >= 0  )
		{
			m_cItem[ nCardIndex ].SetGameFriend( CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].iDB_Num );
		}
		else
		{
			m_cItem[ nCardIndex ].SetLose();
		}
	}

	private IEnumerator CorLoadImage( int nCardIndex , int nListIndex )
	{

		string strSavePath = (Singleton<MyInfo>.Instance.pathForDocumentsFile(CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].strFBUser_Key + ".jpg"));

		// A texture cached on the list entry is shown straight away, with no file or network
		// access.
		if( CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].TextureFriend != null )
		{
			m_cItem[ nCardIndex ].SetTexture( nListIndex );
		}
		// 파일이 존재하지 않으면
		else if( !File.Exists(strSavePath) )
		{
			string strUrl = CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].strProfile_URL;
			// A URL of "-1" ends the load here without calling the card.
			if( strUrl.Equals("-1") )
				yield break;
				
			WWW www = new WWW(strUrl);

			float fCurrectTime = 0.0f;
			// Gives up once more than 8 seconds of frame time pass without the download finishing.
			while ( www.isDone == false )
			{
				fCurrectTime += Time.deltaTime;

				if( fCurrectTime > 8 )
				{
					m_cItem[ nCardIndex ].TextureLoadFailed();
					yield break;
				}

				yield return 0;		
			}
			
			if ( www.isDone && www.error == null )
			{
				// LoadImageIntoTexture replaces the 165x165 placeholder with the downloaded image
				// and its size.
				Texture2D texImg = new Texture2D( 165, 165, TextureFormat.RGB24, false );
				www.LoadImageIntoTexture( texImg );
				
				// Cached on the list entry, so later LoadImage calls for this friend skip the
				// download.
				CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].TextureFriend = texImg;
				m_cItem[ nCardIndex ].SetTexture( nListIndex );
				
				texImg=null;
			}
		}
		else
		{
			WWW www = new WWW("file://"+strSavePath);
			yield return www;

			if ( www.isDone )
			{
				// 다운로드 성공
				if( www.error == null )
				{
					Texture2D texImg = new Texture2D( 165, 165, TextureFormat.RGB24, false );
					texImg.LoadImage( www.bytes );
					
					CMainSceneManager.Instance.m_listSelectFeedFriend[ nListIndex ].TextureFriend = texImg;
					m_cItem[ nCardIndex ].SetTexture( nListIndex );
					texImg=null;
				}
					// 다운로드 실패
				else
				{
					m_cItem[ nCardIndex ].TextureLoadFailed();
					
				}
			}
		}
	}

	public void CheckRemoveFriend(bool bCheck , int nIndex)
	{
		if( bCheck == true )
		{
			_listCheckIndex.Add( nIndex );
		}
		else
		{
			_listCheckIndex.Remove( nIndex );
		}

		// The card's result flag picks the mode: after the shuffle the button stays Select and is
		// enabled only while a card is checked; before it, the button is Start with nothing
		// checked and Remove with any check.
		if( m_cItem[ nIndex ].m_bFeedResult == true )
		{
			ButtonSet( emButtonMode.Select );

			if( _listCheckIndex.Count < 1 )
			{
				m_butNButton.isEnabled = false;
			}
			else
			{
				m_butNButton.isEnabled = true;
			}
		}
		else
		{
			if( _listCheckIndex.Count < 1 )
			{
				ButtonSet( emButtonMode.Start );
			}
			else
			{
				ButtonSet( emButtonMode.Remove );
			}
		}
	}

	private void RemoveFriend()
	{
		for ( int i = 0 ; i < _listCheckIndex.Count ; i ++ )
		{
			int nIndex = _listCheckIndex[i];
			
			// Before the shuffle, card index and list index are the same, so each checked entry is
			// replaced in place by a new game friend and its card is redrawn.
			CMainSceneManager.Instance.m_listSelectFeedFriend[ nIndex ] = null;
			CMainSceneManager.Instance.m_listSelectFeedFriend[ nIndex ] = MakeGameFriendData( false );
			LoadImage( nIndex , nIndex );

		}
		
		// Clearing the checks returns the button to Start.
		_listCheckIndex.Clear();
		ButtonSet( emButtonMode.Start );
	}

	private IEnumerator PlayShuffleAnimation()
	{

		// Orientation tracking is turned off during the shuffle and turned back on in
		// EndShuffleAnimation.
		CAccelerometerManager.Instance.Change_Orientation( false );

		//// 모두 축소
		for(int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			// Cards shrink one after another, 0.15 s apart.
			m_cItem[i].GetComponent<Animation>().Play("FeedCardOff");
			yield return new WaitForSeconds( 0.15f );
		}
		yield return new WaitForSeconds( 0.3f );


		//// 중앙으로 모이기
		for(int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			// Each card starts its gather 0.1 s after the previous one, with a sound 0.08 s in.
			m_cItem[i].AniGoToCenter();
			yield return new WaitForSeconds( 0.08f );
			CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.FeedCardOpen );
			yield return new WaitForSeconds( 0.02f );
		}
		yield return new WaitForSeconds( 0.22f );

		//// 앤드로메다 성운으로..
		for(int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			// Cards fly up one by one, 0.1 s apart.
			m_cItem[i].AniGotoAndromeda();
			yield return new WaitForSeconds( 0.1f );
		}
		yield return new WaitForSeconds(0.2f);

		//원래 자리로
		for(int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			// Cards drop back to their slots one by one and land face down.
			m_cItem[i].AniGoToStart();
			yield return new WaitForSeconds( 0.1f );
		}
		yield return new WaitForSeconds(0.2f);

		EndShuffleAnimation ();
	}

	private void EndShuffleAnimation()
	{
		// OnOff
		m_butNButton.isEnabled = true;

		for( int i = 0 ; i < m_cItem.Length ; i ++ )
		{
			// Puts each card into result mode, so checking a card now selects it.
			m_cItem[i].TouchOn();
		}


		CLocalizeManager.LocalizeLabel( m_labMsg , "ID_PopupFeedStart_SearchFriend" );
		// The button stays disabled until a card is checked; CheckRemoveFriend enables it.
		m_butNButton.isEnabled = false;
		ButtonSet( emButtonMode.Select );


		// 현재 단말기의 방향을 체크하느냐 아니냐
		CAccelerometerManager.Instance.Change_Orientation( true );

	}

	private void SelectFeedFriend(int nIndex)
	{
		CAccelerometerManager.Instance.Change_Orientation( false );
		
		// The pick is random over the whole list, and the tapped card only decides where it is
		// shown: tapping card 2 may reveal entry 4, which is loaded onto card 2.
		int iRandomFeedFriend = UnityEngine.Random.Range( 0 , CMainSceneManager.Instance.m_listSelectFeedFriend.Count );
		LoadImage( nIndex ,  iRandomFeedFriend );

		// Stores the chosen list index in the main manager.
		CMainSceneManager.Instance.m_nSelectFeedFriend = iRandomFeedFriend;

		StartCoroutine( CorSelectFeedAni( nIndex , iRandomFeedFriend ) );
	}

	private IEnumerator CorSelectFeedAni(int nIndex , int nFriendNum)
	{
		_bPlayResultAni = true;
		m_objResultPanel.SetActive( true );
		Transform traItem = m_cItem[ nIndex ].transform;
		// Moves the chosen card under the result panel so it can be enlarged at the centre.
		traItem.parent = m_objResultPanel.transform;
		traItem.gameObject.SetActive( false );
		traItem.gameObject.SetActive( true );

		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.DailyBonus );

		// Fades the dark backdrop to alpha 0.7 over 0.55 s.
		TweenAlpha.Begin( m_objBlack , 0.55f , 0.7f );

		yield return new WaitForSeconds( 0.6f );
		TweenPosition.Begin( traItem.gameObject , 0.3f , Vector3.zero );
		TweenScale.Begin( traItem.gameObject , 0.3f , new Vector3(3,3,1) );
		traItem.GetComponent<Animation>().Play("FeedCardOpen");

		yield return new WaitForSeconds( 0.4f );
		// After growing to three times its size, the card bounces back to twice its size.
		TweenScale cTween = TweenScale.Begin( traItem.gameObject , 0.1f , new Vector3( 2 , 2 , 1 ) );
		cTween.method = UITweener.Method.BounceIn;
		
		// Waits for the FeedCardOpen animation to finish before showing the name.
		while( true )
		{
			if( traItem.GetComponent<Animation>().isPlaying == false )
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		PrintFriendName( nFriendNum );
	
		yield return new WaitForSeconds( 1.5f );

		// The popup records a result only while the player is online.
		if( Singleton<MyInfo>.Instance.isOnline )
		{
			_bFeedResult = true;
		}
		else
		{
			_bFeedResult = false;
		}
		
		Move_LargeBoard( true );
	}

	public void PrintFriendName(int nIndex)
	{
		m_labNFriendName.gameObject.SetActive( true );
		// Sets the raw nickname, then replaces it with the localized line that includes the name.
		m_labNFriendName.text = CMainSceneManager.Instance.m_listSelectFeedFriend[ nIndex ].strNick_Name;
		
		CLocalizeManager.LocalizeLabel( m_labNFriendName , "ID_PopupFeedStart_FriendName", CMainSceneManager.Instance.m_listSelectFeedFriend[ nIndex ].strNick_Name);
		
		CAccelerometerManager.Instance.Change_Orientation( true );
	}
}
