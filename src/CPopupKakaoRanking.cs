/*
 * Shows a ranking popup with two tabs, a friend ranking and a game-wide ranking, each filled from
 * lists held by CFileManger and shown in an EnhancedScroller. Init_Popup picks the starting tab
 * and slides the board in with a TweenPosition. When that tween finishes it calls Create_Friend by
 * name, which shows any pending grade-change popup and then runs the matching tab coroutine. Tab
 * clicks and the rank button only start CDataManager requests, while Show_TabFriend and
 * Show_TabGame run the coroutines that switch visuals and load rows. On the game tab, ChangeValue
 * asks for further pages when the scrollbar hits either end, using _StartRank and _bPushButtonMe,
 * and already_Game keeps it idle until a second after a load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;

//kakao
public class CPopupKakaoRanking : CBasePopup
{

    /// <summary>
    /// Friend ranking list; Start points its itemSelected at VerticalItemFriendSelected, so a
    /// tapped row is stored in _SelectFriend.
    /// </summary>
    public EnhancedUI.EnhancedScroller verticalScrollerFriend;
    public EnhancedUI.EnhancedScroller verticalScrollerGame;
    public PackerSpriteChanger tab_Friend;
    public PackerSpriteChanger tab_Game;
    public GameObject panel_Friend;
    public GameObject panel_Game;
    /// <summary>
    /// The friend and game boards are switched on and off together with panel_Friend and panel_Game
    /// by the two tab coroutines.
    /// </summary>
    public GameObject m_ObjFriendBoard;
    public GameObject m_ObjGameBoard;
    /// <summary>
    /// The player's own row on the game tab, shown only when the previous stage check in
    /// LoadDataGame passes; m_ObjNoRank is shown in its place otherwise.
    /// </summary>
    public GameObject m_ObjMyGameRankingItem;
    public GameObject m_ObjNoRank;
    public UGUI_CustomText m_UITextNoRank;
    public UGUI_CustomText m_UITextTabFriend;
    public UGUI_CustomText m_UITextTabGame;
    public UGUI_CustomText m_UITextTitle;

    public UGUI_CustomText m_UITextMyRank;
    public Text m_TextMyNickName;
    public UGUI_CustomText m_UITextMyScore;
    public UGUI_CustomText m_UIGameRankDesc;
    public UGUI_CustomText m_UITextButtonRank;
    public UGUI_CustomText m_UITextButtonReward;
    public GameObject m_ObjFriendKakao;

    public UGUI_CustomText m_UITextFriendKakao;

    /// <summary>
    /// The medal sprite is used only for ranks 1 to 3; every other case hides it. It may be null,
    /// so each use is null-checked.
    /// </summary>
    public PackerSpriteChanger m_PSCMyMedal;
    public PackerSpriteChanger m_PSCFrame1;
    public PackerSpriteChanger m_PSCFrame2;
    public PackerSpriteChanger m_PSCRankingNormalBackBoard;
    /// <summary>
    /// Ranks 1 to 3 use this backboard plus its effect sprite, and all other ranks use
    /// m_PSCRankingNormalBackBoard; exactly one of the two is active after LoadDataGame.
    /// </summary>
    public PackerSpriteChanger m_PSCRankingBackBoard;
    public PackerSpriteChanger m_PSCRankingBackBoardFx;
    public PackerSpriteChanger m_PSCButton;
    /// <summary>
    /// Heart icons for the heart setting; LoadDataGame turns both off and then enables one of them
    /// from m_bHeartStatus.
    /// </summary>
    public GameObject m_ObjHeartOff;
    public GameObject m_ObjHeartOn;

    /// <summary>
    /// Holds the RawImage for the profile picture filled by DownLoadUserImage; it is hidden for
    /// guests and whenever a load fails or times out.
    /// </summary>
    public RectTransform pic;

    /// <summary>
    /// already_Game gates ChangeValue: it is false while the game list loads and turns true one
    /// second later in Cor_ClickTabGame.
    /// </summary>
    private bool already_Friend = false;
    private bool already_Game = false;

    /// <summary>
    /// Set to the player's own entry when LoadDataGame finds the player's channel ID in the game
    /// list; if the ID is absent it keeps its earlier value.
    /// </summary>
    private CFileManger.mcd_FacebookUserInfo  Mydata;

    /// <summary>
    /// The last tapped row for each list, replaced by the selection callbacks and refreshed in
    /// place by Reset_Friend.
    /// </summary>
    private CRankingListItem _SelectFriend = new CRankingListItem();
    private CRankingListItem _SelectGame = new CRankingListItem();
    private float scrollRectHeight;


    public GameObject m_ObjButtonReward;
    public GameObject m_ObjButtonShowRank;

    /// <summary>
    /// Row index of the player in each list, 0 when absent; kept as float because it is passed to
    /// the scrollers as an index.
    /// </summary>
    private float _fMyIndex =  0.0f;
    private float _fMyGameIndex = 0.0f;

    /// <summary>
    /// Active tab; it decides which list Reset_Friend refreshes and whether a tab click sends a
    /// request.
    /// </summary>
    private emListRankingType _RankingType;
    public emListRankingType RankingType { get { return _RankingType; } }

    /// <summary>
    /// Hooks the row-selection callbacks and clears both end-of-list flags, so ChangeValue may
    /// request rows above and below again for this popup.
    /// </summary>
    void Start()
    {
        // Assigning the callbacks with = replaces any earlier handler on the scrollers rather than
        // adding to it.
        verticalScrollerFriend.itemSelected = VerticalItemFriendSelected;
        verticalScrollerGame.itemSelected = VerticalItemGameSelected;       

        SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingUp = false;
        SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingDown = false;
    }       

    /// <summary>
    /// The as-cast yields null if the row is not a CRankingListItem; Reset_Friend then returns
    /// early for that list.
    /// </summary>
    void VerticalItemFriendSelected(ListItemBase listItemBase)
    {
        CRankingListItem item = listItemBase as CRankingListItem;
        _SelectFriend = item;
    }
    void VerticalItemGameSelected(ListItemBase listItemBase)
    {
        CRankingListItem item = listItemBase as CRankingListItem;
        _SelectGame = item;
    }

    /// <summary>
    /// Refreshes the selected row of the active tab by finding the entry with the same channel ID
    /// in the current list and handing it to Reset_UserInfo. It returns with no change when the
    /// list is null, nothing is selected, or no entry matches.
    /// </summary>
    public void Reset_Friend()
    {
        if (_RankingType == emListRankingType.GAME)
        {
            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo == null)
                return;
            if (_SelectGame == null)
                return;

            CFileManger.mcd_FacebookUserInfo findData = SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Find(data => data.strChannel_ID.Equals(_SelectGame.data.strChannel_ID));
            if (findData == null)
                return;
            _SelectGame.Reset_UserInfo(findData);
        }
        else if (_RankingType == emListRankingType.FRIEND)
        {
            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo == null)
                return;
            if (_SelectFriend == null)
                return;
            CFileManger.mcd_FacebookUserInfo findData = SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Find(data => data.strChannel_ID.Equals(_SelectFriend.data.strChannel_ID));
            if (findData == null)
                return;
            _SelectFriend.Reset_UserInfo(findData);
        }
    }

    /// <summary>
    /// Copies the first itemCount friend entries into an object list for the scroller (row height
    /// 145) and records the player's row by channel ID. For example, if the player's ID is at index
    /// 4 of 10 entries, _fMyIndex becomes 4 and the reload receives 4. If the ID occurs twice, the
    /// later index wins. itemCount must not exceed the list count; the caller passes Count.
    /// </summary>
    void LoadDataFriend(int itemCount)
    {
        // Reset first, so a list without the player leaves the index at 0 instead of a stale
        // value.
        _fMyIndex = 0;
        string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
        int iMyNumber = 0;
        List<object> objs = new List<object>();
        for (int i = 0; i < itemCount; i++) {
            if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[i].strChannel_ID)) {
                _fMyIndex = i;
                iMyNumber = i;
            }
            objs.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo[i]);
        }
        verticalScrollerFriend.InvokeReload(objs, 145f, _fMyIndex);
    }

    /// <summary>
    /// Scroll handler for the game list; it does nothing until already_Game is set. At the top end
    /// (value 1) it asks for rows before the first loaded rank, and at the bottom end (value 0) it
    /// asks for rows from the last loaded rank on. Each direction is skipped once its
    /// CMainSceneManager finish flag is set. The second request argument follows _bPushButtonMe, so
    /// paging stays in the current mode.
    /// </summary>
    public void ChangeValue() {
        if (already_Game) {
            // Exact comparisons mean a request is sent only when the bar is at an end, not while
            // it is moving in between.
            if (verticalScrollerGame.scrollbar.value == 1) {
                float myValue = 0;
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingUp == false)
                {
                    if (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count > 0) {
                        _StartRank = SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo[0].iRank_No;
                        // A first loaded rank of 1 means nothing lies above, so no request is
                        // sent. With a first rank of 51, the request starts at 51, and its last
                        // argument true marks the upward direction.
                        if (_StartRank > 1) {
                            if (_bPushButtonMe) {
                                StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, true, _StartRank, true));
                            } else {
                                StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, false, _StartRank, true));
                            }
                            
                        }
                    }
                }
            } else if (verticalScrollerGame.scrollbar.value == 0) { 
                int myValue = 1;
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_bFinishRankingDown == false) {
                    if (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count > 0) {
                        // Uses the last entry's rank; for 30 loaded rows ending at rank 80,
                        // _StartRank becomes 80 and the request is sent with false for downward.
                        int i = SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count - 1;
                        _StartRank = SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo[i].iRank_No;
                        if (_bPushButtonMe) {
                            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, true, _StartRank, false));
                        } else {
                            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, false, _StartRank, false));
                        }
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the game tab: it decides whether the player's own row may appear, loads the scroller,
    /// then fills the own row (frames, medal, rank, name, score, picture) or a placeholder when the
    /// list is empty. Button labels are set at the end in every case.
    /// </summary>
    void LoadDataGame(int itemCount)
    {
        _fMyGameIndex =  0;
        already_Game = false;

        bool bNoBeforeClear = false;
        // With clearStage 5 the check reads listStageMapInfo[4]; a clear count of 0 there hides
        // the own row. A clearStage of 0 or less skips the check.
        int clearStage = Singleton<MyInfo>.Instance.m_HellOfFrameInfo.iClearStageNum;

        if(clearStage > 0) {
            if(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[clearStage - 1].iStage_ClearCount == 0) {
                // 전단계 클리어 못한경우
                m_ObjMyGameRankingItem.SetActive(false);
                m_ObjNoRank.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextNoRank, "ID_PopupKakaoRanking_NoRank");
            }
            else
                bNoBeforeClear = true;
        }
        else
            bNoBeforeClear = true;

        if (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count > 0) {
            string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
            int iMyNumber = 0;
            List<object> objs = new List<object>();
            for(int i = 0; i < itemCount; i++) {
                if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo [i].strChannel_ID)) {
                    _fMyGameIndex = i;
                    iMyNumber = i;
                    Mydata = SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo [i];
                }
                objs.Add (SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo [i]);
            }
            // Scroll target: in "me" mode with no paging start it is the player's row; otherwise
            // _StartRank is passed, which is a rank from the last ChangeValue request or 0 after a
            // reset.
            if (_bPushButtonMe) {
                if (_StartRank == 0) {
                    verticalScrollerGame.Reload(objs, 145f, _fMyGameIndex);
                } else {
                    verticalScrollerGame.Reload (objs, 145f, _StartRank);
                }
            } else {
                verticalScrollerGame.Reload(objs, 145f, _StartRank);
            }


            // The button sprite is chosen from m_bHeartStatus and then the button is hidden again,
            // so only the matching heart icon stays visible.
            if(bNoBeforeClear) {
                m_ObjMyGameRankingItem.SetActive(true);
                // 하트
                m_PSCButton.gameObject.SetActive(true);
                m_ObjHeartOff.SetActive(false);
                m_ObjHeartOn.SetActive(false);
                if(!SingletonNotCreate<CMainSceneManager>.Instance.m_bHeartStatus) {
                    m_PSCButton.SetSprite("b_gray");
                    m_ObjHeartOff.SetActive(true);
                }
                else {
                    m_PSCButton.SetSprite("b_pink");
                    m_ObjHeartOn.SetActive(true);
                }
                m_PSCButton.gameObject.SetActive(false);
            
                // 내정보
                if (SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID > 0) {
                    m_PSCFrame1.SetSprite("frame_" + SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID);
                    m_PSCFrame2.SetSprite("frame_" + SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeID);
                }
                else {
                    m_PSCFrame1.SetSprite("frame_" + 100);
                    m_PSCFrame2.SetSprite("frame_" + 100);
                }
                m_UITextMyRank.mText = string.Empty;
                if (m_PSCMyMedal != null) {
                    m_PSCMyMedal.gameObject.SetActive(false);
                }
                // Current rank 1 to 3 gets a medal and the special backboard, for example rank 2
                // gives i_rank_2, bg_rank_2 and fx_rank_2; rank 0 or 4 and above shows the rank
                // text on the normal board.
                if (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No > 0 && SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No < 4) {
                    m_UITextMyRank.mText = string.Empty;
                    if (m_PSCMyMedal != null) {
                        m_PSCMyMedal.gameObject.SetActive(true);
                        m_PSCMyMedal.SetSprite("i_rank_" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No);
                        m_PSCMyMedal.GetComponent<Image>().SetNativeSize();
                    }
                    m_PSCRankingNormalBackBoard.gameObject.SetActive(false);
                    m_PSCRankingBackBoard.gameObject.SetActive(true);
                    m_PSCRankingBackBoard.SetSprite("bg_rank_" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No);
                    m_PSCRankingBackBoardFx.SetSprite("fx_rank_" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iGameCurrentRank_No);
 
                } else {
                    if (m_PSCMyMedal != null) {
                        m_PSCMyMedal.gameObject.SetActive(false);
                    }
                    CLocalizeManager.LocalizeLabel(SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.strGameCurrentRank_No, m_UITextMyRank);
                    m_PSCRankingNormalBackBoard.gameObject.SetActive(true);
                    m_PSCRankingBackBoard.gameObject.SetActive(false);
                }

                // Guests override everything above: rank "0", normal board, name GUEST and no
                // picture. The profile download below starts only for logged-in players.
                if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
                    CLocalizeManager.LocalizeLabelNickName (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, m_TextMyNickName);
                } else {
                    if (m_PSCMyMedal != null) {
                        m_PSCMyMedal.gameObject.SetActive(false);
                    }

                    CLocalizeManager.LocalizeLabel("0", m_UITextMyRank);
                    m_PSCRankingNormalBackBoard.gameObject.SetActive(true);
                    m_PSCRankingBackBoard.gameObject.SetActive(false);
                    m_PSCButton.gameObject.SetActive(false);
                    CLocalizeManager.LocalizeLabelNickName ("GUEST", m_TextMyNickName);
                    pic.gameObject.SetActive(false);
                }
                // Formats the accrued score with thousands separators before ToMoneyUnit, so
                // 1234567 first becomes 1,234,567.
                string strScore = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookRankingInfo.iAccrue_Score .ToString("###,##0").ToMoneyUnit() ;
                CLocalizeManager.LocalizeLabel(strScore, m_UITextMyScore);
                if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
                    StartCoroutine (DownLoadUserImage ());
                }
            }
                
        } else if(bNoBeforeClear) {
            // An empty game list with the own row allowed shows the player as first place with
            // score 0.
            m_ObjMyGameRankingItem.SetActive(true);

            m_UITextMyRank.mText = string.Empty;
            if (m_PSCMyMedal != null) {
                m_PSCMyMedal.gameObject.SetActive(true);
                m_PSCMyMedal.SetSprite("i_rank_1");
                m_PSCMyMedal.GetComponent<Image>().SetNativeSize();
            }
            m_PSCRankingNormalBackBoard.gameObject.SetActive(false);
            m_PSCRankingBackBoard.gameObject.SetActive(true);
            m_PSCRankingBackBoard.SetSprite("bg_rank_1");
            m_PSCRankingBackBoardFx.SetSprite("fx_rank_1");
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
                CLocalizeManager.LocalizeLabelNickName (SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name, m_TextMyNickName);
            } else {
                CLocalizeManager.LocalizeLabelNickName ("GUEST", m_TextMyNickName);
            }
            CLocalizeManager.LocalizeLabel("0", m_UITextMyScore);
        }

        // The rank button label names the other mode: in "me" mode it offers the first-place view,
        // otherwise the player's own position.
        CLocalizeManager.LocalizeLabel(m_UIGameRankDesc, "ID_PopupKakaoRanking_GameRankDesc");
        if (_bPushButtonMe) {
            CLocalizeManager.LocalizeLabel(m_UITextButtonRank, "ID_PopupKakaoRanking_Button1st");
        } else {
            CLocalizeManager.LocalizeLabel(m_UITextButtonRank, "ID_PopupKakaoRanking_ButtonMe");
        }
        CLocalizeManager.LocalizeLabel(m_UITextButtonReward, "ID_PopupKakaoRanking_ButtonReward");
    }

    /// <summary>
    /// Stores the heart setting and hides the button; the heart icons themselves are only reapplied
    /// on the next LoadDataGame.
    /// </summary>
    public void Set_HeartButton(bool bOn) {
        SingletonNotCreate<CMainSceneManager>.Instance.m_bHeartStatus = bOn;
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        m_PSCButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the opposite of the current heart status; the local flag is not changed here,
    /// Set_HeartButton is what stores a value.
    /// </summary>
    public void Click_HeartButton() {
        StartCoroutine(Singleton<CDataManager>.Instance.SendHeartSettingToServer(!SingletonNotCreate<CMainSceneManager>.Instance.m_bHeartStatus));
    }

    /// <summary>
    /// Jumps to the player's row as found by the last LoadDataFriend, or row 0 if the player was
    /// absent.
    /// </summary>
    public void JumpToIndexFriendInMe() {
        
        float tempIndex = _fMyIndex;
        verticalScrollerFriend.JumpToIndex(tempIndex);
    }

    public void JumpToIndexGameInMe() {
        float tempIndex = _fMyGameIndex;
        verticalScrollerGame.JumpToIndex(tempIndex);
    }

    /// <summary>
    /// Stops coroutines first so the tab, ranking and image coroutines cannot touch the references
    /// that are cleared next.
    /// </summary>
    void OnDestroy() {
        StopAllCoroutines();

        verticalScrollerFriend = null;
        verticalScrollerGame = null;
        tab_Friend = null; 
        tab_Game = null;
        panel_Friend = null;
        panel_Game = null;
        m_UITextTabFriend = null;
        m_UITextTabGame = null;
        m_UITextTitle = null; 
    }

    /// <summary>
    /// Reached only through the close tween's finish callback, which names it by string, so
    /// renaming it breaks closing.
    /// </summary>
    void Destroy_Popup()  {
        StopAllCoroutines();
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupRanking();
    }

	/// <summary>
	/// Required CBasePopup overrides, left empty; setup happens in Init_Popup instead.
	/// </summary>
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


    /// <summary>
    /// Must be called before the popup is shown: it sets the tab, parks the board at x -1500 where
    /// the opening tween starts, localizes the labels and starts the slide-in.
    /// </summary>
    public void Init_Popup(emListRankingType mType) {
        _RankingType = mType;
        _objMainBoard.transform.localPosition = new Vector3(-1500, 0, 0);
        if (_RankingType == emListRankingType.FRIEND) {
            m_ObjFriendBoard.SetActive(true);
            tab_Friend.SetSprite("b_rank_me_on");
            tab_Game.SetSprite("b_rank_me_off");
        } else {
            m_ObjGameBoard.SetActive(true);
            tab_Friend.SetSprite("b_rank_me_off");
            tab_Game.SetSprite("b_rank_me_on");
        }

        m_UITextNoRank.mText = string.Empty;
        m_ObjNoRank.SetActive(false);

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupKakaoRanking_Title");
        CLocalizeManager.LocalizeLabel(m_UITextTabFriend, "ID_PopupKakaoRanking_TabFriend");
        CLocalizeManager.LocalizeLabel(m_UITextTabGame, "ID_PopupKakaoRanking_TabGame");
        // Logged-in players get no guest prompt; guests see the guest text shifted 10 units down.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) { //FB 연동 되면
            m_ObjFriendKakao.SetActive(false);
        } else {
            CLocalizeManager.LocalizeLabel (m_UITextFriendKakao, "ID_PopupRanking_Guest");
            m_UITextFriendKakao.transform.localPosition = new Vector3(0, -10, 0);
        }

        Move_LargeBoard (false);
    }

    /// <summary>
    /// Both directions tween from -1500 to 0, and the curve decides the motion. The open curve runs
    /// 0 to 1.05 to 1, so the board slides in and overshoots slightly. The close curve runs 1 to
    /// 1.05 to 0, so the same from and to values move it back out. An existing TweenPosition is
    /// reused and reset before new values are set.
    /// </summary>
    public void Move_LargeBoard(bool isClose) {
        if (!isClose) {
            transform.localPosition = Vector3.zero;
            TweenPosition tweenPos = null;
            if (_objMainBoard.GetComponent<TweenPosition> () == null) {
                tweenPos = _objMainBoard.AddComponent<TweenPosition> ();
            } else {
                tweenPos = _objMainBoard.GetComponent<TweenPosition> ();
            }
            tweenPos.ResetToBeginning ();
            tweenPos.from = new Vector3 (-1500, 0, 0);
            tweenPos.to = new Vector3 (0, 0, 0);
            tweenPos.duration = 0.5f;
            tweenPos.ignoreTimeScale = false;
            tweenPos.animationCurve = new AnimationCurve (
				new Keyframe (0, 0, 0, 0),
				new Keyframe (0.7f, 1.05f, 0, 0),
				new Keyframe (1f, 1f, 0, 0)
			);

            EventDelegate onPointFinished = new EventDelegate ();
            // The finish callback is bound by method name, so Create_Friend and Destroy_Popup must
            // keep these exact names.
            onPointFinished.Set (gameObject.GetComponent<CPopupKakaoRanking> (), "Create_Friend");
            tweenPos.SetOnFinished (onPointFinished);
            tweenPos.Play ();
        } else {
            TweenPosition tweenPos = null;
            if (_objMainBoard.GetComponent<TweenPosition> () == null) {
                tweenPos = _objMainBoard.AddComponent<TweenPosition> ();
            } else {
                tweenPos = _objMainBoard.GetComponent<TweenPosition> ();
            }
            tweenPos.ResetToBeginning ();
            tweenPos.from = new Vector3 (-1500, 0, 0);
            tweenPos.to = new Vector3 (0, 0, 0);
            tweenPos.duration = 0.5f;
            tweenPos.ignoreTimeScale = false;
            tweenPos.animationCurve = new AnimationCurve (
				new Keyframe (0, 1f, 0, 0),
				new Keyframe (0.3f, 1.05f, 0, 0),
				new Keyframe (1f, 0, 0, 0)
			);

            EventDelegate onPointFinished = new EventDelegate ();
            onPointFinished.Set (gameObject.GetComponent<CPopupKakaoRanking> (), "Destroy_Popup");
            tweenPos.SetOnFinished (onPointFinished);
            tweenPos.Play ();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Runs after the slide-in: a grade change shows an up popup if positive or a down popup if
    /// negative, and is then reset to 0 so it appears once. After that the tab matching
    /// _RankingType is loaded.
    /// </summary>
    void Create_Friend() {
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeChange != 0) {
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeChange > 0) {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMyGrade(true);
            } else if (SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeChange < 0) {
                SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMyGrade(false);
            }
            SingletonNotCreate<CMainSceneManager>.Instance.m_nMyGradeChange = 0;
        }

        if (_RankingType == emListRankingType.FRIEND) {
            StartCoroutine (Cor_ClickTabFriend ());
        } else if (_RankingType == emListRankingType.GAME) {
            StartCoroutine (Cor_ClickTabGame ());
        }
    }

    public void Click_FacebookButton() {
        StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true, false));
    }

    /// <summary>
    /// Only requests friend data while the game tab is active, so tapping the current tab sends
    /// nothing; the Button variant also plays a click sound.
    /// </summary>
    public void Click_TabFriend() {
        if (_RankingType == emListRankingType.GAME) {
            StartCoroutine(Singleton<CDataManager>.Instance.SendFriendRankingToServer(true));
        }
    }


    public void Click_TabFriendButton()
    {
        if (_RankingType == emListRankingType.GAME) 
        {
            CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            StartCoroutine(Singleton<CDataManager>.Instance.SendFriendRankingToServer(true));
        }
    }

    public void Show_TabFriend() {
        StartCoroutine(Cor_ClickTabFriend());
    }

    /// <summary>
    /// Switches state and visuals at once and loads the list 0.2 seconds later. _StartRank is reset
    /// so a later game tab starts without a paging offset.
    /// </summary>
    IEnumerator Cor_ClickTabFriend() {
        _RankingType = emListRankingType.FRIEND;
        _StartRank = 0;
        tab_Friend.SetSprite("b_rank_me_on");
        tab_Game.SetSprite("b_rank_me_off");
        m_ObjFriendBoard.SetActive(true);
        m_ObjGameBoard.SetActive(false);
        panel_Friend.SetActive(true);
        panel_Game.SetActive(false);
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
            m_ObjGuestBoard.SetActive(true);
            CLocalizeManager.LocalizeLabel (UIText_FacebookConnect, "ID_PopupSetting_Connect");
            // While the stored FirstFacebook value is "0" (the default), guests see the
            // connect-reward offer with a count of 20; any other value shows the plain guest
            // message.
            if (CEncPlayerPreData.GetEncString ("FirstFacebook", "0").Equals ("0")) {
                CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_PopupShowMail_RewardFacebookConnect");
                UIText_FacebookConnect.transform.localPosition = new Vector3 (55, 3, 0);
                ObjFacebookReward.SetActive (true);
                if (UIText_FacebookRewardCount != null) {
                    CLocalizeManager.LocalizeLabel (UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount", "20");
                }
            } else {
                ObjFacebookReward.SetActive (false);
                CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_KakaoGuest_PopupGuestMessage");
            }
            
        } else {
            m_ObjGuestBoard.SetActive(false);
        }

        yield return new WaitForSeconds(0.2f);

        LoadDataFriend(SingletonNotCreate<CFileManger>.Instance.ListFacebookFriendRankingInfo.Count);
        already_Friend = true;
        yield return 0;
    }

    /// <summary>
    /// Requests a fresh game ranking in normal mode from rank 0, and only while the friend tab is
    /// active.
    /// </summary>
    public void Click_TabGame()
    {
        if (_RankingType == emListRankingType.FRIEND) 
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, false, 0, false));
        }
    }

    public void Click_TabGameButton()
    {
        if (_RankingType == emListRankingType.FRIEND) {
            CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, false, 0, false));
        }
    }

    public void Show_TabGame() {
        StartCoroutine(Cor_ClickTabGame());
    }

    /// <summary>
    /// already_Game stays false through the load and for one second after it, so ChangeValue
    /// ignores scrollbar changes during that time.
    /// </summary>
    IEnumerator Cor_ClickTabGame()
    {        
        already_Game = false;
        _RankingType = emListRankingType.GAME;
        tab_Friend.SetSprite("b_rank_me_off");
        tab_Game.SetSprite("b_rank_me_on");
        m_ObjFriendBoard.SetActive(false);
        m_ObjGameBoard.SetActive(true);
        panel_Friend.SetActive(false);
        panel_Game.SetActive(true);

        // Guests get no guest board and no show-rank button on this tab, and the reward button is
        // moved to x 0, y -430.
        if(!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin) {
            m_ObjGuestBoard.SetActive(false);
            m_ObjButtonShowRank.SetActive (false);
            m_ObjButtonReward.transform.localPosition = new Vector3(0, -430, 0);
        }
        if (_bPushButtonMe) {
            CLocalizeManager.LocalizeLabel(m_UITextButtonRank, "ID_PopupKakaoRanking_Button1st");
        } else {
            CLocalizeManager.LocalizeLabel(m_UITextButtonRank, "ID_PopupKakaoRanking_ButtonMe");
        }
        LoadDataGame(SingletonNotCreate<CFileManger>.Instance.ListFacebookGameRankingInfo.Count);

        yield return new WaitForSeconds(1f);
        already_Game = true;
        yield return 0;
    }

    /// <summary>
    /// Both set already_Game at once, which enables ChangeValue paging without the one-second wait.
    /// </summary>
    IEnumerator CorSet_AlreadyGame() {
        already_Game = true;
        yield return 0;
    }

    void Set_AlreadyGame() {
        already_Game = true;
    }

    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot (CCommonSoundManager.EFFECT_SOUND.Button_Close);
        Move_LargeBoard(true);
    }

    /// <summary>
    /// _bPushButtonMe is the mode flipped by the rank button and sent as the second argument of
    /// every game ranking request. _StartRank is the rank last used for paging, with 0 meaning
    /// start fresh.
    /// </summary>
    bool _bPushButtonMe = false;
    private int _StartRank = 0;

    /// <summary>
    /// Each press flips the mode, clears _StartRank and requests page 0 in the new mode, so paging
    /// restarts from the new view.
    /// </summary>
    public void Click_RankButton() {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (!_bPushButtonMe) {
            _bPushButtonMe = true;
            _StartRank = 0;
            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, true, 0, false));
        } else {
            _bPushButtonMe = false;
            _StartRank = 0;
            StartCoroutine(Singleton<CDataManager>.Instance.SendRankingToServer(true, false, 0, false));
        }
    }

    public void Click_RewardButton() {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRankingReward();
    }

    /// <summary>
    /// 프로필 사진
    /// </summary>
    /// <returns>The user image.</returns>
    IEnumerator DownLoadUserImage() {
        // Both values start as "-1"; a URL of "-1" or an empty URL hides the picture and ends the
        // coroutine.
        string strUserURL = "-1";
        string strUserChannelID = "-1";
        strUserURL = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL;
        strUserChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;

        if (strUserURL.Equals("-1") || string.IsNullOrEmpty (strUserURL)) {
            pic.gameObject.SetActive (false);
            yield break;
        } else {
            string strDir =  CPathManger.getBasePath() +"/";
            string TempsavePath = strUserURL;
            // The cache file is named <channelID>_<MD5 of URL>.jpg under the base path, so a
            // changed profile URL maps to a different file.
            string savePath = CPathManger.getBasePath() + "/" + strUserChannelID +"_"+ CEnc.CalculateMD5Hash(TempsavePath) + ".jpg";

            // With no cached file, the image is downloaded; the wait adds up frame times and gives
            // up after 8 seconds, hiding the picture.
            if (!File.Exists(savePath)) {
                string urlPath = strUserURL;
                WWW www = new WWW(urlPath);
                float fCurrectTime = 0f;
                while(!www.isDone) {
                    fCurrectTime += Time.deltaTime;
                    if(fCurrectTime > 8f) {
                        pic.gameObject.SetActive(false);                         
                        yield break;
                    }
                    yield return 0;
                }
 
                if(www.isDone) {
                    if(www.error == null) {
                        // The 128x128 texture is only a starting size; LoadImageIntoTexture
                        // replaces its contents with the downloaded image.
                        Texture2D img = new Texture2D(128, 128, TextureFormat.RGB24, false);
                        www.LoadImageIntoTexture(img);
                        // Images that MyUtil.isErrorImage flags are hidden instead of shown;
                        // assigning the texture is wrapped so any exception hides the picture too.
                        if(!MyUtil.isErrorImage(img)) {
                            try {
                                pic.gameObject.SetActive(true);
                                pic.GetComponent<RawImage>().texture = img;
                            } catch (Exception e) {
                                Debug.LogError("Exception : " + e);
                                pic.gameObject.SetActive(false);
                            }
                        }
                        else {
                            pic.gameObject.SetActive(false); 
                        }
                        img = null;
                    }
                    else {
                        pic.gameObject.SetActive(false);
                    }
                }
                else {
                    pic.gameObject.SetActive(false);
                }
            } else {
                WWW www = new WWW("file://" + savePath);
                yield return www;
                
                if(www.isDone) {
                    if (www.error == null) {
                        pic.gameObject.SetActive(true);
                        Texture2D tex=new Texture2D(128, 128, TextureFormat.RGB24,false);
                        tex.LoadImage(www.bytes);
                        pic.gameObject.SetActive(true);
                        pic.GetComponent<RawImage>().texture = tex;
                    } else {
                        pic.gameObject.SetActive(false);
                    }
                } else {
                    pic.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Guest-board widgets used by Cor_ClickTabFriend to show the connect prompt and the optional
    /// reward count.
    /// </summary>
    public GameObject m_ObjGuestBoard;
    public UGUI_CustomText m_UITextGuestMessage;

    public GameObject ObjFacebookReward;
    public UGUI_CustomText UIText_FacebookRewardCount;
    public UGUI_CustomText UIText_FacebookConnect;
}
