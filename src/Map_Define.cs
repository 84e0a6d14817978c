/// <summary>
/// Gathers the game's shared definitions in one class: numeric limits and screen layout positions
/// as constants, object-name prefixes and resource paths as strings, text and UI colors as static
/// readonly values, a bundle name-and-version struct, and many enums. Its static methods are
/// lookups that keep no state. Two switch between purchase item enum values and integer codes. Two
/// turn a map or story index into a resource path inside a numbered bundle folder, and return an
/// empty string for indices they don't list. Most enums end in a _SIZE member, and several give one
/// value two or more names.
/// </summary>
public class Map_Define
{
    // ------------------ [2017/6/27] 게임 내 사용 define 선언부 ------------------ //
    public const int COSTUME_TUTORIALINDEX                                  = 5;                // 캣종 아이템 튜토리얼 발동 되는 스테이지 인덱스
    public const int MAX_SHOWMAPBUTTON                                      = 65;               // 보이는 맵 버튼의 갯수
    public const int MAX_STAGELINENUMBER                                    = 135;              // 스테이지 라인의 총 개수
    public const int MAX_OFFLINESTAGE                                       = 165;              // 오프라인 스테이지 총 개수
    public const int MAX_HEART                                              = 5;                // 하트 최대치
    /// <summary>
    /// Cases 1 through 24 in Get_MapResourcePath cover exactly this many maps, so index 0 or any
    /// index past this count gets an empty path there.
    /// </summary>
    public const int MAX_MAPCOUNT                                           = 24;               // 맵 총 개수
    public const int MAX_STAGECOUNT                                         = 90;               // 스테이지 총 개수
    public const int MAX_HEARTREGENTIME                                     = 1800;             // 하트의 리젠 시간
    public const float CHANGE_TIME                                          = 0.05f;            // 하이라이트 점멸 시간
    /// <summary>
    /// The portrait pair and the landscape pair (Default_Witdh2, Default_Height2) hold the same two
    /// sizes swapped, 720 by 1280 against 1280 by 720, so one orientation's width is the other's
    /// height.
    /// </summary>
    public const float Default_Witdh                                        = 720.0f;           // 세로모드 기본사이즈 길이
    public const float Default_Height                                       = 1280.0f;          // 세로모드 기본사이즈 높이
    public const float Default_Witdh2                                       = 1280.0f;          // 가로모드 기본사이즈 길이
    public const float Default_Height2                                      = 720.0f;           // 가로모드 기본사이즈 높이
    public const float Default_WebHeight                                    = 800.0f;           // 캣겟편지 기본 사이즈 높이
    public const float Default_CameraSize                                   = 1.0f;             // 기본 카메라 사이즈
    public const float MAX_MapXSize                                         = 1650f;            // 맵의 가로 길이
    public const float MAX_TIMEOUT                                          = 8.0f;             // 타임아웃 체크 시간

    // Popup Rank 데이터                                 
    public const int PopupRank_LargeCenterX                                 = 560;              // 세로모드 상위 랭커 User Name 기본 위치
    public const int PopupRank_LargeSideX                                   = 50;               // 세로모드 상위 랭커 User Name 오프셋
    public const int PopupRank_InCenterX                                    = 557;              // 세로모드 랭커 Image 최 중앙 위치
    public const int PopupRank_InSideX                                      = 36;               // 세로모드 랭커 Image 오프셋
    /// <summary>
    /// Both orientations keep the same 244 gap between the upper and lower rows (1032 - 788 in
    /// portrait, 712 - 468 in landscape), and each landscape row value is 320 less than its
    /// portrait one (1032 - 712, 788 - 468).
    /// </summary>
    public const int PopupRank_SeroLargeY                                   = 1032;             // 세로모드 상위 랭커 Y 계산 값
    public const int PopupRank_SeroInY                                      = 788;              // 세로모드 하위 랭커 Y 계산 값
    public const int PopupRank_GaroLargeY                                   = 712;              // 가로모드 상위 랭커 Y 계산 값
    public const int PopupRank_GaroInY                                      = 468;              // 가로모드 하위 랭커 Y 계산 값

    // Popup Invite                                   
    public const int PopupInvite_SeroCenterY                                = 700;              // 세로모드 기본 위치 Y 값
    public const int PopupInvite_SeroUpY                                    = 160;              // 세로모드 오프셋 Up Y 값
    public const int PopupInvite_SeroDownY                                  = 190;              // 세로모드 오프셋 Down Y 값
    public const int PopupInvite_SeroCenterX                                = 643;              // 세로모드 기본 위치 X 값
    public const int PopupInvite_SeroUpX                                    = 644;              // 세로모드 오프셋 Up X 값
    public const int PopupInvite_SeroDownX                                  = 644;              // 세로모드 오프셋 Down X 값
    /// <summary>
    /// The landscape entries repeat every portrait value except the center Y, which is 340 here
    /// against 700, a difference of 360; the up and down offsets (160, 190) and the X values (643,
    /// 644) are the same in both orientations.
    /// </summary>
    public const int PopupInvite_GaroCenterY                                = 340;              // 가로모드 기본 위치 Y 값
    public const int PopupInvite_GaroUpY                                    = 160;              // 가로모드 오프셋 Up Y 값
    public const int PopupInvite_GaroDownY                                  = 190;              // 가로모드 오프셋 Down Y 값
    public const int PopupInvite_GaroCenterX                                = 643;              // 가로모드 기본 위치 X 값
    public const int PopupInvite_GaroUpX                                    = 644;              // 가로모드 오프셋 Up X 값
    public const int PopupInvite_GaroDownX                                  = 644;              // 가로모드 오프셋 Down X 값

