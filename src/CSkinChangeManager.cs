#define RELEASE_MODE

using UnityEngine;
using System.Collections.Generic;

// -----------------------------------------------
public class CSkinChangeManager : SingletonNotCreate<CSkinChangeManager>
{
    public enum emUILabelShadowType
    {
        emUILabelShadowType_Move_Count_LandEscape   = 0,
        emUILabelShadowType_Move_Count_Portrait     = 1,
        emUILabelShadowType_Move_Off_LandEscape     = 2,
        emUILabelShadowType_Move_On_LandEscape      = 3,
        emUILabelShadowType_Move_Off_Portrait       = 4,
        emUILabelShadowType_Move_On_Portrait        = 5,
        emUILabelShadowType_Mission1_Count_LandEscape   = 6,
        emUILabelShadowType_Mission2_Count_LandEscape   = 7,
        emUILabelShadowType_Mission3_Count_LandEscape   = 8,
        emUILabelShadowType_Mission1_Count_Portrait     = 9,
        emUILabelShadowType_Mission2_Count_Portrait     = 10,
        emUILabelShadowType_Mission3_Count_Portrait     = 11,
        emUILabelShadowType_Mission_Boss_LandEscape     = 12,
        emUILabelShadowType_Mission_Boss_Portrait       = 13,
        emUILabelShadowType_StageInfo_Level_LandEscape = 14,
        emUILabelShadowType_StageInfo_Level_Portrait = 15,
        emUILabelShadowType_Helper_Mission1_Count = 16,
        emUILabelShadowType_Helper_Mission2_Count = 17,
        emUILabelShadowType_Helper_Mission3_Count = 18,
        emUILabelShadowType_RemainderMoveCount = 19,
        emUILabelShadowType_ScoreCount = 20,
        emUILabelShadowType_ScoreCountNum = 21,
        emUILabelShadowType_SIZE = 21,
    };

    public enum emThemeType
    {
        emThemeType_0,
        emThemeType_1,
        emThemeType_2,
        emThemeType_3,
        emThemeType_4,
        emThemeType_5,
        emThemeType_SIZE,
    }
    

    public enum emBgType
    {
        emBgType_Main,          //메인 배경 //in_baner_main 
        emBgType_LimitLine_Left,      //방해블록 유무 N         //in_bg_main_limit_line_left
        emBgType_LimitLine_Right,     //방해블록 유무 N         //in_bg_main_limit_line_right

        emBgType_LimitCoverLine_Left_Up,          //in_bg_main_cover_line_left_up
        emBgType_LimitCoverLine_Right_Up,         //in_bg_main_cover_line_right_up

        emBgType_LimitCoverLine_Left_Down,        //in_bg_main_cover_line_left_down
        emBgType_LimitCoverLine_Right_Down,       //in_bg_main_cover_line_right_down

        emBgType_DeadLine_Left,          //in_guideline_left
        emBgType_DeadLine_Right,         //in_guideline_right
        
        emBgType_SIZE,

    };

    // 배경 오브젝트: sprBG는 emBgType 순서, Release와 Line_Bg_Fillar는 ui2dsprBG의 emUIBgType 순서
    public enum emBG
    {
        emBG_Out = emBgType.emBgType_Main,
        emBG_Line_Bg_Left = emBgType.emBgType_LimitLine_Left,
        emBG_Line_Bg_Right = emBgType.emBgType_LimitLine_Right,
        emBG_Left_cover_Up = emBgType.emBgType_LimitCoverLine_Left_Up,
        emBG_Right_Cover_Up = emBgType.emBgType_LimitCoverLine_Right_Up,
        emBG_Left_Cover_down = emBgType.emBgType_LimitCoverLine_Left_Down,
        emBG_Right_Cover_Down = emBgType.emBgType_LimitCoverLine_Right_Down,
        emBG_Left_Line = emBgType.emBgType_DeadLine_Left,
        emBG_Right_Line = emBgType.emBgType_DeadLine_Right,
        emBG_Release = emUIBgType.emUIBgType_Fillar_Left,
        emBG_Line_Bg_Fillar = emUIBgType.emUIBgType_Fillar_Right,
    }

    public enum emFontObjectType
    {
        emFontObjectType_MoveCount  = 0,
        emFontObjectType_Move_Off   = 1,
        emFontObjectType_Move_On    = 2,
        emFontObjectType_SIZE       ,
    }

    public enum emUIBgType
    {
        emUIBgType_Fillar_Left,                 // in_bg_filler_left
        emUIBgType_Fillar_Right,                // in_bg_filler_right

