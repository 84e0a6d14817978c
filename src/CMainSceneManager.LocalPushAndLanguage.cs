/*
 * Handles popup teardown, scheduled local notifications, pause/resume timeouts and language-code
 * mapping for the main scene manager, along with the tutorial popup and the title-scene restart
 * flows. The local push state lives in encrypted prefs. Set_LocalPush records "LocalPushTime"
 * while the "LocalPushGift" flag is 0. CorCheck_LocalPushGift later compares that time with now
 * and raises the flag to 1 or 2, which changes which notifications Set_LocalPush schedules. The
 * four integer language mappers share one index scheme from 0 to 13.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager>
{
	/// <summary>
	/// Destroys each tracked popup object that exists, restores the top UI and camera when on the
	/// map scene, and then resets game info. References are not nulled here, but Unity's overloaded
	/// null comparison makes destroyed objects test as null once destruction completes, so later
	/// null checks still work.
	/// </summary>
	public void Destroy_AllPopup()
	{
		if (m_ObjPopupMessage != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupMessage);
		}
		if (m_ObjPopupUpdate != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupUpdate);
		}
		if (m_ObjPopupUpdateReward != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupUpdateReward);
		}
		if (m_ObjPopupPushReward != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupPushReward);
		}
		if (_ObjPopupAchievement != null)
		{
			UnityEngine.Object.Destroy(_ObjPopupAchievement);
		}
		if (_ObjPopupAchievementFinish != null)
		{
			UnityEngine.Object.Destroy(_ObjPopupAchievementFinish);
		}
		if (m_ObjPopupInviteReward != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupInviteReward);
		}
		if (m_ObjPopupRequestHeart != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupRequestHeart);
		}
		if (m_ObjPopupBoast != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBoast);
		}
		if (m_ObjPopupBoastFriendList != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBoastFriendList);
		}
		if (m_ObjPopupTextMessage != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupTextMessage);
		}
		if (m_ObjPopupRanking != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupRanking);
		}
		if (m_ObjPopupThemeDownLoad != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupThemeDownLoad);
		}
		if (m_ObjPopupCheckBuyItem != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupCheckBuyItem);
		}
		if (m_ObjPopupShop != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupShop);
		}
		if (m_ObjPopupBuyInfinityItem != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBuyInfinityItem);
		}
		if (m_ObjPopupAttend != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupAttend);
		}
		if (m_ObjPopupUserInfo != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupUserInfo);
		}
		if (m_ObjPopupAskFriend != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupAskFriend);
		}
		if (m_ObjPopupInfinityReady != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupInfinityReady);
		}
		if (m_ObjPopupInfinityResult != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupInfinityResult);
		}
		if (m_ObjPopupSocial != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupSocial);
		}
		if (m_ObjPopupTutorial != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupTutorial);
		}
		if (_ObjPopupDontSendHeart != null)
		{
			UnityEngine.Object.Destroy(_ObjPopupDontSendHeart);
		}
		if (m_ObjPopupResult != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupResult);
		}
		if (m_ObjPopupSupport != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupSupport);
		}
		if (m_ObjPopupRankingReward != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupRankingReward);
		}
		if (m_ObjPopupRankingRewardDesc != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupRankingRewardDesc);
		}
		if (m_ObjPopupSetting != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupSetting);
		}
		if (m_ObjPopupMyGrade != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupMyGrade);
		}
		if (m_ObjPopupBuyInfinityInGame != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBuyInfinityInGame);
		}
		if (m_ObjPopupInGameSetting != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupInGameSetting);
		}
		if (m_ObjPopupBuyItem != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBuyItem);
		}
		if (m_ObjPopupMainEvent != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupMainEvent);
		}
		if (_ObjPopupHellOfFrame != null)
		{
			UnityEngine.Object.Destroy(_ObjPopupHellOfFrame);
		}
		if (m_ObjPopupStoryBook != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupStoryBook);
		}
		if (m_ObjPopupDetailEvent != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupDetailEvent);
		}
		if (_ObjPopupOffline != null)
		{
			UnityEngine.Object.Destroy(_ObjPopupOffline);
		}
		if (m_ObjPopupStageReady != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupStageReady);
		}
		if (m_ObjPopupServey != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupServey);
		}
		if (m_ObjPopupTicket != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupTicket);
		}
		if (m_ObjPopupExit != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupExit);
		}
		if (m_ObjPopupShopDesc != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupShopDesc);
		}
		if (m_ObjPopupNoMoreLives != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupNoMoreLives);
		}
		if (m_ObjPopupShowMail != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupShowMail);
		}
		if (m_ObjPopupBuyEpisode != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupBuyEpisode);
		}
		if (m_ObjPopupMailBox != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupMailBox);
		}
		if (m_ObjPopupNewEpisode != null)
		{
			UnityEngine.Object.Destroy(m_ObjPopupNewEpisode);
		}
		// The top UI and map camera are restored only when the loaded level is the map scene, and
		// the camera step also needs the scene-change manager's type to be MapScene.
		if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
		{
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			}
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				// Invoke calls Init_MapCamera by name after 0.2 seconds, so renaming that method
				// breaks this call at runtime rather than at compile time.
				base.Invoke("Init_MapCamera", 0.2f);
			}
		}
		Singleton<MyGameInfo>.Instance.ResetData();
	}

	/// <summary>
	/// Decides whether a local-push gift is due from how long ago Set_LocalPush stored
	/// "LocalPushTime". At least 3 days (259200 s) but under 7 days (604800 s) sets the count and
	/// show-index to 1, and 7 days or more sets them to 2. The flag is persisted, so later calls
	/// take the else branch and report count 0. Example: stored 1000000 and now 1300000 give an
	/// elapsed 300000, which falls in the first band and yields 1.
	/// </summary>
	public IEnumerator CorCheck_LocalPushGift()
	{
		if (CEncPlayerPreData.GetEncInt("LocalPushGift", 0) == 0)
		{
			int lTime2 = 259200;
			int lTime3 = 604800;
			// A missing key defaults to the current time, so elapsed is 0 and no gift is granted.
			string tmpTime = CEncPlayerPreData.GetEncString("LocalPushTime", string.Format("{0}", getNowTime()));
			int nowTime = getNowTime();
			int lastTime = 0;
			// An unparsable stored value ends the coroutine without changing the count or the
			// flag.
			if (!int.TryParse(tmpTime, out lastTime))
			{
				yield break;
			}
			int nSubTime = nowTime - lastTime;
			int nCoolTime = lTime2;
			int nCoolTime2 = lTime3;
			if (nSubTime >= nCoolTime && nSubTime < nCoolTime2)
			{
				m_nLocalPushCount = 1;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nShowLocalPushIndex = 1;
				CEncPlayerPreData.SetEncInt("LocalPushGift", 1);
			}
			// The two ranges don't overlap, so at most one branch runs. An elapsed time under 3
			// days, or a negative one, leaves everything unchanged.
			if (nSubTime >= nCoolTime2)
			{
				m_nLocalPushCount = 2;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nShowLocalPushIndex = 2;
				CEncPlayerPreData.SetEncInt("LocalPushGift", 2);
			}
		}
		else
		{
			m_nLocalPushCount = 0;
		}
		yield return 0;
	}

	/// <summary>
	/// Cancels scheduled notifications by id and message text. With bAll it cancels ids 6, 7, 8, 12
	/// and 13, plus ids 9 and 10 with each of three messages. Otherwise it cancels only 12 and 13,
	/// the pair Set_LocalPush schedules while the gift flag is still 0.
	/// </summary>
	public void UnSet_LocalPush(bool bAll)
	{
		if (bAll)
		{
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(6, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(7, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(8, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(9, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(10, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(12, CLocalizeManager.GetLocalizeText("ID_LocalPush_CollectSave"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(13, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicHammerInBox"));
		}
		else
		{
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(12, CLocalizeManager.GetLocalizeText("ID_LocalPush_CollectSave"));
			SingletonNotCreate<CLoginWrapper>.Instance.UnSet_LocalPush(13, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicHammerInBox"));
		}
	}

	/// <summary>
	/// Schedules only from the title or map scene, and only when the game-push setting is 1. Id 6
	/// is always scheduled, and then the gift flag picks ids 12/13 (flag 0) or 7/8 (flag set). The
	/// delays are 86400, 259200 and 604800, each multiplied by 1000; those are the 1-, 3- and 7-day
	/// second counts.
	/// </summary>
	public void Set_LocalPush()
	{
		if (!Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene) && !Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
		{
			return;
		}
		if (Singleton<MyPlayerPrefManager>.Instance.Get_SetupGamePush() == 1)
		{
			long lTime = 86400000L;
			long lTime2 = 259200000L;
			long lTime3 = 604800000L;
			SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(6, lTime, CLocalizeManager.GetLocalizeText("ID_LocalPush_SaveFriend"));
			if (CEncPlayerPreData.GetEncInt("LocalPushGift", 0) == 0)
			{
				// The time is stamped on every call while the flag is 0, so CorCheck_LocalPushGift
				// measures from the most recent scheduling, not the first.
				CEncPlayerPreData.SetEncString("LocalPushTime", string.Format("{0}", getNowTime()));
				SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(12, lTime2, CLocalizeManager.GetLocalizeText("ID_LocalPush_CollectSave"));
				SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(13, lTime3, CLocalizeManager.GetLocalizeText("ID_LocalPush_MagicHammerInBox"));
			}
			else
			{
				SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(7, lTime2, CLocalizeManager.GetLocalizeText("ID_LocalPush_HelpFriend"));
				SingletonNotCreate<CLoginWrapper>.Instance.Set_LocalPush(8, lTime3, CLocalizeManager.GetLocalizeText("ID_LocalPush_CatchConst"));
			}
		}
	}

	/// <summary>
	/// Pausing stores the current time. Resuming on the map scene measures the time away and shows
	/// the time-over popup if it reached the cooldown. Both cooldown keys are rewritten first on
	/// every call, so the values read back are 21600 s (6 hours) and 10800 s (3 hours).
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		CEncPlayerPreData.SetEncInt("TimeOutCoolTime", 21600);
		CEncPlayerPreData.SetEncInt("TimeOutCoolTime2", 10800);
		if (pause)
		{
			CEncPlayerPreData.SetEncInt("TimeOutSaveTime", getNowTime());
		}
		else if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
		{
			string tmpKeyStr = null;
			int nDefTime = 0;
			// The MapScene type uses the 3-hour limit and every other type the 6-hour one.
			// Example: paused at 1000 and resumed at 12000 on MapScene gives 11000 >= 10800, so
			// the popup appears.
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				tmpKeyStr = "TimeOutCoolTime2";
				nDefTime = 10800;
			}
			else
			{
				tmpKeyStr = "TimeOutCoolTime";
				nDefTime = 21600;
			}
			int saveTime = 0;
			int coolTime = 0;
			// With no saved pause time the default is now, which makes the elapsed time 0 and
			// suppresses the popup.
			saveTime = CEncPlayerPreData.GetEncInt("TimeOutSaveTime", getNowTime());
			int getTime = getNowTime();
			coolTime = CEncPlayerPreData.GetEncInt(tmpKeyStr, nDefTime);
			int subTime = getTime - saveTime;
			if (subTime >= coolTime)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_TimeOver, string.Empty, null);
			}
		}
	}

	/// <summary>
	/// Seconds since the Unix epoch, truncated to int; this is the shared clock for the push and
	/// pause checks here.
	/// </summary>
	public int getNowTime()
	{
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	/// <summary>
	/// Whole days since the Unix epoch; TimeSpan.Days drops the partial day.
	/// </summary>
	public int getNowTimeDay()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).Days;
	}

	/// <summary>
	/// Only failures are recorded. The counter whose key is the prefix plus the current result's
	/// stage number is incremented and flushed with PlayerPrefs.Save.
	/// </summary>
	public void Set_FailOrSuccess(bool bSuccess, int nScore)
	{
		if (!bSuccess)
		{
			int getIntCount2 = PlayerPrefs.GetInt("OpenGraphFailCoun" + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_no, 0);
			getIntCount2++;
			PlayerPrefs.SetInt("OpenGraphFailCoun" + SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_no, getIntCount2);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Returns true for carrier-data or local-area reachability and false for NotReachable. This
	/// reflects the device's network route, not whether any server actually answers.
	/// </summary>
	public bool CheckReachAbliltyNetwork()
	{
		bool _isReachable = false;
		NetworkReachability _reachabilityInfo = Application.internetReachability;
		if (_reachabilityInfo == NetworkReachability.NotReachable)
		{
			_isReachable = false;
		}
		else if (_reachabilityInfo == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			_isReachable = true;
		}
		else if (_reachabilityInfo == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			_isReachable = true;
		}
		return _isReachable;
	}

	/// <summary>
	/// Maps an English language name to a short code. Unknown names fall back to "en", and
	/// "Chinese" maps to "tw". A null argument throws, because Equals is called on it.
	/// </summary>
	public string Change_LangCodeISO(string nCode)
	{
		string returnString = string.Empty;
		if (nCode.Equals("English"))
		{
			returnString = "en";
		}
		else if (nCode.Equals("Korean"))
		{
			returnString = "ko";
		}
		else if (nCode.Equals("French"))
		{
			returnString = "fr";
		}
		else if (nCode.Equals("German"))
		{
			returnString = "de";
		}
		else if (nCode.Equals("Spanish"))
		{
			returnString = "es";
		}
		else if (nCode.Equals("Italian"))
		{
			returnString = "it";
		}
		else if (nCode.Equals("Japanese"))
		{
			returnString = "ja";
		}
		else if (nCode.Equals("Portuguese"))
		{
			returnString = "pt";
		}
		else if (nCode.Equals("Thai"))
		{
			returnString = "th";
		}
		else if (nCode.Equals("Indonesian"))
		{
			returnString = "id";
		}
		else if (nCode.Equals("Chinese"))
		{
			returnString = "tw";
		}
		else if (nCode.Equals("Turkish"))
		{
			returnString = "tr";
		}
		else if (nCode.Equals("Russian"))
		{
			returnString = "ru";
		}
		else
		{
			returnString = "en";
		}
		return returnString;
	}

	/// <summary>
	/// Index-to-language-name map on the shared 0-13 scheme. There is no default, so an index
	/// outside these cases returns an empty string.
	/// </summary>
	public string Change_LangCode(int nCode)
	{
		string returnString = string.Empty;
		switch (nCode)
		{
		case 0:
			returnString = "English";
			break;
		case 1:
			returnString = "Chinese";
			break;
		case 2:
			returnString = "Korean";
			break;
		case 3:
			returnString = "French";
			break;
		case 4:
			returnString = "German";
			break;
		case 10:
			returnString = "Spanish";
			break;
		case 5:
			returnString = "Italian";
			break;
		case 7:
			returnString = "Japanese";
			break;
		case 8:
			returnString = "Portuguese";
			break;
		case 12:
			returnString = "Twiwan";
			break;
		case 11:
			returnString = "Thai";
			break;
		case 6:
			returnString = "Indonesian";
			break;
		case 13:
			returnString = "Turkish";
			break;
		case 9:
			returnString = "Russian";
			break;
		}
		return returnString;
	}

	/// <summary>
	/// Index-to-image-name map on the same 0-13 scheme. Some names differ from Change_LangCode, and
	/// unmapped indexes return an empty string.
	/// </summary>
	public string Change_LangImageCode(int nCode)
	{
		string returnString = string.Empty;
		switch (nCode)
		{
		case 0:
			returnString = "English";
			break;
		case 1:
			returnString = "China";
			break;
		case 2:
			returnString = "Korean";
			break;
		case 3:
			returnString = "French";
			break;
		case 4:
			returnString = "Dutch";
			break;
		case 10:
			returnString = "Spanish";
			break;
		case 5:
			returnString = "Italian";
			break;
		case 7:
			returnString = "Japanese";
			break;
		case 11:
			returnString = "Thai";
			break;
		case 8:
			returnString = "Portuguese";
			break;
		case 12:
			returnString = "Taiwan";
			break;
		case 6:
			returnString = "Indonesian";
			break;
		case 13:
			returnString = "Turkish";
			break;
		case 9:
			returnString = "Russian";
			break;
		}
		return returnString;
	}

	/// <summary>
	/// Index-to-code map and the inverse of Change_LangCodeIndex over 0-13: 10 gives "es", and "es"
	/// gives back 10. Any other index falls back to "en".
	/// </summary>
	public string Change_LangCodeName(int nCode)
	{
		string returnString = string.Empty;
		switch (nCode)
		{
		case 0:
			returnString = "en";
			break;
		case 1:
			returnString = "zh";
			break;
		case 2:
			returnString = "ko";
			break;
		case 3:
			returnString = "fr";
			break;
		case 4:
			returnString = "de";
			break;
		case 10:
			returnString = "es";
			break;
		case 5:
			returnString = "it";
			break;
		case 7:
			returnString = "ja";
			break;
		case 11:
			returnString = "th";
			break;
		case 8:
			returnString = "pt";
			break;
		case 12:
			returnString = "tw";
			break;
		case 6:
			returnString = "id";
			break;
		case 13:
			returnString = "tr";
			break;
		case 9:
			returnString = "ru";
			break;
		default:
			returnString = "en";
			break;
		}
		return returnString;
	}

	/// <summary>
	/// Code-to-index map. Unknown codes, the empty string and null all reach the default of 0,
	/// which Change_LangCodeName turns back into "en".
	/// </summary>
	public int Change_LangCodeIndex(string strCode)
	{
		int returnString = 0;
		switch (strCode)
		{
		case "en":
			returnString = 0;
			break;
		case "zh":
			returnString = 1;
			break;
		case "ko":
			returnString = 2;
			break;
		case "fr":
			returnString = 3;
			break;
		case "de":
			returnString = 4;
			break;
		case "es":
			returnString = 10;
			break;
		case "it":
			returnString = 5;
			break;
		case "ja":
			returnString = 7;
			break;
		case "th":
			returnString = 11;
			break;
		case "pt":
			returnString = 8;
			break;
		case "tw":
			returnString = 12;
			break;
		case "id":
			returnString = 6;
			break;
		case "tr":
			returnString = 13;
			break;
		case "ru":
			returnString = 9;
			break;
		default:
			returnString = 0;
			break;
		}
		return returnString;
	}

	/// <summary>
	/// Checks each character with char.IsNumber, which also accepts non-ASCII digits and other
	/// Unicode numerals. An empty string returns true.
	/// </summary>
	private bool IsNumeric(string value)
	{
		string text = value;
		for (int i = 0; i < text.Length; i++)
		{
			char p = text[i];
			if (!char.IsNumber(p))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Always returns false, whatever popups are open.
	/// </summary>
	public bool Check_ActivePopup()
	{
		return false;
	}

	/// <summary>
	/// Starts the coroutine that builds the tutorial popup under the Root2 offset object.
	/// </summary>
	public void Show_TutorialPopupRoot2(string[] strTutorialIndexs, int nTutorialIndex)
	{
		StartCoroutine(Cor_Show_TutorialPopupRoot2(strTutorialIndexs, nTutorialIndex));
	}

	/// <summary>
	/// Creates the popup only when none exists, so repeated calls while it is shown do nothing. The
	/// prefab is loaded from Resources on first use and stays cached until
	/// Destroy_TutorialPopupRoot2 clears it.
	/// </summary>
	private IEnumerator Cor_Show_TutorialPopupRoot2(string[] strTutorialIndexs, int nTutorialIndex)
	{
		if (m_ObjPopupTutorial == null)
		{
			if (Prefab_PopupTutorial == null)
			{
				Prefab_PopupTutorial = Resources.Load("NewResources/Prefabs/Popup/Popup_Tutorial") as GameObject;
			}
			m_ObjPopupTutorial = UnityEngine.Object.Instantiate(Prefab_PopupTutorial, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// new parent instead of preserving its world placement.
			m_ObjPopupTutorial.transform.SetParent(m_Root2Offset.transform, false);
			m_ObjPopupTutorial.transform.localScale = new Vector3(1f, 1f, 1f);
			// The manager's own GameObject is handed to the popup along with the tutorial ids and
			// the start index.
			m_ObjPopupTutorial.GetComponent<CPopupTutorial>().Init_Popup(base.gameObject, strTutorialIndexs, nTutorialIndex);
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		yield return 0;
	}

	/// <summary>
	/// Does nothing when no tutorial popup exists. Otherwise it destroys the popup and drops the
	/// cached prefab. It then appends a tutorial-end record (time, language, OS, stage) to the log
	/// list and saves it. When m_bSendLog is set, it reloads the file and starts the upload
	/// coroutine.
	/// </summary>
	public void Destroy_TutorialPopupRoot2()
	{
		if (!(m_ObjPopupTutorial != null))
		{
			return;
		}
		UnityEngine.Object.Destroy(m_ObjPopupTutorial);
		m_ObjPopupTutorial = null;
		Prefab_PopupTutorial = null;
		SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialEndInfoFile();
		string strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		CLogFileManager.mcd_TutorialInfo tmp = new CLogFileManager.mcd_TutorialInfo();
		tmp.strNow_Time = strNow_Time;
		// The stored language code is read with the game-info default as the fallback.
		tmp.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		tmp.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		tmp.strStage = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.strStage;
		SingletonNotCreate<CLogFileManager>.Instance.listTutorialEndInfo.Add(tmp);
		SingletonNotCreate<CLogFileManager>.Instance.SaveTutorialEndInfoFile();
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			SingletonNotCreate<CLogFileManager>.Instance.LoadTutorialEndInfoFile();
			StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendTutorialEndAllInfo());
		}
	}

	/// <summary>
	/// Destroys the title object if present and resets the title flags. It then destroys all popups
	/// and switches scene: from the title scene it goes to the second title scene, otherwise to the
	/// title scene. Init_MainScene runs afterwards in this same call.
	/// </summary>
	public void RemoveTitleSceneAndGoTitleScene()
	{
		GameObject tmpTitle = GameObject.Find(SceneManager.m_strFindTitleObj);
		if (tmpTitle != null)
		{
			if (Application.loadedLevelName.Equals(SceneManager.strSceneNameTitleScene))
			{
				SingletonNotCreate<CTitleSceneInitManager>.Instance.DestroyResourceData();
				Singleton<MyInfo>.Instance.m_bTitleHttpOk = false;
				Singleton<MyInfo>.Instance.m_bTitleTouch = false;
				UnityEngine.Object.DestroyObject(tmpTitle);
				tmpTitle = null;
			}
			else
			{
				// Outside the title scene, the map first-start flag is also cleared and the scene
				// type is set to TitleScene.
				SingletonNotCreate<CTitleSceneInitManager>.Instance.DestroyResourceData();
				Singleton<MyInfo>.Instance.m_bTitleHttpOk = false;
				Singleton<MyInfo>.Instance.m_bTitleTouch = false;
				SingletonNotCreate<CSceneChageManager>.Instance.m_bMapSceneFirstStartOk = false;
				SingletonNotCreate<CSceneChageManager>.Instance.emType = CSceneChageManager.emSceneType.TitleScene;
				UnityEngine.Object.DestroyObject(tmpTitle);
				tmpTitle = null;
			}
		}
		if (SceneManager.GetCurrentSceneName().Equals(SceneManager.strSceneNameTitleScene))
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
			m_bMapStartHeartTime = false;
			Singleton<MyGameInfo>.Instance.isBeforGameScene = false;
			SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene2);
		}
		else
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Destroy_AllPopup();
			m_bMapStartHeartTime = false;
			Singleton<MyGameInfo>.Instance.isBeforGameScene = false;
			SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Init_MainScene();
	}

	/// <summary>
	/// Resets main-scene and login state, clears the object pool when one exists, and empties the
	/// login check list. It then switches to the title scene and hides the indicator.
	/// </summary>
	public void ReStartTiltleScene()
	{
		Init_MainScene();
		m_bMapStartHeartTime = false;
		SingletonNotCreate<CLoginGlobal>.Instance.Init_Value();
		if (CPoolManager.instance != null)
		{
			CPoolManager.Instance.Object_Clear();
		}
		SingletonNotCreate<CLoginWrapper>.Instance.listCheckLogin.Clear();
		SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
	}
}
