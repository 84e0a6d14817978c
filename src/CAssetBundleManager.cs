using UnityEngine;

/// <summary>
/// 에셋 번들 버전과 내려받기 상태.
/// m_n*Asset hold the bundle version the device has for each kind, m_b*DownLoad whether that kind
/// must be downloaded this start, and the counts drive the download progress.
/// </summary>
public class CAssetBundleManager : SingletonNotCreate<CAssetBundleManager>
{
	// 기기에 있는 번들 버전
	public int m_nMapAsset = 0;
	public int m_nSpineAsset = 0;
	public int m_nSoundsAsset = 0;
	public int m_nTemplateAsset = 0;
	public int m_nPrologueAsset = 0;
	public int m_nStageAsset = 0;
	public int m_nTextsAsset = 0;
	public int m_nFontsAsset = 0;
	public int m_nBossFaceAsset = 0;
	public int m_nPrevTitleVer = 0;

	// 이번에 받아야 하는 번들
	public bool m_bStageDownLoad = false;
	public bool m_bSoundDownLoad = false;
	public bool m_bTemplateDownLoad = false;
	public bool m_bSpineDownLoad = false;
	public bool m_bCharacterDownLoad = false;
	public bool m_bStoryDownLoad = false;
	public bool m_bThemeDownLoad = false;
	public bool m_bFontsDownLoad = false;
	public bool m_bStageAssetDownLoad = false;
	public bool m_bTextsDownLoad = false;
	public bool m_bBossFaceDownLoad = false;

	// 진행 상황
	public int m_nAllUpdateCount = 0;
	public int m_nNowUpdateCount = 0;
	public int m_nAllThemeCount = 0;
	public int m_nAllCharacterCount = 0;
	public int m_nAllStoryCount = 0;
	public int m_nAllBossFaceCount = 0;

	// 선택한 캐릭터 (코스튬 번호)
	public int m_nSelectCharacter = 1001;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
