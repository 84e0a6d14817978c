using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 로드된 에셋 번들과 그 안의 에셋.
/// A bundle is taken from DicAssetBundle when it is loaded, otherwise from its file in the local
/// bundle folder (persistentDataPath/AssetBundle); the Check*Bundle calls load the bundle a
/// content needs and answer 1 (ready) or 0 (not on this device). The "resource" bundles are the
/// ones built into the game: objects handed over with SetResourceBundle, else Resources.
/// </summary>
public class BundleData : SingletonNotCreate<BundleData>
{
	public Dictionary<string, AssetBundle> DicAssetBundle = new Dictionary<string, AssetBundle>();

	// 언어 리소스 패치
	public LoadBundlesScene scrLoadBundlesScene;

	// 번들에서 꺼낸 에셋 (이름별)
	private Dictionary<string, Object> m_dicAssetData = new Dictionary<string, Object>();
	// 게임에 들어 있는 리소스 에셋
	private Dictionary<string, Object> m_dicResourceData = new Dictionary<string, Object>();

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
		if (scrLoadBundlesScene == null)
			scrLoadBundlesScene = gameObject.AddComponent<LoadBundlesScene>();
	}

	private static string BundleFolder
	{
		get { return Path.Combine(Application.persistentDataPath, "AssetBundle"); }
	}

	#region 번들

	public AssetBundle GetAssetBundle(string strBundleName)
	{
		AssetBundle bundle;
		if (DicAssetBundle.TryGetValue(strBundleName, out bundle) && bundle != null)
			return bundle;

		string strPath = Path.Combine(BundleFolder, strBundleName);
		if (!File.Exists(strPath))
			return null;

		bundle = AssetBundle.LoadFromFile(strPath);
		if (bundle != null)
			DicAssetBundle[strBundleName] = bundle;
		return bundle;
	}

	public void DelAssetBundle(string strBundleName)
	{
		AssetBundle bundle;
		if (DicAssetBundle.TryGetValue(strBundleName, out bundle))
		{
			if (bundle != null)
				bundle.Unload(false);
			DicAssetBundle.Remove(strBundleName);
		}
	}

	public T GetAssetBundleData<T>(string strName, string strBundleName) where T : Object
	{
		// 번들마다 같은 이름의 에셋이 있을 수 있다 (스냅샷 번들의 Prefab_Snapshot): 번들 이름과 함께 기억한다.
		Object cached;
		if (m_dicAssetData.TryGetValue(strBundleName + "/" + strName, out cached) && cached != null && cached is T)
			return (T)cached;

		AssetBundle bundle = GetAssetBundle(strBundleName);
		if (bundle == null)
			return null;

		T asset = bundle.LoadAsset<T>(strName);
		if (asset != null)
			m_dicAssetData[strBundleName + "/" + strName] = asset;
		return asset;
	}

	public T[] GetAssetBundleDataAll<T>(string strName, string strBundleName) where T : Object
	{
		AssetBundle bundle = GetAssetBundle(strBundleName);
		if (bundle == null)
			return null;
		return bundle.LoadAssetWithSubAssets<T>(strName);
	}

	/// <summary>
	/// 꺼내 둔 에셋을 놓는다; bUnloadUnused also frees what nothing uses any more.
	/// </summary>
	public void DoUnLoadAssetBundleData(string strName, bool bUnloadUnused)
	{
		foreach (string strKey in new List<string>(m_dicAssetData.Keys))
		{
			if (strKey.EndsWith("/" + strName))
				m_dicAssetData.Remove(strKey);
		}
		if (bUnloadUnused)
			Resources.UnloadUnusedAssets();
	}

	public void DoUnLoadAssetBundleDataAll()
	{
		m_dicAssetData.Clear();
		Resources.UnloadUnusedAssets();
	}

	#endregion

	#region 리소스

	public void SetResourceBundle(string strName, Object asset)
	{
		if (asset == null)
			m_dicResourceData.Remove(strName);
		else
			m_dicResourceData[strName] = asset;
	}

	public T GetResourceBundleData<T>(string strName) where T : Object
	{
		Object asset;
		if (m_dicResourceData.TryGetValue(strName, out asset) && asset is T)
			return (T)asset;
		return Resources.Load<T>(strName);
	}

	#endregion

	#region 번들 확인

	// 번들이 준비되면 1, 없으면 0. A bundle not yet in the local folder is first downloaded from
	// the asset host (MCS_ASSETBUNDLE_URL + file name); with no connection it stays missing.
	// Several names: the bundle the step checks and the ones its loads read, all needed.
	private IEnumerator CorCheck(CMethod.FunctionInt callback, params string[] arrBundleNames)
	{
		yield return null;
		int nResult = 1;
		foreach (string strBundleName in arrBundleNames)
		{
			string strPath = Path.Combine(BundleFolder, strBundleName);
			if (!File.Exists(strPath))
			{
				WWW www = new WWW(BundleDefine.MCS_ASSETBUNDLE_URL + strBundleName);
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					Directory.CreateDirectory(BundleFolder);
					File.WriteAllBytes(strPath, www.bytes);
				}
			}
			if (GetAssetBundle(strBundleName) == null)
			{
				Debug.Log("BundleData : bundle not on this device : " + strBundleName);
				nResult = 0;
			}
		}
		if (callback != null)
			callback(nResult);
	}

	private IEnumerator CorCheck(string strBundleName, CMethod.FunctionInt callback) { return CorCheck(callback, strBundleName); }

	public IEnumerator CheckXLSBundle(CMethod.FunctionInt callback) { return CorCheck("android_bundle_xls.unity3d", callback); }
	// 텍스트: 언어별 번들과 Cor_ChangeLocalize2가 읽는 번들
	public IEnumerator CheckTextsBundle(CMethod.FunctionInt callback) { return CorCheck(callback, BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_TEXT), "android_bundle_text.unity3d"); }
	// 폰트: 언어별 폰트/폰트에셋/이미지 번들과 kakaofont
	public IEnumerator CheckFontsBundle(CMethod.FunctionInt callback) { return CorCheck(callback, BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONT), BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_FONTASSET), BundleDefine.FindLocalizeBundleName(BundleDefine.Bundle.BUNDLE_IMAGE), "android_bundle_kakaofont.unity3d"); }
	public IEnumerator CheckSoundsBundle(CMethod.FunctionInt callback) { return CorCheck("android_bundle_sounds.unity3d", callback); }
	public IEnumerator CheckTemplateBundle(CMethod.FunctionInt callback) { return CorCheck("android_bundle_template.unity3d", callback); }
	// 스파인: 로드하는 이름 (android_bundle_spines)
	public IEnumerator CheckSpineBundle(CMethod.FunctionInt callback) { return CorCheck("android_bundle_spines.unity3d", callback); }
	public IEnumerator CheckPrologBundle(CMethod.FunctionInt callback) { return CorCheck("android_bundle_prolog.unity3d", callback); }
	// 스테이지 에셋: 읽는 이름 (GetStageBundleName)
	public IEnumerator CheckStageAssetBundle(CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetStageBundleName(), callback); }
	public IEnumerator CheckStageBundle(CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetStageBundleName(), callback); }
	public IEnumerator CheckThemeBundle(int nThemeIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetThemeBundleName(nThemeIndex), callback); }
	public IEnumerator CheckStoryBundle(int nIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetStoryBundleName(nIndex), callback); }
	public IEnumerator CheckBossFaceBundle(int nIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetBossFaceBundleName(nIndex), callback); }
	public IEnumerator CheckKakaoCharacterBundle(int nDressIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetCharacterBundleName(nDressIndex), callback); }
	public IEnumerator CheckSnapShotBundle(int nIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetSnapshotBundleName(nIndex), callback); }
	public IEnumerator CheckEventContentBundle(int nIndex, CMethod.FunctionInt callback) { return CorCheck(BundleDefine.GetEventContentBundleName(nIndex), callback); }

	/// <summary>
	/// 게임에 들어 있는 스냅샷 리소스 (Resources "Prefab_Snapshot").
	/// </summary>
	public IEnumerator CheckSnapShotResource(int nIndex, CMethod.FunctionInt callback)
	{
		yield return null;
		int nResult = GetResourceBundleData<GameObject>("Prefab_Snapshot") != null ? 1 : 0;
		if (callback != null)
			callback(nResult);
	}

	/// <summary>
	/// 게임에 들어 있는 XLS 표 (Resources "XLS/ItemData").
	/// </summary>
	public IEnumerator CheckXLSResourceBundle(CMethod.FunctionInt callback)
	{
		yield return null;
		int nResult = GetResourceBundleData<TextAsset>(AccessXLS.strItemDataPath) != null ? 1 : 0;
		if (callback != null)
			callback(nResult);
	}

	#endregion
}
