/*
 * Runs a popup that lists the friends a heart request can go to, lets the player tick them one by
 * one or all at once, and sends the ticked set. Init_Popup parks the board off-screen, sets its
 * labels and the empty-state message, then starts a slide-in tween whose finish event calls
 * Create_FriendList by name, and that call fills the scroller. Row taps, the select-all toggle and
 * the send button all share _ListFriend and two counters, and the select-all mark depends on
 * whether the counters are equal. A friend is eligible when the entry is not the player's own
 * channel ID and its iPossible_RequestHeart is 0, read from the shared friend list on CFileManger.
 * Closing runs the reverse slide and destroys the popup when it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using EnhancedUI;
using static Map_Define;

public class CPopupRequestHeart : CBasePopup
{
    /// <summary>
    /// Row taps on this scroller go to VerticalItemFriendRequestSelected, which Awake and Start
    /// both assign.
    /// </summary>
    public EnhancedScroller verticalScrollerFriendRequest = null;

    public UGUI_CustomText m_UITextTitle = null;
    public UGUI_CustomText m_UITextDescription = null;
    public UGUI_CustomText m_UITextNoFriend = null;
    public GameObject m_ObjNoFriend = null;
    public GameObject m_ObjFriendKakao = null;
    public UGUI_CustomText m_UITextFriendKakao = null;
    /// <summary>
    /// Set by the first full LoadDataFriendRequest run; once it is true, later calls return without
    /// rebuilding the rows.
    /// </summary>
    bool already_List = false;
    public GameObject Obj_FriendALLCheck;
    public UGUI_CustomText m_UITextFriendALL;
    public UGUI_CustomText m_UITextFriendSend;

    /// <summary>
    /// True while every eligible friend is ticked; it decides which way Click_FriendAllCheck flips
    /// the selection.
    /// </summary>
    private bool _bFriendAll = false;
    /// <summary>
    /// Number of eligible friends in the last built list; the select-all mark turns on when the
    /// ticked count reaches it.
    /// </summary>
    private int _nMaxFriendCheckCount = 0;
    /// <summary>
    /// Number of friends currently ticked; each tap and select-all keep it in step with
    /// _ListFriend, and sending needs it above 0.
    /// </summary>
    private int _nNowFriendCheckCount = 0;
    /// <summary>
    /// False until the list has been built once; the first build preselects every eligible friend,
    /// and later builds start with none ticked.
    /// </summary>
    private bool _bMakeFriendList = false;
    /// <summary>
    /// The last tapped row, kept so Reset_FriendList can update that friend's entry and refresh the
    /// row.
    /// </summary>
    private CSocialListItem _SelectFriendRequest = new CSocialListItem();
    /// <summary>
    /// Friends ticked for sending; this same list object is handed to the send coroutine.
    /// </summary>
    private List<CFileManger.mcd_FacebookUserInfo> _ListFriend = new List<CFileManger.mcd_FacebookUserInfo>();

    #region == Inherited Method ==

    public override void OnInit() { }
    public override void OnRenewal() { }
    public override void Callback_ClosePopup() { }
    public override void OnScreenChange(emOrientation type) { }

    #endregion

    #region == Unity Method ==

    void Awake()
    {
        verticalScrollerFriendRequest.itemSelected = VerticalItemFriendRequestSelected;
    }

    void Start()
    {
        verticalScrollerFriendRequest.itemSelected = VerticalItemFriendRequestSelected;
    }

    /// <summary>
    /// Toggles the tapped friend in or out of the selection, matched by channel ID, and updates the
    /// select-all mark. Example: with 3 eligible friends and 2 ticked, tapping the third adds it,
    /// the count becomes 3 and the mark turns on; tapping it again removes it and the count drops
    /// to 2.
    /// </summary>
    void VerticalItemFriendRequestSelected(EnhancedUI.ListItemBase listItemBase)
    {
        CSocialListItem cItem = listItemBase as CSocialListItem;
        _SelectFriendRequest = cItem;

        // An empty selection cannot hold the friend, so the lookup is skipped and the friend is
        // added.
        if (_ListFriend.Count > 0)
        {
            if (_ListFriend.Find(data => data.strChannel_ID == cItem.data.strChannel_ID) == null)
            {
                _nNowFriendCheckCount += 1;
                _ListFriend.Add(cItem.data);
            }
            else
            {
                _nNowFriendCheckCount -= 1;
                _ListFriend.Remove(cItem.data);
            }
        }
        else
        {
            _nNowFriendCheckCount += 1;
            _ListFriend.Add(cItem.data);
        }


        // The mark follows the counter, not the list contents, so the counter and the list must
        // stay in step.
        if (_nNowFriendCheckCount == _nMaxFriendCheckCount)
        {
            Obj_FriendALLCheck.SetActive(true);
            _bFriendAll = true;
        }
        else
        {
            Obj_FriendALLCheck.SetActive(false);
            _bFriendAll = false;
        }
    }

    /// <summary>
    /// Builds the scroller rows from the shared friend list, at most once per popup instance
    /// because of already_List. itemCount is expected to be that list's count, which is what
    /// Create_FriendList passes.
    /// </summary>
    void LoadDataFriendRequest(int itemCount)
    {
        if (!already_List)
        {
            _nMaxFriendCheckCount = 0;
            _nNowFriendCheckCount = 0;
            _ListFriend.Clear();

            if (Obj_FriendALLCheck != null)
            {
                Obj_FriendALLCheck.SetActive(false);
            }

            string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
            List<object> fullData = new List<object>();

            for (int i = 0; i < itemCount; ++i)
            {
                // m_bCheck is set on every entry, the player's own included, before the self skip:
                // all true on the first build and all false afterwards.
                if (!_bMakeFriendList)
                {
                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].m_bCheck = true;
                }
                else
                {
                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].m_bCheck = false;
                }

                if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
                {
                    continue;
                }

                // Only friends whose request flag is 0 are listed and counted toward the maximum.
                if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].iPossible_RequestHeart == 0)
                {
                    _nMaxFriendCheckCount += 1;

                    fullData.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i]);

                    // On the first build each listed friend is also preselected, so the counters
                    // end equal and the select-all mark is shown.
                    if (!_bMakeFriendList)
                    {
                        _ListFriend.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i]);
                        _nNowFriendCheckCount += 1;
                    }
                }
            }

            if (!_bMakeFriendList)
            {
                _bMakeFriendList = true;
                _bFriendAll = true;
                if (Obj_FriendALLCheck != null)
                {
                    Obj_FriendALLCheck.SetActive(true);
                }
            }

            // Reload receives only eligible entries; the player's own entry and flagged friends
            // are left out.
            verticalScrollerFriendRequest.Reload(fullData);
            already_List = true;
        }
    }

    /// <summary>
    /// Rebuilds the rows with nothing ticked, resets both counters and the selection, and shows the
    /// empty-state object when no friend is eligible. Unlike LoadDataFriendRequest, already_List
    /// does not block it.
    /// </summary>
    public void Set_DontRequestFriend()
    {
        _nMaxFriendCheckCount = 0;
        _nNowFriendCheckCount = 0;
        Obj_FriendALLCheck.SetActive(false);
        _bFriendAll = false;
        _ListFriend.Clear();
        
        string str_myChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
        int itemCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count;
        List<object> fullData = new List<object>();
        bool bNoFriend = true;

        for (int i=0; i<itemCount; ++i)
        {
            SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].m_bCheck = false;

            if (str_myChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
            {
                continue;
            }

            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].iPossible_RequestHeart == 0)
            {
                _nMaxFriendCheckCount += 1;

                fullData.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i]);

                bNoFriend = false;
            }
        }

        verticalScrollerFriendRequest.Reload(fullData);

        if (bNoFriend == true)
        {
            m_ObjNoFriend.SetActive(true);
        }
        else
        {
            m_ObjNoFriend.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the last tapped friend as no longer eligible by setting iPossible_RequestHeart to 1 on
    /// the shared entry, found by channel ID, and then refreshes that row. Later rebuilds skip this
    /// friend because they list only entries with 0. It returns without any change when no entry
    /// matches.
    /// </summary>
    public void Reset_FriendList()
    {
        CFileManger.mcd_FacebookUserInfo cFriendInfo = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Find(data => data.strChannel_ID.Equals(_SelectFriendRequest.data.strChannel_ID));

        if (cFriendInfo == null)
            return;

        cFriendInfo.iPossible_RequestHeart = 1;

        _SelectFriendRequest.Reset_UserInfo(cFriendInfo);
    }

    void Update()
    {
    }

    /// <summary>
    /// Plays the close sound, then runs the slide-out tween, which ends by destroying the popup.
    /// </summary>
    public void Click_CloseButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

        Move_LargeBoard(true);
    }

    /// <summary>
    /// Opens the popup. The board starts at x = -1500, the same point as the tween's from value.
    /// The empty-state check here uses the same eligibility test as the list builders, but the rows
    /// are filled only when the slide-in finishes.
    /// </summary>
    public void Init_Popup()
    {
        _objMainBoard.transform.localPosition = new Vector3(-1500, 0, 0);

        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupRequestHeart_Title");
        CLocalizeManager.LocalizeLabel(m_UITextDescription, "ID_PopupRequestHeart_Desc");
        CLocalizeManager.LocalizeLabel(m_UITextNoFriend, "ID_PopupRequestKey_NoFriend");

        m_ObjFriendKakao.SetActive(false);

        Obj_FriendALLCheck.SetActive(false);
        CLocalizeManager.LocalizeLabel(m_UITextFriendALL, "ID_PopupCommon_SelectAll");
        CLocalizeManager.LocalizeLabel(m_UITextFriendSend, "ID_PopupCommon_Send");

        bool bNofriend = true;
        string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
        int itemCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count;

        for (int i=0; i<itemCount; ++i)
        {
            if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
            {
                continue;
            }

            if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].iPossible_RequestHeart == 0)
            {
                bNofriend = false;
            }
        }

        if (bNofriend)
        {
            m_ObjNoFriend.SetActive(true);
        }
        else
        {
            m_ObjNoFriend.SetActive(false);
        }
        m_ObjFriendKakao.SetActive(false);

        Move_LargeBoard(false);
    }
    /// <summary>
    /// The slide-in tween's finish event calls this by name, so renaming it stops the list from
    /// loading.
    /// </summary>
    void Create_FriendList()
    {
        LoadDataFriendRequest(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count);
    }

    /// <summary>
    /// The slide-out tween's finish event calls this by name; the scene manager then removes the
    /// popup.
    /// </summary>
    void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupRequestHeart();
    }

    /// <summary>
    /// Slides the main board in or out with a single TweenPosition, reusing it if it exists. Both
    /// directions keep from at -1500 and to at 0, and the animation curve sets the direction
    /// because its value weights the two points. Opening: the curve goes from 0, to 1.05 at 70%, to
    /// 1, so x moves from -1500, overshoots to -1500 + 1500 × 1.05 = 75, and settles at 0.
    /// </summary>
    public void Move_LargeBoard(bool isClose)
    {
        if (isClose == false)
        {
            this.transform.localPosition = Vector3.zero;

            TweenPosition t = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                t = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                t = _objMainBoard.GetComponent<TweenPosition>();
            }

            // Resetting before the settings change lets a tween last used for the other direction
            // start again from its beginning.
            t.ResetToBeginning();

            t.from = new Vector3(-1500, 0, 0);
            t.to = new Vector3(0, 0, 0);
            t.duration = 0.5f;
            t.ignoreTimeScale = false;
            t.animationCurve = new AnimationCurve(new Keyframe(0f, 0.0f, 0f, 0f),
                                            new Keyframe(0.7f, 1.05f, 0f, 0f),
                                            new Keyframe(1f, 1f, 0f, 0f));

            // The finish callback is bound by method name, so Create_FriendList must keep that
            // name on this component.
            EventDelegate t_ed = new EventDelegate();
            t_ed.Set(this.gameObject.GetComponent<CPopupRequestHeart>(), "Create_FriendList");
            t.SetOnFinished(t_ed);
            t.Play();
        }
        else
        {
            TweenPosition t = null;

            if (_objMainBoard.GetComponent<TweenPosition>() == null)
            {
                t = _objMainBoard.AddComponent<TweenPosition>();
            }
            else
            {
                t = _objMainBoard.GetComponent<TweenPosition>();
            }

            t.ResetToBeginning();

            t.from = new Vector3(-1500, 0, 0);
            t.to = new Vector3(0, 0, 0);
            t.duration = 0.5f;
            t.ignoreTimeScale = false;
            // Reversed curve: from 1, to 1.05 at 30%, to 0, so the board nudges right to x = 75
            // and then slides back to -1500.
            t.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f),
                                            new Keyframe(0.3f, 1.05f, 0f, 0f),
                                            new Keyframe(1f, 0.0f, 0f, 0f));

            EventDelegate t_ed = new EventDelegate();
            t_ed.Set(this.gameObject.GetComponent<CPopupRequestHeart>(), "Destroy_Popup");
            t.SetOnFinished(t_ed);
            t.Play();

            //사운드
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
    }

    /// <summary>
    /// Sends only when at least one friend is ticked. The busy indicator is shown before the
    /// coroutine starts, and the request type marks this as a lives request.
    /// </summary>
    public void Click_FriendAllSend()
    {
        if (_nNowFriendCheckCount > 0)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true);
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
            StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.SendMessageForKakao(_ListFriend, "친구를 초대합니다.", emPopupFriendType.emPopupFriendType_RequestLives));
        }
    }

    /// <summary>
    /// Flips between all ticked and none ticked, rebuilds _ListFriend and the shared m_bCheck
    /// flags, then tells the scroller to update its rows. The selection is cleared first, so
    /// earlier taps never mix with the result.
    /// </summary>
    public void Click_FriendAllCheck()
    {
        _ListFriend.Clear();

        if (_bFriendAll == true)
        {
            // Unticking clears m_bCheck on every entry except the player's own, whether eligible
            // or not.
            _nNowFriendCheckCount = 0;
            _bFriendAll = false;
            Obj_FriendALLCheck.SetActive(false);
            string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
            int itemCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count;
            for (int i = 0; i < itemCount; ++i)
            {
                if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
                {
                    continue;
                }
                SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].m_bCheck = false;
            }
        }
        else
        {
            // Ticking sets the count straight to the maximum from the last build, while the list
            // is refilled from the current eligibility flags.
            _nNowFriendCheckCount = _nMaxFriendCheckCount;
            _bFriendAll = true;
            Obj_FriendALLCheck.SetActive(true);

            string strMyChannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;
            int itemCount = SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo.Count;

            for (int i = 0; i < itemCount; ++i)
            {
                if (strMyChannelID.Equals(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].strChannel_ID))
                {
                    continue;
                }
                if (SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].iPossible_RequestHeart == 0)
                {
                    SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i].m_bCheck = true;

                    _ListFriend.Add(SingletonNotCreate<CFileManger>.Instance.ListFacebookPlayedFriendInfo[i]);
                }
            }
        }
        verticalScrollerFriendRequest.Set_Check(_bFriendAll);
    }

    #endregion
}
