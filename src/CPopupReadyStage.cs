/*
 * Runs the popup shown before a puzzle stage starts. Init_Popup loads the chosen stage's files and
 * parses its level data into the shared MyGameInfo.mcd_playInfo through InitStageManger. It then
 * sums up the stage goals with WhatIsTheMission and sets up the move-item toggle, the guest or
 * Facebook board and the localized labels. The board slides in with a TweenPosition whose finish
 * callback, Move_GameUITop, unlocks the buttons and starts the server stage-info request; friend
 * rankings fill the EnhancedScroller when UpdateRankingInfo is called. Starting or closing slides
 * the board back out, and the finish callback, found by method name through EventDelegate, changes
 * scene or destroys the popup through CMainSceneManager. State is shared through singletons and
 * encrypted player prefs, and m_bPushButton makes the start, boss and close clicks one-shot.
 */
using UnityEngine;
using System.Collections;
using EnhancedUI;
using SimpleJSON;
using System.Collections.Generic;

public class CPopupReadyStage : CBasePopup
{
    /// <summary>
    /// Static, so one value is shared by every instance and outlives the popup; this class only
    /// ever sets it to true, in OnCloseClick, when the popup was opened outside a game.
    /// </summary>
    [HideInInspector] public static bool update_Possible = false;

    /// <summary>
    /// Friend ranking list; Start hooks its selection callback, and LoadDataFriend fills it once
    /// and jumps to the player's own row.
    /// </summary>
    public EnhancedScroller verticalScrollerFriend;

    public UGUI_CustomText          m_UITextLevelText;
	public UGUI_CustomText          m_UITextStart;
    public UGUI_CustomText          m_UITextMyRank;
    public UGUI_CustomText          m_UITextAllRank;

    public PackerSpriteChanger      m_PSCMyButton;
    public PackerSpriteChanger      m_PSCAllButton;

    /// <summary>
    /// m_PSCMissionItem is the icon of the single-mission layout, while m_PSCMissionItem1 and
    /// m_PSCMissionItem2 are the two slots of the multi-mission layout that WhatIsTheMission fills
    /// in order.
    /// </summary>
    public PackerSpriteChanger      m_PSCMissionItem;
    public PackerSpriteChanger      m_PSCMissionItem1;
    public PackerSpriteChanger      m_PSCMissionItem2;
    public PackerSpriteChanger      m_PSCMissionBoss;

    public PackerSpriteChanger      m_PSCItemImage;

    /// <summary>
    /// m_UITextMissionCount pairs with the single-mission icon, and m_UITextMissionCount1 and
    /// m_UITextMissionCount2 pair with the two multi-mission slots.
    /// </summary>
    public UGUI_CustomText          m_UITextMission;
    public UGUI_CustomText          m_UITextMissionCount;
    public UGUI_CustomText          m_UITextMissionCount1;
    public UGUI_CustomText          m_UITextMissionCount2;

    public UGUI_CustomText          m_UITextRubyCount;

    /// <summary>
    /// The buy board and the use board are shown one at a time: buy when the player owns no block
    /// items, use (with m_ObjCheck as the equipped tick) when at least one is owned.
    /// </summary>
    public GameObject               m_ObjBuyBoard;
    public GameObject               m_ObjUseBoard;
    public GameObject               m_ObjCountBar;
    public GameObject               m_ObjCheck;

    /// <summary>
    /// Exactly one of these two layouts is active after WhatIsTheMission, chosen by whether more
    /// than one mission kind is present.
    /// </summary>
    public GameObject               m_ObjOneMission;
    public GameObject               m_ObjMultiMission;

    /// <summary>
    /// The guest board is shown when the player is not logged in to Facebook; the loading object is
    /// hidden once ranking data arrives or when the player is offline.
    /// </summary>
    public GameObject               m_ObjGuestBoard;
    public GameObject               m_ObjLoading;

    public UGUI_CustomText          m_UITextGuestMessage;

    public UGUI_CustomText          m_UITextUse;
    public UGUI_CustomText          m_UITextItemCount;

    /// <summary>
    /// Stage number counted from 1; every lookup uses listStageMapInfo[m_nStageIndex - 1], so 0 or
    /// a value past the list length throws.
    /// </summary>
    int                 m_nStageIndex;
    bool                m_bBossStage = false;
    /// <summary>
    /// Set false and then true around the server request in CorLoadStagePlayInfoData; it becomes
    /// true once that request coroutine has been started, not when it finishes.
    /// </summary>
    bool                _bCrateMiniMapOk = false;
    /// <summary>
    /// True when the popup was opened from inside a game; it picks GameToGameScene over
    /// MapToGameScene and skips reloading the stage info file.
    /// </summary>
    public bool         m_bInGame = false;

    /// <summary>
    /// The CBasePopup hooks are left empty; all setup happens in Init_Popup, which the caller must
    /// invoke after creating the popup.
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

    void Start()
	{
        // Selecting a row in the friend list stores that row as _SelectFriend.
        verticalScrollerFriend.itemSelected = VerticalItemFriendSelected;
	}
    
    void VerticalItemFriendSelected(EnhancedUI.ListItemBase listItemBase)
    {
        // The 'as' cast yields null when the row is not a FriendInfo, so _SelectFriend can become
        // null here.
        FriendInfo item = listItemBase as FriendInfo;
        _SelectFriend = item;
    }