        emUIBgType_StarBg0_LandEscape,          // in_bg_star_bronze - 1
        emUIBgType_StarBg1_LandEscape,          // in_bg_star_bronze - 1
        emUIBgType_StarBg2_LandEscape,          // in_bg_star_bronze - 1
        emUIBgType_StarBg0_Portrait,            // in_bg_star_bronze - 2
        emUIBgType_StarBg1_Portrait,            // in_bg_star_bronze - 2
        emUIBgType_StarBg2_Portrait,            // in_bg_star_bronze - 2

        emUIBgType_UIBg_Top_Portrait,            // in_bg_ui_top
        emUIBgType_UIBg_Bottom_Portrait,         // in_bg_ui_bottom
        emUIBgType_Menu_LandEscape,              // In_masu_menu - 1     
        emUIBgType_Menu_Portrait,                // In_masu_menu - 2
        emUIBgType_Manabar_Border_LandEscape,    // In_manabar_border - 1
        emUIBgType_Manabar_Border_Portrait,      // In_manabar_border - 2

        emUIBgType_Scorebar_Star_1_LandEscape,   //In_scorebar_star_1 - 1
        emUIBgType_Scorebar_Star_2_LandEscape,   //In_scorebar_star_2 - 1
        emUIBgType_Scorebar_Star_3_LandEscape,   //In_scorebar_star_3 - 1
        emUIBgType_Scorebar_Star_1_Portrait,     //In_scorebar_star_1 - 2
        emUIBgType_Scorebar_Star_2_Portrait,     //In_scorebar_star_2 - 2
        emUIBgType_Scorebar_Star_3_Portrait,     //In_scorebar_star_3 - 2
        emUIBgType_Scorebar_Star_1_On_LandEscape,        //In_scorebar_star_1_on - 1
        emUIBgType_Scorebar_Star_2_On_LandEscape,        //In_scorebar_star_2_on - 1
        emUIBgType_Scorebar_Star_3_On_LandEscape,        //In_scorebar_star_3_on - 1
        emUIBgType_Scorebar_Star_1_On_Portrait,          //In_scorebar_star_1_on - 2
        emUIBgType_Scorebar_Star_2_On_Portrait,          //In_scorebar_star_2_on - 2
        emUIBgType_Scorebar_Star_3_On_Portrait,          //In_scorebar_star_3_on - 2

        emUIBgType_ManaLock_LandEscape,          //In_Manalock - 1
        emUIBgType_ManaLock_Portrait,            //In_Manalock - 2

        emUIBgType_ItemCover_Hold_LandEscape,           //in_item_cover_hold - 1
        emUIBgType_ItemCover_MagicBrush_LandEscape,     //in_item_cover_magicbrush - 1
        emUIBgType_ItemCover_Hammer_LandEscape,         //in_item_cover_hammer - 1
        emUIBgType_ItemCover_MagicCancle_LandEscape,    //in_item_cover_magiccancle - 1
                    
        emUIBgType_ItemCover_Hold_Portrait,             //in_item_cover_hold - 2
        emUIBgType_ItemCover_MagicBrush_Portrait,       //in_item_cover_magicbrush - 2
        emUIBgType_ItemCover_Hammer_Portrait,           //in_item_cover_hammer  -  2
        emUIBgType_ItemCover_MagicCancle_Portrait,      //In_item_cover_magiccancle - 2

        emUIBgType_ItemCover_Setting_Landscape,      //in_item_cover_setting - 1
        emUIBgType_ItemCover_Helpper_Landscape,      //in_item_cover_helpper - 1
        emUIBgType_ItemCover_Exit_Landscape,         //In_item_cover_exit - 1
        emUIBgType_ItemCover_Restart_Landscape,      //In_item_cover_restart - 1
        
        emUIBgType_ItemCover_Setting_Portrait,       //in_item_cover_setting - 2
        emUIBgType_ItemCover_Helpper_Portrait,       //in_item_cover_helpper - 2
        emUIBgType_ItemCover_Exit_Portrait,          //In_item_covre_exit - 2
        emUIBgType_ItemCover_Restart_Portrait,       //In_item_cover_restart - 2

        emUIBgType_ItemCover_ItemBox_Landscape,        //in_mask_item_box - 1
        emUIBgType_ItemCover_ItemBox_Portrait,          //in_mask_item_box - 2
        emUIBgType_ItemUseBox_Landscape,            //in_mask_item_use - 1
        emUIBgType_ItemUseBox_Portrait,             //in_mask_item_use - 2
        emUIBgType_SIZE                             ,
    };

