/*
 * Fills a scrollable mail list popup from one of two lists on the CFileManger singleton:
 * listRequestMail for the IronMan3 tab and listGiftMail for every other tab. Two UIReuseGrid
 * instances hold the cells, one shown in landscape and one in portrait. Each rebuild activates and
 * clears both grids, waits until both report IsInit, shows only one, adds one CMessageItemCellData
 * per mail to it, then refreshes that grid and resets the scroll view. Rebuilds are started by
 * Start, by OnScreenChange (which also resizes the panel clip region) and by every OnEnable after
 * the first. The shared mPass flag lets the first OnEnable return early, and for the IronMan3 tab
 * also the first OnScreenChange; whichever runs first uses up that single skip for both.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CMessageListManager : CBasePopup
{
    /// <summary>
    /// Picks the source list for every rebuild. IronMan3 reads listRequestMail and any other value
    /// reads listGiftMail. Start also tests for the Gift tab to decide whether to launch
    /// Create_Inititem.
    /// </summary>
    public Map_Define.emMessageTab m_MessageTab;

    /// <summary>
    /// Must carry a CPopupMailManagerKakao component. Init_CreateItem and Create_Inititem call its
    /// count check after filling the list, but InitCreateItem does not.
    /// </summary>
    public GameObject m_ParentObj;

    /// <summary>
    /// Captured in Awake and overwritten in OnScreenChange whenever Screen.orientation differs from
    /// it.
    /// </summary>
    private ScreenOrientation PreOrientation;

    //전체 PANEL 셋팅값
    
    private UIPanel m_MyPanel;

    /// <summary>
    /// Portrait grid: it receives items when isGaro is false or when CUtil reports PorTraitView.
    /// </summary>
    public UIReuseGrid m_SeroGird;

    /// <summary>
    /// Landscape grid: it receives items when isGaro is true or when CUtil reports LandscapView.
    /// </summary>
    public UIReuseGrid m_GaroGird;

    private GameObject Prefab_RankListItem_Sero;
    private GameObject Prefab_RankListItem_Garo;

    /// <summary>
    /// Set to true the first time any IsInit wait loop body runs, and never reset in this class.
    /// After that the loops only re-check IsInit. In Create_Inititem it decides whether a wait
    /// yields a frame.
    /// </summary>
    private bool isTemp = false;

    /// <summary>
    /// One-shot skip flag, false until the first OnEnable, or the first IronMan3 OnScreenChange,
    /// sets it to true.
    /// </summary>
    private bool mPass = false;

    void Awake()
    {
        PreOrientation = Screen.orientation;

        m_MyPanel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// Rebuilds the list for an orientation given by the caller rather than queried from CUtil.
    /// SetScreenLandEscape passes true and SetScreenPortrait passes false.
    /// Change_Orientation(false) at the start and Change_Orientation(true) at the end bracket the
    /// whole rebuild.
    /// </summary>
    public void InitCreateItem(bool isGaro)
    {
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);

        // Both grids are active while they are cleared and while their IsInit is awaited. The grid
        // not in use is switched off only after both are ready.
        m_SeroGird.gameObject.SetActive(true);
        m_GaroGird.gameObject.SetActive(true);

        m_SeroGird.ClearItem(true);
        m_GaroGird.ClearItem(true);

        // Spins on the calling thread until the portrait grid reports IsInit, then does the same
        // for the landscape grid. No frame passes inside these loops.
        while (m_SeroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }
        while (m_GaroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }

        // isGaro true shows only the landscape grid and false shows only the portrait grid, so the
        // later AddItem calls go to the visible grid.
        if (isGaro == true)
        {
            m_SeroGird.gameObject.SetActive(false);
            m_GaroGird.gameObject.SetActive(true);
        }
        else
        {
            m_SeroGird.gameObject.SetActive(true);
            m_GaroGird.gameObject.SetActive(false);
        }

        // Example: if listRequestMail has 3 entries, cells with Index 0, 1 and 2 go into the one
        // visible grid. Each cell copies nine string fields from its entry.
        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_IronMan3)
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                // Index is the entry's position in the source CFileManger list, so it matches the
                // list order at the time of this rebuild.
                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strValid_Time;

                // Besides the copied strings, the cell keeps the list entry itself in mMailInfo.
                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;

                if( isGaro == true)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else
                {
                    m_SeroGird.AddItem(data, false);
                }
            }
        }
        else
        {
            // Same copy as the request branch, but from listGiftMail, with the same field mapping
            // and the same grid choice.
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strValid_Time;

                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;

                if (isGaro == true)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else
                {
                    m_SeroGird.AddItem(data, false);
                }
            }
        }

        // AddItem is always given false in this class. UpdateAllCellData then runs once, after the
        // loop, only on the grid that got the items.
        if( isGaro == true)
        {
            m_GaroGird.UpdateAllCellData();
        }
        else
        {
            m_SeroGird.UpdateAllCellData();
        }

        // Resets the UIReuseScrollView on the panel's object once the cells are in place.
        m_MyPanel.GetComponent<UIReuseScrollView>().ResetPosition();

        // Pairs with the Change_Orientation(false) call at the top of this method.
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
    }

    /// <summary>
    /// Same rebuild as InitCreateItem, but it asks CUtil.GetOrientationType for the orientation at
    /// each decision and calls the parent's count check. If the orientation is neither LandscapView
    /// nor PorTraitView, both grids stay active, no item is added and no grid is refreshed, but the
    /// count check still runs.
    /// </summary>
    public void Init_CreateItem()
    {
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);

        m_SeroGird.gameObject.SetActive(true);
        m_GaroGird.gameObject.SetActive(true);

        m_SeroGird.ClearItem(true);
        m_GaroGird.ClearItem(true);

        // This method waits on the landscape grid first and the portrait grid second, the reverse
        // of the other rebuilds.
        while (m_GaroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }
        while (m_SeroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }
        if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            m_SeroGird.gameObject.SetActive(false);
            m_GaroGird.gameObject.SetActive(true);
        }
        else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
        {
            m_SeroGird.gameObject.SetActive(true);
            m_GaroGird.gameObject.SetActive(false);
        }
        
        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_IronMan3)
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strValid_Time;

                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;

                // The orientation is queried again for every item instead of once before the loop.
                if (CUtil.GetOrientationType() == emOrientation.LandscapView)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
                {
                    m_SeroGird.AddItem(data, false);
                }   
            }

            // Runs after the request list has been added to the grid.
            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_RequestMailCount();
        }
        else
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strValid_Time;

                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;

                if (CUtil.GetOrientationType() == emOrientation.LandscapView)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
                {
                    m_SeroGird.AddItem(data, false);
                }
            }

            // Gift counterpart of the request count check, called after the gift cells are added.
            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_GiftMailCount();
        }

        if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            m_GaroGird.UpdateAllCellData();
        }
        else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
        {
            m_SeroGird.UpdateAllCellData();
        }
        
        m_MyPanel.GetComponent<UIReuseScrollView>().ResetPosition();

        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
    }

    /// <summary>
    /// Coroutine form of Init_CreateItem, with the same steps and parent count checks. OnEnable and
    /// Start start it by its string name, so renaming this method without updating those strings
    /// stops it from being launched.
    /// </summary>
    private IEnumerator Create_Inititem()
    {
        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(false);

        m_SeroGird.gameObject.SetActive(true);
        m_GaroGird.gameObject.SetActive(true);

        m_SeroGird.ClearItem(true);
        m_GaroGird.ClearItem(true);

        // Yields one frame only while isTemp is still false, which happens at most once in this
        // component's life. After that the loop re-checks IsInit without yielding.
        while (m_SeroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;

                yield return 0;
            }
        }
        while (m_GaroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;

                yield return 0;
            }
        }

        if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            m_SeroGird.gameObject.SetActive(false);
            m_GaroGird.gameObject.SetActive(true);
        }
        else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
        {
            m_SeroGird.gameObject.SetActive(true);
            m_GaroGird.gameObject.SetActive(false);
        }

        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_IronMan3)
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listRequestMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i].strValid_Time;

                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listRequestMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;
                
                if (CUtil.GetOrientationType() == emOrientation.LandscapView)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
                {
                    m_SeroGird.AddItem(data, false);
                }
            }

            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_RequestMailCount();
        }
        else
        {
            for (int i = 0; i < SingletonNotCreate<CFileManger>.Instance.listGiftMail.Count; i++)
            {
                CMessageItemCellData data = new CMessageItemCellData();

                data.Index = i;
                data.strItem_Time = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Time;
                data.strItem_Type = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Type;
                data.strItemCount = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strItem_Count;
                data.strMail_Num = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMail_Num;
                data.strMessage = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strMessage;
                data.strSend_FBID = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSend_FBID;
                data.strSendUser_DBNum = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_DBNum;
                data.strSendUser_Name = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strSendUser_Name;
                data.strValidTime = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i].strValid_Time;

                data.mMailInfo = SingletonNotCreate<CFileManger>.Instance.listGiftMail[i];
                data.mMessageTab = m_MessageTab;
                data.mPopupFriendType = Map_Define.emPopupFriendType.emPopupFriendType_MessageBox;

                if (CUtil.GetOrientationType() == emOrientation.LandscapView)
                {
                    m_GaroGird.AddItem(data, false);
                }
                else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
                {
                    m_SeroGird.AddItem(data, false);
                }
            }

            m_ParentObj.GetComponent<CPopupMailManagerKakao>().Check_GiftMailCount();
        }
        
        if (CUtil.GetOrientationType() == emOrientation.LandscapView)
        {
            m_GaroGird.UpdateAllCellData();
        }
        else if (CUtil.GetOrientationType() == emOrientation.PorTraitView)
        {
            m_SeroGird.UpdateAllCellData();
        }
        
        m_MyPanel.GetComponent<UIReuseScrollView>().ResetPosition();

        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);
        // A final yield after all the work is done; nothing follows it.
        yield return 0;
    }

    /// <summary>
    /// Drops the grid, panel and prefab references, and calls Change_Orientation(true) so the
    /// singleton ends with true whatever a rebuild left it at. It then calls the base class's
    /// OnDestroyScreenChangeEvent.
    /// </summary>
    public override void OnDestroy()
    {
        m_MyPanel = null;
        m_SeroGird = null;
        m_GaroGird = null;
        Prefab_RankListItem_Sero = null;
        Prefab_RankListItem_Garo = null;

        SingletonNotCreate<CAccelerometerManager>.Instance.Change_Orientation(true);

        base.OnDestroyScreenChangeEvent();
    }

    /// <summary>
    /// In Unity, OnEnable runs before Start, so the first activation only sets mPass and the first
    /// list comes from Start. Each later re-activation rebuilds through Create_Inititem. The Gift
    /// and non-Gift branches run the same statements.
    /// </summary>
    void OnEnable()
    {
        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_Gift)
        {
            m_MyPanel = GetComponent<UIPanel>();

            if (mPass == false)
            {
                mPass = true;
                return;
            }
            else
            {              
                StartCoroutine("Create_Inititem");
            }
        }
        else
        {
            m_MyPanel = GetComponent<UIPanel>();

            if (mPass == false)
            {
                mPass = true;
                //1회성 패스
                return;
            }
            else
            {               
                StartCoroutine("Create_Inititem");
            }
        }
    }

    /// <summary>
    /// Empty: these CBasePopup hooks do nothing here; list building is driven by OnEnable, Start
    /// and OnScreenChange.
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

    /// <summary>
    /// Rebuilds for the orientation passed in by the caller. For the IronMan3 tab, a call made
    /// while mPass is still false only sets mPass and returns. That happens only if this runs
    /// before the first OnEnable has set mPass.
    /// </summary>
    public override void OnScreenChange(emOrientation type)
    {
        if (PreOrientation != Screen.orientation)
        {
            PreOrientation = Screen.orientation;
        }

        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_IronMan3)
        {
            if (mPass == false)
            {
                mPass = true;

                return;
            }
        }

        // Orientation values other than LandscapView and PorTraitView change nothing.
        if (type == emOrientation.LandscapView)
        {
            SetScreenLandEscape();
        }
        else if (type == emOrientation.PorTraitView)
        {
            SetScreenPortrait();
        }
    }

    /// <summary>
    /// Keeps the clip region centre (x, y) but sets width 720 and height 330. It moves the panel to
    /// the local origin and sets clip offset (20, -110), then rebuilds through
    /// InitCreateItem(true). That call activates, clears and waits on both grids again.
    /// </summary>
    void SetScreenLandEscape()
    {
        m_SeroGird.gameObject.SetActive(true);
        m_GaroGird.gameObject.SetActive(true);

        m_SeroGird.ClearItem(true);
        m_GaroGird.ClearItem(true);

        m_MyPanel.baseClipRegion = new Vector4(m_MyPanel.baseClipRegion.x, m_MyPanel.baseClipRegion.y, 720.0f, 330.0f);
        m_MyPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_MyPanel.clipOffset = new Vector2(20.0f, -110.0f);

        while (m_SeroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }
        while (m_GaroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }

        InitCreateItem(true);
    }

    /// <summary>
    /// Portrait layout: the clip keeps its centre but becomes 520 wide and 705 high, with clip
    /// offset (0, -125) and the panel at the local origin. It then rebuilds through
    /// InitCreateItem(false).
    /// </summary>
    void SetScreenPortrait()
    {
        m_SeroGird.gameObject.SetActive(true);
        m_GaroGird.gameObject.SetActive(true);

        m_SeroGird.ClearItem(true);
        m_GaroGird.ClearItem(true);

        //세로
        m_MyPanel.baseClipRegion = new Vector4(m_MyPanel.baseClipRegion.x, m_MyPanel.baseClipRegion.y, 520.0f, 705.0f);
        m_MyPanel.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_MyPanel.clipOffset = new Vector2(0.0f, -125.0f);

        while (m_SeroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }
        while (m_GaroGird.IsInit() == false)
        {
            if (isTemp == false)
            {
                isTemp = true;
            }
        }

        InitCreateItem(false);
    }

    /// <summary>
    /// base.OnStart runs first, then the list is built at once for the current orientation through
    /// OnScreenChange. On the Gift tab, Create_Inititem is also started, so that tab is filled once
    /// here and again by the coroutine, which clears both grids before adding.
    /// </summary>
    void Start()
    {
        base.OnStart();

        OnScreenChange(CUtil.GetOrientationType());

        // Fetches m_MyPanel again, even though Awake already set it.
        m_MyPanel = GetComponent<UIPanel>();

        if (m_MessageTab == Map_Define.emMessageTab.emMessageTab_Gift)
        {
            StartCoroutine("Create_Inititem");
        }
    }
};
