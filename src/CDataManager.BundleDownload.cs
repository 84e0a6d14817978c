/*
 * Runs the asset-bundle download steps and two login requests of the partial CDataManager, all as
 * Unity coroutines. Each asset kind has a Start coroutine that raises its own break flag and
 * CLoginWrapper.IsBreak. It then yields to an inner coroutine that calls the matching MyInfo
 * routine and spins until the callback clears that flag, offering a retry through a popup on
 * failure. When CAssetBundleManager marks a kind for download, a finished kind advances
 * m_nNowUpdateCount, and versions or per-item iDownLoad marks are stored through CEncPlayerPreData
 * or CFileManger save calls. The login half builds form POST bodies from encrypted player prefs
 * and routes the server reply into channel-connection choices, popups or offline login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static KaKaoMessage;
using LitJson;
using SimpleJSON;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// This method does not set isBreakDownloadProlog to true itself, so the wait below only holds
	/// if the flag is already true; otherwise the method ends as soon as CorProlog does.
	/// </summary>
	public IEnumerator Cor_PrologDownLoad()
	{
		// The callback gets 1 on success, which clears the flag and stores the prologue bundle
		// version under its encrypted prefs key. On 0 a connect-fail popup appears, and confirming
		// it (nResult 1) starts a fresh Cor_PrologDownLoad while this instance keeps waiting on
		// the same flag. Any other result changes nothing.
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorProlog(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadProlog = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_PrologueAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nPrologueAsset);
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_PrologDownLoad());
					}
				});
			}
		}));
		// Spins one frame at a time until a success callback clears the flag, whether from this
		// call or from a retry started by the popup; a retry's success therefore also releases
		// this original waiter.
		while (isBreakDownloadProlog)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Runs only when m_nTextsAsset is above zero. With zero or less it just yields one frame,
	/// skipping both the download and the localize refresh.
	/// </summary>
	public IEnumerator Cor_StartTextsDownload()
	{
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset > 0)
		{
			// Both flags are raised before the inner coroutine starts, so its wait loop holds
			// until the callback reports success.
			isBreakDownloadTexts = true;
			SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
			yield return StartCoroutine(Cor_TextsDownLoad());
			// The shared update counter advances only when CAssetBundleManager marked texts as
			// needing a download.
			if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bTextsDownLoad)
			{
				SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
			}
			// Cor_ChangeLocalize2 runs after every texts pass, whether or not the counter moved.
			yield return StartCoroutine(Singleton<CLocalizeManager>.Instance.Cor_ChangeLocalize2());
		}
		else
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Follows the same pattern as Cor_PrologDownLoad, using MyInfo.CorTexts and storing
	/// m_nTextsAsset under strKey_TextsAsset on success.
	/// </summary>
	public IEnumerator Cor_TextsDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorTexts(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadTexts = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TextsAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nTextsAsset);
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_TextsDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadTexts)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Follows the same sequence as the texts starter but without the m_nTextsAsset-style guard, so
	/// the sound download always runs.
	/// </summary>
	public IEnumerator Cor_StartSoundsDownload()
	{
		isBreakDownloadSounds = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		yield return StartCoroutine(Cor_SoundsDownLoad());
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bSoundDownLoad)
		{
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
		}
	}

	public IEnumerator Cor_SoundsDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorSounds(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadSounds = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SoundsAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nSoundsAsset);
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_SoundsDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadSounds)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Template, spine, fonts and stage starters repeat this shape: raise the kind's flag and
	/// IsBreak, await the inner coroutine, then count the step if its download bool is set.
	/// </summary>
	public IEnumerator Cor_StartTemplateDownload()
	{
		isBreakDownloadTemplate = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		yield return StartCoroutine(Cor_TemplateDownLoad());
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bTemplateDownLoad)
		{
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
		}
	}

	public IEnumerator Cor_TemplateDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorTemplate(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadTemplate = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_TemplateAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nTemplateAsset);
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_TemplateDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadTemplate)
		{
			yield return 0;
		}
	}

	public IEnumerator Cor_StartSpineDownload()
	{
		isBreakDownloadSpine = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		yield return StartCoroutine(Cor_SpineDownLoad());
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bSpineDownLoad)
		{
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
		}
	}

	public IEnumerator Cor_SpineDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorSpine(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadSpine = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_SpineAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nSpineAsset);
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_SpineDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadSpine)
		{
			yield return 0;
		}
	}

	public IEnumerator Cor_StartFontsDownload()
	{
		isBreakDownloadFonts = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		yield return StartCoroutine(Cor_FontsDownLoad());
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bFontsDownLoad)
		{
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
		}
	}

	public IEnumerator Cor_FontsDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorFonts(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadFonts = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FontsAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nFontsAsset);
				// Fonts are loaded into CLocalizeManager inside the success callback, right after
				// the version is saved, before the wait loop next checks the flag.
				Singleton<CLocalizeManager>.Instance.LoadFontsAsset();
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_FontsDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadFonts)
		{
			yield return 0;
		}
	}

	public IEnumerator Cor_StartStageAssetDownload()
	{
		isBreakDownloadStageAsset = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		yield return StartCoroutine(Cor_StageAssetDownLoad());
		if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bStageAssetDownLoad)
		{
			SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
		}
	}

	public IEnumerator Cor_StageAssetDownLoad()
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorStageAsset(delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadStageAsset = false;
				CEncPlayerPreData.SetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_StageAsset, SingletonNotCreate<CAssetBundleManager>.Instance.m_nStageAsset);
				// GetStageInfoPlayAndSave runs in the success callback, once for each successful
				// stage download, after the stage version is stored.
				SingletonNotCreate<CFileManger>.Instance.GetStageInfoPlayAndSave();
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_StageAssetDownLoad());
					}
				});
			}
		}));
		while (isBreakDownloadStageAsset)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Walks the boss-face list in order, one bundle per pass, and hands a 1-based index to
	/// Cor_BossFaceDownLoad, which marks listBossFaceBundle[nIndex - 1]. Entries already marked
	/// (iDownLoad != 0) are still requested but do not advance m_nNowUpdateCount. Example: with
	/// m_nAllBossFaceCount 3, entries 0 and 2 pending, entry 1 done and m_bBossFaceDownLoad set,
	/// the counter rises by 2.
	/// </summary>
	public IEnumerator Cor_StartBossFaceDownload()
	{
		isBreakDownloadBossFace = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		int iCount = 0;
		// The bound is reread each pass, and listBossFaceBundle must hold at least that many
		// entries or the indexing below throws.
		for (; iCount < SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllBossFaceCount; iCount++)
		{
			bool bDownLoad = true;
			// Null slots are skipped entirely, with no request and no counter change.
			if (SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[iCount] == null)
			{
				continue;
			}
			if (SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[iCount].iDownLoad == 0)
			{
				// The update-loading display appears only for pending entries, and only when boss
				// faces are flagged for download and at least one update is expected overall.
				if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
				}
			}
			else
			{
				bDownLoad = false;
			}
			// The flag is raised again for each entry because the previous entry's success cleared
			// it; without this the next inner wait would end at once.
			isBreakDownloadBossFace = true;
			yield return StartCoroutine(Cor_BossFaceDownLoad(iCount + 1));
			// IsBreak is cleared once the last index has been processed. If the last slot is null,
			// the continue above skips this step and IsBreak stays true.
			if (iCount + 1 == SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllBossFaceCount)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			// The inner coroutine returns only after the flag is cleared, so this break is taken
			// only if the flag was set again before this check.
			if (isBreakDownloadBossFace)
			{
				break;
			}
			if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bBossFaceDownLoad && bDownLoad)
			{
				SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
			}
		}
	}

	/// <summary>
	/// nIndex is 1-based: it is sent to MyInfo.CorBossFace unchanged and converted with nIndex - 1
	/// to mark the list entry. The whole list is then saved through SaveBossFaceBundleFile, and the
	/// failure popup retries with the same index.
	/// </summary>
	public IEnumerator Cor_BossFaceDownLoad(int nIndex)
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorBossFace(nIndex, delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadBossFace = false;
				SingletonNotCreate<CFileManger>.Instance.listBossFaceBundle[nIndex - 1].iDownLoad = 1;
				SingletonNotCreate<CFileManger>.Instance.SaveBossFaceBundleFile();
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_BossFaceDownLoad(nIndex));
					}
				});
			}
		}));
		while (isBreakDownloadBossFace)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Does the same walk as Cor_StartBossFaceDownload over listStoryBundle and m_nAllStoryCount,
	/// with isBreakDownloadStory as the shared flag.
	/// </summary>
	public IEnumerator Cor_StartStoryDownload()
	{
		isBreakDownloadStory = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		int iCount = 0;
		for (; iCount < SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllStoryCount; iCount++)
		{
			bool bDownLoad = true;
			if (SingletonNotCreate<CFileManger>.Instance.listStoryBundle[iCount] == null)
			{
				continue;
			}
			if (SingletonNotCreate<CFileManger>.Instance.listStoryBundle[iCount].iDownLoad == 0)
			{
				if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
				}
			}
			else
			{
				bDownLoad = false;
			}
			isBreakDownloadStory = true;
			yield return StartCoroutine(Cor_StoryDownLoad(iCount + 1));
			if (iCount + 1 == SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllStoryCount)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			if (isBreakDownloadStory)
			{
				break;
			}
			if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bStoryDownLoad && bDownLoad)
			{
				SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
			}
		}
	}

	/// <summary>
	/// Uses the same 1-based index as the boss-face download: CorStory gets nIndex, and
	/// listStoryBundle[nIndex - 1] is marked and saved.
	/// </summary>
	public IEnumerator Cor_StoryDownLoad(int nIndex)
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorStory(nIndex, delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadStory = false;
				SingletonNotCreate<CFileManger>.Instance.listStoryBundle[nIndex - 1].iDownLoad = 1;
				SingletonNotCreate<CFileManger>.Instance.SaveStoryBundleFile();
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_StoryDownLoad(nIndex));
					}
				});
			}
		}));
		while (isBreakDownloadStory)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Does the same walk as Cor_StartBossFaceDownload over listThemeBundle and m_nAllThemeCount,
	/// with isBreakDownloadTheme as the shared flag.
	/// </summary>
	public IEnumerator Cor_StartThemeDownload()
	{
		isBreakDownloadTheme = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		int iCount = 0;
		for (; iCount < SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllThemeCount; iCount++)
		{
			bool bDownLoad = true;
			if (SingletonNotCreate<CFileManger>.Instance.listThemeBundle[iCount] == null)
			{
				continue;
			}
			if (SingletonNotCreate<CFileManger>.Instance.listThemeBundle[iCount].iDownLoad == 0)
			{
				if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad && SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllUpdateCount > 0)
				{
					SingletonNotCreate<CTitleManager>.Instance.Show_UpdateLoading(true);
				}
			}
			else
			{
				bDownLoad = false;
			}
			isBreakDownloadTheme = true;
			yield return StartCoroutine(Cor_ThemeDownLoad(iCount + 1));
			if (iCount + 1 == SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllThemeCount)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			if (isBreakDownloadTheme)
			{
				break;
			}
			if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bThemeDownLoad && bDownLoad)
			{
				SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
			}
		}
	}

	public IEnumerator Cor_ThemeDownLoad(int nIndex)
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorTheme(nIndex, delegate(int result)
		{
			if (result == 1)
			{
				isBreakDownloadTheme = false;
				SingletonNotCreate<CFileManger>.Instance.listThemeBundle[nIndex - 1].iDownLoad = 1;
				SingletonNotCreate<CFileManger>.Instance.SaveThemeBundleFile();
			}
			else if (result == 0)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(Cor_ThemeDownLoad(nIndex));
					}
				});
			}
		}));
		while (isBreakDownloadTheme)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Unlike the boss-face, story and theme walks, there is no per-entry pending check here. Every
	/// non-null entry is requested, no loading display is shown, and each one advances
	/// m_nNowUpdateCount when m_bCharacterDownLoad is set.
	/// </summary>
	public IEnumerator Cor_StartCharacterDownload()
	{
		isBreakCharacterDownload = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		int iCount = 0;
		for (; iCount < SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllCharacterCount; iCount++)
		{
			if (SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[iCount] == null)
			{
				continue;
			}
			isBreakCharacterDownload = true;
			// Two indices are passed: iCount + 1 locates the list slot to mark, while the entry's
			// own iIndex is what goes to the server call. Example: slot 0 holding iIndex 7 calls
			// cor_CharacterDownLoad(1, 7).
			yield return StartCoroutine(cor_CharacterDownLoad(iCount + 1, SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[iCount].iIndex));
			if (iCount + 1 == SingletonNotCreate<CAssetBundleManager>.Instance.m_nAllCharacterCount)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = false;
			}
			if (isBreakCharacterDownload)
			{
				break;
			}
			if (SingletonNotCreate<CAssetBundleManager>.Instance.m_bCharacterDownLoad)
			{
				SingletonNotCreate<CAssetBundleManager>.Instance.m_nNowUpdateCount++;
			}
		}
	}

	public IEnumerator cor_CharacterDownLoad(int nListIndex, int nCharacterIndex)
	{
		yield return StartCoroutine(Singleton<MyInfo>.Instance.CorKakaoCharacter(nCharacterIndex, delegate(int result)
		{
			if (result == 1)
			{
				isBreakCharacterDownload = false;
				SingletonNotCreate<CFileManger>.Instance.listCharacterBundle[nListIndex - 1].iDownLoad = 1;
				SingletonNotCreate<CFileManger>.Instance.SaveCharacterBundleFile();
			}
			else
			{
				// Any result other than 1 counts as failure here, not only 0, and shows the
				// data-sync-failed alert. Confirming it restarts this coroutine with the same two
				// indices.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAlertMessage(Map_Define.emAlertPopupType.emAlertPopupType_DataSyncFailed, delegate(Map_Define.emAlertPopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						StartCoroutine(cor_CharacterDownLoad(nListIndex, nCharacterIndex));
					}
				});
			}
		}));
		while (isBreakCharacterDownload)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Runs the reply routing as its own coroutine, so the POST callback that calls it returns
	/// without waiting.
	/// </summary>
	private void Check_GlobalType1002Result(bool isUserNull, int nLocale, string uid)
	{
		StartCoroutine(cor_CheckGlobalType1002Result(isUserNull, nLocale, uid));
	}

	private IEnumerator cor_CheckGlobalType1002Result(bool isUserNull, int nLocale, string uid)
	{
		// With isUserNull set, only nLocale == -1 leads anywhere, and any other locale does
		// nothing. GetGlobalUserInfoToGameServer always passes -1 and uid "-1" on this path, so
		// the uid test below fails and UpdateChannelConnection is chosen.
		if (isUserNull)
		{
			if (nLocale == -1)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
				CEncPlayerPreData.SetEncString("FirstGameStart", "1");
				// LoadChannelConnection needs both a uid other than "-1" and
				// isFirstFBLoginContinue false; if either fails, UpdateChannelConnection is
				// selected.
				if (!SingletonNotCreate<CLoginWrapper>.Instance.isFirstFBLoginContinue && !uid.Equals("-1"))
				{
					SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
				}
				else
				{
					SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.UpdateChannelConnection);
				}
			}
		}
		else
		{
			// nLocale is not read on this branch. It always clears m_bPassLanguage and records
			// FirstGameStart before choosing.
			SingletonNotCreate<CMainSceneManager>.Instance.m_bPassLanguage = false;
			CEncPlayerPreData.SetEncString("FirstGameStart", "1");
			// A uid of "-3" goes straight to LoadChannelConnection without consulting any stored
			// prefs.
			if (uid.Equals("-3"))
			{
				SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
			}
			else if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerShowPrologN, 1) == 1 || CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.keyPlayerGameStart, 0) == 0)
			{
				SingletonNotCreate<CLoginWrapper>.Instance.Select_Option(NMChannelConnectOptionType.LoadChannelConnection);
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupWelcomeBack(Map_Define.emAlertPopupType.emAlertPopupType_DataSync);
			}
		}
		// Yields one frame; all decisions above run synchronously on the first step.
		yield return 0;
	}

	public IEnumerator GetGlobalUserInfoToGameServer(string cpid, string spid, string strFBId)
	{
		// A null or empty id is sent as "-1", and that substituted value is also what gets stored
		// under keyFacebookId.
		string strCID = strFBId;
		if (string.IsNullOrEmpty(strCID))
		{
			strCID = "-1";
		}
		// Both ids are stored before the request, regardless of its outcome.
		// setKakaoUserInfoToGameServer later reads keyBeforeGeustPID back as beforePid.
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyBeforeGeustPID, cpid);
		CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyFacebookId, strCID);
		// locale falls back to m_LanguageDefalut when keyLanguageCD was never stored.
		string postData = "type=10102&pid=" + spid + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS + "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) + "&fb=" + strCID + "&cpid=" + cpid;
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				string text = (string)jsonData["uid"];
				// A server uid of "-1" is routed down the isUserNull path.
				if (text.Equals("-1"))
				{
					Check_GlobalType1002Result(true, -1, text);
				}
				else
				{
					// A fresh mGetUserInfo is built for each known-user reply. heart is parsed as
					// an int, while gold, ruby and mapMax are kept as strings.
					mGetUserInfo = new CFileManger.mcd_UserInfoNew();
					mGetUserInfo.iHeart = jsonData["heart"].AsInt;
					mGetUserInfo.strUser_gold = (string)jsonData["gold"];
					mGetUserInfo.strUser_ruby = (string)jsonData["ruby"];
					mGetUserInfo.strStage_max = (string)jsonData["mapMax"];
					string text2 = (string)jsonData["locale"];
					// A missing or empty locale becomes "-1". In that case -1 is passed directly
					// instead of the Change_LangCodeIndex result, although that conversion still
					// runs first.
					if (string.IsNullOrEmpty(text2))
					{
						text2 = "-1";
					}
					int nLocale = SingletonNotCreate<CMainSceneManager>.Instance.Change_LangCodeIndex(text2);
					if (text2.Equals("-1"))
					{
						Check_GlobalType1002Result(false, -1, text);
					}
					else
					{
						Check_GlobalType1002Result(false, nLocale, text);
					}
				}
				// isOnline is set on every OK reply, including the uid "-1" case.
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				// On a failed request, a device that already completed a first login continues
				// through OffLineLogin; otherwise the offline popup for this request type is
				// shown.
				if (SingletonNotCreate<CMainSceneManager>.Instance.Get_FristLoginOk())
				{
					SingletonNotCreate<CLoginGlobal>.Instance.OffLineLogin();
				}
				else
				{
					SingletonNotCreate<CLoginGlobal>.Instance.ShowOfflinePop(emFailedConnectPopup.TYPE1002);
				}
			}
		}));
		yield return 0;
	}

	/// <summary>
	/// Builds and posts the full login sync request, then holds the caller until
	/// _bBreakKakaoUserInfoToGameServer is cleared. The body is assembled in stages: identity and
	/// auth from encrypted prefs, channel fields, device info and reward flags, client inventory,
	/// then device ids.
	/// </summary>
	public IEnumerator setKakaoUserInfoToGameServer(bool bRetry)
	{
		_bBreakKakaoUserInfoToGameServer = true;
		SingletonNotCreate<CLoginWrapper>.Instance.IsBreak = true;
		// Creates the shared static mcd_userInfo when it is still null, so later code sees a
		// non-null holder.
		if (CFileManger.mcd_userInfo == null)
		{
			CFileManger.mcd_userInfo = new CFileManger.mcd_UserInfoNew();
		}
		string postData = null;
		CrittercismInit.SetUserName(CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID));
		postData = "type=10002&pid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyPlayerId, StatusManager.Instance.PlayerID) + "&auth=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, "-1") + "&ver=" + Singleton<MyGameInfo>.Instance.VER + "&os=" + Singleton<MyInfo>.Instance.myOS + "&locale=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut) + "&token=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserToken, null);
		string text;
		// With isFBLogin set, the channel fields come from mcd_MyFacebookInfo; otherwise every
		// channel field is sent as -1 with a fixed ctype.
		if (SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin)
		{
			text = postData;
			postData = text + "&hashedUserKey=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strHashedUser_Key + "&cid=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strChannel_ID + "&cname=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strNick_Name + "&cpicture=" + SingletonNotCreate<CFileManger>.Instance.mcd_MyFacebookInfo.strProfile_URL + "&ctype=facebook&cblock=-1&registrationId=" + SingletonNotCreate<CMainSceneManager>.Instance.m_strRegistrationID;
		}
		else
		{
			postData += "&hashedUserKey=-1&cid=-1&cname=-1&cpicture=-1&ctype=fenreto&cblock=-1&registrationId=" + SingletonNotCreate<CMainSceneManager>.Instance.m_strRegistrationID;
		}
		// CorCheck_LocalPushGift is started without being awaited, so it runs alongside the rest
		// of this method. The LocalPushGift value read a few lines below is whatever is stored at
		// that moment.
		StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.CorCheck_LocalPushGift());
		string strDisplay = string.Empty;
		strDisplay = CScreenManager.Instance.m_MyPhoneScreenW + " X " + CScreenManager.Instance.m_MyPhoneScreenH;
		string text2 = "0";
		// facebookSignReward is "1" when the FirstFacebook pref is "0" or absent (its default is
		// "0"), and "0" for any other stored value.
		if (CEncPlayerPreData.GetEncString("FirstFacebook", "0").Equals("0"))
		{
			text2 = "1";
		}
		else
		{
			text2 = "0";
		}
		text = postData;
		postData = text + "&display=" + strDisplay + "&device=" + SystemInfo.deviceModel + "&localPushReward=" + CEncPlayerPreData.GetEncInt("LocalPushGift", 0) + "&facebookSignReward=" + text2;
		SingletonNotCreate<CMainSceneManager>.Instance.Set_LocalPush();
		// A first login (strKey_FirstLoginOk still 0) or a missing user-info file sends -1 for
		// every client field. Otherwise the file is loaded before the SendUserDataSyc text is
		// appended.
		if (CEncPlayerPreData.GetEncInt(Singleton<MyGameInfo>.Instance.mcd_playerPreKeys.strKey_FirstLoginOk, 0) == 0 || !SingletonNotCreate<CFileManger>.Instance.IsExistUserInfoFile())
		{
			postData += "&clientItemBrush=-1&clientItemWand=-1&clientItemHammer=-1&clientItemMove3=-1&clientRuby=-1&clientGold=-1&clientHeart=-1&clientHeartTime=-1&clientTicketTime=-1&clientMapCurrent=-1&clientMapMax=-1";
		}
		else
		{
			SingletonNotCreate<CFileManger>.Instance.LoadUserInfoFile();
			postData += SendUserDataSyc();
		}
		// udid stays "-1" when no CLocaleManager instance exists.
		string strTmpUdid = "-1";
		if (SingletonNotCreate<CLocaleManager>.Instance != null)
		{
			strTmpUdid = SingletonNotCreate<CLocaleManager>.Instance.dk;
		}
		text = postData;
		postData = text + "&beforePid=" + CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyBeforeGeustPID, "-1") + "&udid=" + strTmpUdid + "&memory=" + SingletonNotCreate<CMainSceneManager>.Instance.m_nTotalRam;
		// The reply is handed to CorKakaoSetUserInfoResult as a separate coroutine, and this
		// method does not read the result itself.
		yield return StartCoroutine(Singleton<CWWWManager>.Instance.POST(SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			StartCoroutine(CorKakaoSetUserInfoResult(jsonData, result));
		}));
		// Nothing in this method clears the flag, so the wait ends only when it is cleared outside
		// this method.
		while (_bBreakKakaoUserInfoToGameServer)
		{
			yield return 0;
		}
	}
}
