/*
 * Shows another player's profile in a popup: name, all-rank score, stage progress and stars,
 * infinite-mode level and score, league frame and grade, and profile picture. Init_Popup stores
 * the record and the all-rank flag, fills every label, and slides the board in with
 * Move_LargeBoard(false). Closing runs Move_LargeBoard(true), whose tween calls Destroy_Popup by
 * name so the scene manager can remove the popup. m_bAllRank decides whether the heart button
 * sends a server heart or a Kakao message, and whether the cached friend entry replaces the passed
 * record. FriendPicture loads the picture from a disk cache keyed by channel ID and URL hash, or
 * downloads it and fills the cache.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public partial class CPopupUserInfoManager : CBasePopup
{
    public UnityEngine.UI.RawImage m_RawUserImage;

    public UnityEngine.UI.Text m_TextName;

    public UGUI_CustomText m_UITextName;

    public UGUI_CustomText m_UITextButton;

    public UGUI_CustomText m_UITextBoardTitle1;

    public UGUI_CustomText m_UITextAllRankScore;

    public UGUI_CustomText m_UITextAllRankScoreText;

    public UGUI_CustomText m_UITextBoardTitle2;

    public UGUI_CustomText m_UITextLevel;

    public UGUI_CustomText m_UITextLevelText;

    public UGUI_CustomText m_UITextMaxStar;

    public UGUI_CustomText m_UITextBoardTitle3;

    public UGUI_CustomText m_UITextInfiniteLevel;

    public UGUI_CustomText m_UITextInfiniteLevelText;

    public UGUI_CustomText m_UITextInfiniteScore;

    public UGUI_CustomText m_UITextInfiniteScoreText;

    public PackerSpriteChanger m_PSCFrame;

    public PackerSpriteChanger m_PSCFrame2;

    public UGUI_CustomText m_UITextGradeName;

    public GameObject m_ObjPicBoard;

    public GameObject m_ObjHeartSendButton;

    public GameObject m_ObjFriendKakao;

    public UGUI_CustomText m_UITextFriendKakao;

    /// <summary>
    /// The record on display; in the friend path Init_Popup swaps it for the matching played-friend
    /// entry, and the send and picture code read it afterwards.
    /// </summary>
    private CFileManger.mcd_FacebookUserInfo m_UserInfo;

    /// <summary>
    /// Set by Init_Popup: false only when a friend-path record carries the local player's own
    /// channel ID, true otherwise.
    /// </summary>
    private bool m_bFriendInfo;

    /// <summary>
    /// True when opened from the all-rank list; it picks the heart-sending route in Click_SendHeart
    /// and keeps the heart button hidden in Init_Popup.
    /// </summary>
    private bool m_bAllRank;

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

    private void OnDestroy()
    {
        // Stopping coroutines first keeps a pending FriendPicture download from writing to
        // m_RawUserImage after the popup is gone.
        base.StopAllCoroutines();
        this.m_RawUserImage = null;
        this.m_UITextName = null;
        this.m_TextName = null;
        this.m_UITextBoardTitle1 = null;
        this.m_UITextAllRankScore = null;
        this.m_UITextAllRankScoreText = null;
        this.m_UITextBoardTitle2 = null;
        this.m_UITextLevel = null;
        this.m_UITextLevelText = null;
        this.m_UITextMaxStar = null;
        this.m_UITextBoardTitle3 = null;
        this.m_UITextInfiniteLevel = null;
        this.m_UITextInfiniteLevelText = null;
        this.m_UITextInfiniteScore = null;
        this.m_UITextInfiniteScoreText = null;
        this.m_PSCFrame = null;
        this.m_ObjPicBoard = null;
        this.m_ObjHeartSendButton = null;
    }

    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        this.Move_LargeBoard(true);
    }

    public void Click_SendHeart()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // All-rank route: a heart goes through CDataManager only for friend state 2 and only while
        // m_nNowSendHeart is below m_nMaxSendHeart; at the limit the can't-send popup opens, and
        // any other state does nothing beyond the click sound.
        if (this.m_bAllRank)
        {
            if (this.m_UserInfo.iFriend_State == 2)
            {
                if (CMainSceneManager.Instance.m_nMaxSendHeart > CMainSceneManager.Instance.m_nNowSendHeart)
                {
                    CMainSceneManager.Instance.Show_Indicator(true, false);
                    base.StartCoroutine(CDataManager.Instance.SendHeartMessageToServer(this.m_UserInfo, emItemCode.Goods_Heart));
                }
                else
                {
                    CMainSceneManager.Instance.Create_PopupDontSendHeart();
                }
            }
        }
        else
        {
            // Friend route: the indicator is turned on, then a localized help message goes out
            // through SendMessageForKakao with the SendLives popup type.
            CMainSceneManager.Instance.Show_Indicator(true, false);
            base.StartCoroutine(CLoginWrapper.Instance.SendMessageForKakao(this.m_UserInfo, CLocalizeManager.GetLocalizeText("ID_Data_HelpFriend"), Map_Define.emPopupFriendType.emPopupFriendType_SendLives, false, false));
        }
    }

    /// <summary>
    /// Dispatches by object name; only "Button_Close" reacts, doing the same as Click_CloseButton.
    /// </summary>
    private void Click_Button(GameObject mObj)
    {
        if (mObj.name.Equals("Button_Close"))
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
            this.Move_LargeBoard(true);
        }
    }

    /// <summary>
    /// Bound by its string name in Move_LargeBoard's close tween, so renaming it breaks the
    /// callback that removes the popup.
    /// </summary>
    private void Destroy_Popup()
    {
        CMainSceneManager.Instance.Destroy_PopupUserInfo();
    }

    /// <summary>
    /// Opens (false) or closes (true) by tweening _objMainBoard, reusing its TweenPosition if one
    /// exists; ResetToBeginning runs before the new ends are set so a reused tween restarts. If
    /// _objMainBoard is null neither branch runs, so a close never reaches Destroy_Popup.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (!isClose)
        {
            if (this._objMainBoard != null)
            {
                base.transform.localPosition = Vector3.zero;
                TweenPosition component = null;
                if (this._objMainBoard.GetComponent<TweenPosition>() == null)
                {
                    component = this._objMainBoard.AddComponent<TweenPosition>();
                }
                else
                {
                    component = this._objMainBoard.GetComponent<TweenPosition>();
                }
                component.ResetToBeginning();
                component.from = new Vector3(0f, 2000f, 0f);
                component.to = new Vector3(0f, 0f, 0f);
                component.duration = 0.5f;
                component.ignoreTimeScale = false;
                // The curve gives the tween factor: at 70% of the 0.5 s it is 1.05, so y = 2000 +
                // 1.05 × (0 − 2000) = −100, a short overshoot below center before settling at 0;
                // ignoreTimeScale false makes it follow Time.timeScale.
                component.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f) });
                component.Play();
            }
        }
        else if (this._objMainBoard != null)
        {
            TweenPosition tweenPosition = null;
            if (this._objMainBoard.GetComponent<TweenPosition>() == null)
            {
                tweenPosition = this._objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                tweenPosition = this._objMainBoard.GetComponent<TweenPosition>();
            }
            tweenPosition.ResetToBeginning();
            tweenPosition.from = new Vector3(0f, -2000f, 0f);
            tweenPosition.to = new Vector3(0f, 0f, 0f);
            tweenPosition.duration = 0.5f;
            tweenPosition.ignoreTimeScale = false;
            // Here the factor runs 1 → 1.05 → 0, so the board starts at y 0, rises to −2000 + 1.05
            // × 2000 = 100 at 30%, then drops to −2000 and leaves downward.
            tweenPosition.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f) });
            EventDelegate eventDelegate = new EventDelegate();
            // Destroy_Popup is private and bound by string; it runs once the tween finishes.
            eventDelegate.Set(base.gameObject.GetComponent<CPopupUserInfoManager>(), "Destroy_Popup");
            tweenPosition.SetOnFinished(eventDelegate);
            tweenPosition.Play();
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// A null record closes at once instead, running the close tween with m_UserInfo left null;
    /// otherwise every label is filled before the board slides in.
    /// </summary>
    public void Init_Popup(CFileManger.mcd_FacebookUserInfo mInfo, bool bAllRank)
    {
        this.m_UserInfo = mInfo;
        this.m_bAllRank = bAllRank;
        if (mInfo == null)
        {
            this.Click_CloseButton();
            return;
        }
        // Friend path: the cached played-friend entry with the same strChannel_ID is shown, so its
        // texture and fields are used.
        if (!this.m_bAllRank)
        {
            // If no cached friend matches, the record passed in is kept.
            CFileManger.mcd_FacebookUserInfo mcdFacebookUserInfo = CFileManger.Instance.ListFacebookPlayedFriendInfo.Find((CFileManger.mcd_FacebookUserInfo data) => data.strChannel_ID.Equals(mInfo.strChannel_ID));
            this.m_UserInfo = mcdFacebookUserInfo ?? mInfo;
        }
        // Parking the board at y 2000, the open tween's start point, keeps it off-screen while the
        // labels fill.
        this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
        if (!this.m_bAllRank)
        {
            // Own profile, matched by channel ID against the local player's info: the heart and
            // Kakao-friend objects are hidden.
            if (CFileManger.Instance.mcd_MyFacebookInfo.strChannel_ID.Equals(mInfo.strChannel_ID))
            {
                this.m_bFriendInfo = false;
                this.m_ObjHeartSendButton.SetActive(false);
                this.m_ObjFriendKakao.SetActive(false);
            }
            else
            {
                this.m_bFriendInfo = true;
                this.m_ObjHeartSendButton.SetActive(true);
            }
        }
        else
        {
            this.m_bFriendInfo = true;
            this.m_ObjHeartSendButton.SetActive(false);
        }
        // The Kakao-friend object ends hidden in every case, whatever the branches above set.
        this.m_ObjFriendKakao.SetActive(false);
        this._objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
        string m_strNick_Name = this.m_UserInfo.strNick_Name;
        int m_iStage_Star = this.m_UserInfo.iStage_Star;
        int m_iStage_MaxNum = this.m_UserInfo.iStage_MaxNum;
        if (this.m_UITextName != null)
        {
            CLocalizeManager.LocalizeLabel(this.m_UITextName, "ID_PopupUserInfo_NickName", m_strNick_Name);
        }
        if (this.m_TextName != null)
        {
            CLocalizeManager.LocalizeLabelNickName(m_strNick_Name, this.m_TextName);
        }
        CLocalizeManager.LocalizeLabel(this.m_UITextBoardTitle1, "ID_PopupUserInfo_BoardTitle1");
        // "###,##0" groups thousands with the current culture's separator and forces at least one
        // digit: 1234567 becomes "1,234,567" and 0 becomes "0".
        CLocalizeManager.LocalizeLabel(this.m_UITextAllRankScore, "ID_PopupUserInfo_AllRankScore", this.m_UserInfo.lAllRanking_Score.ToString("###,##0"));
        this.m_UITextAllRankScoreText.mText = string.Empty;
        CLocalizeManager.LocalizeLabel(this.m_UITextBoardTitle2, "ID_PopupUserInfo_BoardTitle2");
        CLocalizeManager.LocalizeLabel(this.m_UITextLevel, "ID_PopupUserInfo_Level", string.Concat(m_iStage_MaxNum));
        CLocalizeManager.LocalizeLabel(this.m_UITextLevelText, "ID_PopupUserInfo_LevelText");
        if (this.m_UITextMaxStar != null)
        {
            // Stars are shown against a ceiling of three per stage: with m_iStage_MaxNum 40 the
            // text is the formatted star count after ToMoneyUnit, then " / 120".
            CLocalizeManager.LocalizeLabel(this.m_UITextMaxStar, "ID_PopupUserInfo_MaxStar", string.Concat(m_iStage_Star.ToString("###,##0").ToMoneyUnit(), " / ", m_iStage_MaxNum * 3));
        }
        CLocalizeManager.LocalizeLabel(this.m_UITextBoardTitle3, "ID_PopupUserInfo_BoardTitle3");
        CLocalizeManager.LocalizeLabel(this.m_UITextInfiniteLevel, "ID_PopupUserInfo_InfiniteLevel", string.Empty + this.m_UserInfo.nInfinite_Level);
        CLocalizeManager.LocalizeLabel(this.m_UITextInfiniteLevelText, "ID_PopupUserInfo_LevelText");
        CLocalizeManager.LocalizeLabel(this.m_UITextInfiniteScore, "ID_PopupUserInfo_InfiniteScore", this.m_UserInfo.nInfinite_Score.ToString("###,##0"));
        this.m_UITextInfiniteScoreText.mText = string.Empty;
        // League drives both frame sprites and the grade label: league 3 gives "frame_3"; zero or
        // negative leagues fall back to 100, i.e. "frame_100" and GetGradeName(100).
        if (this.m_UserInfo.nUser_League > 0)
        {
            this.m_PSCFrame.SetSprite(string.Concat("frame_", this.m_UserInfo.nUser_League));
            this.m_PSCFrame2.SetSprite(string.Concat("frame_", this.m_UserInfo.nUser_League));
            CLocalizeManager.LocalizeLabel(this.m_UITextGradeName, "ID_Grade_1", Singleton<MyInfo>.Instance.GetGradeName(this.m_UserInfo.nUser_League));
        }
        else
        {
            this.m_PSCFrame.SetSprite(string.Concat("frame_", 100));
            this.m_PSCFrame2.SetSprite(string.Concat("frame_", 100));
            CLocalizeManager.LocalizeLabel(this.m_UITextGradeName, "ID_Grade_1", Singleton<MyInfo>.Instance.GetGradeName(100));
        }
        if (!this.m_bAllRank)
        {
            // An already-loaded TextureFriend is used directly; otherwise the URL "-1" marks no
            // picture and hides the image, and any other URL starts FriendPicture.
            if (this.m_UserInfo.TextureFriend == null)
            {
                if (!this.m_UserInfo.strProfile_URL.Equals("-1"))
                {
                    base.StartCoroutine(this.FriendPicture());
                }
                else
                {
                    this.m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                this.m_RawUserImage.texture = this.m_UserInfo.TextureFriend;
            }
            // Friend states 0, 1 and 11 hide the heart button; any other state keeps its current
            // visibility and only sets its label.
            if (this.m_UserInfo.iFriend_State == 0 || this.m_UserInfo.iFriend_State == 1 || this.m_UserInfo.iFriend_State == 11)
            {
                this.m_ObjHeartSendButton.SetActive(false);
            }
            else
            {
                CLocalizeManager.LocalizeLabel(this.m_UITextButton, "ID_PopupUserInfo_SendHeart");
            }
        }
        else
        {
            if (this.m_UserInfo.TextureFriend == null)
            {
                if (!this.m_UserInfo.strProfile_URL.Equals("-1"))
                {
                    base.StartCoroutine(this.FriendPicture());
                }
                else
                {
                    this.m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                this.m_RawUserImage.texture = this.m_UserInfo.TextureFriend;
            }
            // In the all-rank view the heart button always ends hidden.
            this.m_ObjHeartSendButton.SetActive(false);
        }
        this.Move_LargeBoard(false);
    }

    public void Change_CloseButton()
    {
        this.m_ObjHeartSendButton.SetActive(false);
    }

    /// <summary>
    /// The cache file is &lt;base path&gt;/&lt;channel ID&gt;_&lt;MD5 of URL&gt;.jpg, so a changed
    /// URL gives a new name; a miss downloads and writes it, a hit loads it. Each failure branch
    /// hides m_RawUserImage instead of leaving an empty frame.
    /// </summary>
    private IEnumerator FriendPicture()
    {
        if (this.m_UserInfo.strProfile_URL.Equals("-1") || string.IsNullOrEmpty(this.m_UserInfo.strProfile_URL))
        {
            this.m_RawUserImage.gameObject.SetActive(false);
            yield break;
        }
        string strDir = CPathManger.getBasePath() + "/";
        string TempsavePath = this.m_UserInfo.strProfile_URL;
        string savePath = CPathManger.getBasePath() + "/" + this.m_UserInfo.strChannel_ID + "_" + CEnc.CalculateMD5Hash(TempsavePath) + ".jpg";
        if (!File.Exists(savePath))
        {
            string urlPath = this.m_UserInfo.strProfile_URL;
            WWW www = new WWW(urlPath);
            float fCurrectTime = 0f;
            // Polls once per frame; Time.deltaTime is scaled, so the 8-second limit counts game
            // time, e.g. at timeScale 0.5 the wait lasts 16 real seconds.
            while (!www.isDone)
            {
                fCurrectTime += Time.deltaTime;
                if (fCurrectTime > 8f)
                {
                    this.m_RawUserImage.gameObject.SetActive(false);
                    yield break;
                }
                yield return 0;
            }
            if (www.isDone)
            {
                if (www.error == null)
                {
                    // LoadImageIntoTexture resizes the texture to the downloaded image, so 128×128
                    // is only the initial size.
                    Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    www.LoadImageIntoTexture(img);
                    // The isErrorImage result gates caching: only a texture that passes is written
                    // to disk and shown.
                    if (!MyUtil.isErrorImage(img))
                    {
                        try
                        {
                            // The file did not exist a moment ago, so OpenOrCreate creates it, and
                            // the raw downloaded bytes, not the decoded texture, are written.
                            FileStream fileStream = new FileStream(savePath, FileMode.OpenOrCreate);
                            fileStream.Seek(0L, SeekOrigin.Begin);
                            fileStream.Write(www.bytes, 0, www.bytes.Length);
                            fileStream.Close();
                            DirectoryInfo directoryInfo = new DirectoryInfo(strDir);
                            FileInfo[] files = directoryInfo.GetFiles();
                            // Removes older cached pictures of this user: any file whose name
                            // starts with the channel ID other than the one just written, such as
                            // one from a previous URL hash.
                            foreach (FileInfo x in files)
                            {
                                if (x.Name.StartsWith(this.m_UserInfo.strChannel_ID) && !(strDir + x.Name).Equals(savePath))
                                {
                                    File.Delete(strDir + x.Name);
                                }
                            }
                            // The texture is shown only after the write and cleanup succeed; an IO
                            // exception there hides the picture even though the download worked.
                            this.m_RawUserImage.texture = img;
                            Debug.Log("devtest www LoadPicture!!");
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Exception : " + e);
                            this.m_RawUserImage.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.m_RawUserImage.gameObject.SetActive(false);
                    }
                    img = null;
                }
                else
                {
                    this.m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                this.m_RawUserImage.gameObject.SetActive(false);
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
                    Debug.Log("devtest file LoadPicture!!");
                    Texture2D tex = new Texture2D(128, 128, TextureFormat.RGB24, false);
                    tex.LoadImage(www.bytes);
                    this.m_RawUserImage.texture = tex;
                }
                else
                {
                    this.m_RawUserImage.gameObject.SetActive(false);
                }
            }
            else
            {
                this.m_RawUserImage.gameObject.SetActive(false);
            }
        }
    }
}