    public void Click_FacebookButton()
    {
        // The login coroutine runs on this popup's MonoBehaviour, so destroying the popup stops it
        // along with every other coroutine started here.
        StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true, false));
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Stops the tween follow-ups, such as Go_MapScene, that are still waiting when the popup
        // is destroyed, so they never touch the released references below.
        StopAllCoroutines();

        m_UITextLevelText        = null;
        m_UITextStart           = null;
        m_UITextMyRank          = null;
        m_UITextAllRank         = null;

        m_PSCMyButton           = null;
        m_PSCAllButton          = null;

        m_PSCMissionItem        = null;
        m_PSCMissionBoss        = null;

        m_PSCItemImage          = null;

        m_UITextMission         = null;
        m_UITextMissionCount    = null;

        m_UITextRubyCount       = null;

        m_ObjBuyBoard           = null;
        m_ObjUseBoard           = null;
        m_ObjCountBar           = null;
        m_ObjCheck              = null;

        m_UITextUse             = null;
        m_UITextItemCount       = null;
    }

    /// <summary>
    /// Prepares the popup for stage nStageNum (counted from 1). It loads the play file and, on
    /// success, parses the level and shows the missions. It then sets up the item, ruby and social
    /// boards, marks boss stages and starts the slide-in. bingame is stored only after the mission
    /// setup, and the slide-in runs last, so the finish callback sees a fully built popup.
    /// </summary>
    public void Init_Popup(int nStageNum, bool bingame)
    {
        // Clears the single-mission texts first, because WhatIsTheMission writes them only for
        // missions that are present, and a failed file load skips it entirely.
        m_UITextMissionCount.mText = string.Empty;
        m_UITextMission.mText = string.Empty;

        // Parks the board off-screen at the same x the slide-in tween starts from, so nothing
        // flickers in the centre before the tween runs.
        _objMainBoard.transform.localPosition = new Vector3(-1500, 0, 0);
        SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext = false;

        m_nStageIndex = nStageNum;

        // The current stage is written to the user info before loading, and the save below
        // persists it.
        CFileManger.mcd_userInfo.iStage_current = m_nStageIndex;
        
        // Drops the previous stage's friend ranking so LoadDataFriend cannot show stale rows for
        // this stage.
        SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Clear();

        // The play file is looked up by the iStage_Number of the map entry, not by the popup index
        // itself; the mission display and the chat reset run only when this load returns true.
        if (SingletonNotCreate<CFileManger>.Instance.LoadStagePlayFile(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_current - 1].iStage_Number))
        {
            MyGameInfo.StartGamePlay();

            //InitMap
            StartCoroutine(InitStageManger());

            // Resets iImsi_Chat and saves the user info, which also stores the iStage_current set
            // above.
            CFileManger.mcd_userInfo.iImsi_Chat = 0;
            CFileManger.SaveUserInfoFile();

            WhatIsTheMission();
        }
        m_bInGame = bingame;

        //BlockItemInfo
        if (CFileManger.mcd_userInfo.iItem_block <= 0)
        {
            CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 0);
            m_PSCItemImage.SetSprite("i_game_item_3_off");
            m_ObjCheck.SetActive(false);
            SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = false;
            CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupStageReady_BlockItemCount", "" + CFileManger.mcd_userInfo.iItem_block);
            m_ObjCountBar.SetActive(false);
            m_ObjUseBoard.SetActive(false);
        }
        else
        {
            // The saved equip flag (0 or 1) in encrypted prefs brings back the player's last
            // toggle choice when items are owned.
            if (CEncPlayerPreData.GetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 0) == 0)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = false;
            }
            else
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = true;
            }

            m_ObjBuyBoard.SetActive(false);
            m_ObjUseBoard.SetActive(true);
            // The flag is written back and the tick and label are synced to the restored choice,
            // so prefs, CMainSceneManager and the UI all agree before the player touches the
            // toggle.
            if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck)
            {
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 0);
                m_ObjCheck.SetActive(false);
                CLocalizeManager.LocalizeLabel(m_UITextUse, "ID_PopupReadyStage_ItemUse");
            }
            else
            {
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 1);
                m_ObjCheck.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextUse, "ID_PopupReadyStage_ItemUnLock");
            }

            m_PSCItemImage.SetSprite("i_game_item_3");
            m_ObjCountBar.SetActive(true);
            CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupStageReady_BlockItemCount", "" + CFileManger.mcd_userInfo.iItem_block);
        }
        
        // The ruby count reuses the block-item-count format, filled from the first entry of
        // listItemInfo.
        CLocalizeManager.LocalizeLabel(m_UITextRubyCount, "ID_PopupStageReady_BlockItemCount", "" + SingletonNotCreate<CFileManger>.Instance.listItemInfo[0].strItem_ruby);

        CLocalizeManager.LocalizeLabel(m_UITextStart, "ID_PopupStageReady_PlayButton");
        CLocalizeManager.LocalizeLabel(m_UITextMyRank, "ID_PopupStageBase_MyRank");
        CLocalizeManager.LocalizeLabel(m_UITextAllRank, "ID_PopupStageBase_AllRank");

        // Guest players get the Facebook connect board; logged-in players keep the loading object
        // until UpdateRankingInfo, unless they are offline.
        if (!SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            m_ObjLoading.SetActive(false);
            m_ObjGuestBoard.SetActive(true);
            CLocalizeManager.LocalizeLabel(UIText_FacebookConnect, "ID_PopupSetting_Connect");
            // "FirstFacebook" still at its default "0" means the connect reward has not been
            // claimed, so the reward message, the moved label position and the reward count of 20
            // are shown.
            if (CEncPlayerPreData.GetEncString("FirstFacebook", "0").Equals("0"))
            {
                CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_PopupShowMail_RewardFacebookConnect");
                UIText_FacebookConnect.transform.localPosition = new Vector3(55, 3, 0);
                ObjFacebookReward.SetActive(true);
                // UIText_FacebookRewardCount may be unassigned in some prefabs, so it is
                // null-checked while ObjFacebookReward is not.
                if (UIText_FacebookRewardCount != null)
                {
                    CLocalizeManager.LocalizeLabel(UIText_FacebookRewardCount, "ID_PopupSetting_FBGiftCount", "20");
                }
            }
            else
            {
                ObjFacebookReward.SetActive(false);
                CLocalizeManager.LocalizeLabel(m_UITextGuestMessage, "ID_KakaoGuest_PopupGuestMessage");
            }
        }
        else
        {
            if (!Singleton<MyInfo>.Instance.isOnline)
            {
                m_ObjLoading.SetActive(false);
            }
        }
        // The stage info file is loaded only when opened from the map; from a game the caller is
        // relied on to have loaded it already.
        if (!m_bInGame)
        {
            SingletonNotCreate<CFileManger>.Instance.LoadStageInfoFile(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[m_nStageIndex - 1].iStage_Number);
        }
        // iBoss_Type above 0 marks a boss stage; Click_BossDifficult refuses to run unless this
        // flag is set.
        if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[m_nStageIndex - 1].iBoss_Type > 0)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.m_bBossStage = true;
        }
        else
        {
            SingletonNotCreate<CMainSceneManager>.Instance.m_bBossStage = false;
        }

        // int.Parse throws a FormatException if strLine_Number is not a plain integer; the parsed
        // line number is what the level label shows, not m_nStageIndex.
        int Level = int.Parse(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[m_nStageIndex - 1].strLine_Number);
        // The key's own localized text, two spaces and the level are passed as the format
        // argument; for level 12 the argument is that text followed by "  12".
        CLocalizeManager.LocalizeLabel(m_UITextLevelText, "ID_PopupStageReady_Level", CLocalizeManager.GetLocalizeText("ID_PopupStageReady_Level") + "  " + Level);

        // The slide-in starts only after every label is set, and its finish callback enables the
        // buttons and starts the server request.
        Move_LargeBoard();

        // The very first time stage 1 opens while the highest reached stage is 1, the popup starts
        // the game by itself; the one-time pref is set after OnStartClick returns.
        if (CEncPlayerPreData.GetEncInt(MyGameInfo.Instance.mcd_playerPreKeys.strKey_FirstOneStageStart, 0) == 0 && nStageNum == 1 && CFileManger.mcd_userInfo.iStage_max == 1)
        {
            OnStartClick();
            CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.mcd_playerPreKeys.strKey_FirstOneStageStart, 1);
        }
    }

    /// <summary>
    /// Slides the board in from x -1500 to 0 over 0.5 s and, when done, calls Move_GameUITop by
    /// name. The top game UI is moved aside first with the same calls Move_Destroy and
    /// Start_AniAndGoGame make with true, which suggests the flag picks the direction.
    /// </summary>
    public void Move_LargeBoard()
    {
        // CGameUITopManager may not exist in the current scene, so its calls are skipped when its
        // instance is null.
        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(false);
            SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(false);
        }

        // The popup root is centred; only the inner board is animated.
        this.transform.localPosition = Vector3.zero;
        TweenPosition mTween = null;
        // Reuses the board's TweenPosition when one exists, because Move_Destroy and Show_AniClose
        // drive the same component, and adding a second would make two tweens fight over the
        // position.
        if (_objMainBoard.GetComponent<TweenPosition>() == null)
        {
            mTween = _objMainBoard.AddComponent<TweenPosition>();
        }
        else
        {
            mTween = _objMainBoard.GetComponent<TweenPosition>();
        }
        // ResetToBeginning rewinds a reused tween so Play starts from the new from value, not from
        // where an earlier run stopped.
        mTween.ResetToBeginning();

        mTween.from             = new Vector3(-1500, 0, 0);
        mTween.to               = new Vector3(0, 0, 0);

        mTween.duration         = 0.5f;
        mTween.ignoreTimeScale  = false;
        // The curve maps time to the lerp factor from "from" to "to": at 70% (0.35 s) the factor
        // is 1.05, so x = -1500 + 1.05 × 1500 = 75, overshooting past centre before settling at 0.
        mTween.animationCurve   = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.7f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));

        EventDelegate mLaegePopup = new EventDelegate();
        // EventDelegate finds the callback by method name, so renaming Move_GameUITop (private)
        // silently breaks the hand-off.
        mLaegePopup.Set(this.gameObject.GetComponent<CPopupReadyStage>(), "Move_GameUITop");
        mTween.SetOnFinished(mLaegePopup);

        mTween.Play();
    }

    /// <summary>
    /// Called only when the slide-in finishes: it unlocks OnBuyItemClick and starts the server data
    /// step, so neither can happen while the board is still moving.
    /// </summary>
    private void Move_GameUITop()
    {
        m_bButtonClickAble = true;
        StartCoroutine(CorStageDataDownToSever());
    }

    /// <summary>
    /// Reply handler for the update-stage message: 1 sends the player back to the title scene and
    /// destroys the popup, while 0 and any other value do nothing.
    /// </summary>
    private void CallBack_UpdateStage(Map_Define.emMessagePopupType mPopupType, int result)
    {
        if (result == 0)
        {
        }
        else if (result == 1)
        {
            // The map-touch block is lifted first so the map does not stay locked after this popup
            // goes away.
            if (SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch)
            {
                SingletonNotCreate<CMainSceneManager>.Instance.m_bBlockMapStageTouch = false;
            }
            SingletonNotCreate<CMainSceneManager>.Instance.m_goTitleScene = true;
            Destroy_Popup();
        }
    }

    /// <summary>
    /// Shows the pending update-stage message at most once, then, after 0.1 s, runs the stage data
    /// request and waits for it.
    /// </summary>
    public IEnumerator CorStageDataDownToSever()
    {
        // The flag is cleared right after the popup is created, so reopening the ready popup does
        // not show the message again.
        if (SingletonNotCreate<CMainSceneManager>.Instance.updateStagePopupReady)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_UpdateStage, string.Empty, CallBack_UpdateStage);
            SingletonNotCreate<CMainSceneManager>.Instance.updateStagePopupReady = false;
        }
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(CorLoadStagePlayInfoData());
    }

    /// <summary>
    /// Parses the current stage's level data into MyGameInfo.mcd_playInfo. The main array is read
    /// with one running cursor, _startY, so every field must be read in the file's exact order; one
    /// read too many or too few shifts every later value. Zone and background data come from other
    /// arrays with their own cursors, placed between the main array's head and its tail. The only
    /// yield is at the end, so the whole parse finishes inside the StartCoroutine call.
    /// </summary>
    IEnumerator InitStageManger()
    {
        int _startY = 0;
        int _startBlock = 0;
        // The 108 default is overwritten by the first array entry before it is used.
        int _mapImage_index = 108;

        JSONArray StagePlayNowJsonArray = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayNowData();

        // The head of the main array is entry 0 (map image), entry 1 (string), entry 2 (skipped)
        // and entry 3 (count of use-item entries), followed by that many use-item values and then
        // the continue-type state.
        _mapImage_index = StagePlayNowJsonArray[_startY++].AsInt;
        string temp = (string)StagePlayNowJsonArray[_startY++];
        // The third entry is passed over without reading so the cursor lands on the use-item
        // count.
        _startY++;

        _startBlock = StagePlayNowJsonArray[_startY++].AsInt;
        MyInfo.Instance.m_stUserInfo.nMaxItem = _startBlock;
        // The use-item count sizes both nMaxItem and npUseItem; for a count of 3, entries 4 to 6
        // fill the array and entry 7 is nContinueTypeState.
        MyGameInfo.mcd_playInfo.npUseItem = new int[_startBlock];
        for (int i = 0; i < _startBlock; i++)
        {
            MyGameInfo.mcd_playInfo.npUseItem[i] = StagePlayNowJsonArray[_startY++].AsInt;
        }
        MyGameInfo.mcd_playInfo.nContinueTypeState = StagePlayNowJsonArray[_startY++].AsInt;

        int nStartX1 = 0;
        int nStartX2 = 0;
        int nStartX3 = 0;

        JSONArray StagePlayNowJsonArray_New = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayNewStagePlayNowData();
        JSONArray StagePlayNowJsonArrayBgLayer1 = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer1NowData();
        JSONArray StagePlayNowJsonArrayBgLayer2 = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer2NowData();
        JSONArray StagePlayNowJsonArrayBgLayer3 = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBgLayer3NowData();

        MyGameInfo.mcd_playInfo.jaNewBlockType  = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageDropBlockType();
        MyGameInfo.mcd_playInfo.jaNewBlockColor = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageDropBlockColor();

        // The new-style block array holds three layers back to back, each layer 324 ints of
        // (object, option, count) triples, and is parsed only when present and non-empty.
        if (StagePlayNowJsonArray_New != null)
        {
            if (StagePlayNowJsonArray_New.Count > 0)
            {
                for (int num = 0; num < MyGameInfo.mcd_playInfo.numShells; num++)
                {
                    MyGameInfo.mcd_playInfo.stZone1[num].nObject    = StagePlayNowJsonArray_New[nStartX1++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone1[num].nOpt       = StagePlayNowJsonArray_New[nStartX1++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone1[num].nCount     = StagePlayNowJsonArray_New[nStartX1++].AsInt;

                    // Layer 2 of cell num starts 324 entries after layer 1: for num 0 layer 1
                    // reads 0 to 2, then nStartX2 = 3 - 3 + 324 = 324 reads 324 to 326, and layer
                    // 3 reads 648 to 650; for num 1 the reads are 3, 327 and 651.
                    nStartX2 = (nStartX1 - 3) + 324;
                    MyGameInfo.mcd_playInfo.stZone2[num].nObject    = StagePlayNowJsonArray_New[nStartX2++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone2[num].nOpt       = StagePlayNowJsonArray_New[nStartX2++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone2[num].nCount     = StagePlayNowJsonArray_New[nStartX2++].AsInt;

                    nStartX3 = (nStartX2 - 3) + 324;
                    MyGameInfo.mcd_playInfo.stZone3[num].nObject    = StagePlayNowJsonArray_New[nStartX3++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone3[num].nOpt       = StagePlayNowJsonArray_New[nStartX3++].AsInt;
                    MyGameInfo.mcd_playInfo.stZone3[num].nCount     = StagePlayNowJsonArray_New[nStartX3++].AsInt;
                }
            }
        }

        // Cursors are reset because the line-3 and slide arrays are separate arrays indexed from
        // 0.
        nStartX1 = 0;
        nStartX2 = 0;
        nStartX3 = 0;

        JSONArray StagePlayNowLine3Setting = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageLine3Setting();

        // The line-3 setting supplies three values to InitLine3Data, which the stage-type tests
        // below and the line-3 shell count and size fields used later may depend on.
        if (StagePlayNowLine3Setting != null && StagePlayNowLine3Setting.Count > 0)
        {
            MyGameInfo.mcd_playInfo.InitLine3Data(StagePlayNowLine3Setting[0].AsInt, StagePlayNowLine3Setting[1].AsInt, StagePlayNowLine3Setting[2].AsInt);
        }
        // Stage types 1 and 3 carry an extra line-3 block grid; type 2 carries slide blocks, and
        // any other type has neither.
        if (MyGameInfo.mcd_playInfo.m_nNewStageType == 1 || MyGameInfo.mcd_playInfo.m_nNewStageType == 3) //3줄
        {
            JSONArray StagePlayNowLayer3Block = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayLine3Block();

            if (StagePlayNowLayer3Block != null)
            {
                if (StagePlayNowLayer3Block.Count > 0)
                {
                    // Same three-layer layout as the main grid, but each layer is
                    // m_nLine3ShellCount triples long; with 20 shells layer 2 starts at 60 and
                    // layer 3 at 120.
                    for (int num = 0; num < MyGameInfo.mcd_playInfo.m_nLine3ShellCount; num++)
                    {
                        MyGameInfo.mcd_playInfo.stLine3Zone1[num].nObject    = StagePlayNowLayer3Block[nStartX1++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone1[num].nOpt       = StagePlayNowLayer3Block[nStartX1++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone1[num].nCount     = StagePlayNowLayer3Block[nStartX1++].AsInt;

                        nStartX2 = (nStartX1 - 3) + (MyGameInfo.mcd_playInfo.m_nLine3ShellCount * 3);
                        MyGameInfo.mcd_playInfo.stLine3Zone2[num].nObject    = StagePlayNowLayer3Block[nStartX2++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone2[num].nOpt       = StagePlayNowLayer3Block[nStartX2++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone2[num].nCount     = StagePlayNowLayer3Block[nStartX2++].AsInt;

                        nStartX3 = (nStartX2 - 3) + (MyGameInfo.mcd_playInfo.m_nLine3ShellCount * 3);
                        MyGameInfo.mcd_playInfo.stLine3Zone3[num].nObject    = StagePlayNowLayer3Block[nStartX3++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone3[num].nOpt       = StagePlayNowLayer3Block[nStartX3++].AsInt;
                        MyGameInfo.mcd_playInfo.stLine3Zone3[num].nCount     = StagePlayNowLayer3Block[nStartX3++].AsInt;
                    }
                }
            }
            // Type 3 also reads one clear count per entry of the multi-mode setting array, sizing
            // m_nMultModeClearCount to match.
            if (MyGameInfo.mcd_playInfo.m_nNewStageType == 3)
            {
                JSONArray MMSetting = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagemultiModeSetting();
                MyGameInfo.mcd_playInfo.m_nMultModeClearCount = new int[MMSetting.Count];
                for (int l = 0; l < MyGameInfo.mcd_playInfo.m_nMultModeClearCount.Length; l++)
                {
                    MyGameInfo.mcd_playInfo.m_nMultModeClearCount[l] = MMSetting[l].AsInt;
                }
            }
        }
        else if (MyGameInfo.mcd_playInfo.m_nNewStageType == 2)
        {
            // Slide data uses three arrays: per-group settings in triples (turn, form-keep,
            // position), and two cell arrays (blocks and backgrounds), each three layers of 9
            // cells per group.
            nStartX1 = 0;
            JSONArray StagePlayBlockSideNowData     = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStageBlockSlideTypeInfoNowData();
            JSONArray StagePlayBlockSideLayerNowData= SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBlockSlideNowData();
            JSONArray StagePlayBlockBgLayerNowData  = SingletonNotCreate<CFileManger>.Instance.GetJsonArrayStagePlayBlockBgSlideNowData();

            if (StagePlayBlockSideLayerNowData != null)
            {
                if (StagePlayBlockSideLayerNowData.Count > 0)
                {
                    // The division is done on ints before RoundToInt, so a remainder is dropped: 6
                    // setting entries give 2 groups and 7 give 2 as well; _realSize is then 2 × 9
                    // = 18 cells.
                    int _cnt        = Mathf.RoundToInt(StagePlayBlockSideNowData.Count / 3);
                    int _realSize   = _cnt * 9;
                    MyGameInfo.mcd_playInfo.InitSlideBlock(_cnt, 9);

                    int _nConut         = 0;
                    nStartX2            = 0;
                    nStartX3            = 0;
                    int _nStartXBg2     = 0;
                    int _nStartXBg3     = 0;
                    int _nStartXType    = 0;
                    int _nStartXBgType  = 0;
                    
                    // Walks every slide cell; one settings triple is consumed whenever a new group
                    // of 9 cells begins (num 0, 9, 18 ...), so groups and cells advance together.
                    for (int num = 0; num < _realSize; num++)
                    {
                        if (num % 9 == 0)
                        {
                            MyGameInfo.mcd_playInfo.stSlideZoneType[_nConut].nTurn       = StagePlayBlockSideNowData[_nStartXType++].AsInt;
                            MyGameInfo.mcd_playInfo.stSlideZoneType[_nConut].nFormKeep   = StagePlayBlockSideNowData[_nStartXType++].AsInt;
                            MyGameInfo.mcd_playInfo.stSlideZoneType[_nConut++].nPos      = StagePlayBlockSideNowData[_nStartXType++].AsInt;
                        }

                        MyGameInfo.mcd_playInfo.stSlideZone1[num].nObject    = StagePlayBlockSideLayerNowData[nStartX1++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone1[num].nOpt       = StagePlayBlockSideLayerNowData[nStartX1++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone1[num].nCount     = StagePlayBlockSideLayerNowData[nStartX1++].AsInt;

                        // Each layer is _realSize triples long: with 18 cells layer 2 starts 54
                        // entries after layer 1 and layer 3 another 54 later.
                        nStartX2 = (nStartX1 - 3) + (_realSize * 3);
                        MyGameInfo.mcd_playInfo.stSlideZone2[num].nObject    = StagePlayBlockSideLayerNowData[nStartX2++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone2[num].nOpt       = StagePlayBlockSideLayerNowData[nStartX2++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone2[num].nCount     = StagePlayBlockSideLayerNowData[nStartX2++].AsInt;

                        nStartX3 = (nStartX2 - 3) + (_realSize * 3);
                        MyGameInfo.mcd_playInfo.stSlideZone3[num].nObject    = StagePlayBlockSideLayerNowData[nStartX3++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone3[num].nOpt       = StagePlayBlockSideLayerNowData[nStartX3++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZone3[num].nCount     = StagePlayBlockSideLayerNowData[nStartX3++].AsInt;

                        // The background cell array has the same three-layer layout as the block
                        // array but its own cursor, _nStartXBgType.
                        MyGameInfo.mcd_playInfo.stSlideZoneBg1[num].nObject         = StagePlayBlockBgLayerNowData[_nStartXBgType++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg1[num].nOpt            = StagePlayBlockBgLayerNowData[_nStartXBgType++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg1[num].nCount          = StagePlayBlockBgLayerNowData[_nStartXBgType++].AsInt;

                        _nStartXBg2 = (_nStartXBgType - 3) + (_realSize * 3);
                        MyGameInfo.mcd_playInfo.stSlideZoneBg2[num].nObject         = StagePlayBlockBgLayerNowData[_nStartXBg2++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg2[num].nOpt            = StagePlayBlockBgLayerNowData[_nStartXBg2++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg2[num].nCount          = StagePlayBlockBgLayerNowData[_nStartXBg2++].AsInt;

                        _nStartXBg3 = (_nStartXBg2 - 3) + (_realSize * 3);
                        MyGameInfo.mcd_playInfo.stSlideZoneBg3[num].nObject         = StagePlayBlockBgLayerNowData[_nStartXBg3++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg3[num].nOpt            = StagePlayBlockBgLayerNowData[_nStartXBg3++].AsInt;
                        MyGameInfo.mcd_playInfo.stSlideZoneBg3[num].nCount          = StagePlayBlockBgLayerNowData[_nStartXBg3++].AsInt;
                    }
                }
            }
        }
        // Background layers 1 to 3 are separate arrays read at the same index; only layer 1's
        // presence and size gate the loop, and layers 2 and 3 are read as if they are just as
        // long.
        if (StagePlayNowJsonArrayBgLayer1 != null)
        {
            if (StagePlayNowJsonArrayBgLayer1.Count > 0)
            {
                nStartX1 = 0;
                nStartX2 = 0;
                nStartX3 = 0;

                // The background grid covers both play areas: the wider of the two widths times
                // the summed heights; with base 9 × 12 and line-3 7 × 3 the map is 9 × 15 = 135
                // cells, or 405 ints per layer.
                int _widthMax = Mathf.Max(MyGameInfo.mcd_playInfo.m_nBaseX, MyGameInfo.mcd_playInfo.m_nLine3Width);
                int _heightMax = MyGameInfo.mcd_playInfo.m_nBaseY + MyGameInfo.mcd_playInfo.m_nLine3Height;
                int mapSize = _widthMax * _heightMax;

                MyGameInfo.mcd_playInfo.InitBgLayerData(mapSize);

                for (int num = 0; num < mapSize; num++)
                {
                    MyGameInfo.mcd_playInfo.stZoneBg1[num].nObject    = StagePlayNowJsonArrayBgLayer1[nStartX1++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg1[num].nOpt       = StagePlayNowJsonArrayBgLayer1[nStartX1++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg1[num].nCount     = StagePlayNowJsonArrayBgLayer1[nStartX1++].AsInt;

                    // No layer offset here, because each background layer lives in its own array.
                    nStartX2 = (nStartX1 - 3);
                    MyGameInfo.mcd_playInfo.stZoneBg2[num].nObject    = StagePlayNowJsonArrayBgLayer2[nStartX2++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg2[num].nOpt       = StagePlayNowJsonArrayBgLayer2[nStartX2++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg2[num].nCount     = StagePlayNowJsonArrayBgLayer2[nStartX2++].AsInt;

                    nStartX3 = (nStartX2 - 3);
                    MyGameInfo.mcd_playInfo.stZoneBg3[num].nObject    = StagePlayNowJsonArrayBgLayer3[nStartX3++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg3[num].nOpt       = StagePlayNowJsonArrayBgLayer3[nStartX3++].AsInt;
                    MyGameInfo.mcd_playInfo.stZoneBg3[num].nCount     = StagePlayNowJsonArrayBgLayer3[nStartX3++].AsInt;
                }
            }
        }

        // The main cursor resumes right after nContinueTypeState; everything read between used
        // other arrays, so this order must match the file layout.
        MyGameInfo.mcd_playInfo.nQueryType  = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nQueryCount = StagePlayNowJsonArray[_startY++].AsInt;
        // nMaxNextLine and _startBlock both take this value; _startBlock is then reused as a
        // scratch variable in the loops below.
        MyGameInfo.mcd_playInfo.nMaxNextLine = _startBlock = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.fLifeTime = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.fCloseTime = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nCloseCombo = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.lCloseScore = StagePlayNowJsonArray[_startY++].AsInt;
        bool bTemp = false;
        MyGameInfo.mcd_playInfo.S_nCloseTotalDelete = StagePlayNowJsonArray[_startY++].AsInt;
        // One delete-block target per mission slot sets both the maximum and the remaining count;
        // WhatIsTheMission reads slots 0 to 8 as colour targets and slot 9 separately.
        for (int i = 0; i < Singleton<MyGameInfo>.Instance.MAX_MISSION; i++)
        {
            _startBlock = StagePlayNowJsonArray[_startY++].AsInt;

            MyGameInfo.mcd_playInfo.S_SetDeleteBlockMax(i, _startBlock);
            MyGameInfo.mcd_playInfo.S_SetDeleteBlock(i, _startBlock);
            if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(i) != 0)
            {
                bTemp = true;
            }
        }
        MyGameInfo.mcd_playInfo.nMaxGhostCount = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nDropBlockCount = StagePlayNowJsonArray[_startY++].AsInt;
        // A stored 1 means true and any other value false, both here and for bStartPos below.
        if (StagePlayNowJsonArray[_startY++].AsInt == 1)
        {
            bTemp = true;
        }
        else
        {
            bTemp = false;
        }
        MyGameInfo.mcd_playInfo.bNewLineRand   = bTemp;
        // Several fields are read with AsFloat while others, including fLifeTime and fCloseTime,
        // come through AsInt, so the file's number format matters per field.
        MyGameInfo.mcd_playInfo.fNewLineTime   = StagePlayNowJsonArray[_startY++].AsFloat;
        MyGameInfo.mcd_playInfo.nNewLineDelete = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nNewLineBlockCount = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.lStar1 = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.lStar2 = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.lStar3 = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar1GiftType = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar2GiftType = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar3GiftType = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar1GiftCount = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar2GiftCount = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.nStar3GiftCount = StagePlayNowJsonArray[_startY++].AsInt;
        if (StagePlayNowJsonArray[_startY++].AsInt == 1)
        {
            bTemp = true;
        }
        else
        {
            bTemp = false;
        }
        MyGameInfo.mcd_playInfo.bStartPos   = bTemp;
        MyGameInfo.mcd_playInfo.fDropSpeed  = StagePlayNowJsonArray[_startY++].AsFloat;
        MyGameInfo.mcd_playInfo.fSpeedupTime= StagePlayNowJsonArray[_startY++].AsFloat;
        MyGameInfo.mcd_playInfo.nSpeedupDelete= StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.fSpeedupUnit= StagePlayNowJsonArray[_startY++].AsFloat;

        // Two tables of numDownUpBlock entries each, line-up rates then next-block rates, in that
        // order.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.numDownUpBlock; i++)
        {
            MyGameInfo.mcd_playInfo.npLineupBlockRate[i] = StagePlayNowJsonArray[_startY++].AsInt;
        }

        for (int i = 0; i < MyGameInfo.mcd_playInfo.numDownUpBlock; i++)
        {
            MyGameInfo.mcd_playInfo.npNextBlockRate[i] = StagePlayNowJsonArray[_startY++].AsInt;
        }

        // One entry fewer than numDropBlocks is read into npBlockRandom.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.numDropBlocks - 1; i++)
        {
            MyGameInfo.mcd_playInfo.npBlockRandom[i] = StagePlayNowJsonArray[_startY++].AsInt;
        }

        int _changeBGType = 0;

        // The boss index is stored as is and also picks the boss stage type and the start talk
        // index below.
        _changeBGType = (MyGameInfo.mcd_playInfo.numBossIndex = StagePlayNowJsonArray[_startY++].AsInt);

        // Index 0 means no boss stage type.
        if (_changeBGType == 0)
        {
            MyGameInfo.mcd_playInfo.numBossStageType = 0;
            MyGameInfo.mcd_playInfo.numBossStageType = 0;
        }
        else if (_changeBGType == 40000)
        {
            // The value 40000 is matched before the parity tests and uses itself as the talk index
            // with stage type 2.
            MyGameInfo.mcd_playInfo.numBossStartTalkIndex = _changeBGType;
            MyGameInfo.mcd_playInfo.numBossStageType = 2;
        }
        else if (_changeBGType % 2 == 0)
        {
            // For an even index the talk index is 3n - 2, so index 4 gives 8 + 2 = 10, with stage
            // type 4.
            MyGameInfo.mcd_playInfo.numBossStartTalkIndex = (_changeBGType * 2) + (_changeBGType - 2);
            MyGameInfo.mcd_playInfo.numBossStageType = 4;
        }
        else
        {
            // The same 3n - 2 formula; for index 3 it gives 6 + 1 = 7, which is odd, so the stage
            // type becomes 1.
            MyGameInfo.mcd_playInfo.numBossStartTalkIndex = (_changeBGType * 2) + (_changeBGType - 2);
            MyGameInfo.mcd_playInfo.numBossStageType = MyGameInfo.mcd_playInfo.numBossStartTalkIndex % 2 == 0 ? 2 : 1;
        }

        MyGameInfo.mcd_playInfo.numSkinType = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.S_numBossHp = StagePlayNowJsonArray[_startY++].AsInt;

        int _nTempNum = 0;
        // Reads a count and that many percentages, then adds one final entry holding the rest of
        // 100; for count 2 with 30 and 50 the array is [30, 50, 20].
        int[] numbers = new int[StagePlayNowJsonArray[_startY++].AsInt + 1];
        for (int i = 0; i < numbers.Length; i++)
        {
            if (i < numbers.Length - 1)
            {
                numbers[i] = StagePlayNowJsonArray[_startY++].AsInt;
                _nTempNum += numbers[i];
            }
            else
            {
                numbers[i] = 100 - _nTempNum;
            }
        }

        // The next entry is read into _nTempNum, which is not read again in this method.
        _nTempNum = StagePlayNowJsonArray[_startY++].AsInt;

        // One entry per fruit kind; any positive value turns m_bEachFruitNew on, and it is never
        // turned off here.
        for (int i = 0; i < MyGameInfo.mcd_playInfo.numFruit; i++)
        {
            _startBlock = StagePlayNowJsonArray[_startY++].AsInt;
            if (_startBlock > 0)
            {
                MyGameInfo.mcd_playInfo.m_bEachFruitNew = true;
            }
        }
        // The tail of the main array: fish, bear, rail and mission targets, read in this fixed
        // order up to the statue clear number.
        MyGameInfo.mcd_playInfo.m_nFish = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nFishOne = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nFishThree = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nBearCount = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nFishAll = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nRailTurn = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nRailLine = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nRailMission = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nMissionHoneyGom = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nMissionMatchBlock = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nBlockMakePreBlink = StagePlayNowJsonArray[_startY++].AsInt;
        MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum = StagePlayNowJsonArray[_startY++].AsInt;
        // The continue count starts at 0 for every freshly parsed stage.
        MyGameInfo.mcd_playInfo.nContinue = 0;
        yield return 0;
    }

    /// <summary>
    /// Shows the stage goals from the parsed play info. A boss stage shows only the boss icon.
    /// Otherwise it first counts the mission kinds present, which picks the single or multi layout,
    /// then labels each present kind in a fixed order. In the multi layout _mixCheck sends the
    /// first kind to slot 1 and every later kind to slot 2, so with three or more kinds slot 2 ends
    /// up showing the last one.
    /// </summary>
    private void WhatIsTheMission()
    {
        int _nMissionIndex = 0;
        int _mixCheck = 0;

        CLocalizeManager.LocalizeLabel(m_UITextMission, "ID_PopupReadyStage_Mission");

        // Boss HP above 0 overrides every other mission; the icon name is the boss prefix plus the
        // boss index, such as "boss_3" for index 3.
        if (MyGameInfo.mcd_playInfo.S_numBossHp > 0)
        {
            m_ObjOneMission.SetActive(true);
            m_ObjMultiMission.SetActive(false);
            m_PSCMissionBoss.gameObject.SetActive(true);
            m_PSCMissionBoss.SetSprite(_strBoss + MyGameInfo.mcd_playInfo.numBossIndex);
            m_UITextMissionCount.mText = string.Empty;
            return;
        }

        // Each kind counts once toward _nMissionIndex, whatever its target value.
        if (MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum > 0)
        {
            _nMissionIndex++;
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0)
        {
            _nMissionIndex++;
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionMatchBlock > 0)
        {
            _nMissionIndex++;
        }
        if (MyGameInfo.mcd_playInfo.m_nBearCount > 0)
        {
            _nMissionIndex++;
        }
        if (MyGameInfo.mcd_playInfo.S_nCloseTotalDelete > 0)
        {
            _nMissionIndex++;
        }

        // The colour targets in delete-block slots 0 to 8 together count as a single mission kind,
        // however many of them are set.
        int nBlockMissionIndex = 0;
        for (int num = 1; num < 10; num++)
        {
            if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(num - 1) > 0)
            {
                nBlockMissionIndex++;
            }
        }

        if (nBlockMissionIndex > 0)
        {
            _nMissionIndex++;
        }
        // Slot 9 is a separate mission kind with its own icon.
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(9) > 0)
        {
            _nMissionIndex++;
        }

        // Two or more kinds switch to the multi layout; zero or one keeps the single layout.
        if (_nMissionIndex > 1)
        {
            m_ObjOneMission.SetActive(false);
            m_ObjMultiMission.SetActive(true);
        }
        else
        {
            m_ObjOneMission.SetActive(true);
            m_ObjMultiMission.SetActive(false);
        }

        // Statue is checked first, so in the multi layout it always takes slot 1.
        if (MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum > 0)
        {
            string contents = "" + MyGameInfo.mcd_playInfo.m_nMissionStatueClearNum;
            if (_nMissionIndex > 1)
            {
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem1.SetSprite(_strMission + "statue");
                _mixCheck++;
            }
            else
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "statue");
            }
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0)
        {
            string contents = "" + MyGameInfo.mcd_playInfo.m_nMissionHoneyGom;
            // In the single layout this kind writes the shared single-mission icon and count; in
            // the multi layout it takes slot 1 or 2 by _mixCheck, so with honey bear 5 and bear 3
            // honey goes to slot 1 and bear to slot 2.
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "honeyBear");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "honeyBear");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "honeyBear");
                }
                _mixCheck++;
            }
        }
        if (MyGameInfo.mcd_playInfo.m_nMissionMatchBlock > 0)
        {
            string contents = "" + MyGameInfo.mcd_playInfo.m_nMissionMatchBlock;
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "marble");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "marble");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "marble");
                }
                _mixCheck++;
            }
        }
        if (MyGameInfo.mcd_playInfo.m_nBearCount > 0)
        {
            string contents = "" + MyGameInfo.mcd_playInfo.m_nBearCount;
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "b20");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "b20");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "b20");
                }
                _mixCheck++;
            }
        }
        if (MyGameInfo.mcd_playInfo.S_nCloseTotalDelete > 0)
        {
            string contents = "" + MyGameInfo.mcd_playInfo.S_nCloseTotalDelete;
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "b0");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "b0");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "b0");
                }
                _mixCheck++;
            }
        }

        // Recounts the colour targets in slots 0 to 8 to build the label.
        nBlockMissionIndex = 0;
        for (int num = 1; num < 10; num++)
        {
            if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(num - 1) > 0)
            {
                nBlockMissionIndex++;
            }
        }

        if (nBlockMissionIndex > 0)
        {
            // The label shows how many colours have targets, not the sum of their counts: slots 0
            // and 3 set gives "2".
            string contents = "" + nBlockMissionIndex;
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "b0");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "b0");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "b0");
                }
                _mixCheck++;
            }
        }
        // Slot 9 shows its actual target count, unlike the colour mission above.
        if (MyGameInfo.mcd_playInfo.S_GetDeleteBlock(9) > 0)
        {
            int nlargeCount = MyGameInfo.mcd_playInfo.S_GetDeleteBlock(9);
            string contents = "" + nlargeCount;
            
            if (_nMissionIndex < 2)
            {
                m_PSCMissionItem.gameObject.SetActive(true);
                CLocalizeManager.LocalizeLabel(m_UITextMissionCount, "ID_PopupReadyStage_MissionCount", contents);
                m_PSCMissionItem.SetSprite(_strMission + "b10");
            }
            else
            {
                if (_mixCheck == 0)
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount1, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem1.SetSprite(_strMission + "b10");
                }
                else
                {
                    CLocalizeManager.LocalizeLabel(m_UITextMissionCount2, "ID_PopupReadyStage_MissionCount", contents);
                    m_PSCMissionItem2.SetSprite(_strMission + "b10");
                }
                _mixCheck++;
            }
        }
    }

    /// <summary>
    /// Clears any earlier boss difficulty choice and starts the server stage-info request for this
    /// stage without waiting for it to finish.
    /// </summary>
    IEnumerator CorLoadStagePlayInfoData()
    {
        SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = -1;

        _bCrateMiniMapOk = false;
        // The request is keyed by the map entry's iStage_Number, the same number used to load the
        // play file.
        StartCoroutine(Singleton<CDataManager>.Instance.setKakaoStageInfoToGameServer(SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[m_nStageIndex - 1].iStage_Number));
        _bCrateMiniMapOk = true;
        yield return 0;
    }

    /// <summary>
    /// 0 means the "me" ranking tab is active and 1 the "all" tab; SpriteChangeOn shows which.
    /// </summary>
    int _nRankIndex = 0;
    bool m_bSelectClose = false;
    /// <summary>
    /// False until the slide-in finishes; OnBuyItemClick returns early while it is false.
    /// </summary>
    bool m_bButtonClickAble = false;
    /// <summary>
    /// One-shot guard shared by start, boss and close: once set, later presses of these buttons do
    /// nothing, and only the no-hearts path in OnStartClick clears it again.
    /// </summary>
    bool m_bPushButton = false;

    /// <summary>
    /// Last row chosen in the friend list; the scroller callback may replace it with null.
    /// </summary>
    FriendInfo _SelectFriend = new FriendInfo();

    /// <summary>
    /// Stops LoadDataFriend from rebuilding the list a second time for this popup.
    /// </summary>
    bool already_Friend = false;
    /// <summary>
    /// Row of the player's own entry in the friend list, kept as float for the scroller; it stays 0
    /// when no entry matches.
    /// </summary>
    float _fMyIndex = 0;

    /// <summary>
    /// Builds the friend ranking list once: it shows the invite board when fewer than two entries
    /// exist, copies the entries into the scroller's list, remembers the player's own row and
    /// reloads the scroller positioned on it.
    /// </summary>
    void LoadDataFriend()
    {
        if (!already_Friend)
        {
            string mychannelID = SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID;

            // The invite board appears only for logged-in players; a list of 0 or 1 entries means
            // at most the player alone.
            if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin && SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count < 2)
            {
                ObjInviteBoard.SetActive(true);
                CLocalizeManager.LocalizeLabel(UIText_ASKFriends, "ID_PopupKakaoSocial_NoReward");
            }

            List<object> _listFriend = new List<object>();

            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count; i++)
            {
                // Matches by Facebook channel ID; if several entries match, the last one wins.
                if (mychannelID.Equals(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i].strChannel_ID))
                {
                    _fMyIndex = i;
                }
                _listFriend.Add(SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend[i]);
            }
            // Rows are 146 units tall, and the list opens scrolled to the player's own row.
            verticalScrollerFriend.Reload (_listFriend, 146, _fMyIndex);
            already_Friend = true;
        }
    }
    /// <summary>
    /// Hides the guest board for logged-in players and the loading object for everyone, then fills
    /// the friend list if one exists.
    /// </summary>
    public void UpdateRankingInfo()
    {
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            m_ObjGuestBoard.SetActive(false);
        }
        m_ObjLoading.SetActive(false);

        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend != null)
        {
            LoadDataFriend();
        }
    }

    /// <summary>
    /// Index 0 lights the "me" button and 1 lights the "all" button; both use the same on and off
    /// sprite names.
    /// </summary>
    private void SpriteChangeOn(int _index)
    {
        if (_index == 0)
        {
            m_PSCMyButton.SetSprite("b_rank_me_on");
            m_PSCAllButton.SetSprite("b_rank_me_off");
        }
        else
        {
            m_PSCAllButton.SetSprite("b_rank_me_on");
            m_PSCMyButton.SetSprite("b_rank_me_off");
        }
    }

    /// <summary>
    /// Slides the board out and returns to the map or closes, without the sound, the m_bPushButton
    /// guard or the update flag that OnCloseClick applies.
    /// </summary>
    public void Close_Popup()
    {
        m_bSelectClose = true;
        StartCoroutine(Move_Destroy(false));
    }

    /// <summary>
    /// Moves the top UI back, waits 0.1 s, then slides the board out and picks the follow-up by
    /// scene type. isGameStart is not read in this method.
    /// </summary>
    public IEnumerator Move_Destroy(bool isGameStart)
    {
        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
            SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
        }
        yield return new WaitForSeconds(0.1f);

        string strFinishEventName = string.Empty;
        // Outside the map scene the popup changes scene to the map; on the map it only destroys
        // itself.
        if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
        {
            strFinishEventName = "Go_MoveMapScene";
        }
        else
        {
            strFinishEventName = "Move_CloseBoard";
        }

        // Reuses the same TweenPosition as the slide-in; ResetToBeginning rewinds it before new
        // settings are applied.
        TweenPosition tweenMove = null;
        if (_objMainBoard.GetComponent<TweenPosition>() == null)
        {
            tweenMove = _objMainBoard.AddComponent<TweenPosition>();
        }
        else
        {
            tweenMove = _objMainBoard.GetComponent<TweenPosition>();
        }
        tweenMove.ResetToBeginning();

        tweenMove.from          = new Vector3(-1500, 0, 0);
        tweenMove.to            = new Vector3(0, 0, 0);

        tweenMove.duration        = 0.5f;
        tweenMove.ignoreTimeScale = false;
        // The same from and to as the slide-in, driven by a falling curve: factor 1 at the start
        // keeps the board at x 0, 1.05 at 0.15 s moves it to x 75, and 0 at the end leaves it at x
        // -1500, off-screen.
        tweenMove.animationCurve  = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

        EventDelegate mLaegePopup = new EventDelegate();
        // The callback name is chosen above and looked up by reflection, so Go_MoveMapScene and
        // Move_CloseBoard must keep those names.
        mLaegePopup.Set(this.gameObject.GetComponent<CPopupReadyStage>(), strFinishEventName);
        tweenMove.SetOnFinished(mLaegePopup);

        tweenMove.Play();
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        yield return 0;
    }

    /// <summary>
    /// Tween finish callback; it starts a coroutine because the scene change needs a short wait.
    /// </summary>
    private void Go_MoveMapScene()
    {
        StartCoroutine(Go_MapScene());
    }

    /// <summary>
    /// Clears the user info popup and shows the indicator before the scene change, waiting 0.1 s so
    /// the indicator can appear.
    /// </summary>
    IEnumerator Go_MapScene()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupUserInfo();
        SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
        SingletonNotCreate<CMainSceneManager>.Instance.m_bShowMapEffect = false;
        yield return new WaitForSeconds(0.1f);
        SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapScene);
        // The popup is destroyed after the scene change request, which also stops this coroutine
        // through OnDestroy.
        Destroy_Popup();
        yield return 0;
    }

    /// <summary>
    /// Removal goes through CMainSceneManager so it can release its own reference to the popup.
    /// </summary>
    public void Destroy_Popup()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupStageReady();
    }

    /// <summary>
    /// Uses the after-start destroy path of CMainSceneManager rather than the plain one.
    /// </summary>
    public void Destroy_PopupAndGameStart()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AfterStartPopupStageReady();
    }

    /// <summary>
    /// Finish callback of the close tween on the map scene.
    /// </summary>
    public void Move_CloseBoard()
    {
        Destroy_Popup();
    }

    /// <summary>
    /// Runs the start sequence as a separate coroutine and returns at once.
    /// </summary>
    IEnumerator CorWaitDownLoadData()
    {
        StartCoroutine(Start_AniAndGoGame());
        yield return 0;
    }

    /// <summary>
    /// Marks the start as pushed, calls Control_PopupNone with true, moves the top UI back and then
    /// plays the slide-out that leads into the game scene.
    /// </summary>
    IEnumerator Start_AniAndGoGame()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Control_PopupNone(true);
        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
            SingletonNotCreate<CGameUITopManager>.Instance.Check_ItemEvent(true);
        }
        StartCoroutine(Show_AniClose());
        yield return 0;
    }

    /// <summary>
    /// Finish callback of the start tween; the stored m_bInGame picks which kind of scene change is
    /// requested.
    /// </summary>
    private void Go_MoveGameScene()
    {
        if (m_bInGame)
        {
            SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.GameToGameScene);
        }
        else
        {
            SingletonNotCreate<CSceneChageManager>.Instance.ChageInitScene(CSceneChageManager.emSceneType.MapToGameScene);
        }
    }

    /// <summary>
    /// Commits the start: it records the stage and a fresh play key, uses up one block item if
    /// equipped, calls the heart manager and refreshes the map and top UI. It then slides the board
    /// out and calls Go_MoveGameScene when done.
    /// </summary>
    IEnumerator Show_AniClose()
    {
        CFileManger.mcd_userInfo.iStage_current                             = m_nStageIndex;
        // A new GUID built from the user number is stored as the play key for this run.
        SingletonNotCreate<CMainSceneManager>.Instance.m_strPlaykey         = MyUtil.Instance.GetGUID(CFileManger.mcd_userInfo.strUser_no);

        // The equipped item is used up here, when the game actually starts: the count drops by one
        // and the user file is saved, so 3 items become 2.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck)
        {
            Singleton<MyGameInfo>.Instance.m_bBuyMoveItem = true;
            CFileManger.mcd_userInfo.iItem_block--;
            CFileManger.SaveUserInfoFile();
        }
        else
        {
            Singleton<MyGameInfo>.Instance.m_bBuyMoveItem = false;
        }
        // The heart manager is called at every start that reaches this point.
        SingletonNotCreate<CHeartManager>.Instance.downUIHeartTimes();

        // The map UI is refreshed only when both the loaded Unity scene and the scene manager say
        // the map scene is active.
        if (Application.loadedLevelName.Equals("MapScene"))
        {
            if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
            {
                if (SingletonNotCreate<CMapUIManager>.Instance != null)
                {
                    SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
                    SingletonNotCreate<CMapUIManager>.Instance.Init_ButtonQ();
                }
            }
        }
        CMapSoundManager.instance.OffMapEffectSound();
        if (SingletonNotCreate<CGameUITopManager>.Instance != null)
        {
            SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
        }
        // Clears the boss difficulty so a normal start never carries over an earlier boss choice.
        SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = -1;

        TweenPosition tweenMove = null;
        if (_objMainBoard.GetComponent<TweenPosition>() == null)
        {
            tweenMove = _objMainBoard.AddComponent<TweenPosition>();
        }
        else
        {
            tweenMove = _objMainBoard.GetComponent<TweenPosition>();
        }
        tweenMove.ResetToBeginning();

        tweenMove.from = new Vector3(-1500, 0, 0);
        tweenMove.to = new Vector3(0, 0, 0);

        tweenMove.duration = 0.5f;
        tweenMove.ignoreTimeScale = false;
        // The same slide-out curve as Move_Destroy: the board starts at x 0, overshoots to x 75
        // and ends at x -1500.
        tweenMove.animationCurve = new AnimationCurve(new Keyframe(0.0f, 1.0f, 0.0f, 0.0f), new Keyframe(0.3f, 1.05f, 0.0f, 0.0f), new Keyframe(1.0f, 0.0f, 0.0f, 0.0f));

        EventDelegate mLaegePopup = new EventDelegate();
        // Go_MoveGameScene is private and found by name through EventDelegate.
        mLaegePopup.Set(this.gameObject.GetComponent<CPopupReadyStage>(), "Go_MoveGameScene");
        tweenMove.SetOnFinished(mLaegePopup);

        tweenMove.Play();
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        yield return 0;
    }

    /// <summary>
    /// Called after a block item purchase to equip the item at once: it saves the equip flag as 1,
    /// shows the use board ticked and refreshes the count.
    /// </summary>
    public void Finish_BuyItem()
    {
        CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 1);
        m_PSCItemImage.SetSprite("i_game_item_3");
        m_ObjCountBar.SetActive(true);
        m_ObjBuyBoard.SetActive(false);
        m_ObjUseBoard.SetActive(true);
        m_ObjCheck.SetActive(true);
        SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = true;
        CLocalizeManager.LocalizeLabel(m_UITextUse, "ID_PopupReadyStage_ItemUnLock");
        CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupStageReady_BlockItemCount", "" + CFileManger.mcd_userInfo.iItem_block);
    }

    /// <summary>
    /// Starts a normal stage. It is ignored during a talk and after any earlier start, boss or
    /// close press. It goes ahead when the player has hearts or an unlimited-heart value that
    /// passes, and otherwise opens the no-lives popup.
    /// </summary>
    public void OnStartClick()
    {
        if (Singleton<CTalkManager>.Instance.m_bTalking)
            return;

        // Sets the one-shot guard before the heart check, so a second tap in the same moment is
        // rejected.
        if (!m_bPushButton)
        {
            m_bPushButton = true;
        }
        else return;

        MyGameInfo.Instance.nPlayMode = StageType.Normal;
        int _nHeartCnt = CFileManger.mcd_userInfo.iHeart;
        
        // Passes with at least one heart, a positive unlimited-heart value, or the -999
        // unlimited-heart value; iHeart_unlimited 0 with iHeart 0 fails.
        if (_nHeartCnt > 0 || CFileManger.mcd_userInfo.iHeart_unlimited > 0 || CFileManger.mcd_userInfo.iHeart_unlimited == -999)
        {
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.StartButton_Click);
            StartCoroutine(CorWaitDownLoadData());
        }
        else
        {
            // Clears the guard again so the player can retry after getting hearts from the
            // no-lives popup.
            m_bPushButton = false;
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNoMoreLives();
        }
    }

    /// <summary>
    /// 보스 스테이지의 난이도 버튼 (0 보통, 1 과 2 는 골드 iBossItem1 / iBossItem2). 하트와 골드가
    /// 있으면 Go_BossGame 이 하트와 골드를 쓰고 게임으로 간다.
    /// </summary>
    public void Click_BossDifficult(int nDifficult)
    {
        // Ignored on normal stages, after any earlier start or close press, and while a talk is
        // running.
        if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bBossStage || m_bPushButton || Singleton<CTalkManager>.Instance.m_bTalking)
            return;
        // Difficulty 0, or any value other than 1 or 2, costs no gold.
        int nPrice = 0;
        if (nDifficult == 1)
            nPrice = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem1;
        else if (nDifficult == 2)
            nPrice = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossItem2;
        // The same heart rule as OnStartClick, written as its negation.
        if (CFileManger.mcd_userInfo.iHeart <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited <= 0 && CFileManger.mcd_userInfo.iHeart_unlimited != -999)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNoMoreLives();
            return;
        }
        // With price 300 and 250 gold the no-gold message is shown and the guard stays clear, so
        // another difficulty can still be picked.
        if (CFileManger.mcd_userInfo.lUser_gold < nPrice)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGold);
            return;
        }
        // The guard is set only after every check passes, so a failed attempt leaves the buttons
        // usable.
        m_bPushButton = true;
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.StartButton_Click);
        // The chosen difficulty is stored on the stage info before GoBossGame runs;
        // CorLoadStagePlayInfoData and Show_AniClose reset it to -1 on other paths.
        SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult = nDifficult;
        SingletonNotCreate<CMainSceneManager>.Instance.GoBossGame(m_nStageIndex);
    }

    public void Click_Request()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // The click sound plays for guests too, but the social popup opens only for
        // Facebook-logged-in players.
        if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupSocial(true);
        }
    }

    public void OnCloseClick()
    {
        // The update flag is set before the guard, so even a repeated close press outside a game
        // still sets it.
        if (!m_bInGame)
        {
            update_Possible = true;
        }
        // Shares the guard with start, so closing after a start press, or starting after a close
        // press, does nothing.
        if (!m_bPushButton)
        {
            m_bPushButton = true;
        }
        else return;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);
        m_bSelectClose = true; 
        StartCoroutine (Move_Destroy(false));
    }

    /// <summary>
    /// Acts as the item toggle when block items are owned, and as the way into the shop when none
    /// are.
    /// </summary>
    public void OnBuyItemClick()
    {
        // Ignored until the slide-in has finished and Move_GameUITop has run.
        if (!m_bButtonClickAble)
        {
            return;
        }
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        if (CFileManger.mcd_userInfo.iItem_block > 0)
        {
            m_PSCItemImage.SetSprite("i_game_item_3");
            m_ObjCountBar.SetActive(true);
            m_ObjBuyBoard.SetActive(false);
            m_ObjUseBoard.SetActive(true);
            // Flips the equip state: unequipped becomes equipped with pref 1 and the tick shown,
            // equipped becomes unequipped with pref 0; the item count itself does not change here.
            if (!SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck)
            {
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 1);
                m_ObjCheck.SetActive(true);
                SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = true;
                CLocalizeManager.LocalizeLabel(m_UITextUse, "ID_PopupReadyStage_ItemUnLock");
            }
            else
            {
                CEncPlayerPreData.SetEncInt(MyGameInfo.Instance.keyEquipMoveItem, 0);
                m_ObjCheck.SetActive(false);
                SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = false;
                CLocalizeManager.LocalizeLabel(m_UITextUse, "ID_PopupReadyStage_ItemUse");
            }
            CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupStageReady_BlockItemCount", "" + CFileManger.mcd_userInfo.iItem_block);
        }
        else
        {
            // With no items the UI switches to the buy board, the equip flag is cleared and the
            // buy popup opens; Finish_BuyItem brings the use board back after a purchase.
            m_PSCItemImage.SetSprite("i_game_item_3_off");
            m_ObjCountBar.SetActive(false);
            m_ObjCheck.SetActive(false);
            m_ObjUseBoard.SetActive(false);
            m_ObjBuyBoard.SetActive(true);
            SingletonNotCreate<CMainSceneManager>.Instance.m_bItemUseCheck = false;
            CLocalizeManager.LocalizeLabel(m_UITextItemCount, "ID_PopupStageReady_BlockItemCount", "" + CFileManger.mcd_userInfo.iItem_block);
            SingletonNotCreate<CMainSceneManager>.Instance.Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType.emBuyItemPopupType_StageReady, Map_Define.emBuyItemType.emBuyItemType_Block);
        }
    }

    /// <summary>
    /// Jumps the list to the top every time, but swaps the tab sprites only when switching from the
    /// "me" tab.
    /// </summary>
    public void OnAllRankClick()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        JumpToIndexFriendInFirst();
        if (_nRankIndex == 0)
        {
            _nRankIndex = 1;
            SpriteChangeOn(_nRankIndex);
        }
    }

    /// <summary>
    /// Jumps to the player's own row every time, but swaps the tab sprites only when switching from
    /// the "all" tab.
    /// </summary>
    public void OnMyRankClick()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        JumpToIndexFriendInMe();
        if (_nRankIndex == 1)
        {
            _nRankIndex = 0;
            SpriteChangeOn(_nRankIndex);
        }
    }

    public void JumpToIndexFriendInMe()
    {
        // Uses the row found by LoadDataFriend; before it runs, or when no entry matches, this is
        // row 0.
        float updateIndex = _fMyIndex;

        // An empty or missing friend list leaves the scroller where it is.
        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend == null)
        {
            return;
        }
        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count < 1)
        {
            return;
        }

        if (verticalScrollerFriend != null)
        {
            verticalScrollerFriend.JumpToIndex (updateIndex);
        }
    }
    #region Invite
    /// <summary>
    /// Facebook reward and connect labels used by the guest board in Init_Popup.
    /// </summary>
    public GameObject ObjFacebookReward;
    public UGUI_CustomText UIText_FacebookRewardCount;
    public UGUI_CustomText UIText_FacebookConnect;

    /// <summary>
    /// Invite board shown by LoadDataFriend when a logged-in player has fewer than two ranking
    /// entries.
    /// </summary>
    public GameObject ObjInviteBoard;
    public UGUI_CustomText UIText_ASKFriends;

    /// <summary>
    /// Scrolls the friend list to its first row, under the same empty-list checks as
    /// JumpToIndexFriendInMe.
    /// </summary>
    public void JumpToIndexFriendInFirst()
    {
        float updateIndex = 0;

        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend == null)
        {
            return;
        }
        if (SingletonNotCreate<CFileManger>.Instance.listStageInfoFriend.Count < 1)
        {
            return;
        }

        if (verticalScrollerFriend != null)
        {
            verticalScrollerFriend.JumpToIndex (updateIndex);
        }
    }
    #endregion

    int _nMissionIndex = 0;
    /// <summary>
    /// Sprite name prefix for mission icons; WhatIsTheMission appends a suffix, giving names such
    /// as "in_mission_statue".
    /// </summary>
    string _strMission = "in_mission_";
    /// <summary>
    /// Sprite name prefix for the boss icon, followed by the boss index.
    /// </summary>
    string _strBoss = "boss_";
}