    // ------------------ [2017/7/17] String 선언부 ------------------ //

    // MapScene
    public const string Str_NameStageButton                                 = "b_stage_";                           // Stage 버튼 이름
    /// <summary>
    /// Like Str_NameStageButton, these prefixes end in an underscore, the same shape the path
    /// helpers below use when they append a number directly after "map_" or "StoryImage_".
    /// </summary>
    public const string Str_NameBgStageButton                               = "bg_stage_";                          // Stage Button 밑 View 이름
    public const string Str_NameStageCrown                                  = "i_crown_";                           // Stage Button 월계관
    public const string Str_NameStageStar                                   = "i_star_";                            // Stage 미션시 별
    public const string Str_NameStageReadyStar                              = "s_mission_star_";                    // Stage To Do Scene 별
    public const string Str_NameStageOpenLine                               = "s_stage_open_";                      // Stage 켜진 벽돌
    public const string Str_NameStageCloseLine                              = "s_stage_close_";                     // Stage 꺼진 벽돌
    public const string Str_NameItem                                        = "i_game_item_";                       // 게임 시작전 On Off 되는 부스터 아이템
    public const string Str_MapResourcePath                                 = "Images/MapScene/map_";               // Map Resource Path
    /// <summary>
    /// Get_MapResourcePath builds its paths from the same "ImagesMove/MapScene/Theme/" root but
    /// puts a Bundle_Theme_N folder before "map_", which this constant leaves out, so the two give
    /// different paths for one index.
    /// </summary>
    public const string Str_MapResourceMovePath                             = "ImagesMove/MapScene/Theme/map_";     // Map Resource Path
    public const string ADJUST_APPTOKEN                                     = "YOUR_ADJUST_APP_TOKEN";          // Adjust 앱 정보 Token
    public const string ADJUST_ADDFRIEND                                    = "YOUR_ADJUST_ADDFRIEND_EVENT";    // Adjust 친구 초대 Event Token
    public const string ADJUST_CDNPATCH                                     = "YOUR_ADJUST_CDNPATCH_EVENT";     // Adjust CDN Event Token
    public const string ADJUST_FBCONNECT                                    = "YOUR_ADJUST_FBCONNECT_EVENT";    // Adjust FaceBook 연동 Event Token
    public const string ADJUST_GAMESTART                                    = "YOUR_ADJUST_GAMESTART_EVENT";    // Adjust 게임 시작 Event Token
    public const string ADJUST_TUTORIAL                                     = "YOUR_ADJUST_TUTORIAL_EVENT";     // Adjust 튜토리얼 완료 Event Token

    // utility
    public const string PICTURE_FRAME_ME                                    = "frame_1";                // Profile 나
    public const string PICTURE_FRAME_FRIEND                                = "frame_2";                // Profile 친구

    // World Rank
    public const string TAB_ACTIVE                                          = "b_rank_me_on";           // Rank Tab Active
    public const string TAB_INACTIVE                                        = "b_rank_me_off";          // Rank Tab Inactive

    // ChapterListScene
    public const string TOGGLE_BUTTON_ACTIVE                                = "bar_on";                 // Chapter List 스테이지 미션 On
    public const string TOGGLE_BUTTON_INACTIVE                              = "bar_set_off";            // Chapter List 스테이지 미션 Off

    // ------------------ [2017/6/24] 게임 내 사용 color 선언부 ------------------ //

    public static readonly UnityEngine.Color32 DEV_COLOR_UI_GRAY            = new UnityEngine.Color32(128, 128, 128, 255);      // 전체 밝기
    /// <summary>
    /// Every color here has alpha 255, so all are opaque, and only two gray levels appear. TAB_ON
    /// holds the darker 128, like DEV_COLOR_UI_GRAY and BTN_OFF. TAB_OFF holds the lighter 192,
    /// like BTN_ON, so the tab pair runs the opposite way to the button pair.
    /// </summary>
    public static readonly UnityEngine.Color32 DEV_COLOR_BTN_ON             = new UnityEngine.Color32(192, 192, 192, 255);      // 버튼 밝기
    public static readonly UnityEngine.Color32 DEV_COLOR_BTN_OFF            = new UnityEngine.Color32(128, 128, 128, 255);      // 버튼 리소스 어두움
    public static readonly UnityEngine.Color32 DEV_COLOR_TAB_ON             = new UnityEngine.Color32(128, 128, 128, 255);      // 탭 리소스 밝음
    public static readonly UnityEngine.Color32 DEV_COLOR_TAB_OFF            = new UnityEngine.Color32(192, 192, 192, 255);      // 탭 리소스 어두움
    public static readonly UnityEngine.Color32 DEV_COLOR_HEART_PINK         = new UnityEngine.Color32(255, 105, 158, 255);      // 분홍분홍 하트의 용도

