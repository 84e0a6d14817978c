/*
 * Drives one row of a ranking list that shows either friend rankings or game rankings, chosen by
 * m_EmListRankingType. SetData, the list's binding override, or Reset_UserInfo binds a
 * mcd_FacebookUserInfo record and redraws name, score, rank badge, league frame, the rank-change
 * arrow on the player's own row, and a send button styled from the record's iFriend_State. When
 * the bound channel changes, the bind also starts the DownLoadUserImage coroutine by name. In the
 * friend layout, Update counts fFriend_StateTime down through CheckFeedTime and GetEventTime; at
 * zero a waiting state flips to its possible state and Change_Button restyles the button. The
 * record carries shared timing state: nFriend_PauseTime is stamped when a row releases the record,
 * and SetData subtracts the elapsed time when the record is bound again.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance can be bound to several records in turn, since each bind checks the previously
/// bound record. For that reason every bind first resets the ranks, arrows, labels and heart icons
/// a previous record may have turned on, and only then sets them for the new one.
/// </summary>
public class CRankingListItem : EnhancedUI.ListItemBase
{
    public Text m_TextName;
    public UGUI_CustomText m_UITextLevel;
    public UGUI_CustomText m_UITextLevelText;
    public UGUI_CustomText m_UITextScore;
    public UGUI_CustomText m_UITextRanking;
    public UGUI_CustomText m_UITextChangeRanking;
    public UGUI_CustomText m_UITextButton;
    public UGUI_CustomText m_UITextTime;
    public PackerSpriteChanger m_PSCRanking;
    public PackerSpriteChanger m_PSCRankingArrow;
    public PackerSpriteChanger m_PSCButton;
    public PackerSpriteChanger m_PSCFrame1;
    public PackerSpriteChanger m_PSCFrame2;

    public PackerSpriteChanger m_PSCRankingNormalBackBoard;
    public PackerSpriteChanger m_PSCRankingBackBoard;
    public PackerSpriteChanger m_PSCRankingBackBoardFx;

    public RectTransform pic;

    /// <summary>
    /// Chooses between the friend layout, with stage text, countdowns and a message or wakeup
    /// button, and the game layout, with a heart button only. It is read on every bind, in Update
    /// and in the click handlers, and this class never assigns it.
    /// </summary>
    public emListRankingType m_EmListRankingType;
    /// <summary>
    /// The bound record, null until the first bind. The click handlers return early while it is
    /// null, but both bind methods dereference the new value straight away.
    /// </summary>
    public CFileManger.mcd_FacebookUserInfo data { get; private set; }

    public Button m_ButtonSend;

    public GameObject m_ObjHeartOff;
    public GameObject m_ObjHeartOn;
    public GameObject m_ObjHeartSend;
    public GameObject m_ObjHeartSendFinish;
    public GameObject m_ObjHeartSendNo;

    emCommonPopupType _EmPopupType;

    /// <summary>
    /// False while a bind is in progress and true once it finishes, so Update never advances a
    /// countdown for a record that is only half applied.
    /// </summary>
    bool _bInit = false;

    /// <summary>
    /// When the row goes away in the friend layout while logged in, stamps the record with the
    /// current time so a later SetData can subtract the time the countdown spent off screen.
    /// </summary>
    void OnDestroy()
    {
        if (emListRankingType.FRIEND == m_EmListRankingType)
        {
            if (data != null)
            {
                if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                {
                    // The literal state values 1 and 11 are compared here rather than enum
                    // members; both branches do the same thing.
                    if (data.iFriend_State == 1)
                    {
                        data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                    }
                    else if (data.iFriend_State == 11)
                    {
                        data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ticks only after a completed bind, only in the friend layout, and only for a bound record in
    /// one of the two waiting states while logged in. Other states and the game layout show no
    /// running timer.
    /// </summary>
    void Update()
    {
        if (_bInit)
        {
            if (emListRankingType.FRIEND == m_EmListRankingType)
            {
                if (data != null)
                {
                    if (data.iFriend_State == (int)emFriendState.HEARTWAIT || data.iFriend_State == (int)emFriendState.WAKEUPWAIT)
                    {
                        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
                        {
                            CheckFeedTime();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once per frame from Update. The countdown lives in the record itself, not in the row,
    /// so the remaining time stays with the record when the row is rebound to another one.
    /// </summary>
    void CheckFeedTime()
    {

        // Time.deltaTime is in seconds, so fFriend_StateTime counts seconds. It can dip below zero
        // for a frame, which GetEventTime treats as expiry.
        data.fFriend_StateTime -= Time.deltaTime;

        CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
    }

    /// <summary>
    /// Formats a remaining time in seconds for the timer label and, as a side effect, ends an
    /// expired wait. It relies on data being bound, because expiry changes the bound record's state
    /// and restyles the button.
    /// </summary>
    public string GetEventTime(float nEndTime)
    {

        string strEndtime = string.Empty;

        float nTime = nEndTime;

        // At zero or below, any state other than the two waits keeps the text 00:00:00. For the
        // two waits the text becomes empty, because the button now shows the new state.
        if (nTime <= 0)
        {
            strEndtime = "00:00:00";

            // The state is changed before Change_Button runs, so when that call reaches
            // GetEventTime again it takes the other case and does not loop. Clearing
            // nFriend_PauseTime to -1 stops a later SetData from subtracting off-screen time from
            // a finished wait.
            if (data.iFriend_State == (int)emFriendState.HEARTWAIT)
            {
                data.iFriend_State = (int)emFriendState.HEARTPOSSIBLE;
                data.nFriend_PauseTime = -1;
                Change_Button(emFriendState.HEARTPOSSIBLE);
                strEndtime = string.Empty;
            }
            else if (data.iFriend_State == (int)emFriendState.WAKEUPWAIT)
            {
                data.iFriend_State = (int)emFriendState.WAKEUPPOSSIBLE;
                data.nFriend_PauseTime = -1;
                Change_Button(emFriendState.WAKEUPPOSSIBLE);
                strEndtime = string.Empty;
            }
        }
        else
        {
            // Example for 3725.4 seconds: nHour is 1, and nMinute is (3725.4 - 3600) / 60 = 2.09,
            // truncated to 2. nSecond is 3725 % 60 = 5, and the result is 01:02 with the seconds
            // dropped. For 125.7 the result is 02:05, and for 42 it is just 42.
            float fHour = nTime / (60 * 60);
            int nHour = (int)fHour;

            float fMinute = (nTime - (nHour * 60 * 60)) / 60;
            int nMinute = (int)fMinute;
            // Seconds come from the truncated whole value, so with 0.5 seconds left the label
            // shows 00 until a later frame takes the time to zero or below.
            int nSecond = (int)nTime % 60;

            // Only the two largest units are shown: hours and minutes, else minutes and seconds,
            // else seconds alone. The 0# format pads to at least two digits, so 5 becomes 05 and
            // 125 stays 125.
            if (nHour > 0)
            {
                strEndtime = string.Format("{0:0#}", nHour) + ":" + string.Format("{0:0#}", nMinute);
            }
            else if (nMinute > 0)
            {
                strEndtime = string.Format("{0:0#}", nMinute) + ":" + string.Format("{0:0#}", nSecond);
            }
            else
            {
                strEndtime = string.Format("{0:0#}", nSecond);
            }

        }

        return strEndtime;

    }

    /// <summary>
    /// Restyles the send button after a countdown has changed the bound record's state, mirroring
    /// the friend-layout switch in the bind methods. A state with no case, such as HEARTBLOCK,
    /// leaves only what Init_ButtoStatus just cleared.
    /// </summary>
    void Change_Button(emFriendState mState)
    {
        // Clears both labels and hides all three send icons first, so only the icon for the new
        // state remains visible.
        Init_ButtoStatus();

        switch (mState)
        {
            case emFriendState.MESSAGEBLOCK:
                {

                    _EmPopupType = emCommonPopupType.emBlock;

                    m_UITextTime.mText = string.Empty;
                    m_UITextButton.mText = string.Empty;
                    m_PSCButton.SetSprite("b_gray");
                    m_ObjHeartSendNo.SetActive(true);
                }
                break;
            case emFriendState.HEARTWAIT:
                {

                    m_UITextButton.mText = string.Empty;

                    _EmPopupType = emCommonPopupType.emBlock;

                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                    // If the stored time is already zero or less, this GetEventTime call switches
                    // the record to HEARTPOSSIBLE and restyles the button from inside the label
                    // call.
                    CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                }
                break;
            case emFriendState.HEARTPOSSIBLE:
                {

                    m_UITextTime.mText = string.Empty;
                    m_UITextButton.mText = string.Empty;
                    _EmPopupType = emCommonPopupType.emSendHeart;
                    m_PSCButton.SetSprite("b_pink");
                    m_ObjHeartSend.SetActive(true);
                }
                break;
            case emFriendState.WAKEUPWAIT:
                {
                    m_UITextButton.mText = string.Empty;

                    _EmPopupType = emCommonPopupType.emBlock;

                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                    CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                }
                break;
            case emFriendState.WAKEUPPOSSIBLE:
                {

                    m_UITextTime.mText = string.Empty;
                    _EmPopupType = emCommonPopupType.emWakeup;

                    Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);

                    CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                }
                break;
        }
    }

    /// <summary>
    /// Button handler for the friend layout. Only a record in HEARTPOSSIBLE or WAKEUPPOSSIBLE
    /// triggers anything; waiting and blocked states are ignored with no feedback.
    /// </summary>
    public void Click_SendButton()
    {

        if (data == null)
        {
            return;
        }

        if (emListRankingType.FRIEND == m_EmListRankingType)
        {
            if (data.iFriend_State == (int)emFriendState.HEARTPOSSIBLE)
            {

                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

                // StartCoroutine runs the login wrapper's coroutine on this row, so it stops if
                // the row's GameObject is deactivated or destroyed first. This branch and the
                // wakeup branch pass the same popup type and differ only in the message text.
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(data, "하트를 보냅니다", Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));

            }
            else if (data.iFriend_State == (int)emFriendState.WAKEUPPOSSIBLE)
            {

                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

                SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(data, "친구를 깨웁니다.", Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));
            }
        }
    }

    /// <summary>
    /// Heart button for the game layout. It acts only for HEARTPOSSIBLE, and only while the scene
    /// manager's sent-heart count is below its maximum; otherwise a popup opens. Example: with a
    /// maximum of 5, four hearts sent lets the request go out, and five sent shows the popup.
    /// </summary>
    public void Click_SendHeartButton()
    {

        if (data == null)
        {
            return;
        }

        if (emListRankingType.GAME == m_EmListRankingType)
        {
            if (data.iFriend_State == (int)emFriendState.HEARTPOSSIBLE)
            {

                CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

                if (SingletonNotCreate<CMainSceneManager>.Instance.m_nMaxSendHeart > SingletonNotCreate<CMainSceneManager>.Instance.m_nNowSendHeart)
                {

                    SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

                    // Again the request runs as a coroutine on this row, after the busy indicator
                    // is shown.
                    StartCoroutine(Singleton<CDataManager>.Instance.SendHeartMessageToServer(data, emItemCode.Goods_Heart));

                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupDontSendHeart();
                }

            }
        }
    }

    /// <summary>
    /// Unlike the send handlers, this runs in both layouts and for the player's own row, asking the
    /// server for that record's ranking by channel ID.
    /// </summary>
    public void Click_ShowUserInfoButton()
    {

        if (data == null)
        {
            return;
        }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);

        StartCoroutine(Singleton<CDataManager>.Instance.SendEachRankingToServer(data.strChannel_ID));


    }

    /// <summary>
    /// Rebinds the row like SetData but without the pause-time bookkeeping: it neither stamps the
    /// outgoing record nor subtracts off-screen time from the incoming record's countdown. The rest
    /// of the body follows SetData step by step, so a layout change must be made in both methods.
    /// </summary>
    public void Reset_UserInfo(object objectData)
    {
        _bInit = false;

        // StopCoroutine with a string stops only coroutines started with the same string, which is
        // how DownLoadUserImage is started. A download still running for the previous record
        // therefore cannot put its picture on this one.
        StopCoroutine(_strCorDownLoadPhoto);

        base.SetData(objectData);

        // temp keeps the previous record's channel ID, or -1 when nothing was bound, so the photo
        // is reloaded only on a first bind or a change of channel.
        string temp = "-1";

        if (data != null)
        {
            temp = data.strChannel_ID;
        }

        // objectData must be a mcd_FacebookUserInfo, because the result of the as-cast is
        // dereferenced on the next line.
        data = objectData as CFileManger.mcd_FacebookUserInfo;

        CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, m_TextName);

        // Grouped formatting turns 1234567 into 1,234,567, using the current culture's separator,
        // before ToMoneyUnit is applied.
        string convertScoreToString = data.iStage_SumScore.ToString("###,##0").ToMoneyUnit();

        CLocalizeManager.LocalizeLabel(convertScoreToString, m_UITextScore);

        // The player's own channel ID marks the player's own row, which gets a rank-change arrow
        // instead of a send button.
        string myChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;

        // Rank visuals are cleared first because a row last bound to a top-three record may still
        // show its medal or arrow.
        m_UITextRanking.mText = string.Empty;

        if (m_PSCRanking != null)
        {
            m_PSCRanking.gameObject.SetActive(false);
        }

        m_UITextChangeRanking.mText = string.Empty;

        m_PSCRankingArrow.gameObject.SetActive(false);

        // Ranks 1 to 3 get a medal and a special backboard named by the rank; rank 2, for example,
        // uses i_rank_2, bg_rank_2 and fx_rank_2. The rank text stays empty in both layouts. Any
        // other rank, including 0, shows strRank_No as text on the normal backboard.
        if (data.iRank_No == 1 || data.iRank_No == 2 || data.iRank_No == 3)
        {

            if (emListRankingType.FRIEND == m_EmListRankingType)
            {
                m_UITextRanking.mText = string.Empty;
            }
            else
            {
                m_UITextRanking.mText = string.Empty;
            }


            if (m_PSCRanking != null)
            {
                m_PSCRanking.gameObject.SetActive(true);
                m_PSCRanking.SetSprite("i_rank_" + data.iRank_No);
                // SetNativeSize resizes the Image to the pixel size of the sprite that was just
                // set.
                m_PSCRanking.GetComponent<Image>().SetNativeSize();
            }

            m_PSCRankingNormalBackBoard.gameObject.SetActive(false);

            m_PSCRankingBackBoard.gameObject.SetActive(true);
            m_PSCRankingBackBoard.SetSprite("bg_rank_" + data.iRank_No);
            m_PSCRankingBackBoardFx.SetSprite("fx_rank_" + data.iRank_No);

        }
        else
        {
            if (m_PSCRanking != null)
            {
                m_PSCRanking.gameObject.SetActive(false);
            }

            CLocalizeManager.LocalizeLabel(data.strRank_No, m_UITextRanking);

            m_PSCRankingNormalBackBoard.gameObject.SetActive(true);
            m_PSCRankingBackBoard.gameObject.SetActive(false);
        }

        // Both frames put the league number into the sprite name, so league 3 uses frame_3.
        m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
        m_PSCFrame2.SetSprite("frame_" + data.nUser_League);

        // Clears labels and icons before the state switch, so icons left on by a previous record
        // are not shown next to the new ones.
        Init_ButtoStatus();

        if (emListRankingType.FRIEND == m_EmListRankingType)
        {

            // stage text.
            {
                // Only the friend layout writes the two level labels; the game layout does not set
                // them.
                string historyPlayStageNo = string.Empty + data.iStage_MaxNum;
                CLocalizeManager.LocalizeLabel(historyPlayStageNo, m_UITextLevel);
                CLocalizeManager.LocalizeLabel(m_UITextLevelText, "ID_RankingListItem_LevelText");
            }

            // 프로필사진
            {

                // A first bind, where temp is -1, or a new channel hides the picture and starts a
                // fresh download. Rebinding the same channel keeps the picture already shown.
                if (temp.Equals("-1"))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
                else if (!temp.Equals(data.strChannel_ID))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }

            // On the player's own row the send button is hidden and disabled. The arrow reads the
            // friend rank change from the player's own ranking info, not from the bound record.
            if (myChannelID.Equals(data.strChannel_ID))
            {

                m_PSCButton.gameObject.SetActive(false);

                m_ButtonSend.enabled = false;

                // Zero hides the arrow. A positive value shows i_arrow_1 with a red outline, moves
                // the label to y -25 and adds a plus sign, so 3 shows +3. A negative value shows
                // i_arrow_2 with a blue outline at y 25 and uses the stored string as is.
                if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No == 0)
                {
                    m_UITextChangeRanking.mText = string.Empty;
                    m_PSCRankingArrow.gameObject.SetActive(false);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No > 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_1");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)214, (byte)6, (byte)6, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, -25, 0);

                    CLocalizeManager.LocalizeLabel("+" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strFriendChangeRank_No, m_UITextChangeRanking);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No < 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_2");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)14, (byte)91, (byte)232, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, 25, 0);

                    CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strFriendChangeRank_No, m_UITextChangeRanking);
                }
            }
            else
            {

                m_PSCButton.gameObject.SetActive(true);
                m_ButtonSend.enabled = true;
            }

            // Each state sets the button style, the label and the popup type; both waiting states
            // draw the countdown from fFriend_StateTime. HEARTBLOCK has no case, so it gets only
            // the cleared button. The switch also runs on the player's own row, where the button
            // is hidden.
            switch ((emFriendState)data.iFriend_State)
            {
                case emFriendState.MESSAGEBLOCK:
                    {

                        _EmPopupType = emCommonPopupType.emBlock;

                        m_UITextTime.mText = string.Empty;
                        m_UITextButton.mText = string.Empty;
                        m_PSCButton.SetSprite("b_gray");
                        m_ObjHeartSendNo.SetActive(true);
                    }
                    break;
                case emFriendState.HEARTWAIT:
                    {

                        m_UITextButton.mText = string.Empty;

                        _EmPopupType = emCommonPopupType.emBlock;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                        CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    }
                    break;
                case emFriendState.HEARTPOSSIBLE:
                    {

                        m_UITextTime.mText = string.Empty;
                        m_UITextButton.mText = string.Empty;
                        _EmPopupType = emCommonPopupType.emSendHeart;
                        m_PSCButton.SetSprite("b_pink");
                        m_ObjHeartSend.SetActive(true);
                    }
                    break;
                case emFriendState.WAKEUPWAIT:
                    {
                        m_UITextButton.mText = string.Empty;

                        _EmPopupType = emCommonPopupType.emBlock;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                        CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    }
                    break;
                case emFriendState.WAKEUPPOSSIBLE:
                    {

                        m_UITextTime.mText = string.Empty;
                        _EmPopupType = emCommonPopupType.emWakeup;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);

                        CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                    }
                    break;
            }

        }
        else if (emListRankingType.GAME == m_EmListRankingType)
        {
            // 프로필사진
            {

                if (temp.Equals("-1"))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
                else if (!temp.Equals(data.strChannel_ID))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }

            // The player's own row is handled as in the friend layout, but reads the game
            // rank-change fields.
            if (myChannelID.Equals(data.strChannel_ID))
            {

                m_PSCButton.gameObject.SetActive(false);

                m_ButtonSend.enabled = false;

                if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No == 0)
                {
                    m_UITextChangeRanking.mText = string.Empty;
                    m_PSCRankingArrow.gameObject.SetActive(false);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No > 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_1");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)214, (byte)6, (byte)6, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, -25, 0);

                    CLocalizeManager.LocalizeLabel("+" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strGameChangeRank_No, m_UITextChangeRanking);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No < 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_2");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)14, (byte)91, (byte)232, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, 25, 0);

                    CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strGameChangeRank_No, m_UITextChangeRanking);
                }

            }
            else
            {

                m_PSCButton.gameObject.SetActive(true);

                m_ButtonSend.enabled = true;

                // The game layout only picks a sprite and an icon: pink with the send icon for
                // HEARTPOSSIBLE, gray with the no-send icon for MESSAGEBLOCK and HEARTBLOCK, and
                // gray with the finished icon for both waits and WAKEUPPOSSIBLE. It sets no popup
                // type and no countdown.
                switch ((emFriendState)data.iFriend_State)
                {
                    case emFriendState.MESSAGEBLOCK:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendNo.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTWAIT:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTPOSSIBLE:
                        {
                            m_PSCButton.SetSprite("b_pink");
                            m_ObjHeartSend.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTBLOCK:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendNo.SetActive(true);
                        }
                        break;
                    case emFriendState.WAKEUPWAIT:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                    case emFriendState.WAKEUPPOSSIBLE:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                }

            }
        }

        // Marks the bind complete so Update may tick. This comes before the login check, which
        // only hides the button.
        _bInit = true;

        // Without a login, the whole send button object is hidden, overriding the visibility
        // chosen above; with a login, nothing more happens here.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {

        }
        else
        {
            m_ButtonSend.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Passes the bound record straight to the scene manager's popup without a server request,
    /// unlike Click_ShowUserInfoButton.
    /// </summary>
    public void Show_InfoPopup()
    {

        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupUserInfo(data, false);

    }

    /// <summary>
    /// The download is started and stopped by this name, so renaming DownLoadUserImage means
    /// changing this string as well.
    /// </summary>
    string _strCorDownLoadPhoto = "DownLoadUserImage";
    /// <summary>
    /// Loads the bound record's profile picture into pic. It prefers a cached file named from the
    /// channel ID and an MD5 hash of the URL; on a miss it downloads the URL, caches the raw bytes
    /// and deletes older cached files for the same channel. Each failure path hides pic rather than
    /// leaving an older picture showing.
    /// </summary>
    IEnumerator DownLoadUserImage()
    {
        // A URL of -1 or an empty one means there is no picture.
        if (data.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(data.strProfile_URL))
        {
            pic.gameObject.SetActive(false);
            yield break;
        }

        string strDir = CPathManger.getBasePath() + "/";
        string TempsavePath = data.strProfile_URL;
        // The hash ties the cache file to the URL, so a new profile URL for the same channel
        // misses the cache and triggers a download.
        string savePath = CPathManger.getBasePath() + "/" + data.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath) + ".jpg";

        if (!File.Exists(savePath))
        {
            string urlPath = data.strProfile_URL;
            WWW www = new WWW(urlPath);

            float fCurrectTime = 0;
            // Each pass waits one frame and adds deltaTime. After 8 seconds the coroutine gives
            // up, leaving the picture hidden and nothing cached.
            while (!www.isDone)
            {
                fCurrectTime += Time.deltaTime;

                if (fCurrectTime > 8.0f)
                {
                    pic.gameObject.SetActive(false);
                    yield break;
                }
                yield return 0;
            }

            if (www.isDone)
            {
                if (www.error == null)
                {
                    // LoadImageIntoTexture replaces the texture's size and contents with the
                    // downloaded image, so 128 by 128 is only the starting size.
                    Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(img);
                    // Only an image that passes MyUtil.isErrorImage is saved and shown; otherwise
                    // nothing is cached and the picture stays hidden.
                    if (!MyUtil.isErrorImage(img))
                    {
                        try
                        {
                            // The downloaded bytes are written as received, not re-encoded from
                            // the texture. FileMode.Create truncates any file already at that
                            // path.
                            FileStream fs = new FileStream(savePath, FileMode.Create);
                            fs.Seek(0, SeekOrigin.Begin);
                            fs.Write(www.bytes, 0, www.bytes.Length);
                            fs.Close();

                            // Any other file in the cache directory whose name starts with this
                            // channel ID is deleted, which clears images cached under an earlier
                            // URL hash while the new file is kept.
                            DirectoryInfo di = new DirectoryInfo(strDir);
                            foreach (FileInfo file in di.GetFiles())
                            {
                                if (file.Name.StartsWith(data.strChannel_ID) && (strDir + file.Name) != savePath)
                                {
                                    File.Delete(strDir + file.Name);
                                }
                            }

                            pic.gameObject.SetActive(true);
                            pic.GetComponent<RawImage>().texture = img;
                        }
                        catch (Exception e)
                        {
                            // A failure while writing or cleaning the cache is logged and hides
                            // the picture, even though the texture itself loaded.
                            Debug.LogError("Exception : " + e);
                            pic.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        pic.gameObject.SetActive(false);
                    }
                    img = null;
                }
                else
                {
                    pic.gameObject.SetActive(false);
                }

            }
            else
            {
                pic.gameObject.SetActive(false);
            }
        }
        else
        {
            WWW www = new WWW("file://" + savePath);
            yield return www;

            if (www.isDone)
            {
                if (www.error == null)
                {
                    pic.gameObject.SetActive(true);
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);

                    tex.LoadImage(www.bytes);
                    pic.gameObject.SetActive(true);
                    pic.GetComponent<RawImage>().texture = tex;
                }
                else
                {
                    pic.gameObject.SetActive(false);
                }
            }
            else
            {
                pic.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the per-state parts of the button: the two labels when they are assigned, and the
    /// three send icons. m_ObjHeartOff and m_ObjHeartOn are left alone.
    /// </summary>
    void Init_ButtoStatus()
    {
        if (m_UITextTime != null)
            m_UITextTime.mText = string.Empty;

        if (m_UITextButton != null)
            m_UITextButton.mText = string.Empty;

        m_ObjHeartSendNo.SetActive(false);
        m_ObjHeartSendFinish.SetActive(false);
        m_ObjHeartSend.SetActive(false);
    }

    /// <summary>
    /// The list's binding entry point. It does the same layout work as Reset_UserInfo and adds
    /// countdown bookkeeping. The outgoing record is stamped with the current time. In the friend
    /// layout, a waiting incoming record then has the time since its own stamp subtracted from its
    /// countdown before display.
    /// </summary>
    public override void SetData(object objectData)
    {
        _bInit = false;

        StopCoroutine(_strCorDownLoadPhoto);

        base.SetData(objectData);

        string temp = "-1";

        if (data != null)
        {
            temp = data.strChannel_ID;

            // Stamping the record being released lets a later bind of that same record measure how
            // long it was off screen.
            data.nFriend_PauseTime = Singleton<MyInfo>.Instance.NgetNowTime();
        }


        data = objectData as CFileManger.mcd_FacebookUserInfo;

        // Read after the new record is assigned, so this is the incoming record's stamp; it is -1
        // once GetEventTime has ended that record's wait.
        int nLoginTime = data.nFriend_PauseTime;
        CLocalizeManager.LocalizeLabelNickName(data.strNick_Name, m_TextName);

        string convertScoreToString = data.iStage_SumScore.ToString("###,##0").ToMoneyUnit();

        CLocalizeManager.LocalizeLabel(convertScoreToString, m_UITextScore);

        string myChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;

        m_UITextRanking.mText = string.Empty;

        if (m_PSCRanking != null)
        {
            m_PSCRanking.gameObject.SetActive(false);
        }

        m_UITextChangeRanking.mText = string.Empty;

        m_PSCRankingArrow.gameObject.SetActive(false);

        if (data.iRank_No == 1 || data.iRank_No == 2 || data.iRank_No == 3)
        {
            if (emListRankingType.FRIEND == m_EmListRankingType)
            {
                m_UITextRanking.mText = string.Empty;
            }
            else
            {
                m_UITextRanking.mText = string.Empty;
            }

            if (m_PSCRanking != null)
            {
                m_PSCRanking.gameObject.SetActive(true);
                m_PSCRanking.SetSprite("i_rank_" + data.iRank_No);
                m_PSCRanking.GetComponent<Image>().SetNativeSize();
            }

            m_PSCRankingNormalBackBoard.gameObject.SetActive(false);

            m_PSCRankingBackBoard.gameObject.SetActive(true);
            m_PSCRankingBackBoard.SetSprite("bg_rank_" + data.iRank_No);
            m_PSCRankingBackBoardFx.SetSprite("fx_rank_" + data.iRank_No);

        }
        else
        {
            if (m_PSCRanking != null)
            {
                m_PSCRanking.gameObject.SetActive(false);
            }

            CLocalizeManager.LocalizeLabel(data.strRank_No, m_UITextRanking);

            m_PSCRankingNormalBackBoard.gameObject.SetActive(true);
            m_PSCRankingBackBoard.gameObject.SetActive(false);
        }

        m_PSCFrame1.SetSprite("frame_" + data.nUser_League);
        m_PSCFrame2.SetSprite("frame_" + data.nUser_League);

        Init_ButtoStatus();

        if (emListRankingType.FRIEND == m_EmListRankingType)
        {

            // stage text.
            {
                string historyPlayStageNo = string.Empty + data.iStage_MaxNum;
                CLocalizeManager.LocalizeLabel(historyPlayStageNo, m_UITextLevel);
                CLocalizeManager.LocalizeLabel(m_UITextLevelText, "ID_RankingListItem_LevelText");
            }

            // 프로필사진
            {

                if (temp.Equals("-1"))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
                else if (!temp.Equals(data.strChannel_ID))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }

            if (nLoginTime != -1)
            {

                // Example: stamped at 1000, bound again at 1060 with 300 left, the countdown
                // becomes 300 - 60 = 240. The stamp is not cleared here; the next release of this
                // record stamps it again.
                if (data.iFriend_State == (int)emFriendState.HEARTWAIT)
                {
                    // 현재 시간을 가지고 온다.
                    int nNowLocalTime = Singleton<MyInfo>.Instance.NgetNowTime();

                    // 하트쿨타임을 구함
                    int nHeartCoolTime = nNowLocalTime - nLoginTime;

                    // 전체시간에서 쿨타임 제외
                    data.fFriend_StateTime -= nHeartCoolTime;
                }
                else if (data.iFriend_State == (int)emFriendState.WAKEUPWAIT)
                {
                    // 현재 시간을 가지고 온다.
                    int nNowLocalTime = Singleton<MyInfo>.Instance.NgetNowTime();

                    // 깨우기 쿨타임을 구함
                    int nHeartCoolTime = nNowLocalTime - nLoginTime;

                    // 전체시간에서 쿨타임 제외
                    data.fFriend_StateTime -= nHeartCoolTime;
                }
            }

            if (myChannelID.Equals(data.strChannel_ID))
            {

                m_PSCButton.gameObject.SetActive(false);

                m_ButtonSend.enabled = false;

                if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No == 0)
                {
                    m_UITextChangeRanking.mText = string.Empty;
                    m_PSCRankingArrow.gameObject.SetActive(false);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No > 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_1");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)214, (byte)6, (byte)6, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, -25, 0);

                    CLocalizeManager.LocalizeLabel("+" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strFriendChangeRank_No, m_UITextChangeRanking);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iFriendChangeRank_No < 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_2");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)14, (byte)91, (byte)232, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, 25, 0);

                    CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strFriendChangeRank_No, m_UITextChangeRanking);
                }
            }
            else
            {

                m_PSCButton.gameObject.SetActive(true);

                m_ButtonSend.enabled = true;
            }

            // The same state switch as in Reset_UserInfo. A countdown pushed to zero or below by
            // the subtraction above expires inside GetEventTime during this switch.
            switch ((emFriendState)data.iFriend_State)
            {
                case emFriendState.MESSAGEBLOCK:
                    {

                        _EmPopupType = emCommonPopupType.emBlock;

                        m_UITextTime.mText = string.Empty;
                        m_UITextButton.mText = string.Empty;
                        m_PSCButton.SetSprite("b_gray");
                        m_ObjHeartSendNo.SetActive(true);
                    }
                    break;
                case emFriendState.HEARTWAIT:
                    {

                        m_UITextButton.mText = string.Empty;

                        _EmPopupType = emCommonPopupType.emBlock;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                        CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    }
                    break;
                case emFriendState.HEARTPOSSIBLE:
                    {

                        m_UITextTime.mText = string.Empty;
                        m_UITextButton.mText = string.Empty;
                        _EmPopupType = emCommonPopupType.emSendHeart;
                        m_PSCButton.SetSprite("b_pink");
                        m_ObjHeartSend.SetActive(true);
                    }
                    break;
                case emFriendState.WAKEUPWAIT:
                    {

                        m_UITextButton.mText = string.Empty;

                        _EmPopupType = emCommonPopupType.emBlock;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.GRAY, m_PSCButton, m_UITextTime);

                        CLocalizeManager.LocalizeLabel(m_UITextTime, "ID_PopupFriendFeed_RemainingTime", GetEventTime(data.fFriend_StateTime));
                    }
                    break;
                case emFriendState.WAKEUPPOSSIBLE:
                    {

                        m_UITextTime.mText = string.Empty;
                        _EmPopupType = emCommonPopupType.emWakeup;

                        Singleton<MyUtil>.Instance.Set_ButtonColor(emButtonColor.YELLOW, m_PSCButton, m_UITextButton);

                        CLocalizeManager.LocalizeLabel(m_UITextButton, "ID_KakaoSocialItem_Wakeup");
                    }
                    break;
            }

        }
        else if (emListRankingType.GAME == m_EmListRankingType)
        {
            // 프로필사진
            {

                if (temp.Equals("-1"))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
                else if (!temp.Equals(data.strChannel_ID))
                {
                    pic.gameObject.SetActive(false);

                    StartCoroutine(_strCorDownLoadPhoto);
                }
            }

            if (myChannelID.Equals(data.strChannel_ID))
            {

                m_PSCButton.gameObject.SetActive(false);

                m_ButtonSend.enabled = false;

                if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No == 0)
                {
                    m_UITextChangeRanking.mText = string.Empty;
                    m_PSCRankingArrow.gameObject.SetActive(false);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No > 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_1");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)214, (byte)6, (byte)6, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, -25, 0);

                    CLocalizeManager.LocalizeLabel("+" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strGameChangeRank_No, m_UITextChangeRanking);
                }
                else if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameChangeRank_No < 0)
                {
                    m_PSCRankingArrow.gameObject.SetActive(true);
                    m_PSCRankingArrow.SetSprite("i_arrow_2");

                    m_UITextChangeRanking.mOutlineColor = (Color32)(new Color32((byte)14, (byte)91, (byte)232, (byte)255));

                    m_UITextChangeRanking.transform.localPosition = new Vector3(0, 25, 0);

                    CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strGameChangeRank_No, m_UITextChangeRanking);
                }

            }
            else
            {

                m_PSCButton.gameObject.SetActive(true);

                m_ButtonSend.enabled = true;

                // The per-state choices match the game layout in Reset_UserInfo: sprite and icon
                // only, with no countdown.
                switch ((emFriendState)data.iFriend_State)
                {
                    case emFriendState.MESSAGEBLOCK:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendNo.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTWAIT:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTPOSSIBLE:
                        {
                            m_PSCButton.SetSprite("b_pink");
                            m_ObjHeartSend.SetActive(true);
                        }
                        break;
                    case emFriendState.HEARTBLOCK:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendNo.SetActive(true);
                        }
                        break;
                    case emFriendState.WAKEUPWAIT:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                    case emFriendState.WAKEUPPOSSIBLE:
                        {
                            m_PSCButton.SetSprite("b_gray");
                            m_ObjHeartSendFinish.SetActive(true);
                        }
                        break;
                }

            }
        }

        // As in Reset_UserInfo, the bind is marked complete before the login check.
        _bInit = true;

        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {

        }
        else
        {
            // Without a login, the send button object is hidden regardless of the state chosen
            // above.
            m_ButtonSend.gameObject.SetActive(false);
        }

    }
}
