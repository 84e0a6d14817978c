/*
 * Drives the in-game bottom bar for both portrait (_P) and landscape (_L) layouts: the slide-out
 * menu, the four item buttons with their counts, the item OK/Cancel box, and the creation of the
 * next block group. A targeted item runs in a fixed order. Its OnClick handler checks locks and
 * stock, picks a default block into scripteHit, shows the OK/Cancel box and starts a per-frame
 * selector coroutine. A tap on a valid block or on OK then runs CorOnClickUseOk, which plays the
 * item's action, waits in CorGameClearCheck and finishes with UseCancel(false). The flags
 * scripteHit, currentItem, isSelectedBlock, isItemEffecting and bClicked carry that state between
 * the coroutines, and CorStart must run first because it fetches m_scrTargetSpray, which every
 * targeted flow calls into.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The numeric values also index the UIitem_P and UIitem_L arrays in ShowUIOKCancelBox, so
/// reordering or renumbering this enum changes which sprite the OK/Cancel box shows.
/// None is last, at 5, so a zero-initialised field reads as emUseItemButterFly, not None.
/// </summary>
public enum emUseItem
{
    /// <summary>
    /// ShowUIOKCancelBox is only called with one of the four real items, so the value 5 is never
    /// used as an array index in the code shown.
    /// </summary>
    emUseItemNone = 5,
    emUseItemHammer = 2,
    emUseItemClear = 3,
    emUseItemColor = 1,
    emUseItemButterFly = 0,
    emUseItemColor2 = 0,    // the butterfly's older name (CItemTarget replay)
}
/// <summary>
/// Most changes are written to the portrait and landscape copies of a widget together.
/// CUIManager.isLandscapeMode only decides which copy supplies a position, such as the item slot
/// the target flies to or the OK button the tutorial marker points at, and which black menu box is
/// shown.
/// </summary>
public class CUIButtonExit : SingletonNotCreate<CUIButtonExit>
{
    /// <summary>
    /// Cap for the per-item hint counters kept in CEncPlayerPreData. A hint toast shows while the
    /// stored count is below 2, and the count stops growing at 2. For example, count 0 shows the
    /// toast and a use makes it 1; count 1 shows it and becomes 2; at count 2 no toast appears.
    /// </summary>
    const int _nExMaxCount = 2;

    public GameObject m_objEmpty_P;                     // 미니존 빈칸 오브젝트

    public GameObject m_objEmpty_L;                     // 미니존 빈칸 오브젝트

    public GameObject m_sprTwo;          // 두번째 스프라이트 사용으로 인한 블랙배경 임시용
    public GameObject m_objBlackBgMenu_P;               // 세로 전용 블랙 박스
    public GameObject m_objBlackBgMenu_L;               // 가로 전용 블랙 박스
    public GameObject m_objBlackBgMenu_L_UITop;                   // 가로 상단 블랙 박스

    public GameObject P_objUIOkCancel;                  // 사용 시 생성되는 OK , Cancel

    public GameObject L_objUIOkCancel;

    public UI2DSprite P_useItemImg;                     //세로: 아이템 그림
    public UI2DSprite L_useItemImg;                     //가로: 아이템 그림
    public Transform P_okButton;                        //세로: okbutton          // FX용

    public Transform L_okButton;                        //가로: okbutton          // FX용

    public GameObject P_objLabelStageInfo;              //세로: 스테이지 정보 라벨

    public GameObject L_objLabelStageInfo;              //가로: 스테이지 정보 라벨

    public UISprite[] P_UIItemDim;                      //세로: 아이템 DIM처리

    public UISprite[] L_UIItemDim;                      //가로: 아이템 DIM처리

    public Transform preFlyHoldBlock;                   // 해당 패널, 스프라이트 생성, 클릭 시 위치
    public UI2DSprite[] UIButton_P;                     // 세로 게임씬 하단 메뉴 버튼들

    public UI2DSprite[] UIButton_L;                     // 가로 게임씬 하단 메뉴 버튼들

    public UI2DSprite[] UIitem_P;                       // 세로 게임씬 하단 아이템 버튼들

    public UI2DSprite[] UIitem_L;                       // 가로 게임씬 하단 아이템 버튼들

    public UILabel[] labelItem_P;                       // 세로 나비, 뿌리기, 망치의 보유 갯수

    public UILabel[] labelItem_L;                       // 가로 나비, 뿌리기, 망치의 보유 갯수

    public UILabel labelPause;                          // 메뉴 Pause 라벨

    public GameObject UIBG;                             //메뉴 블럭들 BG        // BG(장식)

    public GameObject UIBG_L;                           //메뉴 블럭들(세로) BG  // BG(장식), 

    public GameObject UIBG_L_right;                     //메뉴 블럭들(가로) BG  // BG(장식)


    /// <summary>
    /// Set by ShowUIOKCancelBox and cleared by UseCancel and TutorialEndCloseBox. isClickOk treats
    /// it as a blocking condition, so menu buttons do nothing while the box is up.
    /// </summary>
    [HideInInspector]
    public bool isShowOKCancelBox = false;                 // OK or cancel 박스가 나와 있는지 ( 버튼제어용)
    /// <summary>
    /// Read by isClickOk and StartMenuAni. While tutorial mode is on, the menu can only be toggled
    /// when this lock is set.
    /// </summary>
    [HideInInspector]
    public bool isTutorialLock = false;                    // lock
    [HideInInspector]
    public bool isTutorialItemStart = false;               // 튜토리얼 중 인지... 체크용..

    [HideInInspector]
    public string m_strUsingItem = string.Empty;

    /// <summary>
    /// True from the moment an item handler starts target selection until the action or a cancel
    /// finishes. Every item OnClick handler and StartMenuAni refuse to start while it is set, so
    /// only one item flow runs at a time.
    /// </summary>
    bool isItemEffecting = false;                       // use아이템 중인지.
    /// <summary>
    /// Debounce shared by OK and Cancel. OnClickUseOk and a button UseCancel set it. It is cleared
    /// by ShowUIOKCancelBox, by a valid selection tap, by the end of a replay use, and by a Clear
    /// that found nothing. In live play it stays true after a finished use until the next box is
    /// shown.
    /// </summary>
    public bool bClicked = false;                       //클릭됐는지
    /// <summary>
    /// Duration of every OK/Cancel box slide tween.
    /// </summary>
    float fShowUITime = 0.1f;
    /// <summary>
    /// True while a targeted item's effect coroutine runs. The three Selected* tap handlers ignore
    /// taps while it is set, so a new tap cannot start OnClickUseOk a second time mid-effect.
    /// </summary>
    bool isAning = false;
    bool bClick = false;                                // 클릭락객체
    [HideInInspector]
    public bool isLock = false;

    /// <summary>
    /// Item whose box is showing or whose action is running. It is reset to None by UseCancel and
    /// TutorialEndCloseBox, and overwritten from recorded data in replay mode.
    /// </summary>
    public emUseItem currentItem = emUseItem.emUseItemNone;      //사용하는 아이템

    [HideInInspector]
    public bool isOpen = false;

    /// <summary>
    /// Blocks the menu and item handlers while the settings or exit popup is up. OnClickSetting and
    /// OnClickExit set it; CorStart is the only place shown that clears it.
    /// </summary>
    public bool isExitClick = false;

    [HideInInspector]
    public int useRuby = 0;

    /// <summary>
    /// Scratch array reused by the item handlers and CorClear. It is refilled by
    /// FindGameObjectsWithTag before each use, so its contents never carry over between calls.
    /// </summary>
    GameObject[] blocks;

    public Transform tranTargetSpray;
    [HideInInspector]
    public CItemTarget m_scrTargetSpray;                // 뿌리기 타겟 스크립트

    public GameObject objBlackBg;                       // 인게임 블랙박스 배경

    /// <summary>
    /// True for the colour spray and false for hammer and butterfly. Each action coroutine runs its
    /// effect only when the flag matches its item and otherwise goes straight to cleanup. Replay
    /// mode sets it in CorOnClickUseOk, since no OnClick handler ran there.
    /// </summary>
    bool isTargetSpray = true;                          // 뿌리기 인지 확인

    #region private[뿌리기] 변수

    /// <summary>
    /// Local positions for the five portrait menu buttons and four item slots. When the menu opens,
    /// StartMenuAni tweens item slots 0–3 here; when it closes, it tweens menu buttons 0–4 here.
    /// Entry 4 is rebuilt in CorStart from button 4's scene x.
    /// </summary>
    Vector3[] beforVecs_P = {
        new Vector3(20f,-64f,0f),
        new Vector3(-95f,-64f,0f),
        new Vector3(-210f,-64f,0f),
        new Vector3(135f,-64f,0f),
        new Vector3(-471f,201-0f,0f)
    };

    /// <summary>
    /// Opposite positions to beforVecs_P: the menu buttons tween here when the menu opens and the
    /// item slots when it closes, so the two rows swap places.
    /// </summary>
    Vector3[] toVecs_P = {
        new Vector3(20f,47f,0f),
        new Vector3(-95f,47f,0f),
        new Vector3(-210f,47f,0f),
        new Vector3(135f,47f,0f),
        new Vector3(-471f,0f,0f)
    };

    /// <summary>
    /// Landscape counterpart of beforVecs_P. The bar is vertical, so entries share x 995 and differ
    /// in y.
    /// </summary>
    Vector3[] beforVecs_L = {
        new Vector3(995f,597f,0f),
        new Vector3(995f,424f,0f),
        new Vector3(995f,251f,0f),
        new Vector3(995f,770f,0f),
        new Vector3(995f,0f,0f)
    };

    /// <summary>
    /// Landscape counterpart of toVecs_P, at x 781.
    /// </summary>
    Vector3[] toVecs_L = {
        new Vector3(781f,608.5f,0f),
        new Vector3(781f,405.1f,0f),
        new Vector3(781f,227.1f,0f),
        new Vector3(781f,792.9f,0f),
        new Vector3(781f,0f,0f)
    };

    /// <summary>
    /// False while a selector coroutine (CorColorChageSpray, CorButterFly or CorHammer) should keep
    /// polling for taps. The action methods, UseCancel and TutorialEndCloseBox set it true, which
    /// ends the polling loop on its next frame.
    /// </summary>
    bool isSelectedBlock = true;   // 블록 선택 여부

    List<CBlock> listBlockChageButterFly = new List<CBlock>();         // 뿌릴 블럭 색 리스트
    List<CBlock> listColorActionBlock = new List<CBlock>();            // 색 바뀐 블럭 리스트

    /// <summary>
    /// Length of the stage info scale tween, and of the wait before the labels are deactivated on
    /// close.
    /// </summary>
    float aniTime = 0.4f;

    Transform tranHit = null;                   // 레이 히트 트랜스폼
    /// <summary>
    /// Block the current item is aimed at. It is shared by the OnClick auto-pick, tap reselection,
    /// CorOnClickUseOk (which replaces it from slot data in replay) and the action methods, which
    /// read its colour or position and then set it to null.
    /// </summary>
    CBlock scripteHit = null;                   // 레이 히트 블록 스크립트
    CBlock tmpHit = null;             // 레이 히트 중 임시 블록

    [HideInInspector]
    public string strBuyItem = string.Empty;        // 구매한 아이템.. 실패 시 보여줌..

    /// <summary>
    /// Mouse position with z forced to 0 before it is converted to a main-camera world point for
    /// the tap raycast.
    /// </summary>
    Vector3 tmpPointWorld = Vector3.zero;

    #endregion

    #region private[망치, 나비] 변수

    /// <summary>
    /// Scratch array for the polling loop in CorGameClearCheck; it is set to null before and after
    /// the loop.
    /// </summary>
    GameObject[] blocksInCorNextBlock;                                  // 코루틴에 잡는 블록 배열
    GameObject[] flyItems;                                              // 별 떨어지는 배열

    /// <summary>
    /// Result of the last CorClear call: false when neither fly nor oil objects existed.
    /// </summary>
    bool isClearOK = true;                          // 게임클리어 인지 확인

    /// <summary>
    /// Name of the child under CTutorialManager.blackTopBg_L whose layer ShowUIOKCancelBox moves to
    /// layerPlay and UseCancel moves back to layerAction.
    /// </summary>
    string strBlackRight = "sprBlackBGRightTop_L";              //해당 레이어 네임

    #endregion

    CBossDamageStar scripteBossDamageFly;                               // 보스 공격 별 스크립트

    #region BlockHold 관련
    public Sprite HoldBlockBG;                                      // 홀드블럭 배경 이미지
    public Sprite HoldBlockBg_Off;                                  // 홀드블럭 배경 off

    /// <summary>
    /// Box sprites copied from the selected item slot's "Item" child in ShowUIOKCancelBox.
    /// CorDestroy only checks that the array is set before re-enabling slot 0's child sprite.
    /// </summary>
    public UI2DSprite[] ItemUseBoxItem;                             // 아이템 사용 ok/cancel박스에 보여지는 아이템
    /// <summary>
    /// Cleared to null sprites in CorDestroy; that loop uses the portrait length for both arrays,
    /// so the two must be the same size.
    /// </summary>
    public UI2DSprite[] holdBlockShow_P;                            // 홀드블럭으로 보여지는 UI sprite
    public UI2DSprite[] holdBlockShow_L;                            // 홀드블럭으로 보여지는 UI sprite
    Sprite beforHoldBlockBg;
    #endregion

    void Start()
    {
        // Unity runs a started coroutine synchronously up to its first yield, so all of CorStart's
        // setup finishes within Start.
        StartCoroutine(CorStart());
    }

    public IEnumerator CorStart()
    {
        isExitClick = false;

        // Index 4 is the fifth menu button. Its open and closed positions take x from its scene
        // placement, so only y is fixed here: portrait moves between y 201 and 0, landscape
        // between 845.7953 and 638.7227.
        beforVecs_P[4] = new Vector3(UIButton_P[4].transform.localPosition.x, 201.0f, 0.0f);
        beforVecs_L[4] = new Vector3(UIButton_L[4].transform.localPosition.x, 845.7953f, 0.0f);

        toVecs_P[4] = new Vector3(UIButton_P[4].transform.localPosition.x, 0.0f, 0.0f);
        toVecs_L[4] = new Vector3(UIButton_L[4].transform.localPosition.x, 638.7227f, 0.0f);

        strBuyItem = string.Empty;

        // true skips CGameManager.DataResultBaseSetting, which is only called after later count
        // changes.
        showItemLeftCount(true);

        // Every targeted item flow calls into m_scrTargetSpray, so no item may be used before this
        // line has run.
        m_scrTargetSpray = tranTargetSpray.GetComponent<CItemTarget>();

        CLocalizeManager.LocalizeLabel(labelPause, "ID_InGame_Pause");

        yield return 0;
    }

    #region 아이템 OK 버튼, Cancel 버튼

    public void OnClickUseOk()
    {
        // Debounce: a second OK press, or a selection tap arriving while a use is already
        // starting, is ignored until something clears bClicked.
        if (bClicked)
            return;

        bClicked = true;

        StartCoroutine(CorOnClickUseOk());
    }

    /// <summary>
    /// Runs the confirmed item from start to end. In replay mode it first takes the item, target
    /// position and block from CTBotManager; in live play it logs those same values. It then runs
    /// the item's case and always ends by restoring touch and calling WorkAIMachine.
    /// </summary>
    IEnumerator CorOnClickUseOk()
    {
        int nItemIndex = 0;

        // Replay needs no OnClick step: the recorded item type is cast straight to emUseItem, and
        // the block comes from the slot grid at the recorded X and Y.
        if (CTBotManager.Instance.m_bIsTBotReplayMode)
        {
            CGameManager.Instance.canTouch = false;

            isTutorialItemStart = false;

            currentItem = (emUseItem)CTBotManager.Instance.GetItemType();

            tranTargetSpray.position = CTBotManager.Instance.GetItemVector();

            scripteHit = CSlotManager.Instance.m_slots[CTBotManager.Instance.GetItemBlockX(), CTBotManager.Instance.GetItemBlockY()].m_scrBlock;
        }
        else
        {
            // When no block is selected, 0,0 is logged as the coordinates.
            CTBotManager.Instance.AddLogItem((int)currentItem, tranTargetSpray.position, scripteHit != null ? scripteHit.m_nX : 0, scripteHit != null ? scripteHit.m_nY : 0);
        }
        
        switch (currentItem)
        {
            case emUseItem.emUseItemButterFly:
                nItemIndex = 151;
                break;
            case emUseItem.emUseItemClear:
                nItemIndex = 154;
                break;
            case emUseItem.emUseItemColor:
                nItemIndex = 153;
                break;
            case emUseItem.emUseItemHammer:
                nItemIndex = 152;
                break;
        }

        // Each targeted case runs in the same order: start the target effect, run the action,
        // check for clear (skipped in tutorial), UseCancel(false), then end the effect.
        // UseCancel(false) skips the bClicked guard and the box slide.
        switch (currentItem)
        {
            case emUseItem.emUseItemButterFly:
                if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    isTargetSpray = false;

                // A tutorial tap on a block other than the tutorial's chosen one only re-enables
                // touch. isSelectedBlock is still false, so the selector coroutine keeps polling,
                // and a tap on another valid block clears bClicked and calls OnClickUseOk again.
                if (isTutorialItemStart && scripteHit != Singleton<CTutorialManager>.Instance.ItemTutorialSelecedBlock)
                {
                    CGameManager.Instance.canTouch = true;
                }
                else
                {
                    CGameManager.Instance.bossDamageFlyDelayTime = 0.0f;
                    CGameManager.Instance.bossDamageFlyDelayTimeBall = 0.0f;
                    CGameManager.Instance.m_fDelayTimeFlyMissionStar = 0.0f;

                    // isAning stays true across the effect, the clear check and the end effect, so
                    // the selector ignores taps until the whole sequence is done.
                    isAning = true;

                    yield return StartCoroutine(m_scrTargetSpray.CorStartEffect());
                    yield return StartCoroutine(ActionButterFlyItem());

                    if (!isTutorialItemStart)
                    {
                        yield return StartCoroutine(CorGameClearCheck());
                    }

                    UseCancel(false);
                    yield return StartCoroutine(m_scrTargetSpray.CorEndEffect());

                    // The hint counter grows only after a confirmed live, non-tutorial use, and
                    // never past _nExMaxCount. A cancelled use does not count towards hiding the
                    // toast.
                    if (CTBotManager.Instance.m_bIsTBotReplayMode == false)
                    {
                        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ButterFly_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
                        {
                            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_ButterFly_ExCount, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ButterFly_ExCount, 0) + 1);
                        }
                    }

                    isAning = false;

                    // In replay nothing else clears bClicked, so it is released here together with
                    // CTBotManager's in-use flag so the next recorded item can fire.
                    if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    {
                        CTBotManager.Instance.m_bIsUseItem = false;
                        bClicked = false;
                    }
                }
                break;
            // Clear has no target block and no tutorial block check. ActionClearItem runs
            // synchronously, and the clear check and UseCancel still run even when it found
            // nothing to clear.
            case emUseItem.emUseItemClear:
                CGameManager.Instance.bossDamageFlyDelayTime = 0.0f;
                CGameManager.Instance.bossDamageFlyDelayTimeBall = 0.0f;
                CGameManager.Instance.m_fDelayTimeFlyMissionStar = 0.0f;

                ActionClearItem();

                if (!isTutorialItemStart)
                {
                    yield return StartCoroutine(CorGameClearCheck());
                }

                UseCancel(false);

                break;
            case emUseItem.emUseItemColor:
                if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    isTargetSpray = true;

                if (isTutorialItemStart && scripteHit != Singleton<CTutorialManager>.Instance.ItemTutorialSelecedBlock)
                {
                    CGameManager.Instance.canTouch = true;
                }
                else
                {
                    CGameManager.Instance.bossDamageFlyDelayTime = 0.0f;
                    CGameManager.Instance.bossDamageFlyDelayTimeBall = 0.0f;
                    CGameManager.Instance.m_fDelayTimeFlyMissionStar = 0.0f;

                    isAning = true;

                    yield return StartCoroutine(m_scrTargetSpray.CorStartEffect());
                    yield return StartCoroutine(CorActionColorItem());

                    if (!isTutorialItemStart)
                    {
                        yield return StartCoroutine(CorGameClearCheck());
                    }

                    UseCancel(false);
                    yield return StartCoroutine(m_scrTargetSpray.CorEndEffect());

                    if (CTBotManager.Instance.m_bIsTBotReplayMode == false)
                    {
                        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ColorSpray_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
                        {
                            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_ColorSpray_ExCount, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ColorSpray_ExCount, 0) + 1);
                        }
                    }

                    isAning = false;

                    if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    {
                        CTBotManager.Instance.m_bIsUseItem = false;
                        bClicked = false;
                    }
                }
                break;
            case emUseItem.emUseItemHammer:
                if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    isTargetSpray = false;

                if (isTutorialItemStart && scripteHit != Singleton<CTutorialManager>.Instance.ItemTutorialSelecedBlock)
                {
                    CGameManager.Instance.canTouch = true;
                }
                else
                {
                    CGameManager.Instance.bossDamageFlyDelayTime = 0.0f;
                    CGameManager.Instance.bossDamageFlyDelayTimeBall = 0.0f;
                    CGameManager.Instance.m_fDelayTimeFlyMissionStar = 0.0f;

                    isAning = true;

                    yield return StartCoroutine(m_scrTargetSpray.CorStartEffect());
                    yield return StartCoroutine(ActionHammerItem());

                    if (!isTutorialItemStart)
                    {
                        yield return StartCoroutine(CorGameClearCheck());
                    }

                    UseCancel(false);

                    yield return StartCoroutine(m_scrTargetSpray.CorEndEffect());

                    if (CTBotManager.Instance.m_bIsTBotReplayMode == false)
                    {
                        if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_Hammer_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
                        {
                            CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_Hammer_ExCount, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_Hammer_ExCount, 0) + 1);
                        }
                    }
                    isAning = false;

                    if (CTBotManager.Instance.m_bIsTBotReplayMode)
                    {
                        CTBotManager.Instance.m_bIsUseItem = false;
                        bClicked = false;
                    }
                }
                break;
        }

        // Touch is restored on every path, including the tutorial wrong-block path, before
        // WorkAIMachine is called.
        CGameManager.Instance.canTouch = true;

        CTBotManager.Instance.WorkAIMachine();

        yield return 0;
    }

    IEnumerator ActionButterFlyItem()
    {
        // Cleared on entry and again at the end, so no block from an earlier use is destroyed
        // twice.
        listBlockChageButterFly.Clear();

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_ITEM_Hammer);

        isSelectedBlock = true;

        // tmpPos must be taken before the target is moved to the item button below. Otherwise the
        // raycast would probe the button's spot instead of the chosen block.
        Vector3 tmpPos = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(tranTargetSpray.position);

        CBlock scrBlock = null;

        // The effect runs only when isTargetSpray is false, as set by OnClickItemHold or by
        // replay. Otherwise the method goes straight to the shared cleanup.
        if (isTargetSpray == false)
        {
            if (CUIManager.Instance.isLandscapeMode)
            {
                tranTargetSpray.position = UIitem_L[0].transform.position;
            }
            else
            {
                tranTargetSpray.position = UIitem_P[0].transform.position;
            }

            // Hides the target and slides both OK/Cancel boxes back before the effect plays.
            SetHidenUI();

            yield return new WaitForSeconds(1.5f);

            //뿌려지는 위치 블록 찾아서 처리
            RaycastHit2D hit = Physics2D.Raycast(tmpPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
            // The probe is a 0.01-unit ray on the play layer mask, so it hits only what lies under
            // tmpPos, and the hit counts only if it is tagged as a block.
            if (hit && hit.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
            {
                CBlock tmp = hit.transform.GetComponent<CBlock>();

                // Scans every slot on the board, not just neighbours. A block qualifies when its
                // slot is a CBlock with no honey or maker, it shares the tapped block's colour, is
                // not a ball, is in range and is not already a fish. For example, with five red
                // basic blocks on the board, tapping one marks all five, the tapped block
                // included.
                for (int i = 0; i < CSlotManager.Instance.m_listCSlotBase.Count; i++)
                {
                    if (CSlotManager.Instance.m_listCSlotBase[i].m_emSlotType == emSlotType.emSlotTypeCBlock && CSlotManager.Instance.m_listCSlotBase[i].m_scrSlot.m_scrHoneyBlock == null && CSlotManager.Instance.m_listCSlotBase[i].m_scrSlot.m_scrBlockMake == null)
                    {
                        scrBlock = (CBlock)CSlotManager.Instance.m_listCSlotBase[i];

                        if (!scrBlock.IsBall && scrBlock.BlockColor == tmp.BlockColor && !CSlotManager.Instance.OutOfRangeSlots(scrBlock.m_nX, scrBlock.m_nY) && scrBlock.isFishCreated == false)
                        {
                            scrBlock.typeFxBoom = emFxBoom.emFxBoom_AIFish;

                            // isFishCreated stops the same block being picked again by this scan
                            // and by the auto-pick in OnClickItemHold.
                            scrBlock.isFishCreated = true;

                            scrBlock.setImage();

                            listBlockChageButterFly.Add(scrBlock);
                        }
                    }
                }
            }

            if (listBlockChageButterFly.Count > 0)
            {
                // Block time scale is held at 0 only when something was marked, then forced back
                // to 1 after the fixed 3-second wait whether or not anything was marked.
                CGameManager.Instance.privateBlockTimeScale = 0;
            }

            for (int i = 0; i < listBlockChageButterFly.Count; i++)
            {
                listBlockChageButterFly[i].StartDestory(emBlockDestoryType.emBlockDestoryType_Macthed, true);
            }

            yield return new WaitForSeconds(3.0f);

            CGameManager.Instance.privateBlockTimeScale = 1;

            // Stock is decremented and the code logged only outside replay and tutorial. The
            // labels are refreshed in tutorial too, but not in replay.
            if (!CTBotManager.Instance.m_bIsTBotReplayMode)
            {
                if (!isTutorialItemStart)
                {
                    CFileManger.mcd_userInfo.iItem_Butterfly--;
                    m_strUsingItem = m_strUsingItem + "151" + ",";
                }
                showItemLeftCount(false);
            }
        }

        // Cleanup runs whether or not the effect ran. In tutorial, TutorialEndCloseBox also resets
        // currentItem to None before control returns to CorOnClickUseOk.
        objBlackBg.SetActive(false);
        isItemEffecting = false;

        tranHit = null;
        scripteHit = null;
        if (isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.isNext = true;
            TutorialEndCloseBox();
        }
        CGameManager.Instance.CallDownCheckBlocks(false);

        listBlockChageButterFly.Clear();
    }

    void ActionClearItem()
    {
        // When CorClear finds neither flies nor oil, bClicked is released and nothing is consumed,
        // no sound plays and no drop check runs.
        if (!CorClear())
        {
            bClicked = false;
            return;
        }

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_ITEM_Clear);

        // The tutorial advances without spending stock, but the labels are still refreshed below.
        if (isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.isNext = true;
        }
        else
        {
            CFileManger.mcd_userInfo.iItem_Disjoint--;
            m_strUsingItem = m_strUsingItem + "154" + ",";
        }

        showItemLeftCount(false);

        CGameManager.Instance.CallDownCheckBlocks(false);
    }

    IEnumerator CorActionColorItem()
    {
        // Cleared on entry so the later recheck only covers blocks recoloured by this use.
        listColorActionBlock.Clear();

        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_ITEM_Color);

        isSelectedBlock = true;

        // Taken before the target is moved to slot 1, so the 3x3 probe is centred on the chosen
        // block.
        Vector3 tmpPos = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(tranTargetSpray.position);

        // The effect runs only for the spray (isTargetSpray true); the other items leave it false
        // and skip to cleanup.
        if (isTargetSpray)
        {
            if (CUIManager.Instance.isLandscapeMode)
            {
                tranTargetSpray.position = UIitem_L[1].transform.position;
            }
            else
            {
                tranTargetSpray.position = UIitem_P[1].transform.position;
            }

            SetHidenUI();

            // Start at the top-left cell of a 3x3 grid whose step is moveSize (m). For i = 0..8,
            // addnum = i % 3 picks the column x-m, x, x+m. At i = 3 and i = 6 the row drops by m
            // and x resets. With centre (0,0) and m = 1, the probes run (-1,1), (0,1), (1,1),
            // (-1,0) … (1,-1).
            Vector2 startPos = new Vector2(tmpPos.x - Singleton<MyGameInfo>.Instance.moveSize, tmpPos.y + Singleton<MyGameInfo>.Instance.moveSize);

            int addnum = 0;
            // 블록을 찾아서 변경한다
            for (int i = 0; i < 9; i++)
            {
                addnum = i % 3;
                if ((i != 0) && (addnum == 0))
                {
                    startPos.y -= Singleton<MyGameInfo>.Instance.moveSize;
                    startPos.x = tmpPos.x - Singleton<MyGameInfo>.Instance.moveSize;
                }
                else
                {
                    startPos.x = tmpPos.x - Singleton<MyGameInfo>.Instance.moveSize + (Singleton<MyGameInfo>.Instance.moveSize * addnum);
                }

                RaycastHit2D hit = Physics2D.Raycast(startPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);
                if (hit && hit.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    CBlock tmp = hit.transform.GetComponent<CBlock>();

                    // Only basic colours up to Pink3 change colour; balls and blocks in honey or
                    // maker slots are left alone. The centre block is included and keeps its own
                    // colour.
                    if (tmp != null && (int)tmp.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 && tmp.m_scrSlot.m_scrHoneyBlock == null && tmp.m_scrSlot.m_scrBlockMake == null && !tmp.IsBall)
                    {
                        // The new colour is the chosen block's colour, so the whole 3x3 area turns
                        // into one matching group.
                        tmp.BlockColor = scripteHit.BlockColor;

                        tmp.ChageBlockColorInSpray();

                        listColorActionBlock.Add(tmp);
                    }
                }
            }

            // After a one-second wait, only blocks that still hold a basic colour are started on
            // StartStayMatch, with fish creation enabled.
            yield return new WaitForSeconds(1.0f);

            int n = 0;

            // 색이 바뀐 블록리스트에 있는 블록 색이 바뀌었는지 확인
            for (int i = 0; i < listColorActionBlock.Count; i++)
            {
                if ((int)listColorActionBlock[i].BlockColor <= (int)emBlockColors.emBlockColors_Pink3)
                {
                    n++;

                    listColorActionBlock[i].m_bCanMakeFxFish = true;

                    listColorActionBlock[i].StartStayMatch();
                }
            }

            listColorActionBlock.Clear();

            // As with the other items, stock and the code log change only outside replay and
            // tutorial.
            if (!CTBotManager.Instance.m_bIsTBotReplayMode)
            {
                if (!isTutorialItemStart)
                {
                    CFileManger.mcd_userInfo.iItem_Spray--;
                    m_strUsingItem = m_strUsingItem + "153" + ",";
                }
                showItemLeftCount(false);
            }
        }

        objBlackBg.SetActive(false);
        isItemEffecting = false;

        tranHit = null;
        scripteHit = null;

        if (isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.isNext = true;

            TutorialEndCloseBox();
        }

        CGameManager.Instance.CallDownCheckBlocks(false);
        yield return 0;
    }

    /// <summary>
    /// Tutorial-only teardown used at the end of each targeted action. It repeats UseCancel's
    /// resets and slides both boxes back, so UseCancel(false) afterwards finds currentItem already
    /// None.
    /// </summary>
    void TutorialEndCloseBox()
    {
        tranTargetSpray.gameObject.SetActive(false);
        objBlackBg.SetActive(false);

        CGameManager.Instance.canTouch = true;
        isItemEffecting = false;

        tranHit = null;
        scripteHit = null;

        isSelectedBlock = true;

        isShowOKCancelBox = false;

        currentItem = emUseItem.emUseItemNone;
        TweenPosition.Begin(P_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
        TweenPosition.Begin(L_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
    }

    IEnumerator ActionHammerItem()
    {
        // Unlike the other two actions, nothing here resets a block list, because the hammer marks
        // no set of blocks.
        CGameSoundManager.instance.PlayOneShot(CGameSoundManager.EFFECT_SOUND.SE_ITEM_Hammer);
        
        isSelectedBlock = true;

        // Taken before the target moves to slot 2, so the raycast still probes the chosen block.
        Vector3 tmpPos = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(tranTargetSpray.position);

        if (isTargetSpray == false)
        {
            if (CUIManager.Instance.isLandscapeMode)
            {
                tranTargetSpray.position = UIitem_L[2].transform.position;
            }
            else
            {
                tranTargetSpray.position = UIitem_P[2].transform.position;
            }

            SetHidenUI();

            // 0.7-second pause before the hit, shorter than the butterfly's 1.5 seconds.
            yield return new WaitForSeconds(0.7f);

            RaycastHit2D hit = Physics2D.Raycast(tmpPos, Vector2.up, 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);

            if (hit && hit.transform.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
            {
                CBlock tmp = hit.transform.GetComponent<CBlock>();

                // Spawns two Fx6Boom effects centred on the hit block, the first set to left-right
                // and the second to up-down, and both flagged as hammer effects outside a block.
                for (int i = 0; i < 2; i++)
                {
                    Transform traFx6Boom = UnityEngine.Object.Instantiate(CPreFabManager.Instance.preFx6Boom);
                    CFx6BoomController scriptFx6Boom = traFx6Boom.GetComponent<CFx6BoomController>();
                    scriptFx6Boom.gameObject.SetActive(true);

                    if (i == 0)
                    {
                        scriptFx6Boom.typeFxBoom = emFxBoom.emFxBoom_leftRight;
                    }
                    else
                    {
                        scriptFx6Boom.typeFxBoom = emFxBoom.emFxBoom_upDown;
                    }

                    scriptFx6Boom.isInBlock = false;
                    scriptFx6Boom.m_bItemHammerFx = true;

                    StartCoroutine(scriptFx6Boom.ActionBoom(tmp.getCenterPos()));
                }

                // Only blocks whose colour value is above Pink3 get a direct StartDestory call
                // here.
                if ((int)tmp.BlockColor > (int)emBlockColors.emBlockColors_Pink3)
                {
                    tmp.StartDestory(emBlockDestoryType.emBlockDestoryType_Fx6Boom, false);
                }

            }

            if (!CTBotManager.Instance.m_bIsTBotReplayMode)
            {
                if (!isTutorialItemStart)
                {
                    CFileManger.mcd_userInfo.iItem_Hammer--;
                    m_strUsingItem = m_strUsingItem + "152" + ",";
                }
                showItemLeftCount(false);
            }
        }

        objBlackBg.SetActive(false);
        isItemEffecting = false;

        tranHit = null;
        scripteHit = null;

        if (isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.isNext = true;

            TutorialEndCloseBox();
        }

        CGameManager.Instance.CallDownCheckBlocks(false);
    }

    public void OnClickUseCancel()
    {
        // A button cancel goes through the bClicked debounce; internal callers pass false to skip
        // it.
        UseCancel(true);
    }

    void UseCancel(bool isButton)
    {
        if (isButton)
        {
            if (bClicked)
                return;

            bClicked = true;
        }

        // In tutorial, the Cancel button is ignored but releases bClicked, so OK still responds.
        if (isButton && isTutorialItemStart)
        {
            bClicked = false;
            return;
        }
        // On the tutorial confirm path TutorialEndCloseBox has already set currentItem to None, so
        // no case matches and execution goes on to the tutorial marker reset below.
        switch (currentItem)
        {
            case emUseItem.emUseItemClear:
                CGameManager.Instance.canTouch = true;
                break;
            case emUseItem.emUseItemButterFly:
            case emUseItem.emUseItemColor:
            case emUseItem.emUseItemHammer:
                CGameManager.Instance.canTouch = true;
                // Returning here skips the layer restore, the state reset and the box slide below.
                if (isTutorialItemStart)
                    return;

                tranTargetSpray.gameObject.SetActive(false);
                objBlackBg.SetActive(false);
                isItemEffecting = false;
                tranHit = null;
                scripteHit = null;

                break;
        }
        
        // Brings the tutorial marker back with its sprite visible and then deactivates it, undoing
        // CorTutorialArrowShowInOKButton, which showed it with the renderer off.
        if (isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.SetActiveObjO(true);
            Singleton<CTutorialManager>.Instance.traO.GetComponent<SpriteRenderer>().enabled = true;
            Singleton<CTutorialManager>.Instance.traO.gameObject.SetActive(false);
        }

        // Pairs with ShowUIOKCancelBox, which moved this child to layerPlay while the box was up.
        Singleton<CTutorialManager>.Instance.blackTopBg_L.transform.FindChild(strBlackRight).gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);

        isSelectedBlock = true;

        isShowOKCancelBox = false;
        currentItem = emUseItem.emUseItemNone;

        // Only a button cancel slides the boxes back; confirmed targeted uses already hid them in
        // SetHidenUI.
        if (isButton)
        {
            TweenPosition.Begin(P_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
            TweenPosition.Begin(L_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
        }
    }

    #endregion

    #region 메뉴
    public void OnClickMenu()
    {
        if (CGameSoundManager.instance.isKeyPlayLock)
            return;
        // Toggles the menu; StartMenuAni opens or closes it depending on isOpen.
        StartCoroutine(StartMenuAni(false));
    }

    /// <summary>
    /// Returns true when menu and item input should be refused: game over or clear lock, last
    /// effect running, game cleared or not started, the box showing, a help box playing, or the
    /// tutorial lock set. Tutorial lock with the menu open returns false, so that menu can still be
    /// closed.
    /// </summary>
    public bool isClickOk()
    {
        if (CGameManager.Instance.isGameOverClearLock || CStageManger.Instance.isLastFXStart || CGameManager.Instance.isClear || !CGameManager.Instance.isGameStart
             || isShowOKCancelBox || CHelpBox.Instance.m_bPlying || isTutorialLock)
        {
            //isShowOKCancelBox가 튜토  중에 걸리는 예외가 있어서...
            if (isTutorialLock && isOpen)
                return false;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens or closes the menu with staggered slides. isSkipCheck true bypasses the tutorial and
    /// input checks but not the isLock reentry guard.
    /// </summary>
    public IEnumerator StartMenuAni(bool isSkipCheck)
    {
        if (!isSkipCheck)
        {
            // During a tutorial the menu moves only while the tutorial lock is set.
            if (CGameManager.Instance.isTutorial && !isTutorialLock)
                yield break;

            // A blocked state cancels the toggle, except when the menu is open during a tutorial,
            // so it can still be closed.
            if (isExitClick || isItemEffecting || isClickOk())
            {
                if (isOpen && CGameManager.Instance.isTutorial)
                {

                }
                else
                    yield break;
            }
        }

        if (isLock)
            yield break;

        isLock = true;

        if (isOpen)
        {
            isOpen = !isOpen;

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BottomMenu_Close);
            #region 메뉴닫히고 블랙 박스 벗어나는거 처리
            // Closing removes both black menu boxes and returns the helper sprite, and in
            // landscape the cat object if it exists, to layerAction.
            m_objBlackBgMenu_P.SetActive(false);
            m_objBlackBgMenu_L_UITop.SetActive(false);
            m_sprTwo.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
            if (CUIManager.Instance.isLandscapeMode && CGameCatManager.Instance.m_SpineGameCat_width != null)
            {
                CGameCatManager.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
            }

            #endregion

            StartCoroutine(CorStageInfoController(false));
            UIBG.SetActive(false);
            UIBG_L.SetActive(false);
            UIBG_L_right.SetActive(false);

            // Closing: the menu buttons slide back in reverse order, 4 to 0, then item slots 0 to
            // 3 slide into view. With 0.05 s between steps the whole sequence takes at least 9 ×
            // 0.05 = 0.45 s, and isLock blocks toggles until then.
            for (int i = beforVecs_P.Length - 1; i >= 0; i--)
            {
                TweenPosition.Begin(UIButton_L[i].gameObject, 0.1f, beforVecs_L[i]);
                TweenPosition.Begin(UIButton_P[i].gameObject, 0.1f, beforVecs_P[i]);

                yield return new WaitForSeconds(0.05f);
            }

            for (int i = 0; i < beforVecs_P.Length - 1; i++)
            {
                TweenPosition.Begin(UIitem_L[i].gameObject, 0.1f, toVecs_L[i]);
                TweenPosition.Begin(UIitem_P[i].gameObject, 0.1f, toVecs_P[i]);

                yield return new WaitForSeconds(0.05f);
            }
        }
        else
        {
            isOpen = !isOpen;

            // Only the black box for the current orientation is shown, and neither is shown if the
            // exit popup exists.
            if (CUIManager.Instance.isLandscapeMode)
            {
                m_objBlackBgMenu_L_UITop.SetActive(true);
                m_objBlackBgMenu_P.SetActive(false);
            }
            else
            {
                m_objBlackBgMenu_L_UITop.SetActive(false);
                m_objBlackBgMenu_P.SetActive(true);
            }

            #region ExitBox가 나와 있다면 블랙 박스 나오는거 처리

            if (CMainSceneManager.Instance.ObjPopupExit != null)
            {
                m_objBlackBgMenu_P.SetActive(false);
                m_objBlackBgMenu_L_UITop.SetActive(false);
            }
            m_sprTwo.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);

            #endregion

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BottomMEnu_Open);
            StartCoroutine(CorStageInfoController(true));
            UIBG.SetActive(true);
            UIBG_L.SetActive(true);
            UIBG_L_right.SetActive(true);

            // Opening is the mirror: item slots 3 to 0 slide out (Length − 2 = 3 is the last item
            // index), then all five menu buttons slide in.
            for (int i = beforVecs_P.Length - 2; i >= 0; i--)
            {
                TweenPosition.Begin(UIitem_L[i].gameObject, 0.1f, beforVecs_L[i]);
                TweenPosition.Begin(UIitem_P[i].gameObject, 0.1f, beforVecs_P[i]);

                yield return new WaitForSeconds(0.05f);
            }

            for (int i = 0; i < beforVecs_P.Length; i++)
            {
                TweenPosition.Begin(UIButton_L[i].gameObject, 0.1f, toVecs_L[i]);
                TweenPosition.Begin(UIButton_P[i].gameObject, 0.1f, toVecs_P[i]);

                yield return new WaitForSeconds(0.05f);
            }
        }

        isLock = false;
    }

    /// <summary>
    /// Shows or hides the stage info labels in place of the mini zone. The empty placeholders are
    /// toggled only when no next block is queued, so a queued group's area is not touched.
    /// </summary>
    IEnumerator CorStageInfoController(bool isShow)
    {
        if (isShow)
        {
            P_objLabelStageInfo.SetActive(true);
            L_objLabelStageInfo.SetActive(true);

            CUIManager.Instance.traMinZon.gameObject.SetActive(false);

            if (CGameManager.Instance.ListNextBlock.Count == 0)
            {
                m_objEmpty_P.SetActive(false);
                m_objEmpty_L.SetActive(false);
            }

            // Portrait scales to 0.8, landscape to 1, both over aniTime.
            TweenScale.Begin(P_objLabelStageInfo, aniTime, new Vector3(0.8f, 0.8f, 0.8f));
            TweenScale.Begin(L_objLabelStageInfo, aniTime, Vector3.one);
        }
        else
        {
            TweenScale.Begin(P_objLabelStageInfo, aniTime, Vector3.zero);
            TweenScale.Begin(L_objLabelStageInfo, aniTime, Vector3.zero);

            // Hiding waits for the shrink tween to end before swapping the mini zone back and
            // deactivating the labels.
            yield return new WaitForSeconds(aniTime);

            CUIManager.Instance.traMinZon.gameObject.SetActive(true);

            if (CGameManager.Instance.ListNextBlock.Count == 0)
            {
                m_objEmpty_P.SetActive(true);
                m_objEmpty_L.SetActive(true);
            }

            P_objLabelStageInfo.SetActive(false);
            L_objLabelStageInfo.SetActive(false);
        }

        yield return 0;
    }

    public void OnClickGameRetry()
    {
        // Only toggles the menu and plays the click; no retry is triggered from here.
        if (isExitClick || isClickOk())
            return;

        StartCoroutine(StartMenuAni(false));

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
    }

    public void OnClickSetting()
    {
        if (isExitClick || isClickOk())
            return;
        // Set before the popup is created, so every other handler guarded by isExitClick stays
        // inert while it is open.
        SingletonNotCreate<CUIButtonExit>.Instance.isExitClick = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInGameSetting();
    }

    public void OnClickBGM()
    {
        if (isExitClick || isClickOk())
            return;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Toggles music: off stores 0 and plays NoBGM; on stores 1 and restarts the current track.
        if (CMainSceneManager.Instance.m_stSetup.bMusic)
        {
            CMainSceneManager.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_BGM);
            CGameSoundManager.instance.PlayBGM(CGameSoundManager.BGM.NoBGM);
        }
        else
        {
            CMainSceneManager.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_BGM);
            CGameSoundManager.instance.PlayBGM(CGameSoundManager.instance.BGM_Current);
        }
    }

    public void OnClickSound()
    {
        if (isExitClick || isClickOk())
            return;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        // Only the stored effects setting flips; no sound call changes here.
        if (CMainSceneManager.Instance.m_stSetup.bSound)
            CMainSceneManager.Instance.Set_SetupValue(0, emSetupCheckIndex.emSetupCheckIndex_Effect);
        else
            CMainSceneManager.Instance.Set_SetupValue(1, emSetupCheckIndex.emSetupCheckIndex_Effect);
    }

    /// <summary>
    /// 도움말
    /// </summary>

    public void OnClickHelper()
    {
        if (isExitClick || isClickOk())
            return;

        // Toggles the menu, then asks CUIManager to refresh the mission text with null.
        StartCoroutine(StartMenuAni(false));

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        CUIManager.Instance.UpdateLabelMissionText(null);
    }

    public void OnClickExit()
    {
        if (isExitClick || isClickOk())
            return;

        // The coroutine's first checks run at once, before isExitClick is set on the next line, so
        // the menu animation still starts; later clicks are then blocked.
        StartCoroutine(StartMenuAni(false));

        isExitClick = true;

        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);

        CMainSceneManager.Instance.Create_PopupExit(Map_Define.emExitMode.emExitMode_GameExit);
    }

    #endregion

    #region 아이템 선택시.

    public void BuyItemOK()
    {
        // Adds the purchase's ruby cost to the running total, appends its entry to strBuyItem,
        // refreshes the labels and re-enables touch.
        useRuby += CFileManger.Instance.mcd_sendBuyItem.iUse_ruby;
        strBuyItem = strBuyItem + (CFileManger.Instance.mcd_sendBuyItem.iItem_type + CFileManger.Instance.mcd_sendBuyItem.iItem_index) + ",";

        showItemLeftCount(false);
        CGameManager.Instance.canTouch = true;
    }

    /// <summary>
    /// 뿌리기
    /// </summary>
    public void OnClickItemColorChage()
    {
        // Colour spray entry point: it checks locks, stock and the tutorial step, auto-picks a
        // default block, then waits for a tap or for OK.
        if (isExitClick || isClickOk() || isItemEffecting)
            return;

        // Each tutorial step allows one item: nOPos 1 for spray, 2 for butterfly or hammer, 3 for
        // clear.
        if (isTutorialItemStart)
        {
            if (Singleton<CTutorialManager>.Instance.nOPos != 1)
                return;

            Singleton<CTutorialManager>.Instance.SetActiveObjO(false);
        }
        else if (CFileManger.mcd_userInfo.iItem_Spray <= 0)
        {
            // With no stock, an empty board outside item time is ignored silently; otherwise the
            // buy popup opens. Either way the item is not used.
            if (CGameManager.Instance.S_allBlockCount <= 0 && !CGameManager.Instance.isUsingItem)
                return;

            CMainSceneManager.Instance.Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn, Map_Define.emBuyItemType.emBuyItemType_Brush);
            return;
        }

        // Nothing happens unless CGameManager is in its item-use state.
        if (CGameManager.Instance.isUsingItem)
        {
            int nCnt = 0;

            blocks = null;
            blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);

            CBlock tmpBlock = null;
            CBlock tmpPinkBlock = null;

            foreach (GameObject tmp in blocks)
            {
                tmpBlock = tmp.GetComponent<CBlock>();

                // Only idle blocks with basic colours count towards nCnt.
                if (tmpBlock != null && (int) tmpBlock.BlockColor <= (int) emBlockColors.emBlockColors_Pink3 && tmpBlock.State == emBlockState.emBlockState_stayIdle)
                {
                    // Auto-pick runs only while scripteHit is null. An eligible block in columns
                    // 3–5 and row 5 or above becomes scripteHit and stops the picking; other
                    // eligible blocks overwrite tmpPinkBlock. For example, scanning (1,2) then
                    // (4,6) leaves tmpPinkBlock at (1,2) and scripteHit at (4,6).
                    if (scripteHit == null)
                    {
                        if (tmpBlock.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpBlock.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX
                            && tmpBlock.m_scrSlot.m_scrBlockMake == null && tmpBlock.m_scrSlot.m_scrHoneyBlock == null)
                        {
                            if (tmpBlock.m_nX >= 3 && tmpBlock.m_nX <= 5 && tmpBlock.m_nY >= 5)
                            {
                                scripteHit = tmpBlock;
                            }
                            else
                            {
                                tmpPinkBlock = tmpBlock;
                            }
                        }
                    }

                    nCnt++;
                }
            }

            // With no eligible block, a top toast is shown and the item flow never starts.
            if (blocks == null || nCnt == 0 || (scripteHit == null && tmpPinkBlock == null))
            {
                CToastManager.Instance.ShowTip("아이템을 사용할 수 있는 블록이 없어요.", CToastManager.emToastPos.emToastPosTop);

                return;
            }

            // When no block in the preferred area was found, the last other eligible block is
            // used.
            if (scripteHit == null)
            {
                if (tmpPinkBlock != null)
                {
                    scripteHit = tmpPinkBlock;
                }
                else
                {
                    scripteHit = tmpBlock;
                }
            }

            m_scrTargetSpray.m_emType = CItemTarget.emCItemTargetType.emCItemTargetTypeBrush;

            tranTargetSpray.gameObject.SetActive(true);

            if (!isTutorialItemStart)
            {
                objBlackBg.SetActive(true);
            }

            isTargetSpray = true;

            // Places the target over the picked block, converting from main-camera to UI-camera
            // space.
            tranTargetSpray.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(scripteHit.getCenterPos());

            // Entering selection: the selector is started, the item is marked busy and board touch
            // is locked until OK, Cancel or a valid tap.
            isSelectedBlock = false;

            isItemEffecting = true;
            CGameManager.Instance.canTouch = false;

            StartCoroutine(CorColorChageSpray());

            // The hint toast shows here, but its counter only grows after a confirmed use in
            // CorOnClickUseOk.
            if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ColorSpray_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
            {
                CToastManager.Instance.ShowTip(CToastManager.emToastType.emToastTypeColorSprayText, CToastManager.emToastPos.emToastPosTop, 3.0f);
            }

            ShowUIOKCancelBox(emUseItem.emUseItemColor);

            if (isTutorialItemStart)
            {
                Singleton<CTutorialManager>.Instance.isNext = true;
            }
        }

    }

    IEnumerator CorColorChageSpray()
    {
        // Polls every frame until an action or cancel sets isSelectedBlock.
        while (!isSelectedBlock)
        {
            SelectedBlockInSpray();


            yield return 0;
        }
    }

    void SelectedBlockInSpray()
    {
        // Only a fresh mouse or touch press while no effect is running is considered.
        if (Input.GetMouseButtonDown(0) && !isAning)
        {
            tmpPointWorld = Input.mousePosition;

            tmpPointWorld = new Vector3(tmpPointWorld.x, tmpPointWorld.y, 0);

            RaycastHit2D hit = Physics2D.Raycast(Singleton<MyUtil>.Instance.GetPosMainCamScreenPointToWorldPoint(tmpPointWorld), Vector2.up
                                                    , 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);

            if (hit)
            {
                tranHit = null;
                tranHit = hit.transform;

                if (tranHit.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    tmpHit = null;
                    tmpHit = tranHit.GetComponent<CBlock>();

                    // A tap is accepted only on a basic-colour block inside the base grid with no
                    // maker or honey in its slot. Acceptance clears bClicked and runs the confirm
                    // sequence at once, so tapping a valid block both selects and confirms it.
                    if ((int)tmpHit.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 && tmpHit.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX 
                        && tmpHit.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpHit.m_scrSlot.m_scrBlockMake == null  && tmpHit.m_scrSlot.m_scrHoneyBlock == null)
                    {
                        bClicked = false;
                        scripteHit = tmpHit;
                        StartCoroutine(CorSelectedBlockInSpray());
                    }
                }
            }
        }
    }

    IEnumerator CorSelectedBlockInSpray()
    {
        // Shared by all three selectors: the target's line effect restarts, the target moves to
        // the new block after the frame ends, and 0.1 s later OnClickUseOk confirms the use.
        m_scrTargetSpray.StartLineInitStart();
        yield return new WaitForEndOfFrame();
        tranTargetSpray.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(scripteHit.getCenterPos());

        yield return new WaitForSeconds(0.1f);
        m_scrTargetSpray.StartLineInitEnd();

        OnClickUseOk();
    }

    /// <summary>
    /// After a use, waits for the board to settle before CGameManager.IsGameClear runs. It waits
    /// for fish, then for mission stars when S_allBlockCount is negative, then for boss stars, then
    /// for any stage-type moves, then for missions.
    /// </summary>
    IEnumerator CorGameClearCheck()
    {
        CGameManager.Instance.canTouch = false;
        int count = 0;
        yield return StartCoroutine(CGameManager.Instance.CorWaitFish());

        count = 0;

        blocksInCorNextBlock = null;


        if (CGameManager.Instance.S_allBlockCount < 0)
        {
            int countFlyItemFlyNum;

            // Polls every 0.1 s for active mission-star objects. The counter is checked before the
            // wait, so pass 101 breaks after 100 waits, about 10 seconds, even if stars remain.
            while (true)
            {
                countFlyItemFlyNum = 0;

                blocksInCorNextBlock = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagflystarmission);

                foreach (GameObject tmp in blocksInCorNextBlock)
                {
                    if (tmp == null || !tmp.activeSelf)
                        continue;

                    countFlyItemFlyNum++;
                }

                count++;

                if (count > 100)
                    break;

                if (countFlyItemFlyNum == 0)
                    break;

                yield return new WaitForSeconds(0.1f);
            }
        }

        blocksInCorNextBlock = null;

        if (MyGameInfo.mcd_playInfo.numBossStageType != (int)Map_Define.emAttatckBossCat.emNone)
        {
            yield return StartCoroutine(CorCheckFlyBossDamageStar());
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Sheave and board-change stages may run the bear escape and then the multi-mode clear
        // check, and they move sheaves when that check requests it. Gravity stages always run the
        // bear escape. Other stages run it only when water starts above row 0 and bears or honey
        // bears are present.
        if ((MyGameInfo.mcd_playInfo.m_nNewStageType == (int)Map_Define.emStageType.emStageTypeChangeMode_Sheave) || (MyGameInfo.mcd_playInfo.m_nNewStageType == (int)Map_Define.emStageType.emStageTypeChangeMode_ChangeStaeBoard))
        {
            yield return new WaitForSeconds(0.5f);

            if (Singleton<CSlotManager>.Instance.m_listCBear.Count > 0 || MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0)
            {
                CGameManager.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;

                yield return StartCoroutine(CGameManager.Instance.m_scrBearController.CorEscapeBearManager());
            }

            yield return StartCoroutine(CGameManager.Instance.m_scrNewTypeStageHelper.CorCheckMutilModeClear(false));

            if (CGameManager.Instance.m_scrNewTypeStageHelper.m_bClearBlockAfterMoveInMultMode)
            {
                yield return StartCoroutine(CGameManager.Instance.CorCheckMoveSheave());
            }
        }
        else if (MyGameInfo.mcd_playInfo.m_nNewStageType == (int)Map_Define.emStageType.emStageTypeChangeMode_Gravity)
        {
            yield return new WaitForSeconds(0.5f);

            CGameManager.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;

            yield return StartCoroutine(CGameManager.Instance.m_scrBearController.CorEscapeBearManager());
        }
        else
        {
            if (MyGameInfo.mcd_playInfo.m_nWaterStartY > 0)
            {
                if (Singleton<CSlotManager>.Instance.m_listCBear.Count > 0 || MyGameInfo.mcd_playInfo.m_nMissionHoneyGom > 0)
                {
                    CGameManager.Instance.m_scrBearController.m_bThisTurnEscapeCheck = true;

                    yield return StartCoroutine(CGameManager.Instance.m_scrBearController.CorEscapeBearManager());
                }
            }
        }

        yield return StartCoroutine(CGameManager.Instance.CorCheckMissionAndWaitBlockEvent());

        CGameManager.Instance.IsGameClear();
    }

    /// <summary>
    /// Waits first, then counts boss stars still in the flying state; it repeats while any are
    /// flying, for at most 101 passes of 0.1 s each.
    /// </summary>
    IEnumerator CorCheckFlyBossDamageStar()
    {
        int countFlyItemFlyNum;
        int count = 0;

        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            countFlyItemFlyNum = 0;

            flyItems = null;

            flyItems = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBossFlyItem);

            foreach (GameObject tmp in flyItems)
            {
                if (tmp == null)
                    continue;

                scripteBossDamageFly = null;

                scripteBossDamageFly = tmp.GetComponent<CBossDamageStar>();

                if (scripteBossDamageFly != null && scripteBossDamageFly.state == emFlyItemState.emFlyItemStateFlying)
                {
                    countFlyItemFlyNum++;
                }
            }

            count++;

            if (count > 100)
                break;

            if (countFlyItemFlyNum > 0)
            {
                continue;
            }

            break;
        }
    }

    /// <summary>
    /// 고양이 정리
    /// </summary>
    public void OnClickItemClear()
    {
        // Clear takes no target, so there is no selector coroutine; the OK/Cancel box alone
        // decides.
        if (isExitClick || isClickOk() || isItemEffecting)
            return;

        if (isTutorialItemStart)
        {
            if (Singleton<CTutorialManager>.Instance.nOPos != 3)
                return;

            Singleton<CTutorialManager>.Instance.SetActiveObjO(false);
        }
        else if (CFileManger.mcd_userInfo.iItem_Disjoint <= 0)
        {
            // Without stock, both branches return, so no buy popup opens for this item.
            if (CGameManager.Instance.S_allBlockCount <= 0 && !CGameManager.Instance.isUsingItem)
            {
                return;
            }

            return;
        }

        if (CGameManager.Instance.isUsingItem)
        {
            // This counter grows when the box is shown, not after the use, so the Clear hint stops
            // after two openings even if they were cancelled.
            if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_MagicCancel_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
            {

                CToastManager.Instance.ShowTip(CToastManager.emToastType.emToastTypeMagicCancelText, CToastManager.emToastPos.emToastPosTop, 3.0f);
                CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.strKey_MagicCancel_ExCount, CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_MagicCancel_ExCount, 0) + 1);
            }

            ShowUIOKCancelBox(emUseItem.emUseItemClear);
        }
    }

    /// <summary>
    /// Destroys every tagged fly and oil object and reports whether anything existed. Each empty
    /// tag adds 1, so the sum is 2 only when both are absent. For example, 0 flies and 3 oils give
    /// 1 + 0 = 1, which returns true.
    /// </summary>
    bool CorClear()
    {
        int clearCountF = 0;
        int clearCountOil = 0;

        isClearOK = true;
        isItemEffecting = true;

        blocks = null;
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagFlyItem);

        if (blocks.Length == 0)
        {
            clearCountF++;
        }

        CFly tmpF = null;

        foreach (GameObject tmp in blocks)
        {
            tmpF = tmp.GetComponent<CFly>();
            tmpF.DestoryFly(emBlockDestoryType.emBlockDestoryType_Macthed);
        }

        blocks = null;
        blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagOil);

        if (blocks.Length == 0)
        {
            clearCountOil++;
        }

        COil tmpO = null;
        foreach (GameObject tmp in blocks)
        {
            tmpO = tmp.GetComponent<COil>();
            if (tmpO != null)
                tmpO.OilDestory();
        }

        if (clearCountF + clearCountOil >= 2)
        {
            isClearOK = false;
        }
        else
        {
            isClearOK = true;
        }

        isItemEffecting = false;


        return isClearOK;
    }

    /// <summary>
    /// 나비 선택
    /// </summary>
    public void OnClickItemHold()
    {
        // Butterfly entry point. It follows the spray's checks, but the auto-pick also accepts
        // Brick blocks and skips blocks that are already fish.
        if (isExitClick || isClickOk() || isItemEffecting)
            return;

        if (isTutorialItemStart)
        {
            if (Singleton<CTutorialManager>.Instance.nOPos != 2)
                return;

            Singleton<CTutorialManager>.Instance.SetActiveObjO(false);
        }
        else if (CFileManger.mcd_userInfo.iItem_Butterfly <= 0)
        {
            if (CGameManager.Instance.S_allBlockCount <= 0 && !CGameManager.Instance.isUsingItem)
                return;

            CMainSceneManager.Instance.Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn, Map_Define.emBuyItemType.emBuyItemType_ButterFly);
            return;
        }


        if (CGameManager.Instance.isUsingItem)
        {
            // Reset so the auto-pick always chooses afresh.
            scripteHit = null;

            int nCnt = 0;

            blocks = null;
            blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);

            CBlock tmpBlock = null;
            CBlock tmpPinkBlock = null;

            foreach (GameObject tmp in blocks)
            {
                tmpBlock = tmp.GetComponent<CBlock>();

                if (tmpBlock != null)
                {
                    if ((int)tmpBlock.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 || tmpBlock.BlockColor == emBlockColors.emBlockColors_Brick)
                    {
                        if (tmpBlock.State == emBlockState.emBlockState_stayIdle)
                        {
                            if (scripteHit == null)
                            {
                                // A block already made into a fish is counted in nCnt but never
                                // auto-picked.
                                if (tmpBlock.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpBlock.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX
                                    && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null && tmpBlock.isFishCreated == false)
                                {
                                    if (tmpBlock.m_nX >= 3 && tmpBlock.m_nX <= 5 && tmpBlock.m_nY >= 5)
                                    {
                                        scripteHit = tmpBlock;
                                    }
                                    else
                                    {
                                        tmpPinkBlock = tmpBlock;
                                    }
                                }
                            }

                            nCnt++;
                        }
                    }
                }
            }

            if (blocks == null || nCnt == 0 || (scripteHit == null && tmpPinkBlock == null))
            {
                CToastManager.Instance.ShowTip("아이템을 사용할 수 있는 블록이 없어요.", CToastManager.emToastPos.emToastPosTop);

                return;
            }

            if (scripteHit == null)
            {
                if (tmpPinkBlock != null)
                {
                    scripteHit = tmpPinkBlock;
                }
                else
                {
                    scripteHit = tmpBlock;
                }
            }

            m_scrTargetSpray.m_emType = CItemTarget.emCItemTargetType.emCItemTargetTypeButterFly;

            tranTargetSpray.gameObject.SetActive(true);
            
            if (!isTutorialItemStart)
            {
                objBlackBg.SetActive(true);
            }

            // false routes CorOnClickUseOk into ActionButterFlyItem's effect branch.
            isTargetSpray = false;

            tranTargetSpray.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(scripteHit.getCenterPos());

            isItemEffecting = true;
            isSelectedBlock = false;

            CGameManager.Instance.canTouch = false;

            StartCoroutine(CorButterFly());

            if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_ButterFly_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
            {
                CToastManager.Instance.ShowTip(CToastManager.emToastType.emToastTypeButterFlyText, CToastManager.emToastPos.emToastPosTop, 3.0f);
            }

            ShowUIOKCancelBox(emUseItem.emUseItemButterFly);

            if (isTutorialItemStart)
            {
                Singleton<CTutorialManager>.Instance.isNext = true;
            }
        }
    }

    IEnumerator CorButterFly()
    {
        while (!isSelectedBlock)
        {
            SelectedBlockInButterFly();
            yield return 0;
        }
    }

    void SelectedBlockInButterFly()
    {
        if (Input.GetMouseButtonDown(0) && !isAning)
        {
            tmpPointWorld = Input.mousePosition;

            tmpPointWorld = new Vector3(tmpPointWorld.x, tmpPointWorld.y, 0);

            RaycastHit2D hit = Physics2D.Raycast(Singleton<MyUtil>.Instance.GetPosMainCamScreenPointToWorldPoint(tmpPointWorld), Vector2.up
                                                    , 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);

            if (hit)
            {
                tranHit = null;
                tranHit = hit.transform;

                if (tranHit.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    tmpHit = null;
                    tmpHit = tranHit.GetComponent<CBlock>();

                    // Taps accept basic colours only, not Brick, and reject blocks that are
                    // already fish.
                    if ((int)tmpHit.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 && tmpHit.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX
                        && tmpHit.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpHit.isFishCreated == false && tmpHit.m_scrSlot.m_scrBlockMake == null && tmpHit.m_scrSlot.m_scrHoneyBlock == null)
                    {
                        bClicked = false;
                        scripteHit = tmpHit;
                        StartCoroutine(CorSelectedBlockInSpray());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the OK/Cancel box for an item. It locks board touch, releases bClicked so OK or Cancel
    /// can respond, records currentItem and copies the matching slot sprites into the box.
    /// </summary>
    void ShowUIOKCancelBox(emUseItem tmp)
    {
        CGameManager.Instance.canTouch = false;
        bClicked = false;

        isShowOKCancelBox = true;

        currentItem = tmp;

        // Moves the black top-right child to layerPlay while the box is up; UseCancel moves it
        // back.
        Singleton<CTutorialManager>.Instance.blackTopBg_L.transform.FindChild(strBlackRight).gameObject.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerPlay);

        StartCoroutine(CorTutorialArrowShowInOKButton());


        // The enum value is used directly as the slot index, so ButterFly 0, Color 1, Hammer 2 and
        // Clear 3 must match the order of UIitem_P and UIitem_L.
        P_useItemImg.sprite2D = UIitem_P[(int)currentItem].sprite2D;
        L_useItemImg.sprite2D = UIitem_L[(int)currentItem].sprite2D;

        if (ItemUseBoxItem != null)
        {
            // Both box entries take the portrait slot's "Item" child sprite.
            for (int a = 0; a < 2; a++)
            {
                if (UIitem_P[(int)currentItem].transform.FindChild("Item").gameObject != null)
                {
                    UI2DSprite childObj_P = UIitem_P[(int)currentItem].transform.FindChild("Item").gameObject.GetComponent<UI2DSprite>();
                    if (childObj_P != null) ItemUseBoxItem[a].sprite2D = childObj_P.sprite2D;
                }
            }
        }

        // Slides the portrait box up to y 100 and the landscape box left to x -210; SetHidenUI,
        // UseCancel and TutorialEndCloseBox return them to zero.
        TweenPosition.Begin(P_objUIOkCancel, fShowUITime, new Vector3(0f, 100f, 0f)).method = UITweener.Method.BounceIn;
        TweenPosition.Begin(L_objUIOkCancel, fShowUITime, new Vector3(-210f, 0f, 0f)).method = UITweener.Method.BounceIn;
    }

    IEnumerator CorTutorialArrowShowInOKButton()
    {
        // The 0.1 s wait lets the box finish sliding before the flags are rechecked and the hidden
        // tutorial marker is placed on the current orientation's OK button.
        yield return new WaitForSeconds(0.1f);

        if (isShowOKCancelBox && isTutorialItemStart)
        {
            Singleton<CTutorialManager>.Instance.traO.gameObject.SetActive(true);

            Singleton<CTutorialManager>.Instance.traO.GetComponent<SpriteRenderer>().enabled = false;

            if (CUIManager.Instance.isLandscapeMode)
            {
                Singleton<CTutorialManager>.Instance.traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(L_okButton.transform.position);
            }
            else
            {
                Singleton<CTutorialManager>.Instance.traO.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(P_okButton.transform.position);
            }
        }
    }

    /// <summary>
    /// 망치 선택시
    /// </summary>
    public void OnClickHammer()
    {
        // Hammer entry point: like the butterfly it accepts Brick blocks, but it has no fish
        // check.
        if (isExitClick || isClickOk() || isItemEffecting)
            return;

        if (isTutorialItemStart)
        {
            if (Singleton<CTutorialManager>.Instance.nOPos != 2)
                return;

            Singleton<CTutorialManager>.Instance.SetActiveObjO(false);
        }
        else if (CFileManger.mcd_userInfo.iItem_Hammer <= 0)
        {
            if (CGameManager.Instance.S_allBlockCount <= 0 && !CGameManager.Instance.isUsingItem)
                return;

            CMainSceneManager.Instance.Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType.emBuyItemPopupType_GameIn, Map_Define.emBuyItemType.emBuyItemType_Hammer);
            return;
        }


        if (CGameManager.Instance.isUsingItem)
        {
            scripteHit = null;

            int nCnt = 0;

            blocks = null;
            blocks = GameObject.FindGameObjectsWithTag(Singleton<MyGameInfo>.Instance.tagBlock);

            CBlock tmpBlock = null;
            CBlock tmpPinkBlock = null;

            foreach (GameObject tmp in blocks)
            {
                tmpBlock = tmp.GetComponent<CBlock>();

                if (tmpBlock != null)
                {
                    if ((int)tmpBlock.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 || tmpBlock.BlockColor == emBlockColors.emBlockColors_Brick)
                    {
                        if (tmpBlock.State == emBlockState.emBlockState_stayIdle)
                        {
                            if (scripteHit == null)
                            {
                                if (tmpBlock.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpBlock.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX
                                    && tmpBlock.m_scrSlot.m_scrHoneyBlock == null && tmpBlock.m_scrSlot.m_scrBlockMake == null)
                                {
                                    if (tmpBlock.m_nX >= 3 && tmpBlock.m_nX <= 5 && tmpBlock.m_nY >= 5)
                                    {
                                        scripteHit = tmpBlock;
                                    }
                                    else
                                    {
                                        tmpPinkBlock = tmpBlock;
                                    }
                                }
                            }

                            nCnt++;
                        }
                    }
                }
            }

            if (blocks == null || nCnt == 0 || (scripteHit == null && tmpPinkBlock == null))
            {
                CToastManager.Instance.ShowTip("아이템을 사용할 수 있는 블록이 없어요.", CToastManager.emToastPos.emToastPosTop);

                return;
            }


            if (scripteHit == null)
            {
                if (tmpPinkBlock != null)
                {
                    scripteHit = tmpPinkBlock;
                }
                else
                {
                    scripteHit = tmpBlock;
                }
            }

            m_scrTargetSpray.m_emType = CItemTarget.emCItemTargetType.emCItemTargetTypeHammer;

            tranTargetSpray.gameObject.SetActive(true);

            if (!isTutorialItemStart)
            {
                objBlackBg.SetActive(true);
            }

            isTargetSpray = false;

            tranTargetSpray.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(scripteHit.getCenterPos());

            isItemEffecting = true;
            isSelectedBlock = false;

            CGameManager.Instance.canTouch = false;

            StartCoroutine(CorHammer());
            
            if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.strKey_Hammer_ExCount, 0) < _nExMaxCount && !isTutorialItemStart)
            {
                CToastManager.Instance.ShowTip(CToastManager.emToastType.emToastTypeHammerText, CToastManager.emToastPos.emToastPosTop, 3.0f);
            }

            ShowUIOKCancelBox(emUseItem.emUseItemHammer);
            
            if (isTutorialItemStart)
            {
                Singleton<CTutorialManager>.Instance.isNext = true;
            }
        }
    }

    IEnumerator CorHammer()
    {

        while (!isSelectedBlock)
        {
            SelectedBlockInHammer();
            yield return 0;
        }
    }

    void SelectedBlockInHammer()
    {
        if (Input.GetMouseButtonDown(0) && !isAning)
        {
            tmpPointWorld = Input.mousePosition;

            tmpPointWorld = new Vector3(tmpPointWorld.x, tmpPointWorld.y, 0);

            RaycastHit2D hit = Physics2D.Raycast(Singleton<MyUtil>.Instance.GetPosMainCamScreenPointToWorldPoint(tmpPointWorld), Vector2.up
                                                    , 0.01f, Singleton<MyGameInfo>.Instance.layerPlayMask);

            if (hit)
            {
                tranHit = null;
                tranHit = hit.transform;

                if (tranHit.CompareTag(Singleton<MyGameInfo>.Instance.tagBlock))
                {
                    tmpHit = null;
                    tmpHit = tranHit.GetComponent<CBlock>();

                    // Tap selection accepts basic colours or Brick, inside the base grid, with no
                    // maker or honey.
                    if ((int)tmpHit.BlockColor <= (int)emBlockColors.emBlockColors_Pink3 || tmpHit.BlockColor == emBlockColors.emBlockColors_Brick)
                    {
                        if (tmpHit.m_nX < MyGameInfo.mcd_playInfo.m_nBaseX && tmpHit.m_nY < MyGameInfo.mcd_playInfo.m_nBaseY && tmpHit.m_scrSlot.m_scrBlockMake == null && tmpHit.m_scrSlot.m_scrHoneyBlock == null)
                        {
                            bClicked = false;
                            scripteHit = tmpHit;
                            StartCoroutine(CorSelectedBlockInSpray());
                        }
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Saves the user info file on every call, then writes the four counts to both label sets. A
    /// count of 0 or less shows "+". Order: 0 butterfly, 1 spray, 2 hammer, 3 clear.
    /// </summary>
    public void showItemLeftCount(bool isStart)
    {
        if (CFileManger.mcd_userInfo != null)
        {
            CFileManger.SaveUserInfoFile();

            labelItem_L[0].text = labelItem_P[0].text = (CFileManger.mcd_userInfo.iItem_Butterfly <= 0) ? "+" : CFileManger.mcd_userInfo.strItem_Butterfly;
            labelItem_L[1].text = labelItem_P[1].text = (CFileManger.mcd_userInfo.iItem_Spray <= 0) ? "+" : CFileManger.mcd_userInfo.strItem_Spray;
            labelItem_L[2].text = labelItem_P[2].text = (CFileManger.mcd_userInfo.iItem_Hammer <= 0) ? "+" : CFileManger.mcd_userInfo.strItem_Hammer;
            labelItem_L[3].text = labelItem_P[3].text = (CFileManger.mcd_userInfo.iItem_Disjoint <= 0) ? "+" : CFileManger.mcd_userInfo.strItem_Disjoint;

            // Only refreshes after startup; CorStart and CorDestroy pass true.
            if (!isStart)
            {
                CGameManager.Instance.DataResultBaseSetting(false);
            }
        }
    }

    /// <summary>
    /// 보상으로 받은 아이템 +1 해줌
    /// </summary>
    /// <param name="index"></param>
    public void ShowAddOneItemLabel(int index)
    {
        // Removes both dims and adds one to the displayed counts. "+" becomes "1", and a number
        // goes up by one, for example "4" becomes "5". int.Parse throws FormatException on any
        // other text.
        L_UIItemDim[index].gameObject.SetActive(false);
        P_UIItemDim[index].gameObject.SetActive(false);

        string tmpStr = labelItem_L[index].text;

        if (tmpStr.Equals("+"))
        {
            labelItem_L[index].text = "1";
            labelItem_P[index].text = "1";
        }
        else
        {
            labelItem_L[index].text = string.Empty + (int.Parse(labelItem_L[index].text) + 1);
            labelItem_P[index].text = string.Empty + (int.Parse(labelItem_P[index].text) + 1);
        }
    }

    /// <summary>
    /// 아이템 쓸 수 없는 상황일때 해당 아이템 사라지게.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isShow"></param>
    public void SetShowItems(int index, bool isShow)
    {
        // The range check uses the landscape array only, so the portrait array must be at least as
        // long.
        if (UIitem_L.Length <= index)
            return;

        UIitem_L[index].gameObject.SetActive(isShow);
        UIitem_P[index].gameObject.SetActive(isShow);
    }

    #region 블럭 생성

    /// <summary>
    /// Spawns _numNewBlock hidden blocks in a 2x2 layout. When isFirst is true they go on the play
    /// layer and into ListNewBlock; otherwise they go into the mini zone and into ListNextBlock.
    /// </summary>
    public void CreateBlock(bool isFirst)
    {
        GameObject preBlock = null;
        CBlock scripBlock = null;

        int tmpInt = -1;
        int tmpReturnColor = -1;

        // Random.Range with int arguments excludes the maximum, so colorType is 0 or 1, and this
        // decides whether 3 or 2 is passed to PickColorinCreateBlock.
        int colorType = Random.Range(0, 2);

        float tmpMiniScale = CGameManager.Instance.traMiniZone.localScale.x;

        Vector3 tmpVec = Vector3.zero;

        for (int i = 0; i < CGameManager.Instance._numNewBlock; i++)
        {
            tmpVec = Vector3.zero;

            preBlock = MonoBehaviour.Instantiate(CPreFabManager.Instance.preBlock);

            if (isFirst)
            {
                preBlock.transform.parent = CGameManager.Instance.traLayerPlay;
            }
            else
            {
                preBlock.transform.parent = CGameManager.Instance.traMiniZone;
            }

            scripBlock = preBlock.GetComponent<CBlock>();

            scripBlock.State = emBlockState.emBlockState_newIdle;
            
            scripBlock.SpeedDown = CGameManager.Instance.SpeedDown;

            scripBlock.mySprR.enabled = false;

            if (colorType == 0)
            {
                tmpReturnColor = CGameManager.Instance.PickColorinCreateBlock(i, 0, 3, tmpInt);

                // A return of -1 keeps the previous pick, so that colour repeats; if the first
                // pick returns -1, tmpInt stays -1 and the cast below gives 0.
                if (tmpReturnColor != -1)
                    tmpInt = tmpReturnColor;
            }
            else
            {
                tmpReturnColor = CGameManager.Instance.PickColorinCreateBlock(i, 0, 2, tmpInt);

                if (tmpReturnColor != -1)
                    tmpInt = tmpReturnColor;
            }

            // Colour values are offset by one from the picked index.
            scripBlock.BlockColor = (emBlockColors)tmpInt + 1;

            if (isFirst)
            {
                CGameManager.Instance.ListNewBlock.Add(scripBlock);

                // Grid layout from _createBlockXY with step BlockMoveSize (s): 0 at the origin, 1
                // at (+s, 0), 2 at (+s, −s), and 3 or any later block at (0, −s). Background
                // indexes alternate 4, 3, 4, 3.
                if (i == 0)
                {
                    tmpVec = CGameManager.Instance._createBlockXY;

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                    }
                }
                else if (i == 1)
                {
                    tmpVec.x = CGameManager.Instance._createBlockXY.x + CGameManager.Instance.BlockMoveSize;
                    tmpVec.y = CGameManager.Instance._createBlockXY.y;

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                    }
                }
                else if (i == 2)
                {
                    tmpVec.x = CGameManager.Instance._createBlockXY.x + CGameManager.Instance.BlockMoveSize;
                    tmpVec.y = CGameManager.Instance._createBlockXY.y - CGameManager.Instance.BlockMoveSize;

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                    }
                }
                else
                {
                    tmpVec.x = CGameManager.Instance._createBlockXY.x;
                    tmpVec.y = CGameManager.Instance._createBlockXY.y - CGameManager.Instance.BlockMoveSize;

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                    }
                }

                scripBlock.SetChageLayerToAction();
            }
            else
            {
                // The same layout starts from the mini zone's position and is scaled by its x
                // scale. For example, with s = 1 and scale 0.5, block 1 sits 0.5 to the right.
                // Blocks past index 3 stay at the zone origin.
                tmpVec.x = CGameManager.Instance.traMiniZone.position.x;
                tmpVec.y = CGameManager.Instance.traMiniZone.position.y;

                if (i == 1)
                {
                    tmpVec.x = tmpVec.x + (CGameManager.Instance.BlockMoveSize * tmpMiniScale);

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                    }
                }
                else if (i == 2)
                {
                    tmpVec.x = tmpVec.x + (CGameManager.Instance.BlockMoveSize * tmpMiniScale);
                    tmpVec.y = tmpVec.y - (CGameManager.Instance.BlockMoveSize * tmpMiniScale);

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                    }
                }
                else if (i == 3)
                {
                    tmpVec.y = tmpVec.y - (CGameManager.Instance.BlockMoveSize * tmpMiniScale);

                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_3;
                    }
                }
                else if (i == 0)
                {
                    if (scripBlock.myBg != null)
                    {
                        scripBlock.myBg.Grid_index = emBgShellPosition.emBgShellPosition_4;
                    }
                }

                scripBlock.SetChageLayerToAction();

                CGameManager.Instance.ListNextBlock.Add(scripBlock);
            }

            // tmpVec is reset at the top of each pass, so offsets do not accumulate between
            // blocks.
            scripBlock.StartPos = tmpVec;

            scripBlock.m_bCanMakeFxFish = true;
        }
    }

    #endregion

    #region 로비 갔다 돌아왔을때.
    /// <summary>
    /// 돌아왔으
    /// </summary>
    public void SetTargetPos()
    {
        // Re-places the tutorial marker and the target after the scene comes back into use.
        StartCoroutine(CorTutorialArrowShowInOKButton());
        StartCoroutine(CorSetTargetPos());
    }

    public IEnumerator CorDestroy()
    {
        // Held true while item widgets are reset, so no item handler starts partway through.
        isItemEffecting = true;

        labelItem_P[0].gameObject.SetActive(true);
        labelItem_L[0].gameObject.SetActive(true);

        for (int i = 0; i < holdBlockShow_P.Length; i++)
        {
            holdBlockShow_P[i].sprite2D = null;
            holdBlockShow_L[i].sprite2D = null;

        }

        if (ItemUseBoxItem != null)
        {
            // Re-enables the UISprite on the "Item" child of slot 0 in both layouts.
            GameObject childObj_LandEscape = UIitem_L[0].transform.FindChild("Item").gameObject;
            if (childObj_LandEscape != null)
            {
                UISprite uiSpr = childObj_LandEscape.GetComponent<UISprite>();
                if (uiSpr != null) uiSpr.enabled = true;
            }
            GameObject childObj_Portrait = UIitem_P[0].transform.FindChild("Item").gameObject;
            if (childObj_Portrait != null)
            {
                UISprite uiSpr = childObj_Portrait.GetComponent<UISprite>();
                if (uiSpr != null) uiSpr.enabled = true;
            }
        }

        // Refreshes the counts without calling DataResultBaseSetting, then unlocks touch.
        showItemLeftCount(true);
        isItemEffecting = false;

        CGameManager.Instance.canTouch = true;

        yield return 0;
    }

    IEnumerator CorSetTargetPos()
    {
        // With no target block there is nothing to realign.
        if (scripteHit == null)
            yield break;

        // Waits for the frame to end so camera positions are settled before converting the block's
        // centre into UI space.
        yield return new WaitForEndOfFrame();
        tranTargetSpray.position = Singleton<MyUtil>.Instance.GetPosMainCamToUICam(scripteHit.getCenterPos());
    }

    #endregion

    #region 메뉴 나와있으면 닫아주는 기능

    void OnApplicationFocus(bool focused)
    {
       
    }

    void OnApplicationPause(bool paused)
    {
        // Unity sends this on both pause and resume. Either way, if the menu is closed, no final
        // effect is running and no exit popup exists, the menu is opened, subject to
        // StartMenuAni's own checks.
        if (!isOpen && !CStageManger.Instance.isLastFXStart && CMainSceneManager.Instance.ObjPopupExit == null)
        {
            StartCoroutine(StartMenuAni(false));
        }
    }

    #endregion

    #region 망치, FX사용시 자기모습 사라짐.
    void SetHidenUI()
    {
        // Hides the target and slides both OK/Cancel boxes back to zero, so the item effect plays
        // with no box on screen.
        tranTargetSpray.gameObject.SetActive(false);
        TweenPosition.Begin(P_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
        TweenPosition.Begin(L_objUIOkCancel, fShowUITime, Vector3.zero).method = UITweener.Method.BounceIn;
    }
    #endregion
}