    // 스킨 텍스트 color 선언부 (메인색상, 외곽선, 그림자)
    public static readonly TMPro.VertexGradient COLOR_TAB_ON                = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 0, 255), new UnityEngine.Color32(255, 255, 0, 255), new UnityEngine.Color32(255, 177, 25, 255), new UnityEngine.Color32(255, 177, 25, 255));
    /// <summary>
    /// TMPro.VertexGradient takes top-left, top-right, bottom-left and bottom-right colors in that
    /// order. Every gradient in this block gives both top corners one color and both bottom corners
    /// another, so the text shades only from top to bottom.
    /// </summary>
    public static readonly TMPro.VertexGradient COLOR_TAB_OFF               = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(238, 238, 238, 255), new UnityEngine.Color32(238, 238, 238, 255));
    /// <summary>
    /// The tab outline and shadow colors are the same values as the COLOR_TOGGLE outline and shadow
    /// colors below, ON with ON and OFF with OFF.
    /// </summary>
    public static readonly UnityEngine.Color32 COLOR_TAB_ON_OUTLINE         = new UnityEngine.Color32(149, 63, 13, 255);
    public static readonly UnityEngine.Color32 COLOR_TAB_ON_SHADOW          = new UnityEngine.Color32(199, 27, 29, 255);
    public static readonly UnityEngine.Color32 COLOR_TAB_OFF_OUTLINE        = new UnityEngine.Color32(169, 79, 30, 255);
    public static readonly UnityEngine.Color32 COLOR_TAB_OFF_SHADOW         = new UnityEngine.Color32(201, 148, 73, 255);

    /// <summary>
    /// All four corners share one color, so this label fill is flat rather than a gradient.
    /// </summary>
    public static readonly TMPro.VertexGradient COLORBLUE_BTN_LABEL_ENABLE  = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255));
    public static readonly UnityEngine.Color32 COLORBLUE_BTN_LABEL_ENABLE_OUTLINE = new UnityEngine.Color32(0, 85, 145, 255);
    public static readonly UnityEngine.Color32 COLORBLUE_BTN_LABEL_ENABLE_SHADOW  = new UnityEngine.Color32(0, 101, 149, 255);

    /// <summary>
    /// The same four corner colors as COLOR_TAB_OFF and COLOR_TOGGLE_OFF; the outline and shadow
    /// values below are what set this style apart.
    /// </summary>
    public static readonly TMPro.VertexGradient COLOR_BTN_LABEL_ENABLE      = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(238, 238, 238, 255), new UnityEngine.Color32(238, 238, 238, 255));
    public static readonly UnityEngine.Color32 COLOR_BTN_LABEL_ENABLE_OUTLINE = new UnityEngine.Color32(131, 10, 0, 255);
    public static readonly UnityEngine.Color32 COLOR_BTN_LABEL_ENABLE_SHADOW = new UnityEngine.Color32(188, 56, 46, 255);
    
    public static readonly TMPro.VertexGradient COLOR_BTN_LABEL_DISABLE     = new TMPro.VertexGradient(new UnityEngine.Color32(239, 232, 216, 255), new UnityEngine.Color32(239, 232, 216, 255), new UnityEngine.Color32(239, 232, 216, 255), new UnityEngine.Color32(239, 232, 216, 255));
    public static readonly UnityEngine.Color32 COLOR_BTN_LABEL_DISABLE_OUTLINE = new UnityEngine.Color32(142, 112, 59, 255);
    /// <summary>
    /// Outline and shadow are one color for the disabled label, so the two layers cannot be told
    /// apart by color.
    /// </summary>
    public static readonly UnityEngine.Color32 COLOR_BTN_LABEL_DISABLE_SHADOW = new UnityEngine.Color32(142, 112, 59, 255);

    /// <summary>
    /// COLOR_TOGGLE_ON and COLOR_TOGGLE_OFF repeat COLOR_TAB_ON and COLOR_TAB_OFF value for value,
    /// and the four toggle outline and shadow colors repeat the tab ones. Editing a tab style
    /// therefore leaves toggles as they were unless both are changed.
    /// </summary>
    public static readonly TMPro.VertexGradient COLOR_TOGGLE_ON             = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 0, 255), new UnityEngine.Color32(255, 255, 0, 255), new UnityEngine.Color32(255, 177, 25, 255), new UnityEngine.Color32(255, 177, 25, 255));
    public static readonly TMPro.VertexGradient COLOR_TOGGLE_OFF            = new TMPro.VertexGradient(new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(255, 255, 255, 255), new UnityEngine.Color32(238, 238, 238, 255), new UnityEngine.Color32(238, 238, 238, 255));
    public static readonly UnityEngine.Color32 COLOR_TOGGLE_ON_OUTLINE = new UnityEngine.Color32(149, 63, 13, 255);
    public static readonly UnityEngine.Color32 COLOR_TOGGLE_ON_SHADOW  = new UnityEngine.Color32(199, 27, 29, 255);
    public static readonly UnityEngine.Color32 COLOR_TOGGLE_OFF_OUTLINE = new UnityEngine.Color32(169, 79, 30, 255);
    public static readonly UnityEngine.Color32 COLOR_TOGGLE_OFF_SHADOW = new UnityEngine.Color32(201, 148, 73, 255);    

    // ------------------ [2017/6/27] Bundle Load 를 위한 구조체 ------------------ // 
    public struct stBundleInfo
    {
        /// <summary>
        /// As a struct this is a value type: assigning or passing an stBundleInfo copies both
        /// fields, so changing a copy's version leaves the original untouched.
        /// </summary>
        public string bundleName;
        public int version;
        
        public stBundleInfo(string _bundleName, int _version)
        {
            this.bundleName = _bundleName;
            this.version = _version;
        }
    }

    // ------------------ [2017/11/21] Item 종류 ------------------ //
    public static int SwitchItemTypeIndexByBuyItemType(emBuyItemType mType, emBuyItemPopupType mPopupType)
    {
        // Starts at 0, which is what a type with no case returns, emBuyItemType_SIZE for instance.
        int                   nInfoItemCodeIndex = 0;
        // For ButterFly, Hammer and Brush the result equals the enum's own value (1, 2, 3). Block
        // also gives 1, so Block and ButterFly cannot be told apart from the result. The infinity
        // items jump to 161 and 162; InfinityButterFly, for example, gives 162.
        switch (mType)
        {
            case emBuyItemType.emBuyItemType_Brush:
                nInfoItemCodeIndex = 3;
                break;

            case emBuyItemType.emBuyItemType_Hammer:
                nInfoItemCodeIndex = 2;
                break;

            case emBuyItemType.emBuyItemType_ButterFly:
                nInfoItemCodeIndex = 1;
                break;

            case emBuyItemType.emBuyItemType_Block:
                // mPopupType is read only here, and both branches assign 1, so Block yields 1
                // whatever popup type is passed.
                if (mPopupType == emBuyItemPopupType.emBuyItemPopupType_Continue)
                {
                    nInfoItemCodeIndex = 1;
                }
                else
                {
                    nInfoItemCodeIndex = 1;
                }
                break;

            case emBuyItemType.emBuyItemType_InfinityButterFly:
                nInfoItemCodeIndex = 162;
                break;

            case emBuyItemType.emBuyItemType_Infinity1Ton:
                nInfoItemCodeIndex = 161;
                break;
        }

        return                  nInfoItemCodeIndex;
    }

    public static emBuyItemType SwitchBuyItemTypeByItemCodeIndex(int nItemCodeIndex)
    {
        // Block is the fallback, so any code not in the switch, 0 included, comes back as Block.
        emBuyItemType           type = emBuyItemType.emBuyItemType_Block;
        // Codes here are 101 and 151 to 153, a numbering unlike the 1 to 3 and 161 to 162 that
        // SwitchItemTypeIndexByBuyItemType returns. Feeding that method's result back in, say 2
        // for Hammer, reaches no case and gives Block. Neither infinity type is ever returned.
        switch (nItemCodeIndex)
        {
            case 101:
                type = emBuyItemType.emBuyItemType_Block;
                break;

            case 151:
                type = emBuyItemType.emBuyItemType_ButterFly;
                break;

            case 152:
                type = emBuyItemType.emBuyItemType_Hammer;
                break;

            case 153:
                type = emBuyItemType.emBuyItemType_Brush;
                break;
        }

        return                  type;
    }

    // ------------------ [2017/12/21] Map Resource Path ------------------ //
    public static string Get_MapResourcePath(int nMapIndex)
    {
        // Stays empty for any index outside 1 to 24, 0 and negatives included.
        string                  strPath = string.Empty;

        // Maps fall into six theme bundles of uneven size: 1-3, 4-6, 7-10, 11-13, 14-17 and 18-24.
        // The index is appended with no padding, so 9 becomes
        // "ImagesMove/MapScene/Theme/Bundle_Theme_3/map_9".
        switch (nMapIndex)
        {
            case 1:
            case 2:
            case 3:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_1/map_" + nMapIndex;
                break;

            case 4:
            case 5:
            case 6:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_2/map_" + nMapIndex;
                break;

            case 7:
            case 8:
            case 9:
            case 10:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_3/map_" + nMapIndex;
                break;

            case 11:
            case 12:
            case 13:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_4/map_" + nMapIndex;
                break;

            case 14:
            case 15:
            case 16:
            case 17:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_5/map_" + nMapIndex;
                break;

            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
                strPath             = "ImagesMove/MapScene/Theme/Bundle_Theme_6/map_" + nMapIndex;
                break;
        }

        return                  strPath;
    }

    // [2018/03/06] 캣겟편지 이미지
    public static string Get_StoryResourcePath(int nStoryIndex)
    {
        // Stays empty unless the index has a case. 2, 5 and 8 fall between the groups, and so do
        // anything below 0 and anything above 11.
        string                  strPath = string.Empty;

        // Indices group into bundles: 0-1 in Bundle_Story_1, 3-4 in Bundle_Story_2, 6-7 in
        // Bundle_Story_3 and 9-11 in Bundle_Story_4. For example, 4 gives
        // "ImagesMove/MapScene/StoryBook/Bundle_Story_2/StoryImage_4".
        switch (nStoryIndex)
        {
            case 0:
            case 1:
                strPath = "ImagesMove/MapScene/StoryBook/Bundle_Story_1/StoryImage_" + nStoryIndex;
                break;

            case 3:
            case 4:
                strPath = "ImagesMove/MapScene/StoryBook/Bundle_Story_2/StoryImage_" + nStoryIndex;
                break;

            case 6:
            case 7:
                strPath = "ImagesMove/MapScene/StoryBook/Bundle_Story_3/StoryImage_" + nStoryIndex;
                break;

            case 9:
            case 10:
            case 11:
                strPath = "ImagesMove/MapScene/StoryBook/Bundle_Story_4/StoryImage_" + nStoryIndex;
                break;
        }

        return strPath;
    }

    // ------------------ [2018/02/02] define속 enum들을 모아둠 ------------------ //
    public enum emAlertPopupType
    {
        /// <summary>
        /// DataSyncSucess and MultiGoogle are extra names for 0, and a member with no value
        /// continues from the one before it. DataSyncFailed is therefore 1, the rest count up to
        /// Retry at 14, and SIZE at 15 equals the number of distinct values.
        /// </summary>
        emAlertPopupType_DataSync = 0,
        emAlertPopupType_DataSyncSucess = emAlertPopupType_DataSync,
        emAlertPopupType_MultiGoogle = emAlertPopupType_DataSync,
        emAlertPopupType_DataSyncFailed,
        emAlertPopupType_ServerConnectFailed,
        emAlertPopupType_ServerPossible,
        emAlertPopupType_PrevData,
        emAlertPopupType_FailConnectFaceBook,
        emAlertPopupType_DeleteServer,
        emAlertPopupType_DeleteDevice,
        emAlertPopupType_DeletePrevServer,
        emAlertPopupType_DeletePrevDevice,
        emAlertPopupType_MultiDevice,
        emAlertPopupType_DeleteMultiDeviceServer,
        emAlertPopupType_DeleteMultiDeviceDevice,
        emAlertPopupType_DataError,
        emAlertPopupType_Retry,
        emAlertPopupType_SIZE,
    }

    public enum emBossAniType
    {
        emBossAniType_Lose = 0,
        emBossAniType_Win,
        emBossAniType_Idle,
        emBossAniType_SIZE,
    }

    public enum emBossDifficult
    {
        /// <summary>
        /// Values rise from Hard at 0 to Easy at 2.
        /// </summary>
        emBossDifficult_Hard = 0,
        emBossDifficult_Middle,
        emBossDifficult_Easy,
        emBossDifficult_SIZE,
    }

    public enum emBuyItemPopupType
    {
        emBuyItemPopupType_StageReady = 0,
        emBuyItemPopupType_GameIn,
        emBuyItemPopupType_Continue,
        emBuyItemPopupType_SIZE,
    }

    public enum emBuyItemPopupType2
    {
        emBuyItemPopupType2_Normal = 0,
        emBuyItemPopupType2_PurchasedInduction,
        emBuyItemPopupType2_SIZE,
    }

    public enum emBuyItemType
    {
        /// <summary>
        /// The first four are pinned to 0-3; Infinity1Ton follows as 4, InfinityButterFly as 5 and
        /// SIZE as 6. SwitchItemTypeIndexByBuyItemType returns these same numbers for ButterFly,
        /// Hammer and Brush, but not for Block or the infinity items.
        /// </summary>
        emBuyItemType_Block = 0,
        emBuyItemType_ButterFly = 1,
        emBuyItemType_Hammer = 2,
        emBuyItemType_Brush = 3,
        emBuyItemType_Infinity1Ton,
        emBuyItemType_InfinityButterFly,
        emBuyItemType_SIZE,
    }

    public enum emEpisodeTextData
    {
        /// <summary>
        /// Each episode takes two consecutive values, Open then Complete, so episode n opens at 2(n
        /// - 1) and completes at 2n - 1. Episode 3 completes at 5, and SIZE is 12.
        /// </summary>
        emEpisodeTextData_Episode1Open = 0,
        emEpisodeTextData_Episode1Complete,
        emEpisodeTextData_Episode2Open,
        emEpisodeTextData_Episode2Complete,
        emEpisodeTextData_Episode3Open,
        emEpisodeTextData_Episode3Complete,
        emEpisodeTextData_Episode4Open,
        emEpisodeTextData_Episode4Complete,
        emEpisodeTextData_Episode5Open,
        emEpisodeTextData_Episode5Complete,
        emEpisodeTextData_Episode6Open,
        emEpisodeTextData_Episode6Complete,
        emEpisodeTextData_SIZE,
    }

    public enum emExitMode
    {
        /// <summary>
        /// GameMode is another name for GameExit's 0, so AppExit is 1 and SIZE is 2. A switch
        /// cannot list GameExit and GameMode as separate cases, because two case labels with one
        /// value do not compile.
        /// </summary>
        emExitMode_GameExit = 0,
        emExitMode_GameMode = emExitMode_GameExit,
        emExitMode_AppExit,
        emExitMode_SIZE,
    }

    public enum emItemCoolTimeType
    {
        /// <summary>
        /// Each tool name (ESprayTool, EHammerTool, EFreezTool) names the same value as the
        /// cool-time member just above it, so the values stay 0, 1 and 2. Disjoint is 3 and has no
        /// second name, and SIZE is 4.
        /// </summary>
        emItemCoolTimeType_Spray = 0,
        ESprayTool = emItemCoolTimeType_Spray,
        emItemCoolTimeType_Hammer,
        EHammerTool = emItemCoolTimeType_Hammer,
        emItemCoolTimeType_Hold,
        EFreezTool = emItemCoolTimeType_Hold,
        emItemCoolTimeType_Disjoint,
        emItemCoolTimeType_SIZE,
    }

    public enum emMessagePopupType
    {
        /// <summary>
        /// Members take consecutive values from 0 in listing order, so inserting one mid-list
        /// renumbers every member after it.
        /// </summary>
        emMessagePopupType_ConnectFail = 0,
        emMessagePopupType_ConnectFailCostume,
        emMessagePopupType_CDNError,
        emMessagePopupType_GameNormalUpdate,
        emMessagePopupType_GameCompulsionUpdate,
        emMessagePopupType_DontBuyItem,
        emMessagePopupType_InviteFriend,
        emMessagePopupType_DifferentDevice,
        emMessagePopupType_TimeOver,
        emMessagePopupType_Noitce,
        emMessagePopupType_ShopConnectFail,
        emMessagePopupType_CDNErrorPass,
        emMessagePopupType_SecurityError,
        emMessagePopupType_SecurityErrorNull,
        emMessagePopupType_CDNErrorOffline,
        emMessagePopupType_GameUpdateOffline,
        emMessagePopupType_CostumeNewGoods,
        emMessagePopupType_CostumeFullSlot,
        emMessagePopupType_CostumeDontSell,
        emMessagePopupType_ConnectFailUseItem,
        emMessagePopupType_NotContinueFB,
        emMessagePopupType_UpdateStage,
        emMessagePopupType_LogOut,
        emMessagePopupType_KakaoAccountDisConnect,
        emMessagePopupType_KakaoBackAccountDisConnect,
        emMessagePopupType_GuestMode,
        emMessagePopupType_SIZE = 22,
    }

    public enum emMessageTab
    {
        emMessageTab_Request = 0,
        // The three names below are other names the code uses for the first tab; that they share its value is a guess.
        emMessageTab_IronMan3 = emMessageTab_Request,
        emAskTab = emMessageTab_Request,
        emMessageTab_Message = emMessageTab_Request,
        /// <summary>
        /// Gift follows the last 0 name, so it is 1; Present names the same value, and SIZE is 2.
        /// </summary>
        emMessageTab_Gift,
        emMessageTab_Present = emMessageTab_Gift,
        emMessageTab_SIZE,
    }

    public enum emMessageType
    {
        /// <summary>
        /// Each value is set by hand and the list has gaps: RequestHeart and RequestTicket are
        /// Heart and Ticket plus 10 (3 + 10 = 13, 5 + 10 = 15). No member is 0, so a
        /// default-initialised emMessageType matches no name.
        /// </summary>
        emMessageType_Ruby = 1,
        emMessageType_Gold = 2,
        emMessageType_Heart = 3,
        emMessageType_Item = 4,
        emMessageType_Ticket = 5,
        emMessageType_RequestHeart = 13,
        emMessageType_RequestTicket = 15,
    }

    public enum emPopupFriendType
    {
        // 차례대로 나열
        emPopupFriendType_InviteFriend = 0,
        emPopupFriendType_Friend = emPopupFriendType_InviteFriend,
        /// <summary>
        /// Friend shares InviteFriend's 0, so AskFriend is 1 and the count runs up to BoastEpisode
        /// at 8.
        /// </summary>
        emPopupFriendType_AskFriend,
        emPopupFriendType_MessageBox,
        emPopupFriendType_SendLives,
        emPopupFriendType_RequestLives,
        emPopupFriendType_FeedFriend,
        emPopupFriendType_BoastScore,
        emPopupFriendType_BoastLevel,
        emPopupFriendType_BoastEpisode,
        emPopupFriendType_SIZE = 8,
    }

    public enum emPopupNewEpisodeType
    {
        emPopupNewEpisodeType_Open = 0,
        /// <summary>
        /// New names Open's value of 0, so Complete is 1.
        /// </summary>
        emPopupNewEpisodeType_New = emPopupNewEpisodeType_Open,
        emPopupNewEpisodeType_Complete,
        emPopupNewEpisodeType_SIZE,
    }

    public enum emResultFailType
    {
        emResultFailType_GameExit = 0,
        emResultFailType_Normal,
        emResultFailType_Mission,
        emResultFailType_InGameRetry,
        emResultFailType_SIZE,
    }

    public enum emResultPopupType
    {
        /// <summary>
        /// Lose at 0 and Win at 1 follow the same order as Lose and Win in emBossAniType.
        /// </summary>
        emResultPopupType_Lose = 0,
        emResultPopupType_Win,
        emResultPopupType_SIZE,
    }

    public enum emSettingInMenu
    {
        emSettingInMenu_Language = 0,
        /// <summary>
        /// Default names the same value as Language, 0, so CustomerCenter is 1.
        /// </summary>
        emSettingInMenu_Default = emSettingInMenu_Language,
        emSettingInMenu_CustomerCenter,
        emSettingInMenu_SIZE,
    }
    public enum emShopItem
    {
        emShopItem_Ruby = 0,
        emShopItem_Gold,
        emShopItem_Heart,
        emShopItem_HeartTime,
        emShopItem_Event,
        emShopItem_SIZE = 4
    }

    public enum emSpineGameCatAniType
    {
        /// <summary>
        /// Members run from 0 to 20 in listing order, from Good first to Lose last.
        /// </summary>
        emSpineGameCatAniType_Good = 0,
        emSpineGameCatAniType_Nice,
        emSpineGameCatAniType_Great,
        emSpineGameCatAniType_Excellent,
        emSpineGameCatAniType_Brilliant,
        emSpineGameCatAniType_Only5,
        emSpineGameCatAniType_Only10,
        emSpineGameCatAniType_Start,
        emSpineGameCatAniType_Help,
        emSpineGameCatAniType_Idle,
        emSpineGameCatAniType_Idle1,
        emSpineGameCatAniType_Idle2,
        emSpineGameCatAniType_Idle3,
        emSpineGameCatAniType_Idle4,
        emSpineGameCatAniType_Cheer,
        emSpineGameCatAniType_Anxiety,
        emSpineGameCatAniType_Magic,
        emSpineGameCatAniType_ReadyGo,
        emSpineGameCatAniType_Win1,
        emSpineGameCatAniType_Win2,
        emSpineGameCatAniType_Lose,
        emSpineGameCatAniType_SIZE = 15,
    }


    // map_character ani type
    public enum emSpineMapAnimalAniType
    {
        emSpineMapAnimalAniType_IDLE = 0, // Idle
        emSpineMapAnimalAniType_EVENT,    // Event
        emSpineMapAnimalAniType_EPISODE,  // Star point
        emSpineMapAnimalAniType_WIN,      // Player 승리
        emSpineMapAnimalAniType_LOSE,     // Player 패배
        emSpineMapAnimalAniType_MAP1,     // 맵 지점 알림
        emSpineMapAnimalAniType_MAP2,     // 맵 다음 지점 알림
        emSpineMapAnimalAniType_SIZE,
    }

    // map_character skin type
    public enum emSpineMapAnimalType
    {
        /// <summary>
        /// The fourteen upper-case members take 0 to 13 and Cabin takes 14, so SIZE, at 15, counts
        /// every member before it.
        /// </summary>
        emSpineMapAnimalType_BAT = 0,
        emSpineMapAnimalType_BLUEBIRD,
        emSpineMapAnimalType_CAMEL,
        emSpineMapAnimalType_DOLPHIN,
        emSpineMapAnimalType_ELEPHANT,
        emSpineMapAnimalType_FOX,
        emSpineMapAnimalType_GOOSE,
        emSpineMapAnimalType_MONKEY,
        emSpineMapAnimalType_MUSHROOM,
        emSpineMapAnimalType_PIG,
        emSpineMapAnimalType_RABBIT,
        emSpineMapAnimalType_SNAKE,
        emSpineMapAnimalType_UNICORN,
        emSpineMapAnimalType_ZEBRA,
        emSpineMapAnimalType_Cabin,
        emSpineMapAnimalType_SIZE,
    }

    public enum emSpineType
    {
        /// <summary>
        /// Values are grouped by tens: 0-2 for loading and results, 10-17 for title characters,
        /// 20-23 for map objects and 30 for the game cat.
        /// </summary>
        emSpineType_Loading = 0,
        emSpineType_ResultSuccess,
        emSpineType_ResultFalied,

        emSpineType_TitleBluebird = 10,
        emSpineType_TitleElephant,
        emSpineType_TitleFox,
        emSpineType_TitleBear,
        emSpineType_TitlePenguin,
        emSpineType_TitlePig,
        emSpineType_TitleRabbit,
        emSpineType_TitleUnicorn,

        emSpineType_MapCharacter = 20,
        /// <summary>
        /// MapBoss follows MapCharacter as 21. MapBoss_2 is pinned to 23 and MapEffectObject to 22,
        /// so listing order differs from numeric order.
        /// </summary>
        emSpineType_MapBoss,
        emSpineType_MapBoss_2 = 23,
        emSpineType_MapEffectObject = 22,

        emSpineType_GameCat = 30,
        emSpineType_SIZE = 15,
    }

    public enum emStageMode
    {
        /// <summary>
        /// Off sits at -1, below Block's 0, and the other modes run in order from Block at 0 to
        /// Tutorial at 5.
        /// </summary>
        emStageMode_Off = -1,
        emStageMode_Block = 0,
        emStageMode_Fruit,
        emStageMode_Star,
        emStageMode_Ice,
        emStageMode_Ghost,
        emStageMode_Tutorial,
        emStageMode_SIZE = 7,
    }

    public enum emStageRank
    {
        /// <summary>
        /// None is 0, the value a new emStageRank field starts with. Gold, Silver and Bronze follow
        /// as 1, 2 and 3, so the value rises from Gold to Bronze.
        /// </summary>
        emStageRank_None = 0,
        emStageRank_Gold,
        emStageRank_Silver,
        emStageRank_Bronze,
        emStageRank_SIZE,
    }

    public enum emTextPopupType
    {
        /// <summary>
        /// Values follow listing order, from BuyFinish at 0 to PaymentError at 23.
        /// </summary>
        emTextPopupType_BuyFinish = 0,
        emTextPopupType_DontBuyItem,
        emTextPopupType_NoGold,
        emTextPopupType_NoRuby,
        emTextPopupType_NoHeart,
        emTextPopupType_FullHeart,
        emTextPopupType_GetRuby,
        emTextPopupType_CancelBuyRuby,
        emTextPopupType_DontGoStage,
        emTextPopupType_NotAvailableItem,
        emTextPopupType_FinishSendMessage,
        emTextPopupType_FacebookNetworkTimeOut,
        emTextPopupType_DontLoginGameCenter,
        emTextPopupType_AlreadyFacebookPaid,
        emTextPopupType_NoGiftHeart,
        emTextPopupType_CostumeUnlock,
        emTextPopupType_EventSuccess,
        emTextPopupType_EventRewardToMail,
        emTextPopupType_UpdateStage,
        emTextPopupType_AlreadyInviteFriend,
        emTextPopupType_DontBuyNow,
        emTextPopupType_MessageBlock,
        emTextPopupType_ServerCheck,
        emTextPopupType_PaymentError,
        emTextPopupType_SIZE = 25,
    }

    // 쿨타임 도구: emItemCoolTimeType와 같은 값 (CItemCoolTimeManager가 서로 캐스팅한다)
    public enum emHoldToolType
    {
        /// <summary>
        /// emItemCoolTimeType_Disjoint (3) has no counterpart here, so casting it to emHoldToolType
        /// gives a value with no name; C# allows such a cast without error.
        /// </summary>
        ESprayTool = emItemCoolTimeType.emItemCoolTimeType_Spray,
        EHammerTool = emItemCoolTimeType.emItemCoolTimeType_Hammer,
        EFreezTool = emItemCoolTimeType.emItemCoolTimeType_Hold,
    }

    // mcd_PlayInfo.m_nNewStageType 값 (1, 3: 도르래, 2: 레일)
    public enum emStageType
    {
        /// <summary>
        /// The explicit values are 1 to 3 and no member is 0, so default(emStageType) matches none
        /// of these names.
        /// </summary>
        emStageTypeChangeMode_Sheave = 1,
        emStageTypeChangeMode_Gravity = 2,
        emStageTypeChangeMode_ChangeStaeBoard = 3,
    }

    // mcd_PlayInfo.numBossStageType 값
    public enum emAttatckBossCat
    {
        /// <summary>
        /// emNone, at 0, is also the value a new field of this type starts with.
        /// </summary>
        emNone = 0,
    }

    // 카카오 친구 상태: 하트를 주고받을 수 있는 친구
    public enum emFriendState
    {
        /// <summary>
        /// global:: is needed because inside Map_Define the bare name emFriendState means this
        /// nested enum; the prefix reaches the top-level emFriendState and takes its HEARTPOSSIBLE
        /// value.
        /// </summary>
        emFriendState_Mutual = global::emFriendState.HEARTPOSSIBLE,
    }
}
