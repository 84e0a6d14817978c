/*
 * Loads localized text tables, fonts and a language sprite atlas into a persistent singleton, and
 * offers static helpers that apply looked-up entries to Unity UI Text, UILabel, UILabelShadow and
 * UGUI_CustomText labels. Awake loads text, then fonts, then the atlas from the Resources folder,
 * choosing folders and branches from the language number in CMainSceneManager's setup.
 * Cor_ChangeLocalize2 can later replace the text tables from an asset bundle. Every keyed helper
 * looks up the key in the standard table, shows the key itself when no entry exists, and applies
 * the entry's size, spacing and position only when each is below 1000.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 替代文字manager
/// </summary>
public class CLocalizeManager : Singleton<CLocalizeManager>
{
    /// <summary>
    /// Root folder under Resources shared by the text, image and KO bitmap font paths built below.
    /// </summary>
    private const string LOCALIZE_PATH = "Localize/";

    // 標準
    private standard m_LocalizeData = null;
    /// <summary>
    /// Stays null until a text load runs; every keyed static helper calls Find on it directly, so
    /// text must be loaded before any of them are used.
    /// </summary>
    public standard LOCALIZEDATA { get { return m_LocalizeData; } }

    // 共通ラベル
    private LocalizeLabel m_LabelData = null;
    public LocalizeLabel LABELDATA { get { return m_LabelData; } }

    // 章
    private LocalizeText m_episodeData = null;
    public LocalizeText EPISODEDATA { get { return m_episodeData; } }

    // Tipdata
    private LocalizeText m_tipData = null;
    public LocalizeText TIPDATA { get { return m_tipData; } }

    // Tutorial data
    private LocalizeTutorial m_tutorialData = null;
    public LocalizeTutorial TUTORIALDATA { get { return m_tutorialData; } }

    // Talk data
    private AllTalk m_talkData = null;
    public AllTalk TALKDATA { get { return m_talkData; } }

    // MissionText data
    private LocalizeText m_missionTextData = null;
    public LocalizeText MISSIONTEXTDATA { get { return m_missionTextData; } }

    // MissionCount data
    private LocalizeText m_missionCountData = null;
    public LocalizeText MISSIONCOUNTDATA { get { return m_missionCountData; } }

    // Character data
    private LocalizeText m_characterData = null;
    public LocalizeText CHARACTERDATA { get { return m_characterData; } }

    // StoryBook data
    private StoryBook m_StoryBookData = null;
    public StoryBook STORYBOOKDATA { get { return m_StoryBookData; } }


    // フォント
    private Font m_Dynamic_Font = null;      //　AssetBundle
    /// <summary>
    /// Font used by the nickname helpers; it is assigned only by LoadFontsAsset.
    /// </summary>
    private Font m_Dynamic_FontNickName = null;

    /// <summary>
    /// Font given to UILabel and UI Text labels by the standard helpers; it can be null if no load
    /// assigned it, in which case labels receive a null font.
    /// </summary>
    public Font DynamicFont { get { return m_Dynamic_Font; } }
    public Font DynamicFontNickName { get { return m_Dynamic_FontNickName; } }

    /// <summary>
    /// The two TextMeshPro fonts are passed as a pair to UGUI_CustomText.SetFont, and only when
    /// both are non-null.
    /// </summary>
    private TMPro.TextMeshProFont m_TextMeshFont = null;
    private TMPro.TextMeshProFont m_TextMeshFontB = null;

    public TMPro.TextMeshProFont TextMeshFont { get { return m_TextMeshFont; } }
    public TMPro.TextMeshProFont TextMeshFontB { get { return m_TextMeshFontB; } }

    // UIFont
    private UIFont m_BMFont_Level = null;    // レベルフォント
    private UIFont m_BMFont_Shop = null;     // ショップフォント
    private UIFont m_BMFont_Stage = null;    // ステージフォント

    /// <summary>
    /// Public setters let other code swap these bitmap fonts after they are loaded from Resources
    /// or a bundle.
    /// </summary>
    public UIFont BMFontLevel { get { return m_BMFont_Level; } set { m_BMFont_Level = value; } }
    public UIFont BMFontShop { get { return m_BMFont_Shop; } set { m_BMFont_Shop = value; } }
    public UIFont BMFontStage { get { return m_BMFont_Stage; } set { m_BMFont_Stage = value; } }


    // 言語イメージアトラス
    private UIAtlas m_Atlas_Language = null;    // 言語atlas
    /// <summary>
    /// Held only for other code through AtlasLanguagePacker; nothing here loads or reads it.
    /// </summary>
    private SimpleSpritePacker.SPInstance m_Atlas_LanguagePacker = null;


    public UIAtlas AtlasLanguage { get { return m_Atlas_Language; } set { m_Atlas_Language = value; } }
    public SimpleSpritePacker.SPInstance AtlasLanguagePacker { get { return m_Atlas_LanguagePacker; } set { m_Atlas_LanguagePacker = value; } }

    /// <summary>
    /// Loading runs in Awake, so the language setting must already be in CMainSceneManager when
    /// this object wakes; DontDestroyOnLoad then keeps the loaded data across scene changes.
    /// </summary>
    void Awake()
    {
        // Text, then fonts, then the atlas; each step reads the language setting on its own, so
        // the order does not pass data between them.
        PreLoading_TextData();

        // DontDestroyの設定
        DontDestroyOnLoad(gameObject);
    }

    private void PreLoading_TextData() {
        LoadResorceText();

        LoadResorceFont();

        LoadResorceImage();
    }

    /// <summary>
    /// テキストデータの切り替え
    /// </summary>
    public IEnumerator Cor_ChangeLocalize2() {
        // テキストデータ
        if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset > 0) {
            // A positive asset count switches the tables to the fixed text bundle; otherwise the
            // tables are reloaded from Resources with the current language setting.
            LoadAseetBundleText2();
        } else {
            LoadResorceText();
        }
        // The reload itself is synchronous; the coroutine yields once so a caller waiting on it
        // resumes on a later frame.
        yield return 0;
    }

    /// <summary>
    /// テキストデータの切り替え
    /// </summary>
    public IEnumerator Cor_ChangeLocalize() {
        yield return 0;
    }

    /// <summary>
    /// Fills both dynamic fonts from the same bundle; only a missing nickname font is logged, and a
    /// missing main font leaves DynamicFont null with no message.
    /// </summary>
    public void LoadFontsAsset() {
        m_Dynamic_Font = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Font>("LanguageFontEN", "android_bundle_kakaofont.unity3d");
        m_Dynamic_FontNickName = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<Font>("NickNamaFont", "android_bundle_kakaofont.unity3d");
        if (m_Dynamic_FontNickName == null ) {
            Debug.LogError("m_Dynamic_FontNickName == null");
        }
    }

    /// <summary>
    /// アセットバンドルから取得
    /// </summary>
    private void LoadAseetBundleText() { 
        // Same ten tables as LoadResorceText, but the bundle name comes from BundleDefine for the
        // text bundle type rather than from the language setting.
        m_LocalizeData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<standard>("textdata_Standard", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_LabelData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeLabel>("textdata_Commonlabel", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_tutorialData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeTutorial>("textdata_Tutorial", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_episodeData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Episode", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_tipData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Tip", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_talkData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<AllTalk>("textdata_AllTalk", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_missionTextData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_MissionText", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_missionCountData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_MissionCount", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_characterData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Character", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
        m_StoryBookData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<StoryBook>("textdata_StoryBook", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT));
    }
    /// <summary>
    /// Same ten assets as LoadAseetBundleText, taken from one fixed bundle name; this is the loader
    /// Cor_ChangeLocalize2 uses.
    /// </summary>
    private void LoadAseetBundleText2() {
        m_LocalizeData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<standard>("textdata_Standard", "android_bundle_text.unity3d");
        m_LabelData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeLabel>("textdata_Commonlabel", "android_bundle_text.unity3d");
        m_tutorialData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeTutorial>("textdata_Tutorial", "android_bundle_text.unity3d");
        m_episodeData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Episode", "android_bundle_text.unity3d");
        m_tipData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Tip", "android_bundle_text.unity3d");
        m_talkData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<AllTalk>("textdata_AllTalk", "android_bundle_text.unity3d");
        m_missionTextData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_MissionText", "android_bundle_text.unity3d");
        m_missionCountData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_MissionCount", "android_bundle_text.unity3d");
        m_characterData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<LocalizeText>("textdata_Character", "android_bundle_text.unity3d");
        m_StoryBookData = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<StoryBook>("textdata_StoryBook", "android_bundle_text.unity3d");
    }

    /// <summary>
    /// Resourcesフォルダから取得
    /// </summary>
    private void LoadResorceText() {
        // 設定が言語の場合
        int nSettingLan = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

        // テキストデータ
        m_LocalizeData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Standard") as standard;
        // Every table here is the folder from GetTextPath plus an asset name; the as casts leave a
        // table null when the asset is missing or of another type, and a null standard table makes
        // every keyed lookup fail.
        m_LabelData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Commonlabel") as LocalizeLabel;
        m_episodeData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Episode") as LocalizeText;
        m_tipData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Tip") as LocalizeText;
        m_tutorialData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Tutorial") as LocalizeTutorial;
        m_talkData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_AllTalk") as AllTalk;
        m_missionTextData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_MissionText") as LocalizeText;
        m_missionCountData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_MissionCount") as LocalizeText;
        m_characterData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_Character") as LocalizeText;
        m_StoryBookData = Resources.Load(GetTextPath((emLocationInfo)nSettingLan) + "textdata_StoryBook") as StoryBook;
    }

    /// <summary>
    /// アセットバンドルから取得
    /// </summary>
    private void LoadAseetBundleFont() {
        // Bitmap fonts come from the font bundle and the two TextMeshPro fonts from the separate
        // font-asset bundle; the dynamic fonts are not touched here.
        m_BMFont_Level = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<UIFont>("FontLevel", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONT));
        m_BMFont_Shop = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<UIFont>("FontShop", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONT));
        m_BMFont_Stage = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<UIFont>("StageFont", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONT));
        m_TextMeshFont = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<TMPro.TextMeshProFont>("Language", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONTASSET));
        m_TextMeshFontB = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<TMPro.TextMeshProFont>("LanguageB", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONTASSET));

        // Runs after all five font fields are assigned, the same order LoadResorceFont keeps.
        SingletonNotCreate<uGUISpritePackerManager>.Instance.SetFontAsset();
    }

    /// <summary>
    /// Resourcesフォルダから取得
    /// </summary>
    private void LoadResorceFont() {
        // 設定が言語の場合
        int nSettingLan = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

        // KO and EN load the three bitmap fonts from the KO prefab folder and leave m_Dynamic_Font
        // as it was; every other language loads the dynamic font from Font/PoetsenOne-Regular and
        // leaves the bitmap fonts untouched.
        if (nSettingLan == (int)emLocationInfo.KO || nSettingLan == (int)emLocationInfo.EN) {
            m_BMFont_Level = LoadUIFontKO("FontLevel");
            m_BMFont_Shop = LoadUIFontKO("FontShop");
            m_BMFont_Stage = LoadUIFontKO("StageFont");
            // The direct cast throws if the loaded asset is of another type, but a missing asset
            // gives null and the field becomes null.
            m_TextMeshFont = (TMPro.TextMeshProFont)Resources.Load(GetFontAssetPath(nSettingLan) + "Language");
            m_TextMeshFontB = (TMPro.TextMeshProFont)Resources.Load(GetFontAssetPath(nSettingLan) + "LanguageB");
        }
        else {
            m_Dynamic_Font = (Font)Resources.Load("Font/PoetsenOne-Regular");
            m_TextMeshFont = (TMPro.TextMeshProFont)Resources.Load(GetFontAssetPath(nSettingLan) + "Language");
            m_TextMeshFontB = (TMPro.TextMeshProFont)Resources.Load(GetFontAssetPath(nSettingLan) + "LanguageB");
        }

        // Called in both branches after the TextMeshPro fields are set.
        SingletonNotCreate<uGUISpritePackerManager>.Instance.SetFontAsset();
    }
    
    /// <summary>
    /// Built from LOCALIZE_PATH, the KO folder and the bitmap font folder by CUtil.GetString;
    /// LoadUIFontKO appends the asset name.
    /// </summary>
    private string GetFontPathKO() {
        return CUtil.GetString(new string[]{LOCALIZE_PATH, "KO/", "Bundle_FontData_ko" + "/"});
    }

    /// <summary>
    /// Bitmap fonts are stored as prefabs, so the GameObject is loaded and its UIFont component
    /// returned; a missing prefab gives null rather than an exception.
    /// </summary>
    private UIFont LoadUIFontKO(string strName) {
        GameObject goFont = Resources.Load(GetFontPathKO() + strName) as GameObject;
        return (goFont != null) ? goFont.GetComponent<UIFont>() : null;
    }

    /// <summary>
    /// Fixed path NewResources/Font/KO/, independent of the language setting.
    /// </summary>
    private string GetFontPathKAKAO() {
        return "NewResources/Font/" + "KO/";
    }

    /// <summary>
    /// strCode is overwritten with EN before use, so every language gets the folder
    /// NewResources/Font/EN/.
    /// </summary>
    private string GetFontAssetPath(int nIndex) {
        string strCode = CUtil.GetLocalCode(nIndex);
        strCode = "EN";
        return CUtil.GetString(new string[]{"NewResources/Font/", strCode + "/"});
    }

    /// <summary>
    /// アセットバンドルから取得
    /// </summary>
    private void LoadAseetBundleImage() {
        // 言語画像atlasの取得
        m_Atlas_Language = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<UIAtlas>("AtlasLanguage", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_IMAGE));
    }

    /// <summary>
    ///  Resourcesフォルダから取得
    /// </summary>
    private void LoadResorceImage() {
        // 設定が言語の場合
        int nSettingLan = SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

        // atlasの取得
        GameObject AtlasLanguage = Resources.Load(GetImagePath((emLocationInfo)nSettingLan) + "AtlasLanguage") as GameObject;
        // If the prefab is absent, the previous atlas value is kept; LocalizeImage later tries the
        // image bundle when it is still null.
        if (AtlasLanguage == null) { return; }
        m_Atlas_Language = AtlasLanguage.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// Lazily fills the shared atlas from the image bundle on first need and caches it on the
    /// instance, so later calls skip the bundle lookup; when no atlas can be found, the sprite
    /// keeps its current atlas.
    /// </summary>
    public static void LocalizeImage(UISprite sprite) {
        if (Singleton<CLocalizeManager>.Instance.m_Atlas_Language == null) {
            Singleton<CLocalizeManager>.Instance.m_Atlas_Language = SingletonNotCreate<BundleData>.Instance.GetAssetBundleData<UIAtlas>("AtlasLanguage", BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_IMAGE));
        }

        if (Singleton<CLocalizeManager>.Instance.m_Atlas_Language == null) {
            return;
        }

        if (sprite != null) {
            sprite.atlas = Singleton<CLocalizeManager>.Instance.m_Atlas_Language;
        }
    }

    /// <summary>
    /// Returns the entry's text, or the key itself when the key is missing or its text is null; for
    /// example, an unknown key GAME_TITLE returns GAME_TITLE.
    /// </summary>
    public static string GetLocalizeText(string keyname) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            return keyname;
        }

        if (dt.Text == null) {
            return keyname;
        }

        return dt.Text;
    }


    /************************
        
            標準ラベル

     ************************/
    public static void LocalizeLabel(UnityEngine.UI.Text label, string keyname) {
        // Uses the entry's own text; on a missing key the label shows the raw key and no font or
        // layout change is made.
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabel(label, dt, dt.Text);
    }

    /// <summary>
    /// The entry supplies only font, size, spacing and position; msg supplies the shown text.
    /// </summary>
    public static void LocalizeLabel(UnityEngine.UI.Text label, string keyname, string msg) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabel(label, dt, msg);
    }

    /// <summary>
    /// No lookup at all: only the dynamic font and the given text are applied, so size and position
    /// stay as they are.
    /// </summary>
    public static void LocalizeLabel(string msg, UnityEngine.UI.Text label) { SetLocalizeLabel(label, msg); }

    /// <summary>
    /// The entry's text is used as a format string for args, e.g. "{0}" with args { "5" } shows "5".
    /// </summary>
    public static void LocalizeLabel(UnityEngine.UI.Text label, string keyname, params object[] args) {
        // A call with one string after the key binds to the msg overload above, not to this one,
        // so that string replaces the text instead of being formatted in; string.Format throws if
        // the entry's text is null or names more placeholders than args holds.
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabel(label, dt, string.Format(dt.Text, args));
    }

    /***********************

        ニックネームフォント

     ***********************/
    public static void LocalizeLabelNickName(string msg, UnityEngine.UI.Text label) { SetLocalizeLabelNickName(label, msg); }

    /// <summary>
    /// Same as the standard helper but with the nickname font; the entry's own text is shown.
    /// </summary>
    public static void LocalizeLabelNickName(UnityEngine.UI.Text label, string keyname) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabelNickName(label, dt);
    }
    /// <summary>
    /// Nickname font and the entry's layout, with msg as the shown text.
    /// </summary>
    public static void LocalizeLabelNickName(UnityEngine.UI.Text label, string keyname, string msg) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabelNickName(label, dt, msg);
    }

    /************************

        標準ラベル

     ************************/
    public static void LocalizeLabel(UILabel label, string keyname) {
        // NGUI version: the entry's keyname is also stored on the label, and spacing maps to
        // horizontal character spacing.
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabel(label, dt, dt.Text);
    }

    public static void LocalizeLabel(UILabel label, string keyname, string msg) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
             return;
        }

        SetLocalizeLabel(label, dt, msg);
    }

    /// <summary>
    /// Assigns only the dynamic font and msg.
    /// </summary>
    public static void LocalizeLabel(string msg, UILabel label) { SetLocalizeLabel(label, msg); }

    /****************************

        シャドウ付きラベル

     ****************************/
    public static void LocalizeLabelShadow(UILabelShadow label, string keyname) {
        // Same lookup and fallback as the UILabel helper, applied to a shadowed label.
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabelShadow(label, dt, dt.Text);
    }

    public static void LocalizeLabelShadow(UILabelShadow label, string keyname, string msg) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            if (label != null) {
                label.text = keyname;
            }
            return;
        }

        SetLocalizeLabelShadow(label, dt, msg);
    }


    //=============================================
    //ラベルにテキストをセットする
    private static void SetLocalizeLabel(UILabel label, ILocalizeData data, string msg) {
        // Font is set before text, and then each layout value is applied only if it is below 1000;
        // 1000 or more keeps the label's current value, so Size 24 sets fontSize to 24 while Size
        // 1000 leaves it.
        if (label == null) { return; }

        label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.keyname = data.Keyname;
        label.text = msg;

        if (data.Size < 1000) { label.fontSize = data.Size; }
        if (data.Spacing < 1000) { label.spacingX = data.Spacing; }
        // X is written first and the Y step reads the already updated position, so with PositionX
        // 50 and PositionY -10 the label ends at (50, -10, z).
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }

    /// <summary>
    /// UI Text version: there is no keyname to store, and Spacing is written to lineSpacing instead
    /// of character spacing.
    /// </summary>
    private static void SetLocalizeLabel(UnityEngine.UI.Text label, ILocalizeData data, string msg) {
        if (label == null) { return; }

        label.font = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.text = msg;

        if (data.Size < 1000) { label.fontSize = data.Size; }
        if (data.Spacing < 1000) { label.lineSpacing = data.Spacing; }
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }

    /// <summary>
    /// Shows the entry's text in the nickname font with the same below-1000 layout rule.
    /// </summary>
    private static void SetLocalizeLabelNickName(UnityEngine.UI.Text label, ILocalizeData data) {
        if (label == null) { return; }

        label.font = Singleton<CLocalizeManager>.Instance.DynamicFontNickName;
        label.text = data.Text;

        if (data.Size < 1000) { label.fontSize = data.Size; }
        if (data.Spacing < 1000) { label.lineSpacing = data.Spacing; }
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }

    /// <summary>
    /// Same as the overload above, but shows msg instead of the entry's text.
    /// </summary>
    private static void SetLocalizeLabelNickName(UnityEngine.UI.Text label, ILocalizeData data, string msg) {
        if (label == null) { return; }

        label.font = Singleton<CLocalizeManager>.Instance.DynamicFontNickName;
        label.text = msg;

        if (data.Size < 1000) { label.fontSize = data.Size; }
        if (data.Spacing < 1000) { label.lineSpacing = data.Spacing; }
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }

    /// <summary>
    /// Font and text only; the layout fields are not touched.
    /// </summary>
    private static void SetLocalizeLabel(UnityEngine.UI.Text label, string msg) {
        if (label == null) { return; }

        label.font = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.text = msg;
    }

    /// <summary>
    /// Nickname font and text only.
    /// </summary>
    private static void SetLocalizeLabelNickName(UnityEngine.UI.Text label, string msg) {
        if (label == null) { return; }

        label.font = Singleton<CLocalizeManager>.Instance.DynamicFontNickName;
        label.text = msg;
    }

    /// <summary>
    /// NGUI label: trueTypeFont and text only; keyname and layout stay as they are.
    /// </summary>
    private static void SetLocalizeLabel(UILabel label, string msg) {
        if (label == null) { return; }

        label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.text = msg;
    }
    
    /// <summary>
    /// Identical steps to the UILabel setter: keyname is stored and spacing is horizontal.
    /// </summary>
    private static void SetLocalizeLabelShadow(UILabelShadow label, ILocalizeData data, string msg) {
        if (label == null) { return; }

        label.trueTypeFont = Singleton<CLocalizeManager>.Instance.DynamicFont;
        label.keyname = data.Keyname;
        label.text = msg;

        if (data.Size < 1000) { label.fontSize = data.Size; }
        if (data.Spacing < 1000) { label.spacingX = data.Spacing; }
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }


    //==============================================
    // カスタムラベル追加分　ここから下

    public static void LocalizeLabel(UGUI_CustomText label, string keyname) {
        // The label must be non-null here; on a missing key only mKeyName is recorded and the
        // visible text is left as it was, unlike the other label types, which show the key.
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            label.mKeyName = keyname;
             return;
        }

        SetLocalizeLabel(label, dt, dt.Text);
    }

    /// <summary>
    /// The entry gives layout, msg gives the text; a missing key again only records mKeyName.
    /// </summary>
    public static void LocalizeLabel(UGUI_CustomText label, string keyname, string msg) {
        ILocalizeData dt = Singleton<CLocalizeManager>.Instance.LOCALIZEDATA.Find(keyname);

        // Keyが見つからなかった
        if (dt == null) {
            label.mKeyName = keyname;
            return;
        }

        SetLocalizeLabel(label, dt, msg);
    }

    /// <summary>
    /// No lookup; sets the text and the TextMeshPro font pair when both are loaded.
    /// </summary>
    public static void LocalizeLabel(string msg, UGUI_CustomText label) { SetLocalizeLabel(label, msg); }

    // ラベルにテキストをセットする
    private static void SetLocalizeLabel(UGUI_CustomText label, ILocalizeData data, string msg) {
        if (label == null) { return; }

        label.mText = msg;

        // The font pair is replaced only when both fonts are loaded; otherwise the label keeps
        // whatever fonts it had.
        if(Singleton<CLocalizeManager>.Instance.TextMeshFont != null && Singleton<CLocalizeManager>.Instance.TextMeshFontB != null) {
            label.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont,Singleton<CLocalizeManager>.Instance.TextMeshFontB);
        }

        // Size and spacing go to the custom text's own fields with the same below-1000 rule.
        if (data.Size < 1000) { label.mFontSize= data.Size; }
        if (data.Spacing < 1000) { label.mSpacingChar = data.Spacing; }
        if (data.PositionX < 1000) { label.transform.localPosition = CUtil.GetVector3(data.PositionX, label.transform.localPosition.y, label.transform.localPosition.z); }
        if (data.PositionY < 1000) { label.transform.localPosition = CUtil.GetVector3(label.transform.localPosition.x, data.PositionY, label.transform.localPosition.z); }
    }

    /// <summary>
    /// Text and font pair only, with no layout changes.
    /// </summary>
    private static void SetLocalizeLabel(UGUI_CustomText label, string msg) {
        if (label == null) { return; }

        label.mText = msg;

        if (Singleton<CLocalizeManager>.Instance.TextMeshFont != null && Singleton<CLocalizeManager>.Instance.TextMeshFontB != null) {
            label.SetFont(Singleton<CLocalizeManager>.Instance.TextMeshFont, Singleton<CLocalizeManager>.Instance.TextMeshFontB);
        }
    }


    //============================================
    // 静的メソッド

    /// <summary>
    /// テキストのファイルパス
    /// </summary>
    public static string GetTextPath(emLocationInfo type) {
        // Both branches build the same path, Localize/EN/Text/, so every language reads text from
        // the EN folder.
        if (IsResource(type)) {
            return CUtil.GetString(new string[]{LOCALIZE_PATH, 
                "EN", "/", "Text/"});
        }

        return CUtil.GetString(new string[]{LOCALIZE_PATH, "EN", "/", "Text/"});
    } 

    /// <summary>
    /// イメージのパス
    /// </summary>
    public static string GetImagePath(emLocationInfo type) {
        // As with GetTextPath, both branches give Localize/EN/Image/.
        if (IsResource(type)) {
            return CUtil.GetString(new string[]{LOCALIZE_PATH, 
                "EN", "/", "Image/"});
        }

        return CUtil.GetString(new string[]{LOCALIZE_PATH, "EN", "/", "Image/"});
    }

    /// <summary>
    /// resourcesからファイルを読み込むかどうか
    /// </summary>
    public static bool IsResource(emLocationInfo type) {
        // True for exactly eight languages: DE, ES, FR, IT, PT, TR, EN and KO.
        return type == emLocationInfo.DE || type == emLocationInfo.ES || type == emLocationInfo.FR || type == emLocationInfo.IT || type == emLocationInfo.PT || type == emLocationInfo.TR || type == emLocationInfo.EN || type == emLocationInfo.KO;
    }

    public static bool IsEU() {
        // The stored language number is cast straight to the enum; only FR, DE, IT, PT, ES and TR
        // return true, so EN and KO return false though IsResource accepts them.
        emLocationInfo type = (emLocationInfo)SingletonNotCreate<CMainSceneManager>.Instance.m_stSetup.nLanguage;

        switch (type) {
            case emLocationInfo.FR:
            case emLocationInfo.DE:
            case emLocationInfo.IT:
            case emLocationInfo.PT:
            case emLocationInfo.ES:
            case emLocationInfo.TR:
                return true;
        }

        return false;
    }

}
