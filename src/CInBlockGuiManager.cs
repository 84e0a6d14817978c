/*
 * Drives the in-game HUD for the block game: scrolling level track, score, remaining block count,
 * reserved-block preview, item slots and buy button. Awake builds the track and loads sprites
 * before filling item slots, because Set_ItemSlot looks images up in _dicTextureInfo. Start begins
 * Process, which calls SetGameInfoText every frame to read CInBlockGame and CInBlockManager state
 * and tween m_ObjOffset. Item clicks share one path: reject while an item runs or the game has
 * ended, send the item to the server, apply its effect, log it, clear the slot, then redraw the
 * slots. Slot contents and the used-item log live on CFileManger.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gui 매니져
/// </summary>
public class CInBlockGuiManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake, so the last instance to wake wins; it is null until then.
    /// </summary>
    public static CInBlockGuiManager m_Instance = null; // 메니져 인스턴스.
    public static CInBlockGuiManager Instance {
        get {
            return m_Instance;
        }
    }

    //======================================================================
    // 화면 레이아웃.
    private GameObject m_ObjStageClear = null; // ""게임 클리어 이미지 오브젝트

    /// <summary>
    /// Four kernel images and four capsule images filled by index in Awake; SetReservedBlock writes
    /// index i of both arrays together.
    /// </summary>
    private Image[] m_ReservedBlock;
    private Image[] m_ReservedBlockC;

    public Text m_InfoText = null; // 게임의 각종 정보 텍스트

    public Transform m_TrReservedBoard = null; // 예약 보드

    public UGUI_CustomText m_UITextBlockText;
    public UGUI_CustomText m_UITextBlockCount = null; // ""블럭 개수 텍스트

    public UGUI_CustomText m_UITextScore = null; // ""점수 텍스트

    public UGUI_CustomText m_UITextNowLevel = null; // ""현재 레벨

    public Image m_ImgItem1 = null;
    public Image m_ImgItem2 = null;
    public Image m_ImgItem3 = null;
    public Image m_ImgItem4 = null;
    public GameObject m_ObjButtonBuy = null;
    //======================================================================

    public GameObject m_ObjBoardBlockInfo = null;
    public GameObject m_ObjOffset = null;

    private Coroutine m_CurrentCoroutine = null;

    /// <summary>
    /// Prefab references cached only while Init_UI builds the track and set back to null when it
    /// finishes.
    /// </summary>
    private GameObject _PrefabLevel = null;
    private GameObject _PrefabLevelBoss = null;

    private int _nMaxStage = 0;

    private int _nStartBlockCount = 0;

    private float _nf1BlockMoveCount = 0.0f;
    /// <summary>
    /// Local position of the first level row; each later row sits 100 units lower.
    /// </summary>
    private Vector2 _VecStartPos = new Vector2(0.0f, 175.0f);
    private float _nfStartPosX = 0.0f;

    private bool _bBossLevel = false;
    /// <summary>
    /// Track slot numbers where boss rows were inserted, counted from 0 across all rows, boss rows
    /// included.
    /// </summary>
    private List<int> _listBossLevel = new List<int>();

    private int _nNowLevel = 0;

    /// <summary>
    /// Sprites keyed by asset name, filled by Init_AtlasImage and read by Set_ItemImage.
    /// </summary>
    public Dictionary<string, Sprite> _dicTextureInfo = new Dictionary<string, Sprite>();

    /// <summary>
    /// The offset's starting local y, saved before the rows are added; all scroll targets are
    /// measured from it.
    /// </summary>
    private float _fOriStartPos = 0.0f;

    private int _nPrevLevel = -1;
    private int _nPrevBlockCount = -9999;


    void Awake()
    {
        // 인스턴스 할당.
        m_Instance = this;

        // The child must exist, because SetShowGameClear later toggles this object without a null
        // check.
        m_ObjStageClear = transform.FindChild("StageClear").gameObject;

        m_ReservedBlock = new Image[4];
        m_ReservedBlockC = new Image[4];
        m_ReservedBlock[0] = m_TrReservedBoard.FindChild("ReservedBlock0").gameObject.GetComponent<Image>();
        m_ReservedBlock[1] = m_TrReservedBoard.FindChild("ReservedBlock1").gameObject.GetComponent<Image>();
        m_ReservedBlock[2] = m_TrReservedBoard.FindChild("ReservedBlock2").gameObject.GetComponent<Image>();
        m_ReservedBlock[3] = m_TrReservedBoard.FindChild("ReservedBlock3").gameObject.GetComponent<Image>();
        m_ReservedBlockC[0] = m_TrReservedBoard.FindChild("ReservedBlockC0").gameObject.GetComponent<Image>();
        m_ReservedBlockC[1] = m_TrReservedBoard.FindChild("ReservedBlockC1").gameObject.GetComponent<Image>();
        m_ReservedBlockC[2] = m_TrReservedBoard.FindChild("ReservedBlockC2").gameObject.GetComponent<Image>();
        m_ReservedBlockC[3] = m_TrReservedBoard.FindChild("ReservedBlockC3").gameObject.GetComponent<Image>();

        CLocalizeManager.LocalizeLabel(m_UITextBlockText, "ID_Infinity_BlockText");

        if(SingletonNotCreate<CMainSceneManager>.Instance != null)
            SingletonNotCreate<CMainSceneManager>.Instance.m_bPushStart = false;

        if (SingletonNotCreate<CMainSceneManager>.Instance != null)
            SingletonNotCreate<CMainSceneManager>.Instance.Control_PopupNone(false);

        _dicTextureInfo.Clear();

        // Init_UI must run here, while m_ObjOffset is still at its authored position, because it
        // records that y as the scroll origin.
        Init_UI();

        // Sprites have to be loaded before Set_ItemSlot, or every slot image would resolve to a
        // null sprite.
        Init_AtlasImage();
        Set_ItemSlot();
    }


    void Init_UI()
    {
        // One normal row is built per entry in this list, so its count sets the track length.
        _nMaxStage = SingletonNotCreate<CFileManger>.Instance.listInfinityDownInfo.Count; // 하향식

        GameObject obj = null;

        _fOriStartPos = m_ObjOffset.transform.localPosition.y;

        if (_PrefabLevel == null)
        {
            _PrefabLevel = Resources.Load("NewResources/Prefabs/InfinityScene/Image_Level") as GameObject;
        }

        if(_PrefabLevelBoss == null)
        {
            _PrefabLevelBoss = Resources.Load("NewResources/Prefabs/InfinityScene/Image_LevelBoss") as GameObject;
        }

        int nCount = 0;
        
        int nStepCount = 0;

        _listBossLevel.Clear();

        int nMax = _nMaxStage;

        // For each level the normal row goes first, then any boss whose show level matches it,
        // each one 100 units below the last. Example with 3 levels and one boss at level 2:
        // Level_1 at y 175, Level_2 at 75, the boss at -25 (slot 2 is recorded), Level_3 at -125.
        for (int i = 0; i < nMax; i++)
        {
            obj = Instantiate(_PrefabLevel, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Passing false keeps the prefab's local layout, so the positions set next are
            // relative to the offset object.
            obj.transform.SetParent(m_ObjOffset.transform, false);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(_VecStartPos.x, _VecStartPos.y - nCount * 100, 0);
            obj.GetComponent<CInfinityLevelUI>().Init_Level(i + 1, false);
            obj.name = "Level_" + (i + 1);
            nCount++;

            // Every boss entry is checked against every level, so two bosses that share a show
            // level are both inserted, one after the other.
            for (int j = 0; j < SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo.Count; j++)
            {
                if (SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo[j].m_nShowBossLevel == i + 1)
                {
                    _listBossLevel.Add(nCount);

                    obj = Instantiate(_PrefabLevelBoss, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    obj.transform.SetParent(m_ObjOffset.transform, false);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.localPosition = new Vector3(_VecStartPos.x, _VecStartPos.y - nCount * 100, 0);
                    obj.GetComponent<CInfinityLevelUI>().Init_Level(SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo[j].m_nBossIndex, true);
                    obj.name = "LevelBoss_" + SingletonNotCreate<CFileManger>.Instance.listInfinityBossInfo[j].m_nBossIndex;
                    nCount++;


                }
            }
        }

        _PrefabLevel = null;
        _PrefabLevelBoss = null;
    }

    void Start()
    {
        // StartCoroutine runs Process up to its first yield at once, so the HUD text is filled
        // within Start.
        m_CurrentCoroutine = StartCoroutine(Process());
        // The reserved previews stay hidden until SetReservedBlock first supplies indices.
        for(int i = 0; i < 4; ++i)
        {
            m_ReservedBlock[i].enabled = false;
            m_ReservedBlockC[i].enabled = false;
        }
    }

    void Init_AtlasImage()
    {
        Sprite[] Sprites = Resources.LoadAll<Sprite>(Singleton<MyGameInfo>.Instance.pathImageInfinityGameScene + "InfinityGame32");

        for (int i = 0; i < Sprites.Length; i++)
        {
            // Dictionary.Add throws on a duplicate key, so sprite names in this sheet must be
            // unique.
            _dicTextureInfo.Add(Sprites[i].name, Sprites[i]);
        }

        // The used-item log and equip count are reset each time the scene's HUD wakes.
        SingletonNotCreate<CFileManger>.Instance.m_StrUseItem = string.Empty;
        SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount = 0;
    }

    /// <summary>
    /// A slot value above 0 shows its image; 0 or less hides it. The buy button shows only when all
    /// four slots are empty and fewer than 2 items are equipped. Example: slots 0,0,0,0 with equip
    /// count 0 show the button; one filled slot hides it.
    /// </summary>
    public void Set_ItemSlot()
    {
        bool buyActive = true;
        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 > 0)
        {
            buyActive = false;
            Set_ItemImage(m_ImgItem1, SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1);
        }
        else
            m_ImgItem1.gameObject.SetActive(false);

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 > 0)
        {
            buyActive = false;
            Set_ItemImage(m_ImgItem2, SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2);
        }
        else
            m_ImgItem2.gameObject.SetActive(false);

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 > 0)
        {
            buyActive = false;
            Set_ItemImage(m_ImgItem3, SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3);
        }
        else
            m_ImgItem3.gameObject.SetActive(false);

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 > 0)
        {
            buyActive = false;
            Set_ItemImage(m_ImgItem4, SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4);
        }
        else
            m_ImgItem4.gameObject.SetActive(false);

        if (SingletonNotCreate<CFileManger>.Instance.m_nEquipItemCount >= 2)
            m_ObjButtonBuy.SetActive(false);
        else
            m_ObjButtonBuy.SetActive(buyActive);
    }

    /// <summary>
    /// Only 162 and 161 map to a sprite; any other index leaves the image with a null sprite.
    /// </summary>
    void Set_ItemImage(Image mImage, int nIndex)
    {
        Sprite tempImage = null;
        switch (nIndex)
        {
            case 162:
                _dicTextureInfo.TryGetValue("in_item_bt_nabi", out tempImage);
                break;
            case 161:
                _dicTextureInfo.TryGetValue("in_item_bt_1t", out tempImage);
                break;
        }

        if (mImage.gameObject.activeSelf == false)
            mImage.gameObject.SetActive(true);

        mImage.sprite = tempImage;
        // The image is resized to the chosen sprite's own pixel size.
        mImage.SetNativeSize();
    }

    /// <summary>
    /// Expects at least four entries, each a valid index into both CInBlockGame sprite arrays,
    /// since the kernel and capsule arrays are indexed by the same value.
    /// </summary>
    public void SetReservedBlock(int[] idxs)
    {
        for(int i = 0; i < 4; ++i)
        {
            var idx = idxs[i];
            m_ReservedBlock[i].enabled = true;
            m_ReservedBlockC[i].enabled = true;
            m_ReservedBlock[i].sprite = CInBlockGame.Instance.m_SprBlockKernel[idx];
            m_ReservedBlockC[i].sprite = CInBlockGame.Instance.m_SprBlockCapsule[idx];
        }
    }

    public void SetShowGameClear(bool isActive = true)
    {
        m_ObjStageClear.SetActive(isActive);
    }

    public void SetGameInfoText()
    {
        // Counts are refreshed first so that the m_Sum values read below match this frame.
        CInBlockManager.Instance.CountingBlockState();  // 블럭 상태별 개수

        if (m_InfoText != null)
        {
            m_InfoText.text = string.Format(" Lev : {0}\r\n Point : {1}\r\n Remain : {2}\r\n Speed : {3:0.0}\r\n Test : {4:0.000000}\r\n DOWN : {5}\r\n LANDING : {6}\r\n GOOD : {7}\r\n GOODEND : {8}\r\n STOP : {9}\r\n SHAKE : {10}\r\n SpeedCount : {11}"
                , CInBlockGame.Instance.m_nLevel, CInBlockGame.Instance.m_Record.m_Point, CInBlockGame.Instance.m_nRemainBlockCount, CInBlockGame.Instance.m_fLevelBlockDownSpeed, CInBlockGame.Instance.m_fTestParameter
                , CInBlockManager.Instance.m_SumDOWN, CInBlockManager.Instance.m_SumLANDING, CInBlockManager.Instance.m_SumGOOD, CInBlockManager.Instance.m_SumGOODEND, CInBlockManager.Instance.m_SumSTOP, CInBlockManager.Instance.m_SumSHAKE
                , CInBlockManager.Instance.m_SumSpeed);
        }

        // 블럭 개수 텍스트
        if (m_UITextBlockCount != null)
        {
            CLocalizeManager.LocalizeLabel(CInBlockGame.Instance.m_nRemainBlockCount + string.Empty, m_UITextBlockCount);
        }

        // 스코어 텍스트
        if (m_UITextScore != null)
        {
            // "###,##0" groups thousands and keeps one digit for zero: 1234567 prints as
            // "1,234,567", 0 prints as "0".
            CLocalizeManager.LocalizeLabel(CInBlockGame.Instance.m_Record.m_Point.ToString("###,##0"), m_UITextScore);
            m_UITextScore.m_AutoSizeOption_Min = 50;
            m_UITextScore.m_AutoSizeOption_Max = 50;
        }


        // Scroll distance for a full level; once the UI level reaches its maximum the step falls
        // to 50 and each level past it pulls the track back by 50.
        float yValue = 100.0f;

        int nLevelOffset = 0;
        if(CInBlockGame.Instance.m_nLevelUI >= CInBlockGame.Instance.m_nMaxLevelUI)
        {
            nLevelOffset = CInBlockGame.Instance.m_nLevelUI - CInBlockGame.Instance.m_nMaxLevelUI;
            yValue = 50;
        }

        // Rows lie 100 units apart going down, so raising the offset by 100 per level brings the
        // next row into the same screen spot, and progress inside a level adds part of one step.
        if (CInBlockGame.Instance.IsBossTime() && CInBossManager.Instance.m_objCurrentBoss != null)
        {
            _nfStartPosX = _fOriStartPos + ((CInBlockGame.Instance.m_nLevelUI - 1) * 100.0f);
            // Progress within a boss level follows lost boss HP: at 40% HP and a step of 100 the
            // track moves 60 past the level's base.
            _nfStartPosX += yValue * (1.0f - CInBossManager.Instance.GetCurrentBossRateHP());
            Move_OffsetAni(_nfStartPosX);

            // 레벨 텍스트
            if (m_UITextNowLevel != null)
            {
                CLocalizeManager.LocalizeLabel("BOSS", m_UITextNowLevel);
            }
        }
        else
        {
            // Example: UI level 3 below the maximum, 20 of 40 blocks left, gives origin + 200 +
            // 100 × 0.5 = origin + 250. With UI level 6 and a maximum of 5, it gives origin + 500
            // − 50 + 50 × progress.
            _nfStartPosX = _fOriStartPos + ((CInBlockGame.Instance.m_nLevelUI - 1) * 100.0f) - (nLevelOffset * 50.0f);
            _nfStartPosX += yValue * (1.0f - ((float)CInBlockGame.Instance.m_nRemainBlockCount / (float)CInBlockGame.Instance.m_nRemainBlockTotal));
            Move_OffsetAni(_nfStartPosX);


            // 레벨 텍스트
            if (m_UITextNowLevel != null)
            {
                CLocalizeManager.LocalizeLabel(CInBlockGame.Instance.m_nLevel + string.Empty, m_UITextNowLevel);
                m_UITextNowLevel.m_AutoSizeOption_Max = 75;
            }
        }
    }

    private void Move_OffsetAni(float MoveY)
    {
        // A new tween is started every frame from the current position toward the target, only y
        // changes, and it eases in over 0.1 s.
        TweenPosition tweenPos = TweenPosition.Begin(m_ObjOffset, 0.1f, new Vector3(m_ObjOffset.transform.localPosition.x, MoveY, m_ObjOffset.transform.localPosition.z));
        tweenPos.method = UITweener.Method.EaseIn;
    }

    /// <summary>
    /// Appends the index and a comma to a running log: an empty log becomes "162,", then
    /// "162,161,".
    /// </summary>
    private void Set_UseItem(int nIndex)
    {
        if (string.IsNullOrEmpty(SingletonNotCreate<CFileManger>.Instance.m_StrUseItem))
            SingletonNotCreate<CFileManger>.Instance.m_StrUseItem = nIndex + ",";
        else
            SingletonNotCreate<CFileManger>.Instance.m_StrUseItem = SingletonNotCreate<CFileManger>.Instance.m_StrUseItem + nIndex + ",";
    }


    // 일시정지 버튼 클릭.
    public void Click_PauseButton()
    {
        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver)  // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear)  // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult)  // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        // The popup is created before the pause flag is set; both are skipped once the game is
        // over, cleared or showing results.
        SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupInfinityPause();
        CInBlockGame.Instance.m_IsGamePause = true;
    }

    public void Click_Item1Button()
    {
        // Any running item blocks all four slots, which keeps effects from overlapping.
        if (CInBlockItemManager.Instance.IsRuning())
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver) // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear) // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult) // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 > 0)
        {
            // Steps run in a fixed order: send, apply the effect, log, then zero the slot so it
            // can't fire twice, and redraw, which hides the slot and may bring back the buy
            // button.
            StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoUseItemToServer(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1));
            Use_Item(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1);

            Set_UseItem(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1);
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 = 0;
            Set_ItemSlot();
        }
    }


    public void Click_Item2Button()
    {
        if (CInBlockItemManager.Instance.IsRuning())
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver) // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear) // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult) // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 > 0)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoUseItemToServer(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2));
            Use_Item(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2);

            Set_UseItem(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2);
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 = 0;
            Set_ItemSlot();
        }
    }

    public void Click_Item3Button()
    {
        if (CInBlockItemManager.Instance.IsRuning())
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver) // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear) // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult) // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 > 0)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoUseItemToServer(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3));
            Use_Item(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3);

            Set_UseItem(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3);
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot3 = 0;
            Set_ItemSlot();
        }
    }

    public void Click_Item4Button()
    {
        if (CInBlockItemManager.Instance.IsRuning())
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver) // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear) // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult) // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        if (SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 > 0)
        {
            StartCoroutine(Singleton<CDataManager>.Instance.SendKakaoUseItemToServer(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4));
            Use_Item(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4);

            Set_UseItem(SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4);
            SingletonNotCreate<CFileManger>.Instance.m_nItemSlot4 = 0;
            Set_ItemSlot();
        }
    }

    public void Click_BuyButton()
    {
        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameOver)  // 게임 오버 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameClear)  // 게임 클리어 상황.... 더이상 클릭 받지 않음..
            return;

        if (CInBlockGame.Instance.State == CInBlockGame.emSTATE.CorGameResult)  // 게임 결과 상황.... 더이상 클릭 받지 않음..
            return;

        // The game is paused before the purchase popup opens; Set_ItemSlot is the public hook for
        // redrawing slots afterwards.
        CInBlockGame.Instance.m_IsGamePause = true;
        SingletonNotCreate<CMainSceneManager>.Instance.Create_BuyInfinityInGame();
    }

    /// <summary>
    /// 162 starts the row-clearing sequence on CInBlockItemManager and 161 starts the placement
    /// sequence; any other index does nothing.
    /// </summary>
    private void Use_Item(int nIndex)
    {
        if(nIndex == 162)
        {
            CInBlockItemManager.Instance.ExecuteButterFly();
        }
        else if(nIndex == 161)
        {
            CInBlockItemManager.Instance.ExecuteOneTonReg();
        }
    }

    // 매 프레임 게임 정보 갱신.
    IEnumerator Process()
    {
        // Loops until the component is disabled or destroyed, refreshing the HUD once per rendered
        // frame.
        while (true)
        {
            SetGameInfoText();
            yield return null;
        }
    }
}
