/*
 * Drives the in-game HUD and rearranges the play screen between landscape and portrait layouts.
 * Awake fills a per-orientation table of background positions and scales, and Start collects the
 * label and image components under each mission slot. During play, other managers call the public
 * update methods, which write the same value into both the landscape (_L) and portrait (_P) copies
 * of each widget. Mission progress can first fly a pooled star from the board to the slot and only
 * then change the count. ShowUI runs ShowScoreBar, which switches roots, cameras, mini zone, boss
 * placement and skin sprites to match isLandscapeMode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static Map_Define;
using Spine.Unity;

/// <summary>
/// A scene singleton that other components reach through
/// SingletonNotCreate&lt;CUIManager&gt;.Instance; most public fields are scene references set in
/// the inspector, in landscape/portrait pairs.
/// </summary>
public class CUIManager : SingletonNotCreate<CUIManager>
{
#region enum
    /// <summary>
    /// Column index into vChangeSkinData: one entry for each CSkinChangeManager sprite position or
    /// scale that differs by orientation.
    /// </summary>
    private enum emChangeSkinData
    {
        emChangeSkinData_BgPosition = 0,
        emChangeSkinData_BgScale,
        emChangeSkinData_FillarScale,
        emChangeSkinData_LimitLinePosition_Left,
        emChangeSkinData_LimitLinePosition_Right,
        emChangeSkinData_LimitLineScale,
        emChangeSkinData_DeadLinePosition_Left,
        emChangeSkinData_DeadLinePosition_Right,
        emChangeSkinData_DeadLineScale,
        emChangeSkinData_LineCoverPosition_LeftUp,
        emChangeSkinData_LineCoverPosition_RightUp,
        emChangeSkinData_LineCoverPosition_LeftDown,
        emChangeSkinData_LineCoverPosition_RightDown,
        emChangeSkinData_LineCoverScale,
        /// <summary>
        /// Entry count (14); it sizes the second dimension of vChangeSkinData, so it must stay the
        /// last member.
        /// </summary>
        emChangeSkinData_SIZE,

    }


    /// <summary>
    /// Row index into vChangeSkinData and the type of MyScreenType; emScreenType_SIZE (2) sizes the
    /// first dimension.
    /// </summary>
    public enum emScreenType
    {
        emScreenType_LandEscape,
        emScreenType_Portrait,
        emScreenType_SIZE,
    }

#endregion

    /// <summary>
    /// Layout table indexed [screen type, skin item]. SetChangeSkinData fills it from Awake, and
    /// ShowScoreBar reads the row for MyScreenType to place the skin background sprites.
    /// </summary>
    private Vector3[,] vChangeSkinData;

    public Transform m_traShellMaskCam;
    public Transform m_traShellMaskView;
    public UILabelShadow m_uctScoreText;
    public Camera UICam;
    public Camera UITopCam;

    public GameObject BGLeft4;
    public GameObject BGRight4;

    public GameObject m_objBossBg;
    public GameObject m_objBossBg_L;
    public GameObject m_objBossBg_P;
    public GameObject[] m_objBossBg_L_Hide_BGS;

    public GameObject m_objCMenu_P;
    
    public Transform m_traUITop;
    public Transform m_traScoreLabelPos;
    public GameObject ObjBgLand_L_only;


    public GameObject objAnimalPos;

    public GameObject objCmBoss;
    public GameObject objCBoss;
    public Transform tranBoss;


    /// <summary>
    /// Positions used by CorSetCmBossPos for the CmBossController boss in the two button boss
    /// types; the portrait x (-2.9) differs from BossPos_P.
    /// </summary>
    private Vector3 mBossPos_L            = new Vector3(-5.1f,-5.51f,0);
    private Vector3 mBossPos_P            = new Vector3(-2.9f,2.9f,0);

    /// <summary>
    /// Positions used by CorSetCmBossPos for the CBossController boss in the CitoAnimalMission boss
    /// type.
    /// </summary>
    private Vector3 BossPos_L             = new Vector3(-5.1f,-5.51f,0);
    private Vector3 BossPos_P             = new Vector3(-2.67f,2.9f,0); 

    /// <summary>
    /// Where objAnimalPos is placed when CorSetCmBossPos shows it, for each orientation.
    /// </summary>
    private Vector3 AnimalPos_L           = new Vector3(-5.91f,-5.31f,0);
    private Vector3 AnimalPos_P           = new Vector3(-3.11f,3.14f,0); 

    public GameObject objTutorialBox;

    public UILabelShadow labelblockCount_P;
    public GameObject m_ObjBlockCount_effect;
    public Animator aniBlockCount_P;
    /// <summary>
    /// Mission slot roots, one per mission index. Start looks up named children under each slot,
    /// and CorDestory hides the slots again.
    /// </summary>
    public Transform[] m_traUIMissons_P;
    public GameObject m_objBossMissons_P;
    public Transform[] m_traUIMissons_L;
    public GameObject m_objBossMissons_L;

    public GameObject objDisappearBlock_P;
    public GameObject objDisappearBlock_L;
    /// <summary>
    /// Filled in Start with one entry per mission slot; an entry's index is the mission index
    /// passed to UpdateLabelMissionInfo.
    /// </summary>
    [HideInInspector] public UILabelShadow[] m_labelNMissionInfo_P;
    [HideInInspector] public UILabel[] m_labelNMissionInfoCenter_P;
    [HideInInspector] public UILabel[] m_labelNMissionInfoMax_P;
    [HideInInspector] public CUIMissionInfo[] m_scrMissonInfo_P;
    /// <summary>
    /// Child object names that Start and CorDestory pass to FindChild under each mission slot;
    /// renaming a child in the scene breaks those lookups.
    /// </summary>
    private string _strLabelmissionInfo = "LabelMissionInfo";
    private string _strLabelmissionInfoCenter = "LabelMissionInfo_line";
    private string _strLabelmissionInfoMax = "LabelMissionInfoMax";
    private string _strUIMissionImg = "UIMissionImg";
    private string sec = "s";
    private string _strEffect = "effect";
    private string _strCheck = "check";
    /// <summary>
    /// Text a mission count label holds when that mission is done; CorUpdateLabelMissionInfo
    /// compares against it to show the check mark.
    /// </summary>
    private string _strZero = "0";
    [HideInInspector] public UILabelShadow[] m_labelNMissionInfo_L;
    [HideInInspector] public UILabel[] m_labelNMissionInfoCenter_L;
    [HideInInspector] public UILabel[] m_labelNMissionInfoMax_L;
    [HideInInspector] public CUIMissionInfo[] m_scrMissonInfo_L;

    public UILabelShadow labelStage_P;

    /// <summary>
    /// Chooses which layout ShowScoreBar, SetBossStageBg, SetMiniZone and the fade coroutine act
    /// on; both label copies are written regardless.
    /// </summary>
    public bool isLandscapeMode;

    public UILabelShadow labelblockCount_L;
    public Animator aniBlockCount_L;
    public UILabel labelmissionInfo_L;
    public UILabel labelmissionInfoCenter_L;
    public UILabel labelmissionInfoMax_L;
    public UILabelShadow labelStage_L;
    public Transform tra_landscape;
    public Transform tra_portrait;
    public Transform tra_landscape_UI2;
    public Transform tra_portrait_UI2;
    public Transform tra_landscape_UIBG;
    public Transform tra_portrait_UIBG;
    
    /// <summary>
    /// Points at L_ScorBar or P_ScorBar after ShowScoreBar has run, so callers can use the visible
    /// bar without checking the orientation.
    /// </summary>
    public CNewScoreBar curretTranScorBar;
    public CNewScoreBar L_ScorBar;
    public CNewScoreBar P_ScorBar;

    /// <summary>
    /// Likewise switched by ShowScoreBar between L_starPos and P_starPos.
    /// </summary>
    public Transform curretStarPos;
    public Transform L_starPos;
    public Transform P_starPos;

    public Transform traMinZon;
    public Transform traPosMinZon_L;
    public Transform traPosMinzon_P;

    public Transform traComboBoomButton;
    public Transform traPosCBB_L;
    public Transform traPosCBB_P;

    public GameObject BG_P;
    public GameObject BG_L;
    public GameObject playCam;
    public GameObject ActionCam;
    public GameObject ActionTopCam;
    public GameObject ShellCam;
    public GameObject TutorialCam;
    public GameObject BossCam;


    public Sprite[] sprAddScoreNum;
    public UI2DSprite UISprAddScoreNum_P;
    public UI2DSprite UISprAddScoreNum_L;

    [HideInInspector] public UISprite m_sprRecIcon;
    [HideInInspector] public UILabel m_labelRecTime;
    public GameObject m_objGetStar;

    public Transform m_traMinizonCenter_L;
    public Transform m_traMinizonCenter_P;

    public Sprite[] sprNum;
    public Sprite[] sprNum_Boom;

    /// <summary>
    /// Row of vChangeSkinData in use; ShowScoreBar sets it from isLandscapeMode before reading the
    /// table.
    /// </summary>
    public emScreenType MyScreenType = emScreenType.emScreenType_LandEscape;
    /// <summary>
    /// Mini zone scales for each orientation, applied by SetMiniZone and ShowScoreBar.
    /// </summary>
    public Vector3 L_scaleMiniZoon = new Vector3(0.7f, 0.7f, 0.7f);
    public Vector3 P_scaleMiniZoon = new Vector3(0.4f, 0.4f, 0.4f);

    /// <summary>
    /// Allocates the table only on the first call and then rewrites every cell, so calling it again
    /// just restores the same values.
    /// </summary>
    private void SetChangeSkinData()
    {
        if (vChangeSkinData == null)
            vChangeSkinData = new Vector3[(int)emScreenType.emScreenType_SIZE, (int)emChangeSkinData.emChangeSkinData_SIZE];

        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_BgPosition] = new Vector3(0, -0.36f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_BgScale] = new Vector3(2.35f, 2.35f, 2.35f);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_FillarScale] = new Vector3(3f, 3f, 3f);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Left] = new Vector3(-3.37f, 3.15f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Right] = new Vector3(3.37f, 3.15f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LimitLineScale] = new Vector3(2.0f, 2f, 2);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Left] = new Vector3(-2.18f, 3.5f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Right] = new Vector3(2.18f, 3.5f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_DeadLineScale] = new Vector3(2.35f, 2.35f, 2.35f);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftUp] = new Vector3(-3.47f, 2.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightUp] = new Vector3(3.47f, 2.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftDown] = new Vector3(-3.47f, -5.48f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightDown] = new Vector3(3.47f, -5.48f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_LandEscape, (int)emChangeSkinData.emChangeSkinData_LineCoverScale] = new Vector3(2.2f, 2.2f, 2.2f);

        // The portrait row matches the landscape row except for the background position (y -0.2
        // against -0.36), the background scale and the lower line covers (y -5.81 against -5.48).
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_BgPosition] = new Vector3(0, -0.2f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_BgScale] = new Vector3(2.62f, 2.62f, 2.6f);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_FillarScale] = new Vector3(3f, 3f, 3f);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Left] = new Vector3(-3.37f, 3.15f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Right] = new Vector3(3.37f, 3.15f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LimitLineScale] = new Vector3(2.0f, 2f, 2);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Left] = new Vector3(-2.18f, 3.5f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Right] = new Vector3(2.18f, 3.5f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_DeadLineScale] = new Vector3(2.35f, 2.35f, 2.35f);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftUp] = new Vector3(-3.47f, 2.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightUp] = new Vector3(3.47f, 2.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftDown] = new Vector3(-3.47f, -5.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightDown] = new Vector3(3.47f, -5.81f, 0);
        vChangeSkinData[(int)emScreenType.emScreenType_Portrait, (int)emChangeSkinData.emChangeSkinData_LineCoverScale] = new Vector3(2.2f, 2.2f, 2.2f);
    }

	/// <summary>
	/// Restarts the active orientation root by deactivating and reactivating it in one call, which
	/// runs Unity's OnDisable and then OnEnable on that root and its active children.
	/// </summary>
	public void StartScreenModeUI()
    {
        if (isLandscapeMode == true)
        {
            tra_landscape.gameObject.SetActive(false);
            tra_landscape.gameObject.SetActive(true);
        }

        else
        {
            tra_portrait.gameObject.SetActive(false);
            tra_portrait.gameObject.SetActive(true);   
        }
    }

    /// <summary>
    /// Runs before Start. It loads the star objects and fills the layout table, which ShowScoreBar
    /// later needs.
    /// </summary>
    private void Awake()
    {
        // Asks the Unity player to aim for 60 frames per second.
        Application.targetFrameRate = 60;

        Init_SkeltonData();
        SetChangeSkinData();

        // Sets both block count labels to white in one chained assignment.
        labelblockCount_L.color = labelblockCount_P.color = Color.white;
    }

    private bool isCreated = false;

    /// <summary>
    /// Builds the per-slot component arrays. It must run before any mission update, since the
    /// update coroutines index these arrays.
    /// </summary>
    private void Start()
    {
        // Clears the stored mission text so that the first UpdateLabelMissionText call of the
        // scene can store its text.
        strMissionText = null;

        m_labelNMissionInfo_P = new UILabelShadow[m_traUIMissons_P.Length];
        m_labelNMissionInfo_L = new UILabelShadow[m_traUIMissons_L.Length];
        m_labelNMissionInfoMax_P = new UILabel[m_traUIMissons_P.Length];
        m_labelNMissionInfoMax_L = new UILabel[m_traUIMissons_L.Length];
        m_labelNMissionInfoCenter_P = new UILabel[m_traUIMissons_P.Length];
        m_labelNMissionInfoCenter_L = new UILabel[m_traUIMissons_L.Length];

        m_scrMissonInfo_P = new CUIMissionInfo[m_traUIMissons_P.Length];
        m_scrMissonInfo_L = new CUIMissionInfo[m_traUIMissons_L.Length];
        // Loops over the portrait slot count and indexes the landscape arrays with the same i, so
        // m_traUIMissons_L needs at least as many entries as m_traUIMissons_P.
        for (int i = 0; i < m_traUIMissons_P.Length; ++i)
        {
            // FindChild returns null if a child with that name is missing, and then GetComponent
            // throws; every slot has to contain all four named children.
            m_labelNMissionInfo_P[i] = m_traUIMissons_P[i].FindChild(_strLabelmissionInfo).GetComponent<UILabelShadow>();
            m_labelNMissionInfo_L[i] = m_traUIMissons_L[i].FindChild(_strLabelmissionInfo).GetComponent<UILabelShadow>();

            m_labelNMissionInfoCenter_P[i] = m_traUIMissons_P[i].FindChild(_strLabelmissionInfoCenter).GetComponent<UILabel>();
            m_labelNMissionInfoCenter_L[i] = m_traUIMissons_L[i].FindChild(_strLabelmissionInfoCenter).GetComponent<UILabel>();

            m_labelNMissionInfoMax_P[i] = m_traUIMissons_P[i].FindChild(_strLabelmissionInfoMax).GetComponent<UILabel>();
            m_labelNMissionInfoMax_L[i] = m_traUIMissons_L[i].FindChild(_strLabelmissionInfoMax).GetComponent<UILabel>();

            m_scrMissonInfo_P[i] = m_traUIMissons_P[i].FindChild(_strUIMissionImg).GetComponent<CUIMissionInfo>();
            m_scrMissonInfo_L[i] = m_traUIMissons_L[i].FindChild(_strUIMissionImg).GetComponent<CUIMissionInfo>();
        }

        // Replaces the inspector-set animators with the Animator components found on the two block
        // count labels, writing through the singleton instance.
        SingletonNotCreate<CUIManager>.Instance.aniBlockCount_P = labelblockCount_P.GetComponent<Animator>();
        SingletonNotCreate<CUIManager>.Instance.aniBlockCount_L = labelblockCount_L.GetComponent<Animator>();

        // Set only when every lookup above has succeeded.
        isCreated = true;
    }

    /// <summary>
    /// Uses the inspector GetStar object if one is assigned. Otherwise it loads "GetStar" from the
    /// spine bundle through MyInfo, and then makes one instance of it in m_objStars unless that is
    /// already set.
    /// </summary>
    private void Init_SkeltonData()
    {
        if (m_objGetStar == null)
        {
            m_objGetStar = Singleton<MyInfo>.Instance.GetSpineBundleGameObject("GetStar");
        }
        if (m_objStars == null)
        {
            m_objStars = Instantiate(m_objGetStar);
        }
    }

    /// <summary>
    /// Resets both score bars and hides the block count effect. Other code runs it as a coroutine.
    /// </summary>
    public IEnumerator CorStart()
    {
        L_ScorBar.InitVar();
        P_ScorBar.InitVar();

        m_ObjBlockCount_effect.SetActive(false);

        // Yielding 0 makes the coroutine end one frame later.
        yield return 0;
    }

    /// <summary>
    /// Restores the mission HUD to its empty state: counts back to "0", check marks hidden, mission
    /// images cleared and slots hidden. It then hides the boss mission panels and the sheave.
    /// </summary>
    public IEnumerator CorDestory()
    {
        m_ObjBlockCount_effect.SetActive(false);

        L_ScorBar.InitVar();
        P_ScorBar.InitVar();
        
        // Loop bound is the portrait array length; the landscape arrays are indexed with the same
        // i.
        for (int i = 0; i < m_scrMissonInfo_P.Length; ++i)
        {
            // One chained assignment sets both count labels and both max labels of slot i to "0".
            m_labelNMissionInfo_L[i].text
                = m_labelNMissionInfo_P[i].text
                = m_labelNMissionInfoMax_P[i].text
                = m_labelNMissionInfoMax_L[i].text = "0";
            m_labelNMissionInfo_P[i].gameObject.SetActive(true);
            m_labelNMissionInfo_L[i].gameObject.SetActive(true);

            // The check mark is a sibling of the count label, found under the label's parent.
            Transform traTmp1 = m_labelNMissionInfo_P[i].transform.parent.FindChild(_strCheck);
            Transform traTmp2 = m_labelNMissionInfo_L[i].transform.parent.FindChild(_strCheck);
            
            traTmp1.gameObject.SetActive(false);
            traTmp2.gameObject.SetActive(false);

            // The image component can be null, so each sprite is cleared only when the image
            // exists.
            if (m_scrMissonInfo_P[i].m_spr2DNImg != null)
                m_scrMissonInfo_P[i].m_spr2DNImg.sprite2D = null;

            if (m_scrMissonInfo_L[i].m_spr2DNImg != null)
                m_scrMissonInfo_L[i].m_spr2DNImg.sprite2D = null;
                
            m_traUIMissons_P[i].gameObject.SetActive(false);
            m_traUIMissons_L[i].gameObject.SetActive(false);
        }

        m_objBossMissons_P.SetActive(false);
        m_objBossMissons_L.SetActive(false);

        // HiddenSheave also asks CSkinChangeManager to show the left and right lines before it
        // hides the sheave.
        HiddenSheave();

        yield return 0;
    }

    /// <summary>
    /// Does nothing without a boss background or when the stage boss type is Normal. Otherwise it
    /// shows the boss background for the current orientation, hides the other one and hides every
    /// extra background in m_objBossBg_L_Hide_BGS.
    /// </summary>
    public void SetBossStageBg()
    {
        if (m_objBossBg == null)
            return;
        
        if ( isLandscapeMode == true )
        {
            if (MyGameInfo.mcd_playInfo.numBossStageType != (int)EmBossType.Normal)
            {
                m_objBossBg.SetActive(true);
                m_objBossBg_L.SetActive(true);
                
                // The landscape branch hides these extra backgrounds before it turns off the
                // portrait background; the portrait branch does the same after switching.
                foreach(var item in m_objBossBg_L_Hide_BGS)
                    item.SetActive(false);

                m_objBossBg_P.SetActive(false);
            }
        }
        else
        {
            if (MyGameInfo.mcd_playInfo.numBossStageType != (int)EmBossType.Normal)
            {
                m_objBossBg.SetActive(true);
                m_objBossBg_P.SetActive(true);
                m_objBossBg_L.SetActive(false);
                
                foreach(var item in m_objBossBg_L_Hide_BGS)
                    item.SetActive(false);
            }
        }
    }

    public void UPdateAll()
    {
    }

    /// <summary>
    /// Writes the same text to both orientation labels, so either one can be read back later.
    /// </summary>
    public void UpdateLabelBlockCountAndTime(string text)
    {
        labelblockCount_P.text = text;
        labelblockCount_L.text = text;
    }

    /// <summary>
    /// Parses the label of the visible orientation. int.Parse throws if that label does not hold a
    /// plain integer, for example an empty string.
    /// </summary>
    public int GetBlockCountAndTime()
    {
        if ( isLandscapeMode == true )
        {
            return int.Parse(labelblockCount_L.text);
        }    

        return int.Parse(labelblockCount_P.text);
    }

    /// <summary>
    /// Starts CorUpdateLabelMissionInfo and returns at once; the label changes later, after any fly
    /// animation has finished.
    /// </summary>
    public void UpdateLabelMissionInfo(int missonIndex, string text, Vector3 fromVec, emBlockColors emBlockColor = emBlockColors.emBlockColors_BLUE, emBearType bearType = emBearType.emBearType1x1, emBearAniType bearAniType = emBearAniType.emBearTypeIdle1)
    {
        StartCoroutine(CorUpdateLabelMissionInfo(missonIndex, text, fromVec, emBlockColor, bearType, bearAniType));
    }
    

    public void UpdateRelayMissionInfo(Vector3 fromVec)
    {
        StartCoroutine(CorUpdateRelayMissionInfo(fromVec));
    }

    #region BLICK_COLOR_MATCH
    /// <summary>
    /// Maps a mission type to the index passed to CFlyStarMissionFruit.Init. The six colour ball
    /// types and the ice, rainbow, star, ghost, bear and statue types each have a fixed index, and
    /// any other type gives 0.
    /// </summary>
    private int GetBlockColor(emMissonType missionType, emBlockColors blockColor)
    {
        switch (missionType)
        {
            case emMissonType.emMissonType_Ball_BLUE: return 0;
            case emMissonType.emMissonType_Ball_GREEN: return 4;
            case emMissonType.emMissonType_Ball_PINK: return 5;
            case emMissonType.emMissonType_Ball_PURPLE: return 1;
            case emMissonType.emMissonType_Ball_RED: return 3;
            case emMissonType.emMissonType_Ball_YELLOW: return 2;
            // For the generic ball mission the index comes from the block colour, shifted down by
            // one: a colour whose enum value is 3 gives index 2.
            case emMissonType.emMissonType_Ball_Destory: return (int)blockColor - 1;
            case emMissonType.emMissonType_Ice_Destory: return 9;
            case emMissonType.emMissonType_RainBow_Destory: return 7;
            case emMissonType.emMissonType_Star_Destory: return 6;
            case emMissonType.emMissonType_Ghost_Destory: return 8;
            case emMissonType.emMissonType_Bear: return 10;
            case emMissonType.emMissonType_Statue: return 11;
            default:return 0;
        }
    }
    #endregion

    /// <summary>
    /// Plays the fly-to-slot animation when one applies, then updates the count label of slot
    /// missonIndex. Because it waits on the fly coroutine, the count changes only when the star has
    /// arrived.
    /// </summary>
    private IEnumerator CorUpdateLabelMissionInfo(int missonIndex, string text, Vector3 fromVec, emBlockColors emBlockColor, emBearType bearType, emBearAniType bearAniType = emBearAniType.emBearTypeIdle1)
    {
        // Nothing flies once the stage's last effect has started or when fromVec equals
        // MyGameInfo.m_vecNothing; in both cases only the label update below runs.
        if (!SingletonNotCreate<CStageManger>.Instance.isLastFXStart && fromVec != Singleton<MyGameInfo>.Instance.m_vecNothing)
        {
            GameObject objStar = null;

            // Fruit-style missions spawn a MissionStarFruit, fish missions spawn nothing, and
            // every other type spawns a MissionStar.
            switch (SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex])
            {
                case emMissonType.emMissonType_Ball_Destory:
                case emMissonType.emMissonType_Star_Destory:
                case emMissonType.emMissonType_Ice_Destory:
                case emMissonType.emMissonType_Ghost_Destory:
                case emMissonType.emMissonType_RainBow_Destory:
                    case emMissonType.emMissonType_Ball_BLUE:
                    case emMissonType.emMissonType_Ball_PURPLE:
                    case emMissonType.emMissonType_Ball_YELLOW:
                    case emMissonType.emMissonType_Ball_RED:
                    case emMissonType.emMissonType_Ball_GREEN:
                    case emMissonType.emMissonType_Ball_PINK:
					case emMissonType.emMissonType_Bear:
                    case emMissonType.emMissonType_MacthBlock:
                    case emMissonType.emMissonType_HoneyBlock:
                    case emMissonType.emMissonType_Statue:
                    // Called before any spawning, for each type in this group and for the default
                    // group.
                    SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CheckMultModeMissionCount();

                    // Star missions wait 3.2 seconds before their fruit star is spawned.
                    if (SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_Star_Destory)
                         yield return new WaitForSeconds(3.2f);

                    // Ice, ghost and rainbow missions start the star offset by (0.36, -0.36, 0.36)
                    // from the given point, and that offset point is also stored in the fly
                    // component.
                    if (SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_Ice_Destory ||
                        SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_Ghost_Destory ||
                        SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_RainBow_Destory)
                        fromVec += new Vector3(0.36f, -0.36f, 0.36f);
                    
                    // The pool may return null; the animation is then skipped and the label update
                    // still runs.
                    objStar = CPoolManager.Instance.Spawn(PoolType.MissionStarFruit, fromVec);

                    if (objStar != null)
                    {
                        // The shared delay grows with each fruit star that spawns, and the star
                        // receives the new total. With an increment of 0.1, three stars in a row
                        // get delays 0.1, 0.2 and 0.3 above the starting value, so they leave one
                        // after another.
                        SingletonNotCreate<CGameManager>.Instance.m_fDelayTimeFlyMissionStar += SingletonNotCreate<CGameManager>.Instance.m_fAddDelayTimeFlyMissionStar;
                        
                        CFlyStarMissionFruit scrFlyStarMission = objStar.GetComponent<CFlyStarMissionFruit>();
                        scrFlyStarMission.enabled = true;
                        scrFlyStarMission.fromVec = fromVec;
                        scrFlyStarMission.m_fDelayTime = SingletonNotCreate<CGameManager>.Instance.m_fDelayTimeFlyMissionStar;
                        // Bear, match-block and honey-block missions set up the star with a bear
                        // type and animation; the other types set it up with the index from
                        // GetBlockColor.
                        if (SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_Bear ||
                            SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_MacthBlock ||
                            SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex] == emMissonType.emMissonType_HoneyBlock)
                            scrFlyStarMission.InitBear(bearType, bearAniType);
                        else
                            scrFlyStarMission.Init(GetBlockColor(SingletonNotCreate<CGameManager>.Instance.missonTypes[missonIndex], emBlockColor));
                        
                        // Waits until the star has finished flying before the label is touched.
                        yield return StartCoroutine(scrFlyStarMission.CorFly(missonIndex));
                    }

                break;
                // Fish missions fall through to break: no star, no animation and no
                // CheckMultModeMissionCount call.
                case emMissonType.emMissonType_Fish:
                case emMissonType.emMissonType_FishOne:
                case emMissonType.emMissonType_FishThree:
                
                    break;
                // Any type not listed above uses the plain MissionStar pool and passes the block
                // colour to its fly coroutine.
                default:
                    SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.CheckMultModeMissionCount();

                    objStar = CPoolManager.Instance.Spawn(PoolType.MissionStar, fromVec);

                    if (objStar != null)
                    {
                        CFlyStarMission scrFlyStarMission = objStar.GetComponent<CFlyStarMission>();
                        scrFlyStarMission.fromVec = fromVec;
                        yield return StartCoroutine(scrFlyStarMission.CorFly(missonIndex, emBlockColor));
                    }
                    break;
            }
        }

        // A null or empty text leaves the label and check mark as they are.
        if (!string.IsNullOrEmpty(text))
        {
            // When a real position was given, the caller's text is replaced by the portrait
            // label's current value minus one, floored at 0. For example "3" becomes "2", and "1"
            // or "0" becomes "0".
            if (fromVec != Singleton<MyGameInfo>.Instance.m_vecNothing)
            {
                int nTmp = int.Parse(m_labelNMissionInfo_P[missonIndex].text) - 1;
                nTmp = (nTmp <= 0 ? 0 : nTmp);
                text = "" + nTmp;
            }

            // Check marks for both orientations, found as siblings of the count labels.
            Transform traTmp1 = m_labelNMissionInfo_P[missonIndex].transform.parent.FindChild(_strCheck);
            Transform traTmp2 = m_labelNMissionInfo_L[missonIndex].transform.parent.FindChild(_strCheck);

            // A count of exactly "0" hides the numbers and shows the check marks; any other text
            // shows the numbers and hides the checks.
            if (text.Equals(_strZero))
            {
                m_labelNMissionInfo_P[missonIndex].gameObject.SetActive(false);
                m_labelNMissionInfo_L[missonIndex].gameObject.SetActive(false);

                traTmp1.gameObject.SetActive(true);
                traTmp2.gameObject.SetActive(true);
            }
            else
            {
                m_labelNMissionInfo_P[missonIndex].gameObject.SetActive(true);
                m_labelNMissionInfo_L[missonIndex].gameObject.SetActive(true);

                traTmp1.gameObject.SetActive(false);
                traTmp2.gameObject.SetActive(false);
            }

            // Both labels get the same text, which keeps the portrait label a valid source for the
            // next decrement.
            m_labelNMissionInfo_P[missonIndex].text = text;
            m_labelNMissionInfo_L[missonIndex].text = text;      
        }
        yield return 0;
    }

    private IEnumerator CorUpdateRelayMissionInfo(Vector3 fromVec)
    {
        yield return 0;
    }

    public void UpdateLabelMissionMaxInfo(int missonIndex, string text)
    {
        StartCoroutine(CorUpdateLabelMissionMaxInfo(missonIndex, text));
    }

    /// <summary>
    /// Writes the target value for slot missonIndex into both max labels; the coroutine ends one
    /// frame later.
    /// </summary>
    private IEnumerator CorUpdateLabelMissionMaxInfo(int missonIndex, string text)
    {
        m_labelNMissionInfoMax_P[missonIndex].text = text;
        m_labelNMissionInfoMax_L[missonIndex].text = text;
        yield return 0;
    }

    /// <summary>
    /// Only shows both boss mission panels.
    /// </summary>
    public void UpdateLabelMissionCenterInfo(string text)
    {
        m_objBossMissons_P.SetActive(true);
        m_objBossMissons_L.SetActive(true);
    }

    /// <summary>
    /// Writes a two-line label such as "Level\n12" to both orientations.
    /// </summary>
    public void UpdateLabelStage(string text)
    {
        labelStage_P.text = "Level\n" + text;
        labelStage_L.text = "Level\n" + text;
    }

    /// <summary>
    /// Holds the first mission text given after Start; later calls do not overwrite it.
    /// </summary>
    private string strMissionText = null;
    /// <summary>
    /// Set while CorFadeInOutAddNumEffect runs, so overlapping calls exit at once.
    /// </summary>
    private bool isLockFade = false;

    /// <summary>
    /// Pauses play by clearing CGameManager.isGameStart and then opens the cat help box.
    /// </summary>
    public void UpdateLabelMissionText(string strMissionText)
    {
        SingletonNotCreate<CGameManager>.Instance.isGameStart = false;

        if (this.strMissionText == null)
        {
            this.strMissionText = strMissionText;
        }

        SingletonNotCreate<CHelpBox>.Instance.ShowCatHelpBox();
    }

    /// <summary>
    /// After 7 seconds it sets isGameStart back to true.
    /// </summary>
    IEnumerator CorFadeOut()
    {
        yield return new WaitForSeconds(7.0f);

        SingletonNotCreate<CGameManager>.Instance.isGameStart = true;
    }

    /// <summary>
    /// Calls FadeOut on CLableMissionEx only when that singleton exists.
    /// </summary>
    public void UIHelpBoxFadeOut()
    {
        if (Singleton<CLableMissionEx>.Instance != null)
            Singleton<CLableMissionEx>.Instance.FadeOut();
    }

    /// <summary>
    /// Checks isGameStart once per frame and fades out the help box in the first frame it is true,
    /// then stops.
    /// </summary>
    System.Collections.IEnumerator CorLoop()
    {
        while(true)
        {
            if (SingletonNotCreate<CGameManager>.Instance.isGameStart)
            {
                UIHelpBoxFadeOut();

                yield break;
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Applies the current orientation to the whole play screen. It first tells other managers to
    /// update, then switches roots, cameras, mini zone, skin sprites, bosses and the queued blocks.
    /// Its yields spread this over several frames, so the order of the steps matters.
    /// </summary>
    private IEnumerator ShowScoreBar()
    {
        // These calls run before any root is switched, in the first frame of the coroutine.
        SingletonNotCreate<CGameCatManager>.Instance.Init_GameCat();
        
        Singleton<CTutorialManager>.Instance.ShowLandscapeMode();

        SingletonNotCreate<CGameManager>.Instance.SetControl();
        SingletonNotCreate<CUIButtonExit>.Instance.SetTargetPos();

        SingletonNotCreate<CToastManager>.Instance.ChageDisplay();
        SingletonNotCreate<CUIButtonExit>.Instance.m_scrTargetSpray.SetDisplaySettingCallUIManager();

        if (isLandscapeMode == true)
        {
            // In landscape the roots are switched only after this end-of-frame wait; in portrait
            // the boss background is set first and the wait comes before the switch.
            yield return new WaitForEndOfFrame();

            if (tra_portrait.gameObject != null )
                tra_portrait.gameObject.SetActive(!isLandscapeMode);

            if ( tra_landscape.gameObject != null )
                tra_landscape.gameObject.SetActive(isLandscapeMode);

            if ( tra_portrait_UI2.gameObject != null )
                tra_portrait_UI2.gameObject.SetActive(!isLandscapeMode);

            if ( tra_landscape_UI2.gameObject != null )
                tra_landscape_UI2.gameObject.SetActive(isLandscapeMode);

            if (tranBoss != null)
                tranBoss.localScale = new Vector3(1.3f,1.3f,1.3f);

            if (MyGameInfo.mcd_playInfo.numBossStageType != (int)EmBossType.Normal)
            {
                if (m_objBossBg != null)
                {
                    m_objBossBg.SetActive(true);
                    m_objBossBg_L.SetActive(true);
                    m_objBossBg_P.SetActive(false);
                }
                
            }

            if (SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width != null)
                SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
        }
        else
        {
            // In portrait, the cat object is left on the layer it already has.
            if (SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width != null)
            {
                if (SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer == LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction))
                {
                    SingletonNotCreate<CGameCatManager>.Instance.m_SpineGameCat_width.layer = LayerMask.NameToLayer(Singleton<MyGameInfo>.Instance.layerAction);
                }
            }
            
            if (MyGameInfo.mcd_playInfo.numBossStageType != (int)EmBossType.Normal)
            {
                if (m_objBossBg != null)
                {
                    m_objBossBg.SetActive(true);
                    m_objBossBg_P.SetActive(true);
                    m_objBossBg_L.SetActive(false);
                }
                
            }

            yield return new WaitForEndOfFrame();

            
            if (tra_landscape.gameObject != null )
                tra_landscape.gameObject.SetActive(isLandscapeMode);
           
            if (tra_portrait.gameObject != null )
                tra_portrait.gameObject.SetActive(!isLandscapeMode);
            
            if (tra_landscape_UI2.gameObject != null )
                tra_landscape_UI2.gameObject.SetActive(isLandscapeMode);

            if (tra_portrait_UI2.gameObject != null )
                tra_portrait_UI2.gameObject.SetActive(!isLandscapeMode);

            if (tranBoss != null)
                tranBoss.localScale = new Vector3(0.7f,0.7f,0.7f);
        }

        // Chooses the star position and score bar other code reads through curretStarPos and
        // curretTranScorBar, and places the combo button.
        if (isLandscapeMode == true)
        {
            curretStarPos = L_starPos;
            curretTranScorBar = L_ScorBar;

            traComboBoomButton.position = traPosCBB_L.position;
            traComboBoomButton.localScale = new Vector3(1.5f,1.5f,1.5f);

            // Landscape puts all five play cameras, ShellCam included, at y -0.38 with
            // orthographic size 5.05.
            playCam.transform.position   = ActionCam.transform.position = ActionTopCam.transform.position = ShellCam.transform.position = TutorialCam.transform.position = new Vector3(0, -0.38f, 0);
            playCam.GetComponent<Camera>().orthographicSize = ActionCam.GetComponent<Camera>().orthographicSize =  ActionTopCam.GetComponent<Camera>().orthographicSize = ShellCam.GetComponent<Camera>().orthographicSize = TutorialCam.GetComponent<Camera>().orthographicSize = 5.05f;

            // The mini zone is placed only after a frame end with the new camera settings.
            // GetPosUICamToMainCam converts the UI anchor into the main camera's space.
            yield return new WaitForEndOfFrame();

            traMinZon.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(traPosMinZon_L.position);
            traMinZon.localScale = L_scaleMiniZoon;

            objTutorialBox.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

            m_objCMenu_P.SetActive(false);

            if (SingletonNotCreate<CUIButtonExit>.Instance.isOpen)
            {
                SingletonNotCreate<CUIButtonExit>.Instance.m_objBlackBgMenu_L_UITop.SetActive(true);
                SingletonNotCreate<CUIButtonExit>.Instance.m_objBlackBgMenu_P.SetActive(false);
            }

            // The shell mask is adjusted on every stage type except event stages, and its parent
            // is activated first if it is off.
            if (MyGameInfo.mcd_playInfo.m_nNewStageType != (int)StageType.emStageType_Event)
            {
                if (m_traShellMaskCam.parent.gameObject.activeSelf == false)
                    m_traShellMaskCam.parent.gameObject.SetActive(true);

                m_traShellMaskCam.position = new Vector3(0, 4.23f, 0);
                m_traShellMaskView.localScale = new Vector3(20.26f,2.1f,0);
            }
        }
        else
        {
            if (MyGameInfo.mcd_playInfo.m_nNewStageType != (int)StageType.emStageType_Event)
            {
                if (m_traShellMaskCam.parent.gameObject.activeSelf == false)
                    m_traShellMaskCam.parent.gameObject.SetActive(true);
                m_traShellMaskCam.position = new Vector3(0, 4.40f, 0);
                m_traShellMaskView.localScale = new Vector3(19.2f,2.1f,0);
            }

            // Portrait moves four cameras to y -0.19 with size 6.08 and sets ShellCam separately,
            // at y -0.23 with size 6.427668.
            curretStarPos = P_starPos;
            curretTranScorBar = P_ScorBar;

            traComboBoomButton.position = traPosCBB_P.position;
            traComboBoomButton.localScale = Vector3.one;

            playCam.transform.position   = ActionCam.transform.position = ActionTopCam.transform.position = TutorialCam.transform.position = new Vector3(0, -0.19f, 0);
            playCam.GetComponent<Camera>().orthographicSize = ActionCam.GetComponent<Camera>().orthographicSize = ActionTopCam.GetComponent<Camera>().orthographicSize = TutorialCam.GetComponent<Camera>().orthographicSize = 6.08f;

            ShellCam.transform.position  = new Vector3(0, -0.23f, 0);
            ShellCam.GetComponent<Camera>().orthographicSize = 6.427668f;

            yield return new WaitForEndOfFrame();

            traMinZon.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(traPosMinzon_P.position);
            traMinZon.localScale = P_scaleMiniZoon;

            objTutorialBox.transform.localScale = Vector3.one;

            m_objCMenu_P.SetActive(true);
            if (SingletonNotCreate<CUIButtonExit>.Instance.isOpen)
            {
                SingletonNotCreate<CUIButtonExit>.Instance.m_objBlackBgMenu_L_UITop.SetActive(false);
                SingletonNotCreate<CUIButtonExit>.Instance.m_objBlackBgMenu_P.SetActive(true);
            }
        }

        // From here on both orientations share the same steps.
        SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.ChageDisplay(isLandscapeMode);

        SingletonNotCreate<CGameManager>.Instance.m_scrNewTypeStageHelper.m_scrRail.SetDisplayRotateSetting();

        // MyScreenType has to be set before the table reads below, because it chooses their row.
        if (isLandscapeMode == true)
            MyScreenType = emScreenType.emScreenType_LandEscape;
        else
            MyScreenType = emScreenType.emScreenType_Portrait;

        // Each skin sprite gets its position or scale from the table row of the current
        // orientation. Both fillar sprites share the FillarScale cell, and each left/right pair
        // shares one scale cell.
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Out].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_BgPosition];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Out].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_BgScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.ui2dsprBG[((int)CSkinChangeManager.emBG.emBG_Release)].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_FillarScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.ui2dsprBG[((int)CSkinChangeManager.emBG.emBG_Line_Bg_Fillar)].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_FillarScale];

        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Line_Bg_Left].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Left];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Line_Bg_Right].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LimitLinePosition_Right];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Line_Bg_Left].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LimitLineScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Line_Bg_Right].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LimitLineScale];

        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_Line].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Left];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Line].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_DeadLinePosition_Right];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_Line].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_DeadLineScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Line].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_DeadLineScale];

        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_cover_Up].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftUp];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Cover_Up].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightUp];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_Cover_down].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_LeftDown];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Cover_Down].gameObject.transform.position = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverPosition_RightDown];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_cover_Up].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Cover_Up].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Left_Cover_down].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverScale];
        SingletonNotCreate<CSkinChangeManager>.Instance.sprBG[(int)CSkinChangeManager.emBG.emBG_Right_Cover_Down].gameObject.transform.localScale = vChangeSkinData[(int)MyScreenType, (int)emChangeSkinData.emChangeSkinData_LineCoverScale];

        // Both boss controllers are checked for null because a stage may contain either one or
        // neither.
        if( SingletonNotCreate<CBossController>.Instance != null )
            SingletonNotCreate<CBossController>.Instance.SetBossLayer();

        if( SingletonNotCreate<CmBossController>.Instance != null )
            SingletonNotCreate<CmBossController>.Instance.SetBossLayer();

        Singleton<CBossManager>.Instance.UpdateAnimalData();

        // SetMiniZone places the mini zone again in the same way as the branch above. SetCmBossPos
        // starts its own coroutine, which can finish after this one has ended.
        SetMiniZone();
        SetCmBossPos();

        SingletonNotCreate<CGameCatManager>.Instance.RenewalCharacterTransform();
        SingletonNotCreate<CGameCatManager>.Instance.RenewalCharacterLayer();

        // Moves every block in ListNextBlock under the game manager's mini zone transform whenever
        // ListNewBlockCount() returns 0 or more.
        if (SingletonNotCreate<CGameManager>.Instance.ListNewBlockCount() >= 0)
        {
            foreach (CBlock block in SingletonNotCreate<CGameManager>.Instance.ListNextBlock)
                block.transform.parent = SingletonNotCreate<CGameManager>.Instance.traMiniZone;
        }

        yield return 0;
    }

    /// <summary>
    /// Moves the mini zone to the orientation's UI anchor, converted into main camera space, and
    /// sets the matching scale.
    /// </summary>
    public void SetMiniZone()
    {
        if (isLandscapeMode == true)
        {
            traMinZon.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(traPosMinZon_L.position);
            traMinZon.localScale = L_scaleMiniZoon;
        }
        else
        {
            traMinZon.position = Singleton<MyUtil>.Instance.GetPosUICamToMainCam(traPosMinzon_P.position);
            traMinZon.localScale = P_scaleMiniZoon;
        }
    }

    /// <summary>
    /// Starts CorSetCmBossPos and returns at once.
    /// </summary>
    public void SetCmBossPos()
    {
        StartCoroutine(CorSetCmBossPos());
    }

    /// <summary>
    /// Places the boss and animal markers for the stage's boss type, once the boss object is active
    /// and its controller reports isCreated. Then it updates the HP bar position. A Normal boss
    /// type, or a missing boss object, ends the coroutine early without that update.
    /// </summary>
    private IEnumerator CorSetCmBossPos()
    {
        #region BOSS_LAYER_SET
        if (MyGameInfo.mcd_playInfo.numBossStageType == (int)EmBossType.Normal)
        {
            yield break;
        }
        else if (MyGameInfo.mcd_playInfo.numBossStageType == (int)EmBossType.emButton)
        {
            if (objCmBoss == null)
            {
                yield break;
            }

            // Waits one frame at a time while the object is inactive; if it never becomes active,
            // the coroutine keeps waiting.
            while (!objCmBoss.activeSelf)
            {
                yield return 0;
            }

            while (!SingletonNotCreate<CmBossController>.Instance.isCreated)
            {
                yield return 0;
            }

            // A wider-than-tall screen also selects the landscape position, even when
            // isLandscapeMode is false.
            if (Screen.width > Screen.height || isLandscapeMode == true)
            {
                SingletonNotCreate<CmBossController>.Instance.transform.position = mBossPos_L;
            }
            else
            {   
                SingletonNotCreate<CmBossController>.Instance.transform.position = mBossPos_P;
            }

            // Called in both button boss types after the position is set.
            SingletonNotCreate<CmBossController>.Instance.SetScaleChage();
        }
        else if (MyGameInfo.mcd_playInfo.numBossStageType == (int)EmBossType.emAnimalButton)
        {
            if (objCmBoss == null)
            {
                yield break;
            }

            while (!objCmBoss.activeSelf)
            {
                yield return 0;
            }

            while (!SingletonNotCreate<CmBossController>.Instance.isCreated)
            {
                yield return 0;
            }

            if (Screen.width > Screen.height || isLandscapeMode == true)
            {
                SingletonNotCreate<CmBossController>.Instance.transform.position = mBossPos_L;
            }
            else
            {
                SingletonNotCreate<CmBossController>.Instance.transform.position = mBossPos_P;
            }

            SingletonNotCreate<CmBossController>.Instance.SetScaleChage();
            

            if ( isLandscapeMode == true )
            {
                // objAnimalPos is shown and placed unless numBossIndex equals 40000; in that case
                // it is left as it is.
                if ( MyGameInfo.mcd_playInfo.numBossIndex != 40000 )
                {
                    objAnimalPos.SetActive(true);
                    objAnimalPos.transform.position = AnimalPos_L;
                }
            }
            else
            {
                if ( MyGameInfo.mcd_playInfo.numBossIndex != 40000 )
                {
                    objAnimalPos.SetActive(true);
                    objAnimalPos.transform.position = AnimalPos_P;
                }
            }
        }
        else if (MyGameInfo.mcd_playInfo.numBossStageType == (int)EmBossType.CitoAnimalMission)
        {
            if (objCBoss == null)
            {
                yield break;
            }

            while (!objCBoss.activeSelf)
            {
                yield return 0;
            }

            while (!SingletonNotCreate<CBossController>.Instance.isCreated)
            {
                yield return 0;
            }

            // This boss type chooses the position from isLandscapeMode alone and does not compare
            // the screen size.
            if (isLandscapeMode == true)
            {
                SingletonNotCreate<CBossController>.Instance.transform.position = BossPos_L;

                if ( MyGameInfo.mcd_playInfo.numBossIndex != 40000 )
                {
                    objAnimalPos.SetActive(true);
                    objAnimalPos.transform.position = AnimalPos_L;
                }
            }
            else
            {
                SingletonNotCreate<CBossController>.Instance.transform.position = BossPos_P;

                if ( MyGameInfo.mcd_playInfo.numBossIndex != 40000 )
                {
                    objAnimalPos.SetActive(true);
                    objAnimalPos.transform.position = AnimalPos_P;
                }
            }
        }

        // Boss types not matched above reach this call directly, without waiting.
        Singleton<CBossManager>.Instance.SetHPBarPos();
        yield return new WaitForEndOfFrame();
        #endregion
        yield return 0;
    }


    /// <summary>
    /// Public entry point for ShowScoreBar; call it again after changing isLandscapeMode to apply
    /// the other layout.
    /// </summary>
    public void ShowUI()
    {
       StartCoroutine(ShowScoreBar());
    }

    /// <summary>
    /// With isNone true both sprites are cleared and type is ignored. Otherwise the sprite at index
    /// (int)type is shown, so sprAddScoreNum needs an entry for every type passed.
    /// </summary>
    public void UpdateAddNumEffect(emSpineGameCatAniType type, bool isNone)
    {
        if ( isNone == true )
        {
            UISprAddScoreNum_L.sprite2D = null;
            UISprAddScoreNum_P.sprite2D = null;
        }
        else
        {
            UISprAddScoreNum_L.sprite2D = sprAddScoreNum[(int)type];
            UISprAddScoreNum_P.sprite2D = sprAddScoreNum[(int)type];
        }
    }

    /// <summary>
    /// Length in seconds of each half of the add-score fade.
    /// </summary>
    private float fadeTime = 0.1f;

    public void FadeInOutAddNumEffect()
    {
        StartCoroutine(CorFadeInOutAddNumEffect());
    }

    /// <summary>
    /// Fades the visible add-score sprite to alpha 0 over 0.1 s, waits 0.1 s, then starts the fade
    /// back to alpha 1.
    /// </summary>
    IEnumerator CorFadeInOutAddNumEffect()
    {
        // A call made while another fade holds the lock returns without doing anything.
        if (isLockFade == false)
            isLockFade = true;
        else
            yield break;

        if ( isLandscapeMode == true )
        {
            TweenColor.Begin(UISprAddScoreNum_L.gameObject, fadeTime, new Vector4(1f,1f,1f,0.0f));
            yield return new WaitForSeconds(fadeTime);
            TweenColor.Begin(UISprAddScoreNum_L.gameObject, fadeTime, new Vector4(1f,1f,1f,1f));
        }
        else
        {
            TweenColor.Begin(UISprAddScoreNum_P.gameObject, fadeTime, new Vector4(1f,1f,1f,0.0f));
            yield return new WaitForSeconds(fadeTime);
            TweenColor.Begin(UISprAddScoreNum_P.gameObject, fadeTime, new Vector4(1f,1f,1f,1f));
        }

        // The lock is released as soon as the fade back to 1 has started, not when it ends, so a
        // new fade can start while that tween is still running.
        isLockFade = false;
    }

    /// <summary>
    /// The end-of-stage UI object for each orientation.
    /// </summary>
    public GameObject L_UILastAction;
    public GameObject P_UILastAction;

    /// <summary>
    /// Clears the add-score sprite and shows the end-of-stage UI in both orientations.
    /// </summary>
    public void ShowUILastAction()
    {
        UpdateAddNumEffect(emSpineGameCatAniType.emSpineGameCatAniType_Help, true);
        L_UILastAction.SetActive(true);
        P_UILastAction.SetActive(true);
    }

    public void ShowSheave()
    {
        SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Shows the skin's left and right lines before hiding the sheave; CorDestory calls this as its
    /// last step.
    /// </summary>
    public void HiddenSheave()
    {
        SingletonNotCreate<CSkinChangeManager>.Instance.ShowLeftRightLine();
        SingletonNotCreate<CGameManager>.Instance.m_scrSheaveController.gameObject.SetActive(false);
    }

    #region EFFECT_APEARS
        /// <summary>
        /// The copy of m_objGetStar made in Init_SkeltonData.
        /// </summary>
        public GameObject m_objStars;
    #endregion

    /// <summary>
    /// Clears both star references when this component is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        m_objGetStar = null;
        m_objStars = null;
    }
}
