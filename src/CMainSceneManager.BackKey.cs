/*
 * Handles back-key dismissal of the main scene's popups and decides what follows a finished
 * episode. Check_PopupEnd walks the popup GameObject fields of this partial class in a fixed
 * priority order and closes the first one that exists, returning whether the press was consumed.
 * IsShowPopup queries a subset of the same fields, and Destroy_AllPopupLanguage tears all of them
 * down at once. These fields are non-null while their popup exists and are shared across the three
 * methods. ShowTicketPopup2 and Create_NewEpisodeOpen are coroutines and must be run through
 * StartCoroutine; the second waits for any open new-episode popup to go away before choosing the
 * next step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager> {

	/// <summary>
	/// Resets the ticket timer and restarts its check at most once per 15-stage block. All the work
	/// happens before the final yield, so it is done by the time the caller's StartCoroutine
	/// returns. The stage lookup uses iStage_max - 1 as a zero-based index, so iStage_max must be
	/// at least 1 and no greater than the count of listStageMapInfo.
	/// </summary>
	IEnumerator ShowTicketPopup2()
	{
		int nMaxStage = CFileManger.mcd_userInfo.iStage_max;
		int nStageNumber = SingletonNotCreate<CFileManger>.Instance.listStageMapInfo[CFileManger.mcd_userInfo.iStage_max-1].iLine_Number;
		
		// Only acts while the line number of the furthest stage is below the defined maximum, so
		// nothing happens once the last line is reached.
		if(nStageNumber < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
		{
			// Fires on multiples of 15: iStage_max 30 gives 30 % 15 = 0 and passes, while 31 gives
			// 1 and is skipped. The stored keyEpisodeNew flag blocks a repeat while it holds "1",
			// and it is written before anything else in the block, so a second call for the same
			// stage does nothing.
			if(nMaxStage % 15 == 0 && !CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"0").Equals("1"))
			{
				CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew,"1");
				
				CFileManger.mcd_userInfo.lTicketTime = 0;
				
				// Picks mode 1 if any of the three friend ticket slots still holds "0", and mode 0
				// only when none of them does.
				if( SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals("0") ||
				   SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals("0") ||
				   SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals("0"))
				{
					Singleton<CTicketTimeManager>.Instance.Start_CheckTime(1);
				}
				else
				{
					Singleton<CTicketTimeManager>.Instance.Start_CheckTime(0);		
				}	
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Decides what follows a finished episode from CMapManager._nFinishBossIndex. It first polls
	/// once per frame until m_ObjPopupNewEpisode is gone, so a second new-episode popup is never
	/// opened over the first.
	/// </summary>
	public IEnumerator Create_NewEpisodeOpen()
	{
		while(m_ObjPopupNewEpisode != null)
		{
			yield return 0;
		}
		
		if( SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex > 0 )
		{
			// Odd indices go to the final boss and even ones to the story book: 3 % 2 = 1 shows
			// the boss, 4 % 2 = 0 opens the story book. A negative index matches neither this
			// branch nor the one below, so the coroutine simply ends.
			int nEpisodeIndex = SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex % 2;

			if(nEpisodeIndex == 1)
			{
				// Clears is_HumanClick before the boss sequence; yield return StartCoroutine
				// resumes this coroutine only after AppearFinalBoss has finished.
				SingletonNotCreate<CMainSceneManager>.Instance.is_HumanClick = false;
				
				yield return StartCoroutine(SingletonNotCreate<CMapManager>.Instance.AppearFinalBoss());
			}
			else if( nEpisodeIndex == 0 )
			{
				// Marks the story book as in use before it is created and waited on.
				is_UsingStoryBook = true;

				yield return StartCoroutine( SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupStoryBook() );
			}
		}
		else if( SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex == 0 )
		{
			// An index of exactly 0 opens the new-episode popup directly, without waiting on it.
			Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
		}
			
		yield return 0;
	}

	/// <summary>
	/// Removes the ticket and episode-purchase popups first, then opens the new-episode popup in
	/// Open mode, all through the singleton instance rather than this.
	/// </summary>
	public void OpenEpisodeAndClose() {
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupTicket();
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyEpisode();
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupNewEpisode(Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
	}

	/// <summary>
	/// Reports whether any popup in this list exists. The list is narrower than the set
	/// Check_PopupEnd handles, so an open exit, social or story book popup on its own gives false.
	/// </summary>
	public bool IsShowPopup()
	{
		if( m_ObjPopupTextMessage != null ) return true;
		if( m_ObjPopupInviteReward != null ) return true;
		if( m_ObjPopupCheckBuyItem != null ) return true;
		if( m_ObjPopupUserInfo != null ) return true;
		if( m_ObjPopupAlertMessage != null ) return true;
		if( m_ObjPopupShop != null ) return true;
		if( _objPopupAttendReward != null ) return true;
		if( m_ObjPopupMessage != null ) return true;
		if( m_ObjPopupUpdate != null ) return true;
		if( m_ObjPopupRanking != null ) return true;
		if( m_ObjPopupBuyItem != null ) return true;
		if( m_ObjPopupMainEvent != null ) return true;
		if( m_ObjPopupDetailEvent != null ) return true;
		if( m_ObjPopupAskFriend != null ) return true;
		if( m_ObjPopupSupport != null ) return true;
		if( m_ObjPopupNoMoreLives != null ) return true;
		if( m_ObjPopupShowMail != null ) return true;
		if( m_ObjPopupBuyEpisode != null ) return true;
		if( m_ObjPopupMailBox != null ) return true;
		if( m_ObjPopupNewEpisode != null ) return true;
		if( m_ObjPopupAttend != null ) return true;
		if( m_ObjPopupResult != null ) return true;
		if( m_ObjPopupSetting != null ) return true;
		if( m_ObjPopupInGameSetting != null ) return true;
		if( m_ObjPopupStageReady != null ) return true;
		if( m_ObjPopupTicket != null ) return true;
		if( m_ObjPopupServey != null ) return true;
		return false;
	}


	/// <summary>
	/// Returns true while CTalkManager reports an active talk, and Check_PopupEnd then treats the
	/// back key as consumed without closing anything.
	/// </summary>
	bool CheckReturn(){
		bool isReturn = false;
		
		//게임 팁 & 게임 힌트 중에는 꺼짐.
		if(Singleton<CTalkManager>.Instance != null && Singleton<CTalkManager>.Instance.m_bTalking){
			return isReturn= true;
		}
		
		return isReturn;
	}
	
	/// <summary>
	/// Back-key handler. Returns true when the press was consumed, and false only when no talk is
	/// running and none of the listed popups is open. Each block is guarded by b_return == false,
	/// so only the first open popup in this order is closed. Moving a block changes which popup
	/// wins when several are open at once.
	/// </summary>
	public bool Check_PopupEnd()
	{
		if(CheckReturn()){
			return true;
		}
		
		bool b_return = false;

		if(m_ObjPopupExit != null && b_return == false)
		{
			b_return = true;
			if(SingletonNotCreate<CUIButtonExit>.Instance != null)
				SingletonNotCreate<CUIButtonExit>.Instance.isExitClick = false;
			// The exit click flag on CUIButtonExit is cleared before the exit board animates away,
			// and only if that button exists.
			m_ObjPopupExit.GetComponent<CExitManager>().Move_LargeBoard(true);
		}
		if(m_ObjPopupTextMessage != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupTextMessage.GetComponent<KaKaoTextMessage>().Close_Popup();
		}
		if(m_ObjPopupInviteReward != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupInviteReward.GetComponent<CPopupInviteRewardManager>().Move_LargeBoard(true);
		}
		if(_ObjPopupOffline != null && b_return == false)
		{
			b_return = true;
			_ObjPopupOffline.GetComponent<CPopupOffline>().Click_CloseButton();
		}
		if(_ObjPopupDontSendHeart != null && b_return == false)
		{
			b_return = true;
			_ObjPopupDontSendHeart.GetComponent<CPopupDontSendHeart>().Click_OkButton();
		}
		if(m_ObjPopupBuyInfinityInGame != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Click_OkButton();
		}
		if(m_ObjPopupCheckBuyItem != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupCheckBuyItem.GetComponent<KaKaoCheckBuyItem>().Move_LargeBoard(true);
		}
		if(m_ObjPopupServey != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupServey.GetComponent<CPopupServey>().Move_LargeBoard(true);
		}
		if(m_ObjPopupUserInfo != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupUserInfo.GetComponent<CPopupUserInfoManager>().Move_LargeBoard(true);
		}
		if(m_ObjPopupMyGrade != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupMyGrade.GetComponent<CPopupMyGrade>().Click_CloseButton();
		}
		if(m_ObjPopupRankingRewardDesc != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupRankingRewardDesc.GetComponent<CPopupRankingRewardDesc>().Click_CloseButton();
		}
		if(m_ObjPopupRankingReward != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupRankingReward.GetComponent<CPopupRankingReward>().Click_CloseButton();
		}
		if(m_ObjPopupShopDesc != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupShopDesc.GetComponent<CPopupShopDesc>().Click_CloseButton();
		}
		if(m_ObjPopupRanking != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupRanking.GetComponent<CPopupKakaoRanking>().Click_CloseButton();
		}
		if(m_ObjPopupAlertMessage != null && b_return == false)
		{
			b_return = true;
			// For the alert popup the back key triggers its Game_Exit handler rather than a plain
			// close.
			m_ObjPopupAlertMessage.GetComponent<KaKaoAlertMessage>().Game_Exit();
		}
		if(m_ObjPopupRequestHeart != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupRequestHeart.GetComponent<CPopupRequestHeart>().Click_CloseButton();
		}
		if( m_ObjPopupShop != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Move_LargeBoard(true);
		}
		// The attendance reward popup consumes the press, but nothing is called on it. It stays
		// open, and every popup below it in this order is left untouched.
		if( _objPopupAttendReward != null && b_return == false)
		{
			b_return = true;
		}
		if(m_ObjPopupSocial != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupSocial.GetComponent<Popup_KaKaoSocial>().Move_LargeBoard(true);
		}
		// This check and the next one have no b_return guard. A message or update popup is
		// therefore closed on the same press even when a popup above was already closed, and after
		// either one every later guarded block is skipped.
		if(m_ObjPopupMessage != null)
		{
			b_return = true;
			m_ObjPopupMessage.GetComponent<KaKaoMessage>().Close_Popup();
		}
		if(m_ObjPopupUpdate != null)
		{
			b_return = true;
			m_ObjPopupUpdate.GetComponent<KaKaoUpdateMessage>().Close_Popup();
		}
		if( m_ObjPopupBuyItem != null && b_return == false)
		{
			b_return = true;
			// m_ObjPopupBuyItem may carry either popup type. Each component is looked up, and
			// Close_Popup goes to whichever one is attached.
			if(m_ObjPopupBuyItem.GetComponent<CPopupItemBuy>() != null)
			{
				m_ObjPopupBuyItem.GetComponent<CPopupItemBuy>().Close_Popup();
			}
			if(m_ObjPopupBuyItem.GetComponent<Popup_KaKaoRelay>() != null)
			{
				m_ObjPopupBuyItem.GetComponent<Popup_KaKaoRelay>().Close_Popup();
			}
		}
		if( m_ObjPopupBuyInfinityItem != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupBuyInfinityItem.GetComponent<CPopupBuyInfinityItem>().Close_Popup();
		}
		if(m_ObjPopupMainEvent != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupMainEvent.GetComponent<CPopupMainEvent>().Click_CloseButton();
		}
		if(m_ObjPopupDetailEvent != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupDetailEvent.GetComponent<CPopupDetailEvent>().Click_CloseButton();
		}
		if(m_ObjPopupShowMail != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupShowMail.GetComponent<ReceiveItem>().Click_ButtonClose();
		}
		
		if(m_ObjPopupInfinityPause != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupInfinityPause.GetComponent<CInfinityPause>().Click_ContinueButton();
		}

		if(m_ObjPopupAskFriend != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupAskFriend.GetComponent<CPopupRequestKey>().Move_LargeBoard(true);
		}

		if( _ObjPopupAchievement != null && b_return == false )
		{
			b_return = true;
			_ObjPopupAchievement.GetComponent<CPopupAchievement>().Move_LargeBoard(true);
		}

		if(m_ObjPopupBoast != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupBoast.GetComponent<CPopupBoast>().Click_ButtonClose();
		}

		if(m_ObjPopupUpdateReward != null && b_return == false)
		{
			b_return = true;
			// Move_LargeBoard here is an iterator, so it must go through StartCoroutine. Calling
			// it directly would only build the iterator and run none of its body.
			StartCoroutine(m_ObjPopupUpdateReward.GetComponent<CPopupUpdateReward>().Move_LargeBoard(true));
		}

		if(m_ObjPopupPushReward != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupPushReward.GetComponent<CPopupPushReward>().Click_CloseButton();
		}

		if( _ObjPopupAchievementFinish != null && b_return == false )
		{
			b_return = true;
			_ObjPopupAchievementFinish.GetComponent<CPopupAchievementFinish>().Move_LargeBoard(true);
		}

		if(m_ObjPopupTutorial != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupTutorial.GetComponent<CPopupTutorial>().Move_LargeBoard(true);
		}
		if(_ObjPopupHellOfFrame != null && b_return == false)
		{
			b_return = true;
			_ObjPopupHellOfFrame.GetComponent<CPopupHellOfFrame>().Click_OkButton();
		}
		if(m_ObjPopupSupport != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupSupport.GetComponent<Popup_KaKaoSupport>().Move_LargeBoard(true);
		}
		if(m_ObjPopupNoMoreLives != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupNoMoreLives.GetComponent<CPopupNoMoreHeart>().Click_Close();
		}
		if(m_ObjPopupBuyEpisode != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupBuyEpisode.GetComponent<CPopupBuyEpisode>().Move_LargeBoard(true);
		}
		
		if(m_ObjPopupMailBox != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupMailBox.GetComponent<CPopupMailManagerKakao>().Move_LargeBoard(true);
		}
		if(m_ObjPopupThemeDownLoad != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupThemeDownLoad.GetComponent<CPopupThemeDownLoadManager>().Move_LargeBoard(true);
		}
		if(m_ObjPopupBoastFriendList != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupBoastFriendList.GetComponent<CPopupBoastFriendList>().Click_CloseButton();
		}
		
		if(m_ObjPopupNewEpisode != null && b_return == false)
		{
			b_return = true;
			// Same iterator case as the update reward popup, so it is started as a coroutine.
			StartCoroutine(m_ObjPopupNewEpisode.GetComponent<CNewEpisodeManager>().Move_LargeBoard(true));
		}
		if(m_ObjPopupAttend != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupAttend.GetComponent<CPopupAttend>().Move_LargeBoard(true);
		}
		if(m_ObjPopupResult != null && b_return == false)
		{
			b_return = true;
			// The result popup carries either a clear or a fail component, and the close is sent
			// to whichever is attached.
			if( m_ObjPopupResult.GetComponent<CPopupResultClear>() != null )
			{
				m_ObjPopupResult.GetComponent<CPopupResultClear>().OnCloseClick();
			}
			if( m_ObjPopupResult.GetComponent<CPopupResultFail>() != null )
			{
				m_ObjPopupResult.GetComponent<CPopupResultFail>().OnCloseClick();
			}
		}
		if(m_ObjPopupSetting != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupSetting.GetComponent<Popup_KakaoSetting>().Move_LargeBoard(true);
		}
		if(m_ObjPopupStoryBook != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupStoryBook.GetComponent<CPopupStoryBookManager>().Click_CloseButton();
		}
		if(m_ObjPopupInfinityReady != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupInfinityReady.GetComponent<CPopupInfinityReady>().Click_CloseButton();
		}
		if(m_ObjPopupInfinityResult != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupInfinityResult.GetComponent<CPopupInfinityResult>().Click_CloseButton();
		}
		if(m_ObjPopupInGameSetting != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupInGameSetting.GetComponent<Popup_KaKaoInGameSetting>().Move_LargeBoard(true);
		}
		if(m_ObjPopupStageReady != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupStageReady.GetComponent<CPopupReadyStage>().Close_Popup();
		}
		if(m_ObjPopupTicket != null && b_return == false)
		{
			b_return = true;
			m_ObjPopupTicket.GetComponent<CPopupTicket>().Move_LargeBoard(true);
		}
		
		return b_return;
	}
	
	/// <summary>
	/// Destroys every tracked popup object regardless of which one is open, then restores the map
	/// scene UI. Unity defers Destroy to the end of the frame, so the fields still compare non-null
	/// for the rest of this frame, and IsShowPopup or Check_PopupEnd called before then still see
	/// those popups.
	/// </summary>
	public void Destroy_AllPopupLanguage()
	{
		if(m_ObjPopupMessage != null)				{Destroy(m_ObjPopupMessage);			}
		if(m_ObjPopupUpdate != null)				{Destroy(m_ObjPopupUpdate);				}
		if(m_ObjPopupUpdateReward != null)			{Destroy(m_ObjPopupUpdateReward);		}
		if(_ObjPopupAchievement != null)			{Destroy(_ObjPopupAchievement);			}
		if( _ObjPopupAchievementFinish != null )	{Destroy(_ObjPopupAchievementFinish);	}
		if(m_ObjPopupTextMessage != null)			{Destroy(m_ObjPopupTextMessage);		}
		if(m_ObjPopupThemeDownLoad != null)         {Destroy(m_ObjPopupThemeDownLoad);      }
		if(m_ObjPopupRanking != null)				{Destroy(m_ObjPopupRanking);			}
		if(m_ObjPopupInviteReward != null)			{Destroy(m_ObjPopupInviteReward);		}
		if(m_ObjPopupCheckBuyItem != null)			{Destroy(m_ObjPopupCheckBuyItem);		}
		if(m_ObjPopupBuyInfinityItem != null)		{Destroy(m_ObjPopupBuyInfinityItem);	}
		if(m_ObjPopupShop != null)					{Destroy(m_ObjPopupShop);				}
		if(m_ObjPopupAttend != null)				{Destroy(m_ObjPopupAttend);				}
		if(m_ObjPopupUserInfo != null)				{Destroy(m_ObjPopupUserInfo);			}
		if(m_ObjPopupAskFriend != null)				{Destroy(m_ObjPopupAskFriend);			}
		if(m_ObjPopupSocial != null)				{Destroy(m_ObjPopupSocial);				}
		if(m_ObjPopupResult != null)				{Destroy(m_ObjPopupResult);				}
		if(m_ObjPopupSupport != null)				{Destroy(m_ObjPopupSupport);			}
		if(m_ObjPopupSetting != null)				{Destroy(m_ObjPopupSetting);			}
		if(m_ObjPopupInGameSetting != null)			{Destroy(m_ObjPopupInGameSetting);		}
		if(m_ObjPopupBuyItem != null)				{Destroy(m_ObjPopupBuyItem);			}
		if(m_ObjPopupTutorial != null)				{Destroy(m_ObjPopupTutorial);			}
		if(m_ObjPopupMainEvent != null)				{Destroy(m_ObjPopupMainEvent);			}
		if(m_ObjPopupBoast != null)					{Destroy(m_ObjPopupBoast);				}
		if(m_ObjPopupBoastFriendList != null)		{Destroy(m_ObjPopupBoastFriendList);	}
		if(m_ObjPopupDetailEvent != null)			{Destroy(m_ObjPopupDetailEvent);		}
		if(m_ObjPopupStageReady != null)			{Destroy(m_ObjPopupStageReady);			}
		if(m_ObjPopupServey != null)				{Destroy(m_ObjPopupServey);				}
		if(m_ObjPopupRequestHeart != null)			{Destroy(m_ObjPopupRequestHeart);		}
		if(_ObjPopupOffline != null)				{Destroy(_ObjPopupOffline);				}
		if(m_ObjPopupTicket != null)				{Destroy(m_ObjPopupTicket);				}
		if(m_ObjPopupPushReward != null)            {Destroy(m_ObjPopupPushReward);         }
		if(m_ObjPopupExit != null)            		{Destroy(m_ObjPopupExit);         		}
		if(m_ObjPopupNoMoreLives != null)			{Destroy(m_ObjPopupNoMoreLives);		}
		if(_ObjPopupDontSendHeart != null)			{Destroy(_ObjPopupDontSendHeart);		}
		if(m_ObjPopupStoryBook != null)				{Destroy(m_ObjPopupStoryBook);			}
		if(m_ObjPopupShowMail != null)				{Destroy(m_ObjPopupShowMail);			}
		if(m_ObjPopupBuyInfinityInGame != null)		{Destroy(m_ObjPopupBuyInfinityInGame);	}
		if(m_ObjPopupShopDesc != null)				{Destroy(m_ObjPopupShopDesc);			}
		if(_ObjPopupHellOfFrame != null)			{Destroy(_ObjPopupHellOfFrame);			}
		if(m_ObjPopupBuyEpisode != null)			{Destroy(m_ObjPopupBuyEpisode);			}
		if(m_ObjPopupInfinityReady != null)			{Destroy(m_ObjPopupInfinityReady);		}
		if(m_ObjPopupInfinityResult != null)		{Destroy(m_ObjPopupInfinityResult);		}
		if(m_ObjPopupMyGrade != null)				{Destroy(m_ObjPopupMyGrade);			}
		if(m_ObjPopupRankingReward != null)			{Destroy(m_ObjPopupRankingReward);		}
		if(m_ObjPopupRankingRewardDesc != null)		{Destroy(m_ObjPopupRankingRewardDesc);	}
		if(m_ObjPopupMailBox != null)				{Destroy(m_ObjPopupMailBox);			}
		if(m_ObjPopupNewEpisode != null)			{Destroy(m_ObjPopupNewEpisode);			}

		// Only on the map scene: the top UI is moved back in. When the scene changer reports
		// MapScene, Init_MapCamera is also called by name 0.2 seconds later through Invoke, which
		// needs a method with exactly that name on this component.
		if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
		{
			if(SingletonNotCreate<CGameUITopManager>.Instance != null)
			{
				SingletonNotCreate<CGameUITopManager>.Instance.Move_UI(true);
			}
			
			if(SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
			{
				Invoke("Init_MapCamera",0.2f);
			}
		}
	}
}
