/*
 * Renders one mail entry as a reusable scroll-list cell. UpdateData reads the cell data and picks
 * the text and icon from the mail's item type and age. It then looks up the sender among played
 * Facebook friends and sets the action button label. About 0.1 seconds later it runs Show_Photo,
 * which hides the photo, applies a cached friend texture, or starts the FriendPicture download.
 * Click_Button sends a read confirmation using m_MailInfo, m_FriendInfo and m_bNoFriend as the
 * last UpdateData left them, and OnDisable cancels pending photo work.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class CMessageListItemManager : UIReuseScrollViewCell
{
	/// <summary>
	/// The icon's scale is set only in the gift-tab request branches, so every other item type
	/// keeps the scale applied by whichever mail this cell showed last.
	/// </summary>
	public PackerSpriteChanger	m_SpriteItem;
	public RawImage				m_TextureUserPhoto;
	public UGUI_CustomText		m_LabelShadowButtonText;
	public UGUI_CustomText		m_LabelMailName;
	public UGUI_CustomText		m_LabelMailText;
	public UGUI_CustomText		m_LabelMailTime;
	/// <summary>
	/// Loading indicator: switched on at the start of every UpdateData, and switched off only by
	/// Show_Photo or by FriendPicture when it finishes or times out.
	/// </summary>
	public GameObject			m_Loading;
	
	/// <summary>
	/// Assigned only when a played friend matches the sender's Facebook ID. UpdateData never clears
	/// it, so when m_bNoFriend is true it can still hold a friend found for an earlier mail.
	/// </summary>
	CFileManger.mcd_FacebookUserInfo	m_FriendInfo;
	CFileManger.mcd_Mail				m_MailInfo;
	Map_Define.emPopupFriendType		m_FriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;
	Map_Define.emMessageTab				m_MailTab = Map_Define.emMessageTab.emMessageTab_Gift;
	/// <summary>
	/// True means the sender was not resolved. It becomes false when the sender DB number is "0" or
	/// a matching friend is found, and it is passed on to SendMailShowToServer.
	/// </summary>
	bool								m_bNoFriend = true;
	
	// 버튼을 눌렀을때 메시지를 보낸다.
	public void	Click_Button( GameObject mObj )
	{
		// The sound plays before any check, so it is heard even when the click is then blocked by
		// the full-slot popup.
		CCommonSoundManager.instance.PlayOneShot( CCommonSoundManager.EFFECT_SOUND.Button_Close );
		
		// Item types 1000 to 1929, the same range that UpdateData gives the cat message icon, are
		// refused with a popup while costume slots are full, and nothing is sent.
		if( m_MailInfo.iItem_Type >= 1000 && m_MailInfo.iItem_Type < 1930 )
		{
			if( SingletonNotCreate<CFileManger>.Instance.IsFullCostumeSlot() == true )
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage( Map_Define.emMessagePopupType.emMessagePopupType_CostumeFullSlot, string.Empty, null );
				return;
			}
		}

		// 온라인 상태면 서버에 수신확인을 보낸다...
		if( MyInfo.Instance.isOnline )
		{
			// With Facebook login every mail is confirmed. Without it, only mails whose sender DB
			// number is "0" are confirmed, and offline nothing is sent.
			if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
			{
				StartCoroutine( SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer( m_MailInfo, m_FriendInfo, m_bNoFriend, false, true ));
			}
			else
			{
				string userDB = m_MailInfo.strSendUser_DBNum;
				if( userDB.Equals("0") )
				{
					StartCoroutine( SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer( m_MailInfo, m_FriendInfo, m_bNoFriend, false, true ));
				}
			}
		}
	}

	public override void UpdateData( IReuseCellData CellData )
	{
		// Any other cell data type is ignored, and the cell keeps showing its previous content.
		CMessageItemCellData cellData = CellData as CMessageItemCellData;
		
		if( cellData == null )
			return;

		m_bNoFriend = true;
		m_Loading.SetActive( true );
        m_TextureUserPhoto.gameObject.SetActive(true);
        // Clearing the material drops the previous mail's photo, and it lets Show_Photo tell that
        // a new material must be created.
        m_TextureUserPhoto.material = null;

		m_FriendType		= cellData.mPopupFriendType;
		m_MailTab			= cellData.mMessageTab;
		m_MailInfo			= cellData.mMailInfo;

		// Mail name, text, icon and time are set only for the MessageBox friend type; for any
		// other type those labels keep their earlier values.
		if( m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox )
		{
			CLocalizeManager.LocalizeLabel (m_LabelMailName, "ID_InviteListItem_MailName", m_MailInfo.strSendUser_Name );
						
			if( m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift )
			{
				// Only types 513 and 515 set the text and icon on this tab; any other type leaves
				// the previous text and sprite. The sprite is not reactivated here, so a sprite
				// hidden by an earlier update stays hidden.
				if( m_MailInfo.iItem_Type ==  513 ) // 하트 요청
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_AskingLife", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_AskingLife" ), m_MailInfo.strSendUser_Name ) );
					
					m_SpriteItem.SpriteName = "i_up_bar_heart";
					m_SpriteItem.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				}
				else if( m_MailInfo.iItem_Type ==  515 ) // 카드 요청
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_AskingHelp",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_AskingHelp" ), m_MailInfo.strSendUser_Name ) );
					
					m_SpriteItem.SpriteName = "i_key";
					m_SpriteItem.transform.localScale = new Vector3( 0.7f, 0.7f, 1.0f );
				}
				
				// The value is read as hours: below 24 the hours are shown, otherwise whole days
				// by integer division, e.g. 50 gives 2 days and 47 gives 1 day.
				int iHour = m_MailInfo.iItem_Time;
				
				if( iHour < 24 )
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailTime, "ID_InviteListItem_Hoursago", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_Hoursago" ), iHour ) );
				}
				else
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailTime, "ID_InviteListItem_Daysago", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_Daysago" ), iHour/24 ) );
				}
			}
			else
			{
				// Reactivated first because the final else hides the icon for unrecognised types,
				// and the cell may be reused for a recognised one.
				m_SpriteItem.gameObject.SetActive( true );
				
				if( m_MailInfo.iItem_Type == 501 ) // 루비 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveRuby",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveRuby" ), m_MailInfo.strSendUser_Name ) );

					m_SpriteItem.SpriteName = "i_ruby_01";
				}
				else if( m_MailInfo.iItem_Type == 502 ) // 골드 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveGold",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveGold" ), m_MailInfo.strSendUser_Name ) );

					m_SpriteItem.SpriteName = "i_gold_01";
				}
				else if( m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523 ) // 하트 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveLife",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveLife" ), m_MailInfo.strSendUser_Name ) );

					m_SpriteItem.SpriteName = "i_up_bar_heart";
				}
				else if( m_MailInfo.iItem_Type == 151 ) // 아이템 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveItem",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveItem" ), m_MailInfo.strSendUser_Name ) );

					m_SpriteItem.SpriteName = "i_game_item_2";
				}
				else if( m_MailInfo.iItem_Type == 152 ) // 아이템 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveItem",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveItem" ), m_MailInfo.strSendUser_Name ) );
					
					m_SpriteItem.SpriteName = "i_game_item_1";
				}
				else if( m_MailInfo.iItem_Type == 153 ) // 아이템 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveItem",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveItem" ), m_MailInfo.strSendUser_Name ) );
					
					m_SpriteItem.SpriteName = "i_game_item_0";
				}
				else if( m_MailInfo.iItem_Type == 154 ) // 아이템 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveItem",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveItem" ), m_MailInfo.strSendUser_Name ) );
					
					m_SpriteItem.SpriteName = "i_game_item_6";
				}
				else if( m_MailInfo.iItem_Type == 505 ) // 카드 주기
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_GaveKey",  string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_GaveKey" ), m_MailInfo.strSendUser_Name ) );

					m_SpriteItem.SpriteName = "i_key";
				}
				else if( m_MailInfo.iItem_Type >= 1000 && m_MailInfo.iItem_Type < 1930 ) // 방산물 주기
				{
					m_SpriteItem.SpriteName = "i_cat_message";
				}
				else
				{
					m_SpriteItem.gameObject.SetActive( false );
				}
				
				int iHour = m_MailInfo.iItem_Time;
				
				// This branch and the next produce the same label. A zero or negative value is
				// printed as given, e.g. -3 shows as -3 hours.
				if( iHour <= 0 )
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailTime, "ID_InviteListItem_Hoursago", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_Hoursago" ), iHour ) );
				}
				else if( iHour < 24 )
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailTime, "ID_InviteListItem_Hoursago", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_Hoursago" ), iHour ) );
				}
				else
				{
					CLocalizeManager.LocalizeLabel( m_LabelMailTime, "ID_InviteListItem_Daysago", string.Format( CLocalizeManager.GetLocalizeText ( "ID_InviteListItem_Daysago" ), iHour/24 ) );
				}
			}
		}
		
		string strSenderDB = m_MailInfo.strSendUser_DBNum;
		string strSenderFBID = m_MailInfo.strSend_FBID;

		// A sender DB number of "0" skips the friend lookup. The button reads Accept and the mail
		// text is replaced by strMessage, overriding any text chosen above.
		if( strSenderDB.Equals( "0" ) )
		{
			m_bNoFriend = false;
			CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );

			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_InviteListItem_MailText",  m_MailInfo.strMessage );
		}
		else if( MyInfo.Instance.isOnline )
		{
			if( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true )
			{
				// 친구정보를 찾는다.
				foreach( CFileManger.mcd_FacebookUserInfo FriendInfo in CFileManger.Instance.ListFacebookPlayedFriendInfo )
				{
					string strChannelID = FriendInfo.strChannel_ID;
					if( strChannelID.Equals( strSenderFBID ) == true )
					{
						m_FriendInfo	= FriendInfo;
						m_bNoFriend		= false;
						break;
					}
				}
				
				if( m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift )
				{
					// 받을 때
					if( m_MailInfo.iItem_Type ==  503 || m_MailInfo.iItem_Type ==  523 ) // 하트 요청 받은 것
					{
						if( m_bNoFriend == true )
						{
							CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );
						}
						else if( m_FriendInfo.iPossible_Heart == 1 ) // 답변하지 않은것
						{
							CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_AcceptSend" );
						}
						else
						{
							CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );
						}
					}
					else
					{
						CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );
					}
				}
				else
				{
					// 보낼 때
					CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Send" );
				}
			}
			else
			{
				// Without Facebook login both tabs use Accept. Offline with a nonzero DB number,
				// the button label is not set at all and keeps its previous text.
				if( m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift )
				{
					CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );
				}
				else
				{
					CLocalizeManager.LocalizeLabel( m_LabelShadowButtonText, "ID_InviteListItem_Accept" );
				}
			}
		}
		// Scheduled by method name. Every UpdateData adds another call, and CancelInvoke in
		// OnDisable drops any that have not run yet.
		Invoke( "Show_Photo", 0.1f );
	}
	
	void OnDisable()
	{
		// Stopping by name works only because FriendPicture is started with the string overload in
		// Show_Photo.
		StopCoroutine( "FriendPicture" );
		CancelInvoke();
	}
	/// <summary>
	/// Every path except the cached texture and the download ends with both the photo and the
	/// loading indicator hidden. The material is created once per cell and then reused for later
	/// cached textures.
	/// </summary>
	public void Show_Photo()
	{
		string	strSenderDB = m_MailInfo.strSendUser_DBNum;
		
		if( MyInfo.Instance.isOnline )
		{
			if( SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true )
			{
				// DB번호가 0이면
				if( strSenderDB.Equals( "0" ) )
				{
				    m_TextureUserPhoto.gameObject.SetActive( false );
					m_Loading.SetActive( false );
					return;
				}
				else if( m_bNoFriend == true )
				{
				    m_TextureUserPhoto.gameObject.SetActive( false );
					m_Loading.SetActive( false );
				}
				else if( m_FriendInfo.TextureFriend != null )
				{
					if( m_TextureUserPhoto.material == null )
					{
						m_TextureUserPhoto.material = new Material( Shader.Find( "Unlit/Transparent Colored" ) );
					}
				    m_TextureUserPhoto.material.mainTexture = m_FriendInfo.TextureFriend;
					m_Loading.SetActive( false );
				}
				else
				{
					// The loading indicator stays on here; FriendPicture turns it off when it
					// finishes.
					StartCoroutine( "FriendPicture" );
				}
			}
			else
			{
			    m_TextureUserPhoto.gameObject.SetActive( false );
				m_Loading.SetActive( false );
			}
		}		
		else
		{
		    m_TextureUserPhoto.gameObject.SetActive( false );
			m_Loading.SetActive( false );
		}
	}

	IEnumerator FriendPicture()
	{
		// When a file with this name already exists, nothing is loaded from it here; the coroutine
		// only turns off the loading indicator, and the photo keeps its current material.
		string savePath = MyInfo.Instance.pathForDocumentsFile( m_FriendInfo.strChannel_ID + ".jpg" );
		if( System.IO.File.Exists(savePath) == false )
		{
			string	urlPath	= m_FriendInfo.strProfile_URL;
			// Polled once per frame, accumulating Time.deltaTime. After more than 8 seconds the
			// photo and indicator are hidden and the coroutine stops.
			WWW		www		= new WWW( urlPath );
			float	fCurrectTime = 0.0f;
			
			while( www.isDone == false )	// 완료할때까지
			{
				fCurrectTime += Time.deltaTime;
				if( fCurrectTime > 8.0f )
				{
				    m_TextureUserPhoto.gameObject.SetActive( false );
					m_Loading.SetActive( false );
					yield break;
				}
				
				yield return null;
			}
			
			if( www.isDone == true )
			{
				if( www.error == null )
				{
					// LoadImageIntoTexture replaces the 50x50 contents and resizes the texture to
					// the image. The result is applied only to this cell and is not stored in
					// m_FriendInfo.
					Texture2D img = new Texture2D( 50, 50, TextureFormat.ARGB32, false );
				    www.LoadImageIntoTexture( img );
					
					m_TextureUserPhoto.material = new Material( Shader.Find( "Unlit/Transparent Colored" ) );
				    m_TextureUserPhoto.material.mainTexture = img;
				}
				else
				{
				    m_TextureUserPhoto.gameObject.SetActive( false );
				}
			}
			else
			{
			    m_TextureUserPhoto.gameObject.SetActive( false );
			}
		}
		
		m_Loading.SetActive( false );
	}

	/// <summary>
	/// Maps an integer reward type to the mail text; most named cases use their own localization
	/// key.
	/// </summary>
	void RenewalLocalizeReward( int rewardType )
	{
		// Cleared first, so a type that matches no case leaves the mail text empty.
		m_LabelMailText.mText = string.Empty;

		switch( (emRewardType)rewardType )
		{
		case emRewardType.Normal:
			m_LabelMailText.mText = string.Empty;
		break;
		case emRewardType.FacebookConnect:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardFacebookConnect" );
			break;
		case emRewardType.FriendAdd:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardFriendAdd" );
		break;
		case emRewardType.GoodReview:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardGoodReview" );
		break;
		case emRewardType.GoogleQuest:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardGoogleQuest" );
		break;
		case emRewardType.GoogleGift:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardGoogleGift" );
		break;
		case emRewardType.GetBadge:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardGetBadge" );
		break;
		case emRewardType.Get09Badge:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardGet09Badge" );
		break;
		case emRewardType.FriendFeed:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardFriendFeed" );
		break;
		case emRewardType.Failed:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardFailed" );
		break;
		case emRewardType.Daily:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardDaily" );
		break;
		case emRewardType.Video:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardVideo" );
		break;
		case emRewardType.FacebookShare:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardFacebookShare" );
		break;
		case emRewardType.Coupon:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardCoupon" );
		break;
		case emRewardType.Costume:
			CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardCostume" );
		break;
            case emRewardType.EventAlarm:
                CLocalizeManager.LocalizeLabel(m_LabelMailText, "ID_MessageListItem_RewardEventAlarm");
                break;
                case emRewardType.AchievementDaily:
				// Both achievement cases call a different overload, passing a fixed literal string
				// first and the label second.
				CLocalizeManager.LocalizeLabel("업적보상", m_LabelMailText);
			break;
		case emRewardType.AchievementAllDaily:
				CLocalizeManager.LocalizeLabel( "업적보상", m_LabelMailText );
			break;
		default:
			// Unnamed values from 11 to 99 get the generic event text; any other unmatched value
			// keeps the empty text set above.
			if(rewardType > 10 && rewardType < 100 )
				CLocalizeManager.LocalizeLabel( m_LabelMailText, "ID_MessageListItem_RewardEvent" );
			break;
		}

	}
}
