/*
 * Drives a heart-shop panel: it shows how many hearts a purchase gives, whether a bonus event
 * applies, a refill timer or a full-hearts notice, and which Facebook and buy buttons appear.
 * Panel state is rebuilt from the shared user info, the shop lists and the login wrapper, in
 * Start, OnEnable and Check_EventItem, by running the same heart-count and login checks each time.
 * Buying goes through Click_Buy, which is gated by the flag that Set_BuyButtonOnOff writes, then
 * checks rubies in Check_ButItem and opens a confirm popup. A static reference lets other code
 * reach the live panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class KaKaoHeartManager : MonoBehaviour {

	/// <summary>
	/// Holds the most recently awakened panel; it is null before any Awake and again after
	/// OnDestroy.
	/// </summary>
	private static KaKaoHeartManager s_instance = null;
	/// <summary>
	/// Read-only access for other code; callers must allow for null when no panel exists.
	/// </summary>
	public static KaKaoHeartManager instance
	{
		get 
		{
			return s_instance;
		}
	}

	public UGUI_CustomText m_UITextHeartTime;
	public UGUI_CustomText m_UITextHeartCount;
	public UGUI_CustomText m_UITextPrevHeartCount;
	public UGUI_CustomText m_UITextBonusCount;
	/// <summary>
	/// Shows the price of the first heart product; Set_BuyButtonOnOff recolors it to match the
	/// enabled or greyed buy button.
	/// </summary>
	public UGUI_CustomText m_UITextCost;
	
	/// <summary>
	/// After OnEnable or Check_EventItem, exactly one of these two boards is active, chosen by
	/// whether a heart bonus event is running.
	/// </summary>
	public GameObject m_ObjHeartBoard;
	public GameObject m_ObjBonusHeartBoard;

	public GameObject m_ObjButtonBuyHeart;
	public GameObject m_ObjButtonFacebook;
	/// <summary>
	/// Alternative to the plain connect button, shown instead of it when the "FirstFacebook"
	/// preference is not "1", and carries the reward count text.
	/// </summary>
	public GameObject m_ObjButtonFacebookReward;
	public GameObject m_ObjRequestButton;

	public UGUI_CustomText m_UITextConnect;
	public UGUI_CustomText m_UITextConnectReward;
	public UGUI_CustomText m_UITextRewardCount;
	public UGUI_CustomText m_UIRequest;

	/// <summary>
	/// Its alpha is lowered to mark the buy button as disabled.
	/// </summary>
	public Image m_ImageRuby;

	/// <summary>
	/// Index into listShopHeartInfo used by Click_Buy and Check_ButItem; in this code it is only
	/// ever set to 0.
	/// </summary>
	private int m_nItemIndex=0;
	public Map_Define.emShopItem m_BuyItem = Map_Define.emShopItem.emShopItem_Heart;
	/// <summary>
	/// Written only by Set_BuyButtonOnOff; when false, Click_Buy returns before playing a sound or
	/// checking rubies.
	/// </summary>
	private bool m_bBuyPossible = true;

	/// <summary>
	/// Registers this panel as the static instance; Awake runs before OnEnable and Start, so the
	/// reference exists before the panel first refreshes.
	/// </summary>
	void Awake()
	{	
		m_nItemIndex = 0;
		s_instance = this;
	}

	/// <summary>
	/// Clears the static reference so that instance returns null once the panel is gone, and drops
	/// several UI references.
	/// </summary>
	void OnDestroy()
	{
		m_UITextHeartTime	= null;
		m_UITextHeartCount	= null;
		m_UITextPrevHeartCount = null;
		m_UITextBonusCount = null;
		m_UITextCost	= null;
		m_ObjHeartBoard=null;
		m_ObjBonusHeartBoard=null;
		s_instance		= null;
	}

	// Use this for initialization
	void Start () 
	{

		// Heart counts of 5 or more take the full branch: the label moves left to x = 5 and shows
		// the full notice; otherwise it sits at x = 20 for the refill time written later by
		// Set_TextHeartTime.
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			m_UITextHeartTime.transform.localPosition = new Vector3(5,2,0);
			CLocalizeManager.LocalizeLabel(m_UITextHeartTime,"ID_MapUI_HeartFull" );
		}
		else
		{
			m_UITextHeartTime.transform.localPosition = new Vector3(20,2,0);
		}

		// 페이스북 연결
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			// When logged in, both connect buttons stay hidden and the request button is shown
			// whatever the heart count.
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);

			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				// Buying is enabled only at exactly 0 hearts; for example 7 hearts (this branch)
				// and 3 hearts (the last branch) both grey out the button.
				Set_BuyButtonOnOff(false);
				// The cost text is the same in every branch; only the button's enabled look
				// changes.
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
		}
		else
		{
			// Hiding all three buttons first means exactly one of the two connect buttons ends up
			// active after the inner check below.
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);
			m_ObjRequestButton.SetActive(false);
			
			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);

				// A stored value of "1" shows the plain connect button; any other value, including
				// the "0" default for a missing key, shows the reward variant.
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					// The reward amount is a fixed "20" passed as the label argument.
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);

				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);

				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
		}

	}

	/// <summary>
	/// Called from outside with a preformatted time string; at 5 or more hearts the string is
	/// ignored and the full notice is shown instead.
	/// </summary>
	public void Set_TextHeartTime(string strTime)
	{
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			// 하트가 총 정원이면 남은시간 UI 자리를 하트 충전 텍스트로 채운다
			m_UITextHeartTime.transform.localPosition = new Vector3(5,2,0);
			CLocalizeManager.LocalizeLabel(m_UITextHeartTime,"ID_MapUI_HeartFull" );
		}
		else
		{
			// Only the text changes here; the label keeps whatever position Start or OnEnable last
			// set, x = 20 when hearts were below 5.
			CLocalizeManager.LocalizeLabel(m_UITextHeartTime,"ID_ShopHeart_Refill", strTime );
		}
	}

	/// <summary>
	/// The login check is repeated at click time, so the popup opens only if the Facebook login is
	/// still active.
	/// </summary>
	public void Click_Request()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupRequestHeart();
		}
	}
	
	/// <summary>
	/// Starts the in-game login coroutine on this panel, so it stops if the panel's GameObject is
	/// deactivated or destroyed.
	/// </summary>
	public void Click_Facebook()
	{
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);		
	
		StartCoroutine(SingletonNotCreate<CLoginWrapper>.Instance.CorLoginInGame(true, false));

	}
	
	
	/// <summary>
	/// Buy button handler: gated by the enabled flag, then by the ruby check, and finally opens a
	/// confirm popup rather than buying directly.
	/// </summary>
	public void Click_Buy()
	{
		// The early return comes before the click sound, so a greyed button makes no sound.
		if(m_bBuyPossible == false)
			return;
		CCommonSoundManager.instance.PlayOneShot(CCommonSoundManager.EFFECT_SOUND.CommonButton_Click);
		if(Check_ButItem() == true)
		 {
			// Passes the heart product at m_nItemIndex, that index, and the heart item type to the
			// confirm popup.
			SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupCheckBuyItem(SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[m_nItemIndex], m_nItemIndex, Map_Define.emShopItem.emShopItem_Heart);
		 }
	}

	/// <summary>
	/// Returns true when the purchase may proceed; on too few rubies it opens the no-ruby popup
	/// itself and returns false, so callers need show nothing more.
	/// </summary>
	private bool Check_ButItem( )
	{
		bool isParchase = false;
		// Both values are cast to int: the long ruby balance, and the float price, which is
		// truncated toward zero, so a price of 12.0 becomes 12.
		int userRuby = (int)CFileManger.mcd_userInfo.lUser_ruby;
		int itemRuby = (int)SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[m_nItemIndex].fProduct_Price;
		// Indices above 3 skip the ruby comparison entirely and always return true.
		if(m_nItemIndex > 3)
		{
			isParchase = true;
		
		}
		else
		{

			// Equal amounts pass: 12 rubies against a price of 12 returns true, while 10 against
			// 12 shows the popup and returns false.
			if(userRuby >= itemRuby)
			{
				isParchase = true;
			}
			else
			{
				// 루비가 비싸.
				SingletonNotCreate<CMainSceneManager>.Instance.Create_PopupTextMessage(Map_Define.emTextPopupType.emTextPopupType_NoRuby);
			}
		}
		
		return isParchase;
	}

	/// <summary>
	/// Keeps the buy flag and the button's look in step; every panel refresh sets both through this
	/// method.
	/// </summary>
	private void Set_BuyButtonOnOff(bool isOn)
	{
		if(isOn)
		{
			m_bBuyPossible = true;
			// Sprite names are passed to the PackerSpriteChanger on the buy button.
			m_ObjButtonBuyHeart.GetComponent<PackerSpriteChanger>().SetSprite("b_yellow");

			m_UITextCost.mOriginColor = new Color32(255,255,255,255);
			m_UITextCost.mOutlineColor = new Color32(184,71,49,255);

			m_ImageRuby.color = new Color32(255,255,255,255);
		}
		else
		{
			m_bBuyPossible = false;
			m_ObjButtonBuyHeart.GetComponent<PackerSpriteChanger>().SetSprite("b_gray");

			m_UITextCost.mOriginColor = new Color32(223,215,172,255);
			m_UITextCost.mOutlineColor = new Color32(171,156,109,255);

			// Alpha 170 of 255 leaves the ruby icon at about two-thirds opacity, while its RGB
			// stays white.
			m_ImageRuby.color = new Color32(255,255,255,170);

		}
	}

	/// <summary>
	/// Refreshes the bonus board and the Facebook and buy state like OnEnable, but does not touch
	/// the heart time label.
	/// </summary>
	public void Check_EventItem()
	{
		// 하트 이벤트 정보
		if(CRule.OutOfRange(2, SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Count) == false 
		   && SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[2].iEvent_Bonus > 0)
		{
			m_ObjHeartBoard.SetActive(false);
			m_ObjBonusHeartBoard.SetActive(true);

			// With a bonus the main label shows iProduct_AllCount and a second label shows the
			// base iProduct_Count, so both totals are visible.
			CLocalizeManager.LocalizeLabel(m_UITextHeartCount, "ID_ShopHeart_HeartCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_AllCount);
			CLocalizeManager.LocalizeLabel(m_UITextPrevHeartCount, "ID_ShopHeart_PrevHeartCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_Count);
			// The bonus is shown as a percentage; an iEvent_Bonus of 50 produces "+50%".
			CLocalizeManager.LocalizeLabel(m_UITextBonusCount, "ID_ShopHeart_BonusCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[2].iEvent_Bonus + "%");

		}
		else
		{
			m_ObjHeartBoard.SetActive(true);
			m_ObjBonusHeartBoard.SetActive(false);

			// Without a bonus event, including a missing third event entry, only the base count is
			// shown.
			CLocalizeManager.LocalizeLabel(m_UITextHeartCount, "ID_ShopHeart_HeartCount", "+"+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_Count);

		}

		// 페이스북 연결
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			// Same login and heart-count branching as Start, so the buttons match however the
			// panel was refreshed.
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);
			
			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
		}
		else
		{
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);
			// Cleared again inside each heart branch below, so the request button stays hidden
			// whenever the user is not logged in.
			m_ObjRequestButton.SetActive(false);
			
			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
		}

	}

	/// <summary>
	/// Unity calls this on every activation, while Start runs only once, so reopening the panel
	/// refreshes the bonus board, timer label position and buttons from current data.
	/// </summary>
	void OnEnable()
	{
		// 하트 이벤트 정보
		if(CRule.OutOfRange(2, SingletonNotCreate<CFileManger>.Instance.listShopEventInfo.Count) == false 
		   && SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[2].iEvent_Bonus > 0)
		{
			m_ObjHeartBoard.SetActive(false);
			m_ObjBonusHeartBoard.SetActive(true);

			CLocalizeManager.LocalizeLabel(m_UITextHeartCount, "ID_ShopHeart_HeartCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_AllCount);
			CLocalizeManager.LocalizeLabel(m_UITextPrevHeartCount, "ID_ShopHeart_PrevHeartCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_Count);
			CLocalizeManager.LocalizeLabel(m_UITextBonusCount, "ID_ShopHeart_BonusCount", "+" + SingletonNotCreate<CFileManger>.Instance.listShopEventInfo[2].iEvent_Bonus + "%");

		}
		else
		{
			m_ObjHeartBoard.SetActive(true);
			m_ObjBonusHeartBoard.SetActive(false);

			CLocalizeManager.LocalizeLabel(m_UITextHeartCount, "ID_ShopHeart_HeartCount", "+"+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].iProduct_Count);

		}
		// Repeats Start's threshold so that a panel reopened after hearts changed gets the right
		// label position, x = 5 when full and x = 20 otherwise.
		if(CFileManger.mcd_userInfo.iHeart >= 5)
		{
			m_UITextHeartTime.transform.localPosition = new Vector3(5,2,0);
			CLocalizeManager.LocalizeLabel(m_UITextHeartTime,"ID_MapUI_HeartFull" );
		}
		else
		{
			m_UITextHeartTime.transform.localPosition = new Vector3(20,2,0);
		}
		
		// 페이스북 연결
		if(SingletonNotCreate<CLoginWrapper>.Instance.isFBLogin == true)
		{
			// Logged-in path: the request button is shown and buying is enabled only at 0 hearts.
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);
			
			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
			else
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(true);
				CLocalizeManager.LocalizeLabel(m_UIRequest, "ID_ShopHeart_AskFriend");
			}
		}
		else
		{
			m_ObjButtonFacebook.SetActive(false);
			m_ObjButtonFacebookReward.SetActive(false);
			// Logged-out path: the request button is hidden and one connect button is chosen from
			// the "FirstFacebook" preference.
			m_ObjRequestButton.SetActive(false);
			
			if(CFileManger.mcd_userInfo.iHeart >= 5)
			{
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else if(CFileManger.mcd_userInfo.iHeart == 0)
			{
				Set_BuyButtonOnOff(true);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
			else
			{
				// Hearts between 1 and 4 land here and grey out the buy button, just as a full
				// count does.
				Set_BuyButtonOnOff(false);
				CLocalizeManager.LocalizeLabel(m_UITextCost, "ID_ShopHeart_FBGiftCount", ""+SingletonNotCreate<CFileManger>.Instance.listShopHeartInfo[0].strProduct_Price	);
				m_ObjRequestButton.SetActive(false);
				
				if(CEncPlayerPreData.GetEncString("FirstFacebook", "0") == "1")
				{
					m_ObjButtonFacebook.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnect, "ID_PopupSetting_Connect");
				}
				else
				{
					m_ObjButtonFacebookReward.SetActive(true);
					CLocalizeManager.LocalizeLabel(m_UITextConnectReward, "ID_PopupSetting_Connect");
					CLocalizeManager.LocalizeLabel(m_UITextRewardCount, "ID_PopupSetting_FBGiftCount", "20");
				}
			}
		}
	}
}
