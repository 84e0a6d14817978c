/*
 * Drives one row of a friend list shown under one of three tabs, "List", "Invite" or "RequestKey".
 * Init_Item, run as a coroutine, or Reset_UserInfo binds the row to an index in the played or
 * unplayed friend list held by CFileManger, then sets the name, level, button color and button
 * label from the friend's state. While bound on the List tab, Update counts down the wait timer
 * each frame for states 1 and 11. When that timer reaches zero, GetEventTime moves the state to 2
 * or 12 and redraws the button. Click_SendButton opens the matching mail popup, and
 * DownLoadUserImage loads the profile picture from a local file or from its URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class KaKaoSocialItem : MonoBehaviour 
{
    /// <summary>
    /// Set alongside the button look in Init_Item and Reset_UserInfo. Blocked and waiting states
    /// get emBlock; the others get their matching action type.
    /// </summary>
    private emCommonPopupType _EmPopupType;

    private CFileManger.mcd_FacebookUserInfo m_Friend_Info = new CFileManger.mcd_FacebookUserInfo ();

    /// <summary>
    /// Cleared while a rebind is in progress, so Update does not run the countdown on a half-bound
    /// row.
    /// </summary>
    private bool _bInit = false;
    public UGUI_CustomText m_UITextButton;

    public UGUI_CustomText m_UITextName;
    
    public UGUI_CustomText m_UITextLevel;
    
    public PackerSpriteChanger m_PSCButton;
    
    public GameObject m_ObjBlock;
    public RectTransform pic;

    private GameObject m_ObjParent;

    /// <summary>
    /// Picks which list _nFriendIndex indexes: "List" uses the played-friend list, while "Invite"
    /// and "RequestKey" use the unplayed-friend list.
    /// </summary>
    private string _strTab = "List";
    
    private int _nFriendIndex = 0;


    void OnDestroy () 
    {
        // Stops a pending image download so it cannot write into pic after the row is gone.
        StopAllCoroutines ();
        m_UITextButton = null;
        m_UITextName = null;
        m_UITextLevel = null;
        m_PSCButton = null;
        m_ObjBlock = null;
        pic = null;
        m_ObjParent = null;
    }

    void Update()
    {
        if(_bInit)
        {
            // The countdown only runs on the List tab. States 1 and 11 are the ones GetEventTime
            // moves on when the timer reaches zero.
            if(_strTab.Equals("List") && m_Friend_Info != null)
            {
                if(m_Friend_Info.iFriend_State == 1 || m_Friend_Info.iFriend_State == 11)
                {
                    CheckFeedTime ();
                }
            }
        }
    }

    private void CheckFeedTime()
    {
        // The remaining time is kept on the friend info itself and shrinks by each frame's delta
        // until GetEventTime sees zero or less.
        m_Friend_Info.fFriend_StateTime -= Time.deltaTime;
        
        string strTime = GetEventTime(m_Friend_Info.fFriend_StateTime);

        if(m_Friend_Info.iFriend_State == 1 || m_Friend_Info.iFriend_State == 11)
        {
            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", strTime);
        }
    }

    /// <summary>
    /// Formats seconds as two-digit hours, minutes and seconds, truncating fractions. For example,
    /// 3725.4 gives nHour 1, nMin (3725.4 - 3600) / 60 = 2.09, so 2, and nSec 3725.4 % 60 = 5.4, so
    /// 5, producing "01:02:05". It also has a side effect on expiry, described below.
    /// </summary>
    public string GetEventTime (float nEndTime)
    {
        string strReturn = string.Empty;
        
        float nTime = nEndTime;
        
        // When time is up, the row also changes state. Because the bind paths call this while
        // drawing wait states, an already expired timer moves the state during binding, and Update
        // then stops counting for that row.
        if (nTime <= 0)
        {
            strReturn = "00:00:00";

            // Only states 1 and 11 move on, to 2 and 12. Any other state just gets "00:00:00" with
            // no change.
            if(m_Friend_Info.iFriend_State == 1)
            {
                m_Friend_Info.iFriend_State = 2;

                Change_Button(emFriendState.HEARTPOSSIBLE);
            }
            else if(m_Friend_Info.iFriend_State == 11)
            {
                m_Friend_Info.iFriend_State = 12;

                Change_Button(emFriendState.WAKEUPPOSSIBLE);
            }
        }
        else
        {
            int nHour = (int)(nTime / 3600f);
            int nMin = (int)((nTime - (nHour * 3600f)) / 60f);
            int nSec = (int)(nTime % 60f);
            
            strReturn = string.Format("{0:0#}", nHour) + ":"
                + string.Format("{0:0#}", nMin) + ":"
                    + string.Format("{0:0#}", nSec);
        }

        return strReturn;
    }

    /// <summary>
    /// Re-reads the same tab and index from the current CFileManger lists and redraws the row. It
    /// behaves like Init_Item but runs synchronously, and it may also start a picture download.
    /// </summary>
    public void Reset_UserInfo()
    {
        _bInit = false;

        if(_strTab.Equals("List"))
        {
            // The previous channel ID is kept so the picture is fetched again only when this index
            // now holds a different friend.
            string prev = m_Friend_Info.strChannel_ID;

            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[_nFriendIndex];

            m_UITextName.mText = m_Friend_Info.strNick_Name;

            //불필요한 로딩을 안하도록 바꿈
            if (!prev.Equals(m_Friend_Info.strChannel_ID))
            {
                StartCoroutine(DownLoadUserImage(_strTab, _nFriendIndex));
            }
        
            string str_MaxStage = CLocalizeManager.GetLocalizeText("ID_Welcome_LevelTitle1") + " : "
                + m_Friend_Info.iStage_MaxNum;
            
            str_MaxStage = string.Format(str_MaxStage, new object[0]);
            
            CLocalizeManager.LocalizeLabel(m_UITextLevel, "ID_Welcome_LevelTitle1", str_MaxStage);

        
            m_ObjBlock.SetActive(false);

            // The raw integer state is cast to the enum. A value matching none of the cases leaves
            // the button color and label as they were.
            switch((emFriendState)m_Friend_Info.iFriend_State)
            {
            case emFriendState.MESSAGEBLOCK:
                //메세지 차단
                _EmPopupType = emCommonPopupType.emBlock;
                m_ObjBlock.SetActive(true);
                
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");
                
                break;
                
            case emFriendState.HEARTWAIT:
                //하트 보낸 시간 대기
                _EmPopupType = emCommonPopupType.emBlock;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));
                
                break;
                
            case emFriendState.HEARTPOSSIBLE:
                //하트 보내기 가능
                _EmPopupType = emCommonPopupType.emSendHeart;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");
                break;
                
            case emFriendState.WAKEUPWAIT:
                //깨우기 보낸 시간 대기
                _EmPopupType = emCommonPopupType.emBlock;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));
                break;
                
            case emFriendState.WAKEUPPOSSIBLE:
                //깨우기 가능
                _EmPopupType = emCommonPopupType.emWakeup;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel("깨우기", m_UITextButton);
                break;
            }
        }
        else if(_strTab.Equals("Invite"))
        {
            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[_nFriendIndex];
            
            _EmPopupType = emCommonPopupType.emInviteFriend;

            m_UITextName.mText = m_Friend_Info.strNick_Name;
            // A blocked friend, or one whose invite flag is 1, gets a gray button. Otherwise no
            // color is set here. Click_SendButton applies matching checks before it acts.
            if (m_Friend_Info.strMessage_Blocked.Equals("1"))
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else if(m_Friend_Info.iPossible_RequestInvite == 1)
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }

            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupInviteFriend_Add");
        }
        else if(_strTab.Equals("RequestKey"))
        {
			// Like the List branch, this reloads the picture only when the channel ID at this
			// index has changed.
			string prev = m_Friend_Info.strChannel_ID;

			m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[_nFriendIndex];

            //불필요한 로딩을 안하도록 바꿈
            if (!prev.Equals(m_Friend_Info.strChannel_ID))
                StartCoroutine(DownLoadUserImage(_strTab, _nFriendIndex));
            
            _EmPopupType = emCommonPopupType.emInviteFriend;

            m_UITextName.mText = m_Friend_Info.strNick_Name;
            if (m_Friend_Info.strMessage_Blocked.Equals("1"))
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            
            CLocalizeManager.LocalizeLabel("열쇠요청", m_UITextButton);
        }

        _bInit = true;
    }

    /// <summary>
    /// Init_Item does not fetch the picture, so callers run this afterwards and can wait on it,
    /// using the tab and index already stored.
    /// </summary>
    public IEnumerator DownLoad_Pic()
    {
        yield return StartCoroutine(DownLoadUserImage(_strTab, _nFriendIndex));
    }

    /// <summary>
    /// Must be started as a coroutine; it binds the row and then yields once. mObjParent needs a
    /// Popup_KaKaoSocial component, because Click_SendButton uses it on the Invite and RequestKey
    /// tabs. The bind steps mirror those in Reset_UserInfo.
    /// </summary>
    public IEnumerator Init_Item(string tab, int mfriend_Count, GameObject mObjParent)
    {
        m_ObjParent = mObjParent;
        _nFriendIndex = mfriend_Count;
        _strTab = tab;

        _bInit = false;

        if(_strTab.Equals("List"))
        {
            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[_nFriendIndex];

            m_UITextName.mText = m_Friend_Info.strNick_Name;

            string str_MaxStage = CLocalizeManager.GetLocalizeText("ID_Welcome_LevelTitle1") + " : "
                + m_Friend_Info.iStage_MaxNum;

            str_MaxStage = string.Format(str_MaxStage, new object[0]);

            CLocalizeManager.LocalizeLabel(m_UITextLevel, "ID_Welcome_LevelTitle1", str_MaxStage);


            m_ObjBlock.SetActive(false);

            switch((emFriendState)m_Friend_Info.iFriend_State)
            {
            case emFriendState.MESSAGEBLOCK:
                //메세지 차단
                _EmPopupType = emCommonPopupType.emBlock;
                m_ObjBlock.SetActive(true);

                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");

                break;

            case emFriendState.HEARTWAIT:
                //하트 보낸 시간 대기
                _EmPopupType = emCommonPopupType.emBlock;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));

                break;

            case emFriendState.HEARTPOSSIBLE:
                //하트 보내기 가능
                _EmPopupType = emCommonPopupType.emSendHeart;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");
                break;

            case emFriendState.WAKEUPWAIT:
                //깨우기 보낸 시간 대기
                _EmPopupType = emCommonPopupType.emBlock;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));
                break;

            case emFriendState.WAKEUPPOSSIBLE:
                //깨우기 가능
                _EmPopupType = emCommonPopupType.emWakeup;
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
                CLocalizeManager.LocalizeLabel("깨우기", m_UITextButton);
                break;
            }
        }
        else if(_strTab.Equals("Invite"))
        {

            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[_nFriendIndex];

            _EmPopupType = emCommonPopupType.emInviteFriend;

            m_UITextName.mText = m_Friend_Info.strNick_Name;
            if (m_Friend_Info.strMessage_Blocked.Equals("1"))
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }
            else if(m_Friend_Info.iPossible_RequestInvite == 1)
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }

            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupInviteFriend_Add");
        }
        else if(_strTab.Equals("RequestKey"))
        {
			m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[_nFriendIndex];

            _EmPopupType = emCommonPopupType.emInviteFriend;

            m_UITextName.mText = m_Friend_Info.strNick_Name;
            if (m_Friend_Info.strMessage_Blocked.Equals("1"))
            {
                Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            }

            CLocalizeManager.LocalizeLabel("열쇠요청", m_UITextButton);
        }

        _bInit = true;
        yield return null;
    }

    /// <summary>
    /// Re-reads the unplayed entry at this index and redraws only the invite button. This lets the
    /// row reflect updated block or invite flags without a full rebind.
    /// </summary>
    public void Change_InviteButton()
    {
        m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[_nFriendIndex];
        if (m_Friend_Info.strMessage_Blocked.Equals("1"))
        {
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
        }
        else if(m_Friend_Info.iPossible_RequestInvite == 1)
        {
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
        }
        
        CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupInviteFriend_Add");
    }

    /// <summary>
    /// Redraws only the block marker, color and label for the given state. Unlike the bind paths,
    /// it does not update _EmPopupType.
    /// </summary>
    private void Change_Button(emFriendState mState)
    {
        m_ObjBlock.SetActive(false);

        switch(mState)
        {
        case emFriendState.MESSAGEBLOCK:
            m_ObjBlock.SetActive(true);
            
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");
            
            break;
            
        case emFriendState.HEARTWAIT:
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));
            
            break;
            
        case emFriendState.HEARTPOSSIBLE:
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.PINK, m_PSCButton, m_UITextButton);
            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupSendLives_SendLives");
            break;
            
        case emFriendState.WAKEUPWAIT:
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextButton);
            CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_PopupFriendFeed_RemainingTime", GetEventTime(m_Friend_Info.fFriend_StateTime));
            break;
            
        case emFriendState.WAKEUPPOSSIBLE:
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);
            CLocalizeManager.LocalizeLabel("깨우기", m_UITextButton);
            break;
        }
    }

    /// <summary>
    /// On the List tab, only states 2 and 12 (send heart or wake up) open a popup, so clicks during
    /// a wait or block do nothing.
    /// </summary>
    public void Click_SendButton()
    {
        if(m_Friend_Info == null) return;

        if(_strTab.Equals("List"))
        {
            if(m_Friend_Info.iFriend_State == 2)
            {
                //하트 보내기 가능
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShowMail(emMailType.SEND, 0, null, m_Friend_Info);
            }
            else if(m_Friend_Info.iFriend_State == 12)
            {
                //깨우기 가능
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShowMail(emMailType.WAKEUP, 0, null, m_Friend_Info);
            }
        }
        else if(_strTab.Equals("Invite"))
        {
            // The invite goes out only when strMessage_Blocked is exactly "0" and no invite has
            // been requested yet. Any other text in the block flag also prevents it.
            if ((m_Friend_Info.strMessage_Blocked.Equals("0")) &&
                (m_Friend_Info.iPossible_RequestInvite == 0) )
            {
                // The row's GameObject is recorded on the parent popup before the mail popup
                // opens.
                m_ObjParent.GetComponent<Popup_KaKaoSocial>().m_InviteObject = this.gameObject;

                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShowMail(emMailType.INVITE, 0, null, m_Friend_Info);
            }
        }
        else if(_strTab.Equals("RequestKey"))
        {
            // The RequestKey tab checks iPossible_RequestKey rather than the invite flag used
            // above.
            if ((m_Friend_Info.strMessage_Blocked.Equals("0")) &&
                (m_Friend_Info.iPossible_RequestKey == 0) )
            {
                m_ObjParent.GetComponent<Popup_KaKaoSocial>().m_InviteObject = this.gameObject;
                
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupShowMail(emMailType.REQUESTKEY, 0, null, m_Friend_Info);
            }
        }
    }

    /// <summary>
    /// The cache file name comes from the user key plus ".jpg". The List and Invite tabs re-read
    /// the entry for friend_Count; on RequestKey the currently bound info is used as is.
    /// </summary>
    private IEnumerator DownLoadUserImage(string tab, int friend_Count)
    {
        if(tab.Equals("List"))
        {
            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[friend_Count];
        }
        else if(tab.Equals("Invite"))
        {
            m_Friend_Info = SingletonNotCreate<CFileManger>.Instance.ListFacebookUnPlayedFriendInfo[friend_Count];
        }

        string savePath = Singleton<MyInfo>.Instance.pathForDocumentsFile (m_Friend_Info.strUser_Key + ".jpg");

        // A profile URL of "-1" means no picture, so nothing is loaded and pic keeps its current
        // texture.
        if (m_Friend_Info.strProfile_URL.Equals ("-1")) {
            yield break;
        }

        if (!System.IO.File.Exists (savePath)) {
            string urlPath = m_Friend_Info.strProfile_URL;

            WWW www = new WWW (urlPath);

            float fCurrectTime = 0.0f;
			
            while (!www.isDone)
            {
                fCurrectTime += Time.deltaTime;
				
                // The download is abandoned after more than 8 seconds of accumulated frame time,
                // which is about 480 frames at 60 fps, leaving the picture unchanged.
                if ( fCurrectTime > 8) {
                    yield break;
                }
                yield return 0;
            }//  while(!www.isDone)

            if (www.isDone) {
                if (www.error == null) {
                    // The 128x128 size is only a starting size; loading the downloaded image
                    // resizes the texture to the image's own dimensions.
                    Texture2D img = new Texture2D (128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture (img);

                    m_Friend_Info.TextureFriend = img;

                    pic.GetComponent<RawImage>().texture = m_Friend_Info.TextureFriend;
                }
            }
        }//if (!System.IO.File.Exists(savePath))
        else{
            WWW www = new WWW("file://" + savePath);
            
            yield return www;

            if (www.isDone) {
                if (www.error == null) {
                    // LoadImage decodes the JPEG bytes and resizes the texture to fit, so the
                    // starting size does not limit the picture.
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                        tex.LoadImage(www.bytes);

                    m_Friend_Info.TextureFriend = tex;

                    pic.GetComponent<RawImage>().texture = m_Friend_Info.TextureFriend;
                }
            }
        }
    }
}
