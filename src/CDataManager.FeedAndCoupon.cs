/*
 * Coroutines on the CDataManager singleton that post form-encoded requests to the game server for
 * friend feed rewards, an open event, episode stage lists, coupons and quest or gift claims, plus
 * local handlers for item purchases and fail rewards. Each network method builds a query string of
 * a type code, uid, encoded auth hash, version and OS, then yields on CWWWManager.POST and handles
 * the JSON in a delegate that also sets MyInfo.isOnline. The feed, open-event and stage-list calls
 * each own an isBreak flag that a trailing loop polls, so the caller resumes only once the
 * callback has settled the outcome. SendBuyItemDataToSever reads mcd_sendBuyItem.iItem_type, so
 * that record must be filled before the call. The buy helpers change mcd_userInfo balances, append
 * log entries, save files and refresh whichever UI managers exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using SimpleJSON;
using UnityEngine;

public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// Posts request type 45 with the stored _lFeedNum and the feed type. On success it updates the
	/// feed count and next timer on CMainSceneManager. When bSetItem is true it also stores the
	/// reward item and appends a lottery log entry. A feedNo in the response replaces _lFeedNum for
	/// the next call.
	/// </summary>
	public IEnumerator SendFriendFeedToServer(bool bSetItem, int feedType)
	{
		// A claim (bSetItem true) posts feed=0 and anything else posts feed=1; e.g.
		// SendFriendFeedToServer(false, 2) sends feed=1&feedType=2.
		int nFeedState;
		if (bSetItem)
		{
			nFeedState = 0;
		}
		else
		{
			nFeedState = 1;
		}

		// string.Concat over the object array formats each int and long with ToString, giving a
		// body such as type=45&uid=...&feed=0&feedNo=... in this exact field order.
		string postData = string.Concat(new object[]
		{
			"type=",
			45,
			"&uid=",
			CFileManger.mcd_userInfo.strUser_no,
			"&feed=",
			nFeedState,
			"&feedNo=",
			this._lFeedNum,
			"&feedType=",
			feedType,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		// The outer coroutine waits for POST to finish; the delegate receives the parsed JSON and
		// a result code, and only emWWWResult_OK is treated as success.
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				// Clearing the flag on success also releases an earlier copy of this coroutine
				// that is still waiting after a failed attempt.
				this.isBreakSendFriendFeedToServer = false;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedCount = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeed].AsInt;
				SingletonNotCreate<CMainSceneManager>.Instance.m_nFeedNextTimer = jsonData[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendFeedTime].AsFloat;
				if (bSetItem)
				{
					// The claimed feed number is spent; the response may supply a new feedNo.
					this._lFeedNum = 0L;
					// A fresh reward object replaces the previous one, so no field from an earlier
					// claim carries over; iDressIndex keeps its initial value when the reward
					// array has only two entries.
					SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem = new CFileManger.mcd_AttendItem();
					SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem.iItem_index = jsonData["reward"][0].AsInt;
					SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem.iItem_count = jsonData["reward"][1].AsInt;
					// The reward array is [item, count] with an optional third dress index.
					if (jsonData["reward"].Count > 2)
					{
						SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem.iDressIndex = jsonData["reward"][2].AsInt;
						// The lottery file is reloaded on both branches, so the new entry is
						// appended to the saved list and not to a stale one.
						SingletonNotCreate<CLogFileManager>.Instance.LoadItemLotteryInfoFile();
					}
					else
					{
						SingletonNotCreate<CLogFileManager>.Instance.LoadItemLotteryInfoFile();
					}
					// The lottery log records feedType as the lottery type and 0 gold spent, since
					// a feed reward costs nothing.
					CLogFileManager.mcd_ItemLotteryInfo item = new CLogFileManager.mcd_ItemLotteryInfo();
					item.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
					item.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
					item.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
					item.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
					item.iLotteryType = feedType;
					item.iItemIdx = SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem.iItem_index;
					item.iItemCount = SingletonNotCreate<CFileManger>.Instance.m_cFeedRewardItem.iItem_count;
					item.iUseGold = 0;
					SingletonNotCreate<CLogFileManager>.Instance.listItemLotteryInfo.Add(item);
					SingletonNotCreate<CLogFileManager>.Instance.SaveItemLotteryInfoFile();
					if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
					{
						// Started without yield, so the upload runs alongside and this callback
						// does not wait for it.
						base.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemLotteryAllInfo());
					}
				}
				// This check runs after the claim reset above, so a feedNo in the response
				// overrides the 0 just stored; without one, a claimed feed leaves _lFeedNum at 0.
				if (jsonData["feedNo"] != null)
				{
					// long.Parse throws if feedNo is present but not numeric.
					this._lFeedNum = long.Parse((string)jsonData["feedNo"]);
				}
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				// The flag is set before the popup opens, so the wait loop at the end holds this
				// coroutine while the user decides.
				this.isBreakSendFriendFeedToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						// The retry runs as a separate coroutine; this one keeps waiting on the
						// shared flag until that retry clears it.
						base.StartCoroutine(this.SendFriendFeedToServer(bSetItem, feedType));
					}
					else
					{
						// Any answer other than 1 releases the waiting coroutine with no result;
						// the feed counters and reward item stay as they were.
						this.isBreakSendFriendFeedToServer = false;
					}
				});
			}
		}));
		// The coroutine stays here while the connect-fail popup is open; the flag clears when a
		// retry succeeds or the user declines, so callers resume only after the outcome is
		// settled.
		while (this.isBreakSendFriendFeedToServer)
		{
			// Each pass waits one frame, so the flag is checked once per frame until a callback
			// clears it.
			yield return 0;
		}
		// One more frame passes after the outcome is settled before the caller resumes.
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Posts request type 60 carrying only the identity fields; the response body is not read, only
	/// the result code. It uses the same indicator, retry popup and wait-flag pattern as the feed
	/// request.
	/// </summary>
	public IEnumerator SendOpenEventToServer()
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		string postData = string.Concat(new object[]
		{
			"type=",
			60.ToString(),
			"&uid=",
			CFileManger.mcd_userInfo.strUser_no,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				Singleton<MyInfo>.Instance.isOnline = true;
				// Clearing the flag here releases this coroutine and any earlier one still waiting
				// after a failed attempt.
				this.isBreakSendOpenEventToServer = false;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				this.isBreakSendOpenEventToServer = true;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						// If the retry fails too it sets the flag true again and opens another
						// popup, so the first coroutine can wait through several rounds.
						base.StartCoroutine(this.SendOpenEventToServer());
					}
					else
					{
						this.isBreakSendOpenEventToServer = false;
					}
				});
			}
		}));
		// The loop exits only on a success or when the user declines a retry.
		while (this.isBreakSendOpenEventToServer)
		{
			yield return 0;
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Downloads per-stage info and play data and saves each stage locally under its stage number.
	/// isLogin suppresses the loading indicator; maxEP is not read.
	/// </summary>
	public IEnumerator GetStageMapListEP(bool isLogin, int maxEP)
	{
		if (!isLogin)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		}
		// The uid field here is CDataManager.nDummyDBNo rather than the user number sent by the
		// other requests.
		string postData = string.Concat(new object[]
		{
			"type=",
			51,
			"&uid=",
			CDataManager.nDummyDBNo,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonResult, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				// The response holds two parallel arrays, "info" and "play", whose entries are
				// paired by position.
				JSONArray infoArray = jsonResult["info"].AsArray;
				JSONArray playArray = jsonResult["play"].AsArray;
				JSONNode playNode = null;
				CFileManger.mcd_StageInfo stageInfo = null;
				CFileManger.mcd_StagePlay stagePlay = null;
				// nIndex advances once per info entry, so info[k] is saved together with play[k];
				// e.g. the third info entry pairs with playArray[2].
				int nIndex = 0;
				foreach (JSONNode infoNode in infoArray)
				{
					stageInfo = new CFileManger.mcd_StageInfo();
					stageInfo.iEpisodeNo = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_episodeNo].AsInt;
					stageInfo.iEpisodeOpen = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_episodeOpen].AsInt;
					stageInfo.iStage = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_stage].AsInt;
					stageInfo.iStar = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_star].AsInt;
					stageInfo.iScore = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_score].AsInt;
					// ToString keeps the friend-rank node as JSON text in the stage record.
					stageInfo.strFriendRankinfo = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_friendrank].ToString();
					// A first boss item of -1 means no boss items, so the second is not read and
					// is forced to -1.
					stageInfo.iBossItem1 = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][0].AsInt;
					if (stageInfo.iBossItem1 != -1)
					{
						stageInfo.iBossItem2 = infoNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StageInfo_bossitem][1].AsInt;
					}
					else
					{
						stageInfo.iBossItem2 = -1;
					}
					// Boss difficulty is carried over from the current local stage info, not taken
					// from the response.
					stageInfo.iBossDifficult = SingletonNotCreate<CFileManger>.Instance.mcd_stageInfo.iBossDifficult;
					// Each stage is saved through SaveStageInfoFile keyed by iStage, before its
					// play data is read.
					SingletonNotCreate<CFileManger>.Instance.SaveStageInfoFile(stageInfo.iStage, stageInfo);
					// The play array is indexed in step with the info array, so it must have at
					// least as many entries or this lookup misses.
					playNode = playArray[nIndex];
					stagePlay = new CFileManger.mcd_StagePlay();
					// The stage sync info and mission list are both stored as JSON text from the
					// play node.
					stagePlay.strSyncstageinfo = playNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_StageInfo].ToString();
					stagePlay.m_strMissionJsonArray = playNode[Singleton<MyGameInfo>.Instance.mcd_jsonKeys.strKey_StagePlay_mission].ToString();
					SingletonNotCreate<CFileManger>.Instance.SaveStagePlayFile(stageInfo.iStage, stagePlay);
					nIndex++;
				}
				if (!isLogin)
				{
					// The indicator is hidden only on the path that showed it.
					SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				}
				Singleton<MyInfo>.Instance.isOnline = true;
				this.isBreakGetStageMapListEP = false;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				// Failure also clears the flag, so this load never retries or shows a popup; the
				// wait loop below exits at once.
				this.isBreakGetStageMapListEP = false;
			}
		}));
		// Nothing here sets this flag to true, so the loop only waits if another caller has set
		// it.
		while (this.isBreakGetStageMapListEP)
		{
			yield return 0;
		}
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Fetches a coupon code (request type 47) into CMainSceneManager.m_strCouponNumber. Without
	/// user info it returns at once and posts nothing.
	/// </summary>
	public IEnumerator ReciveCouponToSever()
	{
		if (CFileManger.mcd_userInfo == null)
		{
			yield break;
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		string postData = string.Concat(new object[]
		{
			"type=",
			47.ToString(),
			"&uid=",
			CFileManger.mcd_userInfo.strUser_no,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				// A failed coupon fetch only hides the indicator: no retry and isOnline is left as
				// it was.
				SingletonNotCreate<CMainSceneManager>.Instance.m_strCouponNumber = (string)jsonData["couponCode"];
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
			}
		}));
		// No wait flag is used, so the caller resumes one frame after POST completes, whatever the
		// result.
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Submits strCode as couponCode with request type 48; the success response is not read beyond
	/// the result code, and nothing runs without user info.
	/// </summary>
	public IEnumerator SendCouponToSever(string strCode)
	{
		if (CFileManger.mcd_userInfo == null)
		{
			yield break;
		}
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		// strCode is inserted into the body exactly as given.
		string postData = string.Concat(new object[]
		{
			"type=",
			48.ToString(),
			"&uid=",
			CFileManger.mcd_userInfo.strUser_no,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&couponCode=",
			strCode,
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				// Unlike the feed and open-event calls, no wait flag is kept, so the caller
				// resumes before the user answers the popup.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
				{
					if (nResult == 1)
					{
						// The retry resends the same code and shows the indicator again; declining
						// the popup does nothing further.
						base.StartCoroutine(this.SendCouponToSever(strCode));
					}
				});
			}
		}));
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Claims a quest or a gift (request type 49) by sending strCode in the field chosen by
	/// isQuest, then shows a message according to the event and result fields of the response.
	/// </summary>
	public IEnumerator SendQuestGiftToServer(string strCode, bool isQuest)
	{
		if (CFileManger.mcd_userInfo == null)
		{
			yield break;
		}
		// Quest requests run without the indicator and, on failure, without a retry popup.
		if (!isQuest)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(true, false);
		}
		// Both ids start as strCode, and the branch below overwrites the one that does not apply.
		string strQuestID = strCode;
		string strGiftID = strCode;
		// Only one id is sent; the unused one is "-1", e.g. quest "12" posts
		// quest_id=12&gift_id=-1.
		if (isQuest)
		{
			strGiftID = "-1";
		}
		else
		{
			strQuestID = "-1";
		}
		string postData = string.Concat(new object[]
		{
			"type=",
			49.ToString(),
			"&uid=",
			CFileManger.mcd_userInfo.strUser_no,
			"&auth=",
			CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyUserHashKey, null),
			"&quest_id=",
			strQuestID,
			"&gift_id=",
			strGiftID,
			"&ver=",
			Singleton<MyGameInfo>.Instance.VER,
			"&os=",
			Singleton<MyInfo>.Instance.myOS
		});
		yield return base.StartCoroutine(Singleton<CWWWManager>.Instance.POST(this.SelecedUrlGameSever(), postData, delegate(JSONNode jsonData, emWWWResult result)
		{
			if (result == emWWWResult.emWWWResult_OK)
			{
				// The event and result fields are read from the response, not derived from
				// isQuest.
				int nEvent = jsonData["event"].AsInt;
				int nEventResult = jsonData["result"].AsInt;
				// Event 0 is the quest path and event 1 the gift path; a result of 0 shows the
				// matching already-done message, other results show nothing.
				if (nEvent == 0)
				{
					if (nEventResult == 0)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_AlreadyFacebookPaid);
					}
				}
				else if (nEvent == 1)
				{
					if (nEventResult == 0)
					{
						SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoGiftHeart);
					}
				}
				// The indicator is hidden on success even for quest calls, which never showed it.
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				Singleton<MyInfo>.Instance.isOnline = true;
			}
			else
			{
				Singleton<MyInfo>.Instance.isOnline = false;
				SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);
				if (!isQuest)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupMessage(Map_Define.emMessagePopupType.emMessagePopupType_ConnectFail, string.Empty, delegate(Map_Define.emMessagePopupType mPopupType, int nResult)
					{
						if (nResult == 1)
						{
							// This line is only reached when isQuest is false, so every retry is a
							// gift claim with the same code.
							base.StartCoroutine(this.SendQuestGiftToServer(strCode, isQuest));
						}
					});
				}
			}
		}));
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Runs the purchase helper chosen by mcd_sendBuyItem.iItem_type and waits for it to finish.
	/// </summary>
	public IEnumerator SendBuyItemDataToSever(bool isLogin = false)
	{
		// Unknown item types do nothing; isLogin is not used.
		switch (SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type)
		{
		// Each case yields on its helper, so the caller resumes only after that helper's local
		// updates and saves are done.
		case 100:
			yield return base.StartCoroutine(this.BuyEquipItem());
			break;
		case 150:
			yield return base.StartCoroutine(this.BuyInGameItem());
			break;
		case 160:
			yield return base.StartCoroutine(this.BuyInfinityItem());
			break;
		case 200:
			yield return base.StartCoroutine(this.BuyContinueItem());
			break;
		case 500:
			yield return base.StartCoroutine(this.BuyGoodsItem());
			break;
		case 550:
			yield return base.StartCoroutine(this.BuyEpisodeItem());
			break;
		case 620:
			// Hearts are not bought while iHeart_unlimited is -999.
			if (CFileManger.mcd_userInfo.iHeart_unlimited != -999)
			{
				yield return base.StartCoroutine(this.BuyHeart());
			}
			break;
		case 650:
			yield return base.StartCoroutine(this.BuyCompensationItem());
			break;
		}
		// One extra frame passes after the helper before the caller resumes.
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Applies a fail reward locally according to its item code, then queues it and waits for the
	/// store data upload.
	/// </summary>
	public IEnumerator CorGetFailReward(CFileManger.mcd_FailRewardInfo cRewardInfo)
	{
		// e.g. iRewardItem 152 with count 3 adds 3 to iItem_Hammer, saves the user file, refreshes
		// the UI, and outside the map scene stops cooldown slot 2.
		int nItemType = cRewardInfo.iRewardItem;
		// Ranges are exclusive, so 100, 150, 500 and 550 themselves grant nothing but are still
		// recorded and sent.
		if (nItemType > 100 && nItemType < 150)
		{
			// Codes inside a range that match no case (e.g. 103) still save and refresh the UI but
			// change no count.
			if (nItemType == 101)
			{
				CFileManger.mcd_userInfo.iItem_block += cRewardInfo.iRewardCount;
			}
			else if (nItemType == 102)
			{
				CFileManger.mcd_userInfo.iItem_Sunder += cRewardInfo.iRewardCount;
			}
			CFileManger.SaveUserInfoFile();
			// Each UI manager is refreshed only when an instance exists in the current scene.
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
			}
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
			}
		}
		else if (nItemType > 150 && nItemType < 200)
		{
			if (nItemType == 151)
			{
				CFileManger.mcd_userInfo.iItem_Butterfly += cRewardInfo.iRewardCount;
			}
			else if (nItemType == 152)
			{
				CFileManger.mcd_userInfo.iItem_Hammer += cRewardInfo.iRewardCount;
			}
			else if (nItemType == 153)
			{
				CFileManger.mcd_userInfo.iItem_Spray += cRewardInfo.iRewardCount;
			}
			else if (nItemType == 154)
			{
				CFileManger.mcd_userInfo.iItem_Disjoint += cRewardInfo.iRewardCount;
			}
			CFileManger.SaveUserInfoFile();
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
			}
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
			}
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			{
				// Outside the map scene a granted in-game item also stops item cooldown slot 2.
				Singleton<CItemCoolTimeManager>.Instance.Stop_ItemCoolTime(2);
			}
		}
		else if (nItemType > 500 && nItemType < 550)
		{
			if (nItemType == 501)
			{
				// Ruby and heart-time rewards are not written to the user file here, unlike the
				// other ranges.
				CFileManger.mcd_userInfo.lUser_ruby += cRewardInfo.iRewardCount;
			}
			else if (nItemType == 503)
			{
				// Heart time goes through CHeartManager rather than a user info field.
				SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(cRewardInfo.iRewardCount);
			}
			if (SingletonNotCreate<CMapUIManager>.Instance != null)
			{
				SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
			}
			if (SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
			}
		}
		// The reward is queued and sent with the store data so the server sees it even though it
		// was already applied locally.
		SingletonNotCreate<CFileManger>.Instance.listFailRewardInfo.Add(cRewardInfo);
		// The fail reward is sent via SendStoreDataToSever(false), and this coroutine ends only
		// when that upload finishes.
		yield return base.StartCoroutine(this.SendStoreDataToSever(false));
		yield break;
	}

	/// <summary>
	/// Records a store entry and a buy log entry, grants one block item, deducts the gold and ruby
	/// prices, notifies the ready-stage popup, refreshes the UI, saves the user file and plays the
	/// purchase sound.
	/// </summary>
	private IEnumerator BuyEquipItem()
	{
		// Stored purchases are loaded first so AddListStoreData appends to the existing records
		// instead of replacing them.
		SingletonNotCreate<CFileManger>.Instance.LoadStoreDataFile();
		CFileManger.mcd_StoreData storeData = new CFileManger.mcd_StoreData();
		// The store record uses the device's local clock in yyyy-MM-dd HH:mm:ss form.
		storeData.strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		storeData.iNo = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		storeData.iPrice = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		storeData.iUnit = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		// The store count field is taken from iGet_heart.
		storeData.iCount = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		// Balances are captured as strings before the deduction below, so the store record holds
		// the pre-purchase amounts.
		storeData.strMyRuby = string.Empty + CFileManger.mcd_userInfo.lUser_ruby;
		storeData.strMyGold = string.Empty + CFileManger.mcd_userInfo.lUser_gold;
		storeData.iMyHeart = CFileManger.mcd_userInfo.iHeart;
		storeData.iBuyStage = CFileManger.mcd_userInfo.iStage_current;
		SingletonNotCreate<CFileManger>.Instance.AddListStoreData(storeData);
		SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();
		CLogFileManager.mcd_ItemBuyInfo item = new CLogFileManager.mcd_ItemBuyInfo();
		item.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		item.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		item.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		item.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		item.iItemIdx = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		item.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		item.iGetGold = 0;
		item.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		item.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		item.iUseGold = 0;
		// The balances are deducted between building the log entry and filling its iMy fields, so
		// the log shows the state after the purchase.
		CFileManger.mcd_userInfo.iItem_block++;
		CFileManger.mcd_userInfo.lUser_gold -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_gold;
		CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		// The long balances are narrowed to int here; a balance above int.MaxValue would wrap.
		item.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		item.iMyGold = (int)CFileManger.mcd_userInfo.lUser_gold;
		item.iMyHeart = CFileManger.mcd_userInfo.iHeart;
		SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(item);
		SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();
		// Finish_BuyItem runs only while the ready-stage popup object exists.
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady != null)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady.GetComponent<CPopupReadyStage>().Finish_BuyItem();
		}
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			// Started without yield, so the upload runs alongside the saves below.
			base.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo());
		}
		// The user file is written only after every balance change above.
		CFileManger.SaveUserInfoFile();
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Applies an in-game item purchase and logs it. The case key is iItem_type plus iItem_index;
	/// e.g. type 150 with index 2 gives 152, the hammer case. Other sums change no balance, but the
	/// log entry is still written and saved.
	/// </summary>
	private IEnumerator BuyInGameItem()
	{
		int nIndex = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type + SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();
		CLogFileManager.mcd_ItemBuyInfo item = new CLogFileManager.mcd_ItemBuyInfo();
		item.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		item.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		item.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		item.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		item.iItemIdx = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		item.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		item.iGetGold = 0;
		item.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		item.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		item.iUseGold = 0;
		switch (nIndex)
		{
		case 151:
			// The owned count is copied from listItemInfo rather than incremented, so that list
			// must already hold the post-purchase count; slot 1 pairs with key 151, 2 with 152, 3
			// with 153.
			CFileManger.mcd_userInfo.iItem_Butterfly = SingletonNotCreate<CFileManger>.Instance.listItemInfo[1].iItem_Count;
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
			// Random.Range with int bounds excludes the upper bound, so stress rises by 1 or 2.
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, 3);
			// SaveCDataAI writes the raised stress value straight away, separate from the user
			// file saved at the end.
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			{
				// BuyItemOK is called only outside the map scene.
				SingletonNotCreate<CUIButtonExit>.Instance.BuyItemOK();
			}
			break;
		case 152:
			CFileManger.mcd_userInfo.iItem_Hammer = SingletonNotCreate<CFileManger>.Instance.listItemInfo[2].iItem_Count;
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, 3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			{
				SingletonNotCreate<CUIButtonExit>.Instance.BuyItemOK();
			}
			break;
		case 153:
			CFileManger.mcd_userInfo.iItem_Spray = SingletonNotCreate<CFileManger>.Instance.listItemInfo[3].iItem_Count;
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1, 3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			if (SingletonNotCreate<CSceneChageManager>.Instance.emType != CSceneChageManager.emSceneType.MapScene)
			{
				SingletonNotCreate<CUIButtonExit>.Instance.BuyItemOK();
			}
			break;
		}
		// Balances are read after the switch so the log records the post-purchase ruby; the casts
		// truncate values beyond the int range.
		item.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		// Gold is not changed in any case here, so iMyGold logs the balance as it was.
		item.iMyGold = (int)CFileManger.mcd_userInfo.lUser_gold;
		item.iMyHeart = CFileManger.mcd_userInfo.iHeart;
		SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(item);
		SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();
		// Only the in-game top bar is refreshed here; the map UI is not touched.
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			base.StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo());
		}
		// The user file is saved last, after the ruby deduction and the log entry.
		CFileManger.SaveUserInfoFile();
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);
		yield return 0;
		yield break;
	}
}