    //Text 라벨에 대한 내용은 Label에 특정 Component가 추가되어있음.
    //그러므로 Sprite를 변활할때는 Label Font에 대한 내용을 변경시킴.
    public struct FontData
    {
        public Color baseColor;
        public UILabelShadow.Effect effectType;
        public Color effectColor;
        public float distanceX;
        public float distanceY;
    }

    // -----------------------------------------------
    [HideInInspector]
    public int nMySkinType = 0; //스테이지 테마 형식 

    // -----------------------------------------------
    CSkinChangeAssetManager m_scrSkinChangeAsset = null;

    // -----------------------------------------------
    public SpriteRenderer[] sprBG;
    public UI2DSprite[]     ui2dsprBG;

    public UISprite[] uisprScoreBar;

    public List<FontData[]> listFontData = null;
    public UILabelShadow[] uilabelshadows;
    
    public Transform m_traLayerThemeAnim;

    public CLimitLineFx[] m_LimitLineFx = null;
    public bool m_isWarring = false;

    // -----------------------------------------------
    public Sprite m_sprSheave_line;
    public Sprite m_sprSheave_land_left;
    public Sprite m_sprSheave_land_center;
    public Sprite m_sprSheave_land_right;
    public Sprite m_sprSheave_Shadow;
    public Sprite m_sprSheave_wheel;

    // -----------------------------------------------
    public Sprite m_sprRailHammer;
    public Sprite m_sprRailHammer_c;
    public Sprite m_sprRailOther;

    // -----------------------------------------------
    private int _nErrorCount;
    private string strSkinBaseFileName = "Theme";
    private string strDelkey = "DELETED_";

    // -----------------------------------------------
    public Sprite[] _sprBg = null;
    public Sprite[] _sprLine = null;

    public Sprite _SprDeadLine = null;
    public Sprite[] _SprStarBg = null;

    public Sprite _SprStateBarBg = null;
    public Sprite _SprMenu = null;

    public Sprite _SprManabar = null;

    public Sprite[] _SprStar = null;        //2
    public Sprite _SprItemCover = null;

    public CSkinChangeManager()
    {
    }

