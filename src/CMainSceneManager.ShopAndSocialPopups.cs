/*
 * Opens and closes the main scene's popups, one pair of methods per popup. A public Create_ method
 * starts a coroutine that builds the popup only when its instance field is null. For most popups
 * it first loads the prefab from Resources if the prefab field is empty, then instantiates it
 * under a root offset transform, calls the popup component's Init_Popup and plays the open sound.
 * The matching Destroy_ method destroys the instance and clears the instance and prefab fields, so
 * a later Create loads the prefab again. The instance fields also act as "is open" flags, which
 * the social and mailbox creators check so they don't open over the settings, shop or stage-ready
 * popups. Several Destroy methods then continue a flow, by calling CStartPopupManager.NextPopup,
 * opening the ticket popup or resuming the map manager's episode coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections;
using System;

public partial class CMainSceneManager : SingletonNotCreate<CMainSceneManager>
{
    #region PopupEvent
    // ----------------------------------------------------------------
    // ■ - Create_PopupEventItemReward()
    // ----------------------------------------------------------------
    public void Create_PopupEventItemReward()
	{
		// StartCoroutine runs the body up to its first yield at once, so the popup already exists
		// when this call returns. The trailing yield only lets the coroutine finish on the next
		// frame.
		StartCoroutine(Cor_Create_PopupEventItemReward());
	}
	private IEnumerator Cor_Create_PopupEventItemReward()
	{
        // A second Create call while this popup is open does nothing, and the open sound is not
        // played again.
        if(m_ObjPopupEventItemReward == null)
		{
            if(Prefab_PopupEventItemReward == null)
            {
                // The prefab is kept in a field to skip Resources.Load on repeat opens. The
                // Destroy method clears it, so in practice it is loaded again for each open.
                Prefab_PopupEventItemReward = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_EventItemReward");
            }

            // The popup is created at the origin and then reparented. SetParent without the false
            // argument keeps world-space values, so localScale is set back to 1 afterwards to stop
            // the parent's scale from resizing the popup.
            m_ObjPopupEventItemReward = Instantiate(Prefab_PopupEventItemReward, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupEventItemReward.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupEventItemReward.transform.localScale = new Vector3(1f, 1f, 1f);

			// The prefab must carry a CPopupEventItemReward component. Otherwise GetComponent
			// returns null and this call throws before the sound plays.
			m_ObjPopupEventItemReward.GetComponent<CPopupEventItemReward>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupEventItemReward()
	{
        if (m_ObjPopupEventItemReward != null)
        {
            // Unity defers Destroy to the end of the frame. The field is cleared right away so
            // that null checks elsewhere see the popup as closed immediately.
            GameObject.Destroy(m_ObjPopupEventItemReward);
            m_ObjPopupEventItemReward = null;
            Prefab_PopupEventItemReward = null;
			
			// The start-popup queue advances only when the map scene is both the loaded level and
			// the scene type recorded by CSceneChageManager. In any other scene, closing this
			// popup ends the chain.
			if (Application.loadedLevelName.Equals(SceneManager.strSceneNameMapScene) && SingletonNotCreate<CSceneChageManager>.Instance.emType == CSceneChageManager.emSceneType.MapScene)
				CStartPopupManager.NextPopup();
        }
	}
    #endregion PopupEvent

    #region DetailEvent
    // ----------------------------------------------------------------
    // ■ - Create_PopupDetailEvent()
    // ----------------------------------------------------------------
    public void Create_PopupDetailEvent(CFileManger.mcd_KakaoEventGood Eventdata)
	{
		StartCoroutine(Cor_Create_PopupDetailEvent(Eventdata));
	}
	private IEnumerator Cor_Create_PopupDetailEvent(CFileManger.mcd_KakaoEventGood Eventdata)
	{
        // Eventdata reaches Init_Popup only when the popup is created. If it is already open, the
        // new data is ignored and the old content stays.
        if(m_ObjPopupDetailEvent == null)
		{
            if(Prefab_PopupDetailEvent == null)
            {
                Prefab_PopupDetailEvent = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoDetailEvent");
            }

            m_ObjPopupDetailEvent = Instantiate(Prefab_PopupDetailEvent, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupDetailEvent.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupDetailEvent.transform.localScale = new Vector3(1f, 1f, 1f);

			m_ObjPopupDetailEvent.GetComponent<CPopupDetailEvent>().Init_Popup(Eventdata);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupDetailEvent()
	{
        if (m_ObjPopupDetailEvent != null)
        {
            GameObject.Destroy(m_ObjPopupDetailEvent);
            m_ObjPopupDetailEvent = null;
            Prefab_PopupDetailEvent = null;
        }
	}
    #endregion DetailEvent
    #region Popup_ShopDesc
    // ----------------------------------------------------------------
    // ■ - Create_PopupShopDesc()
    // ----------------------------------------------------------------
    public void Create_PopupShopDesc()
    {
        StartCoroutine(Cor_Create_PopupShopDesc());
    }
    private IEnumerator Cor_Create_PopupShopDesc()
    {
        if (m_ObjPopupShopDesc == null)
        {
            if (m_ObjPopupShopDesc == null)
            {
                m_ObjPopupShopDesc = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_ShopDesc");
            }

            m_ObjPopupShopDesc = Instantiate(m_ObjPopupShopDesc, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupShopDesc.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupShopDesc.transform.localScale = new Vector3(1f, 1f, 1f);

            m_ObjPopupShopDesc.GetComponent<CPopupShopDesc>().Init_Popup();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }

        yield return 0;
    }
    public void Destroy_PopupShopDesc()
    {
        if (m_ObjPopupShopDesc != null)
        {
            GameObject.Destroy(m_ObjPopupShopDesc);
            m_ObjPopupShopDesc = null;
            m_ObjPopupShopDesc = null;
        }
    }
    #endregion Popup_ShopDesc
    #region PopupHeart

    // ----------------------------------------------------------------
    // ■ - Create_PopupRequestHeart()
    // ----------------------------------------------------------------
    public void Create_PopupRequestHeart()
    {
        StartCoroutine(Cor_Create_PopupRequestHeart());
    }
    private IEnumerator Cor_Create_PopupRequestHeart()
    {
        if (m_ObjPopupRequestHeart == null)
        {
            // This follows the same lazy-load, instantiate and init steps as the other popups.
            // Init_Popup takes no arguments here.
            if(Prefab_PopupRequestHeart == null)
            {
                Prefab_PopupRequestHeart = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_RequestHeart");
            }

            m_ObjPopupRequestHeart = Instantiate(Prefab_PopupRequestHeart, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupRequestHeart.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupRequestHeart.transform.localScale = new Vector3(1f, 1f, 1f);

            m_ObjPopupRequestHeart.GetComponent<CPopupRequestHeart>().Init_Popup();

            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
        }

        yield return 0;
    }
    public void Destroy_PopupRequestHeart()
    {
        if (m_ObjPopupRequestHeart != null)
        {
            GameObject.Destroy(m_ObjPopupRequestHeart);
            m_ObjPopupRequestHeart = null;
            Prefab_PopupRequestHeart = null;
        }
    }

    #endregion PopupHeart
    #region PopupAskFriend

    // ----------------------------------------------------------------
    // ■ - Create_PopupAskFriend()
    // ----------------------------------------------------------------
    public void Create_PopupAskFriend(int nIndex)
	{
		StartCoroutine(Cor_Create_PopupAskFriend(nIndex));
	}
	private IEnumerator Cor_Create_PopupAskFriend(int nIndex)
	{
        if(m_ObjPopupAskFriend == null)
		{
            if(Prefab_PopupAskFriend == null)
            {
                // This path loads the Popup_RequestKey prefab and initialises its CPopupRequestKey
                // component.
                Prefab_PopupAskFriend = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_RequestKey");
            }

            m_ObjPopupAskFriend = Instantiate(Prefab_PopupAskFriend, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupAskFriend.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupAskFriend.transform.localScale = new Vector3(1f, 1f, 1f);

			m_ObjPopupAskFriend.GetComponent<CPopupRequestKey>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupAskFriend()
	{
        if (m_ObjPopupAskFriend != null)
        {
            // This calls the inherited Object.Destroy directly. It has the same deferred effect as
            // GameObject.Destroy in the other methods.
            Destroy(m_ObjPopupAskFriend);
            m_ObjPopupAskFriend = null;
            Prefab_PopupAskFriend = null;
        }
	}
	#endregion PopupAskFriend

	#region Popup_KakaoSocial
	// ----------------------------------------------------------------
	// ■ - Create_PopupSocial()
	// ----------------------------------------------------------------
	public void Create_PopupSocial(bool bShowInvite)
	{
		StartCoroutine(Cor_Create_PopupSocial(bShowInvite));
	}
	private IEnumerator Cor_Create_PopupSocial(bool bShowInvite)
	{
		// The social popup refuses to open while settings, shop or mailbox is open. yield break
		// ends the coroutine without creating anything or playing a sound.
		if(m_ObjPopupSetting != null)
			yield break;
		
		if(m_ObjPopupShop != null)
			yield break;
		
		if(m_ObjPopupMailBox != null)
			yield break;

		// CPopupSocial Popup 은 중복으로 생성이 안되게 해야한다.
		if(m_ObjPopupSocial == null)
		{
			if(Prefab_PopupSocial == null)
			{
				Prefab_PopupSocial = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Social");
			}
			
			m_ObjPopupSocial = Instantiate(Prefab_PopupSocial, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

			// worldPositionStays is false here, so the prefab's local position, rotation and scale
			// are kept relative to the new parent rather than recomputed from world space.
			m_ObjPopupSocial.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupSocial.transform.localScale = new Vector3(1f,1f,1f);
			
			// bShowInvite is passed only at creation. A call made while the popup is already open
			// does not change it.
			m_ObjPopupSocial.GetComponent<Popup_KaKaoSocial>().Init_Popup(bShowInvite);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Destroy_PopupSocial()
	{
		if(m_ObjPopupSocial != null)
		{
			Destroy(m_ObjPopupSocial);
			m_ObjPopupSocial = null;
			Prefab_PopupSocial = null;
			// Unlike the event-reward popup, closing this one advances the start-popup queue in
			// every scene, as long as the popup was open.
			CStartPopupManager.NextPopup();
		}
	}
	#endregion Popup_KakaoSocial

	#region Popup_MailBox
	// ----------------------------------------------------------------
	// ■ - Create_PopupMailBox()
	// ----------------------------------------------------------------
	public void Create_PopupMailBox()
	{
		// The guards sit in the public method, so a blocked request never starts a coroutine. The
		// mailbox also checks the stage-ready popup, which the social popup does not.
		if (m_ObjPopupStageReady != null)
			return;

		if(m_ObjPopupSetting != null)
			return;
		
		if(m_ObjPopupShop != null)
			return;

		if(m_ObjPopupSocial != null)
			return;

		StartCoroutine(Cor_Create_PopupMailBox());
	}
	private IEnumerator Cor_Create_PopupMailBox()
	{
		if(m_ObjPopupMailBox == null)
		{
			if(Prefab_PopupMailBox == null)
			{
				Prefab_PopupMailBox = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Postbox");
			}
			
			m_ObjPopupMailBox = Instantiate(Prefab_PopupMailBox, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

			// Reparenting goes through the RectTransform, so the prefab must have one. The false
			// argument keeps its local layout under the new parent.
			m_ObjPopupMailBox.GetComponent<RectTransform>().SetParent(m_Root1Offset.transform, false);
			m_ObjPopupMailBox.transform.localScale = Vector3.one;

			// The mailbox always opens on the Request tab, whatever tab was shown last.
			m_ObjPopupMailBox.GetComponent<CPopupMailManagerKakao>().Init_Popup(Map_Define.emMessageTab.emMessageTab_Request);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Destroy_PopupMailBox()
	{
		if(m_ObjPopupMailBox != null)
		{
			Destroy(m_ObjPopupMailBox);
			m_ObjPopupMailBox = null;
			Prefab_PopupMailBox = null;
		}
	}
	public void Destroy_PopupMailBoxAndShowTicket()
	{
		if(m_ObjPopupMailBox != null)
		{
			Destroy(m_ObjPopupMailBox);
			m_ObjPopupMailBox = null;
			Prefab_PopupMailBox = null;

			// Integer division turns the highest stage into an index. For example, iStage_max 45
			// gives 45 / 15 = 3, minus 1 is 2, and 44 gives 2 - 1 = 1. Any value below 15 gives
			// -1, which is passed on unchanged.
			int nEpisode = (CFileManger.mcd_userInfo.iStage_max / 15) - 1;
			// This runs only when the mailbox was actually open. Because StartCoroutine runs the
			// ticket coroutine up to its yield, the ticket popup exists before this method
			// returns.
			Create_PopupTicket(nEpisode);
		}
	}
	#endregion Popup_MailBox

	#region Popup_UserInfo
	// ----------------------------------------------------------------
	// ■ - Create_PopupUserInfo()
	// ----------------------------------------------------------------
	public void Create_PopupUserInfo(CFileManger.mcd_FacebookUserInfo mInfo, bool bAllRank)
	{
		StartCoroutine(Cor_Create_PopupUserInfo(mInfo, bAllRank));
	}
	private IEnumerator Cor_Create_PopupUserInfo(CFileManger.mcd_FacebookUserInfo mInfo, bool bAllRank)
	{
		if(m_ObjPopupUserInfo == null)
		{
			if(Prefab_PopupUserInfo == null)
			{
				Prefab_PopupUserInfo = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_UserInfo");
			}
			
			m_ObjPopupUserInfo = Instantiate(Prefab_PopupUserInfo, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			m_ObjPopupUserInfo.transform.SetParent(m_Root1Offset.transform);
			m_ObjPopupUserInfo.transform.localScale = new Vector3(1f, 1f, 1f);

			CPopupUserInfoManager popupUserInfoMananager = m_ObjPopupUserInfo.GetComponent<CPopupUserInfoManager>();
			// Unlike the other popups, a missing CPopupUserInfoManager is tolerated. Init is
			// skipped, but the instance stays open and the sound still plays.
			if(popupUserInfoMananager != null)
			{
				popupUserInfoMananager.Init_Popup(mInfo, bAllRank);
			}
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		
		yield return 0;
	}
	public void Destroy_PopupUserInfo()
	{
		if(m_ObjPopupUserInfo != null)
		{
			GameObject.Destroy(m_ObjPopupUserInfo);
			m_ObjPopupUserInfo = null;
			Prefab_PopupUserInfo = null;
		}
	}
	#endregion Popup_UserInfo

	#region PopupTerms
	public void Create_PopupTerms()
	{
		StartCoroutine(Cor_Create_PopupTerms());
	}
	private IEnumerator Cor_Create_PopupTerms()
	{
        if(_ObjPopupTerms == null)
		{
            if(Prefab_PopupTerms == null)
            {
                Prefab_PopupTerms = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Terms");
            }

            _ObjPopupTerms = Instantiate(Prefab_PopupTerms, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			_ObjPopupTerms.transform.SetParent(m_Root1Offset.transform);
			_ObjPopupTerms.transform.localScale = new Vector3(1f, 1f, 1f);

			// Terms has no arguments. A second call while it is open leaves the existing popup
			// untouched.
			_ObjPopupTerms.GetComponent<CPopupTerms>().Init_Popup();

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupTerms()
	{
		if(_ObjPopupTerms != null)
		{
			GameObject.Destroy(_ObjPopupTerms);
			_ObjPopupTerms = null;
			Prefab_PopupTerms = null;
		}
	}
	#endregion PopupTerms

	#region PopupTicket
	// ----------------------------------------------------------------
	// ■ - Create_PopupTicket()
	// ----------------------------------------------------------------
	public void Create_PopupTicket(int nIndex)
	{
		StartCoroutine(Cor_Create_PopupTicket(nIndex));
	}
	private IEnumerator Cor_Create_PopupTicket(int nIndex)
	{
        if(m_ObjPopupTicket == null)
		{
            if(Prefab_PopupTicket == null)
            {
                Prefab_PopupTicket = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Ticket");
            }

            m_ObjPopupTicket = Instantiate(Prefab_PopupTicket, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            m_ObjPopupTicket.transform.SetParent(m_Root1Offset.transform);
            m_ObjPopupTicket.transform.localScale = new Vector3(1f, 1f, 1f);

			// nIndex is forwarded unchanged. When reached from Destroy_PopupMailBoxAndShowTicket,
			// it is the episode value computed from iStage_max.
			m_ObjPopupTicket.GetComponent<CPopupTicket>().Init_Popup(nIndex);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupTicket()
	{
		if(m_ObjPopupTicket != null)
		{
			GameObject.Destroy(m_ObjPopupTicket);
			m_ObjPopupTicket = null;
			Prefab_PopupTicket = null;
		}
	}
	public void Destroy_PopupTicketandShowNewEpisode()
	{
		if(m_ObjPopupTicket != null)
		{
			GameObject.Destroy(m_ObjPopupTicket);
			m_ObjPopupTicket = null;
			Prefab_PopupTicket = null;
			// The map manager's coroutine is started on this manager, so it runs under this
			// object's lifetime. Destroying or disabling this manager stops it.
			StartCoroutine(SingletonNotCreate<CMapManager>.Instance.TicketPopup_AfterOpenEpisode());
		}
	}
	#endregion PopupTicket

	#region PopupShop
	// ----------------------------------------------------------------
	// ■ - Create_PopupShop()
	// ----------------------------------------------------------------
	public void Create_PopupShop(Map_Define.emShopItem mShopItem)
	{
		StartCoroutine(Cor_Create_PopupShop(mShopItem));
	}
	private IEnumerator Cor_Create_PopupShop(Map_Define.emShopItem mShopItem)
	{
		// The requested item is recorded before any check, so it is set even when the shop is
		// already open or the device is offline.
		m_PrevSelectShop = mShopItem;

        //상점 첫 오픈 로그 보내기
        string strFirstOpen = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyShopFirstOpen, "0");
        // The stored value is "0" both before the first open and when the key is missing, so both
        // cases take the first-open path.
        if (strFirstOpen.Equals("0"))
        {
            //최초 1회만
            SingletonNotCreate<CLogFileManager>.Instance.LoadFirstOpenInfoFile();
            CLogFileManager.mcd_FirstOpenInfo mcd_FirstOpenInfo = new CLogFileManager.mcd_FirstOpenInfo();
            mcd_FirstOpenInfo.strNow_Time = SingletonNotCreate<CNewLogDataManager>.Instance.GetNowTime();
            mcd_FirstOpenInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
            mcd_FirstOpenInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;

            SingletonNotCreate<CLogFileManager>.Instance.mcd_firstOpenInfo = mcd_FirstOpenInfo;
            SingletonNotCreate<CLogFileManager>.Instance.SaveFirstOpenInfoFile();

            // Sending on first open needs both the log flag and an online state. The coroutine
            // runs on this manager, so it stops if this object is destroyed.
            if(SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
                StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendShopFirstOpenToServer(mcd_FirstOpenInfo));
        }
        else if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog) 
        {
            // On any later open with logging on, the saved record is reloaded and sent again while
            // online. A false return from LoadFirstOpenInfoFile skips the send.
            if(SingletonNotCreate<CLogFileManager>.Instance.LoadFirstOpenInfoFile())
            {
                if(Singleton<MyInfo>.Instance.isOnline)
                    StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendShopFirstOpenToServer(SingletonNotCreate<CLogFileManager>.Instance.mcd_firstOpenInfo));
            }
        }

		if(Singleton<MyInfo>.Instance.isOnline)
		{
			// With m_bOnINAPP set, opening is handed to Check_BuyItemAndShopPopup, which waits on
			// the purchase setup first. Otherwise the shop is built in this same step.
			if(m_bOnINAPP)
			{
				StartCoroutine(Check_BuyItemAndShopPopup(mShopItem));
			}
			else if(m_ObjPopupShop == null)
			{
				
				if(Prefab_PopupShop == null)
				{
					Prefab_PopupShop = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_CashShop");
				}
				
				m_ObjPopupShop = Instantiate(Prefab_PopupShop, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				
				m_ObjPopupShop.transform.SetParent(m_Root1Offset.transform, false);
				m_ObjPopupShop.transform.localScale = new Vector3(1f, 1f, 1f);
				
				m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Init_Popup(mShopItem);
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			}
			else
			{
				// When the shop is already open, Change_Popup switches it to the requested item
				// instead of creating a second instance, and no open sound plays.
				m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Change_Popup(mShopItem);
			}
		}
		else
		{
			// Offline, the shop is built the same way but never goes through the purchase checks,
			// whatever m_bOnINAPP holds.
			if(m_ObjPopupShop == null)
			{
				
				if(Prefab_PopupShop == null)
				{
					Prefab_PopupShop = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_CashShop");
				}
				
				m_ObjPopupShop = Instantiate(Prefab_PopupShop, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				
				m_ObjPopupShop.transform.SetParent(m_Root1Offset.transform, false);
				m_ObjPopupShop.transform.localScale = new Vector3(1f, 1f, 1f);
				
				m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Init_Popup(mShopItem);
				
				CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
			}
			else
			{
				m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Change_Popup(mShopItem);
			}
		}
		
		yield return 0;
	}

	private IEnumerator Check_BuyItemAndShopPopup(Map_Define.emShopItem mShopItem)
	{
		// Purchase initialisation is awaited only when it has not completed yet, and the
		// remaining-transactions query is always awaited after it. The shop therefore appears at
		// least one coroutine step later than on the direct path.
		if(!SingletonNotCreate<CLoginWrapper>.Instance.isComplatedInitIAP)
		{
			yield return StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.Init_IAP(true));
		}
		
		yield return StartCoroutine (SingletonNotCreate<CLoginWrapper>.Instance.Get_RemainTransactions(true));

		// This check runs only after both waits. A shop opened in the meantime is switched with
		// Change_Popup rather than duplicated.
		if(m_ObjPopupShop == null)
		{
			
			if(Prefab_PopupShop == null)
			{
				Prefab_PopupShop = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_CashShop");
			}
			
			m_ObjPopupShop = Instantiate(Prefab_PopupShop, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			
			m_ObjPopupShop.transform.SetParent(m_Root1Offset.transform, false);
			m_ObjPopupShop.transform.localScale = new Vector3(1f, 1f, 1f);
			
			m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Init_Popup(mShopItem);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}
		else
		{
			m_ObjPopupShop.GetComponent<Popup_KaKaoShop>().Change_Popup(mShopItem);
		}
		
		yield return 0;
	}
	public void Destroy_PopupShop()
	{
		if(m_ObjPopupShop != null)
		{
			GameObject.Destroy(m_ObjPopupShop);
			m_ObjPopupShop = null;
			Prefab_PopupShop = null;

			// m_bMainEventGoShop is a one-shot flag. It is cleared before NextPopup, so only the
			// first close after it was set advances the start-popup queue.
			if(m_bMainEventGoShop)
			{
				m_bMainEventGoShop = false;
				CStartPopupManager.NextPopup();
			}
		}
	}
	#endregion PopupShop

	#region PopupOffline
	public void Create_PopupOffline(emConnectPopup mType, bool ShowFacebookLogin)
	{
		StartCoroutine(Cor_Create_PopupOffline(mType, ShowFacebookLogin));
	}
	private IEnumerator Cor_Create_PopupOffline(emConnectPopup mType, bool ShowFacebookLogin)
	{
        if(_ObjPopupOffline == null)
		{
            if(Prefab_PopupOffline == null)
            {
                Prefab_PopupOffline = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_Offline");
            }

            _ObjPopupOffline = Instantiate(Prefab_PopupOffline, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			
			// The offline popup is attached under m_Root2Offset, not the m_Root1Offset used by the
			// other popups here. worldPositionStays is false, so its local layout is kept.
			_ObjPopupOffline.transform.SetParent(m_Root2Offset.transform, false);
			_ObjPopupOffline.transform.localScale = new Vector3(1f, 1f, 1f);
			
			_ObjPopupOffline.GetComponent<CPopupOffline>().Init_Popup(mType, ShowFacebookLogin);
			
			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);
		}

        yield return 0;
    }
	public void Destroy_PopupOffline()
	{
		if(_ObjPopupOffline != null)
		{
			GameObject.Destroy(_ObjPopupOffline);
			_ObjPopupOffline = null;
			Prefab_PopupOffline = null;
		}
	}
	#endregion PopupOffline

	#region PopupTextMessage
	public void Create_PopupTextMessage(Map_Define.emTextPopupType mType)
	{
		StartCoroutine(Cor_Create_PopupTextMessage(mType));
	}
	private IEnumerator Cor_Create_PopupTextMessage(Map_Define.emTextPopupType mType)
	{
        if(m_ObjPopupTextMessage == null)
		{
            if(Prefab_PopupTextMessage == null)
            {
                Prefab_PopupTextMessage = (GameObject)Resources.Load("NewResources/Prefabs/Popup/Popup_KaKaoTextmessage");
            }

            m_ObjPopupTextMessage = Instantiate(Prefab_PopupTextMessage, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			// Text messages get their own root, m_RootMessageOffset. Only one can be open at a
			// time, and a second request is dropped along with its type.
			m_ObjPopupTextMessage.transform.SetParent(m_RootMessageOffset.transform, false);
			m_ObjPopupTextMessage.transform.localScale = new Vector3(1f, 1f, 1f);

			m_ObjPopupTextMessage.GetComponent<KaKaoTextMessage>().Init_Popup(mType);

			CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Open);

			// m_bInitCamera is set only for the DontGoStage type, and only when the popup is
			// actually created.
			if(mType == Map_Define.emTextPopupType.emTextPopupType_DontGoStage)
				m_bInitCamera = true;
		}

        yield return 0;
    }
	/// <summary>
	/// The follow-up work depends on the mType the caller passes here, not on the type the popup
	/// was created with.
	/// </summary>
	public void Destroy_PopupTextMessage(Map_Define.emTextPopupType mType)
	{
		if(m_ObjPopupTextMessage != null)
		{
			GameObject.Destroy(m_ObjPopupTextMessage);
			m_ObjPopupTextMessage = null;
			Prefab_PopupTextMessage = null;

			if(mType == Map_Define.emTextPopupType.emTextPopupType_EventSuccess)
			{
				// Closing with EventSuccess drops the player's stored event number array.
				Singleton<MyInfo>.Instance.iArrEventNo = null;
			}
			else if(mType == Map_Define.emTextPopupType.emTextPopupType_MessageBlock)
			{
				// With MessageBlock, an open boast popup is closed through its own close handler
				// rather than destroyed directly. An open boast friend list is marked instead.
				if(m_ObjPopupBoast != null)
				{
					m_ObjPopupBoast.GetComponent<CPopupBoast>().Click_ButtonClose();
				}

				if(m_ObjPopupBoastFriendList != null)
				{
					m_ObjPopupBoastFriendList.GetComponent<CPopupBoastFriendList>().Set_DontBoastFriend();
				}
			}

			// The camera flag is reset on every close of an open text popup, regardless of mType.
			// The DontGoStage setting therefore lasts only while that popup is open.
			if(m_bInitCamera)
				m_bInitCamera = false;
		}
	}
	#endregion PopupTextMessage

	public void GoBossGame(int nStageIndex)
	{
		// Go_BossGame runs as a coroutine on this manager, with the stage index passed through
		// unchanged.
		StartCoroutine(Go_BossGame(nStageIndex));
	}
}
