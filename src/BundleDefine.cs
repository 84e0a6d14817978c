/*
 * Builds the file names of asset bundles and the names of assets inside them from fixed prefixes
 * and numbers. BundleData passes these names to CorCheck, which downloads and loads the bundle.
 * Per-language bundles add the lowercased language name from CMainSceneManager's setup.
 */
using UnityEngine;

/// <summary>
/// 에셋 번들 이름과 번들 안의 에셋 이름.
/// Bundle files are named "android_bundle_&lt;kind&gt;[number].unity3d" (themes "theme_&lt;n&gt;", as MyInfo.GetPrefabInGameSkin names them); per-language bundles end in the
/// language code of the current setup ("_ko", "_en" ...).
/// </summary>
public static class BundleDefine
{
	public enum Bundle
	{
		BUNDLE_TEXT,
		BUNDLE_FONT,
		BUNDLE_FONTASSET,
		BUNDLE_IMAGE,
	}

	private const string PREFIX = "android_bundle_";
	private const string EXT = ".unity3d";

	// 번들과 코스튬 아이콘 주소 (저장된 값이 있으면 바뀐다)
	public static string MCS_ASSETBUNDLE_URL = "http://cdn.localhost/bear/assetbundle/";
	public static string MCS_COSTUMEICON_URL = "http://cdn.localhost/bear/costumeicon/";

	/// <summary>
	/// 현재 언어의 번들 이름, e.g. BUNDLE_TEXT in Korean gives "android_bundle_text_ko.unity3d".
	/// </summary>
	public static string FindLocalizeBundleName(Bundle bundle)
	{
		string strKind;
		switch (bundle)
		{
		case Bundle.BUNDLE_FONT: strKind = "font"; break;
		case Bundle.BUNDLE_FONTASSET: strKind = "fontasset"; break;
		case Bundle.BUNDLE_IMAGE: strKind = "image"; break;
		// BUNDLE_TEXT, and any other value, falls through to "text".
		default: strKind = "text"; break;
		}
		// For example, BUNDLE_FONTASSET with a language named En gives
		// "android_bundle_fontasset_en.unity3d".
		return PREFIX + strKind + "_" + LanguageCode() + EXT;
	}

	private static string LanguageCode()
	{
		// When no CMainSceneManager instance exists, language 0 is used.
		int nLanguage = 0;
		CMainSceneManager main = SingletonNotCreate<CMainSceneManager>.Instance;
		if (main != null)
			nLanguage = main.m_stSetup.nLanguage;
		// A number with no named emLocationInfo member becomes its digits, so 7 gives "_7".
		return ((emLocationInfo)nLanguage).ToString().ToLowerInvariant();
	}

	/// <summary>
	/// Theme names put an underscore before the number, while the others below do not: theme 3
	/// gives "android_bundle_theme_3.unity3d", but dress 3 gives
	/// "android_bundle_character3.unity3d".
	/// </summary>
	public static string GetThemeBundleName(int nThemeIndex) { return PREFIX + "theme_" + nThemeIndex + EXT; }
	public static string GetThemeMapName(int nMapIndex) { return "Map_" + nMapIndex; }
	public static string GetThemeBGMName(int nThemeIndex) { return "BGM_Theme" + nThemeIndex; }
	public static string GetThemeInGameSpriteName(int nThemeIndex) { return "InGame_Theme" + nThemeIndex; }

	public static string GetCharacterBundleName(int nDressIndex) { return PREFIX + "character" + nDressIndex + EXT; }
	public static string GetSnapshotBundleName(int nIndex) { return PREFIX + "snapshot" + nIndex + EXT; }
	public static string GetEventContentBundleName(int nEventIndex) { return PREFIX + "eventcontent" + nEventIndex + EXT; }

	public static string GetBossFaceBundleName(int nBundleIndex) { return PREFIX + "bossface" + nBundleIndex + EXT; }
	public static string GetBossFaceName(int nBossFaceIndex) { return "BossFace_" + nBossFaceIndex; }

	public static string GetStoryBundleName(int nBundleIndex) { return PREFIX + "story" + nBundleIndex + EXT; }
	public static string GetStoryName(int nStoryIndex) { return "Story_" + nStoryIndex; }

	/// <summary>
	/// There is one stage bundle, with no number, and both CheckStageBundle and
	/// CheckStageAssetBundle check it.
	/// </summary>
	public static string GetStageBundleName() { return PREFIX + "stage" + EXT; }
	public static string GetStageInfoName(int nStageInfoNum) { return "StageInfo_" + nStageInfoNum; }
	public static string GetStagePlayName(int nStagePlayNum) { return "StagePlay_" + nStagePlayNum; }

	public static string GetTemplateName(int nTemplateType) { return "Template_" + nTemplateType; }
}