    protected override void OnDestroy()
    {
        _sprBg = null;
        _sprLine = null;
       
        _SprDeadLine = null;

        _SprStarBg = null;

        _SprStateBarBg = null;
        _SprMenu = null;
        _SprManabar = null;

        _SprStar = null;

        _SprItemCover = null;

        m_LimitLineFx = null;

        m_sprSheave_line = null;
        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;

        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

    void Awake()
    {
        nMySkinType = 0;
        
        _sprBg = null;
        _sprLine = null;

        _SprDeadLine = null;
        _SprStarBg = null;

        _SprStateBarBg = null;
        _SprMenu = null;
        _SprManabar = null;
        _SprStar = null;
        _SprItemCover = null;

        m_sprSheave_line = null;
        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;

        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

    public void InitializationSkinData()
    {
        nMySkinType = MyGameInfo.mcd_playInfo.numSkinType;

        nMySkinType = Mathf.Clamp(nMySkinType, 0, (int)emThemeType.emThemeType_5);

#if RELEASE_MODE
        try
        {
#endif
            LoadSkinImageDataAssetBundle();
#if RELEASE_MODE
        }
        catch (System.Exception err)
        {
            
            ResetDefaltData();

            if(_nErrorCount <= 0)
            {
                SingletonNotCreate<CGameManager>		.Instance.StopAllCoroutines();
                SingletonNotCreate<CSceneChageManager>	.Instance.StopAllCoroutines();
                
                SingletonNotCreate<CMainSceneManager>	.Instance.m_bBlockMapStageTouch = false;
                
                SingletonNotCreate<BundleData>			.Instance.DoUnLoadAssetBundleDataAll();
                Caching.CleanCache();
                
                
                ++_nErrorCount;
                CMainSceneManager.Instance.ReStartTiltleScene();
            }          
            Debug.LogError("devlog skin!! LoadSkinImageDataAssetBundle error : " + err.ToString());
        }
#endif

#if RELEASE_MODE
        try
        {
#endif
            InitialFontData();

            LoadThemSound();

#if RELEASE_MODE
        }
        catch (System.Exception err)
        {
            Debug.LogError("devlog skin!! InitialFontData error : " + err.ToString());
        }
#endif
    }

    void LoadThemSound() 
    {
        CGameSoundManager.instance.BGM_Games[0] = CGameSoundManager.instance.GetThemeBGM(nMySkinType + 1);
    }

    void ResetDefaltData()
    {
        _sprLine = null;

        _sprBg = new Sprite[2];
        _sprLine = new Sprite[3];
        _SprDeadLine = new Sprite();
        _SprStarBg = new Sprite[4];
        _SprStateBarBg = new Sprite();
        _SprMenu = new Sprite();
        _SprManabar = new Sprite();
        _SprStar = new Sprite[2];
        _SprItemCover = new Sprite();

        m_sprSheave_line = null;
        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;

        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

    void SetDefaultData()
    {
        _sprLine = null;

        if (_sprBg == null)
        {
            _sprBg = new Sprite[2];
        }

        if (_sprLine == null)
        {
            _sprLine = new Sprite[3];
        }
      

        if (_SprDeadLine == null)
        {
            _SprDeadLine = new Sprite();
        }

        if (_SprStarBg == null)
        {
            _SprStarBg = new Sprite[4];

        }

        if (_SprStateBarBg == null)
        {
            _SprStateBarBg = new Sprite();
        }

        if (_SprMenu == null)
        {
            _SprMenu = new Sprite();
        } 

        if (_SprManabar == null)
        {
            _SprManabar = new Sprite();
        }
     
        if (_SprStar == null)
        {
            _SprStar = new Sprite[2];
        }

        if (_SprItemCover == null)
        {
            _SprItemCover = new Sprite();
        }

        m_sprSheave_line = null;
        m_sprSheave_land_left = null;
        m_sprSheave_land_center = null;
        m_sprSheave_land_right = null;
        m_sprSheave_wheel = null;
        m_sprSheave_Shadow = null;

        m_sprRailHammer = null;
        m_sprRailHammer_c = null;
        m_sprRailOther = null;
    }

    void LoadSkinImageDataAssetBundle()
    {
        ResetDefaltData();

        GameObject objectSkinAsset = Singleton<MyInfo>	.Instance.GetPrefabInGameSkin(nMySkinType);
       
        GameObject skinAsset = GameObject.Instantiate(objectSkinAsset) as GameObject;               //game skins
        skinAsset.transform.parent = CGameManager.Instance.traLayerPlay;

        CSkinChangeAssetManager skinmep = skinAsset.GetComponent<CSkinChangeAssetManager>();

        _sprBg = skinmep.m_sprBg;
        _sprLine = skinmep.m_sprLine;
       
        _SprDeadLine = skinmep.m_SprDeadLine;
        _SprStarBg = skinmep.m_SprStarBg;

        _SprStateBarBg = skinmep.m_SprStateBarBg;
        _SprMenu = skinmep.m_SprMenu;

        _SprManabar = skinmep.m_SprManabar;

        _SprStar = skinmep.m_SprStar;        //2
        _SprItemCover = skinmep.m_SprItemCover;

        m_sprSheave_land_left = skinmep.m_sprSheave_land_left;
        m_sprSheave_land_center = skinmep.m_sprSheave_land_center;
        m_sprSheave_land_right = skinmep.m_sprSheave_land_right;
        m_sprSheave_wheel = skinmep.m_sprSheave_wheel;
        m_sprSheave_Shadow = skinmep.m_sprSheave_Shadow;

        m_sprRailHammer = skinmep.m_sprRailHammer;
        m_sprRailHammer_c = skinmep.m_sprRailHammer_c;
        m_sprRailOther = skinmep.m_sprRailOther;
    }

    // -----------------------------------------------
    public void ResourcesUnasset()
    {
        ResetDefaltData();
        UnSetThemeSkin();
    }

    void InitialFontData()
    {
        if (listFontData == null)
        {
            listFontData = new List<FontData[]>();

            for (int i = 0; i < (int)emThemeType.emThemeType_SIZE; i++)
            {
                FontData[] sepFontData = new FontData[(int)emFontObjectType.emFontObjectType_SIZE];

                for (int j = 0; j < sepFontData.Length; j++)
                {
                    sepFontData[j].baseColor = new Color32(255, 255, 255, 255);
                    sepFontData[j].effectType = UILabelShadow.Effect.None;
                    sepFontData[j].effectColor = new Color32(255, 255, 255, 255);
                    sepFontData[j].distanceX = 0.0f;
                    sepFontData[j].distanceY = 0.0f;
                }

                listFontData.Add(sepFontData);
            }

            listFontData[(int)emThemeType.emThemeType_0][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(255, 236, 222, 255);
            listFontData[(int)emThemeType.emThemeType_0][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_0][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(46, 22, 11, 255);
            listFontData[(int)emThemeType.emThemeType_0][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_0][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_0][i].baseColor = new Color32(45, 26, 17, 255);
                    listFontData[(int)emThemeType.emThemeType_0][i].effectColor = new Color32(253, 192, 147, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_0][i].baseColor = new Color32(45, 26, 17, 255);
                    listFontData[(int)emThemeType.emThemeType_0][i].effectColor = new Color32(253, 192, 147, 255);
                }

                listFontData[(int)emThemeType.emThemeType_0][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_0][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_0][i].distanceY = 2.0f;
            }

            listFontData[(int)emThemeType.emThemeType_1][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(237, 249, 255, 255);
            listFontData[(int)emThemeType.emThemeType_1][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_1][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(19, 48, 70, 255);
            listFontData[(int)emThemeType.emThemeType_1][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_1][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_1][i].baseColor = new Color32(17, 48, 74, 255);
                    listFontData[(int)emThemeType.emThemeType_1][i].effectColor = new Color32(212, 244, 255, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_1][i].baseColor = new Color32(17, 48, 74, 255);
                    listFontData[(int)emThemeType.emThemeType_1][i].effectColor = new Color32(212, 244, 255, 255);
                }

                listFontData[(int)emThemeType.emThemeType_1][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_1][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_1][i].distanceY = 2.0f;
            }

            listFontData[(int)emThemeType.emThemeType_2][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(255, 232, 186, 255);
            listFontData[(int)emThemeType.emThemeType_2][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_2][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(46, 22, 22, 255);
            listFontData[(int)emThemeType.emThemeType_2][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_2][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_2][i].baseColor = new Color32(62, 24, 5, 255);
                    listFontData[(int)emThemeType.emThemeType_2][i].effectColor = new Color32(252, 189, 66, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_2][i].baseColor = new Color32(62, 24, 5, 255);
                    listFontData[(int)emThemeType.emThemeType_2][i].effectColor = new Color32(252, 189, 66, 255);
                }

                listFontData[(int)emThemeType.emThemeType_2][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_2][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_2][i].distanceY = 2.0f;
            }

            listFontData[(int)emThemeType.emThemeType_3][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(228, 255, 203, 255);
            listFontData[(int)emThemeType.emThemeType_3][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_3][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(0, 52, 18, 255);
            listFontData[(int)emThemeType.emThemeType_3][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_3][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_3][i].baseColor = new Color32(207, 255, 104, 255);
                    listFontData[(int)emThemeType.emThemeType_3][i].effectColor = new Color32(45, 26, 17, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_3][i].baseColor = new Color32(207, 255, 104, 255);
                    listFontData[(int)emThemeType.emThemeType_3][i].effectColor = new Color32(45, 26, 17, 255);
                }

                listFontData[(int)emThemeType.emThemeType_3][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_3][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_3][i].distanceY = 2.0f;
            }


            listFontData[(int)emThemeType.emThemeType_4][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(206, 92, 41, 255);
            listFontData[(int)emThemeType.emThemeType_4][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_4][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(255, 233, 177, 255);
            listFontData[(int)emThemeType.emThemeType_4][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_4][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_4][i].baseColor = new Color32(16, 106, 0, 255);
                    listFontData[(int)emThemeType.emThemeType_4][i].effectColor = new Color32(255, 225, 146, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_4][i].baseColor = new Color32(16, 106, 0, 255);
                    listFontData[(int)emThemeType.emThemeType_4][i].effectColor = new Color32(255, 225, 146, 255);
                }

                listFontData[(int)emThemeType.emThemeType_4][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_4][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_4][i].distanceY = 2.0f;
            }

            listFontData[(int)emThemeType.emThemeType_5][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor = new Color32(206, 92, 41, 255);
            listFontData[(int)emThemeType.emThemeType_5][(int)emFontObjectType.emFontObjectType_MoveCount].effectType = UILabelShadow.Effect.Outline;
            listFontData[(int)emThemeType.emThemeType_5][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor = new Color32(255, 233, 177, 255);
            listFontData[(int)emThemeType.emThemeType_5][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX = 2.0f;
            listFontData[(int)emThemeType.emThemeType_5][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY = 2.0f;

            for (int i = (int)emFontObjectType.emFontObjectType_Move_Off; i <= (int)emFontObjectType.emFontObjectType_Move_On; i++)
            {
                if (i == (int)emFontObjectType.emFontObjectType_Move_Off)
                {
                    listFontData[(int)emThemeType.emThemeType_5][i].baseColor = new Color32(16, 106, 0, 255);
                    listFontData[(int)emThemeType.emThemeType_5][i].effectColor = new Color32(255, 225, 146, 255);
                }
                else
                {
                    listFontData[(int)emThemeType.emThemeType_5][i].baseColor = new Color32(16, 106, 0, 255);
                    listFontData[(int)emThemeType.emThemeType_5][i].effectColor = new Color32(255, 225, 146, 255);
                }

                listFontData[(int)emThemeType.emThemeType_5][i].effectType = UILabelShadow.Effect.Outline;
                listFontData[(int)emThemeType.emThemeType_5][i].distanceX = 2.0f;
                listFontData[(int)emThemeType.emThemeType_5][i].distanceY = 2.0f;
            }
        }
    }
    void SetUILabelOption()
    {
        if (uilabelshadows == null)
        {
            return;
        }

        int curr_nMySkinType = nMySkinType;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;


        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceY;


        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Off_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_On_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceY;


        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;


        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCount].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCount].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCount].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCount].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCount].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_On].distanceY;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCountNum].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCountNum].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_ScoreCountNum].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission1_Count_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;


        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission2_Count_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission3_Count_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Mission_Boss_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_StageInfo_Level_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_Move_Off].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission1_Count].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission1_Count].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission1_Count].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission1_Count].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission1_Count].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission2_Count].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission2_Count].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission2_Count].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission2_Count].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission2_Count].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission3_Count].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission3_Count].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission3_Count].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission3_Count].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Helper_Mission3_Count].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_RemainderMoveCount].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_RemainderMoveCount].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_RemainderMoveCount].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_RemainderMoveCount].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_RemainderMoveCount].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;
    }

    public void SetMoveCountResetcolor()
    {
        int curr_nMySkinType = nMySkinType;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_LandEscape].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;

        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].color = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].baseColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].effectStyle = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectType;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].effectColor = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].effectColor;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].distanceX = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceX;
        uilabelshadows[(int)emUILabelShadowType.emUILabelShadowType_Move_Count_Portrait].distanceY = listFontData[curr_nMySkinType][(int)emFontObjectType.emFontObjectType_MoveCount].distanceY;
    }


    public void UnSetThemeSkin()
    {
        for (int i = (int)emBgType.emBgType_Main; i < sprBG.Length; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }
            
            if (sprBG[i] != null)
            {
                sprBG[i].sprite = null;
            }
        }

        for (int i = (int)emUIBgType.emUIBgType_Fillar_Left; i < ui2dsprBG.Length; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }
            if (ui2dsprBG[i] != null)
            {
                ui2dsprBG[i].sprite2D = null;
            }
        }

        sprBG[(int)emBgType.emBgType_Main].sprite = null;

        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].sprite2D = null;
        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].sprite2D = null;

        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].sprite2D = null;
        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].sprite2D = null;

        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].sprite2D = null;
        ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].sprite2D = null;

        for (int i = (int)emBgType.emBgType_LimitLine_Left; i <= (int)emBgType.emBgType_LimitLine_Right; i++)
        {
            if (i >= sprBG.Length)
                break;
            sprBG[i].sprite = null;
        }

        for (int i = (int)emBgType.emBgType_LimitCoverLine_Left_Up; i <= (int)emBgType.emBgType_LimitCoverLine_Right_Down; i++)
        {
            if (i >= sprBG.Length)
                break;

            if (i >= (int)emBgType.emBgType_LimitCoverLine_Left_Down)
            {
                sprBG[i].sprite = null;
            }
            else
            {
                sprBG[i].sprite = null;
            }
        }

        for (int i = (int)emBgType.emBgType_DeadLine_Left; i <= (int)emBgType.emBgType_DeadLine_Right; i++)
        {
            if (i >= sprBG.Length)
            {
                break;
            }
            sprBG[i].sprite = null;
        }
        
        for (int i = 0; i < 3; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }
            if (ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_LandEscape] != null)
            {
                ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_LandEscape].sprite2D = null;
            }
            if(ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_Portrait] != null) 
            {
                ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_Portrait].sprite2D = null;
            }
        }

        uisprScoreBar[0].spriteName = null;
        uisprScoreBar[1].spriteName = null;

        for(int i =(int)emUIBgType.emUIBgType_UIBg_Top_Portrait; i<= (int) emUIBgType.emUIBgType_UIBg_Bottom_Portrait; i++)
        {
            if(i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for(int i = (int)emUIBgType.emUIBgType_ItemUseBox_Landscape; i <= (int)emUIBgType.emUIBgType_ItemUseBox_Portrait; i++)
        {
            if(i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for (int i = (int)emUIBgType.emUIBgType_Menu_LandEscape; i <= (int)emUIBgType.emUIBgType_Menu_Portrait; i++)
        {
            ui2dsprBG[i].sprite2D = null;
        }

        for( int i = (int)emUIBgType.emUIBgType_Manabar_Border_LandEscape; i<= (int)emUIBgType.emUIBgType_Manabar_Border_Portrait; i++)
        {
            if(i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for(int i = (int)emUIBgType.emUIBgType_Scorebar_Star_1_LandEscape; i<= (int)emUIBgType.emUIBgType_Scorebar_Star_3_Portrait; i++)
        {
            if(i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for (int i = (int)emUIBgType.emUIBgType_Scorebar_Star_1_On_LandEscape; i <= (int)emUIBgType.emUIBgType_Scorebar_Star_3_On_Portrait; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for (int i = (int)emUIBgType.emUIBgType_ManaLock_LandEscape; i <= (int)emUIBgType.emUIBgType_ManaLock_Portrait; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }

        for(int i = (int)emUIBgType.emUIBgType_ItemCover_Hold_LandEscape; i <= (int)emUIBgType.emUIBgType_ItemCover_Restart_Portrait ; i++)
        {
            if(i >= ui2dsprBG.Length)
            {
                break;
            }
            ui2dsprBG[i].sprite2D = null;
        }
    }


    public void SetChangeThemeSkin()
    {
        for (int i = (int)emBgType.emBgType_Main; i < sprBG.Length; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            } 

            if (sprBG[i] != null)
            {
                sprBG[i].sprite = null;
            }
        }

        for (int i = (int)emUIBgType.emUIBgType_Fillar_Left; i < ui2dsprBG.Length; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }

            if (ui2dsprBG[i] != null)
            {
                ui2dsprBG[i].sprite2D = null;
            }
        }

        if((sprBG[(int)emBgType.emBgType_Main] != null ) && (_sprBg[(int)emBgType.emBgType_Main] != null)  )
        {
            sprBG[(int)emBgType.emBgType_Main].sprite = _sprBg[(int)emBgType.emBgType_Main];
        }

        if( (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left] != null) && ( _sprBg[1] != null ) )
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].sprite2D = _sprBg[1];
        }

        if( (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right] != null) && (_sprBg[1] != null) )
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].sprite2D = _sprBg[1];
        }

        if (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left] != null)
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].MakePixelPerfect();
        }

        if (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right] != null)
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].MakePixelPerfect();
        }

        if (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left] != null)
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Left].transform.localScale = new Vector3(3, 3, 3);
        }

        if (ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right] != null)
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_Fillar_Right].transform.localScale = new Vector3(3, 3, 3);
        }
       
     
        for (int i = (int)emBgType.emBgType_LimitLine_Left; i <= (int)emBgType.emBgType_LimitLine_Right; i++)
        {
            if (i >= sprBG.Length)
                break;
            if( (sprBG[i] != null) && (_sprLine[1] != null ))
            {
                sprBG[i].sprite = _sprLine[1];
            }
        }

        for (int i = (int)emBgType.emBgType_LimitCoverLine_Left_Up; i <= (int)emBgType.emBgType_LimitCoverLine_Right_Down; i++)
        {
            if (i >= sprBG.Length)
                break;

            if (sprBG[i] != null)
            {
                if (i >= (int)emBgType.emBgType_LimitCoverLine_Left_Down)
                {

                    if(_sprLine[2] != null)
                    {
                        sprBG[i].sprite = _sprLine[2];
                    }
                }
                else
                {
                    if(_sprLine[0] != null)
                    {
                        sprBG[i].sprite = _sprLine[0];  
                    } 
                }
            }
        }

        for (int i = (int)emBgType.emBgType_DeadLine_Left; i <= (int)emBgType.emBgType_DeadLine_Right; i++)
        {
            if (i >= sprBG.Length)
            {
                break;
            }
            if( (sprBG[i] != null) && (_SprDeadLine != null) )
            {
                sprBG[i].sprite = _SprDeadLine;
            }
            
        }


        // Back image UI 
        for (int i = 0; i < 3; i++)
        {
            if (i >= ui2dsprBG.Length)
            {
                break;
            }

            if(ui2dsprBG[i+(int)emUIBgType.emUIBgType_StarBg0_LandEscape] != null)
            {
                ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_LandEscape].sprite2D = _SprStarBg[i];
            }

            if(ui2dsprBG[i+(int)emUIBgType.emUIBgType_StarBg0_Portrait] != null )
            {
                ui2dsprBG[i + (int)emUIBgType.emUIBgType_StarBg0_Portrait].sprite2D = _SprStarBg[i];
            }
        }

        if (uisprScoreBar[0] != null)
        {
            uisprScoreBar[0].spriteName = "in_scorebar_theme_" + nMySkinType;
        }

        if(uisprScoreBar[1] != null)
        {
            uisprScoreBar[1].spriteName = "in_scorebar_theme_" + nMySkinType;
        }
        
        for (int i = (int)emUIBgType.emUIBgType_UIBg_Top_Portrait; i<= (int)emUIBgType.emUIBgType_UIBg_Bottom_Portrait; i++ )
        {
            if (i >= ui2dsprBG.Length)
                break;

            if( (ui2dsprBG[i] != null) && (_SprStateBarBg != null) )
            {
                ui2dsprBG[i].sprite2D = _SprStateBarBg ;
            }  
        }

        for(int i = (int)emUIBgType.emUIBgType_ItemUseBox_Landscape; i <= (int)emUIBgType.emUIBgType_ItemUseBox_Portrait; i++)
        {
            if (i >= ui2dsprBG.Length)
                break;

            if ((ui2dsprBG[i] != null) && (_SprStateBarBg != null))
            {
                ui2dsprBG[i].sprite2D = _SprStateBarBg;
            }
        }

        if(ui2dsprBG[(int)emUIBgType.emUIBgType_UIBg_Bottom_Portrait] != null )
        {
            ui2dsprBG[(int)emUIBgType.emUIBgType_UIBg_Bottom_Portrait].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            ui2dsprBG[(int)emUIBgType.emUIBgType_UIBg_Bottom_Portrait].transform.localPosition = new Vector3(0, 94, 0);
        }


        for(int i = (int)emUIBgType.emUIBgType_Menu_LandEscape; i<= (int)emUIBgType.emUIBgType_Menu_Portrait; i++)
        {
            if((ui2dsprBG[i] != null) && (_SprMenu != null))
            {
                ui2dsprBG[i].sprite2D = _SprMenu;
            }  
        }

        for(int i =(int)emUIBgType.emUIBgType_Manabar_Border_LandEscape; i<= (int)emUIBgType.emUIBgType_Manabar_Border_Portrait; i++ )
        {
            if (i >= ui2dsprBG.Length)
                break;

            if ( (ui2dsprBG[i] != null) && (_SprManabar != null))
            {
                ui2dsprBG[i].sprite2D = _SprManabar;
            }
        }

        for(int i = (int)emUIBgType.emUIBgType_Scorebar_Star_1_LandEscape; i<= (int) emUIBgType.emUIBgType_Scorebar_Star_3_Portrait; i++)
        {
            if(i>= ui2dsprBG.Length)
                break;

            if((ui2dsprBG[i] != null) && (_SprStar[0] != null))
            {
                ui2dsprBG[i].sprite2D = _SprStar[0];
            }
        }

        for (int i = (int)emUIBgType.emUIBgType_Scorebar_Star_1_On_LandEscape; i <= (int)emUIBgType.emUIBgType_Scorebar_Star_3_On_Portrait; i++)
        {
            if (i >= ui2dsprBG.Length)
                break;

            if ((ui2dsprBG[i] != null) && (_SprStar[1] != null))
            {
                ui2dsprBG[i].sprite2D = _SprStar[1];
            }
        }

        for (int i = (int)emUIBgType.emUIBgType_ItemCover_Hold_LandEscape; i <= (int)emUIBgType.emUIBgType_ItemCover_Restart_Portrait; i++)
        {
            if (i >= ui2dsprBG.Length)
                break;

            if ((ui2dsprBG[i] != null) && (_SprItemCover != null))
            {
                ui2dsprBG[i].sprite2D = _SprItemCover;
            }
        }

        SetUILabelOption();
    }

    // -----------------------------------------------
    public void SetAnimationLimitLineFx()
    {
        if (m_LimitLineFx != null)
        {
            for (int i = 0; i < m_LimitLineFx.Length; i++)
            {
                if (m_LimitLineFx[i] != null)
                {
                    m_LimitLineFx[i].SetAnimationFx();
                    m_LimitLineFx[i].SetStart();
                }
            }
        }
    }
    public void ChangeLimitLineState(bool isWarring)
    {
        m_isWarring = isWarring;
        if (m_LimitLineFx != null)
        {
            for (int i = 0; i < m_LimitLineFx.Length; i++)
            {
                if (m_LimitLineFx[i] != null)
                {
                    if (isWarring)
                    {
                        m_LimitLineFx[i].ChangeStateWarring();
                    }
                    else
                    {
                        m_LimitLineFx[i].ChangeStateNormal();
                    }
                }
            }
        }
    }


    // -----------------------------------------------
    public void HideLeftRightLine()
    {
        sprBG[1].gameObject.SetActive(false);
        sprBG[2].gameObject.SetActive(false);
    }
    public void ShowLeftRightLine()
    {
        sprBG[1].gameObject.SetActive(true);
        sprBG[2].gameObject.SetActive(true);
    }


    // -----------------------------------------------
}
