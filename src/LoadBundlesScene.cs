using System.Collections;
using UnityEngine;

/// <summary>
/// 언어 리소스 패치. Loads the language bundles (text, font) of a language into BundleData and logs
/// the result; the localize manager reads its tables from them itself.
/// </summary>
public class LoadBundlesScene : MonoBehaviour
{
	public IEnumerator CheckResourcePatch(int nLanguage)
	{
		BundleData data = SingletonNotCreate<BundleData>.Instance;
		int nText = 0;
		int nFont = 0;
		yield return StartCoroutine(data.CheckTextsBundle(r => nText = r));
		yield return StartCoroutine(data.CheckFontsBundle(r => nFont = r));

		Debug.Log("LoadBundlesScene.CheckResourcePatch language " + nLanguage + " text " + nText + " font " + nFont);
	}

	/// <summary>
	/// 처음 시작할 때의 언어 팩 확인.
	/// </summary>
	public IEnumerator FirstCheckLanguagePack(int nLanguage)
	{
		yield return StartCoroutine(CheckResourcePatch(nLanguage));
	}
}
