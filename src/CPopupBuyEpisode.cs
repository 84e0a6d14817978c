/*
 * Shows the episode-unlock popup and buys the next episode with rubies. Init_Popup counts the
 * filled friend ticket slots, fills the localized title, description and price, and then slides
 * the board in through Move_LargeBoard. Click_BuyEpisodeButton checks the ruby balance and, once
 * per touch cycle, starts the BuyItem coroutine. BuyItem writes a purchase record and an
 * open-episode log entry through the file and log managers, then waits for the server send.
 * Closing slides the board out, and the tween's finish callback asks the main scene manager to
 * destroy the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopupBuyEpisode : CBasePopup
{
    public UGUI_CustomText m_UITextTitle;
    public UGUI_CustomText m_UITextDesc;
    public UGUI_CustomText m_UITextItemCost;
	/// <summary>
	/// Number of the three friend ticket slots that are filled, counted in Init_Popup; any slot
	/// whose value is not the string "-1" counts, so the value ranges from 0 to 3 and lowers the
	/// ruby cost.
	/// </summary>
	private int m_nTicketCount = 0;

	/// <summary>
	/// Blocks repeat purchases: it is set by the first accepted buy tap and cleared by
	/// Init_TouchBuy one second after the server send finishes, so any tap in between returns
	/// early.
	/// </summary>
	private bool m_bTouchBuy;

	public override void OnInit()
	{	}

	public override void OnRenewal()
	{	}

	public override void Callback_ClosePopup()
	{	}

	public override void OnScreenChange(emOrientation type)
	{	}

	/// <summary>
	/// Drops the text references when Unity destroys the object.
	/// </summary>
	void OnDestroy()
	{
        m_UITextTitle = null;
        m_UITextDesc = null;
        m_UITextItemCost = null;
	}

    public void Open_Episode()
    {
        SingletonNotCreate<CMainSceneManager>.Instance.OpenEpisodeAndClose();
    }

	public void Click_CloseButton()
	{
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.Button_Close);

		// Only the slide-out starts here; the popup is destroyed later, by the tween's finish
		// callback.
		Move_LargeBoard(true);
	}

	public void Click_BuyEpisodeButton()
    {
        CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
        // The next episode comes from the highest stage reached, at 15 stages per episode: with
        // iStage_max 29, integer division gives 29/15 = 1, so episode 2 is the one offered.
        int episodeIndex = CFileManger.mcd_userInfo.iStage_max/15 + 1;
        int openCost = SingletonNotCreate<CFileManger>.Instance.GetUserInfoEpisodeListOne(episodeIndex)[2].AsInt; //에피소드 티켓 
        int finalOpenCost = openCost - m_nTicketCount; //친구 티켓 수만큼 감소
        // The long balance is narrowed to int for the comparison.
        int userRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;

        if (userRuby >= finalOpenCost)
        {
            // Only the first accepted tap starts the coroutine, and the flag stays set until
            // Init_TouchBuy runs.
            if (!m_bTouchBuy)
                m_bTouchBuy = true;
            else
                return;

            StartCoroutine(BuyItem());
        }
        else
        {
            SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
        }
    }

    /// <summary>
    /// Works out the cost again from the same data rather than taking it from the caller. It then
    /// queues and saves the purchase record, appends an open-episode log entry, and waits for the
    /// buy data to reach the server. The touch guard is released only after that wait plus one
    /// second.
    /// </summary>
    IEnumerator BuyItem()
    {
        CFileManger.mcd_SendBuyItem data = new CFileManger.mcd_SendBuyItem();

        // This timestamp string is reused as the log entry's time, so both records carry the same
        // moment.
        data.strBuy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        data.strCountry_code = SingletonNotCreate<CLocaleManager>.Instance.m_strCountryCode;

        int episodeIndex = CFileManger.mcd_userInfo.iStage_max / 15 + 1;
        int openCost = SingletonNotCreate<CFileManger>.Instance.GetUserInfoEpisodeListOne(episodeIndex)[2].AsInt; //에피소드 티켓 
        int finalOpenCost = openCost - m_nTicketCount; //친구 티켓 수만큼 감소

        data.iItem_type = 550;
        data.iItem_index = 1;
        data.iGet_gold = 0;
        data.iGet_heart = 0;
        data.iUse_ruby = finalOpenCost;
        data.iUse_gold = 0;

        SingletonNotCreate<CFileManger>.Instance.AddSendBuyItem(data);
        SingletonNotCreate<CFileManger>.Instance.SaveItemInfoFile();

        //log
        SingletonNotCreate<CLogFileManager>.Instance.LoadOpenEpisodeInfoFile();
        
        CLogFileManager.mcd_OpenEpisodeInfo OpenEpisodeInfo = new CLogFileManager.mcd_OpenEpisodeInfo();
        OpenEpisodeInfo.strNow_Time = data.strBuy_time;
        OpenEpisodeInfo.strLanguage_Code = CEncPlayerPreData.GetEncString(Singleton<MyGameInfo>.Instance.keyLanguageCD, Singleton<MyGameInfo>.Instance.m_LanguageDefalut);
        OpenEpisodeInfo.iLogin_OS = Singleton<MyInfo>.Instance.myOS;
        OpenEpisodeInfo.iOpenType = 2; //emOpenType.emRubyOpen
        OpenEpisodeInfo.iUseRuby = finalOpenCost;
        OpenEpisodeInfo.iCoolTime = 0;

        // The friend ticket values are copied as stored, including any "-1" marker that Init_Popup
        // treats as an empty slot.
        OpenEpisodeInfo.strTicketFriend1 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1;
        OpenEpisodeInfo.strTicketFriend2 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2;
        OpenEpisodeInfo.strTicketFriend3 = SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3;
        
        SingletonNotCreate<CLogFileManager>.Instance.listOpenEpisodeInfo.Add(OpenEpisodeInfo);
        SingletonNotCreate<CLogFileManager>.Instance.SaveOpenEpisodeInfoFile();

        // The log send is optional: it runs only when logging is enabled on the main scene manager
        // and the device is online. It is started without waiting, whereas the buy send below is
        // awaited.
        if (SingletonNotCreate<CMainSceneManager>.Instance.m_bSendLog && Singleton<MyInfo>.Instance.isOnline)
        {
            StartCoroutine(SingletonNotCreate<CNewLogDataManager>.Instance.Log_SendOpenEpisodeAllInfo());
        }

        yield return StartCoroutine(Singleton<CDataManager>.Instance.SendBuyItemDataToSever(false));
        // Init_TouchBuy is invoked by its name as a string, so renaming the method stops the touch
        // guard from ever clearing.
        Invoke("Init_TouchBuy", 1f);
    }


    void Init_TouchBuy()
    {
        m_bTouchBuy = false;
    }
    
	void Destroy_Popup()
	{			
		SingletonNotCreate<CMainSceneManager>.Instance.Destroy_PopupBuyEpisode();
	}

	/// <summary>
	/// Slides the main board in (isClose false) or out (isClose true), reusing the TweenPosition on
	/// _objMainBoard or adding one if none exists. The tween places the board between 'from' and
	/// 'to' by the curve value, so a value of 0 is at 'from' and a value of 1 is at 'to'.
	/// </summary>
	public void Move_LargeBoard(bool isClose)
	{
		if( !isClose)
		{
            this.transform.localPosition = Vector3.zero;
			
			TweenPosition tweenPosition = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null )
			{
				tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenPosition.ResetToBeginning();
			tweenPosition.from = new Vector3(0f, 2000f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			
			// The curve peaks at 1.05 at 70% of the 0.5 s run, so the board passes 100 units below
			// centre (2000 - 2000*1.05) before it settles at 0.
			AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.7f, 1.05f, 0f, 0f),
			                                             new Keyframe(1f, 1f, 0f, 0f));
			
			tweenPosition.animationCurve = aniCurve;
			tweenPosition.Play();
		}
		else
		{
			TweenPosition tweenPosition = null;
			if(_objMainBoard.GetComponent<TweenPosition>() == null )
			{
				tweenPosition = _objMainBoard.AddComponent<TweenPosition>();
			}
			else
			{
				tweenPosition = _objMainBoard.GetComponent<TweenPosition>();
			}
			
			tweenPosition.ResetToBeginning();
			
			tweenPosition.from = new Vector3(0f, -2000f, 0f);
			tweenPosition.to = new Vector3(0f, 0f, 0f);
			
			tweenPosition.duration = 0.5f;
			tweenPosition.ignoreTimeScale = false;
			
			// The curve goes from 1 to 1.05 at 30% and then to 0, so the board rises 100 units
			// above centre and then drops to -2000.
			AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(0.3f, 1.05f, 0f, 0f),
			                                             new Keyframe(1f, 0f, 0f, 0f));
			
			tweenPosition.animationCurve = aniCurve;
			EventDelegate ee = new EventDelegate();
			// The finish callback looks up Destroy_Popup by its name on this component, so the
			// popup is removed only when the slide-out completes.
			ee.Set(this.gameObject.GetComponent<CPopupBuyEpisode>(), "Destroy_Popup");
			tweenPosition.SetOnFinished(ee);
			
			tweenPosition.Play();
			
            CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.PopupUp_Close);
        }
	}

	public void Init_Popup()
    {
        // The board starts 2000 units above centre so that its position matches the open tween's
        // 'from' point.
        _objMainBoard.transform.localPosition = new Vector3(0f, 2000f, 0f);
       
        CLocalizeManager.LocalizeLabel(m_UITextTitle, "ID_PopupBuyEpisode_Title");
        CLocalizeManager.LocalizeLabel(m_UITextDesc, "ID_PopupBuyEpisode_Desc");

        m_nTicketCount = 0;
        
        // A friend ticket slot holding the string "-1" counts as empty; each other slot adds one
        // ticket.
        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend1.Equals("-1"))
        {
			m_nTicketCount++;
        }
        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend2.Equals("-1"))
        {
			m_nTicketCount++;
        }
        if (!SingletonNotCreate<CFileManger>.Instance.mcd_episodeInfo.strTicketFriend3.Equals("-1"))
        {
			m_nTicketCount++;
        }   

        int episodeIndex = CFileManger.mcd_userInfo.iStage_max / 15 + 1;
        int openCost = SingletonNotCreate<CFileManger>.Instance.GetUserInfoEpisodeListOne(episodeIndex)[2].AsInt; //에피소드 티켓 
        int finalOpenCost = openCost - m_nTicketCount * 3; //친구 티켓 수*3 만큼 감소

        CLocalizeManager.LocalizeLabel(m_UITextItemCost, "ID_PopupBuyEpisode_ItemCost", finalOpenCost.ToString() );
        
        Move_LargeBoard(false);
    }
}
