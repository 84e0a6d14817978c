/*
 * Fills one reusable mail-list row with the sender name, an item icon, a localized message and an
 * age label, then decides which action button the row shows. UpdateData is the entry point: it
 * copies the cell data into fields, sets icon and text by item type and tab, picks the receive or
 * send button from the leave flag, the sender's DB number and a Facebook friend match, and
 * schedules Show_Photo 0.1 seconds later. Show_Photo and the FriendPicture coroutine then set the
 * sender's picture from a cached texture, a local file or a download. Click_Button reads the same
 * mail fields to check costume slots and hearts before starting the server call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The cell is reused for different rows, so UpdateData resets or overwrites the per-row state at
/// its start; fields it does not touch keep the previous row's values.
/// </summary>
public class CMessageListItemManagerKakao : UIReuseScrollViewCell
{
    /// <summary>
    /// Icon used on the Message tab; UpdateData hides it on the gift side and uses m_SpriteGiftItem
    /// there instead.
    /// </summary>
    public PackerSpriteChanger m_SpriteItem;
    public PackerSpriteChanger m_SpriteGiftItem;
    public RawImage m_TextureUserPhoto;
    public GameObject m_ObjButtonReceive;
    public GameObject m_ObjButtonSend;
    /// <summary>
    /// Shown only on the Message tab and hidden on the gift side.
    /// </summary>
    public GameObject m_ObjPicBoard;
    /// <summary>
    /// Hidden at the start of the gift-side branch and turned back on only for item type 533, so a
    /// reused row never keeps it by accident.
    /// </summary>
    public GameObject m_ObjInfinity;

    public PackerSpriteChanger m_PSCFrame1;
    public PackerSpriteChanger m_PSCFrame2;

    public UGUI_CustomText m_UITextReceiveButton;
    public UGUI_CustomText m_UITextSendButton;

    /// <summary>
    /// GetMailText hides this label on the Gift tab and shows it on the Message tab.
    /// </summary>
    public Text m_TextMailName;
    /// <summary>
    /// Only one of the two mail labels holds text at a time, because GetMailText clears the one it
    /// does not return.
    /// </summary>
    public UGUI_CustomText m_LabelGiftMailText;
    public UGUI_CustomText m_LabelMessageMailText;
    public UGUI_CustomText m_LabelMailTime;

    /// <summary>
    /// Null unless the sender's Facebook ID matches an entry in the played-friend list; code that
    /// dereferences it checks m_bNoFriend first.
    /// </summary>
    CFileManger.mcd_FacebookUserInfo m_FriendInfo;
    CFileManger.mcd_Mail m_MailInfo;

    Map_Define.emPopupFriendType m_FriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;
    Map_Define.emMessageTab m_MailTab = Map_Define.emMessageTab.emMessageTab_Gift;

    /// <summary>
    /// True until a matching friend is found or the sender DB number is "0"; passed to the server
    /// call in Click_Button and checked by Show_Photo.
    /// </summary>
    private bool m_bNoFriend = true;
    /// <summary>
    /// Set true only when the sender is a mutual friend and the mail is a heart gift (Gift tab) or
    /// any non-request item (Message tab); every other path sets it false.
    /// </summary>
    private bool m_bReceiveAndSend = false;

    /// <summary>
    /// Stops any running photo load or server call on this cell before the UI references are
    /// dropped.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();

        m_SpriteItem = null;
        m_TextureUserPhoto = null;
        m_ObjButtonReceive = null;
        m_ObjButtonSend = null;
        m_UITextReceiveButton = null;
        m_UITextSendButton = null;
        m_TextMailName = null;
        m_LabelMessageMailText = null;
        m_LabelGiftMailText = null;
        m_LabelMailTime = null;
    }

    /// <summary>
    /// Handles a press on the row's button and starts the server request for this mail, after two
    /// guards.
    /// </summary>
    public void Click_Button()
    {
        // Costume range check: 1000 and 1929 qualify, 1930 does not. With the costume slots full,
        // a popup appears and the method returns before even the click sound plays.
        if (m_MailInfo.iItem_Type >= 1000 && m_MailInfo.iItem_Type < 1930)
        {
            if (SingletonNotCreate<CFileManger>.Instance.IsFullCostumeSlot() == true)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_CostumeFullSlot, string.Empty, null);
                return;
            }
        }

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Both tabs apply the same rule, so the result depends only on the item type and the heart
        // count.
        if (m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift)
        {
            // Heart mails (503 and 523) go to the server only while the player holds fewer than 5
            // hearts; with 4 hearts the request is sent, with 5 the full-heart popup appears and
            // nothing is sent.
            if (m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523)
            {
                int Heart = CFileManger.mcd_userInfo.iHeart;

                if (Heart < 5)
                {
                    // The coroutine runs on this cell, so OnDestroy's StopAllCoroutines also ends
                    // it.
                    StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer(m_MailInfo, m_FriendInfo, m_bNoFriend, false, true));
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FullHeart);
                }
            }
            else
            {
                // Every other item type is sent with no heart check.
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer(m_MailInfo, m_FriendInfo, m_bNoFriend, false, true));
            }
        }
        else
        {
            if (m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523)
            {
                int Heart = CFileManger.mcd_userInfo.iHeart;

                if (Heart < 5)
                {
                    StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer(m_MailInfo, m_FriendInfo, m_bNoFriend, false, true));
                }
                else
                {
                    SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_FullHeart);
                }
            }
            else
            {
                StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMailShowToServer(m_MailInfo, m_FriendInfo, m_bNoFriend, false, true));
            }
        }
    }

    /// <summary>
    /// Returns the label that carries the mail text for the current tab, and as a side effect
    /// clears the other label and toggles the name label. Callers must set m_MailTab first; calling
    /// it several times in a row gives the same result.
    /// </summary>
    UGUI_CustomText GetMailText()
    {
        if (m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift)
        {
            m_TextMailName.gameObject.SetActive(false);
            m_LabelMessageMailText.mText = string.Empty;
            return m_LabelGiftMailText;
        }
        else
        {
            m_TextMailName.gameObject.SetActive(true);
            m_LabelGiftMailText.mText = string.Empty;
            return m_LabelMessageMailText;
        }
    }

    /// <summary>
    /// Rebuilds the whole row from new cell data; the scroll view calls it each time this cell is
    /// assigned a row.
    /// </summary>
    public override void UpdateData(IReuseCellData CellData)
    {
        // Reset before the type check so a row left by a failed cast does not keep the previous
        // row's value.
        m_bReceiveAndSend = false;

        // Any data that is not CMessageItemCellData returns here, and the row keeps what it last
        // showed.
        CMessageItemCellData MessageInfo = CellData as CMessageItemCellData;
        if (MessageInfo == null)
            return;

        // Friend state is cleared before the lookup below so a match from the previous row cannot
        // carry over.
        m_bNoFriend = true;
        m_FriendInfo = null;

        // The photo is turned back on for every row; later steps hide it when there is no picture
        // to show.
        m_TextureUserPhoto.gameObject.SetActive(true);
        m_TextureUserPhoto.material = null;

        m_FriendType = MessageInfo.mPopupFriendType;
        m_MailTab = MessageInfo.mMessageTab;
        m_MailInfo = MessageInfo.mMailInfo;

        // Only the message-box popup type fills text, icons and time; other types go straight to
        // the button logic.
        if (m_FriendType == Map_Define.emPopupFriendType.emPopupFriendType_MessageBox)
        {
            // Set for every row here, but the iLeaveUser check below may replace it.
            CLocalizeManager.LocalizeLabelNickName(m_TextMailName, "ID_InviteListItem_MailName", m_MailInfo.strSendUser_Name);

            CLocalizeManager.LocalizeLabel(m_UITextReceiveButton, "ID_InviteListItem_Accept");
            CLocalizeManager.LocalizeLabel(m_UITextSendButton, "ID_InviteListItem_Send");

            // The Message tab uses m_SpriteItem and the picture board; the gift side below uses
            // m_SpriteGiftItem.
            if (m_MailTab == Map_Define.emMessageTab.emMessageTab_Message)
            {
                m_ObjPicBoard.SetActive(true);

                m_PSCFrame1.SetSprite("frame_none");
                m_PSCFrame2.SetSprite("frame_none");

                m_SpriteItem.gameObject.SetActive(true);
                m_SpriteGiftItem.gameObject.SetActive(false);

                // Item-type chain: currency and message icons keep their native size, while
                // in-game items are forced to 75 by 75 so different source sprites line up.
                if (m_MailInfo.iItem_Type == 513)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_AskingHeart");
                    m_SpriteItem.SetSprite("i_life_message");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 515)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_AskingKey");
                    m_SpriteItem.SetSprite("i_key_message");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 501)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveRuby");
                    m_SpriteItem.SetSprite("i_shop_ruby_1");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
                    m_SpriteItem.SetSprite("i_life_message");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 151)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
                    m_SpriteItem.SetSprite("i_game_item_2");
                    m_SpriteItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 152)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
                    m_SpriteItem.SetSprite("i_game_item_1");
                    m_SpriteItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 153)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
                    m_SpriteItem.SetSprite("i_game_item_0");
                    m_SpriteItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
				else if (m_MailInfo.iItem_Type == 154)
				{
					CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
					m_SpriteItem.SetSprite("i_game_item_6");
					m_SpriteItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
				}
                else if (m_MailInfo.iItem_Type == 101)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveHeart");
                    m_SpriteItem.SetSprite("i_game_item_3");
                    m_SpriteItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 505)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_GaveKey");
                    m_SpriteItem.SetSprite("i_key_message");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type >= 1000 && m_MailInfo.iItem_Type < 1930)
                {
                    m_SpriteItem.SetSprite("i_shop_ruby_1");
                    m_SpriteItem.GetComponent<Image>().SetNativeSize();
                }
                else
                {
                    // Unknown item types hide the icon and set no text.
                    m_SpriteItem.gameObject.SetActive(false);
                }

                // The value is read as hours: 24 or more shows whole days by integer division (50
                // gives 2), and less shows hours (23 gives 23).
                int lValid_Time = (int)m_MailInfo.lValid_Time;
                if (lValid_Time >= 24)
                {
                    int iTime = lValid_Time / 24;
                    // The localized pattern is fetched and filled with the count here, then passed
                    // to the label along with its key.
                    CLocalizeManager.LocalizeLabel(m_LabelMailTime, "ID_InviteListItem_Daysago", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_Daysago"), iTime));
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_LabelMailTime, "ID_InviteListItem_Hoursago", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_Hoursago"), lValid_Time));
                }
            }
            else
            {
                // Gift tab: no picture board, and the gift icon replaces the message icon.
                m_ObjPicBoard.SetActive(false);

                m_SpriteItem.gameObject.SetActive(false);
                m_SpriteGiftItem.gameObject.SetActive(true);

                // Hidden first so only type 533 below can turn it on.
                m_ObjInfinity.SetActive(false);

                if (m_MailInfo.iItem_Type == 501)
                {
                    // The sender name fills the placeholder in the localized pattern.
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveRuby", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveRuby"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_shop_ruby_1");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 502)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveGold", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveGold"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_bar_gold");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveLife", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveLife"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_life_message");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 151)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_game_item_2");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 152)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_game_item_1");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 153)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_game_item_0");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
				else if (m_MailInfo.iItem_Type == 154)
				{
					CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
					m_SpriteGiftItem.SetSprite("i_game_item_6");
					m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
				}
                else if (m_MailInfo.iItem_Type == 101)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_game_item_3");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 161)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("in_item_1t");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 162)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveItem", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveItem"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("in_item_small_nabi");
                    m_SpriteGiftItem.GetComponent<RectTransform>().sizeDelta = new Vector2(75.0f, 75.0f);
                }
                else if (m_MailInfo.iItem_Type == 505)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveKey", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveKey"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_key_message");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type == 533)
                {
                    // Type 533 shows the life icon plus the infinity marker; its text is the same
                    // as a normal life gift.
                    m_ObjInfinity.SetActive(true);
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_GaveLife", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_GaveLife"), m_MailInfo.strSendUser_Name));
                    m_SpriteGiftItem.SetSprite("i_life_message");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else if (m_MailInfo.iItem_Type >= 1000 && m_MailInfo.iItem_Type < 1930)
                {
                    m_SpriteGiftItem.SetSprite("i_shop_ruby_1");
                    m_SpriteGiftItem.GetComponent<Image>().SetNativeSize();
                }
                else
                {
                    m_SpriteGiftItem.gameObject.SetActive(false);
                }

                // Same hours-to-days rule as the Message tab: 24 or more shows days.
                int lValid_Time = (int)m_MailInfo.lValid_Time;
                if (lValid_Time >= 24)
                {
                    int iTime = lValid_Time / 24;
                    CLocalizeManager.LocalizeLabel(m_LabelMailTime, "ID_InviteListItem_Daysago", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_Daysago"), iTime));
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_LabelMailTime, "ID_InviteListItem_Hoursago", string.Format(CLocalizeManager.GetLocalizeText("ID_InviteListItem_Hoursago"), lValid_Time));
                }
            }
        }

        // A leave flag of 0 shows only the receive button and no photo. If the sender name is
        // empty, the no-user text replaces it. The early return skips the friend lookup and never
        // schedules Show_Photo.
        if (m_MailInfo.iLeaveUser == 0)
        {
            m_bReceiveAndSend = false;
            m_ObjButtonReceive.SetActive(true);
            m_ObjButtonSend.SetActive(false);

            m_TextureUserPhoto.gameObject.SetActive(false);

            if (string.IsNullOrEmpty(m_MailInfo.strSendUser_Name))
            {
                CLocalizeManager.LocalizeLabelNickName(m_TextMailName, "ID_MessageListItem_NoUser");
            }
            else
            {
                CLocalizeManager.LocalizeLabelNickName(m_TextMailName, "ID_InviteListItem_MailName", m_MailInfo.strSendUser_Name);
            }

            return;
        }

        // From here the buttons start hidden. Each branch below turns on at most one button, and
        // when the player is offline (with a DB number other than "0") neither one is shown.
        string strFriend_DBNum = m_MailInfo.strSendUser_DBNum;
        string strFriendFBID = m_MailInfo.strSend_FBID;

        m_ObjButtonReceive.SetActive(false);
        m_ObjButtonSend.SetActive(false);

        // A DB number of "0" shows the mail's own message text and the receive button. m_bNoFriend
        // becomes false even though m_FriendInfo stays null, and Show_Photo checks for "0" first
        // for that reason.
        if (strFriend_DBNum.Equals("0"))
        {
            m_bNoFriend = false;
            CLocalizeManager.LocalizeLabel(GetMailText(), "ID_InviteListItem_MailText", m_MailInfo.strMessage);

            m_ObjButtonReceive.SetActive(true);
        }
        else if (MyInfo.Instance.isOnline == true)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            {
                // Linear search of the played-friend list by channel ID; the first match wins, and
                // with no match m_bNoFriend stays true.
                for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count; ++i)
                {
                    string strFriendFacebookID = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID;
                    if (strFriendFacebookID.Equals(strFriendFBID))
                    {
                        m_FriendInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i];
                        m_bNoFriend = false;
                        break;
                    }
                }

                // Gift tab: every case shows the receive button. The only difference is the flag,
                // which is true only for a heart gift from a mutual friend.
                if (m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift)
                {
                    if (m_MailInfo.iItem_Type == 503 || m_MailInfo.iItem_Type == 523)
                    {
                        if (m_bNoFriend == true)
                        {
                            m_bReceiveAndSend = false;
                            m_ObjButtonReceive.SetActive(true);
                        }
                        else
                        {
                            if (m_FriendInfo.iFriend_State == (int)Map_Define.emFriendState.emFriendState_Mutual)
                            {
                                m_bReceiveAndSend = true;
                                m_ObjButtonReceive.SetActive(true);
                            }
                            else
                            {
                                m_bReceiveAndSend = false;
                                m_ObjButtonReceive.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        m_bReceiveAndSend = false;
                        m_ObjButtonReceive.SetActive(true);
                    }
                }
                else
                {
                    // On the Message tab, request mails (513 and 515) get the send button instead
                    // of the receive button.
                    if (m_MailInfo.iItem_Type == 513 || m_MailInfo.iItem_Type == 515)
                    {
                        m_bReceiveAndSend = false;
                        m_ObjButtonSend.SetActive(true);
                    }
                    else
                    {
                        // m_bNoFriend is tested first so the short-circuit skips m_FriendInfo when
                        // it is null.
                        if (m_bNoFriend == false && m_FriendInfo.iFriend_State == (int)Map_Define.emFriendState.emFriendState_Mutual)
                        {
                            m_bReceiveAndSend = true;
                            m_ObjButtonReceive.SetActive(true);
                        }
                        else
                        {
                            m_bReceiveAndSend = false;
                            m_ObjButtonReceive.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                m_bReceiveAndSend = false;
                m_ObjButtonReceive.SetActive(true);
            }
        }

        // Called by name after 0.1 seconds; OnDisable cancels it if the cell is disabled before
        // then.
        Invoke("Show_Photo", 0.1f);
    }

    /// <summary>
    /// Cancels a pending Show_Photo and stops FriendPicture. Stopping by name works because
    /// FriendPicture is started with the string overload.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("FriendPicture");
        CancelInvoke();
    }

    /// <summary>
    /// Chooses how the sender picture is shown once UpdateData has settled the friend state. It
    /// leaves the photo untouched on the Gift tab and when offline.
    /// </summary>
    public void Show_Photo()
    {
        if (m_MailTab == Map_Define.emMessageTab.emMessageTab_Gift)
        {
            return;
        }

        string strFriend_DBNum = m_MailInfo.strSendUser_DBNum;

        if (MyInfo.Instance.isOnline == true)
        {
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
            {
                // DB number "0" has no friend record, so the photo is hidden before m_FriendInfo
                // could be read.
                if (strFriend_DBNum.Equals("0"))
                {
                    m_TextureUserPhoto.gameObject.SetActive(false);
                }
                else
                {
                    if (m_bNoFriend)
                    {
                        m_TextureUserPhoto.gameObject.SetActive(false);
                    }
                    else
                    {
                        // A texture cached on the friend record by an earlier load is reused, so
                        // no file read or download happens again.
                        if (m_FriendInfo.TextureFriend != null)
                        {
                            m_TextureUserPhoto.texture = m_FriendInfo.TextureFriend;
                        }
                        else
                        {
                            // Started by name so OnDisable can stop it by the same name.
                            StartCoroutine("FriendPicture");
                        }
                    }
                }
            }
            else
            {
                m_TextureUserPhoto.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loads the friend's picture: from a local file named after the channel ID when one exists,
    /// otherwise from the profile URL with an 8-second limit. Every failure path hides the photo,
    /// and a success stores the texture on the friend record for reuse.
    /// </summary>
    IEnumerator FriendPicture()
    {
        // An empty URL or "-1" means there is no picture to fetch.
        if (string.IsNullOrEmpty(m_FriendInfo.strProfile_URL) || m_FriendInfo.strProfile_URL.Equals("-1"))
        {
            m_TextureUserPhoto.gameObject.SetActive(false);
            yield break;
        }

        string strDir = CPathManger.getBasePath() + "/";

        string TempsavePath = m_FriendInfo.strProfile_URL;
        string savePath = MyInfo.Instance.pathForDocumentsFile(m_FriendInfo.strChannel_ID + ".jpg");

        // With no local file, the picture is downloaded from the profile URL.
        if (System.IO.File.Exists(savePath) == false)
        {
            string urlPath = m_FriendInfo.strProfile_URL;
            WWW www = new WWW(urlPath);
            // Elapsed time adds up frame by frame. Past 8 seconds the photo is hidden and the
            // coroutine ends, whether or not the request later completes.
            float fCurrectTime = 0.0f;

            while (!www.isDone)
            {
                fCurrectTime += Time.deltaTime;
                if (fCurrectTime > 8.0f)
                {
                    m_TextureUserPhoto.gameObject.SetActive(false);
                    yield break;
                }
                // Waits one frame before checking the request again.
                yield return 0;
            }

            if (www.isDone == true)
            {
                if (www.error == null)
                {
                    // The starting 128 by 128 size is a placeholder, since loading image data into
                    // the texture resizes it to the image.
                    Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(img);

                    // Images that MyUtil.isErrorImage flags are hidden rather than shown.
                    if (MyUtil.isErrorImage(img) == false)
                    {
                        try
                        {
                            // Kept on the friend record so later rows for the same friend take the
                            // cached branch in Show_Photo.
                            m_FriendInfo.TextureFriend = img;
                            m_TextureUserPhoto.texture = m_FriendInfo.TextureFriend;
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogError("Exception : " + e);
                            m_TextureUserPhoto.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_TextureUserPhoto.gameObject.SetActive(false);
                    }
                    img = null;
                }
                else
                {
                    m_TextureUserPhoto.gameObject.SetActive(false);
                }
            }
            else
            {
                m_TextureUserPhoto.gameObject.SetActive(false);
            }
        }
        else
        {
            // The local file is read through a file URL, and yield return waits until the read
            // finishes.
            WWW www = new WWW("file://" + savePath);
            yield return www;

            if (www.isDone == true)
            {
                if (www.error == null)
                {
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    // LoadImage decodes the file bytes and resizes the texture to the image.
                    tex.LoadImage(www.bytes);
                    m_FriendInfo.TextureFriend = tex;
                    m_TextureUserPhoto.texture = m_FriendInfo.TextureFriend;
                }
                else
                {
                    m_TextureUserPhoto.gameObject.SetActive(false);
                }
            }
            else
            {
                m_TextureUserPhoto.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes the localized text for a reward type into the current tab's mail label.
    /// </summary>
    void RenewalLocalizeReward(int rewardType)
    {
        // Cleared first, so a type that matches no case leaves the mail text empty.
        GetMailText().mText = string.Empty;

        // The int is cast to the enum, so values with no named member fall through to default.
        switch ((emRewardType)rewardType)
        {
            case emRewardType.Normal:
                GetMailText().mText = string.Empty;
                break;
            case emRewardType.FacebookConnect:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardFacebookConnect");
                break;
            case emRewardType.FriendAdd:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardFriendAdd");
                break;
            case emRewardType.GoodReview:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardGoodReview");
                break;
            case emRewardType.GoogleQuest:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardGoogleQuest");
                break;
            case emRewardType.GoogleGift:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardGoogleGift");             
                break;
            case emRewardType.GetBadge:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardGetBadge");
                break;
            case emRewardType.Get09Badge:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardGet09Badge");
                break;
            case emRewardType.FriendFeed:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardFriendFeed");
                break;
            case emRewardType.Failed:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardFailed");
                break;
            case emRewardType.Daily:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardDaily");
                break;
            case emRewardType.Video:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardVideo");
                break;
            case emRewardType.FacebookShare:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardFacebookShare");
                break;
            case emRewardType.Coupon:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardCoupon");
                break;
            case emRewardType.Costume:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardCostume");
                break;
            case emRewardType.EventAlarm:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardEventAlarm");
                break;
            // Both achievement reward types share one localization key.
            case emRewardType.AchievementDaily:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItemManagerKakao_Achievement");
                break;
            case emRewardType.AchievementAllDaily:
                CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItemManagerKakao_Achievement");
                break;
            // Values that match no named case show the event text only from 11 to 99 exclusive (50
            // shows it, 100 does not), and otherwise the label stays empty.
            default:
                if (rewardType > 10 && rewardType < 100)
                {
                    CLocalizeManager.LocalizeLabel(GetMailText(), "ID_MessageListItem_RewardEvent");
                }
                break;
        }
    }
}
