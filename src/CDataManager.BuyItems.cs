/*
 * Runs the follow-up work after a shop purchase, one Unity coroutine per kind of item, on
 * CDataManager. Each routine reads the pending purchase from CFileManger's mcd_sendBuyItem, so
 * that record must be filled before the coroutine starts. Depending on the item, a routine then
 * changes the balances in CFileManger.mcd_userInfo, appends a record to a log list in
 * CLogFileManager or CFileManger, saves files, refreshes whichever UI managers exist in the
 * current scene and plays a sound. Server sends are awaited with yield return StartCoroutine. Log
 * uploads are started without waiting, so they run alongside the rest of the routine.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public partial class CDataManager : Singleton<CDataManager>
{
	/// <summary>
	/// Logging starts only after the server-send coroutine has finished, because of the awaited
	/// yield below. The entry is added to listItemBuyInfo after LoadItemBuyInfoFile reloads that
	/// list.
	/// </summary>
	IEnumerator BuyInfinityItem()
	{
		// The index is read once and used for both the server send and the logged iItemIdx, so
		// both carry the same value.
		int nIndex = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		
		yield return StartCoroutine(SendKakaoBuyItemToServer( nIndex ));
			
		SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();

		CLogFileManager.mcd_ItemBuyInfo ItemBuyInfo = new CLogFileManager.mcd_ItemBuyInfo();

		ItemBuyInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		
		ItemBuyInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		
		ItemBuyInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;

		ItemBuyInfo.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		ItemBuyInfo.iItemIdx = nIndex;
		ItemBuyInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		
		// The gold fields of this record are fixed at zero; only the heart gain and ruby cost come
		// from the purchase.
		ItemBuyInfo.iGetGold = 0;
		ItemBuyInfo.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		ItemBuyInfo.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		ItemBuyInfo.iUseGold = 0;
		
		ItemBuyInfo.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		ItemBuyInfo.iMyGold = 0;
		ItemBuyInfo.iMyHeart = CFileManger.mcd_userInfo.iHeart;

		SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(ItemBuyInfo);

		// The int overload of Random.Range excludes its upper bound, so Range(1,3) yields 1 or 2.
		// For example, a stress of 10 becomes 11 or 12. Items 161 and 162 take the same path, and
		// any other index leaves stress unchanged.
		switch( SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index )
		{
		case 162:
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1,3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			break;
		case 161:
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1,3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			break;
		}

		// The top UI manager only exists in some scenes, so the refresh is skipped when it is
		// null.
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}

		// \ub85c\uadf8\ub97c \ubcf4\ub0b4\ub294\uacbd\uc6b0
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			// \uc0c8\ub85c\uc6b4 \ub85c\uadf8\ub9e4\ub2c8\uc800\uc5d0 \uc558\ub9c8\uc9c0\uc815\ubcf4
			// \uad6c\ub9e4 \ucf54\uc2a4\ud2b8, \uad6c\ub9e4\uc544\uc774\ud15c \uc11c\ud0c1
			StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo() );
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);
		
		// Yielding 0 waits one frame before the coroutine ends.
		yield return 0;
	}
	
	/// <summary>
	/// Unlike the other routines, this one has no server call. It spends rubies, counts the
	/// continue and resumes play through ContinueGame, then logs the balances after the change.
	/// </summary>
	public IEnumerator BuyContinueItem()
	{
		int nContinueTmp = SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iContinue_status;
		// The continue count is capped at 2 for index arithmetic only. A status of 3 or more still
		// counts as 2, while the stored status itself keeps growing in the switch below.
		if (nContinueTmp >= 2)
		{
			// \ucef7\ud2b8 2\uac1c\ub294 \ub2e4\uc2dc \ub110\ub9ac\uc9c0 \uc54a\ub354\ub77c!
			nContinueTmp = 2;
		}
		// The logged index is the sum of type, index and capped continue count. For example, type
		// 100, index 2 and status 5 give 100 + 2 + 2 = 104.
		int nIndex = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type +
			SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index + nContinueTmp;
				
		SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();

		CLogFileManager.mcd_ItemBuyInfo ItemBuyInfo = new CLogFileManager.mcd_ItemBuyInfo();

		ItemBuyInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		
		ItemBuyInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		
		ItemBuyInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
		
		ItemBuyInfo.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		ItemBuyInfo.iItemIdx = nIndex;
		ItemBuyInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		
		ItemBuyInfo.iGetGold = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_gold;
		ItemBuyInfo.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		ItemBuyInfo.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		ItemBuyInfo.iUseGold = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_gold;
		
		// Each of indexes 1, 2 and 3 raises iContinue_status by one, subtracts iUse_ruby and
		// resumes the game. Any other index logs the purchase without charging or continuing.
		switch( SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index )
		{
		case 1 :	// \uc8fc\uc0ac\uc704 10\uac1c
			// \ucf58\ud2f0\ub274 \ud69f\uc218\ub97c \ud55c\ubc88 \ub354\ud55c\ub2e4.
			SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iContinue_status += 1; 
			
			// \ub8e8\ube44 \uc790\uac10
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
	
			// Stress rises by 1 or 2, and SaveCDataAI writes it out right away.
			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1,3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			//\ucef7\ud2b8\ub204\ub974\uba74
			SingletonNotCreate<CGameManager>.Instance.ContinueGame();

			break;
		case 2 :	// \uc8fc\uc0ac\uc704 4\uac1c
			
			// \ucf58\ud2f0\ub274 \ud69f\uc218\ub97c \ud55c\ubc88 \ub354\ud55c\ub2e4.
			SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iContinue_status += 1;
	
			// \ub8e8\ube44 \uc790\uac10
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;

			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1,3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			//\ucef7\ud2b8\ub204\ub974\uba74
			SingletonNotCreate<CGameManager>.Instance.ContinueGame();
			
			break;
		case 3 :	// \uc8fc\uc0ac\uc704 20\uac1c
			
			// \ucf58\ud2f0\ub274 \ud69f\uc218\ub97c \ud55c\ubc88 \ub354\ud55c\ub2e4.
			SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iContinue_status += 1;
		
			// \ub8e8\ube44 \uc790\uac10
			CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;

			SingletonNotCreate<CFileManger>.Instance.m_cDataAI.m_nUserStress += UnityEngine.Random.Range(1,3);
			SingletonNotCreate<CFileManger>.Instance.SaveCDataAI();
			//\ucef7\ud2b8\ub204\ub974\uba74
			SingletonNotCreate<CGameManager>.Instance.ContinueGame();
			
			break;
		}

		// The balances are read after the switch, so the log shows the amounts after the ruby
		// deduction. The long balances are narrowed to int here.
		ItemBuyInfo.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		ItemBuyInfo.iMyGold = (int)CFileManger.mcd_userInfo.lUser_gold;
		ItemBuyInfo.iMyHeart = CFileManger.mcd_userInfo.iHeart;

		SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(ItemBuyInfo);
		// The log list is written to disk straight away, unlike the infinity-item path, which only
		// adds to the list.
		SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();
		
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		
		// \ub85c\uadf8\ub97c \ubcf4\ub0b4\ub294\uacbd\uc6b0
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			// \uc0c8\ub85c\uc6b4 \ub85c\uadf8\ub9e4\ub2c8\uc800\uc5d0 \uc558\ub9c8\uc9c0\uc815\ubcf4
			// \uad6c\ub9e4 \ucf54\uc2a4\ud2b8, \uad6c\ub9e4\uc544\uc774\ud15c \uc11c\ud0c1
			StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo() );
		}

		// The user file is saved after the upload has been started, so the deducted rubies and the
		// continue count are persisted in this same frame.
		CFileManger.SaveUserInfoFile();

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);

		yield return 0;
	}

	IEnumerator BuyBossHpItem()
	{
		yield return 0;
	}

	/// <summary>
	/// This routine only records and persists. It reloads the item-buy log, appends an entry with
	/// zero gold values, saves, refreshes the top UI and saves the user file before the optional
	/// upload.
	/// </summary>
	IEnumerator BuyGoodsItem()
	{
		SingletonNotCreate<CLogFileManager>.Instance.LoadItemBuyInfoFile();

		CLogFileManager.mcd_ItemBuyInfo ItemBuyInfo = new CLogFileManager.mcd_ItemBuyInfo();

		ItemBuyInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		
		ItemBuyInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		
		ItemBuyInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;

		ItemBuyInfo.iItmeType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		// Here the logged index is the raw item index, with no continue offset.
		ItemBuyInfo.iItemIdx = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		ItemBuyInfo.iCharacterIdx = SingletonNotCreate<CFileManger>.Instance.GetCostumeDressIndex();
		
		ItemBuyInfo.iGetGold = 0;
		ItemBuyInfo.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		ItemBuyInfo.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		ItemBuyInfo.iUseGold = 0;
		
		ItemBuyInfo.iMyRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		ItemBuyInfo.iMyGold = 0;
		ItemBuyInfo.iMyHeart = CFileManger.mcd_userInfo.iHeart;

		SingletonNotCreate<CLogFileManager>.Instance.listItemBuyInfo.Add(ItemBuyInfo);
		SingletonNotCreate<CLogFileManager>.Instance.SaveItemBuyInfoFile();
		
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}

		CFileManger.SaveUserInfoFile();
		
		// \ub85c\uadf8\ub97c \ubcf4\ub0b4\ub294\uacbd\uc6b0
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
		{
			// \uc0c8\ub85c\uc6b4 \ub85c\uadf8\ub9e4\ub2c8\uc800\uc5d0 \uc558\ub9c8\uc9c0\uc815\ubcf4
			// \uad6c\ub9e4 \ucf54\uc2a4\ud2b8, \uad6c\ub9e4\uc544\uc774\ud15c \uc11c\ud0c1
			StartCoroutine( SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendItemBuyAllInfo() );
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);

		yield return 0;
	}

	/// <summary>
	/// Rubies are deducted and saved first, whether or not the episode popup exists. Only when the
	/// popup exists does the routine advance the stage limit and reset the episode ticket state.
	/// </summary>
	IEnumerator BuyEpisodeItem()
	{
		// \uc2a4\ud14c\uc774\uc9c0 \ud574\uae08\ud558\uae30(\ud655\uc7a5\ud558\uae30)
		CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		CFileManger.SaveUserInfoFile();
	
		
		// The stage limit only moves forward when the buy-episode popup object is present. Without
		// it, the EpData record below is built from the current limit.
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyEpisode != null)
		{
			CFileManger.mcd_userInfo.iStage_max++;
			CFileManger.SaveUserInfoFile();

			// \uac01\uc885\ubcc0\uc218 \ucd08\uae30\ud654\uc2dc\ud0a4\uae30
			SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iEpisodeNew = 0;
			// A value of -1 marks each ticket-friend slot as empty for the new episode.
			SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend1 = -1;
			SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend2 = -1;
			SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.iTicketFriend3 = -1;
			SingletonNotCreate<CFileManger>.Instance.SaveEpisodeInfoFile();
			// The ticket timer is paused before it is re-initialised, and the stored ticket time
			// is then zeroed, so no leftover countdown carries into the new episode.
			Singleton<CTicketTimeManager>.Instance.Pause_CheckTime();
			Singleton<CTicketTimeManager>.Instance.Init_Tickettime();
			CFileManger.mcd_userInfo.lTicketTime = 0;
			CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0");						
			
			// Once iStage_max has been incremented, index iStage_max - 1 is the first stage of the
			// newly bought range. For example, a limit of 5 becomes 6, and listStageMapInfo[5] is
			// opened.
			SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ CFileManger.mcd_userInfo.iStage_max - 1 ].iStage_Open = 1; 
			SingletonNotCreate<CFileManger>.Instance.SaveStageMapInfoFile();      
		}

		SingletonNotCreate<CFileManger>.Instance.LoadEpDataFile();
		
		CFileManger.mcd_EpData data = new CFileManger.mcd_EpData();

		// This reads the entry at iStage_max itself, so listStageMapInfo must hold at least
		// iStage_max + 1 entries. With a limit of 6, the episode number comes from element 6.
		data.iNo = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[ CFileManger.mcd_userInfo.iStage_max ].iEpisode_Number;
		data.iStatus = 1;
		data.iMethod = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		data.iRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		data.strOpenTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		
		// 2016.07.16 \uc720\uc800 \uc2a4\ud14c\uc774\uc9c0 \ud478\ub294 \uc2dc\uc810\uc744 \ub2e4\uc74c \uc2a4\ud14c\uc774\uc9c0 \ucc38\uc870 \uc2dc\uac04\uc73c\ub85c \ud55c\ub2e4.
		int nStage = CFileManger.mcd_userInfo.iStage_max;
		// With a limit of 6, iMapNext is 7.
		data.iMapNext = nStage+1;   
		
		
		// \ud2f0\ucf13 \uc911\uacc4\ud55c \uce5c\uad6c\ubc88\ud638.
		data.strTicket1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
		data.strTicket2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
		data.strTicket3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;

		// The record is appended, and the whole EpData list is saved right after.
		SingletonNotCreate<CFileManger>.Instance.AddListEpData( data );
		SingletonNotCreate<CFileManger>.Instance.SaveEpDataFile();
				
		// Game data is sent to the server only when online, and the popup is opened only after
		// that send has finished.
		if (Singleton<MyInfo>.Instance.isOnline)
		{
			yield return StartCoroutine(SendKakaoGameDataToServer(false, false));
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyGold);
	
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyEpisode != null)
		{
			// Open_Episode runs after the stage-map save, so the popup sees the newly opened
			// stage.
			SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupBuyEpisode.GetComponent<CPopupBuyEpisode>().Open_Episode();
		}

		// The loading indicator is hidden at the end of every path through this routine.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);        
		yield return 0;
	}
	
	/// <summary>
	/// This routine writes two records. A store record is added before any balance changes, and a
	/// cash-exchange log is added after the ruby deduction and heart gain.
	/// </summary>
	IEnumerator BuyHeart()
	{
		SingletonNotCreate<CFileManger>.Instance.LoadStoreDataFile();

		CFileManger.mcd_StoreData data = new CFileManger.mcd_StoreData();
		// The store record is filled before the deduction below, so strMyRuby and strMyGold hold
		// the balances from before the purchase.
		data.strTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		data.iNo = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		data.iPrice = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		data.iUnit = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		data.iCount = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		data.strMyRuby = string.Empty + CFileManger.mcd_userInfo.lUser_ruby;
		data.strMyGold = string.Empty + CFileManger.mcd_userInfo.lUser_gold;
		data.iMyHeart = CFileManger.mcd_userInfo.iHeart;
		data.iBuyStage = 0;

		SingletonNotCreate<CFileManger>.Instance.AddListStoreData( data );
        
		int nItemType = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_type;
		int nItemIndex = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iItem_index;
		// \ub8e8\ube44 \uc790\uac10
		CFileManger.mcd_userInfo.lUser_ruby -= SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		
		// \ud558\ud2b8 \ud68c\ubcf5\uc2dc\uac04 \ub354\ud574\uc900\ub2e4.
		SingletonNotCreate<CHeartManager>.Instance.addUIHeartTime(
					SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart);
		
		// The user file is saved after both the ruby deduction and the added heart time.
		CFileManger.SaveUserInfoFile();

		// \ubcf4\uc720 \ub8e8\ube44 \ud45c\uc2dc
		if (SingletonNotCreate<CMapUIManager>.Instance != null)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Set_UIInfo();
		}

		// \uac8c\uc784\uc0c1\ub2e8
		if (SingletonNotCreate<CGameUITopManager>.Instance != null)
		{
			SingletonNotCreate<CGameUITopManager>.Instance.Set_UIInfo();
		}
		
		SingletonNotCreate<CLogFileManager>.Instance.LoadCashExchangeInfoFile();

		CLogFileManager.mcd_CashExchangeInfo CashExchangeInfo = new CLogFileManager.mcd_CashExchangeInfo();

		CashExchangeInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
		CashExchangeInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
		CashExchangeInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;

		// This field takes the item type, not the item index.
		CashExchangeInfo.iItemIdx = nItemType;
		CashExchangeInfo.iUseRuby = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iUse_ruby;
		CashExchangeInfo.iGetGold = 0;
		CashExchangeInfo.iGetHeart = SingletonNotCreate<CFileManger>.Instance.mcd_sendBuyItem.iGet_heart;
		CashExchangeInfo.iGetItem = 0;
		CashExchangeInfo.iStage = 0;

		// The stage is 0 on the map scene and the current stage elsewhere.
		if (SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
		{
			CashExchangeInfo.iStage = 0;
		}
		else
		{
			CashExchangeInfo.iStage = CFileManger.mcd_userInfo.iStage_current;
		}

		//\uc2a4\ud14c\uc774\uc9c0 \ub300\uae30\ud654\uba74 \ud639\uc740 \uac8c\uc784\uce58\uace0 \ub3cc\ub824\uc648\ub9ac\ud558\uae30
		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupStageReady != null)
		{
			// When the stage-ready popup exists, the current stage is recorded even on the map
			// scene, overriding the 0 set above.
			CashExchangeInfo.iStage = CFileManger.mcd_userInfo.iStage_current;
		}

		SingletonNotCreate<CLogFileManager>.Instance.listCashExchangeInfo.Add(CashExchangeInfo);
		SingletonNotCreate<CLogFileManager>.Instance.SaveCashExchangeInfoFile();



		// The log upload and the server sync both happen only when online. The log upload is not
		// awaited, while the game-data send is.
		if (Singleton<MyInfo>.Instance.isOnline)
		{
			// \ub85c\uadf8\ub97c \ubcf4\ub0b4\ub294\uacbd\uc6b0
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog)
			{
				// \uc0c8\ub85c\uc6b4 \ub85c\uadf8\ub9e4\ub2c8\uc800\uc5d0 \uc558\ub9c8\uc9c0\uc815\ubcf4
				StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendCashExchangeAllInfo());
			}
		
			yield return StartCoroutine(SendKakaoGameDataToServer(false, false));
		}

		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.BuyLife);

		if (SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem != null)
		{
			// The purchase popup plays its heart-success closing animation only if it is still
			// open.
			SingletonNotCreate<CMainSceneManager>.Instance.ObjectPopupCheckBuyItem.GetComponent<KaKaoCheckBuyItem>().
				CloseAni_CreateSuccessHeart();
		}

		//\uc0c1\ud669\ubcc4 \ud558\ud2b8 \uc774\ubca4\ud2b8\uccb4\ud06c
		if (KaKaoHeartManager.instance != null)
		{
			// The heart manager exists only in some scenes; when present, its event-item check
			// runs after the purchase.
			KaKaoHeartManager.instance.Check_EventItem();
		}

		// The indicator is hidden whether or not the online branch ran.
		SingletonNotCreate<CMainSceneManager>.Instance.Show_Indicator(false, false);        

		yield return 0;
	}

	IEnumerator BuyCompensationItem()
	{
		yield return 0;
	}
}
