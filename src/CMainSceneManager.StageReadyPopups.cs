/*
 * Opens, closes and chains the popups that surround stage selection, purchases and infinity mode
 * on the main scene manager. Most popups follow one pattern: a public Create or Show method starts
 * a coroutine, which loads the prefab from Resources if it is not cached, instantiates it under a
 * root offset transform, initialises its component and plays the open sound. The m_Obj fields
 * serve as guards, so a second create while an instance exists does nothing. The matching Destroy
 * method clears both the instance and the cached prefab, so the next open loads it again. Some
 * Destroy methods go on to the next step of a flow, such as the story book, ticket, start-popup
 * queue or a scene switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager>
{
	/// <summary>
	/// Closes the theme download popup and picks what follows. Comparing the last reached stage's
	/// line number with the configured maximum decides between the story book popup, the
	/// new-episode popup, the ticket popup or just unblocking stage buttons.
	/// </summary>
	public void Destroy_PopupThemeDownLoad()
	{
		if (m_ObjPopupThemeDownLoad != null)
		{
			GameObject.Destroy (m_ObjPopupThemeDownLoad);
			// Clearing the prefab reference as well as the instance means the next Create reloads
			// the prefab through Resources.Load.
			m_ObjPopupThemeDownLoad = null;			Prefab_PopupThemeDownLoad = null;

			// Indexes listStageMapInfo with iStage_max - 1, so this needs iStage_max to be at
			// least 1 and no larger than the list's count. For example, iStage_max 5 reads entry
			// 4.
			if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [CFileManger.mcd_userInfo.iStage_max - 1].iLine_Number >= SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
			{
				// At or past the maximum line, the story book opens only if its download has not
				// failed; otherwise nothing further is shown.
				if (!fail_StoryBookDownload)
				{
					StartCoroutine (Create_PopupStoryBook ());
				}
			}
			else if (SingletonNotCreate<CFileManger>.Instance.listStageMapInfo [CFileManger.mcd_userInfo.iStage_max - 1].iLine_Number < SingletonNotCreate<CFileManger>.Instance.mcd_defineStageInfo.iMaxStage)
			{
				// Below the maximum line, the story book and ticket popups are considered only
				// when is_UsingStoryBook is set. The map reload further down runs either way.
				if (SingletonNotCreate<CMainSceneManager>.Instance.is_UsingStoryBook)
				{
					if (!fail_StoryBookDownload)
					{
						StartCoroutine (Create_PopupStoryBook ());
					}
					else if (fail_StoryBookDownload)
					{
						// With a failed story book download, a finished-boss index below 4 opens
						// the new-episode popup of the Open type; index 4 and above goes to the
						// ticket path.
						if (SingletonNotCreate<CMapManager>.Instance._nFinishBossIndex < 4)
						{
							Create_PopupNewEpisode (Map_Define.emPopupNewEpisodeType.emPopupNewEpisodeType_Open);
						}
						else
						{
							// A human click only re-enables stage button touches and consumes the
							// flag, so no ticket popup appears for that close.
							if (SingletonNotCreate<CMainSceneManager>.Instance.is_HumanClick)
							{
								SingletonNotCreate<CMapUIManager>.Instance.SetStageButtonTouchBlock(false);
								SingletonNotCreate<CMainSceneManager>.Instance.is_HumanClick = false;
							}
							else
							{
								// The stored encrypted value under keyEpisodeNew works as a
								// once-only latch. The first time through, it is set to "1", the
								// ticket time is reset to 0 and the ticket timer is started; later
								// passes skip straight to opening the ticket popup.
								if (!CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "0").Equals("1"))
								{
									CEncPlayerPreData.SetEncString(Singleton<MyGameInfo>.Instance.keyEpisodeNew, "1");
									
									CFileManger.mcd_userInfo.lTicketTime = 0;
									
									// Start_CheckTime gets 1 when any of the three friend ticket
									// strings equals "0", and 0 only when none of them do.
									if (SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals("0") ||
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
								SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTicket (ticket_Index);
							}
						}
					}
				}
				// Only in the map scene is the map changed to m_nChangeMapIndex and the theme BGM
				// restarted; other scenes leave the map untouched.
				if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
				{
					SingletonNotCreate<CMapManager>.Instance.Change_Map (SingletonNotCreate<CMapManager>.Instance.m_nChangeMapIndex, false);
					CGameSoundManager.instance.Set_ThemeBGM();
				}
			}
		}
	}


	public void Create_PopupSupport()
	{
		StartCoroutine (Cor_Create_PopupSupport ());
	}
	
	/// <summary>
	/// StartCoroutine runs this body up to its first yield at once, so the popup already exists
	/// when Create_PopupSupport returns; the final yield only ends the coroutine.
	/// </summary>
	IEnumerator Cor_Create_PopupSupport()
	{
		if( m_ObjPopupSupport == null )
		{
			if (Prefab_PopupSupport == null)
			{
				Prefab_PopupSupport = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Support");
			}
			m_ObjPopupSupport = (GameObject)Instantiate(Prefab_PopupSupport, new Vector3(0f, 0f, 0f), Quaternion.identity);
			// Passing false to SetParent keeps the prefab's local position, rotation and scale
			// relative to the root offset instead of its world placement.
			m_ObjPopupSupport.transform.SetParent (m_Root1Offset.transform, false);
			m_ObjPopupSupport.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupSupport.GetComponent<Popup_KaKaoSupport> ().Init_Popup ();
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Destroy_PopupSupport()
	{
		if (m_ObjPopupSupport != null)
		{
			GameObject.Destroy(m_ObjPopupSupport);
			m_ObjPopupSupport = null;			Prefab_PopupSupport = null;
		}
	}


	/// <summary>
	/// Builds a sprite name from a type code and an icon number. Type 501 always gives one fixed
	/// name. Types 502, 503 and any other value add the icon number clamped to 1..6. For example,
	/// (502, 9) gives "i_gold_6" and (999, 0) falls to the default "i_gold_1".
	/// </summary>
	public string GetSpriteNameOfType(int _type, int _iconNum)
	{
		switch(_type)
		{
		case 501:
			return "i_ruby_1";
		case 502:
			return "i_gold_"+Mathf.Clamp(_iconNum, 1, 6).ToString();
		case 503:
			return "i_heart_" + Mathf.Clamp(_iconNum, 1, 6).ToString();
		default:
			return "i_gold_"+Mathf.Clamp(_iconNum, 1, 6).ToString();
		}
	}

	/// <summary>
	/// Same mapping as GetSpriteNameOfType with the feed sprite prefixes and no underscore before
	/// the number. For example, (503, 3) gives "i_feed_heart3" and (501, 4) gives "i_feed_ruby1"
	/// whatever the number.
	/// </summary>
	public string GetSpriteNameOfTypeRotation(int _type, int _iconNum)
	{
		switch(_type)
		{
		case 501:
			return "i_feed_ruby1";
		case 502:
			return "i_feed_gold"+Mathf.Clamp(_iconNum, 1, 6).ToString();
		case 503:
			return "i_feed_heart" + Mathf.Clamp(_iconNum, 1, 6).ToString();
		default:
			return "i_feed_gold"+Mathf.Clamp(_iconNum, 1, 6).ToString();
		}
	}

	#region PopupInviteReward
	public void Create_PopupInviteReward(int nIndex)
	{
		StartCoroutine (Cor_Create_PopupInviteReward (nIndex));
	}
	
	IEnumerator Cor_Create_PopupInviteReward(int nIndex)
	{
		if( m_ObjPopupInviteReward == null )
		{
			if (Prefab_PopupInviteReward == null)
			{
				Prefab_PopupInviteReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_InviteReward");
			}
			m_ObjPopupInviteReward = (GameObject)Instantiate(Prefab_PopupInviteReward, new Vector3(0f, 0f, 0f), Quaternion.identity);
			// This SetParent call passes no worldPositionStays argument, so Unity keeps the
			// instance's world placement and changes its local transform to suit; the localScale
			// line after it resets the scale to 1.
			m_ObjPopupInviteReward.transform.SetParent(m_Root2Offset.transform);
			m_ObjPopupInviteReward.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupInviteReward.GetComponent<CPopupInviteRewardManager>().Init_Popup(nIndex);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	
	public void Destroy_PopupInviteReward()
	{
		if (m_ObjPopupInviteReward != null)
		{
			GameObject.Destroy(m_ObjPopupInviteReward);
			m_ObjPopupInviteReward = null;			Prefab_PopupInviteReward = null;
			// The show index is reset to 0 before CStartPopupManager.NextPopup runs, so the queue
			// moves on only after this popup's state is cleared.
			SingletonNotCreate<CMainSceneManager>.Instance.m_nShowInviteRewardIndex = 0;
			CStartPopupManager.NextPopup ();
		}
	}
	#endregion


	#region PopupCheckBuyItem
	public void Create_PopupCheckBuyItem(CFileManger.mcd_ShopInfo mShopInfo, int nIndex, Map_Define.emShopItem mShopItem)
	{
		StartCoroutine (Cor_Create_PopupCheckBuyItem (mShopInfo, nIndex, mShopItem));
	}

	IEnumerator Cor_Create_PopupCheckBuyItem(CFileManger.mcd_ShopInfo mShopInfo, int nIndex, Map_Define.emShopItem mShopItem)
	{
		if( m_ObjPopupCheckBuyItem == null )
		{
			if (Prefab_PopupCheckBuyItem == null)
			{
				Prefab_PopupCheckBuyItem = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoCheckBuyItem");
			}
			m_ObjPopupCheckBuyItem = (GameObject)Instantiate(Prefab_PopupCheckBuyItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
			m_ObjPopupCheckBuyItem.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupCheckBuyItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupCheckBuyItem.GetComponent<KaKaoCheckBuyItem>().Init_Popup(mShopInfo, nIndex, mShopItem);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

		yield return 0;
	}

	public void Destroy_PopupCheckBuyItem()
	{
		if (m_ObjPopupCheckBuyItem != null)
		{
			GameObject.Destroy (m_ObjPopupCheckBuyItem);
			m_ObjPopupCheckBuyItem = null;			Prefab_PopupCheckBuyItem = null;
		}
	}

	/// <summary>
	/// Closes the purchase check popup after a successful buy. It also closes any open
	/// no-more-lives popup and, if that popup was reached through the shop, the shop as well, then
	/// shows the localized purchase toast.
	/// </summary>
	public void Destroy_PopupCheckBuyItemAndSuccess()
	{
		if (m_ObjPopupCheckBuyItem != null)
		{
			GameObject.Destroy (m_ObjPopupCheckBuyItem);
			m_ObjPopupCheckBuyItem = null;			Prefab_PopupCheckBuyItem = null;
			if( m_ObjPopupNoMoreLives != null )
			{
				Destroy_PopupNoMoreLives(0);
			}

			// m_bPrevShowNoMoreHeart is cleared before the shop's close handler runs, so the shop
			// closes only once per flagged purchase. If the shop object is already gone, only the
			// flag is cleared.
			if (m_bPrevShowNoMoreHeart)
			{
				m_bPrevShowNoMoreHeart = false;
				if (m_ObjPopupShop != null)
				{
					m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Click_CloseButton();
				}
			}

			string strMessage = CLocalizeManager.GetLocalizeText("ID_PopupText_Purchase");
			SingletonNotCreate<CGameUITopManager>.Instance.Show_ToastMessage(strMessage);
		}
	}

	/// <summary>
	/// Destroys the check popup and clears its prefab cache, with none of the follow-up closing or
	/// toast done by the success variant above.
	/// </summary>
	public void Destroy_PopupCheckBuyItemAndSuccessRuby()
	{
		if (m_ObjPopupCheckBuyItem != null)
		{
			GameObject.Destroy (m_ObjPopupCheckBuyItem);
			m_ObjPopupCheckBuyItem = null;			Prefab_PopupCheckBuyItem = null;
			
		}
	}

	#endregion PopupCheckBuyItem

	#region PopupSettingInMenu
	public void Create_PopupSettingInMenu(Map_Define.emSettingInMenu mMenu)
	{
	}
	public void Destroy_PopupSettingInMenu()
	{
	}
	#endregion

	#region PopupResult
	public void Destroy_AniPopupResult()
	{
		if (m_ObjPopupResult != null)
		{
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
			
			Show_Indicator(false, false);
			
			// An iStage_clean of 1 or more selects the clear result component, and 0 or less the
			// fail one. Either way the popup runs its own closing animation and is not destroyed
			// here.
			if (SingletonNotCreate<CFileManger>.Instance.mcd_gameResultnew.iStage_clean >= 1)
			{
				m_ObjPopupResult.GetComponent<CPopupResultClear>().AfterGame_AniClosePopup();
			}
			else
			{
				m_ObjPopupResult.GetComponent<CPopupResultFail>().AfterGame_AniClosePopup();
			}
		}
	}
	#endregion

	#region PopupBuyItem
	/// <summary>
	/// Root1 and Root2 variants share m_ObjPopupBuyItem and Prefab_PopupBuyItem but load different
	/// prefabs with different components, and both parent under m_Root1Offset. While a prefab from
	/// one is still cached, the other variant instantiates that cached prefab.
	/// </summary>
	public void Show_BuyItemPopupRoot1(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		StartCoroutine (Cor_Show_BuyItemPopupRoot1 (mPopupType, mType));
	}
	
	IEnumerator Cor_Show_BuyItemPopupRoot1(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		if( m_ObjPopupBuyItem == null )
		{
			if (Prefab_PopupBuyItem == null)
			{
				Prefab_PopupBuyItem = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Continue");
			}
			m_ObjPopupBuyItem = (GameObject)Instantiate(Prefab_PopupBuyItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
			m_ObjPopupBuyItem.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupBuyItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			// This manager's GameObject is passed to the popup as its owner, with the secondary
			// popup type fixed to Normal.
			m_ObjPopupBuyItem.GetComponent<Popup_KaKaoRelay>().Init_Popup(this.gameObject, mPopupType, Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_Normal, mType);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		StartCoroutine (Cor_Show_BuyItemPopupRoot2 (mPopupType, mType));
	}
	
	IEnumerator Cor_Show_BuyItemPopupRoot2(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		if( m_ObjPopupBuyItem == null )
		{
			if (Prefab_PopupBuyItem == null)
			{
				Prefab_PopupBuyItem = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_BuyItem");
			}
			m_ObjPopupBuyItem = (GameObject)Instantiate(Prefab_PopupBuyItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
			m_ObjPopupBuyItem.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupBuyItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupBuyItem.GetComponent<CPopupItemBuy>().Init_Popup(this.gameObject, mPopupType, Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_Normal, mType);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Destroy_PopupBuyItem()
	{
		if (m_ObjPopupBuyItem != null)
		{
			GameObject.Destroy(m_ObjPopupBuyItem);
			m_ObjPopupBuyItem = null;		Prefab_PopupBuyItem = null;
		}
	}
	#endregion

	#region BuyInfinityItemPopup
	public void Show_BuyInfinityItemPopup(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		StartCoroutine (Cor_Show_BuyInfinityItemPopup (mPopupType, mType));
	}
	
	IEnumerator Cor_Show_BuyInfinityItemPopup(Map_Define.emBuyItemPopupType mPopupType, Map_Define.emBuyItemType mType)
	{
		if( m_ObjPopupBuyInfinityItem == null )
		{
			if (Prefab_PopupBuyInfinityItem == null)
			{
				Prefab_PopupBuyInfinityItem = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_BuyInfinityItem");
			}
			m_ObjPopupBuyInfinityItem = (GameObject)Instantiate(Prefab_PopupBuyInfinityItem, new Vector3(0f, 0f, 0f), Quaternion.identity);
			m_ObjPopupBuyInfinityItem.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupBuyInfinityItem.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupBuyInfinityItem.GetComponent<CPopupBuyInfinityItem>().Init_Popup (mPopupType,Map_Define.emBuyItemPopupType2.emBuyItemPopupType2_Normal, mType);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	
	public void Destroy_PopupBuyInfinityItem()
	{
		if (m_ObjPopupBuyInfinityItem != null)
		{
			GameObject.Destroy(m_ObjPopupBuyInfinityItem);
			m_ObjPopupBuyInfinityItem = null;			Prefab_PopupBuyInfinityItem = null;
		}
	}
	#endregion
	
	#region BuyInfinityInGame
	public void Create_BuyInfinityInGame()
	{
		StartCoroutine (Cor_Show_BuyInfinityInGame ());
	}
	
	IEnumerator Cor_Show_BuyInfinityInGame()
	{
		if( m_ObjPopupBuyInfinityInGame == null )
		{
			if (Prefab_PopupBuyInfinityInGame == null)
			{
				Prefab_PopupBuyInfinityInGame = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_BuyInfinityInGame");
			}
			m_ObjPopupBuyInfinityInGame = (GameObject)Instantiate(Prefab_PopupBuyInfinityInGame, new Vector3(0f, 0f, 0f), Quaternion.identity);
			m_ObjPopupBuyInfinityInGame.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupBuyInfinityInGame.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_ObjPopupBuyInfinityInGame.GetComponent<CPopupBuyInfinityInGame>().Init_Popup();
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	
	public void Destroy_PopupBuyInfinityInGame()
	{
		if (m_ObjPopupBuyInfinityInGame != null)
		{
			GameObject.Destroy(m_ObjPopupBuyInfinityInGame);
			m_ObjPopupBuyInfinityInGame = null;		Prefab_PopupBuyInfinityInGame = null;
			// Builds m_strIngameItem from the two item slots, skipping slots of 0 or less. With
			// slot1 3 and slot2 7 it ends as "3,7". The string is not cleared first, so with slot1
			// at 0 a value of slot2 is appended to whatever it already held.
			if( SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1 > 0 )
			{
				Singleton<CDataManager>.Instance.m_strIngameItem = SingletonNotCreate<CFileManger>.Instance.m_nItemSlot1.ToString();
			}
			
			if( SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2 > 0 )
			{
				if (string.IsNullOrEmpty(Singleton<CDataManager>.Instance.m_strIngameItem))
				{
					Singleton<CDataManager>.Instance.m_strIngameItem = SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2.ToString();
				}
				else
				{
					Singleton<CDataManager>.Instance.m_strIngameItem += "," + SingletonNotCreate<CFileManger>.Instance.m_nItemSlot2;
				}
			}
			
			
			// Resumes the block game once the in-game purchase popup is gone.
			CInBlockGame.Instance.m_IsGamePause = false;
		}
	}
	#endregion

	#region PopupStageReady
	public void ShowPopupStageReady_Cor(int nIndex, bool isInGame, bool isShowLoding = false)
	{
		StartCoroutine (Start_ShowStageReady2 (nIndex, isInGame, isShowLoding));
	}
	
	/// <summary>
	/// Waits for the result popup's destroy coroutine to finish before creating the stage ready
	/// popup. This stops the two popups from overlapping; Start_ShowStageReady uses the synchronous
	/// destroy instead.
	/// </summary>
	IEnumerator Start_ShowStageReady2(int nIndex, bool isInGame, bool isShowLoding)
	{
		yield return StartCoroutine(SingletonNotCreate<CMainSceneManager>.Instance.corDestroy_PopupResult());
		
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupStageReady(nIndex, isInGame);
		
		yield return 0;
	}

	public void Show_PopupStageReady(int nIndex, bool isInGame, bool isShowLoding)
	{
		// Pending flags take priority: the ranking button animation or the infinity opening runs
		// instead, and in those cases this call shows no stage ready popup.
		if(SingletonNotCreate<CMainSceneManager>.Instance.m_bAfterClosePopupHellOfFrame)
		{
			SingletonNotCreate<CMapUIManager>.Instance.Start_RankingButtonAni();
		}
		else if(SingletonNotCreate<CFileManger>.Instance.m_bAfterClosePopupOpenInfinity)
		{
			SingletonNotCreate<CMapManager>.Instance.Start_OpenInfinity();
		}
		else
		{
			StartCoroutine (Start_ShowStageReady(nIndex, isInGame, isShowLoding));
		}
	}

	IEnumerator Start_ShowStageReady(int nIndex, bool isInGame, bool isShowLoding)
	{
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupResult();
		
		SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupStageReady(nIndex, isInGame);
		
		yield return 0;
	}
	
	public void Create_PopupStageReady(int nButtonIndex, bool binGame = false)
	{
		// The selected index is stored before branching, so it is kept even when a boast or
		// achievement popup is shown in place of the stage ready popup.
		m_nSelectStageIndex = nButtonIndex;
		// Only one of the boast score, boast level or achievement popups opens per call, in that
		// order. Each boast flag is cleared as it is consumed, so a later call reaches the next
		// one.
		if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastScorePopup = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast (emRewardType.BoastScore, true);
		}
		else if (SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.m_bShowBoastLevelPopup = false;
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupBoast (emRewardType.BoastLevel, true);
		}
		else if (!string.IsNullOrEmpty (SingletonNotCreate<CFileManger>.Instance.m_StrResultAchievementDesc))
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupAchievementFinish (true);
		}
		else
		{
			StartCoroutine (Cor_Create_PopupStageReady2 (nButtonIndex, binGame));
		}
	}
	
	
	IEnumerator Cor_Create_PopupStageReady2(int nButtonIndex, bool binGame)
	{
		if( m_ObjPopupStageReady == null )
		{
			if (Prefab_PopupStageReady == null)
			{
				Prefab_PopupStageReady = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_StageReady");
			}
			
			if (m_ObjPopupStageReady == null)
			{
				m_ObjPopupStageReady = (GameObject)Instantiate(Prefab_PopupStageReady, new Vector3(0f, 0f, 0f), Quaternion.identity);
				m_ObjPopupStageReady.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
				m_ObjPopupStageReady.transform.localScale = new Vector3 (1f, 1f, 1f);
				
				// m_bReStartNext is consumed once and shifts the popup index back by one; a button
				// index of 12 initialises the popup with 11.
				if (SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext)
				{
					SingletonNotCreate<CMainSceneManager>.Instance.m_bReStartNext = false;
					int nPopupIndex = nButtonIndex - 1;
					m_ObjPopupStageReady.GetComponent<CPopupReadyStage>().Init_Popup (nPopupIndex, binGame);
				}
				else
				{
					m_ObjPopupStageReady.GetComponent<CPopupReadyStage>().Init_Popup (nButtonIndex, binGame);
				}
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			}
		}
	
		yield return 0;
	}

	public void Destroy_AniPopupStageReady()
	{
		// The indicator is hidden even when no stage ready popup exists.
		Show_Indicator (false, false);
		
		if (m_ObjPopupStageReady != null)
		{
			GameObject.Destroy(m_ObjPopupStageReady);
			m_ObjPopupStageReady = null;			Prefab_PopupStageReady = null;
		}
	}
	
	/// <summary>
	/// Used once a stage starts. It closes the user info popup as well, whether or not the stage
	/// ready popup was open, and never switches scenes.
	/// </summary>
	public void Destroy_AfterStartPopupStageReady()
	{
		if (m_ObjPopupStageReady != null)
		{
			GameObject.Destroy (m_ObjPopupStageReady);
			m_ObjPopupStageReady = null;
			Prefab_PopupStageReady = null;
		}

		Destroy_PopupUserInfo ();
	}
	public void Destroy_PopupStageReady()
	{
		if (m_ObjPopupStageReady != null)
		{
			GameObject.Destroy(m_ObjPopupStageReady);
			m_ObjPopupStageReady = null;			Prefab_PopupStageReady = null;
			// After closing, a set m_goTitleScene sends the game to the title scene. The flag is
			// left as it is here.
			if (SingletonNotCreate<CMainSceneManager>.Instance.m_goTitleScene)
			{
				SceneManager.SwitchScene(SceneManager.strSceneNameTitleScene);
			}
		}
	}
	#endregion

	#region PopupInfinityClose
	public void Create_PopupInfinityClose()
	{
		StartCoroutine (Cor_Create_PopupInfinityClose ());
	}
	
	IEnumerator Cor_Create_PopupInfinityClose()
	{
		if( m_ObjPopupInfinityClose == null )
		{
			if (Prefab_PopupInfinityClose == null)
			{
				Prefab_PopupInfinityClose = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_InfinityClose");
			}
			
			if (m_ObjPopupInfinityClose == null)
			{
				m_ObjPopupInfinityClose = (GameObject)Instantiate(Prefab_PopupInfinityClose, new Vector3(0f, 0f, 0f), Quaternion.identity);
				m_ObjPopupInfinityClose.GetComponent<RectTransform>().SetParent(m_Root2Offset.transform, false);
				m_ObjPopupInfinityClose.transform.localScale = new Vector3 (1f, 1f, 1f);
				m_ObjPopupInfinityClose.GetComponent<CPopupInfinityClose>().Init_Popup();
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			}
		}
		
		yield return 0;
	}
	
	public void Destroy_PopupInfinityClose()
	{
		if (m_ObjPopupInfinityClose != null)
		{
			GameObject.Destroy(m_ObjPopupInfinityClose);
			m_ObjPopupInfinityClose = null;		Prefab_PopupInfinityClose = null;

			// What closing leads to depends on the loaded scene. In the map scene, it closes the
			// infinity ready popup through its close button. In the infinity scene, it leaves for
			// the map scene. In any other scene, only this popup is removed.
			if(Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene))
			{
				if (m_ObjPopupInfinityReady != null)
				{
					m_ObjPopupInfinityReady.GetComponent<CPopupInfinityReady>().Click_CloseButton();
				}
			}
			else if (Application.loadedLevelName.Equals(SceneManager.strSceneNameInfinityScene))
			{
				StartCoroutine(InfinityGoMapScene());
			}
		}
	}
	
	IEnumerator InfinityGoMapScene()
	{
		// Waits for the loading screen coroutine to finish. Only then is m_bInfinitytoMap set, so
		// the map scene can see the flag once SwitchScene loads it.
		yield return StartCoroutine (SingletonNotCreate<CLodingNotAniManager>.Instance.CorShowLoading (CSceneChageManager.emSceneType.MapScene));
		
		SingletonNotCreate<CMainSceneManager>.Instance.m_bInfinitytoMap = true;
		SceneManager.SwitchScene(SceneManager.strSceneNameMapScene);
	}
	
	#endregion

	#region PopupOpenInfinity
	public void Create_PopupOpenInfinity()
	{
		StartCoroutine (Cor_Create_PopupOpenInfinity ());
	}
	
	IEnumerator Cor_Create_PopupOpenInfinity()
	{
		if( m_ObjPopupOpenInfinity == null )
		{
			if (Prefab_PopupOpenInfinity == null)
			{
				Prefab_PopupOpenInfinity = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_OpenInfinity");
			}
			
			if (m_ObjPopupOpenInfinity == null)
			{
				m_ObjPopupOpenInfinity = (GameObject)Instantiate(Prefab_PopupOpenInfinity, new Vector3(0f, 0f, 0f), Quaternion.identity);
				// Parented under m_Root2Offset like the infinity close popup. There is no matching
				// Destroy method for this popup in this part of the class.
				m_ObjPopupOpenInfinity.GetComponent<RectTransform>().SetParent(m_Root2Offset.transform, false);
				m_ObjPopupOpenInfinity.transform.localScale = new Vector3 (1f, 1f, 1f);
				m_ObjPopupOpenInfinity.GetComponent<CPopupOpenInfinity>().Init_Popup();
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			}
		}
		
		yield return 0;
	}
	#endregion

}
