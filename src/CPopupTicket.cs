/*
 * Drives the popup that unlocks the next episode, either once all three friend slots are filled or
 * once the cooldown tracked by CTicketTimeManager reports the episode open. Init_Popup reads the
 * three saved friend slot strings and matches them against the played-friends list to fill photos
 * and nicknames, starting FriendPicture downloads for missing photos. It then picks a locked or
 * unlocked layout and slides the board in. While the popup lives, Update polls the timer and
 * switches to the unlocked layout once. Next runs SaveData, which records the opened episode, logs
 * it, uploads if online, clears the ticket state and slides out to Destroy_Popup2, while Close
 * saves the timer and slides out to Destroy_Popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class CPopupTicket : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
	public UGUI_CustomText m_UITextDescription;
    public UGUI_CustomText m_UITextButtonRequest;
    public UGUI_CustomText m_UITextButtonOpenNow;
    public UGUI_CustomText m_UITextButtonNext;
    public UGUI_CustomText m_UITextTimer;
    public UGUI_CustomText[] m_UITextName;

    /// <summary>
    /// The slot arrays from here down are read at indices 0, 1 and 2 for strTicketFriend1, 2 and 3,
    /// with no length check, so each needs at least three elements.
    /// </summary>
    public Text[] m_TextName;       //닉네임.

    public PackerSpriteChanger[] m_PSCPhotoFrame;
    public RawImage[] m_RawImagePhoto;

    public GameObject[] m_ObjHold;      //포옹.
    public GameObject[] m_ObjNonePhoto;         //비어있을때.
    public GameObject m_ObjLargeKey;        //큰열쇠.

    public GameObject m_ObjButtonRequest;
    public GameObject m_ObjButtonBuyOpen;

    public PackerSpriteChanger m_PSCButtonNext;

    /// <summary>
    /// Latch so the unlock switch in Update runs at most once per popup instance; nothing in this
    /// class clears it again.
    /// </summary>
    private bool m_bTicketOpen;

    /// <summary>
    /// These strings are method names. Show_Photo0..2 start FriendPicture0..2 through
    /// StartCoroutine(string, object), and OnDestroy stops them with the same strings, so renaming
    /// a FriendPicture method breaks both the start and the stop.
    /// </summary>
    private string m_sCorFriendPicture0 = "FriendPicture0";
    private string m_sCorFriendPicture1 = "FriendPicture1";
	private string m_sCorFriendPicture2 = "FriendPicture2";
    /// <summary>
    /// Episode index received by Init_Popup; its only use here is being forwarded to the ask-friend
    /// popup from Click_ButtonRequest.
    /// </summary>
    private int m_nEpisodeIndex;

    /// <summary>
    /// Gate for Click_ButtonNext. It is set true whenever the unlocked layout is shown, false in
    /// the locked layout, and false again the moment a save starts, so a second tap cannot start a
    /// second SaveData.
    /// </summary>
    private bool m_bTouchNext;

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

    // Use this for initialization
    void Start()
	{
		
	}

    // Update is called once per frame
    private void Update()
    {
        // Polled every frame. The latch keeps the layout writes below from repeating after the
        // timer reports the episode open. This route does not look at the friend slots; the
        // three-friend route sets the same layout from Init_Popup and Check_TicketFriend.
        if (Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen() && !m_bTicketOpen)
        {//시간이 끝났느닞 체크
            m_bTicketOpen = true;

            m_ObjLargeKey.SetActive(true);
            CLocalizeManager.LocalizeLabel(m_UITextTimer, "ID_PopupTicket_Time0", "00 : 00 : 00");
            string StrUpdate = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), "0" );
            CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTicket_Desc", StrUpdate );
            

            // Yellow marks the next button as usable and is always paired with m_bTouchNext true;
            // the gray variant goes with false.
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButtonNext, m_UITextButtonNext);

            m_ObjButtonBuyOpen.gameObject.SetActive(false);
            m_ObjButtonRequest.gameObject.SetActive(false);

            m_bTouchNext = true;
        }
    }

    void OnEnable()
    {
        // Each enable restarts the timer manager's check with argument 0; Update relies on that
        // manager for Get_EpisodeOpen.
        Singleton<CTicketTimeManager>.Instance.Start_CheckTime(0);
    }
    void OnDestroy()
    {
        // Stopping by name only reaches coroutines started through the string overload, which is
        // how Show_Photo0..2 start them.
        StopCoroutine(m_sCorFriendPicture0);
        StopCoroutine(m_sCorFriendPicture1);
		StopCoroutine(m_sCorFriendPicture2);

        m_UITextTitle = null;
        m_UITextDescription = null;
        m_UITextButtonRequest = null;
        m_UITextButtonOpenNow = null;
        m_UITextButtonNext = null;
        m_UITextTimer = null;
        m_UITextName = null;

        m_TextName = null;
        m_PSCPhotoFrame = null;
        m_RawImagePhoto = null;


        m_ObjHold = null;
        m_ObjNonePhoto = null;
        m_ObjLargeKey = null;
    }

    public void Click_ButtonClose()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

        // Timer state is saved before the slide-out; the popup object is destroyed only when the
        // close tween finishes and calls Destroy_Popup.
        Singleton<CTicketTimeManager>.Instance.saveTimerUserData();
        Move_LargeBoard(true);
    }

    public void Click_ButtonBuyOpen()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBuyEpisode();
    }

    public void Click_ButtonNext()
    {
        // While the flag is false (locked layout, or a save already running) the tap is ignored
        // entirely, sound included.
        if (m_bTouchNext)
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

            string StrFriend1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
            string StrFriend2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
            string StrFriend3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;

            // "-1" marks an empty slot. All three non-empty is the friend route, recorded as open
            // method 1 by SaveData(false).
            if ( (!StrFriend1.Equals("-1") && !StrFriend2.Equals("-1") && !StrFriend3.Equals("-1") ) )
            {//3친구 다 요청했을때.
                // Cleared before the coroutine starts, because SaveData yields on the upload and
                // extra taps during that wait would otherwise start another save.
                m_bTouchNext = false;
                StartCoroutine(SaveData(false));
            }
            else if (Singleton<CTicketTimeManager>.Instance.Get_EpisodeOpen())
            {
                m_bTouchNext = false;
                StartCoroutine(SaveData(true));
            }
        }
    }

    public void Click_ButtonRequest()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        
        // Without a Facebook login the tap does nothing beyond the click sound; Init_Popup also
        // hides this button in that case.
        if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAskFriend(m_nEpisodeIndex);
    }

    /// <summary>
    /// Invoked by name through the EventDelegate set in the close branch of Move_LargeBoard, so
    /// this name must stay equal to the string "Destroy_Popup" there.
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTicket();
    }

    /// <summary>
    /// Invoked by name from the tween callback in Move_LargeBoard2, reached only at the end of
    /// SaveData; the name must match the string there.
    /// </summary>
    private void Destroy_Popup2()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTicketandShowNewEpisode();
    }

    /// <summary>
    /// Exposes the timer label so code outside this class can write the countdown into it.
    /// </summary>
    public UGUI_CustomText Get_LabelTime()
    {
        return m_UITextTimer;
    }

    /// <summary>
    /// Exposes the description label for the same outside writers as Get_LabelTime.
    /// </summary>
    public UGUI_CustomText Get_LabelDesc()
    {
        return m_UITextDescription;
    }

    /// <summary>
    /// Refreshes slots and layout from the current friend slot strings. Unlike Init_Popup, it
    /// starts no downloads and clears no names. Its loop uses separate ifs, so a friend whose
    /// channel ID equals several slot values fills all of them. It also leaves the timer running
    /// when all three slots are filled.
    /// </summary>
    public void Check_TicketFriend()
    {
        string StrFriend1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
        string StrFriend2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
        string StrFriend3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;

        string StrSaveIndex1 = string.Empty;
        string StrSaveIndex2 = string.Empty;
        string StrSaveIndex3 = string.Empty;

        // Any value other than "-1" is kept as the channel ID to look up. The value "0" also puts
        // the slot into the placeholder look with the "bg_frame_me_1" frame.
        if (!StrFriend1.Equals("-1") )
        {
            StrSaveIndex1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
            if (StrFriend1.Equals("0"))
            {
                m_ObjNonePhoto[0].SetActive(true);
                m_ObjHold[0].SetActive(false);
                m_RawImagePhoto[0].gameObject.SetActive(false);
                m_PSCPhotoFrame[0].SetSprite("bg_frame_me_1");
            }
        }

        if (!StrFriend2.Equals("-1") )
        {
            StrSaveIndex2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
            if (StrFriend2.Equals("0"))
            {
                m_ObjNonePhoto[1].SetActive(true);
                m_ObjHold[1].SetActive(false);
                m_RawImagePhoto[1].gameObject.SetActive(false);
                m_PSCPhotoFrame[1].SetSprite("bg_frame_me_1");
            }
        }

        if(!StrFriend3.Equals("-1") )
        {
            StrSaveIndex3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;
            if (StrFriend3.Equals("0"))
            {
                m_ObjNonePhoto[2].SetActive(true);
                m_ObjHold[2].SetActive(false);
                m_RawImagePhoto[2].gameObject.SetActive(false);
                m_PSCPhotoFrame[2].SetSprite("bg_frame_me_1");
            }
        }
        


        // A matching friend gets a photo only if its texture is already loaded, while the nickname
        // is written for every match.
        foreach (CFileManger.mcd_FacebookUserInfo item in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
        {
            if (item.strChannel_ID.Equals(StrSaveIndex1))
            {//1번칸에 들어가야할 친구.
                
                if (item.TextureFriend != null)
                {
                    m_RawImagePhoto[0].gameObject.SetActive(true);
                    m_RawImagePhoto[0].texture = item.TextureFriend;
                }
                CLocalizeManager.LocalizeLabelNickName(m_TextName[0], "ID_PopupTicket_Time1", item.strNick_Name);
            }
            if (item.strChannel_ID.Equals(StrSaveIndex2))
            {//2번칸에 들어가야할 친구.

                if (item.TextureFriend != null)
                {
                    m_RawImagePhoto[1].gameObject.SetActive(true);
                    m_RawImagePhoto[1].texture = item.TextureFriend;
                }
                CLocalizeManager.LocalizeLabelNickName(m_TextName[1], "ID_PopupTicket_Time1", item.strNick_Name);
            }
            if (item.strChannel_ID.Equals(StrSaveIndex3))
            {//3번칸에 들어가야할 친구.

                if (item.TextureFriend != null)
                {
                    m_RawImagePhoto[2].gameObject.SetActive(true);
                    m_RawImagePhoto[2].texture = item.TextureFriend;
                }
                CLocalizeManager.LocalizeLabelNickName(m_TextName[2], "ID_PopupTicket_Time1", item.strNick_Name);
            }
        }

        // Same unlocked layout as Open_NewEpisodeButton and the branch in Update, reached here
        // when all three slots are filled.
        if (!StrFriend1.Equals("-1") && !StrFriend2.Equals("-1") && !StrFriend3.Equals("-1"))
        {//3친구 다 요청했을때.
            m_ObjLargeKey.SetActive(true);
            CLocalizeManager.LocalizeLabel(m_UITextTimer, "ID_PopupTicket_Time0", "00 : 00 : 00");
            string StrUpdate = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), "0");
            CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTicket_Desc", StrUpdate);

            m_bTouchNext = true;

            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButtonNext, m_UITextButtonNext);
            m_ObjButtonBuyOpen.gameObject.SetActive(false);
            m_ObjButtonRequest.gameObject.SetActive(false);
        }
        else
        {
            // Locked layout: next disabled and gray, buy and request buttons shown.
            m_bTouchNext = false;
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButtonNext, m_UITextButtonNext);
            m_ObjButtonBuyOpen.gameObject.SetActive(true);
            m_ObjButtonRequest.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Coroutine started by Click_ButtonNext. isTime true records the cooldown route (method 3) and
    /// false the friend route (method 1). The steps run in a fixed order: episode record, log
    /// record, optional upload, then reset of the ticket state. That order lets the log and the
    /// upload still see the friend slots before they are cleared.
    /// </summary>
    System.Collections.IEnumerator SaveData(bool isTime)
    {
        //time
        CFileManger.mcd_userInfo.lTicketTime = 0;

        // The same key and lTicketTime are written again after the reset below.
        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");
        // Loaded first so AddListEpData appends the new record to the data already on file.
        SingletonNotCreate<CFileManger>.Instance.LoadEpDataFile();
        CFileManger.mcd_EpData EpData = new CFileManger.mcd_EpData();
        // The episode number comes from the stage map entry at index iStage_max, so iStage_max
        // must be a valid index into listStageMapInfo.
        EpData.iNo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max].iEpisode_Number;      //에피소드 번호.
        EpData.iStatus = 1;        //에피소드 상태. 0 : 닫힘, 1 : 열림, 2 : 완료
        if (isTime)
            EpData.iMethod = 3;        //개방방법.  1 : 비주얼, 2 : 주사위, 3 : 쿨타임, 4 : 주사위타임이벤트, 5 : 친구완료한 주사위타임이벤트.
        else
            EpData.iMethod = 1;

        EpData.iRuby = 0;          //열쇠 열기에 사용한 루비수량.	
        EpData.strOpenTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");     //오픈한 시간.

        //신에피소드가 로드된 시점의 스테이지번호의 다음 번호(하드코딩).
        int nStage = CFileManger.mcd_userInfo.iStage_max;
        // For example, iStage_max 40 gives iMapNext 41.
        EpData.iMapNext = nStage + 1;

        SingletonNotCreate<CFileManger>.Instance.AddListEpData(EpData);

        // log -------------------------------

        SingletonNotCreate<CLogFileManager>.Instance.LoadOpenEpisodeInfoFile();

        // The log record copies time, method and ruby count from EpData, so the episode record and
        // the log agree.
        CLogFileManager.mcd_OpenEpisodeInfo OpenEpisodeInfo = new CLogFileManager.mcd_OpenEpisodeInfo();
        OpenEpisodeInfo.strNow_Time = EpData.strOpenTime;
        OpenEpisodeInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        OpenEpisodeInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        OpenEpisodeInfo.iOpenType = EpData.iMethod;
        OpenEpisodeInfo.iUseRuby = EpData.iRuby;
        // The timer manager's total seconds are truncated to int and read here, before
        // Pause_CheckTime and Init_Tickettime run further down.
        OpenEpisodeInfo.iCoolTime = (int)Singleton<CTicketTimeManager>.Instance.Get_TotalSec();
        OpenEpisodeInfo.strTicketFriend1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
        OpenEpisodeInfo.strTicketFriend2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
        OpenEpisodeInfo.strTicketFriend3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;

        SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Add(OpenEpisodeInfo);

        SingletonNotCreate<CLogFileManager>.Instance.SaveOpenEpisodeInfoFile();

        

        // Started without waiting, so the save continues while the log is being sent.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {//log1
            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenEpisodeAllInfo());
        }

        // The upload is awaited, so the slot reset and timer calls below run only after it
        // completes; offline, this step is skipped entirely.
        if (Singleton<MyInfo>.Instance.isOnline)
        {
            //덮어쓰기 하기전 저장.
            yield return StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoGameDataToServer(false));
        }

        
        // After the upload, the integer slot fields are set to -1 and the episode info file is
        // saved.
        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend1 = -1;
        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend2 = -1;
        SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend3 = -1;

        SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
        
        // The timer is paused and then initialised, and lTicketTime is zeroed a second time, after
        // the save.
        Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
        Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
        CFileManger.mcd_userInfo.lTicketTime = 0;

        CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");

        // The indicator is hidden before the slide-out; Destroy_Popup2 removes the popup when the
        // tween ends.
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false);


        Move_LargeBoard2();
    }

    

    /// <summary>
    /// Fills and shows the popup. The board is parked at x = -1500, the start point of the slide-in
    /// tween, so it never appears at rest before Move_LargeBoard(false) runs.
    /// </summary>
    public void Init_Popup(int nIndex)
    {
        m_nEpisodeIndex = nIndex;
        m_ObjLargeKey.SetActive(false);

        _objMainBoard.transform.localPosition = new Vector3(-1500f, 0, 0);

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupTicket_Title");
        CLocalizeManager.LocalizeLabel(m_UITextButtonOpenNow, "ID_PopupTicket_ButtonOpenNow");
        CLocalizeManager.LocalizeLabel(m_UITextButtonRequest, "ID_PopupTicket_ButtonRequest");
        CLocalizeManager.LocalizeLabel(m_UITextButtonNext, "ID_PopupTicket_ButtonNext");

        // The locked description is formatted with "18", while every unlocked layout formats it
        // with "0".
        string StrUpdate = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), "18" );
        CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTicket_Desc" ,StrUpdate );

        string StrFriend1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
        string StrFriend2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
        string StrFriend3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;

        string StrSaveIndex1 = string.Empty;
        string StrSaveIndex2 = string.Empty;
        string StrSaveIndex3 = string.Empty;
        int nFriendCount = 0;

        // Names are cleared so slots without a matching friend show no leftover text.
        m_TextName[0].text = string.Empty;
        m_TextName[1].text = string.Empty;
        m_TextName[2].text = string.Empty;

        // Same slot rule as in Check_TicketFriend; nFriendCount only counts the non-empty slots.
        if (!StrFriend1.Equals("-1"))
        {
            StrSaveIndex1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
            ++nFriendCount;

            if (StrFriend1.Equals("0"))
            {
                m_ObjNonePhoto[0].SetActive(true);
                m_ObjHold[0].SetActive(false);
                m_RawImagePhoto[0].gameObject.SetActive(false);
                m_PSCPhotoFrame[0].SetSprite("bg_frame_me_1");
            }
        }
        
        if (!StrFriend2.Equals("-1"))
        {
            StrSaveIndex2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
            ++nFriendCount;

            if (StrFriend2.Equals("0"))
            {
                m_ObjNonePhoto[1].SetActive(true);
                m_ObjHold[1].SetActive(false);
                m_RawImagePhoto[1].gameObject.SetActive(false);
                m_PSCPhotoFrame[1].SetSprite("bg_frame_me_1");
            }
        }

        if (!StrFriend3.Equals("-1"))
        {
            StrSaveIndex3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;
            ++nFriendCount;

            if (StrFriend3.Equals("0"))
            {
                m_ObjNonePhoto[2].SetActive(true);
                m_ObjHold[2].SetActive(false);
                m_RawImagePhoto[2].gameObject.SetActive(false);
                m_PSCPhotoFrame[2].SetSprite("bg_frame_me_1");
            }
        }

        

        // The else-if chain lets a friend fill at most one slot, the first match in order 1, 2, 3.
        // A cached texture is shown directly. Otherwise, a channel ID other than "0" or "-1"
        // starts a download for that slot, and anything else shows the placeholder.
        foreach (CFileManger.mcd_FacebookUserInfo item in SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo)
        {
            if (item.strChannel_ID.Equals(StrSaveIndex1))
            {//1번칸에 들어가야할 친구.
                
                if (item.TextureFriend != null)
                {
                    m_ObjNonePhoto[0].SetActive(false);
                    m_ObjHold[0].SetActive(false);
                    m_RawImagePhoto[0].gameObject.SetActive(true);
                    m_RawImagePhoto[0].texture = item.TextureFriend;
                }
                else if (!item.strChannel_ID.Equals("0") && !item.strChannel_ID.Equals("-1"))
                {//빈칸.
                    Show_Photo0(item);
                }
                else
                {
                    m_ObjNonePhoto[0].SetActive(true);
                    m_ObjHold[0].SetActive(false);
                    m_RawImagePhoto[0].gameObject.SetActive(false);
                }
                CLocalizeManager.LocalizeLabelNickName(m_TextName[0], "ID_PopupTicket_Time1", item.strNick_Name);
            }
            else if (item.strChannel_ID.Equals(StrSaveIndex2))
            {//2번칸에 들어가야할 친구. 
                
                if (item.TextureFriend != null)
                {
                    m_ObjNonePhoto[1].SetActive(false);
                    m_ObjHold[1].SetActive(false);
                    m_RawImagePhoto[1].gameObject.SetActive(true);
                    m_RawImagePhoto[1].texture = item.TextureFriend;
                }
                else if (!item.strChannel_ID.Equals("0") && !item.strChannel_ID.Equals("-1"))
                {//빈칸.
                    Show_Photo1(item);
                }
                else
                {
                    m_ObjNonePhoto[1].SetActive(true);
                    m_ObjHold[1].SetActive(false);
                    m_RawImagePhoto[1].gameObject.SetActive(false);
                }
                CLocalizeManager.LocalizeLabelNickName(m_TextName[1], "ID_PopupTicket_Time1", item.strNick_Name);
            }
            else if (item.strChannel_ID.Equals(StrSaveIndex3))
            {//3번칸에 들어가야할 친구.
                
                if (item.TextureFriend != null)
                {
                    m_ObjNonePhoto[2].SetActive(false);
                    m_ObjHold[2].SetActive(false);
                    m_RawImagePhoto[2].gameObject.SetActive(true);
                    m_RawImagePhoto[2].texture = item.TextureFriend;
                }
                else if (!item.strChannel_ID.Equals("0") && !item.strChannel_ID.Equals("-1"))
                {//빈칸.
                    Show_Photo2(item);
                }
                else
                {
                    m_ObjNonePhoto[2].SetActive(true);
                    m_ObjHold[2].SetActive(false);
                    m_RawImagePhoto[2].gameObject.SetActive(false);
                }
                
                CLocalizeManager.LocalizeLabelNickName(m_TextName[2], "ID_PopupTicket_Time1", item.strNick_Name);
            }
        }

        // Unlike the matching block in Check_TicketFriend, this one also pauses the timer manager
        // when all three slots are filled.
        if (!StrFriend1.Equals("-1") && !StrFriend2.Equals("-1") && !StrFriend3.Equals("-1"))
        {
            m_ObjLargeKey.SetActive(true);
            Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
            CLocalizeManager.LocalizeLabel(m_UITextTimer, "ID_PopupTicket_Time0", "00 : 00 : 00");
            string StrUpdate2 = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), "0");
            CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTicket_Desc", StrUpdate2);

            m_bTouchNext = true;

            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButtonNext, m_UITextButtonNext);
            m_ObjButtonBuyOpen.gameObject.SetActive(false);
            m_ObjButtonRequest.gameObject.SetActive(false);
        }
        else
        {
            m_bTouchNext = false;
            Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButtonNext, m_UITextButtonNext);
            m_ObjButtonBuyOpen.gameObject.SetActive(true);
            m_ObjButtonRequest.gameObject.SetActive(true);
        }

        // Runs after the layout block, which may have turned the request button on. Without a
        // Facebook login the request button is hidden and the buy button moves to (0, -145).
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            m_ObjButtonRequest.SetActive(false);
            m_ObjButtonBuyOpen.transform.localPosition = new Vector3(0f, -145f, 0f);
        }

        Move_LargeBoard(false);
    }

    /// <summary>
    /// Applies the same unlocked layout as Update but leaves m_bTicketOpen unset, so Update can
    /// still apply it once more when the timer reports open.
    /// </summary>
    public void Open_NewEpisodeButton()
    {
        m_ObjLargeKey.SetActive(true);
        CLocalizeManager.LocalizeLabel(m_UITextTimer, "ID_PopupTicket_Time0", "00 : 00 : 00");
        string StrUpdate = string.Format(CLocalizeManager.GetLocalizeText("ID_PopupTicket_Desc"), "0");
        CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupTicket_Desc", StrUpdate);

        m_bTouchNext = true;

        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButtonNext, m_UITextButtonNext);
        m_ObjButtonBuyOpen.gameObject.SetActive(false);
        m_ObjButtonRequest.gameObject.SetActive(false);
    }

    #region Asset_Texture

    /// <summary>
    /// Starts FriendPicture0 by name with the friend as its argument, so OnDestroy can stop it
    /// through m_sCorFriendPicture0.
    /// </summary>
    public void Show_Photo0(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        StartCoroutine(m_sCorFriendPicture0, Userinfo);
    }

    /// <summary>
    /// Loads a friend's profile image into slot 0. If the friend already has a texture, it shows
    /// the placeholder and stops without downloading; Init_Popup calls here only when TextureFriend
    /// is null. Otherwise it waits on CWWWManager.GetIMGNoSaveFile for strProfile_URL. The callback
    /// shows the image on success and the placeholder for the failure results.
    /// </summary>
    System.Collections.IEnumerator FriendPicture0(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        if (Userinfo.TextureFriend != null)
        {
            m_ObjNonePhoto[0].SetActive(true);
            m_ObjHold[0].SetActive(false);

            m_RawImagePhoto[0].gameObject.SetActive(false);
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGNoSaveFile(Userinfo.strProfile_URL, (Texture2D img, emWWWResult emResult) =>
        {
            if (emResult == emWWWResult.emWWWResult_OK)
            {
                // In slot 0, an OK result with a null image changes nothing, whereas slots 1 and 2
                // show the placeholder in that case.
                if (img != null)
                {
                    if (m_RawImagePhoto[0] != null && m_RawImagePhoto[0].gameObject != null)
                    {
                        m_ObjNonePhoto[0].SetActive(false);
                        m_ObjHold[0].SetActive(false);

                        m_RawImagePhoto[0].gameObject.SetActive(true);
                        m_RawImagePhoto[0].texture = img;
                    }
                    else
                    {
                        m_ObjNonePhoto[0].SetActive(true);
                        m_ObjHold[0].SetActive(false);

                        m_RawImagePhoto[0].gameObject.SetActive(false);
                    }
                }
            }
            else if (emResult == emWWWResult.emWWWResult_FailLoadTexture)
            {
                m_ObjNonePhoto[0].SetActive(true);
                m_ObjHold[0].SetActive(false);
                m_RawImagePhoto[0].gameObject.SetActive(false);
            }
            else
            {
                m_ObjNonePhoto[0].SetActive(true);
                m_ObjHold[0].SetActive(false);
                m_RawImagePhoto[0].gameObject.SetActive(false);
            }
        }));
    }

    /// <summary>
    /// Starts FriendPicture1 by name so OnDestroy can stop it through m_sCorFriendPicture1.
    /// </summary>
    public void Show_Photo1(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        StartCoroutine(m_sCorFriendPicture1, Userinfo);
    }

    /// <summary>
    /// Same flow as FriendPicture0 for slot 1, with an added else branch that shows the placeholder
    /// when an OK result carries no image.
    /// </summary>
    System.Collections.IEnumerator FriendPicture1(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        if (Userinfo.TextureFriend != null)
        {
            m_ObjNonePhoto[1].SetActive(true);
            m_ObjHold[1].SetActive(false);

            m_RawImagePhoto[1].gameObject.SetActive(false);
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGNoSaveFile(Userinfo.strProfile_URL, (Texture2D img, emWWWResult emResult) =>
        {
            if (emResult == emWWWResult.emWWWResult_OK)
            {
                if (img != null)
                {
                    if (m_RawImagePhoto[1] != null && m_RawImagePhoto[1].gameObject != null)
                    {
                        m_ObjNonePhoto[1].SetActive(false);
                        m_ObjHold[1].SetActive(false);

                        m_RawImagePhoto[1].gameObject.SetActive(true);
                        m_RawImagePhoto[1].texture = img;
                    }
                    else
                    {
                        m_ObjNonePhoto[1].SetActive(true);
                        m_ObjHold[1].SetActive(false);

                        m_RawImagePhoto[1].gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_ObjNonePhoto[1].SetActive(true);
                    m_ObjHold[1].SetActive(false);

                    m_RawImagePhoto[1].gameObject.SetActive(false);
                }
            }
            else if (emResult == emWWWResult.emWWWResult_FailLoadTexture)
            {
                m_ObjNonePhoto[1].SetActive(true);
                m_ObjHold[1].SetActive(false);
                m_RawImagePhoto[1].gameObject.SetActive(false);
            }
            else
            {
                m_ObjNonePhoto[1].SetActive(true);
                m_ObjHold[1].SetActive(false);
                m_RawImagePhoto[1].gameObject.SetActive(false);
            }
        }));
    }

    /// <summary>
    /// Starts FriendPicture2 by name so OnDestroy can stop it through m_sCorFriendPicture2.
    /// </summary>
    public void Show_Photo2(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        StartCoroutine(m_sCorFriendPicture2, Userinfo);
    }

    /// <summary>
    /// Same flow as FriendPicture1, for slot 2.
    /// </summary>
    System.Collections.IEnumerator FriendPicture2(CFileManger.mcd_FacebookUserInfo Userinfo)
    {
        if (Userinfo.TextureFriend != null)
        {
            m_ObjNonePhoto[2].SetActive(true);
            m_ObjHold[2].SetActive(false);

            m_RawImagePhoto[2].gameObject.SetActive(false);
            yield break;
        }

        yield return StartCoroutine(Singleton<CWWWManager>.Instance.GetIMGNoSaveFile(Userinfo.strProfile_URL, (Texture2D img, emWWWResult emResult) =>
        {
            if (emResult == emWWWResult.emWWWResult_OK)
            {
                if (img != null)
                {
                    if (m_RawImagePhoto[2] != null && m_RawImagePhoto[2].gameObject != null)
                    {
                        m_ObjNonePhoto[2].SetActive(false);
                        m_ObjHold[2].SetActive(false);

                        m_RawImagePhoto[2].gameObject.SetActive(true);
                        m_RawImagePhoto[2].texture = img;
                    }
                    else
                    {
                        m_ObjNonePhoto[2].SetActive(true);
                        m_ObjHold[2].SetActive(false);

                        m_RawImagePhoto[2].gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_ObjNonePhoto[2].SetActive(true);
                    m_ObjHold[2].SetActive(false);

                    m_RawImagePhoto[2].gameObject.SetActive(false);
                }
            }
            else if (emResult == emWWWResult.emWWWResult_FailLoadTexture)
            {
                m_ObjNonePhoto[2].SetActive(true);
                m_ObjHold[2].SetActive(false);
                m_RawImagePhoto[2].gameObject.SetActive(false);
            }
            else
            {
                m_ObjNonePhoto[2].SetActive(true);
                m_ObjHold[2].SetActive(false);
                m_RawImagePhoto[2].gameObject.SetActive(false);
            }
        }));
    }
    #endregion

    /// <summary>
    /// Slides the board in (isClose false) or out (isClose true), reusing one TweenPosition on
    /// _objMainBoard that is added on first use. Both directions tween from x = -1500 to 0 over 0.5
    /// s; only the curve differs, so the curve alone decides the direction. ResetToBeginning
    /// restarts the reused tween before the new settings are applied.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            // The popup root is placed at the origin; only the board moves.
            transform.localPosition = Vector3.zero;

            TweenPosition tween = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tween = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tween = _objMainBoard.GetComponent<TweenPosition>();
            }

            tween.ResetToBeginning();
            tween.from = new Vector3(-1500f, 0, 0);
            tween.to = new Vector3(0, 0f, 0);
            tween.duration = 0.5f;
            tween.ignoreTimeScale = false;
            // The curve runs from 0 to 1.05 at 70% and ends at 1. A value of 1.05 puts the board
            // at x = 75, so it overshoots its rest point before settling at 0.
            tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
            tween.Play();
        }
        else
        {
            TweenPosition tween = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tween = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tween = _objMainBoard.GetComponent<TweenPosition>();
            }

            tween.ResetToBeginning();
            tween.from = new Vector3(-1500f, 0, 0);
            tween.to = new Vector3(0, 0f, 0);
            tween.duration = 0.5f;
            tween.ignoreTimeScale = false;
            // Reversed curve, from 1 to 1.05 at 30% and down to 0. The board nudges right to x =
            // 75, then slides back to -1500 off screen.
            tween.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
            EventDelegate Callback = new EventDelegate();
            // The finish callback calls Destroy_Popup by name on this component, so the popup is
            // removed only once the board is off screen.
            Callback.Set(gameObject.GetComponent<CPopupTicket>(), "Destroy_Popup");
            tween.SetOnFinished(Callback);
            tween.Play();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Same slide-out as the close branch of Move_LargeBoard, but it ends by calling
    /// Destroy_Popup2, which also shows the new episode. Only SaveData uses it.
    /// </summary>
    public void Move_LargeBoard2()
    {
        TweenPosition tween = null;

        if (_objMainBoard.GetComponent<TweenPosition>() == null)
        {
            tween = _objMainBoard.AddComponent<TweenPosition>();
        }
        else
        {
            tween = _objMainBoard.GetComponent<TweenPosition>();
        }

        tween.ResetToBeginning();
        tween.from = new Vector3(-1500f, 0, 0);
        tween.to = new Vector3(0, 0f, 0);
        tween.duration = 0.5f;
        tween.ignoreTimeScale = false;
        tween.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f));
        EventDelegate Callback = new EventDelegate();
        Callback.Set(gameObject.GetComponent<CPopupTicket>(), "Destroy_Popup2");
        tween.SetOnFinished(Callback);
        tween.Play();

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
    }
}
